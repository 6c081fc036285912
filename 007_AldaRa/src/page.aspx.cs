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


public partial class Admin_page : System.Web.UI.Page
{
    private string CallalorAllCs;
    private string CallalorDalvobex;
    public string BeltedorListStr="";
    private string Ymc;
    private string Sql;
    private string DtempOne;
    private string DtempTwo;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetBeltedor objGet = new GetBeltedor();
        int mygly = BeltedorGetFun.FunGetAdminQx();
        objGet.SetBoolWebSiteFunction();
        objGet.SetValue("y");
        bool _bCollocationInformation = objGet.AdminBqYn;

        HdhGetSub.SubRunValue();
        BeltedorToLabel BeltedorToLabelObj = new BeltedorToLabel();
        HdhAdminMain BeltedorAdminMainObj = new HdhAdminMain();
        BeltedorListStr = "";
        BeltedorAllCw BeltedorAllCwObj = new BeltedorAllCw();

        
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");     //会员系统权限
        CallalorAllCs = AldaRaFun.AldaRaRequest("CallalorAllCs");
        websafe.OutFeiFa(CallalorAllCs);
        CallalorDalvobex = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        websafe.OutFeiFa(CallalorDalvobex);
        // An empty view value opens the editor, so the page never shows only buttons.
        if (CallalorDalvobex.Trim().Length < 1)
        {
            CallalorDalvobex = "add";
        }
        // The number conversion runs after OutFeiFa has checked the raw value. "0" selects helper
        // content instead of a single-page directory.
        CallalorAllCs = AldaRaFun.AldaRaGetNum(CallalorAllCs).ToString();   //参数
        // The link base is reset on every load, so button links carry only CallalorAllCs.
        HttpContext.Current.Session[AllVar.AdminHref] = "?CallalorAllCs=" + CallalorAllCs;

        if (CallalorAllCs == "0")
        {
            Ymc = "辅助内容管理";
        }
        else
        {
            HdhGetSub.DoDirExists(CallalorAllCs);     //相应的单页是否存在
            Ymc = HdhDataGet.GetDirData(CallalorAllCs);
        }
        BeltedorListStr = HdhStruct.AdminRightTop(Ymc + "管理中心");  //栏目顶部部分
        BeltedorListStr = BeltedorListStr + HdhStruct.AdminRightL();
        // Helper content only gets the module-management button. Real directories get page
        // management when mygly is below 1 or the flag is set, plus an "all data" link with
        // CallalorZlb=0.
        if (CallalorAllCs == "0")
        {
            BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss("辅助模块管理", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDalvobex=lb", "xan", "auto", "icon-file");
        }
        else
        {
            if (mygly < 1 || objGet._boolDonforhdhzlmgl)  //普通管理员
            {
                BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss("分页管理", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDalvobex=lb", "xan", "auto", "icon-file");
            }


            BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss("所有数据", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDalvobex=add&CallalorZlb=0", "xan", "auto", "icon-file");
        }
        // Only rows with CallalorHy='n' and an empty or null CallalorDh become page buttons,
        // ordered by CallalorPl.
        Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where  (CallalorDh is null or CallalorDh = '') and CallalorHy='n' And CallalorDlb=" + CallalorAllCs + "  Order By CallalorPl Asc";
        DataTable dt = AldaRaData.GetDataTable(Sql);
        foreach (DataRow rowOne in dt.Rows)
        {
            DtempOne = rowOne[0].ToString();    //返回结果集DonforId
            DtempTwo = rowOne[1].ToString();    //返回结果集DonforMc
            // CallalorZlb is reduced to a number and compared as text with each row id to
            // highlight the current page. A missing value becomes the same as the "all data"
            // link's 0.
            int zlbid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));      //sql注入处理
            if (zlbid.ToString() == DtempOne)
            {
                BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(DtempTwo, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDalvobex=add&CallalorZlb=" + DtempOne, "xan_red", "auto", "icon-file");
            }
            else
            {
                BeltedorListStr = BeltedorListStr + HdhStruct.FunAnBackHrefCss(DtempTwo, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDalvobex=add&CallalorZlb=" + DtempOne, "xan", "auto", "icon-file");
            }
        }
        dt.Dispose();
        BeltedorListStr = BeltedorListStr + HdhStruct.AdminRightR();
        BeltedorListStr = BeltedorListStr + HdhStruct.AdminRightFot();

        AldaRa.AppCode.HdhContent.hdhNews my = new AldaRa.AppCode.HdhContent.hdhNews();
        // Only "add" and "lb" render content. Any other value shows just the buttons.
        switch (CallalorDalvobex)  //栏目
        {
            case "add":
                BeltedorListStr = BeltedorListStr + my.NewsPicAddModi(CallalorAllCs, CallalorDalvobex);
                break;
            case "lb":
                BeltedorListStr = BeltedorListStr + BeltedorAdminMainObj.BeltedorSjlm(CallalorAllCs, CallalorDalvobex);
                break;
        }
        // This pairs with SubRunValue near the start of the load.
        HdhGetSub.EndRunValue();  //运行结束
    }
}
