using System;
using System.Linq;
using AKT3.Classes.Internet;
using FluentNHibernate.Mapping;

namespace AKT3.Classes.FluNH.Entities
{
    /// <summary>Wydział ksiąg wieczystych: kod (np. WA1M) i nazwa sądu.</summary>
    public class NumerWydzialuKW
    {
        public const string Adres = "http://portal.example/slowniki/KW/WydzialyKW.csv";

        public virtual long Id { get; set; }
        public virtual string Kod { get; set; }
        public virtual string Nazwa { get; set; }

        /// <summary>
        /// DBTools finds this method by its exact name through reflection, so the name must stay
        /// spelled as it is.
        /// </summary>
        public static string Query_CreateTeable()
        {
            // Update matches rows by kod, which UNIQUE keeps to one row per code.
            return "CREATE TABLE IF NOT EXISTS numer_wydzialu_kw (id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, kod VARCHAR(4) NOT NULL UNIQUE, nazwa VARCHAR(255)) DEFAULT CHARSET=utf8mb4";
        }

        /// <summary>Pobiera listę wydziałów (kod;nazwa) z serwera słowników i zapisuje nowe oraz zmienione.</summary>
        public static void Update()
        {
            // RemoveEmptyEntries also drops the empty piece between \r and \n of CRLF lines.
            string[] linie = WebPage.DownloadString(Adres).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            using (var s = FluDB.NotarisFDB.OpenSession())
            using (var t = s.BeginTransaction())
            {
                // The first line is a header.
                foreach (string linia in linie.Skip(1))
                {
                    // A line without ';' makes pola[1] throw. The transaction is then never
                    // committed, so nothing from this run is saved.
                    string[] pola = linia.Split(';');
                    // Codes found in the table are updated and new ones inserted; rows absent from
                    // the file are never deleted.
                    var w = s.Query<NumerWydzialuKW>().FirstOrDefault(x => x.Kod == pola[0]) ?? new NumerWydzialuKW { Kod = pola[0] };
                    w.Nazwa = pola[1];
                    s.SaveOrUpdate(w);
                }
                t.Commit();
            }
        }
    }

    /// <summary>
    /// Column names here must match the CREATE TABLE in Query_CreateTeable.
    /// </summary>
    public class NumerWydzialuKWMap : ClassMap<NumerWydzialuKW>
    {
        public NumerWydzialuKWMap()
        {
            Table("numer_wydzialu_kw");
            // The id is assigned by AUTO_INCREMENT on insert, not by NHibernate.
            Id(x => x.Id).Column("id").GeneratedBy.Identity();
            Map(x => x.Kod).Column("kod");
            Map(x => x.Nazwa).Column("nazwa");
        }
    }

    // Tabele zestawień (status e-deklaracji, JPK, PCC-2, SD-2): kod je tylko zakłada.
    public class eDStatus
    {
        public static string Query_CreateTeable()
        {
            return "CREATE TABLE IF NOT EXISTS edstatus (id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, id_dokumentu BIGINT, status INT, opis VARCHAR(255), data DATETIME) DEFAULT CHARSET=utf8mb4";
        }
    }

    public class ZestPCC2
    {
        public static string Query_CreateTeable()
        {
            return "CREATE TABLE IF NOT EXISTS zest_pcc2 (id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, id_czynnosci BIGINT, data DATE, kwota DOUBLE DEFAULT 0) DEFAULT CHARSET=utf8mb4";
        }
    }

    public class ZestSD2
    {
        public static string Query_CreateTeable()
        {
            return "CREATE TABLE IF NOT EXISTS zest_sd2 (id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, id_czynnosci BIGINT, data DATE, kwota DOUBLE DEFAULT 0) DEFAULT CHARSET=utf8mb4";
        }
    }

    public class ZestJpk
    {
        /// <summary>
        /// DBTools accepts an array of statements as well as a single string.
        /// </summary>
        public static string[] Query_CreateTeable()
        {
            return new[] { "CREATE TABLE IF NOT EXISTS zest_jpk (id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, okres_od DATE, okres_do DATE, utworzono DATETIME) DEFAULT CHARSET=utf8mb4" };
        }
    }

    public class ZestJpkFa
    {
        public static string[] Query_CreateTeable()
        {
            return new[] { "CREATE TABLE IF NOT EXISTS zest_jpk_fa (id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, id_jpk BIGINT, id_faktury BIGINT) DEFAULT CHARSET=utf8mb4" };
        }
    }

    public class ZestJpkVatXml
    {
        public static string[] Query_CreateTeable()
        {
            return new[] { "CREATE TABLE IF NOT EXISTS zest_jpk_vat_xml (id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, id_jpk BIGINT, xml LONGTEXT) DEFAULT CHARSET=utf8mb4" };
        }
    }
}
