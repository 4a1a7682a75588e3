/*
 * Creates a test database of its own for each name: the constructor prefixes the name, drops and
 * recreates it through a connection to the "mysql" database, and assigns BD.SBD to it. Dispose
 * drops it the same way, Run throws the last error when a batch reports a negative result, and
 * Field reads controls a form keeps in private fields.
 */
using System;
using System.Reflection;
using AKT3.DataBase;
using AKT3.DB;

namespace AKT3.Tests
{
    /// <summary>A database of the test's own on the MariaDB at 127.0.0.1:3307, made the shared connection; dropped at the end.</summary>
    public sealed class TestDb : IDisposable
    {
        public const string Server = "127.0.0.1";
        public const int Port = 3307;
        public readonly string Name;

        public TestDb(string name)
        {
            // Lowercasing keeps a name such as "Wstaw" and "wstaw" mapping to one database.
            Name = "akt3_test_" + name.ToLowerInvariant();
            using (var root = new BD(DBSysUsers.NotSet, Server, "mysql", Port))
            {
                // Dropping first clears a database left behind by an earlier run.
                root.ExNonQuery("DROP DATABASE IF EXISTS `" + Name + "`", 15);
                root.ExNonQuery("CREATE DATABASE `" + Name + "`", 15);
            }
            BD.SBD = Connect();
        }

        public BD Connect()
        {
            return new BD(DBSysUsers.NotSet, Server, Name, Port);
        }

        public void Run(params string[] sql)
        {
            Run(new Queries(sql));
        }

        public void Run(Queries q)
        {
            if (BD.SBD.ExNonQuery(q, 15) < 0)
                throw new Exception(BD.SBD.LastError);
        }

        public void Dispose()
        {
            using (var root = new BD(DBSysUsers.NotSet, Server, "mysql", Port))
                root.ExNonQuery("DROP DATABASE IF EXISTS `" + Name + "`", 15);
        }

        /// <summary>A private field of a form or control, as its designer code holds it.</summary>
        public static T Field<T>(object o, string name)
        {
            // The search walks up the base types, because a private field declared on a base class
            // is not found on the derived type.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }
    }
}
