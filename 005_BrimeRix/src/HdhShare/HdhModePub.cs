/*
 * Supports two admin tasks: exporting query results and logging out. HdhDataOutWebFace renders a
 * posted form with one checkbox per field name, select-all, unselect and toggle buttons, an Excel
 * or HTML choice and hidden context fields. HdhDataOutHandle runs on the post-back: it reads the
 * chosen fields and format from Hegr and exports the caller's SQL through AldaRaDataOut. The field
 * names offered by the form must therefore be column names of that SQL's result.
 * HdhLoginOutOverSession clears the admin and member session values and cookies.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorModel;
using QuameNo.HdhApiSon;
using PrideRen;
using AldaRaSub;
using BrimeRix.BeltedorParse;


namespace BrimeRix.HdhShare
{
    public class HdhModePub
    {
        #region 导出相关
        /// <summary>
        /// 操作记录和日志导出通用程序 模型管理也在用
        /// </summary>
        public static string HdhDataOutWebFace(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh, string hdhHiddenBtn, string hdhOutField)
        {
            StringBuilder sbs = new StringBuilder();
            // The list is split on commas without trimming, so a space after a comma becomes part
            // of the checkbox value. An empty string still yields one empty checkbox.
            string[] HdhmxzField = hdhOutField.Split(',');
            sbs.Append("<form action='?actin=ok' method='post' name='checkboxform'>");
            sbs.Append("<table width='90%' cellpadding='10'><tr><td>");
            sbs.Append("<div class='zlmxs'>");
            for (int i = 0; i < HdhmxzField.Length; i++)
            {
                // Ids are numbered from 1. All boxes share the name HdhDataOutField, and the
                // handler reads the checked values as a comma list.
                sbs.Append("\r\n                                <label class='pzjs' for='CallalorDoRecord" + (i + 1).ToString() + "'>\r\n                                <input type='checkbox' name='HdhDataOutField' id='CallalorDoRecord" + (i + 1).ToString() + "' value='" + HdhmxzField[i] + "'>\r\n                                " + HdhmxzField[i] + " &nbsp;&nbsp;&nbsp;&nbsp;\r\n                                </label>\r\n                                ");
            }
            sbs.Append("</div>");
            sbs.Append("</td></tr>");
            // The checkbox count passed to the script functions has to match the ids
            // CallalorDoRecord1..N built above.
            sbs.Append("<tr class='submithdhcmstr'><td>\r\n                            <input type=button value='" + BeltedorAllAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + HdhmxzField.Length.ToString() + ")' class='xan'>\r\n                            <input type=button value='" + BeltedorAllAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + HdhmxzField.Length.ToString() + ")' class='xan'>\r\n                            <input type=button value='" + BeltedorAllAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + HdhmxzField.Length.ToString() + ")' class='xan'>\r\n                            <inpu type='hidden' value='' name='AldaRaOutField' id='AldaRaOutField'>\r\n                            <b>导出方式：</b>\r\n                            <label for='lx2'><input type='radio' value='2' name='lx' id='lx2' checked>EXCEL文件格式</label>\r\n                            <label for='lx1'><input type='radio' value='1' name='lx' id='lx1'>HTML网页格式</label>\r\n                            <input type='submit' value='导出' class='antjk'>\r\n                            </td></tr>\r\n                            ");
            // These hidden fields carry CallalorKenbest, CallalorType and CallalorThree="ok" back
            // with the post. hdhHiddenBtn lets the caller add its own markup inside the table.
            sbs.Append(HdhStruct.BtnSubHide("CallalorKenbest", Hegr.CallalorKenbest, ""));
            sbs.Append(HdhStruct.BtnSubHide("CallalorType", Hegr.CallalorType, ""));
            sbs.Append(HdhStruct.BtnSubHide("CallalorThree", "ok", ""));
            sbs.Append(hdhHiddenBtn);

            sbs.Append("</table>");
            sbs.Append("</form>");
            return sbs.ToString();
        }

        /// <summary>
        /// 操作记录和日志导出通用 模型管理也在用
        /// </summary>
        public static void HdhDataOutHandle(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh, string strSql,  string hdhFileName)
        {
            // An empty selection sends the user back with a message and exports nothing.
            if (Hegr.HdhDataOutField.Trim().Length.Equals(0)) { AldaRaFun.FunHistoryBack("请正确选择要导出的字段！"); return; }
            // lx "2" (the form's default) exports through NPOI to Excel, "1" exports HTML, and any
            // other value ends in AldaRaOver.
            switch (Hegr.lx)
            {
                case "2":
                    // Only word characters, brackets, dots and commas are allowed.
                    // "CallalorMc,[CallalorTssj]" passes, while "a b" or "count(*)" sends the user
                    // back.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(Hegr.HdhDataOutField, @"^[\w\[\]\.,]+$")) { AldaRaFun.FunHistoryBack("请正确选择要导出的字段！"); return; }
                    // The alias aldara is needed because a derived table in a FROM clause must be
                    // named.
                    strSql = "select " + Hegr.HdhDataOutField + " from (" + strSql + ")aldara"; ;
                    // For example, strSql "select * from T where x=1" with fields "a,b" becomes
                    // "select a,b from (select * from T where x=1)aldara", so only the chosen
                    // columns are fetched.
                    AldaRaDataOut.HdhOutDataTableNpoiToExcel(AldaRaData.GetDataTable(strSql), hdhFileName);
                    break;
                case "1":
                    // The HTML path runs strSql unchanged and passes the field list to the
                    // exporter, which applies the selection there.
                    AldaRaDataOut.HdhOutDataTableHtmlToExcel(AldaRaData.GetDataTable(strSql), Hegr.HdhDataOutField, "", hdhFileName);
                    break;
                default: AldaRaFun.AldaRaOver("导出格式选择错误"); break;
            }
        }

        #endregion

       
      


        #region 退出相关

        /// <summary>
        /// 退出会员后台 前台和后台退出的时候要清除session 存储的信息
        /// </summary>
        public static void HdhLoginOutOverSession(GetBeltedor Gh)
        {
            // The admin object is stored under a key per language, so both the current and the
            // admin language keys are cleared.
            AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.SesAdminBeltedorEnCallalorBeltedor + Gh.BeltedorNowLanguageCode, null);
            AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.SesAdminBeltedorEnCallalorBeltedor + Gh.BeltedorAdminLanguageCode, null);
            AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.SesAdminBeltedorEnCallalorGlcy, null);
            AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.SesAdminHdhGetHdhSes, null);
            // These session entries are set to an empty string rather than removed, so code that
            // tests them must treat "" as logged out.
            HttpContext.Current.Session[AllVar.SesAdmin] = "";
            // The admin user-name and password cookies are cleared individually before all cookies
            // under CokAdminSet are deleted below.
            AldaRaFun.AldaRaCookiesSet(AllVar.CokAdminSet, AllVar.CokAdminUse, null, 0, true);
            AldaRaFun.AldaRaCookiesSet(AllVar.CokAdminSet, AllVar.CokAdminPwd, null, 0, true);
            HttpContext.Current.Session[AllVar.SesDsfdlId] = "";
            HttpContext.Current.Session[AllVar.SesDsfdlId] = "";
            HttpContext.Current.Session[AllVar.SesDsfdlKey] = "";

            //会员
            AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, null);
            HttpContext.Current.Session[AllVar.MemName] = "";
            AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet, AllVar.CokMemUse, null, 0, true);
            AldaRaFun.AldaRaCookiesDelAll(AllVar.CokAdminSet);

            //把会员的session 清除
            AldaRaFun.AldaRaSetSesVal(AllVar.SesMemBeltedorEnCallalorHysj, null);
            // HdhToTestAdNow runs only after every session and cookie value above has been reset.
            HdhGetSub.HdhToTestAdNow();
        }
        #endregion

    }
}
