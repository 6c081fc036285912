/*
 * Keeps one row of the CallalorZzjg table, whose name carries the AllVar.SjkQz() prefix, and moves
 * it between the request, the database and a DataRow. requestValue fills the fields from the
 * request, setValue and getDrData fill them from a stored row, and updateValue and insertValue
 * write a passed instance back as concatenated SQL text. CallalorJgbm is a hierarchical code where
 * each level appends three digits to its parent's code, so a row's parent is its code minus the
 * last three characters, and AldaraJgbm is never stored. Both write methods derive new codes from
 * the highest sibling code and return 1 on success, 0 otherwise.
 */
using System;
using System.Data;
using System.Collections.Generic;
using AldaRaSub;
using FennoNor;
using TalraRa.BeltedorEnum;

namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorZzjg
    {
        public int CallalorId { get; set; }
        public string AldaraJgbm { get; set; }
        public string CallalorJgbm { get; set; }
        public string CallalorJgmc { get; set; }
        public BeltedorMainEnum.BeltedorJgsx CallalorJgsx { get; set; }
        public string CallalorLxr { get; set; }
        public string CallalorLxdh { get; set; }
        /// <summary>
        /// Text fields start empty rather than null, which the Trim and Substring calls in the
        /// write methods rely on.
        /// </summary>
        public BeltedorEnCallalorZzjg()
        {
            this.CallalorId = 0;
            this.AldaraJgbm = "";
            this.CallalorJgbm = "";
            this.CallalorJgmc = "";
            this.CallalorJgsx = BeltedorMainEnum.BeltedorJgsx.下属机构;
            this.CallalorLxr = "";
            this.CallalorLxdh = "";
        }
        /// <summary>
        /// 从页面获取相关值
        /// </summary>
        public void requestValue()
        {
            this.CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
            this.AldaraJgbm = AldaRaFun.AldaRaRequest("AldaraJgbm");
            this.CallalorJgbm = AldaRaFun.AldaRaRequest("CallalorJgbm");
            this.CallalorJgmc = AldaRaFun.AldaRaRequest("CallalorJgmc");
            // The request value is read and converted twice, and any result below 1 becomes 1
            // before the cast to the enum.
            this.CallalorJgsx = (BeltedorMainEnum.BeltedorJgsx)(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorJgsx"))<1?1: AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorJgsx")));
            this.CallalorLxr = AldaRaFun.AldaRaRequest("CallalorLxr");
            this.CallalorLxdh = AldaRaFun.AldaRaRequest("CallalorLxdh");
        }
        public void setValue(int Id = 0,int lx=1)
        {
            // An Id of zero or less leaves every field unchanged, and so does a query that returns
            // no rows.
            if (Id>0)
            {
                string wh;
                // When lx is 1 the lookup is by CallalorId; any other lx compares the text of Id
                // with CallalorJgbm, so Id 100102 matches the code '100102'.
                if (lx.Equals(1))
                {
                    wh = " where CallalorId=" + Id.ToString();
                }
                else
                {
                    wh = " where CallalorJgbm='" + Id.ToString() + "'";
                }
                string sql = "select * from " + AllVar.SjkQz() + "CallalorZzjg " + wh;
                using (DataTable dt = AldaRaData.GetDataTable(sql))
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first row is used, and AldaraJgbm is not read from it, so it
                        // keeps its earlier value.
                        DataRow dr = dt.Rows[0];
                        this.CallalorId = AldaRaFun.AldaRaGetNum(dr["CallalorId"]);
                        this.CallalorJgbm = AldaRaFun.AldaRaObjectToString(dr["CallalorJgbm"]);
                        this.CallalorJgmc = AldaRaFun.AldaRaObjectToString(dr["CallalorJgmc"]);
                        // The column is unboxed directly, so a DBNull, or a value boxed as a type
                        // other than the enum's underlying type, throws InvalidCastException.
                        this.CallalorJgsx = (BeltedorMainEnum.BeltedorJgsx)dr["CallalorJgsx"];
                        this.CallalorLxr = AldaRaFun.AldaRaObjectToString(dr["CallalorLxr"]);
                        this.CallalorLxdh = AldaRaFun.AldaRaObjectToString(dr["CallalorLxdh"]);
                    }
                }
            }
        }
        public int updateValue(BeltedorEnCallalorZzjg h)
        {
            string sql;
            int aldaRaRe = 0;
            int reNum;
            string CallalorJgbm="";
            List<string> ls = new List<string>();
            // If another row (different CallalorId) already holds the same code, the method
            // returns 0 and writes nothing.
            sql = "select count(*) from " + AllVar.SjkQz() + "CallalorZzjg where CallalorJgbm='" + SqlText(h.CallalorJgbm) + "' and  CallalorId<>" + h.CallalorId;
            reNum= AldaRaData.CountCmd(sql);
            if (reNum.Equals(0))
            {
                // A parent that differs from the code minus its last three digits means the row
                // moves under another parent and needs a new code. The code must hold at least
                // three characters or Substring throws.
                if (!h.AldaraJgbm.Equals(h.CallalorJgbm.Substring(0, h.CallalorJgbm.Length - 3)))
                {
                    // Picks the highest code one level below the new parent. For an empty parent
                    // the length is 3 and the prefix filter is dropped, so all top-level codes are
                    // searched.
                    sql = "select top 1 CallalorJgbm from " + AllVar.SjkQz() + "CallalorZzjg" +
                          " where len(CallalorJgbm)=" + (h.AldaraJgbm.Length + 3) + ((h.AldaraJgbm.Length + 3).Equals(3) ? ""
                              : " and left(CallalorJgbm," + h.AldaraJgbm.Length.ToString() + ")='" + SqlText(h.AldaraJgbm) +
                                "'") +
                                " order by CallalorJgbm desc ";

                    CallalorJgbm = AldaRaData.GetFieldValue(sql, "CallalorJgbm");
                    // With no sibling yet, the new code is the parent plus '100'. Otherwise the
                    // last three digits are incremented, e.g. parent '101' with top sibling
                    // '101105' gives '101106'.
                    if (CallalorJgbm.Trim().Length.Equals(0))
                    {
                        CallalorJgbm = h.AldaraJgbm + "100";
                    }
                    else
                    {
                        CallalorJgbm = CallalorJgbm.Substring(0, CallalorJgbm.Length - 3) +
                                     (AldaRaFun.AldaRaGetNum(CallalorJgbm.Remove(0, CallalorJgbm.Length - 3)) + 1).ToString();
                    }
                    // Renames the row and its whole subtree at once. Prepending 'aldara' before
                    // Replace anchors the match at the start of each code, so old code '100102'
                    // becomes '101106' and child '100102100' becomes '101106100', while the same
                    // digits elsewhere in a code are left alone.
                    sql = "update " + AllVar.SjkQz() + "CallalorZzjg set CallalorJgbm=Replace('aldara'+CallalorJgbm,'aldara" + SqlText(h.CallalorJgbm) + "','" + SqlText(CallalorJgbm) + "')" +
                           "  where LEFT(CallalorJgbm," + h.CallalorJgbm.Length.ToString() + ")='" +   SqlText(h.CallalorJgbm) + "'";
                    ls.Add(sql);
                }
                else
                {
                    CallalorJgbm = h.CallalorJgbm;
                }
                // Runs after the subtree rename and writes the final code again along with the
                // other fields. Both statements are passed to ExecuteMoreCmd together.
                sql = "update " + AllVar.SjkQz() + "CallalorZzjg set CallalorJgbm='" + SqlText(CallalorJgbm) + "',CallalorJgmc='" + SqlText(h.CallalorJgmc) + "',CallalorJgsx=" + ((int)h.CallalorJgsx).ToString() +
                      ",CallalorLxr='" + SqlText(h.CallalorLxr) + "',CallalorLxdh='" + SqlText(h.CallalorLxdh) + "' where CallalorId=" + h.CallalorId;
                ls.Add(sql);
                aldaRaRe = AldaRaData.ExecuteMoreCmd(ls);
                // Any result below 1 is reported as 0.
                if (aldaRaRe < 1)
                {
                    aldaRaRe = 0;
                }
            }

            return aldaRaRe;
        }
        /// <summary>
        /// 插入操作
        /// 自动生成机构编码-为3位数默认自增
        /// </summary>
        /// <returns>返回1为成功，0为失败</returns>
        public int insertValue(BeltedorEnCallalorZzjg h)
        {
            string sql="";
            int reDoNum=0;
            int reNum = 0;
            // If the caller supplies a code, nothing is inserted and the method returns 0. A
            // generated code is written back to h, so the caller can read it afterwards.
            if (h.CallalorJgbm.Trim().Length.Equals(0))
            {
                sql = "select top 1 CallalorJgbm from " + AllVar.SjkQz() + "CallalorZzjg" +
                      " where len(CallalorJgbm)=" + (h.AldaraJgbm.Length + 3) + ((h.AldaraJgbm.Length + 3).Equals(3) ? ""
                          : " and left(CallalorJgbm," + h.AldaraJgbm.Length.ToString() + ")='" + SqlText(h.AldaraJgbm) + "'") +
                            " order by CallalorJgbm desc ";
                string CallalorJgbm = AldaRaData.GetFieldValue(sql, "CallalorJgbm");
                if (CallalorJgbm.Trim().Length.Equals(0))
                {
                    h.CallalorJgbm = h.AldaraJgbm + "100";
                }
                else
                {
                    h.CallalorJgbm = CallalorJgbm.Substring(0, CallalorJgbm.Length - 3) +
                     (AldaRaFun.AldaRaGetNum(CallalorJgbm.Remove(0, CallalorJgbm.Length - 3)) + 1).ToString();
                }
                // A length over 3 means a non-empty parent. The loop probes codes upward until it
                // finds an unused one, then inserts once and exits whether or not the insert
                // succeeded.
                if (h.CallalorJgbm.Length > 3)
                {
                    // 实施循环避免重复编码
                    do
                    {
                        sql = "select count(*) from " + AllVar.SjkQz() + "CallalorZzjg where CallalorJgbm='" + SqlText(h.CallalorJgbm) + "' ";
                        reNum = AldaRaData.CountCmd(sql);
                        if (reNum.Equals(0))
                        {
                            sql = "insert into " + AllVar.SjkQz() + "CallalorZzjg" +
                                  "\r\n                        (CallalorJgbm,CallalorJgmc,CallalorJgsx,CallalorLxr,CallalorLxdh)\r\n                        values('" + SqlText(h.CallalorJgbm) + "','" + SqlText(h.CallalorJgmc) + "'," + ((int)h.CallalorJgsx).ToString() + ",'" + SqlText(h.CallalorLxr) + "','" + SqlText(h.CallalorLxdh) + "')" +
                                  "\r\n                        ";
                            reDoNum = AldaRaData.ExecuteCmd(sql);
                            if (reDoNum < 1)
                            {
                                reDoNum = 0;
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        // Reached only when the probed code already exists. Bumps its last three
                        // digits, e.g. '100105' to '100106', and checks again.
                        h.CallalorJgbm = h.CallalorJgbm.Substring(0, h.CallalorJgbm.Length - 3) +
                         (AldaRaFun.AldaRaGetNum(h.CallalorJgbm.Remove(0, h.CallalorJgbm.Length - 3)) + 1).ToString();

                    } while (true);
                }
                else
                {
                    // 第一级机构编号实行3位数控制，最大支持999记机构
                    sql = "select Max(CallalorJgbm) aaa from " + AllVar.SjkQz() + "CallalorZzjg where len(CallalorJgbm)=3 ";
                    // If any 3-character code exists, the new code is one above the numeric
                    // maximum, e.g. '107' gives '108'. If none exists, the code stays as computed
                    // above, which is '100'.
                    string maxJgbm = AldaRaData.GetFieldValue(sql, "aaa");
                    if (maxJgbm.Trim().Length > 0)
                    {
                        h.CallalorJgbm = (AldaRaFun.AldaRaGetNum(maxJgbm) + 1).ToString();
                    }
                    // No existence check is made at this level before inserting. AldaraJgbm and
                    // CallalorId are not in the column list, because the parent is implied by the
                    // code prefix.
                    sql = "insert into " + AllVar.SjkQz() + "CallalorZzjg" +
                                  "\r\n                        (CallalorJgbm,CallalorJgmc,CallalorJgsx,CallalorLxr,CallalorLxdh)\r\n                        values('" + SqlText(h.CallalorJgbm) + "','" + SqlText(h.CallalorJgmc) + "'," + ((int)h.CallalorJgsx).ToString() + ",'" + SqlText(h.CallalorLxr) + "','" + SqlText(h.CallalorLxdh) + "')" +
                                  "\r\n                        ";
                    reDoNum = AldaRaData.ExecuteCmd(sql);
                    if (reDoNum < 1)
                    {
                        reDoNum = 0;
                    }
                }
            }
            return reDoNum;
        }
        /// <summary>
        /// Maps a row the same way setValue does, with the same unboxing rule for CallalorJgsx, and
        /// leaves AldaraJgbm unchanged.
        /// </summary>
        public void getDrData(DataRow Dr)
        {
            this.CallalorId = AldaRaFun.AldaRaGetNum(Dr["CallalorId"]);
            this.CallalorJgbm = AldaRaFun.AldaRaObjectToString(Dr["CallalorJgbm"]);
            this.CallalorJgmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorJgmc"]);
            this.CallalorJgsx = (BeltedorMainEnum.BeltedorJgsx)Dr["CallalorJgsx"];
            this.CallalorLxr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxr"]);
            this.CallalorLxdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxdh"]);
        }
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, and turns null
        /// into an empty string. Values built from ints are concatenated without it.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }
    }
}
