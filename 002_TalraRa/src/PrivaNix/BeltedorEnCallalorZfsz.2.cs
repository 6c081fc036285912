using System;
using System.Data;
using System.Data.SqlClient;
using AldaRaSub;
using FennoNor;
//支付配置

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// Payment settings record. CallalorPayId defaults to 0 and the other fields to empty strings.
    /// </summary>
    public class BeltedorEnCallalorZfsz
    {
        /// <summary>
        ///ID
        /// </summary>
        public int CallalorPayId { get; set; }
        /// <summary>
        ///支付名
        /// </summary>
        public string CallalorZfm { get; set; }
        /// <summary>
        ///号主账
        /// </summary>
        public string CallalorHzz { get; set; }
        /// <summary>
        ///安全码
        /// </summary>
        public string CallalorAqm { get; set; }
        /// <summary>
        ///支付账号
        /// </summary>
        public string CallalorZfzh { get; set; }
        /// <summary>
        ///支付描述
        /// </summary>
        public string CallalorZfms { get; set; }
        /// <summary>
        ///YN
        /// </summary>
        public string CallalorYn { get; set; }
        /// <summary>
        ///描述
        /// </summary>
        public string CallalorMs { get; set; }
        /// <summary>
        ///私钥
        /// </summary>
        public string CallalorPsk { get; set; }
        /// <summary>
        ///测试
        /// </summary>
        public string CallalorTest { get; set; }
        /// <summary>
        ///支付类型
        /// </summary>
        public string CallalorZflx { get; set; }
        /// <summary>
        /// 添加属性 
        /// </summary>
        public BeltedorEnCallalorZfsz()
        {
            CallalorPayId = 0;
            CallalorZfm = "";
            CallalorHzz = "";
            CallalorAqm = "";
            CallalorZfzh = "";
            CallalorZfms = "";
            CallalorYn = "";
            CallalorMs = "";
            CallalorPsk = "";
            CallalorTest = "";
            CallalorZflx = "";
        }
        /// <summary>
        /// 根据ID或者类型设置属性
        /// </summary>
        /// <param name="ZflxId">ID或者类型字符串</param>
        /// <param name="Lx">类型 0为ID 1为类型字符串</param>
        public void setValue(string ZflxId, int Lx = 0)
        {
            // Lx picks the column from this list. 0 gives "CallalorPayId=12" for "12", with the
            // value unquoted after AldaRaGetNum. 1 gives "CallalorZflx='abc'" for "abc", quoted
            // with quotes doubled. Any other Lx throws IndexOutOfRangeException.
            string strLx = "CallalorPayId|CallalorZflx";
            string Sql = "select * from " + AllVar.SjkQz() + "CallalorZfsz where " + strLx.Split(Convert.ToChar("|"))[Lx] + "=" + (Lx.Equals(0) ? AldaRaFun.AldaRaGetNum(ZflxId).ToString() : ("'" + (ZflxId ?? "").Replace("'", "''") + "'"));
            using (DataTable dt = AldaRaData.GetDataTable(Sql))
            {
                // With no match the defaults remain, so CallalorPayId staying 0 means nothing was
                // loaded from a fresh record.
                if (dt.Rows.Count > 0)
                {
                    getDataRow(dt.Rows[0]);
                }
            }
        }
        /// <summary>
        /// 依据dataRow设置属性
        /// </summary>
        /// <param name="Dr"></param>
        public void getDataRow(DataRow Dr)
        {
            // The id is converted with AldaRaGetNum because the property is an int. The other
            // columns stay strings.
            CallalorPayId = AldaRaFun.AldaRaGetNum(Dr["CallalorPayId"]);
            CallalorZfm = AldaRaFun.AldaRaObjectToString(Dr["CallalorZfm"]);
            CallalorHzz = AldaRaFun.AldaRaObjectToString(Dr["CallalorHzz"]);
            CallalorAqm = AldaRaFun.AldaRaObjectToString(Dr["CallalorAqm"]);
            CallalorZfzh = AldaRaFun.AldaRaObjectToString(Dr["CallalorZfzh"]);
            CallalorZfms = AldaRaFun.AldaRaObjectToString(Dr["CallalorZfms"]);
            CallalorYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorYn"]);
            CallalorMs = AldaRaFun.AldaRaObjectToString(Dr["CallalorMs"]);
            CallalorPsk = AldaRaFun.AldaRaObjectToString(Dr["CallalorPsk"]);
            CallalorTest = AldaRaFun.AldaRaObjectToString(Dr["CallalorTest"]);
            CallalorZflx = AldaRaFun.AldaRaObjectToString(Dr["CallalorZflx"]);
        }
    }
}
