// Stand-in for the WeChat Pay SDK (billing is not rebuilt): settings, the signed request builder
// and the notice reader the pay pages call. sign = upper-case MD5 (UTF-8) over the sorted
// non-empty parameters joined as k=v&..., followed by &key=KEY.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml;
using PaySdk;

namespace CallalorWxPay
{
    public static class PayConfig
    {
        public static string AppId { get; set; }
        public static string AppKey { get; set; }
        public static string AppSecret { get; set; }
        public static string MchId { get; set; }
        public static string NotifyUrl { get; set; }
        public static string PayUrl { get; set; }
    }

    public class RequestWxHandler
    {
        protected HttpContext httpContext;
        private readonly SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);

        public RequestWxHandler(HttpContext httpContext)
        {
            this.httpContext = httpContext;
        }

        public void init()
        {
            parameters.Clear();
        }

        public void setParameter(string parameter, string parameterValue)
        {
            if (!string.IsNullOrEmpty(parameter)) parameters[parameter] = parameterValue ?? "";
        }

        public string CreateMd5Sign(string key, string value)
        {
            // Like isWXsign, this leaves a sign_type parameter out of the signed string, but
            // WeChat Pay signs sign_type along with the other non-empty parameters. So a request
            // that sets sign_type gets a different sign here than WeChat Pay would compute.
            return PayCore.Md5Hex(PayCore.SignSource(parameters) + "&" + key + "=" + value, "utf-8").ToUpper();
        }

        /// <summary>The parameters as &lt;xml&gt;&lt;name&gt;&lt;![CDATA[value]]&gt;&lt;/name&gt;...&lt;/xml&gt;.</summary>
        public string parseXML()
        {
            var sb = new StringBuilder("<xml>");
            foreach (var pair in parameters)
                sb.Append('<').Append(pair.Key).Append("><![CDATA[").Append(pair.Value.Replace("]]>", "]]]]><![CDATA[>"))
                  .Append("]]></").Append(pair.Key).Append('>');
            return sb.Append("</xml>").ToString();
        }
    }

    public class ResponseWxHandler
    {
        private string key = "";
        private readonly SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);

        /// <summary>Reads the XML notice posted in the body of the current request.</summary>
        public ResponseWxHandler(HttpContext httpContext)
        {
            if (httpContext == null) return;
            string body;
            Stream input = httpContext.Request.InputStream;
            if (input.CanSeek) input.Position = 0;
            using (var sr = new StreamReader(input, Encoding.UTF8, true, 4096, true)) body = sr.ReadToEnd();
            var doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(body);
            }
            catch (XmlException)
            {
                return;
            }
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                if (node.NodeType == XmlNodeType.Element) parameters[node.Name] = node.InnerText;
        }

        public void setKey(string key) { this.key = key ?? ""; }

        public string getParameter(string parameter)
        {
            string v;
            return parameter != null && parameters.TryGetValue(parameter, out v) ? v : "";
        }

        public bool isWXsign(out string errMsg)
        {
            string sign = getParameter("sign");
            if (sign == "")
            {
                errMsg = "sign missing";
                return false;
            }
            // This always checks MD5 and leaves sign_type out of the source. WeChat Pay leaves out
            // only sign, and its sign_type=HMAC-SHA256 selects HMAC-SHA256. So a notice signed
            // with sign_type included does not match here.
            string mine = PayCore.Md5Hex(PayCore.SignSource(parameters) + "&key=" + key, "utf-8").ToUpper();
            if (!string.Equals(mine, sign, StringComparison.OrdinalIgnoreCase))
            {
                errMsg = "sign mismatch";
                return false;
            }
            errMsg = "";
            return true;
        }
    }

    public class TenpayWechatUtil
    {
        /// <summary>Seconds since 1970-01-01 UTC.</summary>
        public static string getTimestamp()
        {
            return ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
        }

        /// <summary>32 random hex characters.</summary>
        public static string getNoncestr()
        {
            var bytes = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
            var sb = new StringBuilder(32);
            foreach (byte b in bytes) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }
    }
}
