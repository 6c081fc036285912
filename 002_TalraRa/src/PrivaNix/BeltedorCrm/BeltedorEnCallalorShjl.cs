/*
 * Reads, builds and stores approval records in the CallalorShjl table. getSql builds the base
 * SELECT, setValue loads one record through getDataRow, and requestValue fills the object from the
 * request. insertValue first derives the module name and target table and field from the module
 * number. It then writes only when the required fields are present and no matching record exists.
 * deleteValue removes every record for one module and owner-id pair.
 */
using FennoNor;
using System;
using System.Linq;

using System.Data;

using AldaRaSub;
using TalraRa.BeltedorEnum;
using TalraRa.BeltedorPublic;

//$$$$$$$$$$$$$$$$$$审核组件管理信息表编码HdhCallalorShjl$$$$$$$$$$$$$$$$$$//
namespace TalraRa.PrivaNix.BeltedorCrm
{
    /// <summary>
    /// One approval entry: which module (CallalorShmk) and which owning record (CallalorSsid) it
    /// belongs to, plus the approver's details.
    /// </summary>
    public class BeltedorEnCallalorShjl//#AA
    {
        public int CallalorJlid { get; set; }//审核记录ID
        public int CallalorShmk { get; set; }//审核模块,1：CRM客户档案管理 2：CAPP客户档案管理 3：资源计划实例 4：客户合同 5：合同变更
        public string CallalorMkmc { get; set; }//模块名称
        public string CallalorDybm { get; set; }//对应表编码
        public string CallalorDyzd { get; set; }//对应表字段
        public int CallalorSsid { get; set; }//所属ID
        public string CallalorShsj { get; set; }//审核时间
        public string CallalorSqzt { get; set; }//申请状态
        public string CallalorShzt { get; set; }//审核状态
        public string CallalorShr { get; set; }//审核人
        public string CallalorShrxm { get; set; }//审核人姓名
        public string CallalorShrdh { get; set; }//审核人电话
        public string CallalorShsm { get; set; }//审核说明
        public BeltedorEnCallalorShjl()
        {
            CallalorJlid = 0; CallalorShmk = 0; CallalorMkmc = ""; CallalorDybm = ""; CallalorDyzd = "";
            CallalorSsid = 0; CallalorShsj = ""; CallalorSqzt = ""; CallalorShzt = ""; CallalorShr = "";
            CallalorShrxm = ""; CallalorShrdh = ""; CallalorShsm = "";
        }
        /// <summary>The form the admin pages call, with the request context first.</summary>
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            return getSql(strCondition);
        }
        /// <summary>
        /// strCondition is appended verbatim after the table name, so it must carry its own leading
        /// " where" or " order by". With the default "", the query returns the whole table.
        /// </summary>
        public static string getSql(string strCondition = "")
        {
            string strSql = "select * from " + AllVar.SjkQz() + "CallalorShjl\r\n            " + strCondition + "\r\n            ";
            return strSql;
        }
        /// <summary>
        /// SqlText turns null into "" and doubles each single quote so the text stays inside a
        /// quoted SQL literal. For example, a'b becomes a''b.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Ids of 0 or below skip the query entirely. When no row matches, the current property
        /// values are left unchanged.
        /// </summary>
        public void setValue(int beltedorJlid)
        {
            if(beltedorJlid>0) 
            {
            string strCondition = " where CallalorJlid=" + beltedorJlid.ToString();
            string strSql = getSql(strCondition);
            #region 赋值
            using (DataTable Dt = AldaRaData.GetDataTable(strSql))
            {
                if (Dt.Rows.Count > 0)
                {
                    DataRow Dr = Dt.Rows[0];
                    getDataRow(Dr);
                }
            }
            #endregion
            }
        }
        /// <summary>
        /// getDataRow reads each column by name, so every listed column must exist in the row or
        /// the indexer throws. Integer fields pass through AldaRaGetNum and text fields through
        /// AldaRaObjectToString.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            CallalorJlid = AldaRaFun.AldaRaGetNum(Dr["CallalorJlid"]);
            CallalorShmk = AldaRaFun.AldaRaGetNum(Dr["CallalorShmk"]);
            CallalorMkmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorMkmc"]);
            CallalorDybm = AldaRaFun.AldaRaObjectToString(Dr["CallalorDybm"]);
            CallalorDyzd = AldaRaFun.AldaRaObjectToString(Dr["CallalorDyzd"]);
            CallalorSsid = AldaRaFun.AldaRaGetNum(Dr["CallalorSsid"]);
            CallalorShsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorShsj"]);
            CallalorSqzt = AldaRaFun.AldaRaObjectToString(Dr["CallalorSqzt"]);
            CallalorShzt = AldaRaFun.AldaRaObjectToString(Dr["CallalorShzt"]);
            CallalorShr = AldaRaFun.AldaRaObjectToString(Dr["CallalorShr"]);
            CallalorShrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorShrxm"]);
            CallalorShrdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorShrdh"]);
            CallalorShsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorShsm"]);
        }
        /// <summary>
        /// Every property, including the id CallalorJlid, is overwritten from the request. Integer
        /// fields pass through AldaRaGetNum and text fields through AldaRaObjectToString.
        /// </summary>
        public void requestValue()
        {
            CallalorJlid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorJlid"));
            CallalorShmk = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorShmk"));
            CallalorMkmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMkmc"));
            CallalorDybm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDybm"));
            CallalorDyzd = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDyzd"));
            CallalorSsid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSsid"));
            CallalorShsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShsj"));
            CallalorSqzt = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSqzt"));
            CallalorShzt = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShzt"));
            CallalorShr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShr"));
            CallalorShrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShrxm"));
            CallalorShrdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShrdh"));
            CallalorShsm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShsm"));
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="beltedorShjl"></param>
        /// <returns></returns>
        public int insertValue(BeltedorEnCallalorShjl beltedorShjl)
        {
            // Back stays 0 whenever the validation or the duplicate check stops the insert.
            int Back = 0;
            if (beltedorShjl.CallalorShmk > 0) 
            {
                // The module name is always taken from the enum name for CallalorShmk, overwriting
                // any name set by the caller; an undefined number gives "" and the lookup below is
                // skipped.
                beltedorShjl.CallalorMkmc = Enum.GetName(typeof(BeltedorOaEnum.beltedorShmk), beltedorShjl.CallalorShmk) ?? "";
                // A name of exactly one character also skips the dictionary lookup, because the
                // test is Length > 1.
                if (beltedorShjl.CallalorMkmc.Trim().Length > 1)
                {
                    // The dictionary value is "table,field". With fewer than two parts,
                    // CallalorDybm and CallalorDyzd keep their incoming values. An enum name
                    // absent from BeltedorShmkBdzd is not handled here.
                    string[] BeltedorMkmcBdzd = HdhPublic.HdhDictionary.HdhShmkBdzd[beltedorShjl.CallalorMkmc].ToString().Split(',');
                    if (BeltedorMkmcBdzd.Length > 1)
                    {
                        beltedorShjl.CallalorDybm = BeltedorMkmcBdzd[0]; beltedorShjl.CallalorDyzd = BeltedorMkmcBdzd[1];
                    }
                }
            }
            // All of these fields except the remark CallalorShsm must be non-empty and the ids
            // positive, otherwise nothing is written and 0 is returned.
            if (beltedorShjl.CallalorShmk>0 &&beltedorShjl.CallalorMkmc.Length>0&&beltedorShjl.CallalorDybm.Length>0&&beltedorShjl.CallalorDyzd.Length>0
                &&beltedorShjl.CallalorSsid>0&&beltedorShjl.CallalorShsj.Length>0&&beltedorShjl.CallalorSqzt.Length>0
                &&beltedorShjl.CallalorShzt.Length>0&&beltedorShjl.CallalorShr.Length>0&&beltedorShjl.CallalorShrxm.Length>0
                &&beltedorShjl.CallalorShrdh.Length>0)
            {
				//单一模块编码、单表、单字段路径判断是否重复添加，用模块，表名，字段，审核人（可以用企业客户id）可判断重复
				string strSql = "select count(*) from " + AllVar.SjkQz() + "CallalorShjl where CallalorShmk=" + beltedorShjl.CallalorShmk.ToString() + " and CallalorDybm='" + SqlText(beltedorShjl.CallalorDybm) + "' and CallalorSsid=" + beltedorShjl.CallalorSsid.ToString() + " and CallalorShsj='" + SqlText(beltedorShjl.CallalorShsj) + "' and CallalorShr='" + SqlText(beltedorShjl.CallalorShr) + "'";
				// The duplicate key is module, target table, owner id, time and approver. The
				// target field CallalorDyzd and the statuses are not part of it. Two entries that
				// differ only in those columns therefore count as duplicates.
				int count=AldaRaData.CountCmd(strSql);
				// The insert runs only when no matching row exists. Otherwise Back stays 0, so a
				// return of 0 can mean either a duplicate or a failed validation.
				if(count.Equals(0))
				{
					// Every text value passes through SqlText, while the two ids are written as
					// bare integers. CallalorJlid is left out of the column list, so the database
					// supplies it.
					strSql = "\r\n                insert into " + AllVar.SjkQz() + "CallalorShjl\r\n" +
					"                (CallalorShmk,CallalorMkmc,CallalorDybm,CallalorDyzd,CallalorSsid,CallalorShsj,CallalorSqzt,CallalorShzt,CallalorShr,CallalorShrxm,CallalorShrdh,CallalorShsm)\r\n" +
					"                values(\r\n" +
					"                " + beltedorShjl.CallalorShmk.ToString() + ",'" + SqlText(beltedorShjl.CallalorMkmc) + "','" + SqlText(beltedorShjl.CallalorDybm) + "','" + SqlText(beltedorShjl.CallalorDyzd) + "'," 
					+ beltedorShjl.CallalorSsid.ToString() + ",'" + SqlText(beltedorShjl.CallalorShsj) + "'," +
					"'" + SqlText(beltedorShjl.CallalorSqzt) + "','" + SqlText(beltedorShjl.CallalorShzt) + "','" + SqlText(beltedorShjl.CallalorShr) +"'," +
					"'" + SqlText(beltedorShjl.CallalorShrxm) + "','" + SqlText(beltedorShjl.CallalorShrdh) + "','" + SqlText(beltedorShjl.CallalorShsm) + "'\r\n" +
					"                )\r\n                ";
					Back = AldaRaData.ExecuteCmd(strSql);
				}
            }
            return Back;
        }
        /// <summary>
        /// deleteValue removes every record for the given module and owner id, whatever the
        /// approver, time or status. For example, CallalorShmk=4 with CallalorSsid=10 deletes all
        /// approval entries of record 10 in module 4. The affected-row count from ExecuteCmd is
        /// discarded.
        /// </summary>
        public void deleteValue(BeltedorEnCallalorShjl beltedorShjl)
        {
            string strSql = "delete from " + AllVar.SjkQz() + "CallalorShjl where CallalorShmk="+beltedorShjl.CallalorShmk.ToString()
                +" and CallalorSsid="+beltedorShjl.CallalorSsid.ToString();
            AldaRaData.ExecuteCmd(strSql);
        }
    }
}
