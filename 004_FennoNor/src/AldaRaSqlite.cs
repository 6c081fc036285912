/*
 * Lets SQLite run SQL Server statements in two parts: Register adds scalar functions to
 * System.Data.SQLite's global list, and ToSqlite edits each statement's text. ToSqlite keeps two
 * copies of the same length, the real SQL and a Mask copy. It finds patterns in the mask and
 * splices at the same positions in the real text, re-masking after any edit that shifts or adds
 * characters. The registered functions share the small converters IsNull, Text, Num, Part and
 * Date.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
namespace FennoNor
{
    /// <summary>
    /// The SQLite branch of AldaRaData (AldaRaDataType=3) runs SQL written for SQL Server. The
    /// SQL Server functions the statements call (isnull, len, left, right, getdate, convert,
    /// datediff, newid, year, month, day) are registered for every SQLite connection, and
    /// ToSqlite rewrites the forms SQLite cannot parse before a command runs: "select top N"
    /// becomes "limit N" at the end of that select, the function names SQLite reserves
    /// (isnull, left, right) get their registered names, the type or date-part word that
    /// starts convert/datediff is quoted, "int identity(1,1) primary key" becomes "integer
    /// primary key" and "default getdate()" a local-time default. Text inside quotes and
    /// comments is left alone.
    /// </summary>
    internal static class AldaRaSqlite
    {
        /// <summary>
        /// Read outside the lock as a fast path and again inside it, so concurrent first calls
        /// register the functions only once.
        /// </summary>
        private static volatile bool Registered;
        private static readonly object RegisterLock = new object();
        /// <summary>
        /// Group 1 is the whole top clause, group 2 the count (digits or a bracketed expression),
        /// and group 3 the percent word.
        /// </summary>
        private static readonly Regex TopForm = new Regex(@"\bselect\s+(?:distinct\s+)?(top\s*(\(\s*[^()]*\)|\d+)(\s+percent)?)", RegexOptions.IgnoreCase);
        private static readonly Regex ReservedName = new Regex(@"\b(isnull|left|right)(?=\s*\()", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches a bare-word first argument of convert or datediff, optionally with a length such
        /// as varchar(20) or decimal(10,2), so it can be quoted and reach the registered function
        /// as text.
        /// </summary>
        private static readonly Regex WordArgument = new Regex(@"\b(convert|datediff)(\s*\(\s*)([a-z]\w*(?:\s*\(\s*\d+\s*(?:,\s*\d+\s*)?\))?)(\s*,)", RegexOptions.IgnoreCase);
        private static readonly Regex Identity = new Regex(@"\bint\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)\s*(?:not\s+null\s+)?primary\s+key", RegexOptions.IgnoreCase);
        private static readonly Regex DefaultNow = new Regex(@"\bdefault\s+getdate\s*\(\s*\)", RegexOptions.IgnoreCase);
        private static readonly string[] DateForms = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy/M/d H:mm:ss", "yyyy/M/d", "yyyy-MM-ddTHH:mm:ss" };

        /// <summary>Registers the SQL Server functions once per process; SQLiteConnection binds them at every open.</summary>
        public static void Register()
        {
            if (Registered) return;
            lock (RegisterLock)
            {
                if (Registered) return;
                // Arity -1 allows any count: with one argument it is a null test returning 1 or 0,
                // and with two it returns the second argument when the first is null.
                Add("mssql_isnull", -1, a => a.Length == 1 ? (object)(IsNull(a[0]) ? 1 : 0) : (IsNull(a[0]) ? a[1] : a[0]));
                // Trailing spaces are not counted, so len of 'ab  ' is 2; the result is a long,
                // SQLite's integer type.
                Add("len", 1, a => IsNull(a[0]) ? null : (object)(long)Text(a[0]).TrimEnd(' ').Length);
                Add("mssql_left", 2, a => IsNull(a[0]) ? null : Part(Text(a[0]), Num(a[1]), true));
                Add("mssql_right", 2, a => IsNull(a[0]) ? null : Part(Text(a[0]), Num(a[1]), false));
                Add("getdate", 0, a => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                Add("newid", 0, a => Guid.NewGuid().ToString().ToUpper());
                Add("convert", -1, Convert);
                // The date part arrives as text because ToSqlite quoted it; a date that Date
                // cannot read gives null.
                Add("datediff", 3, a => Date(a[1]) is DateTime x && Date(a[2]) is DateTime y ? (object)DateDiff(Text(a[0]).ToLower(), x, y) : null);
                Add("year", 1, a => Date(a[0]) is DateTime d ? (object)(long)d.Year : null);
                Add("month", 1, a => Date(a[0]) is DateTime d ? (object)(long)d.Month : null);
                Add("day", 1, a => Date(a[0]) is DateTime d ? (object)(long)d.Day : null);
                Registered = true;
            }
        }

        /// <summary>Rewrites the SQL Server forms SQLite cannot parse; everything else passes unchanged.</summary>
        public static string ToSqlite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            string masked = Mask(sql);
            Match m;
            // Each pass removes one top clause and re-masks. Outer selects match first: in select
            // top 5 * from t where x in (select top 1 id from u), the outer scope runs to the end
            // and gets limit 5. The next pass stops the inner select at its closing bracket,
            // giving (select id from u limit 1 ).
            while ((m = TopForm.Match(masked)).Success)
            {
                Group top = m.Groups[1];
                int end = ScopeEnd(masked, top.Index + top.Length);
                // When the select runs to the end of the text and its last line holds a --
                // comment, whose dashes the mask keeps, the limit goes on a new line so the
                // comment cannot swallow it.
                bool comment = end == masked.Length && masked.Substring(masked.LastIndexOf('\n') + 1).Contains("--");
                // With percent, the clause is removed and no limit is written, so every row is
                // returned.
                string limit = m.Groups[3].Success ? "" : (comment ? "\n" : " ") + "limit " + m.Groups[2].Value + " ";
                sql = sql.Substring(0, top.Index) + sql.Substring(top.Index + top.Length, end - top.Index - top.Length) + limit + sql.Substring(end);
                masked = Mask(sql);
            }
            sql = Replace(sql, masked, ReservedName, x => "mssql_" + x.Groups[1].Value.ToLower());
            // The mask is rebuilt before each later pass, since quoting adds characters and
            // creates new quoted text that the later patterns must not see.
            sql = Replace(sql, Mask(sql), WordArgument, x => x.Groups[1].Value + x.Groups[2].Value + "'" + x.Groups[3].Value + "'" + x.Groups[4].Value);
            sql = Replace(sql, Mask(sql), Identity, x => "integer primary key");
            sql = Replace(sql, Mask(sql), DefaultNow, x => "default (datetime('now','localtime'))");
            return sql;
        }

        /// <summary>Blanks quoted text and comments, keeping every position, so patterns only see SQL.</summary>
        private static string Mask(string sql)
        {
            char[] c = sql.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == '\'' || c[i] == '"')
                {
                    char q = c[i];
                    // Quoted text is blanked up to the next quote of the same kind, and both
                    // quotes are kept; an unclosed quote blanks everything to the end.
                    for (i++; i < c.Length && c[i] != q; i++) c[i] = '_';
                }
                else if (c[i] == '-' && i + 1 < c.Length && c[i + 1] == '-')
                {
                    // The comment keeps its two dashes, which ToSqlite's comment test relies on,
                    // and its body is blanked up to the newline.
                    for (i += 2; i < c.Length && c[i] != '\n'; i++) c[i] = '_';
                }
            }
            return new string(c);
        }

        /// <summary>Where the select that starts before <paramref name="from"/> ends: its closing bracket, a ';' or the end.</summary>
        private static int ScopeEnd(string masked, int from)
        {
            int depth = 0;
            for (int i = from; i < masked.Length; i++)
            {
                // Brackets opened after the top clause are counted, so only an unmatched ')' ends
                // the scope, and a ';' counts only at depth 0.
                if (masked[i] == '(') depth++;
                else if (masked[i] == ')' && depth-- == 0) return i;
                else if (masked[i] == ';' && depth == 0) return i;
            }
            return masked.Length;
        }

        private static string Replace(string sql, string masked, Regex form, Func<Match, string> with)
        {
            StringBuilder sb = new StringBuilder();
            int at = 0;
            foreach (Match m in form.Matches(masked))
            {
                sb.Append(sql, at, m.Index - at).Append(with(m));
                at = m.Index + m.Length;
            }
            return at == 0 ? sql : sb.Append(sql, at, sql.Length - at).ToString();
        }

        private static void Add(string name, int args, Func<object[], object> body)
        {
            // The delegate's first parameter is ignored, and only the argument array is passed to
            // body.
            SQLiteFunction.RegisterFunction(name, args, FunctionType.Scalar, null, (SQLiteInvokeDelegate)((n, a) => body(a)), null);
        }

        private static bool IsNull(object v) { return v == null || v is DBNull; }
        private static string Text(object v) { return IsNull(v) ? "" : System.Convert.ToString(v, CultureInfo.InvariantCulture); }
        /// <summary>
        /// The cast truncates toward zero, so 2.9 becomes 2, and null counts as 0.
        /// </summary>
        private static int Num(object v) { return (int)System.Convert.ToDouble(IsNull(v) ? 0 : v, CultureInfo.InvariantCulture); }
        /// <summary>
        /// n is clamped to the range 0 to the length: left of 'abc' with 5 gives 'abc', and with -1
        /// gives ''.
        /// </summary>
        private static string Part(string s, int n, bool left) { n = Math.Max(0, Math.Min(n, s.Length)); return left ? s.Substring(0, n) : s.Substring(s.Length - n); }

        private static DateTime? Date(object v)
        {
            if (v is DateTime d) return d;
            DateTime r;
            string s = Text(v).Trim();
            if (DateTime.TryParseExact(s, DateForms, CultureInfo.InvariantCulture, DateTimeStyles.None, out r) || DateTime.TryParse(s, out r)) return r;
            return null;
        }

        /// <summary>convert(type, value[, style]) with the type as text: numbers, dates, or text cut to the declared length.</summary>
        private static object Convert(object[] a)
        {
            if (a.Length < 2 || IsNull(a[1])) return null;
            string type = Text(a[0]).ToLower().Replace(" ", "");
            Match len = Regex.Match(type, @"\((\d+)");
            DateTime? d = Date(a[1]);
            if (type.StartsWith("int") || type.StartsWith("bigint") || type.StartsWith("smallint") || type.StartsWith("tinyint") || type.StartsWith("bit"))
                return (long)System.Convert.ToDouble(Text(a[1]).Trim(), CultureInfo.InvariantCulture);
            if (type.StartsWith("decimal") || type.StartsWith("numeric") || type.StartsWith("float") || type.StartsWith("real") || type.StartsWith("money"))
                return System.Convert.ToDouble(Text(a[1]).Trim(), CultureInfo.InvariantCulture);
            // StartsWith("date") also covers datetime and datetime2. Only the exact type date
            // keeps the day alone, the rest get date and time, and an unreadable value gives null.
            if (type.StartsWith("date") || type.StartsWith("smalldatetime"))
                return d == null ? null : d.Value.ToString(type == "date" ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss");
            string s = Text(a[1]);
            // A style is applied only when a third argument is given and the value reads as a
            // date; an unknown style number falls back to the full date and time.
            if (a.Length > 2 && d != null)
            {
                switch (Num(a[2]))
                {
                    case 23: s = d.Value.ToString("yyyy-MM-dd"); break;
                    case 102: s = d.Value.ToString("yyyy.MM.dd"); break;
                    case 108: s = d.Value.ToString("HH:mm:ss"); break;
                    case 111: s = d.Value.ToString("yyyy/MM/dd"); break;
                    case 112: s = d.Value.ToString("yyyyMMdd"); break;
                    case 121: s = d.Value.ToString("yyyy-MM-dd HH:mm:ss.fff"); break;
                    default: s = d.Value.ToString("yyyy-MM-dd HH:mm:ss"); break;
                }
            }
            // The type's length cuts the text, so convert(varchar(7), d, 23) keeps yyyy-MM of
            // yyyy-MM-dd; max has no digits, so nvarchar(max) is never cut.
            return len.Success && s.Length > int.Parse(len.Groups[1].Value) ? s.Substring(0, int.Parse(len.Groups[1].Value)) : s;
        }

        /// <summary>datediff counts the boundaries of the date part crossed from x to y, as SQL Server does.</summary>
        private static long DateDiff(string part, DateTime x, DateTime y)
        {
            switch (part)
            {
                case "year": case "yy": case "yyyy": return y.Year - x.Year;
                case "quarter": case "qq": case "q": return (y.Year - x.Year) * 4 + (y.Month - 1) / 3 - (x.Month - 1) / 3;
                case "month": case "mm": case "m": return (y.Year - x.Year) * 12 + y.Month - x.Month;
                // Counts Sunday boundaries, with DayOfWeek Sunday as 0. Saturday to the next
                // Sunday is (1 + 6 - 0) / 7 = 1 week, while Sunday to the next Saturday is (6 + 0
                // - 6) / 7 = 0.
                case "week": case "wk": case "ww": return ((y.Date - x.Date).Days + (int)x.DayOfWeek - (int)y.DayOfWeek) / 7;
                // Both times are cut down to the whole unit first, so 10:59 to 11:01 counts 1 hour
                // though only two minutes pass.
                case "hour": case "hh": return (long)(Trunc(y, TimeSpan.TicksPerHour) - Trunc(x, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
                case "minute": case "mi": case "n": return (long)(Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
                case "second": case "ss": case "s": return (long)(Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
                // Day and any unrecognized part count the midnights crossed.
                default: return (y.Date - x.Date).Days;
            }
        }
        private static long Trunc(DateTime d, long unit) { return d.Ticks - d.Ticks % unit; }
    }
}
