/*
 * Builds a complete mobile search page as one HTML string, then writes it out in a single call.
 * Without a CallalorGjc keyword it shows only a search form. With a keyword it counts the
 * CallalorWzLr rows whose CallalorMc or CallalorGjc contains it, clamps the requested page, and
 * fetches one page of ten rows, newest CallalorSj first. Each row becomes a link with the keyword
 * highlighted, and a pager comes from BeltedorGetFun.FunGetPage. The session keys PageHref and
 * AdminHref carry the pager's base URL and each row's link between these calls.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AldaRa.AppCode;
using TalraRa;
using AldaRaSub;
using FennoNor;


public partial class m_search : System.Web.UI.Page
{
    public string HdhListStr = "";

    /// <summary>
    /// Doubles single quotes so the keyword can go inside the quoted LIKE patterns; null becomes an
    /// empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return (value ?? "").Replace("'", "''");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();
        BeltedorToLabel.SetDefDir();
        System.Web.HttpContext.Current.Session[AllVar.SesGetPcSjDir] = AllVar.SysGetSjDir;
        string HdhSql, HdhGjc;
        // This default is replaced with 10 in the search branch, and only that branch uses page
        // sizes.
        int intSl = 20;
        int HdhYs = 0;
        // This is the total number of matching rows, set by the count query and passed to the
        // pager.
        int HdhZs = 1;
        HdhGjc = AldaRaFun.AldaRaRequest("CallalorGjc");
        HdhListStr = "";
        HdhListStr += "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\n";
        HdhListStr += "<html xmlns=\"http://www.w3.org/1999/xhtml\">\n";
        HdhListStr += "<head>\n";
        HdhListStr += "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n";
        HdhListStr += "<meta name='viewport' content='width=device-width, initial-scale=1.0, minimum-scale=1.0, maximum-scale=2.0, user-scalable=yes' />\n";
        HdhListStr += "<title>搜索中心-" + AldaRaFun.FunGetSesVal(AllVar.SysWebSite) + "</title>\n";
        HdhListStr += "</head>\n";
        HdhListStr += "<style type=\"text/css\">\n";
        HdhListStr += "body{margin:0px;padding:0px;}\n";
        HdhListStr += ".Zkj{float:left;width:100%;height:auto;}\n";
        //首页
        HdhListStr += ".Syk{position:relative;width:100%;height:auto;margin:0px;background:#F2F2F2;}\n";
        HdhListStr += ".Syk .Xsk{float:left;width:100%;height:auto;text-align:center;}\n";
        HdhListStr += ".Syk .Xsk img.logo{max-height:80px;margin-bottom:5px;}\n";
        HdhListStr += ".Syk .Srk{float:left;width:100%;height:auto;margin:0px;border:0px solid #B8B8B8;background:#F2F2F2;}\n";
        HdhListStr += ".Syk .Srk .Wzk{float:left;width:98%;height:26px;margin:0px 1%;padding:0px;border:0px;font-size:16px;background:#F2F2F2;}\n";
        HdhListStr += ".Syk .Srk .Tjk{display:block;text-align:center;padding-top:5px;padding-bottom:5px;text-decoration:none;float:left;width:100%;height:auto;margin:0px;border:0px;background:#3385FF;color:#fff;}\n";
        //END 首页
        //内页
        HdhListStr += ".Nyk{float:left;width:100%;height:auto;margin:0px;background:#F2F2F2;}\n";
        HdhListStr += ".Nyk .Lgk{float:left;width:auto;height:48px;text-align:center;margin:0px 5px;}\n";
        HdhListStr += ".Nyk .Lgk img.logo{height:40px;}\n";
        HdhListStr += ".Nyk .Srk{float:left;width:100%;height:auto;border:0px solid #B8B8B8;}\n";
        HdhListStr += ".Nyk .Srk .Wzk{float:left;width:98%;height:26px;margin:0px 1%;border:0px;font-size:16px;background:#F2F2F2;}\n";
        HdhListStr += ".Nyk .Srk .Tjk{display:block;text-align:center;padding-top:5px;padding-bottom:5px;text-decoration:none;float:left;width:100%;height:auto;border:0px;background:#3385FF;color:#fff;}\n";
        //END 内页
        HdhListStr += ".Fgk{float:left;width:100%;height:10px;text-align:center;margin:0px;}\n";
        //列表
        HdhListStr += ".Lrk{float:left;width:96%;height:auto;margin:10px 2%;}\n";
        HdhListStr += ".Lrk .l{float:left;width:100%;height:auto;}\n";
        HdhListStr += ".Lrk .l dl{float:left;width:100%;height:20px;font-weight:normal;padding:0px;margin:0px;margin-top:10px;}\n";
        HdhListStr += ".Lrk .l dl a{float:left;width:100%;height:20px;color:#0000CC;text-decoration:line;font-size:16px;}\n";
        HdhListStr += ".Lrk .l dt{display:block;float:left;width:100%;height:auto;padding:0px;margin:0px;color:#333;font-size:12px;line-height:150%;padding-top:5px;}\n";
        HdhListStr += ".Lrk .l dt img{float:left;max-width:50px;max-height:50px;padding:0px;margin:0px;color:#333;margin-top:-5px;}\n";
        HdhListStr += ".Lrk .l dd{display:block;float:left;width:100%;height:auto;padding:0px;margin:0px;color:#578000;font-size:12px;line-height:150%;}\n";
        HdhListStr += ".Lrk .l dd span{display:block;float:left;width:200px;height:20px;padding:0px;margin:0px 10px auto auto;color:#578000;font-size:12px;white-space: nowrap;text-overflow: ellipsis;overflow:hidden;}\n";
        HdhListStr += ".Lrk .r{float:right;width:100%;height:auto;}\n";
        //END 列表
        //分页
        HdhListStr += ".Lrk .pagekj{font-size:12px;color:#333;}\n";
        HdhListStr += ".Lrk .pagekj a{text-decoration:none;color:#333;}\n";
        HdhListStr += ".Lrk .pagekj a.checked{font-weight:600;}\n";
        HdhListStr += "</style>\n";
        HdhListStr += "<body>\n";
        HdhListStr += "<div class=\"Zkj\">\n";
        HdhGjc = AldaRaFun.AldaRaRequest("CallalorGjc");
        // A missing or empty keyword shows only the home-style search form.
        if (string.IsNullOrEmpty(HdhGjc))
        {
            HdhListStr += "<div class=\"Syk\">\n";
            // The form posts back to this page, and its field is named CallalorGjc so the
            // submitted text becomes the keyword read above.
            HdhListStr += "<form action=?action=ok method=\"post\" id=\"sskid\">\n";
            HdhListStr += "<div class=\"Srk\">\n";
            HdhListStr += HdhStruct.BtnSubList("CallalorGjc", "", "text", "Wzk", "");
            HdhListStr += "</div>\n";
            HdhListStr += "<div class=\"Srk\">\n";
            HdhListStr += "<a href=\"#\" class=\"Tjk\" onclick=\"document.getElementById('sskid').submit();\">搜  索</a>";
            HdhListStr += "</div>\n";
            HdhListStr += "</form>\n";
            HdhListStr += "</div>\n";
        }
        else
        {
            string HdhGjcs;
            // The raw keyword is passed to websafe.OutFeiFa before it is used in any SQL or
            // output.
            websafe.OutFeiFa(HdhGjc);
            HdhListStr += "<form action=?action=ok method=\"post\" id=\"sskid\">\n";
            HdhListStr += "<div class=\"Nyk\">\n";
            HdhListStr += "<div class=\"Srk\">\n";
            // The keyword is HTML-encoded here so it can be shown again in the input box.
            HdhListStr += HdhStruct.BtnSubList("CallalorGjc", HttpUtility.HtmlEncode(HdhGjc), "text", "Wzk", "");
            HdhListStr += "</div>\n";
            HdhListStr += "<div class=\"Srk\">\n";
            HdhListStr += "<a href=\"#\" class=\"Tjk\" onclick=\"document.getElementById('sskid').submit();\">搜  索</a>";
            HdhListStr += "</div>\n";
            HdhListStr += "</div>\n";
            HdhListStr += "</form>\n";
            HdhListStr += "<div class=\"Fgk\">\n";
            HdhListStr += "</div>\n";
            //文章搜索
            int intNum = 0;
            // Stores the URL-encoded keyword as the pager's base link, so every page link repeats
            // the same search.
            System.Web.HttpContext.Current.Session[AllVar.PageHref] = "?CallalorGjc=" + HttpUtility.UrlEncode(HdhGjc);
            intSl = 10;
            
           
            HdhYs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
            // A result of 0 is treated as page 1.
            if (HdhYs == 0)
            {
                HdhYs = 1;
            }
            // A single shared WHERE clause matches the keyword anywhere in either column. The
            // count query and both page queries use it, so they all see the same rows.
            HdhGjcs = AllVar.DVarSpace + "where (CallalorMc Like '%" + SqlText(HdhGjc) + "%' Or CallalorGjc like '%" + SqlText(HdhGjc) + "%')";
            HdhSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr"+ HdhGjcs;
            HdhZs = AldaRaData.CountCmd(HdhSql);
            // This is the page count, rounded up. For 25 rows: (25-1)/10+1 = 3. For 0 rows: C#
            // integer division truncates -1/10 to 0, giving 1, so there is always at least one
            // page.
            int intZy = (HdhZs - 1) / intSl + 1;
            // A request beyond the last page shows the last page instead.
            if (HdhYs > intZy)
            {
                HdhYs = intZy;
            }
            // Page 1 needs no skipping, so it is a plain TOP query. The correlated subquery adds
            // the CallalorWzlm label for the row's CallalorDlb as CallalorYjbh.
            if (HdhYs < 2)
            {
                HdhSql = "select top " + intSl + " CallalorId,CallalorMc,CallalorDlb,CallalorLb,CallalorZy,CallalorSj,(select CallalorLb From "+AllVar.SjkQz()+"CallalorWzlm where CallalorId="+AllVar.SjkQz()+"CallalorWzLr.CallalorDlb) As CallalorYjbh,CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr"+HdhGjcs+" order by  CallalorSj Desc";
            }
            else
            {
                // Later pages skip the first (HdhYs-1)*intSl ids, taken with the same filter and
                // order, then take the next intSl. For page 3 that skips 20 ids and shows rows 21
                // to 30.
                HdhSql = "select top " + intSl + " CallalorId,CallalorMc,CallalorDlb,CallalorLb,CallalorZy,CallalorSj,(select CallalorLb From " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + AllVar.SjkQz() + "CallalorWzLr.CallalorDlb) As CallalorYjbh,CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr" + HdhGjcs + " And CallalorId Not In(select top " + (HdhYs - 1) * intSl + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + HdhGjcs + " order by  CallalorSj Desc) order by  CallalorSj Desc";
            }
            HdhListStr += "<div class=\"Lrk\">\n";
            HdhListStr += "<div class=\"l\">\n";
            DataTable MyDataTable = AldaRaData.GetDataTable(HdhSql);
            try
            {
                foreach (DataRow MyRow in MyDataTable.Rows)
                {
                    intNum++;
                    // These indexes follow the column order of the SELECT, and index 6 is the
                    // CallalorYjbh label.
                    string HdhWzId = MyRow[0].ToString();
                    string HdhWzMc = MyRow[1].ToString();
                    string HdhWzLb = MyRow[2].ToString();
                    string HdhWzDlx = MyRow[3].ToString();
                    string HdhWzZy = MyRow[4].ToString();
                    string HdhWzSj = MyRow[5].ToString();
                    string HdhWzLx = MyRow[6].ToString();
                    string HdhWzTp = MyRow[7].ToString();
                    // Replace is case-sensitive, so only exact matches of the keyword get wrapped
                    // in red; the inserted keyword is HTML-encoded.
                    HdhWzMc = HdhWzMc.Replace(HdhGjc, "<font color=\"#f00\">" + HttpUtility.HtmlEncode(HdhGjc) + "</font>");
                    HdhWzZy = HdhWzZy.Replace(HdhGjc, "<font color=\"#f00\">" + HttpUtility.HtmlEncode(HdhGjc) + "</font>");
                    // AdminHref is reused as per-row scratch space. It holds the article link
                    // built from the label (Dyj), CallalorDlb (Dej), CallalorLb (Dsj) and the id
                    // (Did), and it is read back for the anchor and for the displayed address
                    // below.
                    System.Web.HttpContext.Current.Session[AllVar.AdminHref] = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile()+"?Dyj=" + HdhWzLx + "&Dej=" + HdhWzLb + "&Dsj=" + HdhWzDlx + "&Did=" + HdhWzId, "");
                    HdhListStr += "<dl>\n";
                    HdhListStr += "<a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "\" target=\"_blank\">\n" + HdhWzMc + "</a>\n";
                    HdhListStr += "</dl>\n";
                    HdhListStr += "<dt>\n";
                    // A thumbnail is added only when the stored path is longer than 10 characters,
                    // and it is prefixed with the SysDirSave directory.
                    if (HdhWzTp.Trim().Length > 10)
                    {
                        HdhListStr += "<img src=" + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + HdhWzTp + " />";
                    }
                    HdhListStr += HdhWzZy;
                    HdhListStr += "</dt>\n";
                    HdhListStr += "<dd>\n";
                    HdhListStr += "<span>" + AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym).Replace("http://", "").ToLower() + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "m/" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "</span>";
                    HdhListStr += "<span>" + HdhWzSj + "</span>";
                    HdhListStr += "</dd>\n";
                }
                MyDataTable.Dispose();
            }
            finally
            {
                // The finally block disposes the table even if rendering a row throws.
                if (MyDataTable != null)
                {
                    ((IDisposable)MyDataTable).Dispose();
                }
            }
            HdhSql = "";
            HdhListStr += "</div>\n";
            HdhListStr += "<div class=\"r\">\n";
            HdhListStr += "</div>\n";
            HdhListStr += "</div>\n";
            //页尾
            //分页列表

            HdhListStr += "<div class=\"Lrk\">\n";
            // The pager is given the total, the page size, the clamped current page and the base
            // link, so its links reproduce the search.
            HdhListStr += BeltedorGetFun.FunGetPage(HdhZs, intSl, HdhYs, AldaRaFun.FunGetSesVal(AllVar.PageHref));
            HdhListStr += "</div>\n";
            //END 分布列表
        }

        HdhListStr += "</div>\n";
        HdhListStr += "</body>\n";
        HdhListStr += "</html>\n";
        TalraRa.HdhGetSub.EndRunValue();
        // The whole page is written in one call, and the field is cleared afterwards.
        AldaRaFun.AldaRaOver(HdhListStr);
        HdhListStr = "";
    }

}
