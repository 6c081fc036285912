/*
 * Loads a template row from the CallalorEmailMb table and checks whether a usable template exists
 * for a module. BeltedorSetValue first clears every property, then queries either by primary key
 * or by module with both the default flag and the enabled flag set to 1, and copies the first row
 * found. BeltedorIsEmailOk counts rows under the same module filter, so a true result means
 * BeltedorSetValue with type "1" will find a row for that module.
 */
using FennoNor;
using AldaRaSub;
using System.Data;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 类文件名：BeltedorEnCallalor
    /// 功能描述：Callalor 字段设置 类文件备注：Callalor 的字段设置代码
    /// </summary>
    public class BeltedorEnCallalorEmailMb
    {
        /// <summary>
        /// 字段   CallalorId  属性 int 
        /// </summary>
        public string CallalorId { set; get; }

        /// <summary>
        /// 字段   CallalorMc  属性 nvarchar(50) 名称 
        /// </summary>
        public string CallalorMc { set; get; }

        /// <summary>
        /// 字段   CallalorMK  属性 int 模块 
        /// </summary>
        public string CallalorMK { set; get; }

        /// <summary>
        /// 字段   CallalorLr  属性 ntext 内容 
        /// </summary>
        public string CallalorLr { set; get; }

        /// <summary>
        /// 字段   CallalorSj  属性 datetime 时间 
        /// </summary>
        public string CallalorSj { set; get; }

        /// <summary>
        /// 字段   CallalorMrYn  属性 int 默认 
        /// </summary>
        public string CallalorMrYn { set; get; }

        /// <summary>
        /// 字段   CallalorQyYn  属性 int 启用 
        /// </summary>
        public string CallalorQyYn { set; get; }

        /// <summary>
        /// 通过ID或模块ID 获取内容
        /// </summary>
        /// <param name="BeltedorId">ID</param>
        /// <param name="BeltedorLx">类型0=主键，1=自动默认</param>
        public void BeltedorSetValue(string BeltedorId, string BeltedorLx = "0")
        {
            // Clearing the properties first means a lookup that finds nothing leaves empty
            // strings, not data from an earlier call.
            CallalorId = ""; CallalorMc = ""; CallalorMK = ""; CallalorLr = ""; CallalorSj = ""; CallalorMrYn = ""; CallalorQyYn = "";
            // The ID is replaced by the text of AldaRaGetNum's result, so it can be placed in the
            // SQL without quotes.
            BeltedorId = AldaRaFun.AldaRaGetNum(BeltedorId).ToString();
            string Sql = "";
            // Type "1" selects the module's default, enabled template. Any other value, including
            // the default "0", looks up CallalorId directly.
            if (BeltedorLx == "1")
                Sql = "select * from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorMk=" + BeltedorId + " and CallalorMrYn=1 and CallalorQyYn=1";
            else
                Sql = "select * from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorId=" + BeltedorId;
            using (DataTable dt = AldaRaData.GetDataTable(Sql))
            {
                // When nothing matches, the cleared values from the start of the method remain.
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    // The first row wins. ToString on a database null gives an empty string, so
                    // null columns become "".
                    CallalorId = dr["CallalorId"].ToString(); CallalorMc = dr["CallalorMc"].ToString(); CallalorMK = dr["CallalorMK"].ToString(); CallalorLr = dr["CallalorLr"].ToString(); CallalorSj = dr["CallalorSj"].ToString(); CallalorMrYn = dr["CallalorMrYn"].ToString(); CallalorQyYn = dr["CallalorQyYn"].ToString();
                }
            }
        }
        /// <summary>
        /// 是否可用
        /// </summary>
        /// <returns>false否TRUE是</returns>
        public bool BeltedorIsEmailOk(int CallalorMk = 0)
        {
            // The method starts at false, so any module number of zero or less returns false
            // without touching the database.
            bool Fags = false;
            if (CallalorMk > 0)
            {
                // The template counts only when CallalorMrYn and CallalorQyYn are both 1. For
                // example, module 3 with one such row gives a count of 1 and the method returns
                // true.
                if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorMrYn=1 and  CallalorQyYn=1 and  CallalorMk=" + CallalorMk) > 0)
                {
                    Fags = true;
                }
            }
            return Fags;
        }
    }
}
