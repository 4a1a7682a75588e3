/*
 * Drives the tool's OperationsView against test databases and checks its logs, its dialogs and the
 * rows it writes. Widok hosts the view in a shown form with the server fields filled in. Its Klik
 * creates an Okna before clicking, so only windows opened during the click are answered, then
 * stops it and returns it for its recorded texts. InnyPort relays connections to the test server
 * and records what clients send. UtworzonaBaza is one database made by the tool's create job and
 * shared by every ToolTests test, whose constructor resets BD.SBD to it; ToolDatabaseTests make
 * databases of their own instead.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AKT3.Classes;
using AKT3.Controls;
using AKT3.Controls.Common;
using AKT3.DataBase;
using AKT3.DB;
using AKT3.Tool.Views;
using Microsoft.Win32;
using Xunit;

namespace AKT3.Tests
{
    /// <summary>The tool's window part OperationsView with its server fields filled, in a shown form.</summary>
    sealed class Widok : IDisposable
    {
        readonly Form form = new Form();
        readonly OperationsView view = new OperationsView();

        /// <summary>
        /// The form is shown before the fields are set, so the view is created and laid out as it
        /// would be for a user.
        /// </summary>
        public Widok(string baza, int port = TestDb.Port)
        {
            form.Controls.Add(view);
            form.Show();
            Pole<TextBox>("ipTextBox").Text = TestDb.Server;
            Pole<TextBox>("bazaDanychTextBox").Text = baza;
            Pole<TextBox>("rootTextBox").Text = "root";
            Pole<NumericBox>("portTB").Value = port;
        }

        public T Pole<T>(string nazwa) { return TestDb.Field<T>(view, nazwa); }

        /// <summary>Clicks a toolbar item, answering the windows it opens with the given steps.</summary>
        public Okna Klik(string przycisk, params object[] kroki)
        {
            // Okna records the forms already open when it is built, so it must exist before the
            // click. Otherwise the view's own form could be taken for a dialog.
            var okna = new Okna(kroki);
            // The handler runs to the end inside this call. Dialogs it opens are answered by
            // Okna's timer ticks while their modal loops run.
            Pole<ToolStripItem>(przycisk).PerformClick();
            // The timer stops here, but the answered texts stay readable on the returned object.
            okna.Dispose();
            return okna;
        }

        public string Logi { get { return Pole<RichTextBox>("logs").Text; } }

        public void Dispose() { form.Dispose(); }
    }

    /// <summary>
    /// The test server on a port of its own, as a server typed with a port other than 3307: each
    /// connection is passed on to 127.0.0.1:3307, and what the clients sent is kept.
    /// </summary>
    sealed class InnyPort : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which Port then reads back.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly MemoryStream wyslane = new MemoryStream();

        public InnyPort()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    // The loop ends when Dispose stops the listener and the blocked accept throws
                    // SocketException.
                    while (true)
                    {
                        // Each accepted client gets its own connection to the test server and two
                        // pump threads. Only the client-to-server direction is recorded.
                        TcpClient klient = listener.AcceptTcpClient(), serwer = new TcpClient(TestDb.Server, TestDb.Port);
                        Przekazuj(klient, serwer, wyslane);
                        Przekazuj(serwer, klient, null);
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>
        /// This lock matches the one the pump takes while writing, so a reader never sees a
        /// half-written chunk.
        /// </summary>
        public string Wyslane { get { lock (wyslane) return Encoding.UTF8.GetString(wyslane.ToArray()); } }

        static void Przekazuj(TcpClient z, TcpClient dokad, MemoryStream zapis)
        {
            new Thread(() =>
            {
                var bufor = new byte[8192];
                try
                {
                    // Reading ends when the sender closes (a read of 0) or fails. Closing the
                    // other side then also ends the pump running the opposite way.
                    for (int n; (n = z.GetStream().Read(bufor, 0, bufor.Length)) > 0;)
                    {
                        if (zapis != null)
                            lock (zapis)
                                zapis.Write(bufor, 0, n);
                        dokad.GetStream().Write(bufor, 0, n);
                    }
                }
                catch (Exception)
                {
                }
                dokad.Close();
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { listener.Stop(); }
    }

    /// <summary>A database made by the tool's "Utwórz", shared by the jobs that need a whole one.</summary>
    public sealed class UtworzonaBaza : IDisposable
    {
        /// <summary>
        /// Building the TestDb points BD.SBD at this database before the create job runs.
        /// </summary>
        public readonly TestDb Db = new TestDb("tool");
        public readonly string Logi, Wersja;

        public UtworzonaBaza()
        {
            using (var w = new Widok(Db.Name))
            {
                // Both confirmations of the create job are answered "Yes".
                w.Klik("toolStripButton3", "Yes", "Yes");
                Logi = w.Logi;
            }
            Wersja = Q("SELECT wersja FROM informacja WHERE operacja = 'Utworzenie bazy danych systemu AKT-3'");
        }

        /// <summary>
        /// Each query opens its own connection and disposes it, so it does not depend on BD.SBD,
        /// which tests reassign.
        /// </summary>
        public string Q(string sql, params object[] wartosci)
        {
            using (BD bd = Db.Connect())
                return bd.ExQueryS(sql, wartosci);
        }

        public void Dispose() { Db.Dispose(); }
    }

    public class ToolTests : IClassFixture<UtworzonaBaza>
    {
        readonly UtworzonaBaza u;

        public ToolTests(UtworzonaBaza u)
        {
            this.u = u;
            BD.SBD = u.Db.Connect();
        }

        /// <summary>Activities (id, number, deed number, title) dated today.</summary>
        static string Czynnosci(string wiersze)
        {
            // Inserts rows such as "(500, '500/2020', 0, '')", then dates every row with no date
            // to today with status AKTUALNE and strony 'stare'.
            return "INSERT INTO czynnosc (id_czynnosci, numer_repertorium, numer_aktu, tytul) VALUES " + wiersze +
                   "; UPDATE czynnosc SET data = CURDATE(), status = 'AKTUALNE', znacznik_czasu = NOW(), strony = 'stare' WHERE data IS NULL";
        }

        [Fact]
        public void CreateMakesEveryTableUserAndDictionary()
        {
            Assert.EndsWith("Kody wydziałów KW pobrane.", u.Logi);
            Assert.Equal("5", u.Q("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name IN " +
                                  "('v_finanse_kasa', 'v_finanse_platnosc', 'v_finanse_faktura', 'kurs_euro', 'zest_jpk_vat_xml')"));
            Assert.Equal("2", u.Q("SELECT COUNT(*) FROM mysql.user WHERE user IN ('akt3', 'akt3sys')"));
            // These are the expected row counts of the dictionaries the create job fills, in the
            // order of the CONCAT_WS arguments.
            Assert.Equal("1 5 7 3 3 3 3 3 3 5", u.Q("SELECT CONCAT_WS(' ', (SELECT COUNT(*) FROM ostatnie_id), (SELECT COUNT(*) FROM rodzaj_klienta), " +
                "(SELECT COUNT(*) FROM terc), (SELECT COUNT(*) FROM simc_rodz), (SELECT COUNT(*) FROM simc), (SELECT COUNT(*) FROM ulic), " +
                "(SELECT COUNT(*) FROM kodus), (SELECT COUNT(*) FROM edkodygmin), (SELECT COUNT(*) FROM numer_wydzialu_kw), (SELECT COUNT(*) FROM ankieta_pytanie))"));
            Assert.True(int.Parse(u.Q("SELECT COUNT(*) FROM rodzaj WHERE status = 'Statystyka'")) >= 54);
            Assert.Equal(AKTVersion.ActualVersion, u.Wersja);
        }

        [Fact]
        public void IndexAndRepairWriteTheirEntriesAndRepairAddsTheMissingFee()
        {
            // Activity 500 is inserted with no fee, so the repair job has one to add.
            u.Db.Run(Czynnosci("(500, '500/2020', 0, '')"));
            using (var w = new Widok(u.Db.Name))
            {
                w.Klik("toolStripButton4");
                Assert.Equal("1", u.Q("SELECT COUNT(*) FROM informacja WHERE operacja = 'Indeksacja bazy danych.'"));
                w.Klik("toolStripButton5");
                Assert.True(w.Logi.EndsWith("Zakończono naprawę danych"), w.Logi);
            }
            Assert.Equal("1", u.Q("SELECT COUNT(*) FROM oplata WHERE id_czynnosci = 500"));
            Assert.Equal("1", u.Q("SELECT COUNT(*) FROM informacja WHERE operacja LIKE 'Naprawa braku opłat w%500/2020%'"));
            // After the repair, the stored next activity id is one past the largest id in the
            // table.
            Assert.Equal(u.Q("SELECT MAX(id_czynnosci) + 1 FROM czynnosc"), u.Q("SELECT id_czynnosci FROM ostatnie_id"));
        }

        [Fact]
        public void StatisticsCheckMovesTheSuperiorFlagOff101()
        {
            string rok = DateTime.Now.ToString("yyyy");
            var q = new Queries();
            // The numbers use the current year as @p0 and @p1, for example "70/" followed by the
            // year.
            q.Add(Czynnosci("(700, @p0, 1, ''), (701, @p1, 2, '')"), "70/" + rok, "71/" + rok);
            // Activity 700 has type 101 as superior and a statistics type (number 1 to 60) as not
            // superior. Activity 701 already has the statistics type as superior.
            q.Add("INSERT INTO powiazanie_czynnosc_rodzaj (id_czynnosci, id_rodzaju, czy_nadrzedny) VALUES (700, (SELECT id_rodzaju FROM rodzaj WHERE numer = 101), 1), " +
                  "(700, (SELECT MIN(id_rodzaju) FROM rodzaj WHERE numer BETWEEN 1 AND 60), 0), (701, (SELECT MIN(id_rodzaju) FROM rodzaj WHERE numer BETWEEN 1 AND 60), 1)");
            u.Db.Run(q);
            using (var w = new Widok(u.Db.Name))
                w.Klik("sprawdzStatTSButton");
            // Sorted by type number in descending order, type 101 comes first. "0,1" therefore
            // means the superior flag moved from 101 to the statistics type.
            Assert.Equal("0,1", u.Q("SELECT GROUP_CONCAT(p.czy_nadrzedny ORDER BY r.numer DESC) FROM powiazanie_czynnosc_rodzaj p JOIN rodzaj r USING(id_rodzaju) WHERE id_czynnosci = 700"));
        }

        [Fact]
        public void DialogJobsOpenFromTheToolbarAndRozwiazUnlinksCopies()
        {
            u.Db.Run(Czynnosci("(800, '80/2021', 0, 'akt'), (801, '81/2021', 0, 'wypis 1'), (802, '82/2021', 0, 'wypis 2')"),
                     "INSERT INTO powiazanie_czynnosc_wypis (id_czynnosci, id_wypisu) VALUES (800, 801), (800, 802)");
            using (var w = new Widok(u.Db.Name))
            {
                Type okno1 = null, okno2 = null;
                // Each step records the type of the dialog it receives and closes it, so the click
                // returns.
                w.Klik("zmienStatTSButton", (Action<Form>)(f => { okno1 = f.GetType(); f.Close(); }));
                w.Klik("wstawCzynnoscPomiedzyInneBT", (Action<Form>)(f => { okno2 = f.GetType(); f.Close(); }));
                Assert.Equal(typeof(ZmienStatystykeForm), okno1);
                Assert.Equal(typeof(WstawCzynnoscPomiedzyForm), okno2);
                int widoczne = 0;
                w.Klik("rozwiazWypisyCzynnosciTSB", (Action<Form>)(f =>
                {
                    // Typing the number lists its two copies. The first copy is selected and
                    // unlinked, and the dialog is then closed.
                    Okna.Wszystkie(f).OfType<RepertoriumNumberTextBox>().Single().Text = "80/2021";
                    var lista = Okna.Wszystkie(f).OfType<ListView>().Single();
                    widoczne = lista.Items.Count;
                    lista.Items[0].Selected = true;
                    Okna.Przycisk(f, "Rozwiąż");
                    f.Close();
                }));
                Assert.Equal(2, widoczne);
            }
            // Only the copy that was not selected stays linked.
            Assert.Equal("802", u.Q("SELECT GROUP_CONCAT(id_wypisu) FROM powiazanie_czynnosc_wypis WHERE id_czynnosci = 800"));
        }

        [Fact]
        public void PersonTextsCharactersRightsAndTaxOfficesAreMended()
        {
            // Activity 901 has one person and one company linked. A client name with a wrong
            // character and a tax office with a stale name are set up for the mending jobs.
            u.Db.Run(Czynnosci("(900, '90/2019', 0, ''), (901, '91/2019', 0, '')"),
                     "INSERT INTO klient_archiwum (id_klienta, imie, nazwisko, nazwa, pesel, miejscowosc, ulica, numer_domu, kod_pocztowy, opis) VALUES " +
                     "(9001, 'Jan', 'Kowalski', '', '44051401359', 'Bolesławiec', 'Asnyka ', '5', '59-700', 'sprzedający'), (9002, '', '', 'Firma', '', '', '', '', '', '')",
                     "INSERT INTO powiazanie_czynnosc_klient (id_czynnosci, id_klienta) VALUES (901, 9001), (901, 9002)",
                     "INSERT INTO klient (id_klienta, nazwisko) VALUES (9100, 'Wšsik')",
                     "UPDATE kodus SET nazwa = 'stara' WHERE kod = '0202'");
            using (var w = new Widok(u.Db.Name))
            {
                // Single checks that the job opened exactly one box.
                Assert.Contains("Dane zaktualizowane.", w.Klik("zaktualizujOpisOsoby", "OK").Teksty.Single());
                w.Klik("poprawZnakiTSB");
                u.Db.Run("DROP USER 'akt3'@'%'");
                w.Klik("naprawUprawnieniaTSB");
                Assert.Contains("Aktualizacja uprawnień zakończona", w.Logi);
                w.Klik("toolStripLabel1");
                Assert.Contains("Udana aktualizacja kodów Urzędów Skarbowych", w.Logi);
            }
            Assert.Equal("0", u.Q("SELECT COUNT(*) FROM czynnosc WHERE strony = 'stare'"));
            // Each linked client becomes a numbered entry with address, PESEL and description
            // lines, joined with CRLF; a company shows only its name.
            Assert.Equal("1.Kowalski Jan\r\nAdres:59-700 Bolesławiec Asnyka 5 \r\nPESEL:44051401359\r\nsprzedający\r\n2.Firma",
                         u.Q("SELECT strony FROM czynnosc WHERE id_czynnosci = 901"));
            Assert.Equal("Wąsik", u.Q("SELECT nazwisko FROM klient WHERE id_klienta = 9100"));
            Assert.Equal("1", u.Q("SELECT COUNT(*) FROM mysql.db WHERE User = 'akt3' AND Db = @p0", u.Db.Name));
            Assert.Equal("URZĄD SKARBOWY W BOLESŁAWCU", u.Q("SELECT nazwa FROM kodus WHERE kod = '0202'"));
        }

        [Fact]
        public void RejnetClientsAreImportedOnce()
        {
            using (var w = new Widok(u.Db.Name))
            {
                // The second import must find all three clients already present and skip them.
                w.Klik("importRejnetTSB", "Yes");
                w.Klik("importRejnetTSB", "Yes");
                Assert.Contains("Zaimportowano klientów: 3, pominięto istniejących: 0.", w.Logi);
                Assert.Contains("Zaimportowano klientów: 0, pominięto istniejących: 3.", w.Logi);
            }
            Assert.Equal("OK", u.Q("SELECT walidacja FROM klient WHERE pesel = '44051401359'"));
            Assert.Equal("2", u.Q("SELECT rodzaj FROM klient WHERE nip = '1234560007'"));
        }

        [Fact]
        public void RemovingTheLastVersionThenUpdatingRecordsTheUpdate()
        {
            // The update job below runs while the shared connection points at the "mysql"
            // database, not at the test database.
            BD.SBD = new BD(DBSysUsers.NotSet, TestDb.Server, "mysql", TestDb.Port);
            using (var w = new Widok(u.Db.Name))
            {
                w.Klik("usunOstatniaWersjeTSB", "Yes", "Yes", "OK");
                // Carriage returns are removed so that the check matches the log whatever line
                // ends it uses.
                Assert.EndsWith("Zaktualizowano do " + AKTVersion.ActualVersion + "\n", w.Logi.Replace("\r", ""));
            }
            Assert.Equal("0", u.Q("SELECT COUNT(*) FROM informacja WHERE operacja = 'Utworzenie bazy danych systemu AKT-3'"));
            Assert.Equal("1", u.Q("SELECT COUNT(*) FROM informacja WHERE operacja LIKE 'Aktualizacja bazy danych z wersji %'"));
        }

        [Fact]
        public void ExportedDatabaseIsLoadedBackUnderAnotherName()
        {
            string plik = Path.Combine(Path.GetTempPath(), "akt3-kopia.sql");
            // The copy database is created and dropped at once, so its name is free for the
            // import; finally drops it again.
            var kopia = new TestDb("tool_kopia");
            kopia.Dispose();
            try
            {
                // Both go to the port typed in the box.
                using (var port = new InnyPort())
                using (var w = new Widok(u.Db.Name, port.Port))
                {
                    // Plik types the path into the file dialog and presses Save, then "OK" answers
                    // the result box, whose text is the last one recorded.
                    Assert.Contains("Zapisano bazę", w.Klik("exportDB_TSB", Okna.Plik(plik, "Save"), "OK").Teksty.Last());
                    // The recorded traffic proves the export connected to the typed port and not
                    // the default one.
                    Assert.Contains("show create table `rodzaj`", port.Wyslane);
                    w.Pole<TextBox>("bazaDanychTextBox").Text = kopia.Name;
                    Assert.Contains("Wczytano bazę", w.Klik("importDB_TSB", Okna.Plik(plik, "Open"), "OK").Teksty.Last());
                    Assert.Contains("INSERT INTO `rodzaj` VALUES", port.Wyslane);
                }
                // The copy must end up with as many rodzaj rows as the source.
                Assert.Equal(u.Q("SELECT COUNT(*) FROM rodzaj"), kopia.Connect().ExQueryS("SELECT COUNT(*) FROM rodzaj"));
            }
            finally
            {
                kopia.Dispose();
                File.Delete(plik);
            }
        }

        [Fact]
        public void WordEditorRegistryEntriesAreRemoved()
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\AKT3"))
            {
                // Two Word editor keys and one other key are created; only the Word editor keys
                // should be removed.
                k.CreateSubKey("EdytorWord").SetValue("Sciezka", "x");
                k.CreateSubKey("EdytorWord2010").Dispose();
                k.CreateSubKey("Repertorium").Dispose();
            }
            using (var w = new Widok(u.Db.Name))
                Assert.Contains("Usunięto 2 wpisów", w.Klik("edytorWordRegCleanTSL", "Yes", "OK").Teksty.Last());
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\AKT3"))
                Assert.Equal("repertorium", string.Join(",", k.GetSubKeyNames()).ToLowerInvariant());
        }
    }

    public class ToolDatabaseTests
    {
        [Fact]
        public void UpdateBringsAnOlderDatabaseToTheCurrentVersion()
        {
            using (var db = new TestDb("tool_update"))
            {
                // The database holds only an informacja row with an older version and the czynnosc
                // table, so the update has to build the rest.
                db.Run(Classes.DBQueries.CreateInformacjaTable.Create()[0], "INSERT INTO informacja (data, wersja, operacja) VALUES (NOW(), '4.1.0', 'stara')",
                       Classes.XPO.Database.XPCzynnosc.SQL_Create()[0]);
                using (var w = new Widok(db.Name))
                {
                    var t = w.Klik("toolStripButton1", "OK").Teksty.Single();
                    Assert.True(t.Contains("zaktualizowana do wersji " + AKTVersion.ActualVersion), t);
                    Assert.Contains("Baza zaktualizowana do wersji", w.Logi);
                }
                Assert.Equal(AKTVersion.ActualVersion, Classes.DataBase.Informacja.CurrentDBVersion());
                // After the update, the dictionaries and the allocator row exist with these
                // counts.
                Assert.Equal("3 5 1", BD.SExQueryS("SELECT CONCAT_WS(' ', (SELECT COUNT(*) FROM kodus), (SELECT COUNT(*) FROM ankieta_pytanie), (SELECT COUNT(*) FROM ostatnie_id))"));
            }
        }

        [Fact]
        public void ClientNumbersAreCheckedByTheirChecksums()
        {
            Assert.Equal("OK", Walidacja.SprawdzKlienta("123-456-00-07", "44051401359", "123456785"));
            Assert.Equal("OK", Walidacja.SprawdzKlienta("", "", "12345678512347"));
            Assert.Equal("NIP PESEL REGON", Walidacja.SprawdzKlienta("1234560008", "44051401358", "123456784"));
            Assert.Equal("NIP", Walidacja.SprawdzKlienta("1234567890", "", ""));
        }

        [Fact]
        public void DeleteDropsTheDatabase()
        {
            // The test does not dispose this database, because the tool's delete job drops it.
            var db = new TestDb("tool_drop");
            using (var w = new Widok(db.Name))
            {
                w.Klik("toolStripButton2", "Yes");
                Assert.Equal("Zakończono usuwanie", w.Logi);
            }
            // SHOW DATABASES LIKE returns no row once the database is gone, which reads as the
            // empty string.
            Assert.Equal("", new BD(DBSysUsers.NotSet, TestDb.Server, "mysql", TestDb.Port).ExQueryS("SHOW DATABASES LIKE @p0", db.Name));
        }

        [Fact]
        public void JobsRefuseAnEmptyPersonAnotherVersionAndAnUnreachableServer()
        {
            using (var db = new TestDb("tool_refuse"))
            {
                // The stored version differs from the tool's version, so the repair job must
                // refuse to run.
                db.Run(Classes.DBQueries.CreateInformacjaTable.Create()[0], "INSERT INTO informacja (data, wersja, operacja) VALUES (NOW(), '4.0.0', 'stara')");
                using (var w = new Widok(db.Name))
                {
                    w.Klik("toolStripButton5");
                    Assert.Contains("Baza danych jest innej wersji niż narzędzie.", w.Logi);
                    // A person field holding only a space counts as empty.
                    w.Pole<TextBox>("osoba").Text = " ";
                    w.Klik("toolStripButton5");
                    Assert.Contains("Dane osoby wykonującej operację muszą być uzupełnione", w.Logi);
                }
                // Nothing answers on port 1, so the job must report that it cannot connect.
                using (var w = new Widok(db.Name, 1))
                {
                    w.Klik("toolStripButton5");
                    Assert.Contains("Brak połączenia z bazą.", w.Logi);
                }
            }
        }
    }
}
