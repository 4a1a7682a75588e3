// Stand-in for DevExpress XPO (not served by any registry): only what AKT3's own classes call.
// A persistent class derives from XPLiteObject, names its table with [Persistent("tabela")] and
// its columns with [Persistent("kolumna")]; [Key(true)] marks an auto-increment key.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Dapper;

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

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class PersistentAttribute : Attribute
    {
        public PersistentAttribute(string mapTo)
        {
            MapTo = mapTo;
        }

        public string MapTo { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
        public KeyAttribute(bool autoGenerate)
        {
            AutoGenerate = autoGenerate;
        }

        public bool AutoGenerate { get; }
    }

    /// <summary>Obiekt trwały: wiersz tabeli swojej klasy.</summary>
    public abstract class XPBaseObject
    {
        protected XPBaseObject(Session session)
        {
            Session = session;
        }

        public Session Session { get; }

        /// <summary>Tabela klasy.</summary>
        public static string Table(Type t)
        {
            return t.GetCustomAttribute<PersistentAttribute>().MapTo;
        }

        /// <summary>Właściwości zapisywane w kolumnach [Persistent], klucz pierwszy.</summary>
        public static PropertyInfo[] Columns(Type t)
        {
            // Only properties marked [Persistent] become columns here; XPO persists every public
            // read-write property unless it is marked [NonPersistent].
            return t.GetProperties().Where(p => p.IsDefined(typeof(PersistentAttribute)))
                    .OrderBy(p => p.IsDefined(typeof(KeyAttribute)) ? 0 : 1).ToArray();
        }

        public static string Column(PropertyInfo p)
        {
            return p.GetCustomAttribute<PersistentAttribute>().MapTo;
        }

        /// <summary>Zapisuje wiersz (nowy albo zmieniony); nowy klucz automatyczny wraca do obiektu.</summary>
        public virtual void Save()
        {
            PropertyInfo[] kolumny = Columns(GetType());
            PropertyInfo klucz = kolumny[0];
            bool auto = klucz.GetCustomAttribute<KeyAttribute>().AutoGenerate && Convert.ToInt64(klucz.GetValue(this)) == 0;
            PropertyInfo[] zapis = auto ? kolumny.Skip(1).ToArray() : kolumny;
            var wartosci = new DynamicParameters();
            foreach (PropertyInfo p in zapis)
                wartosci.Add(p.Name, p.PropertyType.IsEnum ? p.GetValue(this).ToString() : p.GetValue(this));
            Session.Connection.Execute("INSERT INTO " + Table(GetType()) + " (" + string.Join(", ", zapis.Select(Column)) + ") VALUES (" +
                string.Join(", ", zapis.Select(p => "@" + p.Name)) + ") ON DUPLICATE KEY UPDATE " +
                string.Join(", ", zapis.Select(p => Column(p) + " = VALUES(" + Column(p) + ")")), wartosci);
            if (auto)
                klucz.SetValue(this, Convert.ChangeType(Session.Connection.ExecuteScalar<long>("SELECT LAST_INSERT_ID()"), klucz.PropertyType));
        }
    }

    public abstract class XPLiteObject : XPBaseObject
    {
        protected XPLiteObject(Session session)
            : base(session)
        {
        }
    }

    /// <summary>Wszystkie wiersze tabeli klasy T.</summary>
    public class XPCollection<T> : List<T> where T : XPBaseObject
    {
        public XPCollection(Session session)
        {
            PropertyInfo[] kolumny = XPBaseObject.Columns(typeof(T));
            // All rows are read when the collection is constructed; XPO's XPCollection loads its
            // objects on first access.
            var wiersze = session.Connection.Query("SELECT " + string.Join(", ", kolumny.Select(XPBaseObject.Column)) + " FROM " + XPBaseObject.Table(typeof(T)));
            foreach (IDictionary<string, object> w in wiersze.Cast<IDictionary<string, object>>())
            {
                var o = (T)Activator.CreateInstance(typeof(T), session);
                foreach (PropertyInfo p in kolumny)
                {
                    object v = w[XPBaseObject.Column(p)];
                    if (v != null && v != DBNull.Value)
                        p.SetValue(o, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, v.ToString()) : Convert.ChangeType(v, p.PropertyType));
                }
                Add(o);
            }
        }
    }
}
