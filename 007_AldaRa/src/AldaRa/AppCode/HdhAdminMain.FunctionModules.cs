/*
 * Builds the HTML for an admin page that lists, creates, edits, deletes and reorders rows of the
 * CallalorGnmk table, choosing what to do from the CallalorType request value. The default branch
 * renders the list in CallalorPl order, with links that come back as "add" (edit form), "del",
 * "upp" or "dnn". The form posts back with CallalorType=addok, which updates the row when
 * CallalorId is above 0 and inserts one otherwise. Every branch writes into one StringBuilder
 * between the shared header and footer chrome, and the finished markup is returned as a string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Text;

using TalraRa;
using AldaRaSub;
using FennoNor;

namespace AldaRa.AppCode
{
    public partial class HdhAdminMain
    {
        /// <summary>
        /// CallalorDalvobex is echoed into a hidden field of the edit form so that it returns on
        /// the addok post, and strAdminHref is the base link that every button and redirect extends
        /// with CallalorType and CallalorId query values.
        /// </summary>
        public static string BeltedorFileAdmin(string CallalorDalvobex, string strAdminHref)
        {
            BeltedorAllCw AllCw = new BeltedorAllCw();
            BeltedorAllXm AllXm = new BeltedorAllXm();

            StringBuilder strsbHtml = new StringBuilder();

            // Computed once and used twice: the "del" branch checks it before deleting, and the
            // list only shows the delete button when it is true.
            bool boolTopQx = BeltedorGetFun.FunTopQxOk();

            // These locals are shared by all branches and reused for different purposes; for
            // example, strPl holds the next order value in addok, the current order value in upp
            // and dnn, and a different column while the list loops.
            int numId = 0;
            string strId = "";
            string strGl = "";
            string strBh = "";
            string strSm = "";
            string strWyx = "";

            string strXcxYn = "";

            string strPl = "";
            // Filled only when upp or dnn find a neighbouring row; they hold that neighbour's id
            // and order value for the two-step swap.
            string strBuPlId = "0";
            string strBuPl = "00";
            string strSql = "";
            // The header block holds two navigation buttons: one back to the plain list and one to
            // the same link with CallalorType=add, which opens the empty form.
            strsbHtml.Append(HdhStruct.AdminRightTop(""));
            strsbHtml.Append(HdhStruct.AdminRightL());
            strsbHtml.Append(HdhStruct.FunAnBackHref("所有模型", strAdminHref, "auto"));
            strsbHtml.Append(HdhStruct.FunAnBackHref("新增模型", strAdminHref + "&CallalorType=add", "auto"));
            strsbHtml.Append(HdhStruct.AdminRightR());

            // Opens the content area that is closed at the end, after whichever branch runs.
            strsbHtml.Append(HdhStruct.AdminRightL());
            switch (AldaRaFun.AldaRaRequest("CallalorType"))
            {
                // Saves the posted form. The hidden CallalorId decides the path: a value above 0
                // updates that row, and 0 (a new entry) inserts one.
                case "addok":
                    {
                        AdminIsDemo();
                        // Each raw request value is passed to websafe.OutFeiFa before it is used;
                        // text values also go through SqlSafeText when they are placed in SQL.
                        websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId"));
                        numId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
                        strGl = AldaRaFun.AldaRaRequest("CallalorGl");
                        websafe.OutFeiFa(strGl);
                        strBh = AldaRaFun.AldaRaRequest("CallalorBh");
                        websafe.OutFeiFa(strBh);
                        strSm = AldaRaFun.AldaRaRequest("CallalorSm");
                        websafe.OutFeiFa(strSm);
                        strWyx = AldaRaFun.AldaRaRequest("CallalorWyx");
                        websafe.OutFeiFa(strWyx);
                        strXcxYn = AldaRaFun.AldaRaRequest("CallalorXcxYn");
                        websafe.OutFeiFa(strXcxYn);

                        if (numId > 0)
                        {
                            // If the id is not in the table, FunHistoryBack is called with the
                            // Error_Czcw message.
                            if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId) == 0)
                            {
                                AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                            }

                            // Text columns are quoted after SqlSafeText, while CallalorWx and
                            // CallalorXcxYn are written as the numbers AldaRaGetNum returns, so
                            // they are not quoted.
                            strSql = "update " + AllVar.SjkQz() + "CallalorGnmk Set CallalorGl='" + SqlSafeText(strGl) + "',CallalorBh='" + SqlSafeText(strBh) + "' ,CallalorSm='" + SqlSafeText(strSm) + "'"
                                + ",CallalorWx=" + AldaRaFun.AldaRaGetNum(strWyx) + ",CallalorXcxYn=" + AldaRaFun.AldaRaGetNum(strXcxYn) + "  where CallalorId=" + numId;

                        }
                        else
                        {
                            // For a new row, a CallalorBh value that already exists is rejected
                            // with the Tsxx_Sjyjcz message. An update does not repeat this check.
                            if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorBh='" + SqlSafeText(strBh) + "'") > 0)
                            {
                                AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                            }


                            // The new row goes to the end of the order: it gets the highest
                            // non-negative CallalorPl plus one. For example, if the largest is 7,
                            // it gets 8; if no row has CallalorPl >= 0, it gets 0.
                            strSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGnmk where CallalorPl>=0";
                            if (AldaRaData.CountCmd(strSql) > 0)
                            {
                                strSql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorGnmk Where CallalorPl>=0 order by CallalorPl Desc";
                                // The stored value must fit in a 16-bit signed integer for
                                // Convert.ToInt16; the +1 is done in int arithmetic.
                                strPl = Convert.ToString(Convert.ToInt16(AldaRaData.GetFieldValue(strSql, "CallalorPl")) + 1);
                            }
                            else
                            {
                                strPl = "0";
                            }

                            // CallalorId is not in the column list, so the insert relies on the
                            // database to supply it.
                            strSql = "insert into " + AllVar.SjkQz() + "CallalorGnmk (CallalorGl,CallalorBh,CallalorSm,CallalorWx,CallalorPl,CallalorXcxYn) values('" + SqlSafeText(strGl) + "','" + SqlSafeText(strBh) + "','" + SqlSafeText(strSm) + "'," + AldaRaFun.AldaRaGetNum(strWyx) + "," + strPl + "," + AldaRaFun.AldaRaGetNum(strXcxYn) + ")";
                        }
                        // The same call runs whichever statement the update or insert path built.
                        // The success message then returns to strAdminHref.
                        AldaRaData.ExecuteCmd(strSql);
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strAdminHref);

                    } break;
                // Renders the edit form. With a positive CallalorId, the fields are filled from
                // that row. Without one, the form starts empty after the HdhGetSub.SubDoIt(1)
                // call.
                case "add":
                    {
                        strId = AldaRaFun.AldaRaRequest("CallalorId");
                        websafe.OutFeiFa(strId);
                        numId = AldaRaFun.AldaRaGetNum(strId);

                        strsbHtml.Append("<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n");
                        strsbHtml.Append("<tr><td colspan=\"2\" align=\"left\" ><b class=\"bigbt\">\n");
                        if (numId > 0)
                        {
                            if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId) == 0)
                            {
                                AldaRaFun.FunHistoryBack("error!");
                            }
                            // Each column is read by its own query on the same id.
                            strGl = AldaRaData.GetFieldValue("select CallalorGl from " + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId, "CallalorGl");
                            strBh = AldaRaData.GetFieldValue("select CallalorBh from " + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId, "CallalorBh");
                            strSm = AldaRaData.GetFieldValue("select CallalorSm from " + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId, "CallalorSm");
                            strWyx = AldaRaData.GetFieldValue("select CallalorWx from " + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId, "CallalorWx").ToString();
                            strXcxYn = AldaRaData.GetFieldValue("select CallalorXcxYn from " + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId, "CallalorXcxYn").ToString();

                            // The form title joins the edit or add button text with AllXm.Gnmk, so
                            // it shows which mode is active.
                            strsbHtml.Append(BeltedorSetAn.An_Xg + AllXm.Gnmk);

                        }
                        else
                        {
                            HdhGetSub.SubDoIt(1); //权限限制
                            strGl = "";
                            strBh = "";
                            strPl = "";
                            strSm = "";
                            // This value is only used below as input to AldaRaGetNum for the
                            // hidden CallalorWyx field.
                            strWyx = "False";
                            strsbHtml.Append(BeltedorSetAn.An_Xz + AllXm.Gnmk);
                        }

                        // When AldaRaGetNum gives 0 for the stored or empty value, "2" is used
                        // instead, so the radio loop below pre-checks the option whose numeric
                        // value is 2.
                        if (AldaRaFun.AldaRaGetNum(strXcxYn) == 0)
                        {
                            strXcxYn = "2";
                        }

                        strsbHtml.Append("</b></td></tr>\n");
                        // The form posts back to the same page, and the hidden fields at its end
                        // turn the submission into an addok request.
                        strsbHtml.Append("<form action='?admin=ok' method='post'>\n");
                        strsbHtml.Append("<tr >\n");
                        strsbHtml.Append("<td width=\"100\"><span><b>" + AllXm.Gn + ":</b></span></td>\n");
                        // Stored values are HTML-encoded before they go into value attributes, so
                        // quotes or angle brackets in a value do not break the markup.
                        strsbHtml.Append("<td><input type=\"text\" name=\"CallalorGl\" value=\"" + HttpUtility.HtmlEncode(strGl) + "\"></td>\n");
                        strsbHtml.Append("</tr>\n");
                        strsbHtml.Append("<tr>\n");
                        strsbHtml.Append("<td><span><b>" + AllXm.Bh + ":</b></span></td>\n");
                        strsbHtml.Append("<td><input type=\"text\" name=\"CallalorBh\" value=\"" + HttpUtility.HtmlEncode(strBh) + "\"></td>\n");
                        strsbHtml.Append("</tr>\n");
                        strsbHtml.Append("<tr>\n");
                        strsbHtml.Append("<td><span><b>" + AllXm.Sm + ":</b></span></td>\n");
                        strsbHtml.Append("<td><input type=\"text\" name=\"CallalorSm\" value=\"" + HttpUtility.HtmlEncode(strSm) + "\"></td>\n");
                        strsbHtml.Append("</tr>\n");
                        
                        strsbHtml.Append("<tr>\n");
                        strsbHtml.Append("<td><span><b>小程序:</b></span></td>\n");
                        strsbHtml.Append("<td>");
                        // One radio button is written for each value of the OpenClose enum. The
                        // button whose number, as a string, equals the trimmed strXcxYn is marked
                        // checked. For example, strXcxYn "2" checks the value 2 option.
                        foreach (int kk in Enum.GetValues(typeof(BeltedorMainEnum.OpenClose)))
                        {
                            if (kk.ToString().Equals(strXcxYn.Trim()))
                            {
                                strsbHtml.Append("<input type=\"radio\" name=\"CallalorXcxYn\" value=\"" + kk.ToString() + "\" checked>" + Enum.GetName(typeof(BeltedorMainEnum.OpenClose), kk));

                            }
                            else
                            {
                                strsbHtml.Append("<input type=\"radio\" name=\"CallalorXcxYn\" value=\"" + kk.ToString() + "\">" + Enum.GetName(typeof(BeltedorMainEnum.OpenClose), kk));
                            }
                        }
                        strsbHtml.Append("</td>\n");
                        strsbHtml.Append("</tr>\n");
                        strsbHtml.Append("<tr>\n");
                        strsbHtml.Append("<td colspan=2><input type=\"submit\" value=\"" + BeltedorSetAn.An_Tj + "\" class=\"an\"></div></td>\n");
                        strsbHtml.Append("</tr>\n");
                        // These hidden fields carry the context, the addok action, the number
                        // taken from strWyx and the row id. An id of 0 makes addok insert instead
                        // of update.
                        strsbHtml.Append("<input type='hidden' value='" + CallalorDalvobex + "' name='CallalorDalvobex' />\n");
                        strsbHtml.Append("<input type='hidden' value='addok' name='CallalorType' />\n");
                        strsbHtml.Append("<input type='hidden' value='" + AldaRaFun.AldaRaGetNum(strWyx) + "' name='CallalorWyx' />\n");
                        strsbHtml.Append("<input type='hidden' value='" + numId + "' name='CallalorId' />\n");
                        strsbHtml.Append("</form>\n");
                        strsbHtml.Append("</table>\n");


                    } break;
                // Deletes the row only when the top-level permission check passed; otherwise
                // FunHistoryBack is called with Error_Czcw. The id is reduced to a number first,
                // so only a numeric id reaches the statement.
                case "del":
                    {
                        AdminIsDemo();
                        if (!boolTopQx)
                        {
                            AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                        }
                        strId = AldaRaFun.AldaRaRequest("CallalorId");
                        websafe.OutFeiFa(strId);
                        numId = AldaRaFun.AldaRaGetNum(strId);

                        strSql = "delete from " + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId;
                        AldaRaData.ExecuteCmd(strSql);
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strAdminHref);

                    } break;
                // Moves a row one place earlier by swapping its CallalorPl with the row that has
                // the next lower value. For example, if the row has Pl 5 and the nearest lower row
                // is id 9 with Pl 3, the row gets 3 and row 9 gets 5.
                case "upp":
                    {
                        AdminIsDemo();

                        strId = AldaRaFun.AldaRaRequest("CallalorId");
                        websafe.OutFeiFa(strId);
                        numId = AldaRaFun.AldaRaGetNum(strId);

                        strSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId;
                        // If the id is not found, FunHistoryBack is called with Error_Czcw before
                        // the order value is read.
                        if (AldaRaData.CountCmd(strSql) == 0)
                        {
                            AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                        }

                        strSql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId;
                        strPl = AldaRaData.GetFieldValue(strSql, "CallalorPl");

                        // If no row has a lower order value, the row is already first. Nothing is
                        // updated, but the success message is still shown.
                        strSql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorPl<" + strPl;
                        if (AldaRaData.CountCmd(strSql) > 0)
                        {
                            // The nearest lower value is found by sorting descending and taking
                            // the top row. Both columns are then read from that same query.
                            strSql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorPl<" + strPl + "  order by CallalorPl desc";
                            strBuPlId = AldaRaData.GetFieldValue(strSql, "CallalorId");
                            strBuPl = AldaRaData.GetFieldValue(strSql, "CallalorPl");

                            // The swap takes two separate updates: first the moved row gets the
                            // neighbour's value, then the neighbour gets the old value. If only
                            // the first ran, two rows would share one CallalorPl.
                            strSql = "update " + AllVar.SjkQz() + "CallalorGnmk Set CallalorPl=" + strBuPl + " Where CallalorId=" + numId;
                            AldaRaData.ExecuteCmd(strSql);
                            strSql = "update " + AllVar.SjkQz() + "CallalorGnmk Set CallalorPl=" + strPl + " Where CallalorId=" + strBuPlId;
                            AldaRaData.ExecuteCmd(strSql);
                        }
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strAdminHref);
                    }
                    break;
                // The mirror of upp: it swaps CallalorPl with the row that has the next higher
                // value, found by sorting ascending. If the row is already last, nothing changes.
                case "dnn":
                    {
                        AdminIsDemo();
                        strId = AldaRaFun.AldaRaRequest("CallalorId");
                        websafe.OutFeiFa(strId);
                        numId = AldaRaFun.AldaRaGetNum(strId);

                        strSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId;
                        if (AldaRaData.CountCmd(strSql) == 0)
                        {
                            AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                        }

                        strSql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + numId;
                        strPl = AldaRaData.GetFieldValue(strSql, "CallalorPl");

                        // The embedded line break is only whitespace inside the SQL text; the
                        // comparison is still CallalorPl greater than the row's current value.
                        strSql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorPl>\n" + strPl;
                        if (AldaRaData.CountCmd(strSql) > 0)
                        {
                            strSql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorPl>\n" + strPl + "  order by CallalorPl Asc";
                            strBuPlId = AldaRaData.GetFieldValue(strSql, "CallalorId");
                            strBuPl = AldaRaData.GetFieldValue(strSql, "CallalorPl");

                            strSql = "update " + AllVar.SjkQz() + "CallalorGnmk Set CallalorPl=" + strBuPl + " Where CallalorId=" + numId;
                            AldaRaData.ExecuteCmd(strSql);
                            strSql = "update " + AllVar.SjkQz() + "CallalorGnmk Set CallalorPl=" + strPl + " Where CallalorId=" + strBuPlId;
                            AldaRaData.ExecuteCmd(strSql);
                        }
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strAdminHref);
                    }
                    break;
                // With no recognised CallalorType, the list is shown: one table row per record, in
                // ascending CallalorPl order, so the display follows the order that upp and dnn
                // maintain.
                default:
                    {
                        strsbHtml.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                        strsbHtml.Append("<tr class='bt'>\n");
                        strsbHtml.Append("<td width=10></td>\n");
                        strsbHtml.Append("<td width=\"150\" align='center'><b class='white'>模型</b></td>\n");
                        strsbHtml.Append("<td width=\"150\" align='center'><b class='white'>编号</b></td>\n");
                        strsbHtml.Append("<td width=\"150\" align='center'><b class='white'>小程序</b></td>\n");
                        strsbHtml.Append("<td width=\"200\" align='center'><b class='white'>说明</b></td>\n");

                        strsbHtml.Append("<td height=\"30\" align='center'><b class='white'>管理</b></td>\n");
                        strsbHtml.Append("</tr>\n");
                        strSql = "select * from " + AllVar.SjkQz() + "CallalorGnmk Order By CallalorPl Asc";
                        using (System.Data.DataTable dt = AldaRaData.GetDataTable(strSql))
                        {
                            foreach (System.Data.DataRow drr in dt.Rows)
                            {
                                // The id is converted with Convert.ToInt16, so ids must fit in a
                                // 16-bit signed integer. The links in this row are built from this
                                // value.
                                numId = Convert.ToInt16(drr["CallalorId"]);
                                strGl = drr["CallalorGl"].ToString();
                                strBh = drr["CallalorBh"].ToString();
                                strSm = drr["CallalorSm"].ToString();
                                strWyx = drr["CallalorYn"].ToString();
                                strPl = drr["CallalorWx"].ToString();
                                strXcxYn = drr["CallalorXcxYn"].ToString();
                                // The same zero-to-"2" default as in the form is applied, so the
                                // column shows the name of OpenClose value 2 for rows whose value
                                // AldaRaGetNum reads as 0.
                                if (AldaRaFun.AldaRaGetNum(strXcxYn) == 0)
                                {
                                    strXcxYn = "2";
                                }

                                strsbHtml.Append("<tr>\n");
                                strsbHtml.Append("<td width=10></td>\n");
                                strsbHtml.Append("<td align='center'>\n" + HttpUtility.HtmlEncode(strGl) + "</td>\n");
                                strsbHtml.Append("<td align='center'>\n" + HttpUtility.HtmlEncode(strBh) + "</td>\n");
                                // Enum.GetName returns null for a number that OpenClose does not
                                // define, and appending null leaves the cell empty.
                                strsbHtml.Append("<td align='center'>\n" + Enum.GetName(typeof(BeltedorMainEnum.OpenClose), AldaRaFun.AldaRaGetNum(strXcxYn)) + "</td>\n");
                                strsbHtml.Append("<td align='center'>\n" + HttpUtility.HtmlEncode(strSm) + "</td>\n");
                                strsbHtml.Append("<td height=\"30\" align='center'>\n");

                                // The edit link reuses the add branch with this row's id, which
                                // switches the form into update mode.
                                strsbHtml.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, strAdminHref + "&CallalorType=add&CallalorId=" + numId, "anblue", "auto", ""));
                                if (boolTopQx)
                                {
                                    // The delete link is only rendered for the top-level
                                    // permission and asks for confirmation with Tsxx_Qdsccjl. The
                                    // del branch checks the same flag again on the server side.
                                    strsbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, strAdminHref + "&CallalorType=del&CallalorId=" + numId, "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                                }
                                // The up and down arrows go to the upp and dnn branches. Each one
                                // asks for confirmation with its own message text.
                                strsbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx("∧", strAdminHref + "&CallalorType=upp&CallalorId=" + numId, "anblue", BeltedorSetTs.Tsxx_Xqyyw));
                                strsbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx("∨", strAdminHref + "&CallalorType=dnn&CallalorId=" + numId, "anblue", BeltedorSetTs.Tsxx_Xhyyw));
                                strsbHtml.Append("</td>\n");
                                strsbHtml.Append("</tr>\n");
                            }
                        }
                        strsbHtml.Append("</table>\n");
                    }
                    break;
            }

            // Closes the content area opened before the switch and appends the page footer. Every
            // branch that renders markup shares this closing.
            strsbHtml.Append(HdhStruct.AdminRightR());
            strsbHtml.Append(HdhStruct.AdminRightFot());
            return strsbHtml.ToString();
        }

        /// <summary>
        /// Doubles each single quote so that a value can sit inside a quoted SQL string literal.
        /// For example, O'Neil becomes O''Neil, and null becomes an empty string.
        /// </summary>
        private static string SqlSafeText(string strValue)
        {
            return strValue == null ? "" : strValue.Replace("'", "''");
        }
    }
}
