/*
 * Serializable model of an act with its date, agreement type, description, notary, persons and
 * fees. ToCzynnoscRepertoriumZWypisami turns it into a repertory entry. The date, title and
 * content are copied. A service provider is picked from the database, and persons and fees are
 * converted item by item through their own models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using AKT3.Classes.Configuration;
using DevExpress.Xpo;

namespace AKT3.Classes.CC2
{
    [DataContract]
    public class AktModel
    {
        [DataMember]
        public string MsNot24 { get; set; }
        [DataMember]
        public ValueModel<Text> numerRepertoriumModel { get; set; }
        [DataMember]
        public ValueModel<Date> data { get; set; }
        [DataMember]
        public ValueModel<Text> rodzajUmowy { get; set; }
        [DataMember]
        public ValueModel<Text> opis { get; set; }
        [DataMember]
        public NotariuszModel notariuszModel { get; set; }
        [DataMember]
        public List<OsobaModel> osobaModels { get; set; }
        [DataMember]
        public List<OplataModel> oplatyModels { get; set; }
        [DataMember]
        public string faktura { get; set; }
        [DataMember]
        public string uwagi { get; set; }

        public BasicData.CzynnoscRepertoriumZWypisami ToCzynnoscRepertoriumZWypisami()
        {
            var czynnoscRepertoriumZWypisami = new BasicData.CzynnoscRepertoriumZWypisami()
            { 
                Dane = { 
                    Data = data.value.value,
                    NumerAktu = -5 
                } 
            };

            // A missing title or description at any level of the nested value becomes an empty
            // string.
            czynnoscRepertoriumZWypisami.Dane.Tytul = rodzajUmowy?.value?.value ?? "";
            czynnoscRepertoriumZWypisami.Dane.Tresc = opis?.value?.value ?? "";

            // Loads every XPUslugodawca from the NotarisXDB session into one in-memory list, so
            // the lookups below run over the same list.
            var usDostawcy = new XPCollection<XPO.Database.XPUslugodawca>(XPO.XPDB.NotarisXDB.Session).ToList();
            XPO.Database.XPUslugodawca usDostawca = null;

            // First choice is the provider whose first name and surname equal the notary's. Both
            // sides are upper-cased and trimmed of spaces, commas and dots at the ends, so "
            // Kowalski." matches "KOWALSKI". This runs only when both names are non-empty.
            if (notariuszModel?.nazwisko?.value?.value.Length > 0 && notariuszModel?.imiePierwsze?.value?.value.Length > 0)
                usDostawca = usDostawcy.Find(x => x.Imie.ToUpper().Trim(" ,. ".ToCharArray()) == notariuszModel.imiePierwsze.value.value.ToUpper().Trim(" ,. ".ToCharArray())
                                                && x.Nazwisko.ToUpper().Trim(" ,. ".ToCharArray()) == notariuszModel.nazwisko.value.value.ToUpper().Trim(" ,. ".ToCharArray()));

            // Fallback: the default provider id from the configuration, used only when it is
            // positive.
            if (usDostawca == null && RepertoriumConfiguration2.Repertorium.IdDomyslnegoUslugodawcy > 0)
                usDostawca = usDostawcy.Find(x => x.Id_uslugodawcy == RepertoriumConfiguration2.Repertorium.IdDomyslnegoUslugodawcy);

            // Last fallback is the first provider in the list. With no providers at all,
            // IdUslugodawcy becomes 0.
            if (usDostawca == null)
                usDostawca = usDostawcy.FirstOrDefault();

            czynnoscRepertoriumZWypisami.Dane.IdUslugodawcy = usDostawca?.Id_uslugodawcy ?? 0;

            czynnoscRepertoriumZWypisami.Klienci = new BasicData.ListaKlientowArchiwum();
            // Each person is converted by its own ToKlientArchiwum, and each fee by ToOplata
            // below.
            czynnoscRepertoriumZWypisami.Klienci.AddRange(osobaModels?.Select(x => x.ToKlientArchiwum()).ToList() );

            czynnoscRepertoriumZWypisami.Oplaty = new BasicData.ListaOplat();
            czynnoscRepertoriumZWypisami.Oplaty.AddRange(oplatyModels?.Select(x => x.ToOplata()).ToList());

            // Rodzaje starts empty; nothing in the model fills it.
            czynnoscRepertoriumZWypisami.Rodzaje = new BasicData.ListaRodzajow();

            return czynnoscRepertoriumZWypisami;
        }
    }
}
