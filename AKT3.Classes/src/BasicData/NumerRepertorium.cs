using System;
using System.Text.RegularExpressions;

namespace AKT3.Classes.BasicData
{
    /// <summary>
    /// Numer repertorium. Jego tekst (CalyNumer, ToString) to "[inicjały ]numer[-poprawka]/rok",
    /// np. "125/2024", "JK 125/2024", "125-1/2024": tak jest zapisany w czynnosc.numer_repertorium i
    /// kończy się rokiem. Typ A, jedyny, nie jest pisany.
    /// </summary>
    public class NumerRepertorium
    {
        public enum TypNumeruRepertorium
        {
            A
        }

        static readonly Regex wzor = new Regex(@"^\s*(?:(?<ini>[^\s\d/][^\s/]*)\s+)?(?<num>\d{1,18})(?:-(?<pop>\d{1,18}))?/(?<rok>\d{1,9})\s*$");

        long numer;
        // Tekst spoza wzoru (np. ścieżka pliku importu), oddawany bez zmian, dopóki nie zmieni się Numer.
        string tekst;

        public NumerRepertorium()
        {
            Rok = DateTime.Today.Year;
            Inicjaly = "";
        }

        public NumerRepertorium(NumerRepertorium nr)
        {
            Typ = nr.Typ;
            Inicjaly = nr.Inicjaly;
            numer = nr.numer;
            Poprawka = nr.Poprawka;
            Rok = nr.Rok;
            tekst = nr.tekst;
        }

        public TypNumeruRepertorium Typ { get; set; }
        public string Inicjaly { get; set; }
        public long Poprawka { get; set; }
        public long Rok { get; set; }

        public long Numer
        {
            get { return numer; }
            set { numer = value; tekst = null; }
        }

        public string CalyNumer
        {
            get
            {
                if (tekst != null)
                    return tekst;
                return (Inicjaly.Length > 0 ? Inicjaly + " " : "") + Numer + (Poprawka > 0 ? "-" + Poprawka : "") + "/" + Rok;
            }
        }

        /// <summary>Numer z tekstu; tekst spoza wzoru daje Numer 0 i wraca bez zmian jako CalyNumer.</summary>
        public static NumerRepertorium Parse(string s)
        {
            var nr = new NumerRepertorium();
            Match m = wzor.Match(s ?? "");
            if (!m.Success)
            {
                nr.tekst = s ?? "";
                return nr;
            }
            nr.Inicjaly = m.Groups["ini"].Value;
            nr.numer = long.Parse(m.Groups["num"].Value);
            nr.Poprawka = m.Groups["pop"].Success ? long.Parse(m.Groups["pop"].Value) : 0;
            nr.Rok = long.Parse(m.Groups["rok"].Value);
            return nr;
        }

        public override string ToString()
        {
            return CalyNumer;
        }
    }
}
