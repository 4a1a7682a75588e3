using AKT3.Classes.Configuration;
using AKT3.Classes.IO;
using System.Collections.Generic;
using System.IO;

namespace AKT3.Preferences
{
    public class Credential
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Użytkownicy i hasła według celu (target), w jednym pliku credentials.dat w folderze ustawień,
    /// zaszyfrowanym przez DataProtection.
    /// </summary>
    public static class CredentialManager
    {
        static string FileName => EdytorConfiguration.SavePath + @"\credentials.dat";

        public static Credential Load(string target)
        {
            Credential credential;
            return All().TryGetValue(target, out credential) ? credential : null;
        }

        public static void Save(string target, string userName, string password)
        {
            var all = All();
            all[target] = new Credential() { UserName = userName, Password = password };
            Write(all);
        }

        public static void Delete(string target)
        {
            var all = All();
            if (all.Remove(target))
                Write(all);
        }

        static Dictionary<string, Credential> All()
        {
            if (!File.Exists(FileName))
                return new Dictionary<string, Credential>();
            return DataProtection.Unprotect<Dictionary<string, Credential>>(File.ReadAllBytes(FileName));
        }

        static void Write(Dictionary<string, Credential> all)
        {
            Directory.CreateDirectory(EdytorConfiguration.SavePath);
            File.WriteAllBytes(FileName, DataProtection.Protect(all));
        }
    }
}
