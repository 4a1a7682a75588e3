using System.Runtime.Serialization;

namespace AKT3.Classes.DocumentAI
{
    /// <summary>Odpowiedź usługi na zlecenie analizy AI dokumentu czynności.</summary>
    [DataContract]
    public class ActivitiAiData
    {
    }
}

namespace AKT3.Classes.DocumentAI.GS
{
    /// <summary>CC2API.cs importuje tę przestrzeń nazw; nic z niej nie jest jeszcze używane.</summary>
    internal static class NamespacePlaceholder
    {
    }
}
