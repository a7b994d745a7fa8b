/*
 * Sends a plain GET to the given URL and returns the whole response body as a string. The body is
 * decoded as UTF-8 whatever charset the server declares.
 */
using System.IO;
using System.Net;
using System.Text;

namespace Kingdee.K3.FinARAP.Invoice.Helpers
{
    /// <summary>
    /// HTTP请求
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// GET请求，返回响应正文（UTF-8）
        /// </summary>
        public static string httpGet(string url)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            // Both using blocks close the response and its stream, even when reading fails.
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }
    }
}
