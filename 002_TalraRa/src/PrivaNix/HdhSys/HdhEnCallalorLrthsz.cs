/*
 * Maps rows of the CallalorLrthsz table, which pair a value to replace with its replacement, to
 * and from this object. The shared strSql query is wrapped as a derived table by both the lookup
 * and the save. setValue loads one row by id and hands it to getDataRow, and requestValue fills
 * the same properties from request values. setInsertUpdate updates when CallalorId is positive and
 * inserts otherwise. Either way it refuses to write when another row already has the same
 * CallalorDthz and CallalorThhz pair.
 */
using System;
using System.Data;

namespace TalraRa.PrivaNix.HdhSys
{
    public class HdhEnCallalorLrthsz
    {
        // 编号
        public Int32 CallalorId { get; set; }

        // =1 待替换值
        public String CallalorDthz { get; set; }

        //   =2 替换字符
        public string CallalorThhz { get; set; }

        // =3 最近编号 操作日期
        public string CallalorZjsj { get; set; }

        // =4 操作日期
        public string CallalorZjth { get; set; }

        // =5 最近编号
        public int CallalorZjbh { get; set; }

        // =6   替换类型
        public Int32 CallalorThlx { get; set; }


        /// <summary>
        /// Base query over the whole table; callers wrap it in parentheses with an alias (aldara,
        /// hdhsql) so a where clause can be added after it.
        /// </summary>
        public String strSql =
        @"
        select * from " + AllVar.SjkQz() + @"CallalorLrthsz
        ";
        /// <summary>
        /// Every string starts non-null and every number at 0, so a fresh instance has CallalorId
        /// 0, which setInsertUpdate treats as an insert.
        /// </summary>
        public HdhEnCallalorLrthsz()
        {
            // 编号
            CallalorId = 0;

            // =1 待替换值
            CallalorDthz = "";

            //   =2 替换字符
            CallalorThhz = "";

            // =3 最近编号 操作日期
            CallalorZjsj = "";

            // =4 操作日期
            CallalorZjth = "";

            // =5 最近编号
            CallalorZjbh = 0;

            // =6   替换类型
            CallalorThlx = 0;

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static String sqlStr(String strValue)
        {
            // Doubles single quotes so the value can sit inside a '...' SQL literal; null becomes
            // an empty string, so null and "" match the same rows in the queries below.
            return strValue == null ? "" : strValue.Replace("'", "''");
        }

        /// <summary>
        /// 给类指定值
        /// </summary>
        /// <param name="intCallalorId"></param>
        public void setValue(Int32 intCallalorId = 0)
        {
            // An id of 0 or less runs no query and leaves every property as it was.
            if (intCallalorId > 0)
            {
                String strSelect = "select * from (" + strSql + ")aldara where CallalorId=" + intCallalorId.ToString();
                using (DataTable dt = FennoNor.AldaRaData.GetDataTable(strSelect))
                {
                    // When no row has this id the properties keep their earlier values; otherwise
                    // only the first row is copied.
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        this.getDataRow(dr);
                    }
                }
            }
        }
        /// <summary>
        /// 给类指定值
        /// </summary>
        public void requestValue()
        {
            // 编号
            CallalorId = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId"));

            // =1 待替换值
            CallalorDthz = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequestSubStr("CallalorDthz", 200));

            //   =2 替换字符
            CallalorThhz = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequestSubStr("CallalorThhz", 200));

            // =3 最近编号 操作日期
            CallalorZjsj = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorZjsj"));

            // =4 操作日期
            CallalorZjth = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorZjth"));

            // =5 最近编号
            CallalorZjbh = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorZjbh"));

            // =6   替换类型
            CallalorThlx = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorThlx"));
        }

        /// <summary>
        /// 给类指定值
        /// </summary>
        /// <param name="Dr">值的dataRow</param>
        public void getDataRow(DataRow Dr)
        {
            // 编号
            CallalorId = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorId"]);

            // =1 待替换值
            CallalorDthz = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorDthz"]);

            //   =2 替换字符
            CallalorThhz = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorThhz"]);

            // =3 最近编号 操作日期
            CallalorZjsj = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorZjsj"]).Replace(" 0:00:00", "");

            // =4 操作日期
            CallalorZjth = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorZjth"]).Replace(" 0:00:00", "");

            // =5 最近编号
            CallalorZjbh = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorZjbh"]);

            // =6   替换类型
            CallalorThlx = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorThlx"]);
        }

        /// <summary>
        /// 插入或者更新数据
        /// </summary>
        /// <param name="hlz"></param>
        public int setInsertUpdate(HdhEnCallalorLrthsz hlz, Int32 intZjrq = 0)
        {
            // Holds the result of ExecuteCmd, and stays 0 when a duplicate blocks the write.
            Int32 resInt = 0;

            String strSelect = "";
            // A positive id selects the update path; 0 or a negative id selects the insert path.
            if (hlz.CallalorId > 0)
            {
                // Counts other rows with the same replace-from and replace-to pair, excluding this
                // id, so a row can be saved again with its own unchanged values.
                strSelect = "select count(*) from (" + strSql + ")hdhsql where CallalorDthz='" + sqlStr(hlz.CallalorDthz) + "' and CallalorThhz='"+ sqlStr(hlz.CallalorThhz) +"' and CallalorId <> " + hlz.CallalorId.ToString();
                if (FennoNor.AldaRaData.CountCmd(strSelect).Equals(0)) //更新的值其它没有相同的
                {
                    // The two date columns are written only when intZjrq > 0; with the default 0
                    // they are left as they are in the row.
                    strSelect = @"update " + AllVar.SjkQz() + @"CallalorLrthsz set
                CallalorDthz = '" + sqlStr(hlz.CallalorDthz) + @"' --   nvarchar 待替换值
                ,CallalorThhz = '" + sqlStr(hlz.CallalorThhz) + @"' --    nvarchar   替换后值 
                ,CallalorZjbh = " + hlz.CallalorZjbh.ToString() + @" --    nvarchar   最近编号
                ,CallalorThlx = " + hlz.CallalorThlx.ToString() + @" --    nvarchar   替换类型 
                " + (intZjrq > 0 ? " ,CallalorZjth=getdate(),CallalorZjsj='" + sqlStr(hlz.CallalorZjth) + "'" : "") + @"
                where CallalorId =" + hlz.CallalorId.ToString();
                    resInt = FennoNor.AldaRaData.ExecuteCmd(strSelect);
                }
            }
            else
            {
                // Any existing row with the same pair blocks the insert; for example, saving the
                // pair "a"→"b" twice inserts one row and returns 0 the second time.
                strSelect = "select count(*) from (" + strSql + ")hdhsql where CallalorDthz='" + sqlStr(hlz.CallalorDthz) + "' and CallalorThhz='" + sqlStr(hlz.CallalorThhz) + "'";
                if (FennoNor.AldaRaData.CountCmd(strSelect).Equals(0)) //不存在相同的值时插入
                {
                    // CallalorId and the two date columns are not listed, so the insert leaves
                    // them to whatever the table supplies.
                    strSelect = @"
                insert into " + AllVar.SjkQz() + @"CallalorLrthsz
                (
                CallalorDthz --   nvarchar 待替换值
                ,CallalorThhz --    nvarchar   替换后值 
                 ,CallalorZjbh --    int   最近编号 
                 ,CallalorThlx --    int   替换类型 
               )
                values
                (
                '" + sqlStr(hlz.CallalorDthz) + @"' --nvarchar 待替换值
                ,'" + sqlStr(hlz.CallalorThhz) + @"' --nvarchar   替换后值
                ," + hlz.CallalorZjbh.ToString() + @" --int   最近编号
                ," + hlz.CallalorThlx.ToString() + @" --int   替换类型
                )
                ";
                    resInt = FennoNor.AldaRaData.ExecuteCmd(strSelect);
                }
            }
            return resInt;
        }
    }
}
