using AKT3.Preferences;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace AKT3.Classes.Internet
{
    /// <summary>
    /// Wywołania usługi REST z JSON. Token, użytkownik i hasło są pamiętane dla CredTarget między
    /// uruchomieniami (CredentialManager): użytkownik i hasło pod CredTarget, token pod CredTarget/token.
    /// </summary>
    public class RestApiBase
    {
        public string BaseUrl { get; set; }
        public string CredTarget { get; set; }

        public string Token
        {
            // No stored token gives "", while User and Pass give null.
            get { return CredentialManager.Load(CredTarget + "/token")?.Password ?? ""; }
            set { CredentialManager.Save(CredTarget + "/token", "token", value); }
        }

        public string User
        {
            get { return CredentialManager.Load(CredTarget)?.UserName; }
            // Rewrites the credential with the stored password, so setting User keeps Pass, and
            // the reverse.
            set { CredentialManager.Save(CredTarget, value, Pass); }
        }

        public string Pass
        {
            get { return CredentialManager.Load(CredTarget)?.Password; }
            set { CredentialManager.Save(CredTarget, User, value); }
        }

        /// <summary>Zapomina użytkownika i hasło.</summary>
        public void ResetUser()
        {
            // The token under CredTarget/token is kept.
            CredentialManager.Delete(CredTarget);
        }

        public RestResponse<TRes> restCall<TPar, TRes>(string method, TPar par, string httpMethod, string token, string query)
        {
            var response = new RestResponse<TRes>();
            Send(response, method, par, httpMethod, token, query);
            return response;
        }

        public RestResponse<TRes> restCall2<TPar, TRes>(string method, TPar par, string httpMethod, string token, string query)
        {
            return restCall<TPar, TRes>(method, par, httpMethod, token, query);
        }

        public RestResponseList<T> restArrayCall<TPar, T>(string method, TPar par, string httpMethod, string token, string query)
        {
            var response = new RestResponseList<T>();
            Send(response, method, par, httpMethod, token, query);
            return response;
        }

        /// <summary>POST multipart/form-data: plik w polu fileFieldName i jedno pole tekstowe.</summary>
        public RestResponse<TRes> restCallPostStream<TPar, TRes>(string method, Stream file, string fileFieldName, string fileName, string value, string valueFieldName)
        {
            // A random boundary is unlikely to appear inside the file bytes.
            string boundary = "AKT3" + Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            var head = Encoding.UTF8.GetBytes($"--{boundary}\r\nContent-Disposition: form-data; name=\"{valueFieldName}\"\r\n\r\n{value}\r\n"
                + $"--{boundary}\r\nContent-Disposition: form-data; name=\"{fileFieldName}\"; filename=\"{fileName}\"\r\n"
                + "Content-Type: application/octet-stream\r\n\r\n");
            body.Write(head, 0, head.Length);
            // Copies from the stream's current position, so the caller must rewind it first.
            file.CopyTo(body);
            var tail = Encoding.UTF8.GetBytes($"\r\n--{boundary}--\r\n");
            body.Write(tail, 0, tail.Length);

            var response = new RestResponse<TRes>();
            // Uses the stored Token rather than a parameter, with no query string.
            Send(response, Request(method, "POST", Token, ""), "multipart/form-data; boundary=" + boundary, body.ToArray());
            return response;
        }

        void Send<T>(RestResponse<T> response, string method, object par, string httpMethod, string token, string query)
        {
            // Only POST sends par; for other methods it is ignored.
            byte[] body = httpMethod == "POST" ? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(par)) : null;
            Send(response, Request(method, httpMethod, token, query), "application/json; charset=utf-8", body);
        }

        WebRequest Request(string method, string httpMethod, string token, string query)
        {
            // BaseUrl and method are joined as they are, so one of them must supply the '/'. The
            // query is appended unencoded.
            var request = WebRequest.Create(BaseUrl + method + (query?.Length > 0 ? "?" + query : ""));
            request.Method = httpMethod;
            // A null or empty token sends no Authorization header.
            if (token?.Length > 0)
                request.Headers["Authorization"] = "Bearer " + token;
            return request;
        }

        static void Send<T>(RestResponse<T> response, WebRequest request, string contentType, byte[] body)
        {
            // Errors never reach the caller as exceptions: Ok stays false and Err.message holds
            // the text.
            try
            {
                if (body != null)
                {
                    request.ContentType = contentType;
                    using (var dataStream = request.GetRequestStream())
                        dataStream.Write(body, 0, body.Length);
                }
                // A non-success status makes GetResponse throw WebException, handled below.
                using (var r = request.GetResponse())
                    response.Parse(Read(r));
            }
            catch (Exception exc)
            {
                response.Err.message = ErrorMessage(exc);
            }
        }

        /// <summary>Komunikat z odpowiedzi usługi ({"message": ...}), a gdy go nie ma: z wyjątku.</summary>
        static string ErrorMessage(Exception exc)
        {
            try
            {
                // The cast fails for other exceptions, and Read fails when there is no Response.
                // Both, and a body without message, fall back to exc.Message.
                return JsonConvert.DeserializeObject<RestError>(Read(((WebException)exc).Response)).message ?? exc.Message;
            }
            catch (Exception)
            {
                return exc.Message;
            }
        }

        static string Read(WebResponse response)
        {
            using (var sr = new StreamReader(response.GetResponseStream()))
                return sr.ReadToEnd();
        }
    }

    public class RestResponse<T>
    {
        public bool Ok;
        public T Value;
        public RestError Err = new RestError();

        public void Parse(string json)
        {
            try
            {
                // A body of "null" gives the default value with Ok true.
                Value = JsonConvert.DeserializeObject<T>(json);
                Ok = true;
            }
            catch (Exception exc)
            {
                Err.message = exc.Message;
            }
        }
    }

    public class RestResponseList<T> : RestResponse<List<T>>
    {
        public List<T> Values => Value;
    }

    public class RestError
    {
        public string message;
    }
}
