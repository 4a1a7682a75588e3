using System;
using System.Linq;
using System.Reflection;
using Dapper;
using DevExpress.Xpo;
using MySql.Data.MySqlClient;

namespace AKT3.Classes.XPO
{
    /// <summary>Wspólne połączenie XPO programu.</summary>
    public static class XPDB
    {
        public static XPODBo NotarisXDB { get; set; }
    }

    /// <summary>Połączenie XPO z bazą MySQL/MariaDB; sesje są otwierane na nim.</summary>
    public class XPODBo
    {
        readonly string polaczenie;
        Session session;

        public XPODBo(string server, string database, int port, string user, string password)
        {
            polaczenie = new MySqlConnectionStringBuilder
            {
                Server = server,
                Port = (uint)port,
                Database = database,
                UserID = user,
                Password = password,
                CharacterSet = "utf8mb4",
                SslMode = MySqlSslMode.Disabled
            }.ConnectionString;
        }

        /// <summary>Domyślna sesja, otwierana przy pierwszym użyciu.</summary>
        public Session Session
        {
            get { return session ?? (session = SesionNew(true, false)); }
        }

        /// <summary>
        /// Nowa sesja; polacz otwiera od razu jej połączenie. tworzenieTabel mówi, czy sesja może
        /// zakładać tabele klas XP (tworzy je CreateTable).
        /// </summary>
        public Session SesionNew(bool polacz, bool tworzenieTabel)
        {
            var c = new MySqlConnection(polaczenie);
            if (polacz)
                c.Open();
            return new Session(c);
        }

        /// <summary>Zakłada tabelę klasy obiektu trwałego, gdy jej nie ma, na sesji tego obiektu.</summary>
        public void CreateTable(XPBaseObject obiekt)
        {
            Type t = obiekt.GetType();
            obiekt.Session.Connection.Execute("CREATE TABLE IF NOT EXISTS " + XPBaseObject.Table(t) + " (" +
                string.Join(", ", XPBaseObject.Columns(t).Select(p => XPBaseObject.Column(p) + " " + TypKolumny(p))) + ") DEFAULT CHARSET=utf8mb4");
        }

        static string TypKolumny(PropertyInfo p)
        {
            var klucz = p.GetCustomAttribute<KeyAttribute>();
            if (klucz != null)
                return "BIGINT NOT NULL" + (klucz.AutoGenerate ? " AUTO_INCREMENT" : "") + " PRIMARY KEY";
            Type t = p.PropertyType;
            return t == typeof(long) ? "BIGINT NOT NULL DEFAULT 0" : t == typeof(int) ? "INT NOT NULL DEFAULT 0"
                 : t == typeof(double) ? "DOUBLE NOT NULL DEFAULT 0" : t == typeof(bool) ? "TINYINT NOT NULL DEFAULT 0"
                 : t == typeof(DateTime) ? "DATETIME" : t == typeof(byte[]) ? "LONGBLOB" : t.IsEnum ? "VARCHAR(30)" : "VARCHAR(255)";
        }
    }
}
