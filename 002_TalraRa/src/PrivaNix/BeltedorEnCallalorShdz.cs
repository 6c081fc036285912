/*
 * Holds one CallalorShdz row as strings. setCallalorShdz loads a single row by numeric id into the
 * instance. getCallalorShdzDataTable returns every row whose chosen column, CallalorUid by
 * default, equals a given value, and leaves the instance untouched.
 */
using FennoNor;
using AldaRaSub;
using System;
using System.Data;
using System.Linq;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 收货地址 实体类
    /// </summary>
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
        /// 设置收货地址信息为实体类
        /// </summary>
        /// <param name="BeltedorId"></param>
        public void setCallalorShdz(String BeltedorId)
        {
            // Ids that AldaRaGetNum reads as 0 or less skip the query, leaving the defaults with
            // CallalorId "0".
            if (AldaRaFun.AldaRaGetNum(BeltedorId) > 0)
            {
                using (DataTable sd = AldaRaData.GetDataTable($"select * from {AllVar.SjkQz()}CallalorShdz where CallalorId={AldaRaFun.AldaRaGetNum(BeltedorId)}"))
                {
                    // Only the first row is copied, and every value goes through
                    // AldaRaObjectToString rather than ToString.
                    if (sd.Rows.Count > 0)
                    {
                        DataRow sm = sd.Rows[0];
                        CallalorId = AldaRaFun.AldaRaObjectToString(sm["CallalorId"]);
                        CallalorUid = AldaRaFun.AldaRaObjectToString(sm["CallalorUid"]);
                        CallalorXm = AldaRaFun.AldaRaObjectToString(sm["CallalorXm"]);
                        CallalorQy = AldaRaFun.AldaRaObjectToString(sm["CallalorQy"]);
                        CallalorLxdz = AldaRaFun.AldaRaObjectToString(sm["CallalorLxdz"]);
                        CallalorSjhm = AldaRaFun.AldaRaObjectToString(sm["CallalorSjhm"]);
                        CallalorLxdh = AldaRaFun.AldaRaObjectToString(sm["CallalorLxdh"]);
                        CallalorDzyj = AldaRaFun.AldaRaObjectToString(sm["CallalorDzyj"]);
                        CallalorYzbm = AldaRaFun.AldaRaObjectToString(sm["CallalorYzbm"]);
                        CallalorYn = AldaRaFun.AldaRaObjectToString(sm["CallalorYn"]);

                    }
                }
            }
        }


        /// <summary>
        /// BeltedorField is placed into the query exactly as passed; only single quotes in
        /// BeltedorValue are doubled. A null BeltedorValue interpolates as nothing, so the
        /// comparison is against an empty quoted string.
        /// </summary>
        public DataTable getCallalorShdzDataTable(String BeltedorValue, String BeltedorField = "CallalorUid")
        {
            // The empty table created here is replaced by the query's result on the next line, and
            // that result is what the caller receives.
            DataTable beltedorDt = new DataTable();
            beltedorDt = AldaRaData.GetDataTable($"select * from {AllVar.SjkQz()}CallalorShdz where {BeltedorField}='{BeltedorValue?.Replace("'", "''")}'");

            return beltedorDt;
        }
    }
}
