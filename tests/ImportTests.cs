/*
 * Drives ImportUserControl on a shown form against a prepared database: deed files imported
 * through the open dialog, the older editor's documents for a chosen day, activities listed and
 * deleted from the cloud AI service, and the conversion of an AktModel into an activity. The
 * constructor redirects EdytorConfiguration.SavePath to a per-test folder, where Plik writes each
 * test's files, and Dispose restores it. Windows the control opens are answered through Okna,
 * private event handlers are raised with Zdarzenie, and Q reads one value back through the static
 * BD helper. Imported documents become czynnosc rows with status WAITINGFORIMPORT, which the list
 * views show.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AKT3.Classes.CC2;
using AKT3.Classes.CCApi;
using AKT3.Classes.Configuration;
using AKT3.Classes.XPO;
using AKT3.Controls;
using AKT3.DB;
using Xunit;

namespace AKT3.Tests
{
    /// <summary>ImportUserControl (deed files, the older editor's documents, the AI tab) and AktModel.</summary>
    public class ImportTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "akt3-import-" + Guid.NewGuid().ToString("N"));
        readonly string savePath = EdytorConfiguration.SavePath;

        public ImportTests()
        {
            Directory.CreateDirectory(dir);
            EdytorConfiguration.SavePath = dir;
            // Constructor and Dispose both set the older editor's path to ".", so a test that
            // changes it leaves no other value behind.
            RepertoriumConfiguration.OldEdytorPath = ".";
        }

        public void Dispose()
        {
            EdytorConfiguration.SavePath = savePath;
            RepertoriumConfiguration.OldEdytorPath = ".";
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes the lines into the test folder and returns the full path.
        /// </summary>
        string Plik(string nazwa, params string[] linie)
        {
            string p = Path.Combine(dir, nazwa);
            File.WriteAllLines(p, linie);
            return p;
        }

        /// <summary>
        /// A single value from the test database as a string.
        /// </summary>
        static string Q(string sql) { return BD.SExQueryS(sql); }

        static void Zdarzenie(ImportUserControl c, string handler, EventArgs e)
        {
            // The handler is private, so it is invoked by reflection with a null sender.
            typeof(ImportUserControl).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { null, e });
        }

        /// <summary>
        /// Builds the control on a shown form and returns it.
        /// </summary>
        static ImportUserControl Kontrolka(Form form)
        {
            var c = new ImportUserControl();
            form.Controls.Add(c);
            form.Show();
            return c;
        }

        [Fact]
        public void DeedFilesAreImportedOnceListedPreviewedAndDeleted()
        {
            // Example deed file located relative to the test binaries.
            string przyklad = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../examples/akt-przyklad.not"));
            // A path with backslashes, as on Windows (MONO_IOMAP=all reads it here).
            string drugi = Plik("drugi.not", "Tytul=Pełnomocnictwo", "Osoba=Wiśniewski|Piotr|", "Statystyka=101").Replace("/drugi", "\\drugi");
            using (var db = RepertoryTests.Baza("import"))
            using (var form = new Form())
            {
                var c = Kontrolka(form);
                var lista = TestDb.Field<ListView>(c, "importyListView");
                var otworz = TestDb.Field<Button>(c, "openAkt");
                Assert.False(TestDb.Field<DateTimePicker>(c, "dateTimePicker1").Enabled);
                Assert.Equal(0, lista.Items.Count);

                // Each file is opened twice, yet the list ends with two items: a repeated import
                // of the same file is skipped.
                foreach (string p in new[] { przyklad, przyklad, drugi, drugi })
                    using (new Okna(Okna.Plik(p, "Open")))
                        otworz.PerformClick();
                Assert.Equal(2, lista.Items.Count);
                // Two waiting activities; for the first of them the subqueries count its client
                // links and fees.
                Assert.Equal("2 -5 2 3", Q("SELECT CONCAT_WS(' ', COUNT(*), MIN(numer_aktu), (SELECT COUNT(*) FROM powiazanie_czynnosc_klient WHERE id_czynnosci = MIN(c.id_czynnosci)), " +
                                           "(SELECT COUNT(*) FROM oplata WHERE id_czynnosci = MIN(c.id_czynnosci))) FROM czynnosc c WHERE status = 'WAITINGFORIMPORT'"));

                lista.Items[0].Selected = true;
                // Selecting an item fills trescRTB with that document's text.
                Assert.StartsWith("KowalskiJan\nNowakAnna\n§ 1. Jan Kowalski", TestDb.Field<RichTextBox>(c, "trescRTB").Text);

                TestDb.Field<Button>(c, "usunImportButton").PerformClick();
                Assert.Equal(1, lista.Items.Count);
                lista.Items[0].Selected = true;
                // The Delete key in the list removes the selected import just as the button does.
                Zdarzenie(c, "importyListView_KeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(0, lista.Items.Count);
                // Both deletions also removed the fees and kind links, leaving all three tables
                // empty.
                Assert.Equal("0 0 0", Q("SELECT CONCAT_WS(' ', (SELECT COUNT(*) FROM czynnosc), (SELECT COUNT(*) FROM oplata), (SELECT COUNT(*) FROM powiazanie_czynnosc_rodzaj))"));
            }
        }

        [Fact]
        public void FeesFollowTheFileListsAndABrokenFileImportsNothing()
        {
            using (var db = RepertoryTests.Baza("fees"))
            using (var form = new Form())
            {
                var c = Kontrolka(form);
                var otworz = TestDb.Field<Button>(c, "openAkt");
                string[] pliki =
                {
                    Plik("bez.not", "Tytul=Bez opłat"),
                    Plik("oplaty.not", "Tytul=Opłaty", "Oplata=taksa|100;200;300|", "Oplata=skarbowa|5|", "Oplata=vat|23;46|4;0", "Oplata=darowizna|1|8;2;7", "Oplata=nieznana|999|")
                };
                foreach (string p in pliki)
                    using (new Okna(Okna.Plik(p, "Open")))
                        otworz.PerformClick();
                // A file with no fee lines still gets one fee row with nothing paid and czy_lp N.
                Assert.Equal("1 0 N", Q("SELECT CONCAT_WS(' ', COUNT(*), SUM(zaplacona_kwota), MAX(czy_lp)) FROM oplata o JOIN czynnosc c USING(id_czynnosci) WHERE c.tytul = 'Bez opłat'"));
                // The fee file's rows in id order, one per line of the result; the last has every
                // checked column zero.
                Assert.Equal("100 5 23 7 8|200 0 0 3 2|300 0 22 6 7|0 0 0 0 0", Q("SELECT GROUP_CONCAT(CONCAT_WS(' ', zaplacona_kwota, rozliczenie_i_odpowiedzialnosc, rate, skladki_stawka_code, vat_stawka_procent) " +
                                                    "ORDER BY id_oplaty SEPARATOR '|') FROM oplata o JOIN czynnosc c USING(id_czynnosci) WHERE c.tytul = 'Opłaty'"));
                // Exactly one of the fee file's rows is marked Y.
                Assert.Equal("1", Q("SELECT COUNT(*) FROM oplata o JOIN czynnosc c USING(id_czynnosci) WHERE c.tytul = 'Opłaty' AND czy_lp = 'Y'"));

                Okna okna;
                // A line that is not a key and value makes the import show a message, which Okna
                // confirms with OK while Teksty records what was shown.
                using (okna = new Okna(Okna.Plik(Plik("zly.not", "to nie jest linia pliku aktu"), "Open"), "OK"))
                    otworz.PerformClick();
                Assert.Contains("Niepoprawna linia pliku", okna.Teksty.Last());
                // Still two activities: the broken file added nothing.
                Assert.Equal("2", Q("SELECT COUNT(*) FROM czynnosc"));
            }
        }

        [Fact]
        public void TheOlderEditorsDocumentsOfTheChosenDayBecomeWaitingActivities()
        {
            // The modification times put the two documents on consecutive days; the control picks
            // the older editor's documents by last write date.
            File.SetLastWriteTime(Plik("pierwszy.not", "Tytul=Z edytora", "Osoba=Zając|Ewa|", "Paragraf=Treść"), new DateTime(2024, 3, 1, 10, 0, 0));
            File.SetLastWriteTime(Plik("drugi.not", "Tytul=Z drugiego dnia"), new DateTime(2024, 3, 2, 10, 0, 0));
            using (var db = RepertoryTests.Baza("editor"))
            using (var form = new Form())
            {
                RepertoriumConfiguration.OldEdytorPath = dir;
                var c = Kontrolka(form);
                var lista = TestDb.Field<ListView>(c, "importyListView");
                // On load exactly one document becomes a waiting activity.
                Assert.Equal(1, lista.Items.Count);
                Assert.Equal("Z edytora", Q("SELECT tytul FROM czynnosc WHERE status = 'WAITINGFORIMPORT'"));

                TestDb.Field<DateTimePicker>(c, "dateTimePicker1").Value = new DateTime(2024, 3, 2);
                Zdarzenie(c, "dateTimePicker1_CloseUp", EventArgs.Empty);
                // Raised twice for the same day; the count of 2 shows the second pass imports
                // nothing more.
                Zdarzenie(c, "dateTimePicker1_CloseUp", EventArgs.Empty);
                Assert.Equal(2, lista.Items.Count);
                Assert.Equal("2", Q("SELECT COUNT(*) FROM czynnosc"));
            }
        }

        [Fact]
        public void AiTabSignsInListsPreviewsAndDeletesServiceActivities()
        {
            var api = new CC2Api();
            api.AuthenticateUser("demo@kancelaria.example", "demo", false);
            string id = api.ActivityCreate();
            api.ActivityAttachDoc(id, new MemoryStream(System.Text.Encoding.UTF8.GetBytes("Rodzaj: Testament\nTestator rozrządza majątkiem.")), "testament.pdf");
            api.ActivityAnalyseAi(id);
            // Token cleared so the control must sign in through its own login dialog, which
            // zaloguj fills.
            api.Token = "";
            // Lets AI activities join the import list; set back in finally because the setting is
            // shared.
            RepertoriumConfiguration2.Repertorium.Plugins.CC2DocumentAI.DodajNaListeImpotrtuCzynnosci = true;
            try
            {
                using (var db = RepertoryTests.Baza("ai"))
                using (var form = new Form())
                {
                    var c = Kontrolka(form);
                    var lista = TestDb.Field<ListView>(c, "importyAiListView");
                    Action<Form> zaloguj = f =>
                    {
                        TestDb.Field<TextBox>(f, "emailTB").Text = "demo@kancelaria.example";
                        TestDb.Field<TextBox>(f, "hasloTB").Text = "demo";
                        Okna.Przycisk(f, "OK");
                    };
                    using (new Okna(zaloguj))
                        TestDb.Field<TabControl>(c, "importTabControl").SelectedIndex = 1;
                    // Other activities may already be on the service, so the item is found by its
                    // file-name prefix.
                    int i = lista.Items.Cast<ListViewItem>().ToList().FindIndex(x => x.Text.StartsWith("testament.pdf "));
                    lista.Items[i].Selected = true;
                    // The preview holds only the document's body, not the header line.
                    Assert.Equal("Testator rozrządza majątkiem.", TestDb.Field<RichTextBox>(c, "trescRTB").Text);
                    int ile = lista.Items.Count;
                    TestDb.Field<Button>(c, "usunImportAiBT").PerformClick();
                    Assert.Equal(ile - 1, lista.Items.Count);
                }
                // The delete reached the service as well as the list.
                Assert.DoesNotContain(new CC2Api().ActivityList(0, 100).Values, x => x.id == id);
            }
            finally
            {
                RepertoriumConfiguration2.Repertorium.Plugins.CC2DocumentAI.DodajNaListeImpotrtuCzynnosci = false;
            }
        }

        [Fact]
        public void AktModelBecomesAnActivityWithTheMatchingDefaultOrFirstNotary()
        {
            using (var db = RepertoryTests.Baza("aktmodel"))
            {
                // Three notaries for the matching rules below.
                db.Run("INSERT INTO uslugodawca (id_uslugodawcy, imie, nazwisko) VALUES (1, 'Jan', 'Kowalski'), (2, 'Anna', 'Nowak'), (3, 'Ewa', 'Zając')");
                var api = new CC2Api();
                api.AuthenticateUser("demo@kancelaria.example", "demo", false);
                string id = api.ActivityCreate();
                api.ActivityAttachDoc(id, new MemoryStream(System.Text.Encoding.UTF8.GetBytes(
                    "Data: 2026-02-03\nRodzaj: Umowa darowizny\nNotariusz: anna nowak.\nStrona: Kowalski Jan\nStrona: Firma sp. z o.o.\nOpłata: taksa; 500,50\nDarczyńca daruje.")), "d.txt");
                api.ActivityAnalyseAi(id);
                // The model is kept in memory; the activity is deleted right away and every
                // conversion below works on this copy.
                AktModel m = api.ActivityGetMetadata(id).Value.aktModel;
                api.ActivityDelete(id);
                // Notary lookup during conversion goes through XPDB.
                XPDB.NotarisXDB = new XPODBo(TestDb.Server, db.Name, TestDb.Port, "root", "");

                var a = m.ToCzynnoscRepertoriumZWypisami();
                Assert.Equal(new DateTime(2026, 2, 3), a.Dane.Data);
                // Notary 2 is chosen although the document names it in lower case with a trailing
                // period.
                Assert.Equal("Umowa darowizny|Darczyńca daruje.|2|-5", a.Dane.Tytul + "|" + a.Dane.Tresc + "|" + a.Dane.IdUslugodawcy + "|" + a.Dane.NumerAktu);
                // A party written surname first is stored with its name parts split; a company
                // keeps its full name in Nazwa.
                Assert.Equal("Jan Kowalski,Firma sp. z o.o.", string.Join(",", a.Klienci.Select(k => (k.Imie + " " + k.Nazwisko + k.Nazwa).Trim())));
                // An amount written with a decimal comma becomes 500.5.
                Assert.Equal(500.5, a.Oplaty.Single().ZaplaconaKwota);

                // With a surname that matches no one, the configured default notary is used; with
                // default 0, the first one, id 1.
                m.notariuszModel.nazwisko.value.value = "Inny";
                RepertoriumConfiguration2.Repertorium.IdDomyslnegoUslugodawcy = 3;
                Assert.Equal(3, m.ToCzynnoscRepertoriumZWypisami().Dane.IdUslugodawcy);
                RepertoriumConfiguration2.Repertorium.IdDomyslnegoUslugodawcy = 0;
                Assert.Equal(1, m.ToCzynnoscRepertoriumZWypisami().Dane.IdUslugodawcy);

                // With no notaries at all, saving still succeeds and stores 0 as id_uslugodawcy.
                db.Run("DELETE FROM uslugodawca");
                Assert.True(BD.SExNonQuery(m.ToCzynnoscRepertoriumZWypisami().Save(new Classes.DataBase.OstatnieId(true)), 15) >= 0, BD.SBD.LastError);
                Assert.Equal("0", Q("SELECT id_uslugodawcy FROM czynnosc"));
            }
        }
    }
}
