/*
 * Holds one CallalorSbgl row as strings. requestValue fills it from request parameters and
 * normalises the numeric fields through AldaRaGetNum; BeltedorSetValueLr loads a stored row by id.
 * Both write into the same instance, so calling BeltedorSetValueLr after requestValue replaces
 * every submitted value when the id exists.
 */
using FennoNor;
using AldaRaSub;
using System;
using System.Data;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 商城设备信息 实体类
    /// </summary>
    public class BeltedorEnCallalorSbgl
    {
        /// <summary>  设备唯一号  </summary>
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
            // CallalorId and CallalorLb start at "0" so they read as numbers before anything is
            // loaded; the rest start empty.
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

        public void requestValue()
        {
            // Numeric fields are parsed and written back as text, so each holds AldaRaGetNum's
            // result rather than the raw input. CallalorMc, CallalorBh, CallalorIp, CallalorDk and
            // CallalorBj are kept exactly as received.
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
            // CallalorRq is not read from the request and keeps whatever value it already had.
            CallalorBj = AldaRaFun.AldaRaRequest("CallalorBj");

        }

        public void BeltedorSetValueLr(String BeltedorId = "0")
        {
            // The id passes through AldaRaGetNum before being embedded. With no matching row
            // nothing changes; with several, the last one read wins.
            using (DataTable sd = AldaRaData.GetDataTable($"select * from {AllVar.SjkQz()}CallalorSbgl where CallalorId={AldaRaFun.AldaRaGetNum(BeltedorId)}"))
            {
                foreach (DataRow rs0 in sd.Rows)   //遍历列集合里的每一行 
                {
                    CallalorId = rs0["CallalorId"].ToString();
                    CallalorLb = rs0["CallalorLb"].ToString();
                    CallalorMc = rs0["CallalorMc"].ToString();
                    CallalorZt = rs0["CallalorZt"].ToString();
                    CallalorQy = rs0["CallalorQy"].ToString();
                    CallalorBh = rs0["CallalorBh"].ToString();
                    CallalorIp = rs0["CallalorIp"].ToString();
                    CallalorDk = rs0["CallalorDk"].ToString();
                    CallalorZj = rs0["CallalorZj"].ToString();
                    CallalorFs = rs0["CallalorFs"].ToString();
                    CallalorBj = rs0["CallalorBj"].ToString();
                    CallalorRq = rs0["CallalorRq"].ToString();
                }
            }
        }
    }
}
