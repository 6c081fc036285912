// Stand-in for the Tenpay SDK (billing is not rebuilt): reads a gateway notice (query and form
// fields) and checks its signature with the merchant key.
using System;
using System.Collections.Generic;
using System.Web;
using PaySdk;

namespace tenpay
{
    public class ResponseHandler
    {
        private string key = "";
        private readonly string charset;
        private readonly SortedDictionary<string, string> parameters;

        public ResponseHandler(HttpContext httpContext)
        {
            parameters = PayCore.RequestParameters(httpContext);
            charset = PayCore.ContextCharset(httpContext);
        }

        public void setKey(string key) { this.key = key ?? ""; }

        public string getParameter(string parameter)
        {
            string v;
            return parameter != null && parameters.TryGetValue(parameter, out v) ? v : "";
        }

        public bool isTenpaySign()
        {
            return TenpaySign.Check(parameters, key, charset);
        }
    }

    public class WapPayPageResponseHandler : ResponseHandler
    {
        public WapPayPageResponseHandler(HttpContext httpContext) : base(httpContext)
        {
        }
    }

    internal static class TenpaySign
    {
        public static bool Check(IDictionary<string, string> parameters, string key, string charset)
        {
            string sign;
            if (!parameters.TryGetValue("sign", out sign) || string.IsNullOrEmpty(sign)) return false;
            string mine = PayCore.Md5Hex(PayCore.SignSource(parameters) + "&key=" + key, charset);
            return string.Equals(mine, sign, StringComparison.OrdinalIgnoreCase);
        }
    }
}
