/*
 * Sends a JSON body by HTTP POST to one of three base addresses and returns the response text.
 * Each call reloads the addresses from RecvConstInfo, then picks the target from the request type
 * and the keep-alive flag. In keep-alive mode, normal requests get their body wrapped with a
 * request path and a timestamp message id. The token and the keep-alive flag are static, so all
 * instances share them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Kingdee.K3.FinARAP.Invoice.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Kingdee.K3.FinARAP.Invoice
{
    internal class PwyRevHttpHelper
    {

        //测试环境可以使用
        private static readonly string sTestServerDomain = "https://api-dev.invoicecloud.example";

        //Token使用线程共享静态变量
        private static string _sToken;

        private static string _sLocalDomain = RecvConstInfo.RecvDomain;
        private static string _sServerDomain = RecvConstInfo.PiaoZoneDomain;
        private static string _sAliveDomain = RecvConstInfo.WssDomain;
        /// <summary>
        /// Static, so setting IsKeepAliveMode on any instance changes the routing for every
        /// instance.
        /// </summary>
        private static bool _bIsKeepAlive = false;
        public string SToken { get => _sToken; set => _sToken = value; }
        public bool IsKeepAliveMode { get => _bIsKeepAlive; set => _bIsKeepAlive = value; }

        /// <summary>
        /// Accepts a server certificate only when no SSL policy error was reported.
        /// </summary>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Runs at the start of each request, so changes to the RecvConstInfo values apply to the
        /// next call.
        /// </summary>
        private void ResetDomain()
        {
            _sLocalDomain = RecvConstInfo.RecvDomain;
            _sServerDomain =  RecvConstInfo.PiaoZoneDomain;
            _sAliveDomain = RecvConstInfo.WssDomain;
        }

        public string RequestData(RecvApiRequestInfo ri, string bstrJson)
        {
            var sRetJson = "";
            try
            {
                ResetDomain();
                // ServicePointManager holds this callback process-wide, so it applies to every
                // HTTPS request in the process.
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

                string postUrl  = "";
                string logUrl = "";
                // ServerPath requests always go to the server domain; other types go to the
                // keep-alive address plus token, or to the local domain.
                if (ri.Type == RecvConstInfo.RecvApiType.ServerPath)
                {
                    postUrl = _sServerDomain + ri.Uri + ri.Param;
                    logUrl = postUrl;
                }
                else
                {
                    if (IsKeepAliveMode)
                    {
                        postUrl = _sAliveDomain + _sToken;
                        // Replaces the token with a mask in the logged address.
                        logUrl = _sAliveDomain + "***";
                    }
                    else
                    {
                        postUrl = _sLocalDomain + ri.Uri + ri.Param;
                        logUrl = postUrl;
                    }
                }
                LogHelper.Info("访问地址为：" + logUrl);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(postUrl);
                req.PreAuthenticate = true;
                // The value is in milliseconds, so 200000 is 200 seconds.
                req.Timeout = 200000;
                req.ContentType = $"application/json; charset=utf-8";
                req.Method = "POST";
                if (IsKeepAliveMode && ri.Type == RecvConstInfo.RecvApiType.Normal)
                {
                    // The second AddFirst puts request_path ahead of messageId at the top; a body
                    // that is not JSON throws here, and the handler below does not catch that
                    // exception.
                    JObject jObj = JObject.Parse(bstrJson);
                    jObj.AddFirst(new JProperty("messageId", GetTimeStamp(DateTime.Now)));
                    jObj.AddFirst(new JProperty("request_path", ri.Uri));
                    bstrJson = JsonConvert.SerializeObject(jObj);
                }
                // Runs after the wrapping step, so the added fields are URL-encoded too.
                if (ri.Uri.Contains("recvinv"))
                {
                    bstrJson = System.Web.HttpUtility.UrlEncode(bstrJson);
                }
                LogHelper.Info(bstrJson);
                using (StreamWriter sw = new StreamWriter(req.GetRequestStream()))
                {
                    sw.Write(bstrJson);
                    sw.Flush();
                }
                // A non-success status throws WebException, which the handler below takes.
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    sRetJson = sr.ReadToEnd();
                    LogHelper.Info(sRetJson);
                }

            }
            catch (WebException e)
            {
                LogHelper.Error(e);
                HttpWebResponse errorResponse = e.Response as HttpWebResponse;
                // Only 401 and 403 replace the result with the fixed errcode 1300 JSON; other
                // protocol errors keep the empty string.
                if (errorResponse != null && e.Status == WebExceptionStatus.ProtocolError)
                {
                    if (errorResponse.StatusCode == HttpStatusCode.Forbidden || errorResponse.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        sRetJson = "{\"errcode\":\"1300\"," +
                                               "\"description\":\"Token无效\"}";
                    }
                }
                else
                {
                    sRetJson = "";
                }
                e.Response?.Close();
            }
            return sRetJson;
        }

        /// <summary>
        /// Gives whole seconds since the Unix epoch in UTC; Convert.ToInt64 rounds away the
        /// fractional part.
        /// </summary>
        public static string GetTimeStamp(DateTime datetime)
        {
            return Convert.ToInt64((datetime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
        }

    }



}
