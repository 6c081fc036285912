using System.Linq;
using TalraRa;
using AldaRaSub;
using FennoNor;
using System.Data;
namespace AldaRa.AppCode.AppStruct
{
    /// <summary>
    /// Holds one system parameter row, from the CallalorXtcs table.
    /// </summary>
    public struct FieldCallalorXtcs
    {
        /// <summary>
        /// 系统参数ID
        /// </summary>
        public string CallalorId { get; set; }
        /// <summary>
        /// 系统参数类型
        /// 1积分登陆奖励向导积分倍率
        /// </summary>
        public string CallalorBl { get; set; }
        /// <summary>
        /// 系统参数名称
        /// </summary>
        public string CallalorMc { get; set; }
        /// <summary>
        /// 系统参数值
        /// </summary>
        public string CallalorZhi { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string CallalorPl { get; set; }
        /// <summary>
        /// 区分不同网站
        /// </summary>
        public string CallalorHy { get; set; }
        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="id">系统参数ID</param>
        public void setValue(string id = "0")
        {
            // CallalorId is set to the raw argument, not to a value read back from the database.
            // It therefore stays non-empty even when no row matches, so it cannot tell callers
            // whether the lookup succeeded.
            CallalorId = id;
            CallalorBl = "";
            CallalorMc = "";
            CallalorZhi = "";
            CallalorPl = "";
            CallalorHy = "";
            // There is no positive-id guard, so the query always runs.
            string strSql = "select * from " + AllVar.SjkQz() + "CallalorXtcs where CallalorId=" + AldaRaFun.AldaRaGetNum(id);
            using (DataTable Dt = AldaRaData.GetDataTable(strSql))
            {
                // If several rows come back, the last one wins.
                foreach (DataRow Dr in Dt.Rows)
                {
                    CallalorBl = Dr["CallalorBl"].ToString();
                    CallalorMc = Dr["CallalorMc"].ToString();
                    CallalorZhi = Dr["CallalorZhi"].ToString();
                    CallalorPl = Dr["CallalorPl"].ToString();
                    CallalorHy = Dr["CallalorHy"].ToString();
                }
            }
        }
    }
}
