using AKT3.Classes.CC2;

namespace AKT3.Classes
{
    /// <summary>Czynność na liście importu.</summary>
    public class RepertoriumOperationData
    {
        public DaneOperacji Data { get; } = new DaneOperacji();
        public DocumentAiData DocumentAi { get; set; }

        /// <summary>Numer i treść wyświetlane na liście (inne niż CzynnoscRepertorium.Dane).</summary>
        public class DaneOperacji
        {
            public string NumerRepertorium { get; set; }
            public string Tresc { get; set; }
        }
    }
}
