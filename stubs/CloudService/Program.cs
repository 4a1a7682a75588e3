// Stand-in for the cloud AI document service that AKT3's CC2Api calls (api.notarycloud.example:7020,
// test-api.notarycloud.example:7020), which can't be had here. An HttpListener on port 7020 (HTTPS, with
// the certificate run.sh makes and puts where Mono's HttpListener reads it) with the endpoints CC2Api
// uses; activities kept in memory; sign-in checks the one account given on the command line:
//   mono CloudService.exe --user demo@kancelaria.example --password demo
// Its licence endpoint never answers with a licence.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudService
{
    class HttpError : Exception
    {
        public readonly int Status;

        public HttpError(int status, string message) : base(message)
        {
            Status = status;
        }
    }

    static class Program
    {
        static string user, password, tmpPassword;
        static readonly HashSet<string> tokens = new HashSet<string>();
        static readonly List<JObject> activities = new List<JObject>();
        /// <summary>The attached document of each activity (file name, bytes), for its metadata.</summary>
        static readonly Dictionary<string, KeyValuePair<string, byte[]>> documents = new Dictionary<string, KeyValuePair<string, byte[]>>();
        static readonly Encoding latin1 = Encoding.GetEncoding("iso-8859-1");

        static void Main(string[] args)
        {
            user = args[Array.IndexOf(args, "--user") + 1];
            password = args[Array.IndexOf(args, "--password") + 1];
            var listener = new HttpListener();
            listener.Prefixes.Add("https://*:7020/");
            listener.Start();
            Console.WriteLine("Cloud service stand-in on port 7020, account " + user);
            while (true)
            {
                var context = listener.GetContext();
                int status = 200;
                object answer;
                try
                {
                    answer = Answer(context.Request);
                }
                catch (HttpError e)
                {
                    status = e.Status;
                    answer = new { message = e.Message };
                }
                catch (Exception e)
                {
                    status = 500;
                    answer = new { message = e.Message };
                }
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {context.Request.HttpMethod} {context.Request.Url.PathAndQuery} {status}");
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static object Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath.Trim('/');
            var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            var par = request.ContentType?.StartsWith("application/json") == true
                ? JObject.Parse(Encoding.UTF8.GetString(body.ToArray())) : new JObject();
            var query = request.QueryString;

            if (path == "authentication/Authenticate" || path == "Authenticate")
            {
                if ((string)par["eMail"] == user && (string)par["password"] == password
                    || tmpPassword != null && (string)par["tmpPassword"] == tmpPassword)
                    return new { token = NewToken() };
                throw new HttpError(401, "Nieprawidłowy e-mail lub hasło.");
            }
            if (path == "authentication/ResetPassword")
            {
                if ((string)par["eMail"] != user && (string)par["id"] != user)
                    throw new HttpError(404, "Nie ma takiego konta.");
                tmpPassword = Guid.NewGuid().ToString("N").Substring(0, 8);
                // In place of the e-mail that would carry it.
                Console.WriteLine("Temporary password for " + user + ": " + tmpPassword);
                return new { token = Guid.NewGuid().ToString("N") };
            }

            string token = request.Headers["Authorization"]?.Replace("Bearer ", "");
            if (token == null || !tokens.Contains(token))
                throw new HttpError(401, "Brak autoryzacji.");

            switch (path)
            {
                case "user/ChangePassword":
                    password = (string)par["newPassword"];
                    tmpPassword = null;
                    return new { token };
                case "activity/create":
                    string id = Guid.NewGuid().ToString();
                    activities.Add(new JObject { ["id"] = id, ["created"] = DateTime.Now });
                    return new { changes = new[] { new { Event = new { activityId = id } } } };
                case "activity/getlist":
                    string column = query["orderByColumn"] ?? "created";
                    Func<JObject, JValue> key = a => a.GetValue(column, StringComparison.OrdinalIgnoreCase) as JValue;
                    var sorted = string.Equals(query["descending"], "true", StringComparison.OrdinalIgnoreCase)
                        ? activities.OrderByDescending(key) : activities.OrderBy(key);
                    return sorted.Skip(int.Parse(query["skip"] ?? "0")).Take(int.Parse(query["take"] ?? "100"));
                case "activity/getmetadata":
                    return new { aktModel = Activity(query["activityId"])["aktModel"] ?? throw new HttpError(404, "Dokument czynności nie został przeanalizowany.") };
                case "activity/attachdoc":
                    var parts = Parts(request.ContentType, body.ToArray());
                    var activity = Activity(Encoding.UTF8.GetString(parts["ActivityId"].Value));
                    documents[(string)activity["id"]] = parts["DataFile"];
                    activity["nazwaPliku"] = parts["DataFile"].Key;
                    return new JObject();
                case "activity/analyseai":
                    var analysed = Activity((string)par["activityId"]);
                    if (!documents.ContainsKey((string)analysed["id"]))
                        throw new HttpError(400, "Czynność nie ma dokumentu.");
                    Analyse(analysed, Encoding.UTF8.GetString(documents[(string)analysed["id"]].Value));
                    return new { activityId = analysed["id"] };
                case "activity/delete":
                    activities.Remove(Activity((string)par["activityId"]));
                    documents.Remove((string)par["activityId"]);
                    return new { text = "Usunięto." };
                case "license/getactiveforproductcategory":
                    return new object[0];
            }
            throw new HttpError(404, "Nie ma takiej metody: " + path);
        }

        static string NewToken()
        {
            string token = Guid.NewGuid().ToString("N");
            tokens.Add(token);
            return token;
        }

        static JObject Value(string text)
        {
            return new JObject { ["value"] = new JObject { ["value"] = text } };
        }

        /// <summary>
        /// In place of the service's reading of the document: a text document's lines "Data: 2026-01-31",
        /// "Rodzaj: ...", "Notariusz: Imię Nazwisko", "Strona: Nazwisko Imię" (or a firm's name),
        /// "Opłata: nazwa; kwota" fill the deed's model; the other lines are its description.
        /// </summary>
        static void Analyse(JObject activity, string text)
        {
            var model = new JObject { ["data"] = new JObject { ["value"] = new JObject { ["value"] = DateTime.Today } } };
            var persons = new JArray();
            var fees = new JArray();
            var description = new List<string>();
            foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var m = Regex.Match(line, @"^(Data|Rodzaj|Notariusz|Strona|Opłata):\s*(.*)$");
                string[] words = m.Groups[2].Value.Split(new[] { ' ' }, 2);
                switch (m.Groups[1].Value)
                {
                    case "Data": model["data"]["value"]["value"] = DateTime.Parse(m.Groups[2].Value); break;
                    case "Rodzaj": model["rodzajUmowy"] = Value(m.Groups[2].Value); break;
                    case "Notariusz": model["notariuszModel"] = new JObject { ["imiePierwsze"] = Value(words[0]), ["nazwisko"] = Value(words.Last()) }; break;
                    case "Strona":
                        persons.Add(words.Length == 2 && !m.Groups[2].Value.Contains(".")
                            ? new JObject { ["nazwisko"] = Value(words[0]), ["imiePierwsze"] = Value(words[1]) }
                            : new JObject { ["nazwa"] = Value(m.Groups[2].Value) });
                        break;
                    case "Opłata":
                        string[] fee = m.Groups[2].Value.Split(';');
                        fees.Add(new JObject { ["nazwa"] = Value(fee[0].Trim()), ["kwota"] = Value(fee.Last().Trim()) });
                        break;
                    default: description.Add(line); break;
                }
            }
            model["opis"] = Value(string.Join("\n", description));
            model["osobaModels"] = persons;
            model["oplatyModels"] = fees;
            activity["aktModel"] = model;
            activity["data"] = model["data"]["value"]["value"];
            activity["rodzajUmowy"] = model["rodzajUmowy"]?["value"]?["value"];
            activity["krotkaTrescCzynnosci"] = description.FirstOrDefault() ?? "";
        }

        static JObject Activity(string id)
        {
            return activities.FirstOrDefault(a => (string)a["id"] == id) ?? throw new HttpError(404, "Nie ma czynności " + id + ".");
        }

        /// <summary>The parts of a multipart/form-data body by field name: (file name, bytes).</summary>
        static Dictionary<string, KeyValuePair<string, byte[]>> Parts(string contentType, byte[] body)
        {
            var parts = new Dictionary<string, KeyValuePair<string, byte[]>>();
            string boundary = "--" + contentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1];
            foreach (string part in latin1.GetString(body).Split(new[] { boundary }, StringSplitOptions.None))
            {
                int end = part.IndexOf("\r\n\r\n");
                if (end < 0)
                    continue;
                string head = Encoding.UTF8.GetString(latin1.GetBytes(part.Substring(0, end)));
                string name = Regex.Match(head, "; name=\"([^\"]*)\"").Groups[1].Value;
                string fileName = Regex.Match(head, "; filename=\"([^\"]*)\"").Groups[1].Value;
                parts[name] = new KeyValuePair<string, byte[]>(fileName, latin1.GetBytes(part.Substring(end + 4, part.Length - end - 6)));
            }
            return parts;
        }
    }
}
