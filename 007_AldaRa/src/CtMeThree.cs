/*
 * Three Web Forms pages that share the AldaRaFun request and response helpers and the AldaRaData
 * query helpers. yzm makes a five-character code, hands it to VerifiCode.CreateImage and keeps it
 * in Session. down counts a download, then redirects to the stored address, prefixing relative
 * ones with a base built from two columns of the site's settings row. connect reads the login app
 * settings and then, depending on the action parameter, clears the login state, records a returned
 * login, or writes a page that hosts the login button script.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using TalraRa;
using AldaRa.AppCode;
using System.Xml.XPath;
using AldaRaSub;
using System.Web.UI;
using System.Web.UI.WebControls;
using FennoNor;

public class yzm : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        VerifiCode vCode = new VerifiCode();
        // The same string goes to CreateImage and into Session["CallalorYzm"], so the stored value
        // matches the one passed for the image.
        string VerifCodeCallalor = vCode.CreateRandomCode(5);
        VerifiCode.CreateImage(VerifCodeCallalor);
        Session["CallalorYzm"] = VerifCodeCallalor;
    }
}

public class down : System.Web.UI.Page
{
    private string DtempOne = string.Empty;
    private string DtempTwo = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        string Mid = AldaRaFun.AldaRaRequest("Did");
        int MidNum;
        // A missing or non-numeric Did becomes 0, and Mid is rebuilt from the parsed int, so only
        // digits reach the SQL below.
        if (!int.TryParse(Mid, out MidNum))
        {
            MidNum = 0;
        }
        Mid = MidNum.ToString();
        string DebSql = string.Empty;
        string MainUrlStr = string.Empty;
        string MactionStr = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        DebSql = "select CallalorJym,CallalorSsMl from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
        // The base address is CallalorJym and CallalorSsMl joined with no separator, and it is
        // used only for relative download addresses.
        MainUrlStr = AldaRaData.GetFieldValue(DebSql, "CallalorJym") + AldaRaData.GetFieldValue(DebSql, "CallalorSsMl");

        // Only the "down" action does anything; any other value leaves the response empty.
        switch (MactionStr)
        {
            case "down":
                // The counter is raised before the address is read, so a hit is counted even when
                // the address then proves too short and the user is sent back.
                DebSql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorSl=CallalorSl+1 where CallalorId=" + Mid;
                AldaRaData.ExecuteCmd(DebSql);
                DebSql = "select CallalorXzdz from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Mid;
                DtempTwo = AldaRaData.GetFieldValue(DebSql, "CallalorXzdz");
                // Requiring more than 10 characters also keeps the 7-character Substring below
                // from going past the end of the string.
                if (DtempTwo.Trim().Length > 10)
                {
                    if (DtempTwo.Trim().Substring(0, 7) == "http://")
                    {
                        DtempOne = DtempTwo;
                    }
                    else
                    {
                        DtempOne = MainUrlStr + DtempTwo;
                    }
                    MainUrlStr = DtempOne;
                    Response.Redirect(MainUrlStr);
                }
                else
                {
                    AldaRaFun.FunHistoryBack("Error!");
                }
                break;
        }

    }
}

public class connect : System.Web.UI.Page
{
    public string HdhListStr = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        /***************QQ互联登录****************/
        string Did = "";
        string DNc = "";
        string DTx = "";
        string Dhx = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        string DebSql = "";
        string CallalorYid = "";
        // The id of the login settings row becomes the CallalorLb parent key, which is used to
        // find the child row named by BeltedorSetMk.QqDlbl.
        DebSql = "select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + AllVar.HdhConectDsfdl + "'";
        CallalorYid = AldaRaData.GetFieldValue(DebSql, "CallalorId");
        if (string.IsNullOrEmpty(CallalorYid))
        {
            AldaRaFun.AldaRaOver("记录不存在！");
        }
        // If either lookup finds nothing, AldaRaOver is called with a message.
        DebSql = "select Count(CallalorWbz) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + BeltedorSetMk.QqDlbl + "' and CallalorLb=" + CallalorYid;
        if (AldaRaData.CountCmd(DebSql) == 0)
        {
            AldaRaFun.AldaRaOver("记录不存在！");
        }
        DebSql = "select CallalorYn,CallalorWbz from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + BeltedorSetMk.QqDlbl + "' and CallalorLb=" + CallalorYid;
        DataTable DT = AldaRaData.GetDataTable(DebSql);
        string DOpen = "";
        string DContion = "";
        try
        {
            if (DT.Rows.Count > 0)
            {
                DOpen = DT.Rows[0][0].ToString();
                DContion = DT.Rows[0][1].ToString();
            }
        }
        finally
        {
            // DT is disposed in finally, so the table is released even if reading a cell throws.
            if (DT != null)
            {
                ((IDisposable)DT).Dispose();
            }
        }
        // CallalorYn "n" marks the login as switched off. CallalorWbz must hold a value.
        if (DOpen == "n" || string.IsNullOrEmpty(DContion))
        {
            AldaRaFun.AldaRaOver("记录不存在！");
        }
        string DQqId = "";
        string DQqSecret = "";
        // CallalorWbz holds "appid,secret". IndexOf(',') > 0 needs at least one character before
        // the comma, so "123,abc" gives 123 and abc, while ",abc" or a value with no comma leaves
        // both empty.
        if (DContion.IndexOf(',') > 0)
        {
            DQqId = DContion.Split(',')[0];
            DQqSecret = DContion.Split(',')[1];
        }
        HdhListStr = "";
        HdhListStr += "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\n";
        HdhListStr += "<html xmlns=\"http://www.w3.org/1999/xhtml\">\n";
        HdhListStr += "<head>\n";
        HdhListStr += "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n";
        HdhListStr += "<meta name='viewport' content='width=device-width, initial-scale=1.0, minimum-scale=1.0, maximum-scale=2.0, user-scalable=yes' />\n";
        HdhListStr += "<title>Sign</title>\n";
        HdhListStr += "</head>\n";
        // The app id read above is placed in data-appid of the loader script, so an empty id is
        // written out as an empty attribute.
        HdhListStr += "<script type=\"text/javascript\" src=\"http://qzonestyle.gtimg.cn/qzone/openapi/qc_loader.js\" data-appid=\"" + DQqId + "\" data-redirecturi=\"http://www.sample-site.example/member/connect.aspx\" data-callback=\"true\" charset=\"utf-8\"></script>\n";
        HdhListStr += "<body>\n";
        HdhListStr += "<div>\n";
        switch (Dhx)
        {
            // Logging out clears both session keys and the member cookie, passing 0 where a login
            // passes 7. The page is then finished with no login button.
            case "qt"://qq退出
                Session[AllVar.SesDsfdl] = "";
                Session[AllVar.SesMem] = "";
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMemBeltedorEnCallalorHysj, null);
                AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet, AllVar.CokMemUse, "", 0);
                break;
            case "ok"://qq成功
                Did = AldaRaFun.AldaRaRequest("HdhId");
                DNc = AldaRaFun.AldaRaRequest("HdhNc");
                DTx = AldaRaFun.AldaRaRequest("HdhTx");
                // The joined id, nickname and avatar are stored even when no member row is linked
                // to this id, in which case SesMem keeps whatever it held before.
                Session[AllVar.SesDsfdl] = Did + AllVar.VarFglDh + DNc + AllVar.VarFglDh + DTx;
                // Quotes are doubled because Did is taken as it arrives from the query string.
                string DidSql = Did.Replace("'", "''");
                DebSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorHysj Where CallalorDsfId='" + DidSql + "'";
                if (AldaRaData.CountCmd(DebSql) > 0)
                {
                    DebSql = "select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj Where CallalorDsfId='" + DidSql + "'";
                    string Dmem = AldaRaData.GetFieldValue(DebSql, "CallalorYh");
                    Session[AllVar.SesMem] = Dmem;
                    AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet, AllVar.CokMemUse, Dmem, 7);
                }
                // The alert shows the current SesMem value, reloads the window that opened this
                // one and closes this one.
                AldaRaFun.AldaRaOver("<script language='javascript'>alert('您已经成功登陆" + Convert.ToString(Session[AllVar.SesMem]) + "');opener.location.reload();window.close();</script>");
                break;
            default:
                // By default the page hosts the login button. On success the script gets the
                // openId and returns to this page with action "ok" plus the HdhId, HdhNc and HdhTx
                // values read in the "ok" branch.
                HdhListStr += "<span id=\"qqLoginBtn\"></span>\n";
                HdhListStr += "<script type=\"text/javascript\">\n";
                HdhListStr += "Hdhid=\"\",Hdhtx=\"\",Hdhnc=\"\";";
                HdhListStr += "   //调用QC.Login方法，指定btnId参数将按钮绑定在容器节点中\n";
                HdhListStr += "   QC.Login({\n";
                HdhListStr += "       //btnId：插入按钮的节点id，必选\n";
                HdhListStr += "       btnId:\"qqLoginBtn\",    \n";
                HdhListStr += "       //用户需要确认的scope授权项，可选，默认all\n";
                HdhListStr += "       scope:\"all\",\n";
                HdhListStr += "       //按钮尺寸，可用值[A_XL| A_L| A_M| A_S|  B_M| B_S| C_S]，可选，默认B_S\n";
                HdhListStr += "       size: \"A_XL\"\n";
                HdhListStr += "   }, function(reqData, opts){//登录成功\n";
                HdhListStr += "       //根据返回数据，更换按钮显示状态方法\n";
                HdhListStr += "    QC.Login.getMe(function(openId, accessToken){  \n";
                HdhListStr += "        //alert(openId + reqData.nickname);  \n";
                HdhListStr += "       Hdhid=openId,Hdhnc=reqData.nickname,Hdhtx=reqData.figureurl_2;";
                HdhListStr += "       location.href='?" + AllVar.HdhVarZblm + "=ok&HdhId='+Hdhid+'&HdhNc='+Hdhnc+'&HdhTx='+Hdhtx;\n";
                HdhListStr += "    });  \n";
                HdhListStr += "       var dom = document.getElementById(opts['btnId']),\n";
                HdhListStr += "       _logoutTemplate=[\n";
                HdhListStr += "            //头像\n";
                HdhListStr += "            '<span><img src=\"{figureurl}\" class=\"{size_key}\"/></span>',\n";
                HdhListStr += "            //昵称\n";
                HdhListStr += "            '<span>{nickname}</span>',\n";
                HdhListStr += "            //退出\n";
                HdhListStr += "            '<span><a href=\"javascript:QC.Login.signOut();\">退出</a></span>'    \n";
                HdhListStr += "       ].join(\"\");\n";
                HdhListStr += "       dom && (dom.innerHTML = QC.String.format(_logoutTemplate, {\n";
                HdhListStr += "           nickname : QC.String.escHTML(reqData.nickname), //做xss过滤\n";
                HdhListStr += "           figureurl : reqData.figureurl_2\n";
                HdhListStr += "       }));\n";
                HdhListStr += "   }, function(opts){//注销成功\n";
                HdhListStr += "         alert('QQ登录 注销成功');\n";
                HdhListStr += "   }\n";
                HdhListStr += ");\n";
                HdhListStr += "</script>\n";
                break;
        }
        // Every branch that gets this far, logout and button alike, shares the header built above
        // and these closing tags before AldaRaOver writes the whole page.
        HdhListStr += "</body>\n";
        HdhListStr += "</html>\n";
        HdhGetSub.EndRunValue();
        AldaRaFun.AldaRaOver(HdhListStr);
    }
}
