/*
 * Builds the CREATE statements for repertorium tables by handing Tabela.Create a table name, its
 * key column and a comma-separated list of column definitions. XPOplata assembles its long list
 * from groups of columns that share one type. XPKlient.Kolumny is reused for klient_archiwum, so
 * both tables keep the same client columns. The first member names of the two enums appear as text
 * defaults of oplata columns.
 */
using System.Linq;
using AKT3.Classes.DBQueries;

// Tabele repertorium: czynności, ich opłaty, klienci i rodzaje, notariusze, ostatnie id.
namespace AKT3.Classes.XPO.Database
{
    /// <summary>
    /// BrakTypuNieUzywane is the text oplata.typ_numeru_kw takes by default.
    /// </summary>
    public enum TypNumeruKWEnum
    {
        BrakTypuNieUzywane,
        KsiegaWieczysta,
        ZbiorDokumentow
    }

    /// <summary>
    /// XPGiifTransakcja.Ryzyko uses this enum, and BrakRyzyka is the default text of
    /// oplata.giif_ryzyko.
    /// </summary>
    public enum TypGiifRyzykoEnum
    {
        BrakRyzyka,
        Niskie,
        Srednie,
        Wysokie
    }

    /// <summary>Czynności repertorium; wypisy czynności też są czynnościami.</summary>
    public partial class XPCzynnosc
    {
        public static string[] SQL_Create()
        {
            // numer_repertorium is free text, while numer_aktu is a number that defaults to 0.
            return Tabela.Create("czynnosc", "id_czynnosci", "numer_repertorium VARCHAR(255), numer_aktu BIGINT NOT NULL DEFAULT 0, data DATE, " +
                "status VARCHAR(20), tytul TEXT, tresc MEDIUMTEXT, strony TEXT, potwierdzenie_odbioru TEXT, autor VARCHAR(255), " +
                "id_uslugodawcy BIGINT NOT NULL DEFAULT 0, znacznik_czasu DATETIME");
        }
    }

    /// <summary>Opłaty czynności: wszystkie wartości, które przyjmuje konstruktor DataBase.Oplata.</summary>
    public partial class XPOplata
    {
        public static string[] SQL_Create()
        {
            // The groups are joined with the same ", " separator that Kolumny uses inside a group,
            // which gives one flat column list.
            return Tabela.Create("oplata", "id_oplaty", string.Join(", ", "id_czynnosci BIGINT",
                Kolumny("DOUBLE NOT NULL DEFAULT 0", "wartosc_plyt", "skarbowa", "cywilna", "law_firm_cost_endorse", "rozliczenie_i_odpowiedzialnosc",
                    "open", "koszt", "podstawa_vat", "kwota_vat", "zaplacona_kwota", "do_rozliczenia", "dodatkowe_sciezki"),
                Kolumny("INT NOT NULL DEFAULT 0", "vat_stawka_procent", "skladki_stawka_code", "rate"),
                Kolumny("BIGINT NOT NULL DEFAULT 0", "pole26", "pole27", "pole28", "pole29", "pole34", "pole35", "pola_puste1", "pola_puste2", "id_faktury"),
                Kolumny("CHAR(1) NOT NULL DEFAULT 'N'", "czy_skarbowa", "czy_cywilna", "czy_podkomorzy", "czy_rozliczenie", "czy_open", "czy_koszt", "czy_lp"),
                "typ_numeru_kw VARCHAR(30) NOT NULL DEFAULT 'BrakTypuNieUzywane', numer_kw VARCHAR(50), " +
                "giif_ryzyko VARCHAR(30) NOT NULL DEFAULT 'BrakRyzyka', giif_uwagi TEXT, opis TEXT"));
        }

        /// <summary>
        /// Appends the shared type to each name: Kolumny("INT NOT NULL DEFAULT 0", "rate",
        /// "vat_stawka_procent") gives "rate INT NOT NULL DEFAULT 0, vat_stawka_procent INT NOT
        /// NULL DEFAULT 0".
        /// </summary>
        static string Kolumny(string typ, params string[] nazwy)
        {
            return string.Join(", ", nazwy.Select(n => n + " " + typ));
        }
    }

    public partial class XPKlient
    {
        /// <summary>Kolumny klienta, wspólne z jego kopią w klient_archiwum.</summary>
        internal const string Kolumny = "typ VARCHAR(20), imie VARCHAR(100), nazwisko VARCHAR(150), nazwa VARCHAR(255), opis TEXT, " +
            "walidacja VARCHAR(50), nip VARCHAR(13), pesel VARCHAR(11), regon VARCHAR(14), kod_pocztowy VARCHAR(6), " +
            "miejscowosc VARCHAR(100), ulica VARCHAR(100), numer_domu VARCHAR(20), numer_lokalu VARCHAR(20), numer_dokumentu_tozsamosci VARCHAR(50)";

        /// <summary>
        /// Only klient gets the rodzaj column in front of the shared list.
        /// </summary>
        public static string[] SQL_Create() { return Tabela.Create("klient", "id_klienta", "rodzaj BIGINT, " + Kolumny); }
    }

    /// <summary>Klienci w stanie z chwili czynności, połączeni z nią w powiazanie_czynnosc_klient.</summary>
    public partial class XPKlient_archiwum
    {
        /// <summary>
        /// The archive keys its rows by id_klienta as well, and XPOstatnie_id.Repair reads that
        /// column for the archive counter.
        /// </summary>
        public static string[] SQL_Create() { return Tabela.Create("klient_archiwum", "id_klienta", XPKlient.Kolumny); }
    }

    /// <summary>Notariusze (usługodawcy) kancelarii.</summary>
    public partial class XPUslugodawca
    {
        public static string[] SQL_Create() { return Tabela.Create("uslugodawca", "id_uslugodawcy", "imie VARCHAR(100), nazwisko VARCHAR(150), nazwa VARCHAR(255)"); }
    }

    /// <summary>Rodzaje czynności; czy_nadrzedny = 1 wskazuje rodzaj główny czynności.</summary>
    public partial class XPPowiazanie_czynnosc_rodzaj
    {
        public static string[] SQL_Create() { return Tabela.Create("powiazanie_czynnosc_rodzaj", "id_powiazania", "id_czynnosci BIGINT, id_rodzaju BIGINT, czy_nadrzedny TINYINT NOT NULL DEFAULT 0"); }
    }

    /// <summary>
    /// Jeden wiersz z następnym wolnym id czynności, opłaty, klienta i klienta archiwum (rozdaje je
    /// DataBase.OstatnieId) i z datą repertorium.
    /// </summary>
    public partial class XPOstatnie_id
    {
        public static string[] SQL_Create()
        {
            // With these defaults of 1, the row Repair inserts without counters holds 1 everywhere
            // until Repair's UPDATE sets them.
            return Tabela.Create("ostatnie_id", "id", "id_czynnosci BIGINT NOT NULL DEFAULT 1, id_oplaty BIGINT NOT NULL DEFAULT 1, " +
                "id_klienta BIGINT NOT NULL DEFAULT 1, id_klienta_archiwum BIGINT NOT NULL DEFAULT 1, data_repertorium DATE");
        }
    }
}
