/*
 * Finance entry entity, covering both income and expense. requestValue fills it from a posted
 * form, setValue loads one row through getSql, and setInsertUpdate writes it back. When an income
 * entry first reaches audited status, setInsertUpdate adds its amount to the linked CallalorKhxx,
 * CallalorKhht, CallalorKhqd and CallalorKhsh rows. getSql builds one query that joins those
 * tables, turns status and type codes into text and numbers the rows, and getDataRow depends on
 * its column aliases. The private strSql field is overwritten by each method that runs SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FennoNor;
using AldaRaSub;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    // 财务收支-实体
    public class BeltedorEnCallalorCwsz
    {
        // ---属性
        public int CallalorCwid { get; set; } // 自动编号
        /// <summary>
        /// These ids link to CallalorKhht, CallalorKhqd and CallalorKhsh rows (CallalorKhid links
        /// CallalorKhxx); 0 means no link, and audit then skips that table.
        /// </summary>
        public int CallalorKhid { get; set; } // 所属客户
        public int CallalorHtid { get; set; } // 所属合同
        public int CallalorQdid { get; set; } // 所属签单
        public int CallalorShid { get; set; } // 所属售后
        public string CallalorKhlxr { get; set; } // 客户联系人
        /// <summary>
        /// 1 is income and 2 is expense; only type 1 changes balances when audited.
        /// </summary>
        public int CallalorSzlx { get; set; } // 收支类型
        /// <summary>
        /// 1 is pending, 2 is done and 3 is audited, as in the CASE of getSql; moving to 3 sets the
        /// auditor in setInsertUpdate.
        /// </summary>
        public int CallalorSzzt { get; set; } // 收支状态
        public string CallalorSzdh { get; set; } // 收支单号
        /// <summary>
        /// Dates are kept as strings. requestValue and setInsertUpdate replace 'T' with a space, so
        /// a yyyy-MM-ddTHH:mm value is stored as yyyy-MM-dd HH:mm.
        /// </summary>
        public string CallalorSzrq { get; set; } // 收支日期
        public string CallalorDclrq { get; set; } // 待处理日期
        public string CallalorSzlb { get; set; } // 收支类别
        public string CallalorSzmc { get; set; } // 收支名称
        public double CallalorSzje { get; set; } // 收支金额
        public string CallalorSzfs { get; set; } // 收支方式
        public string CallalorSzbj { get; set; } // 收支备注
        public string CallalorGjr { get; set; } // 跟进人ID
        public string CallalorGjrxm { get; set; } // 跟进人
        public string CallalorLrr { get; set; } // 录入人ID
        public string CallalorLrrxm { get; set; } // 录入人员
        public string CallalorLrsj { get; set; } // 录入时间
        public string CallalorShr { get; set; } // 审核人ID
        public string CallalorShrxm { get; set; } // 审核人
        public string CallalorShsj { get; set; } // 审核时间
        /// <summary>
        /// This field and the ones below come only from getSql's joins and CASE texts;
        /// setInsertUpdate never writes them.
        /// </summary>
        public string CallalorSzztm { get; set; } // 收支状态
        public string CallalorSzlxm { get; set; } // 收支类型
        public string CallalorShfwxm { get; set; } // 售后服务项目
        public string CallalorKhmc { get; set; } // 客户名称
        public string CallalorHtmc { get; set; } // 合同名称
        public string CallalorHtbh { get; set; } // 合同编号
        public string CallalorQdxm { get; set; } // 签单项目
        public string CallalorQdlsh { get; set; } // 签单流水号
        public string CallalorKhlxrxm { get; set; } // 客户联系人

        // 构造属性
        public BeltedorEnCallalorCwsz()
        {
            // Every string starts empty and every number at zero. setInsertUpdate relies on this
            // when it tests Length and calls Replace, and when it compares against
            // old.CallalorSzzt.
            CallalorCwid = 0;
            CallalorKhid = 0;
            CallalorHtid = 0;
            CallalorQdid = 0;
            CallalorShid = 0;
            CallalorKhlxr = "";
            CallalorSzlx = 0;
            CallalorSzzt = 0;
            CallalorSzdh = "";
            CallalorSzrq = "";
            CallalorDclrq = "";
            CallalorSzlb = "";
            CallalorSzmc = "";
            CallalorSzje = 0.0;
            CallalorSzfs = "";
            CallalorSzbj = "";
            CallalorGjr = "";
            CallalorGjrxm = "";
            CallalorLrr = "";
            CallalorLrrxm = "";
            CallalorLrsj = "";
            CallalorShr = "";
            CallalorShrxm = "";
            CallalorShsj = "";
            CallalorSzztm = "";
            CallalorSzlxm = "";
            CallalorShfwxm = "";
            CallalorKhmc = "";
            CallalorHtmc = "";
            CallalorHtbh = "";
            CallalorQdxm = "";
            CallalorQdlsh = "";
            CallalorKhlxrxm = "";
        }
        /// <summary>
        /// Overwritten by setValue, setInsertUpdate and delRecord, each of which builds its own
        /// statement here.
        /// </summary>
        private string strSql; //sql语句

        // 登录用户的权限代号：只留由字母、数字、下划线组成的代号（返回的 sql 里不放别的值）
        internal static string BeltedorGetAdminRoleCode(string role)
        {
            // Splits on commas and keeps a code only if it is non-empty and made of ASCII letters,
            // digits or '_': "a1,b-2,,c_3" gives "a1,c_3".
            string codes = "";
            foreach (string code in (role ?? "").Split(','))
            {
                bool ok = code.Length > 0;
                foreach (char ch in code)
                {
                    // char.IsLetterOrDigit also accepts non-ASCII letters, so the ch >= 128 test
                    // is what limits codes to ASCII.
                    if (ch >= 128 || !(char.IsLetterOrDigit(ch) || ch == '_'))
                    {
                        ok = false;
                    }
                }
                if (ok)
                {
                    codes += (codes.Length > 0 ? "," : "") + code;
                }
            }
            return codes;
        }

        // 校验字段名
        private static bool IsFieldName(string field)
        {
            // Unlike the role check, this allows any Unicode letter or digit, but still no spaces,
            // quotes or operators, because delRecord puts the name straight into SQL.
            return !string.IsNullOrEmpty(field) && field.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        // 返回sql（带行号 id，strCondition 以 where 开头）
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            // The inner query returns every stored column plus joined names, status text, the role
            // codes as the literal MyRole, and MyAdmin read from the current CallalorGlcy row.
            // Left joins keep entries without links, with nulls in the joined columns. For data
            // type "3", date columns are cast to text and re-aliased to their own names, so
            // getDataRow reads the same names on both databases. Each -- comment ends at a line
            // break the verbatim string keeps, so joining these lines would comment out the rest.
            string strSqlArr = @"
            select
            cw.CallalorCwid --自动编号
            ,cw.CallalorKhid --所属客户
            ,cw.CallalorHtid --所属合同
            ,cw.CallalorQdid --所属签单
            ,cw.CallalorShid --所属售后
            ,cw.CallalorKhlxr --客户联系人
            ,cw.CallalorSzlx --收支类型
            ,cw.CallalorSzzt --收支状态
            ,cw.CallalorSzdh --收支单号
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(cw.CallalorSzrq as text) CallalorSzrq" : "cw.CallalorSzrq") + @" --收支日期
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(cw.CallalorDclrq as text) CallalorDclrq" : "cw.CallalorDclrq") + @" --待处理日期
            ,cw.CallalorSzlb --收支类别
            ,cw.CallalorSzmc --收支名称
            ,cw.CallalorSzje --收支金额
            ,cw.CallalorSzfs --收支方式
            ,cw.CallalorSzbj --收支备注
            ,cw.CallalorGjr --跟进人ID
            ,cw.CallalorGjrxm --跟进人
            ,cw.CallalorLrr --录入人ID
            ,cw.CallalorLrrxm --录入人员
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(cw.CallalorLrsj as text) CallalorLrsj" : "cw.CallalorLrsj") + @" --录入时间
            ,cw.CallalorShr --审核人ID
            ,cw.CallalorShrxm --审核人
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(cw.CallalorShsj as text) CallalorShsj" : "cw.CallalorShsj") + @" --审核时间
            ,case cw.CallalorSzzt when 1 then '待收支' when 2 then '已收支' when 3 then '已审核' else '' end CallalorSzztm --收支状态
            ,case cw.CallalorSzlx when 1 then '收入' when 2 then '支出' else '' end CallalorSzlxm --收支类型
            ,sh.CallalorFgwt CallalorShfwxm --售后服务项目
            ,kh.CallalorKhmc CallalorKhmc --客户名称
            ,ht.CallalorHtmc CallalorHtmc --合同名称
            ,ht.CallalorHtbh CallalorHtbh --合同编号
            ,qd.CallalorQdxm CallalorQdxm --签单项目
            ,qd.CallalorQdlsh CallalorQdlsh --签单流水号
            ,hy.CallalorXm CallalorKhlxrxm --客户联系人
            ,'" + BeltedorGetAdminRoleCode(Gh.GhCallalorBeltedor.BeltedorGetAdminRole) + @"' MyRole --登录用户权限
            ,(select admin from " + AllVar.SjkQz() + @"CallalorGlcy where id=" + Gh.GhCallalorBeltedor.Glcy.Id + @") MyAdmin --登录用户ID
            from " + AllVar.SjkQz() + @"CallalorCwsz cw
            left join " + AllVar.SjkQz() + @"CallalorKhxx kh on cw.CallalorKhid=kh.CallalorKhid
            left join " + AllVar.SjkQz() + @"CallalorKhht ht on cw.CallalorHtid=ht.CallalorHtid
            left join " + AllVar.SjkQz() + @"CallalorKhqd qd on cw.CallalorQdid=qd.CallalorQdid
            left join " + AllVar.SjkQz() + @"CallalorKhsh sh on cw.CallalorShid=sh.CallalorShid
            left join " + AllVar.SjkQz() + @"CallalorHysj hy on cw.CallalorKhlxr=hy.CallalorYh
            ";
            // The outer query adds id. For data type "3", id counts the filtered rows whose
            // CallalorCwid is at least the current one, so ids 9, 7, 4 get 1, 2, 3. Otherwise
            // row_number() over CallalorCwid desc, computed after the where, gives the same
            // numbering. strCondition must begin with where and may use any inner alias. For "3"
            // it is repeated inside the count so that filtered-out rows are not numbered. Only the
            // "3" branch appends an order by.
            return @"
            select
            " + (Gh.AldaRaDataType.Equals("3") ? @"
            (SELECT COUNT(1) FROM (select * from (" + strSqlArr + ")sqlite " + strCondition + @" ) b WHERE b.CallalorCwid >= AllRows.CallalorCwid)  --SQLITE
            " : @"
            row_number() over(order by CallalorCwid desc) --MSSQL
            ") + @"
            id,* from (" + strSqlArr + @")AllRows
            " + strCondition + (Gh.AldaRaDataType.Equals("3") ? " order by CallalorCwid desc " : "");
        }

        // 获取参数
        public void requestValue()
        {
            // Integer fields go through AldaRaGetNum and the amount through AldaRaGetDoubleAll;
            // the joined display fields are not read from the request.
            CallalorCwid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCwid"));
            CallalorKhid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorKhid"));
            CallalorHtid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHtid"));
            CallalorQdid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorQdid"));
            CallalorShid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorShid"));
            CallalorKhlxr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhlxr"));
            CallalorSzlx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSzlx"));
            CallalorSzzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSzzt"));
            CallalorSzdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSzdh"));
            // The four date fields get 'T' replaced by a space.
            CallalorSzrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSzrq")).Replace("T", " ");
            CallalorDclrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDclrq")).Replace("T", " ");
            CallalorSzlb = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSzlb"));
            CallalorSzmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSzmc"));
            CallalorSzje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorSzje"));
            CallalorSzfs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSzfs"));
            CallalorSzbj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSzbj"));
            CallalorGjr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGjr"));
            CallalorGjrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGjrxm"));
            CallalorLrr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrr"));
            CallalorLrrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrrxm"));
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrsj")).Replace("T", " ");
            CallalorShr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShr"));
            CallalorShrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShrxm"));
            CallalorShsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShsj")).Replace("T", " ");
        }

        // 根据编号读取实体
        public void setValue(GetBeltedor Gh, int CallalorCwid)
        {
            // An id of zero or less, or an id with no row, leaves the entity unchanged.
            if (CallalorCwid > 0)
            {
                // Wrapping getSql lets the filter see the same aliases that getDataRow expects.
                strSql = @"select * from (" + getSql(Gh) + @")OneRow where CallalorCwid=@p0";
                using (DataTable dt = AldaRaData.GetDataTable(strSql, CallalorCwid))
                {
                    if (dt.Rows.Count > 0)
                    {
                        getDataRow(dt.Rows[0]);
                    }
                }
            }
        }

        // 设置实体数据
        public void getDataRow(DataRow Dr)
        {
            // Every column is read by name, so each alias used here must stay in getSql; DataRow
            // throws ArgumentException on a missing column.
            CallalorCwid = AldaRaFun.AldaRaGetNum(Dr["CallalorCwid"]);
            CallalorKhid = AldaRaFun.AldaRaGetNum(Dr["CallalorKhid"]);
            CallalorHtid = AldaRaFun.AldaRaGetNum(Dr["CallalorHtid"]);
            CallalorQdid = AldaRaFun.AldaRaGetNum(Dr["CallalorQdid"]);
            CallalorShid = AldaRaFun.AldaRaGetNum(Dr["CallalorShid"]);
            CallalorKhlxr = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxr"]);
            CallalorSzlx = AldaRaFun.AldaRaGetNum(Dr["CallalorSzlx"]);
            CallalorSzzt = AldaRaFun.AldaRaGetNum(Dr["CallalorSzzt"]);
            CallalorSzdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorSzdh"]);
            CallalorSzrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorSzrq"]);
            CallalorDclrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorDclrq"]);
            CallalorSzlb = AldaRaFun.AldaRaObjectToString(Dr["CallalorSzlb"]);
            CallalorSzmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorSzmc"]);
            CallalorSzje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorSzje"]);
            CallalorSzfs = AldaRaFun.AldaRaObjectToString(Dr["CallalorSzfs"]);
            CallalorSzbj = AldaRaFun.AldaRaObjectToString(Dr["CallalorSzbj"]);
            CallalorGjr = AldaRaFun.AldaRaObjectToString(Dr["CallalorGjr"]);
            CallalorGjrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorGjrxm"]);
            CallalorLrr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrr"]);
            CallalorLrrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrxm"]);
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
            CallalorShr = AldaRaFun.AldaRaObjectToString(Dr["CallalorShr"]);
            CallalorShrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorShrxm"]);
            CallalorShsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorShsj"]);
            CallalorSzztm = AldaRaFun.AldaRaObjectToString(Dr["CallalorSzztm"]);
            CallalorSzlxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorSzlxm"]);
            CallalorShfwxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorShfwxm"]);
            CallalorKhmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhmc"]);
            CallalorHtmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtmc"]);
            CallalorHtbh = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtbh"]);
            CallalorQdxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorQdxm"]);
            CallalorQdlsh = AldaRaFun.AldaRaObjectToString(Dr["CallalorQdlsh"]);
            CallalorKhlxrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrxm"]);
        }

        // 插入更新,返回影响行数; 已存在记录时返回0
        public int setInsertUpdate(GetBeltedor Gh, BeltedorEnCallalorCwsz e)
        {
            int ub = 0;
            // 录入人、审核人取当前管理员；收入改为已审核时记入客户、合同、签单、售后的已收款
            BeltedorEnCallalorCwsz old = new BeltedorEnCallalorCwsz();
            // For a new entry, old keeps its constructor defaults, so its status 0 makes a new
            // entry saved at status 3 count as a fresh audit.
            if (e.CallalorCwid > 0) { old.setValue(Gh, e.CallalorCwid); }
            // On edit, blank recorder or auditor fields take the stored values, so a form that
            // omits them does not wipe them.
            if (e.CallalorCwid > 0 && e.CallalorLrr.Length == 0) { e.CallalorLrr = old.CallalorLrr; e.CallalorLrrxm = old.CallalorLrrxm; e.CallalorLrsj = old.CallalorLrsj; }
            if (e.CallalorCwid > 0 && e.CallalorShr.Length == 0) { e.CallalorShr = old.CallalorShr; e.CallalorShrxm = old.CallalorShrxm; e.CallalorShsj = old.CallalorShsj; }
            // A new entry with no recorder gets the current admin, and the next step fills in the
            // time.
            if (e.CallalorCwid <= 0 && e.CallalorLrr.Length == 0) { e.CallalorLrr = Gh.GhCallalorBeltedor.Glcy.Admin; e.CallalorLrrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm; }
            if (e.CallalorLrsj.Length == 0) { e.CallalorLrsj = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }
            // Only the move into status 3 counts: saving an already audited entry again neither
            // changes the auditor nor adds the amount a second time.
            bool toAudit = e.CallalorSzzt == 3 && old.CallalorSzzt != 3;
            if (toAudit) { e.CallalorShr = Gh.GhCallalorBeltedor.Glcy.Admin; e.CallalorShrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm; e.CallalorShsj = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }
            // All four date strings must be non-null here; the constructor sets them to empty
            // strings.
            e.CallalorSzrq = e.CallalorSzrq.Replace("T", " ");
            e.CallalorDclrq = e.CallalorDclrq.Replace("T", " ");
            e.CallalorLrsj = e.CallalorLrsj.Replace("T", " ");
            e.CallalorShsj = e.CallalorShsj.Replace("T", " ");
            // Both statements use @p0 to @p22 in the order of values below, and the update adds
            // the id as @p23. A column change must be made in both statements and in values.
            if (e.CallalorCwid > 0)
            {
                strSql = "update " + AllVar.SjkQz() + "CallalorCwsz set "
                    + "CallalorKhid=@p0,CallalorHtid=@p1,CallalorQdid=@p2,CallalorShid=@p3,CallalorKhlxr=@p4,CallalorSzlx=@p5,CallalorSzzt=@p6,CallalorSzdh=@p7"
                    + ",CallalorSzrq=@p8,CallalorDclrq=@p9,CallalorSzlb=@p10,CallalorSzmc=@p11,CallalorSzje=@p12,CallalorSzfs=@p13,CallalorSzbj=@p14,CallalorGjr=@p15"
                    + ",CallalorGjrxm=@p16,CallalorLrr=@p17,CallalorLrrxm=@p18,CallalorLrsj=@p19,CallalorShr=@p20,CallalorShrxm=@p21,CallalorShsj=@p22"
                    + " where CallalorCwid=@p23";
            }
            else
            {
                strSql = "insert into " + AllVar.SjkQz() + "CallalorCwsz(CallalorKhid,CallalorHtid,CallalorQdid,CallalorShid,CallalorKhlxr,CallalorSzlx,CallalorSzzt,CallalorSzdh,CallalorSzrq,CallalorDclrq,CallalorSzlb,CallalorSzmc,CallalorSzje,CallalorSzfs,CallalorSzbj,CallalorGjr,CallalorGjrxm,CallalorLrr,CallalorLrrxm,CallalorLrsj,CallalorShr,CallalorShrxm,CallalorShsj)"
                    + "values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22)";
            }
            object[] values = { e.CallalorKhid, e.CallalorHtid, e.CallalorQdid, e.CallalorShid, e.CallalorKhlxr, e.CallalorSzlx, e.CallalorSzzt, e.CallalorSzdh,
                e.CallalorSzrq, e.CallalorDclrq, e.CallalorSzlb, e.CallalorSzmc, e.CallalorSzje, e.CallalorSzfs, e.CallalorSzbj, e.CallalorGjr,
                e.CallalorGjrxm, e.CallalorLrr, e.CallalorLrrxm, e.CallalorLrsj, e.CallalorShr, e.CallalorShrxm, e.CallalorShsj };
            // Returns the affected row count reported by ExecuteCmd.
            ub = AldaRaData.ExecuteCmd(strSql, e.CallalorCwid > 0 ? values.Concat(new object[] { e.CallalorCwid }).ToArray() : values);
            // Balances move only when the save changed a row, the entry newly reached status 3 and
            // it is income (type 1); expenses never touch them.
            if (ub > 0 && toAudit && e.CallalorSzlx == 1)
            {
                double je = e.CallalorSzje;
                List<KeyValuePair<string, object[]>> cmds = new List<KeyValuePair<string, object[]>>();
                // Example: an audited income of 500 linked to a CallalorKhht row adds 500 to
                // CallalorYsje and takes 500 from CallalorZqje. The amount is passed twice because
                // parameters are positional.
                if (e.CallalorKhid > 0) { cmds.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorKhxx set CallalorYsk=CallalorYsk+@p0 where CallalorKhid=@p1", new object[] { je, e.CallalorKhid })); }
                if (e.CallalorHtid > 0) { cmds.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorKhht set CallalorYsje=CallalorYsje+@p0,CallalorZqje=CallalorZqje-@p1 where CallalorHtid=@p2", new object[] { je, je, e.CallalorHtid })); }
                if (e.CallalorQdid > 0) { cmds.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorKhqd set CallalorYsje=CallalorYsje+@p0,CallalorZqje=CallalorZqje-@p1 where CallalorQdid=@p2", new object[] { je, je, e.CallalorQdid })); }
                if (e.CallalorShid > 0) { cmds.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorKhsh set CallalorYsje=CallalorYsje+@p0 where CallalorShid=@p1", new object[] { je, e.CallalorShid })); }
                // These updates run after the main save, as a separate batch through
                // ExecuteMoreCmd.
                if (cmds.Count > 0) { AldaRaData.ExecuteMoreCmd(cmds); }
            }
            return ub;
        }

        // 删除记录
        public int delRecord(string delValue, string delField = "CallalorCwid")
        {
            // A field name that fails IsFieldName deletes nothing and returns 0.
            if (!IsFieldName(delField)) { return 0; }
            strSql = @"delete from " + AllVar.SjkQz() + @"CallalorCwsz where " + delField + "=@p0";
            // The value is passed as a parameter, with null becoming an empty string. Only rows of
            // this table go; amounts added to linked rows at audit stay as they are.
            return AldaRaData.ExecuteCmd(strSql, delValue ?? "");
        }

    }
}
