/*
 * Builds the admin HTML page for managing carousel images attached to site columns, and saves
 * batches of uploaded photos. HdhGetImgLbt reads its state from request parameters and the session
 * admin link. It renders a row of column buttons, then branches on CallalorType to save text
 * edits, show the text edit form, delete an image, or list the images of the selected column. Each
 * branch's links or hidden fields carry CallalorAllCs and CallalorLbId, so the next request comes
 * back to the same method with the same column selected. HdhPhotosUpDo is separate: it decodes
 * numbered base64 form fields into jpg files and inserts one CallalorZjLb row per saved image.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using AldaRaSub;
using FennoNor;
using TalraRa;

namespace AldaRa.AppCode
{
    public partial class HdhAdminMain
    {
        /// <summary>
        /// 后台首页轮播图
        /// </summary>
        /// <param name="CallalorAllCs">CallalorAllCs</param>
        /// <param name="CallalorKenbest">CallalorKenbest</param>
        public static string HdhGetImgLbt(string CallalorAllCs, string CallalorKenbest)
        {
            //声明变量
            string CallalorLjXz = "";
            // CallalorCss holds the selected column id; it is re-read and made numeric further
            // down, and in the default branch it becomes the column whose images are listed.
            string CallalorCss = AldaRaFun.AldaRaRequest("CallalorLbId");
            // Read once here and used only by the "del" branch as the id of the image row to
            // delete.
            string CallalorKenbestLb = AldaRaFun.AldaRaRequest("CallalorLrId");
            string CallalorKenbestLrId = "0";
            string CallalorType = AldaRaFun.AldaRaRequest("CallalorType");
            string CallalorQuery = "";
            string CallalorFbt = "";
            string CallalorLjmc = "";
            string CallalorWz = "";
            // Carousel rows are stored with CallalorLx 3; every query on CallalorGgLr below
            // filters on this type.
            string CallalorLx = "3";
            string CallalorSm = "";
            string CallalorMc = "";
            string CallalorLb = "";
            string CallalorWj = "";
            string CallalorXzOne = "";
            string CallalorXzTwo = "";
            string CallalorXzThr = "";
            int CallalorMp = 0;
            string DoLx = "";
            string CallalorJpLj = "";
            string CallalorPhoneWJ = "";
            BeltedorSetXm DopamMaTe = new BeltedorSetXm();
            new BeltedorAllCw();
            string CallalorAdminHtml = "";
            CallalorType = AldaRaFun.AldaRaRequest("CallalorType");
            // The parameter value replaces the argument passed in, forced through AldaRaGetNum so
            // it can be placed unquoted into the SQL below.
            CallalorAllCs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorAllCs")).ToString();
            // The session admin link gets the current parent column appended, so the column
            // buttons built from it below keep the page on this parent.
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorAllCs=" + CallalorAllCs);
            CallalorCss = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLbId").Trim()).ToString();

            //内容开始……
            CallalorAdminHtml += AdminGetFzMenu(CallalorAllCs, 3);
            CallalorQuery = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorAllCs;
            // The heading is the parent column's name plus a fixed suffix and a link to the
            // material library, where carousel images must first be uploaded.
            CallalorMc = AldaRaData.GetFieldValue(CallalorQuery, "CallalorMc") + "栏目轮播图" + DopamMaTe.Glzx + "【轮播图的图片需要从素材库选择，<a href='hdhadmin.aspx?CallalorKenbest=sck' style='color:#fff;'>点此上传图片到素材库</a>】";
            CallalorAdminHtml += TalraRa.HdhStruct.AdminRightTop(CallalorMc);
            CallalorAdminHtml += TalraRa.HdhStruct.AdminRightL();
            CallalorAdminHtml += TalraRa.HdhStruct.AldaRaAdminKjL("", "");
            // A parent of "0" means the top level, which gets an extra home carousel button; it is
            // drawn highlighted when no child column is selected.
            if (CallalorAllCs == "0")
            {
                if (CallalorCss == "0")
                {
                    CallalorAdminHtml += TalraRa.HdhStruct.FunAnBackHrefCss("首页轮播图", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLbId=0", "allantwo_red", "", "");
                }
                else
                {
                    CallalorAdminHtml += TalraRa.HdhStruct.FunAnBackHrefCss("首页轮播图", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLbId=0", "allantwo", "", "");
                }
            }
            else
            {
                // Under a real parent with no column chosen, the first child column in CallalorLb,
                // CallalorPl order becomes the selected one.
                if (CallalorCss == "0")
                {
                    CallalorQuery = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=" + CallalorAllCs + " order by CallalorLb asc ,CallalorPl asc";
                    CallalorCss = AldaRaData.GetFieldValue(CallalorQuery, "CallalorId");
                }
            }
            // One button per child column of the current parent, in the same order as the default
            // pick above.
            CallalorQuery = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=" + CallalorAllCs + " order by CallalorLb asc ,CallalorPl asc";
            using (DataTable dtZyl = AldaRaData.GetDataTable(CallalorQuery))
            {
                foreach (DataRow Ydr in dtZyl.Rows)
                {
                    CallalorKenbestLrId = Ydr["CallalorId"].ToString();
                    CallalorMc = Ydr["CallalorMc"].ToString();
                    // CallalorQuery briefly holds the CSS class: the selected column's button gets
                    // "allantwo_red", the others "allantwo".
                    if (CallalorCss == CallalorKenbestLrId)
                    {
                        CallalorQuery = "allantwo_red";
                    }
                    else
                    {
                        CallalorQuery = "allantwo";
                    }
                    CallalorAdminHtml += TalraRa.HdhStruct.FunAnBackHrefCss(CallalorMc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLbId=" + CallalorKenbestLrId, CallalorQuery, "", "");
                }
            }
            CallalorAdminHtml += TalraRa.HdhStruct.AldaRaAdminKjC("");
            switch (CallalorType)
            {
                // Saves the text fields posted by the form that the "upgg" branch renders, whose
                // hidden CallalorType is "upok".
                case "upok":
                    AdminIsDemo();//演示判断	
                    CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc");
                    CallalorLb = AldaRaFun.AldaRaRequest("CallalorLb");
                    CallalorFbt = AldaRaFun.AldaRaRequest("CallalorFbt").Trim();
                    CallalorLjmc = AldaRaFun.AldaRaRequest("CallalorLjmc").Trim();
                    CallalorWz = AldaRaFun.AldaRaRequest("CallalorWz");
                    // The description is requested with a limit of 200, matching the textarea's
                    // maxlength in the edit form.
                    CallalorSm = AldaRaFun.AldaRaRequestSubStr("CallalorSm", 200);
                    CallalorXzOne = AldaRaFun.AldaRaRequest("CallalorXzOne");
                    CallalorXzTwo = AldaRaFun.AldaRaRequest("CallalorXzTwo");
                    CallalorXzThr = AldaRaFun.AldaRaRequest("CallalorXzThr");
                    CallalorKenbestLrId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLrId")).ToString();
                    websafe.OutFeiFa(CallalorMc);
                    websafe.OutFeiFa(CallalorLb);
                    // Single quotes in every text value are doubled for the SQL literal; the row
                    // must match the id, carousel type 3 and the current AllVar.WxUser, otherwise
                    // nothing is updated.
                    CallalorQuery = "update " + AllVar.SjkQz() + "CallalorGglr set CallalorMc='" + CallalorMc.Replace("'", "''") + "',CallalorWz='" + CallalorWz.Replace("'", "''") + "',CallalorFbt='" + CallalorFbt.Replace("'", "''") + "',CallalorLjmc='" + CallalorLjmc.Replace("'", "''") + "',CallalorSm='" + CallalorSm.Replace("'", "''") + "',CallalorXzOne='" + CallalorXzOne.Replace("'", "''") + "',CallalorXzTwo='" + CallalorXzTwo.Replace("'", "''") + "',CallalorXzThr='" + CallalorXzThr.Replace("'", "''") + "' where CallalorId=" + CallalorKenbestLrId + " and CallalorLx=" + CallalorLx + " And CallalorWyh='" + AllVar.WxUser + "'";
                    AldaRaData.ExecuteCmd(CallalorQuery);
                    // CallalorCss is reused to hold the return link, which reopens the image list
                    // of the same parent and column after the message.
                    CallalorCss = "?CallalorKenbest=getlbt&CallalorAllCs=" + CallalorAllCs + "&CallalorLbId=" + CallalorCss;
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorCss);
                    break;
                // Renders the text edit form for one carousel row; CallalorLrId picks the row, and
                // "0" means no existing row.
                case "upgg":
                    CallalorKenbestLrId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLrId")).ToString();
                    CallalorQuery = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorGgLr where CallalorId=" + CallalorKenbestLrId + " and CallalorLx=" + CallalorLx + " And CallalorWyh='" + AllVar.WxUser + "'";
                    // The count is checked first so that a missing or foreign row falls through to
                    // empty fields instead of reading a row that is not there.
                    if (AldaRaData.CountCmd(CallalorQuery) > 0)
                    {
                        CallalorQuery = "select CallalorWj,CallalorMc,CallalorWz,CallalorSm,CallalorLb,CallalorFbt,CallalorLjmc,CallalorXzOne,CallalorXzTwo,CallalorXzThr from " + AllVar.SjkQz() + "CallalorGgLr where CallalorId=" + CallalorKenbestLrId + " and CallalorLx=" + CallalorLx + " And CallalorWyh='" + AllVar.WxUser + "'";
                        using (DataTable dtZyl = AldaRaData.GetDataTable(CallalorQuery))
                        {
                            if (dtZyl.Rows.Count > 0)
                            {
                                // The first four fields are read by position in the select list
                                // order; the remaining ones are read by column name.
                                CallalorMc = dtZyl.Rows[0][0].ToString();
                                CallalorLb = dtZyl.Rows[0][1].ToString();
                                CallalorWz = dtZyl.Rows[0][2].ToString();
                                CallalorSm = dtZyl.Rows[0][3].ToString();
                                CallalorFbt = dtZyl.Rows[0]["CallalorFbt"].ToString();
                                CallalorLjmc = dtZyl.Rows[0]["CallalorLjmc"].ToString();
                                CallalorXzOne = dtZyl.Rows[0]["CallalorXzOne"].ToString();
                                CallalorXzTwo = dtZyl.Rows[0]["CallalorXzTwo"].ToString();
                                CallalorXzThr = dtZyl.Rows[0]["CallalorXzThr"].ToString();
                            }
                        }
                    }
                    else
                    {
                        CallalorMc = "";
                        CallalorLb = "";
                        CallalorWz = "";
                        CallalorSm = "";
                        CallalorXzOne = "";
                        CallalorXzTwo = "";
                        CallalorXzThr = "";
                    }
                    CallalorAdminHtml += "\n<script type=\"text/javascript\">\n";
                    CallalorAdminHtml += "function checkthis(thisform){\n";
                    // Only when the id is "0" does the client check also require a category value
                    // before submitting.
                    if (CallalorKenbestLrId == "0")
                    {
                        CallalorAdminHtml += "if(thisform.CallalorLb.value.length==0){\n";
                        CallalorAdminHtml += "alert('" + BeltedorSetTs.Tsxx_Qxzfl + "');\n";
                        CallalorAdminHtml += "thisform.CallalorLb.focus();\n";
                        CallalorAdminHtml += "return false;\n";
                        CallalorAdminHtml += "}\n";
                    }
                    // The title must be 1 to 30 characters; for example an empty title or one with
                    // 31 characters shows the alert and blocks submission.
                    CallalorAdminHtml += "if(thisform.CallalorMc.value.length==0 || thisform.CallalorMc.value.length>30){\n";
                    CallalorAdminHtml += "alert('" + BeltedorSetTs.Tsxx_Qlrbtqkzzssgzf + "');\n";
                    CallalorAdminHtml += "thisform.CallalorMc.focus();\n";
                    CallalorAdminHtml += "return false;\n";
                    CallalorAdminHtml += "}\n";
                    CallalorAdminHtml += "return true;\n";
                    CallalorAdminHtml += "}\n";
                    CallalorAdminHtml += "</script>\n";
                    CallalorAdminHtml += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                    // The form is built inline with its validator so that checkthis runs on submit
                    // before any post.
                    CallalorAdminHtml += "<form action=\"?action=ok\" method=\"post\" name=\"onkey\" enctype=\"multipart/form-data\" onsubmit=\"return checkthis(this)\">\n";
                    CallalorAdminHtml += "<tr class='bjsls'><td width=\"10\" height=\"30\"  align='center'></td>\n";
                    CallalorAdminHtml += "<td colspan='4' align='center'><b class='white'>轮播图文字修改</b></td>\n";
                    CallalorAdminHtml += "</tr>\n";
                    CallalorAdminHtml += "<tr><td width=\"10\" height=\"30\"  align='center'></td>\n";
                    CallalorAdminHtml += "<td width=\"200\" align='right'>" + DopamMaTe.Mc + ":</td><td width=\"10\"align='center'></td>\n";
                    CallalorAdminHtml += "<td align='left'>\n" + TalraRa.HdhStruct.BtnSubList("CallalorMc", CallalorLb, "text", "", "") + "</td><td width=\"10\"align='center'></td></tr>\n";
                    CallalorAdminHtml += "<tr><td width=\"10\" height=\"30\"  align='center'></td>\n";
                    CallalorAdminHtml += "<td width=\"200\" align='right'>副标题:</td><td width=\"10\"align='center'></td>\n";
                    // Stored values are HTML-attribute encoded before going into value attributes
                    // so quotes in them cannot end the attribute.
                    CallalorAdminHtml += "<td align='left'><input type='text' name='CallalorFbt' value='" + HttpUtility.HtmlAttributeEncode(CallalorFbt) + "' maxlength='100' /></td><td width=\"10\"align='center'></td></tr>\n";
                    CallalorAdminHtml += "<tr><td width=\"10\" height=\"30\"  align='center'></td>\n";
                    CallalorAdminHtml += "<td width=\"200\" align='right'>网址一:</td><td width=\"10\"align='center'></td>\n";
                    CallalorAdminHtml += "<td align='left'><input type='text' name='CallalorLjmc' value='" + HttpUtility.HtmlAttributeEncode(CallalorLjmc) + "' maxlength='100' /></td><td width=\"10\"align='center'></td></tr>\n";
                    CallalorAdminHtml += "<tr><td width=\"10\" height=\"30\"  align='center'></td>\n";
                    CallalorAdminHtml += "<td width=\"200\" align='right'>网址二:</td><td width=\"10\"align='center'></td>\n";
                    CallalorAdminHtml += "<td align='left'><input type='text' name='CallalorWz' value='" + HttpUtility.HtmlAttributeEncode(CallalorWz) + "' maxlength='100' /></td><td width=\"10\"align='center'></td></tr>\n";
                    CallalorAdminHtml += "<tr><td width=\"10\" height=\"30\"  align='center'></td>\n";
                    CallalorAdminHtml += "<td width=\"200\" align='right'>" + DopamMaTe.Sm + ":</td><td width=\"10\"align='center'></td>\n";
                    // Inside the textarea the description is HTML encoded rather than attribute
                    // encoded, since it is element content.
                    CallalorAdminHtml += "<td align='left'><textarea name='CallalorSm' style='width:200px;height:50px;' maxlength='200'>\n" + HttpUtility.HtmlEncode(CallalorSm) + "</textarea></td><td width=\"10\"align='center'></td></tr>\n";
                    CallalorAdminHtml += "<tr><td width=\"10\" height=\"30\"  align='center'></td>\n";
                    CallalorAdminHtml += "<td width=\"200\" align='right'></td><td width=\"10\"align='center'></td>\n";
                    CallalorAdminHtml += "<td align='left'>\n";
                    // These hidden fields route the post back here: the page key, CallalorType
                    // "upok", the parent, the row id and the selected column, which "upok" reads
                    // to update and to build its return link.
                    CallalorAdminHtml += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                    CallalorAdminHtml += HdhStruct.BtnSubHide("CallalorType", "upok");
                    CallalorAdminHtml += HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs);
                    CallalorAdminHtml += HdhStruct.BtnSubHide("CallalorLrId", CallalorKenbestLrId);
                    CallalorAdminHtml += HdhStruct.BtnSubHide("CallalorLbId", CallalorCss);
                    CallalorAdminHtml += HdhStruct.BtnSubList("", BeltedorSetAn.An_Xzzl, "submit", "an", "");
                    CallalorAdminHtml += "</td><td width=\"10\"align='center'></td></tr>\n";
                    CallalorAdminHtml += "</form>\n";
                    CallalorAdminHtml += "</table>\n";
                    break;
                // Deletes one carousel row; the id comes from CallalorLrId read at the start and
                // is made numeric before use.
                case "del":
                    AdminIsDemo();//演示判断
                    CallalorKenbestLb = AldaRaFun.AldaRaGetNum(CallalorKenbestLb).ToString();
                    // The delete is limited to carousel type 3 and the current AllVar.WxUser, so
                    // an id of another type or owner removes nothing.
                    CallalorQuery = "delete from " + AllVar.SjkQz() + "CallalorGglr where CallalorId=" + CallalorKenbestLb + " and CallalorLx=" + CallalorLx + " And CallalorWyh='" + AllVar.WxUser + "'";
                    AldaRaData.ExecuteCmd(CallalorQuery);
                    AldaRaFun.FunTsxx("操作成功！", "?CallalorKenbest=getlbt&CallalorAllCs=" + CallalorAllCs + "&CallalorLbId=" + CallalorCss);
                    break;
                // Lists the images of the selected column with buttons to change the picture, text
                // or link, or to remove it.
                default:
                    // Link base for picking an image from the material library; the column goes in
                    // as CallalorFromLb, and each row adds its own CallalorFromId.
                    DoLx = "?CallalorKenbest=sck&get=ok&lx=getlbt&CallalorAllCs=" + CallalorAllCs + "&CallalorFromLb=" + CallalorCss;
                    CallalorJpLj = "?CallalorKenbest=url&DoLx=getlbt&CallalorAllCs=" + CallalorAllCs + "&CallalorFromId=" + CallalorCss;
                    // The remove and edit-text links set CallalorAllCs to 0, so those pages show
                    // the top-level column buttons while keeping CallalorLbId.
                    CallalorPhoneWJ = "?CallalorKenbest=getlbt&CallalorType=del&CallalorAllCs=0&CallalorLbId=" + CallalorCss;
                    CallalorLjXz = "?CallalorKenbest=getlbt&CallalorType=upgg&CallalorAllCs=0&CallalorLbId=" + CallalorCss;
                    // The add button's label is the fifth '$'-separated part of AllVar.HdhXtbl, so
                    // that setting needs at least five parts or Split indexing throws.
                    CallalorAdminHtml += TalraRa.HdhStruct.FunAnBackHrefCss(AllVar.HdhXtbl.Split(new char[] { '$' })[4], DoLx, "an", "", "icon-add");
                    CallalorAdminHtml += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                    CallalorAdminHtml += "<form action=\"?action=ok\" method=\"post\">";
                    CallalorAdminHtml += "<tr class='bjsls'><td width=10></td>\n";
                    CallalorAdminHtml += "<td width=80><b class='white'>编号</b></td>\n";
                    CallalorAdminHtml += "<td width=300><b class='white'>图片</b></td>\n";
                    CallalorAdminHtml += "<td width=150><b class='white'>操作</b></td>\n";
                    CallalorAdminHtml += "<td align='left'><b class='white'>操作</b></td>\n";
                    CallalorAdminHtml += "</tr>\n";
                    // Rows are chosen by column and carousel type; CallalorWj holds the image path
                    // or URL.
                    CallalorQuery = "select  CallalorId,CallalorWj from " + AllVar.SjkQz() + "CallalorGgLr where CallalorLb=" + CallalorCss + " and CallalorLx=" + CallalorLx;
                    using (DataTable dtZyl = AldaRaData.GetDataTable(CallalorQuery))
                    {
                        foreach (DataRow Ydr in dtZyl.Rows)
                        {
                            // CallalorMp is the display number, starting at 1 and rising by one
                            // per row, so the third image listed shows 3.
                            CallalorMp++;
                            CallalorKenbestLrId = Ydr["CallalorId"].ToString();
                            CallalorWj = Ydr["CallalorWj"].ToString();
                            try
                            {
                                // Relative "upfiles/" paths get the UpWj_Djml prefix so the img
                                // tag resolves; for example "upfiles/a.jpg" becomes that prefix
                                // plus "upfiles/a.jpg", while a value starting with "http" stops
                                // the test before the second Substring.
                                if (CallalorWj.Substring(0, 4).Trim().ToLower() != "http" && CallalorWj.Substring(0, 8).Trim().ToLower() == "upfiles/")
                                {
                                    CallalorWj = BeltedorUpWj.UpWj_Djml + CallalorWj;
                                }
                            }
                            catch
                            {
                                // A path shorter than the Substring lengths, such as "a.jpg"
                                // failing the 8-character cut, throws and lands here, which passes
                                // the raw value to AldaRaOver.
                                AldaRaFun.AldaRaOver(CallalorWj);
                            }
                            CallalorAdminHtml += "<tr class='bjsls'><td width=10></td>\n";
                            CallalorAdminHtml += "<td>" + CallalorMp.ToString() + "</td>\n";
                            // The path is attribute encoded before it goes into the src attribute.
                            CallalorAdminHtml += "<td width=150><b class='white'><img src=\"" + HttpUtility.HtmlAttributeEncode(CallalorWj) + "\" style=\"width:150px;\"/></b></td>\n";
                            CallalorAdminHtml += "<td align='left'>";
                            CallalorAdminHtml += TalraRa.HdhStruct.FunAnBackHrefCss("改图片", DoLx + "&CallalorFromId=" + CallalorKenbestLrId, "an", "auto", "");
                            CallalorAdminHtml += TalraRa.HdhStruct.FunAnBackHrefCss("改文字", CallalorLjXz + "&CallalorLrId=" + CallalorKenbestLrId, "an", "auto", "");
                            // The link editor is told which row (DoXg) and which field (DoZd, here
                            // CallalorWz) to change.
                            CallalorAdminHtml += TalraRa.HdhStruct.FunAnBackHrefCss("改链接", CallalorJpLj + "&DoXg=" + CallalorKenbestLrId + "&DoZd=CallalorWz", "an", "auto", "");
                            // The class argument also carries an onclick text, so the remove link
                            // first asks checkclick to confirm before it is followed.
                            CallalorAdminHtml += TalraRa.HdhStruct.FunAnBackHrefCss("移除图", CallalorPhoneWJ + "&CallalorLrId=" + CallalorKenbestLrId, "an\" onclick=\"checkclick('确定移除此图？');", "auto", "");
                            CallalorAdminHtml += "</td>\n";
                            CallalorAdminHtml += "<td></td>\n";
                            CallalorAdminHtml += "</tr>\n";
                        }
                    }
                    CallalorAdminHtml += "</tbody></table>";
                    break;
            }
            // The closing layout parts are added after the switch, so every branch that returns
            // normally ends with the same page frame.
            CallalorAdminHtml += TalraRa.HdhStruct.AldaRaAdminKjR();
            CallalorAdminHtml += TalraRa.HdhStruct.AdminRightR();
            CallalorAdminHtml += TalraRa.HdhStruct.AdminRightFot();
            return CallalorAdminHtml;
        }

        /// <summary>
        /// 批量上传图片执行
        /// </summary>
        /// <param name="DtempOne">图片</param>
        public static void HdhPhotosUpDo(string DtempOne)
        {
            // Each image comes as two numbered post fields, "HdhPhones{i}t" with base64 data and
            // "HdhPhones{i}m" with its caption, and BeltedorPhotosCount tells how many numbers to
            // try.
            string CallalorQuery = string.Empty;
            string CallalorWj = string.Empty;
            // The count is normalised through AldaRaGetNum and then parsed again as a number
            // before and during the loop.
            string CallalorPhDiZ = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("BeltedorPhotosCount")).ToString();
            string CallalorTpData = string.Empty;
            string CallalorTm = string.Empty;
            // CallalorPl is the sort order of the inserted rows and only advances when an image is
            // actually saved.
            int CallalorPl = 0;
            // When the count is not above zero, nothing is read or written.
            if (AldaRaFun.AldaRaGetNum(CallalorPhDiZ) > 0)
            {
                // Numbers run from 1 up to and including the count; for a count of 3 the fields
                // for 1, 2 and 3 are read.
                for (int i = 1; i <= AldaRaFun.AldaRaGetNum(CallalorPhDiZ); i++)
                {
                    CallalorTpData = AldaRaFun.AldaRaRequestPost("HdhPhones" + i + "t");
                    CallalorTm = AldaRaFun.AldaRaRequestPost("HdhPhones" + i + "m");
                    // Entries of 20 characters or fewer are skipped as empty; for example, with
                    // three slots and slot 2 empty, slots 1 and 3 get sort orders 0 and 1.
                    if (CallalorTpData.Length > 20)
                    {
                        // The data is written as a jpg under the UpWj_Djml plus UpWj_Tpml folder,
                        // and the UpWj_Djml part is removed so the stored path is relative.
                        CallalorWj = HdhUpFile.Base64ToImage(CallalorTpData, BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, "", "jpg").Replace(BeltedorUpWj.UpWj_Djml, "");
                        // DtempOne goes into the SQL unquoted as CallalorWz, so it must already be
                        // a numeric literal; the caption has its single quotes doubled, and a null
                        // caption becomes an empty string.
                        CallalorQuery = "insert into " + AllVar.SjkQz() + "CallalorZjLb(CallalorWz,CallalorTp,CallalorTm,CallalorPl) values(" + DtempOne + ",'" + CallalorWj + "','" + (CallalorTm ?? "").Replace("'", "''") + "'," + CallalorPl.ToString() + ")";
                        AldaRaData.ExecuteCmd(CallalorQuery);
                        CallalorPl++;
                    }
                }
            }
        }
    }
}
