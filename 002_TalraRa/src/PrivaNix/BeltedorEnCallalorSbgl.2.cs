/*
 * Holds one row of the CallalorSbgl table as strings, filled either from the current request by
 * requestValue or from the database by BeltedorSetValueLr. requestValue converts the numeric
 * fields through AldaRaGetNum and back to text, while BeltedorSetValueLr copies the stored text as
 * it is. The same field can therefore hold differently formatted text depending on its source.
 */
using System;
using System.Web;
using System.Data;
using AldaRaSub;
using FennoNor;
namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorSbgl
    {
        public String CallalorId { get; set; }
        public String CallalorLb { get; set; }
        public String CallalorMc { get; set; }
        public String CallalorZt { get; set; }
        public String CallalorQy { get; set; }
        public String CallalorBh { get; set; }
        public String CallalorIp { get; set; }
        public String CallalorDk { get; set; }
        public String CallalorZj { get; set; }
        public String CallalorFs { get; set; }
        public String CallalorBj { get; set; }
        public String CallalorRq { get; set; }
        public BeltedorEnCallalorSbgl()
        {
            CallalorId = "0";
            CallalorLb = "0";
            CallalorMc = "";
            CallalorZt = "";
            CallalorQy = "";
            CallalorBh = "";
            CallalorIp = "";
            CallalorDk = "";
            CallalorZj = "";
            CallalorFs = "";
            CallalorBj = "";
            CallalorRq = "";
        }
        /// <summary>
        /// CallalorId, CallalorLb, CallalorZt, CallalorQy, CallalorZj and CallalorFs go through
        /// AldaRaGetNum and ToString, so they always hold the text of an int. The remaining fields
        /// are taken as the request gives them. CallalorRq is not read, so it keeps its previous
        /// value.
        /// </summary>
        public void requestValue()
        {
            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
            CallalorLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLb")).ToString();
            CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc");
            CallalorZt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZt")).ToString();
            CallalorQy = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorQy")).ToString();
            CallalorBh = AldaRaFun.AldaRaRequest("CallalorBh");
            CallalorIp = AldaRaFun.AldaRaRequest("CallalorIp");
            CallalorDk = AldaRaFun.AldaRaRequest("CallalorDk");
            CallalorZj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZj")).ToString();
            CallalorFs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorFs")).ToString();
            CallalorBj = AldaRaFun.AldaRaRequest("CallalorBj");
        }
        /// <summary>
        /// Loads the row with the given id from CallalorSbgl, after AldaRaGetNum converts the id
        /// for the SQL text. Nothing changes when no row matches, and the last row wins if several
        /// do. DBNull columns become "" through ToString.
        /// </summary>
        public void BeltedorSetValueLr(string BeltedorId = "0")
        {
            String BeltedorSql = "";
            BeltedorSql = "select * from " + AllVar.SjkQz() + "CallalorSbgl where CallalorId=" + AldaRaFun.AldaRaGetNum(BeltedorId);
            using (DataTable BeltedorDt = AldaRaData.GetDataTable(BeltedorSql))
            {
                foreach (DataRow BeltedorDr in BeltedorDt.Rows)
                {
                    CallalorId = BeltedorDr["CallalorId"].ToString();
                    CallalorLb = BeltedorDr["CallalorLb"].ToString();
                    CallalorMc = BeltedorDr["CallalorMc"].ToString();
                    CallalorZt = BeltedorDr["CallalorZt"].ToString();
                    CallalorQy = BeltedorDr["CallalorQy"].ToString();
                    CallalorBh = BeltedorDr["CallalorBh"].ToString();
                    CallalorIp = BeltedorDr["CallalorIp"].ToString();
                    CallalorDk = BeltedorDr["CallalorDk"].ToString();
                    CallalorZj = BeltedorDr["CallalorZj"].ToString();
                    CallalorFs = BeltedorDr["CallalorFs"].ToString();
                    CallalorBj = BeltedorDr["CallalorBj"].ToString();
                    CallalorRq = BeltedorDr["CallalorRq"].ToString();
                }
            }
        }
    }
}
