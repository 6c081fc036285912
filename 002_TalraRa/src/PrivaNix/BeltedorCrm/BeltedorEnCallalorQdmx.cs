/*
 * Represents one signed-order line item together with its order, customer and entering-user
 * details, and moves it between the database, a request and SQL text. getSql builds a SELECT for
 * two dialects, chosen by whether AldaRaDataType is "3" (SQLite functions) or not (MSSQL
 * functions). setValue runs that query for one id and copies the first row into the instance
 * through getDataRow. requestValue fills the writable fields from request values. setInsertUpdate
 * queues an insert or update, adjusts the order's item count and product stock, runs the batch
 * once, and writes log entries only when that call returns more than zero.
 */
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using AldaRaSub;
using FennoNor;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    /// <summary>
    /// Holds one item's columns plus display values from joined tables. Only CallalorMxid and the
    /// fifteen columns in the insert statement are written back; CallalorMxlxm, CallalorQdxm,
    /// CallalorQdlsh, CallalorXdrq, CallalorJdrq, CallalorKhmc, CallalorLxdh and CallalorLrrxm are
    /// filled only by getDataRow and never saved.
    /// </summary>
    public class BeltedorEnCallalorQdmx
    {
        /// <summary>
        /// 明细ID
        /// </summary>
        public int CallalorMxid { get; set; }
        /// <summary>
        /// 明细名称
        /// </summary>
        public string CallalorMxmc { get; set; }
        /// <summary>
        /// 签单ID
        /// </summary>
        public int CallalorQdid { get; set; }
        /// <summary>
        /// 明细类型
        /// </summary>
        public int CallalorMxlx { get; set; }
        /// <summary>
        /// 所属ID
        /// </summary>
        public int CallalorSsid { get; set; }
        /// <summary>
        /// 明细型号
        /// </summary>
        public string CallalorMxxh { get; set; }
        /// <summary>
        /// 明细规格
        /// </summary>
        public string CallalorMxgg { get; set; }
        /// <summary>
        /// 明细单位
        /// </summary>
        public string CallalorMxdw { get; set; }
        /// <summary>
        /// 明细单价
        /// </summary>
        public double CallalorMxdj { get; set; }
        /// <summary>
        /// 购买数量
        /// </summary>
        public int CallalorGmsl { get; set; }
        /// <summary>
        /// 购买折扣
        /// </summary>
        public int CallalorGmzk { get; set; }
        /// <summary>
        /// 总金额
        /// </summary>
        public double CallalorZje { get; set; }
        /// <summary>
        /// 标记说明
        /// </summary>
        public string CallalorBjsm { get; set; }
        /// <summary>
        /// 录入人
        /// </summary>
        public string CallalorLrr { get; set; }
        /// <summary>
        /// 录入时间
        /// </summary>
        public string CallalorLrsj { get; set; }
        /// <summary>
        /// 计费日期
        /// </summary>
        public string CallalorJfrq { get; set; }
        /// <summary>
        /// 明细类型名
        /// </summary>
        public string CallalorMxlxm { get; set; }
        /// <summary>
        /// 签单项目
        /// </summary>
        public string CallalorQdxm { get; set; }
        /// <summary>
        /// 签单流水号
        /// </summary>
        public string CallalorQdlsh { get; set; }
        /// <summary>
        /// 下单日期
        /// </summary>
        public string CallalorXdrq { get; set; }
        /// <summary>
        /// 交单日期
        /// </summary>
        public string CallalorJdrq { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string CallalorKhmc { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string CallalorLxdh { get; set; }
        /// <summary>
        /// 录入人
        /// </summary>
        public string CallalorLrrxm { get; set; }
        /// <summary>
        /// Gives every field a non-null value, so string fields can be trimmed or concatenated
        /// without null checks. Numbers start at 0 and text at "", with two exceptions below.
        /// </summary>
        public BeltedorEnCallalorQdmx()
        {
            CallalorMxid = 0;
            CallalorMxmc = "";
            CallalorQdid = 0;
            CallalorMxlx = 0;
            CallalorSsid = 0;
            CallalorMxxh = "";
            CallalorMxgg = "";
            CallalorMxdw = "";
            CallalorMxdj = 0;
            CallalorGmsl = 0;
            // A new item starts with a discount value of 10 rather than 0. Nothing in this class
            // derives CallalorZje from it.
            CallalorGmzk = 10;
            CallalorZje = 0;
            CallalorBjsm = "";
            CallalorLrr = "";
            CallalorLrsj = "";
            // A new item gets today's date as yyyy-MM-dd, the same format getDataRow produces. An
            // item saved without setting a date is therefore charged today.
            CallalorJfrq = DateTime.Now.ToString("yyyy-MM-dd");
            CallalorMxlxm = "";
            CallalorQdxm = "";
            CallalorQdlsh = "";
            CallalorXdrq = "";
            CallalorJdrq = "";
            CallalorKhmc = "";
            CallalorLxdh = "";
            CallalorLrrxm = "";
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, for example
        /// it's becomes it''s. A null value becomes an empty string, so the literal is ''.
        /// </summary>
        private static string SqlText(string strValue)
        {
            return (strValue ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Returns SQL text only and runs nothing. strCondition is placed after the outer alias
        /// AldaRaData, so it must be a whole clause starting with where, as in setValue's " where
        /// CallalorMxid= 5". It can refer to joined and computed columns such as CallalorKhmc or
        /// CallalorMxlxm. An empty condition selects every item.
        /// </summary>
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            System.Text.StringBuilder sbMxlx = new System.Text.StringBuilder();
            sbMxlx.Append("case ");
            // Builds a CASE expression from every member of BeltedorQdmxlx, so adding an enum
            // member adds its name to CallalorMxlxm automatically. Values with no matching member
            // give ''.
            foreach (var itemEnum in Enum.GetValues(typeof(BeltedorQdmxlx)))
            {
                // For an enum member with value 2 this appends " when CallalorMxlx=2 then '<member
                // name>'". Each member becomes one WHEN branch, in the order Enum.GetValues
                // returns them.
                sbMxlx.Append(" when CallalorMxlx=" + ((int)itemEnum).ToString() + " then '" + Enum.GetName(typeof(BeltedorQdmxlx), itemEnum) + "'");
            }
            sbMxlx.Append(" else '' end ");
            // Joins the item to its order, customer and entering admin. Table names get the
            // AllVar.SjkQz() prefix. The left joins keep items whose order, customer or admin row
            // is missing; those columns come back null. Under SQLite, dates are cast to text, and
            // order dates go through datetime(...,'localtime') and keep their first 10 characters.
            // Otherwise, style 120 cut to varchar(10) gives yyyy-MM-dd. MyRole and MyAdmin place
            // the current user's role and id into every row as constant strings.
            string strMysql = @"
             select 
             mx.CallalorMxid
             ,mx.CallalorMxmc
             ,mx.CallalorQdid
             ,mx.CallalorMxlx
             ,mx.CallalorSsid
             ,mx.CallalorMxxh
             ,mx.CallalorMxgg
             ,mx.CallalorMxdw
             ,mx.CallalorMxdj
             ,mx.CallalorGmsl
             ,mx.CallalorGmzk
             ,mx.CallalorZje
             ,mx.CallalorBjsm
             ," + (Gh.AldaRaDataType.Equals("3") ? " cast(mx.CallalorJfrq as text) " : " mx.CallalorJfrq ") + @" CallalorJfrq
             ,mx.CallalorLrr
             ," + (Gh.AldaRaDataType.Equals("3") ? " cast(mx.CallalorLrsj as text) " : " mx.CallalorLrsj ") + @" CallalorLrsj
             ," + sbMxlx.ToString() + @" CallalorMxlxm  --明细类型名
             ,qd.CallalorQdxm  --签单项目
             ,qd.CallalorQdlsh --签单流水号
             ," + (Gh.AldaRaDataType.Equals("3") ? "substr(datetime(qd.CallalorXdrq,'localtime'),1,10)" : "convert(varchar(10),qd.CallalorXdrq,120)") + @" CallalorXdrq  --下单日期
             ," + (Gh.AldaRaDataType.Equals("3") ? "substr(datetime(qd.CallalorJdrq,'localtime'),1,10)" : "convert(varchar(10),qd.CallalorJdrq,120)") + @" CallalorJdrq  --交单日期
             ,kh.CallalorKhmc  --客户名称
             ,kh.CallalorLxdh  --联系电话
             ,lr.Admin_xm CallalorLrrxm --录入人姓名
             ,'" + Gh.GhCallalorBeltedor.BeltedorGetAdminRole + @"' MyRole --登录用户权限
             ,'" + Gh.GhCallalorBeltedor.Glcy.Admin + @"' MyAdmin --登录用户ID
            from 
             " + AllVar.SjkQz() + @"CallalorQdmx mx
             left join " + AllVar.SjkQz() + @"CallalorKhqd qd on mx.CallalorQdid=qd.CallalorQdid
             left join " + AllVar.SjkQz() + @"CallalorKhxx kh on kh.CallalorKhid=qd.CallalorKhid
             left join " + AllVar.SjkQz() + @"CallalorGlcy lr on lr.admin=mx.CallalorLrr
             ";
            // The SQLite branch numbers each row by counting the filtered rows whose CallalorMxid
            // is greater than or equal to its own. This matches ROW_NUMBER ordered by CallalorMxid
            // descending: ids 3, 7 and 9 become 3, 2 and 1. strCondition is applied in both places
            // so the numbering covers only the filtered rows.
            string strSql = @"
             select 
            " + (Gh.AldaRaDataType.Equals("3") ? @"
             (SELECT COUNT(1) FROM (select * from (" + strMysql + ")sqlite " + strCondition + @") b WHERE b.CallalorMxid >= AldaRaData.CallalorMxid)  --SQLITE
           " : @"
            ROW_NUMBER() Over(order by CallalorMxid desc )  --MSSQL
            ") + @"
            id,* from(" + strMysql + @" )AldaRaData
             " + strCondition + @"
             ";
            // The outer query adds an id column before all inner columns. Callers that read the
            // row by column name, as getDataRow does, are not affected by it.
            return strSql;
        }

        /// <summary>
        /// Loads the item with the given id. If the id is zero or negative, or no row matches, the
        /// instance keeps its current values; for a new object these are the constructor defaults,
        /// so CallalorMxid stays 0.
        /// </summary>
        public void setValue(GetBeltedor Gh, int beltedorMxid = 0)
        {
            if (beltedorMxid > 0)
            {
                // The DataTable is disposed when the using block ends. The values are copied into
                // the properties before that.
                using (DataTable dt = AldaRaData.GetDataTable(getSql(Gh, " where CallalorMxid= " + beltedorMxid.ToString())))
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        // Only the first row is used. CallalorMxid is expected to identify one
                        // item.
                        getDataRow(dr);
                    }
                }
            }
        }

        /// <summary>
        /// Copies every column through the AldaRaFun converters. The row must contain all columns
        /// that getSql selects, including the joined ones, because DataRow's string indexer throws
        /// ArgumentException for a missing column. A row from another query therefore fails here.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            CallalorMxid = AldaRaFun.AldaRaGetNum(Dr["CallalorMxid"]);
            CallalorMxmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorMxmc"]);
            CallalorQdid = AldaRaFun.AldaRaGetNum(Dr["CallalorQdid"]);
            CallalorMxlx = AldaRaFun.AldaRaGetNum(Dr["CallalorMxlx"]);
            CallalorSsid = AldaRaFun.AldaRaGetNum(Dr["CallalorSsid"]);
            CallalorMxxh = AldaRaFun.AldaRaObjectToString(Dr["CallalorMxxh"]);
            CallalorMxgg = AldaRaFun.AldaRaObjectToString(Dr["CallalorMxgg"]);
            CallalorMxdw = AldaRaFun.AldaRaObjectToString(Dr["CallalorMxdw"]);
            CallalorMxdj = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorMxdj"]);
            CallalorGmsl = AldaRaFun.AldaRaGetNum(Dr["CallalorGmsl"]);
            CallalorGmzk = AldaRaFun.AldaRaGetNum(Dr["CallalorGmzk"]);
            CallalorZje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorZje"]);
            CallalorBjsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorBjsm"]);
            CallalorLrr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrr"]);
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
            // Only values longer than 5 characters after trimming are parsed; an empty or short
            // value is kept as it is. Convert.ToDateTime throws FormatException on text it cannot
            // parse. So a non-date string in this column stops the whole load.
            if (CallalorLrsj.Trim().Length > 5)
            {
                // An entry time before the year 2000, such as 1900-01-01, is replaced with the
                // current time. Any other value is reformatted to yyyy-MM-dd HH:mm:ss.
                if (Convert.ToDateTime(CallalorLrsj).Year < 2000)
                {
                    CallalorLrsj = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    CallalorLrsj = Convert.ToDateTime(CallalorLrsj).ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            CallalorJfrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorJfrq"]);
            if (CallalorJfrq.Trim().Length > 5)
            {
                // Charge dates keep only the date part, so 2023-04-05 13:20:00 becomes 2023-04-05.
                // The two order dates below follow the same rule.
                CallalorJfrq = Convert.ToDateTime(CallalorJfrq).ToString("yyyy-MM-dd");
            }
            CallalorMxlxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorMxlxm"]);
            CallalorQdxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorQdxm"]);
            CallalorQdlsh = AldaRaFun.AldaRaObjectToString(Dr["CallalorQdlsh"]);
            CallalorXdrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorXdrq"]);
            if (CallalorXdrq.Trim().Length > 5)
            {
                CallalorXdrq = Convert.ToDateTime(CallalorXdrq).ToString("yyyy-MM-dd");
            }
            CallalorJdrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorJdrq"]);
            if (CallalorJdrq.Trim().Length > 5)
            {
                CallalorJdrq = Convert.ToDateTime(CallalorJdrq).ToString("yyyy-MM-dd");
            }
            CallalorKhmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhmc"]);
            CallalorLxdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxdh"]);
            CallalorLrrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrxm"]);
        }

        /// <summary>
        /// Reads CallalorMxid and the fifteen saved columns from the request. The joined display
        /// fields keep their previous values. Unlike getDataRow, the dates are not parsed or
        /// reformatted here, so CallalorLrsj and CallalorJfrq are saved and compared exactly as
        /// sent. The CallalorMxid read here decides whether setInsertUpdate inserts or updates.
        /// </summary>
        public void requestValue()
        {
            CallalorMxid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMxid"));
            CallalorMxmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMxmc"));
            CallalorQdid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorQdid"));
            CallalorMxlx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMxlx"));
            CallalorSsid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSsid"));
            CallalorMxxh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMxxh"));
            CallalorMxgg = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMxgg"));
            CallalorMxdw = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMxdw"));
            CallalorMxdj = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorMxdj"));
            CallalorGmsl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorGmsl"));
            CallalorGmzk = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorGmzk"));
            CallalorZje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorZje"));
            CallalorBjsm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBjsm"));
            CallalorLrr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrr"));
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrsj"));
            CallalorJfrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorJfrq"));
        }

        /// <summary>
        /// Saves HeQdmx, not this instance. An item with CallalorMxid 0 is inserted only if
        /// CallalorQdid is above zero; any other item is updated. All statements are sent together
        /// in one ExecuteMoreCmd call, and its result is returned.
        /// </summary>
        public int setInsertUpdate(GetBeltedor Gh, BeltedorEnCallalorQdmx HeQdmx)
        {
            int iReturn = 0;
            List<string> lisSqlCmd = new List<string>();
            string strSqlCmd = "";
            string strWriteLog = "";
            string strCrmContent = "";
            BeltedorEnCallalorKhqd HeKhqd = new BeltedorEnCallalorKhqd();
            // The order is loaded only for its CallalorQdxm, which goes into the log text.
            HeKhqd.setValue(Gh, HeQdmx.CallalorQdid);
            HdhCrm.HdhEnCallalorCpdasj HeCpdasj = new HdhCrm.HdhEnCallalorCpdasj();
            if (HeQdmx.CallalorMxid.Equals(0))
            {
                if (HeQdmx.CallalorQdid > 0)
                {
                    // An identical new item, with the same entry time, name and CallalorSsid, is
                    // skipped. In that case no command is queued and nothing is logged.
                    strSqlCmd = "select count(1) from  " + AllVar.SjkQz() + "CallalorQdmx where CallalorLrsj='" + SqlText(HeQdmx.CallalorLrsj) + "'"
                             + @" and CallalorMxmc='" + SqlText(HeQdmx.CallalorMxmc) + "'"
                             + @" and CallalorSsid='" + HeQdmx.CallalorSsid.ToString() + @"'";
                    if (AldaRaData.CountCmd(strSqlCmd).Equals(0))
                    {
                        // The current user is recorded as the entering user on insert only. The
                        // update statement changes neither CallalorLrr nor CallalorLrsj.
                        HeQdmx.CallalorLrr = Gh.GhCallalorBeltedor.Glcy.Admin;
                        // CallalorMxid is left out of the column list, so the database assigns it.
                        // Every value is written as a quoted literal, numbers included. Numbers
                        // come from their default ToString() text.
                        strSqlCmd = @"
                        insert into " + AllVar.SjkQz() + @"CallalorQdmx(
                        CallalorMxmc,CallalorQdid,CallalorMxlx,CallalorSsid,CallalorMxxh,CallalorMxgg,CallalorMxdw,CallalorMxdj,CallalorGmsl,CallalorGmzk,CallalorZje,CallalorBjsm,CallalorLrr,CallalorLrsj,CallalorJfrq
                        )
                        values(
                        '" + SqlText(HeQdmx.CallalorMxmc) + @"','" + HeQdmx.CallalorQdid.ToString() + @"','" + HeQdmx.CallalorMxlx.ToString() + @"','" + HeQdmx.CallalorSsid.ToString() + @"','" + SqlText(HeQdmx.CallalorMxxh) + @"','" + SqlText(HeQdmx.CallalorMxgg) + @"','" + SqlText(HeQdmx.CallalorMxdw) + @"','" + HeQdmx.CallalorMxdj.ToString() + @"','" + HeQdmx.CallalorGmsl.ToString() + @"','" + HeQdmx.CallalorGmzk.ToString() + @"','" + HeQdmx.CallalorZje.ToString() + @"','" + SqlText(HeQdmx.CallalorBjsm) + @"','" + SqlText(HeQdmx.CallalorLrr) + @"','" + SqlText(HeQdmx.CallalorLrsj) + @"','" + SqlText(HeQdmx.CallalorJfrq) + @"'
                        )
                        ";
                        // The log text is built now but written only after ExecuteMoreCmd returns
                        // more than zero. If the batch fails, no log entry is written.
                        strWriteLog = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "在“" + HeKhqd.CallalorQdxm + "”签单中于" + DateTime.Now.ToString() + "增加了“" + HeQdmx.CallalorMxmc + "”签单明细信息";
                        lisSqlCmd.Add(strSqlCmd);
                        // The order's CallalorQdmxx is raised by one for each inserted item. It
                        // sits in the same batch as the insert, so both run in the one
                        // ExecuteMoreCmd call.
                        strSqlCmd = @"update " + AllVar.SjkQz() + @"CallalorKhqd set CallalorQdmxx=CallalorQdmxx+1 where CallalorQdid=" + HeQdmx.CallalorQdid.ToString();
                        lisSqlCmd.Add(strSqlCmd);
                        // On insert, stock goes down only for a 导入产品 item that has a CallalorSsid
                        // above zero. The edit branch does not check CallalorSsid.
                        if (HeQdmx.CallalorSsid > 0)
                        {
                            HeCpdasj.setValue(Gh, HeQdmx.CallalorSsid);
                            if (HeQdmx.CallalorMxlx == ((int)BeltedorQdmxlx.产品档案))
                            {
                                // Subtracts the bought quantity from CallalorKcsl of the product
                                // whose CallalorCpid equals CallalorSsid. For example, quantity 3
                                // of product 12 gives "CallalorKcsl=CallalorKcsl-3 where
                                // CallalorCpid=12".
                                strSqlCmd = @"update " + AllVar.SjkQz() + @"CallalorCpdasj set CallalorKcsl=CallalorKcsl-" + HeQdmx.CallalorGmsl.ToString() + @" where CallalorCpid=" + HeQdmx.CallalorSsid.ToString();
                                lisSqlCmd.Add(strSqlCmd);
                                // Plain assignment is enough here, since nothing else has been
                                // added yet. The edit branch appends with a leading "|" so that
                                // each stock change becomes its own log entry.
                                strCrmContent = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "在" + DateTime.Now.ToString() + "增加了签单“" + HeQdmx.CallalorQdxm + "”原产品档案减少了" + HeQdmx.CallalorGmsl.ToString() + "份";
                            }
                        }
                    }
                }
            }
            else
            {
                // The stored row is read before the update, so old and new type, product and
                // quantity can be compared. Every stock change below comes from that difference.
                // If the id has no row, the old values are the defaults: type 0, order 0 and
                // quantity 0.
                BeltedorEnCallalorQdmx HeQdmxOld = new BeltedorEnCallalorQdmx();
                HeQdmxOld.setValue(Gh, HeQdmx.CallalorMxid);
                strSqlCmd = @"
                update " + AllVar.SjkQz() + @"CallalorQdmx set
                CallalorMxmc='" + SqlText(HeQdmx.CallalorMxmc) + @"'
                ,CallalorQdid='" + HeQdmx.CallalorQdid.ToString() + @"'
                ,CallalorMxlx='" + HeQdmx.CallalorMxlx.ToString() + @"'
                ,CallalorSsid='" + HeQdmx.CallalorSsid.ToString() + @"'
                ,CallalorMxxh='" + SqlText(HeQdmx.CallalorMxxh) + @"'
                ,CallalorMxgg='" + SqlText(HeQdmx.CallalorMxgg) + @"'
                ,CallalorMxdw='" + SqlText(HeQdmx.CallalorMxdw) + @"'
                ,CallalorMxdj='" + HeQdmx.CallalorMxdj.ToString() + @"'
                ,CallalorGmsl='" + HeQdmx.CallalorGmsl.ToString() + @"'
                ,CallalorGmzk='" + HeQdmx.CallalorGmzk.ToString() + @"'
                ,CallalorZje='" + HeQdmx.CallalorZje.ToString() + @"'
                ,CallalorBjsm='" + SqlText(HeQdmx.CallalorBjsm) + @"'
                ,CallalorJfrq='" + SqlText(HeQdmx.CallalorJfrq) + @"'
                where CallalorMxid=" + HeQdmx.CallalorMxid.ToString() + @"
                ";
                strWriteLog = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "在“" + HeKhqd.CallalorQdxm + "”签单中于" + DateTime.Now.ToString() + "修改了“" + HeQdmx.CallalorMxmc + "”签单明细信息";
                lisSqlCmd.Add(strSqlCmd);
                // When the type changes, an old product item gives back its whole old quantity to
                // its old product. A new product item then takes its whole new quantity from its
                // new product. For example, turning a product item of quantity 4 into another type
                // adds 4 back to that product.
                if (HeQdmx.CallalorMxlx != HeQdmxOld.CallalorMxlx)
                {
                    if (HeQdmxOld.CallalorMxlx == ((int)BeltedorQdmxlx.产品档案))
                    {
                        strSqlCmd = @"update " + AllVar.SjkQz() + @"CallalorCpdasj set CallalorKcsl=CallalorKcsl+" + HeQdmxOld.CallalorGmsl.ToString() + @" where CallalorCpid=" + HeQdmxOld.CallalorSsid.ToString();
                        lisSqlCmd.Add(strSqlCmd);
                        strCrmContent += "|" + Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "在" + DateTime.Now.ToString() + "修改了签单“" + HeQdmx.CallalorQdxm + "”由于导入产品做了修改" + HeQdmxOld.CallalorMxmc + "增加了" + HeQdmxOld.CallalorGmsl.ToString() + "份";

                    }
                    if (HeQdmx.CallalorMxlx == ((int)BeltedorQdmxlx.产品档案))
                    {
                        strSqlCmd = @"update " + AllVar.SjkQz() + @"CallalorCpdasj set CallalorKcsl=CallalorKcsl-" + HeQdmx.CallalorGmsl.ToString() + @" where CallalorCpid=" + HeQdmx.CallalorSsid.ToString();
                        lisSqlCmd.Add(strSqlCmd);
                        strCrmContent += "|" + Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "在" + DateTime.Now.ToString() + "修改了签单“" + HeQdmx.CallalorQdxm + "”由于导入产品做了修改" + HeQdmx.CallalorMxmc + "减少了" + HeQdmx.CallalorGmsl.ToString() + "份";
                    }
                }
                else
                {
                    // The type has not changed, so stock moves only for product items. If the
                    // product changed, the old product gets its whole old quantity back and the
                    // new one loses the whole new quantity. If only the quantity changed, the
                    // difference is applied to the same product. When neither changed, no stock
                    // command is queued.
                    if (HeQdmx.CallalorMxlx == ((int)BeltedorQdmxlx.产品档案))
                    {
                        if (HeQdmx.CallalorSsid != HeQdmxOld.CallalorSsid)
                        {
                            strSqlCmd = @"update " + AllVar.SjkQz() + @"CallalorCpdasj set CallalorKcsl=CallalorKcsl+" + HeQdmxOld.CallalorGmsl.ToString() + @" where CallalorCpid=" + HeQdmxOld.CallalorSsid.ToString();
                            lisSqlCmd.Add(strSqlCmd);
                            strCrmContent += "|" + Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "在" + DateTime.Now.ToString() + "修改了签单“" + HeQdmx.CallalorQdxm + "”由于导入产品做了修改" + HeQdmxOld.CallalorMxmc + "增加了" + HeQdmxOld.CallalorGmsl.ToString() + "份";
                            strSqlCmd = @"update " + AllVar.SjkQz() + @"CallalorCpdasj set CallalorKcsl=CallalorKcsl-" + HeQdmx.CallalorGmsl.ToString() + @" where CallalorCpid=" + HeQdmx.CallalorSsid.ToString();
                            lisSqlCmd.Add(strSqlCmd);
                            strCrmContent += "|" + Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "在" + DateTime.Now.ToString() + "修改了签单“" + HeQdmx.CallalorQdxm + "”由于导入产品做了修改" + HeQdmx.CallalorMxmc + "减少了" + HeQdmx.CallalorGmsl.ToString() + "份";
                        }
                        else if (HeQdmx.CallalorGmsl != HeQdmxOld.CallalorGmsl)
                        {
                            int iG = 0;
                            // Only the difference moves. Going from 5 to 8 subtracts 3 from stock,
                            // and going from 8 to 5 adds 3 back.
                            if (HeQdmx.CallalorGmsl > HeQdmxOld.CallalorGmsl)
                            {
                                iG = HeQdmx.CallalorGmsl - HeQdmxOld.CallalorGmsl;
                                strSqlCmd = @"update " + AllVar.SjkQz() + @"CallalorCpdasj set CallalorKcsl=CallalorKcsl-" + iG.ToString() + @" where CallalorCpid=" + HeQdmx.CallalorSsid.ToString();
                                lisSqlCmd.Add(strSqlCmd);
                                strCrmContent += "|" + Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "在" + DateTime.Now.ToString() + "修改了“" + HeQdmx.CallalorQdxm + "”中" + HeQdmx.CallalorMxmc + "的数量出库增加减库存" + iG.ToString() + HeQdmx.CallalorMxdw;
                            }
                            else
                            {
                                iG = HeQdmxOld.CallalorGmsl - HeQdmx.CallalorGmsl;
                                strSqlCmd = @"update " + AllVar.SjkQz() + @"CallalorCpdasj set CallalorKcsl=CallalorKcsl+" + iG.ToString() + @" where CallalorCpid=" + HeQdmx.CallalorSsid.ToString();
                                lisSqlCmd.Add(strSqlCmd);
                                strCrmContent += "|" + Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "在" + DateTime.Now.ToString() + "修改了“" + HeQdmx.CallalorQdxm + "”中" + HeQdmx.CallalorMxmc + "的数量出库减少加库存" + iG.ToString() + HeQdmx.CallalorMxdw;
                            }
                        }
                    }
                }
                // These two updates run on every edit. They move one count from the old order to
                // the new one. When the order is unchanged, the -1 and +1 hit the same row and
                // cancel out.
                strSqlCmd = @"update " + AllVar.SjkQz() + @"CallalorKhqd set CallalorQdmxx=CallalorQdmxx-1 where CallalorQdid=" + HeQdmxOld.CallalorQdid.ToString();
                lisSqlCmd.Add(strSqlCmd);
                strSqlCmd = @"update " + AllVar.SjkQz() + @"CallalorKhqd set CallalorQdmxx=CallalorQdmxx+1 where CallalorQdid=" + HeQdmx.CallalorQdid.ToString();
                lisSqlCmd.Add(strSqlCmd);
            }
            // All queued statements, the item change plus any count and stock updates, go to
            // ExecuteMoreCmd in one call. Logs are written only when it returns a value above
            // zero.
            if (lisSqlCmd != null)
            {
                iReturn = AldaRaData.ExecuteMoreCmd(lisSqlCmd);
                if (iReturn > 0)
                {
                    BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorEnum.BeltedorMainEnum.BeltedorLogType.签单明细).ToString(), strWriteLog,"","0");
                    // strCrmContent is split on '|'. In the edit branch the text starts with "|",
                    // so the first piece is empty and the length check above 10 skips it. Each
                    // remaining piece is written as a separate product log entry.
                    for (int j = 0; j < strCrmContent.Split('|').Length; j++)
                    {
                        if (strCrmContent.Split('|')[j].Trim().Length > 10)
                        {
                            BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorEnum.BeltedorMainEnum.BeltedorLogType.产品档案).ToString(), strCrmContent.Split('|')[j],"","0");
                        }
                    }
                }
            }
            // The result is passed back as ExecuteMoreCmd returned it. Callers can test it for
            // more than zero, as the logging step above does.
            return iReturn;
        }
    }
}
