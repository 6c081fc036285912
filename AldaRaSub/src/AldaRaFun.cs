using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace AldaRaSub
{
    /// <summary>
    /// 通用函数：请求、会话、Cookie、类型转换、提示输出、配置读取。
    /// AldaRaObjectToString, AldaRaGetNum and AldaRaGetDoubleAll are also extension methods on object.
    /// Every reader gives "" or 0 when there is no request, no session or no value.
    /// </summary>
    public static class AldaRaFun
    {
        private static readonly Random HdhRandom = new Random();

        private static HttpContext Ctx
        {
            get { return HttpContext.Current; }
        }

        #region 请求
        /// <summary>
        /// Request[name] (query string, then form, cookies, server variables), trimmed; "" when absent.
        /// The mode argument is 0 at every call.
        /// </summary>
        public static string AldaRaRequest(string name, int mode = 0)
        {
            if (Ctx == null || string.IsNullOrEmpty(name))
            {
                return "";
            }
            string value = Ctx.Request[name];
            return value == null ? "" : value.Trim();
        }

        /// <summary>
        /// AldaRaRequest cut to at most len characters.
        /// </summary>
        public static string AldaRaRequestSubStr(string name, int len, int mode = 0)
        {
            string value = AldaRaRequest(name, mode);
            if (len >= 0 && value.Length > len)
            {
                value = value.Substring(0, len);
            }
            return value;
        }

        /// <summary>
        /// Request.Form[name] only, trimmed; "" when absent.
        /// </summary>
        public static string AldaRaRequestPost(string name)
        {
            if (Ctx == null)
            {
                return "";
            }
            string value = Ctx.Request.Form[name];
            return value == null ? "" : value.Trim();
        }
        #endregion

        #region 会话
        /// <summary>
        /// Session[key] as text; "" when missing.
        /// </summary>
        public static string FunGetSesVal(string key)
        {
            if (Ctx == null || Ctx.Session == null || key == null)
            {
                return "";
            }
            object value = Ctx.Session[key];
            return value == null ? "" : value.ToString();
        }

        /// <summary>
        /// Session[key] as T; null when missing or of another type.
        /// </summary>
        public static T AldaRaGetSesValObject<T>(string key) where T : class
        {
            if (Ctx == null || Ctx.Session == null || key == null)
            {
                return null;
            }
            return Ctx.Session[key] as T;
        }

        public static void AldaRaSetSesVal(string key, object value)
        {
            if (Ctx != null && Ctx.Session != null)
            {
                Ctx.Session[key] = value;
            }
        }
        #endregion

        #region Cookie
        /// <summary>
        /// Value of key inside the cookie set; decode = URL-decoded (names in Chinese).
        /// </summary>
        public static string AldaRaCookiesGet(string cookieSet, string key, bool decode = false)
        {
            if (Ctx == null)
            {
                return "";
            }
            HttpCookie cookie = Ctx.Request.Cookies[cookieSet];
            if (cookie == null)
            {
                return "";
            }
            string value = cookie.Values[key];
            if (value == null)
            {
                return "";
            }
            return decode ? HttpUtility.UrlDecode(value) : value;
        }

        /// <summary>
        /// Sets key in the cookie set (the other keys are kept) for days days (0 = browser session);
        /// a null value removes the key, and the cookie expires when no key is left.
        /// </summary>
        public static void AldaRaCookiesSet(string cookieSet, string key, string value, int days, bool encode = false)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            values.Add(key, value);
            AldaRaCookiesDicSet(cookieSet, values, days, encode);
        }

        public static void AldaRaCookiesDicSet(string cookieSet, Dictionary<string, string> values, int days, bool encode = false)
        {
            if (Ctx == null)
            {
                return;
            }
            HttpCookie cookie = new HttpCookie(cookieSet);
            HttpCookie old = Ctx.Request.Cookies[cookieSet];
            if (old != null && old.HasKeys)
            {
                foreach (string oldKey in old.Values.AllKeys)
                {
                    if (oldKey != null)
                    {
                        cookie.Values[oldKey] = old.Values[oldKey];
                    }
                }
            }
            foreach (KeyValuePair<string, string> pair in values)
            {
                if (pair.Value == null)
                {
                    cookie.Values.Remove(pair.Key);
                }
                else
                {
                    cookie.Values[pair.Key] = encode ? HttpUtility.UrlEncode(pair.Value) : pair.Value;
                }
            }
            if (cookie.Values.Count == 0)
            {
                cookie.Expires = DateTime.Now.AddDays(-1);
            }
            else if (days > 0)
            {
                cookie.Expires = DateTime.Now.AddDays(days);
            }
            Ctx.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// Removes the whole cookie set.
        /// </summary>
        public static void AldaRaCookiesDelAll(string cookieSet)
        {
            if (Ctx == null)
            {
                return;
            }
            HttpCookie cookie = new HttpCookie(cookieSet);
            cookie.Expires = DateTime.Now.AddDays(-1);
            Ctx.Response.Cookies.Set(cookie);
        }
        #endregion

        #region 类型转换
        /// <summary>
        /// null and DBNull give "", anything else its ToString().
        /// </summary>
        public static string AldaRaObjectToString(this object value)
        {
            if (value == null || value is DBNull)
            {
                return "";
            }
            return value.ToString();
        }

        /// <summary>
        /// Anything to int: a whole number as is, a decimal number cut to its whole part, an enum
        /// its value; empty, null, DBNull, text and numbers out of range give 0.
        /// </summary>
        public static int AldaRaGetNum(this object value)
        {
            if (value is Enum)
            {
                return Convert.ToInt32(value);
            }
            string text = AldaRaObjectToString(value).Trim();
            if (text.Length == 0)
            {
                return 0;
            }
            int number;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            decimal dec;
            if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out dec)
                && dec >= int.MinValue && dec <= int.MaxValue)
            {
                return (int)decimal.Truncate(dec);
            }
            return 0;
        }

        /// <summary>
        /// Anything to double; empty or not a number gives 0.
        /// </summary>
        public static double AldaRaGetDoubleAll(this object value)
        {
            double number;
            if (double.TryParse(AldaRaObjectToString(value).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                && !double.IsNaN(number) && !double.IsInfinity(number))
            {
                return number;
            }
            return 0;
        }

        /// <summary>
        /// The value rounded to digits decimals; 0 when it is not a number.
        /// </summary>
        public static double AldaRaGetDouble(string value, int digits)
        {
            return Math.Round(AldaRaGetDoubleAll(value), Math.Max(0, Math.Min(15, digits)), MidpointRounding.AwayFromZero);
        }

        public static float FunGetFloat(string value)
        {
            return (float)AldaRaGetDoubleAll(value);
        }

        /// <summary>
        /// A number written with digits decimals, e.g. "12.5" → "12.50"; not a number gives 0.00.
        /// </summary>
        public static string AldaRaKeepNumeric(string value, int digits = 2)
        {
            return AldaRaGetDouble(value, digits).ToString("F" + Math.Max(0, digits).ToString(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// true for true, a non-zero number, "y", "yes" and "on"; false otherwise.
        /// </summary>
        public static bool AldaRaObjectToBool(object value)
        {
            if (value is bool)
            {
                return (bool)value;
            }
            string text = AldaRaObjectToString(value).Trim().ToLowerInvariant();
            if (text == "true" || text == "y" || text == "yes" || text == "on")
            {
                return true;
            }
            return AldaRaGetDoubleAll(text) != 0;
        }

        public static int AldaRaObjectBoolToInt(bool value)
        {
            return value ? 1 : 0;
        }

        public static bool AldaRaIsNum(string value)
        {
            return value != null && Regex.IsMatch(value.Trim(), @"^[-+]?\d+(\.\d+)?$");
        }

        public static bool AldaRaIsDate(string value)
        {
            DateTime date;
            return value != null && DateTime.TryParse(value.Trim(), out date);
        }
        #endregion

        #region 字符串
        /// <summary>
        /// Substring that never throws: the part of start..start+len that lies inside the text.
        /// </summary>
        public static string AldaRaGetString(string value, int start, int len)
        {
            if (string.IsNullOrEmpty(value) || start >= value.Length || len <= 0)
            {
                return "";
            }
            if (start < 0)
            {
                start = 0;
            }
            return value.Substring(start, Math.Min(len, value.Length - start));
        }

        public static string[] AldaRaStringToSplitDim(string value, string separator)
        {
            return (value ?? "").Split(new string[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// HTML-encodes the markup characters of form text before it is stored or shown.
        /// The mode argument is 0 at every call.
        /// </summary>
        public static string AldaRaReplaceHtml(string value, int mode = 0)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            return value.Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }

        /// <summary>
        /// The text of an HTML fragment: tags removed, entities kept.
        /// </summary>
        public static string AldaRaGetHTMLToText(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return "";
            }
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return Regex.Replace(text, @"<[^>]*>", "");
        }

        /// <summary>
        /// Removes line breaks (换行符) so the text fits in a JavaScript string.
        /// </summary>
        public static string FunReplaceHhf(string value)
        {
            return (value ?? "").Replace("\r", "").Replace("\n", "");
        }

        /// <summary>
        /// Removes tabs (制表符) and the other control characters that a JSON string cannot hold;
        /// line breaks stay for the callers to handle.
        /// </summary>
        public static string BeltedorReplaceZbf(string value)
        {
            return Regex.Replace(value ?? "", @"[\x00-\x09\x0B\x0C\x0E-\x1F]", "");
        }

        /// <summary>
        /// Byte length of the text with every character above 255 counted as 2.
        /// </summary>
        public static int AldaRaGetCharLength(string value)
        {
            int len = 0;
            foreach (char c in value ?? "")
            {
                len += c > 255 ? 2 : 1;
            }
            return len;
        }

        /// <summary>
        /// true when the text holds any of the given characters; "" stands for the usual set of
        /// punctuation that has no place in a keyword.
        /// </summary>
        public static bool AldaRaStringIsContainSpecialChar(string value, string chars)
        {
            if (string.IsNullOrEmpty(chars))
            {
                chars = "~!@#$%^&*()+=|\\{}[]:;\"<>?/`";
            }
            return (value ?? "").IndexOfAny(chars.ToCharArray()) > -1;
        }

        /// <summary>
        /// Appends query to href with "?" or "&amp;".
        /// </summary>
        public static string FunAddLink(string href, string query)
        {
            href = href ?? "";
            if (string.IsNullOrEmpty(query))
            {
                return href;
            }
            if (href.EndsWith("?") || href.EndsWith("&"))
            {
                return href + query;
            }
            return href + (href.IndexOf('?') > -1 ? "&" : "?") + query;
        }

        /// <summary>
        /// Undoes AldaRaGetSub.CharAddCode(text, n): each character is shifted back by n.
        /// </summary>
        public static string CharOutCode(string value, int n)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? "")
            {
                sb.Append((char)(c - n));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Value of a top-level key of a JSON object as text; "" when absent or not JSON.
        /// </summary>
        public static string AldaRaGetJsonValue(string json, string key)
        {
            try
            {
                JToken token = JObject.Parse(json ?? "")[key];
                return token == null || token.Type == JTokenType.Null ? "" : token.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion

        #region 随机与日期
        /// <summary>
        /// len random characters; type "1" gives digits, any other type digits and letters.
        /// </summary>
        public static string AldaRaGetRandomNum(int len, string type)
        {
            string chars = type == "1" ? "0123456789" : "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
            StringBuilder sb = new StringBuilder();
            lock (HdhRandom)
            {
                for (int i = 0; i < len; i++)
                {
                    sb.Append(chars[HdhRandom.Next(chars.Length)]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// A random number of digits digits (1 to 9), e.g. 3 gives 100–999.
        /// </summary>
        public static int AldaRaGetRandomInt(int digits)
        {
            digits = Math.Max(1, Math.Min(9, digits));
            int low = digits == 1 ? 0 : (int)Math.Pow(10, digits - 1);
            lock (HdhRandom)
            {
                return HdhRandom.Next(low, (int)Math.Pow(10, digits));
            }
        }

        /// <summary>
        /// len random digits and letters (a one-off key such as the login form token).
        /// </summary>
        public static string FunGetRandomOne(int len)
        {
            return AldaRaGetRandomNum(len, "0");
        }

        /// <summary>
        /// A serial number: the current time to the precision of level, followed by digits random
        /// digits. Level 1 yyyyMMdd, 2 yyyyMMddHHmm, 3 yyyyMMddHHmmss, 4 yyyyMMddHHmmssff,
        /// 5 yyyyMMddHHmmssfff.
        /// </summary>
        public static string AldaRaGetDateToString(int level, int digits)
        {
            string[] formats = { "yyyyMMdd", "yyyyMMddHHmm", "yyyyMMddHHmmss", "yyyyMMddHHmmssff", "yyyyMMddHHmmssfff" };
            string format = formats[Math.Max(1, Math.Min(5, level)) - 1];
            return DateTime.Now.ToString(format, CultureInfo.InvariantCulture) + AldaRaGetRandomNum(digits, "1");
        }

        /// <summary>
        /// The SQL expression for "now" in the database type ("2" Access, "3" SQLite, else SQL Server).
        /// </summary>
        public static string AldaRaGetDateFunction(string dataType)
        {
            switch (dataType)
            {
                case "2":
                    return "now()";
                case "3":
                    return " (datetime('now','localtime')) ";
                default:
                    return "getdate()";
            }
        }

        /// <summary>
        /// 1 when time a is later than time b, 0 when equal, -1 when earlier; 0 when either is no time.
        /// </summary>
        public static int AldaRaCompareTime(string a, string b)
        {
            DateTime ta, tb;
            if (!DateTime.TryParse(a, out ta) || !DateTime.TryParse(b, out tb))
            {
                return 0;
            }
            return Math.Sign(DateTime.Compare(ta, tb));
        }

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static string AldaRaGetTimeStamp()
        {
            return ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
        }
        #endregion

        #region 加密
        /// <summary>
        /// MD5 of the UTF-8 bytes as 32 lowercase hex digits.
        /// </summary>
        public static string AldaRaGetMd5(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? "")));
            }
        }

        /// <summary>
        /// SHA1 of the UTF-8 bytes as 40 lowercase hex digits.
        /// </summary>
        public static string AldaRaSHA1One(string value)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return ToHex(sha1.ComputeHash(Encoding.UTF8.GetBytes(value ?? "")));
            }
        }

        internal static string ToHex(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
        #endregion

        #region 环境
        public static bool HdhRunInWebsite()
        {
            return Ctx != null;
        }

        /// <summary>
        /// The client's address.
        /// </summary>
        public static string AldaRaGetIp()
        {
            if (Ctx == null)
            {
                return "";
            }
            return Ctx.Request.UserHostAddress ?? "";
        }

        /// <summary>
        /// The server's own address for this request.
        /// </summary>
        public static string AldaRaGetIpServer()
        {
            if (Ctx == null)
            {
                return "";
            }
            return Ctx.Request.ServerVariables["LOCAL_ADDR"] ?? "";
        }

        /// <summary>
        /// The host name the request was sent to.
        /// </summary>
        public static string AldaRaGetDomain()
        {
            if (Ctx == null)
            {
                return "";
            }
            return Ctx.Request.Url.Host;
        }

        /// <summary>
        /// appSettings[key] of the site's configuration; "" when missing.
        /// </summary>
        public static string AldaRaAppVarGet(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? "";
        }

        /// <summary>
        /// Reads key under node of an XML file such as ~/Self.config: the element node/key, or
        /// an &lt;add key="key" value="…"/&gt; under node or node/appSettings. "" when missing.
        /// </summary>
        public static string AldaRaXmlSelfVarGet(string key, string node, string file)
        {
            string path = AldaRaFile.AldaRaMapPath(file);
            if (!File.Exists(path))
            {
                return "";
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlNode root = doc.DocumentElement != null && doc.DocumentElement.Name == node ? doc.DocumentElement : doc.SelectSingleNode("//" + node);
                if (root == null)
                {
                    return "";
                }
                XmlNode element = root.SelectSingleNode(key);
                if (element != null)
                {
                    return element.InnerText;
                }
                foreach (XmlNode add in root.SelectNodes("add|appSettings/add"))
                {
                    if (add.Attributes != null && add.Attributes["key"] != null && add.Attributes["key"].Value == key)
                    {
                        return add.Attributes["value"] == null ? "" : add.Attributes["value"].Value;
                    }
                }
            }
            catch (XmlException)
            {
            }
            catch (System.Xml.XPath.XPathException)
            {
            }
            return "";
        }
        #endregion

        #region 输出
        /// <summary>
        /// Text for a single-quoted JavaScript string. Backslash sequences the messages carry on
        /// purpose (such as \r\n) are kept.
        /// </summary>
        internal static string JsText(string value)
        {
            return (value ?? "").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n").Replace("</", "<\\/");
        }

        public static void AldaRaWrite(string value)
        {
            if (Ctx != null)
            {
                Ctx.Response.Write(value);
            }
        }

        /// <summary>
        /// Writes the text and ends the response.
        /// </summary>
        public static void AldaRaOver(string value)
        {
            if (Ctx != null)
            {
                Ctx.Response.Write(value);
                Ctx.Response.End();
            }
        }

        /// <summary>
        /// Shows the message and goes back to the previous page; ends the response.
        /// </summary>
        public static void FunHistoryBack(string message)
        {
            AldaRaOver("<script language=\"javascript\">alert('" + JsText(message) + "');history.back();</script>");
        }

        /// <summary>
        /// 提示信息: shows the message, then opens url; ends the response.
        /// </summary>
        public static void FunTsxx(string message, string url)
        {
            AldaRaOver("<script language=\"javascript\">alert('" + JsText(message) + "');location.href='" + JsText(url) + "';</script>");
        }

        /// <summary>
        /// Shows the message only; the page goes on.
        /// </summary>
        public static void FunTsxxNodo(string message)
        {
            AldaRaWrite("<script language=\"javascript\">alert('" + JsText(message) + "');</script>");
        }

        /// <summary>
        /// Shows the message and reloads the parent frame; ends the response.
        /// </summary>
        public static void HdhReLoadParentPage(string message)
        {
            AldaRaOver("<script language=\"javascript\">alert('" + JsText(message) + "');parent.location.reload();</script>");
        }

        public static void AldaRaToDirection(string url)
        {
            if (Ctx != null)
            {
                Ctx.Response.Redirect(url);
            }
        }
        #endregion
    }
}
