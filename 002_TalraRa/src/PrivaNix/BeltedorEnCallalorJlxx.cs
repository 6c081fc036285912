/*
 * Loads one record from the CallalorJlxx table into this struct's string properties, looked up by
 * the number AldaRaGetNum returns for an id. setFieldCallalorJlxx first clears every property,
 * then queries the row and copies its columns across. A second query fills CallalorZwMc from
 * CallalorWzlr using the loaded CallalorZwId. CallalorCkYn is replaced by a display label instead
 * of keeping the stored flag. Because this is a struct, calling the method on a copy leaves the
 * original value unchanged.
 */
using System;
using System.Linq;
using System.Data;
using FennoNor;
using AldaRaSub;
namespace TalraRa.PrivaNix
{
    public struct BeltedorEnCallalorJlxx
    {
        public String CallalorId { get; set; }
        public String CallalorZwId { get; set; }
        public String CallalorZwMc { get; set; }
        public String CallalorXm { get; set; }
        public String CallalorXb { get; set; }
        public String CallalorZjhm { get; set; }
        public String CallalorLxdh { get; set; }
        public String CallalorDzyx { get; set; }
        public String CallalorByxl { get; set; }
        public String CallalorQwyx { get; set; }
        public String CallalorGzjl { get; set; }
        public String CallalorZwjs { get; set; }
        public String CallalorLrsj { get; set; }
        public String CallalorCkYn { get; set; }
        public String CallalorCkYnMc { get; set; }
        public String CallalorLmh { get; set; }
        public String CallalorDlb { get; set; }
        public String CallalorLb { get; set; }
        /// <summary>
        /// With the default id of "0", only the reset below runs, which yields a value with all
        /// properties empty.
        /// </summary>
        public void setFieldCallalorJlxx(String id = "0")
        {
            // Clearing every property first means a non-positive id or a missing row leaves empty
            // strings rather than nulls or values left over from an earlier call.
            CallalorId = "";
            CallalorZwId = "";
            CallalorZwMc = "";
            CallalorXm = "";
            CallalorXb = "";
            CallalorZjhm = "";
            CallalorLxdh = "";
            CallalorDzyx = "";
            CallalorByxl = "";
            CallalorQwyx = "";
            CallalorGzjl = "";
            CallalorZwjs = "";
            CallalorLrsj = "";
            CallalorCkYn = "";
            CallalorCkYnMc = "";
            CallalorLmh = ""; 
            CallalorDlb = "";
            CallalorLb = "";
            if (AldaRaFun.AldaRaGetNum(id) > 0)
            {
                // The table name is built from the prefix returned by AllVar.SjkQz().
                using (DataTable dt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorJlxx where CallalorId=" + AldaRaFun.AldaRaGetNum(id)))
                {
                    // If no row matches, all properties stay empty.
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first returned row is used.
                        DataRow dr = dt.Rows[0];
                        CallalorId = AldaRaFun.AldaRaObjectToString(dr["CallalorId"]);
                        CallalorZwId = AldaRaFun.AldaRaObjectToString(dr["CallalorZwId"]);
                        // This must run after CallalorZwId is assigned, since it reads
                        // this.CallalorZwId for the lookup.
                        CallalorZwMc = AldaRaData.GetFieldValue("select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlr where CallalorId=" + AldaRaFun.AldaRaGetNum(this.CallalorZwId), "CallalorMc");
                        CallalorXm = AldaRaFun.AldaRaObjectToString(dr["CallalorXm"]);
                        CallalorXb = AldaRaFun.AldaRaObjectToString(dr["CallalorXb"]);
                        CallalorZjhm = AldaRaFun.AldaRaObjectToString(dr["CallalorZjhm"]);
                        CallalorLxdh = AldaRaFun.AldaRaObjectToString(dr["CallalorLxdh"]);
                        CallalorDzyx = AldaRaFun.AldaRaObjectToString(dr["CallalorDzyx"]);
                        CallalorByxl = AldaRaFun.AldaRaObjectToString(dr["CallalorByxl"]);
                        CallalorQwyx = AldaRaFun.AldaRaObjectToString(dr["CallalorQwyx"]);
                        CallalorGzjl = AldaRaFun.AldaRaObjectToString(dr["CallalorGzjl"]);
                        CallalorZwjs = AldaRaFun.AldaRaObjectToString(dr["CallalorZwjs"]);
                        CallalorLrsj = AldaRaFun.AldaRaObjectToString(dr["CallalorLrsj"]);
                        CallalorCkYn = AldaRaFun.AldaRaObjectToString(dr["CallalorCkYn"]);
                        // Only an exact stored "0" gets the red HTML span label. Any other value,
                        // including an empty string, gets the plain label. The raw flag is not
                        // kept.
                        if (CallalorCkYn == "0")
                        {
                            CallalorCkYn = "<span style='color:#f00;'>新简历</span>";
                        }
                        else
                        {
                            CallalorCkYn = "已查看";
                        }
                        CallalorLmh = AldaRaFun.AldaRaObjectToString(dr["CallalorLmh"]);
                        CallalorDlb = AldaRaFun.AldaRaObjectToString(dr["CallalorDlb"]);
                        CallalorLb = AldaRaFun.AldaRaObjectToString(dr["CallalorLb"]);

                    }
                }
            }

        }
    }
}
