/*
 * Builds the member-centre page shells and mobile navigation pieces as HTML strings.
 * BeltedorDnIframe and BeltedorSjIframe wrap finished body markup in a complete desktop or mobile
 * document. The two top-bar methods give the guest bar and the logged-in bar, and the logged-in
 * bar's title depends on the CallalorDalvobex route code. BeltedorSjMemMenu emits the links that
 * carry those route codes. Site settings come from the GetBeltedor argument, and the logged-in
 * member and third-party login id come from the ASP.NET session, so these calls need a live
 * HttpContext.
 */
using System;
using System.Linq;
using System.Text;
using TalraRa;
using System.Web;
using System.Data.SqlClient;
using TalraRa.PrivaNix;
using TorleLor.Share;
namespace TorleLor.Model
{
    /// <summary>
    /// 前台框架
    /// </summary>
    public class FentaToFrame
    {
        /// <summary>
        /// 电脑
        /// </summary>
        public string BeltedorDnIframe(string SourceContent, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // A new builder is used on every call. SourceContent is placed between the body tags
            // unchanged, so the caller must pass finished markup. Hegr is not read by this method.
            StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\"><head>");
            strb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n");
            // The site name CallalorGs is placed raw into the title and both meta attributes, so a
            // quote in it would end the attribute early.
            strb.Append("<title>" + Gh.GhCallalorBeltedor.CallalorGs + "会员中心</title>\n");
            strb.Append("<meta name=\"keywords\" content=\"" + Gh.GhCallalorBeltedor.CallalorGs + "\" />\n");
            strb.Append("<meta name=\"description\" content=\"" + Gh.GhCallalorBeltedor.CallalorGs + "\" />\n");
            // These paths are relative. The stylesheet lives in images under the page's own
            // folder, while the scripts are one level up in js, so the page has to be served from
            // a folder that sits next to js.
            strb.Append("<link type=\"text/css\" rel=\"stylesheet\" href=\"images/hdhcss.css\" />\n");
            strb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/js.js\"></script>\n");
            strb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/jquery-1.11.2.min.js\"></script>\n");
            strb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/dialog-plus-min.js\"></script>\n");
            //QQ登录
            if (HttpContext.Current.Session[AllVar.SesDsfdlId] != null)
            {
                // The QQ login loader script is only added when the session holds an app id; the
                // redirect target is built from CallalorJym plus the fixed connect page, so that
                // value must carry the site root with no trailing slash.
                strb.Append("<script type=\"text/javascript\" src=\"http://qzonestyle.gtimg.cn/qzone/openapi/qc_loader.js\" data-appid=\"" + HttpContext.Current.Session[AllVar.SesDsfdlId].ToString() + "\" data-redirecturi=\"" + Gh.GhCallalorBeltedor.CallalorJym + "/member/connect.aspx\" data-callback=\"true\" charset=\"utf-8\"></script>\n");
            }
            strb.Append("</head>\n");
            strb.Append("<body>\n");
            strb.Append(SourceContent);
            // The footer div is written with nothing inside it, so anything it shows comes from
            // the fot class styling.
            strb.Append("<div class=\"fot\">\n");
            strb.Append("</div>\n");
            strb.Append("</body>\n");
            strb.Append("</html>\n");

            return strb.ToString();
        }
        /// <summary>
        /// 手机
        /// </summary>
        public string BeltedorSjIframe(string SourceContent, string SourceHref, GetBeltedor Gh)
        {
            // The mobile shell reads no session data, and SourceHref is never used. The script and
            // stylesheet tags are written between the closing head tag and the opening body tag.
            StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">\n");
            strb.Append("<head>\n");
            strb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n");
            strb.Append("<meta name='viewport' content='width=device-width, initial-scale=1.0, minimum-scale=1.0, maximum-scale=2.0, user-scalable=yes' />\n");
            strb.Append("<title>\n会员中心</title>\n");
            strb.Append("</head>\n");
            // The value from AldaRaGetRandomInt(3) is added as a query string. When that value
            // changes, the URL changes, so the browser fetches mobjs.js, js.js and css.css again
            // instead of using a cached copy. The other files have fixed URLs.
            strb.Append("<script language=\"javascript\" src=\"images/mobjs.js?" + AldaRaSub.AldaRaFun.AldaRaGetRandomInt(3) + "\"></script>\n");
            strb.Append("<script language=\"javascript\" src=\"../js/js.js?" + AldaRaSub.AldaRaFun.AldaRaGetRandomInt(3) + "\"></script>\n");
            strb.Append("<script language=\"javascript\" src=\"../js/date.js\"></script>\n");
            strb.Append("<link rel=\"stylesheet\" href=\"images/css.css?" + AldaRaSub.AldaRaFun.AldaRaGetRandomInt(3) + "\"  />\n");
            strb.Append("<link rel=\"stylesheet\" href=\"../images/miniico/font-awesome.css\"  />\n");
            strb.Append("<link rel=\"stylesheet\" href=\"../images/animate.css\"  />\n");
            strb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/jquery-1.11.2.min.js\"></script>\n");
            // CallalorSjHybjt is appended as raw attribute text inside the div tag, so it must be
            // a complete attribute such as a style, or empty.
            strb.Append("<body>\n<div  class=\"main\"  " + Gh.GhCallalorBeltedor.CallalorSjHybjt + ">\n");
            // The caller's content sits inside the main div. Whatever attribute text
            // CallalorSjHybjt holds was written into that div's opening tag just above.
            strb.Append(SourceContent);
            strb.Append("</div>\n");
            // The foot block holds a fixed credit line and an empty fixedh div. It is separate
            // from the footfix bar written after it.
            strb.Append("<div class=\"foot\">\n");
            strb.Append("<div class=\"lrk\">\n");
            strb.Append("Writ By Dalvobex");
            strb.Append("</div>\n");
            strb.Append("<div class=\"fixedh\">\n");
            strb.Append("</div>\n");
            strb.Append("</div>\n");
            // CallalorSjHyTbj is also raw attribute text; the same value styles the top bars,
            // keeping the footer and header consistent.
            strb.Append("<div class=\"footfix\" " + Gh.GhCallalorBeltedor.CallalorSjHyTbj + ">\n");
            strb.Append("<div class=\"lrk\">\n");
            strb.Append(Gh.GhCallalorBeltedor.CallalorGs + "copyright @ " + DateTime.Today.Year.ToString());
            strb.Append("</div>\n");
            strb.Append("</div>\n");
            strb.Append("</div>\n</body>\n");
            strb.Append("</html>\n");

            return strb.ToString();
        }


        /// <summary>
        /// 未登录的
        /// </summary>
        public string BeltedorSjTopLoginNo(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr)
        {
            // The guest bar has a home icon, a fixed member-management title and a menu button.
            // Only Gh is read, for the bar's attribute text; Hegr is not used.
            StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("<ul class=\"nytop\"  " + Gh.GhCallalorBeltedor.CallalorSjHyTbj + " >\n");
            strb.Append("<li class='l' >\n");
            strb.Append("<a href=\"./\">\n");
            strb.Append("<span class='fa fa-home'></span>");
            strb.Append("</a>\n");
            strb.Append("</li>\n");
            strb.Append("<li class='c' >\n");
            strb.Append("<a>会员管理</a>\n");
            strb.Append("</li>\n");
            strb.Append("<li class='r' >\n");
            // The click handler reads the inline style.display of NyXlcd. If it equals 'block', it
            // calls openhide with 'none'; for any other value, including the empty value of a div
            // with no inline display, it calls openhide with 'block'.
            strb.Append("<a class='sy' onclick=\"if(document.getElementById('NyXlcd').style.display=='block'){openhide('NyXlcd','none')}else{openhide('NyXlcd','block')}\">\n");
            strb.Append("<span class='fa fa-navicon' style='float: right;width: 30px;'></span>");
            strb.Append("</a>\n");
            strb.Append("</li>\n");
            strb.Append("</ul>\n");
            // The dropdown that the menu button toggles holds just two links: the site home page
            // and the member centre (DHy=m).
            strb.Append("<div  id=\"NyXlcd\" >\n");
            strb.Append("<div class=\"cdhs\">\n");
            strb.Append("<a href='./' class=\"checked\">\n返回首页</a>\n");
            strb.Append("<a href='?DHy=m' class=\"checked\">\n会员中心</a>\n");
            strb.Append("</div>\n");
            strb.Append("</div >\n");
            return strb.ToString();
        }

        /// <summary>
        /// 登录之后的
        /// </summary>
        public string BeltedorSjTopLoginOk(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr)
        {
            // strout is the value returned. strcon holds only the bar title and is used only in
            // the titled-bar branch.
            string strout = "";
            string strcon = "";
            // An empty CallalorDalvobex means the member home page, which gets the avatar header
            // instead of a titled bar.
            string TsUrl = Hegr.CallalorDalvobex;
            // Trim is called on Hegr.CallalorDalvobex, so it must not be null. A value made only
            // of spaces counts as empty and leads to the avatar header.
            if (TsUrl.Trim().Length == 0)
            {
                // Loads the member record whose CallalorYh column matches the username stored in
                // the session under SesMem.
                BeltedorEnCallalorHysj HeHysj = new BeltedorEnCallalorHysj();
                HeHysj.setValue(AldaRaSub.AldaRaFun.AldaRaGetSesVal(AllVar.SesMem), "CallalorYh", "", false);
                // The avatar path is CallalorTp with every "|n" removed, placed under ../ and
                // HTML-encoded. The onerror handler swaps in images/user.png if the file fails to
                // load. The name and level name are encoded too, and the avatar links to the
                // uphead route.
                strout = "\r\n            <div class='mobdbk'>\r\n            <div class='l'>\r\n            <a href='?Dhy=m&CallalorDalvobex=uphead'><img src='../" + HttpUtility.HtmlEncode(HeHysj.CallalorTp.Replace("|n", "")) + "' onerror=\"this.src='images/user.png';\"></a>\r\n            <b>" + HttpUtility.HtmlEncode(HeHysj.CallalorXm) + "</b>\r\n<div class='hydj'>" + HttpUtility.HtmlEncode(HeHysj.CallalorHyLbMc) + "</div>\r\n            </div>\r\n            </div>\r\n            ";
            }
            else
            {
                // Maps the CallalorDalvobex route code to the bar title; any unlisted code,
                // including ones the menu does link to such as zkfb, shows the generic
                // member-centre title.
                switch (TsUrl)
                {
                    case "wdwg":
                        strcon = "我的文稿";
                        break;
                    case "zwfb":
                        strcon = "捐物管理";
                        break;
                    case "gwc":
                        strcon = "我的购物车";
                        break;
                    case "ddgl":
                        strcon = "订单管理";
                        break;
                    case "shdz":
                        strcon = "收货地址";
                        break;
                    case "zhye":
                        strcon = "账户余额";
                        break;
                    case "zndx":
                        strcon = "我的纸条";
                        break;
                    case "grzl":
                        strcon = "修改我的资料";
                        break;
                    case "card":
                        strcon = "会员卡";
                        break;
                    case "xgmm":
                        strcon = "修改我的密码";
                        break;
                    default:
                        strcon = "会员中心";
                        break;

                }
                // The titled bar's back arrow uses history.back, and the home icon links to
                // ./?dhy=m. strcon always comes from the fixed list above, so it is inserted
                // without encoding.
                strout = "\r\n                <ul class=\"nytop\"  " + Gh.GhCallalorBeltedor.CallalorSjHyTbj + " >\r\n                <li class='l'>\r\n                <a class='fh' onclick=\"history.back(-1);\"><span class='fa fa-angle-left'></span></a>\r\n                </li>\r\n                <li class='c'>\r\n                <a class='bt'>" + strcon + "</a>\r\n                </li>\r\n                <li class='r'>\r\n                <a class='sy' href=\"./?dhy=m\"><span class='fa fa-home'></span></a>\r\n                </li>\r\n                </ul>\r\n            ";
            }

            return strout;
        }

        /// <summary>
        /// 手机尾部
        /// </summary>
        public static string BeltedorSjfot()
        {
            // Always returns an empty string; the mobile footer is built in BeltedorSjIframe
            // instead.
            string strout = "";
            return strout;
        }

        /// <summary>
        /// 会员菜单
        /// </summary>
        public static string BeltedorSjMemMenu(GetBeltedor Gh, bool t)
        {
            // Hmp provides BeltedorSjDefaultUrl, which is called again for each link. Every link
            // appends "&CallalorDalvobex=code", so that URL must already contain a query string.
            FentaToPublic Hmp = new FentaToPublic();
            StringBuilder strout = new System.Text.StringBuilder();
            // When t is false, nothing is appended and the method returns an empty string.
            if (t)
            {
                strout.Append("<ul class=\"sjcd\">\n");
                // The article and donation links need the site flag donformemberartic to equal "y"
                // exactly, and each one also needs its own FunIsTouGao check to pass for "news" or
                // "donate".
                if (BeltedorDataProcess.GetCsbData("donformemberartic") == "y")
                {
                    if (TalraRa.BeltedorModel.BeltedorGetFun.FunIsTouGao("news", "y"))
                    {
                        strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=wdwg\">\n<span class='fa fa-book'></span><h5>我的文稿</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    }
                    if (TalraRa.BeltedorModel.BeltedorGetFun.FunIsTouGao("donate", "y"))
                    {
                        strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=zwfb\">\n<span class='fa fa-gear'></span><h5>捐物管理</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    }
                }
                // This if/else gives either the zkfb link or a ddgl donation-order link, never
                // both. A second ddgl link can still appear below when donfororderadmin is "y".
                if (BeltedorDataProcess.GetMemZkxxfbYn())
                {
                    strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=zkfb\">\n<span class='fa fa-th-list'></span><h5>捐款管理</h5><b class='fa fa-angle-right'></b></a></li>\n");
                }
                else
                {
                    strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=ddgl\">\n<span class='fa fa-money'></span><h5>捐款订单</h5><b class='fa fa-angle-right'></b></a></li>\n");
                }
                // The order block adds five links, but only when donfororderadmin is exactly "y".
                // "我的捐款" reuses the ddgl route with lx=2 added.
                if (TalraRa.BeltedorDataProcess.GetCsbData("donfororderadmin") == "y")
                {
                    strout.Append("<li ><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=gwc\">\n<span class='fa fa-shopping-cart'></span><h5>我的购物车</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=ddgl\">\n<span class='fa fa-th-list'></span><h5>订单管理</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=shdz\">\n<span class='fa fa-address-card-o'></span><h5>收货地址</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=ddgl&lx=2\">\n<span class='fa fa-th-list'></span><h5>我的捐款</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=zhye\">\n<span class='fa fa-rmb'></span><h5>账户余额</h5><b class='fa fa-angle-right'></b></a></li>\n");
                }
                strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=zndx\">\n<span class='fa fa-commenting-o'></span><h5>我的纸条</h5><b class='fa fa-angle-right'></b></a></li>\n");
                strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=grzl\">\n<span class='fa fa-user-o'></span><h5>个人资料</h5><b class='fa fa-angle-right'></b></a></li>\n");
                // The membership-card link depends only on the _boolDonforhdhwhykgl flag of the
                // passed GetBeltedor.
                if (Gh._boolDonforhdhwhykgl)
                {
                    strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=card\">\n<span class='fa fa-th-list'></span><h5>会员卡</h5><b class='fa fa-angle-right'></b></a></li>\n");
                }
                strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=xgmm\">\n<span class='fa fa-lightbulb-o'></span><h5>修改密码</h5><b class='fa fa-angle-right'></b></a></li>\n");
                // The logout link goes to the tcdl route and calls checkclick with a confirmation
                // message on click. The fixed links before it always appear when t is true.
                strout.Append("<li><a href=\"" + Hmp.BeltedorSjDefaultUrl() + "&CallalorDalvobex=tcdl\" onclick=\"checkclick('退出登录?');\">\n<span class='fa fa-sign-out'></span><h5>退出登录</h5><b class='fa fa-angle-right'></b></a></li>\n");
                strout.Append("</ul>\n");
            }
            return strout.ToString();
        }


    }
}
