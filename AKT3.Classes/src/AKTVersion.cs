namespace AKT3.Classes
{
    public static class AKTVersion
    {
        /// <summary>Wersja bazy danych, do której prowadzi to wydanie.</summary>
        public static string ActualVersion
        {
            get { return "5.0.0"; }
        }
    }
}
