/*
 * Holds one site language row from CallalorYysz: its order, name, code and bound domain, plus
 * three 1/0 flags for front-end default, back-end default and enabled. An instance is filled from
 * a form post by requestValue, or from the table by setValue and getDataRow. setInsertUpdate
 * writes it back, inserting when CallalorYyid is 0 or below and updating that id otherwise. Before
 * either write it rejects a blank or duplicate language code.
 */
using System.Data;
using FennoNor;
using AldaRaSub;

namespace TalraRa.PrivaNix.HdhSys
{
    /// <summary>
    /// 网站语种（CallalorYysz）：前端默认 CallalorSfmr、后端默认 CallalorHtmr、是否启用 CallalorSfqy 为 1/0
    /// </summary>
    public class BeltedorEnCallalorYysz
    {
        /// <summary>
        /// Table key; 0 marks a language not yet saved, which setInsertUpdate turns into an insert.
        /// </summary>
        public int CallalorYyid { get; set; }
        /// <summary>排列顺序</summary>
        public int CallalorPlxx { get; set; }
        /// <summary>语言名称</summary>
        public string CallalorYymc { get; set; }
        /// <summary>语言代号</summary>
        public string CallalorYydh { get; set; }
        /// <summary>绑定域名</summary>
        public string CallalorBdym { get; set; }
        public int CallalorSfmr { get; set; }
        public int CallalorHtmr { get; set; }
        public int CallalorSfqy { get; set; }
        /// <summary>全部语种，按排列顺序</summary>
        public string strSql
        {
            // Built on each read, so it always uses the current table prefix from AllVar.SjkQz().
            get { return "select * from " + AllVar.SjkQz() + "CallalorYysz order by CallalorPlxx asc"; }
        }

        public BeltedorEnCallalorYysz()
        {
            // A new language starts enabled (CallalorSfqy = 1) and is neither front-end nor
            // back-end default.
            CallalorYyid = 0; CallalorPlxx = 0; CallalorYymc = ""; CallalorYydh = ""; CallalorBdym = ""; CallalorSfmr = 0; CallalorHtmr = 0; CallalorSfqy = 1;
        }

        public void requestValue()
        {
            // Numeric fields pass through AldaRaGetNum; text fields are kept as posted, untrimmed.
            CallalorYyid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorYyid", 0));
            CallalorPlxx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorPlxx", 0));
            CallalorYymc = AldaRaFun.AldaRaRequest("CallalorYymc", 0);
            CallalorYydh = AldaRaFun.AldaRaRequest("CallalorYydh", 0);
            CallalorBdym = AldaRaFun.AldaRaRequest("CallalorBdym", 0);
            CallalorSfmr = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSfmr", 0));
            CallalorHtmr = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHtmr", 0));
            CallalorSfqy = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSfqy", 0));
        }

        public void setValue(int Yyid)
        {
            // Fields stay as they were when the id matches no row.
            using (DataTable dt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorYysz where CallalorYyid=@p0", Yyid))
            {
                if (dt.Rows.Count > 0) getDataRow(dt.Rows[0]);
            }
        }

        public void getDataRow(DataRow Dr)
        {
            CallalorYyid = AldaRaFun.AldaRaGetNum(Dr["CallalorYyid"]);
            CallalorPlxx = AldaRaFun.AldaRaGetNum(Dr["CallalorPlxx"]);
            CallalorYymc = AldaRaFun.AldaRaObjectToString(Dr["CallalorYymc"]);
            CallalorYydh = AldaRaFun.AldaRaObjectToString(Dr["CallalorYydh"]);
            CallalorBdym = AldaRaFun.AldaRaObjectToString(Dr["CallalorBdym"]);
            CallalorSfmr = AldaRaFun.AldaRaGetNum(Dr["CallalorSfmr"]);
            CallalorHtmr = AldaRaFun.AldaRaGetNum(Dr["CallalorHtmr"]);
            CallalorSfqy = AldaRaFun.AldaRaGetNum(Dr["CallalorSfqy"]);
        }

        /// <summary>保存语种；语言代号不能为空，也不能与其他语种重复。返回影响行数</summary>
        public int setInsertUpdate(GetBeltedor Gh, BeltedorEnCallalorYysz mx)
        {
            // The code is trimmed before the duplicate check and is stored trimmed, so a posted "
            // xx " is compared and saved as "xx".
            string dh = mx.CallalorYydh.Trim();
            // Excluding the row's own id lets an update keep its code. For a new row with id 0,
            // every existing row with that id excluded is compared.
            if (dh.Length == 0 || AldaRaData.CountCmd("select count(*) from " + AllVar.SjkQz() + "CallalorYysz where CallalorYydh=@p0 and CallalorYyid<>@p1", dh, mx.CallalorYyid) > 0)
            {
                // A rejection returns 0, the same value as an update that matched no row, so
                // callers see both the same way.
                return 0;
            }
            // The insert leaves CallalorYyid to the table.
            string sql = mx.CallalorYyid > 0
                ? "update " + AllVar.SjkQz() + "CallalorYysz set CallalorPlxx=@p0,CallalorYymc=@p1,CallalorYydh=@p2,CallalorBdym=@p3,CallalorSfmr=@p4,CallalorHtmr=@p5,CallalorSfqy=@p6 where CallalorYyid=@p7"
                : "insert into " + AllVar.SjkQz() + "CallalorYysz(CallalorPlxx,CallalorYymc,CallalorYydh,CallalorBdym,CallalorSfmr,CallalorHtmr,CallalorSfqy) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)";
            // @p0–@p6 map to the first seven entries. Only the update uses the eighth entry, the
            // id, for @p7.
            object[] values = { mx.CallalorPlxx, mx.CallalorYymc, dh, mx.CallalorBdym, mx.CallalorSfmr, mx.CallalorHtmr, mx.CallalorSfqy, mx.CallalorYyid };
            // The insert gets a seven-value array because its statement has no @p7.
            return AldaRaData.ExecuteCmd(sql, mx.CallalorYyid > 0 ? values : new object[] { mx.CallalorPlxx, mx.CallalorYymc, dh, mx.CallalorBdym, mx.CallalorSfmr, mx.CallalorHtmr, mx.CallalorSfqy });
        }
    }
}
