using System.Collections.Generic;
using System.Linq;
using AKT3.Classes.SimpleLogger;
using AKT3.Classes.XPO;
using AKT3.Classes.XPO.Database;
using Dapper;
using DevExpress.Xpo;
using Npgsql;

namespace AKT3.Classes.Import.Rejnet
{
    /// <summary>Baza programu Rejnet (PostgreSQL), z której importujemy klientów.</summary>
    public class RejnetDB
    {
        readonly string polaczenie;

        public RejnetDB(string host, int port, string user, string password, string database)
        {
            // The builder quotes values, so special characters in the password do not break the
            // string.
            polaczenie = new NpgsqlConnectionStringBuilder { Host = host, Port = port, Username = user, Password = password, Database = database }.ConnectionString;
        }

        /// <summary>
        /// Kopiuje klientów z tabeli klienci do tabeli klient bazy XPDB.NotarisXDB; z checkExisting
        /// pomija klientów, którzy już tam są (ten sam PESEL lub NIP, a bez nich ta sama nazwa).
        /// </summary>
        public void KlienciImport(bool checkExisting)
        {
            Session session = XPDB.NotarisXDB.Session;
            // Without checkExisting the list is empty and every row is added. Clients added during
            // this run are not added to the list, so repeats inside klienci are all imported.
            List<XPKlient> istniejacy = checkExisting ? new XPCollection<XPKlient>(session) : new List<XPKlient>();
            int dodani = 0, pominieci = 0;
            using (var c = new NpgsqlConnection(polaczenie))
            {
                foreach (var r in c.Query("SELECT nazwisko, imie, nazwa, pesel, nip, regon, kod_pocztowy, miejscowosc, ulica, nr_domu, nr_lokalu FROM klienci ORDER BY id"))
                {
                    var k = new XPKlient(session)
                    {
                        Nazwisko = r.nazwisko ?? "", Imie = r.imie ?? "", Nazwa = r.nazwa ?? "", Pesel = r.pesel ?? "", Nip = r.nip ?? "", Regon = r.regon ?? "",
                        KodPocztowy = r.kod_pocztowy, Miejscowosc = r.miejscowosc, Ulica = r.ulica, NumerDomu = r.nr_domu, NumerLokalu = r.nr_lokalu
                    };
                    // With a PESEL or NIP, a client matches on either non-empty one, even when the
                    // names differ. Without both, surname, first name and name must all be equal.
                    if (istniejacy.Any(x => k.Pesel.Length + k.Nip.Length > 0 ? (k.Pesel.Length > 0 && x.Pesel == k.Pesel) || (k.Nip.Length > 0 && x.Nip == k.Nip)
                                                                              : x.Nazwisko == k.Nazwisko && x.Imie == k.Imie && x.Nazwa == k.Nazwa))
                    {
                        ++pominieci;
                        continue;
                    }
                    // 1 when there is a surname, otherwise 2.
                    k.Rodzaj = k.Nazwisko.Length > 0 ? 1 : 2;
                    k.Walidacja = Walidacja.SprawdzKlienta(k.Nip, k.Pesel, k.Regon);
                    k.Save();
                    ++dodani;
                }
            }
            XPOstatnie_id.Repair(session);
            Logger.Log(Logger.Level.REPORT, "Zaimportowano klientów: " + dodani + ", pominięto istniejących: " + pominieci + ".");
        }
    }
}
