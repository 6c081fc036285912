// Stand-in for the Alipay SDKs (billing is not rebuilt): builds the signed request form and
// verifies notices. Signature: MD5 over the sorted non-empty parameters (sign/sign_type left out)
// followed directly by the merchant key, lower-case hex. The gateway is the fixed Alipay host;
// the HostMap module points it at the local stand-in server.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using PaySdk;

namespace Com.Alipay
{
    internal static class AlipayCore
    {
        public const string Gateway = "https://mapi.alipay.com/gateway.do?";

        public static string BuildForm(SortedDictionary<string, string> sParaTemp, string key, string charset, string method, string buttonText)
        {
            var para = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (var pair in sParaTemp)
                if (pair.Key != "sign" && pair.Key != "sign_type" && !string.IsNullOrEmpty(pair.Value)) para[pair.Key] = pair.Value;
            para["sign"] = PayCore.Md5Hex(PayCore.SignSource(para) + key, charset);
            para["sign_type"] = "MD5";

            var sb = new StringBuilder();
            sb.Append("<form id='alipaysubmit' name='alipaysubmit' action='").Append(Gateway).Append("_input_charset=")
              .Append(HttpUtility.HtmlAttributeEncode(charset)).Append("' method='").Append(HttpUtility.HtmlAttributeEncode(method)).Append("'>");
            foreach (var pair in para)
                sb.Append("<input type='hidden' name='").Append(HttpUtility.HtmlAttributeEncode(pair.Key))
                  .Append("' value='").Append(HttpUtility.HtmlAttributeEncode(pair.Value)).Append("'/>");
            sb.Append("<input type='submit' value='").Append(HttpUtility.HtmlAttributeEncode(buttonText)).Append("' style='display:none;'></form>");
            sb.Append("<script>document.forms['alipaysubmit'].submit();</script>");
            return sb.ToString();
        }

        public static bool Verify(SortedDictionary<string, string> inputPara, string notifyId, string sign, string partner, string key, string charset)
        {
            string mysign = PayCore.Md5Hex(PayCore.SignSource(inputPara) + key, charset);
            if (string.IsNullOrEmpty(sign) || !string.Equals(mysign, sign, StringComparison.OrdinalIgnoreCase)) return false;
            // Only the gateway confirms that a notice is genuine; without a notify_id nothing is confirmed.
            if (string.IsNullOrEmpty(notifyId)) return false;
            try
            {
                string url = Gateway + "service=notify_verify&partner=" + HttpUtility.UrlEncode(partner) + "&notify_id=" + HttpUtility.UrlEncode(notifyId);
                return PayCore.HttpGet(url, 120000).Trim() == "true";
            }
            catch (System.Net.WebException)
            {
                return false;
            }
        }

        /// <summary>Reads a static property of the program's own Com.Alipay.ConfigAliSet (it lives in the site's assembly).</summary>
        public static string ConfigValue(string property)
        {
            return ConfigValue("Com.Alipay.ConfigAliSet", property);
        }

        /// <summary>Reads a static property of one of the program's own account classes (ConfigAliSet, Com.AlipayMob.AlipayConfig).</summary>
        public static string ConfigValue(string typeName, string property)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(typeName, false);
                if (t == null) continue;
                var p = t.GetProperty(property);
                return p == null ? "" : Convert.ToString(p.GetValue(null, null));
            }
            throw new InvalidOperationException(typeName + " not found");
        }
    }
}
