/*
 * Renders and handles an admin page for a duty roster plugin, building all output as one HTML
 * string in BeltedorListStr during Page_Load. A single table, CjCallalorZbb, holds both categories
 * (rows with CallalorLb=0) and entries (rows whose CallalorLb is a category's CallalorId). The
 * BeltedorOne request value picks the mode: the paged entry list, the entry form, saving or
 * deleting an entry, or the category screen, where BeltedorTwo further picks save, delete or list.
 * The BeltedorLb request value selects the current category, with 0 meaning none. Every write
 * branch either redirects with a message or goes back with an error, and SQL is built by string
 * concatenation, with ids passed through AldaRaGetNum and text through SqlStr.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AldaRaSub;
using TalraRa;
using AldaRa.AppCode;
using AldaRa.AppCode.AppSys;
using FennoNor;

namespace AldaRa.Admin
{
    public partial class hdhzbb : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch values shared by all branches of Page_Load: Sql is rebuilt before each query,
        /// Touj holds the WHERE clause of the entry list, and the Dtemp fields are reused with
        /// different meanings in each mode, so a value set in one branch must not be assumed in
        /// another.
        /// </summary>
        string Sql, Touj, DtempOne, DtempTwo, DtempThr, DtempFor, DtempFiv, DtempSix, DtempNin, DtempTen;
        /// <summary>
        /// Paging state for the entry list; PageRec starts at 1 but is replaced by the row count
        /// before it is used, and PageSize fixes 20 rows per page.
        /// </summary>
        int PageNow, PageAll, PageSize = 20, PageRec = 1;
        /// <summary>
        /// Sub-mode of the category screen, read from the BeltedorTwo request value only inside the
        /// lb branch.
        /// </summary>
        string BeltedorTwo = "";
        /// <summary>
        /// CallalorId holds the id of the row being edited or deleted as a string; it stays empty
        /// unless a branch reads it from the request.
        /// </summary>
        string CallalorId = string.Empty, CallalorYn = string.Empty;
        /// <summary>
        /// The whole HTML output; it is public so the page markup can write it out, and every step
        /// of Page_Load appends to it in render order.
        /// </summary>
        public string BeltedorListStr = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            var GetBeltedor = new GetBeltedor();
            GetBeltedor.SetValue("y");
            var AdminBqYn = GetBeltedor.AdminBqYn;
            BeltedorAllXm BeltedorAllXm = new BeltedorAllXm();
            BeltedorAllCw BeltedorAllCw = new BeltedorAllCw();
            BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();
            // These run before any request value is read or any output is built.
            HdhGetSub.SubRunValue();
            BeltedorGetFun.FunTopQxOk();
            string BeltedorOne, AdminHref;
            // BeltedorOne selects the case of the switch below; an absent or unknown value falls
            // through to the entry list.
            BeltedorOne = AldaRaFun.AldaRaRequest("BeltedorOne");
            // The page's own link is kept in the session under AllVar.AdminHref, and the All
            // button reads it back from there.
            AdminHref = AldaRaFun.FunAddLink("hdhzbb.aspx", "");
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, AdminHref);
            // The category id from BeltedorLb; its string form in TempOne is compared with "0"
            // throughout to mean that no category is selected.
            int CallalorLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("BeltedorLb"));

            string TempOne;
            TempOne = CallalorLb.ToString();
            AldaRaSub.websafe.OutFeiFa(TempOne);

            // Top bar: a category-screen button, an All button, then one button per category; the
            // an_red variant marks the view currently shown.
            BeltedorListStr += HdhStruct.AdminRightTop("值班表插件");
            BeltedorListStr += HdhStruct.AdminRightL();
            if (BeltedorOne == "lb")
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("值班分类", AldaRaFun.FunAddLink(AdminHref, "BeltedorOne=lb"), "an_red", "auto", "");
            else
                BeltedorListStr += HdhStruct.FunAnBackHref("值班分类", AldaRaFun.FunAddLink(AdminHref, "BeltedorOne=lb"), "auto");
            // All is highlighted only when no category is selected and the category screen is not
            // open; with BeltedorOne=lb and BeltedorLb=0 the category-screen button is highlighted
            // instead.
            if (TempOne == "0")
            {
                if (BeltedorOne == "lb")
                    BeltedorListStr += HdhStruct.FunAnBackHref("所有值班", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "auto");
                else
                    BeltedorListStr += HdhStruct.FunAnBackHrefCss("所有值班", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "an_red", "auto", "");
            }
            else
                BeltedorListStr += HdhStruct.FunAnBackHref("所有值班", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "auto");
            // Categories are the rows with CallalorLb=0, listed here by ascending id.
            Sql = "select CallalorId,CallalorMc from CjCallalorZbb where CallalorLb=0 order by CallalorId asc";
            using (var Drtemp = AldaRaData.GetDataTable(Sql))
            {
                foreach (System.Data.DataRow MyRow in Drtemp.Rows)
                {
                    DtempOne = MyRow["CallalorId"].ToString();
                    DtempTwo = MyRow["CallalorMc"].ToString();
                    // Compares the row id as text with TempOne, so BeltedorLb=7 highlights the
                    // category whose CallalorId is 7.
                    if (DtempOne == TempOne)
                    {
                        BeltedorListStr += HdhStruct.FunAnBackHrefCss(DtempTwo, AldaRaFun.FunAddLink(AdminHref, "BeltedorLb=" + DtempOne), "an_red", "auto", "");
                    }
                    else
                    {
                        BeltedorListStr += HdhStruct.FunAnBackHref(DtempTwo, AldaRaFun.FunAddLink(AdminHref, "BeltedorLb=" + DtempOne), "auto");
                    }
                }
            }
            // The add-entry button appears only inside a category, because a new entry takes its
            // CallalorLb from it; the extra R/L pair closes the first button group and opens a
            // second.
            if (TempOne != "0")
            {
                BeltedorListStr += HdhStruct.AdminRightR();
                BeltedorListStr += HdhStruct.AdminRightL();
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("新增值班内容", AldaRaFun.FunAddLink(AdminHref, "BeltedorOne=add&BeltedorLb=" + TempOne), "an_red", "auto", "");
            }
            // Closes the button bar and opens the section that holds the mode's content, which is
            // closed again after the switch.
            BeltedorListStr += HdhStruct.AdminRightR();
            BeltedorListStr += HdhStruct.AdminRightL();
            switch (BeltedorOne)
            {
                // Deletes one entry by id and redirects to its category's list; with no category
                // selected the user is sent back with an error before anything is deleted.
                case "scj":
                    // Called at the start of each branch that writes, ahead of any change.
                    HdhAdminMain.AdminIsDemo();
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    if (TempOne == "0")
                    {
                        AldaRaFun.FunHistoryBack("参数错误");
                        return;
                    }
                    // The redirect target is rebuilt so the message page returns to the same
                    // category's list rather than the unfiltered one.
                    AdminHref = AldaRaFun.FunAddLink("hdhzbb.aspx", "BeltedorLb=" + TempOne);
                    Sql = "delete from CjCallalorZbb where CallalorId=" + CallalorId;
                    AldaRaData.ExecuteCmd(Sql);
                    AldaRaFun.FunTsxx("删除成功！", AdminHref);
                    break;
                // Shows the entry form; with CallalorId 0, or an id that matches no row, it
                // becomes a new-entry form seeded from the category.
                case "add":
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    if (TempOne == "0")
                    {
                        AldaRaFun.FunHistoryBack("参数错误");
                        return;
                    }
                    // The category's CallalorSx decides the HTML input type of the value field,
                    // e.g. a category with CallalorSx 4 gets a date input; any other value,
                    // including an empty result, gives a plain text box.
                    Sql = "select CallalorSx from CjCallalorZbb where CallalorId=" + TempOne;
                    DtempTen = AldaRaData.GetFieldValue(Sql, "CallalorSx");
                    switch (DtempTen)
                    {
                        case "2":
                            DtempNin = "month";
                            break;
                        case "3":
                            DtempNin = "week";
                            break;
                        case "4":
                            DtempNin = "date";
                            break;
                        default:
                            DtempNin = "text";
                            break;
                    }
                    // Loads the entry's value, attributes and rich content for editing.
                    Sql = "select CallalorMc,CallalorSx,CallalorCf,CallalorLr from CjCallalorZbb where CallalorId=" + CallalorId;
                    using (var DrTemp = AldaRaData.GetDataTable(Sql))
                    {
                        if (DrTemp.Rows.Count > 0)
                        {
                            System.Data.DataRow DrOne = DrTemp.Rows[0];
                            DtempOne = DrOne["CallalorMc"].ToString();
                            DtempTwo = DrOne["CallalorSx"].ToString();
                            DtempThr = DrOne["CallalorCf"].ToString();
                            DtempFor = DrOne["CallalorLr"].ToString();
                        }
                        else
                        {
                            // No such entry: the form starts empty but carries the category's
                            // CallalorSx and CallalorCf, which the save step copies onto the new
                            // row.
                            Sql = "select CallalorSx,CallalorCf from CjCallalorZbb where CallalorId=" + TempOne;
                            DtempOne = "";
                            DtempTwo = AldaRaData.GetFieldValue(Sql, "CallalorSx");
                            DtempThr = AldaRaData.GetFieldValue(Sql, "CallalorCf");
                            DtempFor = "";
                        }
                    }
                    BeltedorListStr += "<table border=\"0\" class=\"lb\" cellpadding=\"0\" cellspacing=\"0\">";
                    // The form posts back to this page; the hidden fields added at its end carry
                    // the aok mode, the entry id and the category so the save branch can read
                    // them.
                    BeltedorListStr += "<form action=\"?actin=ok\" method=\"post\"  onsubmit='addlr()'><tbody>";
                    BeltedorListStr += "<tr><td width=\"20\"></td><td colspan=\"2\" align=\"center\"><b>值班表管理</b></td><td width=20></td></tr>";
                    BeltedorListStr += "<tr><td width=\"20\"></td>";
                    BeltedorListStr += "<td class=\"xhx\" width=\"120\"><span>值班表值:</span></td>";
                    // The stored value is HTML-encoded so a quote in it cannot end the value
                    // attribute.
                    BeltedorListStr += "<td><input type=\"" + DtempNin + "\"  name=\"CallalorMc\" value=\"" + HttpUtility.HtmlEncode(DtempOne) + "\" required></td>";
                    BeltedorListStr += "<td></td></tr>";
                    BeltedorListStr += "<tr><td width=\"20\"></td><td class=\"xhx\" colspan=\"2\"><span>值班表内容:</span></td><td></td></tr>";
                    BeltedorListStr += "<tr><td width=\"20\"></td><td class=\"xhx\" colspan=\"2\">";
                    // Loads the UEditor scripts; the script block with id editor holds the stored
                    // content the editor starts from.
                    BeltedorListStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.config.js\"></script>\n";
                    BeltedorListStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.all.min.js\"> </script>\n";
                    BeltedorListStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"lang/zh-cn/zh-cn.js\"></script>\n";
                    BeltedorListStr += "<script id=\"editor\" type=\"text/plain\" style=\"display:block;height:500px;\">\n" + DtempFor + "</script>\n";
                    // The editor's content is not a form field, so addlr copies it into this
                    // hidden CallalorLr input when the form is submitted.
                    BeltedorListStr += "<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n";
                    BeltedorListStr += "<script type=\"text/javascript\">\n";
                    BeltedorListStr += " var ue = UE.getEditor('editor');";
                    BeltedorListStr += " function addlr() {";
                    BeltedorListStr += " document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();";
                    BeltedorListStr += "  return 1;";
                    BeltedorListStr += " }";
                    BeltedorListStr += "</script>\n";
                    BeltedorListStr += "</td><td></td></tr>";
                    BeltedorListStr += "<tr><td width=\"20\"></td><td></td><td><input type=\"submit\" value=\"提交\" class=\"an\"></td><td></td></tr>";
                    // CallalorId here is the number read above, so a 0 in this hidden field makes
                    // the save step insert instead of update.
                    BeltedorListStr += "<input type=\"hidden\" value=\"aok\" name=\"BeltedorOne\"><input type=\"hidden\" value=\"" + CallalorId + "\" name=\"CallalorId\">";
                    // Attributes and category travel as hidden fields so an insert can use them
                    // without rereading the category.
                    BeltedorListStr += HdhStruct.BtnSubHide("CallalorSx", DtempTwo) + HdhStruct.BtnSubHide("CallalorCf", DtempThr) + HdhStruct.BtnSubHide("BeltedorLb", TempOne);
                    BeltedorListStr += "</tbody></form></table>";
                    break;
                // Saves an entry posted from the entry form, inserting when CallalorId is 0 and
                // updating otherwise, then redirects to the category's list.
                case "aok"://修改
                    HdhAdminMain.AdminIsDemo();
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    DtempOne = AldaRaFun.AldaRaRequest("CallalorMc");
                    DtempTwo = AldaRaFun.AldaRaRequest("CallalorLr");
                    // The attribute values go through AldaRaGetNum because they are placed
                    // unquoted in the insert statement.
                    DtempThr = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSx")).ToString();
                    DtempFor = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCf")).ToString();
                    // The category's CallalorCf decides duplicate checking: only when it is "2"
                    // must entry values be unique within the category.
                    Sql = "select CallalorCf from CjCallalorZbb where CallalorId=" + TempOne;
                    DtempTen = AldaRaData.GetFieldValue(Sql, "CallalorCf");
                    if (TempOne.Equals("0"))
                    {
                        AldaRaFun.FunHistoryBack("参数错误！" + TempOne);
                    }
                    if (CallalorId.Equals("0"))//新增
                    {
                        // Counts entries of this category with the same value; e.g. a second entry
                        // with an existing value in a category whose CallalorCf is 2 is refused.
                        Sql = "select count(*) from CjCallalorZbb where CallalorLb=" + TempOne + " and CallalorMc='" + SqlStr(DtempOne) + "'";
                        if (DtempTen.Equals("2") && AldaRaData.CountCmd(Sql) > 0)
                        {
                            AldaRaFun.FunHistoryBack("同一值班表中的内容不能重复！");
                            return;
                        }
                        // New entries take CallalorLb from the selected category, and CallalorSx
                        // and CallalorCf from the posted hidden fields.
                        Sql = "insert into CjCallalorZbb(CallalorMc,CallalorLr,CallalorLb,CallalorSx,CallalorCf) values('" + SqlStr(DtempOne) + "','" + SqlStr(DtempTwo) + "'," + TempOne + "," + DtempThr + "," + DtempFor + ")";
                    }
                    else
                    {
                        // The same check, excluding the row being edited, so saving an entry with
                        // its value unchanged does not count itself as a duplicate.
                        Sql = "select count(*) from CjCallalorZbb where CallalorLb=" + TempOne + " and CallalorMc='" + SqlStr(DtempOne) + "' and CallalorId <> " + CallalorId;
                        if (DtempTen.Equals("2") && AldaRaData.CountCmd(Sql) > 0)
                        {
                            AldaRaFun.FunHistoryBack("同一值班表中的内容不能重复！");
                            return;
                        }
                        // An update changes only the value and content; the entry keeps its
                        // category and attributes.
                        Sql = "update CjCallalorZbb set CallalorMc='" + SqlStr(DtempOne) + "',CallalorLr='" + SqlStr(DtempTwo) + "' where CallalorId=" + CallalorId;
                    }
                    AldaRaData.ExecuteCmd(Sql);
                    AldaRaFun.FunTsxx("操作成功！", AldaRaFun.FunAddLink(AdminHref, "BeltedorLb=" + TempOne));
                    break;
                // Category screen: BeltedorTwo picks save (aok), delete (sok) or the editable
                // list.
                case "lb":
                    // Adding BeltedorOne=lb to the link makes redirects and the delete links
                    // return to the category screen.
                    AdminHref = AldaRaFun.FunAddLink(AdminHref, "BeltedorOne=" + BeltedorOne);
                    BeltedorTwo = AldaRaFun.AldaRaRequest("BeltedorTwo");
                    switch (BeltedorTwo)
                    {
                        // Saves a category; its name and CallalorSx must be non-blank after
                        // trimming.
                        case "aok":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            DtempOne = AldaRaFun.AldaRaRequest("CallalorMc");
                            DtempTwo = AldaRaFun.AldaRaRequest("CallalorSx");
                            DtempThr = AldaRaFun.AldaRaRequest("CallalorCf");
                            if (DtempOne.Trim().Length == 0 || DtempTwo.Trim().Length == 0)
                            {
                                AldaRaFun.FunHistoryBack("操作错误！");
                                // Unlike the return statements below, this break leaves only the
                                // inner switch, so execution continues to the closing markup after
                                // the outer switch.
                                break;
                            }
                            if (CallalorId.Trim() == "0")//新增
                            {
                                // Category names must be unique among categories (CallalorLb=0);
                                // entry values are not compared.
                                Sql = "select count(*) from CjCallalorZbb where CallalorLb=0 and CallalorMc='" + SqlStr(DtempOne) + "'";
                                if (AldaRaData.CountCmd(Sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack("分类名称已经存在！");
                                    return;
                                }
                                Sql = "insert into CjCallalorZbb(CallalorMc,CallalorSx,CallalorCf) values('" + SqlStr(DtempOne) + "','" + SqlStr(DtempTwo) + "','" + SqlStr(DtempThr) + "')";
                            }
                            else
                            {
                                // Excludes the category itself, so saving it under its current
                                // name passes.
                                Sql = "select count(*) from CjCallalorZbb where CallalorLb=0 and CallalorMc='" + SqlStr(DtempOne) + "' and CallalorId<>" + CallalorId;
                                if (AldaRaData.CountCmd(Sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack("所修改的分类名称已经存在！");
                                    return;
                                }
                                Sql = "update CjCallalorZbb set CallalorMc='" + SqlStr(DtempOne) + "',CallalorSx='" + SqlStr(DtempTwo) + "',CallalorCf='" + SqlStr(DtempThr) + "' where CallalorId=" + CallalorId;
                            }
                            AldaRaData.ExecuteCmd(Sql);
                            AldaRaFun.FunTsxx("操作成功！", AdminHref);
                            break;
                        // Deletes a category only when no entry has CallalorLb equal to its id, so
                        // this page never leaves entries pointing at a removed category.
                        case "sok":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            Sql = "select count(*) from CjCallalorZbb where CallalorLb='" + CallalorId + "'";
                            if (AldaRaData.CountCmd(Sql) > 0)
                            {
                                AldaRaFun.FunHistoryBack("请先删除该分类下的内容！");
                                break;
                            }
                            Sql = "delete from CjCallalorZbb where CallalorId=" + CallalorId;
                            AldaRaData.ExecuteCmd(Sql);
                            AldaRaFun.FunTsxx("删除成功！", AdminHref);
                            break;
                        default:
                            // Category list: a header row, a row with a blank new-category form,
                            // then one editable form per existing category.
                            BeltedorListStr += "<table border=\"0\" width=\"100%\" cellapdding=\"2\" cellspacing=\"0\" class=\"lb\">";
                            BeltedorListStr += "<tbody>";
                            BeltedorListStr += "<tr class=\"bjsls\"><td width=\"10\"></td>";
                            BeltedorListStr += "<td width=\"80\" align=\"center\"><b class=\"white\">分类ID</b></td>";
                            BeltedorListStr += "<td width=\"300\" align=\"center\"><b class=\"white\">分类名称</b></td>";
                            BeltedorListStr += "<td width=\"80\" align=\"center\"><b class=\"white\">录值属性</b></td>";
                            BeltedorListStr += "<td width=\"100\" align=\"center\"><b class=\"white\">允许值重复</b></td>";
                            BeltedorListStr += "<td height=\"30\" align=\"center\"><b class=\"white\">管理</b></td>";
                            BeltedorListStr += "<td width=\"10\"></td></tr>";
                            BeltedorListStr += "<tr ><td width=\"10\"></td>";
                            BeltedorListStr += "<form action=\"?\" method=\"post\">";
                            BeltedorListStr += "<td align=\"center\"><b>新增分类：</b></td>";
                            BeltedorListStr += "<td align=\"center\"><input maxlength=\"50\" type='text' name='CallalorMc' value='' required></td>";
                            BeltedorListStr += "<td align=\"center\">";
                            BeltedorListStr += "<select name=\"CallalorSx\" >";
                            // Options come from the CjZbbLrsx enum, posting the numeric value and
                            // showing the member name.
                            foreach (int DtempI in Enum.GetValues(typeof(BeltedorMainEnum.CjZbbLrsx)))
                            {
                                BeltedorListStr += "<option value=\"" + DtempI.ToString() + "\">" + Enum.GetName(typeof(BeltedorMainEnum.CjZbbLrsx), DtempI) + "</option>";
                            }
                            BeltedorListStr += "</select>";
                            BeltedorListStr += "</td>";
                            BeltedorListStr += "<td align=\"center\">";
                            BeltedorListStr += "<select name=\"CallalorCf\" >";
                            // The CallalorCf choice is built the same way from the YesNo enum.
                            foreach (int DtempI in Enum.GetValues(typeof(BeltedorMainEnum.YesNo)))
                            {
                                BeltedorListStr += "<option value=\"" + DtempI.ToString() + "\">" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), DtempI) + "</option>";
                            }
                            BeltedorListStr += "</select>";
                            BeltedorListStr += "</td>";
                            BeltedorListStr += "<td height=\"30\" align=\"center\"><input type=\"submit\" value=\"新增\"></td>";
                            BeltedorListStr += HdhStruct.BtnSubHide("BeltedorOne", BeltedorOne);
                            BeltedorListStr += HdhStruct.BtnSubHide("BeltedorTwo", "aok");
                            BeltedorListStr += HdhStruct.BtnSubHide("CallalorId", CallalorId);
                            BeltedorListStr += HdhStruct.BtnSubHide("CallalorId", "0");
                            BeltedorListStr += "</form>";
                            BeltedorListStr += "<td width=\"10\"></td></tr>";
                            // Newest categories first here, unlike the button bar, which lists
                            // them by ascending id.
                            Sql = "select CallalorId,CallalorMc,CallalorSx,CallalorCf from CjCallalorZbb where CallalorLb=0 order by CallalorId desc";
                            using (var Drtemp = AldaRaData.GetDataTable(Sql))
                            {
                                foreach (System.Data.DataRow MyRow in Drtemp.Rows)
                                {
                                    DtempOne = MyRow["CallalorId"].ToString();
                                    DtempTwo = MyRow["CallalorMc"].ToString();
                                    DtempThr = MyRow["CallalorSx"].ToString();
                                    DtempFor = MyRow["CallalorCf"].ToString();
                                    BeltedorListStr += "<tr ><td width=\"10\"></td>";
                                    // Each row is its own form, so its Modify button posts only
                                    // that category's fields together with its id.
                                    BeltedorListStr += "<form action=\"?\" method=\"post\">";
                                    BeltedorListStr += "<td align=\"center\">" + DtempOne + "、</td>";
                                    // The name is HTML-encoded because the attribute is
                                    // single-quoted and the name may contain quotes.
                                    BeltedorListStr += "<td align=\"center\"><input maxlength=\"50\" type='text' name='CallalorMc' value='" + HttpUtility.HtmlEncode(DtempTwo) + "'></td>";
                                    BeltedorListStr += "<td align=\"center\">";
                                    BeltedorListStr += "<select name=\"CallalorSx\" >";
                                    foreach (int DtempI in Enum.GetValues(typeof(BeltedorMainEnum.CjZbbLrsx)))
                                    {
                                        // The stored value goes through AldaRaGetNum before the
                                        // comparison, and the matching option is marked selected
                                        // so the form shows the current setting.
                                        if (DtempI == AldaRaFun.AldaRaGetNum(DtempThr))
                                        {
                                            BeltedorListStr += "<option value=\"" + DtempI.ToString() + "\" selected>" + Enum.GetName(typeof(BeltedorMainEnum.CjZbbLrsx), DtempI) + "</option>";
                                        }
                                        else
                                        {
                                            BeltedorListStr += "<option value=\"" + DtempI.ToString() + "\">" + Enum.GetName(typeof(BeltedorMainEnum.CjZbbLrsx), DtempI) + "</option>";
                                        }
                                    }
                                    BeltedorListStr += "</select>";
                                    BeltedorListStr += "</td>";
                                    BeltedorListStr += "<td align=\"center\">";
                                    BeltedorListStr += "<select name=\"CallalorCf\" >";
                                    foreach (int DtempI in Enum.GetValues(typeof(BeltedorMainEnum.YesNo)))
                                    {
                                        if (DtempI == AldaRaFun.AldaRaGetNum(DtempFor))
                                        {
                                            BeltedorListStr += "<option value=\"" + DtempI.ToString() + "\" selected>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), DtempI) + "</option>";
                                        }
                                        else
                                        {
                                            BeltedorListStr += "<option value=\"" + DtempI.ToString() + "\">" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), DtempI) + "</option>";
                                        }
                                    }
                                    BeltedorListStr += "</select>";
                                    BeltedorListStr += "</td>";
                                    BeltedorListStr += "<td height=\"30\" align=\"center\">";
                                    BeltedorListStr += "<input type=\"submit\" value=\"修改\">";
                                    // The delete link goes through sok with this category's id;
                                    // checkclick is given the confirmation text on click.
                                    BeltedorListStr += "<a href=\"" + AldaRaFun.FunAddLink(AdminHref, "BeltedorTwo=sok&CallalorId=" + DtempOne) + "\" onclick=\"checkclick('是否删除记录？删除后不可恢复。');\">删除</a>";
                                    BeltedorListStr += "</td>";
                                    BeltedorListStr += HdhStruct.BtnSubHide("BeltedorOne", BeltedorOne);
                                    BeltedorListStr += HdhStruct.BtnSubHide("BeltedorTwo", "aok");
                                    // The row's id makes the save step update this category rather
                                    // than insert a new one.
                                    BeltedorListStr += HdhStruct.BtnSubHide("CallalorId", DtempOne);
                                    BeltedorListStr += "</form>";
                                    BeltedorListStr += "<td width=\"10\"></td></tr>";
                                }
                            }
                            BeltedorListStr += "</table>";
                            break;
                    }
                    break;

                // Default mode: a paged list of entries, either all of them or those of the
                // selected category.
                default:
                    // The list link is saved under AllVar.PageHref so the pager builds its page
                    // links from it.
                    AldaRaFun.AldaRaSetSesVal(AllVar.PageHref, AdminHref);
                    BeltedorListStr += "<table border=\"0\" width=\"100%\" cellapdding=\"2\" cellspacing=\"0\" class=\"lb\">";
                    BeltedorListStr += "<tbody>";
                    BeltedorListStr += "<tr class=\"bjsls\"><td width=\"10\"></td>";
                    BeltedorListStr += "<td width=\"50\" align=\"center\"><b class=\"white\">值班日期</b></td>";
                    BeltedorListStr += "<td width=\"300\" align=\"center\"><b class=\"white\">值班分类</b></td>";
                    BeltedorListStr += "<td width=\"100\" align=\"center\"><b class=\"white\">内容属性</b></td>";
                    BeltedorListStr += "<td height=\"30\" align=\"center\"><b class=\"white\">管理</b></td>";
                    BeltedorListStr += "<td width=\"10\"></td></tr>";
                    // Touj limits the list to entries, since categories have CallalorLb 0; with a
                    // category selected it narrows to that category.
                    if (TempOne == "0")
                        Touj = " where CallalorLb>0 ";
                    else
                        Touj = " where CallalorLb=" + TempOne;
                    Sql = "select count(CallalorId) from CjCallalorZbb" + Touj;
                    PageRec = AldaRaData.CountCmd(Sql);
                    // Rounds up by integer division: 45 rows give (45-1)/20+1 = 3 pages, and 0
                    // rows give (0-1)/20+1 = 1 because -1/20 truncates to 0.
                    PageAll = (PageRec - 1) / PageSize + 1;
                    // Clamps the page number to the last page.
                    if (PageNow > PageAll)
                        PageNow = PageAll;
                    // Page 1 takes the top 20 by descending id; later pages skip the first
                    // (PageNow-1)*20 ids with a NOT IN subquery, e.g. page 3 skips 40 ids and
                    // takes the next 20.
                    if (PageNow < 2)
                        Sql = "select top " + PageSize + " CallalorId,CallalorMc,CallalorSx,CallalorCf,CallalorLb from CjCallalorZbb" + Touj + " order by  CallalorId desc";
                    else
                        Sql = "select top " + PageSize + " CallalorId,CallalorMc,CallalorSx,CallalorCf,CallalorLb from CjCallalorZbb" + Touj + " And CallalorId Not In(select top " + (PageNow - 1) * PageSize + " CallalorId from CjCallalorZbb " + Touj + " order by  CallalorId desc) order by  CallalorId desc";
                    int i = 0;
                    using (var Drtemp = AldaRaData.GetDataTable(Sql))
                    {
                        foreach (System.Data.DataRow MyRow in Drtemp.Rows)
                        {
                            i++;
                            DtempOne = MyRow["CallalorId"].ToString();
                            DtempTwo = MyRow["CallalorMc"].ToString();
                            DtempThr = MyRow["CallalorSx"].ToString();
                            DtempFor = MyRow["CallalorCf"].ToString();
                            DtempFiv = MyRow["CallalorLb"].ToString();
                            // Looks up the category name with a separate query for each row, so a
                            // full page of 20 entries costs 20 extra lookups.
                            Sql = "select CallalorMc from CjCallalorZbb where CallalorId=" + DtempFiv;
                            DtempSix = AldaRaData.GetFieldValue(Sql, "CallalorMc");
                            BeltedorListStr += "<tr><td width=\"10\"></td>";
                            BeltedorListStr += "<td align=\"center\">" + HttpUtility.HtmlEncode(DtempTwo) + "</td>";
                            // Shows the category name followed by its id in brackets.
                            BeltedorListStr += "<td align=\"center\">" + HttpUtility.HtmlEncode(DtempSix) + "【" + DtempFiv + "】</td>";
                            BeltedorListStr += "<td align=\"center\">" + Enum.GetName(typeof(BeltedorMainEnum.OpenClose), Convert.ToInt16(DtempFiv)) + "</td>";
                            BeltedorListStr += "<td height=\"50\" align=\"center\">";
                            // Edit and delete links carry the entry's own category in BeltedorLb,
                            // which the add and scj branches require to be non-zero.
                            BeltedorListStr += "<a href=\"" + AldaRaFun.FunAddLink(AdminHref, "BeltedorOne=add&BeltedorLb=" + DtempFiv + "&CallalorId=" + DtempOne) + "\" class=\"antwo\">修改</a>";
                            BeltedorListStr += "<a href=\"" + AldaRaFun.FunAddLink(AdminHref, "BeltedorOne=scj&BeltedorLb=" + DtempFiv + "&CallalorId=" + DtempOne) + "\" onclick=\"checkclick('确定删除？');\" class=\"antwo\">删除</a>";
                            BeltedorListStr += "</td>";
                            BeltedorListStr += "<td width=\"10\"></td></tr>";
                        }
                    }
                    BeltedorListStr += "<tr><td width=\"10\"></td>";
                    BeltedorListStr += "<td colspan=\"4\">";
                    // The pager gets the total count, page size, current page and the link stored
                    // at the start of this branch.
                    BeltedorListStr += BeltedorGetFun.FunGetPage(PageRec, PageSize, PageNow, AldaRaFun.FunGetSesVal(AllVar.PageHref));
                    BeltedorListStr += "</td>";
                    BeltedorListStr += "<td width=\"10\"></td></tr>";
                    BeltedorListStr += "</tbody>";
                    BeltedorListStr += "</table>";
                    break;
            }
            // Closes the content section opened before the switch and appends the page footer.
            BeltedorListStr += HdhStruct.AdminRightR();
            BeltedorListStr += HdhStruct.AdminRightFot();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. it's becomes
        /// it''s; null is returned unchanged.
        /// </summary>
        private static string SqlStr(string Value)
        {
            return Value == null ? Value : Value.Replace("'", "''");
        }
    }
}
