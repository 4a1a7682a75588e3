using System;
using System.Collections.Generic;
using System.Data;
using AKT3.Classes.DataBase;
using AKT3.DataBase;
using AKT3.DB;

namespace AKT3.Classes.BasicData
{
    public class ListaOplat : List<DataBase.Oplata>
    {
        /// <summary>Dodaje pusty wiersz opłat oznaczony jako LP.</summary>
        public void AddLP()
        {
            Add(new DataBase.Oplata { CzyLP = "Y" });
        }
    }

    public class ListaKlientowArchiwum : List<KlientArchiwum>
    {
    }

    /// <summary>Rodzaje jednej czynności.</summary>
    public class ListaRodzajow : List<Rodzaj>
    {
        /// <summary>Zapytania zastępujące powiązania czynności z rodzajami tymi z listy.</summary>
        public Queries Save(long idCzynnosci)
        {
            var q = new Queries();
            q.Add("DELETE FROM powiazanie_czynnosc_rodzaj WHERE id_czynnosci = @p0", idCzynnosci);
            foreach (Rodzaj r in this)
                q.Add("INSERT INTO powiazanie_czynnosc_rodzaj (id_czynnosci, id_rodzaju, czy_nadrzedny) VALUES (@p0, @p1, @p2)", idCzynnosci, r.IdRodzaju, r.CzyNadrzedny ? 1 : 0);
            return q;
        }
    }

    /// <summary>Wszystkie rodzaje czynności z tabeli rodzaj, w kolejności id.</summary>
    public class ListaDostepnychRodzajow : List<Rodzaj>
    {
        public static ListaDostepnychRodzajow Create()
        {
            var lista = new ListaDostepnychRodzajow();
            foreach (DataRow r in BD.SExQueryDT("SELECT id_rodzaju, numer, nazwa, status FROM rodzaj ORDER BY id_rodzaju").Rows)
                lista.Add(new Rodzaj(r));
            return lista;
        }

        /// <summary>Rodzaj o danym id, null gdy go nie ma.</summary>
        public Rodzaj Get(long idRodzaju)
        {
            return Find(r => r.IdRodzaju == idRodzaju);
        }
    }

    /// <summary>Czynności bez klientów, opłat i rodzajów (rodzaje uzupełnia ComplementRodzaje).</summary>
    public class ListaCzynnosciRepertorium : List<CzynnoscRepertorium>
    {
        /// <summary>Wypisy (czynności powiązane jako wypis innej) z datą od..doDnia włącznie.</summary>
        public static ListaCzynnosciRepertorium CreatePowWyp(DateTime od, DateTime doDnia)
        {
            return Wczytaj("SELECT " + string.Join(", ", CzynnoscRepertorium.Kolumny) + " FROM czynnosc " +
                           "WHERE id_czynnosci IN (SELECT id_wypisu FROM powiazanie_czynnosc_wypis) AND data BETWEEN @p0 AND @p1 ORDER BY id_czynnosci",
                           od.Date, doDnia.Date);
        }

        /// <summary>Czynności danego rodzaju z datą od..doDnia włącznie.</summary>
        public static ListaCzynnosciRepertorium CreateZStat(DateTime od, DateTime doDnia, Rodzaj rodzaj)
        {
            return Wczytaj("SELECT DISTINCT " + string.Join(", ", CzynnoscRepertorium.Kolumny) + " FROM czynnosc JOIN powiazanie_czynnosc_rodzaj USING(id_czynnosci) " +
                           "WHERE id_rodzaju = @p2 AND data BETWEEN @p0 AND @p1 ORDER BY id_czynnosci",
                           od.Date, doDnia.Date, rodzaj.IdRodzaju);
        }

        static ListaCzynnosciRepertorium Wczytaj(string zapytanie, params object[] wartosci)
        {
            var lista = new ListaCzynnosciRepertorium();
            foreach (DataRow r in BD.SBD.ExQueryDT(zapytanie, wartosci).Rows)
                lista.Add(new CzynnoscRepertorium(r));
            return lista;
        }
    }
}
