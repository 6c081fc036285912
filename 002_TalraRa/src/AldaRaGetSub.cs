/*
 * Builds front-end links and reads parameters out of them. GetUrlValue pulls a value from the
 * query string, or else from a rewritten path segment. SetUrlValue uses that value to swap an
 * info-page link for its static file when whole-site static output is on. KeepUrlValue builds an
 * action link on the default file and passes it through SetUrlValue. The class also wraps file
 * reading and shifts character codes.
 */
using System;
using System.Text;
using System.Web;
using AldaRaSub;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;

namespace TalraRa
{
    /// <summary>
    /// 前台链接、参数和文件读取
    /// </summary>
    public static partial class AldaRaGetSub
    {
        /// <summary>
        /// 前台链接。开启全站静态（donforsitehtml）时，信息页链接（带 Did，非评论、搜索等）换成静态文件地址。
        /// </summary>
        public static string SetUrlValue(string url, GetBeltedor Gh, string strMode = "")
        {
            url = url ?? "";
            // A link counts as an info page only when did is a number above zero and there is no
            // get or dzj parameter: "default.aspx?did=5" qualifies, while
            // "default.aspx?did=5&get=1" stays dynamic.
            int did = AldaRaFun.AldaRaGetNum(GetUrlValue(url, "did"));
            if (Gh != null && Gh._boolDonforsitehtml && did > 0 && GetUrlValue(url, "get").Length == 0 && GetUrlValue(url, "dzj").Length == 0)
            {
                string jt = BeltedorGetFun.BeltedorGetJtFileName(did.ToString(), Gh);
                // An empty static name keeps the dynamic url.
                if (jt.Length > 0) return jt;
            }
            return url;
        }

        /// <summary>
        /// 读出链接中参数 key 的值（不分大小写），没有为空串。查询串中没有时读伪静态路径中的段：
        /// default.aspx/dyj2/dym3 的 dym 为 3。
        /// </summary>
        public static string GetUrlValue(string url, string key, GetBeltedor Gh = null)
        {
            url = url ?? "";
            // Without '?', IndexOf gives -1, so the whole url is scanned as a query string.
            string query = url.Substring(url.IndexOf('?') + 1);
            foreach (string pair in query.Split('&'))
            {
                int i = pair.IndexOf('=');
                // The test i > 0 skips pairs with no '=' or with an empty name. Only the name is
                // trimmed, and the first matching pair wins.
                if (i > 0 && pair.Substring(0, i).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    return HttpUtility.UrlDecode(pair.Substring(i + 1));
                }
            }
            // In the path fallback, a segment must be longer than the key, start with it and end
            // in a number: key "dym" on "default.aspx/dyj2/dym3" gives "3".
            foreach (string part in (url.IndexOf('?') >= 0 ? url.Substring(0, url.IndexOf('?')) : url).Split('/'))
            {
                if (part.Length > key.Length && part.StartsWith(key, StringComparison.OrdinalIgnoreCase) && AldaRaFun.AldaRaIsNum(part.Substring(key.Length)))
                {
                    return part.Substring(key.Length);
                }
            }
            return "";
        }

        /// <summary>前台操作链接：默认文件加参数，手机版保留 Dhy=m</summary>
        public static string KeepUrlValue(string query, GetBeltedor Gh)
        {
            bool mobile = Gh != null && Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir;
            // Example: query "did=5" on the mobile version becomes the default file plus
            // "?did=5&Dhy=m", and only then goes through the static check.
            return SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?" + query + (mobile ? "&Dhy=m" : ""), Gh);
        }

        /// <summary>
        /// 表单的公共隐藏字段。版本字段 Dhy 由同一表单的 FentaToPublic.memhideinput 写入（写两次时
        /// 提交的值成为“m,m”），这里不再写；没有别的字段，为空串。
        /// </summary>
        public static string SetFormValue()
        {
            return "";
        }

        /// <summary>读取文件内容</summary>
        public static string GetFileContent(string path)
        {
            return AldaRaFile.AldaRaGetFileContent(path);
        }

        /// <summary>每个字符的编码加 n（AldaRaFun.CharOutCode 减 n 还原）</summary>
        public static string CharAddCode(string text, int n)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text ?? "")
            {
                // The int sum is cast back to char, so 'A' (65) with n = 3 becomes 'D' (68); null
                // text gives an empty string.
                sb.Append((char)(c + n));
            }
            return sb.ToString();
        }
    }
}
