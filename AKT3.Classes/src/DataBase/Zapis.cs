using System.Linq;

namespace AKT3.Classes.DataBase
{
    static class Zapis
    {
        /// <summary>
        /// INSERT wartości @p0, @p1... do podanych kolumn; z nadpisz zapisany już wiersz o tym samym
        /// kluczu dostaje te wartości.
        /// </summary>
        internal static string Insert(string tabela, string[] kolumny, bool nadpisz)
        {
            return "INSERT INTO " + tabela + " (" + string.Join(", ", kolumny) + ") VALUES (" +
                   string.Join(", ", kolumny.Select((k, i) => "@p" + i)) + ")" +
                   (nadpisz ? " ON DUPLICATE KEY UPDATE " + string.Join(", ", kolumny.Select(k => k + " = VALUES(" + k + ")")) : "");
        }
    }
}
