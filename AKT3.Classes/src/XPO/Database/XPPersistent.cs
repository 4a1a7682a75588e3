/*
 * Maps XPO persistent classes onto MySQL tables: each class names its table, and each property
 * names its column, through Persistent attributes. When XPODBo.CreateTable builds a table from
 * such a class, a Key(true) property becomes an AUTO_INCREMENT BIGINT primary key. long, double
 * and DateTime properties become BIGINT, DOUBLE and DATETIME, byte[] becomes LONGBLOB, an enum
 * becomes VARCHAR(30) and a string becomes VARCHAR(255). Several classes are partial and get a
 * hand-written SQL_Create elsewhere. XPOstatnie_id.Repair brings the counters in ostatnie_id back
 * in line with the highest ids in their tables.
 */
using System;
using DevExpress.Xpo;

// Klasy trwałe XPO, których tabele zakłada XPODBo.CreateTable.
namespace AKT3.Classes.XPO.Database
{
    /// <summary>Osoba (pracownik kancelarii) w terminarzu.</summary>
    [Persistent("res_worker")]
    public class XPResWorker : XPLiteObject
    {
        /// <summary>
        /// XPO builds loaded objects through this constructor, and CreateTable runs its DDL on the
        /// connection of the session passed here.
        /// </summary>
        public XPResWorker(Session session) : base(session) { }
        /// <summary>
        /// AutoGenerate is true, so CreateTable declares id_res_worker AUTO_INCREMENT and the
        /// database assigns the id.
        /// </summary>
        [Key(true), Persistent("id_res_worker")] public long Id { get; set; }
        [Persistent("nazwa")] public string Nazwa { get; set; }
    }

    /// <summary>Termin w terminarzu.</summary>
    [Persistent("appointment")]
    public class XPAppointment : XPLiteObject
    {
        public XPAppointment(Session session) : base(session) { }
        [Key(true), Persistent("id_appointment")] public long Id { get; set; }
        /// <summary>
        /// Holds id_res_worker of an XPResWorker. As a long it gets BIGINT NOT NULL DEFAULT 0 and
        /// no foreign key, so only the values written keep the link.
        /// </summary>
        [Persistent("id_res_worker")] public long IdResWorker { get; set; }
        /// <summary>
        /// DateTime maps to a plain DATETIME column, which is nullable and has no default.
        /// </summary>
        [Persistent("poczatek")] public DateTime Poczatek { get; set; }
        [Persistent("koniec")] public DateTime Koniec { get; set; }
        [Persistent("temat")] public string Temat { get; set; }
    }

    /// <summary>Płatność za czynność lub fakturę.</summary>
    [Persistent("platnosc")]
    public class XPPlatnosc : XPLiteObject
    {
        public XPPlatnosc(Session session) : base(session) { }
        [Key(true), Persistent("id_platnosci")] public long Id { get; set; }
        /// <summary>
        /// v_finanse_platnosc left-joins this column to czynnosc, so a payment matching no czynnosc
        /// row still appears there, with a null repertorium number.
        /// </summary>
        [Persistent("id_czynnosci")] public long IdCzynnosci { get; set; }
        /// <summary>
        /// v_finanse_faktura adds up kwota of all rows whose id_faktury equals a faktura id to get
        /// zaplacono and pozostalo.
        /// </summary>
        [Persistent("id_faktury")] public long IdFaktury { get; set; }
        [Persistent("data")] public DateTime Data { get; set; }
        [Persistent("kwota")] public double Kwota { get; set; }
        [Persistent("forma")] public string Forma { get; set; }
    }

    /// <summary>Dokument kasowy KP (wpłata) albo KW (wypłata).</summary>
    [Persistent("kpkw")]
    public class XPKpkw : XPLiteObject
    {
        public XPKpkw(Session session) : base(session) { }
        [Key(true), Persistent("id_kpkw")] public long Id { get; set; }
        /// <summary>
        /// v_finanse_kasa negates kwota only when this is exactly 'KW'; any other value, KP
        /// included, counts as positive.
        /// </summary>
        [Persistent("typ")] public string Typ { get; set; }
        [Persistent("numer")] public string Numer { get; set; }
        [Persistent("data")] public DateTime Data { get; set; }
        /// <summary>
        /// Stored as entered, and the view supplies the sign: a KW of 100 stored as 100 shows there
        /// as -100.
        /// </summary>
        [Persistent("kwota")] public double Kwota { get; set; }
    }

    /// <summary>
    /// One line of a cash document, tied to its kpkw row by IdKpkw.
    /// </summary>
    [Persistent("kpkw_wiersz")]
    public class XPKpkw_wiersz : XPLiteObject
    {
        public XPKpkw_wiersz(Session session) : base(session) { }
        [Key(true), Persistent("id_wiersza")] public long Id { get; set; }
        [Persistent("id_kpkw")] public long IdKpkw { get; set; }
        [Persistent("nazwa")] public string Nazwa { get; set; }
        [Persistent("kwota")] public double Kwota { get; set; }
    }

    /// <summary>Transakcja zgłaszana do GIIF.</summary>
    [Persistent("giif_transakcja")]
    public class XPGiifTransakcja : XPLiteObject
    {
        public XPGiifTransakcja(Session session) : base(session) { }
        [Key(true), Persistent("id_transakcji")] public long Id { get; set; }
        [Persistent("id_czynnosci")] public long IdCzynnosci { get; set; }
        [Persistent("data")] public DateTime Data { get; set; }
        [Persistent("kwota")] public double Kwota { get; set; }
        /// <summary>
        /// An enum property, so CreateTable gives this column VARCHAR(30).
        /// </summary>
        [Persistent("ryzyko")] public TypGiifRyzykoEnum Ryzyko { get; set; }
    }

    /// <summary>Certyfikat użytkownika zarejestrowany do wysyłki GIIF.</summary>
    [Persistent("giif_user_cert_reg")]
    public class XPGiifUserCertReg : XPLiteObject
    {
        public XPGiifUserCertReg(Session session) : base(session) { }
        [Key(true), Persistent("id_rejestracji")] public long Id { get; set; }
        [Persistent("uzytkownik")] public string Uzytkownik { get; set; }
        /// <summary>
        /// byte[] maps to LONGBLOB in CreateTable.
        /// </summary>
        [Persistent("certyfikat")] public byte[] Certyfikat { get; set; }
    }

    /// <summary>
    /// Document data for a GIIF transaction, attached to giif_transakcja by IdTransakcji and kept
    /// as bytes in a LONGBLOB column.
    /// </summary>
    [Persistent("giif_document")]
    public class XPGiifDocument : XPLiteObject
    {
        public XPGiifDocument(Session session) : base(session) { }
        [Key(true), Persistent("id_dokumentu")] public long Id { get; set; }
        [Persistent("id_transakcji")] public long IdTransakcji { get; set; }
        [Persistent("dane")] public byte[] Dane { get; set; }
    }

    /// <summary>
    /// Nothing here makes IdDokumentu unique, so one document can have several status rows, told
    /// apart by Data.
    /// </summary>
    [Persistent("giif_doc_status")]
    public class XPGiifDocStatus : XPLiteObject
    {
        public XPGiifDocStatus(Session session) : base(session) { }
        [Key(true), Persistent("id_statusu")] public long Id { get; set; }
        [Persistent("id_dokumentu")] public long IdDokumentu { get; set; }
        [Persistent("status")] public string Status { get; set; }
        [Persistent("data")] public DateTime Data { get; set; }
    }

    [Persistent("uslugodawca")]
    public partial class XPUslugodawca : XPLiteObject
    {
        public XPUslugodawca(Session session) : base(session) { }
        /// <summary>
        /// The key column id_uslugodawcy is the same one XPUslugodawca.SQL_Create declares, so both
        /// ways of creating the table agree on it.
        /// </summary>
        [Key(true), Persistent("id_uslugodawcy")] public long Id_uslugodawcy { get; set; }
        [Persistent("imie")] public string Imie { get; set; }
        [Persistent("nazwisko")] public string Nazwisko { get; set; }
        [Persistent("nazwa")] public string Nazwa { get; set; }
    }

    /// <summary>Kurs euro z dnia (progi GIIF).</summary>
    [Persistent("kurs_euro")]
    public class XPKurs_euro : XPLiteObject
    {
        public XPKurs_euro(Session session) : base(session) { }
        [Key(true), Persistent("id_kursu")] public long Id { get; set; }
        [Persistent("data")] public DateTime Data { get; set; }
        /// <summary>
        /// Rate for the day in Data; nothing here makes Data unique.
        /// </summary>
        [Persistent("kurs")] public double Kurs { get; set; }
    }

    [Persistent("ostatnie_id")]
    public partial class XPOstatnie_id : XPLiteObject
    {
        public XPOstatnie_id(Session session) : base(session) { }
        [Key(true), Persistent("id")] public long Id { get; set; }
        /// <summary>
        /// The initial values of 1 match the column defaults in SQL_Create, so a new object and a
        /// row inserted without values start from the same counters.
        /// </summary>
        [Persistent("id_czynnosci")] public long IdCzynnosci { get; set; } = 1;
        [Persistent("id_oplaty")] public long IdOplaty { get; set; } = 1;
        [Persistent("id_klienta")] public long IdKlienta { get; set; } = 1;
        [Persistent("id_klienta_archiwum")] public long IdKlientaArchiwum { get; set; } = 1;
        /// <summary>
        /// DateTime.Today is read when the object is constructed, not when it is saved.
        /// </summary>
        [Persistent("data_repertorium")] public DateTime DataRepertorium { get; set; } = DateTime.Today;

        /// <summary>
        /// Ustawia liczniki za najwyższymi użytymi id (zakłada wiersz, gdy go nie ma); bez sesji
        /// działa na wspólnym połączeniu BD.SBD.
        /// </summary>
        public static void Repair(Session session)
        {
            // The statements are collected first and then run in the order added, on whichever
            // connection is chosen below.
            var q = new AKT3.DataBase.Queries();
            // Adds the single row only when the table is empty, so the following UPDATE always has
            // a row to change. On a filled table it inserts nothing.
            q.Add("INSERT INTO ostatnie_id (data_repertorium) SELECT CURDATE() FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM ostatnie_id)");
            // Each counter becomes the highest id in its table plus one, or 1 for an empty table:
            // with ids 1 to 41 in czynnosc, id_czynnosci becomes 42. klient_archiwum also keys its
            // rows by id_klienta, hence MAX(id_klienta) for the archive counter.
            q.Add("UPDATE ostatnie_id SET id_czynnosci = (SELECT IFNULL(MAX(id_czynnosci), 0) + 1 FROM czynnosc), " +
                  "id_oplaty = (SELECT IFNULL(MAX(id_oplaty), 0) + 1 FROM oplata), id_klienta = (SELECT IFNULL(MAX(id_klienta), 0) + 1 FROM klient), " +
                  "id_klienta_archiwum = (SELECT IFNULL(MAX(id_klienta), 0) + 1 FROM klient_archiwum)");
            // With a session, each statement runs through Dapper on that session's connection, and
            // errors surface as exceptions. Without one, the batch goes to BD.SExNonQuery, and a
            // negative result is turned into an exception carrying SBD's LastError.
            if (session != null)
                foreach (string s in q)
                    Dapper.SqlMapper.Execute(session.Connection, s);
            else if (AKT3.DB.BD.SExNonQuery(q, 15) < 0)
                throw new Exception("Naprawa ostatnie_id nie powiodła się. " + AKT3.DB.BD.SBD?.LastError);
        }
    }
}

namespace AKT3.Classes.XPO.Database
{
    /// <summary>Klient kancelarii (tabela klient); rodzaj to id z rodzaj_klienta.</summary>
    [Persistent("klient")]
    public partial class XPKlient : XPLiteObject
    {
        public XPKlient(Session session) : base(session) { }
        [Key(true), Persistent("id_klienta")] public long Id_klienta { get; set; }
        [Persistent("rodzaj")] public long Rodzaj { get; set; }
        [Persistent("imie")] public string Imie { get; set; }
        [Persistent("nazwisko")] public string Nazwisko { get; set; }
        [Persistent("nazwa")] public string Nazwa { get; set; }
        [Persistent("walidacja")] public string Walidacja { get; set; }
        [Persistent("nip")] public string Nip { get; set; }
        [Persistent("pesel")] public string Pesel { get; set; }
        [Persistent("regon")] public string Regon { get; set; }
        [Persistent("kod_pocztowy")] public string KodPocztowy { get; set; }
        [Persistent("miejscowosc")] public string Miejscowosc { get; set; }
        [Persistent("ulica")] public string Ulica { get; set; }
        [Persistent("numer_domu")] public string NumerDomu { get; set; }
        [Persistent("numer_lokalu")] public string NumerLokalu { get; set; }
    }
}
