/*
 * Wraps one MySqlConnection with parameterised query helpers, plus a static shared instance SBD
 * that the data classes use. Values are bound by position as @p0, @p1, and so on. Errors are
 * caught and recorded in LastError, so callers receive "", an empty table or -1 instead of an
 * exception. A Queries batch runs in order on the same connection and stops at its first failure;
 * nothing here wraps it in a transaction. The static S* helpers fall back to empty results when
 * SBD is null.
 */
using System;
using System.Data;
using AKT3.Classes.Configuration;
using AKT3.DataBase;
using MySql.Data.MySqlClient;

namespace AKT3.DB
{
    /// <summary>
    /// Połączenie z bazą MySQL/MariaDB. Konstruktory nie rzucają wyjątków: gdy połączenie się nie
    /// uda, Connected jest false, a LastError mówi dlaczego. Zapytania przy błędzie zwracają "",
    /// pustą tabelę albo wartość ujemną.
    /// </summary>
    public class BD : IDisposable
    {
        /// <summary>Wspólne połączenie programu.</summary>
        public static BD SBD { get; set; }

        /// <summary>
        /// Account names and passwords that Login and Password map the DBSysUsers values to.
        /// </summary>
        const string sysUser = "akt3sys";
        const string sysPass = "Akt3Sys!";
        const string noviceUser = "akt3";
        const string novicePass = "akt3";

        /// <summary>
        /// Null while not connected; replaced on every polacz call.
        /// </summary>
        MySqlConnection polaczenie;

        public string Serwer { get; private set; }
        public string BazaDanych { get; private set; }
        public int Port { get; private set; }
        public string Uzytkownik { get; private set; }
        public string Haslo { get; private set; }
        public DBType TypBazy { get; set; }
        public string LastError { get; private set; } = "";

        public bool Connected
        {
            get { return polaczenie != null && polaczenie.State == ConnectionState.Open; }
        }

        /// <summary>
        /// Delegates to the account constructor, which connects as NoviceUser with the current
        /// RepertoriumConfiguration values, so the settings must be loaded first.
        /// </summary>
        public BD()
            : this(DBSysUsers.NoviceUser, RepertoriumConfiguration.IP, RepertoriumConfiguration.Baza, RepertoriumConfiguration.Port)
        {
        }

        /// <summary>
        /// The six-argument constructor only stores values; each of these overloads then connects.
        /// </summary>
        public BD(DBType typ, DBParameter par)
            : this(typ, par.Server, par.Database, par.UserID, par.Password, par.Port)
        {
            polacz(false);
        }

        public BD(DBSysUsers konto, string serwer, string bazaDanych, int port)
            : this(DBType.MySQL, serwer, bazaDanych, Login(konto), Password(konto), port)
        {
            polacz(false);
        }

        public BD(string serwer, string bazaDanych, string uzytkownik, string haslo, int port)
            : this(DBType.MySQL, serwer, bazaDanych, uzytkownik, haslo, port)
        {
            polacz(false);
        }

        /// <summary>Zapamiętuje dane połączenia; łączy dopiero polacz().</summary>
        public BD(DBType typ, string serwer, string bazaDanych, string uzytkownik, string haslo, int port)
        {
            TypBazy = typ;
            Serwer = serwer;
            BazaDanych = bazaDanych;
            Uzytkownik = uzytkownik;
            Haslo = haslo;
            Port = port;
        }

        static string Login(DBSysUsers konto)
        {
            // NotSet, or any other value, maps to root with an empty password.
            return konto == DBSysUsers.SysUser ? sysUser : konto == DBSysUsers.NoviceUser ? noviceUser : "root";
        }

        static string Password(DBSysUsers konto)
        {
            return konto == DBSysUsers.SysUser ? sysPass : konto == DBSysUsers.NoviceUser ? novicePass : "";
        }

        /// <summary>Konto serwera (nazwa jest stałą programu: MySQL nie przyjmuje jej jako parametru).</summary>
        static string Konto(DBSysUsers konto)
        {
            // '%' means the account is matched from any host.
            return "'" + Login(konto) + "'@'%'";
        }

        /// <summary>Otwiera połączenie; przy błędzie pokazuje go, gdy pokazBlad.</summary>
        public void polacz(bool pokazBlad)
        {
            // Closes any earlier connection first, so calling polacz again reconnects.
            Rozlacz();
            try
            {
                // A negative Port is clamped to 0 before the uint cast. AllowUserVariables lets
                // query text use @variables without them being taken for missing parameters.
                var csb = new MySqlConnectionStringBuilder
                {
                    Server = Serwer ?? "",
                    Port = (uint)Math.Max(Port, 0),
                    Database = BazaDanych ?? "",
                    UserID = Uzytkownik ?? "",
                    Password = Haslo ?? "",
                    CharacterSet = "utf8mb4",
                    SslMode = MySqlSslMode.Disabled,
                    ConnectionTimeout = 5,
                    AllowUserVariables = true
                };
                polaczenie = new MySqlConnection(csb.ConnectionString);
                polaczenie.Open();
                LastError = "";
            }
            catch (Exception ex)
            {
                // Connected becomes false, and later queries fail with a message that includes
                // this text.
                LastError = ex.Message;
                polaczenie = null;
                if (pokazBlad)
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Błąd połączenia");
            }
        }

        public void Rozlacz()
        {
            polaczenie?.Dispose();
            polaczenie = null;
        }

        public void Dispose()
        {
            Rozlacz();
        }

        MySqlCommand Polecenie(string zapytanie, object[] wartosci, int timeout)
        {
            var cmd = new MySqlCommand(zapytanie, polaczenie) { CommandTimeout = timeout };
            // Value i becomes @p{i}, and null is sent as SQL NULL; values (id, k.IdKlienta) bind
            // as @p0 and @p1.
            for (int i = 0; wartosci != null && i < wartosci.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, wartosci[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>Pierwsza komórka wyniku jako tekst, "" gdy brak wiersza lub błąd.</summary>
        public string ExQueryS(string zapytanie, params object[] wartosci)
        {
            DataTable dt = ExQueryDT(zapytanie, wartosci);
            // Also "" when the result has no columns.
            if (dt.Rows.Count == 0 || dt.Columns.Count == 0)
                return "";
            return dt.Rows[0][0].ToString();
        }

        /// <summary>Wynik zapytania, pusta tabela przy błędzie.</summary>
        public DataTable ExQueryDT(string zapytanie)
        {
            return ExQueryDT(zapytanie, null);
        }

        public DataTable ExQueryDT(string zapytanie, params object[] wartosci)
        {
            var dt = new DataTable();
            try
            {
                // Throwing into this method's own catch means a call with no connection still
                // returns an empty table. A successful query does not clear LastError, so it may
                // hold an earlier message.
                if (!Connected)
                    throw new InvalidOperationException("Brak połączenia z bazą. " + LastError);
                using (var da = new MySqlDataAdapter(Polecenie(zapytanie, wartosci, 30)))
                    da.Fill(dt);
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }
            return dt;
        }

        public DataSet ExQueryDs(string zapytanie)
        {
            var ds = new DataSet();
            // There is always exactly one table, even when the query failed.
            ds.Tables.Add(ExQueryDT(zapytanie));
            return ds;
        }

        /// <summary>Wykonuje zapytanie; zwraca liczbę zmienionych wierszy albo -1 przy błędzie.</summary>
        public int ExNonQuery(string zapytanie, int timeout)
        {
            var q = new Queries();
            q.Add(zapytanie);
            return ExNonQuery(q, timeout);
        }

        /// <summary>
        /// Wykonuje zapytania po kolei i zatrzymuje się na pierwszym błędzie; zwraca sumę
        /// zmienionych wierszy albo -1 przy błędzie.
        /// </summary>
        public int ExNonQuery(Queries zapytania, int timeout)
        {
            int suma = 0;
            try
            {
                if (!Connected)
                    throw new InvalidOperationException("Brak połączenia z bazą. " + LastError);
                // Wartosci[i] holds the values for zapytania[i]. Math.Max drops the -1 that
                // ExecuteNonQuery gives for statements with no row count. A DELETE of 2 rows plus
                // an INSERT of 1 sums to 3; if a third statement fails, the result is -1 and the
                // first two stay applied.
                for (int i = 0; i < zapytania.Count; i++)
                    using (var cmd = Polecenie(zapytania[i], zapytania.Wartosci[i], timeout))
                        suma += Math.Max(cmd.ExecuteNonQuery(), 0);
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return -1;
            }
            return suma;
        }

        /// <summary>Zakłada konto (gdy go nie ma) i daje mu prawa do bazy; "*" oznacza wszystkie bazy.</summary>
        public bool UserCreate(DBSysUsers konto, string bazaDanych)
        {
            // A backtick in the name is doubled, so my`db becomes `my``db`.*.
            string gdzie = bazaDanych == "*" ? "*.*" : "`" + bazaDanych.Replace("`", "``") + "`.*";
            var q = new Queries();
            // The password is bound as @p0, while the account name is part of the text. Only
            // SysUser receives WITH GRANT OPTION.
            q.Add("CREATE USER IF NOT EXISTS " + Konto(konto) + " IDENTIFIED BY @p0", Password(konto));
            q.Add("GRANT ALL PRIVILEGES ON " + gdzie + " TO " + Konto(konto) + (konto == DBSysUsers.SysUser ? " WITH GRANT OPTION" : ""));
            // True only when both statements ran without error.
            return ExNonQuery(q, 15) >= 0;
        }

        public void UserDrop(DBSysUsers konto)
        {
            // The result is ignored; a failure only shows in LastError.
            ExNonQuery("DROP USER IF EXISTS " + Konto(konto), 15);
        }

        public void UserRemovePrivilages(DBSysUsers konto, string bazaDanych)
        {
            ExNonQuery("REVOKE ALL PRIVILEGES ON `" + bazaDanych.Replace("`", "``") + "`.* FROM " + Konto(konto), 15);
        }

        public static string SExQueryS(string zapytanie)
        {
            return SBD?.ExQueryS(zapytanie) ?? "";
        }

        public static DataTable SExQueryDT(string zapytanie)
        {
            return SBD?.ExQueryDT(zapytanie) ?? new DataTable();
        }

        public static int SExNonQuery(string zapytanie, int timeout = 15)
        {
            return SBD?.ExNonQuery(zapytanie, timeout) ?? -1;
        }

        public static int SExNonQuery(Queries zapytania, int timeout = 15)
        {
            return SBD?.ExNonQuery(zapytania, timeout) ?? -1;
        }
    }

    public static class DataBaseEx
    {
        public static DataSet QueryDs(string zapytanie)
        {
            // Unlike the S* helpers, this returns null when SBD is null.
            return BD.SBD?.ExQueryDs(zapytanie);
        }
    }
}
