using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AKT3.Classes.DataBase;
using AKT3.Classes.SimpleLogger;
using AKT3.Classes.XPO;
using AKT3.Classes.XPO.Database;
using AKT3.DataBase;
using AKT3.DB;
using DevExpress.Xpo;

namespace AKT3.Classes.MaintenanceTools
{
    public static class DBTools
    {
        /// <summary>
        /// Doprowadza bazę do wersji AKTVersion.ActualVersion: zakłada brakujące tabele, widoki i
        /// wiersz ostatnie_id, wykonuje aktualizacje wersji starszych niż ta bazy i zapisuje wpis w
        /// informacja. Łączy się podanym kontem, potem kontem systemowym i kontem bez ustawień.
        /// </summary>
        public static void UpdateDataBaseToCurrent(string serwer, string baza, string uzytkownik, string haslo, int port, Form parentForm)
        {
            // Tries the given account, then the system account, then the account with no settings.
            BD.SBD = new BD(serwer, baza, uzytkownik, haslo, port);
            if (!BD.SBD.Connected)
                BD.SBD = new BD(DBSysUsers.SysUser, serwer, baza, port);
            if (!BD.SBD.Connected)
                BD.SBD = new BD(DBSysUsers.NotSet, serwer, baza, port);
            // LastError here comes from the last attempt only.
            if (!BD.SBD.Connected)
            {
                Logger.Log(Logger.Level.REPORT, "Błąd: Brak połączenia z bazą. " + BD.SBD.LastError);
                MessageBox.Show(parentForm, "Brak połączenia z bazą.\r\n" + BD.SBD.LastError, "Aktualizacja bazy");
                return;
            }

            string wersja = Informacja.CurrentDBVersion();
            Logger.Log(Logger.Level.REPORT, "Aktualizacja bazy " + baza + " z wersji " + (wersja.Length > 0 ? wersja : "nieznanej") + " do " + AKTVersion.ActualVersion + ".");
            try
            {
                var q = new Queries();
                // Each public static parameterless method with one of these names is called. It
                // may return a string or IEnumerable<string>; any other return type fails the cast
                // below.
                foreach (Type t in typeof(DBTools).Assembly.GetTypes().Where(t => t.Namespace == "AKT3.Classes.DBQueries" || t.Namespace == "AKT3.Classes.XPO.Database" || t.Namespace == "AKT3.Classes.FluNH.Entities"))
                    foreach (string nazwa in new[] { "SQL_Create", "SQL_Create_3_0_0", "Query_CreateTeable", "Create" })
                    {
                        MethodInfo m = t.GetMethod(nazwa, BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
                        // CreateMySQLTable is skipped: none of its methods are called.
                        object sql = t == typeof(DBQueries.CreateMySQLTable) ? null : m?.Invoke(null, null);
                        if (sql is string)
                            q.Add((string)sql);
                        else if (sql != null)
                            q.AddRange((IEnumerable<string>)sql);
                    }
                q.AddRange(DBQueries.CreateRodzajKlientaTable.InsertDefault());
                // All creation statements run in one batch with a 60 s timeout; a negative result
                // is an error.
                if (BD.SExNonQuery(q, 60) < 0)
                    throw new Exception(BD.SBD.LastError);

                XPDB.NotarisXDB = new XPODBo(BD.SBD.Serwer, BD.SBD.BazaDanych, BD.SBD.Port, BD.SBD.Uzytkownik, BD.SBD.Haslo);
                Session s = XPDB.NotarisXDB.SesionNew(true, true);
                // Every XPBaseObject subclass is created with a Session argument, so each needs a
                // public constructor taking one.
                foreach (Type t in typeof(DBTools).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(XPBaseObject))))
                    XPDB.NotarisXDB.CreateTable((XPBaseObject)Activator.CreateInstance(t, s));
                XPOstatnie_id.Repair(s);

                // Clears the first batch so it is not sent again.
                q.Clear();
                q.AddRange(XPO.Database.Views.XPVFinanseKasa.SQL_Create());
                q.AddRange(XPO.Database.Views.XPVFinansePlatnosc.SQL_Create());
                q.AddRange(XPO.Database.Views.XPVFinanseFaktura.SQL_Create());
                if (BD.SExNonQuery(q, 15) < 0)
                    throw new Exception(BD.SBD.LastError);
                Logger.Log(Logger.Level.REPORT, "Tabele i widoki uzupełnione.");

                Version v;
                // An empty or unparsable version counts as 0.0, so every version-gated update
                // runs.
                if (!Version.TryParse(wersja, out v))
                    v = new Version(0, 0);
                XPRodzaj.Update(s);
                // Each step runs only for databases older than its version; XPRodzaj.Update runs
                // every time.
                if (v < new Version(4, 1, 5))
                    XPAnkietaPytanie.UpdateTo_4_1_5(s);
                if (v < new Version(4, 1, 11))
                    XPKodus.Update_4_1_11(s);

                // The result is not checked, so a failed insert here is not reported.
                BD.SExNonQuery(new Informacja(DateTime.Now, AKTVersion.ActualVersion, "Aktualizacja bazy danych z wersji " + wersja + " do " + AKTVersion.ActualVersion,
                                              BD.SBD.Uzytkownik, "").Save(), 15);
                Logger.Log(Logger.Level.REPORT, "Baza zaktualizowana do wersji " + AKTVersion.ActualVersion + ".");
                MessageBox.Show(parentForm, "Baza " + baza + " zaktualizowana do wersji " + AKTVersion.ActualVersion + ".", "Aktualizacja bazy");
            }
            catch (Exception ex)
            {
                // Batches already run stay applied. No informacja entry is written, so the next
                // run starts from the same stored version.
                Logger.Log(Logger.Level.REPORT, "Błąd aktualizacji bazy: " + ex.Message);
                MessageBox.Show(parentForm, "Błąd aktualizacji bazy:\r\n" + ex.Message, "Aktualizacja bazy");
            }
        }

        /// <summary>Zapytanie zamieniające w kolumnie tabeli każdy tekst z na tekst na.</summary>
        public static Queries PoprawText(string tabela, string kolumna, string z, string na)
        {
            // Doubling backticks keeps the name inside the quotes, e.g. a`b becomes `a``b`. The
            // texts go as parameters.
            string k = "`" + kolumna.Replace("`", "``") + "`";
            var q = new Queries();
            q.Add("UPDATE `" + tabela.Replace("`", "``") + "` SET " + k + " = REPLACE(" + k + ", @p0, @p1)", z, na);
            return q;
        }
    }
}
