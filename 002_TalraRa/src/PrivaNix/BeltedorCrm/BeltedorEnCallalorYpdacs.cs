/*
 * Holds one sample test record and moves it between the database, the current request and SQL
 * text. getSql builds a shared select over the test table joined to its sample, and setValue wraps
 * that select to load one row through getDataRow, while requestValue fills the same properties
 * from request values instead. setInsertUpdate and delRecord write back by building SQL strings,
 * with text quoted through SqlText. The private strSql field is only scratch space: each of these
 * methods overwrites it before running its statement.
 */
using System;
using System.Data;
using System.Linq;
using FennoNor;
using AldaRaSub;
using TalraRa;
using System.Data.SqlClient;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    // 样品档案-测试-实体
    public class BeltedorEnCallalorYpdacs
    {
        // ---属性
        public int CallalorCsid { get; set; } // 自动编号
        /// <summary>
        /// Links the test to a sample row; getSql joins on it to pull the sample's name, number,
        /// image and storage fields.
        /// </summary>
        public int CallalorYpid { get; set; } // 所属样品       
        public string CallalorCsrid { get; set; } //测试人ID
        public string CallalorCsr { get; set; } //测试人     
        /// <summary>
        /// Kept as text; when the data type is "3", getSql casts the column to text so the value
        /// always comes back as a string.
        /// </summary>
        public string CallalorCsrq { get; set; } //测试日期     
        public string CallalorCsjg { get; set; } //测试结果       
        public int CallalorFjsl { get; set; } //附件数量       
        public string CallalorLrrid { get; set; } //录入人
        public string CallalorLrr { get; set; } //录入人       
        public string CallalorLrsj { get; set; } //录入日期
        //
        // 构造属性
        public BeltedorEnCallalorYpdacs()
        {
            // 自动编号
            CallalorCsid = 0;
            // 所属样品
            CallalorYpid = 0;
            // 测试人ID 
            CallalorCsrid = "";
            // 测试人 
            CallalorCsr = "";
            // 测试日期 
            CallalorCsrq = "";
            // 测试结果 
            CallalorCsjg = "";
            // 附件数量 
            CallalorFjsl = 0;
            // 录入人Id 
            CallalorLrrid = "";
            // 录入人 
            CallalorLrr = "";
            // 录入时间 
            CallalorLrsj = "";
        }
        /// <summary>
        /// Scratch SQL text, reassigned by setValue, setInsertUpdate and delRecord before each run;
        /// no value carries over between calls.
        /// </summary>
        private string strSql; //sql语句

        // 转义sql字符串
        private static string SqlText(string value)
        {
            // Doubles every single quote so the value can sit inside a '...' literal, and treats
            // null as an empty string, so a'b becomes a''b.
            return (value ?? "").Replace("'", "''");
        }

        // 校验字段名
        private static bool IsFieldName(string field)
        {
            // Accepts only non-empty names made of letters, digits and underscores, so a field
            // name can be pasted into SQL unquoted; char.IsLetterOrDigit also counts non-Latin
            // letters.
            return !string.IsNullOrEmpty(field) && field.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        // 返回sql
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            // The inner select. Only for data type "3" are the two date columns cast to text and
            // the rows sorted by descending id. MyRole and MyAdmin carry the logged-in user's role
            // and id as literal columns on every row.
            string strSqlArr = @"
            select 
            cs.CallalorCsid --自动编号
            ,cs.CallalorYpid --所属样品
            ,cs.CallalorCsrid --测试人ID
            ,cs.CallalorCsr --测试人
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(cs.CallalorCsrq as text) CallalorCsrq" : "  cs.CallalorCsrq ") + @" --测试日期
            ,cs.CallalorCsjg --测试结果
            ,cs.CallalorFjsl --附件数量
            ,cs.CallalorLrrid --录入人Id
            ,cs.CallalorLrr --录入人
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(cs.CallalorLrsj as text) CallalorLrsj" : "  cs.CallalorLrsj ") + @" --录入时间
            ,yp.CallalorYpmc --样品名称
            ,yp.CallalorWybh --唯一编号
            ,yp.CallalorYpzt --样品主图
            ,yp.CallalorPfxh --品番
            ,yp.CallalorYycw --原样储位
            ,yp.CallalorOebh --OE编号
            ,yp.CallalorSfzcw --是否在储位
            ,case yp.CallalorSfzcw  when 1 then '在储位'  when 2 then '已借出' else '未入库' end as 是否在储位  --在储位 = 1, 已借出 = 2 ,未入库 = 9
             ,'" + Gh.GhCallalorBeltedor.BeltedorGetAdminRole + @"' MyRole --登录用户权限
             ,'" + Gh.GhCallalorBeltedor.Glcy.Admin + @"' MyAdmin --登录用户ID
            from " + AllVar.SjkQz() + @"CallalorYpdacs cs
            left join " + AllVar.SjkQz() + @"CallalorYpdasj yp on cs.CallalorYpid=yp.CallalorYpid
            " + (Gh.AldaRaDataType.Equals("3") ? "  order by CallalorCsid desc " : " ") + @" --排列

            ";

            // Wraps the inner select and adds a running number named id. In the "3" branch each
            // row counts the filtered rows whose CallalorCsid is at least its own, so ids 9, 8 and
            // 5 get 1, 2 and 3; the other branch gets the same order from row_number. strCondition
            // is pasted after the alias, so it must be a whole clause such as a where, and in the
            // "3" branch it is repeated inside the count so that numbering covers only rows that
            // pass it.
            return @"
            select 
            " + (Gh.AldaRaDataType.Equals("3") ? @"
            (SELECT COUNT(1) FROM (select * from (" + strSqlArr + ")sqlite " + strCondition + @" ) b WHERE b.CallalorCsid >= hdhcmssampletest.CallalorCsid)  --SQLITE
            " : @"
            row_number() over(order by CallalorCsid desc) --MSSQL
            ") + @"
            id,* from (" + strSqlArr + @")hdhcmssampletest
            " + strCondition + @"
           ";
        }

        // 获取参数 
        public void requestValue()
        {
            CallalorCsid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCsid"));
            CallalorYpid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorYpid"));
            CallalorCsrid = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCsrid"));
            CallalorCsr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCsr"));
            // Every T in the date text becomes a space, so a date and time joined by T come out
            // joined by a space.
            CallalorCsrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCsrq")).Replace("T", " ");
            CallalorCsjg = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCsjg"));
            CallalorFjsl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorFjsl"));
            CallalorLrrid = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrrid"));
            CallalorLrr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrr"));
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrsj")).Replace("T", " ");
        }

        // 根据条件读取实体
        public void setValue(GetBeltedor Gh, string beltedorId, string beltedorField = "CallalorCsid")
        {
            // Nothing happens for an empty id or for a field name that fails IsFieldName; a null
            // id throws here because Length is read first.
            if (beltedorId.Length > 0 && IsFieldName(beltedorField))
            {
                // Only the CallalorCsid lookup is compared as a number; any other field is
                // compared as a quoted, escaped string. The filter runs on the output of getSql,
                // so joined sample columns such as CallalorWybh can be used too.
                strSql = @"select * from (" + getSql(Gh) + @")CallalorYpdacsTable where " + beltedorField + @"=" + (beltedorField.Equals("CallalorCsid") ? AldaRaFun.AldaRaGetNum(beltedorId).ToString() : "'" + SqlText(beltedorId) + "'");
                using (DataTable dt = AldaRaData.GetDataTable(strSql))
                {
                    // When no row matches, the properties keep whatever values they had before.
                    if (dt.Rows.Count > 0)
                    {
                        DataRow Dr = dt.Rows[0];
                        getDataRow(Dr);
                    }
                }
            }
        }

        // 设置实体数据
        public void getDataRow(DataRow Dr)
        {
            CallalorCsid = AldaRaFun.AldaRaGetNum(Dr["CallalorCsid"]);
            CallalorYpid = AldaRaFun.AldaRaGetNum(Dr["CallalorYpid"]);
            CallalorCsrid = AldaRaFun.AldaRaObjectToString(Dr["CallalorCsrid"]);
            CallalorCsr = AldaRaFun.AldaRaObjectToString(Dr["CallalorCsr"]);
            CallalorCsrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorCsrq"]);
            CallalorCsjg = AldaRaFun.AldaRaObjectToString(Dr["CallalorCsjg"]);
            CallalorFjsl = AldaRaFun.AldaRaGetNum(Dr["CallalorFjsl"]);
            CallalorLrrid = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrid"]);
            CallalorLrr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrr"]);
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
        }

        // 插入更新,返回影响行数; 已存在记录时返回0
        public int setInsertUpdate(BeltedorEnCallalorYpdacs Ypcs)
        {
            int ub = 0;
            Boolean b = true;
            // The date fields of the passed record are normalised in place with the same
            // T-to-space step as requestValue; they must not be null, or Replace throws.
            Ypcs.CallalorCsrq = Ypcs.CallalorCsrq.Replace("T"," ");
            Ypcs.CallalorLrsj = Ypcs.CallalorLrsj.Replace("T", " ");
            // A positive CallalorCsid means update that row; zero or less means insert a new one.
            if (Ypcs.CallalorCsid > 0)
            {
                strSql = @"update " + AllVar.SjkQz() + @"CallalorYpdacs set 
                CallalorYpid=" + Ypcs.CallalorYpid.ToString() + @"
                ,CallalorCsrid='" + SqlText(Ypcs.CallalorCsrid) + @"'
                ,CallalorCsr='" + SqlText(Ypcs.CallalorCsr) + @"'
                ,CallalorCsrq='" + SqlText(Ypcs.CallalorCsrq) + @"'
                ,CallalorCsjg='" + SqlText(Ypcs.CallalorCsjg) + @"'
                ,CallalorLrrid='" + SqlText(Ypcs.CallalorLrrid) + @"'
                ,CallalorLrr='" + SqlText(Ypcs.CallalorLrr) + @"'
                ,CallalorLrsj='" + SqlText(Ypcs.CallalorLrsj) + @"'
                where CallalorCsid=" + Ypcs.CallalorCsid.ToString() + @"
                ";
            }
            else
            {
                // Before inserting, counts the tests with the same sample and the same test date;
                // any match clears b, so nothing is inserted and 0 is returned.
                strSql = @"select count(*) from " + AllVar.SjkQz() + @"CallalorYpdacs where CallalorYpid=" + Ypcs.CallalorYpid.ToString() + @" and CallalorCsrq='" + SqlText(Ypcs.CallalorCsrq) + @"'";
                if (AldaRaData.CountCmd(strSql) > 0) { b = false; }
                strSql = @"insert into " + AllVar.SjkQz() + @"CallalorYpdacs(
                    CallalorYpid,CallalorCsrid,CallalorCsr,CallalorCsrq,CallalorCsjg,CallalorLrrid,CallalorLrr)values(
                    " + Ypcs.CallalorYpid.ToString() + @"
                    ,'" + SqlText(Ypcs.CallalorCsrid) + @"'
                    ,'" + SqlText(Ypcs.CallalorCsr) + @"'
                    ,'" + SqlText(Ypcs.CallalorCsrq) + @"'
                    ,'" + SqlText(Ypcs.CallalorCsjg) + @"'
                    ,'" + SqlText(Ypcs.CallalorLrrid) + @"'
                    ,'" + SqlText(Ypcs.CallalorLrr) + @"'
                    )
                    ";
            }
            ub = 0;
            // ub is the ExecuteCmd result for the update or insert, or 0 when the duplicate check
            // stopped the insert.
            if (b) { ub = AldaRaData.ExecuteCmd(strSql); }
            return ub;
        }

        // 删除记录
        public int delRecord(string delValue,string delField= "CallalorCsid")
        {
            // A field name that fails IsFieldName returns 0 without touching the database.
            if (!IsFieldName(delField)) { return 0; }
            // The value is always written as a quoted, escaped string, even for the numeric
            // default field.
            strSql = @"delete from " + AllVar.SjkQz() + @"CallalorYpdacs where "+delField+"='"+SqlText(delValue)+"'";
            return AldaRaData.ExecuteCmd(strSql);
        }

    }
}
