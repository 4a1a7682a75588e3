/*
 * Verifies the dictionary tables that the XPO classes fill from a download service, the repair of
 * the ostatnie_id counters, and the finance views built over payment tables. Each test creates its
 * tables with the classes' SQL_Create statements inside a TestDb; Sesja then points the
 * process-wide XPDB.NotarisXDB at that database and opens a session for the loaders. Some loaders
 * run twice to show a repeated update adds no duplicate rows, and rows inserted beforehand show
 * which updates overwrite existing names and which leave them.
 */
using System;
using System.Net;
using AKT3.Classes.DBQueries;
using AKT3.Classes.FluNH;
using AKT3.Classes.FluNH.Entities;
using AKT3.Classes.XPO;
using AKT3.Classes.XPO.Database;
using AKT3.Classes.XPO.Database.Views;
using AKT3.DataBase;
using AKT3.DB;
using DevExpress.Xpo;
using Xunit;

namespace AKT3.Tests
{
    public class DictionaryTests
    {
        /// <summary>
        /// Replaces the process-wide XPDB.NotarisXDB on every call, so all XPO code then works on
        /// this test's database as root with an empty password.
        /// </summary>
        static Session Sesja(TestDb db)
        {
            XPDB.NotarisXDB = new XPODBo(TestDb.Server, db.Name, TestDb.Port, "root", "");
            return XPDB.NotarisXDB.SesionNew(true, false);
        }

        [Fact]
        public void DictionariesHoldTheServedRows()
        {
            using (var db = new TestDb("dict"))
            {
                var q = new Queries();
                q.AddRange(XPTerc.SQL_Create()); q.AddRange(XPSimcRodz.SQL_Create()); q.AddRange(XPSimc.SQL_Create()); q.AddRange(XPUlic.SQL_Create());
                q.AddRange(XPKodus.SQL_Create()); q.AddRange(XPEdkodygmin.SQL_Create_3_0_0()); q.AddRange(XPAnkietaPytanie.SQL_Create());
                q.Add(NumerWydzialuKW.Query_CreateTeable());
                // Non-negative means no statement in the batch failed.
                Assert.True(BD.SExNonQuery(q, 15) >= 0);
                // Old names put in first so the updates below can be seen replacing them.
                db.Run("INSERT INTO kodus (kod, nazwa) VALUES ('0202', 'stara nazwa')", "INSERT INTO numer_wydzialu_kw (kod, nazwa) VALUES ('WA1M', 'stara nazwa')");

                Session s = Sesja(db);
                XPTerc.LoadData(s);
                XPSimcRodz.LoadData(s);
                XPSimc.LoadData(s);
                XPUlic.LoadData(s);
                // A second load of terc; the count of 7 shows reloading adds no duplicates.
                XPTerc.LoadData(s);
                Assert.Equal("7", BD.SExQueryS("SELECT COUNT(*) FROM terc"));
                Assert.Equal("gmina wiejska", BD.SExQueryS("SELECT nazdod FROM terc WHERE woj = '02' AND pow = '01' AND gmi = '02'"));
                Assert.Equal("", BD.SExQueryS("SELECT gmi FROM terc WHERE nazwa = 'MAZOWIECKIE' AND gmi IS NULL"));
                Assert.Equal("miasto", BD.SExQueryS("SELECT nazwa_rm FROM simc_rodz WHERE rm = '96'"));
                Assert.Equal("Bożejowice", BD.SExQueryS("SELECT nazwa FROM simc WHERE sym = '0878547'"));
                Assert.Equal("Jerozolimskie", BD.SExQueryS("SELECT nazwa_1 FROM ulic WHERE cecha = 'al.'"));

                // ImportFromServer leaves an existing row's name alone; Update_4_1_11 then
                // overwrites it and brings the table to three rows.
                XPKodus.ImportFromServer(s);
                Assert.Equal("stara nazwa", BD.SExQueryS("SELECT nazwa FROM kodus WHERE kod = '0202'"));
                XPKodus.Update_4_1_11(s);
                Assert.Equal("3", BD.SExQueryS("SELECT COUNT(*) FROM kodus"));
                Assert.Equal("URZĄD SKARBOWY W BOLESŁAWCU", BD.SExQueryS("SELECT nazwa FROM kodus WHERE kod = '0202'"));

                XPEdkodygmin.UpdateFromServer(s);
                Assert.Equal("Bolesławiec (gmina miejska)", BD.SExQueryS("SELECT nazwa FROM edkodygmin WHERE kod = '0201011'"));
                Assert.Equal("3", BD.SExQueryS("SELECT COUNT(*) FROM edkodygmin"));

                XPAnkietaPytanie.UpdateTo_4_1_5(s);
                // Run twice; the count stays at 5.
                XPAnkietaPytanie.UpdateTo_4_1_5(s);
                Assert.Equal("5", BD.SExQueryS("SELECT COUNT(*) FROM ankieta_pytanie"));

                // NumerWydzialuKW.Update uses the FluDB connection rather than XPO, so it gets its
                // own connection to the same database.
                FluDB.NotarisFDB = new FluDBo(TestDb.Server, db.Name, "root", "", TestDb.Port);
                NumerWydzialuKW.Update();
                Assert.Equal("3", BD.SExQueryS("SELECT COUNT(*) FROM numer_wydzialu_kw"));
                Assert.Equal("Sąd Rejonowy dla Warszawy-Mokotowa w Warszawie, XIII Wydział Ksiąg Wieczystych", BD.SExQueryS("SELECT nazwa FROM numer_wydzialu_kw WHERE kod = 'WA1M'"));
            }
        }

        [Fact]
        public void AFailedDownloadLeavesTheDictionaryAsItWas()
        {
            using (var db = new TestDb("dictfail"))
            {
                // Only the first create statement of terc, plus one row that must survive.
                db.Run(XPTerc.SQL_Create()[0], "INSERT INTO terc (woj, nazwa) VALUES ('02', 'DOLNOŚLĄSKIE')");
                string adres = Slowniki.Adres;
                // An address where the download fails; restored in finally because Slowniki.Adres
                // is static.
                Slowniki.Adres = "http://127.0.0.1:9/slowniki/";
                try
                {
                    Assert.Throws<WebException>(() => XPTerc.LoadData(Sesja(db)));
                }
                finally
                {
                    Slowniki.Adres = adres;
                }
                // The existing row is still there, so a failed download does not empty the table.
                Assert.Equal("1", BD.SExQueryS("SELECT COUNT(*) FROM terc"));
            }
        }

        [Fact]
        public void RepairSetsTheCountersPastTheHighestIdsInUse()
        {
            using (var db = new TestDb("repair"))
            {
                var q = new Queries();
                q.AddRange(XPCzynnosc.SQL_Create()); q.AddRange(XPOplata.SQL_Create()); q.AddRange(XPKlient.SQL_Create());
                q.AddRange(XPKlient_archiwum.SQL_Create()); q.AddRange(XPOstatnie_id.SQL_Create());
                BD.SExNonQuery(q, 15);
                // With all tables empty, every counter becomes 1.
                XPOstatnie_id.Repair(null);
                Assert.Equal("1", BD.SExQueryS("SELECT COUNT(*) FROM ostatnie_id WHERE id_czynnosci = 1 AND id_klienta = 1"));

                db.Run("INSERT INTO czynnosc (id_czynnosci) VALUES (41)", "INSERT INTO oplata (id_oplaty, id_czynnosci) VALUES (7, 41)",
                       "INSERT INTO klient (id_klienta) VALUES (12)", "INSERT INTO klient_archiwum (id_klienta) VALUES (30)");
                XPOstatnie_id.Repair(null);
                // Each counter is one past the highest id in use: 41 gives 42, 7 gives 8, 12 gives
                // 13, and the archive's 30 gives 31, counted apart from klient.
                Assert.Equal("42 8 13 31", BD.SExQueryS("SELECT CONCAT_WS(' ', id_czynnosci, id_oplaty, id_klienta, id_klienta_archiwum) FROM ostatnie_id"));
                // Repair updates the single row instead of adding another.
                Assert.Equal("1", BD.SExQueryS("SELECT COUNT(*) FROM ostatnie_id"));
            }
        }

        [Fact]
        public void FinanceViewsAnswerOverTheirTables()
        {
            using (var db = new TestDb("views"))
            {
                var q = new Queries();
                q.AddRange(XPCzynnosc.SQL_Create()); q.AddRange(XPFaktura.SQL_Create());
                BD.SExNonQuery(q, 15);
                Session s = Sesja(db);
                // These two tables are created from the XPO class mappings rather than from SQL.
                XPDB.NotarisXDB.CreateTable(new XPKpkw(s));
                XPDB.NotarisXDB.CreateTable(new XPPlatnosc(s));
                q.Clear();
                // The views are created only after every table they read exists.
                q.AddRange(XPVFinanseKasa.SQL_Create()); q.AddRange(XPVFinansePlatnosc.SQL_Create()); q.AddRange(XPVFinanseFaktura.SQL_Create());
                Assert.True(BD.SExNonQuery(q, 15) >= 0, BD.SBD.LastError);

                new XPKpkw(s) { Typ = "KP", Numer = "1/KP", Data = DateTime.Today, Kwota = 100 }.Save();
                new XPKpkw(s) { Typ = "KW", Numer = "1/KW", Data = DateTime.Today, Kwota = 30 }.Save();
                db.Run("INSERT INTO czynnosc (id_czynnosci, numer_repertorium) VALUES (5, '5/2026')", "INSERT INTO faktura (id_faktury, numer, brutto) VALUES (3, 'FV 1', 123)");
                new XPPlatnosc(s) { IdCzynnosci = 5, IdFaktury = 3, Data = DateTime.Today, Kwota = 23, Forma = "gotówka" }.Save();
                new XPPlatnosc(s) { IdFaktury = 3, Data = DateTime.Today, Kwota = 50, Forma = "przelew" }.Save();

                // KP 100 and KW 30 sum to 70, so the view counts KW amounts as negative.
                Assert.Equal("70", BD.SExQueryS("SELECT SUM(kwota) FROM v_finanse_kasa"));
                // The payment view joins czynnosc to show the repertory number for the payment
                // tied to activity 5.
                Assert.Equal("5/2026", BD.SExQueryS("SELECT numer_repertorium FROM v_finanse_platnosc WHERE forma = 'gotówka'"));
                // Invoice gross 123 with payments of 23 and 50 gives 73 paid and 50 remaining.
                Assert.Equal("73 50", BD.SExQueryS("SELECT CONCAT_WS(' ', zaplacono, pozostalo) FROM v_finanse_faktura"));
            }
        }
    }
}
