using System.Collections.Generic;
using System.Data;
using AKT3.Classes.BasicData;
using AKT3.Classes.CC2;
using AKT3.DataBase;
using AKT3.DB;

namespace AKT3.Classes
{
    /// <summary>Czynność na liście importu.</summary>
    public class RepertoriumOperationData
    {
        /// <summary>Id czynności czekającej na import (0 dla czynności z usługi).</summary>
        public long IdCzynnosci { get; set; }
        public DaneOperacji Data { get; } = new DaneOperacji();
        public DocumentAiData DocumentAi { get; set; }
        public List<ClientData> Clients { get; } = new List<ClientData>();

        /// <summary>Numer i treść wyświetlane na liście (inne niż CzynnoscRepertorium.Dane).</summary>
        public class DaneOperacji
        {
            public string NumerRepertorium { get; set; }
            public string Tresc { get; set; }
        }

        /// <summary>Zapytania usuwające czynność z jej opłatami i powiązaniami.</summary>
        public Queries Delete()
        {
            var q = new Queries();
            foreach (string tabela in new[] { "czynnosc", "oplata", "powiazanie_czynnosc_rodzaj", "powiazanie_czynnosc_klient" })
                q.Add("DELETE FROM " + tabela + " WHERE id_czynnosci = @p0", IdCzynnosci);
            q.Add("DELETE FROM powiazanie_czynnosc_wypis WHERE id_czynnosci = @p0 OR id_wypisu = @p0", IdCzynnosci);
            return q;
        }
    }

    /// <summary>Klient czynności na liście importu.</summary>
    public class ClientData
    {
        public string Nazwisko;
        public string Imie;
        public string Nazwa;
    }

    /// <summary>Lista czynności do importu.</summary>
    public class RepertoriumOperations : List<RepertoriumOperationData>
    {
        /// <summary>Czynności czekające na import (WAITINGFORIMPORT) z ich klientami.</summary>
        public static RepertoriumOperations CreateWaiting()
        {
            var lista = new RepertoriumOperations();
            foreach (DataRow r in BD.SBD.ExQueryDT("SELECT id_czynnosci, numer_repertorium, tresc FROM czynnosc WHERE status = @p0 ORDER BY id_czynnosci",
                                                   StatusCzynnosci.Typ.WAITINGFORIMPORT.ToString()).Rows)
            {
                var op = new RepertoriumOperationData { IdCzynnosci = (long)r[0] };
                op.Data.NumerRepertorium = r[1].ToString();
                op.Data.Tresc = r[2].ToString();
                foreach (DataRow k in BD.SBD.ExQueryDT("SELECT k.nazwisko, k.imie, k.nazwa FROM powiazanie_czynnosc_klient p JOIN klient_archiwum k USING(id_klienta) " +
                                                       "WHERE p.id_czynnosci = @p0 ORDER BY p.id_powiazania", op.IdCzynnosci).Rows)
                    op.Clients.Add(new ClientData { Nazwisko = k[0].ToString(), Imie = k[1].ToString(), Nazwa = k[2].ToString() });
                lista.Add(op);
            }
            return lista;
        }
    }
}
