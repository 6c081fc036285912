/*
 * Fills a record struct from the CallalorJlxx table plus one lookup in CallalorWzlr.
 * setFieldCallalorJlxx clears all eighteen properties. It then queries only when AldaRaGetNum(id)
 * is above zero. It copies the first row's columns through AldaRaObjectToString, fetches
 * CallalorZwMc by the row's CallalorZwId, and replaces the raw CallalorCkYn flag with display
 * text. Results land in the struct instance the method is called on, and there is no other shared
 * state.
 */
using System.Linq;
using FennoNor;
using System.Data;
using AldaRaSub;

 
namespace TalraRa.PrivaNix
{
    /// <summary>
    /// Mutable struct: calling setFieldCallalorJlxx on a copy fills only that copy, not the variable
    /// it was copied from.
    /// </summary>
    public struct BeltedorEnCallalorJlxx
    {
         
        public string CallalorId { get; set; }
        public string CallalorZwId { get; set; }
        public string CallalorZwMc { get; set; }
        public string CallalorXm { get; set; }
        public string CallalorXb { get; set; }
        public string CallalorZjhm { get; set; }
        public string CallalorLxdh { get; set; }
        public string CallalorDzyx { get; set; }
        public string CallalorByxl { get; set; }
        public string CallalorQwyx { get; set; }
        public string CallalorGzjl { get; set; }
        public string CallalorZwjs { get; set; }
        public string CallalorLrsj { get; set; }
        public string CallalorCkYn { get; set; }
        public string CallalorCkYnMc { get; set; }
        public string CallalorLmh { get; set; }
        public string CallalorDlb { get; set; }
        public string CallalorLb { get; set; }


        /// <summary>
        /// The default id "0", or any id that AldaRaGetNum does not turn into a value above zero,
        /// leaves all properties as empty strings and runs no query.
        /// </summary>
        public void setFieldCallalorJlxx(string id = "0")
        {
            this.CallalorId = "";
            this.CallalorZwId = "";
            this.CallalorZwMc = "";
            this.CallalorXm = "";
            this.CallalorXb = "";
            this.CallalorZjhm = "";
            this.CallalorLxdh = "";
            this.CallalorDzyx = "";
            this.CallalorByxl = "";
            this.CallalorQwyx = "";
            this.CallalorGzjl = "";
            this.CallalorZwjs = "";
            this.CallalorLrsj = "";
            this.CallalorCkYn = "";
            this.CallalorCkYnMc = "";
            this.CallalorLmh = "";
            this.CallalorDlb = "";
            this.CallalorLb = "";
            // AldaRaGetNum is evaluated twice, once for this test and again when building the SQL
            // below. Both calls take the same id.
            if (AldaRaFun.AldaRaGetNum(id) > 0)
            {
                string SqlCallalorJlxx = "select * from " + AllVar.SjkQz() + "CallalorJlxx where CallalorId=" + AldaRaFun.AldaRaGetNum(id).ToString();
                using (DataTable dtCallalorJlxx = AldaRaData.GetDataTable(SqlCallalorJlxx))
                    {
                        // Only the first row is read. If the id matches nothing, the properties
                        // stay empty, including CallalorZwMc, because its lookup is skipped.
                        if (dtCallalorJlxx.Rows.Count > 0)
                        {
                            DataRow dr = dtCallalorJlxx.Rows[0];
                            this.CallalorId = AldaRaFun.AldaRaObjectToString(dr["CallalorId"]);
                            this.CallalorZwId = AldaRaFun.AldaRaObjectToString(dr["CallalorZwId"]);
                            // Second query for the position title, keyed on CallalorZwId. It must
                            // stay after CallalorZwId is assigned; if no position row matches, the
                            // title depends on what GetFieldValue returns.
                            this.CallalorZwMc = AldaRaData.GetFieldValue("select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlr where CallalorId=" + AldaRaFun.AldaRaGetNum(this.CallalorZwId).ToString(), "CallalorMc");
                            this.CallalorXm = AldaRaFun.AldaRaObjectToString(dr["CallalorXm"]);
                            this.CallalorXb = AldaRaFun.AldaRaObjectToString(dr["CallalorXb"]);
                            this.CallalorZjhm = AldaRaFun.AldaRaObjectToString(dr["CallalorZjhm"]);
                            this.CallalorLxdh = AldaRaFun.AldaRaObjectToString(dr["CallalorLxdh"]);
                            this.CallalorDzyx = AldaRaFun.AldaRaObjectToString(dr["CallalorDzyx"]);
                            this.CallalorByxl = AldaRaFun.AldaRaObjectToString(dr["CallalorByxl"]);
                            this.CallalorQwyx = AldaRaFun.AldaRaObjectToString(dr["CallalorQwyx"]);
                            this.CallalorGzjl = AldaRaFun.AldaRaObjectToString(dr["CallalorGzjl"]);
                            this.CallalorZwjs = AldaRaFun.AldaRaObjectToString(dr["CallalorZwjs"]);
                            this.CallalorLrsj = AldaRaFun.AldaRaObjectToString(dr["CallalorLrsj"]);
                            this.CallalorCkYn = AldaRaFun.AldaRaObjectToString(dr["CallalorCkYn"]);
                            // After this step CallalorCkYn holds display text, not the stored
                            // flag. A stored "0" becomes a red HTML span, and any other value,
                            // including an empty or null column, becomes the second label. Code
                            // that needs the original flag must read the table again.
                            if (this.CallalorCkYn == "0")
                            {
                                this.CallalorCkYn = "<span style='color:#f00;'>新简历</span>";
                            }
                            else
                            {
                                this.CallalorCkYn = "已查看";
                            }
                            // These three columns are copied after the flag conversion. Their
                            // order relative to it does not matter, because none of them depends
                            // on CallalorCkYn.
                            this.CallalorLmh = AldaRaFun.AldaRaObjectToString(dr["CallalorLmh"]);
                            this.CallalorDlb = AldaRaFun.AldaRaObjectToString(dr["CallalorDlb"]);
                            this.CallalorLb = AldaRaFun.AldaRaObjectToString(dr["CallalorLb"]);
                        }
                    }
                
            }
   

        }

    }
}
