using System;
using System.Data;

namespace AKT3.Classes.DataBase
{
    /// <summary>
    /// Klient w stanie z chwili czynności (tabela klient_archiwum). IdKlienta 0 oznacza nowego: przy
    /// zapisie czynności dostaje id z OstatnieId.
    /// </summary>
    public class KlientArchiwum
    {
        internal static readonly string[] Kolumny = { "id_klienta", "typ", "imie", "nazwisko", "nazwa", "opis", "walidacja", "nip", "pesel", "regon",
            "kod_pocztowy", "miejscowosc", "ulica", "numer_domu", "numer_lokalu", "numer_dokumentu_tozsamosci" };

        public KlientArchiwum()
        {
            Typ = Imie = Nazwisko = Nazwa = DodatkoweInformacje = Walidacja = Nip = Pesel = Regon = "";
            KodPocztowy = Miejscowosc = Ulica = NumerDomu = NumerLokalu = NumerDokumentuTozsamosci = "";
        }

        internal KlientArchiwum(DataRow r)
        {
            IdKlienta = Convert.ToInt64(r["id_klienta"]);
            Typ = r["typ"].ToString();
            Imie = r["imie"].ToString();
            Nazwisko = r["nazwisko"].ToString();
            Nazwa = r["nazwa"].ToString();
            DodatkoweInformacje = r["opis"].ToString();
            Walidacja = r["walidacja"].ToString();
            Nip = r["nip"].ToString();
            Pesel = r["pesel"].ToString();
            Regon = r["regon"].ToString();
            KodPocztowy = r["kod_pocztowy"].ToString();
            Miejscowosc = r["miejscowosc"].ToString();
            Ulica = r["ulica"].ToString();
            NumerDomu = r["numer_domu"].ToString();
            NumerLokalu = r["numer_lokalu"].ToString();
            NumerDokumentuTozsamosci = r["numer_dokumentu_tozsamosci"].ToString();
        }

        public long IdKlienta { get; set; }
        public string Typ { get; set; }
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
        public string Nazwa { get; set; }
        /// <summary>Kolumna opis.</summary>
        public string DodatkoweInformacje { get; set; }
        public string Walidacja { get; set; }
        public string Nip { get; set; }
        public string Pesel { get; set; }
        public string Regon { get; set; }
        public string KodPocztowy { get; set; }
        public string Miejscowosc { get; set; }
        public string Ulica { get; set; }
        public string NumerDomu { get; set; }
        public string NumerLokalu { get; set; }
        public string NumerDokumentuTozsamosci { get; set; }

        internal object[] Wartosci()
        {
            return new object[] { IdKlienta, Typ, Imie, Nazwisko, Nazwa, DodatkoweInformacje, Walidacja, Nip, Pesel, Regon,
                KodPocztowy, Miejscowosc, Ulica, NumerDomu, NumerLokalu, NumerDokumentuTozsamosci };
        }
    }
}
