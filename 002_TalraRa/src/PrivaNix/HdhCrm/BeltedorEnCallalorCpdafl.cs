/*
 * Keeps the product archive category tree in the CallalorCpdafl table, where each level adds three
 * digits to its parent's code. An instance is filled from a form post by requestValue, or from a
 * row by setValue and getDataRow. insertValue and updateValue both take new codes from NextFlbm,
 * which finds the highest sibling code under a parent and adds one to its last three digits. Codes
 * therefore grow in step with a category's position in the tree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FennoNor;
using AldaRaSub;

namespace TalraRa.PrivaNix.HdhCrm
{
    /// <summary>
    /// 产品档案分类（树形编码：每级 3 位，下级编码以上级编码开头，第一个下级为上级编码加 "100"）
    /// </summary>
    public class BeltedorEnCallalorCpdafl
    {
        /// <summary>自动编号</summary>
        public int CallalorFlid { get; set; }
        /// <summary>上级分类编码（只在表单中使用）</summary>
        public string AldaraFlbm { get; set; }
        /// <summary>分类编码</summary>
        public string CallalorFlbm { get; set; }
        /// <summary>分类名称</summary>
        public string CallalorFlmc { get; set; }

        public BeltedorEnCallalorCpdafl()
        {
            // An empty AldaraFlbm is what NextFlbm treats as the root level.
            CallalorFlid = 0; AldaraFlbm = ""; CallalorFlbm = ""; CallalorFlmc = "";
        }

        public void requestValue()
        {
            // Only the id goes through AldaRaGetNum; the codes and the name are kept as posted.
            CallalorFlid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorFlid", 0));
            AldaraFlbm = AldaRaFun.AldaRaRequest("AldaraFlbm", 0);
            CallalorFlbm = AldaRaFun.AldaRaRequest("CallalorFlbm", 0);
            CallalorFlmc = AldaRaFun.AldaRaRequest("CallalorFlmc", 0);
        }

        /// <summary>按编号读取</summary>
        public void setValue(int Flid)
        {
            // Every field stays unchanged when no row has this id.
            using (DataTable dt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorCpdafl where CallalorFlid=@p0", Flid))
            {
                if (dt.Rows.Count > 0) getDataRow(dt.Rows[0]);
            }
        }

        /// <summary>
        /// AldaraFlbm is not read from the row and keeps whatever value it already had.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            CallalorFlid = AldaRaFun.AldaRaGetNum(Dr["CallalorFlid"]);
            CallalorFlbm = AldaRaFun.AldaRaObjectToString(Dr["CallalorFlbm"]);
            CallalorFlmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorFlmc"]);
        }

        /// <summary>上级编码 parent 下的下一个编码</summary>
        private static string NextFlbm(string parent)
        {
            // Selects codes exactly three characters longer than parent. Below the root it also
            // requires the leading parent.Length characters to equal parent. The descending order
            // puts the highest sibling first.
            string sql = "select CallalorFlbm from " + AllVar.SjkQz() + "CallalorCpdafl where " + HdhSqlAcsFun.HdhGetStringLong() + "(CallalorFlbm)=@p0"
                + (parent.Length == 0 ? "" : " and " + HdhSqlAcsFun.HdhGetSomeString() + "(CallalorFlbm,1,@p1)=@p2") + " order by CallalorFlbm desc";
            // The root passes only @p0 = 3. Otherwise @p0 is the parent length plus 3, @p1 is the
            // prefix length and @p2 is the parent itself.
            string last = AldaRaData.GetFieldValue(sql, "CallalorFlbm", parent.Length == 0 ? new object[] { 3 } : new object[] { parent.Length + 3, parent.Length, parent });
            // With no sibling the first child is parent + "100". Otherwise the last three digits
            // are incremented: parent "100" with highest child "100105" gives "100" + 106 =
            // "100106".
            return last.Trim().Length == 0 ? parent + "100" : last.Substring(0, last.Length - 3) + (AldaRaFun.AldaRaGetNum(last.Substring(last.Length - 3)) + 1);
        }

        /// <summary>修改名称；上级分类改变时本分类及下级改用新上级下的编码。返回影响行数</summary>
        public int updateValue(GetBeltedor Gh, BeltedorEnCallalorCpdafl h)
        {
            List<KeyValuePair<string, object[]>> cmds = new List<KeyValuePair<string, object[]>>();
            string flbm = h.CallalorFlbm;
            // A move is detected when the posted parent differs from the current code minus its
            // last three digits. Codes shorter than three characters are only renamed.
            if (flbm.Length >= 3 && !h.AldaraFlbm.Equals(flbm.Substring(0, flbm.Length - 3)))
            {
                // The moved category gets a fresh code after the existing children of its new
                // parent.
                flbm = NextFlbm(h.AldaraFlbm);
                // Chooses the SQL string concatenation operator: "||" when AldaRaDataType is "3",
                // "+" otherwise.
                string join = Gh.AldaRaDataType.Equals("3") ? "||" : "+";
                // Rewrites descendants, meaning rows with the old code as prefix and another id. A
                // marker is prefixed so Replace swaps only the leading old code: old "100101", new
                // "200100" and child "100101100" give "200100100".
                cmds.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorCpdafl set CallalorFlbm=Replace('aldara'" + join + "CallalorFlbm,@p0,@p1) where "
                    + HdhSqlAcsFun.HdhGetSomeString() + "(CallalorFlbm,1,@p2)=@p3 and CallalorFlid<>@p4", new object[] { "aldara" + h.CallalorFlbm, flbm, h.CallalorFlbm.Length, h.CallalorFlbm, h.CallalorFlid }));
            }
            // Queued after the descendant rewrite; stores the new or unchanged code together with
            // the name.
            cmds.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorCpdafl set CallalorFlbm=@p0,CallalorFlmc=@p1 where CallalorFlid=@p2", new object[] { flbm, h.CallalorFlmc, h.CallalorFlid }));
            // A negative result from ExecuteMoreCmd is reported as 0.
            return Math.Max(AldaRaData.ExecuteMoreCmd(cmds), 0);
        }

        /// <summary>在上级分类 AldaraFlbm 下增加分类。返回影响行数</summary>
        public int insertValue(GetBeltedor Gh, BeltedorEnCallalorCpdafl h)
        {
            // The new code is written back into h, so the caller sees it; CallalorFlid is left for
            // the table to assign.
            h.CallalorFlbm = NextFlbm(h.AldaraFlbm);
            return Math.Max(AldaRaData.ExecuteCmd("insert into " + AllVar.SjkQz() + "CallalorCpdafl(CallalorFlbm,CallalorFlmc) values(@p0,@p1)", h.CallalorFlbm, h.CallalorFlmc), 0);
        }
    }
}
