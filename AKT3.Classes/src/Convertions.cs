using System;
using System.Globalization;

namespace AKT3.Classes
{
    public static class Convertions
    {
        /// <summary>
        /// Data z MySQL w postaci tekstu, jaki daje komórka DataTable (DateTime.ToString() w bieżącej
        /// kulturze) albo sam MySQL ("2024-05-03"), jako DateTime.
        /// </summary>
        public static DateTime DateMToR(string data)
        {
            return DateTime.Parse(data, CultureInfo.CurrentCulture);
        }
    }
}
