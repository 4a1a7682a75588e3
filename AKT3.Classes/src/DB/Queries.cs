using System.Collections.Generic;

namespace AKT3.DataBase
{
    /// <summary>
    /// Zapytania SQL wykonywane kolejno; wartości zapytania (@p0, @p1, ...) są trzymane obok niego.
    /// </summary>
    public class Queries : List<string>
    {
        /// <summary>Wartości parametrów każdego zapytania, null gdy zapytanie ich nie ma.</summary>
        public List<object[]> Wartosci { get; } = new List<object[]>();

        public Queries()
        {
        }

        public Queries(IEnumerable<string> zapytania)
        {
            AddRange(zapytania);
        }

        public new void Add(string zapytanie)
        {
            Add(zapytanie, null);
        }

        public void Add(string zapytanie, params object[] wartosci)
        {
            base.Add(zapytanie);
            Wartosci.Add(wartosci);
        }

        public new void AddRange(IEnumerable<string> zapytania)
        {
            Queries z = zapytania as Queries;
            int i = 0;
            foreach (string s in zapytania)
                Add(s, z?.Wartosci[i++]);
        }

        public new void Clear()
        {
            base.Clear();
            Wartosci.Clear();
        }
    }
}
