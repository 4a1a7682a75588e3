/*
 * Downloads dictionary files from the dictionary server, each addressed as Slowniki.Adres plus a
 * relative path, and writes them into local tables. TERYT tables are replaced whole inside one
 * transaction. Tax offices and commune codes are upserted by their unique code. Survey questions
 * are inserted only under numbers not yet taken.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AKT3.Classes.Internet;
using Dapper;
using DevExpress.Xpo;

// Słowniki pobierane z serwera słowników: TERYT, urzędy skarbowe, kody gmin; pytania ankiety.
namespace AKT3.Classes.XPO.Database
{
    public static class Slowniki
    {
        /// <summary>Adres plików serwera słowników.</summary>
        public static string Adres = "http://portal.example/slowniki/";

        /// <summary>Wiersze pliku TERYT (row z kolumnami col name=...), nazwy kolumn małymi literami.</summary>
        internal static List<Dictionary<string, string>> Teryt(string plik)
        {
            // Each row element becomes a dictionary from the lowercased col name to the trimmed
            // text. A row that repeats a col name makes ToDictionary throw.
            return XDocument.Parse(WebPage.DownloadString(Adres + plik)).Descendants("row")
                .Select(r => r.Elements("col").ToDictionary(c => c.Attribute("name").Value.ToLowerInvariant(), c => c.Value.Trim())).ToList();
        }

        /// <summary>Zastępuje wiersze tabeli wierszami pliku TERYT; przy błędzie pobrania tabela zostaje bez zmian.</summary>
        internal static void Zastap(Session s, string plik, string tabela)
        {
            // Downloading and parsing happen before the transaction opens, so a failure there
            // leaves the table untouched.
            var wiersze = Teryt(plik);
            using (var t = s.Connection.BeginTransaction())
            {
                // The delete and all inserts share transaction t, so the old rows stay until
                // Commit. Leaving the block by an exception disposes t uncommitted.
                s.Connection.Execute("DELETE FROM " + tabela, transaction: t);
                // Column names come from the row's own keys, so they must match the table's
                // columns, and an empty value is sent as NULL. A row <col name="WOJ">02</col>
                // yields column woj and parameter @woj = "02".
                foreach (var w in wiersze)
                    s.Connection.Execute("INSERT INTO " + tabela + " (" + string.Join(", ", w.Keys) + ") VALUES (" + string.Join(", ", w.Keys.Select(k => "@" + k)) + ")",
                        new DynamicParameters(w.ToDictionary(k => k.Key, k => (object)(k.Value.Length == 0 ? null : k.Value))), t);
                t.Commit();
            }
        }
    }

    public partial class XPTerc
    {
        public static void LoadData(Session s) { Slowniki.Zastap(s, "TERC/TERC_01012016.xml", "terc"); }
    }

    public partial class XPSimcRodz
    {
        public static void LoadData(Session s) { Slowniki.Zastap(s, "WMRODZ/WMRODZ.xml", "simc_rodz"); }
    }

    public partial class XPSimc
    {
        public static void LoadData(Session s) { Slowniki.Zastap(s, "SIMC/SIMC.xml", "simc"); }
    }

    public partial class XPUlic
    {
        public static void LoadData(Session s) { Slowniki.Zastap(s, "ULIC/ULIC.xml", "ulic"); }
    }

    public partial class XPKodus
    {
        /// <summary>Dodaje urzędy skarbowe z serwera, których jeszcze nie ma.</summary>
        public static void ImportFromServer(Session s) { Wczytaj(s, false); }

        /// <summary>Dodaje nowe i zmienia nazwy zapisanych urzędów skarbowych (słownik GIIF).</summary>
        public static void Update_4_1_11(Session s) { Wczytaj(s, true); }

        static void Wczytaj(Session s, bool zmieniaj)
        {
            XNamespace xsd = "http://www.w3.org/2001/XMLSchema";
            // Each xs:enumeration gives the code from its value attribute and the name from its
            // first documentation element. An enumeration without documentation makes First throw.
            var urzedy = XDocument.Parse(WebPage.DownloadString(Slowniki.Adres + "US/KodyUrzedowSkarbowych.xsd")).Descendants(xsd + "enumeration")
                .Select(e => new { Kod = e.Attribute("value").Value, Nazwa = e.Descendants(xsd + "documentation").First().Value.Trim() }).ToList();
            // kod is UNIQUE in kodus. With zmieniaj false, INSERT IGNORE skips known codes; with
            // true, ON DUPLICATE KEY UPDATE overwrites their names.
            s.Connection.Execute((zmieniaj ? "INSERT" : "INSERT IGNORE") + " INTO kodus (kod, nazwa) VALUES (@Kod, @Nazwa)" +
                (zmieniaj ? " ON DUPLICATE KEY UPDATE nazwa = VALUES(nazwa)" : ""), urzedy);
        }
    }

    public partial class XPEdkodygmin
    {
        /// <summary>Kody gmin (województwo, powiat, gmina, rodzaj) i ich nazwy z pliku TERC.</summary>
        public static void UpdateFromServer(Session s)
        {
            // Rows with an empty gmi are dropped. The 2+2+2+1 characters of woj, pow, gmi and rodz
            // form the 7-character kod, so "02", "01", "01" and "1" give "0201011", and nazdod
            // goes in brackets after the name.
            var gminy = Slowniki.Teryt("TERC/TERC_01012016.xml").Where(w => w["gmi"].Length > 0)
                .Select(w => new { Kod = w["woj"] + w["pow"] + w["gmi"] + w["rodz"], Nazwa = w["nazwa"] + " (" + w["nazdod"] + ")" }).ToList();
            s.Connection.Execute("INSERT INTO edkodygmin (kod, nazwa) VALUES (@Kod, @Nazwa) ON DUPLICATE KEY UPDATE nazwa = VALUES(nazwa)", gminy);
        }
    }

    public partial class XPAnkietaPytanie
    {
        static readonly string[] pytania =
        {
            "Czy klient lub beneficjent rzeczywisty zajmuje eksponowane stanowisko polityczne?",
            "Czy klient działa w imieniu lub na rzecz innej osoby?",
            "Czy transakcja jest nietypowa dla klienta lub nie ma uzasadnienia gospodarczego?",
            "Czy zapłata następuje gotówką w kwocie powyżej równowartości 15 000 euro?",
            "Czy klient lub strona transakcji ma siedzibę w państwie wysokiego ryzyka?"
        };

        /// <summary>Pytania ankiety oceny ryzyka (GIIF) w wersji 4.1.5; zapisane już numery zostają.</summary>
        public static void UpdateTo_4_1_5(Session s)
        {
            // Numer is the position plus one, so the first question gets 1. Because numer is
            // UNIQUE, INSERT IGNORE leaves any text already stored under a number unchanged.
            s.Connection.Execute("INSERT IGNORE INTO ankieta_pytanie (numer, tresc) VALUES (@Numer, @Tresc)",
                pytania.Select((p, i) => new { Numer = i + 1, Tresc = p }));
        }
    }
}
