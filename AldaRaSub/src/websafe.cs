using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Web;

namespace AldaRaSub
{
    /// <summary>
    /// 非法参数过滤: values that are joined into SQL text or pages are checked for SQL or
    /// script content before use.
    /// </summary>
    public static class websafe
    {
        /// <summary>
        /// A quote, a SQL comment, a SQL statement (select … from, insert into, update … set,
        /// delete from, drop/alter/create/truncate table, union select, exec, declare @, xp_),
        /// an and/or comparison, or a script/frame tag.
        /// </summary>
        private static readonly Regex FeiFa = new Regex(
            @"'|--|/\*|\*/|\bxp_\w+|\bdeclare\s+@|\bexec(ute)?\s*(\(|@|master\.|xp_|sp_)"
            + @"|\bselect\b.+\bfrom\b|\binsert\s+into\b|\bupdate\s+\S+\s+set\b|\bdelete\s+from\b|\bunion\s+(all\s+)?select\b"
            + @"|\b(drop|alter|create|truncate)\s+(table|database|view|procedure|index)\b"
            + @"|\b(and|or)\b\s+\S+\s*(=|<|>|\blike\b)"
            + @"|<\s*/?\s*(script|iframe|frame|object|embed)\b",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// true when the text is illegal (holds SQL or script content).
        /// </summary>
        public static bool CheckData(string value)
        {
            return !string.IsNullOrEmpty(value) && FeiFa.IsMatch(HttpUtility.UrlDecode(value));
        }

        /// <summary>
        /// Ends the request with a message when the value is illegal.
        /// </summary>
        public static void OutFeiFa(string value, string message = "")
        {
            if (CheckData(value))
            {
                AldaRaFun.FunHistoryBack(string.IsNullOrEmpty(message) ? "您提交的参数含有非法字符！" : message);
            }
        }

        /// <summary>
        /// true when any posted form value is illegal.
        /// </summary>
        public static bool PostData()
        {
            HttpContext ctx = HttpContext.Current;
            return ctx != null && HasFeiFa(ctx.Request.Form);
        }

        /// <summary>
        /// Ends the request when any query-string value is illegal.
        /// </summary>
        public static void CheckAllGetData()
        {
            HttpContext ctx = HttpContext.Current;
            if (ctx != null && HasFeiFa(ctx.Request.QueryString))
            {
                OutFeiFa("'");
            }
        }

        /// <summary>
        /// Ends the request when any posted form value is illegal.
        /// </summary>
        public static void CheckAllPostData()
        {
            if (PostData())
            {
                OutFeiFa("'");
            }
        }

        private static bool HasFeiFa(NameValueCollection values)
        {
            foreach (string key in values.AllKeys)
            {
                if (CheckData(values[key]))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
