/*
 * Builds the whole HTML of an admin content page as one string in the public field
 * BeltedorListStr. Page_Load reads the directory number CallalorAllCs, the view selector and a
 * search keyword from the request, and stores a link base in the session under AllVar.AdminHref.
 * It then appends, in order, the header, the management and review-filter buttons, the add and
 * all-data buttons, a search box, one button per category of the directory, the footer, and the
 * body returned by the chosen view method. Each button link reads that session value at the moment
 * it is drawn, so the order of steps decides which links carry the keyword.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using TalraRa;
using AldaRaSub;
using FennoNor;
using AldaRa.AppCode.BeltedorContent;
using AldaRa.AppCode;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.WebSite;
using BeltedorContent = AldaRa.AppCode.BeltedorContent;

public partial class Admin_news : System.Web.UI.Page
{
    /// <summary>
    /// Text of the int returned by AldaRaGetNum; "0" takes a fixed title and skips both the
    /// directory lookup and the category list.
    /// </summary>
    private string CallalorAllCs;
    /// <summary>
    /// Raw request value under AllVar.HdhVarZblm that chooses the body view in the final switch.
    /// </summary>
    private string CallalorDalvobex;
    /// <summary>
    /// Review-state filter from the request: "y", "n", or anything else for the default set of
    /// buttons.
    /// </summary>
    private string CallalorShYn = "";
    public string BeltedorListStr = "";
    private string BeltedorKey = "";
    private string Ymc;
    private string Sql;
    private string Bmh;
    private string CallalorShr;
    /// <summary>
    /// Reused: first it holds the URL-encoded CallalorLb for the filter links, then each category
    /// id in the loop.
    /// </summary>
    private string DtempOne;
    private string DtempTwo;

    /// <summary>
    /// Rebuilds BeltedorListStr from empty on each request, so only the session link base carries
    /// over between requests.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        AldaRa.AppCode.HdhContent.hdhNews my = new AldaRa.AppCode.HdhContent.hdhNews();
        HdhGetSub.SubRunValue();
        HdhAdminPub BeltedorAdminPubObj = new HdhAdminPub();
        GetGlyInfo objgetgly = new GetGlyInfo();

        
        GetBeltedor objGet = new GetBeltedor();
        objGet.AdminIsOk();
        objGet.SetValue("y");
        objGet.SetBoolWebSiteFunction();
        objgetgly.SetValue("");
        // Permission level: below 1 it shows the category-management button, and above 1 it limits
        // categories to those granted in CallalorGlqx.
        int mygly = BeltedorGetFun.FunGetAdminQx();    //管理员权限

        bool _bCollocationInformation = objGet.AdminBqYn;
        bool _bSetArticleImageUploading = HdhDataGet.GetCsYn("donformemberartic");
        bool _bBeauty = HdhDataGet.GetCsYn("donforhdhzdshysh");
        bool _bBeltedorContributeShow = HdhDataGet.GetCsYn("donforhdhxzzhfw");

        // Admin name from session; before it enters the CallalorGlqx filter, null becomes empty
        // and single quotes are doubled.
        string _gly = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);  

        HdhAdminMain BeltedorAdminMainObj = new HdhAdminMain();
        BeltedorAllXm BeltedorAllXmObj = new BeltedorAllXm();
        BeltedorAllCw BeltedorAllCwObj = new BeltedorAllCw();
        BeltedorToLabel BeltedorToLabelObj = new BeltedorToLabel();
        BeltedorListStr = "";

        AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");     //取会员系统权限
        // AldaRaGetNum yields an int, so CallalorAllCs holds integer text when it is placed into
        // the SQL and links below.
        CallalorAllCs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorAllCs")).ToString();
        websafe.OutFeiFa(CallalorAllCs);     //参数
        CallalorShr = AldaRaFun.FunGetSesVal(AllVar.AdminName);     //审核人
        CallalorDalvobex = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        BeltedorKey = AldaRaFun.AldaRaRequest("BeltedorKey");                    //关键字
        websafe.OutFeiFa(CallalorDalvobex);
        // Link base for every button below. With CallalorAllCs 5 it is "?CallalorAllCs=5", and the
        // lb button then links to "?CallalorAllCs=5&CallalorDalvobex=lb".
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, "?CallalorAllCs=" + CallalorAllCs);

        CallalorShYn = AldaRaFun.AldaRaRequest("CallalorShYn");    //审核状态
        // Number 0 sets Bmh to "news" and takes its title from Wgshzx; any other number first
        // passes through DoDirExists.
        if (CallalorAllCs == "0")
        {
            Ymc = BeltedorAllXmObj.Wgshzx;  //用户登录 
            Bmh = "news";
        }
        else
        {
            HdhGetSub.DoDirExists(CallalorAllCs);     //相应的单页是否存在
            Ymc = HdhDataGet.GetDirData(CallalorAllCs);
            Bmh = HdhDataGet.GetMklx(CallalorAllCs);
        }

        // Opens the frame that AdminRightR and AdminRightFot close near the end; every button is
        // appended between them.
        BeltedorListStr = HdhStruct.AdminRightTop(Ymc + BeltedorAllXmObj.Glzx);  //栏目顶部部分
        BeltedorListStr = BeltedorListStr + HdhStruct.AdminRightL();
        if (mygly < 1 || objGet._boolDonforhdhzlmgl)  //普通管理员
        {
            BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorAllXmObj.Lmgl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDalvobex=lb", "xan", "auto", "icon-file");
        }
        // Review-state filters appear only when one of the three member-content switches is on.
        // The button for the state asked for by CallalorShYn is drawn in xan_red. With no state
        // given, only the "all" button is shown unless image upload or review is enabled.
        DtempOne = HttpUtility.UrlEncode(AldaRaFun.AldaRaRequest("CallalorLb"));
        if (objGet._boolDonformemberartic || objGet._boolDonforhdhzdshysh || objGet._boolDonforhdhxzzhfw)   
        {
            switch (CallalorShYn)
            {
                case "y":
                    BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorAllXmObj.Syxx, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne, "xan", "auto", "icon-file");
                    BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorAllXmObj.Ysxx, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne + "&CallalorShYn=y", "xan_red", "auto", "icon-file");
                    BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorAllXmObj.Dsxx, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne + "&CallalorShYn=n", "xan", "auto", "icon-file");
                    break;
                case "n":
                    // In the n case the all-data filter button gets an empty icon argument, unlike
                    // the same button in the other branches.
                    BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorAllXmObj.Syxx, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne, "xan", "auto", "");
                    BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorAllXmObj.Ysxx, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne + "&CallalorShYn=y", "xan", "auto", "icon-file");
                    BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorAllXmObj.Dsxx, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne + "&CallalorShYn=n", "xan_red", "auto", "icon-file");
                    break;
                default:
                    BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorAllXmObj.Syxx, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne, "xan_red", "auto", "icon-file");
                    if (_bSetArticleImageUploading || _bBeauty)
                    {
                        BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorAllXmObj.Ysxx, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne + "&CallalorShYn=y", "xan", "auto", "icon-file");
                        BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorAllXmObj.Dsxx, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne + "&CallalorShYn=n", "xan", "auto", "icon-file");
                    }
                    break;
            }
        }
        // The add and all-data buttons are drawn whatever the flags; the all-data link is the bare
        // link base, so it drops CallalorLb and CallalorShYn.
        BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Fbzl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDalvobex=add", "xan", "auto", "icon-file");
        BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss("所有数据", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan", "auto", "icon-file");

        if (!string.IsNullOrEmpty(BeltedorKey))
        {               
            // Appended only after the filter and add buttons are drawn, so of the buttons only the
            // category links carry the keyword; for example, key "a b" adds "&BeltedorKey=a+b".
            HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&BeltedorKey=" + HttpUtility.UrlEncode(BeltedorKey);
        }
        BeltedorListStr = BeltedorListStr + HdhDataGet.HdhHtSearch(BeltedorKey, CallalorAllCs, "0");
       
        if (CallalorAllCs != "0")
        {
            // Admins with mygly above 1 only see categories granted to their name in CallalorGlqx.
            // Everyone else sees every category of this directory.
            if (mygly > 1)
            {
                // Only categories whose CallalorDh is null or empty are listed, in CallalorPl
                // order.
                Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where (CallalorDh is null or CallalorDh = '') and CallalorDlb=" + CallalorAllCs + AllVar.DVarSpace;
                Sql = Sql + " and CallalorId in (select CallalorZlm from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + (_gly ?? "").Replace("'", "''") + "')";
                Sql = Sql + "Order by CallalorPl Asc";
            }
            else
            {
                Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where (CallalorDh is null or CallalorDh = '') and CallalorDlb=" + CallalorAllCs + "  Order by CallalorPl Asc";
            }
            // The table is disposed when the loop ends, including when building a button throws.
            using (DataTable dt = AldaRaData.GetDataTable(Sql))
            {
                foreach (DataRow rowOne in dt.Rows)
                {
                    // Column 0 is the id placed in the CallalorLb link; column 1 is the button
                    // text.
                    DtempOne = rowOne[0].ToString();    //返回结果集DonforId
                    DtempTwo = rowOne[1].ToString();    //返回结果集DonforMc
                    // The category matching the requested CallalorLb is highlighted. An absent
                    // CallalorLb highlights none.
                    if (AldaRaFun.AldaRaRequest("CallalorLb") == DtempOne)
                    {
                        BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(DtempTwo, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne, "xan_red", "auto", "icon-file");
                    }
                    else
                    {
                        BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(DtempTwo, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne, "xan", "auto", "icon-file");
                    }
                }
            }
        }
        // Closes the frame opened at the top; the view body is appended after it.
        BeltedorListStr = BeltedorListStr + HdhStruct.AdminRightR();
        BeltedorListStr = BeltedorListStr + HdhStruct.AdminRightFot();
        // The view is chosen by CallalorDalvobex. An empty or unknown value falls back to the
        // article list.
        switch (CallalorDalvobex)  //栏目
        {
            // Each view method gets the directory number and the view name, and its HTML is
            // appended after the frame.
            case "photo":
                BeltedorListStr = BeltedorListStr + my.NewsPhotoesCenter(CallalorAllCs, CallalorDalvobex);
                break;
            case "add":
                BeltedorListStr = BeltedorListStr + my.NewsPicAddModi(CallalorAllCs, CallalorDalvobex);
                break;
            case "lb":
                // The lb view comes from HdhAdminMain rather than hdhNews.
                BeltedorListStr = BeltedorListStr + BeltedorAdminMainObj.BeltedorSjlm(CallalorAllCs, CallalorDalvobex);
                break;
            case "glq":
                BeltedorListStr = BeltedorListStr + my.NewsListState(CallalorAllCs, CallalorDalvobex);
                break;
            case "donfordoallchoice":
                BeltedorListStr = BeltedorListStr + my.DoAllChoice(CallalorAllCs, CallalorDalvobex);
                break;
            case "more":
                BeltedorListStr = BeltedorListStr + my.MoreRemark(CallalorAllCs, CallalorDalvobex);
                break;
            default:
                BeltedorListStr = BeltedorListStr + my.NewsList(CallalorAllCs, CallalorDalvobex);
                break;
        }

        // Pairs with SubRunValue at the start of Page_Load; it is reached only if no step above
        // throws.
        HdhGetSub.EndRunValue();
    }
}
