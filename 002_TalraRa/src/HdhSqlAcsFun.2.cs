/*
 * Reads the configured data type from the app variable AldaRaDataType, defaulting to "1" when
 * blank, and derives from it a function name and one segment of AllVar.HdhSjkTpf.
 */
using System;
using AldaRaSub;

namespace TalraRa
{
    public class HdhSqlAcsFun
    {

        /// <summary>
        /// 获取数据库类型
        /// </summary>
        public static string HdhGetAcsOrSql()
        {
            string Callalor = AldaRaFun.AldaRaAppVarGet("AldaRaDataType");
            // A value of only spaces counts as blank and becomes "1"; any other value is returned
            // untrimmed.
            if (Callalor.Trim().Length == 0)
                Callalor = "1";              
            return Callalor;
        }


        /// <summary>
        /// 获取小写函数
        /// </summary>
        public static string HdhGetLower()
        {
            string Callalor = HdhGetAcsOrSql();
            string CallalorStr = "";
            // Types "1" and "3" use the Lower function; every other type value gets Lcase.
            if (Callalor == "1" || Callalor == "3")
                CallalorStr = "Lower";
             else                
                CallalorStr = "Lcase";
            return CallalorStr;
        }

        public static string FunGetSjkTpf()
        {
            string Callalor = HdhGetAcsOrSql();
            // Splits HdhSjkTpf on '|' and takes the segment at the index AldaRaGetNum returns for
            // the type; an index past the last segment throws IndexOutOfRangeException.
            string CallalorStr = AllVar.HdhSjkTpf.Split('|')[AldaRaFun.AldaRaGetNum(Callalor)];
            return CallalorStr;
        }

    }
}
