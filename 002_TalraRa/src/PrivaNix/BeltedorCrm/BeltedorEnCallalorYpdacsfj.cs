/*
 * Holds one attachment of a sample test together with copies of its test and sample fields, and
 * moves them between the database, the request and SQL text. getSql joins the attachment table to
 * its test and to that test's sample. setValue filters that select by attachment id and hands the
 * row to getDataRow. The cs- and sj-prefixed properties are only ever filled from the joined
 * columns or from request values; setInsertUpdate writes attachment columns alone, and strSql is
 * scratch that each query method overwrites.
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
    // 样品档案-测试附件-实体
    public class BeltedorEnCallalorYpdacsfj
    {
        // ---属性
        public int CallalorFjid { get; set; } // 自动编号
        /// <summary>
        /// Links the attachment to a test row; getSql joins on it, and through that test's
        /// CallalorYpid on to the sample.
        /// </summary>
        public int CallalorCsid { get; set; } // 所属测试
        /// <summary>
        /// Read and written as a number, but setInsertUpdate puts it inside quotes in its SQL.
        /// </summary>
        public int CallalorFjlx { get; set; }
        public string CallalorFjsm { get; set; }
        public string CallalorWjdz { get; set; }
        public string CallalorScrq { get; set; } // 上传日期
        public string CallalorScr { get; set; }
        public string CallalorScrid { get; set; }
        //
        public int csCallalorYpid { get; set; } // 所属样品
        public string csCallalorCsr { get; set; } // 测试人
        public string csCallalorCsrq { get; set; } // 测试日期
        public string csCallalorCsjg { get; set; } // 测试结果
        public int csCallalorFjsl { get; set; } // 附件数量
        public string csCallalorLrrid { get; set; } // 录入人Id
        public string csCallalorLrr { get; set; } // 录入人
        public string csCallalorLrsj { get; set; } // 录入时间
        //
        public string sjCallalorYpmc { get; set; } // 样品名称
        public string sjCallalorWybh { get; set; } // 唯一编号
        public string sjCallalorYpzt { get; set; } // 样品主图
        public string sjCallalorYplx { get; set; }
        public string sjCallalorPfxh { get; set; } // 品番
        public string sjCallalorYycw { get; set; } // 原样储位
        //
        // 构造属性
        public BeltedorEnCallalorYpdacsfj()
        {
            // 自动编号
            CallalorFjid = 0;
            CallalorCsid = 0;
            CallalorFjlx = 0;
            CallalorFjsm = "";
            CallalorWjdz = "";
            CallalorScrq = "";
            CallalorScr = "";
            CallalorScrid = "";
            //
            csCallalorYpid = 0;
            csCallalorCsr = "";
            csCallalorCsrq = "";
            csCallalorCsjg = "";
            csCallalorFjsl = 0;
            csCallalorLrrid = "";
            csCallalorLrr = "";
            csCallalorLrsj = "";
            //
            sjCallalorYpmc = "";
            sjCallalorWybh = "";
            sjCallalorYpzt = "";
            sjCallalorYplx = "";
            sjCallalorPfxh = "";
            sjCallalorYycw = "";
        }
        /// <summary>
        /// Scratch SQL text, reassigned by setValue and setInsertUpdate before each run.
        /// </summary>
        private string strSql; //sql语句

        // 转义sql字符串
        private static string SqlText(string value)
        {
            // Doubles single quotes for use inside a '...' literal and treats null as an empty
            // string, so a'b becomes a''b.
            return (value ?? "").Replace("'", "''");
        }

        // 返回sql
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            // Data type "3" casts the three date columns to text so they come back as strings. The
            // joined select is wrapped as csfj, so strCondition must be a full clause such as a
            // where, and it may filter on joined test or sample columns as well as attachment
            // ones. MyRole and MyAdmin carry the logged-in user's role and id as literal columns
            // on every row.
            return @"
            select * from (
            select
            fj.CallalorFjid
            ,fj.CallalorCsid
            ,fj.CallalorFjlx
            ,fj.CallalorFjsm
            ,fj.CallalorWjdz
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(fj.CallalorScrq as text) CallalorScrq" : "  fj.CallalorScrq ") + @" --上传日期
            ,fj.CallalorScr
            ,fj.CallalorScrid

            ,cs.CallalorYpid
            ,cs.CallalorCsr
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(cs.CallalorCsrq as text) CallalorCsrq" : "  cs.CallalorCsrq ") + @" --测试日期
            ,cs.CallalorCsjg
            ,cs.CallalorFjsl
            ,cs.CallalorLrrid
            ,cs.CallalorLrr
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(cs.CallalorLrsj as text) CallalorLrsj" : "  cs.CallalorLrsj ") + @" --录入时间
            ,sj.CallalorYpmc
            ,sj.CallalorWybh
            ,sj.CallalorYpzt
            ,sj.CallalorYplx
            ,sj.CallalorPfxh
            ,sj.CallalorYycw
            ,'" + Gh.GhCallalorBeltedor.BeltedorGetAdminRole + @"' MyRole --登录用户权限
            ,'" + Gh.GhCallalorBeltedor.Glcy.Admin + @"' MyAdmin --登录用户ID
            from " + AllVar.SjkQz() + @"CallalorYpdacsfj fj
            left join " + AllVar.SjkQz() + @"CallalorYpdacs cs  on cs.CallalorCsid=fj.CallalorCsid
            left join " + AllVar.SjkQz() + @"CallalorYpdasj sj  on cs.CallalorCsid=fj.CallalorCsid and cs.CallalorYpid=sj.CallalorYpid
            )csfj
            " + strCondition + @"
            ";
        }

        // 获取参数 
        public void requestValue()
        {
            // Each request key matches the column name of the property it fills.
            CallalorFjid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorFjid"));
            CallalorCsid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCsid"));
            CallalorFjlx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorFjlx"));
            CallalorFjsm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorFjsm"));
            CallalorWjdz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWjdz"));
            CallalorScrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorScrq"));
            CallalorScr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorScr"));
            CallalorScrid = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorScrid"));
            //
            csCallalorYpid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorYpid"));
            csCallalorCsr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCsr"));
            csCallalorCsrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCsrq"));
            csCallalorCsjg = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCsjg"));
            csCallalorFjsl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorFjsl"));
            csCallalorLrrid = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrrid"));
            csCallalorLrr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrr"));
            csCallalorLrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrsj"));
            //
            sjCallalorYpmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYpmc"));
            sjCallalorWybh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWybh"));
            sjCallalorYpzt = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYpzt"));
            sjCallalorYplx = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYplx"));
            sjCallalorPfxh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorPfxh"));
            sjCallalorYycw = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYycw"));
        }

        // 根据附件ID读取实体
        public void setValue(GetBeltedor Gh,int Fjid)
        {
            // An id of zero or less skips the lookup and leaves the properties unchanged, as does
            // an id with no matching row.
            if (Fjid > 0)
            {
                // The id is an int, so it goes into the SQL as a bare number.
                strSql = @"
                select * from (" + getSql(Gh) + @")fjgl where CallalorFjid=" + Fjid.ToString() + @"
                ";
                using (DataTable dt = AldaRaData.GetDataTable(strSql))
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow Dr = dt.Rows[0];
                        getDataRow(Dr);
                    }
                }
            }
        }
        
        // 删除附件
        public int delValue(int Fjid)
        {
            // Deletes by attachment id without checking its value and returns the ExecuteCmd
            // result; an id with no row simply matches nothing.
            return AldaRaData.ExecuteCmd(@"delete from " + AllVar.SjkQz() + @"CallalorYpdacsfj where CallalorFjid=" + Fjid.ToString());
        }

        // 设置实体数据
        public void getDataRow(DataRow Dr)
        {
            // Reads the unprefixed column names that getSql selects, so an alias renamed there
            // must also be renamed here.
            CallalorFjid = AldaRaFun.AldaRaGetNum(Dr["CallalorFjid"]);
            CallalorCsid = AldaRaFun.AldaRaGetNum(Dr["CallalorCsid"]);
            CallalorFjlx = AldaRaFun.AldaRaGetNum(Dr["CallalorFjlx"]);
            CallalorFjsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorFjsm"]);
            CallalorWjdz = AldaRaFun.AldaRaObjectToString(Dr["CallalorWjdz"]);
            CallalorScrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorScrq"]);
            CallalorScr = AldaRaFun.AldaRaObjectToString(Dr["CallalorScr"]);
            CallalorScrid = AldaRaFun.AldaRaObjectToString(Dr["CallalorScrid"]);
            //
            csCallalorYpid = AldaRaFun.AldaRaGetNum(Dr["CallalorYpid"]);
            csCallalorCsr = AldaRaFun.AldaRaObjectToString(Dr["CallalorCsr"]);
            csCallalorCsrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorCsrq"]);
            csCallalorCsjg = AldaRaFun.AldaRaObjectToString(Dr["CallalorCsjg"]);
            csCallalorFjsl = AldaRaFun.AldaRaGetNum(Dr["CallalorFjsl"]);
            csCallalorLrrid = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrid"]);
            csCallalorLrr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrr"]);
            csCallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
            //
            sjCallalorYpmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorYpmc"]);
            sjCallalorWybh = AldaRaFun.AldaRaObjectToString(Dr["CallalorWybh"]);
            sjCallalorYpzt = AldaRaFun.AldaRaObjectToString(Dr["CallalorYpzt"]);
            sjCallalorYplx = AldaRaFun.AldaRaObjectToString(Dr["CallalorYplx"]);
            sjCallalorPfxh = AldaRaFun.AldaRaObjectToString(Dr["CallalorPfxh"]);
            sjCallalorYycw = AldaRaFun.AldaRaObjectToString(Dr["CallalorYycw"]);
        }

        // 插入更新,返回影响行数; 已存在记录时返回0
        public int setInsertUpdate(BeltedorEnCallalorYpdacsfj Ypcsfj)
        {
            int ub = 0;
            Boolean b = true;
            // The upload date of the passed record is normalised in place, with every T becoming a
            // space; a null value makes Replace throw.
            Ypcsfj.CallalorScrq = Ypcsfj.CallalorScrq.Replace("T", " ");
            // A positive CallalorFjid means update that attachment; otherwise a new one is
            // inserted.
            if (Ypcsfj.CallalorFjid > 0)
            {
                // Only attachment columns are set; the test and sample copies on the entity are
                // ignored. The CallalorScrq line sits behind a SQL -- comment, so the upload date
                // is not updated. Its carriage returns and newlines are turned into spaces so the
                // whole value stays on that one commented line.
                strSql = @"update " + AllVar.SjkQz() + @"CallalorYpdacsfj set 
                CallalorCsid=" + Ypcsfj.CallalorCsid.ToString() + @"
                ,CallalorFjlx='" + Ypcsfj.CallalorFjlx + @"'
                ,CallalorFjsm='" + SqlText(Ypcsfj.CallalorFjsm) + @"'
                ,CallalorWjdz='" + SqlText(Ypcsfj.CallalorWjdz) + @"'
                --,CallalorScrq='" + SqlText(Ypcsfj.CallalorScrq).Replace("\r", " ").Replace("\n", " ") + @"'
                ,CallalorScr='" + SqlText(Ypcsfj.CallalorScr) + @"'
                ,CallalorScrid='" + SqlText(Ypcsfj.CallalorScrid) + @"'
                where CallalorFjid=" + Ypcsfj.CallalorFjid.ToString() + @"
                ";
            }
            else
            {
                // An insert is skipped when any attachment row already has this upload date; b
                // then becomes false and 0 is returned.
                strSql = @"select count(*) from " + AllVar.SjkQz() + @"CallalorYpdacsfj where CallalorScrq='" + SqlText(Ypcsfj.CallalorScrq) + @"'";
                if (AldaRaData.CountCmd(strSql) > 0) { b = false; }
                // The upload date is not among the inserted columns.
                strSql = @"insert into " + AllVar.SjkQz() + @"CallalorYpdacsfj(
                    CallalorCsid, CallalorFjlx, CallalorFjsm, CallalorWjdz, CallalorScr, CallalorScrid
                    )values(
                    " + Ypcsfj.CallalorCsid.ToString() + @"
                    ,'" + Ypcsfj.CallalorFjlx + @"'
                    ,'" + SqlText(Ypcsfj.CallalorFjsm) + @"'
                    ,'" + SqlText(Ypcsfj.CallalorWjdz) + @"'
                    ,'" + SqlText(Ypcsfj.CallalorScr) + @"'
                    ,'" + SqlText(Ypcsfj.CallalorScrid) + @"'
                    )
                    ";
            }
            ub = 0;
            // ub holds the ExecuteCmd result for the update or insert, or 0 when the date check
            // blocked the insert.
            if (b) { ub = AldaRaData.ExecuteCmd(strSql); }
            return ub;
        }

    }
    

}
