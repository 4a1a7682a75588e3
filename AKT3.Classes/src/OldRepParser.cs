using System;
using System.Collections;
using System.Globalization;
using System.Data;
using System.IO;
using AKT3.Classes.BasicData;
using AKT3.Classes.Configuration;
using AKT3.Classes.DataBase;
using AKT3.DB;

namespace AKT3.Classes
{
    /// <summary>Dane aktu z pliku starszego edytora (.not).</summary>
    public class OldRepData
    {
        public string IdUslugodawcy = "";
        public string Tytul;
        public int Akt;
        /// <summary>Osoba</summary>
        public ArrayList Osoby = new ArrayList();
        /// <summary>string</summary>
        public ArrayList Paragrafy = new ArrayList();
        /// <summary>identyfikatory rodzajów (statystyki), string</summary>
        public ArrayList Statystyka = new ArrayList();
        /// <summary>Oplata</summary>
        public ArrayList Oplaty = new ArrayList();
    }

    /// <summary>Osoba - strona aktu w pliku starszego edytora.</summary>
    public class Osoba
    {
        public string Nazwisko = "";
        public string Imie = "";
        public string Info = "";
    }

    /// <summary>Nazwana lista opłat z pliku starszego edytora: wartości i kody stawek VAT.</summary>
    public class Oplata
    {
        public string Nazwa = "";
        public ArrayList Wartosc = new ArrayList();
        public ArrayList Vat = new ArrayList();
    }

    /// <summary>
    /// Czyta pliki aktów starszego edytora. Plik .not to tekst UTF-8, linia "klucz=wartość":
    /// IdUslugodawcy, Tytul, Akt (1 = akt notarialny), Osoba=nazwisko|imię|informacje,
    /// Paragraf=tekst, Statystyka=id rodzaju, Oplata=nazwa|wartości|kody VAT (listy rozdzielone
    /// średnikami, liczby z kropką). Puste linie i linie od # są pomijane.
    /// </summary>
    public static class OldRepParser
    {
        /// <summary>
        /// Dokumenty starszego edytora z danego dnia (pliki .not w OldEdytorPath zmienione tego dnia)
        /// stają się czynnościami czekającymi na import z tytułem, treścią, klientami, rodzajami i
        /// jedną pustą opłatą; wcześniejszy import tego samego pliku jest zastępowany.
        /// </summary>
        public static void GetDocuments(DateTime dzien)
        {
            foreach (string plik in Directory.GetFiles(RepertoriumConfiguration.OldEdytorPath, "*.not"))
            {
                if (File.GetLastWriteTime(plik).Date != dzien.Date)
                    continue;
                OldRepData d = ParseOld(plik);
                var c = new CzynnoscRepertorium();
                c.Dane.Status = StatusCzynnosci.Typ.WAITINGFORIMPORT;
                c.Dane.ZnacznikCzasu = DateTime.Now;
                c.Dane.Data = dzien.Date;
                c.Dane.Tytul = d.Tytul?.Trim() ?? "";
                long id;
                if (long.TryParse(d.IdUslugodawcy, out id))
                    c.Dane.IdUslugodawcy = id;
                foreach (Osoba o in d.Osoby)
                    c.Klienci.Add(new KlientArchiwum { Typ = "01", Imie = o.Imie.Trim(), Nazwisko = o.Nazwisko.Trim(), DodatkoweInformacje = o.Info.Trim(), Walidacja = "?" });
                foreach (object p in d.Paragrafy)
                    c.Dane.Tresc += p + "\r\n";
                ListaDostepnychRodzajow ldr = ListaDostepnychRodzajow.Create();
                for (int i = 0; i < d.Statystyka.Count; ++i)
                    c.Rodzaje.Add(new Rodzaj(ldr.Get(Convert.ToInt64(d.Statystyka[i]))) { CzyNadrzedny = i == 0 });
                c.Oplaty.Add(new DataBase.Oplata());

                var nr = new OstatnieId();
                try
                {
                    nr.Load();
                    var q = new AKT3.DataBase.Queries();
                    foreach (DataRow r in BD.SBD.ExQueryDT("SELECT id_czynnosci FROM czynnosc WHERE numer_repertorium LIKE @p0", plik.Replace("\\", "\\\\") + "\\_%").Rows)
                        q.AddRange(new RepertoriumOperationData { IdCzynnosci = (long)r[0] }.Delete());
                    q.AddRange(c.Save(nr, plik + "_" + nr.IdCzynnosci));
                    if (BD.SExNonQuery(q, 15) < 0)
                        throw new Exception(BD.SBD.LastError);
                    nr.Save();
                }
                finally
                {
                    nr.Abort();
                }
            }
        }

        public static OldRepData ParseOld(string fileName)
        {
            var d = new OldRepData();
            foreach (string linia in File.ReadAllLines(fileName))
            {
                if (linia.Trim().Length == 0 || linia.StartsWith("#"))
                    continue;
                int i = linia.IndexOf('=');
                if (i < 0)
                    throw new FormatException("Niepoprawna linia pliku " + fileName + ": " + linia);
                string klucz = linia.Substring(0, i).Trim();
                string[] pola = linia.Substring(i + 1).Split('|');
                switch (klucz)
                {
                    case "IdUslugodawcy": d.IdUslugodawcy = pola[0]; break;
                    case "Tytul": d.Tytul = pola[0]; break;
                    case "Akt": d.Akt = Convert.ToInt32(pola[0]); break;
                    case "Osoba": d.Osoby.Add(new Osoba { Nazwisko = pola[0], Imie = Pole(pola, 1), Info = Pole(pola, 2) }); break;
                    case "Paragraf": d.Paragrafy.Add(linia.Substring(i + 1)); break;
                    case "Statystyka": d.Statystyka.Add(pola[0].Trim()); break;
                    case "Oplata": d.Oplaty.Add(new Oplata { Nazwa = pola[0].Trim(), Wartosc = Liczby(Pole(pola, 1)), Vat = Liczby(Pole(pola, 2)) }); break;
                    default: throw new FormatException("Nieznany klucz pliku " + fileName + ": " + klucz);
                }
            }
            return d;
        }

        static string Pole(string[] pola, int i)
        {
            return i < pola.Length ? pola[i] : "";
        }

        static ArrayList Liczby(string lista)
        {
            var l = new ArrayList();
            foreach (string s in lista.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                l.Add(double.Parse(s.Trim(), CultureInfo.InvariantCulture));
            return l;
        }
    }
}
