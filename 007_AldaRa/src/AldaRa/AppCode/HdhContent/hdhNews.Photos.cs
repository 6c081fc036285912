/*
 * Builds the admin HTML for the photos of one photo-news article, whose id arrives as the
 * CallalorIdh request value, and carries out the actions that page posts back. NewsPhotoesCenter
 * reads CallalorType and either deletes one photo (szl), saves an upload and caption (aok),
 * renders the add/edit form (add), bulk-deletes checked rows (donfordoallchoice), swaps a photo's
 * CallalorPl order value with its neighbour (upp, dnn), or by default renders a paged list. Every
 * branch appends to one StringBuilder after a shared header. Every link and form carries strx, so
 * the next request comes back to the same article.
 */
using System;
using System.Linq;
using System.Web;
using TalraRa;
using FennoNor;
using AldaRaSub;

namespace AldaRa.AppCode.HdhContent
{
    /// <summary>
    /// beltedorNews 的摘要说明
    /// 组图新闻管理中心
    /// 组图新闻内容发布管理中心
    /// </summary>
    public partial class hdhNews : IhdhNews
    {
        //组图新闻内容结构体
        AldaRa.AppCode.AppStruct.FieldCallalorWzlr Fdlr = new AldaRa.AppCode.AppStruct.FieldCallalorWzlr();
        //组图新闻ID结构体
        AldaRa.AppCode.AppStruct.FieldCallalorBeltedor Fdh = new AldaRa.AppCode.AppStruct.FieldCallalorBeltedor();

        /// <summary>
        /// 组图内容管理中心
        /// </summary>
        /// <returns>string</returns>
        public string NewsPhotoesCenter(string CallalorAllCs, string CallalorKenbest)
        {
            // beltedorAllCw supplies the error texts and beltedorAllXm the label texts used in the
            // HTML and messages below.
            BeltedorAllCw beltedorAllCw = new BeltedorAllCw();
            BeltedorSetXm beltedorAllXm = new BeltedorSetXm();
            HdhAdminPub beltedorAdminPub = new HdhAdminPub();
            HdhAdminMain beltedorAdminMain = new HdhAdminMain();

            //创建HTML字符串
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            AldaRa.AppCode.AppSys.GetControl cyy = new AldaRa.AppCode.AppSys.GetControl();

            string sqlx = "";
            string SqlWhere = "";
            string strx = "";
            string CallalorWz = "";
            string CallalorClearweb = "";
            string CallalorTm = "";
            string CallalorTp = "";
            string CallalorPl = "";
            string CallalorId = "";
            string CallalorTmx = "";
            string CallalorCount = "";
            string CallalorChoice = "";
            string beltedorUrl = "";

            string CallalorZlb = "-1";
            // AldaRaGetNum turns the raw request text into an int, and only its ToString form is
            // kept, so CallalorZlb holds a number here; the bulk branch later overwrites it with
            // the raw request text.
            int CallalorZlbx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));

            string CurrentAdminCs = "";
            string AldaRaSqlTop2 = "";
            int Counts, i;
            string beltedorId;
            int PageSize;
            int CurrentPage;
            string DelChoice;
            int PageCount;

            //组图新闻类别重新赋值，不受类别URL参数的影响
            CallalorZlb = CallalorZlbx.ToString();
            //当前登录管理员信息及管理权限
            CurrentAdminCs = AldaRaFun.FunGetSesVal(AllVar.AdminName);

            //初始化后台管理员控制参数变量
            CallalorTp = "";
            CallalorTm = "";
            CallalorClearweb = string.Empty;

            //获取并检查对象及系统参数
            cyy.getCsYn();

            //得到当前管理员的管理权限
            BeltedorGetFun.FunGetAdminQx();

            //初始化变量
            Counts = 0;
            // Twenty rows per page; the list branch sets the same value again before computing
            // pages.
            PageSize = 20;
            PageCount = 0;
            //接收基本参数
            int XxIdz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("XxId"));
            // beltedorId starts as the XxId number; the list loop later overwrites it with each
            // row's CallalorId.
            beltedorId = XxIdz.ToString();
            // beltedorUrl is the raw CallalorIdh value, the id of the parent article in
            // CallalorWzLr; the photo rows in CallalorZjLb point to it through their CallalorWz
            // column.
            beltedorUrl = AldaRaFun.AldaRaRequest("CallalorIdh");

            // strx is the query string that every button, message and pager link returns to, so
            // the article id and both method arguments survive each round trip; e.g.
            // CallalorAllCs=a, CallalorKenbest=b and CallalorIdh=7 give
            // ?CallalorAllCs=a&CallalorKenbest=b&CallalorIdh=7.
            strx = "?CallalorAllCs=" + CallalorAllCs + "&CallalorKenbest=" + CallalorKenbest + "&CallalorIdh=" + beltedorUrl;

            //获取组图新闻内容的标题信息
            sqlx = "select CallalorMc From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + AldaRaFun.AldaRaGetNum(beltedorUrl);
            String CallalorWzMc = AldaRaData.GetFieldValue(sqlx, "CallalorMc");

            int CallalorZlbxx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));
            CallalorZlb = CallalorZlbxx.ToString();

            HdhGetSub.SubIsNumeric(beltedorUrl, beltedorAllCw.Error_Czcw);

            #region >>组图新闻内容管理权限

            // Shared header, emitted before the switch so every action shows it: the title, then a
            // button area with a link back to the list (strx) and an add link (strx plus
            // CallalorType=add), then the footer.
            sb.Append(HdhStruct.AdminRightTop(CallalorWzMc + beltedorAllXm.Yjglzx));


            sb.Append(HdhStruct.AdminRightL());

            sb.Append(HdhStruct.FunAnBackHrefCss(beltedorAllXm.Yjgl, strx, "xan_red", "auto", ""));
            sb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Up, strx + "&CallalorType=add", "xan_red", "auto", ""));

            sb.Append(HdhStruct.AdminRightR());

            sb.Append(HdhStruct.AdminRightFot());

            #endregion

            #region >>组图新闻内容的增删改管理

            // CallalorType selects the action; a missing or unknown value falls through to
            // default, the paged list.
            string AldaRaType = AldaRaFun.AldaRaRequest("CallalorType");
            switch (AldaRaType)
            {
                case "szl":
                    {
                        #region >>删除组图新闻内容

                        // Each branch that writes to the database or deletes files (szl, aok,
                        // donfordoallchoice, upp, dnn) calls AdminIsDemo first; the add form and
                        // the list do not.
                        HdhAdminMain.AdminIsDemo();

                        int CallalorIdhIdx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorIdh"));
                        beltedorUrl = CallalorIdhIdx.ToString();

                        int CallalorIdx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));



                        // The stored CallalorTp path goes to DoDeleteFile only when a row with
                        // this id exists, so an id with no row passes no path on; the row delete
                        // below runs in both cases and then matches nothing.
                        sqlx = "select count(CallalorTp) from " + AllVar.SjkQz() + "CallalorZjLb where CallalorId=" + CallalorIdx;
                        if (AldaRaData.CountCmd(sqlx) > 0)
                        {
                            AldaRaSqlTop2 = "select CallalorTp from " + AllVar.SjkQz() + "CallalorZjLb where CallalorId=" + CallalorIdx;
                            CallalorTp = AldaRaData.GetFieldValue(AldaRaSqlTop2, "CallalorTp");
                            HdhGetSub.DoDeleteFile(CallalorTp);
                        }
                        sqlx = "delete from " + AllVar.SjkQz() + "CallalorZjlb Where CallalorId=" + CallalorIdx;
                        AldaRaData.ExecuteCmd(sqlx);
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strx);
                        #endregion
                    }
                    break;
                case "aok":
                    {
                        #region >>保存组图新闻内容

                        HdhAdminMain.AdminIsDemo();

                        int CallalorIdhIdx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorIdh"));
                        beltedorUrl = CallalorIdhIdx.ToString();

                        int CallalorIdx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
                        // The caption is read through AldaRaRequestSubStr with a limit of 20, then
                        // single quotes are doubled so a caption such as it's stays one SQL string
                        // literal in the insert or update.
                        CallalorTm = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 20);
                        string CallalorTmSql = (CallalorTm ?? "").Replace("'", "''");

                        // CallalorId 0 means a new photo for this article; any other value edits
                        // that existing row.
                        if (CallalorIdx == 0)
                        {
                            // The upload helper returns a path that begins with UpWj_Djml;
                            // removing that prefix stores the path relative to it, and the img
                            // tags in the form and the list rebuild the full path by putting
                            // UpWj_Djml back in front.
                            CallalorTp = HdhUpFile.upfileadd("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, BeltedorUpWj.UpWj_Tpwj, BeltedorUpWj.UpWj_Tpdx, 0).Replace(BeltedorUpWj.UpWj_Djml, "");

                            // New photos go to the end of the article's order: CallalorPl is 0 for
                            // its first photo, otherwise the current largest value plus one; e.g.
                            // existing values 0, 1 and 4 give 5.
                            sqlx = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorZjLb Where CallalorWz=" + beltedorUrl;

                            if (AldaRaData.CountCmd(sqlx) == 0)
                            {
                                CallalorPl = "0";
                            }
                            else
                            {
                                sqlx = "select top 1  CallalorPl from " + AllVar.SjkQz() + "CallalorZjlb Where CallalorWz=" + beltedorUrl + " Order by CallalorPl Desc";
                                CallalorPl = AldaRaData.GetFieldValue(sqlx, "CallalorPl");
                                // Convert.ToInt32 needs the stored CallalorPl to be numeric text,
                                // otherwise it throws a FormatException.
                                int CallalorPlTemp = Convert.ToInt32(CallalorPl) + 1;

                                CallalorPl = CallalorPlTemp.ToString();
                            }

                            // A returned path of five characters or fewer counts as no upload, and
                            // FunHistoryBack is called with a prompt to choose an image instead of
                            // building the insert.
                            if (CallalorTp.Trim().Length > 5)
                            {
                                sqlx = "insert into " + AllVar.SjkQz() + "CallalorZjLb(CallalorWz,CallalorTp,CallalorTm,CallalorPl) values(" + beltedorUrl + ",'" + CallalorTp + "','" + CallalorTmSql + "'," + CallalorPl + ")";
                            }
                            else
                            {
                                AldaRaFun.FunHistoryBack("请选择要上传的图片！");
                            }
                        }
                        else
                        {
                            AldaRaSqlTop2 = "select CallalorTp from " + AllVar.SjkQz() + "CallalorZjlb where CallalorId=" + CallalorIdx;
                            CallalorTp = HdhUpFile.upfileadd("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, BeltedorUpWj.UpWj_Tpwj, BeltedorUpWj.UpWj_Tpdx, 0).Replace(BeltedorUpWj.UpWj_Djml, "");
                            sqlx = "update " + AllVar.SjkQz() + "CallalorZjlb set CallalorTm='" + CallalorTmSql + "' ";
                            // On an edit the old path is read and passed to DoDeleteFile, and
                            // CallalorTp replaced, only when a new upload came back; a
                            // caption-only edit keeps the current image and file.
                            if (CallalorTp.Trim().Length > 5)
                            {
                                CallalorTmx = AldaRaData.GetFieldValue(AldaRaSqlTop2, "CallalorTp");
                                HdhGetSub.DoDeleteFile(CallalorTmx);
                                sqlx += ",CallalorTp='" + CallalorTp + "' ";
                            }

                            // The WHERE also requires CallalorWz to equal the posted article id,
                            // so the update changes nothing when CallalorId belongs to a different
                            // article.
                            sqlx += " where CallalorId=" + CallalorIdx + " And CallalorWz=" + CallalorIdhIdx;
                        }

                        AldaRaData.ExecuteCmd(sqlx);
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strx);

                        #endregion
                    }
                    break;
                case "add":
                    {
                        // With CallalorId above 0 the form edits that row and first shows its
                        // current image; with 0 it is an empty upload form with no caption.
                        int CallalorIdx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));

                        sb.Append("<table class=\"lb\" cellspacing=\"0\">\n");
                        // multipart/form-data is required for the CallalorWj file input to be
                        // posted with the form.
                        sb.Append("<form action=\"?action=ok\" method=\"post\"  enctype=\"multipart/form-data\" onsubmit='addlr()'>\n");
                        if (CallalorIdx > 0)
                        {
                            // The same select is run twice, once for each column it reads.
                            sqlx = "select CallalorTp,CallalorTm From " + AllVar.SjkQz() + "CallalorZjlb Where CallalorId=" + CallalorIdx;
                            CallalorTp = AldaRaData.GetFieldValue(sqlx, "CallalorTp");
                            CallalorTm = AldaRaData.GetFieldValue(sqlx, "CallalorTm");

                            sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + beltedorAllXm.Ytp + "：</b></td><td align=\"left\"><img src=" + BeltedorUpWj.UpWj_Djml + CallalorTp + " style=\"width:80%\" /></td><td width=\"10\"></td></tr>\n");
                        }

                        sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + beltedorAllXm.Xtp + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk", "") + "</td><td width=\"10\"></td></tr>\n");
                        sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + beltedorAllXm.Btmc + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorMc", CallalorTm, "text", "dsrk", "") + "</td><td width=\"10\"></td></tr>\n");

                        sb.Append("<tr><td width=\"10\"></td><td colspan=\"2\">\n");
                        sb.Append(HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", ""));
                        // The hidden fields post CallalorType=aok with the article id and this
                        // photo's id, so submitting lands in the save branch with the same ids;
                        // CallalorKenbest goes under the field name held in AllVar.HdhVarZblm.
                        sb.Append(HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs));
                        sb.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest));
                        sb.Append(HdhStruct.BtnSubHide("CallalorType", "aok"));
                        sb.Append(HdhStruct.BtnSubHide("CallalorIdh", beltedorUrl));
                        sb.Append(HdhStruct.BtnSubHide("CallalorId", CallalorIdx.ToString()));
                        sb.Append("</td><td width=\"10\"></td></tr>\n");
                        sb.Append("");
                        sb.Append("</form>\n");
                        sb.Append("</table>\n");
                    }
                    break;
                case "donfordoallchoice":
                    {
                        #region >>组图内容批处理操作

                        HdhAdminMain.AdminIsDemo();

                        // i1 stays 0 unless DoChoice is delerecord, and the loop only runs while
                        // i1 is above 0, so any other choice deletes nothing.
                        int i1 = 0;
                        CallalorCount = AldaRaFun.AldaRaRequest("CallalorCount");
                        CallalorChoice = AldaRaFun.AldaRaRequest("DoChoice");
                        CallalorZlb = AldaRaFun.AldaRaRequest("CallalorZlb");

                        switch (CallalorChoice)
                        {
                            case "delerecord":
                                {
                                    i1 = 1;
                                }
                                break;
                            default:
                                AldaRaFun.FunTsxx(beltedorAllCw.Error_Czcwqxzyczdxx, strx);
                                break;
                        }

                        // CallalorCount is the number of checkbox rows the list rendered; the loop
                        // reads CallalorDoRecord1 through CallalorDoRecordN, and unchecked boxes
                        // are absent from a posted form, so any value AldaRaGetNum turns into 0 is
                        // skipped. E.g. CallalorCount 3 with boxes 1 and 3 checked deletes two
                        // rows.
                        while (i1 > 0 && i1 <= Convert.ToInt16(CallalorCount))
                        {
                            DelChoice = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i1)).ToString();
                            if (DelChoice != "0")
                            {
                                sqlx = "select CallalorTp from " + AllVar.SjkQz() + "CallalorZjlb where CallalorId=" + DelChoice;
                                CallalorTp = AldaRaData.GetFieldValue(sqlx, "CallalorTp");

                                // Only a path longer than five characters is passed to
                                // DoDeleteFile, the same length test the save branch uses to
                                // decide whether an upload happened.
                                if (CallalorTp.Trim().Length > 5)
                                {
                                    HdhGetSub.DoDeleteFile(CallalorTp);
                                }

                                sqlx = "delete from " + AllVar.SjkQz() + "CallalorZjlb where CallalorId=" + DelChoice;
                                AldaRaData.ExecuteCmd(sqlx);
                            }
                            i1 = i1 + 1;
                        }

                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strx);
                        #endregion
                    }
                    break;
                case "upp":
                    {
                        HdhAdminMain.AdminIsDemo();

                        // upp moves a photo one place earlier: it finds the row of the same
                        // article with the next lower CallalorPl and swaps the two values.
                        CallalorId = AldaRaFun.AldaRaRequest("CallalorId");

                        websafe.OutFeiFa(CallalorId);

                        // CallalorWz, the owning article, is taken from the stored row rather than
                        // from the request, so both rows in the swap belong to the same article.
                        sqlx = "select CallalorWz from " + AllVar.SjkQz() + "CallalorZjlb Where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorId);
                        CallalorWz = AldaRaData.GetFieldValue(sqlx, "CallalorWz");

                        int CallalorIdx = AldaRaFun.AldaRaGetNum(CallalorId);

                        sqlx = "select  count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorWz + " And CallalorId=" + CallalorIdx;

                        if (AldaRaData.CountCmd(sqlx) == 0)
                        {
                            AldaRaFun.FunHistoryBack(beltedorAllCw.Error_Czcw);
                        }
                        sqlx = "select  CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorWz + " And CallalorId=" + CallalorIdx;
                        // From here CallalorId holds this row's current CallalorPl value, not an
                        // id.
                        CallalorId = AldaRaData.GetFieldValue(sqlx, "CallalorPl");

                        // No row with a smaller CallalorPl means the photo is already first, and
                        // only the success message is shown.
                        sqlx = "select  count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorWz + " And CallalorPl<" + CallalorId;
                        if (AldaRaData.CountCmd(sqlx) > 0)
                        {
                            // Swap example: this row has CallalorPl 4 and the nearest lower row,
                            // id 9, has 2; this row gets 2 and id 9 gets 4. CallalorTp and
                            // CallalorTm are reused to hold that neighbour's id and order value.
                            sqlx = "select  Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorWz + " And CallalorPl<" + CallalorId + " order by CallalorPl desc";
                            CallalorTp = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sqlx, "CallalorId")).ToString();
                            CallalorTm = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sqlx, "CallalorPl")).ToString();
                            sqlx = "update " + AllVar.SjkQz() + "CallalorZjlb Set CallalorPl=" + CallalorTm + " Where CallalorWz=" + CallalorWz + " And CallalorId=" + CallalorIdx;
                            AldaRaData.ExecuteCmd(sqlx);
                            sqlx = "update " + AllVar.SjkQz() + "CallalorZjlb Set CallalorPl=" + CallalorId + " Where CallalorWz=" + CallalorWz + " And CallalorId=" + CallalorTp;
                            AldaRaData.ExecuteCmd(sqlx);
                        }
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strx);
                    }
                    break;
                case "dnn":
                    {
                        HdhAdminMain.AdminIsDemo();

                        // dnn mirrors upp: the nearest higher CallalorPl, found in ascending
                        // order, is swapped in, moving the photo one place later; a photo with no
                        // higher value stays last.
                        CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                        sqlx = "select CallalorWz from " + AllVar.SjkQz() + "CallalorZjlb Where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorId);
                        CallalorWz = AldaRaData.GetFieldValue(sqlx, "CallalorWz");

                        websafe.OutFeiFa(CallalorId);

                        int CallalorIdx = AldaRaFun.AldaRaGetNum(CallalorId);

                        sqlx = "select  count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorWz + " And CallalorId=" + CallalorIdx;
                        if (AldaRaData.CountCmd(sqlx) == 0)
                        {
                            AldaRaFun.FunHistoryBack(beltedorAllCw.Error_Czcw);
                        }
                        sqlx = "select  CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorWz + " And CallalorId=" + CallalorIdx;
                        CallalorId = AldaRaData.GetFieldValue(sqlx, "CallalorPl");
                        sqlx = "select  count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorWz + " And CallalorPl>" + CallalorId;
                        if (AldaRaData.CountCmd(sqlx) > 0)
                        {
                            sqlx = "select  Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorWz + " And CallalorPl>" + CallalorId + " order by CallalorPl Asc";
                            CallalorTp = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sqlx, "CallalorId")).ToString();
                            CallalorTm = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sqlx, "CallalorPl")).ToString();
                            sqlx = "update " + AllVar.SjkQz() + "CallalorZjlb Set CallalorPl=" + CallalorTm + " Where CallalorWz=" + CallalorWz + " And CallalorId=" + CallalorIdx;
                            AldaRaData.ExecuteCmd(sqlx);
                            sqlx = "update " + AllVar.SjkQz() + "CallalorZjlb Set CallalorPl=" + CallalorId + " Where CallalorWz=" + CallalorWz + " And CallalorId=" + CallalorTp;
                            AldaRaData.ExecuteCmd(sqlx);
                        }
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, strx);
                    }
                    break;
                default:
                    {
                        #region >>组图新闻内容管理界面

                        // CallalorClearweb keeps the base query string that the row buttons and
                        // the pager extend.
                        CallalorClearweb = strx;
                        PageSize = 20;
                        CurrentPage = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                        // A missing or zero PageNow shows page 1.
                        if (CurrentPage == 0)
                        {
                            CurrentPage = 1;
                        }
                        SqlWhere = " where CallalorWz=" + AldaRaFun.AldaRaGetNum(beltedorUrl);

                        sqlx = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorZjlb" + SqlWhere;
                        Counts = AldaRaData.CountCmd(sqlx);
                        // Ceiling division: 45 rows at 20 per page give (44/20)+1 = 3 pages; 0
                        // rows give (-1/20)+1 = 1, because integer division truncates toward zero,
                        // so an article without photos still has one page.
                        PageCount = ((Counts - 1) / PageSize) + 1;
                        // A page number past the end is clamped to the last page.
                        if (CurrentPage > PageCount)
                        {
                            CurrentPage = PageCount;
                        }

                        // Page 1 takes the first 20 rows by CallalorPl; later pages exclude, with
                        // NOT IN, the ids of the first (page-1)*20 rows in the same order and take
                        // the next 20, e.g. page 3 skips 40 rows.
                        if (CurrentPage < 2)
                        {
                            sqlx = "select top " + PageSize + " CallalorId,CallalorTp,CallalorTm from " + AllVar.SjkQz() + "CallalorZjlb" + SqlWhere + " order by  CallalorPl Asc";
                        }
                        else
                        {
                            sqlx = "select top " + PageSize + " CallalorId,CallalorTp,CallalorTm from " + AllVar.SjkQz() + "CallalorZjlb" + SqlWhere + " And CallalorId Not In(select top " + (CurrentPage - 1) * PageSize + " CallalorId from " + AllVar.SjkQz() + "CallalorZjlb " + SqlWhere + " order by  CallalorPl Asc) order by  CallalorPl Asc";
                        }

                        sb.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
                        sb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                        sb.Append("<tr class='bjsls'><td width=10></td>\n");
                        sb.Append("<td width=\"300\" align='center'><b class='white'>" + beltedorAllXm.Btmc + "</b></td>\n");

                        sb.Append("<td width=\"200\" align='center'><b class='white'>" + beltedorAllXm.Tp + "</b></td>\n");
                        sb.Append("<td height=\"30\" align='center'><b class='white'>" + beltedorAllXm.Gl + "</b></td>\n");
                        sb.Append("</tr>\n");
                        // i counts rendered rows; it numbers the checkboxes CallalorDoRecord1 to
                        // CallalorDoRecordN and is then posted as CallalorCount, the upper bound
                        // of the bulk-delete loop.
                        i = 0;
                        using (System.Data.DataTable dt = AldaRaData.GetDataTable(sqlx))
                        {
                            foreach (System.Data.DataRow dr in dt.Rows)
                            {
                                i = i + 1;
                                beltedorId = dr[0].ToString();
                                CallalorTp = dr[1].ToString();
                                CallalorTm = dr[2].ToString();

                                sb.Append("<tr><td></td>\n");
                                // Each checkbox carries the row's CallalorId as its value, which
                                // the bulk branch deletes by.
                                sb.Append("<td align='left'><input type=checkbox name='CallalorDoRecord" + i + "' value='" + beltedorId + "' style='Border:0px;'><b class=\"blue\">\n" + CallalorTm + "</b></td>\n");
                                sb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'><img src='" + BeltedorUpWj.UpWj_Djml + CallalorTp + "' style=\"max-width:100px;max-height:80px;\" /></td>\n");
                                sb.Append("<td height=\"30\" align='center'>\n");
                                // Row buttons extend the base query string with CallalorType and
                                // this row's CallalorId: edit opens the add form, while delete, up
                                // and down go to szl, upp and dnn and each carries a prompt text
                                // argument.
                                sb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorClearweb + "&CallalorType=add&CallalorId=" + beltedorId, "anblue", "auto", ""));
                                sb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, CallalorClearweb + "&CallalorType=szl&CallalorId=" + beltedorId, "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                                sb.Append(HdhStruct.FunAnBackHrefCssTsxx("∧", CallalorClearweb + "&CallalorType=upp&CallalorId=" + beltedorId, "anblue", BeltedorSetTs.Tsxx_Xqyyw));
                                sb.Append(HdhStruct.FunAnBackHrefCssTsxx("∨", CallalorClearweb + "&CallalorType=dnn&CallalorId=" + beltedorId, "anblue", BeltedorSetTs.Tsxx_Xhyyw));

                                sb.Append("</td>\n");
                                sb.Append("</tr>\n");
                            }
                        }

                        sqlx = "";

                        sb.Append("</table>\n");

                        #region >>确认删除按钮

                        sb.Append("<div class='CallalorNoBorder'>\n");
                        // The select-all, clear and invert buttons are given the row count i so
                        // they address exactly the checkboxes rendered on this page.
                        sb.Append("<input type=button value='" + BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + i + ")' class=\"antjk\">");
                        sb.Append("<input type=button value='" + BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + i + ")' class=\"antjk\">");
                        sb.Append("<input type=button value='" + BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + i + ")' class=\"antjk\">\n");
                        sb.Append("<input type=hidden name=CallalorZlb value='" + CallalorZlb + "'>");
                        sb.Append("<input type=hidden name=CallalorAllCs value='" + CallalorAllCs + "'>\n");
                        sb.Append("<input type=hidden name=CallalorCount value='" + i + "'>\n");
                        // The only DoChoice offered is delerecord, already checked, which is the
                        // one value the bulk branch acts on.
                        sb.Append("<input type=radio checked name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorSetAn.An_Sc);
                        sb.Append("<input type=hidden name=CallalorType value='donfordoallchoice'>\n");
                        sb.Append("<input type=hidden name=CallalorKenbest value='" + CallalorKenbest + "'>\n");
                        // The article id is posted back so the bulk branch's strx still leads to
                        // this article.
                        sb.Append("<input type=hidden name=CallalorIdh value='" + beltedorUrl + "'>\n");
                        sb.Append("<input type=submit value='" + BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + BeltedorSetTs.Tsxx_Qdczcl + "');\">\n");
                        sb.Append("</div>\n");
                        sb.Append("</form>\n");
                        // Pager links are built from the total row count, page size, current page
                        // and the base query string.
                        sb.Append(BeltedorGetFun.FunGetPage(Counts, PageSize, CurrentPage, CallalorClearweb));
                        #endregion

                        #endregion
                    }
                    break;
            }


            #endregion

            //返回list页的HTML字符串
            return sb.ToString();
        }
    }
}
