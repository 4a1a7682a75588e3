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
                // Mono hands no address to the desktop's browser itself: on Linux xdg-open does.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    Process.Start("xdg-open", url);
                else
                    Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception exc)
            {
                Logger.Log(Logger.Level.Error, "Nie można otworzyć " + url + ": " + exc.Message);
            }
        }
    }
}
