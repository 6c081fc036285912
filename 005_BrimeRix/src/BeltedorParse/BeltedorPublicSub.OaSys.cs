/*
 * Builds the HTML of an admin desktop page as one string, and only for a caller that passes the
 * admin login check; otherwise it calls the redirect to login.aspx. For a logged-in admin it joins
 * a head that turns off caching and loads a theme stylesheet chosen by a stored number. It then
 * adds a grid of forty identical icon images. It ends with a footer holding a status area and a
 * hidden input, and an empty modelLable container.
 */
using System;
using System.Collections.Generic;
using System.Web;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using AldaRaSub;
  
using FennoNor;
using TalraRa;
using TalraRa.BeltedorModel;
namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorPublicSub
    {
        /// <summary>
        /// Gh supplies both the login state checked by FunAdminLogin and the settings read from
        /// GhCallalorBeltedor: CallalorCss picks the theme and CallalorGs starts the page title.
        /// </summary>
        public string GetOaSys(GetBeltedor Gh)
        {
            BeltedorPublicSub F = new BeltedorPublicSub();
            Dictionary<string, string> rt = new Dictionary<string, string>
            {
                {"首页", " <a  onclick='BeltedorToRight(\"hdhadmin.aspx\")' class=\"dban\">管理首页</a>"},
                {"图标", "<a class=\"dban\" onmouseover=\"document.getElementById('pictureicolist').style.display='block';\" onmouseout=\"document.getElementById('pictureicolist').style.display='none';\">图标</a>\n"},
                {"通讯录", " <a class=\"dban\" onclick=\"aldaRaOpenIframes('内部通讯录','92%;','BeltedorAdmin.aspx?CallalorDalvobex=lbtxl','modelLable','lbtxl','hdhztl','hdhtckall')\">通讯录</a>"},
                {"域名授权", " <a class=\"dban\" onclick=\"aldaRaOpenIframes('域名授权','92%;','Hdhadmin.aspx?CallalorDalvobex=ymgl','modelLable','ymgl','hdhztl','hdhtckall')\">域名授权</a>"},
            };

            // This stays empty on the branch that calls the redirect, so that branch returns an
            // empty string if control comes back to this method.
            var hdhokall = "";
            if (!BeltedorGetFun.FunAdminLogin(Gh)) { AldaRaFun.AldaRaToDirection("login.aspx"); }
            else
            {
                var hdhneiyom = AldaRaFun.AldaRaGetRandomNum(5, "1");
                // The stored theme value is turned into a number and then into an
                // BeltedorAdminCssValue member name, which becomes the stylesheet file name
                // images/<name>.css. If the number matches no enum member, Enum.GetName returns
                // null and the link becomes images/.css.
                var hdhcss = Enum.GetName(typeof(BeltedorMainEnum.BeltedorAdminCssValue), AldaRaFun.AldaRaGetNum(Gh.GhCallalorBeltedor.CallalorCss));

                // The three cache-related meta tags together ask browsers not to reuse a stored
                // copy. The title is CallalorGs followed directly by BeltedorSetMk.Htglzx, with no
                // separator. The scripts load in the order written, and jQuery comes after js.js,
                // hdhcrm.js and date.js.
                hdhokall = "\r\n                <html xmlns='http://www.w3.org/1999/xhtml'>"
                    + "\r\n                 <head>"
                    + "\r\n                  <meta http-equiv='X-UA-Compatible' content='IE=edge,chrome=1'/>"
                    + "\r\n                  <meta name='renderer' content='webkit'>"
                    + "\r\n                  <meta http-equiv='pragma' content='no-cache' />"
                    + "\r\n                  <meta http-equiv='Cache-Control' content='no-cache, must-revalidate' />"
                    + "\r\n                  <meta http-equiv='expires' content='0' />"
                    + "\r\n                  <title>" + Gh.GhCallalorBeltedor.CallalorGs + BeltedorSetMk.Htglzx + "</title>"
                    + "\r\n                  <link type='text/css' rel='Stylesheet' href='images/" + hdhcss + ".css' />"
                    + "\r\n                  <link type='text/css' rel='Stylesheet' href='../images/miniico/font-awesome.css' />"
                    + "\r\n"
                    + "\r\n                  <link type='text/css' rel='stylesheet' href='/js/layui/css/layui.css' />"
                    + "\r\n                  <link type='text/css' rel='stylesheet' href='/images/hdhlayuilist.css' />"
                    + "\r\n                  <script type='text/javascript' charset='utf-8' src='../js/js.js'></script>"
                    + "\r\n                  <script type='text/javascript' charset='utf-8' src='../js/hdhcrm.js'></script>"
                    + "\r\n                  <script type='text/javascript' charset='utf-8' src='../js/date.js'></script>"
                    + "\r\n                  <script type='text/javascript' charset='utf-8' src='../js/jquery-1.9.1.min.js'></script>"
                    + "\r\n"
                    + "\r\n"
                    + "\r\n                 </head>"
                    + "\r\n                 <body>"
                    + "\r\n                 <table width=100% height=100% border=0 class='tabledkj'>"
                    + "\r\n                 <tr><td class='kjmid'>"
                    + "\r\n"
                    + "\r\n<div class='icon-grid'>\r\n";
                // Every image uses the same source, and only the alt text varies, cycling through
                // Icon 1 to Icon 4 by i % 4 + 1. For example, i = 0 gives Icon 1, i = 5 gives Icon
                // 2 and i = 39 gives Icon 4.
                for (int i = 0; i < 40; i++)
                {
                    hdhokall += "  <img src='images/hdhcmslogo.png' alt='Icon " + (i % 4 + 1) + "'>\r\n";
                }
                // The footer row is 30 high. The ids hdhztl and hdhtckall are the same ones named
                // as arguments in the aldaRaOpenIframes link strings above.
                hdhokall += "  <!-- ... 更多图标 ... -->"
                    + "\r\n</div>"
                    + "\r\n                 </td></tr>"
                    + "\r\n                 <tr><td height=30>"
                    + "\r\n"
                    + "\r\n<div class='dkjfot'>"
                    + "\r\n<div class='dlzkj'>"
                    + "\r\n"
                    + "\r\n</div>"
                    + "\r\n<div class='drztl' id='hdhztl'>"
                    + "\r\n<input type='hidden' value='' id='hdhtckall'>"
                    + "\r\n</div>"
                    + "\r\n</div>"
                    + "\r\n"
                    + "\r\n</td></tr>\r\n";
                // modelLable is the container id also passed to aldaRaOpenIframes. It is placed
                // after the table and before the body closes.
                hdhokall += "</table>\r\n                 <div id=\"modelLable\"></div>\r\n                 </body>\r\n                </html>\r\n                ";
            }
            // The result is either the empty string or the whole page, never a partial page.
            return hdhokall;
        }
    }
}
