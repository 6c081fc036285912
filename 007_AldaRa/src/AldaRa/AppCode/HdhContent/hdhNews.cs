/*
 * Builds the admin screens for one article in one column and performs their saves: the full
 * editor, cover image replacement and canvas cropping, video or audio and download attachments,
 * and the save of every article field. NewsPicAddModi reads the CallalorType request value and
 * calls one of its nested local functions. Screen functions append HTML to a shared StringBuilder
 * that is returned at the end. Action functions write to the database, delete replaced files and
 * call FunTsxx with a success message and a return URL, so they append nothing. Every rendered
 * form posts back a hidden CallalorType that routes its submit to the matching handler.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Text;
using System.Data;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.AppStruct;
using TalraRa;
using AldaRaSub;
using FennoNor;
namespace AldaRa.AppCode.HdhContent
{
    /// <summary>
    /// 文章处理
    /// </summary>
    public partial class hdhNews : IhdhNews
    {
        /// <summary>
        /// 文章图片文件添加和修改
        /// </summary>
        /// <param name="CallalorAllCs">栏目编号</param>
        /// <param name="CallalorKenbest">返回来源</param>
        /// <returns></returns>
        public string NewsPicAddModi(string CallalorAllCs, string CallalorKenbest)
        {
            // Fdh is given "y" before any handler runs. The same Fdh object is later passed to
            // every HdhCacheFileDelete call in the handlers.
            Fdh._setCallalorBeltedorValue("y");
            // _hdh holds site switches. Its _boolDonforsitehtml flag decides in the editor's third
            // tab whether the static file name can be edited. LogicNewsWebSiteAddOk calls SetValue
            // on it before reading CallalorSsMl.
            GetBeltedor _hdh = new GetBeltedor();
            _hdh.SetBoolWebSiteFunction();
            StringBuilder strContent = new StringBuilder();
            BeltedorAllCw _cw = new BeltedorAllCw();
            BeltedorSetXm _xm = new BeltedorSetXm();
            HdhAdminPub _pub = new HdhAdminPub();
            HdhAdminMain _main = new HdhAdminMain();
            // Fdlm is reloaded inside the handlers through setFieldCallalorWzlm. Its CallalorMs
            // and CallalorHtml therefore reflect the column loaded most recently, which is not
            // always the one named by CallalorAllCs.
            FieldCallalorWzlm Fdlm = new FieldCallalorWzlm();
            AldaRaData _data = new AldaRaData();
            // Flcs is one object reused for every parameter row, both in the save loop and in the
            // editor's listing. Each iteration overwrites all four of its fields before they are
            // read.
            FieldCallalorLrcs Flcs = new FieldCallalorLrcs();
            // SetDataBase must run before _data.AldaRaDataType is read. That read happens when a
            // cover is taken from mobile uploads, and it picks between two SQL forms of the null
            // test.
            _data.SetDataBase();
            // The column id is passed through AldaRaGetNum so it stays a plain number. It is
            // spliced unquoted into clauses such as "CallalorDlb=" + CallalorAllCs, into hidden
            // fields and into return URLs.
            CallalorAllCs = AldaRaFun.AldaRaGetNum(CallalorAllCs).ToString();
            string strHdhId = "";
            string strBackTp = "";
            string strHdhSp = "";
            string strHdhWj = "";
            string strSql = "";
            // This is the base return address. Handlers append their own query parts to it; for
            // example, column "12" and sub-column 3 give "?CallalorAllCs=12&CallalorZlb=3".
            string strUrl = "?CallalorAllCs=" + CallalorAllCs;
            // strScChecked and strDzChecked each hold either " " or " checked ". The media and
            // file forms splice them into the two radio buttons, so the radio that matches the
            // stored value (uploaded file or address) starts selected.
            string strScChecked = " ";
            string strDzChecked = " ";
            int iCount, i;
            string CallalorLb, CallalorWj = "", CallalorSql = "";
            // The sub-column number read here goes into return URLs. Handlers that redirect read
            // CallalorZlb again themselves before building their URL.
            iCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));
            CallalorLb = iCount.ToString();
            GetControl control = new GetControl();
            AldaRa.AppCode.AppStruct.FieldCallalorWzlb Fdlb = new AldaRa.AppCode.AppStruct.FieldCallalorWzlb();
            // getCsYn and getWzlm load the settings and the record of this column into control.
            // control.Fdlm.CallalorMs then chooses the mode-specific insert columns, update
            // columns, labels and form rows. control's switches CallalorHdhzdshysh,
            // CallalorNemberArtic and CallalorHdhxzzhfw gate the review handling.
            control.getCsYn();
            control.getWzlm(CallalorAllCs);
            // The admin level is read once here. The editor's review block tests it against 2 to
            // limit that admin to the pending choice.
            int iQx = BeltedorGetFun.FunGetAdminQx();
            string strType = AldaRaFun.AldaRaRequest("CallalorType");
            // A missing or unknown CallalorType falls to the default branch, which opens the
            // editor. The forms below post these types: the editor posts addok, the image form
            // xgok, the crop form cjok, the media form spok and the file form xzok. The values
            // qctp, scsp and scwj come from links. Note that "scsp" as a CallalorType means media
            // deletion, which is unrelated to the CallalorXz radio value "scsp".
            switch (strType)
            {
                default:
                    //文章编辑界面
                    LogicNewsPicAddAll();
                    break;
                case "qctp":
                    LogicNewsPicDelete(); //清除图片
                    break;
                case "xgok":
                    LogicNewsPicUpdateOk(); //删除原图片重新上传
                    break;
                case "xgtp":
                    LogicNewsPicUpdate();  //图片上传修改
                    break;
                case "cjok":
                    LogicNewsPicAddOk();  //截取图片处理
                    break;
                case "cjtp":
                    LogicNewsPicAdd();    //图片截取
                    break;
                case "spok":
                    LogicNewsMediaAddOk();  //视频音频上传处理
                    break;
                case "scsp":
                    LogicNewsMediaDelete();  //视频或音频删除
                    break;
                case "xgsp":
                    LogicNewsMediaUpdate();  //视频修改
                    break;
                case "xzwj":
                    LogicNewsFileUpdate();   //文件修改
                    break;
                case "xzok":
                    LogicNewsFileUpdateOk();   //文件修改处理
                    break;
                case "scwj":
                    LogicNewsFileDelete();  //文件删除
                    break;
                case "addok":
                    LogicNewsWebSiteAddOk();   //文章信息处理
                    break;
            }
            // Clears the cover of article CallalorId. The image file itself is removed only when
            // no CallalorScLr row names the same path, because gallery rows can point at the same
            // file. The UPDATE also requires CallalorDlb to equal the current column, so an id
            // that belongs to another column leaves the record unchanged.
            void LogicNewsPicDelete()
            {
                // Every handler that writes to the database or to disk calls
                // HdhAdminMain.AdminIsDemo before making any change. The screen builders do not
                // call it.
                HdhAdminMain.AdminIsDemo();
                strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                strSql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorTp");
                // The stored path is compared as an exact string with CallalorWj in CallalorScLr.
                // A count of zero means no gallery entry shares the file, and only then is it
                // deleted.
                strSql = "select Count(CallalorWj) from " + AllVar.SjkQz() + "CallalorScLr where CallalorWj='" + strBackTp + "'";
                if (AldaRaData.CountCmd(strSql) == 0)
                {
                    HdhGetSub.DoDeleteFile(strBackTp);
                }
                // The cover column is set to an empty string rather than null. The editor treats
                // an empty value as having no cover image.
                strSql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorTp='' where CallalorId=" + strHdhId + " And CallalorDlb=" + CallalorAllCs;
                AldaRaData.ExecuteCmd(strSql);
                // FunTsxx shows the success message and sends the browser back to the column list,
                // keeping the sub-column.
                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strUrl + "&CallalorZlb=" + CallalorLb);
            }
            // Replaces the cover with a file uploaded from the xgtp form. The order is fixed: read
            // the old path, delete that file if no gallery row uses it, upload the new file, store
            // the new relative path, then clear the article's cache.
            void LogicNewsPicUpdateOk()
            {
                HdhAdminMain.AdminIsDemo();
                iCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));
                CallalorLb = iCount.ToString();
                strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                strSql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorTp");
                strSql = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorScLr where CallalorWj='" + strBackTp + "'";
                if (AldaRaData.CountCmd(strSql) == 0)
                {
                    HdhGetSub.DoDeleteFile(strBackTp);
                }
                // upfileadd receives the form field CallalorWj, the target directory UpWj_Djml +
                // UpWj_Tpml, the allowed file types and the size limit. The UpWj_Djml prefix is
                // stripped from the returned path, so "<UpWj_Djml>x.jpg" is stored as "x.jpg".
                // Previews add the prefix back.
                strHdhWj = HdhUpFile.upfileadd("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, BeltedorUpWj.UpWj_Tpwj, BeltedorUpWj.UpWj_Tpdx, 0).Replace(BeltedorUpWj.UpWj_Djml, "");
                strSql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorTp='" + strHdhWj + "' where CallalorId=" + strHdhId + " And CallalorDlb=" + CallalorAllCs;
                AldaRaData.ExecuteCmd(strSql);
                // Fdlr here is the enclosing class's member; the local Fdlr declared in
                // LogicNewsWebSiteAddOk is not in scope. Only its id is set before the cache
                // deletion, which also receives Fdh.
                Fdlr.CallalorId = strHdhId;
                HdhGetSub.HdhCacheFileDelete(Fdlr, Fdh);
                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strUrl + "&CallalorZlb=" + CallalorLb);
            }
            // Renders the image replacement form: the current cover, a file input and hidden
            // routing fields. It changes nothing, so it skips the AdminIsDemo call.
            void LogicNewsPicUpdate()
            {
                HdhAdminMain.AdminIsDemo();
                strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                strSql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorTp");
                {
                    strContent.Append("<table class=\"lb\" cellspacing=\"0\">\n");
                    // The multipart encoding is required for the browser to send the file chosen
                    // in CallalorWj.
                    strContent.Append("<form action=\"?action=ok\" method=\"post\"  enctype=\"multipart/form-data\">\n");
                    // The stored relative path gets UpWj_Djml put back in front so the browser can
                    // load it. The preview is capped at 300px wide.
                    strContent.Append("<tr><td width=\"10\"></td><td colspan='2' align=\"left\"><img src='" + BeltedorUpWj.UpWj_Djml + strBackTp + "' style='max-width:300px;' /></td><td width=\"10\"></td></tr>\n");
                    // BtnSubList is called as (name, value, type, css class, extra). The file
                    // field's name CallalorWj is the name upfileadd reads in the xgok handler.
                    strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + _xm.Lbt + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk", "") + "</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("<tr><td width=\"10\"></td><td colspan=\"2\">\n");
                    strContent.Append("" + HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", ""));
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs) + "");
                    strContent.Append("" + HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest));
                    // The hidden fields route the submit to xgok. They also carry the column, the
                    // return source under AllVar.HdhVarZblm, and the article id.
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorType", "xgok"));
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorId", strHdhId) + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("</form>\n");
                    strContent.Append("</table>\n");
                }
            }
            // Stores an image cropped in the browser. The image arrives as base64 text in
            // CallalorWj, filled in by the crop page. A trimmed value shorter than 50 characters
            // counts as no crop, and the admin is sent back with an error. Otherwise the old file
            // is deleted if no gallery row uses it, and the new JPEG is written.
            void LogicNewsPicAddOk()
            {
                HdhAdminMain.AdminIsDemo();
                CallalorWj = AldaRaFun.AldaRaRequest("CallalorWj");
                if (CallalorWj.Trim().Length >= 50)
                {
                    iCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));
                    CallalorLb = iCount.ToString();
                    strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    strSql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                    strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorTp");
                    strSql = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorScLr where CallalorWj='" + strBackTp + "'";
                    if (AldaRaData.CountCmd(strSql) == 0)
                    {
                        HdhGetSub.DoDeleteFile(strBackTp);
                    }
                    // Base64ToImage gets the old stored path as its third argument, the cover
                    // directory, and a forced "jpg" extension. The returned path loses its
                    // UpWj_Djml prefix, as in the upload handler.
                    strHdhWj = HdhUpFile.Base64ToImage(CallalorWj, BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, strBackTp, "jpg").Replace(BeltedorUpWj.UpWj_Djml, "");
                    strSql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorTp='" + strHdhWj + "' where CallalorId=" + strHdhId + " And CallalorDlb=" + CallalorAllCs;
                    AldaRaData.ExecuteCmd(strSql);
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strUrl + "&CallalorZlb=" + CallalorLb);
                }
                else
                {
                    AldaRaFun.FunHistoryBack("图片选择处理错误！");
                }
            }
            // Renders the cropping page. The current cover, a 300x300 result canvas and an 800x600
            // source canvas with a clipping overlay are laid out in a table. The cropped image's
            // base64 text posts back to cjok.
            void LogicNewsPicAdd()
            {
                strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                strSql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorTp");
                {
                    strContent.Append("<style> \n");
                    strContent.Append("\n");
                    strContent.Append("</style>\n");
                    strContent.Append("<table class=\"lb\" cellspacing=\"0\">\n");
                    strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" >");
                    strContent.Append("<table cellspacing=\"0\"><tr>\n");
                    strContent.Append("<td width=300 valign=top>");
                    strContent.Append("<img src='" + BeltedorUpWj.UpWj_Djml + strBackTp + "' id=\"img\" style='max-width:300px;max-height:300px;' />");
                    // hdhcmsnowcanvas is the 300x300 result canvas. hdhcmsoldcanvas (800x600)
                    // receives the picked image, and hdhcmscliptox is the absolutely positioned
                    // selection box inside the relatively positioned wrapper. The ids must match
                    // what hdhcjtp.js looks up.
                    strContent.Append("<canvas id=\"hdhcmsnowcanvas\"  class=\"upcanvas\"  width=\"300\" height=\"300\"> </canvas>\n");
                    strContent.Append("</td>");
                    strContent.Append("<td width=300 valign=\"top\">");
                    strContent.Append("<div id=\"hdhcmscantox\" style=\"position: relative\">\n");
                    strContent.Append("<canvas id=\"hdhcmsoldcanvas\" class=\"upcanvas\" width=\"800\" height=\"600\">\n");
                    strContent.Append("</canvas>\n");
                    strContent.Append("<div id=\"hdhcmscliptox\" style=\"position: absolute;display:none\"></div>\n");
                    strContent.Append("</div>\n");
                    strContent.Append("</td>");
                    strContent.Append("<td>");
                    strContent.Append("</td>");
                    strContent.Append("</tr></table>\n");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("<form action=\"?action=ok\" method=\"post\" >\n");
                    strContent.Append("<tr><td width=\"10\"></td><td >\n");
                    // This hidden input, id hdhtp, is posted as CallalorWj. It is the value the
                    // cjok handler checks against the 50-character minimum.
                    strContent.Append("<input type=\"hidden\" id=\"hdhtp\" name=\"CallalorWj\">\n");
                    strContent.Append("<div style='float:left;width:100px;height:auto;'><input type=\"button\"  value=\"请选择图片\" class=\"anblue\">\n");
                    // The file input is made transparent and shifted 22px up over the visible
                    // button, so clicking the button opens the file picker. Its onchange calls
                    // Hdhhtml5Reader to draw the picked file onto the 800x600 canvas.
                    strContent.Append("<input type=\"file\"   value=\"选择图片\" id=\"abc\" name=\"abc\" onchange=\"Hdhhtml5Reader('abc','hdhcmsoldcanvas')\"  style=\"opacity:0;position:relative;top:-22px;width:100px;\"></div>\n");
                    strContent.Append("<div style='float:left;width:100px;height:auto;'><input type=\"button\"  id =\"hdhcmsbtnclip\" value=\"截取该区域\" class=\"anblue\"></div>\n");
                    strContent.Append("" + HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", ""));
                    strContent.Append(HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs) + "");
                    strContent.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest));
                    strContent.Append(HdhStruct.BtnSubHide("CallalorType", "cjok"));
                    strContent.Append(HdhStruct.BtnSubHide("CallalorId", strHdhId) + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    // The script is placed after the canvases and the hidden field, so those
                    // elements already exist in the page when it runs.
                    strContent.Append("<script src=\"../js/hdhcjtp.js\"></script> \n");
                    strContent.Append("</form>\n");
                    strContent.Append("</table>\n");
                }
            }
            // Saves the video or audio attachment from the spok form. The CallalorXz radio picks
            // between a new upload ("scsp") and a typed address ("tjdz"). A previously uploaded
            // local file is deleted when it is being replaced. The new value is stored in
            // CallalorSp, the cache is cleared, and the admin is redirected.
            void LogicNewsMediaAddOk()
            {
                HdhAdminMain.AdminIsDemo();
                iCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));
                CallalorLb = iCount.ToString();
                strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                strSql = "select CallalorSp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorSp");
                // CallalorXz holds the value of the radio button the admin selected on the media
                // form.
                strHdhSp = AldaRaFun.AldaRaRequest("CallalorXz");
                switch (strHdhSp)
                {
                    case "scsp":
                        // The upload goes to UpWj_Djml + UpWj_Spml with the media type and size
                        // limits. The stored path loses the UpWj_Djml prefix.
                        strHdhWj = HdhUpFile.upfileadd("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Spml, BeltedorUpWj.UpWj_Spwj, BeltedorUpWj.UpWj_Spdx, 0).Replace(BeltedorUpWj.UpWj_Djml, "");
                        if (!string.IsNullOrEmpty(strBackTp))
                        {
                            if (strBackTp.Trim().Length > 7)
                            {
                                if (strBackTp.Trim().Substring(0, 7) != "http://")
                                {
                                    DoDeleteUpFile(strBackTp, BeltedorUpWj.UpWj_Spml);
                                }
                            }
                        }
                        break;
                    case "tjdz":
                        strHdhWj = AldaRaFun.AldaRaRequest("CallalorDz");
                        // With the address option, the old local file is removed only when the
                        // typed address differs from it. Resubmitting the same local path keeps
                        // the file.
                        if (!string.IsNullOrEmpty(strBackTp) && strBackTp != strHdhWj)
                        {
                            if (strBackTp.Trim().Length > 7)
                            {
                                if (strBackTp.Trim().Substring(0, 7) != "http://")
                                {
                                    DoDeleteUpFile(strBackTp, BeltedorUpWj.UpWj_Spml);
                                }
                            }
                        }
                        break;
                    default:
                        // Any other CallalorXz value, including a missing one when neither radio
                        // was selected, takes the error path with _cw.Error_Czcw.
                        AldaRaFun.FunHistoryBack(_cw.Error_Czcw);
                        break;
                }

                // Single quotes in the value are doubled because the typed address is embedded
                // inside a quoted SQL literal.
                strSql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorSp='" + strHdhWj.Replace("'", "''") + "' where CallalorId=" + strHdhId + " And CallalorDlb=" + CallalorAllCs;
                AldaRaData.ExecuteCmd(strSql);
                Fdlr.CallalorId = strHdhId;
                HdhGetSub.HdhCacheFileDelete(Fdlr, Fdh);
                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strUrl + "&CallalorZlb=" + CallalorLb);

            }
            // Removes the media attachment. The column is set to the marker 'n' before the file is
            // deleted. DoDeleteUpFile ignores any stored value that does not start with the media
            // directory, such as an external address. The redirect reopens the media form (xgsp)
            // for the same article.
            void LogicNewsMediaDelete()
            {
                HdhAdminMain.AdminIsDemo();
                strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                strSql = "select CallalorSp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorSp");
                strSql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorSp='n' where CallalorId=" + strHdhId + " And CallalorDlb=" + CallalorAllCs;
                AldaRaData.ExecuteCmd(strSql);
                DoDeleteUpFile(strBackTp, BeltedorUpWj.UpWj_Spml);
                Fdlr.CallalorId = strHdhId;
                HdhGetSub.HdhCacheFileDelete(Fdlr, Fdh);
                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strUrl + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + strHdhId);
            }
            // Renders the media form. It shows a preview chosen by the file extension, the stored
            // value, a delete link, and two radio choices: upload a file or enter an address.
            void LogicNewsMediaUpdate()
            {
                strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                strSql = "select CallalorSp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorSp");
                // A stored value of 7 characters or fewer, such as the 'n' marker written by
                // deletion, leaves both radios unchecked. In that case strHdhSp stays "" and no
                // preview is drawn.
                if (strBackTp.Trim().Length > 7)
                {
                    if (strBackTp.Trim().Substring(0, 7) == "http://")
                    {
                        strHdhSp = strBackTp;
                        strDzChecked = " checked ";
                    }
                    else
                    {
                        strHdhSp = BeltedorUpWj.UpWj_Djml + strBackTp;
                        strScChecked = " checked ";
                    }
                }


                {
                    strContent.Append("<table class=\"lb\" cellspacing=\"0\">\n");
                    strContent.Append("<form action=\"?action=ok\" method=\"post\"  enctype=\"multipart/form-data\">\n");
                    strContent.Append("<tr><td width=\"10\"></td><td><b>" + _xm.Wjm + "：</b></td><td align=\"left\">\n");
                    // strHdhSp is never null at this point. It is either "", the stored address,
                    // or the prefixed path, so this block always runs.
                    if (strHdhSp != null)
                    {
                        strSql = strHdhSp.Replace(BeltedorUpWj.UpWj_Djml, "");
                        string[] HdhWjzz = strSql.Split('.');

                        strSql = strHdhSp.Replace(BeltedorUpWj.UpWj_Djml, "");
                        strHdhWj = HdhWjzz[strSql.Split('.').Length - 1];
                        // A preview needs a dot at index 2 or later in the path without its
                        // prefix. "" and names such as "a.mp4" (dot at index 1) get no player.
                        if (strHdhSp.Replace(BeltedorUpWj.UpWj_Djml, "").IndexOf(".") > 1)
                        {
                            // flv and swf are played through the Flash object, mp4 through a video
                            // element, and any other extension is loaded into an iframe.
                            if (strHdhWj == "flv" || strHdhWj == "swf")
                            {
                                strContent.Append("<object codebase='http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,19,0' height='270' width='320' classid='clsid:D27CDB6E-AE6D-11cf-96B8-444553540000'>\n");
                                strContent.Append("<param name='movie' value='images/Flvplayer.swf'>\n");
                                strContent.Append("<param name='quality' value='high'>\n");
                                strContent.Append("<param name='allowFullScreen' value='true'>\n");
                                strContent.Append("<param name='FlashVars' value='vcastr_file=" + strHdhSp + "&amp;LogoText=&amp;BufferTime=3'>\n");
                                strContent.Append("<embed src='images/Flvplayer.swf' allowfullscreen='true' flashvars='vcastr_file=" + strHdhSp + "&amp;LogoText=&amp;BufferTime=3' quality='high' pluginspage='http://www.macromedia.com/go/getflashplayer' type='application/x-shockwave-flash' width='320' height='270'>\n");
                                strContent.Append("</object>\n");
                            }
                            else if (strHdhWj == "mp4")
                            {
                                strContent.Append("<video width='320' height='270' controls='controls'>\n");
                                strContent.Append("<source src='" + strHdhSp + "' type='video/mp4'>\n");
                                strContent.Append("<source src='" + strHdhSp + "' type='video/ogg'>\n");
                                strContent.Append("<source src='" + strHdhSp + "' type='application/x-shockwave-flash'>\n");
                                strContent.Append("</video>\n");
                            }
                            else
                            {
                                strContent.Append("<iframe height=320 width=270 src='" + strHdhSp + "' frameborder=0 'allowfullscreen'></iframe>\n");
                            }
                        }
                    }
                    // The raw stored address or prefixed path is printed under the preview, or
                    // nothing is printed when strHdhSp is "".
                    strContent.Append("<br>\n" + strHdhSp);
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + _xm.Glsp + "：</b></td><td align=\"left\">\n");
                    // The delete link posts CallalorType=scsp with the article id. Its onclick
                    // asks for confirmation through checkclick with Tsxx_Qdczcl.
                    strContent.Append("" + HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Scspwj, strUrl + "&CallalorKenbest=add&CallalorType=scsp&CallalorId=" + strHdhId + "", "xan_red\" onclick=\"checkclick('" + BeltedorSetTs.Tsxx_Qdczcl + "');", "auto", ""));
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><label for=\"sc\">\n");
                    // The value argument "scsp\" checked \" " closes the value attribute and
                    // inserts the checked flag. The onclick enables the file input (id upfile) and
                    // disables the address box (id addr).
                    strContent.Append("" + HdhStruct.BtnSubList("CallalorXz", "scsp\" " + strScChecked + "\" ", "radio", "\" id=\"sc\" onclick=\"if(this.checked){document.getElementById('upfile').disabled=false;document.getElementById('addr').disabled=true;}", ""));
                    strContent.Append("<b>" + _xm.Upwj + "：</b></label></td><td align=\"left\">\n");
                    // The file input and the address box both start disabled. Browsers do not
                    // submit disabled controls, so the admin must click a radio (its onclick
                    // enables the matching input) before a file or address reaches the spok
                    // handler.
                    strContent.Append("" + HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk\" disabled id=\"upfile", "") + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><label for=\"tj\">\n");
                    strContent.Append("" + HdhStruct.BtnSubList("CallalorXz", "tjdz\" " + strDzChecked + "\" ", "radio", "\" id=\"tj\" onclick=\"if(this.checked){document.getElementById('upfile').disabled=true;document.getElementById('addr').disabled=false;}", ""));
                    strContent.Append("<b>" + _xm.Spdz + "：</b></label></td><td align=\"left\">\n");
                    // The address box is prefilled with the stored value even when that value is a
                    // local path, so choosing the address option without editing it keeps the old
                    // file.
                    strContent.Append("" + HdhStruct.BtnSubList("CallalorDz", strBackTp, "text", "\" disabled id=\"addr", "") + "" + BeltedorTs.Rgwjhdjytgftp + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("<tr><td width=\"10\"></td><td colspan=\"2\">\n");
                    strContent.Append("" + HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit\" onclick=\"checkclick('" + BeltedorSetTs.Tsxx_Qdxgcsp + "');", "an_red", ""));
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs) + "");
                    strContent.Append("" + HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest));
                    // The hidden type spok sends this form to LogicNewsMediaAddOk.
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorType", "spok"));
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorId", strHdhId) + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("</form>\n");
                    strContent.Append("</table>\n");
                }

            }
            // Renders the download attachment form for CallalorXzdz. It classifies the stored
            // value as in the media form, but shows no preview, only the raw value.
            void LogicNewsFileUpdate()
            {
                strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                strSql = "select CallalorXzdz from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorXzdz");
                if (strBackTp.Trim().Length > 7)
                {
                    if (strBackTp.Trim().Substring(0, 7) == "http://")
                    {
                        strHdhSp = strBackTp;
                        strDzChecked = " checked ";
                    }
                    else
                    {
                        strHdhSp = BeltedorUpWj.UpWj_Djml + strBackTp;
                        strScChecked = " checked ";
                    }
                }
                {
                    strContent.Append("<table class=\"lb\" cellspacing=\"0\">\n");
                    strContent.Append("<form action=\"?action=ok\" method=\"post\"  enctype=\"multipart/form-data\" onsubmit='addlr()'>\n");
                    strContent.Append("<tr><td width=\"10\"></td><td><b>" + _xm.Wjm + "：</b></td><td align=\"left\">\n");
                    strContent.Append("<br>\n" + strHdhSp);
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + _xm.Glwj + "：</b></td><td align=\"left\">\n");
                    // Unlike the media form, this delete link is built on the session's AdminHref
                    // instead of strUrl, and posts CallalorType=scwj.
                    strContent.Append("" + HdhStruct.FunAnBackHrefCss(_xm.Scwj, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorType=scwj&CallalorId=" + strHdhId + "", "xan_red\" onclick=\"checkclick('" + BeltedorSetTs.Tsxx_Qdczcl + "');", "auto", ""));
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><label for=\"sc\">\n");
                    strContent.Append("" + HdhStruct.BtnSubList("CallalorXz", "scsp\" " + strScChecked + "\" ", "radio", "\" id=\"sc\" onclick=\"if(this.checked){document.getElementById('upfile').disabled=false;document.getElementById('addr').disabled=true;}", ""));
                    strContent.Append("<b>" + _xm.Upwj + "：</b></label></td><td align=\"left\">\n");
                    strContent.Append("" + HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk\" disabled id=\"upfile", "") + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><label for=\"tj\">\n");
                    strContent.Append("" + HdhStruct.BtnSubList("CallalorXz", "tjdz\" " + strDzChecked + "\" ", "radio", "\" id=\"tj\" onclick=\"if(this.checked){document.getElementById('upfile').disabled=true;document.getElementById('addr').disabled=false;}", ""));
                    strContent.Append("<b>" + _xm.Wjdz + "：</b></label></td><td align=\"left\">\n");
                    // The hint after the address box reuses the media form's text with one word
                    // swapped out.
                    strContent.Append("" + HdhStruct.BtnSubList("CallalorDz", strBackTp, "text", "\" disabled id=\"addr", "") + "" + BeltedorTs.Rgwjhdjytgftp.Replace("视频", "下载文件") + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("<tr><td width=\"10\"></td><td colspan=\"2\">\n");
                    strContent.Append("" + HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit\" onclick=\"checkclick('" + BeltedorSetTs.Tsxx_Qrsc + "');", "an_red", ""));
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs) + "");
                    strContent.Append("" + HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest));
                    // The hidden type xzok sends this form to LogicNewsFileUpdateOk.
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorType", "xzok"));
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorId", strHdhId) + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    strContent.Append("</form>\n");
                    strContent.Append("</table>\n");
                }

            }
            // Saves the download attachment the same way the media handler saves CallalorSp. It
            // uses the attachment directory, types and size (UpWj_Fjml, UpWj_Fjwj, UpWj_Fjdx),
            // writes CallalorXzdz, and redirects to the session's AdminHref instead of strUrl.
            void LogicNewsFileUpdateOk()
            {
                HdhAdminMain.AdminIsDemo();
                iCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));
                CallalorLb = iCount.ToString();
                strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                strSql = "select CallalorXzdz from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorXzdz");
                strHdhSp = AldaRaFun.AldaRaRequest("CallalorXz");
                switch (strHdhSp)
                {
                    case "scsp":
                        strHdhWj = HdhUpFile.upfileadd("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Fjml, BeltedorUpWj.UpWj_Fjwj, BeltedorUpWj.UpWj_Fjdx, 0).Replace(BeltedorUpWj.UpWj_Djml, "");
                        if (!string.IsNullOrEmpty(strBackTp))
                        {
                            if (strBackTp.Trim().Length > 7)
                            {
                                if (strBackTp.Trim().Substring(0, 7) != "http://")
                                {
                                    DoDeleteUpFile(strBackTp, BeltedorUpWj.UpWj_Fjml);
                                }
                            }
                        }
                        break;
                    case "tjdz":
                        strHdhWj = AldaRaFun.AldaRaRequest("CallalorDz");
                        if (!string.IsNullOrEmpty(strBackTp) && strBackTp != strHdhWj)
                        {
                            if (strBackTp.Trim().Length > 7)
                            {
                                if (strBackTp.Trim().Substring(0, 7) != "http://")
                                {
                                    DoDeleteUpFile(strBackTp, BeltedorUpWj.UpWj_Fjml);
                                }
                            }
                        }
                        break;
                    default:
                        AldaRaFun.FunHistoryBack(_cw.Error_Czcw);
                        break;
                }
                // Quotes are doubled for the same reason as in the media save. The row must also
                // belong to the current column.
                strSql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorXzdz='" + strHdhWj.Replace("'", "''") + "' where CallalorId=" + strHdhId + "  And CallalorDlb=" + CallalorAllCs;
                AldaRaData.ExecuteCmd(strSql);
                Fdlr.CallalorId = strHdhId;
                HdhGetSub.HdhCacheFileDelete(Fdlr, Fdh);
                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorZlb=" + CallalorLb);

            }
            // Removes the download attachment. As in the media removal, the column is set to 'n'
            // and the file is deleted only from inside UpWj_Fjml. XxId is read as a number only to
            // be passed back, together with CallalorKenbest, to the xzwj form the redirect opens.
            void LogicNewsFileDelete()
            {
                HdhAdminMain.AdminIsDemo();
                iCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("XxId"));
                string strXh = iCount.ToString();
                strHdhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                strSql = "select CallalorXzdz from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + strHdhId;
                strBackTp = AldaRaData.GetFieldValue(strSql, "CallalorXzdz");
                strSql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorXzdz='n' where CallalorId=" + strHdhId + "  And CallalorDlb=" + CallalorAllCs;
                AldaRaData.ExecuteCmd(strSql);
                DoDeleteUpFile(strBackTp, BeltedorUpWj.UpWj_Fjml);
                Fdlr.CallalorId = strHdhId;
                HdhGetSub.HdhCacheFileDelete(Fdlr, Fdh);
                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=" + CallalorKenbest + "&CallalorType=xzwj&CallalorId=" + strHdhId + "&XxId=" + strXh);
            }
            //删除存储的上传文件（存时去掉了 UpWj_Djml）或静态文件（dir 为空：站点根目录），只删其目录 dir 之内的文件
            void DoDeleteUpFile(string path, string dir)
            {
                // root is the absolute, normalized form of the mapped directory, always ending in
                // exactly one separator. Trailing slashes are trimmed first so "a/" and "a" give
                // the same root.
                string root = System.IO.Path.GetFullPath(HttpContext.Current.Server.MapPath(BeltedorUpWj.UpWj_Djml + dir)).TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;
                // The dir prefix is cut off the stored path and the rest is resolved under root.
                // GetFullPath collapses ".." segments, so "<dir>x/../a.mp4" resolves to root +
                // "a.mp4", while "<dir>../../b" resolves outside root. A path not starting with
                // dir yields "", which matches nothing.
                string file = path.StartsWith(dir) ? System.IO.Path.GetFullPath(root + path.Substring(dir.Length).Replace('\\', '/')) : "";
                // The file is deleted only when the resolved path still lies under root and
                // exists. With dir "" every path qualifies for the prefix test, and root is the
                // mapped UpWj_Djml directory itself.
                if (file.StartsWith(root) && System.IO.File.Exists(file)) System.IO.File.Delete(file);
            }
            // Saves the editor's addok submit. It reads and cleans every field into a local record
            // and inserts a new row when CallalorId is 0, otherwise it updates the row. It then
            // writes a log entry, publishes the static page, saves the parameter rows, attaches
            // pending mobile uploads, clears the cache and redirects.
            void LogicNewsWebSiteAddOk()
            {
                // This local Fdlr hides the class member of the same name. The cache deletion at
                // the end therefore gets this fully filled record.
                FieldCallalorWzlr Fdlr = new FieldCallalorWzlr();
                string CallalorSp = "";
                HdhAdminMain.AdminIsDemo();
                _hdh.SetValue("y");
                CallalorLb = AldaRaFun.AldaRaRequest("CallalorZlb");
                // The sub-column select can post "column|sub". With "12|3" the bar sits at index
                // 2, so both the article column and CallalorLb become 12. A value without a bar,
                // or with the bar at index 0, keeps the current column and takes the number from
                // CallalorZlb.
                if (CallalorLb.IndexOf("|") > 0)
                {
                    Fdlr.CallalorDlb = AldaRaFun.AldaRaGetNum(CallalorLb.Split('|')[0]).ToString();
                    CallalorLb = AldaRaFun.AldaRaGetNum(CallalorLb.Split('|')[0]).ToString();
                }
                else
                {
                    iCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));
                    CallalorLb = iCount.ToString();
                    Fdlr.CallalorDlb = CallalorAllCs;
                }
                // Page and form columns take their HTML mode from the column record. Other modes
                // use the CallalorHtml hidden field that the editor posts.
                Fdlm.setFieldCallalorWzlm(Fdlr.CallalorDlb);
                if ((Fdlm.CallalorMs == "page") || (Fdlm.CallalorMs == "form"))
                {
                    Fdlr.CallalorHtml = Fdlm.CallalorHtml;
                }
                else
                {
                    Fdlr.CallalorHtml = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHtml")).ToString();
                }
                Fdlr.CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                // For an existing article, the old static file named in CallalorJtwj is deleted
                // relative to the UpWj_Djml root, before the new name is read. This way no file
                // remains under an old name.
                if (AldaRaFun.AldaRaGetNum(Fdlr.CallalorId) > 0)
                {
                    CallalorWj = "select CallalorJtwj from " + AllVar.SjkQz() + "CallalorWzlr where CallalorId=" + Fdlr.CallalorId;
                    CallalorSql = AldaRaData.GetFieldValue(CallalorWj, "CallalorJtwj");
                    DoDeleteUpFile(CallalorSql, "");
                }
                // AldaRaRequestSubStr caps each field's length: name 50, static name 100, keywords
                // 50, summary 150, SEO title 100 and subtitle 50. These values then go through
                // AldaRaReplaceHtml.
                Fdlr.CallalorMc = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorMc", 50));
                Fdlr.CallalorJtwj = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorJtwj", 100));
                // A static name that starts with _hdh.CallalorSsMl, compared case-insensitively,
                // loses that prefix. If the prefix were "ab/", the input "AB/x.html" would be
                // stored as "x.html".
                if (AldaRaFun.AldaRaGetString(Fdlr.CallalorJtwj, 0, _hdh.CallalorSsMl.Length).ToLower().Equals(_hdh.CallalorSsMl.ToLower()))
                {
                    Fdlr.CallalorJtwj = Fdlr.CallalorJtwj.Remove(0, _hdh.CallalorSsMl.Length);
                }
                // Bars in the keywords become commas before they are stored.
                Fdlr.CallalorGjc = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorGjc", 50)).Replace("|", ",");
                Fdlr.CallalorZy = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorZy", 150));
                Fdlr.CallalorSeoBt = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorSeoBt", 100));
                // An empty SEO title falls back to the article name.
                if (string.IsNullOrEmpty(Fdlr.CallalorSeoBt))
                {
                    Fdlr.CallalorSeoBt = Fdlr.CallalorMc;
                }
                // The publish time must parse. Convert.ToDateTime throws FormatException
                // otherwise. It is stored with seconds in yyyy-MM-dd HH:mm:ss form.
                Fdlr.CallalorSj = Convert.ToDateTime(AldaRaFun.AldaRaRequest("CallalorSj")).ToString("yyyy-MM-dd HH:mm:ss");
                Fdlr.CallalorLr = AldaRaFun.AldaRaRequest("CallalorLr");
                // The content has "net/../../" rewritten to "../" before it is stored.
                Fdlr.CallalorLr = Fdlr.CallalorLr.Replace("net/../../", "../");
                // Only HTML mode 1 (the rich editor) keeps the markup. Any other mode HTML-encodes
                // the text, and the quote doubling comes after the encoding.
                if (AldaRaFun.AldaRaGetNum(Fdlr.CallalorHtml) != 1)
                {
                    Fdlr.CallalorLr = HttpContext.Current.Server.HtmlEncode(Fdlr.CallalorLr);
                }
                Fdlr.CallalorLr = Fdlr.CallalorLr.Replace("'", "''");
                Fdlr.CallalorZz = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorZz"));
                // The author name is checked against a 20-character limit with the message
                // BeltedorTs.Zzxzeszf.
                HdhGetSub.SubCharOutLen(Fdlr.CallalorZz, 20, BeltedorTs.Zzxzeszf);
                Fdlr.CallalorLy = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorLy"));
                Fdlr.CallalorPcmb = AldaRaFun.AldaRaRequest("CallalorPcmb").Replace("'", "''");
                Fdlr.CallalorSjmb = AldaRaFun.AldaRaRequest("CallalorSjmb").Replace("'", "''");
                Fdlr.CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn").Replace("'", "''");
                CallalorWj = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Fdlr.CallalorDlb;
                // CallalorLmh is the parent column's CallalorLb, read from CallalorWzlm and forced
                // to a number.
                Fdlr.CallalorLmh = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(CallalorWj, "CallalorLb")).ToString();
                Fdlr.CallalorUrl = AldaRaFun.AldaRaRequest("CallalorUrl").Replace("'", "''");
                Fdlr.CallalorXbt = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorXbt", 50));
                Fdlr.CallalorShr = "";
                Fdlr.CallalorTp = AldaRaFun.AldaRaRequest("CallalorTp");
                Fdlr.CallalorDz = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorDz"));
                Fdlr.CallalorWz = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorWz"));
                // The deadline is turned into a ready-made SQL token: either a quoted yyyy-MM-dd
                // HH:mm:ss value or the bare word null. This is why the insert and update
                // statements splice it without quotes.
                Fdlr.CallalorJssj = AldaRaFun.AldaRaRequest("CallalorJssj");
                if (Fdlr.CallalorJssj.Length > 0)
                {
                    Fdlr.CallalorJssj = "'" + Convert.ToDateTime(AldaRaFun.AldaRaRequest("CallalorJssj")).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                }
                else
                {
                    Fdlr.CallalorJssj = "null";
                }
                Fdlr.CallalorStr = AldaRaFun.AldaRaRequest("CallalorStr").Replace("'", "''");
                Fdlr.CallalorEnd = AldaRaFun.AldaRaRequest("CallalorEnd").Replace("'", "''");
                Fdlr.CallalorZro = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorZro"));
                Fdlr.CallalorOne = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorOne"));
                Fdlr.CallalorTwo = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorTwo"));
                Fdlr.CallalorThr = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorThr"));
                Fdlr.CallalorFor = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorFor"));
                Fdlr.CallalorFiv = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorFiv"));
                Fdlr.CallalorSix = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorSix"));
                Fdlr.CallalorSev = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorSev"));
                Fdlr.CallalorEig = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorEig"));
                Fdlr.CallalorNin = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorNin"));
                Fdlr.CallalorTen = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorTen"));
                Fdlr.CallalorHjxx = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorHjxx"));
                Fdlr.Callalor1000 = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("Callalor1000"));
                Fdlr.CallalorCsrq = AldaRaFun.AldaRaRequest("CallalorCsrq");
                // The birth date follows the same pattern with a date-only format. An empty field
                // becomes the bare word null.
                if (Fdlr.CallalorCsrq.Length > 0)
                {
                    Fdlr.CallalorCsrq = "'" + Convert.ToDateTime(Fdlr.CallalorCsrq).ToString("yyyy-MM-dd") + "'";
                }
                else
                {
                    Fdlr.CallalorCsrq = "null";
                }
                Fdlr.CallalorBjdw = AldaRaFun.AldaRaRequest("CallalorBjdw").Replace("'", "''");
                Fdlr.CallalorDp = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorDp"));
                Fdlr.CallalorSphh = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorSphh"));
                Fdlr.CallalorYswz = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorYswz"));
                // The price, quantity and count fields are forced to numbers. Several of them are
                // spliced unquoted into the SQL, so a blank or non-numeric entry has to become a
                // number first.
                Fdlr.CallalorYhj = AldaRaFun.FunGetFloat(AldaRaFun.AldaRaRequest("CallalorYhj")).ToString();
                Fdlr.CallalorKcsl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorKcsl")).ToString();
                Fdlr.CallalorYbj = AldaRaFun.FunGetFloat(AldaRaFun.AldaRaRequest("CallalorYbj")).ToString();
                Fdlr.CallalorSl = AldaRaFun.FunGetFloat(AldaRaFun.AldaRaRequest("CallalorSl")).ToString();
                // The editor's hidden CallalorTp is empty unless a cover was picked, in which case
                // it holds base64 image text. Text longer than 20 characters is written out as a
                // JPEG in the cover directory. Anything shorter becomes "", which the update
                // treats as leaving the cover unchanged.
                if (Fdlr.CallalorTp.Trim().Length > 20)
                {
                    Fdlr.CallalorTp = HdhUpFile.Base64ToImage(Fdlr.CallalorTp, BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, "", "jpg").Replace(BeltedorUpWj.UpWj_Djml, "");
                }
                else
                {
                    Fdlr.CallalorTp = "";
                }

                // The column's mode (CallalorMs) is read separately here. It is later stored as
                // CallalorBm on the gallery rows created from mobile uploads.
                CallalorWj = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Fdlr.CallalorDlb;
                string strLmMs = AldaRaData.GetFieldValue(CallalorWj, "CallalorMs");
                // CallalorId is always a numeric string at this point, so "0" means a new article.
                if (Fdlr.CallalorId == "0" || Fdlr.CallalorId == null)
                {
                    #region  新增操作
                    // The base column list is shared by all modes. The extra columns added by the
                    // next switch must stay in the same order as the extra values added by the
                    // switch at 663.
                    CallalorWj = @"insert into " + AllVar.SjkQz() + @"CallalorWzLr(
                            CallalorTp,CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn,CallalorZz,CallalorLy,CallalorPcmb
                            ,CallalorSjmb,CallalorShr,CallalorLmh,CallalorUrl,CallalorXbt,CallalorYh,CallalorHtml,CallalorSeoBt,CallalorDz,CallalorWz
                            ,CallalorZro,CallalorOne,CallalorTwo,CallalorThr,CallalorFor,CallalorFiv,CallalorSix,CallalorSev,CallalorEig,CallalorNin,CallalorTen
                            ,CallalorYswz,CallalorJtwj,CallalorIpdz
                            ";
                    // Both insert switches branch on control.Fdlm, the column loaded at the start
                    // from CallalorAllCs, not on Fdlr.CallalorDlb. Modes not listed here, such as
                    // page, anli or cert, add no extra columns.
                    switch (control.Fdlm.CallalorMs)
                    {
                        case "activity":
                            CallalorWj = CallalorWj + @"
                            ,CallalorJssj,CallalorStr,CallalorEnd,CallalorYhj
                            ";
                            break;
                        case "donation":
                            CallalorWj = CallalorWj + @"
                            ,CallalorCsrq,CallalorBjdw,Callalor1000,CallalorHjxx,CallalorYhj,CallalorJssj
                            ";
                            break;
                        case "donate":
                            CallalorWj = CallalorWj + @"
                            ,CallalorBjdw,CallalorDp,CallalorSphh
                            ";
                            break;
                        case "product":
                            CallalorWj = CallalorWj + @"
                            ,CallalorYbj,CallalorYhj,CallalorBjdw,CallalorKcsl,CallalorSphh
                            ";
                            break;
                        case "recruit":
                            CallalorWj = CallalorWj + @"
                                ,CallalorSl,CallalorYbj,Callalor1000,CallalorSphh,CallalorBjdw
                                ";
                            break;
                        case "vote":
                            CallalorWj = CallalorWj + @"
                            ,CallalorJssj
                            ";
                            break;
                    }
                    // The deadline and birth date are spliced without quotes because they already
                    // carry their own quotes or are null. CallalorYh receives the session's admin
                    // name, and the last value is the client IP address.
                    CallalorWj = CallalorWj + @"
                            ) values (
                            '" + Fdlr.CallalorTp + @"'," + CallalorLb + "," + Fdlr.CallalorDlb + @",'" + Fdlr.CallalorMc + "','" + Fdlr.CallalorGjc + "','" + Fdlr.CallalorZy + "','" + Fdlr.CallalorLr + "','" + Fdlr.CallalorSj + "','" + Fdlr.CallalorYn + "','" + Fdlr.CallalorZz + "','" + Fdlr.CallalorLy + "','" + Fdlr.CallalorPcmb + @"'
                            ,'" + Fdlr.CallalorSjmb + "','" + Fdlr.CallalorShr + "'," + Fdlr.CallalorLmh + ",'" + Fdlr.CallalorUrl + "','" + Fdlr.CallalorXbt + "','" + AldaRaFun.FunGetSesVal(AllVar.AdminName) + "'," + Fdlr.CallalorHtml + ",'" + Fdlr.CallalorSeoBt + "','" + Fdlr.CallalorDz + "','" + Fdlr.CallalorWz + @"'
                            ,'" + Fdlr.CallalorZro + "','" + Fdlr.CallalorOne + "','" + Fdlr.CallalorTwo + "','" + Fdlr.CallalorThr + "','" + Fdlr.CallalorFor + "','" + Fdlr.CallalorFiv + "','" + Fdlr.CallalorSix + "','" + Fdlr.CallalorSev + "','" + Fdlr.CallalorEig + "','" + Fdlr.CallalorNin + "','" + Fdlr.CallalorTen + @"'
                            ,'" + Fdlr.CallalorYswz + "','" + Fdlr.CallalorJtwj + "','" + AldaRaFun.AldaRaGetIp() + @"'
                            ";
                    switch (control.Fdlm.CallalorMs)
                    {
                        case "activity":
                            CallalorWj = CallalorWj + @"
                                ," + Fdlr.CallalorJssj + ",'" + Fdlr.CallalorStr + "','" + Fdlr.CallalorEnd + "'," + Fdlr.CallalorYhj + @"
                                ";
                            break;
                        case "donation":
                            CallalorWj = CallalorWj + @"
                                ," + Fdlr.CallalorCsrq + ",'" + Fdlr.CallalorBjdw + "','" + Fdlr.Callalor1000 + "','" + Fdlr.CallalorHjxx + "'," + Fdlr.CallalorYhj + "," + Fdlr.CallalorJssj + @"
                                ";
                            break;
                        case "donate":
                            CallalorWj = CallalorWj + @"
                                ,'" + Fdlr.CallalorBjdw + "','" + Fdlr.CallalorDp + "','" + Fdlr.CallalorSphh + @"'
                                ";
                            break;
                        case "product":
                            CallalorWj = CallalorWj + @"
                            ,'" + Fdlr.CallalorYbj + "','" + Fdlr.CallalorYhj + "','" + Fdlr.CallalorBjdw + "','" + Fdlr.CallalorKcsl + "','" + Fdlr.CallalorSphh + @"'
                            ";
                            break;
                        case "recruit":
                            CallalorWj = CallalorWj + @"
                                ," + Fdlr.CallalorSl + "," + Fdlr.CallalorYbj + ",'" + Fdlr.Callalor1000 + "','" + Fdlr.CallalorSphh + "','" + Fdlr.CallalorBjdw + @"'
                                ";
                            break;
                        case "vote":
                            CallalorWj = CallalorWj + @"
                                ," + Fdlr.CallalorJssj + @"
                                ";
                            break;
                    }
                    // The closing parenthesis completes the statement. ExecuteInsertGetId then
                    // runs it and returns the new id.
                    CallalorWj = CallalorWj + ")";
                    //执行新增sql
                    Fdlr.CallalorId = AldaRaData.ExecuteInsertGetId(CallalorWj).ToString();
                    #endregion
                }
                else
                {
                    #region 更新操作
                    //获取原发布会员及原封面图片地址
                    CallalorWj = "select CallalorYh from " + AllVar.SjkQz() + "CallalorWzlr where CallalorId=" + Fdlr.CallalorId;
                    // Before updating, the original poster is looked up. If that name appears as
                    // Admin in CallalorGlcy, all of that poster's articles with an empty IP get
                    // the current client IP.
                    string strOldYh = AldaRaData.GetFieldValue(CallalorWj, "CallalorYh");
                    CallalorWj = "select count(*) from " + AllVar.SjkQz() + "CallalorGlcy where Admin='" + strOldYh + "'";
                    if (AldaRaData.CountCmd(CallalorWj) > 0)
                    {
                        CallalorWj = "update " + AllVar.SjkQz() + "CallalorWzlr set CallalorIpdz='" + AldaRaFun.AldaRaGetIp() + "' where (CallalorIpdz='' or CallalorIpdz is null) and CallalorYh='" + strOldYh + "'";
                        AldaRaData.ExecuteCmd(CallalorWj);
                    }
                    //执行更新操作
                    CallalorWj = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzlr where CallalorId=" + Fdlr.CallalorId;
                    // A new cover replaces the old one only when the new path is longer than 7
                    // characters. The old file is then deleted only if its lowercased path starts
                    // with "upfiles", and the length test keeps Substring(0, 7) from throwing. An
                    // external or differently stored cover stays on disk.
                    string strOldTp = AldaRaData.GetFieldValue(CallalorWj, "CallalorTp");
                    CallalorWj = "update " + AllVar.SjkQz() + "CallalorWzLr set ";
                    //封面图片为空则不修改
                    if (Fdlr.CallalorTp.Length > 7)
                    {
                        //提交了新封面图片时删除原有上传的封面图片
                        if (strOldTp.Trim().Length > 7)
                        {
                            if (strOldTp.ToLower().Substring(0, 7) == "upfiles")
                            {
                                HdhGetSub.DoDeleteFile(strOldTp);
                            }
                        }
                        CallalorWj = CallalorWj + "CallalorTp='" + Fdlr.CallalorTp + "',";
                    }
                    // The shared SET list. CallalorLb comes from the sub-column handling near the
                    // start of this method. CallalorShr is written as the empty value set earlier.
                    CallalorWj = CallalorWj + @"CallalorMc='" + Fdlr.CallalorMc + "',CallalorGjc='" + Fdlr.CallalorGjc + "',CallalorZy='" + Fdlr.CallalorZy + "',CallalorLr='" + Fdlr.CallalorLr + @"',CallalorSj='" + Fdlr.CallalorSj + @"'
                        ,CallalorZz='" + Fdlr.CallalorZz + "',CallalorLy='" + Fdlr.CallalorLy + "',CallalorLb=" + CallalorLb + ",CallalorPcmb='" + Fdlr.CallalorPcmb + @"',CallalorSjmb='" + Fdlr.CallalorSjmb + @"'
                        ,CallalorShr='" + Fdlr.CallalorShr + "',CallalorXbt='" + Fdlr.CallalorXbt + "',CallalorUrl='" + Fdlr.CallalorUrl + "',CallalorHtml=" + Fdlr.CallalorHtml + ",CallalorSeoBt='" + Fdlr.CallalorSeoBt + @"'
                        ,CallalorDz = '" + Fdlr.CallalorDz + "',CallalorWz = '" + Fdlr.CallalorWz + "',CallalorZro = '" + Fdlr.CallalorZro + "',CallalorOne = '" + Fdlr.CallalorOne + "',CallalorTwo = '" + Fdlr.CallalorTwo + @"'
                        ,CallalorThr = '" + Fdlr.CallalorThr + "',CallalorFor = '" + Fdlr.CallalorFor + "',CallalorFiv = '" + Fdlr.CallalorFiv + "',CallalorSix = '" + Fdlr.CallalorSix + "',CallalorSev = '" + Fdlr.CallalorSev + @"'
                        ,CallalorEig = '" + Fdlr.CallalorEig + "',CallalorNin = '" + Fdlr.CallalorNin + "',CallalorTen = '" + Fdlr.CallalorTen + "',CallalorHjxx = '" + Fdlr.CallalorHjxx + "',Callalor1000 = '" + Fdlr.Callalor1000 + @"'
                        ,CallalorYswz = '" + Fdlr.CallalorYswz + "',CallalorJtwj = '" + Fdlr.CallalorJtwj + "'";
                    // The mode-specific SET pairs follow control.Fdlm.CallalorMs. Numeric fields
                    // and the deadline and birth date tokens are written without quotes.
                    switch (control.Fdlm.CallalorMs)
                    {
                        case "activity":
                            CallalorWj = CallalorWj + @"
                            ,CallalorJssj=" + Fdlr.CallalorJssj + ",CallalorStr='" + Fdlr.CallalorStr + "',CallalorEnd='" + Fdlr.CallalorEnd + "',CallalorYhj=" + Fdlr.CallalorYhj + @"
                            ";
                            break;
                        case "donate":
                            CallalorWj = CallalorWj + @"
                            ,CallalorBjdw='" + Fdlr.CallalorBjdw + "',CallalorDp='" + Fdlr.CallalorDp + "',CallalorSphh='" + Fdlr.CallalorSphh + "'";
                            break;
                        case "donation":
                            CallalorWj = CallalorWj + @"
                            ,CallalorCsrq=" + Fdlr.CallalorCsrq + ",CallalorJssj=" + Fdlr.CallalorJssj + ",CallalorBjdw='" + Fdlr.CallalorBjdw + "',CallalorYhj=" + Fdlr.CallalorYhj + @"
                            ";
                            break;
                        case "product":
                            CallalorWj = CallalorWj + @"
                            ,CallalorKcsl=" + Fdlr.CallalorKcsl + ",CallalorYbj=" + Fdlr.CallalorYbj + ",CallalorYhj=" + Fdlr.CallalorYhj + ",CallalorBjdw='" + Fdlr.CallalorBjdw + "',CallalorSphh='" + Fdlr.CallalorSphh + "'";
                            break;
                        case "recruit":
                            CallalorWj = CallalorWj + @"
                            ,CallalorSl=" + Fdlr.CallalorSl + ",CallalorYbj=" + Fdlr.CallalorYbj + @",CallalorSphh='" + Fdlr.CallalorSphh + @"'
                            ,CallalorBjdw='" + Fdlr.CallalorBjdw + @"'
                            ";
                            break;
                        case "vote":
                            CallalorWj = CallalorWj + ",CallalorJssj=" + Fdlr.CallalorJssj;
                            break;
                    }
                    // AllVar.DVarSpace is appended after CallalorLmh, before the optional review
                    // columns and the WHERE clause.
                    CallalorWj = CallalorWj + ",CallalorLmh=" + Fdlr.CallalorLmh + AllVar.DVarSpace;
                    // The review state is overwritten, and CallalorFjsh cleared to null, only when
                    // the review switch or the member-article switch is on. Otherwise the posted
                    // CallalorYn is ignored on update.
                    if (control.CallalorHdhzdshysh || control.CallalorNemberArtic)
                    {
                        CallalorWj = CallalorWj + ",CallalorYn='" + Fdlr.CallalorYn + "',CallalorFjsh=null";
                    }
                    // The update touches the row only when its column matches Fdlr.CallalorDlb.
                    CallalorWj = CallalorWj + @" where CallalorId=" + Fdlr.CallalorId + " And CallalorDlb=" + Fdlr.CallalorDlb;
                    AldaRaData.ExecuteCmd(CallalorWj);
                    #endregion
                }
                iCount = 1;
                // A log entry names the session admin and the article title.
                BeltedorDataConn.BeltedorWriteLog(iCount.ToString(), AldaRaFun.FunGetSesVal(AllVar.SesAdmin) + "维护了文章【" + Fdlr.CallalorMc + "】", AldaRaFun.FunGetSesVal(AllVar.SesAdmin), "0");
                // For a new article, the id is looked up again: the newest row with the same
                // column, name and publish time. HdhPhotosUpDo then runs with that id.
                if (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")) == 0)
                {
                    CallalorWj = "select  Top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzLr where  CallalorDlb=" + Fdlr.CallalorDlb + " And CallalorMc='" + Fdlr.CallalorMc + "' and CallalorSj='" + Fdlr.CallalorSj + "' order by CallalorSj Desc";
                    Fdlr.CallalorId = AldaRaData.GetFieldValue(CallalorWj, "CallalorId");
                    HdhAdminMain.HdhPhotosUpDo(Fdlr.CallalorId);
                }
                // With the review switch or CallalorHdhxzzhfw on, the static page is built only
                // for approved ("y") articles. Otherwise BeltedorJtwz runs for every save.
                if (control.CallalorHdhzdshysh || control.CallalorHdhxzzhfw)
                {
                    if (Fdlr.CallalorYn == "y")
                    {
                        _main.BeltedorJtwz(Fdlr.CallalorId);
                    }
                }
                else
                {
                    _main.BeltedorJtwz(Fdlr.CallalorId);
                }
                //项目层数处理，修改和新增
                iCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("iCount"));
                if (iCount > 0)
                {
                    List<string> CallalorSqlList = new List<string>();
                    for (i = 1; i <= iCount; i++)
                    {
                        Flcs.CallalorXmm = AldaRaFun.AldaRaRequestSubStr("xmm" + i.ToString(), 200).Replace("'", "''");
                        Flcs.CallalorXmz = AldaRaFun.AldaRaRequestSubStr("xmz" + i.ToString(), 200).Replace("'", "''");
                        Flcs.CallalorPl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("plz" + i.ToString())).ToString();
                        Flcs.CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId" + i.ToString())).ToString();
                        // A row is saved only when both its name and its value are non-blank. A
                        // row with a blank name or value is skipped, not deleted.
                        if (Flcs.CallalorXmm.Trim().Length > 0)
                        {
                            if (Flcs.CallalorXmz.Trim().Length > 0)
                            {
                                // A row with a non-zero id updates that CallalorLrcs record and
                                // relinks it to this article, column and sub-column. A row with id
                                // 0 inserts a new record.
                                if (Flcs.CallalorId != "0")
                                {
                                    CallalorWj = "update " + AllVar.SjkQz() + "CallalorLrcs set CallalorXmm='" + Flcs.CallalorXmm + "',CallalorXmz='" + Flcs.CallalorXmz + "',CallalorPl=" + Flcs.CallalorPl + ",CallalorLmh=" + Fdlr.CallalorLmh + ",CallalorDlb=" + CallalorAllCs + ",CallalorLb=" + CallalorLb + ",CallalorLrid=" + Fdlr.CallalorId + " where CallalorId=" + Flcs.CallalorId;
                                }
                                else
                                {
                                    CallalorWj = "insert into " + AllVar.SjkQz() + "CallalorLrcs(CallalorXmm,CallalorXmz,CallalorPl,CallalorLmh,CallalorDlb,CallalorLb,CallalorLrid) values('" + Flcs.CallalorXmm + "','" + Flcs.CallalorXmz + "'," + Flcs.CallalorPl + "," + Fdlr.CallalorLmh + "," + CallalorAllCs + "," + CallalorLb + "," + Fdlr.CallalorId + ")";
                                }
                                CallalorSqlList.Add(CallalorWj);
                            }
                        };

                    }
                    // xnDelId holds the ids of removed rows, each with a leading comma. ",5,9"
                    // becomes "5,9" after the first character is dropped, and every piece is
                    // forced to a number before the DELETE. The list is processed only inside the
                    // iCount > 0 branch.
                    strSql = AldaRaFun.AldaRaRequest("xnDelId");
                    if (strSql.Trim().Length > 0)
                    {
                        strSql = strSql.Remove(0, 1);
                        List<string> DelIdList = new List<string>();
                        foreach (string strDelId in strSql.Split(','))
                        {
                            DelIdList.Add(AldaRaFun.AldaRaGetNum(strDelId).ToString());
                        }
                        strSql = string.Join(",", DelIdList.ToArray());
                        CallalorWj = "delete from " + AllVar.SjkQz() + "CallalorLrcs where CallalorId in (" + strSql + ")";
                        CallalorSqlList.Add(CallalorWj);
                    }
                    // All parameter statements are sent together through ExecuteMoreCmd, and only
                    // when there is at least one.
                    if (CallalorSqlList.Count > 0)
                    {
                        AldaRaData.ExecuteMoreCmd(CallalorSqlList);
                    }
                }
                //手机发布图文处理
                CallalorWj = "select count(CallalorWj) from  " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                if (AldaRaData.CountCmd(CallalorWj) > 0)
                {
                    CallalorWj = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                    DataTable dtyiyang = AldaRaData.GetDataTable(CallalorWj);
                    try
                    {
                        foreach (DataRow dryiyang in dtyiyang.Rows) //手机发布图文
                        {
                            CallalorSql = dryiyang["CallalorWj"].ToString();
                            // The gallery row stores the sub-column, the column mode, the article
                            // name cut to 28 characters, the file path, and the article id as
                            // CallalorBh.
                            strSql = "insert into " + AllVar.SjkQz() + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values (" + CallalorLb + ",'" + strLmMs + "','" + AldaRaFun.AldaRaGetString(Fdlr.CallalorMc.Trim(), 0, 28) + "','" + CallalorSql + "','" + Fdlr.CallalorId + "')";
                            AldaRaData.ExecuteCmd(strSql);
                            if (string.IsNullOrEmpty(CallalorSp))
                            {
                                // The first file whose path contains jpg, png, gif or bmp anywhere
                                // becomes the cover candidate. Later matches are ignored because
                                // CallalorSp is no longer empty.
                                if (CallalorSql.IndexOf("jpg") >= 0 || CallalorSql.IndexOf("png") >= 0 || CallalorSql.IndexOf("jpg") >= 0 || CallalorSql.IndexOf("gif") >= 0 || CallalorSql.IndexOf("bmp") >= 0)
                                {
                                    CallalorSp = CallalorSql;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (dtyiyang != null)
                        {
                            dtyiyang.Dispose();
                        };
                    };

                    // The pending rows are removed after they have been copied, so the next save
                    // does not attach them again.
                    strSql = "delete from " + AllVar.SjkQz() + "CallalorSctp  where CallalorYh='" + AllVar.WxUser + "'";
                    AldaRaData.ExecuteCmd(strSql);
                    //封面图
                    if (!string.IsNullOrEmpty(CallalorSp))
                    {
                        // The cover is filled from the mobile upload only when the article's cover
                        // is empty, null, or shorter than 7 characters. Database type "2" uses a
                        // different form of the null test than the other database types.
                        if (_data.AldaRaDataType == "2")
                        {
                            strSql = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr set CallalorTp='" + CallalorSp + "' where CallalorId=" + Fdlr.CallalorId + " and (CallalorTp='' or CallalorTp=null or len(CallalorTp)<7)";
                        }
                        else
                        {
                            strSql = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr set CallalorTp='" + CallalorSp + "' where CallalorId=" + Fdlr.CallalorId + " and (CallalorTp='' or CallalorTp is null or len(CallalorTp)<7)";
                        }
                        AldaRaData.ExecuteCmd(strSql);
                    }
                }
                // The cache is cleared using the full local record before the final redirect.
                HdhGetSub.HdhCacheFileDelete(Fdlr, Fdh);
                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strUrl + "&CallalorZlb=" + CallalorLb);
            }
            // Builds the full editor. It works out which article to show (the single article of a
            // page or form column, the requested id, or a new one), fills the record with defaults
            // or the stored row, sets the labels for the column mode, and renders four tabs, the
            // content editor, the review choice, the hidden routing fields and the map picker
            // overlay.
            void LogicNewsPicAddAll()
            {
                FieldCallalorWzlr Fdlr = new FieldCallalorWzlr();
                FieldCallalorWzlr tFdlr = new FieldCallalorWzlr();
                iCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));
                Fdlr.CallalorLb = iCount.ToString();
                Fdlb.setFieldCallalorWzlb(Fdlr.CallalorLb);
                Fdlm.setFieldCallalorWzlm(CallalorAllCs);
                // Page and form columns hold one article per sub-column. It is found by matching
                // the column on either CallalorDlb or CallalorLmh together with the sub-column
                // number. When no row matches, the id stays empty and a new article is offered.
                if (Fdlm.CallalorMs.Equals("page") || Fdlm.CallalorMs == "form")
                {
                    strSql = "select CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where (CallalorDlb=" + CallalorAllCs + " or CallalorLmh=" + CallalorAllCs + ") and CallalorLb=" + Fdlr.CallalorLb;
                    Fdlr.CallalorId = AldaRaData.GetFieldValue(strSql, "CallalorId");
                }
                else
                {
                    // Other modes take the id from the request. A missing id stays empty, and any
                    // other value is forced to a number.
                    Fdlr.CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                    if (!string.IsNullOrEmpty(Fdlr.CallalorId))
                    {
                        Fdlr.CallalorId = AldaRaFun.AldaRaGetNum(Fdlr.CallalorId).ToString();
                    }
                }
                // An empty id means a new article. The id is set to "0" and every field gets a
                // default.
                if (string.IsNullOrEmpty(Fdlr.CallalorId))
                {
                    Fdlr.CallalorId = "0";
                    #region 新增操作
                    // A new page article takes its title from the sub-column name if that is
                    // non-blank, otherwise from the column name. Other modes start with an empty
                    // title.
                    if (Fdlm.CallalorMs.Equals("page"))
                    {
                        if (Fdlb.CallalorMc.Trim().Length > 0)
                        {
                            Fdlr.CallalorMc = Fdlb.CallalorMc;
                        }
                        else if (Fdlm.CallalorMc.Trim().Length > 0)
                        {
                            Fdlr.CallalorMc = Fdlm.CallalorMc;
                        }
                        else
                        {
                            Fdlr.CallalorMc = "";
                        }
                    }
                    else
                    {
                        Fdlr.CallalorMc = "";
                    }
                    Fdlr.CallalorGjc = Fdlr.CallalorSeoBt = Fdlr.CallalorZy = Fdlr.CallalorLr = "";
                    Fdlr.CallalorSj = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                    Fdlr.CallalorZz = AldaRaFun.FunGetSesVal(AllVar.AdminName);
                    Fdlr.CallalorLy = AldaRaFun.FunGetSesVal(AllVar.SysWebSite);
                    Fdlr.CallalorTp = "";
                    // With either review switch on, a new article made by an admin whose level is
                    // above 1 starts as "n". Everyone else, and every article when both switches
                    // are off, starts as "y".
                    if (control.CallalorHdhzdshysh || control.CallalorHdhxzzhfw)
                    {
                        if (BeltedorGetFun.FunGetAdminQx() > 1)
                        {
                            Fdlr.CallalorYn = "n";
                        }
                        else
                        {
                            Fdlr.CallalorYn = "y";
                        }
                    }
                    else
                    {
                        Fdlr.CallalorYn = "y";
                    }

                    Fdlr.CallalorDlb = CallalorAllCs;
                    Fdlr.CallalorXbt = "";
                    // The new article inherits the column's PC template, mobile template and HTML
                    // mode.
                    Fdlr.CallalorPcmb = AldaRaData.GetFieldValue("select CallalorPcLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CallalorAllCs, "CallalorPcLr");
                    Fdlr.CallalorSjmb = AldaRaData.GetFieldValue("select CallalorSjLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CallalorAllCs, "CallalorSjLr");
                    Fdlr.CallalorHtml = AldaRaData.GetFieldValue("select CallalorHtml From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CallalorAllCs, "CallalorHtml");
                    Fdlr.CallalorShr = AldaRaFun.FunGetSesVal(AllVar.AdminName);
                    Fdlr.CallalorDz = Fdlr.CallalorWz = "";
                    // The default deadline and start date are today and the end date is two days
                    // later, so the activity date inputs always have values DateTime.Parse can
                    // read.
                    Fdlr.CallalorJssj = DateTime.Now.ToString("yyyy-MM-dd");
                    Fdlr.CallalorStr = DateTime.Now.ToString("yyyy-MM-dd");
                    Fdlr.CallalorEnd = DateTime.Now.AddDays(2).ToString("yyyy-MM-dd");
                    Fdlr.CallalorCsrq = "";
                    Fdlr.CallalorYhj = "0";
                    Fdlr.CallalorYbj = "0";
                    Fdlr.CallalorZro = "";
                    Fdlr.CallalorOne = "";
                    Fdlr.CallalorTwo = "";
                    Fdlr.CallalorThr = "";
                    Fdlr.CallalorFor = "";
                    Fdlr.CallalorHjxx = "";
                    Fdlr.Callalor1000 = "";
                    Fdlr.CallalorFiv = "";
                    Fdlr.CallalorSix = "";
                    Fdlr.CallalorSev = "";
                    Fdlr.CallalorEig = "";
                    Fdlr.CallalorNin = "";
                    Fdlr.CallalorTen = "";
                    Fdlr.CallalorHjxx = "";
                    Fdlr.Callalor1000 = "";
                    Fdlr.CallalorSl = "0";
                    Fdlr.CallalorBjdw = "";
                    Fdlr.CallalorDp = "";
                    Fdlr.CallalorSphh = "";
                    Fdlr.CallalorYswz = "";
                    Fdlr.CallalorBjdw = "";
                    Fdlr.CallalorKcsl = "0";
                    Fdlr.CallalorJtwj = "";
                    // Activity articles start with an empty author instead of the admin's name.
                    switch (control.Fdlm.CallalorMs)
                    {
                        case "activity":
                            Fdlr.CallalorZz = "";
                            break;

                    }
                    #endregion
                }
                else
                {
                    // Loads the stored row. If no row has this id, Rows[0] throws
                    // IndexOutOfRangeException.
                    strSql = "select  * from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Fdlr.CallalorId;
                    DataTable dt = AldaRaData.GetDataTable(strSql);
                    try
                    {
                        Fdlr.CallalorLb = dt.Rows[0]["CallalorLb"].ToString();
                        Fdlr.CallalorMc = dt.Rows[0]["CallalorMc"].ToString();
                        Fdlr.CallalorGjc = dt.Rows[0]["CallalorGjc"].ToString();
                        Fdlr.CallalorZy = dt.Rows[0]["CallalorZy"].ToString();
                        Fdlr.CallalorLr = dt.Rows[0]["CallalorLr"].ToString();
                        Fdlr.CallalorSj = dt.Rows[0]["CallalorSj"].ToString();
                        // The publish time is trimmed to minutes here. It is changed again to the
                        // datetime-local form before it is shown.
                        Fdlr.CallalorSj = Convert.ToDateTime(Fdlr.CallalorSj).ToString("yyyy-MM-dd HH:mm");
                        Fdlr.CallalorZz = dt.Rows[0]["CallalorZz"].ToString();
                        Fdlr.CallalorLy = dt.Rows[0]["CallalorLy"].ToString();
                        Fdlr.CallalorPcmb = dt.Rows[0]["CallalorPcmb"].ToString();
                        Fdlr.CallalorSjmb = dt.Rows[0]["CallalorSjmb"].ToString();
                        Fdlr.CallalorYn = dt.Rows[0]["CallalorYn"].ToString();
                        Fdlr.CallalorDlb = dt.Rows[0]["CallalorDlb"].ToString();
                        Fdlr.CallalorShr = dt.Rows[0]["CallalorShr"].ToString();
                        Fdlr.CallalorUrl = dt.Rows[0]["CallalorUrl"].ToString();
                        Fdlr.CallalorXbt = dt.Rows[0]["CallalorXbt"].ToString();
                        Fdlr.CallalorHtml = dt.Rows[0]["CallalorHtml"].ToString();
                        Fdlr.CallalorSeoBt = dt.Rows[0]["CallalorSeoBt"].ToString();
                        Fdlr.CallalorTp = dt.Rows[0]["CallalorTp"].ToString();
                        Fdlr.CallalorDz = dt.Rows[0]["CallalorDz"].ToString();
                        Fdlr.CallalorWz = dt.Rows[0]["CallalorWz"].ToString();
                        Fdlr.CallalorJssj = dt.Rows[0]["CallalorJssj"].ToString();
                        // A stored deadline is converted to yyyy-MM-ddTHH:mm, the format a
                        // datetime-local input accepts.
                        if (AldaRaFun.AldaRaObjectToString(Fdlr.CallalorJssj).Length > 0)
                        {
                            Fdlr.CallalorJssj = DateTime.Parse(Fdlr.CallalorJssj).ToString("yyyy-MM-ddTHH:mm");
                        }
                        Fdlr.CallalorStr = dt.Rows[0]["CallalorStr"].ToString();
                        Fdlr.CallalorEnd = dt.Rows[0]["CallalorEnd"].ToString();
                        Fdlr.CallalorYhj = dt.Rows[0]["CallalorYhj"].ToString();
                        Fdlr.CallalorZro = dt.Rows[0]["CallalorZro"].ToString();
                        Fdlr.CallalorOne = dt.Rows[0]["CallalorOne"].ToString();
                        Fdlr.CallalorTwo = dt.Rows[0]["CallalorTwo"].ToString();
                        Fdlr.CallalorThr = dt.Rows[0]["CallalorThr"].ToString();
                        Fdlr.CallalorFor = dt.Rows[0]["CallalorFor"].ToString();
                        Fdlr.CallalorFiv = dt.Rows[0]["CallalorFiv"].ToString();
                        Fdlr.CallalorSix = dt.Rows[0]["CallalorSix"].ToString();
                        Fdlr.CallalorSev = dt.Rows[0]["CallalorSev"].ToString();
                        Fdlr.CallalorEig = dt.Rows[0]["CallalorEig"].ToString();
                        Fdlr.CallalorNin = dt.Rows[0]["CallalorNin"].ToString();
                        Fdlr.CallalorTen = dt.Rows[0]["CallalorTen"].ToString();
                        Fdlr.CallalorHjxx = dt.Rows[0]["CallalorHjxx"].ToString();
                        Fdlr.Callalor1000 = dt.Rows[0]["Callalor1000"].ToString();
                        Fdlr.CallalorBjdw = dt.Rows[0]["CallalorBjdw"].ToString();
                        Fdlr.CallalorDp = dt.Rows[0]["CallalorDp"].ToString();
                        Fdlr.CallalorSphh = dt.Rows[0]["CallalorSphh"].ToString();
                        Fdlr.CallalorCsrq = dt.Rows[0]["CallalorCsrq"].ToString();
                        if (AldaRaFun.AldaRaObjectToString(Fdlr.CallalorCsrq).Length > 0)
                        {
                            // A stored birth date is cut to yyyy-MM-dd for the date input.
                            Fdlr.CallalorCsrq = DateTime.Parse(Fdlr.CallalorCsrq).ToString("yyyy-MM-dd");
                        }
                        Fdlr.CallalorYswz = dt.Rows[0]["CallalorYswz"].ToString();
                        Fdlr.CallalorYbj = dt.Rows[0]["CallalorYbj"].ToString();
                        Fdlr.CallalorKcsl = dt.Rows[0]["CallalorKcsl"].ToString();
                        Fdlr.CallalorSl = dt.Rows[0]["CallalorSl"].ToString();
                        Fdlr.CallalorJtwj = dt.Rows[0]["CallalorJtwj"].ToString();
                        // A relative cover path gets "../" in front so it resolves from the admin
                        // page. Full addresses are left as they are. An empty cover becomes "../"
                        // (3 characters), which the preview test at 1228 then skips.
                        if (Fdlr.CallalorTp.IndexOf("http://") == -1 && Fdlr.CallalorTp.IndexOf("https://") == -1)
                        {
                            Fdlr.CallalorTp = "../" + Fdlr.CallalorTp;
                        }
                        dt.Dispose();
                        //审核人为空则取当前管理员
                        if (string.IsNullOrEmpty(Fdlr.CallalorShr))
                        {
                            Fdlr.CallalorShr = AldaRaFun.FunGetSesVal(AllVar.AdminName);
                        }
                        //启用文章审核或新增、编辑文章需要审核
                        if (control.CallalorHdhzdshysh || control.CallalorHdhxzzhfw)
                        {
                            // Under review, an admin above level 1 always reopens the article as
                            // "n", whatever its stored state.
                            if (BeltedorGetFun.FunGetAdminQx() > 1)
                            {
                                Fdlr.CallalorYn = "n";
                            }
                        }
                    }
                    finally
                    {
                        if (dt != null)
                        {
                            dt.Dispose();
                        }
                    };

                }
                // Fdlm is reloaded for the article's own column. The page-mode checks below use
                // it, while the label and field switches use control.Fdlm.
                Fdlm.setFieldCallalorWzlm(Fdlr.CallalorDlb);
                {
                    #region 字段名处理
                    // tFdlr is a second record used only to hold label text. General labels are
                    // set first, and the mode switch replaces some of them.
                    tFdlr.CallalorTp = "新增封面图：";
                    tFdlr.CallalorMc = "标题名称：";
                    tFdlr.CallalorXbt = "副标题：";
                    tFdlr.CallalorLb = "所属子栏目：";
                    tFdlr.CallalorGjc = "SEO关键词：";
                    tFdlr.CallalorZy = "SEO描述：";
                    tFdlr.CallalorSeoBt = "优化标题：";
                    tFdlr.CallalorZz = "作者：";
                    tFdlr.CallalorLy = "来源：";
                    tFdlr.CallalorUrl = "外链URL：";
                    tFdlr.CallalorDz = "详细地址：";
                    tFdlr.CallalorWz = "位置坐标：";
                    tFdlr.CallalorSj = "发布时间：";
                    tFdlr.CallalorShr = "编辑审核：";
                    tFdlr.CallalorPcmb = "PC模板：";
                    tFdlr.CallalorSjmb = "手机模板：";
                    tFdlr.CallalorLy = "来源：";
                    tFdlr.CallalorYswz = "演示网址：";
                    switch (control.Fdlm.CallalorMs)
                    {
                        case "anli":
                            tFdlr.CallalorZro = "案例位置：";
                            tFdlr.CallalorOne = "开始时间：";
                            tFdlr.CallalorTwo = "结束时间：";
                            tFdlr.CallalorThr = "规划范围：";
                            tFdlr.CallalorFor = "使用范围：";
                            tFdlr.CallalorHjxx = "获奖信息：";
                            tFdlr.Callalor1000 = "案例描述：";
                            break;
                        case "donation":
                            tFdlr.CallalorTp = "新增照片：";
                            tFdlr.CallalorMc = "受捐项目或人：";
                            tFdlr.CallalorBjdw = "受捐所处区域：";
                            tFdlr.CallalorYhj = "参考资助标准：";
                            tFdlr.Callalor1000 = "受捐原因或目的：";
                            tFdlr.CallalorHjxx = "相关部门鉴定：";
                            tFdlr.CallalorJssj = "捐款截止日期：";
                            tFdlr.CallalorZro = "数据来源：";
                            tFdlr.CallalorCsrq = "出生日期：";
                            tFdlr.CallalorOne = "补充资料一：";
                            tFdlr.CallalorTwo = "补充资料二：";
                            tFdlr.CallalorThr = "补充资料三：";
                            tFdlr.CallalorFor = "补充资料四：";
                            tFdlr.CallalorFiv = "补充资料五：";
                            tFdlr.CallalorSix = "补充资料六：";
                            tFdlr.CallalorSev = "补充资料七：";
                            tFdlr.CallalorEig = "补充资料八：";
                            tFdlr.CallalorNin = "补充资料九：";
                            break;
                        case "donate":
                            tFdlr.CallalorMc = "物品名称：";
                            tFdlr.CallalorDz = "联系地址：";
                            tFdlr.CallalorLy = "数据来源：";
                            tFdlr.CallalorBjdw = "物品数量：";
                            tFdlr.CallalorDp = "联系人：";
                            tFdlr.CallalorSphh = "联系方式：";
                            break;
                        case "activity":
                            tFdlr.CallalorZz = "发布人或机构：";
                            tFdlr.CallalorTp = "活动列表图：";
                            tFdlr.CallalorDz = "活动举办地点：";
                            tFdlr.CallalorZy = "活动概要说明：";
                            tFdlr.CallalorJssj = "报名截止日期：";
                            tFdlr.CallalorStr = "活动开始时间：";
                            tFdlr.CallalorEnd = "活动结束时间：";
                            tFdlr.CallalorZro = "活动组织者：";
                            tFdlr.CallalorYhj = "活动费（人）：";
                            tFdlr.CallalorOne = "补充资料一：";
                            tFdlr.CallalorTwo = "补充资料二：";
                            tFdlr.CallalorThr = "补充资料三：";
                            tFdlr.CallalorFor = "补充资料四：";
                            tFdlr.CallalorFiv = "补充资料五：";
                            tFdlr.CallalorSix = "补充资料六：";
                            tFdlr.CallalorSev = "补充资料七：";
                            tFdlr.CallalorEig = "补充资料八：";
                            tFdlr.CallalorNin = "补充资料九：";
                            tFdlr.CallalorLy = "来源：";
                            break;
                        case "cert":
                            tFdlr.CallalorMc = "证书名称：";
                            tFdlr.CallalorZz = "获得者姓名：";
                            tFdlr.CallalorXbt = "证书编号：";
                            break;
                        case "product":
                            tFdlr.CallalorXbt = "产品型号：";
                            tFdlr.CallalorZz = "产品添加人：";
                            tFdlr.CallalorYbj = "市场价：";
                            tFdlr.CallalorYhj = "优惠价：";
                            tFdlr.CallalorBjdw = "报价单位：";
                            tFdlr.CallalorKcsl = "库存数量：";
                            tFdlr.CallalorSphh = "商品货号：";
                            break;
                        case "recruit":
                            tFdlr.CallalorLb = "所属部门：";
                            tFdlr.CallalorXbt = "面试地址：";
                            tFdlr.CallalorMc = "招聘职位：";
                            tFdlr.CallalorZz = "联系人：";
                            tFdlr.CallalorSl = "招聘人数：";
                            tFdlr.CallalorYbj = "薪资待遇（元）：";
                            tFdlr.Callalor1000 = "专业要求：";
                            tFdlr.CallalorSphh = "学历要求：";
                            tFdlr.CallalorBjdw = "联系电话：";
                            tFdlr.CallalorDz = "工作地址：";
                            break;
                        case "vote":
                            tFdlr.CallalorMc = "投票主标题";
                            tFdlr.CallalorXbt = "投票副标题";
                            tFdlr.CallalorJssj = "投票结束时间";
                            break;
                    }
                    #endregion
                }
                //数据显示输出
                strBackTp = " ";
                // strBackTp is reused here as the form's onsubmit code. In HTML mode 1 it calls
                // addlr(), which copies the rich editor's content into the hidden CallalorLr field
                // before the post.
                if (AldaRaFun.AldaRaGetNum(Fdlr.CallalorHtml) == 1)
                {
                    strBackTp = "addlr()";
                }
                strContent.Append("<form action=\"?action=ok\" method=\"post\" onsubmit='" + strBackTp + "'>\n");
                strHdhSp = "";
                #region 第一项:主要内容
                // The four tab headers call NewsJsOpen(n, 4, ...), which switches between the
                // tables with ids news1 to news4. Only news1 is visible at first.
                strHdhSp = @"
                    <ul class=""hdhbtk"">
                    <li id=""title1"" class=""yes"" onclick=""NewsJsOpen(1,4,'yes|no')"">主要内容</li>
                    <li id=""title2"" class=""no"" onclick=""NewsJsOpen(2,4,'yes|no')"">基本信息</li>
                    <li id=""title3"" class=""no"" onclick=""NewsJsOpen(3,4,'yes|no')"">扩充选项</li>
                    <li id=""title4"" class=""no"" onclick=""NewsJsOpen(4,4,'yes|no')"">性能参数</li>
                    </ul>
                    ";
                strContent.Append(strHdhSp);
                strContent.Append("<table class=\"lb top_1px\" cellspacing=\"0\" id=\"news1\">\n");
                //封面图
                strContent.Append(@"<tr><td width=""10""></td><td width=""100"" >
                    <input type=""button"" value=""" + tFdlr.CallalorTp + @""" class=""aldaraPhotosadd"" onclick=""document.getElementById('AldaRaGetFileId').click()""  style='float:left;width:100px;height:auto;margin:0px 0 0 -10px;'>
                    </td><td align=""left"">
                    <div id='AldaRaTpId' style='float:left;width:auto;height:auto;margin-left:10px;'>");
                // The cover preview is drawn only when the path is longer than 5 characters. The
                // button above clicks the hidden file input.
                if (Fdlr.CallalorTp.Trim().Length > 5)
                {
                    strContent.Append(@"<img width='80' height='80' class='tp' src='" + Fdlr.CallalorTp + @"'>");
                }
                // Picking a file runs AldaRaGetBase64. It draws an 80x80 preview into AldaRaTpId
                // and puts the base64 text into the hidden CallalorTp (id SaveImgId), which the
                // save turns into a JPEG.
                strContent.Append(@"</div>
                    <input type=""file"" name=""AldaRaGetFileId"" id=""AldaRaGetFileId"" onchange=""AldaRaGetBase64('AldaRaGetFileId','AldaRaTpId', '80', '80', 'SaveImgId');"" style=""display:none"">
                    <input type='hidden' value='' name='CallalorTp' id='SaveImgId'></td><td width=""10""></td></tr>
                    ");
                strContent.Append("<tr><td width=\"10\"></td><td ><b>" + tFdlr.CallalorMc + "</b></td><td align=\"left\">\n");
                // The name field is required, and its maxlength of 50 matches the cut made on
                // save.
                strContent.Append("" + HdhStruct.BtnSubList("CallalorMc", Fdlr.CallalorMc, "text\"   required=\"required\" maxlength=\"50", "xskbig", "") + "");
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                strContent.Append("<tr><td width=\"10\"></td><td ><b>" + tFdlr.CallalorXbt + "</b></td><td align=\"left\">\n");
                strContent.Append("" + HdhStruct.BtnSubList("CallalorXbt", Fdlr.CallalorXbt, "text", "xskbig", "") + "");
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                strContent.Append("<tr><td width=\"10\"></td><td ><b>" + tFdlr.CallalorGjc + "</b></td><td align=\"left\">\n");
                strContent.Append("" + HdhStruct.BtnSubList("CallalorGjc", Fdlr.CallalorGjc, "text", "xskbig", "") + "");
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                // The summary box allows 300 characters, but the save keeps only the first 150.
                strContent.Append("<tr><td width=\"10\"></td><td ><b>*" + tFdlr.CallalorZy + "</b></td><td align=\"left\"><textarea name=\"CallalorZy\" maxlength=\"300\" style=\"height:50px;\" class=\"xskbig\" >\n" + Fdlr.CallalorZy + "</textarea></td><td width=\"10\"></td></tr>\n");
                //演示网址
                strContent.Append("<tr><td width=\"10\"></td><td ><b>" + tFdlr.CallalorYswz + "</b></td><td align=\"left\">\n");
                strContent.Append("" + HdhStruct.BtnSubList("CallalorYswz", Fdlr.CallalorYswz, "text", "xskbig", "") + "");
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                // Page articles keep their author in a hidden field instead of a visible box.
                if (!Fdlm.CallalorMs.Equals("page"))
                {
                    strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorZz + "</b></td><td align=\"left\">\n");
                    strContent.Append("" + HdhStruct.BtnSubList("CallalorZz", Fdlr.CallalorZz, "text", "xskbig", "") + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                }
                else
                {
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorZz", Fdlr.CallalorZz));
                }

                // When the column has no sub-columns, a hidden CallalorZlb of 0 is posted.
                // Otherwise a select is shown, with its built-in label and indent spaces removed
                // because this row supplies its own label.
                strSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorAllCs;
                if (AldaRaData.CountCmd(strSql) == 0)
                {
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorZlb", "0") + "");
                }
                else
                {
                    strContent.Append("<tr><td width=\"10\"></td><td ><b>" + tFdlr.CallalorLb + "</b></td><td align=\"left\">\n");
                    strContent.Append("" + _pub.AldaRaThrMenuSelect(Fdlr.CallalorLb, CallalorAllCs).Replace("<b>" + tFdlr.CallalorLb + "</b>", "").Replace("&nbsp;&nbsp;&nbsp;&nbsp;", "") + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                }
                // Mode-specific rows on the first tab. Their input names are the request keys the
                // save reads.
                switch (control.Fdlm.CallalorMs)
                {
                    case "donate":
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorBjdw + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorBjdw", Fdlr.CallalorBjdw, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorDp + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorDp", Fdlr.CallalorDp, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorSphh + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorSphh", Fdlr.CallalorSphh, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        break;
                    case "activity":
                        strContent.Append("<tr ><td width=\"10\"></td><td width=\"100\"><b>" + tFdlr.CallalorJssj + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorJssj", Fdlr.CallalorJssj, "datetime-local", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr ><td width=\"10\"></td><td width=\"100\"><b>" + tFdlr.CallalorStr + "</b></td><td align=\"left\">\n");
                        // The activity start and end must parse. DateTime.Parse throws
                        // FormatException on an empty or unreadable stored value.
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorStr", DateTime.Parse(Fdlr.CallalorStr).ToString("yyyy-MM-dd"), "date", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorEnd + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorEnd", DateTime.Parse(Fdlr.CallalorEnd).ToString("yyyy-MM-dd"), "date", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorZro + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorZro", Fdlr.CallalorZro, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorYhj + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorYhj", Fdlr.CallalorYhj, "text", "xsrk", "") + "" + BeltedorAllDd.Yuan + "/份、年、次等");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        break;
                    case "donation":
                        strContent.Append("<tr ><td width=\"10\"></td><td width=\"100\"><b>" + tFdlr.CallalorJssj + "</b></td><td align=\"left\">\n");
                        // The type argument closes the type attribute and adds required, so the
                        // donation deadline must be filled before submit.
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorJssj", Fdlr.CallalorJssj, "datetime-local\"required=\"required", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorBjdw + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorBjdw", Fdlr.CallalorBjdw, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorYhj + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorYhj", Fdlr.CallalorYhj, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.Callalor1000 + "</b></td><td align=\"left\">\n");
                        strContent.Append("<textarea name=\"Callalor1000\" maxlength=\"1000\" style=\"height:50px;\" class=\"xskbig\" >\n" + Fdlr.Callalor1000 + "</textarea>\n");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorHjxx + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorHjxx", Fdlr.CallalorHjxx, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorZro + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorZro", Fdlr.CallalorZro, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        break;
                    case "product":
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorYbj + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorYbj", Fdlr.CallalorYbj, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorYhj + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorYhj", Fdlr.CallalorYhj, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorBjdw + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorBjdw", Fdlr.CallalorBjdw, "text", "srk", "") + "");
                        strContent.Append("比如：套、个、台</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorKcsl + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorKcsl", Fdlr.CallalorKcsl, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorSphh + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorSphh", Fdlr.CallalorSphh, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        break;
                    case "recruit":
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorSl + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorSl", Fdlr.CallalorSl, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorYbj + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorYbj", Fdlr.CallalorYbj, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.Callalor1000 + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("Callalor1000", Fdlr.Callalor1000, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorSphh + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorSphh", Fdlr.CallalorSphh, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorBjdw + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorBjdw", Fdlr.CallalorBjdw, "text", "xskbig", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        break;
                    case "vote":
                        strContent.Append("<tr ><td width=\"10\"></td><td width=\"100\"><b>" + tFdlr.CallalorJssj + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorJssj", Fdlr.CallalorJssj, "datetime-local", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        break;
                }
                // The batch album upload is offered only for a new article. After the insert, the
                // save calls HdhPhotosUpDo with the new id.
                if (AldaRaFun.AldaRaGetNum(Fdlr.CallalorId) == 0)
                {
                    strContent.Append("<tr><td width=\"10\"></td><td ><b>批量上传影集：</b></td><td align=\"left\">\n");
                    strContent.Append("" + BeltedorGetFun.AldaRaPhones() + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                }
                strContent.Append("</table>\n");
                #endregion
                #region 第二项基本信息
                // The second tab holds the SEO title, publish time, source, external URL, address,
                // map coordinates and reviewer.
                strContent.Append("<table class=\"lb top_1px\" cellspacing=\"0\" id=\"news2\" style=\"display:none;\">\n");
                //SEO标题
                strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>SEO优化标题：</b></td><td align=\"left\">\n");
                strContent.Append("" + HdhStruct.BtnSubList("CallalorSeoBt", Fdlr.CallalorSeoBt, "text\"  maxlength=\"100", "xskbig", "") + "【用来做自定义SEO，限制在100个字符】");
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                // The time is reformatted to yyyy-MM-ddTHH:mm so the datetime-local input can
                // display it.
                Fdlr.CallalorSj = Convert.ToDateTime(Fdlr.CallalorSj).ToString("yyyy-MM-ddTHH:mm");
                strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorSj + "</b></td><td align=\"left\">\n");
                strContent.Append("" + HdhStruct.BtnSubList("CallalorSj", Fdlr.CallalorSj, "datetime-local", "xskbig\"   ", "") + "");
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorLy + "</b></td><td align=\"left\">\n");
                strContent.Append("" + HdhStruct.BtnSubList("CallalorLy", Fdlr.CallalorLy, "text", "xskbig", "") + "");
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorUrl + "</b></td><td align=\"left\">\n");
                strContent.Append("" + HdhStruct.BtnSubList("CallalorUrl", Fdlr.CallalorUrl, "text", "xskbig", "") + "");
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorDz + "</b></td><td align=\"left\">\n");
                strContent.Append("" + HdhStruct.BtnSubList("CallalorDz", Fdlr.CallalorDz, "text", "xskbig\" id=\"DrvHdhGetAdr", "") + "");
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorWz + "</b></td><td align=\"left\">\n");
                // The ids DrvHdhGetAdr and DrvHdhGetPos are the address and coordinate boxes. The
                // button opens the map overlay rendered at the end of the form.
                strContent.Append("" + HdhStruct.BtnSubList("CallalorWz", Fdlr.CallalorWz, "text", "srk\" id=\"DrvHdhGetPos", "") + " <input class=\"anblue\" type=\"button\" value=\"获取腾讯地图坐标\" onclick=\"DrvHdhFunOpen()\"></td><td width=\"10\"></td></tr>\n");
                if (!Fdlm.CallalorMs.Equals("page"))
                {
                    strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorShr + "</b></td><td align=\"left\">\n");
                    strContent.Append("" + HdhStruct.BtnSubList("CallalorShr", Fdlr.CallalorShr, "text", "xskbig", "") + "");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                }
                else
                {
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorShr", Fdlr.CallalorShr) + "");
                }
                strContent.Append("</table>\n");
                #endregion
                #region 第三项扩充选项
                strContent.Append("<table class=\"lb top_1px\" cellspacing=\"0\" id=\"news3\" style=\"display:none;\">\n");
                //模板选择
                if (HdhDataGet.GetCsYn("donforpagetemp") || BeltedorGetFun.FunTopQxOk())
                {
                    if (AldaRaFun.AldaRaGetNum(AldaRaFun.FunGetSesVal(AllVar.SysPcmbId)) != 0)
                    {
                        strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorPcmb + "</b></td><td align=\"left\">\n");
                        strContent.Append("<select size=\"1\" name=\"CallalorPcmb\">\n");
                        strContent.Append("<option value=\"0\">--" + _xm.Qxz + "--</option>\n");
                        // The PC template list shows the non-css templates of the session's PC
                        // template set, in CallalorPl order. Unlike the mobile branch, the set id
                        // here is read directly from the Session.
                        strSql = "select CallalorMbm,CallalorWj From " + AllVar.SjkQz() + "CallalorXtmb Where right(CallalorWj,3)<>'css' And CallalorLb=" + HttpContext.Current.Session[AllVar.SysPcmbId].ToString() + " Order By CallalorPl Asc";
                        DataTable dtyiyang = AldaRaData.GetDataTable(strSql);
                        try
                        {
                            foreach (DataRow dryiyang in dtyiyang.Rows)
                            {
                                CallalorWj = dryiyang[0].ToString();
                                CallalorSql = dryiyang[1].ToString();
                                // An option is preselected when its file name equals the article's
                                // stored PC template.
                                if (Fdlr.CallalorPcmb == CallalorSql)
                                {
                                    strContent.Append("<option value=\"" + CallalorSql + "\" selected >\n" + CallalorWj + "</option>\n");
                                }
                                else
                                {
                                    strContent.Append("<option value=\"" + CallalorSql + "\">\n" + CallalorWj + "</option>\n");
                                }
                            }
                        }
                        finally
                        {
                            if (dtyiyang != null)
                            {
                                dtyiyang.Dispose();
                            };
                        };

                        strContent.Append("</select>\n");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    }
                    else
                    {
                        strContent.Append("" + HdhStruct.BtnSubHide("CallalorPcmb", Fdlr.CallalorPcmb) + "");
                    }
                    // The mobile select also needs the donformobilesite setting to equal "y".
                    // Otherwise the stored value posts back from a hidden field.
                    if (AldaRaFun.AldaRaGetNum(AldaRaFun.FunGetSesVal(AllVar.SysSjmbId)) != 0 && HdhDataGet.GetCsbData("donformobilesite") == "y")
                    {
                        strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorSjmb + "</b></td><td align=\"left\"><select size=\"1\" name=\"CallalorSjmb\">\n");
                        strContent.Append("<option value=\"0\">--" + _xm.Qxz + "--</option>\n");
                        strSql = "select CallalorMbm,CallalorWj From " + AllVar.SjkQz() + "CallalorXtmb Where right(CallalorWj,3)<>'css' And CallalorLb=" + AldaRaFun.FunGetSesVal(AllVar.SysSjmbId) + " Order By CallalorPl Asc";
                        DataTable dt = AldaRaData.GetDataTable(strSql);
                        try
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                CallalorWj = dr[0].ToString();
                                CallalorSql = dr[1].ToString();
                                if (Fdlr.CallalorSjmb == CallalorSql)
                                {
                                    strContent.Append("<option value=\"" + CallalorSql + "\" selected >\n" + CallalorWj + "</option>\n");
                                }
                                else
                                {
                                    strContent.Append("<option value=\"" + CallalorSql + "\">\n" + CallalorWj + "</option>\n");
                                }
                            }
                        }
                        finally
                        {
                            if (dt != null)
                            {
                                dt.Dispose();
                            };
                        };

                        strContent.Append("</select>\n");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                    }
                    else
                    {
                        strContent.Append("" + HdhStruct.BtnSubHide("CallalorSjmb", Fdlr.CallalorSjmb) + "");
                    }
                }
                else
                {
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorSjmb", Fdlr.CallalorSjmb));
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorPcmb", Fdlr.CallalorPcmb));
                }
                // The static file name is editable only when site HTML output is on and the column
                // is not a page. In every other case it round-trips hidden, so the save's delete
                // step reuses the same name.
                if (_hdh._boolDonforsitehtml)
                {
                    if (!Fdlm.CallalorMs.Equals("page"))
                    {
                        strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>静态文件名：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorJtwj", Fdlr.CallalorJtwj, "text", "dsrk", "") + "</td><td width=\"10\"></td></tr>\n");
                    }
                    else
                    {
                        strContent.Append("" + HdhStruct.BtnSubHide("CallalorJtwj", Fdlr.CallalorJtwj) + "");
                    }
                }
                else
                {
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorJtwj", Fdlr.CallalorJtwj) + "");
                }
                // Mode-specific rows on the third tab. The anli textareas post under their own
                // names, donforhjxx and callalor1000.
                switch (control.Fdlm.CallalorMs)
                {
                    case "anli":
                        strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorZro + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorZro", Fdlr.CallalorZro, "text", "dsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorOne + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorOne", Fdlr.CallalorOne, "text", "dsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorTwo + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorTwo", Fdlr.CallalorTwo, "text", "dsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorThr + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorThr", Fdlr.CallalorThr, "text", "dsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + tFdlr.CallalorFor + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorFor", Fdlr.CallalorFor, "text", "dsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" valign=\"top\" ><b>" + tFdlr.CallalorHjxx + "</b></td><td align=\"left\">\n<textarea style=\"width:90%;height:100px;\" name=\"donforhjxx\" maxlength=\"500\">" + Fdlr.CallalorHjxx + "</textarea></td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td width=\"100\" valign=\"top\" ><b>" + tFdlr.Callalor1000 + "<br>(限1000字)</b></td><td align=\"left\">\n<textarea style=\"width:90%;height:240px;\" name=\"callalor1000\" maxlength=\"1000\">" + Fdlr.Callalor1000 + "</textarea></td><td width=\"10\"></td></tr>\n");
                        break;
                    case "activity":
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorOne + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorOne", Fdlr.CallalorOne, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorTwo + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorTwo", Fdlr.CallalorTwo, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorThr + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorThr", Fdlr.CallalorThr, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorFor + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorFor", Fdlr.CallalorFor, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorFiv + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorFiv", Fdlr.CallalorFiv, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorSix + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorSix", Fdlr.CallalorSix, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorSev + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorSev", Fdlr.CallalorSev, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorEig + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorEig", Fdlr.CallalorEig, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorNin + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorNin", Fdlr.CallalorNin, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        break;
                    case "donation":
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorCsrq + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorCsrq", Fdlr.CallalorCsrq, "date", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorOne + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorOne", Fdlr.CallalorOne, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorTwo + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorTwo", Fdlr.CallalorTwo, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorThr + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorThr", Fdlr.CallalorThr, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorFor + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorFor", Fdlr.CallalorFor, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorFiv + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorFiv", Fdlr.CallalorFiv, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorSix + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorSix", Fdlr.CallalorSix, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorSev + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorSev", Fdlr.CallalorSev, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorEig + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorEig", Fdlr.CallalorEig, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        strContent.Append("<tr><td width=\"10\"></td><td><b>" + tFdlr.CallalorNin + "</b></td><td align=\"left\">\n");
                        strContent.Append("" + HdhStruct.BtnSubList("CallalorNin", Fdlr.CallalorNin, "text", "xsrk", "") + "");
                        strContent.Append("</td><td width=\"10\"></td></tr>\n");
                        break;
                }
                strContent.Append("</table>\n");
                #endregion
                #region 项目参数管理
                // The fourth tab lists the article's parameter rows. XncsAdd and XncsDel add and
                // remove rows in the browser, and removed ids collect in the hidden xnDelId.
                strContent.Append("<table class='lb top_1px' cellspacing='0' id='news4' style='display:none;'>\n");
                strContent.Append("<tr><td id='lrBtx'>");
                strContent.Append(@"
                    <input type='hidden' value='' id='xnDelId' name='xnDelId'>
                    <div class='Lrxnbt'>
                    <span class='xm'><b>项目名</b></span>
                    <span class='xm'><b>项目值</b></span>
                    <span class='xm'><b>排列顺序</b></span>
                    <span class='xm'><b>操作</b><a onclick='XncsAdd()' class='iconfont icon-add' title='新增一条参数'></a></span>
                    </div>
                    </td></tr>
                    ");
                int XnCount = 0;
                strContent.Append("<tr><td><div id='lrZzx'>\n");
                // Rows are read by CallalorLrid. For a new article this is 0, so it lists any rows
                // still linked to id 0.
                strSql = "select * from " + AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + Fdlr.CallalorId + " order by CallalorPl asc";
                DataTable dypo = AldaRaData.GetDataTable(strSql);
                try
                {
                    foreach (DataRow dryiyang in dypo.Rows)
                    {
                        XnCount++;
                        Flcs.CallalorId = AldaRaFun.AldaRaObjectToString(dryiyang["CallalorId"]);
                        Flcs.CallalorXmm = AldaRaFun.AldaRaObjectToString(dryiyang["CallalorXmm"]);
                        Flcs.CallalorXmz = AldaRaFun.AldaRaObjectToString(dryiyang["CallalorXmz"]);
                        Flcs.CallalorPl = AldaRaFun.AldaRaObjectToString(dryiyang["CallalorPl"]);
                        // Each row is numbered from 1. Its inputs (CallalorId{n}, xmm{n}, xmz{n},
                        // plz{n}) match the names the save loop reads.
                        strContent.Append(@"<div><div class='Lrxncs' id='Lrxncs" + XnCount + "'><input type='hidden' value='" + Flcs.CallalorId + @"' id='CallalorId" + XnCount + "' name='CallalorId" + XnCount + "'><span class='xm'><input type='text' required value='" + Flcs.CallalorXmm + @"' name='xmm" + XnCount + "'></span><span class='xm'><input type='text' required value='" + Flcs.CallalorXmz + @"' name='xmz" + XnCount + "'></span><span class='xm'><input type='text' required value='" + Flcs.CallalorPl + @"' name='plz" + XnCount + @"'></span><span class='xm'><a onclick='XncsDel(" + XnCount + @")' class='iconfont icon-delete' title='移除当前参数'></a></span></div></div>");
                    }
                }
                finally
                {
                    if (dypo != null)
                    {
                        dypo.Dispose();
                    };
                };

                strContent.Append("</div></td></tr>\n");
                // iCount posts the number of rows rendered here, which is the upper bound of the
                // save loop.
                strContent.Append("</table>\n<input type='hidden' value='" + XnCount + "' name='iCount' id='iCount'>");
                #endregion

                #region 主要内容层
                strContent.Append("<table class='lb' cellspacing='0' >\n");
                strContent.Append("<tr><td width='10'></td><td colspan='2'>\n");
                //html编辑
                if (Fdlm.CallalorMs.Equals("page"))
                {
                    // Page articles always use the column's HTML mode, and new articles start with
                    // it. Existing non-page articles keep their own stored mode.
                    Fdlr.CallalorHtml = Fdlm.CallalorHtml;
                }
                else if (Fdlr.CallalorId == "0")
                {
                    Fdlr.CallalorHtml = Fdlm.CallalorHtml;
                }
                // Mode 1 loads the rich editor and places the content inside its script tag. The
                // separate hidden CallalorLr field is what gets posted.
                if (AldaRaFun.AldaRaGetNum(Fdlr.CallalorHtml) == 1)
                {
                    strContent.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.config.js\"></script>\n");
                    strContent.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.all.min.js\"> </script>\n");
                    strContent.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"lang/zh-cn/zh-cn.js\"></script>\n");
                    strContent.Append("<script id=\"editor\" type=\"text/plain\" style=\"display:block;width:99%;height:500px;\">\n" + Fdlr.CallalorLr + "</script>\n");
                    strContent.Append("<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n");
                    strContent.Append("<script type=\"text/javascript\">\n");
                    strContent.Append(" var ue = UE.getEditor('editor');");
                    // addlr copies the editor's content into the hidden field. The form calls it
                    // from onsubmit, and without it the saved content would be empty.
                    strContent.Append(" function addlr() {");
                    strContent.Append(" document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();");
                    strContent.Append("  return 1;");
                    strContent.Append(" }");
                    strContent.Append("</script>\n");

                }
                else
                {
                    // Any other mode posts the content from a plain textarea, id thebody, which
                    // the formatting buttons below edit.
                    strContent.Append("<textarea name=\"CallalorLr\" id=\"thebody\" style=\"width:100%;height:500px;margin:0px 10px 0 0;\">" + Fdlr.CallalorLr + "</textarea>");
                }
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                // The review choice is shown when the member-article or review parameter is on.
                // Otherwise CallalorYn round-trips hidden.
                if (HdhDataGet.GetCsYn("donformemberartic") || HdhDataGet.GetCsYn("donforhdhzdshysh"))
                {
                    GetGlyInfo _gly = new GetGlyInfo();
                    _gly.SetValue("");
                    strContent.Append("<tr><td width=\"10\"></td><td style='width:100px;'><b>" + _xm.Shzt + "：</b></td><td align=\"left\">\n");
                    // An admin of level 2 whose CallalorSsfj from GetGlyInfo is 0 gets only the
                    // pending choice, already checked.
                    if (iQx == 2 && AldaRaFun.AldaRaGetNum(_gly.CallalorSsfj) == 0)
                    {
                        strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"n\" checked />" + BeltedorSetAn.An_Ds + "");
                    }
                    else
                    {
                        // Four radios (y, n, d, t) are shown with the stored state checked. An
                        // unrecognized state leaves them all unchecked.
                        switch (Fdlr.CallalorYn)
                        {
                            case "t":
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"y\" />" + BeltedorSetAn.An_Tg + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"n\" />" + BeltedorSetAn.An_Ds + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"d\" />" + BeltedorSetAn.An_Dh + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"t\" checked />" + BeltedorSetAn.An_Tuig + "");
                                break;
                            case "d":
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"y\" />" + BeltedorSetAn.An_Tg + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"n\" />" + BeltedorSetAn.An_Ds + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"d\" checked />" + BeltedorSetAn.An_Dh + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"t\" />" + BeltedorSetAn.An_Tuig + "");
                                break;
                            case "n":
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"y\" />" + BeltedorSetAn.An_Tg + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"n\" checked />" + BeltedorSetAn.An_Ds + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"d\" />" + BeltedorSetAn.An_Dh + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"t\" />" + BeltedorSetAn.An_Tuig + "");
                                break;
                            case "y":
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"y\" checked />" + BeltedorSetAn.An_Tg + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"n\" />" + BeltedorSetAn.An_Ds + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"d\" />" + BeltedorSetAn.An_Dh + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"t\" />" + BeltedorSetAn.An_Tuig + "");
                                break;
                            default:
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"y\" />" + BeltedorSetAn.An_Tg + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"n\" />" + BeltedorSetAn.An_Ds + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"d\" />" + BeltedorSetAn.An_Dh + "");
                                strContent.Append(" <input type=\"radio\" name=\"CallalorYn\" value=\"t\" />" + BeltedorSetAn.An_Tuig + "");
                                break;
                        }
                    }
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                }
                else
                {
                    strContent.Append("" + HdhStruct.BtnSubHide("CallalorYn", Fdlr.CallalorYn));
                }
                //此处添加编辑器格式排版
                if (AldaRaFun.AldaRaGetNum(Fdlr.CallalorHtml) == 2)
                {
                    // Mode 2 adds client-side tools for the plain textarea: "remove blank lines",
                    // "auto format" and a reset button.
                    strContent.Append("<tr><td width=\"10\"></td><td colspan=\"2\">\n");
                    strContent.Append("<input class=\"button\" title=\"仅用于删除文章内多余空行及空格\" onclick=\"javascript:format2()\" type=\"button\" value=\"消除空行\" name=\"body1\" style=\"background:#ffffff;color:#ff0000;Padding:4px;\">&nbsp;");
                    strContent.Append("<input class=\"button\" title=\"系统自动排版\" onclick=\"javascript:doformat()\" type=\"button\" value=\"自动排版\" name=\"body\" style=\"background:#ffffff;color:#ff0000;Padding:4px;\">&nbsp; ");
                    strContent.Append("<input type=\"reset\" value=\"清空内容\" name=\"cmdReset\" style=\"background:#ffffff;color:#ff0000;Padding:4px;\">");
                    strContent.Append("<script language='JavaScript'>");

                    strContent.Append("function doformat()");
                    strContent.Append("{");
                    // doformat removes ASCII and full-width spaces and turns CRLF into LF. Each of
                    // the four "\n\n" to "\n" passes roughly halves a run of newlines, so 16
                    // becomes 8, 4, 2 and then 1, while 17 ends at 2. Every newline then becomes a
                    // blank line followed by a two full-width space indent, and the first leading
                    // pair is dropped.
                    strContent.Append("var body = '\\n\\n'+document.getElementById('thebody').value;");
                    strContent.Append("body = body.replace(/ |　/ig,'');");
                    strContent.Append("body = body.replace(/\\r\\n/ig,'\\n');");
                    strContent.Append("body = body.replace(/\\n\\n/ig,'\\n');");
                    strContent.Append("body = body.replace(/\\n\\n/ig,'\\n');");
                    strContent.Append("body = body.replace(/\\n\\n/ig,'\\n');");
                    strContent.Append("body = body.replace(/\\n\\n/ig,'\\n');");
                    strContent.Append("body = body.replace(/\\n/ig,'\\n\\n　　');");
                    strContent.Append("body = body.replace('\\n\\n','');");
                    strContent.Append("document.getElementById('thebody').value='\\n'+body;");
                    strContent.Append("}");

                    strContent.Append("function format2()");
                    strContent.Append("{");
                    // format2 collapses newlines the same way, then puts two spaces before every
                    // line break without adding indents.
                    strContent.Append("        var body = '\\n'+document.getElementById('thebody').value;");
                    strContent.Append("        body = body.replace(/ |　/ig,'');");
                    strContent.Append("        body = body.replace(/\\r\\n/ig,'\\n');");
                    strContent.Append("        body = body.replace(/\\n\\n/ig,'\\n');");
                    strContent.Append("        body = body.replace(/\\n\\n/ig,'\\n');");
                    strContent.Append("        body = body.replace(/\\n\\n/ig,'\\n');");
                    strContent.Append("        body = body.replace(/\\n\\n/ig,'\\n');");
                    strContent.Append("        body = body.replace(/\\n/ig,'  \\n');");
                    strContent.Append("        body = body.replace('\\n\\n','\\n');");
                    strContent.Append("        document.getElementById('thebody').value=body;");
                    strContent.Append("}");
                    //复制代码
                    strContent.Append("function copy(ob){");
                    // copy and paste select a field's text and run execCommand through
                    // createTextRange on the element that findObj returns.
                    strContent.Append("var obj=findObj(ob); if (obj) { ");
                    strContent.Append("obj.select();js=obj.createTextRange();js.execCommand('Copy');}");
                    strContent.Append("}");
                    strContent.Append("function paste(ob) {");
                    strContent.Append("	var obj=findObj(ob); if (obj) { ");
                    strContent.Append("	obj.select();js=obj.createTextRange();js.execCommand('Paste');}");
                    strContent.Append("}");

                    strContent.Append("</script>");
                    strContent.Append("</td><td width=\"10\"></td></tr>\n");
                }
                #endregion
                #region 提交按钮
                // The hidden fields send this form to addok with the column, return source, id and
                // HTML mode. The save reads CallalorHtml from here for non-page modes.
                strContent.Append("<tr><td width=\"10\"></td><td  colspan=\"2\">\n");
                strContent.Append("" + HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "antjk", "") + "");
                strContent.Append("" + HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs) + "");
                strContent.Append("" + HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest));
                strContent.Append("" + HdhStruct.BtnSubHide("CallalorType", "addok"));
                strContent.Append("" + HdhStruct.BtnSubHide("CallalorId", Fdlr.CallalorId) + "");
                strContent.Append("" + HdhStruct.BtnSubHide("CallalorHtml", Fdlr.CallalorHtml));
                strContent.Append("</td><td width=\"10\"></td></tr>\n");
                strContent.Append("</table>\n");
                strContent.Append("</form>\n");
                #endregion
                #region 腾讯地图获取坐标
                // The fixed, initially hidden overlay loads QqMapSearch.aspx in an iframe. Its
                // buttons call DrvHdhGetContent to take the chosen coordinates and
                // DrvHdhCloContent to close it.
                strContent.Append(@"
                        <div id='DrvHdhIframe'>
                          <br><br>
                          <iframe id='DrvHdhGetIframe' name='DrvHdhGetIframe' style='width:100%;max-width:1263px;height:430px;' src='QqMapSearch.aspx' frameborder='0' scrolling='no'></iframe><br />
                          <input type='button' value='选定此坐标' onclick='DrvHdhGetContent()'>
                          <input type='button' value='放弃关闭' onclick='DrvHdhCloContent()'>
                        </div>
                        <style type='text/css'>
                            html {
                            width: 100% !important;
                            max-height: 100% !important;
                            height: 100% !important;
                            }
                            #DrvHdhIframe {
                            position: fixed;
                            top: 0px !important;
                            left: 0px;
                            width: 100% !important;
                            height: 100% !important;
                            display: none;
                            background: #fff;
                            opacity: 0.95;
                            text-align: center !important;
                            z-index: 99999;
                            }
                        </style>
                    ");
                #endregion
            }

            // Screen handlers return their built HTML. Action handlers append nothing, so after
            // them the result is an empty string.
            return strContent.ToString();
        }
    }
}
