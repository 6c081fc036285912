/*
 * Holds one CallalorScLb row as four strings. BeltedorSetValueLb loads it by numeric id; an id
 * with no row leaves the constructor's defaults, with CallalorId still "0".
 */
using FennoNor;
using AldaRaSub;
using System;
using System.Data;
using System.Linq;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 商城分类信息 实体类
    /// </summary>
    public class BeltedorEnCallalorSbfl
    {
        public String CallalorId { get; set; }

        public String CallalorMc { get; set; }

        public String CallalorBm { get; set; }

        public String CallalorPl { get; set; }


        public BeltedorEnCallalorSbfl()
        {
            CallalorId = "0";
            CallalorMc = "";
            CallalorBm = "";
            CallalorPl = "";
        }

        public void BeltedorSetValueLb(String BeltedorId = "0")
        {

            // The id goes through AldaRaGetNum before being embedded, so only a number reaches the
            // query. If several rows matched, the last one read would win.
            using (DataTable sd = AldaRaData.GetDataTable($"select * from {AllVar.SjkQz()}CallalorScLb where CallalorId={AldaRaFun.AldaRaGetNum(BeltedorId)}"))
            {
                foreach (DataRow rs0 in sd.Rows)   //遍历列集合里的每一行 
                {
                    CallalorId = rs0["CallalorId"].ToString();
                    CallalorMc = rs0["CallalorMc"].ToString();
                    CallalorBm = rs0["CallalorBm"].ToString();
                    CallalorPl = rs0["CallalorPl"].ToString();
                }
            }
        }
    }
}
