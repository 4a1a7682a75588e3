/*
 * REST client for the cloud service. It picks the test or production base URL, and logs in with
 * e-mail and password to get a token. It then calls activity endpoints (create, list, metadata,
 * attach document, AI analysis, delete) and the license endpoint. Token, User, Pass, BaseUrl,
 * CredTarget and the restCall helpers come from RestApiBase. AutchTokenCheck is the usual entry
 * point, since it probes the token and logs in again from stored credentials when needed. The
 * class also builds website links that sign the user in through the token.
 */
using AKT3.Classes.CC2;
using AKT3.Classes.Configuration;
using AKT3.Classes.DataBase;
using AKT3.Classes.DocumentAI;
using AKT3.Classes.DocumentAI.GS;
using AKT3.Classes.Internet;
using AKT3.Classes.IO;
using AKT3.Classes.SimpleLogger;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace AKT3.Classes.CCApi
{
    /// <summary>
    /// Carries a CC2ApiError and detail text along with the exception; both are public fields set
    /// after construction.
    /// </summary>
    public class CC2ApiException : Exception
    {
        public CC2ApiError Error;
        public string Details;
    }

    public class CC2Api : RestApiBase
    {
        const string baseUrl = "https://api.notarycloud.example:7020/";
        const string baseUrlTest = "https://test-api.notarycloud.example:7020/";
        const string credTarget = "api.notarycloud.example";
        const string baseUrlEdit = "https://notarycloud.example/";
        const string baseUrlTestEdit = "https://test.notarycloud.example/";

        /// <summary>
        /// Fixed in the constructor; it selects both the API base and the website base used by the
        /// link builders.
        /// </summary>
        ServiceUrl serviceUrl;

        public CC2Api(ServiceUrl url = ServiceUrl.None)
        {
            if (url != ServiceUrl.None)
                serviceUrl = url;
            else
            {
                // With no explicit choice, configuration decides. An InstanceURL of "test" in any
                // letter case selects Test. Anything else, including a missing plugin section,
                // selects Production.
                var site = RepertoriumConfiguration2.Repertorium?.Plugins?.CC2DocumentAI?.InstanceURL?.ToUpper();


                if (site == "TEST")
                    serviceUrl=ServiceUrl.Test;
                else serviceUrl = ServiceUrl.Production;
            }

            // BaseUrl is the prefix of every REST call below.
            if (serviceUrl == ServiceUrl.Test)
                BaseUrl = baseUrlTest;
            else BaseUrl = baseUrl;

            CredTarget = credTarget;

        }

        /// <summary>
        /// Only checks that there is a token, or else both a user and a password. It makes no
        /// network call.
        /// </summary>
        public bool Authenticate()
        {
            if (string.IsNullOrWhiteSpace(this.Token))
            {
                if (string.IsNullOrWhiteSpace(this.User) || string.IsNullOrWhiteSpace(this.Pass))
                    return false;
            }

            return true;
        }

        public RestResponse<AuthenticateUserData> Authenticate2(string email, string pass)
        {
            // ServicePointManager is process-wide, so this forces TLS 1.2 for all later
            // connections, not only this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            AuthenticateUserPar authenticateUserPar = new AuthenticateUserPar();
            authenticateUserPar.eMail = email;
            authenticateUserPar.password = pass;

            string method = "Authenticate";

            var restResponse = new RestResponse<AuthenticateUserData>();

            // Unlike the other login methods, this builds the POST by hand on BaseUrl plus
            // "Authenticate" and does not store the returned token.
            WebRequest request = WebRequest.Create(BaseUrl + method);
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";

            var content = Newtonsoft.Json.JsonConvert.SerializeObject(authenticateUserPar);
            var byteArray = Encoding.UTF8.GetBytes(content);

            request.ContentLength = byteArray.Length;
            // The body is written before the try, so a connection failure here throws to the
            // caller instead of being recorded in Err.
            using (var dataStream = request.GetRequestStream())
                dataStream.Write(byteArray, 0, byteArray.Length);

            try
            {
                // Both branches parse the body the same way. GetResponse throws on error statuses,
                // so those go to the catch, where only the message is kept in Err.
                using (var response = (HttpWebResponse)request.GetResponse())
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        StreamReader sr = new StreamReader(response.GetResponseStream());
                        string responseString = sr.ReadToEnd();
                        restResponse.Parse(responseString);
                    }
                    else
                    {
                        StreamReader sr = new StreamReader(response.GetResponseStream());
                        string responseString = sr.ReadToEnd();
                        restResponse.Parse(responseString);
                    }

            }
            catch (Exception exc)
            {
                restResponse.Err.message = exc.Message;
            }
            return restResponse;
        }

        /// <summary>
        /// Same flow as AuthenticateUser, but it goes through restCall instead of restCall2.
        /// </summary>
        public RestResponse<AuthenticateUserData> AuthenticateUser1(string user="", string pass="", bool save=true)
        {
            // An empty user and password mean "log in again with the stored credentials".
            if (user == "" && pass == "")
            {
                user = User;
                pass = Pass;
            }

            var resp = restCall<AuthenticateUserPar, AuthenticateUserData>("authentication/Authenticate", new AuthenticateUserPar() { eMail = user, password = pass }, "POST", "", "");

            // On success the token is kept. With save false, ResetUser runs instead of storing the
            // login.
            if (resp?.Ok == true && resp.Value.token.Length > 0)
            {
                Token = resp.Value.token;

                if (save == true)
                {
                    User = user;
                    Pass = pass;
                }
                else
                    ResetUser();
            }
            return resp;
        }

        public bool AuthenticateUsertemp( string pass = "")
        {
            // Logs in with a temporary password only. The token is stored, but no user or password
            // is saved.
            var resp = restCall<AuthenticateUserTempPar, AuthenticateUserData>("authentication/Authenticate", new AuthenticateUserTempPar() { tmpPassword = pass }, "POST", "", "");

            if (resp?.Ok == true && resp.Value.token.Length > 0)
            {
                {
                    if (resp.Value?.token?.Length > 0)
                        Token = resp.Value.token;

                    return true;
                }
            }
            return false;
        }

        public bool AuthenticateResetPassword(string user = "", string email = "")
        {
            // Success also requires a non-empty token in the reply.
            var resp = restCall<AuthenticateUserResetPar, AuthenticateUserData>("authentication/ResetPassword", new AuthenticateUserResetPar() { id = user, eMail = email }, "POST", "", "");

            if (resp?.Ok == true && resp.Value.token.Length > 0)
            {
                return true;
            }
            return false;
        }

        public bool AuthenticateChangePassword(string newPass = "")
        {
            // Sends the current Token. On success the stored Pass is updated, so later automatic
            // logins use the new password.
            var resp = restCall<AuthenticateUserChangePassPar, AuthenticateUserData>("user/ChangePassword", 
                new AuthenticateUserChangePassPar() { newPassword = newPass }, 
                "POST", Token, "");

            if (resp?.Ok == true && resp.Value.token.Length > 0)
            {
                Pass = newPass;

                return true;
            }
            return false;
        }

        public bool AutchTokenCheck()
        {
            // Fails at once when there is neither a token nor a complete user and password pair.
            if (!(Token?.Length > 0) && (!(User?.Length > 0) || !(Pass?.Length > 0)))
                return false;

            // ActivityList(0, 0) asks for zero items and serves only as a check that the token is
            // accepted.
            if (Token?.Length > 0 && ActivityList(0, 0)?.Ok == true)
                return true;

            if (User?.Length > 0 && Pass?.Length > 0)
            { 
                // When the token is missing or rejected, this logs in again with the stored
                // credentials. Success is judged by Token being non-empty afterwards.
                AuthenticateUser();
                if (Token?.Length > 0)
                    return true;
            }

            return false;
        }

        public RestResponse<AuthenticateUserData> AuthenticateUser(string user = "", string pass = "", bool save=true)
        {
            if (user == "" && pass == "")
            {
                user = User;
                pass = Pass;
            }

            var resp = restCall2<AuthenticateUserPar, AuthenticateUserData>("authentication/Authenticate", new AuthenticateUserPar() { eMail = user, password = pass }, "POST", "", "");

            if (resp?.Ok == true && resp.Value.token.Length > 0)
            {
                Token = resp.Value.token;

                if (save==true)
                { 
                    User = user;
                    Pass = pass;
                }
                else
                    ResetUser();
            }
            return resp;
        }

        public string ActivityCreate()
        {
            // Returns "" when there is no token, the call fails or the reply has no changes.
            // Otherwise it returns the activityId of the first change event.
            if (this.Token.Length < 1)
                return "";

            var resp = restCall<ActivitiCreatePar, ActivitiStateData>("activity/create", new ActivitiCreatePar() { }, "POST", this.Token, "");

            
            if (resp?.Ok == true )
            {
                if (!(resp.Value.changes?.Length > 0))
                    return "";
                return resp.Value.changes[0].Event.activityId ?? "";
            }

            return "";
        }

        public RestResponse<AktModelData> ActivityGetMetadata(string activitiId)
        {
            // GET with the activity id in the query string and no body.
            return restCall<ActivitiCreatePar, AktModelData>("activity/getmetadata", null, "GET", this.Token, "activityId=" + activitiId);
        }

        public RestResponseList<ActivityListElementData> ActivityList(int skip, int take, bool descending = true, string orderByColumn = "Created")
        {
                // For skip 20 and take 10 with defaults, the query is
                // orderByColumn=Created&descending=True&skip=20&take=10, since bool formats as
                // "True".
                var resp = restArrayCall<NoData, ActivityListElementData>("activity/getlist", null, "GET", this.Token,
                                                                                $"orderByColumn={orderByColumn}&descending={descending}&skip={skip}&take={take}");

                return resp;
        }

        public bool ActivityAttachDoc(string activityId, Stream file, string fileName)
        {
            // Rejects an empty id, a missing stream or an empty name before any request is made.
            if (string.IsNullOrWhiteSpace(activityId) || file is null || string.IsNullOrWhiteSpace(fileName))
                return false;


            // The stream is sent under the name DataFile with fileName, and the activity id under
            // the name ActivityId.
            var result = restCallPostStream<ActivitiAttachDocPar, ActivitiAttachDocData>("activity/attachdoc",
                                                                file, "DataFile", fileName, activityId, "ActivityId");

            return result?.Ok==true;
        }

        public RestResponseList<LicenseListElementData> GetLicenseProductCategory(string productCategoryId)
        {
            // Lists active licenses for one product category. GetLicenseNotaris asks for
            // "notaris", and NotarisLicenses merges the result.
            var resp = restArrayCall<NoData, LicenseListElementData>("license/getactiveforproductcategory", null, "GET", this.Token,
                                                                            $"productCategoryId={productCategoryId}");

            return resp;
        }

        public RestResponseList<LicenseListElementData> GetLicenseNotaris()
        {
            return GetLicenseProductCategory("notaris");
        }

        public bool ActivityDelete(string activitiId)
        {
            // The id goes in the JSON body and is also passed as is as the query argument.
            var resp = restCall<ActivitiCreatePar, TextResponse>("activity/delete", 
                new ActivitiCreatePar() { activityId = activitiId }, 
                "POST", this.Token, "" +activitiId);

            if (resp?.Ok == true )
                return true;
            return false;
        }

        public bool ActivityAnalyseAi(string activityId)
        {
            if (string.IsNullOrWhiteSpace(activityId))
                return false;

            // Reports only whether the service accepted the request; the reply data is not
            // returned.
            var resp = restCall<ActivitiCreatePar, ActivitiAiData>("activity/analyseai", new ActivitiCreatePar() { activityId= activityId }, "POST", this.Token, "");
            return resp?.Ok == true;
        }

        public string ActivitiEditLink(string activitiId)
        {
            string baseUrlE = baseUrlEdit;
            if (serviceUrl == ServiceUrl.Test)
                baseUrlE = baseUrlTestEdit;

            // This link signs in to the website with the token, then opens the activity's register
            // page.
            return $"{baseUrlE}cookie/loginbytoken?token={Token}&returl=/rejestry/rejestr/{activitiId}";
        }
        public string WebHelpdeskLink()
        {
            string baseUrlE = baseUrlEdit;
            if (serviceUrl == ServiceUrl.Test)
                baseUrlE = baseUrlTestEdit;

            // Without a token, the plain helpdesk page is returned, and the user signs in there.
            if (Token?.Length > 0)
                return $"{baseUrlE}cookie/loginbytoken?token={Token}&returl=/helpdesk/support-requests";

            return $"{baseUrlE}helpdesk/support-requests";
        }
        /// <summary>
        /// Account and shop pages, each built by WebLink.
        /// </summary>
        public string WebLinkUserDetail() { return WebLink("account/user"); }
        public string WebLinkNotariuszDetail() { return WebLink("account/notary"); }
        public string WebLinkLicenses() { return WebLink("account/licenses"); }
        public string WebLinkOrders() { return WebLink("account/orders"); }
        public string WebLinkProducts() { return WebLink("shop/products"); }

        /// <summary>A page of the service's site, signed in by the token when there is one (as WebHelpdeskLink).</summary>
        string WebLink(string path)
        {
            // With token "t" and path "account/user" this gives
            // {base}cookie/loginbytoken?token=t&returl=/account/user; without a token it gives
            // {base}account/user.
            string baseUrlE = serviceUrl == ServiceUrl.Test ? baseUrlTestEdit : baseUrlEdit;
            return Token?.Length > 0 ? $"{baseUrlE}cookie/loginbytoken?token={Token}&returl=/{path}" : baseUrlE + path;
        }
    }
}
