-- Stand-in for the RejNetOffice database of the other program (not to be had): a plain client
-- table with the columns AKT3's importer (Import.Rejnet.RejnetDB) reads, and a few rows.
CREATE TABLE klienci (
    id serial PRIMARY KEY,
    nazwisko varchar(150),
    imie varchar(100),
    nazwa varchar(255),
    pesel varchar(11),
    nip varchar(13),
    regon varchar(14),
    kod_pocztowy varchar(6),
    miejscowosc varchar(100),
    ulica varchar(100),
    nr_domu varchar(10),
    nr_lokalu varchar(10)
);
INSERT INTO klienci (nazwisko, imie, nazwa, pesel, nip, regon, kod_pocztowy, miejscowosc, ulica, nr_domu, nr_lokalu) VALUES
    ('Kowalski', 'Jan', '', '44051401359', '', '', '59-700', 'Bolesławiec', 'Asnyka', '5', '2'),
    ('Nowak', 'Anna', '', '02070803628', '', '', '00-950', 'Warszawa', 'Marszałkowska', '10', ''),
    ('', '', 'Kancelaria Przykładowa sp. z o.o.', '', '1234560007', '123456785', '00-001', 'Warszawa', 'Jerozolimskie', '1', '');
