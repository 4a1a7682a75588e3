using System.Collections.Generic;
using AKT3.Classes.DataBase;
using AKT3.DataBase;

namespace AKT3.Classes.BasicData
{
    /// <summary>Czynność z jej wypisami; wypisy są osobnymi czynnościami, połączonymi w powiazanie_czynnosc_wypis.</summary>
    public class CzynnoscRepertoriumZWypisami : CzynnoscRepertorium
    {
        public List<CzynnoscRepertorium> Wypisy { get; } = new List<CzynnoscRepertorium>();

        /// <summary>Zapisuje czynność, a po niej wypisy i ich powiązania z nią.</summary>
        public override Queries Save(OstatnieId ostatnieId, string numerRepertorium)
        {
            Queries q = base.Save(ostatnieId, numerRepertorium);
            q.Add("DELETE FROM powiazanie_czynnosc_wypis WHERE id_czynnosci = @p0", Dane.IdCzynnosci);
            foreach (CzynnoscRepertorium w in Wypisy)
            {
                q.AddRange(w.Save(ostatnieId));
                q.Add("INSERT INTO powiazanie_czynnosc_wypis (id_czynnosci, id_wypisu) VALUES (@p0, @p1)", Dane.IdCzynnosci, w.Dane.IdCzynnosci);
            }
            return q;
        }
    }
}
