/*
 * Holds one row of the CallalorXtflsz classification table, keyed by the text column CallalorFlbl
 * rather than by a number. setValue looks a row up by that key and copies it in through
 * getDataRow. dataInsertUpdate inserts when the key is new and, by default, overwrites the non-key
 * columns when it already exists. The static getCallalorFlz reads only the CallalorFlz column for
 * a key. Every string is passed through sqlStr before it is placed in SQL.
 */
using System;
using System.Data;

namespace TalraRa.PrivaNix.HdhSys
{
    /// <summary>
    /// 系统分类设置
    /// </summary>
    public class HdhEnCallalorXtflsz 
    {
        //标识表
        public String CallalorFlbl { get; set; }

        //名称
        public string CallalorFlmc { get; set; }

        //说明
        public string CallalorFlz { get; set; }

        //1 = 广告位，2 = 类别，3 = 栏目  
        public string CallalorSsb { get; set; }

        // =标识表具体对应的字段
        public string CallalorSszd { get; set; }

        // =1 地址,2 参数值
        public int CallalorDyfs { get; set; }

        /// <summary>
        /// Strings start empty and CallalorDyfs starts at 1.
        /// </summary>
        public HdhEnCallalorXtflsz()
        {
            CallalorFlbl = "";

            CallalorFlmc = "";

            CallalorFlz = "";

            //1 = 广告位，2 = 类别，3 = 栏目  
            CallalorSsb = "";

            // =标识表具体对应的字段
            CallalorSszd = "";

            // =1 地址,2 参数值
            CallalorDyfs = 1;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static String sqlStr(String strValue)
        {
            // Doubles single quotes for use inside '...' literals; null becomes an empty string.
            return strValue == null ? "" : strValue.Replace("'", "''");
        }

        /// <summary>
        /// 给类指定值
        /// </summary>
        /// <param name="hdhFlbl"></param>
        public void setValue(String hdhFlbl = "")
        {
            // A key that is empty after trimming runs no query and leaves the instance unchanged.
            if(hdhFlbl.Trim().Length>0)
            {
                // The key is matched as passed, without trimming, after its quotes are escaped.
                String strSelect = "select * from " + AllVar.SjkQz() + "CallalorXtflsz where CallalorFlbl='" + sqlStr(hdhFlbl) + "'";
                using (DataTable dt = FennoNor.AldaRaData.GetDataTable(strSelect))
                {
                    // Only the first matching row is copied; with no match the properties keep
                    // their earlier values.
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
        /// <param name="Dr">值的dataRow</param>
        public void getDataRow(DataRow Dr)
        {
            CallalorFlbl = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorFlbl"]);

            CallalorFlmc = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorFlmc"]);

            CallalorFlz = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorFlz"]);

            CallalorSsb = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorSsb"]);

            CallalorSszd = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorSszd"]);

            CallalorDyfs = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorDyfs"]);
        }

        /// <summary>
        /// 插入或者更新数据
        /// </summary>
        /// <param name="heData">要保存的数据</param>
        /// <param name="heCzlx">1 = 已存在时更新</param>
        public Int32 dataInsertUpdate(HdhEnCallalorXtflsz heData,Int32 heCzlx=1)
        {
            Int32 resInt = 0;

            // A blank key saves nothing and returns 0.
            if (heData.CallalorFlbl.Trim().Length>0)
            {
                String strSelect = "select count(*) from " + AllVar.SjkQz() + "CallalorXtflsz where CallalorFlbl='" + sqlStr(heData.CallalorFlbl) + "'";
                // A zero count means the key is new, so all six columns are inserted, the key
                // included.
                if (FennoNor.AldaRaData.CountCmd(strSelect).Equals(0)) //当标志不存加时，进行插入
                {
                    strSelect = "insert into " + AllVar.SjkQz() + "CallalorXtflsz(CallalorFlbl,CallalorFlmc,CallalorFlz,CallalorSsb,CallalorSszd,CallalorDyfs) values('"
                        + sqlStr(heData.CallalorFlbl) + "','" + sqlStr(heData.CallalorFlmc) + "','" + sqlStr(heData.CallalorFlz) + "','" + sqlStr(heData.CallalorSsb) + "','" + sqlStr(heData.CallalorSszd) + "'," + heData.CallalorDyfs.ToString() + ")";
                    resInt = FennoNor.AldaRaData.ExecuteCmd(strSelect);
                }
                else//有更新操作 
                {
                    // With heCzlx 1, the default, an existing row gets every column but its key
                    // overwritten. Any other value leaves the row untouched and returns 0; for
                    // example, heCzlx 0 turns this into an insert-only call.
                    if (heCzlx.Equals(1))
                    { 
                        strSelect = "update " + AllVar.SjkQz() + "CallalorXtflsz set CallalorFlmc='" + sqlStr(heData.CallalorFlmc) +
                            "',CallalorFlz='" + sqlStr(heData.CallalorFlz) + "',CallalorSsb='" + sqlStr(heData.CallalorSsb) + "',CallalorSszd='" + sqlStr(heData.CallalorSszd) +
                            "',CallalorDyfs=" + heData.CallalorDyfs.ToString() + " where CallalorFlbl='" + sqlStr(heData.CallalorFlbl) + "'";
                        resInt = FennoNor.AldaRaData.ExecuteCmd(strSelect);
                    }
                }
            }
            return resInt;
        }


        /// <summary>
        /// Returns "" for a blank key without querying; otherwise it returns the CallalorFlz value
        /// that GetFieldValue reads for the first matching row.
        /// </summary>
        public static String getCallalorFlz(String hdhFlbl)
        {
            String strRes = "";

            if(hdhFlbl.Trim().Length>0)
            {
                String strSql = "select CallalorFlz from " + AllVar.SjkQz() + "CallalorXtflsz where CallalorFlbl='" + sqlStr(hdhFlbl) + "'";
                strRes = FennoNor.AldaRaData.GetFieldValue(strSql, "CallalorFlz");
            }
            return strRes;
        }

    }

}
