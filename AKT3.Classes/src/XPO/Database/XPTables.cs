/*
 * Each partial class here exposes a static method that passes a table name, its key column and its
 * column definitions to Tabela.Create. The terc, simc_rodz, simc and ulic columns are named like
 * the lowercased TERYT col names that Slowniki.Zastap inserts by. The UNIQUE kod and numer columns
 * are what the dictionary loaders' upserts and INSERT IGNORE match on.
 */
using AKT3.Classes.DBQueries;

// Tabele klas XPO, które kod tylko zakłada (SQL_Create); słowniki ładują ich pliki obok.
namespace AKT3.Classes.XPO.Database
{
    public partial class XPFaktura
    {
        /// <summary>
        /// brutto is what v_finanse_faktura reduces by the summed payments to get pozostalo.
        /// </summary>
        public static string[] SQL_Create() { return Tabela.Create("faktura", "id_faktury", "numer VARCHAR(50), data DATE, id_klienta BIGINT, id_czynnosci BIGINT, netto DOUBLE DEFAULT 0, vat DOUBLE DEFAULT 0, brutto DOUBLE DEFAULT 0"); }
    }

    public partial class XPFakturaWiersz
    {
        /// <summary>
        /// Invoice lines point to their faktura through id_faktury.
        /// </summary>
        public static string[] SQL_Create() { return Tabela.Create("faktura_wiersz", "id_wiersza", "id_faktury BIGINT, nazwa VARCHAR(255), netto DOUBLE DEFAULT 0, stawka_vat INT DEFAULT 0, brutto DOUBLE DEFAULT 0"); }
    }

    public partial class XPAutotext
    {
        public static string[] SQL_Create() { return Tabela.Create("autotext", "id_autotextu", "nazwa VARCHAR(255), tresc LONGTEXT"); }
    }

    public partial class XPPodatekStawki
    {
        public static string[] SQL_Create() { return Tabela.Create("podatek_stawki", "id_stawki", "nazwa VARCHAR(100), stawka DOUBLE DEFAULT 0"); }
    }

    public partial class XPPlik
    {
        /// <summary>
        /// File contents go into LONGBLOB, and przeslany_dokument_zalacznik links files to sent
        /// documents by id_pliku.
        /// </summary>
        public static string[] SQL_Create() { return Tabela.Create("plik", "id_pliku", "nazwa VARCHAR(255), dane LONGBLOB"); }
    }

    public partial class XPAnkieta
    {
        public static string[] SQL_Create() { return Tabela.Create("ankieta", "id_ankiety", "id_czynnosci BIGINT, id_klienta BIGINT, data DATETIME"); }
    }

    public partial class XPAnkietaPytanie
    {
        /// <summary>
        /// UNIQUE numer lets XPAnkietaPytanie.UpdateTo_4_1_5 skip questions already stored under
        /// the same number.
        /// </summary>
        public static string[] SQL_Create() { return Tabela.Create("ankieta_pytanie", "id_pytania", "numer INT NOT NULL UNIQUE, tresc TEXT"); }
    }

    public partial class XPAnkietaOdpowiedz
    {
        /// <summary>
        /// Each answer refers to both its survey (id_ankiety) and its question (id_pytania).
        /// </summary>
        public static string[] SQL_Create() { return Tabela.Create("ankieta_odpowiedz", "id_odpowiedzi", "id_ankiety BIGINT, id_pytania BIGINT, odpowiedz TEXT"); }
    }

    public partial class XPDepozyty
    {
        public static string[] SQL_Create() { return Tabela.Create("depozyty", "id_depozytu", "id_czynnosci BIGINT, data DATE, kwota DOUBLE DEFAULT 0, opis VARCHAR(255)"); }
    }

    public partial class XPPrzeslanyDokument
    {
        public static string[] SQL_Create() { return Tabela.Create("przeslany_dokument", "id_dokumentu", "id_czynnosci BIGINT, data DATETIME, adresat VARCHAR(255), tytul VARCHAR(255)"); }
    }

    public partial class XPPrzeslanyDokumentZalacznik
    {
        /// <summary>
        /// Joins a sent document to a stored file; the attachment bytes themselves stay in plik.
        /// </summary>
        public static string[] SQL_Create() { return Tabela.Create("przeslany_dokument_zalacznik", "id_zalacznika", "id_dokumentu BIGINT, id_pliku BIGINT"); }
    }

    public partial class XPPrzeslanyDokumentPOPoczta
    {
        public static string[] SQL_Create() { return Tabela.Create("przeslany_dokument_po_poczta", "id_wysylki", "id_dokumentu BIGINT, adres VARCHAR(255), data DATETIME"); }
    }

    public partial class XPPrzeslanyDokumentPOSign
    {
        public static string[] SQL_Create() { return Tabela.Create("przeslany_dokument_po_sign", "id_podpisu", "id_dokumentu BIGINT, podpis LONGBLOB, data DATETIME"); }
    }

    public partial class XPTerc
    {
        /// <summary>
        /// Columns carry the TERYT names, so a file row with woj, pow, gmi, rodz, nazwa, nazdod and
        /// stan_na fits. Any other col name in the file makes Zastap's insert name a column this
        /// table lacks.
        /// </summary>
        public static string[] SQL_Create() { return Tabela.Create("terc", "id_terc", "woj CHAR(2), pow CHAR(2), gmi CHAR(2), rodz CHAR(1), nazwa VARCHAR(100), nazdod VARCHAR(100), stan_na DATE"); }
    }

    public partial class XPSimcRodz
    {
        public static string[] SQL_Create() { return Tabela.Create("simc_rodz", "id_simc_rodz", "rm CHAR(2), nazwa_rm VARCHAR(100), stan_na DATE"); }
    }

    public partial class XPSimc
    {
        public static string[] SQL_Create() { return Tabela.Create("simc", "id_simc", "woj CHAR(2), pow CHAR(2), gmi CHAR(2), rodz_gmi CHAR(1), rm CHAR(2), mz CHAR(1), nazwa VARCHAR(100), sym CHAR(7), sympod CHAR(7), stan_na DATE"); }
    }

    public partial class XPUlic
    {
        public static string[] SQL_Create() { return Tabela.Create("ulic", "id_ulic", "woj CHAR(2), pow CHAR(2), gmi CHAR(2), rodz_gmi CHAR(1), sym CHAR(7), sym_ul CHAR(5), cecha VARCHAR(10), nazwa_1 VARCHAR(100), nazwa_2 VARCHAR(100), stan_na DATE"); }
    }

    public partial class XPKodus
    {
        /// <summary>
        /// kod is four characters and UNIQUE; XPKodus.Wczytaj inserts or updates by this key.
        /// </summary>
        public static string[] SQL_Create() { return Tabela.Create("kodus", "id_kodus", "kod CHAR(4) NOT NULL UNIQUE, nazwa VARCHAR(255)"); }
    }

    public partial class XPEdkodygmin
    {
        /// <summary>
        /// CHAR(7) holds exactly the woj+pow+gmi+rodz code built in XPEdkodygmin.UpdateFromServer,
        /// and UNIQUE is what its ON DUPLICATE KEY UPDATE matches.
        /// </summary>
        public static string[] SQL_Create_3_0_0() { return Tabela.Create("edkodygmin", "id_edkodygmin", "kod CHAR(7) NOT NULL UNIQUE, nazwa VARCHAR(255)"); }
    }
}
