using System.Runtime.Serialization;

namespace AKT3.Classes.IO
{
    /// <summary>Podstawa danych przesyłanych jako JSON.</summary>
    [DataContract]
    public class JsonDataBase<T>
    {
    }
}
