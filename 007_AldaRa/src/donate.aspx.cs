/*
 * Builds the admin page for donation records as one HTML string in BeltedorListStr. It adds, in
 * order, a top bar with management, add and all-data links, a search box, a row of category links
 * read from CallalorWzLb, a row of review-state links, and then a view chosen by a request
 * parameter. Every link starts from the base link kept in the AdminHref session value, which this
 * method sets from CallalorAllCs and then extends with the search keyword. HdhGetSub.SubRunValue
 * runs before any of this and EndRunValue runs after the view is added.
 */
using System;
using System.Data;
using System.Web;
using System.Text;

using TalraRa;
using FennoNor;
using AldaRaSub;

using AldaRa.AppCode;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.BeltedorContent;
using AldaRa.AppCode.HdhContent;

public partial class Admin_donate : System.Web.UI.Page
{
    /// <summary>
    /// Filled only in Page_Load; it is public, so it can be read from outside the class once the
    /// page has loaded.
    /// </summary>
    public string BeltedorListStr = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        //加载时执行类
        HdhGetSub.SubRunValue();

        HdhAdminPub bcpubz = new HdhAdminPub();
        GetBeltedor bclbx = new GetBeltedor();

        bclbx.SetDataBase();
        var BCmxbb = bclbx.AldaRaDataType;

        GetGlyInfo bchkzb = new GetGlyInfo();
        GetBeltedor bckdyb = new GetBeltedor();

        //获取系统权限值
        bckdyb.AdminIsOk();
        // These calls run on bckdyb before its _boolDonforhdhzlmgl flag is read for the management
        // link, so that flag is read only after them.
        bckdyb.SetValue("y");
        bckdyb.SetBoolWebSiteFunction();

        //绑定变量
        bchkzb.SetValue("");

        ////级别权限为最初始级
        int bcintq = BeltedorGetFun.FunGetAdminQx();

        //判断信息审核后可编辑情况
        var bcgbzxsh = bckdyb.AdminBqYn;

        var JcZdshYn = HdhDataGet.GetCsYn("donforhdhzdshysh");
        var JcZdsczYn = HdhDataGet.GetCsYn("donformemberartic");
        var JcZdxzsczYn = HdhDataGet.GetCsYn("donforhdhxzzhfw");

        //获取管理代码
        string bcadkey = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);

        HdhAdminMain bcglmained = new HdhAdminMain();
        BeltedorAllXm bcxm = new BeltedorAllXm();
        BeltedorAllCw bcallcw = new BeltedorAllCw();

        BeltedorToLabel bctlabel = new BeltedorToLabel();

        // Builds every view in the switch at the end except lb.
        hdhDonate bc_DonformainClass = new hdhDonate();

        string BCvarhdhdt;

        string bcklsql, bcdonforhdhbqid = "", bcdonforhdhbqmc = "", BCsysgg;
        BCsysgg = AllVar.SysGgsxCpgg;

        int bcky = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs"));
        string bcdlx;
        bcdlx = bcky.ToString();
        // In this method the raw value only decides which review-state link is highlighted.
        string bcyndd = AldaRaFun.AldaRaRequest("CallalorYn");
        StringBuilder bcmbxattrinfo = new StringBuilder();
        BeltedorListStr = "";

        // Stores "1" under the AdminMenuId session key on every load of this page.
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");

        string bcfenlei;
        string bcgjzXss = "";

        //禁止非法提交
        string varnavclass;
        varnavclass = AldaRaFun.AldaRaRequest("CallalorAllCs");
        // Both values are used in links and in the view switch, so each is passed through
        // websafe.OutFeiFa right after it is read.
        websafe.OutFeiFa(varnavclass);
        BCvarhdhdt = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        websafe.OutFeiFa(BCvarhdhdt);
        // The keyword goes raw to HdhHtSearch and is URL-encoded only where it is appended to the
        // session link.
        bcgjzXss = AldaRaFun.AldaRaRequest("BeltedorKey");


        // Base link for every button below, read back each time with FunGetSesVal; for example
        // CallalorAllCs=5 gives "?CallalorAllCs=5".
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, "?CallalorAllCs=" + varnavclass);
        HdhGetSub.DoDirExists(varnavclass);

        // This result is joined with bcxm.Glzx as the heading for AdminRightTop, and the plain
        // assignment there starts BeltedorListStr afresh.
        bcfenlei = HdhDataGet.GetDirData(varnavclass);
        string bcmlx2;

        bcmlx2 = HdhDataGet.GetMklx(varnavclass);
        //主功能菜单
        BeltedorListStr = HdhStruct.AdminRightTop(bcfenlei + bcxm.Glzx);
        // Pairs with the AdminRightR call after the category loop; a second L/R pair wraps the
        // review-state row.
        BeltedorListStr += HdhStruct.AdminRightL();

        //管理栏目
        if (bcintq < 1 || bckdyb._boolDonforhdhzlmgl)
        {
            // Shown only when the level from FunGetAdminQx is below 1 or the flag is set; a level
            // of 0, for example, shows it whatever the flag is.
            BeltedorListStr += HdhStruct.FunAnBackHrefCss(bcxm.Lmgl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=lb", "xan", "auto", "icon-file");
        }
        //添加资料
        BeltedorListStr += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Fbzl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add", "xan", "auto", "icon-file");
        //所有资料
        BeltedorListStr += HdhStruct.FunAnBackHrefCss("所有数据", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan", "auto", "icon-file");

        // The keyword is appended only after the three top links are built, so those links carry
        // just CallalorAllCs, while the search box, category and review-state links all carry the
        // encoded keyword.
        if (string.IsNullOrEmpty(bcgjzXss) == false)
        {
            HttpContext.Current.Session[AllVar.AdminHref] += "&BeltedorKey=" + HttpUtility.UrlEncode(bcgjzXss);
        }

        BeltedorListStr += HdhDataGet.HdhHtSearch(bcgjzXss, varnavclass, "0");
        /////按发信人分类

        bcklsql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where (CallalorDh is null or CallalorDh = '') and CallalorDlb=" + AldaRaFun.AldaRaGetNum(varnavclass) + "  Order by CallalorPl Asc";
        // The query uses AldaRaGetNum(varnavclass), so only the numeric form of CallalorAllCs goes
        // into it; it lists the CallalorWzLb rows with an empty CallalorDh under that id, ordered
        // by CallalorPl.
        using (DataTable ddtlistB = AldaRaData.GetDataTable(bcklsql))
        {
            foreach (DataRow bcsdrb in ddtlistB.Rows)
            {
                // Columns are read by position, so the select list must keep CallalorId first and
                // CallalorMc second.
                bcdonforhdhbqid = bcsdrb[0].ToString();
                bcdonforhdhbqmc = bcsdrb[1].ToString();
                // The category currently chosen in the request gets the "xan_red" style so it
                // stands out; the others get "xan". Category filter links drop the CallalorYn
                // filter.
                if ((AldaRaFun.AldaRaRequest("CallalorLb") == bcdonforhdhbqid))
                {
                    // The match is an exact string comparison with the id text, so CallalorLb=03
                    // does not highlight id 3; each link replaces any earlier CallalorLb because
                    // the base link never holds one.
                    BeltedorListStr += HdhStruct.FunAnBackHrefCss(bcdonforhdhbqmc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + bcdonforhdhbqid, "xan_red", "auto", "icon-file");
                }
                else
                { BeltedorListStr += HdhStruct.FunAnBackHrefCss(bcdonforhdhbqmc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + bcdonforhdhbqid, "xan", "auto", "icon-file"); }
            }
        }
        // Closes the category row; an empty query result still leaves the row opened and closed.
        BeltedorListStr += HdhStruct.AdminRightR();


        ///退稿 等级
        BeltedorListStr += HdhStruct.AdminRightL();
        // Exactly one of the five review-state links gets the "xan_red" style: the one that
        // matches CallalorYn. Any value other than y, n, d or t, including an empty one, highlights
        // "ALL".
        switch (bcyndd)
        {
            case "y":
                // "ALL" links to the base link with no CallalorYn, so it clears the review-state
                // filter but keeps the category and search.
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_blue", "auto", "icon-file");
                // Each state link is the base link plus one CallalorYn value, so the CallalorLb
                // choice is not carried into it.
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=y", "xan_red", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=n", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=d", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=t", "xan_blue", "auto", "icon-file");
                break;
            case "n":
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=y", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=n", "xan_red", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=d", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=t", "xan_blue", "auto", "icon-file");
                break;
            case "d":
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=y", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=n", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=d", "xan_red", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=t", "xan_blue", "auto", "icon-file");
                break;
            case "t":
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=y", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=n", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=d", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=t", "xan_red", "auto", "icon-file");
                break;
            default:
                // Only this branch shows "ALL" as xan_red; in the four named states it is
                // xan_blue.
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_red", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=y", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=n", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=d", "xan_blue", "auto", "icon-file");
                BeltedorListStr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=t", "xan_blue", "auto", "icon-file");
                break;
        }


        BeltedorListStr += HdhStruct.AdminRightR();


        // Comes after both button rows and before the chosen view.
        BeltedorListStr += HdhStruct.AdminRightFot();

        // The view is chosen by the request parameter named in BeltedorVarZblm. Any value not
        // listed here, including an empty one, shows the record list.
        switch (BCvarhdhdt)
        {
            case "photo":
                // Every view gets the same two arguments, the CallalorAllCs value and the view
                // name itself.
                BeltedorListStr += bc_DonformainClass.NewsPhotoesCenter(varnavclass, BCvarhdhdt);
                break;

            case "more":
                BeltedorListStr += bc_DonformainClass.MoreRemark(varnavclass, BCvarhdhdt);
                break;
            case "add":
                BeltedorListStr += bc_DonformainClass.NewsPicAddModi(varnavclass, BCvarhdhdt);
                break;
            case "lb":
                // The lb view is the only one built by HdhAdminMain rather than hdhDonate.
                BeltedorListStr += bcglmained.BeltedorSjlm(varnavclass, BCvarhdhdt);
                break;
            case "glq":
                BeltedorListStr += bc_DonformainClass.NewsListState(varnavclass, BCvarhdhdt);
                break;
            case "donfordoallchoice":
                BeltedorListStr += bc_DonformainClass.DoAllChoice(varnavclass, BCvarhdhdt);
                break;
            default:
                // Reached for an empty or unknown view name, so a plain page load shows the record
                // list.
                BeltedorListStr += bc_DonformainClass.NewsList(varnavclass, BCvarhdhdt);
                break;
        }
        //最终执行页面动态变量
        HdhGetSub.EndRunValue();
    }
}
