// Stand-in for the Tenpay SDK (billing is not rebuilt): builds a signed gateway request URL.
// sign = MD5 over the sorted non-empty parameters joined as k=v&..., followed by &key=KEY, in the
// charset of the current request (upper-case hex).
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using PaySdk;

namespace tenpay
{
    public class RequestHandler
    {
        protected HttpContext httpContext;
        private string gateUrl = "";
        private string key = "";
        private string debugInfo = "";
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

        public RequestHandler(HttpContext httpContext)
        {
            this.httpContext = httpContext;
        }

        public void init()
        {
            parameters.Clear();
            debugInfo = "";
        }

        public void setKey(string key) { this.key = key ?? ""; }

        public void setGateUrl(string gateUrl) { this.gateUrl = gateUrl ?? ""; }

        public void setParameter(string parameter, string parameterValue)
        {
            if (!string.IsNullOrEmpty(parameter)) parameters[parameter] = parameterValue ?? "";
        }

        /// <summary>Signs the parameters and returns gate URL?k=v&amp;...&amp;sign=..., URL-encoded in the request's charset.</summary>
        public string getRequestURL()
        {
            string charset = PayCore.ContextCharset(httpContext);
            string source = PayCore.SignSource(parameters);
            parameters["sign"] = PayCore.Md5Hex(source + "&key=" + key, charset).ToUpper();
            debugInfo = source + "&key=... => sign:" + parameters["sign"];

            var keys = new List<string>(parameters.Keys);
            keys.Sort(StringComparer.Ordinal);
            var sb = new StringBuilder();
            Encoding enc = PayCore.GetEncoding(charset);
            foreach (string k in keys)
            {
                if (parameters[k] == "") continue;
                sb.Append(sb.Length == 0 ? "" : "&").Append(k).Append('=').Append(HttpUtility.UrlEncode(parameters[k], enc));
            }
            return gateUrl + "?" + sb;
        }

        public string getDebugInfo() { return debugInfo; }
    }
}
