using Microsoft.Win32;

namespace AKT3.Classes.MaintenanceTools
{
    public static class MTools
    {
        /// <summary>Klucz programu w rejestrze; wpisy edytora Word to jego podklucze EdytorWord*.</summary>
        const string kluczAKT3 = @"Software\AKT3";

        /// <summary>Usuwa z rejestru użytkownika wpisy edytora Word; zwraca liczbę usuniętych kluczy.</summary>
        public static int ClearEdytorWordRegistryEntries()
        {
            int ile = 0;
            using (RegistryKey klucz = Registry.CurrentUser.OpenSubKey(kluczAKT3, true))
            {
                if (klucz == null)
                    return 0;
                foreach (string nazwa in klucz.GetSubKeyNames())
                    if (nazwa.StartsWith("EdytorWord", System.StringComparison.OrdinalIgnoreCase))
                    {
                        klucz.DeleteSubKeyTree(nazwa);
                        ++ile;
                    }
            }
            return ile;
        }
    }
}
