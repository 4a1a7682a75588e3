namespace AKT3.Classes.DBQueries
{
    public static class CreateInformacjaTable
    {
        public static string[] Create()
        {
            return new[]
            {
                "CREATE TABLE IF NOT EXISTS informacja (id_informacji BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, " +
                "data DATETIME NOT NULL, wersja VARCHAR(20) NOT NULL DEFAULT '', operacja TEXT, osoba VARCHAR(255), komentarz TEXT) DEFAULT CHARSET=utf8mb4"
            };
        }
    }
}
