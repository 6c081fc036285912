/*
 * Holds one row of the CallalorTagsLr table as sixteen string properties. The constructor gives
 * every property a default. setValue replaces all of them with the columns of the row whose
 * CallalorId matches a numeric id. requestValue then replaces all of them again with request
 * values of the same names. Calling setValue and then requestValue therefore leaves only the
 * request data, with nothing kept from the stored row.
 */
using FennoNor;
using AldaRaSub;
using System.Data;

namespace TalraRa.PrivaNix
{
    // Donfor标签录入表
    public class BeltedorEnCallalorTagsLr
    {
        public string CallalorId { get; set; }     // ID
        public string CallalorSsfl { get; set; }     // 所属分类
        public string CallalorGjcmc { get; set; }     // 关键词/引导词名称
        public string CallalorGjcys { get; set; }     // 关键词/引导词颜色
        public string CallalorDkfs { get; set; }     // 跳转方式
        public string CallalorSslx { get; set; }     // 所属类型
        public string CallalorZxfs { get; set; }     // 执行方式
        public string CallalorZxdz { get; set; }     // 执行动作
        public string CallalorThsj { get; set; }     // 填充数据
        public string CallalorKqzt { get; set; }     // 开启状态
        public string CallalorSxsj { get; set; }     // 刷新数据
        public string CallalorDjzs { get; set; }     // 点击展示的文章
        public string CallalorSszs { get; set; }     // 搜索展示的文章
        public string CallalorCode { get; set; }     // CODE
        public string CallalorNlbt { get; set; }     // 内链标题
        public string CallalorSzm { get; set; }     // 首字母
    
        /// <summary>
        /// Gives each property a non-null starting value, so an object that setValue cannot parse
        /// or find still reads as id "0" with empty text fields rather than null.
        /// </summary>
        public BeltedorEnCallalorTagsLr()
        {
            CallalorId = "0";
            CallalorSsfl = "";
            CallalorGjcmc = "";
            CallalorGjcys = "#000000";
            CallalorDkfs = "2";
            CallalorSslx = "2";
            CallalorZxdz = "";
            CallalorThsj = "";
            CallalorKqzt = "";
            CallalorSxsj = "";
            CallalorDjzs = "";
            CallalorSszs = "";
            CallalorCode = "";
            CallalorZxfs = "1";
            CallalorNlbt = "";
            CallalorSzm = "_";
        }

        // 设置值
        public void setValue(string Id = "0")
        {
            long idValue;
            // long.TryParse accepts an optional sign and surrounding whitespace, so " 042" passes
            // and the query is built from idValue, giving "42". An input of "abc", "", null or a
            // number outside the long range fails the parse.
            if (!long.TryParse(Id, out idValue))
            {
                // Returning here keeps whatever the object already holds, which on a fresh
                // instance means the constructor defaults.
                return;
            }

            // The table name is the prefix from AllVar.SjkQz() joined directly to CallalorTagsLr.
            // The using block disposes the DataTable once the loop below has assigned the fields.
            using (DataTable dt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorTagsLr where CallalorId=" + idValue.ToString()))
            {
                if (dt.Rows.Count > 0)
                {
                    // If several rows share the id, each pass overwrites all sixteen properties,
                    // so the last row returned wins: for rows A then B, every property ends with
                    // B's values.
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Each column is read by name, so a column missing from the result makes
                        // the DataRow indexer throw at run time.
                        CallalorId = AldaRaFun.AldaRaObjectToString(dr["CallalorId"]);			// ID
                        CallalorSsfl = AldaRaFun.AldaRaObjectToString(dr["CallalorSsfl"]);			// 所属分类
                        CallalorGjcmc = AldaRaFun.AldaRaObjectToString(dr["CallalorGjcmc"]);			// 关键词/引导词名称
                        CallalorGjcys = AldaRaFun.AldaRaObjectToString(dr["CallalorGjcys"]);			// 关键词/引导词颜色
                        CallalorDkfs = AldaRaFun.AldaRaObjectToString(dr["CallalorDkfs"]);			// 跳转方式
                        CallalorSslx = AldaRaFun.AldaRaObjectToString(dr["CallalorSslx"]);			// 所属类型
                        CallalorZxfs = AldaRaFun.AldaRaObjectToString(dr["CallalorZxfs"]);			// 执行方式 
                        CallalorZxdz = AldaRaFun.AldaRaObjectToString(dr["CallalorZxdz"]);			// 执行动作
                        CallalorThsj = AldaRaFun.AldaRaObjectToString(dr["CallalorThsj"]);			// 填充数据
                        CallalorKqzt = AldaRaFun.AldaRaObjectToString(dr["CallalorKqzt"]);			// 开启状态
                        CallalorSxsj = AldaRaFun.AldaRaObjectToString(dr["CallalorSxsj"]);			// 刷新数据
                        CallalorDjzs = AldaRaFun.AldaRaObjectToString(dr["CallalorDjzs"]);			// 点击展示的文章
                        CallalorSszs = AldaRaFun.AldaRaObjectToString(dr["CallalorSszs"]);			// 搜索展示的文章
                        CallalorCode = AldaRaFun.AldaRaObjectToString(dr["CallalorCode"]);			// CODE
                        CallalorNlbt = AldaRaFun.AldaRaObjectToString(dr["CallalorNlbt"]);			// 内链标题
                        CallalorSzm = AldaRaFun.AldaRaObjectToString(dr["CallalorSzm"]);			// 首字母
                    }
                }
                else
                {
                    // A missing row also leaves all fields unchanged. On a fresh object, CallalorId
                    // still reads "0" afterwards.
                    return;
                }
            }
        }

        /// <summary>
        /// Overwrites every field, CallalorId included, with the request value of the same name. This
        /// replaces both the constructor defaults and anything setValue loaded.
        /// </summary>
        public void requestValue()
        {
            // No numeric check is made on CallalorId here, unlike setValue, so a later query built
            // from this value cannot rely on it being a number.
            CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorId", 0));			// ID 
            CallalorSsfl = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSsfl", 0));			// 所属分类 
            CallalorGjcmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGjcmc", 0));			// 关键词/引导词名称 
            CallalorGjcys = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGjcys", 0));			// 关键词/引导词颜色 
            CallalorDkfs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDkfs", 0));			// 跳转方式 
            CallalorSslx = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSslx", 0));			// 所属类型
            CallalorZxfs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorZxfs", 0));			// 执行方式  
            CallalorZxdz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorZxdz", 0));			// 执行动作 
            CallalorThsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorThsj", 0));			// 填充数据 
            CallalorKqzt = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKqzt", 0));			// 开启状态 
            CallalorSxsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSxsj", 0));			// 刷新数据 
            CallalorDjzs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDjzs", 0));			// 点击展示的文章 
            CallalorSszs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSszs", 0));			// 搜索展示的文章 
            CallalorCode = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCode", 0));			// CODE 
            CallalorNlbt = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorNlbt", 0));			// 内链标题
            CallalorSzm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSzm", 0));			// 首字母 
        }
    }
}
