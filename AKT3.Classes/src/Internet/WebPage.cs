using System.Net;
using System.Text;

namespace AKT3.Classes.Internet
{
    public static class WebPage
    {
        /// <summary>Treść strony (UTF-8); błąd pobrania jest zgłaszany wyjątkiem WebException.</summary>
        public static string DownloadString(string url)
        {
            using (var wc = new WebClient { Encoding = Encoding.UTF8 })
                return wc.DownloadString(url);
        }
    }
}
