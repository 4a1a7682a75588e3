using System;
using System.Collections;
using System.Globalization;
using System.IO;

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
