using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace AKT3.Lib
{
    /// <summary>
    /// Kopie bazy danych w plikach SQL, robione programami klienta MariaDB (mariadb-dump, mariadb).
    /// </summary>
    public static class Baza
    {
        const string filtr = "Kopia bazy danych (*.sql)|*.sql|Wszystkie pliki (*.*)|*.*";

        /// <summary>Wczytuje plik (pusta nazwa: wybiera go użytkownik) do bazy, zakładając ją, gdy jej nie ma.</summary>
        public static void ImportFromFile(string baza, string serwer, string uzytkownik, string haslo, string plik, int port)
        {
            if (plik.Length == 0)
                using (var d = new OpenFileDialog { Filter = filtr })
                {
                    if (d.ShowDialog() != DialogResult.OK)
                        return;
                    plik = d.FileName;
                }

            // The database is created in a separate run with no database argument, so the import
            // below can connect to it. Backticks in the name are doubled, so a`b becomes `a``b`.
            string blad = Uruchom("mariadb", serwer, uzytkownik, haslo, port, "-e \"CREATE DATABASE IF NOT EXISTS `" + baza.Replace("`", "``") + "`\"", null, null);
            if (blad == null)
                using (var wejscie = File.OpenRead(plik))
                    blad = Uruchom("mariadb", serwer, uzytkownik, haslo, port, "\"" + baza + "\"", wejscie, null);
            MessageBox.Show(blad == null ? "Wczytano bazę " + baza + " z pliku " + plik : "Błąd wczytywania bazy:\r\n" + blad, "Kopia bazy danych");
        }

        /// <summary>Zapisuje bazę do pliku (pusta nazwa: wybiera go użytkownik).</summary>
        public static void ExportToFile(string baza, string serwer, string uzytkownik, string haslo, string plik, int port)
        {
            if (plik.Length == 0)
                using (var d = new SaveFileDialog { Filter = filtr, FileName = baza + ".sql" })
                {
                    if (d.ShowDialog() != DialogResult.OK)
                        return;
                    plik = d.FileName;
                }

            string blad;
            // File.Create empties an existing file before the dump starts, so a failed dump leaves
            // it empty or partial.
            using (var wyjscie = File.Create(plik))
                blad = Uruchom("mariadb-dump", serwer, uzytkownik, haslo, port, "\"" + baza + "\"", null, wyjscie);
            MessageBox.Show(blad == null ? "Zapisano bazę " + baza + " do pliku " + plik : "Błąd zapisu bazy:\r\n" + blad, "Kopia bazy danych");
        }

        /// <summary>Eksport dla wersji starszych niż 5.0: ich opcji nie znamy, plik jest taki sam jak z ExportToFile.</summary>
        public static void ExportOldToFile(string baza, string serwer, string uzytkownik, string haslo, string plik, bool opcja1, bool opcja2)
        {
            ExportToFile(baza, serwer, uzytkownik, haslo, plik, 3307);
        }

        /// <summary>Uruchamia program klienta; zwraca null albo treść błędu.</summary>
        static string Uruchom(string program, string serwer, string uzytkownik, string haslo, int port, string argumenty, Stream wejscie, Stream wyjscie)
        {
            var psi = new ProcessStartInfo(program, "-h \"" + serwer + "\" -P " + port + " -u \"" + uzytkownik + "\" " + argumenty)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // The password goes in MYSQL_PWD rather than in the arguments. A null password becomes
            // an empty one.
            psi.EnvironmentVariables["MYSQL_PWD"] = haslo ?? "";
            try
            {
                using (var p = Process.Start(psi))
                {
                    // Error output is read, and standard output is drained, while input is still
                    // being written. Copying the input first could stall once the client fills an
                    // output pipe. Without a target, output still goes to Stream.Null, so that
                    // pipe is emptied too.
                    var bledy = p.StandardError.ReadToEndAsync();
                    var kopia = wyjscie == null ? p.StandardOutput.BaseStream.CopyToAsync(Stream.Null) : p.StandardOutput.BaseStream.CopyToAsync(wyjscie);
                    wejscie?.CopyTo(p.StandardInput.BaseStream);
                    // Closing standard input marks the end of the script. The client waits for
                    // input until then, on export too.
                    p.StandardInput.Close();
                    kopia.Wait();
                    p.WaitForExit();
                    // A failing client that writes nothing to its error stream gives an empty
                    // string. Callers still treat it as an error, because only null means success.
                    return p.ExitCode == 0 ? null : bledy.Result;
                }
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
