using AKT3.DataBase;

namespace AKT3.Classes.MaintenanceTools
{
    public static class DBTools
    {
        /// <summary>Zapytanie zamieniające w kolumnie tabeli każdy tekst z na tekst na.</summary>
        public static Queries PoprawText(string tabela, string kolumna, string z, string na)
        {
            string k = "`" + kolumna.Replace("`", "``") + "`";
            var q = new Queries();
            q.Add("UPDATE `" + tabela.Replace("`", "``") + "` SET " + k + " = REPLACE(" + k + ", @p0, @p1)", z, na);
            return q;
        }
    }
}
