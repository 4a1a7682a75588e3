// Stand-in for DevExpress XPO (not served by any registry): only what AKT3's own classes call.
using System;
using System.Data;

namespace DevExpress.Xpo
{
    /// <summary>Sesja XPO: połączenie z bazą, którym klasy XP czytają i zapisują wiersze.</summary>
    public class Session : IDisposable
    {
        public Session(IDbConnection connection)
        {
            Connection = connection;
        }

        public IDbConnection Connection { get; }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
