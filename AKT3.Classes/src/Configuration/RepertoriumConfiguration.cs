/*
 * Reads program settings from repertorium.ini in the user's application-data folder into static
 * properties. Because these are shared across the whole process, Load must run before code that
 * reads them; for example, BD's parameterless constructor uses IP, Baza and Port. A key that is
 * missing from the file keeps its default or the value from an earlier Load. Some keys go into the
 * nested settings object of RepertoriumConfiguration2.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AKT3.Classes.Configuration
{
    /// <summary>Ustawienia edytora.</summary>
    public static class EdytorConfiguration
    {
        /// <summary>Folder ustawień programu, w nim repertorium.ini.</summary>
        public static string SavePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\AKT3";
    }

    /// <summary>
    /// Ustawienia repertorium z pliku repertorium.ini: linie klucz=wartość, sekcje [..] i linie
    /// zaczynające się od ; są pomijane.
    /// </summary>
    public static class RepertoriumConfiguration
    {
        public static string IP { get; set; } = "127.0.0.1";
        public static string Baza { get; set; } = "akt3";
        public static int Port { get; set; } = 3307;
        public static bool AutoLogin { get; set; }
        /// <summary>Folder dokumentów starszego edytora; "." wyłącza ich odczyt.</summary>
        public static string OldEdytorPath { get; set; } = ".";

        public static void Load()
        {
            // File.ReadAllLines is not guarded here, so a missing file throws to the caller.
            Load(EdytorConfiguration.SavePath + @"\repertorium.ini");
        }

        public static void Load(string path)
        {
            var v = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string linia in File.ReadAllLines(path))
            {
                int i = linia.IndexOf('=');
                if (i > 0 && !linia.TrimStart().StartsWith(";"))
                    v[linia.Substring(0, i).Trim()] = linia.Substring(i + 1).Trim();
            }

            string s;
            if (v.TryGetValue("IP", out s)) IP = s;
            if (v.TryGetValue("Baza", out s)) Baza = s;
            // A value that does not parse sets Port to 0, not back to the default 3307.
            if (v.TryGetValue("Port", out s)) Port = int.TryParse(s, out int port) ? port : 0;
            // Only "1" or "true" (in any case) give true; any other value present sets false.
            if (v.TryGetValue("AutoLogin", out s)) AutoLogin = s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (v.TryGetValue("OldEdytorPath", out s)) OldEdytorPath = s;

            // A single shared instance, changed in place.
            var r = RepertoriumConfiguration2.Repertorium;
            if (v.TryGetValue("IdDomyslnegoUslugodawcy", out s)) r.IdDomyslnegoUslugodawcy = long.TryParse(s, out long id) ? id : 0;
            if (v.TryGetValue("InstanceURL", out s)) r.Plugins.CC2DocumentAI.InstanceURL = s;
            if (v.TryGetValue("DodajNaListeImpotrtuCzynnosci", out s)) r.Plugins.CC2DocumentAI.DodajNaListeImpotrtuCzynnosci = s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>Dalsze ustawienia repertorium, czytane z tego samego pliku.</summary>
    public static class RepertoriumConfiguration2
    {
        public static RepertoriumSettings Repertorium { get; } = new RepertoriumSettings();
    }

    public class RepertoriumSettings
    {
        public long IdDomyslnegoUslugodawcy { get; set; }
        public PluginsSettings Plugins { get; } = new PluginsSettings();
    }

    public class PluginsSettings
    {
        public CC2DocumentAISettings CC2DocumentAI { get; } = new CC2DocumentAISettings();
    }

    public class CC2DocumentAISettings
    {
        /// <summary>"TEST" wybiera testową instancję usługi.</summary>
        public string InstanceURL { get; set; } = "";
        public bool DodajNaListeImpotrtuCzynnosci { get; set; }
    }
}
