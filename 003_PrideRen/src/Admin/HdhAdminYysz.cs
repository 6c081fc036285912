/*
 * Renders the admin page for managing languages, choosing by the request's CallalorType between a
 * list, an edit form, a save and a delete. All four paths share one BeltedorEnCallalorYysz
 * instance, which requestValue fills from the request, setValue loads by id and getDataRow fills
 * from each list row. The list's edit and delete links and the form's hidden fields feed
 * CallalorType and CallalorYyid back into the next request, so a round trip runs from the list to
 * add, then addok, then back to the list. Every path starts with the same two link buttons, and
 * the markup is returned as one string.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Text;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using FennoNor;
using AldaRaSub;
using TalraRa.PrivaNix.HdhSys;
using System.Security.AccessControl;


namespace PrideRen.Admin
{
    /// <summary>
    /// 语种设置管理
    /// </summary>
    public class HdhAdminYysz
    {

        /// <summary>
        /// 循环处理数据
        /// </summary>
        public static string YyszMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Collects the page's markup; the save and delete steps add nothing after the two
            // links, so for them only those links are returned.
            StringBuilder sb = new StringBuilder();
            // One model object serves every branch: it carries the form values, the loaded row
            // and, in the list, each row in turn.
            BeltedorEnCallalorYysz mx = new BeltedorEnCallalorYysz();
            string AdminHref = Hegr.AdminHref;
            // The step selector; any value other than addok, add or del, including null, falls to
            // the list.
            string dt = Hegr.CallalorType;
            sb.Append(HdhStruct.FunAnBackHref(Gh, "语种列表", AdminHref, "auto"));
            // The add link sets no CallalorYyid, unlike the edit links built in the list.
            sb.Append(HdhStruct.FunAnBackHref(Gh, "增加语种", AdminHref + "&CallalorType=add", "auto"));
            switch (dt)
            {
                // Save step posted by the edit form's hidden CallalorType; a positive result counts
                // as saved and redirects to the list, anything else sends the browser back with an
                // error.
                case "addok":
                    // requestValue must run before setInsertUpdate so the posted fields, including
                    // the hidden language id, are on the model being saved.
                    mx.requestValue();
                    if (mx.setInsertUpdate(Gh, mx) > 0) { AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, AdminHref); } else { AldaRaFun.FunHistoryBack("数据保存失败！"); }
                    break;
                case "add":
                    // CallalorYyid comes from the request; when it is above zero setValue loads that
                    // language so the form shows its current values, otherwise the form opens as a
                    // new entry.
                    mx.requestValue(); mx.setValue(mx.CallalorYyid);
                    sb.Append("<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n");
                    // The heading reads as an edit when an existing id was loaded and as a new
                    // entry otherwise.
                    sb.Append("<tr><td width=\"10\"></td><td colspan=\"2\" align=\"left\" ><b class=\"bigbt\">\n"); if (mx.CallalorYyid > 0) { sb.Append("修改区域"); } else { sb.Append("新增区域"); } sb.Append("</b></td></tr>\n");
                    // The form posts to the admin page, and the hidden fields below carry
                    // CallalorKenbest, the "addok" step and the language id so the save updates
                    // rather than inserts when the id is set.
                    sb.Append("<form action='?admin=ok' method='post'>\n");
                    sb.Append("<tr >\n");
                    sb.Append("<td></td><td width=\"100\"><span><b>排列顺序:</b></span></td>\n");
                    // Each text box is prefilled from the model, so after setValue an edit shows
                    // the stored value and a new entry shows whatever the model holds.
                    sb.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorPlxx\" value=\"" + mx.CallalorPlxx + "\"></td>\n");
                    sb.Append("</tr>\n");
                    sb.Append("<tr >\n");
                    sb.Append("<td></td><td width=\"100\"><span><b>语言名称:</b></span></td>\n");
                    sb.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorYymc\" value=\"" + HttpUtility.HtmlEncode(mx.CallalorYymc) + "\"></td>\n");
                    sb.Append("</tr>\n");
                    sb.Append("<tr >\n");
                    sb.Append("<td></td><td width=\"100\"><span><b>语言代号:</b></span></td>\n");
                    sb.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorYydh\" value=\"" + HttpUtility.HtmlEncode(mx.CallalorYydh) + "\"></td>\n");
                    sb.Append("</tr>\n");
                    sb.Append("<tr >\n");
                    sb.Append("<td></td><td width=\"100\"><span><b>绑定域名:</b></span></td>\n");
                    sb.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorBdym\" value=\"" + HttpUtility.HtmlEncode(mx.CallalorBdym) + "\"></td>\n");
                    sb.Append("</tr>\n");
                    sb.Append("<tr>\n");
                    sb.Append("<td></td><td><span><b>前端默认:</b></span></td>\n");
                    sb.Append("<td align=\"left\">");
                    sb.Append("<select size=\"1\" name=\"CallalorSfmr\" >");
                    // Options are built from the enum's integer values, so the posted CallalorSfmr
                    // is a number and the matching option is preselected by comparing it with the
                    // stored value.
                    foreach (int j in Enum.GetValues(typeof(BeltedorMainEnum.ZeroYn)))
                    {
                        // Worked example: if CallalorSfmr holds 1, the loop writes value 1 with
                        // selected on that option only, and each option's label is the enum
                        // member's name.
                        sb.Append("<option value=\"" + j + "\" " + (j.Equals(mx.CallalorSfmr) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), j) + "</option>");
                    }
                    sb.Append("</select><span class=\"ts\"></span>");
                    sb.Append("</td>\n");
                    sb.Append("</tr>\n");
                    sb.Append("<tr>\n");
                    sb.Append("<td></td><td><span><b>管理默认:</b></span></td>\n");
                    sb.Append("<td align=\"left\">");
                    sb.Append("<select size=\"1\" name=\"CallalorHtmr\" >");
                    // Same pattern for the admin-side default, bound to CallalorHtmr and the same
                    // enum.
                    foreach (int j in Enum.GetValues(typeof(BeltedorMainEnum.ZeroYn)))
                    {
                        sb.Append("<option value=\"" + j + "\" " + (j.Equals(mx.CallalorHtmr) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), j) + "</option>");
                    }
                    sb.Append("</select><span class=\"ts\"></span>");
                    sb.Append("</td>\n");
                    sb.Append("</tr>\n");
                    sb.Append("<tr>\n");
                    sb.Append("<td></td><td><span><b>是否启用:</b></span></td>\n");
                    sb.Append("<td align=\"left\">");
                    sb.Append("<select size=\"1\" name=\"CallalorSfqy\" >");
                    // The enable flag uses a different enum, BeltedorQjZt, so its choices and
                    // labels differ from the two defaults above.
                    foreach (int j in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorQjZt)))
                    {
                        sb.Append("<option value=\"" + j + "\" " + (j.Equals(mx.CallalorSfqy) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorQjZt), j) + "</option>");
                    }
                    sb.Append("</select><span class=\"ts\"></span>");
                    sb.Append("</td>\n");
                    sb.Append("</tr>\n");
                    sb.Append("<tr>\n");
                    // The submit caption comes from BeltedorAllAn.An_Tj, the same source as the
                    // list's edit and delete captions.
                    sb.Append("<td></td><td colspan=2><input type=\"submit\" value=\"" + BeltedorAllAn.An_Tj + "\" class=\"antjk\"></td>\n");
                    sb.Append("</tr>\n");
                    // CallalorKenbest is passed through from the current request so the save
                    // request carries it again.
                    sb.Append("<input type='hidden' value='" + HttpUtility.HtmlEncode(Hegr.CallalorKenbest) + "' name='CallalorKenbest' />\n");
                    sb.Append("<input type='hidden' value='addok' name='CallalorType' />\n");
                    sb.Append("<input type='hidden' value='" + mx.CallalorYyid + "' name='CallalorYyid' />\n");
                    sb.Append("</form>\n");
                    sb.Append("</table>\n");
                    break;
                case "del":
                    // setValue loads the row so its language code is known before the usage check
                    // below; the id comes from the delete link's query.
                    mx.requestValue(); mx.setValue(mx.CallalorYyid);
                    if (mx.CallalorYyid > 0)
                    {
                        // A language may be deleted only when no CallalorWzlm column row carries its
                        // code; single quotes are doubled so a code containing one stays inside
                        // the SQL string literal, and a null code is compared as an empty string.
                        int i = AldaRaData.CountCmd("select count(*) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorYydh='" + (mx.CallalorYydh ?? "").Replace("'", "''") + "'");
                        // Example: a count of 3 blocks the delete and sends the user back with the
                        // message; only a count of 0 removes the row.
                        if (i.Equals(0))
                        {
                            // The delete targets the language row (CallalorYysz) by its numeric id, which
                            // requires the id to be above zero as checked above.
                            AldaRaData.ExecuteCmd("delete from " + AllVar.SjkQz() + "CallalorYysz where CallalorYyid=" + mx.CallalorYyid);
                            // After the delete the same success notice and list address are used
                            // as after a save.
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, AdminHref);
                        }
                        else
                        {
                            AldaRaFun.FunHistoryBack("已经存在栏目数据，不允许删除！");
                        }
                    }
                    else
                    {
                        // An id of zero or less ends here, before any query runs.
                        AldaRaFun.FunHistoryBack("删除失败！");
                    }
                    break;
                default:
                    // The list is a header row plus one row per language, each with a spacer cell,
                    // seven data columns and a management column.
                    sb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                    sb.Append("<tr class='bjsls'><td width=10></td>\n");
                    sb.Append("<td width=\"80\" align='center'><b class='white'>排列顺序</b></td>\n");
                    sb.Append("<td width=\"80\" align='center'><b class='white'>语言名称</b></td>\n");
                    sb.Append("<td width=\"60\" align='center'><b class='white'>语言代号</b></td>\n");
                    sb.Append("<td width=\"60\" align='center'><b class='white'>前端默认</b></td>\n");
                    sb.Append("<td width=\"60\" align='center'><b class='white'>后端默认</b></td>\n");
                    sb.Append("<td width=\"60\" align='center'><b class='white'>是否启用</b></td>\n");
                    sb.Append("<td width=\"150\" align='center'><b class='white'>绑定域名</b></td>\n");
                    sb.Append("<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n");
                    sb.Append("</tr>\n");
                    // With no recognised CallalorType the page lists every language returned by
                    // mx.strSql, one row each with edit and delete links.
                    using (DataTable tb = AldaRaData.GetDataTable(mx.strSql))
                    {
                        foreach (DataRow dr in tb.Rows)
                        {
                            // getDataRow overwrites the shared model with this row, so every cell
                            // below reads the current language.
                            mx.getDataRow(dr);
                            sb.Append("<tr><td></td>\n");
                            sb.Append("<td align='center'>" + mx.CallalorPlxx + "</td>\n");
                            sb.Append("<td align='center'>" + HttpUtility.HtmlEncode(mx.CallalorYymc) + "</td>\n");
                            sb.Append("<td align='center'>" + HttpUtility.HtmlEncode(mx.CallalorYydh) + "</td>\n");
                            // Stored integers are shown as enum member names; a value with no
                            // matching member gives null from Enum.GetName, which appends as an
                            // empty cell.
                            sb.Append("<td align='center'>" + Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), mx.CallalorSfmr) + "</td>\n");
                            sb.Append("<td align='center'>" + Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), mx.CallalorHtmr) + "</td>\n");
                            sb.Append("<td align='center'>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorQjZt), mx.CallalorSfqy) + "</td>\n");
                            sb.Append("<td align='center'>" + HttpUtility.HtmlEncode(mx.CallalorBdym) + "</td>\n");
                            sb.Append("<td height=\"30\" align='center'>\n");
                            // The edit link reopens the add step with this row's id, which makes
                            // the form load and later update that language.
                            sb.Append(HdhStruct.FunAnBackHrefCss(Gh, BeltedorAllAn.An_Xg, AdminHref + "&CallalorType=add&CallalorYyid=" + mx.CallalorYyid, "anblue", "auto", ""));
                            // The delete link goes through FunAnBackHrefCssTsxx, passes
                            // BeltedorAllTs.Tsxx_Qdsccjl as its message and points at the del step
                            // with this row's id.
                            sb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, AdminHref + "&CallalorType=del&CallalorYyid=" + mx.CallalorYyid, "anblue", BeltedorAllTs.Tsxx_Qdsccjl));
                            sb.Append("</td>\n");
                            sb.Append("</tr>\n");

                        }
                        tb.Clear(); tb.Dispose();
                    }
                    sb.Append("</table>\n");
                    break;
            }
            // Returns the accumulated markup; for the list and the form this is the links followed
            // by the table.
            return sb.ToString();
        }

    }
}
