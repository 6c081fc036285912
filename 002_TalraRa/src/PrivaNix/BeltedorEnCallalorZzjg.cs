/*
 * Holds one record of the CallalorZzjg table, whose codes form a tree: a child's CallalorJgbm is
 * its parent code, AldaraJgbm, followed by a three-digit suffix. requestValue fills the object
 * from the web request, and setValue or getDrData fill it from a database row. insertValue and
 * updateValue write a record back using SQL text built by concatenation, with every string value
 * escaped through SqlStr. insertValue works out the next free code under the parent. updateValue
 * refuses a duplicate code and, when the parent changes, renames the record and every code beneath
 * it. Every table name is formed from AllVar.SjkQz() plus "CallalorZzjg".
 */
using TalraRa.BeltedorEnum;
using AldaRaSub;
using FennoNor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.Web.Configuration;
namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 捐赠者组织结构表信息-实体类
    /// </summary>
    public class BeltedorEnCallalorZzjg
    {
        /// <summary>
        /// 捐赠方表自增ID
        /// </summary>
        public int CallalorId { get; set; }
        /// <summary>
        /// CMS系统机构编码
        /// </summary>
        public string AldaraJgbm { get; set; }
        /// <summary>
        /// 捐赠方机构编码
        /// </summary>
        public string CallalorJgbm { get; set; }
        /// <summary>
        /// 捐赠方机构名称
        /// </summary>
        public string CallalorJgmc { get; set; }
        /// <summary>
        /// 捐赠方机构属性
        /// </summary>
        public BeltedorMainEnum.BeltedorJgsx CallalorJgsx { get; set; }
        /// <summary>
        /// 捐赠方联系人
        /// </summary>
        public string CallalorLxr { get; set; }
        /// <summary>
        /// 捐赠方联系电话
        /// </summary>
        public string CallalorLxdh { get; set; }
        /// <summary>
        /// 构造函数
        /// </summary>
        public BeltedorEnCallalorZzjg()
        {
            // Strings start as empty rather than null, so the Trim and Substring calls in
            // insertValue and updateValue can run on a fresh object.
            this.CallalorId = 0;
            this.AldaraJgbm = "";
            this.CallalorJgbm = "";
            this.CallalorJgmc = "";
            this.CallalorJgsx = BeltedorMainEnum.BeltedorJgsx.下属机构;
            this.CallalorLxr = "";
            this.CallalorLxdh = "";
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="s">字符串</param>
        /// <returns></returns>
        private static string SqlStr(string s)
        {
            // Null becomes an empty string, and each single quote is doubled so the value can sit
            // inside a '...' SQL literal, e.g. O'Neil becomes O''Neil.
            return (s ?? "").Replace("'", "''");
        }
        /// <summary>
        /// 给申请对象赋值
        /// </summary>
        public void requestValue()
        {
            this.CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0));
            this.AldaraJgbm = AldaRaFun.AldaRaRequest("AldaraJgbm", 0);
            this.CallalorJgbm = AldaRaFun.AldaRaRequest("CallalorJgbm", 0);
            this.CallalorJgmc = AldaRaFun.AldaRaRequest("CallalorJgmc", 0);
            // A parsed value below 1 is replaced by 1, e.g. "0" gives 1 and "3" gives 3. The
            // request value is read and parsed twice.
            this.CallalorJgsx = (BeltedorMainEnum.BeltedorJgsx)((AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorJgsx",0)) < 1) ? 1 : AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorJgsx", 0)));
            this.CallalorLxr = AldaRaFun.AldaRaRequest("CallalorLxr", 0);
            this.CallalorLxdh = AldaRaFun.AldaRaRequest("CallalorLxdh", 0);
        }
        /// <summary>
        /// 按ID取得捐赠机构对象属性
        /// </summary>
        /// <param name="Id">机构ID或机构编码</param>
        /// <param name="lx">取值类型(1-按Id取值,2-按机构编码取值)</param>
        public void setValue(string Id = "0", int lx = 1)
        {
            string sqlcmd;
            // Any lx other than 1 is treated as a lookup by organisation code.
            if (lx.Equals(1))
            {
                // The id is passed through AldaRaGetNum, so only a number is placed into the WHERE
                // clause.
                sqlcmd = " where CallalorId=" + AldaRaFun.AldaRaGetNum(Id).ToString();
            }
            else
            {
                sqlcmd = " where CallalorJgbm='" + SqlStr(Id) + "'";
            }
            // Only the first returned row is used, even if the condition matches several.
            using (DataTable dt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorZzjg " + sqlcmd))
            {
                // When no row matches, the fields keep their previous values. AldaraJgbm is never
                // loaded from the row.
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    this.CallalorId = AldaRaFun.AldaRaGetNum(dr["CallalorId"]);
                    this.CallalorJgbm = AldaRaFun.AldaRaObjectToString(dr["CallalorJgbm"]);
                    this.CallalorJgmc = AldaRaFun.AldaRaObjectToString(dr["CallalorJgmc"]);
                    // The column value is cast straight to the enum, so a DBNull or a value of an
                    // incompatible boxed type throws InvalidCastException.
                    this.CallalorJgsx = (BeltedorMainEnum.BeltedorJgsx)dr["CallalorJgsx"];
                    this.CallalorLxr = AldaRaFun.AldaRaObjectToString(dr["CallalorLxr"]);
                    this.CallalorLxdh = AldaRaFun.AldaRaObjectToString(dr["CallalorLxdh"]);
                }
            }
        }
        /// <summary>
        /// 编辑机构记录
        /// </summary>
        /// <param name="Gh">全局变量类</param>
        /// <param name="h">捐赠方组织结构表实体对象</param>
        /// <returns></returns>
        public Int32 updateValue(GetBeltedor Gh,BeltedorEnCallalorZzjg h)
        {
            string sqlcmd;
            Int32 n = 0;
            int SameRows;
            string jgbm = "";
            List<string> ListSql = new List<string>();
            // Counts other rows, excluding this id, that already use the requested code. If there
            // are any, nothing is written and 0 is returned.
            sqlcmd = "select count(1) from " + AllVar.SjkQz() + "CallalorZzjg where CallalorJgbm='" + SqlStr(h.CallalorJgbm) + "' and  CallalorId<>" + h.CallalorId.ToString();
            SameRows = AldaRaData.CountCmd(sqlcmd);
            if (SameRows.Equals(0))
            {
                // A parent code that differs from the code minus its last three digits means the
                // record is moving under a new parent, so it gets a fresh code. CallalorJgbm must be
                // at least three characters here, or Substring throws ArgumentOutOfRangeException.
                if (h.AldaraJgbm.Equals( h.CallalorJgbm.Substring(0,h.CallalorJgbm.Length-3)).Equals(false))
                {
                    // Finds the existing children of the new parent: codes exactly three
                    // characters longer that start with the parent code. With an empty parent,
                    // only the length test applies, which selects the top-level codes. Results are
                    // sorted descending, so the highest code comes first.
                    sqlcmd = "select CallalorJgbm from " + AllVar.SjkQz() + "CallalorZzjg where " + HdhSqlAcsFun.HdhGetStringLong() + "(CallalorJgbm)=" + (h.AldaraJgbm.Length + 3).ToString() + ((h.AldaraJgbm.Length + 3).Equals(3) ? "" : " and " + HdhSqlAcsFun.HdhGetSomeString() + "(CallalorJgbm,1," + h.AldaraJgbm.Length.ToString() + ")='" + SqlStr(h.AldaraJgbm) + "'") + " order by CallalorJgbm desc ";
                    jgbm = AldaRaData.GetFieldValue(sqlcmd, "CallalorJgbm");
                    if (jgbm.Trim().Length.Equals(0))
                    {
                        // With no existing child, the first code under the parent ends in 100,
                        // e.g. parent "102" gives "102100".
                        jgbm = h.AldaraJgbm + "100";
                    }
                    else
                    {
                        // Keeps the prefix and adds one to the last three digits, e.g. highest
                        // sibling "102105" gives "102106".
                        jgbm = jgbm.Substring(0, jgbm.Length - 3) + (AldaRaFun.AldaRaGetNum(jgbm.Remove(0, jgbm.Length - 3)) + 1).ToString();
                    }
                    // Prefixing both the stored code and the search text with 'aldara' makes
                    // Replace swap only the leading old code, not a later repeat of the same
                    // digits. For example, with old code "100101" and new code "102100", row
                    // "100101100" becomes "102100100". The WHERE clause matches the record itself
                    // and every code below it.
                    sqlcmd= "update " + AllVar.SjkQz() + "CallalorZzjg set CallalorJgbm=Replace('aldara'+CallalorJgbm,'aldara" + SqlStr(h.CallalorJgbm) + "','" + SqlStr(jgbm) + "')  where " +HdhSqlAcsFun.HdhGetSomeString() +"(CallalorJgbm,1,"+ h.CallalorJgbm.Length.ToString() +")='" + SqlStr(h.CallalorJgbm) + "'";
                    // The subtree rename is queued first and sent together with the row update in
                    // one ExecuteMoreCmd call.
                    ListSql.Add(sqlcmd);
                }
                else
                {
                    // The parent is unchanged, so the record keeps its current code.
                    jgbm = h.CallalorJgbm;
                }
                // Writes the remaining fields by id. When the subtree rename ran, it has already
                // changed this row's code, and this statement sets the same value again.
                sqlcmd = "update " + AllVar.SjkQz() + "CallalorZzjg set CallalorJgbm='" + SqlStr(jgbm) + "',CallalorJgmc='" + SqlStr(h.CallalorJgmc) + "',CallalorJgsx=" + ((int)h.CallalorJgsx).ToString() + ",CallalorLxr='" + SqlStr(h.CallalorLxr) + "',CallalorLxdh='" + SqlStr(h.CallalorLxdh) + "' where CallalorId=" + h.CallalorId.ToString();
                ListSql.Add(sqlcmd);
                // A result below 1 is reported as 0.
                n = AldaRaData.ExecuteMoreCmd(ListSql);
                if (n < 1)
                {
                    n = 0;
                }
            }
            return n;
        }
        /// <summary>
        /// 添加机构记录
        /// </summary>
        /// <param name="Gh">全局变量类</param>
        /// <param name="h">捐赠方组织结构表实体对象</param> 
        /// <returns></returns>
        public Int32 insertValue(GetBeltedor Gh, BeltedorEnCallalorZzjg h)
        {
            string sqlcmd = "";
            Int32 n = 0;
            int SameRows = 0;
            // A code is only generated, and a row only inserted, when CallalorJgbm is blank. With
            // a supplied code, nothing is written and 0 is returned.
            if (h.CallalorJgbm.Trim().Length.Equals(0))
            {
                // This is the same child query as in updateValue: siblings under AldaraJgbm,
                // highest code first.
                sqlcmd = "select CallalorJgbm from " + AllVar.SjkQz() + "CallalorZzjg where " + HdhSqlAcsFun.HdhGetStringLong() +"(CallalorJgbm)="+ (h.AldaraJgbm.Length + 3).ToString() + ((h.AldaraJgbm.Length + 3).Equals(3) ? "" : " and " + HdhSqlAcsFun.HdhGetSomeString() +"(CallalorJgbm,1," + h.AldaraJgbm.Length.ToString() + ")='" + SqlStr(h.AldaraJgbm) + "'") + " order by CallalorJgbm desc ";
                string jgbm = AldaRaData.GetFieldValue(sqlcmd, "CallalorJgbm");
                if (jgbm.Trim().Length.Equals(0))
                {
                    // The parent has no children yet, so the suffix 100 is used, e.g. parent "205"
                    // gives "205100".
                    h.CallalorJgbm = h.AldaraJgbm + "100";
                }
                else
                {
                    // Adds one to the highest sibling's last three digits, e.g. "205107" gives
                    // "205108".
                    h.CallalorJgbm = jgbm.Substring(0, jgbm.Length - 3) + (AldaRaFun.AldaRaGetNum(jgbm.Remove(0, jgbm.Length - 3)) + 1).ToString();
                }
                // A code longer than three characters means a parent code was given. A
                // three-character code means a top-level record.
                if (h.CallalorJgbm.Length > 3)
                {
                    // A code already in use is stepped up by one; the loop ends after the first insert.
                    while (true)
                    {
                        sqlcmd = "select count(1) from " + AllVar.SjkQz() + "CallalorZzjg where CallalorJgbm='" + SqlStr(h.CallalorJgbm) + "' ";
                        SameRows = AldaRaData.CountCmd(sqlcmd);
                        if (SameRows.Equals(0))
                        {
                            // CallalorId is not in the column list, so its value is left to the
                            // database.
                            sqlcmd = @"insert into " + AllVar.SjkQz() + @"CallalorZzjg
                        (CallalorJgbm,CallalorJgmc,CallalorJgsx,CallalorLxr,CallalorLxdh)
                        values('" + SqlStr(h.CallalorJgbm) + "','" + SqlStr(h.CallalorJgmc) + "'," + ((int)h.CallalorJgsx).ToString() + ",'" + SqlStr(h.CallalorLxr) + "','" + SqlStr(h.CallalorLxdh) + "')\r\n                        ";
                            n = AldaRaData.ExecuteCmd(sqlcmd);
                            if (n < 1)
                                n = 0;
                            break;
                        }
                        // The code is taken, so the suffix is raised by one and checked again,
                        // e.g. "205108" becomes "205109".
                        h.CallalorJgbm = h.CallalorJgbm.Substring(0, h.CallalorJgbm.Length - 3) + (AldaRaFun.AldaRaGetNum(h.CallalorJgbm.Remove(0, h.CallalorJgbm.Length - 3)) + 1).ToString();
                    }
                }
                else
                {
                    // A top-level code is the largest three-character code plus one, or 100 when there is none.
                    sqlcmd = "select Max(CallalorJgbm) aaa from " + AllVar.SjkQz() + "CallalorZzjg where " + HdhSqlAcsFun.HdhGetStringLong() + "(CallalorJgbm)=3 ";
                    // Max compares the codes as text, then the result is parsed and increased by
                    // one, e.g. "105" gives "106". When the table has no three-character code, the
                    // code worked out above is kept. Unlike the branch above, no duplicate check
                    // runs before this insert.
                    string maxJgbm = AldaRaData.GetFieldValue(sqlcmd, "aaa");
                    if (maxJgbm.Trim().Length > 0)
                        h.CallalorJgbm = (AldaRaFun.AldaRaGetNum(maxJgbm) + 1).ToString();
                    sqlcmd = @"insert into " + AllVar.SjkQz() + @"CallalorZzjg
                        (CallalorJgbm,CallalorJgmc,CallalorJgsx,CallalorLxr,CallalorLxdh)
                        values('" + SqlStr(h.CallalorJgbm) + "','" + SqlStr(h.CallalorJgmc) + "'," + ((int)h.CallalorJgsx).ToString() + ",'" + SqlStr(h.CallalorLxr) + "','" + SqlStr(h.CallalorLxdh) + "')\r\n                        ";
                    // A result below 1 is reported as 0.
                    n = AldaRaData.ExecuteCmd(sqlcmd);
                    if (n < 1)
                    {
                        n = 0;
                    }
                }
            }
            return n;
        }
        /// <summary>
        /// 从DataRow中获取实体相关属性值
        /// </summary>
        /// <param name="Dr">datarow类型数据</param>
        public void getDrData(DataRow Dr)
        {
            // Uses the same column mapping as setValue, but on a row the caller supplies and
            // without a row-count check. AldaraJgbm is left untouched.
            this.CallalorId = AldaRaFun.AldaRaGetNum(Dr["CallalorId"]);
            this.CallalorJgbm = AldaRaFun.AldaRaObjectToString(Dr["CallalorJgbm"]);
            this.CallalorJgmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorJgmc"]);
            this.CallalorJgsx = (BeltedorMainEnum.BeltedorJgsx)Dr["CallalorJgsx"];
            this.CallalorLxr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxr"]);
            this.CallalorLxdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxdh"]);
        }
    }
}
