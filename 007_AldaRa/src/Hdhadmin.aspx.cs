/*
 * Declares per-instance fields for an admin page: two template strings, project and error helper
 * objects created with the page, a key, and section and setting strings defaulting to "0" or "1".
 */
using System.Web.Services;
using System.Web.Services.Protocols;

using AldaRaSub;
using FennoNor;
using TalraRa;
using AldaRa.AppCode;

public partial class Admin_Hdhadmin : System.Web.UI.Page
{
    private string CallalorPcMb = "";//电脑模板
    private string CallalorSjMb = "";//手机模板
    private BeltedorSetXm AllXm = new BeltedorSetXm();//全局项目
    private BeltedorAllCw AllCw = new BeltedorAllCw();//全局错误
    private string HdhKey = "";

    private string CallalorLm = string.Empty;
    private string CallalorSsfj = "0";
    private string CallalorAllCs = "0";
    private string CallalorHtml = "1";
    public string HdhListStr = "";
}
