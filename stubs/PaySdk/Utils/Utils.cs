// Stand-in for the WeChat Pay SDK's helpers (billing is not rebuilt): the HTTP post and the log the
// pay pages call. The HostMap module points the gateway host at the local stand-in server.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace Utils
{
    public class HttpUtil
    {
        /// <summary>POSTs the text (UTF-8) to the URL and returns the answer.</summary>
        public static string Send(string data, string url)
        {
            byte[] body = Encoding.UTF8.GetBytes(data ?? "");
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "text/xml; charset=utf-8";
            req.ContentLength = body.Length;
            req.Timeout = 30000;
            using (var s = req.GetRequestStream()) s.Write(body, 0, body.Length);
            using (var res = (HttpWebResponse)req.GetResponse())
            using (var sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                return sr.ReadToEnd();
        }
    }

    public class LogUtil
    {
        private static readonly object Gate = new object();

        /// <summary>Appends a dated line to App_Data/log/yyyyMMdd.log under the site (beside bin, never in it).</summary>
        public static void WriteLog(string text)
        {
            try
            {
                string dir = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "App_Data", "log");
                Directory.CreateDirectory(dir);
                lock (Gate)
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception)
            {
                // A log line that cannot be written must not fail the page.
            }
        }
    }
}
