/*
 * Routes the content selectors of the admin dispatcher to their screen builders and implements the
 * material picker. HdhContentAdmin builds one shared request object, hands it with the GetBeltedor
 * instance to the builder chosen by sel, and stores the returned HTML in HdhListStr. HdhSckXz
 * serves the picker. A request carrying CallalorScId copies that material row's file path into the
 * column chosen by lx and answers with a prompt and a return URL. A plain get=ok request lists
 * every material row, and each link repeats the current query plus the row id, so the choice
 * arrives with the same lx and source values.
 */
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using AldaRa.AppCode;
using PrideRen.Admin;

/// <summary>
/// Content screens of the system dispatcher Hdhadmin.aspx: the
/// selector values the menus and the screens' own links use, plus the 003 screens that only a URL
/// reaches (lmgl, sitemap, tyfl, baidu, bing). Page_Load calls HdhContentAdmin first.
/// </summary>
public partial class Admin_Hdhadmin
{
    /// <summary>Builds the screen of selector sel into HdhListStr; false when sel is not a content selector.</summary>
    protected bool HdhContentAdmin(string sel)
    {
        GetBeltedor Gh = new GetBeltedor();
        // Hegr is filled from the request once, before the switch, so every builder sees the same
        // parsed values.
        BeltedorEnGlobalRequset Hegr = new BeltedorEnGlobalRequset();
        Hegr.requestAdmin(Gh);
        switch (sel)
        {
            case "thnrgl": HdhListStr = HdhAdminLrthsz.HdhMain(Hegr, Gh); break;
            case "scjt": HdhListStr = new HdhAdminMain().HdhJtsc(sel); break;
            case "label": HdhListStr = new HdhAdminPub().AldaRaLabel(sel); break;
            case "lmgl": HdhListStr = new HdhAdminLmgl().HdhMain(Hegr, Gh); break;
            case "sitemap": HdhListStr = new HdhAdminPublic().CreateSitemap(Hegr, Gh); break;
            case "tyfl": HdhListStr = new HdhAdminPublic().TyflTypeAdmin(Hegr, Gh); break;
            case "baidu": HdhListStr = BeltedorAdminSeoSend.BeltedorToBaidu(Hegr, Gh); break;
            case "bing": HdhListStr = BeltedorAdminSeoSend.BeltedorToBing(Hegr, Gh); break;
            case "sck": HdhListStr = HdhSckXz(); break;
            // Returning false tells the caller that sel belongs to another group of screens;
            // HdhListStr is left untouched in that case.
            default: return false;
        }
        return true;
    }

    /// <summary>
    /// sck&amp;get=ok: picks a picture from the material rows (CallalorScLr) for the screen named by lx.
    /// The list links each row as 选择此素材 (CallalorScId); the choice writes the picture into the
    /// column that the screen's own clear action empties (getlbt adds the carousel row, or replaces
    /// CallalorFromId), answers Tsxx_Scxzcg and opens that screen again. The library page itself
    /// (sck without get=ok) shows nothing.
    /// </summary>
    private string HdhSckXz()
    {
        if (AldaRaFun.AldaRaRequest("get") != "ok")
        {
            return "";
        }
        string lx = AldaRaFun.AldaRaRequest("lx");
        string CallalorFromId = AldaRaFun.AldaRaRequest("CallalorFromId");
        // CallalorFromLb goes through AldaRaGetNum before use, so only its numeric form is placed
        // into the return URLs and the insert.
        string CallalorFromLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorFromLb")).ToString();
        int CallalorScId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorScId"));
        if (CallalorScId > 0)
        {
            HdhAdminMain.AdminIsDemo();
            string Wj = AldaRaData.GetFieldValue("select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr where CallalorId=@p0", "CallalorWj", CallalorScId);
            // CallalorFromId may carry two comma-separated numbers, and the first is the row to
            // update. For 15,4 FromId is 15, and the ggsx case later uses 4 as CallalorLb. For a
            // lone 15, IndexOf gives -1, Substring(0) returns the whole text, and both parts read
            // 15.
            int FromId = AldaRaFun.AldaRaGetNum(CallalorFromId.Split(',')[0]);
            string Url = "";
            switch (lx)
            {
                case "lbt":
                    // The column suffix comes from CallalorLx with every non-word character
                    // removed, so CallalorLx=Bnt writes CallalorLmtBnt and a-b becomes ab; the
                    // picture and the row id go in as parameters.
                    AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorWzLb set CallalorLmt" + Regex.Replace(AldaRaFun.AldaRaRequest("CallalorLx"), "\\W", "") + "=@p0 where CallalorId=@p1", Wj, FromId);
                    Url = AldaRaFun.AldaRaRequest("CallalorFromLx") + ".aspx?CallalorAllCs=" + CallalorFromLb + "&CallalorDalvobex=lb";
                    break;
                case "getlbt":
                    // With a row id, the existing row with CallalorLx 3 is repointed to the new
                    // file. With no id, a new CallalorLx 3 row is copied from the material row's
                    // file and name, with CallalorLb taken from CallalorFromLb and the current
                    // WxUser.
                    if (FromId > 0)
                    {
                        AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorGgLr set CallalorWj=@p0 where CallalorId=@p1 and CallalorLx=3", Wj, FromId);
                    }
                    else
                    {
                        AldaRaData.ExecuteCmd("insert into " + AllVar.SjkQz() + "CallalorGgLr(CallalorLb,CallalorLx,CallalorWj,CallalorMc,CallalorWyh) select @p0,3,CallalorWj,CallalorMc,@p1 from " + AllVar.SjkQz() + "CallalorScLr where CallalorId=@p2", AldaRaFun.AldaRaGetNum(CallalorFromLb), AllVar.WxUser, CallalorScId);
                    }
                    Url = "?" + AllVar.HdhVarZblm + "=getlbt&CallalorAllCs=" + AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorAllCs")) + "&CallalorLbId=" + CallalorFromLb;
                    break;
                case "gzhgzt":
                case "gzhewm":
                    // Only the row with CallalorYn 'y' for the platform held in the session value
                    // is changed; gzhgzt writes the Gzt column and gzhewm the Ewm column.
                    AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorGzjk set Callalor" + (lx == "gzhgzt" ? "Gzt" : "Ewm") + "=@p0 where CallalorSsPt=@p1 and CallalorYn='y'", Wj, AldaRaFun.FunGetSesVal(AllVar.SysGzptType));
                    Url = "?" + AllVar.HdhVarZblm + "=gzpt&CallalorType=gzhsz";
                    break;
                case "gzhhf":
                    AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorHflr set CallalorTp=@p0 where CallalorId=@p1", Wj, FromId);
                    Url = "?" + AllVar.HdhVarZblm + "=gzpt&CallalorType=gzhhf&DMbSj=lb";
                    break;
                case "HyTbj":
                case "Hybjt":
                case "Hdbjt":
                    // lx itself completes the column name, and only the three case labels above
                    // can reach this line, giving CallalorSjHyTbj, CallalorSjHybjt or
                    // CallalorSjHdbjt.
                    AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorBeltedor set CallalorSj" + lx + "=@p0 where CallalorWxUser=@p1", Wj, AllVar.WxUser);
                    Url = "?" + AllVar.HdhVarZblm + "=setmob";
                    break;
                case "hyktp":
                case "hykbj":
                    AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorKhsz set Callalor" + (lx == "hyktp" ? "Tp" : "Bj") + "=@p0 where CallalorWxUser=@p1", Wj, AllVar.WxUser);
                    Url = "?" + AllVar.HdhVarZblm + "=mem&CallalorType=whyk";
                    break;
                case "ggsx":
                    AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorGgsx set CallalorSm=@p0 where CallalorId=@p1", Wj, FromId);
                    Url = "?" + AllVar.HdhVarZblm + "=cpgg&CallalorLb=" + AldaRaFun.AldaRaGetNum(CallalorFromId.Substring(CallalorFromId.IndexOf(',') + 1));
                    break;
                default:
                    AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                    break;
            }
            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Scxzcg, Url);
        }
        // The heading uses the nineteenth comma-separated entry of BeltedorHtglCd, index 18.
        string Sc = HdhStruct.AdminRightTop(AllVar.BeltedorHtglCd.Split(',')[18]) + HdhStruct.AdminRightL();
        Sc += "<table border=\"0\" width=\"100%\" cellspacing=\"0\" class=\"lb\">\n";
        // Rows are listed newest id first; the DataTable is disposed when the loop ends.
        using (DataTable Dt = AldaRaData.GetDataTable("select CallalorId,CallalorMc,CallalorWj,CallalorSj from " + AllVar.SjkQz() + "CallalorScLr order by CallalorId desc"))
        {
            foreach (DataRow Dr in Dt.Rows)
            {
                Sc += "<tr><td width=\"10\"></td><td width=\"160\"><img src=\"" + HttpUtility.HtmlAttributeEncode(BeltedorUpWj.UpWj_Djml + Dr["CallalorWj"]) + "\" style=\"max-width:150px;max-height:80px;\" /></td>\n";
                Sc += "<td>" + HttpUtility.HtmlEncode(Dr["CallalorMc"].ToString()) + "<br>" + Dr["CallalorSj"] + "</td>\n";
                // The link target appends CallalorScId to the current query, which keeps get=ok,
                // lx and the source fields, so the click re-enters HdhSckXz and takes the branch
                // above.
                Sc += "<td>" + HdhStruct.FunAnBackHrefCss(AllXm.Xzcsc, Request.Url.Query + "&CallalorScId=" + Dr["CallalorId"], "anblue", "auto", "") + "</td></tr>\n";
            }
        }
        return Sc + "</table>\n" + HdhStruct.AdminRightR() + HdhStruct.AdminRightFot();
    }
}
