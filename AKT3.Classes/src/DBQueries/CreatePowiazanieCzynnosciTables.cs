using System.Linq;

// Tabele powiązanych z czynnością wierszy; każda ma id_czynnosci, które przesuwa
// "Wstaw czynność pomiędzy inne".
namespace AKT3.Classes.DBQueries
{
    public static class CreatePowiazanieCzynnoscKlientTable
    {
        public static string[] Create() { return Tabela.Create("powiazanie_czynnosc_klient", "id_powiazania", "id_czynnosci BIGINT, id_klienta BIGINT"); }
    }

    /// <summary>Wypisy czynności: id_wypisu to id czynności-wypisu w tabeli czynnosc.</summary>
    public static class CreatePowiazanieCzynnoscWypisTable
    {
        public static string[] Create() { return Tabela.Create("powiazanie_czynnosc_wypis", "id_powiazania", "id_czynnosci BIGINT, id_wypisu BIGINT"); }
    }

    /// <summary>Dokumenty czynności, a wśród nich faktury (powiazanie_czynnosc_faktura).</summary>
    public static class CreatePowiazanieCzynnoscDokumentTable
    {
        public static string[] Create()
        {
            return Tabela.Create("powiazanie_czynnosc_dokument", "id_powiazania", "id_czynnosci BIGINT, id_dokumentu BIGINT")
                .Concat(Tabela.Create("powiazanie_czynnosc_faktura", "id_powiazania", "id_czynnosci BIGINT, id_faktury BIGINT, tytul_oplaty VARCHAR(255)")).ToArray();
        }
    }

    public static class CreatePowiazanieCzynnoscPoprawkaTable
    {
        public static string[] Create() { return Tabela.Create("powiazanie_czynnosc_poprawka", "id_powiazania", "id_czynnosci BIGINT, id_poprawki BIGINT"); }
    }

    public static class CreateKartaTransakcjiTable
    {
        public static string[] Create() { return Tabela.Create("karta_transakcji", "id_karty", "id_czynnosci BIGINT, data_rejestracji_transakcji DATE, numer_rejestracji_transakcji BIGINT"); }
    }

    public static class CreateZalacznikTable
    {
        public static string[] Create() { return Tabela.Create("zalacznik", "id_zalacznika", "id_czynnosci BIGINT"); }
    }
}
