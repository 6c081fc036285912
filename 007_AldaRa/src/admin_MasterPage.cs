/*
 * Sets up the admin master page: each load first calls three static helpers, then a GetBeltedor
 * object filled with "y" supplies the CSS value name and the page title.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.Sql;
using System.Data.SqlClient;
using AldaRaSub.LeiBie;
using TalraRa;
using TalraRa.ClassDll;
using TalraRa.ModelDll;
using AldaRa.AppCode;
using static TalraRa.BeltedorEnum.BeltedorMainEnum;
using AldaRaSub;
using TalraRa.HdhPublic;
using AppSys = AldaRa.AppCode.AppSys;

public class admin_MasterPage : System.Web.UI.MasterPage
{
    /// <summary>
    /// Starts as "1" and is replaced on every load.
    /// </summary>
    public string HdhCallalorCss = "1";
    protected void Page_Load(object sender, EventArgs e)
    {
        BeltedorGetFun.FunGetAdminQx();
        HdhDoDef.GetMainCom();
        BeltedorGetFun.FunIsAdmin();
        GetBeltedor ogetdonforcss = new GetBeltedor();
        ogetdonforcss.SetValue("y");
        // Enum.GetName gives the BeltedorAdminCssValue member name for the value AldaRaGetNum
        // returns, or null when no member has that value.
        HdhCallalorCss = Enum.GetName(typeof(BeltedorAdminCssValue), AldaRaFun.AldaRaGetNum(ogetdonforcss.CallalorCss));
        // The title is the CallalorGs value followed directly by the Htglzx label, with no
        // separator.
        Page.Title = ogetdonforcss.CallalorGs + BeltedorSetMk.Htglzx;
    }
}
