/*
 * Data contracts for act metadata returned by the document service, with conversions into database
 * objects. Each text field is wrapped twice (ValueModel<Text>), so the converters read value.value
 * with null-conditional access and use "" when any level is missing.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace AKT3.Classes.CC2
{
    /// <summary>Wartość odczytana z dokumentu przez usługę.</summary>
    [DataContract]
    public class ValueModel<T>
    {
        /// <summary>
        /// Without a Name on DataMember, the lowercase property names are the serialized keys, so
        /// renaming one changes the wire format.
        /// </summary>
        [DataMember]
        public T value { get; set; }
    }

    [DataContract]
    public class Text
    {
        [DataMember]
        public string value { get; set; }
    }

    [DataContract]
    public class Date
    {
        [DataMember]
        public DateTime value { get; set; }
    }

    [DataContract]
    public class NotariuszModel
    {
        [DataMember]
        public ValueModel<Text> imiePierwsze { get; set; }
        [DataMember]
        public ValueModel<Text> nazwisko { get; set; }
    }

    /// <summary>Strona aktu.</summary>
    [DataContract]
    public class OsobaModel
    {
        [DataMember]
        public ValueModel<Text> imiePierwsze { get; set; }
        [DataMember]
        public ValueModel<Text> nazwisko { get; set; }
        [DataMember]
        public ValueModel<Text> nazwa { get; set; }
        [DataMember]
        public ValueModel<Text> pesel { get; set; }

        /// <summary>
        /// IdKlienta 0 makes CzynnoscRepertorium.Save give the client a new id.
        /// </summary>
        public DataBase.KlientArchiwum ToKlientArchiwum()
        {
            return new DataBase.KlientArchiwum
            {
                IdKlienta = 0,
                Typ = "01",
                Imie = imiePierwsze?.value?.value ?? "",
                Nazwisko = nazwisko?.value?.value ?? "",
                Nazwa = nazwa?.value?.value ?? "",
                Pesel = pesel?.value?.value ?? "",
                Walidacja = "?"
            };
        }
    }

    /// <summary>Opłata z aktu: jej nazwa i kwota (taksa notarialna idzie do zapłaconej kwoty).</summary>
    [DataContract]
    public class OplataModel
    {
        [DataMember]
        public ValueModel<Text> nazwa { get; set; }
        [DataMember]
        public ValueModel<Text> kwota { get; set; }

        public DataBase.Oplata ToOplata()
        {
            double k;
            // The TryParse result is ignored, so unreadable text gives 0. "1234,50" becomes
            // "1234.50" and parses as 1234.5, but "1 234,50" or "1.234,50" fail and give a 0 fee.
            double.TryParse((kwota?.value?.value ?? "").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out k);
            return new DataBase.Oplata { Opis = nazwa?.value?.value ?? "", ZaplaconaKwota = k };
        }
    }
}
