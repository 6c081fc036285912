/*
 * Loads site settings into public fields that callers read after calling a loader. getCsYn sets
 * three on/off switches from HdhDataGet.GetCsYn, looked up by the names of BeltedorEnumCskg
 * members. getWzlm reads one row of CallalorWzLm by id into the shared Fdlm object, replacing
 * whatever an earlier call put there. Nothing runs on construction: the switches stay false and
 * Fdlm stays as created until the matching loader is called.
 */
using System.Data;
using System.Web;
using AldaRa.AppCode.AppStruct;
using FennoNor;
using TalraRa;
using AldaRaSub;

namespace AldaRa.AppCode.AppSys
{
    /// <summary>
    /// 获取系统参数
    /// </summary>
    public class GetControl : IGetControl
    {
        /// <summary>
        /// These switches start as false and only change when getCsYn runs. Each is filled from the
        /// setting whose key is the string form of a BeltedorEnumCskg member, so renaming that
        /// member changes which setting is read.
        /// </summary>
        public bool CallalorNemberArtic = false;
        public bool CallalorHdhzdshysh = false;
        public bool CallalorHdhxzzhfw = false;
        /// <summary>
        /// 获取网站系统参数
        /// </summary>
        public void getCsYn()
        {
            //文章文集
            CallalorNemberArtic = HdhDataGet.GetCsYn(BeltedorEnumCskg.donformemberartic.ToString());
            //会员审核
            CallalorHdhzdshysh = HdhDataGet.GetCsYn(BeltedorEnumCskg.donforhdhzdshysh.ToString());
            //专属客服
            CallalorHdhxzzhfw = HdhDataGet.GetCsYn(BeltedorEnumCskg.donforhdhxzzhfw.ToString());

        }


        /// <summary>
        /// 栏目系统参数
        /// </summary>
        public FieldCallalorWzlm Fdlm = new FieldCallalorWzlm();

        /// <summary>
        /// 获取栏目系统参数
        /// </summary>
        /// <param name="CallalorLmId">栏目id</param>
        public void getWzlm(string CallalorLmId)
        {
            // Every field is cleared before the query. An id that matches no row therefore leaves
            // Fdlm as empty strings instead of the previous column's data. A field added to
            // FieldCallalorWzlm needs a line in this block and one in the copy block below.
            Fdlm.CallalorId = "";
            Fdlm.CallalorLb = "";
            Fdlm.CallalorMc = "";
            Fdlm.CallalorMs = "";
            Fdlm.CallalorPl = "";
            Fdlm.CallalorYn = "";
            Fdlm.CallalorSj = "";
            Fdlm.CallalorWx = "";
            Fdlm.CallalorPcMb = "";
            Fdlm.CallalorSjMb = "";
            Fdlm.CallalorPcLr = "";
            Fdlm.CallalorSjLr = "";
            Fdlm.CallalorTgYn = "";
            Fdlm.CallalorPcZMb = "";
            Fdlm.CallalorSjZMb = "";
            Fdlm.CallalorPlYn = "";
            Fdlm.CallalorSeoBt = "";
            Fdlm.CallalorSeoGjc = "";
            Fdlm.CallalorSeoMs = "";
            Fdlm.CallalorMlm = "";
            Fdlm.CallalorUrl = "";
            Fdlm.CallalorHtml = "";
            Fdlm.CallalorLmtOne = "";
            Fdlm.CallalorLmtTwo = "";
            Fdlm.CallalorLmtBnt = "";
            Fdlm.CallalorFbt = "";
            Fdlm.CallalorLmms = "";
            Fdlm.CallalorXcxYn = "";
            Fdlm.CallalorCj = "";
            //栏目参数
            string CallalorCmdTxt = "select * from " + AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorLmId);
            // The id is passed through AldaRaGetNum before it is joined into the query, so it goes
            // into the SQL as a number and not as the raw text.
            using (DataTable CallalorTable = AldaRaData.GetDataTable(CallalorCmdTxt))
            {
                // With no matching row, the cleared values above are what callers see.
                if (CallalorTable.Rows.Count > 0)
                {
                    // Only the first row is read. Each column is copied with ToString, so a
                    // database null becomes an empty string. Each column name here must match a
                    // column of CallalorWzLm.
                    DataRow CallalorRow = CallalorTable.Rows[0];
                    Fdlm.CallalorId = CallalorRow["CallalorId"].ToString();
                    Fdlm.CallalorLb = CallalorRow["CallalorLb"].ToString();
                    Fdlm.CallalorMc = CallalorRow["CallalorMc"].ToString();
                    Fdlm.CallalorMs = CallalorRow["CallalorMs"].ToString();
                    Fdlm.CallalorPl = CallalorRow["CallalorPl"].ToString();
                    Fdlm.CallalorYn = CallalorRow["CallalorYn"].ToString();
                    Fdlm.CallalorSj = CallalorRow["CallalorSj"].ToString();
                    Fdlm.CallalorWx = CallalorRow["CallalorWx"].ToString();
                    Fdlm.CallalorPcMb = CallalorRow["CallalorPcMb"].ToString();
                    Fdlm.CallalorSjMb = CallalorRow["CallalorSjMb"].ToString();
                    Fdlm.CallalorPcLr = CallalorRow["CallalorPcLr"].ToString();
                    Fdlm.CallalorSjLr = CallalorRow["CallalorSjLr"].ToString();
                    Fdlm.CallalorTgYn = CallalorRow["CallalorTgYn"].ToString();
                    Fdlm.CallalorPcZMb = CallalorRow["CallalorPcZMb"].ToString();
                    Fdlm.CallalorSjZMb = CallalorRow["CallalorSjZMb"].ToString();
                    Fdlm.CallalorPlYn = CallalorRow["CallalorPlYn"].ToString();
                    Fdlm.CallalorSeoBt = CallalorRow["CallalorSeoBt"].ToString();
                    Fdlm.CallalorSeoGjc = CallalorRow["CallalorSeoGjc"].ToString();
                    Fdlm.CallalorSeoMs = CallalorRow["CallalorSeoMs"].ToString();
                    Fdlm.CallalorMlm = CallalorRow["CallalorMlm"].ToString();
                    Fdlm.CallalorUrl = CallalorRow["CallalorUrl"].ToString();
                    Fdlm.CallalorHtml = CallalorRow["CallalorHtml"].ToString();
                    Fdlm.CallalorLmtOne = CallalorRow["CallalorLmtOne"].ToString();
                    Fdlm.CallalorLmtTwo = CallalorRow["CallalorLmtTwo"].ToString();
                    Fdlm.CallalorLmtBnt = CallalorRow["CallalorLmtBnt"].ToString();
                    Fdlm.CallalorFbt = CallalorRow["CallalorFbt"].ToString();
                    Fdlm.CallalorLmms = CallalorRow["CallalorLmms"].ToString();
                    Fdlm.CallalorXcxYn = CallalorRow["CallalorXcxYn"].ToString();
                    Fdlm.CallalorCj = CallalorRow["CallalorCj"].ToString();
                }
            }
        }
    }
}
