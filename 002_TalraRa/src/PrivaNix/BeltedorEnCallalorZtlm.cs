/*
 * Loads one topic-column row from CallalorZtlm, either by id or by level code, and copies its
 * three columns into the entity; nothing is written back.
 */
using System.Data;
using FennoNor;
using AldaRaSub;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 专题栏目（CallalorCjbh 为层级编码，每级 3 位）
    /// </summary>
    public class BeltedorEnCallalorZtlm
    {
        public int CallalorId { get; set; }
        /// <summary>层级编码</summary>
        public string CallalorCjbh { get; set; }
        /// <summary>分类名</summary>
        public string CallalorFlm { get; set; }

        public BeltedorEnCallalorZtlm()
        {
            CallalorId = 0; CallalorCjbh = ""; CallalorFlm = "";
        }

        /// <summary>读取专题栏目：lx 为 1 时按编号 Id，否则按层级编码 Cjbh</summary>
        public void setValue(int Id, string Cjbh = "", int lx = 1)
        {
            string where = lx == 1 ? "CallalorId=@p0" : "CallalorCjbh=@p0";
            // Any lx other than 1 looks up by Cjbh, and a null Cjbh is sent as "". If no row
            // matches, the default values stay.
            using (DataTable dt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorZtlm where " + where, lx == 1 ? (object)Id : Cjbh ?? ""))
            {
                if (dt.Rows.Count > 0) getDataRow(dt.Rows[0]);
            }
        }

        public void getDataRow(DataRow Dr)
        {
            // The row must contain all three columns, or the indexer throws.
            CallalorId = AldaRaFun.AldaRaGetNum(Dr["CallalorId"]);
            CallalorCjbh = AldaRaFun.AldaRaObjectToString(Dr["CallalorCjbh"]);
            CallalorFlm = AldaRaFun.AldaRaObjectToString(Dr["CallalorFlm"]);
        }
    }
}
