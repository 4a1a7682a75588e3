using System;
using AKT3.DataBase;
using AKT3.DB;

namespace AKT3.Classes.DataBase
{
    /// <summary>Wpis historii operacji na bazie danych (tabela informacja).</summary>
    public class Informacja
    {
        public DateTime Data { get; set; }
        public string Wersja { get; set; }
        public string Operacja { get; set; }
        public string Osoba { get; set; }
        public string Komentarz { get; set; }

        public Informacja(DateTime data, string wersja, string operacja, string osoba, string komentarz)
        {
            Data = data;
            Wersja = wersja;
            Operacja = operacja;
            Osoba = osoba;
            Komentarz = komentarz;
        }

        public Queries Save()
        {
            var q = new Queries();
            q.Add("INSERT INTO informacja (data, wersja, operacja, osoba, komentarz) VALUES (@p0, @p1, @p2, @p3, @p4)",
                  Data, Wersja, Operacja, Osoba, Komentarz);
            return q;
        }

        /// <summary>Wersja zapisana w ostatnim wpisie, "" gdy nie ma żadnego.</summary>
        public static string CurrentDBVersion()
        {
            return BD.SExQueryS("SELECT wersja FROM informacja ORDER BY id_informacji DESC LIMIT 1");
        }
    }
}
