/*
 * Maps one row of CallalorYpdajh, joined to CallalorYpdasj on CallalorYpid, onto an object and
 * writes it back. getSql builds the joined, numbered select, and setValue narrows it to one
 * CallalorJhid before getDataRow copies that row into the properties. requestValue fills the same
 * properties from request values instead. setInsertUpdate turns an instance into an update when it
 * has an id, or into an insert guarded by a duplicate check, as concatenated SQL text quoted
 * through SqlText.
 */
using FennoNor;
using AldaRaSub;
using System;
using System.Data;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    public class BeltedorEnCallalorYpdajh
    {
        /// <summary>
        /// Shared by setValue and setInsertUpdate, and overwritten by each, so after
        /// setInsertUpdate it holds the statement built last.
        /// </summary>
        private string strSql;
        //自动编号
        public int CallalorJhid { get; set; }
        public int CallalorYpid { get; set; }
        public string CallalorBjsm { get; set; }
        public int CallalorJhzt { get; set; }
        public string CallalorJhrid { get; set; }
        public string CallalorJhr { get; set; }
        public string CallalorJhsj { get; set; }
        public string CallalorCzrid { get; set; }
        public string CallalorCzr { get; set; }
        public string CallalorCzsj { get; set; }
        /// <summary>
        /// The sj-prefixed properties mirror the joined CallalorYpdasj columns; getDataRow and
        /// requestValue load them, but setInsertUpdate never writes them back.
        /// </summary>
        public string sjCallalorYpmc { get; set; }
        public string sjCallalorWybh { get; set; }
        public string sjCallalorYpzt { get; set; }
        public string sjCallalorYplx { get; set; }
        public string sjCallalorPfxh { get; set; }
        public string sjCallalorYycw { get; set; }

        /// <summary>
        /// Starting every string empty matters because setInsertUpdate calls Replace on
        /// CallalorJhsj and CallalorCzsj, which would throw on null.
        /// </summary>
        public BeltedorEnCallalorYpdajh()
        {
            CallalorJhid = 0;
            CallalorYpid = 0;
            CallalorBjsm = "";
            CallalorJhzt = 0;
            CallalorJhrid = "";
            CallalorJhr = "";
            CallalorJhsj = "";
            CallalorCzrid = "";
            CallalorCzr = "";
            CallalorCzsj = "";
            sjCallalorYpmc = "";
            sjCallalorWybh = "";
            sjCallalorYpzt = "";
            sjCallalorYplx = "";
            sjCallalorPfxh = "";
            sjCallalorYycw = "";
        }

        /// <summary>
        /// Works in two layers. The inner select joins the tables, adds MyRole and MyAdmin as
        /// literal columns taken from Gh, and is filtered by strCondition inside wrapper csfj. The
        /// outer select then adds an id rank. strCondition is pasted verbatim at every layer, so it
        /// must be empty or a clause valid against the projected column names each time.
        /// </summary>
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            // For data type "3" the two time columns are cast to text but keep their aliases, so
            // getDataRow can still read them by name.
            string strSql = @"
            select * from (
            select
	         jh.CallalorJhid---自动编号
	        ,jh.CallalorYpid---所属样品
	        ,jh.CallalorBjsm---备注说明
	        ,jh.CallalorJhzt---借还状态
	        ,jh.CallalorJhrid---借还人ID
	        ,jh.CallalorJhr---借还人
	        ," + ((Gh.AldaRaDataType.Equals("3")) ? "cast(jh.CallalorJhsj as text) CallalorJhsj" : "  jh.CallalorJhsj ") + @" ---借还时间
	        ,jh.CallalorCzrid---操作人ID
	        ,jh.CallalorCzr---操作人
	        ," + ((Gh.AldaRaDataType.Equals("3")) ? "cast(jh.CallalorCzsj as text) CallalorCzsj" : "  jh.CallalorCzsj ") + @" ---操作时间
            ,sj.CallalorYpmc  --样品名称
            ,sj.CallalorWybh  --唯一编号
            ,sj.CallalorYpzt  --样品主图
            ,sj.CallalorYplx  --样品类型
            ,sj.CallalorPfxh  --品番型号
            ,sj.CallalorYycw  --原样储位
            ,sj.CallalorOebh   --OE编号
            ,sj.CallalorSfzcw  --是否在储位
            ,case sj.CallalorSfzcw  when 1 then '在储位'  when 2 then '已借出' else '未入库' end as 是否在储位  --在储位 = 1, 已借出 = 2 ,未入库 = 9
            ,'" + Gh.GhCallalorBeltedor.BeltedorGetAdminRole + "' MyRole --登录用户权限\r\n            ,'" + Gh.GhCallalorBeltedor.Glcy.Admin + "' MyAdmin --登录用户ID\r\n            from " + AllVar.SjkQz() + @"CallalorYpdajh jh
            left join " + AllVar.SjkQz() + @"CallalorYpdasj sj on jh.CallalorYpid=sj.CallalorYpid
            )csfj
            " + strCondition + @"
            ";

            // id ranks rows by CallalorJhid, highest first. For type "3" it counts filtered rows
            // whose CallalorJhid is at least the current one. With ids 5, 9 and 12, row 12 gets 1,
            // row 9 gets 2 and row 5 gets 3, the same order row_number gives in the other branch.
            strSql = @"
          select 
          " + ((Gh.AldaRaDataType.Equals("3")) ? @"
          (SELECT COUNT(1) FROM (select * from (" + strSql + ")sqlite " + strCondition + @" ) b WHERE b.CallalorJhid >= hdhcmssample.CallalorJhid)  --SQLITE
          " : @"
          row_number() over(order by CallalorJhid desc) --MSSQL
          ") + @"
          id,* from (" + strSql + @")hdhcmssample
          " + strCondition + @"
         ";
            return strSql;

        }

        /// <summary>
        /// The sj-prefixed properties are read under the unprefixed names, such as CallalorYpmc;
        /// integer fields go through AldaRaGetNum.
        /// </summary>
        public void requestValue()
        {
            CallalorJhid = AldaRaFun.AldaRaGetNum((object)AldaRaFun.AldaRaRequest("CallalorJhid", 0));
            CallalorYpid = AldaRaFun.AldaRaGetNum((object)AldaRaFun.AldaRaRequest("CallalorYpid", 0));
            CallalorBjsm = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorBjsm", 0));
            CallalorJhzt = AldaRaFun.AldaRaGetNum((object)AldaRaFun.AldaRaRequest("CallalorJhzt", 0));
            CallalorJhrid = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorJhrid", 0));
            CallalorJhr = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorJhr", 0));
            CallalorJhsj = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorJhsj", 0));
            CallalorCzrid = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorCzrid", 0));
            CallalorCzr = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorCzr", 0));
            CallalorCzsj = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorCzsj", 0));

            sjCallalorYpmc = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorYpmc", 0));
            sjCallalorWybh = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorWybh", 0));
            sjCallalorYpzt = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorYpzt", 0));
            sjCallalorYplx = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorYplx", 0));
            sjCallalorPfxh = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorPfxh", 0));
            sjCallalorYycw = AldaRaFun.AldaRaObjectToString((object)AldaRaFun.AldaRaRequest("CallalorYycw", 0));
        }

        /// <summary>
        /// A Jhid of zero or less, or one with no matching row, leaves every property as it was,
        /// and nothing is returned to tell a miss from a hit.
        /// </summary>
        public void setValue(GetBeltedor Gh, int Jhid)
        {
            if (Jhid > 0)
            {
                strSql = @"
                select * from (" + getSql(Gh, "") + @")fjgl where CallalorJhid=" + Jhid.ToString() + @"
                ";
                using (DataTable dt = AldaRaData.GetDataTable(strSql))
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        getDataRow(dr);
                    }
                }
            }
        }

        /// <summary>
        /// Every named column must exist in Dr, or the DataRow indexer throws; rows from getSql
        /// carry all sixteen.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            CallalorJhid = AldaRaFun.AldaRaGetNum(Dr["CallalorJhid"]);
            CallalorYpid = AldaRaFun.AldaRaGetNum(Dr["CallalorYpid"]);
            CallalorBjsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorBjsm"]);
            CallalorJhzt = AldaRaFun.AldaRaGetNum(Dr["CallalorJhzt"]);
            CallalorJhrid = AldaRaFun.AldaRaObjectToString(Dr["CallalorJhrid"]);
            CallalorJhr = AldaRaFun.AldaRaObjectToString(Dr["CallalorJhr"]);
            CallalorJhsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorJhsj"]);
            CallalorCzrid = AldaRaFun.AldaRaObjectToString(Dr["CallalorCzrid"]);
            CallalorCzr = AldaRaFun.AldaRaObjectToString(Dr["CallalorCzr"]);
            CallalorCzsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorCzsj"]);
            sjCallalorYpmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorYpmc"]);
            sjCallalorWybh = AldaRaFun.AldaRaObjectToString(Dr["CallalorWybh"]);
            sjCallalorYpzt = AldaRaFun.AldaRaObjectToString(Dr["CallalorYpzt"]);
            sjCallalorYplx = AldaRaFun.AldaRaObjectToString(Dr["CallalorYplx"]);
            sjCallalorPfxh = AldaRaFun.AldaRaObjectToString(Dr["CallalorPfxh"]);
            sjCallalorYycw = AldaRaFun.AldaRaObjectToString(Dr["CallalorYycw"]);
        }

        /// <summary>
        /// Doubles each single quote so the value sits inside a quoted SQL literal: it's becomes
        /// it''s. Null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// heYpdajh need not be this instance, but this instance's strSql is used. The method
        /// returns the ExecuteCmd result, or 0 when an insert is skipped as a duplicate.
        /// </summary>
        public int setInsertUpdate(BeltedorEnCallalorYpdajh heYpdajh)
        {
            int i = 0; bool bl = true;
            // Every T in these fields becomes a space, and heYpdajh is changed in place. Both
            // fields must be non-null here.
            heYpdajh.CallalorJhsj = heYpdajh.CallalorJhsj.Replace("T", " ");
            heYpdajh.CallalorCzsj = heYpdajh.CallalorCzsj.Replace("T", " ");
            // A positive CallalorJhid updates that record with no duplicate check; the id and the
            // sj fields are left unchanged.
            if (heYpdajh.CallalorJhid > 0)
            {
                strSql = "update " + AllVar.SjkQz() + @"CallalorYpdajh set 
                CallalorYpid=" + heYpdajh.CallalorYpid.ToString() + @"
                ,CallalorBjsm='" + SqlText(heYpdajh.CallalorBjsm) + @"'
                ,CallalorJhzt='" + heYpdajh.CallalorJhzt.ToString() + @"'
                ,CallalorJhrid='" + SqlText(heYpdajh.CallalorJhrid) + @"'
                ,CallalorJhr='" + SqlText(heYpdajh.CallalorJhr) + @"'
                ,CallalorJhsj='" + SqlText(heYpdajh.CallalorJhsj) + @"'
                ,CallalorCzrid='" + SqlText(heYpdajh.CallalorCzrid) + @"'
                ,CallalorCzr='" + SqlText(heYpdajh.CallalorCzr) + @"'
                ,CallalorCzsj='" + SqlText(heYpdajh.CallalorCzsj) + @"'
                where CallalorJhid=" + heYpdajh.CallalorJhid.ToString() + @"
                ";
            }
            else
            {
                // A row with the same CallalorYpid, CallalorJhrid and CallalorJhsj counts as a
                // duplicate. The count runs only when CallalorJhsj is non-empty, because && stops
                // first, so an empty time never blocks the insert.
                strSql = "select count(*) from " + AllVar.SjkQz() + @"CallalorYpdajh where CallalorYpid=" + heYpdajh.CallalorYpid.ToString() + " and CallalorJhrid='" + SqlText(heYpdajh.CallalorJhrid) + "' and CallalorJhsj='" + SqlText(heYpdajh.CallalorJhsj) + "'";
                if (heYpdajh.CallalorJhsj != "" && AldaRaData.CountCmd(strSql) > 0)
                {
                    bl = false;
                }
                strSql = @"insert into " + AllVar.SjkQz() + @"CallalorYpdajh(
                    CallalorYpid,CallalorBjsm,CallalorJhzt,CallalorJhrid,CallalorJhr,CallalorJhsj,CallalorCzrid,CallalorCzr,CallalorCzsj
                    )values(
                    " + heYpdajh.CallalorYpid.ToString() + @"
                    ,'" + SqlText(heYpdajh.CallalorBjsm) + @"'
                    ,'" + heYpdajh.CallalorJhzt.ToString() + @"'
                    ,'" + SqlText(heYpdajh.CallalorJhrid) + @"'
                    ,'" + SqlText(heYpdajh.CallalorJhr) + @"'
                    ,'" + SqlText(heYpdajh.CallalorJhsj) + @"'
                    ,'" + SqlText(heYpdajh.CallalorCzrid) + @"'
                    ,'" + SqlText(heYpdajh.CallalorCzr) + @"'
                    ,'" + SqlText(heYpdajh.CallalorCzsj) + @"'
                    )
                    ";
            }
            i = 0;
            // On a duplicate nothing runs and 0 is returned, though strSql already holds the
            // insert.
            if (bl)
            {
                i = AldaRaData.ExecuteCmd(strSql);
            }
            return i;
        }

    }
}
