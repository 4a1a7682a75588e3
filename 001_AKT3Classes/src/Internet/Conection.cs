using AKT3.Classes.SimpleLogger;
using System;
using System.Diagnostics;

namespace AKT3.Classes.Internet
{
    public static class Conection
    {
        /// <summary>Otwiera adres w przeglądarce systemu; gdy się nie da, zapisuje to w logu.</summary>
        public static void OpenLink(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception exc)
            {
                Logger.Log(Logger.Level.Error, "Nie można otworzyć " + url + ": " + exc.Message);
            }
        }
    }
}
