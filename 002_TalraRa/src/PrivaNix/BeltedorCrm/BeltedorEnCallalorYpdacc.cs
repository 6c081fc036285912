/*
 * Maps one row of the CallalorYpdacc storage-location table to this entity and back. requestValue
 * fills the entity from the request, setValue and getDataRow fill it from the database, and
 * setInsertUpdate and delRecord write to the table. Locations form a tree through CallalorXtbm,
 * where each level adds three digits, so a new location's code is derived from its parent's code
 * and the highest sibling already stored. The private strSql field only holds the statement built
 * by whichever method ran last.
 */
using System;
using System.Data;
using System.Linq;
using FennoNor;
using AldaRaSub;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    // 样品档案-仓库储位-实体（CallalorXtbm 为树形系统编码，每级 3 位）
    public class BeltedorEnCallalorYpdacc
    {
        // ---属性
        public int CallalorCcId { get; set; } // 自动编号
        /// <summary>
        /// Set only on insert, from the parent code plus the next three-digit segment. The update
        /// statement never changes it, so a location keeps its place in the tree.
        /// </summary>
        public string CallalorXtbm { get; set; } // 系统编码
        /// <summary>
        /// Filled from the request but never from the database, because getDataRow does not read
        /// it. Only the insert path of setInsertUpdate uses it.
        /// </summary>
        public string CallalorSjbm { get; set; } // 上级编码（新增时）
        public string CallalorMcbh { get; set; } // 名称编号
        public int CallalorCclx { get; set; } // 储存类型
        public string CallalorSzdz { get; set; } // 所在地址
        public string CallalorWzqz { get; set; } // 储位前缀
        public string CallalorFzrxm { get; set; } // 负责人姓名
        public string CallalorFzrdh { get; set; } // 负责人电话

        // 构造属性
        public BeltedorEnCallalorYpdacc()
        {
            CallalorCcId = 0; CallalorXtbm = ""; CallalorSjbm = ""; CallalorMcbh = ""; CallalorCclx = 0;
            CallalorSzdz = ""; CallalorWzqz = ""; CallalorFzrxm = ""; CallalorFzrdh = "";
        }
        private string strSql; //sql语句

        // 校验字段名
        private static bool IsFieldName(string field)
        {
            // The column name is concatenated into SQL, so only non-empty names made of letters,
            // digits and underscores pass; null or "" fails.
            return !string.IsNullOrEmpty(field) && field.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        // 获取参数
        public void requestValue()
        {
            CallalorCcId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCcId"));
            CallalorXtbm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXtbm"));
            CallalorSjbm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSjbm"));
            CallalorMcbh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMcbh"));
            CallalorCclx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCclx"));
            CallalorSzdz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSzdz"));
            CallalorWzqz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWzqz"));
            CallalorFzrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorFzrxm"));
            CallalorFzrdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorFzrdh"));
        }

        // 根据条件读取实体
        public void setValue(string beltedorId, string beltedorField = "CallalorCcId")
        {
            // An empty id or a rejected field name leaves the entity untouched and runs no query.
            if (beltedorId.Length > 0 && IsFieldName(beltedorField))
            {
                strSql = "select * from " + AllVar.SjkQz() + "CallalorYpdacc where " + beltedorField + "=@p0";
                // The id column is compared as a number and any other column as the raw string.
                // When no row matches, the properties keep their current values.
                using (DataTable dt = AldaRaData.GetDataTable(strSql, beltedorField.Equals("CallalorCcId") ? (object)AldaRaFun.AldaRaGetNum(beltedorId) : beltedorId))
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
            CallalorCcId = AldaRaFun.AldaRaGetNum(Dr["CallalorCcId"]);
            CallalorXtbm = AldaRaFun.AldaRaObjectToString(Dr["CallalorXtbm"]);
            CallalorMcbh = AldaRaFun.AldaRaObjectToString(Dr["CallalorMcbh"]);
            CallalorCclx = AldaRaFun.AldaRaGetNum(Dr["CallalorCclx"]);
            CallalorSzdz = AldaRaFun.AldaRaObjectToString(Dr["CallalorSzdz"]);
            CallalorWzqz = AldaRaFun.AldaRaObjectToString(Dr["CallalorWzqz"]);
            CallalorFzrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorFzrxm"]);
            CallalorFzrdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorFzrdh"]);
        }

        // 插入更新,返回影响行数; 新增时系统编码取上级编码 CallalorSjbm 下的下一个
        public int setInsertUpdate(BeltedorEnCallalorYpdacc Ypcc)
        {
            // A positive CallalorCcId marks an existing row, and only the descriptive columns are
            // rewritten.
            if (Ypcc.CallalorCcId > 0)
            {
                strSql = "update " + AllVar.SjkQz() + "CallalorYpdacc set CallalorMcbh=@p0,CallalorCclx=@p1,CallalorSzdz=@p2,CallalorWzqz=@p3,CallalorFzrxm=@p4,CallalorFzrdh=@p5 where CallalorCcId=@p6";
                return AldaRaData.ExecuteCmd(strSql, Ypcc.CallalorMcbh, Ypcc.CallalorCclx, Ypcc.CallalorSzdz, Ypcc.CallalorWzqz, Ypcc.CallalorFzrxm, Ypcc.CallalorFzrdh, Ypcc.CallalorCcId);
            }
            else
            {
                string parent = Ypcc.CallalorSjbm;
                // Finds the highest existing child of parent: codes exactly three characters
                // longer than parent that begin with it, sorted descending so the largest comes
                // first. With an empty parent it looks at the three-character top-level codes.
                // Because all candidates have equal length, string order matches numeric order.
                string last = AldaRaData.GetFieldValue("select CallalorXtbm from " + AllVar.SjkQz() + "CallalorYpdacc where " + HdhSqlAcsFun.HdhGetStringLong() + "(CallalorXtbm)=@p0"
                    + (parent.Length == 0 ? "" : " and " + HdhSqlAcsFun.HdhGetSomeString() + "(CallalorXtbm,1,@p1)=@p2") + " order by CallalorXtbm desc", "CallalorXtbm", parent.Length == 0 ? new object[] { 3 } : new object[] { parent.Length + 3, parent.Length, parent });
                // Example: parent "100" with children up to "100102" gives "100" + 103 = "100103",
                // and with no children the first child is parent + "100". Starting at 100 keeps
                // each segment three digits wide. A last segment of 999 produces the four-digit
                // segment "1000".
                Ypcc.CallalorXtbm = last.Trim().Length == 0 ? parent + "100" : last.Substring(0, last.Length - 3) + (AldaRaFun.AldaRaGetNum(last.Substring(last.Length - 3)) + 1);
                strSql = "insert into " + AllVar.SjkQz() + "CallalorYpdacc(CallalorXtbm,CallalorMcbh,CallalorCclx,CallalorSzdz,CallalorWzqz,CallalorFzrxm,CallalorFzrdh) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)";
                return AldaRaData.ExecuteCmd(strSql, Ypcc.CallalorXtbm, Ypcc.CallalorMcbh, Ypcc.CallalorCclx, Ypcc.CallalorSzdz, Ypcc.CallalorWzqz, Ypcc.CallalorFzrxm, Ypcc.CallalorFzrdh);
            }
        }

        // 删除记录
        public int delRecord(string delValue, string delField = "CallalorCcId")
        {
            // A rejected field name deletes nothing and returns 0. A null value is sent as "".
            if (!IsFieldName(delField)) { return 0; }
            strSql = @"delete from " + AllVar.SjkQz() + @"CallalorYpdacc where " + delField + "=@p0";
            return AldaRaData.ExecuteCmd(strSql, delValue ?? "");
        }
    }
}
