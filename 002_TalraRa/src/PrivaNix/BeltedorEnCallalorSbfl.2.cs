/*
 * Holds one row of the CallalorScLb table as strings and loads it by numeric id.
 */
using System;
using System.Web;
using System.Data;
using AldaRaSub;
using FennoNor;
namespace TalraRa.PrivaNix
{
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
        /// <summary>
        /// The id passes through AldaRaGetNum before it is placed in the SQL text. If no row
        /// matches, the fields keep their current values; if several rows match, the last one wins.
        /// </summary>
        public void BeltedorSetValueLb(string BeltedorId = "0")
        {
            String BeltedorSql = "";
            BeltedorSql = "select * from " + AllVar.SjkQz() + "CallalorScLb where CallalorId=" + AldaRaFun.AldaRaGetNum(BeltedorId);
            using (DataTable BeltedorDt = AldaRaData.GetDataTable(BeltedorSql))
            {
                foreach (DataRow BeltedorDr in BeltedorDt.Rows)
                {
                    CallalorId = BeltedorDr["CallalorId"].ToString();
                    CallalorMc = BeltedorDr["CallalorMc"].ToString();
                    CallalorBm = BeltedorDr["CallalorBm"].ToString();
                    CallalorPl = BeltedorDr["CallalorPl"].ToString();
                }
            }
        }
    }
}
