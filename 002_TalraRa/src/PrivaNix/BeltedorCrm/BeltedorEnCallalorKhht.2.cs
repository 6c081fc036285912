/*
 * Holds one customer contract record as flat properties and moves it between a web request, the
 * database and callers. getSql builds a select that joins the contract table to the customer,
 * contact and staff tables, and adds a status name plus the logged-in user's role and id. setValue
 * runs that select for one contract id and passes the first row to getDataRow, which fills every
 * property and reformats the date strings. requestValue fills the same properties from request
 * fields instead. The static setExpire changes the status of overdue contracts directly in the
 * table.
 */
using System;
using System.Data;

using TalraRa.BeltedorEnum.BeltedorOaEnum;

using FennoNor;
using AldaRaSub;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    public class BeltedorEnCallalorKhht //客户管理-合同管理
    {
        /// <summary>
        /// The two ids are ints, dates and times are strings, and the four amounts are doubles;
        /// getDataRow writes dates as yyyy-MM-dd and the review and entry times as yyyy-MM-dd
        /// HH:mm:ss.
        /// </summary>
        public int CallalorHtid { get; set; } //合同管理编号
        public int CallalorKhid { get; set; } //客户编号
        public string CallalorKhlxr { get; set; } //客户联系人
        public string CallalorHtfl { get; set; } //合同分类
        public string CallalorHtmc { get; set; } //合同名称
        public string CallalorHtbh { get; set; } //合同编号
        public string CallalorQdrq { get; set; } //签订日期 datetime
        public string CallalorKhqdr { get; set; } //客户签订人
        public string CallalorWfqdr { get; set; } //我方签订人
        public string CallalorSxrq { get; set; } //生效日期 datetime
        public string CallalorDqrq { get; set; } //到期日期 datetime
        public double CallalorHtje { get; set; } //合同金额 float
        public double CallalorYsje { get; set; } //已收金额 float
        public double CallalorZqje { get; set; } //占欠金额 float
        public double CallalorDssk { get; set; } //代收税款 float
        public string CallalorHtfj { get; set; } //合同附件
        public string CallalorHtbj { get; set; } //合同备忘
        public int CallalorHtzt { get; set; } //合同状态:审核状态
        public string CallalorShry { get; set; } //审核人员
        public string CallalorShsj { get; set; } //审核时间 datetime
        public string CallalorLrry { get; set; } //录入人员
        public string CallalorLrsj { get; set; } //录入时间 datetime
        /// <summary>
        /// The properties from here on are not columns of the contract table; they come from the
        /// joins and the status CASE in getSql, under the aliases used there.
        /// </summary>
        public string CallalorKhmc { get; set; }//客户名称
        public string CallalorHtztm { get; set; } //参数:合同状态名
        public string CallalorKhlxrxm { get; set; } //客户丽系人姓名
        public string CallalorKhlxrsj { get; set; } //客户丽系人手机
        public string CallalorShrxm { get; set; } //审核人姓名
        public string CallalorShrdh { get; set; } //审核人电话
        public string CallalorLrrxm { get; set; } //录入人姓名
        public string CallalorLrrdh { get; set; } //录入人电话

        /// <summary>
        /// Every string starts empty, every number at zero and the status at 2, so an object for
        /// which setValue finds no row still has no null strings.
        /// </summary>
        public BeltedorEnCallalorKhht()
        {
            #region BeltedorEnCallalorKhht
            CallalorHtid = 0;
            CallalorKhid = 0;
            CallalorKhlxr = "";
            CallalorHtfl = "";
            CallalorHtmc = "";
            CallalorHtbh = "";
            CallalorQdrq = ""; //签订日期 datetime
            CallalorKhqdr = "";
            CallalorWfqdr = "";
            CallalorSxrq = ""; //生效日期 datetime
            CallalorDqrq = ""; //到期日期 datetime
            CallalorHtje = 0; //合同金额 float
            CallalorYsje = 0; //已收金额 float
            CallalorZqje = 0; //占欠金额 float
            CallalorDssk = 0; //代收税款 float
            CallalorHtfj = "";
            CallalorHtbj = "";
            CallalorHtzt = 2; //合同状态:审核状态
            CallalorShry = "";
            CallalorShsj = ""; //审核时间 datetime
            CallalorLrry = "";
            CallalorLrsj = ""; //录入时间 datetime
            CallalorKhmc = "";
            CallalorHtztm = "";
            CallalorKhlxrxm = "";
            CallalorKhlxrsj = "";
            CallalorShrxm = "";
            CallalorShrdh = "";
            CallalorLrrxm = "";
            CallalorLrrdh = "";
            #endregion BeltedorEnCallalorKhht
        }
        /// <summary>
        /// Gh supplies the logged-in user's role and admin id, which become the constant columns
        /// MyRole and MyAdmin on every row; a null becomes an empty string, and each single quote
        /// is doubled so the value stays inside its SQL literal. strCondition is appended
        /// unchanged.
        /// </summary>
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            System.Text.StringBuilder Sb = new System.Text.StringBuilder();
            // Builds a SQL CASE that turns the numeric status into the member name of BeltedorShzt,
            // one WHEN per enum value, so the status name column follows the enum without a lookup
            // table. An unknown status yields ''.
            Sb.Append(" case ");
            // The loop casts each enum value to int, so an enum member with value 2 adds " when
            // ht.CallalorHtzt=2 then " followed by that member's name in quotes.
            foreach (int Var in Enum.GetValues(typeof(BeltedorShzt)))
            {
                Sb.Append(" when ht.CallalorHtzt=" + Var.ToString() + " then '" + Enum.GetName(typeof(BeltedorShzt), Var) + "' ");
            }
            Sb.Append(" else '' end ");
            // The inner select gathers the contract with its customer, contact, reviewer and entry
            // person through left joins, so a contract with no matching customer or person still
            // appears with nulls in those columns. The outer select numbers rows by contract id,
            // newest first, and strCondition is appended after the derived table AldaRaKhht,
            // so it must start with "where" or "order by" and may only use column names exposed by
            // the inner select.
            string strSql = @"
            select  ROW_NUMBER() Over(order by CallalorHtid desc ) id,* from(
            select
             ht.* 
             ," + Sb + @" CallalorHtztm
             ,kh.CallalorKhmc
             ,lxr.CallalorXm CallalorKhlxrxm --客户联系人姓名
             ,lxr.CallalorSj CallalorKhlxrsj --客户联系人手机
             ,shr.admin_xm CallalorShrxm --审核人姓名
             ,shr.Lxdh CallalorShrdh --审核人电话
             ,lrr.admin_xm CallalorLrrxm --录入人姓名
             ,lrr.Lxdh CallalorLrrdh --录入人电话
             ,'" + (Gh.GhCallalorBeltedor.BeltedorGetAdminRole ?? "").Replace("'", "''") + @"' MyRole --登录用户权限
             ,'" + (Gh.GhCallalorBeltedor.Glcy.Admin ?? "").Replace("'", "''") + @"' MyAdmin --登录用户ID
            from " + AllVar.SjkQz() + @"CallalorKhht ht
            left join " + AllVar.SjkQz() + @"CallalorKhxx kh on ht.CallalorKhid=kh.CallalorKhid
            left join " + AllVar.SjkQz() + @"CallalorHysj lxr on lxr.CallalorYh=ht.CallalorKhlxr
            left join " + AllVar.SjkQz() + @"CallalorGlcy shr on shr.admin=ht.CallalorShry
            left join " + AllVar.SjkQz() + @"CallalorGlcy lrr on lrr.admin=ht.CallalorLrry
            )AldaRaKhht
            " + strCondition;
            // Table names carry the prefix from AllVar.SjkQz(). Because the where clause is
            // applied before the select list, the outer id column numbers only the rows the
            // condition keeps, with 1 for the highest CallalorHtid.
            return strSql;
        }
        /// <summary>
        /// Loads one contract by id into this object by pairing getSql with getDataRow.
        /// </summary>
        public void setValue(GetBeltedor Gh, int beltedorHtid = 0)
        {
            // A zero or negative id skips the query and leaves every property as it was.
            if (beltedorHtid > 0)
            {
                string strSql = getSql(Gh, " where CallalorHtid=" + beltedorHtid.ToString());
                // The id is an int, so the where clause is built only from its digits; the using
                // block disposes the DataTable once the row has been copied.
                using (DataTable Dt = FennoNor.AldaRaData.GetDataTable(strSql))
                {
                    // When no contract has that id the properties stay unchanged; when the query
                    // returns several rows, only the first is read.
                    if (Dt.Rows.Count > 0)
                    {
                        DataRow Dr = Dt.Rows[0];
                        getDataRow(Dr);
                    }
                }
            }
        }
        /// <summary>
        /// Dr must carry every column named here, as rows from getSql do. The ids and status go
        /// through AldaRaGetNum, the amounts through AldaRaGetDoubleAll, and everything else
        /// through AldaRaObjectToString.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            CallalorHtid = AldaRaFun.AldaRaGetNum(Dr["CallalorHtid"]);
            CallalorKhid = AldaRaFun.AldaRaGetNum(Dr["CallalorKhid"]);
            CallalorKhlxr = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxr"]);
            CallalorHtfl = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtfl"]);
            CallalorHtmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtmc"]);
            CallalorHtbh = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtbh"]);
            CallalorQdrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorQdrq"]);
            // The signing date goes to Convert.ToDateTime with no empty check, so the row must
            // hold a parseable date here; only the date part is kept and the time of day is
            // dropped.
            CallalorQdrq = Convert.ToDateTime(CallalorQdrq).ToString("yyyy-MM-dd");
            CallalorKhqdr = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhqdr"]);
            CallalorWfqdr = AldaRaFun.AldaRaObjectToString(Dr["CallalorWfqdr"]);
            // The effective and due dates keep only the date part; an empty one stays empty.
            string sxrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorSxrq"]);
            CallalorSxrq = string.IsNullOrWhiteSpace(sxrq) ? "" : Convert.ToDateTime(sxrq).ToString("yyyy-MM-dd");
            string dqrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorDqrq"]);
            CallalorDqrq = string.IsNullOrWhiteSpace(dqrq) ? "" : Convert.ToDateTime(dqrq).ToString("yyyy-MM-dd");
            CallalorHtje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorHtje"]);
            CallalorYsje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorYsje"]);
            CallalorZqje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorZqje"]);
            CallalorDssk = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorDssk"]);
            CallalorHtfj = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtfj"]);
            CallalorHtbj = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtbj"]);
            CallalorHtzt = AldaRaFun.AldaRaGetNum(Dr["CallalorHtzt"]);
            CallalorShry = AldaRaFun.AldaRaObjectToString(Dr["CallalorShry"]);
            CallalorShsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorShsj"]);
            // The review time is reformatted only when its trimmed text is longer than four
            // characters, so an empty or very short value is kept exactly as read.
            if (CallalorShsj.Trim().Length > 4)
            {
                CallalorShsj = Convert.ToDateTime(CallalorShsj).ToString("yyyy-MM-dd HH:mm:ss");
            }
            CallalorLrry = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrry"]);
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
            // Like the signing date, the entry time goes straight to Convert.ToDateTime and must
            // parse; it keeps hours, minutes and seconds in 24-hour form.
            CallalorLrsj = Convert.ToDateTime(CallalorLrsj).ToString("yyyy-MM-dd HH:mm:ss");
            CallalorKhmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhmc"]);
            CallalorHtztm = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtztm"]);
            CallalorKhlxrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrxm"]);
            CallalorKhlxrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrsj"]);
            CallalorShrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorShrxm"]);
            CallalorShrdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorShrdh"]);
            CallalorLrrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrxm"]);
            CallalorLrrdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrdh"]);
        }
        /// <summary>
        /// Fills the properties from request fields that have the same names as the properties. No
        /// date reformatting happens here, so the date and time strings keep whatever format the
        /// request sent.
        /// </summary>
        public void requestValue()
        {
            // Both ids pass through AldaRaGetNum, the same helper getDataRow uses for database
            // values.
            CallalorHtid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHtid"));
            CallalorKhid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorKhid"));
            // Some text fields are read through AldaRaRequestSubStr with a per-field length of 20
            // or 50, while the others use AldaRaRequest with no length argument.
            CallalorKhlxr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorKhlxr", 20));
            CallalorHtfl = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorHtfl", 20));
            CallalorHtmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorHtmc", 50));
            CallalorHtbh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorHtbh", 50));
            CallalorQdrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorQdrq"));
            CallalorKhqdr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorKhqdr", 20));
            CallalorWfqdr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequestSubStr("CallalorWfqdr", 20));
            CallalorSxrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSxrq"));
            CallalorDqrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDqrq"));
            // The four amounts use AldaRaGetDoubleAll, as in getDataRow, so both paths convert
            // money the same way.
            CallalorHtje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorHtje"));
            CallalorYsje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorYsje"));
            CallalorZqje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorZqje"));
            CallalorDssk = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorDssk"));
            CallalorHtfj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorHtfj"));
            CallalorHtbj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorHtbj"));
            // A missing or non-numeric status is read through AldaRaGetNum like the ids,
            // rather than keeping the constructor default.
            CallalorHtzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHtzt"));
            CallalorShry = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShry"));
            CallalorShsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShsj"));
            CallalorLrry = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrry"));
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrsj"));
            // CallalorKhmc and CallalorHtztm are not read from the request, so they keep whatever
            // value they held before this call.
            CallalorKhlxrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhlxrxm"));
            CallalorKhlxrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhlxrsj"));
            CallalorShrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShrxm"));
            CallalorShrdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShrdh"));
            CallalorLrrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrrxm"));
            CallalorLrrdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrrdh"));
        }
        /// <summary>
        /// Needs no instance and reads no request, so it can run on its own before contracts are
        /// listed.
        /// </summary>
        public static void setExpire()
        {
            // Sets status 8 on each contract whose due date is earlier than the database server's
            // getdate() and whose status is not already 8, so a second run changes no rows that
            // the first run updated. A row with a null due date is never matched, because a
            // comparison with NULL is not true.
            string strSql = @"update " + AllVar.SjkQz() + @"CallalorKhht set CallalorHtzt=" + 8 + @" where CallalorDqrq<getdate() and CallalorHtzt<>" + 8;
            // The update runs through AldaRaData.ExecuteCmd, and nothing is returned to the
            // caller.
            AldaRaData.ExecuteCmd(strSql);
        }
    }
}
