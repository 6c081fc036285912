/*
 * Loads, normalizes and carries one contract-style record that the code builds by joining the
 * CallalorKhht table with customer, contact and admin lookups. getSql builds the query: two CASE
 * expressions turn the integer status columns into enum names, four left joins (the admin table
 * twice) add names and phones, and an outer select adds a row number column id and an optional
 * caller condition. The query text differs when Gh.AldaRaDataType is "3", the SQLite branch.
 * setValue runs that query for one id and hands the first row to getDataRow, which copies and
 * reformats each column into the properties. requestValue fills the same properties from request
 * input without date reformatting.
 */
namespace TalraRa.PrivaNix.BeltedorCrm
{
    using FennoNor;
    using static TalraRa.BeltedorEnum.BeltedorOaEnum;
    using AldaRaSub;
    using System;
    using System.Data;
    using System.Text;

    public class BeltedorEnCallalorKhht
    {
        public int CallalorHtid { get; set; }

        /// <summary>
        /// Matched against CallalorKhxx.CallalorKhid in getSql to fetch CallalorKhmc.
        /// </summary>
        public int CallalorKhid { get; set; }

        /// <summary>
        /// Matched against CallalorHysj.CallalorYh in getSql; that join supplies CallalorKhlxrxm
        /// and CallalorKhlxrsj.
        /// </summary>
        public string CallalorKhlxr { get; set; }

        public string CallalorHtfl { get; set; }

        public string CallalorHtmc { get; set; }

        public string CallalorHtbh { get; set; }

        /// <summary>
        /// After getDataRow this holds yyyy-MM-dd text, and the query trims it to ten characters on
        /// the SQLite branch as well.
        /// </summary>
        public string CallalorQdrq { get; set; }

        public string CallalorKhqdr { get; set; }

        public string CallalorWfqdr { get; set; }

        /// <summary>
        /// After getDataRow this holds yyyy-MM-dd, or "" when the column was empty or whitespace;
        /// CallalorDqrq follows the same rule.
        /// </summary>
        public string CallalorSxrq { get; set; }

        public string CallalorDqrq { get; set; }

        /// <summary>
        /// The four amount fields are read through AldaRaGetDoubleAll both from rows and from
        /// request input.
        /// </summary>
        public double CallalorHtje { get; set; }

        public double CallalorYsje { get; set; }

        public double CallalorZqje { get; set; }

        public double CallalorDssk { get; set; }

        public string CallalorHtfj { get; set; }

        public string CallalorHtbj { get; set; }

        /// <summary>
        /// getSql turns this value into a BeltedorHtzt member name for CallalorHtztm; a value with
        /// no matching member gets the CASE else label.
        /// </summary>
        public int CallalorHtzt { get; set; }

        /// <summary>
        /// Matched against CallalorGlcy.admin to fetch CallalorShrxm and CallalorShrdh;
        /// CallalorLrry joins the same table under a second alias.
        /// </summary>
        public string CallalorShry { get; set; }

        /// <summary>
        /// getDataRow reformats this to yyyy-MM-dd HH:mm:ss only when its trimmed text is longer
        /// than four characters.
        /// </summary>
        public string CallalorShsj { get; set; }

        public string CallalorLrry { get; set; }

        public string CallalorLrsj { get; set; }

        /// <summary>
        /// Mapped to a BeltedorXqzt member name in CallalorXqztm the same way CallalorHtzt is
        /// mapped.
        /// </summary>
        public int CallalorXqzt { get; set; }

        /// <summary>
        /// From here on the properties hold values the query derives or takes from joined tables,
        /// not columns of CallalorKhht itself.
        /// </summary>
        public string CallalorKhmc { get; set; }

        public string CallalorHtztm { get; set; }

        public string CallalorKhlxrxm { get; set; }

        public string CallalorKhlxrsj { get; set; }

        public string CallalorShrxm { get; set; }

        public string CallalorShrdh { get; set; }

        public string CallalorLrrxm { get; set; }

        public string CallalorLrrdh { get; set; }

        public string CallalorXqztm { get; set; }

        /// <summary>
        /// Strings start as "" and numbers as 0, so a fresh object, or one that setValue finds no
        /// row for, has no null strings; the two status fields start at 1.
        /// </summary>
        public BeltedorEnCallalorKhht()
        {
            this.CallalorHtid = 0;
            this.CallalorKhid = 0;
            this.CallalorKhlxr = "";
            this.CallalorHtfl = "";
            this.CallalorHtmc = "";
            this.CallalorHtbh = "";
            this.CallalorQdrq = "";
            this.CallalorKhqdr = "";
            this.CallalorWfqdr = "";
            this.CallalorSxrq = "";
            this.CallalorDqrq = "";
            this.CallalorHtje = 0.0;
            this.CallalorYsje = 0.0;
            this.CallalorZqje = 0.0;
            this.CallalorDssk = 0.0;
            this.CallalorHtfj = "";
            this.CallalorHtbj = "";
            this.CallalorHtzt = 1;
            this.CallalorShry = "";
            this.CallalorShsj = "";
            this.CallalorLrry = "";
            this.CallalorLrsj = "";
            this.CallalorXqzt = 1;
            this.CallalorKhmc = "";
            this.CallalorHtztm = "";
            this.CallalorXqztm = "";
            this.CallalorKhlxrxm = "";
            this.CallalorKhlxrsj = "";
            this.CallalorShrxm = "";
            this.CallalorShrdh = "";
            this.CallalorLrrxm = "";
            this.CallalorLrrdh = "";
        }

        /// <summary>
        /// strCondition is appended verbatim after the outer alias and inside the SQLite count
        /// subquery, so it must be a full clause such as " where CallalorHtid=5"; the empty default
        /// returns every joined row.
        /// </summary>
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            var sb = new StringBuilder();
            // For each BeltedorHtzt value this emits "when ht.CallalorHtzt=n then 'Name'", so
            // adding an enum member changes the labels the query returns without touching SQL.
            sb.Append(" case ");
            foreach (int num in Enum.GetValues(typeof(BeltedorHtzt)))
            {
                sb.Append(" when ht.CallalorHtzt=" + num.ToString() + " then '" + Enum.GetName(typeof(BeltedorHtzt), num) + "' ");
            }
            // The else branch covers stored values with no enum member, and SQL NULL, since NULL
            // matches no when clause.
            sb.Append(" else '未知' end ");
            var sb2 = new StringBuilder();
            sb2.Append(" case ");
            foreach (int num2 in Enum.GetValues(typeof(BeltedorXqzt)))
            {
                sb2.Append(" when ht.CallalorXqzt=" + num2.ToString() + " then '" + Enum.GetName(typeof(BeltedorXqzt), num2) + "' ");
            }
            sb2.Append(" else '未知' end ");
            // Doubling single quotes keeps the values inside their SQL string literals, so a'b
            // becomes a''b; a null role or admin becomes an empty literal.
            string myRole = (Gh.GhCallalorBeltedor.BeltedorGetAdminRole ?? "").Replace("'", "''");
            string myAdmin = (Gh.GhCallalorBeltedor.Glcy.Admin ?? "").Replace("'", "''");
            // On the "3" branch the date columns pass through SQLite datetime with 'localtime' and
            // substr(1,10), leaving yyyy-MM-dd, while CallalorShsj keeps its time and CallalorLrsj
            // is only cast to text; the other branch returns the stored values. The left joins
            // keep rows with no matching customer, contact or admin, whose joined columns are then
            // null.
            string text = "\r\n            select\r\n             ht.CallalorHtid\r\n             ,ht.CallalorKhid\r\n             ,ht.CallalorKhlxr\r\n             ,ht.CallalorHtfl\r\n             ,ht.CallalorHtmc\r\n             ,ht.CallalorHtbh\r\n             ," + (Gh.AldaRaDataType.Equals("3") ? "cast(substr(datetime(ht.CallalorQdrq,'localtime'),1,10) as text)" : "ht.CallalorQdrq") + " CallalorQdrq\r\n             ,ht.CallalorKhqdr\r\n             ,ht.CallalorWfqdr\r\n             ," + (Gh.AldaRaDataType.Equals("3") ? "cast(substr(datetime(ht.CallalorSxrq,'localtime'),1,10) as text)" : "ht.CallalorSxrq") + " CallalorSxrq\r\n             ," + (Gh.AldaRaDataType.Equals("3") ? "cast(substr(datetime(ht.CallalorDqrq,'localtime'),1,10) as text)" : "ht.CallalorDqrq") + " CallalorDqrq\r\n             ,ht.CallalorHtje\r\n             ,ht.CallalorYsje\r\n             ,ht.CallalorZqje\r\n             ,ht.CallalorDssk\r\n             ,ht.CallalorHtfj\r\n             ,ht.CallalorHtbj\r\n             ,ht.CallalorHtzt\r\n             ,ht.CallalorShry\r\n             ," + (Gh.AldaRaDataType.Equals("3") ? "cast(datetime(ht.CallalorShsj,'localtime') as text)" : "ht.CallalorShsj") + " CallalorShsj\r\n             ,ht.CallalorLrry\r\n             ," + (Gh.AldaRaDataType.Equals("3") ? "cast(ht.CallalorLrsj as text)" : "ht.CallalorLrsj") + " CallalorLrsj\t\r\n             ,ht.CallalorXqzt\r\n             ," + sb.ToString() + " CallalorHtztm\r\n             ," + sb2.ToString() + " CallalorXqztm\r\n             ,kh.CallalorKhmc\r\n             ,lxr.CallalorXm CallalorKhlxrxm --客户联系人姓名\r\n             ,lxr.CallalorSj CallalorKhlxrsj --客户联系人手机\r\n             ,shr.admin_xm CallalorShrxm --审核人姓名\r\n             ,shr.Lxdh CallalorShrdh --审核人电话\r\n             ,lrr.admin_xm CallalorLrrxm --录入人姓名\r\n             ,lrr.Lxdh CallalorLrrdh --录入人电话\r\n             ,'" + myRole + "' MyRole --登录用户权限\r\n             ,'" + myAdmin + "' MyAdmin --登录用户ID\r\n             ,kh.CallalorGjr\r\n            from " + AllVar.SjkQz() + "CallalorKhht ht\r\n            left join " + AllVar.SjkQz() + "CallalorKhxx kh on ht.CallalorKhid=kh.CallalorKhid\r\n            left join " + AllVar.SjkQz() + "CallalorHysj lxr on lxr.CallalorYh=ht.CallalorKhlxr\r\n            left join " + AllVar.SjkQz() + "CallalorGlcy shr on shr.admin=ht.CallalorShry\r\n            left join " + AllVar.SjkQz() + "CallalorGlcy lrr on lrr.admin=ht.CallalorLrry\r\n            ";
            // Both branches number rows by descending CallalorHtid as column id. SQLite counts
            // filtered rows whose id is at least the current one. For ids 9, 7 and 4 this gives 1,
            // 2 and 3, matching ROW_NUMBER. strCondition is applied inside the count as well, so
            // the numbering follows the same filter as the outer rows.
            return "\r\n            select  \r\n            " + (Gh.AldaRaDataType.Equals("3") ? "\r\n            (SELECT COUNT(1) FROM (select * from (" + text + ")sqlite " + strCondition + ") b WHERE b.CallalorHtid >= allData.CallalorHtid)  --SQLITE\r\n            " : "\r\n            ROW_NUMBER() Over(order by CallalorHtid desc ) --MSSQL\r\n            ") + "\r\n            id,* from(" + text + ")allData\r\n            " + strCondition;
        }

        /// <summary>
        /// With the default 0 or any id not above zero, the method returns without querying and the
        /// object keeps its current values.
        /// </summary>
        public void setValue(GetBeltedor Gh, int beltedorHtid = 0)
        {
            if (beltedorHtid > 0)
            {
                // The id is an int, so only its digits enter the condition; the same condition
                // also restricts the SQLite row count.
                using (DataTable dataTable = AldaRaData.GetDataTable(getSql(Gh, " where CallalorHtid=" + beltedorHtid.ToString())))
                {
                    // When no row matches, the properties keep whatever they held before the call.
                    if (dataTable.Rows.Count > 0)
                    {
                        var row = dataTable.Rows[0];
                        getDataRow(row);
                    }
                }
            }
        }

        /// <summary>
        /// Every column named here must exist in Dr, since the DataRow indexer throws
        /// ArgumentException for an unknown name; rows from getSql satisfy this.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            this.CallalorHtid = AldaRaFun.AldaRaGetNum(Dr["CallalorHtid"]);
            this.CallalorKhid = AldaRaFun.AldaRaGetNum(Dr["CallalorKhid"]);
            this.CallalorKhlxr = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxr"]);
            this.CallalorHtfl = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtfl"]);
            this.CallalorHtmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtmc"]);
            this.CallalorHtbh = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtbh"]);
            this.CallalorQdrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorQdrq"]);
            // Reformatting drops any time part that the MSSQL branch returns. A value that doesn't
            // parse as a date throws FormatException, and so does the same step for Sxrq and Dqrq
            // when they are not empty, and for Lrsj.
            this.CallalorQdrq = Convert.ToDateTime(this.CallalorQdrq).ToString("yyyy-MM-dd");
            this.CallalorKhqdr = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhqdr"]);
            this.CallalorWfqdr = AldaRaFun.AldaRaObjectToString(Dr["CallalorWfqdr"]);
            string sxrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorSxrq"]);
            // Empty or whitespace text stays "" instead of reaching Convert.ToDateTime, unlike
            // CallalorQdrq above, which is converted unconditionally.
            this.CallalorSxrq = string.IsNullOrWhiteSpace(sxrq) ? "" : Convert.ToDateTime(sxrq).ToString("yyyy-MM-dd");
            string dqrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorDqrq"]);
            this.CallalorDqrq = string.IsNullOrWhiteSpace(dqrq) ? "" : Convert.ToDateTime(dqrq).ToString("yyyy-MM-dd");
            this.CallalorHtje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorHtje"]);
            this.CallalorYsje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorYsje"]);
            this.CallalorZqje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorZqje"]);
            this.CallalorDssk = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorDssk"]);
            this.CallalorHtfj = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtfj"]);
            this.CallalorHtbj = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtbj"]);
            this.CallalorHtzt = AldaRaFun.AldaRaGetNum(Dr["CallalorHtzt"]);
            this.CallalorShry = AldaRaFun.AldaRaObjectToString(Dr["CallalorShry"]);
            this.CallalorShsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorShsj"]);
            // Empty text and very short values skip the conversion and are kept as read.
            if (this.CallalorShsj.Trim().Length > 4)
            {
                this.CallalorShsj = Convert.ToDateTime(this.CallalorShsj).ToString("yyyy-MM-dd HH:mm:ss");
            }
            this.CallalorLrry = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrry"]);
            this.CallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
            // Unlike the date fields, this keeps the time of day, giving yyyy-MM-dd HH:mm:ss.
            this.CallalorLrsj = Convert.ToDateTime(this.CallalorLrsj).ToString("yyyy-MM-dd HH:mm:ss");
            this.CallalorXqzt = AldaRaFun.AldaRaGetNum(Dr["CallalorXqzt"]);
            this.CallalorKhmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhmc"]);
            this.CallalorHtztm = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtztm"]);
            this.CallalorKhlxrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrxm"]);
            this.CallalorKhlxrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrsj"]);
            this.CallalorShrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorShrxm"]);
            this.CallalorShrdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorShrdh"]);
            this.CallalorLrrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrxm"]);
            this.CallalorLrrdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrdh"]);
            // MyRole, MyAdmin, CallalorGjr and id are selected but not read here.
            this.CallalorXqztm = AldaRaFun.AldaRaObjectToString(Dr["CallalorXqztm"]);
        }

        /// <summary>
        /// Reads the same field names from request input; six text fields go through
        /// AldaRaRequestSubStr with 20 or 50 as its second argument and the rest through
        /// AldaRaRequest. Dates and times are kept as sent, and CallalorKhmc, CallalorHtztm and
        /// CallalorXqztm are not read, so they keep their previous values.
        /// </summary>
        public void requestValue()
        {
            this.CallalorHtid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHtid", 0));
            this.CallalorKhid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorKhid", 0));
            this.CallalorKhlxr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorKhlxr", 20, 0));
            this.CallalorHtfl = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorHtfl", 20, 0));
            this.CallalorHtmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorHtmc", 50, 0));
            this.CallalorHtbh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorHtbh", 50, 0));
            this.CallalorQdrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorQdrq", 0));
            this.CallalorKhqdr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorKhqdr", 20, 0));
            this.CallalorWfqdr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorWfqdr", 20, 0));
            this.CallalorSxrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSxrq", 0));
            this.CallalorDqrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDqrq", 0));
            this.CallalorHtje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorHtje", 0));
            this.CallalorYsje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorYsje", 0));
            this.CallalorZqje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorZqje", 0));
            this.CallalorDssk = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorDssk", 0));
            this.CallalorHtfj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorHtfj", 0));
            this.CallalorHtbj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorHtbj", 0));
            this.CallalorHtzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHtzt", 0));
            this.CallalorShry = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShry", 0));
            this.CallalorShsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShsj", 0));
            this.CallalorLrry = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrry", 0));
            this.CallalorLrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrsj", 0));
            this.CallalorXqzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorXqzt", 0));
            this.CallalorKhlxrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhlxrxm", 0));
            this.CallalorKhlxrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhlxrsj", 0));
            this.CallalorShrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShrxm", 0));
            this.CallalorShrdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShrdh", 0));
            this.CallalorLrrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrrxm", 0));
            this.CallalorLrrdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrrdh", 0));
        }
    }
}
