// Stand-in for the payment gateways' SDKs (billing services are not rebuilt): the shared local
// work of the stand-in classes. Parameters are signed as the pay pages expect: the non-empty
// parameters other than sign/sign_type, sorted by name (ordinal), joined as k=v&k=v, then MD5.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace PaySdk
{
    internal static class PayCore
    {
        public static string SignSource(IDictionary<string, string> parameters)
        {
            var keys = new List<string>();
            foreach (var pair in parameters)
            {
                if (pair.Key == "sign" || pair.Key == "sign_type" || string.IsNullOrEmpty(pair.Value)) continue;
                keys.Add(pair.Key);
            }
            keys.Sort(StringComparer.Ordinal);
            var sb = new StringBuilder();
            foreach (string k in keys)
            {
                if (sb.Length > 0) sb.Append('&');
                sb.Append(k).Append('=').Append(parameters[k]);
            }
            return sb.ToString();
        }

        public static string Md5Hex(string text, string charset)
        {
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(GetEncoding(charset).GetBytes(text ?? ""));
                var sb = new StringBuilder(32);
                foreach (byte b in hash) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        public static Encoding GetEncoding(string charset)
        {
            if (string.IsNullOrEmpty(charset)) return Encoding.UTF8;
            try { return Encoding.GetEncoding(charset); }
            catch (ArgumentException) { return Encoding.UTF8; }
        }

        /// <summary>Charset of the current request, as the callers pass Request.ContentEncoding.BodyName.</summary>
        public static string ContextCharset(HttpContext context)
        {
            try
            {
                if (context != null && context.Request.ContentEncoding != null) return context.Request.ContentEncoding.BodyName;
            }
            catch (HttpException) { }
            return "utf-8";
        }

        /// <summary>Query string and form fields of a request, later ones replacing earlier ones.</summary>
        public static SortedDictionary<string, string> RequestParameters(HttpContext context)
        {
            var result = new SortedDictionary<string, string>(StringComparer.Ordinal);
            if (context == null) return result;
            foreach (var coll in new[] { context.Request.QueryString, context.Request.Form })
                foreach (string k in coll.AllKeys)
                    if (k != null) result[k] = coll[k] ?? "";
            return result;
        }

        public static string HttpGet(string url, int timeoutMs)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            req.Timeout = timeoutMs;
            using (var res = (HttpWebResponse)req.GetResponse())
            using (var sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                return sr.ReadToEnd();
        }
    }
}
