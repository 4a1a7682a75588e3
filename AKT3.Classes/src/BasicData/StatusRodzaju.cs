namespace AKT3.Classes.BasicData
{
    /// <summary>Rodzaj rodzaju czynności (kolumna rodzaj.status).</summary>
    public static class StatusRodzaju
    {
        public enum Typ
        {
            /// <summary>Kategoria statystyki czynności (numer większy od 0).</summary>
            Statystyka,
            /// <summary>Rodzaj wypisu (numer 0).</summary>
            Wypis
        }
    }
}
