using System;
using System.Collections.Generic;
using System.Data;
using AKT3.DB;

namespace AKT3.Classes.DataBase
{
    /// <summary>
    /// Rozdaje id nowych czynności, opłat i klientów archiwum z tabeli ostatnie_id, która trzyma
    /// następne wolne id każdego rodzaju.
    /// Zwykły: Load() na własnym połączeniu zaczyna transakcję i blokuje wiersz ostatnie_id, więc
    /// nikt inny nie dostanie tych samych id; Save() zapisuje, ile wydano, i zwalnia blokadę; Abort()
    /// oddaje niezapisane id (wywołany po Save() nic nie robi).
    /// Z odRazu = true każde id jest zapisywane w tabeli w chwili wydania, bez blokady, więc jeden
    /// obiekt może służyć wielu zapisom bez Load(); Save() i Abort() nie mają wtedy czego robić.
    /// </summary>
    public class OstatnieId
    {
        static readonly string[] rodzaje = { "id_czynnosci", "id_oplaty", "id_klienta", "id_klienta_archiwum" };

        readonly bool odRazu;
        BD polaczenie;
        long idWiersza;
        Dictionary<string, long> nastepne;

        public OstatnieId()
            : this(false)
        {
        }

        public OstatnieId(bool odRazu)
        {
            this.odRazu = odRazu;
        }

        /// <summary>Data repertorium zapisana przy ostatnich id; dzisiejsza, gdy jej nie ma.</summary>
        public DateTime DataRepertorium
        {
            get
            {
                string d = BD.SExQueryS("SELECT data_repertorium FROM ostatnie_id ORDER BY id LIMIT 1");
                return d.Length > 0 ? Convertions.DateMToR(d) : DateTime.Today;
            }
        }

        /// <summary>Id, które dostanie następna nowa czynność (po Load()).</summary>
        public long IdCzynnosci
        {
            get { return nastepne != null ? nastepne["id_czynnosci"] : 0; }
        }

        public void Load()
        {
            Abort();
            BD s = BD.SBD;
            if (!odRazu)
            {
                polaczenie = new BD(DBType.MySQL, s.Serwer, s.BazaDanych, s.Uzytkownik, s.Haslo, s.Port);
                polaczenie.polacz(false);
                polaczenie.ExNonQuery("START TRANSACTION", 15);
                s = polaczenie;
            }
            DataTable dt = s.ExQueryDT("SELECT id, " + string.Join(", ", rodzaje) + " FROM ostatnie_id ORDER BY id LIMIT 1" + (odRazu ? "" : " FOR UPDATE"));
            if (dt.Rows.Count == 0)
            {
                string blad = s.LastError;
                Abort();
                throw new Exception("Nie można odczytać tabeli ostatnie_id. " + blad);
            }
            idWiersza = Convert.ToInt64(dt.Rows[0]["id"]);
            nastepne = new Dictionary<string, long>();
            foreach (string r in rodzaje)
                nastepne[r] = Convert.ToInt64(dt.Rows[0][r]);
        }

        /// <summary>Wydaje następne id danego rodzaju (kolumny ostatnie_id, np. "id_oplaty").</summary>
        internal long Nowe(string rodzaj)
        {
            if (odRazu)
            {
                // LAST_INSERT_ID(x) zapamiętuje x dla tego połączenia, więc odczyt zaraz po zmianie
                // daje wartość ustawioną właśnie tu.
                if (BD.SBD == null || BD.SBD.ExNonQuery("UPDATE ostatnie_id SET " + rodzaj + " = LAST_INSERT_ID(" + rodzaj + " + 1) ORDER BY id LIMIT 1", 15) <= 0)
                    throw new Exception("Nie można zapisać tabeli ostatnie_id. " + BD.SBD?.LastError);
                return Convert.ToInt64(BD.SBD.ExQueryS("SELECT LAST_INSERT_ID()")) - 1;
            }
            if (polaczenie == null)
                throw new InvalidOperationException("OstatnieId: Load() nie został wywołany.");
            return nastepne[rodzaj]++;
        }

        public void Save()
        {
            if (polaczenie == null)
                return;
            var q = new AKT3.DataBase.Queries();
            q.Add("UPDATE ostatnie_id SET id_czynnosci = @p0, id_oplaty = @p1, id_klienta = @p2, id_klienta_archiwum = @p3 WHERE id = @p4",
                  nastepne["id_czynnosci"], nastepne["id_oplaty"], nastepne["id_klienta"], nastepne["id_klienta_archiwum"], idWiersza);
            q.Add("COMMIT");
            int wynik = polaczenie.ExNonQuery(q, 15);
            string blad = polaczenie.LastError;
            Abort();
            if (wynik < 0)
                throw new Exception("Nie można zapisać tabeli ostatnie_id. " + blad);
        }

        public void Abort()
        {
            if (polaczenie == null)
                return;
            polaczenie.ExNonQuery("ROLLBACK", 15);
            polaczenie.Rozlacz();
            polaczenie = null;
        }
    }
}
