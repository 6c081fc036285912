/*
 * Builds two admin pages as HTML strings: a paged, filterable list of system log records with
 * single, batch and bulk deletion, and a table of share links for article columns and topic
 * columns. Both methods read request values through AldaRaFun, query tables whose names start with
 * the AllVar.SjkQz() prefix, and return markup for the caller to embed. The log page posts back to
 * itself. The CallalorType request value picks a delete action or, by default, the listing. The
 * listing writes numbered checkboxes plus a CallalorCount hidden field, which the batch-delete
 * branch reads back. Every delete control and action is gated by the same AdminIsDemoIsTrue check
 * with the "xtrzsc" key.
 */
using FennoNor;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using TalraRa;
using System;
using System.Data;
using System.Linq;
using System.Web;
using AldaRaSub;
using static TalraRa.BeltedorModel.BeltedorAdminMain;
using static TalraRa.BeltedorModel.BeltedorGetFun;
using static TalraRa.BeltedorStruct;
using BeltedorLogType = TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorLogType;
using BeltedorDataType = TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.SessionState;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// Holds page builders that each return a complete HTML fragment; the shown methods keep no
    /// instance state between calls.
    /// </summary>
    public class BeltedorPublicSub
    {
        /// <summary>
        /// Returns the log-management page. The type filter and page number travel in the query
        /// string. Delete actions come back either as links (delall, scxx) or as the posted
        /// checkbox form (donfordoallchoice). Every branch except the listing ends in a prompt or
        /// error box instead of table markup.
        /// </summary>
        public string BeltedorCzrz(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            BeltedorPublicSub hps = new BeltedorPublicSub();
            string CallalorKenbest = Hegr.CallalorKenbest;
            string AdminHref = Hegr.AdminHref;//获取当前所有地址
            string CallalorHTML = "";
            string CallalorSql = "";
            string CallalorUrl;
            // CallalorType chooses the switch branch below; any value not matched, including an
            // empty one, shows the listing.
            string CallalorType = AldaRaFun.AldaRaRequest("CallalorType",0);
            // Log type filter from the query string; 0 means all types and is also the value of
            // the dropdown's first option.
            int beltedorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("BeltedorLx", 0));
            string beltedorLxString = beltedorLx.ToString();
            BeltedorAllCw beltedorAllCw = new BeltedorAllCw();
            // The page opens with the admin header and a left panel. AdminRightR closes each
            // panel, and the page builds two of them: a toolbar holding the filter, then the body.
            CallalorHTML += AdminRightTop("", "");
        CallalorHTML += AdminRightL();
        // Base filter shared by the count query and the page queries; starting with CallalorId>0
        // lets every later condition be appended with "and".
        string CallalorViewCjwhere = AllVar.DVarKg + " where rz.CallalorId>0";
        // The first '|' segment of the admin role, with brackets removed, is read as a number.
        // Above 1, the list is limited to rows whose CallalorYh equals the session's admin. For
        // example, "[2]|..." gives 2 and limits the view, while "[1]|..." shows every admin's
        // logs.
        if (AldaRaFun.AldaRaGetNum(Gh.BeltedorGetAdminRole.Split('|')[0].Replace("[", "").Replace("]", ""))>1){
            CallalorViewCjwhere = CallalorViewCjwhere+ " and rz.CallalorYh='" + AldaRaFun.AldaRaGetSesVal(AllVar.SesAdmin) + "' ";
        }
        // The bulk delete link is shown only to admins passing the xtrzsc check. It points back to
        // this page with CallalorType=delall and asks for confirmation in the browser first.
        if (AdminIsDemoIsTrue(Gh, "xtrzsc", false)){
            CallalorHTML += FunAnBackHrefCss(Gh, "删除所有日志", AdminHref + "&CallalorType=delall\" onclick=\"checkclick('确定删除所有日志？删除后不可恢复');", "xan", "auto", "");
            }
            // Changing the dropdown reloads the page with only CallalorKenbest and the new
            // BeltedorLx, so paging starts again at the first page.
            CallalorHTML = CallalorHTML + "<select name='BeltedorLx' id='BeltedorLx' size='1' class='xan' OnChange=\"location.href='?CallalorKenbest=" + CallalorKenbest + "&BeltedorLx='+this.value\">";
        CallalorHTML += "<option value='0'>所有类型</option>";
        // Writes one option per BeltedorLogType value, labelled with the enum member name; the
        // option equal to the current filter is marked selected.
        foreach (int foreach_state in Enum.GetValues(typeof(BeltedorLogType)))
        {
            CallalorHTML = CallalorHTML + "<option value='" + foreach_state.ToString() + "' " + (foreach_state.Equals(AldaRaFun.AldaRaGetNum(beltedorLxString)) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorLogType), foreach_state) + "</option>";
        }
        CallalorHTML += "</select>";
        // This address is the return target for prompts and the base for paging and single-delete
        // links. It keeps the current type filter, so the user lands back on the same filtered
        // view.
        CallalorUrl = AdminHref;
        CallalorUrl = CallalorUrl + "&BeltedorLx=" + beltedorLxString;

        // A positive type adds an equality filter; the value is the integer from AldaRaGetNum
        // turned back into text.
        if (AldaRaFun.AldaRaGetNum(beltedorLxString) > 0) { CallalorViewCjwhere = CallalorViewCjwhere + " and rz.CallalorLx=" + beltedorLxString + ""; }

        // Closes the toolbar panel and opens the body panel that the switch below fills.
        CallalorHTML += AdminRightR();
        CallalorHTML += AdminRightL();
        string CallalorMessageNames;
        string CallalorViewCjzd;
        string CallalorViewCjsj;
        string CallalorViewCjlm;
        string CallalorViewCjbz;
        string CallalorViewCjip;
        string CallalorViewCjuser;
        string CallalorDoRecord;
        switch (CallalorType)
        {
            // Deletes every log row, or only the rows of the user named in the CallalorYh request
            // value when one is given; single quotes in that name are doubled before it goes into
            // the SQL literal.
            case "delall"://清空所有日志
                AdminIsDemo(Gh);
                if (AdminIsDemoIsTrue(Gh, "xtrzsc", false))
                {
                    CallalorMessageNames = AldaRaFun.AldaRaRequest("CallalorYh",0);
                    if(CallalorMessageNames.Trim().Length>0)
                    {
                        CallalorSql = "delete from " + AllVar.SjkQz() + "CallalorXtrz where CallalorYh='" + CallalorMessageNames.Replace("'", "''") + "'";
                    }
                    else
                    {
                        CallalorSql = "delete from " + AllVar.SjkQz() + "CallalorXtrz";
                    }
                    AldaRaData.ExecuteCmd(CallalorSql);
                    AldaRaFun.AldaRaPromptBox(BeltedorAllTs.Tsxx_Czcg, CallalorUrl);
                }
                else
                {
                    AldaRaFun.AldaRaErrorToBack("没有日志删除的权限");
                }
                break;
            // Deletes one log row by id. The id passes through AldaRaGetNum, so only its numeric
            // value reaches the SQL; beltedorLx is reused here as scratch space for that id.
            case "scxx":
                if (AdminIsDemoIsTrue(Gh, "xtrzsc", false))
                {
                    AdminIsDemo(Gh);
                    beltedorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId",0));
                    CallalorMessageNames = beltedorLx.ToString();
                    CallalorSql = "delete from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorXtrz" + AllVar.DVarKg + AllVar.DVarKg + " where CallalorId=" + CallalorMessageNames + "";
                    AldaRaData.ExecuteCmd(CallalorSql);
                    AldaRaFun.AldaRaPromptBox(BeltedorAllTs.Tsxx_Czcg, CallalorUrl);
                }
                else
                {
                    AldaRaFun.AldaRaErrorToBack("没有日志删除的权限");
                }
                break;
            // Handles the posted list form. CallalorCount is how many rows the page rendered, and
            // DoChoice is the radio button picked; only delerecord is acted on.
            case "donfordoallchoice"://--------固定-----所有选中操作
                AdminIsDemo(Gh);
                CallalorViewCjzd = AldaRaFun.AldaRaRequest("CallalorCount");
                CallalorDoRecord = AldaRaFun.AldaRaRequest("DoChoice");
        // CallalorViewCjuser is reused here as the return address for this branch's prompt boxes.
        CallalorViewCjuser = AdminHref;
        switch (CallalorDoRecord)
                {
                    case "delerecord":
                        if (AdminIsDemoIsTrue(Gh, "xtrzsc", false))
                        {
                            // Checkbox names run from CallalorDoRecord1 to CallalorDoRecordN,
                            // matching the numbering written by the listing. An id that comes back
                            // as 0 is skipped instead of deleted. Convert.ToInt16 throws on text
                            // that is not a number within the Int16 range.
                            for (int i = 1; i <= Convert.ToInt16(CallalorViewCjzd); i++)
                            {
                                beltedorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString(),0));
                                CallalorMessageNames = beltedorLx.ToString();
                                if (CallalorMessageNames != "0") {
                                    CallalorSql = "delete from " + AllVar.SjkQz() + "CallalorXtrz where CallalorId=" + CallalorMessageNames + "";
                                    AldaRaData.ExecuteCmd(CallalorSql);
                                }
                                }
                        }
                        else
                        {
                            AldaRaFun.AldaRaErrorToBack("没有日志删除的权限");
                        }
                        break;
                        // Any other DoChoice, including none selected, shows the operation-error
                        // prompt.
                        default:
                        AldaRaFun.AldaRaPromptBox(beltedorAllCw.Error_Czcw, CallalorViewCjuser);
                        break;
                }
                // The success prompt follows the inner switch whichever case it took.
                AldaRaFun.AldaRaPromptBox(BeltedorAllTs.Tsxx_Czcg, CallalorViewCjuser);
                break;
            default:

                // Counts rendered rows. The count numbers the checkboxes and is posted back as
                // CallalorCount, so it must advance once per row before that row's checkbox is
                // written.
                int CallalorViewNowCj = 0;//编号,不要修改
                CallalorHTML += "<table border=0 width=100% cellapdding=0 cellspacing=0>\n";//设置表单显示方式---------------开始开始
                CallalorHTML += "<tr>";
                CallalorHTML += "<td valign=\"top\">";
                string CallalorGetPageUrl = CallalorUrl;//获取当前地址栏，用于换页
                // Fixed page size of 20 rows.
                int CallalorViewNumberCj = 20;
                int CallalorViewPageNowCj = 0;
                CallalorViewNumberCj = 20;
                CallalorViewPageNowCj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow",0));//获取当前页，以便跳转到那一页
                // Page 0 is treated as page 1.
                if (CallalorViewPageNowCj == 0) { CallalorViewPageNowCj = 1; }
                CallalorSql = "select count(*) from " + AllVar.SjkQz() + "CallalorXtrz rz" + CallalorViewCjwhere + "";
                int CallalorGetSqlPage = AldaRaData.CountCmd(CallalorSql);
                // Ceiling division: 45 rows give 44/20+1 = 3 pages. 0 rows give -1/20+1 = 1,
                // because integer division truncates toward zero, so the clamp below never
                // produces page 0.
                int CallalorBeltedorPageNums = (CallalorGetSqlPage - 1) / CallalorViewNumberCj + 1;//加页计数
                // Pages past the end fall back to the last page; for example, PageNow=9 with 3
                // pages shows page 3.
                if (CallalorViewPageNowCj > CallalorBeltedorPageNums) { CallalorViewPageNowCj = CallalorBeltedorPageNums; }
                // The first page simply takes the newest rows. Later pages use "not in" over an
                // inner query with the same filter and order to leave out rows already shown.
                // BeltedorGetPageTopRecord supplies the fragments placed before the column list
                // and after the order by, with mode 2 used for the inner query.
                if (CallalorViewPageNowCj < 2)
                {
                    // The left join adds the admin's display name, admin_xm, while keeping log
                    // rows whose user has no matching CallalorGlcy record.
                    CallalorSql = @"
                        select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(CallalorViewNumberCj, CallalorViewPageNowCj, BeltedorDataType.Int, 1) + @" 
                         rz.CallalorId,rz.CallalorYh,rz.CallalorLx,rz.CallalorLm,rz.CallalorBz,rz.CallalorSj,rz.CallalorIp
                         ,gl.admin_xm
                         from " + AllVar.SjkQz() + @"CallalorXtrz rz
                         left join " + AllVar.SjkQz() + @"CallalorGlcy gl on rz.CallalorYh=gl.admin
                         " + CallalorViewCjwhere + @"
                          order by rz.CallalorSj Desc
                        " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(CallalorViewNumberCj, CallalorViewPageNowCj, BeltedorDataType.DateTime, 1) + @"";
                }
                else
                {
                    CallalorSql = @"
                        select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(CallalorViewNumberCj, CallalorViewPageNowCj, BeltedorDataType.Int, 1) + @" 
                         rz.CallalorId,rz.CallalorYh,rz.CallalorLx,rz.CallalorLm,rz.CallalorBz,rz.CallalorSj,rz.CallalorIp
                         ,gl.admin_xm
                         from " + AllVar.SjkQz() + @"CallalorXtrz rz
                         left join " + AllVar.SjkQz() + @"CallalorGlcy gl on rz.CallalorYh=gl.admin
                        " + CallalorViewCjwhere + @" and rz.CallalorId not in
                         (
                         select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(CallalorViewNumberCj, CallalorViewPageNowCj, BeltedorDataType.Int, 2) + @" rz.CallalorId 
                         from " + AllVar.SjkQz() + "CallalorXtrz rz\r\n                         left join " + AllVar.SjkQz() + @"CallalorGlcy gl on rz.CallalorYh=gl.admin
                         " + CallalorViewCjwhere + @"
                          order by rz.CallalorSj Desc" + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(CallalorViewNumberCj, CallalorViewPageNowCj, BeltedorDataType.DateTime, 2) + @"
                         )
                          order by rz.CallalorSj Desc
                        " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(CallalorViewNumberCj, CallalorViewPageNowCj, BeltedorDataType.DateTime, 1) + @"";
                }

                // The form submits back to this page; the hidden fields written below carry
                // CallalorType and CallalorKenbest so the post reaches the batch branch.
                CallalorHTML += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";

                CallalorHTML += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";//栏目表格，以此区分
                CallalorHTML += "<tr class='bjsls'>";
                CallalorHTML += "<td width=\"10\"></td>\n";
                CallalorHTML += "<td width=50><b class='white'>编号</b></td>\n";
                CallalorHTML += "<td width=\"300\" align='center'><b class='white'>日志详情</b></td>\n";
                CallalorHTML += "<td width=50><b class='white'>操作用户</b></td>\n";
                CallalorHTML += "<td width=50><b class='white'>所属模块</b></td>\n";
                CallalorHTML += "<td width=\"200\" align='center'><b class='white'>生成时间</b></td>\n";
                CallalorHTML += "<td width=\"200\" align='center'><b class='white'>操作IP</b></td>\n";
                CallalorHTML += "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                CallalorHTML += "</tr>\n";
                // The using block releases the table even if rendering a row throws.
                using (System.Data.DataTable CallalorDataCj = AldaRaData.GetDataTable(CallalorSql))
                {
                    foreach (System.Data.DataRow ROW in CallalorDataCj.Rows)
                    {
                        CallalorViewNowCj = CallalorViewNowCj + 1;//计数
                        CallalorMessageNames = AldaRaFun.AldaRaObjectToString(ROW["CallalorId"]);
                        // Columns land in variables whose names do not match them.
                        // CallalorViewCjuser holds CallalorLm and CallalorViewCjzd holds the IP.
                        // CallalorViewCjwhere, no longer needed for SQL, holds admin_xm.
                        CallalorViewCjip =  AldaRaFun.AldaRaObjectToString(ROW["CallalorYh"]);
                        CallalorViewCjlm = AldaRaFun.AldaRaObjectToString(ROW["CallalorLx"]);
                        CallalorViewCjuser = AldaRaFun.AldaRaObjectToString(ROW["CallalorLm"]);
                        CallalorViewCjbz = AldaRaFun.AldaRaObjectToString(ROW["CallalorBz"]);
                        CallalorViewCjsj = AldaRaFun.AldaRaObjectToString(ROW["CallalorSj"]);
                        CallalorViewCjzd = AldaRaFun.AldaRaObjectToString(ROW["CallalorIp"]);
                        CallalorViewCjwhere = AldaRaFun.AldaRaObjectToString(ROW["admin_xm"]);
                        CallalorHTML += "<tr><td width=\"10\"></td>\n";
                        CallalorHTML += "<td align='center'>\n"; CallalorHTML += "" + CallalorMessageNames + "</td>\n";
                        // The checkbox name uses the running row number while its value is the
                        // record id. The label points at the box's id, so clicking the description
                        // toggles it. Text from the database is HTML-encoded before output.
                        CallalorHTML += "<td align='left'>"; CallalorHTML += "<label for=\"a" + CallalorMessageNames + "\"><input type=checkbox name='CallalorDoRecord" + CallalorViewNowCj.ToString() + "' value='" + CallalorMessageNames + "' id=\"a" + CallalorMessageNames + "\" style='Border:0px;'>\n"; CallalorHTML += "" + HttpUtility.HtmlEncode(CallalorViewCjbz) + "</label></td>\n";
                        CallalorHTML += "<td align='center'>\n"; CallalorHTML += "" + HttpUtility.HtmlEncode(CallalorViewCjwhere) + "</td>\n";
                        // The stored type number is shown as its BeltedorLogType member name; an
                        // undefined number gives null, which concatenates as an empty cell.
                        CallalorHTML += "<td align='center'>\n"; CallalorHTML += "" + Enum.GetName(typeof(BeltedorLogType), AldaRaFun.AldaRaGetNum(CallalorViewCjlm)) + "</td>\n";
                        CallalorHTML += "<td align='center' style='word-break: break-all; overflow:hidden;'>\n";
                        CallalorHTML += HttpUtility.HtmlEncode(CallalorViewCjsj);
                        CallalorHTML += "</td>\n";
                        CallalorHTML += "<td align='center'>\n"; CallalorHTML += "" + HttpUtility.HtmlEncode(CallalorViewCjzd) + "</td>\n";
                        CallalorHTML += "<td height=\"30\" align='center'>\n";
                        // The per-row delete link, shown under the same xtrzsc check, calls this
                        // page with CallalorType=scxx and the row id after a confirmation.
                        if (AdminIsDemoIsTrue(Gh, "xtrzsc", false))
                        {
                            CallalorHTML += FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, CallalorUrl + "&CallalorType=scxx&CallalorId=" + CallalorMessageNames + "", "xan_blue", BeltedorAllTs.Tsxx_Qdsccjl);
                        }
                        CallalorHTML += "</td>\n"; CallalorHTML += "</tr>\n";
                    }
                    CallalorDataCj.Clear();
                    CallalorDataCj.Dispose();
                }
                //-----开始栏目列表
                CallalorHTML += "</table>\n";
                CallalorSql = "";
                // Without delete rights the form gets no submit button and no batch fields.
                if (AdminIsDemoIsTrue(Gh, "xtrzsc", false))
                {
                    CallalorHTML += "<div class='CallalorNoBorder'>\n";
                    // The select-all, select-none and invert buttons pass the row count to the
                    // page's script functions, matching the checkbox numbering 1 to N.
                    CallalorHTML += "<input type=button value='" + BeltedorAllAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + CallalorViewNowCj.ToString() + ")' class=\"antjk\"><input type=button value='全部不选' onClick='UnCallalorCheckDoAll(" + CallalorViewNowCj.ToString() + ")' class=\"antjk\"><input type=button value='选择转换' onClick='CallalorSwitchAll(" + CallalorViewNowCj.ToString() + ")' class=\"antjk\">\n";
                    CallalorHTML += "<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorAllAn.An_Sc;
                    CallalorHTML += "<input type=hidden name=CallalorType value='donfordoallchoice'>\n";
                    CallalorHTML += "<input type=hidden name=CallalorKenbest value='" + CallalorKenbest + "'>\n";
                    // Writes CallalorCount with the number of rendered rows, which the batch
                    // branch uses as its loop bound.
                    CallalorHTML += BtnSubHide("CallalorCount", CallalorViewNowCj.ToString(), "");
                    CallalorHTML += "<input type=submit value='" + BeltedorAllAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('确认您的操作，如果是删除记录，将无法恢复！');\">\n";
                    CallalorHTML += "</div>\n";
                }
                CallalorHTML += "</form>\n";//checkboxform
                //-----结束栏目列表文章
                CallalorHTML += FunGetPage(Gh, CallalorGetSqlPage, CallalorViewNumberCj, CallalorViewPageNowCj, CallalorGetPageUrl);
                CallalorHTML += "</td></tr></table>\n";
                break;
        }
        // Closes the body panel for every branch, then adds the footer.
        CallalorHTML += AdminRightR();
        CallalorHTML += AdminRightFot("divelse", "38px");
        return CallalorHTML;
        }
        /// <summary>
        /// Returns a table of share links. It lists level-one article columns for the admin's
        /// language, each followed by its child columns and their article categories, and then the
        /// enabled topic columns. Each row shows the id, an indented name with a copy button, and a
        /// text box holding the link that selects and copies itself when clicked.
        /// </summary>
        public string BeltedorLmfs(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string CallalorHTML = "";
            CallalorHTML += "<table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>\r\n           <tr class='bjsls'><td width='10'></td>\r\n           <td width=40><b class='white'>编号</b></td>\r\n           <td width='400' align='center'><b class='white'>栏目名称</b></td>\r\n           <td align='center'><b class='white'>分享地址</b></td>\r\n           </tr>";

            //文章列表
            using (System.Data.DataTable CallalorDataCj = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 and CallalorYydh='"+ Gh.BeltedorAdminLanguageCode + "'"))
            {
                foreach (System.Data.DataRow ROW in CallalorDataCj.Rows)
                {
                    // Link shape: CallalorJym + SetUrlValue(CallalorSsMl +
                    // "default.aspx?Dyj=<id>#<name>"). Children use Dej and the third level uses
                    // Dsj, so the query key tells which level the id belongs to.
                    string urlCj = Gh.GhCallalorBeltedor.CallalorSsMl + "default.aspx?Dyj=" + ROW["CallalorId"]?.ToString() + "#"+ ROW["CallalorMc"]?.ToString() + "";
                    urlCj = Gh.GhCallalorBeltedor.CallalorJym + AldaRaGetSub.SetUrlValue(urlCj, Gh);
                    // The input id shareid<id> is what the copy button in the same row looks up
                    // with getElementById.
                    string AddHtmlCj = "<input type = 'text' id = 'shareid" + ROW["CallalorId"]?.ToString() + "' value = '" + urlCj + "' style = 'width:100%;' onclick =\"this.select(); document.execCommand('Copy'); alert('已复制！');\" >";
                    CallalorHTML += @"
                    <tr>
                    <td></td>
                    <td>" + ROW["CallalorId"]?.ToString() + @"</td>
                    <td><span class='wzauto'>" + ROW["CallalorMc"]?.ToString() + "</span><input type='button' value='复制' class='xan' onclick=\"document.getElementById('shareid" + ROW["CallalorId"]?.ToString() + "').select(); document.execCommand('Copy'); alert('已复制！');\" ></td>\r\n                    <td>" + AddHtmlCj + @"</td>
                    <tr>
                    ";
                    // Second level: columns whose CallalorLb is the current top-level id. They are
                    // written right after their parent and indented with four non-breaking spaces.
                    using (System.Data.DataTable CallalorDataCjB = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorLb=" + ROW["CallalorId"]?.ToString() + ""))
                    {
                        foreach (System.Data.DataRow ROWB in CallalorDataCjB.Rows)
                        {
                            urlCj = Gh.GhCallalorBeltedor.CallalorSsMl + "default.aspx?Dej=" + ROWB["CallalorId"]?.ToString() + "#" + ROWB["CallalorMc"]?.ToString() + "";
                            urlCj = Gh.GhCallalorBeltedor.CallalorJym + AldaRaGetSub.SetUrlValue(urlCj, Gh);
                            AddHtmlCj = "<input type = 'text' id = 'shareid" + ROWB["CallalorId"]?.ToString() + "' value = '" + urlCj + "' style = 'width:100%;' onclick =\"this.select(); document.execCommand('Copy'); alert('已复制！');\" >";
                            CallalorHTML += @"
                            <tr>
                            <td></td>
                            <td>" + ROWB["CallalorId"]?.ToString() + @"</td>
                            <td><span class='wzauto'>&nbsp;&nbsp;&nbsp;&nbsp;" + ROWB["CallalorMc"]?.ToString() + "</span><input type='button' value='复制' class='xan' onclick=\"document.getElementById('shareid" + ROWB["CallalorId"]?.ToString() + "').select(); document.execCommand('Copy'); alert('已复制！');\" ></td>\r\n                            <td>" + AddHtmlCj + @"</td>
                            <tr>
                            ";
                            // The third level comes from CallalorWzlb, matched on CallalorDlb to
                            // the second-level id, and is indented with six non-breaking spaces.
                            using (System.Data.DataTable CallalorDataCjC = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzlb where CallalorDlb=" + ROWB["CallalorId"]?.ToString() + ""))
                            {
                                foreach (System.Data.DataRow ROWC in CallalorDataCjC.Rows)
                                {
                                    urlCj = Gh.GhCallalorBeltedor.CallalorSsMl + "default.aspx?Dsj=" + ROWC["CallalorId"]?.ToString() + "#" + ROWC["CallalorMc"]?.ToString() + "";
                                    urlCj = Gh.GhCallalorBeltedor.CallalorJym + AldaRaGetSub.SetUrlValue(urlCj, Gh);
                                    AddHtmlCj = "<input type = 'text' id = 'shareid" + ROWC["CallalorId"]?.ToString() + "' value = '" + urlCj + "' style = 'width:100%;' onclick =\"this.select(); document.execCommand('Copy'); alert('已复制！');\" >";
                                    CallalorHTML += @"
                                    <tr>
                                    <td></td>
                                    <td>" + ROWC["CallalorId"]?.ToString() + @"</td>
                                    <td><span class='wzauto'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + ROWC["CallalorMc"]?.ToString() + "</span><input type='button' value='复制' class='xan' onclick=\"document.getElementById('shareid" + ROWC["CallalorId"]?.ToString() + "').select(); document.execCommand('Copy'); alert('已复制！');\" ></td>\r\n                                    <td>" + AddHtmlCj + @"</td>
                                    <tr>
                                    ";
                                }
                            }

                        }
                    }
                }
            }
            //文章列表

            //栏目列表
            using (System.Data.DataTable CallalorDataCj = AldaRaData.GetDataTable("select CallalorId,CallalorFlm,CallalorCjbh  from " + TalraRa.AllVar.SjkQz() + "CallalorZtlm where CallalorYn=1 order by CallalorCjbh asc"))
            {
                // Topic columns with CallalorYn=1, listed in ascending CallalorCjbh order; each
                // row gets a Dzl link built the same way as the article links.
                foreach (System.Data.DataRow ROW in CallalorDataCj.Rows)
                {
                    string urlCj = Gh.GhCallalorBeltedor.CallalorSsMl + "default.aspx?Dzl=" + ROW["CallalorId"]?.ToString() + "#" + ROW["CallalorFlm"]?.ToString() + "";
                    urlCj = Gh.GhCallalorBeltedor.CallalorJym + AldaRaGetSub.SetUrlValue(urlCj, Gh);
                    // Depth is the code length divided by 3. For example, a 9-character
                    // CallalorCjbh gives 3 and 9 non-breaking spaces of indent, and a 6-character
                    // one gives 6. Codes of 3 to 5 characters give depth 1 and no indent, because
                    // only depth above 1 is indented.
                    int CallalorViewWzid = AldaRaFun.AldaRaObjectToString(ROW["CallalorCjbh"]).Length/3;
                    string CallalorNbsp = "";
                    if(CallalorViewWzid > 1)
                    {
                        // Builds depth*3 filler characters and swaps each one for &nbsp;; the pipe
                        // only serves as that filler.
                        CallalorNbsp = new string('|', CallalorViewWzid * 3);
                        CallalorNbsp = CallalorNbsp.Replace("|", "&nbsp;");
                    }
                    // These ids use the shareidzt prefix, which keeps them apart from the
                    // article-column ids in the same table.
                    string AddHtmlCj = "<input type = 'text' id = 'shareidzt" + ROW["CallalorId"]?.ToString() + "' value = '" + urlCj + "' style = 'width:100%;' onclick =\"this.select(); document.execCommand('Copy'); alert('已复制！');\" >";
                    CallalorHTML += @"
                    <tr>
                    <td></td>
                    <td>" + ROW["CallalorId"]?.ToString() + @"</td>
                    <td><span class='wzauto'>"+ CallalorNbsp + "" + ROW["CallalorFlm"]?.ToString() + "</span><input type='button' value='复制' class='xan' onclick=\"document.getElementById('shareidzt" + ROW["CallalorId"]?.ToString() + "').select(); document.execCommand('Copy'); alert('已复制！');\" ></td>\r\n                    <td>" + AddHtmlCj + @"</td>
                    <tr>
                    ";
                }
            }
            //栏目列表

            CallalorHTML += @"</table>";
            // Both lists share the single table opened at the top, which is closed just before
            // returning.
            return CallalorHTML;
        }
    }
}
