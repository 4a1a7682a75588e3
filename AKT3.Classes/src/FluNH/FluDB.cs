using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;

namespace AKT3.Classes.FluNH
{
    /// <summary>Połączenie NHibernate (Fluent) programu.</summary>
    public static class FluDB
    {
        /// <summary>
        /// Null until assigned; NumerWydzialuKW.Update needs it set.
        /// </summary>
        public static FluDBo NotarisFDB { get; set; }
    }

    public class FluDBo
    {
        readonly ISessionFactory fabryka;

        public FluDBo(string serwer, string bazaDanych, string uzytkownik, string haslo, int port)
        {
            // Every ClassMap in this assembly is registered, so a new map needs no line here.
            fabryka = Fluently.Configure()
                .Database(MySQLConfiguration.Standard.ConnectionString(
                    "Server=" + serwer + ";Port=" + port + ";Database=" + bazaDanych + ";Uid=" + uzytkownik + ";Pwd=" + haslo + ";CharSet=utf8mb4;SslMode=Disabled"))
                .Mappings(m => m.FluentMappings.AddFromAssemblyOf<FluDBo>())
                .BuildSessionFactory();
        }

        /// <summary>
        /// Each call opens a new session; the caller disposes it.
        /// </summary>
        public ISession OpenSession()
        {
            return fabryka.OpenSession();
        }
    }
}
