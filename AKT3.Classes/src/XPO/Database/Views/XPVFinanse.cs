// Widoki finansowe nad tabelami kasy, płatności i faktur (zakładanymi przed nimi).
namespace AKT3.Classes.XPO.Database.Views
{
    /// <summary>Dokumenty kasowe: wpłaty (KP) dodatnio, wypłaty (KW) ujemnie.</summary>
    public static class XPVFinanseKasa
    {
        public static string[] SQL_Create()
        {
            return new[] { "CREATE OR REPLACE VIEW v_finanse_kasa AS SELECT id_kpkw, data, typ, numer, IF(typ = 'KW', -kwota, kwota) AS kwota FROM kpkw" };
        }
    }

    /// <summary>Płatności z numerem repertorium czynności.</summary>
    public static class XPVFinansePlatnosc
    {
        public static string[] SQL_Create()
        {
            return new[] { "CREATE OR REPLACE VIEW v_finanse_platnosc AS SELECT p.id_platnosci, p.data, p.kwota, p.forma, p.id_czynnosci, c.numer_repertorium " +
                           "FROM platnosc p LEFT JOIN czynnosc c ON c.id_czynnosci = p.id_czynnosci" };
        }
    }

    /// <summary>Faktury z sumą ich płatności i pozostałą należnością.</summary>
    public static class XPVFinanseFaktura
    {
        public static string[] SQL_Create()
        {
            return new[] { "CREATE OR REPLACE VIEW v_finanse_faktura AS SELECT f.id_faktury, f.numer, f.data, f.brutto, IFNULL(SUM(p.kwota), 0) AS zaplacono, " +
                           "f.brutto - IFNULL(SUM(p.kwota), 0) AS pozostalo FROM faktura f LEFT JOIN platnosc p ON p.id_faktury = f.id_faktury GROUP BY f.id_faktury, f.numer, f.data, f.brutto" };
        }
    }
}
