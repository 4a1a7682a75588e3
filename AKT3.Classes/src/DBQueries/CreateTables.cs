using AKT3.Classes.Configuration;

// Tabele bazy repertorium, w najprostszej postaci: klucz i kolumny, których używa kod.
namespace AKT3.Classes.DBQueries
{
    public static class CreateMySQLTable
    {
        /// <summary>Zakłada bazę RepertoriumConfiguration.Baza.</summary>
        public static string[] Create()
        {
            return new[] { "CREATE DATABASE IF NOT EXISTS `" + RepertoriumConfiguration.Baza.Replace("`", "``") + "` CHARACTER SET utf8mb4 COLLATE utf8mb4_polish_ci" };
        }
    }

    static class Tabela
    {
        /// <summary>CREATE TABLE z kluczem klucz i podanymi kolumnami.</summary>
        public static string[] Create(string nazwa, string klucz, string kolumny)
        {
            return new[] { "CREATE TABLE IF NOT EXISTS " + nazwa + " (" + klucz + " BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, " + kolumny + ") DEFAULT CHARSET=utf8mb4" };
        }
    }

    public static class CreateBazaWspolnychDokumentowTable
    {
        public static string[] Create() { return Tabela.Create("baza_wspolnych_dokumentow", "id_dokumentu", "nazwa VARCHAR(255), tresc LONGTEXT"); }
    }

    public static class CreateDaneKartyNotariuszaTable
    {
        public static string[] Create() { return Tabela.Create("dane_karty_notariusza", "id_danych", "id_uslugodawcy BIGINT, nazwa VARCHAR(255), wartosc TEXT"); }
    }

    public static class CreateListaTable
    {
        public static string[] Create() { return Tabela.Create("lista", "id_listy", "nazwa VARCHAR(255)"); }
    }

    public static class CreateNaglowekTable
    {
        public static string[] Create() { return Tabela.Create("naglowek", "id_naglowka", "nazwa VARCHAR(255), tresc LONGTEXT"); }
    }

    public static class CreateOplataDokTable
    {
        public static string[] Create() { return Tabela.Create("oplata_dok", "id_oplaty_dok", "nazwa VARCHAR(255), wartosc DOUBLE DEFAULT 0"); }
    }

    public static class CreateOplataDokListaTable
    {
        public static string[] Create() { return Tabela.Create("oplata_dok_lista", "id_pozycji", "id_listy BIGINT, id_oplaty_dok BIGINT"); }
    }

    public static class CreateOsobaGIIFTable
    {
        public static string[] Create() { return Tabela.Create("osoba_giif", "id_osoby", "imie VARCHAR(100), nazwisko VARCHAR(150), pesel VARCHAR(11)"); }
    }

    public static class CreatePowiazanieKTKATable
    {
        public static string[] Create() { return Tabela.Create("powiazanie_ktka", "id_powiazania", "id_karty BIGINT, id_klienta BIGINT"); }
    }

    public static class CreatePowKlientTercTable
    {
        public static string[] Create() { return Tabela.Create("pow_klient_terc", "id_powiazania", "id_klienta BIGINT, kod_terc VARCHAR(7)"); }
    }

    public static class CreatePrzelewTable
    {
        public static string[] Create() { return Tabela.Create("przelew", "id_przelewu", "id_czynnosci BIGINT, data DATE, kwota DOUBLE DEFAULT 0, tytul VARCHAR(255)"); }
    }

    public static class CreateRaportKasowyTable
    {
        public static string[] Create() { return Tabela.Create("raport_kasowy", "id_raportu", "id_czynnosci BIGINT, data DATE, kwota DOUBLE DEFAULT 0, opis VARCHAR(255)"); }
    }

    public static class CreateRodzajKlientaTable
    {
        public static string[] Create() { return Tabela.Create("rodzaj_klienta", "id_rodzaju_klienta", "nazwa VARCHAR(100)"); }

        /// <summary>Rodzaje klientów; 5 to gmina, którą zapisuje aktualizacja kodów TERYT.</summary>
        public static string[] InsertDefault()
        {
            return new[] { "INSERT IGNORE INTO rodzaj_klienta (id_rodzaju_klienta, nazwa) VALUES (1, 'osoba fizyczna'), (2, 'osoba prawna'), " +
                           "(3, 'jednostka bez osobowości prawnej'), (4, 'przedsiębiorca'), (5, 'gmina')" };
        }
    }

    public static class CreateStopkaTable
    {
        public static string[] Create() { return Tabela.Create("stopka", "id_stopki", "nazwa VARCHAR(255), tresc LONGTEXT"); }
    }

    public static class CreateSzablonTable
    {
        public static string[] Create() { return Tabela.Create("szablon", "id_szablonu", "nazwa VARCHAR(255), tresc LONGTEXT"); }
    }

    public static class CreateTekstTable
    {
        public static string[] Create() { return Tabela.Create("tekst", "id_tekstu", "nazwa VARCHAR(255), tresc LONGTEXT"); }
    }

    public static class CreateUstawieniaIniTable
    {
        public static string[] Create() { return Tabela.Create("ustawienia_ini", "id_ustawienia", "klucz VARCHAR(100), wartosc TEXT"); }
    }

    public static class CreateXTBKlientTable
    {
        public static string[] Create() { return Tabela.Create("xtb_klient", "id_xtb_klienta", "id_klienta BIGINT, nazwa VARCHAR(255)"); }
    }
}
