/*
 * Loads a repertory act (a row of czynnosc) from the shared connection BD.SBD, together with its
 * fees, archived clients and kinds, and builds the ordered batch of queries that writes all of
 * them back. Create reads the act row through the DataRow constructor, then loads fees and clients
 * through their own queries, and calls ComplementRodzaje to add the kinds. Save first gives out
 * any missing ids from OstatnieId, because the child rows and link rows all need the act id. It
 * then emits an insert for the act and, for each child set, a DELETE followed by inserts, so the
 * batch replaces what was stored before. Nothing runs here: the caller executes the returned
 * Queries.
 */
using System;
using System.Data;
using AKT3.Classes.DataBase;
using AKT3.DataBase;
using AKT3.DB;

namespace AKT3.Classes.BasicData
{
    /// <summary>Dane czynności repertorium (wiersz tabeli czynnosc).</summary>
    public class DaneCzynnosci
    {
        /// <summary>
        /// Today's date, the current time as timestamp, empty texts, and a NumerRepertorium for the
        /// current year with Numer 0. IdCzynnosci starts at 0, which Save treats as "no id yet".
        /// </summary>
        public DaneCzynnosci()
        {
            NumerRepertorium = new NumerRepertorium();
            Data = DateTime.Today;
            Tytul = "";
            Tresc = "";
            ZnacznikCzasu = DateTime.Now;
        }

        /// <summary>
        /// 0 or less means the act has no id yet; Save then takes a new one from OstatnieId.
        /// </summary>
        public long IdCzynnosci { get; set; }
        public NumerRepertorium NumerRepertorium { get; set; }
        public long IdUslugodawcy { get; set; }
        public DateTime Data { get; set; }
        /// <summary>
        /// Stored as the enum member's name: Save writes ToString() and the DataRow constructor
        /// uses Enum.Parse.
        /// </summary>
        public StatusCzynnosci.Typ Status { get; set; }
        public string Tytul { get; set; }
        public string Tresc { get; set; }
        public DateTime ZnacznikCzasu { get; set; }
        /// <summary>Numer aktu notarialnego; 0 gdy czynność nie jest aktem.</summary>
        public long NumerAktu { get; set; }
    }

    /// <summary>Czynność repertorium z jej klientami, opłatami i rodzajami.</summary>
    public class CzynnoscRepertorium
    {
        /// <summary>
        /// The order matters: Save passes its values in exactly this order, and Create and the list
        /// queries select these columns by name for the DataRow constructor.
        /// </summary>
        internal static readonly string[] Kolumny = { "id_czynnosci", "numer_repertorium", "numer_aktu", "data", "status", "tytul", "tresc", "id_uslugodawcy", "znacznik_czasu" };

        public CzynnoscRepertorium()
        {
            Dane = new DaneCzynnosci();
            Klienci = new ListaKlientowArchiwum();
            Oplaty = new ListaOplat();
            Rodzaje = new ListaRodzajow();
        }

        /// <summary>Czynność z wiersza z kolumnami Kolumny, bez klientów, opłat i rodzajów.</summary>
        internal CzynnoscRepertorium(DataRow r)
            : this()
        {
            // A NULL in a numeric or date column makes Convert throw, and Enum.Parse throws on a
            // status name it does not know (the match is case-sensitive). NumerRepertorium.Parse
            // does not reject text: text that does not match its pattern is kept unchanged.
            Dane.IdCzynnosci = Convert.ToInt64(r["id_czynnosci"]);
            Dane.NumerRepertorium = NumerRepertorium.Parse(r["numer_repertorium"].ToString());
            Dane.NumerAktu = Convert.ToInt64(r["numer_aktu"]);
            Dane.Data = Convert.ToDateTime(r["data"]);
            Dane.Status = (StatusCzynnosci.Typ)Enum.Parse(typeof(StatusCzynnosci.Typ), r["status"].ToString());
            Dane.Tytul = r["tytul"].ToString();
            Dane.Tresc = r["tresc"].ToString();
            Dane.IdUslugodawcy = Convert.ToInt64(r["id_uslugodawcy"]);
            Dane.ZnacznikCzasu = Convert.ToDateTime(r["znacznik_czasu"]);
        }

        public DaneCzynnosci Dane { get; }
        public ListaKlientowArchiwum Klienci { get; set; }
        public ListaOplat Oplaty { get; set; }
        public ListaRodzajow Rodzaje { get; set; }

        /// <summary>Czynność o danym id z klientami, opłatami i rodzajami; null, gdy jej nie ma.</summary>
        public static CzynnoscRepertorium Create(long idCzynnosci)
        {
            // ExQueryDT returns an empty table on any error, so a lost connection also gives null
            // here, the same as a missing id.
            DataTable dt = BD.SBD.ExQueryDT("SELECT " + string.Join(", ", Kolumny) + " FROM czynnosc WHERE id_czynnosci = @p0", idCzynnosci);
            if (dt.Rows.Count == 0)
                return null;
            var c = new CzynnoscRepertorium(dt.Rows[0]);
            foreach (DataRow r in BD.SBD.ExQueryDT("SELECT * FROM oplata WHERE id_czynnosci = @p0 ORDER BY id_oplaty", idCzynnosci).Rows)
                c.Oplaty.Add(new DataBase.Oplata(r));
            // Clients come through the link table, ordered by link id, which is the order in which
            // Save inserted the links.
            foreach (DataRow r in BD.SBD.ExQueryDT("SELECT k.* FROM powiazanie_czynnosc_klient p JOIN klient_archiwum k USING(id_klienta) " +
                                                   "WHERE p.id_czynnosci = @p0 ORDER BY p.id_powiazania", idCzynnosci).Rows)
                c.Klienci.Add(new KlientArchiwum(r));
            // Rodzaje is still empty at this point, so every linked kind is added.
            c.ComplementRodzaje();
            return c;
        }

        /// <summary>Dodaje do Rodzaje te rodzaje czynności zapisane w bazie, których lista jeszcze nie ma.</summary>
        public void ComplementRodzaje()
        {
            // The Exists check skips kinds whose id is already in the list, so a second call adds
            // no duplicates and kinds added in memory are kept.
            foreach (DataRow r in BD.SBD.ExQueryDT("SELECT r.id_rodzaju, r.numer, r.nazwa, r.status, p.czy_nadrzedny FROM powiazanie_czynnosc_rodzaj p " +
                                                   "JOIN rodzaj r USING(id_rodzaju) WHERE p.id_czynnosci = @p0 ORDER BY p.id_powiazania", Dane.IdCzynnosci).Rows)
                if (!Rodzaje.Exists(x => x.IdRodzaju == Convert.ToInt64(r["id_rodzaju"])))
                    Rodzaje.Add(new Rodzaj(r));
        }

        /// <summary>
        /// Saves under the number's own text (CalyNumer).
        /// </summary>
        public Queries Save(OstatnieId ostatnieId)
        {
            return Save(ostatnieId, Dane.NumerRepertorium.CalyNumer);
        }

        /// <summary>
        /// Zapytania zapisujące czynność z numerem numerRepertorium, a z nią jej opłaty, klientów i
        /// rodzaje (zastępują zapisane wcześniej). Czynność, opłaty i klienci bez id dostają je z
        /// ostatnieId.
        /// </summary>
        public virtual Queries Save(OstatnieId ostatnieId, string numerRepertorium)
        {
            // The id is written back into Dane, so a second Save reuses the same id and does not
            // take a new one.
            if (Dane.IdCzynnosci <= 0)
                Dane.IdCzynnosci = ostatnieId.Nowe("id_czynnosci");
            long id = Dane.IdCzynnosci;

            var q = new Queries();
            // The arguments must follow the order of Kolumny. Data.Date drops the time of day.
            q.Add(Zapis.Insert("czynnosc", Kolumny, true), id, numerRepertorium, Dane.NumerAktu, Dane.Data.Date, Dane.Status.ToString(),
                  Dane.Tytul, Dane.Tresc, Dane.IdUslugodawcy, Dane.ZnacznikCzasu);
            // Each fee is re-inserted after this DELETE and gets the act id, so the list replaces
            // the stored fees.
            q.Add("DELETE FROM oplata WHERE id_czynnosci = @p0", id);
            foreach (DataBase.Oplata o in Oplaty)
            {
                if (o.IdOplaty <= 0)
                    o.IdOplaty = ostatnieId.Nowe("id_oplaty");
                o.IdCzynnosci = id;
                q.Add(Zapis.Insert("oplata", DataBase.Oplata.Kolumny, false), o.Wartosci());
            }
            // Only the link rows are deleted. Each client row is written again and then linked, so
            // an act with 2 clients adds 1 delete and 4 inserts.
            q.Add("DELETE FROM powiazanie_czynnosc_klient WHERE id_czynnosci = @p0", id);
            foreach (KlientArchiwum k in Klienci)
            {
                if (k.IdKlienta <= 0)
                    k.IdKlienta = ostatnieId.Nowe("id_klienta_archiwum");
                q.Add(Zapis.Insert("klient_archiwum", KlientArchiwum.Kolumny, true), k.Wartosci());
                q.Add("INSERT INTO powiazanie_czynnosc_klient (id_czynnosci, id_klienta) VALUES (@p0, @p1)", id, k.IdKlienta);
            }
            // Kinds use the same pattern: delete the links, then insert one link per kind.
            q.AddRange(Rodzaje.Save(id));
            return q;
        }
    }
}
