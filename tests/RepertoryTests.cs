/*
 * Tests for repertory activities, run against a fresh database created for each test. Baza builds
 * the repertory schema and seeds one ostatnie_id row. It then points both BD.SBD (through the
 * TestDb constructor) and XPDB.NotarisXDB at that database, so Baza must run before anything else
 * in a test. Zapisz and the form tests write through that shared state: ids come from an
 * OstatnieId that is loaded before CzynnoscRepertorium.Save builds its batch and saved after the
 * batch has run. Forms are driven by reaching their private controls through TestDb.Field, and
 * results are checked as strings built with GROUP_CONCAT.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AKT3.Classes.BasicData;
using AKT3.Classes.DataBase;
using AKT3.Classes.DBQueries;
using AKT3.Classes.XPO;
using AKT3.Classes.XPO.Database;
using AKT3.Controls.Common;
using AKT3.Controls;
using AKT3.DataBase;
using AKT3.DB;
using AKT3.Tool.Views;
using Xunit;

namespace AKT3.Tests
{
    /// <summary>
    /// Each test builds, fills and drops a database of its own, so tests share no rows. They do
    /// share the static connections Baza sets.
    /// </summary>
    public class RepertoryTests
    {
        /// <summary>A database with the repertory tables, the deed types and one ostatnie_id row.</summary>
        internal static TestDb Baza(string nazwa)
        {
            // The TestDb constructor drops and recreates the database and assigns BD.SBD, so every
            // later BD.SBD and BD.SExQueryS call in the test goes to it.
            var db = new TestDb("repertory_" + nazwa);
            var q = new Queries();
            q.AddRange(XPCzynnosc.SQL_Create());
            q.AddRange(XPOplata.SQL_Create());
            q.AddRange(XPRodzaj.SQL_Create());
            q.AddRange(XPKlient.SQL_Create());
            q.AddRange(XPKlient_archiwum.SQL_Create());
            q.AddRange(XPUslugodawca.SQL_Create());
            q.AddRange(CreateKartaTransakcjiTable.Create());
            q.AddRange(XPPowiazanie_czynnosc_rodzaj.SQL_Create());
            q.AddRange(CreatePowiazanieCzynnoscPoprawkaTable.Create());
            q.AddRange(CreatePowiazanieCzynnoscKlientTable.Create());
            q.AddRange(CreatePowiazanieCzynnoscDokumentTable.Create());
            q.AddRange(CreatePowiazanieCzynnoscWypisTable.Create());
            q.AddRange(CreateZalacznikTable.Create());
            q.AddRange(XPOstatnie_id.SQL_Create());
            // This single row is the id allocator's state;
            // OstatnieIdReservesUntilSavedAndGivesBackOnAbort reads its data_repertorium back as
            // DataRepertorium, and deleting it makes saves fail in
            // WstawTellsWhenTheSaveFailsAndInsertsNothing.
            q.Add("INSERT INTO ostatnie_id (data_repertorium) VALUES ('2024-03-01')");
            // TestDb.Run throws with BD.SBD.LastError when the batch reports a negative result, so
            // a broken create script fails the test here rather than later.
            db.Run(q.ToArray());
            // The XPO layer must point at the same database before XPRodzaj.Update, because that
            // call takes its session from XPDB.NotarisXDB.
            XPDB.NotarisXDB = new XPODBo(TestDb.Server, db.Name, TestDb.Port, "root", "");
            XPRodzaj.Update(XPDB.NotarisXDB.SesionNew(true, false));
            return db;
        }

        /// <summary>
        /// The connection settings handed to WstawCzynnoscPomiedzyForm, built from the same server,
        /// port and database name as the test's TestDb.
        /// </summary>
        static DBParameter Parametry(TestDb db)
        {
            return new DBParameter { AutoLogin = false, Server = TestDb.Server, Port = TestDb.Port, Database = db.Name, UserID = "root", Password = "" };
        }

        /// <summary>Saves an activity numbered nr/2024 with one fee, one client and the given types (id, superior).</summary>
        static CzynnoscRepertorium Zapisz(long nr, string data, long numerAktu, params long[] rodzaje)
        {
            // Each entry in rodzaje gives a type id, and its sign sets CzyNadrzedny. For example,
            // -12, 20 adds type 12 as superior and type 20 as not superior, which reads back as
            // "12:1,20:0" through Rodzaje.
            var c = new CzynnoscRepertorium();
            c.Dane.NumerRepertorium = NumerRepertorium.Parse(nr + "/2024");
            c.Dane.Data = DateTime.Parse(data);
            c.Dane.NumerAktu = numerAktu;
            c.Dane.Status = StatusCzynnosci.Typ.ARCHIWUM;
            c.Dane.Tytul = "Czynność " + nr;
            c.Oplaty.Add(new Oplata());
            c.Klienci.Add(new KlientArchiwum { Imie = "Jan", Nazwisko = "Kowalski " + nr });
            var dostepne = ListaDostepnychRodzajow.Create();
            foreach (long r in rodzaje)
                c.Rodzaje.Add(new Rodzaj(dostepne.Get(Math.Abs(r))) { CzyNadrzedny = r < 0 });
            // The allocator is loaded before Save so that Save can take ids from it. It is saved
            // only after the batch has run, and the assertion message carries the database error
            // when the batch fails.
            var ostatnieId = new OstatnieId();
            ostatnieId.Load();
            Assert.True(BD.SBD.ExNonQuery(c.Save(ostatnieId), 15) >= 0, BD.SBD.LastError);
            ostatnieId.Save();
            return c;
        }

        /// <summary>
        /// Returns the query result as a string, which the tests compare with expected strings.
        /// </summary>
        static string Q(string sql)
        {
            return BD.SExQueryS(sql);
        }

        static string Rodzaje(long idCzynnosci)
        {
            return BD.SBD.ExQueryS("SELECT GROUP_CONCAT(id_rodzaju, ':', czy_nadrzedny ORDER BY id_rodzaju) FROM powiazanie_czynnosc_rodzaj WHERE id_czynnosci = @p0", idCzynnosci);
        }

        static object[] Wlasciwosci(object o)
        {
            // Values of all public properties, compared element by element, so two objects of one
            // type match only when every property value is equal.
            return o.GetType().GetProperties().Select(p => p.GetValue(o)).ToArray();
        }

        /// <summary>
        /// Four activities 1/2024 to 4/2024 are saved with ids 1 to 4. Activity 3 is then given a
        /// copy link to 4 and one row in each other link table, so that the shift of later ids can
        /// be traced.
        /// </summary>
        [Fact]
        public void WstawSuggestsANumberAndInsertsTheActivityWithCopiesShiftingLaterOnes()
        {
            using (var db = Baza("wstaw"))
            {
                Zapisz(1, "2024-01-10", 1, -5);
                Zapisz(2, "2024-01-11", 0, -7);
                Zapisz(3, "2024-01-12", 2, -12, 20);
                Zapisz(4, "2024-01-13", 0, 901);
                db.Run("INSERT INTO powiazanie_czynnosc_wypis (id_czynnosci, id_wypisu) VALUES (3, 4)",
                       "INSERT INTO karta_transakcji (id_czynnosci) VALUES (3)", "INSERT INTO powiazanie_czynnosc_dokument (id_czynnosci) VALUES (3)",
                       "INSERT INTO powiazanie_czynnosc_poprawka (id_czynnosci) VALUES (3)", "INSERT INTO powiazanie_czynnosc_faktura (id_czynnosci) VALUES (3)",
                       "INSERT INTO zalacznik (id_czynnosci) VALUES (3)");

                using (var form = new WstawCzynnoscPomiedzyForm(Parametry(db)))
                {
                    form.Show();
                    var numer = TestDb.Field<RepertoriumNumberTextBox>(form, "numerDoWstawieniaRNTB");
                    var wstaw = TestDb.Field<Button>(form, "wstawBT");
                    var data = TestDb.Field<DateTimePicker>(form, "dataCzynnosciDtp");

                    // No activity is numbered 9/2024, so inserting before it must be refused.
                    numer.Text = "9/2024";
                    Assert.False(wstaw.Enabled);
                    numer.Text = "2/2024";
                    Assert.True(wstaw.Enabled);
                    // The largest yearly count is 4, so 2 becomes 20.
                    Assert.Equal("20/2024", TestDb.Field<RepertoriumNumberTextBox>(form, "sugerowanyNrRepTB").Text);
                    // The insertion date is bounded by the dates of the activity before (1/2024)
                    // and the one chosen (2/2024).
                    Assert.Equal(new DateTime(2024, 1, 10), data.MinDate);
                    Assert.Equal(new DateTime(2024, 1, 11), data.MaxDate);
                    // 8/2024 does not exist either, and the button is disabled again before 2/2024
                    // is chosen for the insertion.
                    numer.Text = "8/2024";
                    Assert.False(wstaw.Enabled);
                    numer.Text = "2/2024";

                    // Checking aktChB enables the copy count, and asking for 2 copies makes three
                    // new rows: the activity and its two copies.
                    TestDb.Field<CheckBox>(form, "aktChB").Checked = true;
                    var wypisy = TestDb.Field<NumericBox>(form, "ileWypisowNBox");
                    Assert.True(wypisy.Enabled);
                    wypisy.Value = 2;
                    wstaw.PerformClick();
                }

                // The new entries go before 2/2024, between it and 1/2024, in the dates shown.
                Assert.Equal("1:1/2024:1:2024-01-10,2:20/2024:2:2024-01-11,3:21/2024:0:2024-01-11,4:22/2024:0:2024-01-11,5:2/2024:0:2024-01-11,6:3/2024:3:2024-01-12,7:4/2024:0:2024-01-13",
                             Q("SELECT GROUP_CONCAT(id_czynnosci, ':', numer_repertorium, ':', numer_aktu, ':', data ORDER BY id_czynnosci) FROM czynnosc"));
                // The new activity (id 2) and one of its copies (id 4) get their placeholder
                // titles, and the copy has status AKTUALNE.
                Assert.Equal("Do uzupełnienia|Wypis do uzupełnienia|AKTUALNE", Q("SELECT CONCAT(a.tytul, '|', w.tytul, '|', w.status) FROM czynnosc a, czynnosc w WHERE a.id_czynnosci = 2 AND w.id_czynnosci = 4"));
                // Old ids shift by three, one for each new row: 2 becomes 5, 3 becomes 6 and 4
                // becomes 7. The fees follow, the copies 3 and 4 have one each, and the new
                // activity 2 has none.
                Assert.Equal("1,3,4,5,6,7", Q("SELECT GROUP_CONCAT(id_czynnosci ORDER BY id_czynnosci) FROM oplata"));
                // The new copy links are 2:3 and 2:4, and the old link 3:4 moved with both of its
                // ends to 6:7.
                Assert.Equal("2:3,2:4,6:7", Q("SELECT GROUP_CONCAT(id_czynnosci, ':', id_wypisu ORDER BY id_czynnosci, id_wypisu) FROM powiazanie_czynnosc_wypis"));
                Assert.Equal("12:1,20:0", Rodzaje(6));
                Assert.Equal("901:0", Rodzaje(7));
                // Only the four saved activities have client links; none of the inserted rows get
                // one.
                Assert.Equal("1,5,6,7", Q("SELECT GROUP_CONCAT(id_czynnosci ORDER BY id_czynnosci) FROM powiazanie_czynnosc_klient"));
                // Each single link row created for old activity 3 must now point at its new id 6.
                foreach (string t in new[] { "karta_transakcji", "powiazanie_czynnosc_dokument", "powiazanie_czynnosc_poprawka", "powiazanie_czynnosc_faktura", "zalacznik" })
                    Assert.Equal("6", Q("SELECT id_czynnosci FROM " + t));
                // After seven activities the next activity id is 8. After six fee rows the next
                // fee id is 7.
                Assert.Equal("8:7", Q("SELECT CONCAT(id_czynnosci, ':', id_oplaty) FROM ostatnie_id"));
            }
        }

        /// <summary>
        /// Two activities are saved, then the ostatnie_id row is deleted so that the insertion's
        /// save cannot take ids.
        /// </summary>
        [Fact]
        public void WstawTellsWhenTheSaveFailsAndInsertsNothing()
        {
            using (var db = Baza("wstawblad"))
            {
                Zapisz(1, "2024-01-10", 1);
                Zapisz(2, "2024-01-11", 2);
                db.Run("DELETE FROM ostatnie_id");
                using (var form = new WstawCzynnoscPomiedzyForm(Parametry(db)))
                {
                    form.Show();
                    TestDb.Field<RepertoriumNumberTextBox>(form, "numerDoWstawieniaRNTB").Text = "1/2024";
                    string tytul = null;
                    // A WinForms timer still ticks while the modal message box runs its own
                    // message loop, so it can answer the box that PerformClick below waits on.
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    timer.Tick += (s, e) =>
                    {
                        // The person reads the box and presses OK.
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                        // Ticks before the box opens find only the form and do nothing.
                        if (box == null)
                            return;
                        // The timer stops before the click, so only the first box is read and
                        // answered.
                        timer.Stop();
                        tytul = box.Text;
                        box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    };
                    timer.Start();
                    // This call returns only after the error box has been closed by the timer.
                    TestDb.Field<Button>(form, "wstawBT").PerformClick();
                    timer.Dispose();
                    Assert.Equal("Błąd zapisu czynności repertorium", tytul);
                }
                // The rows left by the two Zapisz calls are all that remain; the failed insertion
                // added and shifted none.
                Assert.Equal("2,3", Q("SELECT GROUP_CONCAT(id_czynnosci ORDER BY id_czynnosci) FROM czynnosc"));
            }
        }

        [Fact]
        public void ZmienStatystykeListsAndChangesCategoriesOnEachBranch()
        {
            // Activities 1 to 3 lie in the selected year and activity 4 lies outside it. Activity
            // 3 is linked as a copy of 1, and two service providers are added for the notary list.
            using (var db = Baza("statystyka"))
            {
                Zapisz(1, "2024-02-01", 1, -5, 12);
                Zapisz(2, "2024-02-02", 2, 5, -7);
                Zapisz(3, "2024-02-03", 0, 901, 8);
                Zapisz(4, "2023-05-05", 3, -5);
                db.Run("INSERT INTO powiazanie_czynnosc_wypis (id_czynnosci, id_wypisu) VALUES (1, 3)",
                       "INSERT INTO uslugodawca (imie, nazwisko, nazwa) VALUES ('Jan', 'Kowalski', ''), ('Anna', 'Nowak', '')");

                var form = new ZmienStatystykeForm();
                form.Show();
                var notariusz = TestDb.Field<ComboBox>(form, "notariuszCB");
                var stara = TestDb.Field<ComboBox>(form, "oldStatCB");
                var nowa = TestDb.Field<ComboBox>(form, "newStatCB");
                var logi = TestDb.Field<TextBox>(form, "textBox1");
                // Two fixed choices come first, then the service providers in descending id order.
                Assert.Equal(new object[] { "Tylko bez notariusza", "Dla wszystkich notariuszy", "2 Anna Nowak", "1 Jan Kowalski" }, notariusz.Items.Cast<object>().ToArray());
                // The category lists are filled from the rodzaj rows that Baza created.
                Assert.Equal(62, stara.Items.Count);
                Assert.Equal(54, ((Rodzaj)nowa.SelectedItem).Numer);

                TestDb.Field<DateTimePicker>(form, "odDTP").Value = new DateTime(2024, 1, 1);
                TestDb.Field<DateTimePicker>(form, "doDTP").Value = new DateTime(2024, 12, 31);
                // The test expects index 5 to stand for category 5, per the comment on the change
                // below.
                stara.SelectedIndex = 5;
                TestDb.Field<Button>(form, "pokazBT").PerformClick();
                // Only activities 1 and 2 carry category 5 inside the dates. Blank lines are
                // dropped before counting, and each line starts with its position out of the
                // total.
                string[] linie = logi.Lines.Where(l => l.Length > 0).ToArray();
                Assert.Equal(2, linie.Length);
                Assert.StartsWith("1/2 - 1/2024 ", linie[0]);
                Assert.StartsWith("2/2 - 2/2024 ", linie[1]);
                // With index 0 the listing shows only 3/2024, the activity linked as a copy.
                stara.SelectedIndex = 0;
                logi.Text = "";
                TestDb.Field<Button>(form, "pokazBT").PerformClick();
                Assert.StartsWith("1/1 - 3/2024 ", logi.Text);

                // Category 5 becomes 20, superior where 5 was; activity 4 lies outside the dates.
                stara.SelectedIndex = 5;
                nowa.SelectedIndex = 20;
                TestDb.Field<Button>(form, "zmienBT").PerformClick();
                // Activity 1 had 5 as superior and 12 not, so 20 replaces 5 and takes its flag.
                // Activity 2 had 5 as not superior, so 20 stays not superior while 7 keeps its
                // flag.
                Assert.Equal("12:0,20:1", Rodzaje(1));
                Assert.Equal("7:1,20:0", Rodzaje(2));
                // Activity 4 lies outside the dates and keeps 5 untouched.
                Assert.Equal("5:1", Rodzaje(4));

                // The copies lose their statistics, keep the copy type and get 30 as superior.
                stara.SelectedIndex = 0;
                nowa.SelectedIndex = 30;
                TestDb.Field<Button>(form, "zmienBT").PerformClick();
                // Activity 3 loses its statistics type 8, keeps copy type 901, and gets 30 as
                // superior.
                Assert.Equal("30:1,901:0", Rodzaje(3));

                // Clearing removes every statistics category of the activities with category 12.
                stara.SelectedIndex = 12;
                nowa.SelectedIndex = 0;
                TestDb.Field<Button>(form, "zmienBT").PerformClick();
                // Activity 1 had 12, so all of its types go. Activity 2 had no 12 and is
                // unchanged.
                Assert.Equal("", Rodzaje(1));
                Assert.Equal("7:1,20:0", Rodzaje(2));

                // koniecBT disposes the form, which is why this form was not wrapped in using.
                TestDb.Field<Button>(form, "koniecBT").PerformClick();
                Assert.True(form.IsDisposed);

                // With fewer than 54 categories in the database, the last one is preselected.
                db.Run("DELETE FROM rodzaj WHERE numer BETWEEN 30 AND 60");
                using (var mniej = new ZmienStatystykeForm())
                {
                    mniej.Show();
                    nowa = TestDb.Field<ComboBox>(mniej, "newStatCB");
                    Assert.Equal(nowa.Items.Count - 1, nowa.SelectedIndex);
                }
            }
        }

        [Fact]
        public void OstatnieIdReservesUntilSavedAndGivesBackOnAbort()
        {
            using (var db = Baza("ostatnieid"))
            {
                var a = new OstatnieId();
                a.Load();
                // With one seeded row and no activities yet, the first id handed out is 1.
                Assert.Equal(1, a.IdCzynnosci);
                Assert.Equal(new DateTime(2024, 3, 1), a.DataRepertorium);
                var nowa = new CzynnoscRepertorium();
                nowa.Oplaty.Add(new Oplata());
                // Save takes ids from a and returns the batch; nothing is written until that batch
                // runs.
                var zapis = nowa.Save(a);

                // A second allocator waits for the first one's ids.
                var b = new OstatnieId();
                Exception blad = null;
                // The second Load runs on its own thread because it blocks while a holds the ids.
                // Any exception is kept so it can be asserted on the test thread.
                var drugi = new Thread(() => { try { b.Load(); } catch (Exception e) { blad = e; } });
                drugi.Start();
                // A false Join after 1.5 seconds shows that b is still waiting.
                Assert.False(drugi.Join(1500));
                Assert.True(BD.SBD.ExNonQuery(zapis, 15) >= 0);
                a.Save();
                // Once a has saved and released, b's Load finishes and sees the next id, 2.
                a.Abort();
                Assert.True(drugi.Join(10000));
                Assert.Null(blad);
                Assert.Equal(2, b.IdCzynnosci);
                // b hands out ids for an activity with no fees but never saves them, so Abort
                // gives them back.
                new CzynnoscRepertorium().Save(b);
                b.Abort();
                // The stored row shows activity id 2 and fee id 2, the values left by a's save;
                // b's reservation left no trace.
                Assert.Equal("2:2", Q("SELECT CONCAT(id_czynnosci, ':', id_oplaty) FROM ostatnie_id"));

                // Taken at once: every id is stored when it is given, with no Load or Save.
                var odRazu = new OstatnieId(true);
                var c = new CzynnoscRepertorium();
                c.Oplaty.Add(new Oplata());
                c.Oplaty.Add(new Oplata());
                c.Save(odRazu);
                Assert.Equal(2, c.Dane.IdCzynnosci);
                Assert.Equal(3, c.Oplaty[1].IdOplaty);
                Assert.Equal("3:4", Q("SELECT CONCAT(id_czynnosci, ':', id_oplaty) FROM ostatnie_id"));
            }
        }

        [Fact]
        public void RepertoryNumberTextRoundTrip()
        {
            // With Check set, the box parses its text into NumerRepertorium.
            var pole = new RepertoriumNumberTextBox { Check = true };
            pole.Text = "JK 125-1/2024";
            NumerRepertorium nr = pole.NumerRepertorium;
            // The parts read back are initials, number, correction and year.
            Assert.Equal(new object[] { "JK", 125L, 1L, 2024L }, new object[] { nr.Inicjaly, nr.Numer, nr.Poprawka, nr.Rok });
            Assert.Equal("JK 125-1/2024", nr.CalyNumer);

            pole.NumerRepertorium = new NumerRepertorium { Numer = 7, Rok = 2011 };
            Assert.Equal("7/2011", pole.Text);
            // A number that was never set prints as 0.
            Assert.Equal("0/2011", new NumerRepertorium { Rok = 2011 }.ToString());

            // A number outside the format (an import's file path) is kept as it was, until Numer is set.
            pole.Text = @"C:\\akty\\a.not_12";
            // The path cannot be parsed, so Numer stays 0 and the text is shown in red.
            Assert.Equal(0, pole.NumerRepertorium.Numer);
            Assert.Equal(System.Drawing.Color.Red, pole.ForeColor);
            // The copy keeps the unparsed text as CalyNumer. Setting Numer replaces it with a
            // formatted number in the current year.
            var kopia = new NumerRepertorium(pole.NumerRepertorium);
            Assert.Equal(@"C:\\akty\\a.not_12", kopia.CalyNumer);
            kopia.Numer = 3;
            Assert.EndsWith("3/" + DateTime.Today.Year, kopia.CalyNumer);
        }

        [Fact]
        public void ActivitySavedIsReadBackWithFeesClientsAndTypes()
        {
            using (var db = Baza("zapis"))
            {
                var c = new CzynnoscRepertorium();
                // Every field is set to a distinct value, including quotes and non-ASCII text, so
                // the read-back can compare them one to one.
                c.Dane.NumerRepertorium = NumerRepertorium.Parse("AB 15/2024");
                c.Dane.Data = new DateTime(2024, 4, 5);
                c.Dane.NumerAktu = 9;
                c.Dane.Status = StatusCzynnosci.Typ.DZISIEJSZA;
                c.Dane.Tytul = "Umowa sprzedaży 'działki'";
                c.Dane.Tresc = "§ 1.";
                c.Dane.IdUslugodawcy = 3;
                c.Dane.ZnacznikCzasu = new DateTime(2024, 4, 5, 10, 11, 12);
                c.Oplaty.Add(new Oplata(0, 1.5, 23, 2.5, 3.5, 4.5, 5.5, 6.5, 7.5, 0, 0, 8.5, 7, 23, 9.5, 10.5, "Y", "N", "Y", "N", "Y", "N",
                                        26, 27, 28, 29, 34, 35, 1, 2, TypNumeruKWEnum.BrakTypuNieUzywane, "KW1", TypGiifRyzykoEnum.BrakRyzyka, "u", "o", 0));
                // AddLP adds a second fee, which reads back with CzyLP "Y".
                c.Oplaty.AddLP();
                c.Klienci.Add(new KlientArchiwum { IdKlienta = 0, Typ = "01", Imie = "Anna", Nazwisko = "Nowak", DodatkoweInformacje = "córka", Walidacja = "?", Pesel = "02070803628", Ulica = "Długa" });
                var dostepne = ListaDostepnychRodzajow.Create();
                c.Rodzaje.Add(new Rodzaj(dostepne.Get(2)) { CzyNadrzedny = true });
                c.Rodzaje.Add(new Rodzaj(dostepne.Get(902)));
                var ostatnieId = new OstatnieId();
                ostatnieId.Load();
                Assert.True(BD.SBD.ExNonQuery(c.Save(ostatnieId), 15) >= 0, BD.SBD.LastError);
                ostatnieId.Save();

                // Create reads the saved activity with id 1 back from the database, together with
                // its fees, clients and types.
                CzynnoscRepertorium w = CzynnoscRepertorium.Create(1);
                Assert.Equal(new object[] { "AB 15/2024", new DateTime(2024, 4, 5), 9L, StatusCzynnosci.Typ.DZISIEJSZA, "Umowa sprzedaży 'działki'", "§ 1.", 3L, new DateTime(2024, 4, 5, 10, 11, 12) },
                             new object[] { w.Dane.NumerRepertorium.CalyNumer, w.Dane.Data, w.Dane.NumerAktu, w.Dane.Status, w.Dane.Tytul, w.Dane.Tresc, w.Dane.IdUslugodawcy, w.Dane.ZnacznikCzasu });
                Assert.Equal(2, w.Oplaty.Count);
                // Every public property of the first fee and of the client must survive the round
                // trip.
                Assert.Equal(Wlasciwosci(c.Oplaty[0]), Wlasciwosci(w.Oplaty[0]));
                Assert.Equal("Y", w.Oplaty[1].CzyLP);
                Assert.Equal(Wlasciwosci(c.Klienci[0]), Wlasciwosci(w.Klienci.Single()));
                // The type read back as superior is listed first, and each is shown through its
                // ToString.
                Assert.Equal(new[] { "2 Umowa sprzedaży lokalu mieszkalnego:True", "Odpis aktu notarialnego:False" }, w.Rodzaje.Select(r => r + ":" + r.CzyNadrzedny));

                // Saved again as the repair of fees does: one more fee, nothing doubled.
                w.Oplaty.Add(new Oplata());
                // The read-back activity is saved again with an allocator built with true and with
                // a path as its number. The counts then show 3 fees, 1 client link and 2 type
                // links, so the rows were replaced and not added a second time.
                Assert.True(BD.SBD.ExNonQuery(w.Save(new OstatnieId(true), @"C:\\a.not_1"), 15) >= 0, BD.SBD.LastError);
                Assert.Equal(@"C:\\a.not_1|3|1|2", Q("SELECT CONCAT(numer_repertorium, '|', (SELECT COUNT(*) FROM oplata), '|', (SELECT COUNT(*) FROM powiazanie_czynnosc_klient), '|', (SELECT COUNT(*) FROM powiazanie_czynnosc_rodzaj)) FROM czynnosc"));
                Assert.Equal(@"C:\\a.not_1", CzynnoscRepertorium.Create(1).Dane.NumerRepertorium.CalyNumer);
                // No second activity exists, and Create gives null for a missing id.
                Assert.Null(CzynnoscRepertorium.Create(2));
            }
        }

        [Fact]
        public void ComplementRodzajeAddsOnlyTheMissingTypes()
        {
            using (var db = Baza("uzupelnij"))
            {
                // The activity has 5, 12 as superior, and 901.
                Zapisz(1, "2024-02-01", 0, 5, -12, 901);
                // The listing filters by category 12 within the dates, and activities read this
                // way come without their types.
                var lista = ListaCzynnosciRepertorium.CreateZStat(new DateTime(2024, 1, 1), new DateTime(2024, 2, 1), ListaDostepnychRodzajow.Create().Get(12));
                CzynnoscRepertorium c = lista.Single();
                Assert.Empty(c.Rodzaje);
                c.Rodzaje.Add(new Rodzaj(ListaDostepnychRodzajow.Create().Get(5)) { CzyNadrzedny = true });
                // ComplementRodzaje is called twice to show that the second call adds nothing.
                // Type 5 keeps the flag set here, and the stored types 12 and 901 are added with
                // their stored flags.
                c.ComplementRodzaje();
                c.ComplementRodzaje();
                Assert.Equal(new[] { "5:True", "12:True", "901:False" }, c.Rodzaje.Select(r => r.IdRodzaju + ":" + r.CzyNadrzedny));
            }
        }
    }
}
