/*
 * Builds the admin header frame as one HTML string (title, stylesheet, a welcome bar naming the
 * site from the guide object, a home link and four placeholder menu links) and passes it to
 * AldaRaOver.
 */
using System;

using AldaRaSub;
using FennoNor;
using TalraRa;
using AldaRa.AppCode;
using AldaRa.AppCode.AppSys;

public partial class Admin_Hdhhead : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GetBeltedor gh = new GetBeltedor();//初始化引导类
        gh.SetValue("y");//严谨授权
        // Built fresh on each load in a local string, so requests do not share it.
        string HdhListStr = "<html xmlns='http://www.w3.org/1999/xhtml'>";
        HdhListStr += "<head>";
        HdhListStr += "<title>后台管理中心</title>";
        HdhListStr += "<link type='text/css' rel='Stylesheet' href='images/css.css' />";
        HdhListStr += "</head>";
        // When the "donfortestonline" check returns false, a script is written that compares
        // top.location with self.location. It therefore redirects to the default file only when
        // this header is the top window rather than inside a frame.
        if (!HdhDataGet.GetCsYn("donfortestonline"))
        {
            AldaRaFun.AldaRaWrite("<script language=\"javascript\">if(top.location ==self.location){location.href='" + BeltedorGetFun.GetDefaultFile() + "';}</script>");
        }
        HdhListStr += "<body style='background:#1C91DB;'>";
        HdhListStr += "<div class='dallt' id='dallt'>";
        // The site name comes from the guide object set up above with SetValue("y").
        HdhListStr += "<span >欢迎您进入【" + gh.CallalorGs + "】后台，程序编写：Dalvobex</span>";
        HdhListStr += "<a href='../' target='_blank'>返回网站首页</a>";
        HdhListStr += "</div>";
        HdhListStr += "<div class='dallb'>";
        HdhListStr += "<a href='#'>设置</a>";
        HdhListStr += "<a href='#'>站点</a>";
        HdhListStr += "<a href='#'>小程序</a>";
        HdhListStr += "<a href='#'>公众号</a>";
        HdhListStr += "</div>";
        HdhListStr += "</body>";
        HdhListStr += "</html>";
        // AldaRaOver receives the finished markup; everything after the closing html tag has
        // already been appended.
        AldaRaFun.AldaRaOver(HdhListStr);
    }
}
