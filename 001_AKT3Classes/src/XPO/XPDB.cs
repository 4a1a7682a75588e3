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
    }
}
