/*
 * Serves the admin page for the product category tree and chooses its action from
 * Hegr.CallalorThree. "del" and "addok" change CallalorCpdafl rows and answer through the AldaRa
 * message and redirect helpers, "add" builds the edit form, and any other value builds the
 * category list. Categories form a tree through CallalorFlbm: a child's code is its parent's code
 * followed by three more characters. The list, the parent selector and the delete check all work
 * from code length and leading characters. The list's links and the form's hidden fields send the
 * next request back into this same method, carrying the action and ids it needs.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix.HdhCrm;
using AldaRaSub;
using System.Data;
using TalraRa.PrivaNix;
namespace PrideRen.Admin
{
   /// <summary>
   /// Static holder for the category page; it keeps no state between calls.
   /// </summary>
   public class HdhAdminGoods
    {
        /// <summary>
        /// Returns HTML only for the "add" and default actions. For "del" and "addok" the string
        /// stays empty, and the user sees the result through the helper calls. Henp is one entity
        /// filled from the request and used for every step of the chosen action; in the list it is
        /// overwritten row by row.
        /// </summary>
        public static string HdhGoodsCatagory(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            StringBuilder str = new StringBuilder();
            // Log text, set only when a change is made and written only after the change reports a
            // row count above zero.
            string hdhrz = "";
            string AdminHref = Hegr.AdminHref;
            BeltedorEnCallalorCpdafl Henp = new BeltedorEnCallalorCpdafl();
            string hdhls = Hegr.CallalorThree;
            switch (hdhls)
            {
                case "del":
                    if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpflgl", false))
                    {
                        Henp.requestValue();
                        // setValue is called with the requested id before CallalorFlbm and
                        // CallalorFlmc are read, so the child check below and the log text use
                        // that row's fields.
                        Henp.setValue(Henp.CallalorFlid);
                        // Stays 0 unless the delete itself runs, which sends every blocked case to
                        // the failure message.
                        int HdhidNumber = 0;
                        // Counts other rows whose code starts with this code: the SQL function
                        // from HdhGetSomeString is applied from position 1 over this code's
                        // length. With code 001, a row coded 001002 is counted and 002001 is not,
                        // and the id test drops the row itself. SqlLiteral doubles quotes because
                        // the code sits inside a quoted literal.
                        string strdel = "select count(1) from " + AllVar.SjkQz() + "CallalorCpdafl where " + HdhSqlAcsFun.HdhGetSomeString() + "(CallalorFlbm,1," + Henp.CallalorFlbm.Length + ")='" + SqlLiteral(Henp.CallalorFlbm) + "' and CallalorFlid<>" + Henp.CallalorFlid + "";
                        int HdhCount = AldaRaData.CountCmd(strdel);
                        if (HdhCount.Equals(0))
                        {
                            // Second rule: a category that is still referenced by CallalorFlid in
                            // CallalorCpdasj is kept, so no CallalorCpdasj row is left holding an
                            // id that no longer exists.
                            strdel = "select count(1) from " + AllVar.SjkQz() + "CallalorCpdasj where CallalorFlid=" + Henp.CallalorFlid + "";
                            HdhCount = AldaRaData.CountCmd(strdel);
                            if (HdhCount.Equals(0))
                            {
                                strdel = "delete from  " + AllVar.SjkQz() + "CallalorCpdafl where CallalorFlid=" + Henp.CallalorFlid + "";
                                HdhidNumber = AldaRaData.ExecuteCmd(strdel);
                                // Built after the delete from the fields loaded earlier, because
                                // the row is already gone at this point.
                                hdhrz = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now + "删除了产品档案分类表中的“" + Henp.CallalorFlmc + "”的产品分类名称信息";
                            }
                        }
                        // A zero count covers three cases alike: children exist, CallalorCpdasj
                        // rows exist, or the delete touched nothing. The failure text names the
                        // first two.
                        if (HdhidNumber > 0)
                        {
                            TalraRa.BeltedorDataProcess.BeltedorWriteLog(Gh, 10.ToString(), hdhrz, "", "0");
                            AldaRaSub.AldaRaFun.FunTsxx("删除成功！", AdminHref);

                        }
                        else
                        {
                            AldaRaSub.AldaRaFun.FunHistoryBack("删除失败！请检查是否有下级或产品档案！");
                        }
                    }
                    else
                    {
                        AldaRaSub.AldaRaFun.FunHistoryBack("删除失败！没有【产品档案中=>产品分类管理】的权限！");
                    }
                    break;
                case "addok":
                    // The same "cpflgl" check guards saving, so a request that skips the form
                    // still needs the right.
                    if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpflgl", false))
                    {
                        Henp.requestValue();
                        // The posted id decides the path: a positive id (an edit) updates that
                        // row, and any other value inserts a new one.
                        if (Henp.CallalorFlid > 0)
                        {
                            int HdhidNumber = Henp.updateValue(Gh, Henp);
                            // The log line is built before the result is known, but it is written
                            // only when the update reports rows.
                            hdhrz = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now + "修改了产品档案分类表中的“" + Henp.CallalorFlmc + "”的产品分类名称信息";
                            if (HdhidNumber.Equals(0))
                            {
                                AldaRaVoid.AldaRaSubEmptyBack("", "产品分类保存失败！");
                            }
                            else
                            {
                                TalraRa.BeltedorDataProcess.BeltedorWriteLog(Gh, 10.ToString(), hdhrz, "", "0");
                                // On success the parent page is reloaded, because the form opens
                                // in an iframe started by aldaRaOpenIframes from the list.
                                AldaRaVoid.AldaRaParentReload("产品分类保存处理完成。", "", "parent");
                            }
                        }
                        else
                        {
                            int HdhidNumber = Henp.insertValue(Gh, Henp);
                            hdhrz = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now + "增加了产品档案分类表中的“" + Henp.CallalorFlmc + "”的产品分类名称信息";
                            if (HdhidNumber.Equals(0))
                            {
                                AldaRaVoid.AldaRaSubEmptyBack("", "产品分类保存失败！");
                            }
                            else
                            {
                                TalraRa.BeltedorDataProcess.BeltedorWriteLog(Gh, 10.ToString(), hdhrz, "", "0");
                                AldaRaVoid.AldaRaParentReload("产品分类保存处理完成。", "", "parent");
                            }
                        }
                    }
                    else
                    {
                        AldaRaSub.AldaRaFun.FunHistoryBack("新增或修改失败！没有【产品档案中=>产品分类管理】的权限！");
                    }
                    break;
                case "add":
                    // requestValue reads the id and the wanted parent code from the request. The
                    // list's child link sends AldaraFlbm, the edit link sends CallalorFlid, and
                    // the top add link sends neither.
                    Henp.requestValue();
                    string AldaraFlbm = Henp.AldaraFlbm;
                    if (Henp.CallalorFlid > 0)
                    {
                        Henp.setValue(Henp.CallalorFlid);
                    }

                    str.Append("<table border=0 width=100% cellapdding=5 cellspacing=0>\n");
                    str.Append("<form action='?admin=ok' method='post'>\n");
                    // A parent selector appears only when editing a row whose code is longer than
                    // three characters, meaning a row below the top level. New and top-level
                    // categories keep their parent fixed through the hidden field instead.
                    if (Henp.CallalorFlid > 0 && Henp.CallalorFlbm.Length > 3)
                    {
                        str.Append("<tr>\n");
                        str.Append("<td width=\"100\"><b>上级分类:</b></td><td>\n");
                        // The parent's code is this code without its last three characters: 001004
                        // gives 001. The option with that code is then marked selected.
                        Henp.AldaraFlbm = Henp.CallalorFlbm.Substring(0, Henp.CallalorFlbm.Length - 3);
                        // Lists every category whose leading part differs from this code. That
                        // leaves out the category itself and its whole subtree, so none of them
                        // can be chosen as its own parent.
                        DataTable ddt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorCpdafl where " + HdhSqlAcsFun.HdhGetSomeString() + "(CallalorFlbm,1," + Henp.CallalorFlbm.Trim().Length + ")<> '" + SqlLiteral(Henp.CallalorFlbm) + "' order by CallalorFlbm asc");
                        try
                        {
                            str.Append("<select name='AldaraFlbm' size=1>");
                            foreach (DataRow wdr in ddt.Rows)
                            {
                                BeltedorEnCallalorCpdafl HdhB = new BeltedorEnCallalorCpdafl();
                                HdhB.getDataRow(wdr);
                                // Codes longer than three get two &nbsp; per three code
                                // characters: a six-character code gets 4 and a nine-character
                                // code gets 6.
                                str.Append("<option value='" + HdhB.CallalorFlbm + "' " + (Henp.AldaraFlbm.Equals(HdhB.CallalorFlbm) ? " selected " : "") + ">" + (HdhB.CallalorFlbm.Trim().Length > 3 ? new String('a', HdhB.CallalorFlbm.Length / 3 * 2).Replace("a", "&nbsp;") : "") + HttpUtility.HtmlEncode(HdhB.CallalorFlmc) + "</option>");
                            }
                            str.Append("</select>");
                        }
                        finally
                        {
                            // The table is disposed even if building the options throws.
                            if (null != ddt)
                            {
                                ddt.Dispose();
                            }
                        }
                        str.Append("</td>\n</tr>\n");
                    }
                    else
                    {
                        // Carries the requested parent code unchanged, so a new child is placed
                        // under the row whose link opened the form.
                        str.Append("<input type='hidden' name='AldaraFlbm' value='" + HttpUtility.HtmlEncode(Henp.AldaraFlbm) + "'>");
                    }
                    str.Append("<tr>\n");
                    str.Append("<td width=\"100\"><b>分类名称:</b></td>\n");
                    str.Append("<td><input required type=\"text\" name=\"CallalorFlmc\" value=\"" + HttpUtility.HtmlEncode(Henp.CallalorFlmc) + "\"></td>\n");
                    str.Append("</tr>\n");
                    str.Append("<tr>\n");
                    str.Append("<td colspan=2><input type=\"submit\" value=\"保存\" onclick=\"checkclick('是否确认保存处理？');\" class=\"antjk\"></div></td>\n");
                    str.Append("</tr>\n");
                    str.Append("<input type='hidden' value='" + Hegr.CallalorKenbest + "' name='CallalorKenbest' />\n");
                    str.Append("<input type='hidden' value='" + Hegr.CallalorType + "' name='CallalorType' />\n");
                    // Posting back with CallalorThree=addok sends the save to the addok branch
                    // above, where CallalorFlid picks update or insert.
                    str.Append("<input type='hidden' value='addok' name='CallalorThree' />\n");
                    str.Append("<input type='hidden' value='" + Henp.CallalorFlbm + "' name='CallalorFlbm' />\n");
                    // An edit posts its own id and is updated; a new category posts an id that is
                    // not above 0 and is inserted.
                    str.Append("<input type='hidden' value='" + Henp.CallalorFlid + "' name='CallalorFlid' />\n");
                    str.Append("</form>\n");
                    str.Append("</table>\n");
                    break;
                // With no known action the full list is drawn, with a top link that opens the add
                // form in an iframe for a top-level category.
                default:
                    str.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                    str.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
                    str.Append("<td>");
                    str.Append("<b class='white'>产品分类</b>");
                    str.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('新增分类','92%;','" + AdminHref + "&CallalorThree=add','modelLable','cpflgl','hdhztl','hdhtckall','10')\"><i class=\"fa fa-plus-square\"></i>新增</a>");
                    str.Append("</td>\n");
                    str.Append("<td width=\"180\" align='center'><b class='white'>管理</b></td>\n");
                    str.Append("</tr>\n");
                    // Sorting by code puts each child right after its parent, because a parent's
                    // code is the leading part of its children's codes: 001, 001001, 001002, 002.
                    // The using block disposes the table.
                    using (DataTable Hpdt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorCpdafl order by CallalorFlbm asc"))
                    {
                        foreach (DataRow hpdr in Hpdt.Rows)
                        {
                            Henp.getDataRow(hpdr);
                            string tbh = "";
                            // Codes longer than three get the same indent as the form's selector
                            // plus a "|___" marker; top-level rows get none.
                            if (Henp.CallalorFlbm.Trim().Length > 3)
                            {
                                tbh = new String('a', Henp.CallalorFlbm.Length / 3 * 2).Replace("a", "&nbsp;") + "|___";
                            }
                            str.Append("<tr><td style='padding:0px;'></td>\n");
                            str.Append("<td  style='padding:0px;'>" + tbh + HttpUtility.HtmlEncode(Henp.CallalorFlmc) + "</td>\n");
                            str.Append("<td style='padding:0px;' align='center'>");
                            // Names pass through JavaScriptStringEncode and then HtmlEncode
                            // because they sit in a JavaScript string inside an HTML attribute.
                            // The child link passes this row's code as AldaraFlbm so the new
                            // category is placed under it.
                            str.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('新增【" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(Henp.CallalorFlmc)) + "】的下级产品分类','92%;','" + AdminHref + "&CallalorThree=add&AldaraFlbm=" + Henp.CallalorFlbm + "','modelLable','bmgl" + Henp.CallalorFlid + "','hdhztl','hdhtckall','10')\"><i class=\"fa fa-plus-square\"></i>新增</a>");
                            str.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('修改【" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(Henp.CallalorFlmc)) + "】','92%;','" + AdminHref + "&CallalorThree=add&CallalorFlid=" + Henp.CallalorFlid + "','modelLable','xgbmgl" + Henp.CallalorFlid + "','hdhztl','hdhtckall','10')\"><i class=\"fa fa-edit\"></i>修改</a>");
                            // Delete is a plain link to the del branch with this row's id;
                            // checkclick asks for confirmation first.
                            str.Append("<a class='anblue' href='" + AdminHref + "&CallalorThree=del&CallalorFlid=" + Henp.CallalorFlid + "' onclick=\"checkclick('确认删除？');\"><i class=\"fa fa-trash-o\"></i>删除</a>");
                            str.Append("</td>\n");
                            str.Append("</tr>\n");
                        }
                    }
                    str.Append("</table>\n");
                    break;
            }
            return str.ToString();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: a'b becomes
        /// a''b. Null becomes an empty string.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}
