using System;
using System.Data;
using AKT3.Classes.BasicData;

namespace AKT3.Classes.DataBase
{
    /// <summary>Rodzaj czynności (tabela rodzaj), a przy czynności także to, czy jest jej rodzajem głównym.</summary>
    public class Rodzaj
    {
        public Rodzaj()
        {
            Nazwa = "";
        }

        /// <summary>
        /// Copies all five properties; a new property must be added here too.
        /// </summary>
        public Rodzaj(Rodzaj r)
        {
            IdRodzaju = r.IdRodzaju;
            Numer = r.Numer;
            Nazwa = r.Nazwa;
            Status = r.Status;
            CzyNadrzedny = r.CzyNadrzedny;
        }

        /// <summary>Wiersz z kolumnami id_rodzaju, numer, nazwa, status i, przy czynności, czy_nadrzedny.</summary>
        internal Rodzaj(DataRow r)
        {
            IdRodzaju = Convert.ToInt64(r["id_rodzaju"]);
            Numer = Convert.ToInt64(r["numer"]);
            Nazwa = r["nazwa"].ToString();
            // Enum.Parse accepts a member name or a number and throws on any other text.
            Status = (StatusRodzaju.Typ)Enum.Parse(typeof(StatusRodzaju.Typ), r["status"].ToString());
            // Rows from the rodzaj table itself lack this column and give false; only the value 1
            // gives true.
            CzyNadrzedny = r.Table.Columns.Contains("czy_nadrzedny") && Convert.ToInt32(r["czy_nadrzedny"]) == 1;
        }

        public long IdRodzaju { get; set; }
        public long Numer { get; set; }
        public string Nazwa { get; set; }
        public StatusRodzaju.Typ Status { get; set; }
        public bool CzyNadrzedny { get; set; }

        public override string ToString()
        {
            // Example: Numer 5 gives "5 " + Nazwa; Numer 0 or less gives Nazwa alone.
            return Numer > 0 ? Numer + " " + Nazwa : Nazwa;
        }
    }
}
