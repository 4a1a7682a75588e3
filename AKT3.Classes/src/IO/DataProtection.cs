using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text;

namespace AKT3.Classes.IO
{
    /// <summary>Dane zapisane jako JSON i zaszyfrowane dla bieżącego użytkownika (ProtectedData).</summary>
    public static class DataProtection
    {
        public static byte[] Protect<T>(T data)
        {
            // Only the same Windows user can decrypt. Unprotect for another user or damaged bytes
            // throws CryptographicException.
            return ProtectedData.Protect(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data)), null, DataProtectionScope.CurrentUser);
        }

        public static T Unprotect<T>(byte[] data)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser)));
        }
    }
}
