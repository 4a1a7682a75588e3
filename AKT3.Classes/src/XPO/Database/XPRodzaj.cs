/*
 * Loads the rodzaj dictionary from a CSV resource embedded in the assembly and writes it in one
 * batch. New ids are inserted, and existing ones get their numer, nazwa and status overwritten.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using AKT3.Classes.DBQueries;
using Dapper;
using DevExpress.Xpo;

namespace AKT3.Classes.XPO.Database
{
    /// <summary>Rodzaje czynności: kategorie statystyki i rodzaje wypisów.</summary>
    public partial class XPRodzaj
    {
        public static string[] SQL_Create() { return Tabela.Create("rodzaj", "id_rodzaju", "numer BIGINT NOT NULL DEFAULT 0, nazwa VARCHAR(255), status VARCHAR(20)"); }

        /// <summary>
        /// Wpisuje do tabeli rodzaj rodzaje z pliku data/rodzaje.csv (id;numer;nazwa;status),
        /// zmieniając już zapisane o tych samych id.
        /// </summary>
        public static void Update(Session session)
        {
            var rodzaje = new List<object>();
            using (var plik = new StreamReader(typeof(XPRodzaj).Assembly.GetManifestResourceStream("AKT3.Classes.rodzaje.csv"), Encoding.UTF8))
            {
                // The first line is a header and is skipped.
                plik.ReadLine();
                string linia;
                while ((linia = plik.ReadLine()) != null)
                {
                    string[] p = linia.Split(';');
                    // Lines without exactly four fields are skipped, such as a blank line or a
                    // name that itself contains a semicolon. A non-numeric id or numer makes
                    // long.Parse throw before anything is written.
                    if (p.Length == 4)
                        rodzaje.Add(new { Id = long.Parse(p[0]), Numer = long.Parse(p[1]), Nazwa = p[2], Status = p[3] });
                }
            }
            // Dapper runs the statement once for each element of the list, so an empty list writes
            // nothing.
            session.Connection.Execute("INSERT INTO rodzaj (id_rodzaju, numer, nazwa, status) VALUES (@Id, @Numer, @Nazwa, @Status) " +
                "ON DUPLICATE KEY UPDATE numer = VALUES(numer), nazwa = VALUES(nazwa), status = VALUES(status)", rodzaje);
        }
    }
}
