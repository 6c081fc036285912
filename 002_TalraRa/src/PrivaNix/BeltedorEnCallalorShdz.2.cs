/*
 * Holds one row of the CallalorShdz table as strings and offers two reads of it. setCallalorShdz
 * loads a single row into the fields by numeric id. getCallalorShdzDataTable returns all rows
 * whose chosen column equals a value, without touching the fields.
 */
using System;
using System.Web;
using System.Data;
using AldaRaSub;
using FennoNor;
namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorShdz
    {
        public String CallalorId { get; set; }
        public String CallalorUid { get; set; }
        public String CallalorXm { get; set; }
        public String CallalorQy { get; set; }
        public String CallalorLxdz { get; set; }
        public String CallalorSjhm { get; set; }
        public String CallalorLxdh { get; set; }
        public String CallalorDzyj { get; set; }
        public String CallalorYzbm { get; set; }
        public String CallalorYn { get; set; }
        public BeltedorEnCallalorShdz()
        {
            CallalorId = "0";
            CallalorUid = "";
            CallalorXm = "";
            CallalorQy = "";
            CallalorLxdz = "";
            CallalorSjhm = "";
            CallalorLxdh = "";
            CallalorDzyj = "";
            CallalorYzbm = "";
            CallalorYn = "";
        }
        /// <summary>
        /// Runs only when the id converts to a number above zero. Otherwise, and when no row
        /// matches, the fields keep their current values. Only the first returned row is used.
        /// </summary>
        public void setCallalorShdz(string BeltedorId)
        {
            if (AldaRaFun.AldaRaGetNum(BeltedorId) > 0)
            {
                String BeltedorSql = "";
                BeltedorSql = "select * from " + AllVar.SjkQz() + "CallalorShdz where CallalorId=" + AldaRaFun.AldaRaGetNum(BeltedorId);
                using (DataTable BeltedorDt = AldaRaData.GetDataTable(BeltedorSql))
                {
                    if (BeltedorDt.Rows.Count > 0)
                    {
                        DataRow BeltedorDr = BeltedorDt.Rows[0];

                        CallalorId = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorId"]);
                        CallalorUid = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorUid"]);
                        CallalorXm = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorXm"]);
                        CallalorQy = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorQy"]);
                        CallalorLxdz = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorLxdz"]);
                        CallalorSjhm = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorSjhm"]);
                        CallalorLxdh = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorLxdh"]);
                        CallalorDzyj = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorDzyj"]);
                        CallalorYzbm = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorYzbm"]);
                        CallalorYn = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorYn"]);
                    }
                }
            }
        }
        /// <summary>
        /// Uses BeltedorField as the column name and BeltedorValue as a quoted literal. "" +
        /// BeltedorValue turns a null value into an empty string, and apostrophes are doubled. The
        /// caller receives the table from AldaRaData.GetDataTable and owns it.
        /// </summary>
        public DataTable getCallalorShdzDataTable(string BeltedorValue,string BeltedorField = "CallalorUid")
        {
            // This empty table is replaced by the query result before it is returned.
            DataTable dt = new DataTable();
            String BeltedorSql = "";
            BeltedorSql = "select * from " + AllVar.SjkQz() + "CallalorShdz where "+ BeltedorField + "='" + ("" + BeltedorValue).Replace("'", "''") + "'";
            dt = AldaRaData.GetDataTable(BeltedorSql);
            return dt;
        }
    }
}
