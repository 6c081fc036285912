/*
 * Renders the site search page as one HTML string in Page_Load. With an empty keyword it shows a
 * logo and a search form. Otherwise it counts matching articles in CallalorWzLr, clamps the
 * requested page, fetches one page of 20 rows newest first, and renders each row as a highlighted
 * title link, an optional image, an excerpt, an address and a time, followed by a pager. Session
 * entries carry state between these steps: PageHref holds the query string the pager reuses, and
 * AdminHref holds each row's link while that row is written.
 */
using AldaRa.AppCode;
using TalraRa;
using FennoNor;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AldaRaSub;
using System.Data;

public partial class Search : System.Web.UI.Page
{
    BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();
    /// <summary>
    /// Accumulates the entire HTML document; Page_Load appends to it piece by piece, passes it to
    /// AldaRaOver at the end and then empties it.
    /// </summary>
    public string BeltedorListStr = "";
    /// <summary>
    /// Builds the whole page as one string and hands it to CallalorOver. With no keyword, only the
    /// search box is shown. Otherwise the page shows the results and the pager.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string Sql, ggjc, m;
        string zd, dlb, lb, zy, sj, yjbh, tp, url, id;
        // Rows per page; it sets both the TOP size of each query and the number of rows skipped on
        // later pages.
        int pagesize = 20;//设置分页里每页显示的条数
        int pgnumber = 1;

        BeltedorToLabel.SetDefDir();

        Session[AllVar.SesGetPcSjDir] = AllVar.SysGetPcDir;
        ggjc = AldaRaFun.AldaRaRequest("CallalorGjc");  //搜索关键词

        BeltedorListStr = "";
        BeltedorListStr = BeltedorListStr + "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\n";
        BeltedorListStr = BeltedorListStr + "<html xmlns=\"http://www.w3.org/1999/xhtml\">\n";
        BeltedorListStr = BeltedorListStr + "<head>\n";
        BeltedorListStr = BeltedorListStr + "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n";
        BeltedorListStr = BeltedorListStr + "<meta name='viewport' content='width=device-width, initial-scale=1.0, minimum-scale=1.0, maximum-scale=2.0, user-scalable=yes' />\n";
        BeltedorListStr = BeltedorListStr + "<title>搜索中心-" + AldaRaFun.FunGetSesVal(AllVar.SysWebSite) + "</title>\n";
        BeltedorListStr = BeltedorListStr + "</head>\n";

        #region css

        BeltedorListStr = BeltedorListStr + "<style type=\"text/css\">\n";
        BeltedorListStr = BeltedorListStr + "body{margin:0px;padding:0px;}\n";
        BeltedorListStr = BeltedorListStr + ".Zkj{float:left;width:100%;height:auto;}\n";

        BeltedorListStr = BeltedorListStr + ".Syk{position:relative;width:650px;height:auto;margin:10px auto;}\n";
        BeltedorListStr = BeltedorListStr + ".Syk .Xsk{float:left;width:100%;height:auto;text-align:center;margin-top:50px;}\n";
        BeltedorListStr = BeltedorListStr + ".Syk .Xsk img.logo{max-height:80px;margin-bottom:5px;}\n";
        // The 640px box fits its contents exactly: a 480px text input plus 10px margins on each
        // side, plus the 140px button.
        BeltedorListStr = BeltedorListStr + ".Syk .Srk{float:left;width:640px;height:38px;border:1px solid #B8B8B8;}\n";
        BeltedorListStr = BeltedorListStr + ".Syk .Srk .Wzk{float:left;width:480px;height:36px;margin:0px 10px;border:0px;font-size:16px;}\n";
        BeltedorListStr = BeltedorListStr + ".Syk .Srk .Tjk{float:left;width:140px;height:38px;border:0px;background:#3385FF;color:#fff;}\n";

        BeltedorListStr = BeltedorListStr + ".Nyk{float:left;width:100%;height:auto;margin:10px auto;}\n";
        BeltedorListStr = BeltedorListStr + ".Nyk .Lgk{float:left;width:auto;height:48px;text-align:center;margin:0px 5px;}\n";
        BeltedorListStr = BeltedorListStr + ".Nyk .Lgk img.logo{height:40px;}\n";
        BeltedorListStr = BeltedorListStr + ".Fgk{float:left;width:100%;height:28px;text-align:center;margin:0px;background:#efefef;border-top:1px solid #D1D1D1;}\n";
        // In the results layout the button is 138px and floats right, which leaves 2px between it
        // and the input's right margin (640 - 500 - 138).
        BeltedorListStr = BeltedorListStr + ".Nyk .Srk{float:left;width:640px;height:38px;margin-top:0px;border:1px solid #B8B8B8;}\n";
        BeltedorListStr = BeltedorListStr + ".Nyk .Srk .Wzk{float:left;width:480px;height:36px;margin:0px 10px;border:0px;font-size:16px;}\n";
        BeltedorListStr = BeltedorListStr + ".Nyk .Srk .Tjk{float:right;width:138px;height:38px;border:0px;background:#3385FF;color:#fff;margin:0px;padding:0px;}\n";

        // The 790px results column plus the 200px side column and its 1px border total 991px,
        // which fits inside the 1000px row.
        BeltedorListStr = BeltedorListStr + ".Lrk{float:left;width:1000px;height:auto;margin:10px auto 10px 120px;}\n";
        BeltedorListStr = BeltedorListStr + ".Lrk .l{float:left;width:790px;height:auto;}\n";
        BeltedorListStr = BeltedorListStr + ".Lrk .l dl{float:left;width:100%;height:20px;font-weight:normal;padding:0px;margin:0px;margin-top:10px;}\n";
        BeltedorListStr = BeltedorListStr + ".Lrk .l dl a{float:left;width:100%;height:20px;color:#0000CC;text-decoration:line;font-size:16px;}\n";
        BeltedorListStr = BeltedorListStr + ".Lrk .l dt{display:block;float:left;width:100%;height:auto;padding:0px;margin:0px;color:#333;font-size:12px;line-height:150%;padding-top:5px;}\n";
        BeltedorListStr = BeltedorListStr + ".Lrk .l dt img{float:left;max-width:100px;max-height:100px;padding:0px;margin:0px;color:#333;margin-top:-5px;}\n";
        BeltedorListStr = BeltedorListStr + ".Lrk .l dd{display:block;float:left;width:100%;height:auto;padding:0px;margin:0px;color:#578000;font-size:12px;line-height:150%;}\n";
        BeltedorListStr = BeltedorListStr + ".Lrk .l dd span{display:block;float:left;width:200px;height:20px;padding:0px;margin:0px 10px auto auto;color:#578000;font-size:12px;white-space: nowrap;text-overflow: ellipsis;overflow:hidden;}\n";
        BeltedorListStr = BeltedorListStr + ".Lrk .r{float:right;width:200px;height:500px;border-left:1px solid #efefef;}\n";

        BeltedorListStr = BeltedorListStr + ".Lrk .pagekj{font-size:12px;color:#333;}\n";
        BeltedorListStr = BeltedorListStr + ".Lrk .pagekj a{text-decoration:none;color:#333;}\n";
        BeltedorListStr = BeltedorListStr + ".Lrk .pagekj a.checked{font-weight:600;}\n";

        #endregion

        BeltedorListStr = BeltedorListStr + "</style>\n";
        BeltedorListStr = BeltedorListStr + "<body>\n";
        BeltedorListStr = BeltedorListStr + "<div class=\"Zkj\">\n";

        #region 开始输出

        // The keyword is read again here, and only this value decides which branch renders.
        ggjc = AldaRaFun.AldaRaRequest("CallalorGjc");
        // A null or empty keyword shows just the centred logo and an empty search box.
        if (string.IsNullOrEmpty(ggjc))
        {
            BeltedorListStr = BeltedorListStr + "<div class=\"Syk\">\n";
            BeltedorListStr = BeltedorListStr + "<form action=?action=ok method=\"post\">\n";
            BeltedorListStr = BeltedorListStr + "<div class=\"Xsk\">\n";
            BeltedorListStr = BeltedorListStr + "<a href=\"" + BeltedorGetFun.GetDefaultFile() + "\"><img src=\"" + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + Session[AllVar.SysPcLogo].ToString() + "\" class=\"logo\" /></a>\n";
            BeltedorListStr = BeltedorListStr + "</div>\n";
            BeltedorListStr = BeltedorListStr + "<div class=\"Srk\">\n";
            BeltedorListStr = BeltedorListStr + TalraRa.HdhStruct.BtnSubList("CallalorGjc", "", "text", "Wzk", "");
            BeltedorListStr = BeltedorListStr + TalraRa.HdhStruct.BtnSubList("CallalorTjk", "搜  索", "submit", "Tjk", "");
            BeltedorListStr = BeltedorListStr + "</div>\n";
            BeltedorListStr = BeltedorListStr + "</form>\n";
            BeltedorListStr = BeltedorListStr + "</div>\n";
        }
        else
        {
            // Every non-empty keyword goes through websafe.OutFeiFa before it is echoed back or
            // searched.
            websafe.OutFeiFa(ggjc);
            BeltedorListStr = BeltedorListStr + "<form action=?action=ok method=\"post\">\n";
            BeltedorListStr = BeltedorListStr + "<div class=\"Nyk\">\n";
            BeltedorListStr = BeltedorListStr + "<div class=\"Lgk\">\n";
            BeltedorListStr = BeltedorListStr + "<a href=\"" + BeltedorGetFun.GetDefaultFile() + "\"><img src=\"" + Session[AllVar.SysPcLogo].ToString() + "\" class=\"logo\" /></a>\n";
            BeltedorListStr = BeltedorListStr + "</div>\n";
            BeltedorListStr = BeltedorListStr + "<div class=\"Srk\">\n";
            // The box is refilled with the HTML-encoded keyword, so submitting again repeats the
            // same search.
            BeltedorListStr = BeltedorListStr + HdhStruct.BtnSubList("CallalorGjc", HttpUtility.HtmlEncode(ggjc), "text", "Wzk", "");
            BeltedorListStr = BeltedorListStr + HdhStruct.BtnSubList("CallalorTjk", "搜  索", "submit", "Tjk", "");
            BeltedorListStr = BeltedorListStr + "</div>\n";
            BeltedorListStr = BeltedorListStr + "</div>\n";
            BeltedorListStr = BeltedorListStr + "</form>\n";

            BeltedorListStr = BeltedorListStr + "<div class=\"Fgk\">\n";
            BeltedorListStr = BeltedorListStr + "</div>\n";

            int realcount = 0;
            // The pager builds its page links from this query string; HttpUtility.UrlEncode turns
            // a keyword such as a b into ?CallalorGjc=a+b.
            Session[AllVar.PageHref] = "?CallalorGjc=" + HttpUtility.UrlEncode(ggjc);  //用于分页使用

            // A PageNow result of 0 becomes page 1; any value below 2 also takes the first-page
            // query further down.
            pgnumber = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
            if (pgnumber == 0)
            {
                pgnumber = 1;
            }

            //开始从这里搜索
            string sqlgjc = ggjc.Replace("'", "''");
            // Matches rows whose CallalorMc or CallalorGjc contains the term anywhere. Single
            // quotes were doubled just above so the term stays inside the quoted patterns; for
            // example, O'Neil becomes O''Neil. AllVar.DVarSpace comes first because m is appended
            // directly after a table name.
            m = AllVar.DVarSpace + "where (CallalorMc Like '%" + sqlgjc + "%' Or CallalorGjc like '%" + sqlgjc + "%')";

            Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + m;
            // The total is counted before paging and is used both to clamp the page and by the
            // pager.
            realcount = AldaRaData.CountCmd(Sql);

            // Integer division rounds up to whole pages: 45 rows give 44/20+1 = 3 pages, 40 rows
            // give 2, and 0 rows give -1/20+1 = 1, because C# truncates toward zero.
            int totalPage = (realcount - 1) / pagesize + 1;
            // A page past the end shows the last page, so PageNow=9 with 3 pages renders page 3.
            if (pgnumber > totalPage)
                pgnumber = totalPage;
            // Page 1 is a plain TOP query, ordered by CallalorSj descending.
            if (pgnumber < 2)
            {
                Sql = "select top " + pagesize + " CallalorId,CallalorMc";
                Sql = Sql + ",CallalorDlb,CallalorLb,CallalorZy,CallalorSj";
                // Fetches the parent category's CallalorLb as CallalorYjbh, which is used to build
                // the article link.
                Sql = Sql + ",(select CallalorLb From " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + AllVar.SjkQz() + "CallalorWzLr.CallalorDlb) As CallalorYjbh";
                Sql = Sql + ",CallalorTp,CallalorUrl from " + AllVar.SjkQz();
                Sql = Sql + "CallalorWzLr" + m + " order by  CallalorSj Desc";
            }
            else
            {
                Sql = "select top " + pagesize + " CallalorId,CallalorMc";
                Sql = Sql + ",CallalorDlb,CallalorLb,CallalorZy,CallalorSj";
                Sql = Sql + ",(select CallalorLb From " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + AllVar.SjkQz() + "CallalorWzLr.CallalorDlb) As CallalorYjbh";
                Sql = Sql + ",CallalorTp,CallalorUrl from " + AllVar.SjkQz();
                // Later pages exclude the ids of the first (pgnumber-1)*pagesize rows under the
                // same filter and order, then take the next TOP rows; page 3 skips 40 ids and
                // shows rows 41 to 60.
                Sql = Sql + "CallalorWzLr" + m + " And CallalorId Not In";
                Sql = Sql + "(select top " + ((pgnumber - 1) * pagesize).ToString() + " CallalorId from " + AllVar.SjkQz();
                Sql = Sql + "CallalorWzLr " + m + " order by  CallalorSj Desc)";
                Sql = Sql + " order by  CallalorSj Desc";
            }
            BeltedorListStr = BeltedorListStr + "<div class=\"Lrk\">\n";
            BeltedorListStr = BeltedorListStr + "<div class=\"l\">\n";

            int i = 0;

            // The DataTable is disposed when the row loop ends.
            using (DataTable dt = AldaRaData.GetDataTable(Sql))
            {
                foreach (DataRow d in dt.Rows)
                {
                    i++;
                    // Columns are read by position, so this order must match the select list: id,
                    // title, category, subcategory, excerpt, time, parent category, image, URL.
                    id = d[0].ToString();
                    zd = d[1].ToString();
                    dlb = d[2].ToString();
                    lb = d[3].ToString();
                    zy = d[4].ToString();
                    sj = d[5].ToString();
                    yjbh = d[6].ToString();
                    tp = d[7].ToString();
                    url = d[8].ToString();
                    // string.Replace is ordinal and case-sensitive, so only exact-case occurrences
                    // are wrapped in red; a row matched only through CallalorGjc shows no
                    // highlight in its title.
                    zd = zd.Replace(ggjc, "<font color=\"#f00\">" + HttpUtility.HtmlEncode(ggjc) + "</font>");
                    zy = zy.Replace(ggjc, "<font color=\"#f00\">" + HttpUtility.HtmlEncode(ggjc) + "</font>");
                    // A stored URL longer than 10 characters is used as the link unchanged.
                    // Shorter ones get an internal link; for parent 1, category 5, subcategory 12
                    // and id 300, the string passed to SetUrlValue ends in
                    // ?Dyj=1&Dej=5&Dsj=12&Did=300.
                    if (url.Length > 10)
                    {
                        Session[AllVar.AdminHref] = url;
                    }
                    else
                    {
                        Session[AllVar.AdminHref] = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dyj=" + yjbh + "&Dej=" + dlb + "&Dsj=" + lb + "&Did=" + id, "");
                    }
                    BeltedorListStr = BeltedorListStr + "<dl>\n";
                    // The link is read from AdminHref, which is overwritten for each row just
                    // above, so that assignment must come before this line and the address line
                    // below.
                    BeltedorListStr = BeltedorListStr + "<a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "\" target=\"_blank\">\n" + zd + "</a>\n";
                    BeltedorListStr = BeltedorListStr + "</dl>\n";

                    BeltedorListStr = BeltedorListStr + "<dt>\n";
                    // An image is shown only when its trimmed path is longer than 10 characters,
                    // and the path is prefixed with SysDirSave.
                    if (tp.Trim().Length > 10)
                    {
                        BeltedorListStr = BeltedorListStr + "<img src=" + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + tp + " />";
                    }
                    BeltedorListStr = BeltedorListStr + zy;
                    BeltedorListStr = BeltedorListStr + "</dt>\n";

                    BeltedorListStr = BeltedorListStr + "<dd>\n";
                    BeltedorListStr = BeltedorListStr + "<span>" + AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym).Replace("http://","").ToLower() + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "</span>";
                    BeltedorListStr = BeltedorListStr + "<span>" + sj + "</span>";
                    BeltedorListStr = BeltedorListStr + "</dd>\n";
                }
            }
            Sql = "";
            BeltedorListStr = BeltedorListStr + "</div>\n";
            BeltedorListStr = BeltedorListStr + "<div class=\"r\">\n";

            BeltedorListStr = BeltedorListStr + "</div>\n";
            BeltedorListStr = BeltedorListStr + "</div>\n";

            BeltedorListStr = BeltedorListStr + "<div class=\"Lrk\">\n";
            //输出页面信息
            BeltedorListStr = BeltedorListStr + BeltedorGetFun.FunGetPage(realcount, pagesize, pgnumber, AldaRaFun.FunGetSesVal(AllVar.PageHref));
            BeltedorListStr = BeltedorListStr + "</div>\n";
        }

        #endregion

        BeltedorListStr = BeltedorListStr + "</div>\n";//总框

        BeltedorListStr = BeltedorListStr + "</body>\n";
        BeltedorListStr = BeltedorListStr + "</html>\n";

        //正式输出
        HdhGetSub.EndRunValue();
        AldaRaFun.AldaRaOver(BeltedorListStr);
        BeltedorListStr = "";
    }
}
