/*
 * Checks the database layer against a MySQL server: the Informacja history table and the
 * HistoryView that lists it, how a BD connection answers after a failed login, ordered batch
 * execution of Queries, and reading the Repertorium ini file. Tests that need a database run
 * inside a TestDb and issue SQL through BD.SBD or the static BD.S helpers. The ini test saves the
 * static configuration values first and writes them back in finally, since they are shared by the
 * whole process.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AKT3.Classes.Configuration;
using AKT3.Classes.DataBase;
using AKT3.Classes.DBQueries;
using AKT3.DataBase;
using AKT3.DB;
using AKT3.Tool.Views;
using Xunit;

namespace AKT3.Tests
{
    public class DataBaseTests
    {
        [Fact]
        public void HistoryListsInformacjaRowsAndShowsTheSelectedOne()
        {
            using (var db = new TestDb("history"))
            {
                BD.SBD.ExNonQuery(new Queries(CreateInformacjaTable.Create()), 15);
                // The second row's description contains single quotes, so Save must carry them
                // through; the label check below shows they come back unchanged.
                BD.SBD.ExNonQuery(new Informacja(new DateTime(2024, 1, 2, 3, 4, 5), "4.1.11", "Utworzenie", "Jan", "pierwszy").Save(), 15);
                BD.SBD.ExNonQuery(new Informacja(new DateTime(2025, 6, 7, 8, 9, 10), "5.0.0", "Aktualizacja", "Anna", "drugi 'opis'").Save(), 15);

                // The view is hosted on a shown form before its list is read.
                using (var form = new Form())
                {
                    var view = new HistoryView();
                    form.Controls.Add(view);
                    form.Show();
                    var list = TestDb.Field<ListView>(view, "informations");
                    Assert.Equal(2, list.Items.Count);
                    // The row inserted second is listed second, with its date formatted as
                    // year-month-day and 24-hour time.
                    Assert.Equal("2025-06-07 08:09:10", list.Items[1].Text);
                    Assert.Equal("Aktualizacja", list.Items[1].SubItems[2].Text);

                    // Selecting the item fills the detail labels from that row.
                    list.Items[1].Selected = true;
                    Assert.Equal("2025-06-07 08:09:10", TestDb.Field<Label>(view, "data").Text);
                    Assert.Equal("5.0.0", TestDb.Field<Label>(view, "wersja").Text);
                    Assert.Equal("Aktualizacja", TestDb.Field<Label>(view, "operacja").Text);
                    Assert.Equal("Anna", TestDb.Field<Label>(view, "osoba").Text);
                    Assert.Equal("drugi 'opis'", TestDb.Field<Label>(view, "opis").Text);
                }
                // The version of the row that is both newest and last inserted.
                Assert.Equal("5.0.0", Informacja.CurrentDBVersion());
            }
        }

        [Fact]
        public void CurrentDBVersionOfAnEmptyTableIsEmpty()
        {
            using (var db = new TestDb("emptyversion"))
            {
                BD.SBD.ExNonQuery(new Queries(CreateInformacjaTable.Create()), 15);
                // An empty table gives an empty string, not null or an exception.
                Assert.Equal("", Informacja.CurrentDBVersion());
            }
        }

        [Fact]
        public void WrongPasswordLeavesTheConnectionClosedAndQueriesAnswerEmpty()
        {
            var bd = new BD(TestDb.Server, "mysql", "root", "wrong", TestDb.Port);
            // A refused login leaves the connection closed and records the reason in LastError.
            Assert.False(bd.Connected);
            Assert.NotEqual("", bd.LastError);
            // After a failed connection each query form answers empty or negative instead of
            // throwing.
            Assert.Equal("", bd.ExQueryS("SELECT 1"));
            Assert.Equal(0, bd.ExQueryDT("SELECT 1").Rows.Count);
            Assert.True(bd.ExNonQuery("SELECT 1", 15) < 0);
        }

        [Fact]
        public void QueriesRunInOrderAndStopAtTheFirstError()
        {
            using (var db = new TestDb("batch"))
            {
                var q = new Queries();
                q.Add("CREATE TABLE t (id INT PRIMARY KEY, v VARCHAR(10))");
                // @p0 is bound to a string containing a quote, so the value is passed as a
                // parameter.
                q.Add("INSERT INTO t VALUES (1, @p0)", "a'b");
                q.Add("UPDATE t SET v = CONCAT(v, 'c')");
                var batch = new Queries();
                batch.AddRange(q);
                // 2 matches the rows changed by the INSERT and the UPDATE; the CREATE changes
                // none.
                Assert.Equal(2, BD.SBD.ExNonQuery(batch, 15));
                Assert.Equal("a'bc", BD.SExQueryS("SELECT v FROM t"));

                batch.Clear();
                batch.Add("INSERT INTO t VALUES (2, 'x')");
                batch.Add("INSERT INTO t VALUES (1, 'duplicate')");
                batch.Add("INSERT INTO t VALUES (3, 'never')");
                // The second insert hits the primary key, so the result is negative and the third
                // statement never runs.
                Assert.True(BD.SExNonQuery(batch, 15) < 0);
                // Rows 1 and 2 remain: statements run before the failure are kept.
                Assert.Equal("2", BD.SExQueryS("SELECT COUNT(*) FROM t"));
            }
        }

        [Fact]
        public void RepertoriumIniIsReadByLoadPath()
        {
            string path = Path.GetTempFileName();
            // Covers spaces around "=", a line starting with ";" that repeats a key, and the key
            // read into RepertoriumConfiguration2.
            File.WriteAllLines(path, new[] { "[Repertorium]", "IP=10.1.2.3", "Baza = kancelaria", "Port=3310", "AutoLogin=1", "; OldEdytorPath=x", "OldEdytorPath=/srv/akt", "IdDomyslnegoUslugodawcy=7" });
            // Current static values, restored in finally so later tests see the process's own
            // settings.
            string ip = RepertoriumConfiguration.IP, baza = RepertoriumConfiguration.Baza, edytor = RepertoriumConfiguration.OldEdytorPath;
            int port = RepertoriumConfiguration.Port;
            bool autoLogin = RepertoriumConfiguration.AutoLogin;
            long uslugodawca = RepertoriumConfiguration2.Repertorium.IdDomyslnegoUslugodawcy;
            try
            {
                RepertoriumConfiguration.Load(path);
                Assert.Equal("10.1.2.3", RepertoriumConfiguration.IP);
                Assert.Equal("kancelaria", RepertoriumConfiguration.Baza);
                Assert.Equal(3310, RepertoriumConfiguration.Port);
                Assert.True(RepertoriumConfiguration.AutoLogin);
                // The ";" line is skipped, so only the real value is read.
                Assert.Equal("/srv/akt", RepertoriumConfiguration.OldEdytorPath);
                // Load also fills RepertoriumConfiguration2.
                Assert.Equal(7, RepertoriumConfiguration2.Repertorium.IdDomyslnegoUslugodawcy);
            }
            finally
            {
                RepertoriumConfiguration.IP = ip;
                RepertoriumConfiguration.Baza = baza;
                RepertoriumConfiguration.Port = port;
                RepertoriumConfiguration.AutoLogin = autoLogin;
                RepertoriumConfiguration.OldEdytorPath = edytor;
                RepertoriumConfiguration2.Repertorium.IdDomyslnegoUslugodawcy = uslugodawca;
                File.Delete(path);
            }
        }
    }
}
