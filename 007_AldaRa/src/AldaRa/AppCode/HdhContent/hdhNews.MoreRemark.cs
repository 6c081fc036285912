/*
 * Manages the extra description rows of one article. It first checks that the article exists, then
 * applies a posted "save" or "del", then renders the rows sorted by CallalorPl with an edit form
 * below them. All queries bind values as @p0, @p1… in argument order. The form posts back to this
 * same method with hidden CallalorType=save and both ids, so one call both handles a submission
 * and redraws the page.
 */
using System.Data;
using System.Text;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa;

namespace AldaRa.AppCode.HdhContent
{
    public partial class hdhNews
    {
        /// <summary>
        /// 多说明 (the list's 多媒体 button): the extra description rows of one article, kept in
        /// CallalorZjLr with CallalorWz = the article id and shown by the {garlevex:prodetail} label
        /// (title CallalorBt, text CallalorLr, video address CallalorMs, map point CallalorWzzb,
        /// address CallalorXxdz, order CallalorPl). Lists the rows with an add/edit form;
        /// CallalorType "save" and "del" change them.
        /// </summary>
        public string MoreRemark(string CallalorAllCs, string CallalorKenbest)
        {
            // Normalised to a number string before it is echoed back in a hidden field.
            CallalorAllCs = AldaRaFun.AldaRaGetNum(CallalorAllCs).ToString();
            int WzId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
            // ZjId selects the row being edited; 0 means a new row, so the form starts blank and
            // saving inserts.
            int ZjId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZjId"));
            // Url is the base link for this article's page and is used for the result messages,
            // the add button and each row's edit and delete links.
            string Url = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&" + AllVar.HdhVarZblm + "=" + HttpUtility.UrlEncode(CallalorKenbest) + "&CallalorId=" + WzId;
            string Table = AllVar.SjkQz() + "CallalorZjLr";
            // The article id must match a CallalorWzLr row; otherwise the Error_Jlbcz message is
            // shown through FunHistoryBack.
            if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=@p0", WzId) == 0)
            {
                AldaRaFun.FunHistoryBack(new BeltedorAllCw().Error_Jlbcz);
            }
            switch (AldaRaFun.AldaRaRequest("CallalorType"))
            {
                case "save":
                    HdhAdminMain.AdminIsDemo();
                    // The order of Values fixes the parameter mapping: @p0 to @p5 are the fields,
                    // with CallalorPl converted to a number. Update uses @p6 = WzId and @p7 = ZjId
                    // in its where clause, while insert passes only the first seven so that @p6
                    // becomes CallalorWz.
                    object[] Values = { AldaRaFun.AldaRaRequest("CallalorBt"), AldaRaFun.AldaRaRequest("CallalorLr"), AldaRaFun.AldaRaRequest("CallalorMs"),
                        AldaRaFun.AldaRaRequest("CallalorWzzb"), AldaRaFun.AldaRaRequest("CallalorXxdz"), AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorPl")), WzId, ZjId };
                    if (ZjId > 0)
                    {
                        // Matching on both CallalorWz and CallalorId keeps an edit from touching a
                        // row that belongs to another article.
                        AldaRaData.ExecuteCmd("update " + Table + " set CallalorBt=@p0,CallalorLr=@p1,CallalorMs=@p2,CallalorWzzb=@p3,CallalorXxdz=@p4,CallalorPl=@p5 where CallalorWz=@p6 and CallalorId=@p7", Values);
                    }
                    else
                    {
                        AldaRaData.ExecuteCmd("insert into " + Table + "(CallalorBt,CallalorLr,CallalorMs,CallalorWzzb,CallalorXxdz,CallalorPl,CallalorWz) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)", Values[0], Values[1], Values[2], Values[3], Values[4], Values[5], Values[6]);
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, Url);
                    break;
                case "del":
                    HdhAdminMain.AdminIsDemo();
                    // The delete is keyed the same way, on both the article id and the row id.
                    AldaRaData.ExecuteCmd("delete from " + Table + " where CallalorWz=@p0 and CallalorId=@p1", WzId, ZjId);
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Cgscjl, Url);
                    break;
            }
            StringBuilder Str = new StringBuilder();
            Str.Append(HdhStruct.AdminRightTop(BeltedorSetAn.An_Dmt));
            Str.Append(HdhStruct.AdminRightL());
            Str.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Fh, AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan", "auto", ""));
            // The add button links to Url without CallalorZjId, which reopens the page with a
            // blank form.
            Str.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Tj, Url, "xan_red", "auto", ""));
            Str.Append(HdhStruct.AdminRightR());
            Str.Append(HdhStruct.AdminRightFot());
            // Defaults for the blank form; they are replaced only if a listed row matches ZjId.
            string Bt = "", Lr = "", Ms = "", Wzzb = "", Xxdz = "", Pl = "0";
            Str.Append("<table border=\"0\" width=\"100%\" cellspacing=\"0\" class=\"lb\">\n");
            Str.Append("<tr class='bjsls'><td width=\"10\"></td><td><b>标题</b></td><td><b>视频地址</b></td><td width=\"60\"><b>排序</b></td><td width=\"120\"><b>操作</b></td></tr>\n");
            using (DataTable Dt = AldaRaData.GetDataTable("select CallalorId,CallalorBt,CallalorLr,CallalorMs,CallalorWzzb,CallalorXxdz,CallalorPl from " + Table + " where CallalorWz=@p0 order by CallalorPl asc", WzId))
            {
                foreach (DataRow Dr in Dt.Rows)
                {
                    string Id = Dr["CallalorId"].ToString();
                    // Prefill happens while listing. If ZjId matches no row of this article, the
                    // form stays blank but still posts that ZjId, so saving runs an update that
                    // changes no row.
                    if (Id == ZjId.ToString())
                    {
                        Bt = Dr["CallalorBt"].ToString(); Lr = Dr["CallalorLr"].ToString(); Ms = Dr["CallalorMs"].ToString();
                        Wzzb = Dr["CallalorWzzb"].ToString(); Xxdz = Dr["CallalorXxdz"].ToString(); Pl = Dr["CallalorPl"].ToString();
                    }
                    // Title and video address are HTML-encoded for display; the order number is
                    // written as read.
                    Str.Append("<tr><td></td><td>" + HttpUtility.HtmlEncode(Dr["CallalorBt"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(Dr["CallalorMs"].ToString()) + "</td><td>" + Dr["CallalorPl"] + "</td><td>");
                    Str.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, Url + "&CallalorZjId=" + Id, "anblue", "auto", ""));
                    // The delete link uses the Tsxx_Qdsccjl message and carries CallalorType=del
                    // with the row id.
                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, Url + "&CallalorType=del&CallalorZjId=" + Id, "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                    Str.Append("</td></tr>\n");
                }
            }
            Str.Append("</table>\n");
            Str.Append("<form action=\"?action=ok\" method=\"post\">\n<table border=\"0\" width=\"100%\" cellspacing=\"0\" class=\"lb\">\n");
            Str.Append("<tr><td width=\"10\"></td><td width=\"100\"><b>标题：</b></td><td>" + HdhStruct.BtnSubList("CallalorBt", HttpUtility.HtmlAttributeEncode(Bt), "text", "dsrk", "") + "</td></tr>\n");
            Str.Append("<tr><td></td><td><b>视频地址：</b></td><td>" + HdhStruct.BtnSubList("CallalorMs", HttpUtility.HtmlAttributeEncode(Ms), "text", "dsrk", "") + "</td></tr>\n");
            Str.Append("<tr><td></td><td><b>位置坐标：</b></td><td>" + HdhStruct.BtnSubList("CallalorWzzb", HttpUtility.HtmlAttributeEncode(Wzzb), "text", "dsrk", "") + "</td></tr>\n");
            Str.Append("<tr><td></td><td><b>详细地址：</b></td><td>" + HdhStruct.BtnSubList("CallalorXxdz", HttpUtility.HtmlAttributeEncode(Xxdz), "text", "dsrk", "") + "</td></tr>\n");
            Str.Append("<tr><td></td><td><b>排序：</b></td><td>" + HdhStruct.BtnSubList("CallalorPl", Pl, "text", "dsrk", "") + "</td></tr>\n");
            // The body text is HTML-encoded inside the textarea so stored markup shows as text.
            Str.Append("<tr><td></td><td valign=\"top\"><b>详情内容：</b></td><td><textarea name=\"CallalorLr\" style=\"width:90%;height:160px\">" + HttpUtility.HtmlEncode(Lr) + "</textarea></td></tr>\n");
            Str.Append("<tr><td></td><td></td><td>" + HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", ""));
            Str.Append(HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs) + HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest));
            // These hidden fields bring the request back here as a save, with CallalorZjId
            // deciding between update and insert.
            Str.Append(HdhStruct.BtnSubHide("CallalorType", "save") + HdhStruct.BtnSubHide("CallalorId", WzId.ToString()) + HdhStruct.BtnSubHide("CallalorZjId", ZjId.ToString()));
            Str.Append("</td></tr>\n</table>\n</form>\n");
            return Str.ToString();
        }
    }
}
