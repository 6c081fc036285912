/*
 * Builds the HTML strings for the member area: the desktop and mobile page shells, the mobile
 * header bar for guests and for logged-in members, and the mobile member menu. Each method
 * assembles its markup in document order and returns it as one string, and nothing here writes to
 * the response. Site settings come from Gh.GhCallalorBeltedor, request values from Hegr, and login
 * state from the session through AldaRaFun and AllVar keys. The menu entries carry CallalorKenbest
 * codes, and BeltedorSjTopLoginOk maps those codes back to a bar title. A code added to the menu
 * needs a matching case in that switch, or its page shows the default title.
 */
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorModel;
using TorleLor.Share;
using AldaRaSub;
using System.Text;
using System.Web;

namespace TorleLor.Model
{
    /// <summary>
    /// The class holds no fields, so one instance can be reused for any number of renders, and its
    /// two static methods need no instance at all. Each method reads only its arguments, the
    /// session and static helpers.
    /// </summary>
    public class FentaToFrame
    {
        /// <summary>
        /// Wraps SourceContent in a complete desktop page. CallalorGs fills the title, the keywords
        /// and the description, and SourceContent goes into the body as it is.
        /// </summary>
        public string BeltedorDnIframe(
            string SourceContent,
            BeltedorEnGlobalRequset Hegr,
            GetBeltedor Gh)
        {
            // The desktop shell is written strictly in order: charset, title and meta,
            // stylesheets, scripts, the optional loader, then the body. Moving an Append moves
            // that markup within the page.
            var stb = new StringBuilder();
            stb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\"><head>");
            stb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n");
            stb.Append("<title>" + Gh.GhCallalorBeltedor.CallalorGs + "会员中心</title>\n");
            stb.Append("<meta name=\"keywords\" content=\"" + Gh.GhCallalorBeltedor.CallalorGs + "\" />\n");
            stb.Append("<meta name=\"description\" content=\"" + Gh.GhCallalorBeltedor.CallalorGs + "\" />\n");
            // Only this stylesheet is rooted at CallalorSsMl. The prefix is joined directly before
            // "images/", so it must end with a slash or be empty.
            stb.Append("<link type=\"text/css\" rel=\"stylesheet\" href=\"" + Gh.GhCallalorBeltedor.CallalorSsMl + "images/miniico/font-awesome.css\" />\n");
            stb.Append("<link type=\"text/css\" rel=\"stylesheet\" href=\"images/hdhcss.css\" />\n");
            // The script paths are relative, so ../js resolves against the page URL. For a page
            // under /member/, this loads /js/js.js. js.js comes first, then jQuery, then
            // dialog-plus-min.js.
            stb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/js.js\"></script>\n");
            stb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/jquery-1.11.2.min.js\"></script>\n");
            stb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/dialog-plus-min.js\"></script>\n");
            // The QQ Connect loader is added only when the session holds SesDsfdlId. That session
            // value becomes data-appid, and the redirect points at member/connect.aspx under
            // CallalorJym.
            if (HttpContext.Current.Session[AllVar.SesDsfdlId] != null)
            {
                // 三方接口
                stb.Append("<script type=\"text/javascript\" src=\"http://qzonestyle.gtimg.cn/qzone/openapi/qc_loader.js\" data-appid=\"" + HttpContext.Current.Session[AllVar.SesDsfdlId].ToString() + "\" data-redirecturi=\"" + Gh.GhCallalorBeltedor.CallalorJym + "/member/connect.aspx\" data-callback=\"true\" charset=\"utf-8\"></script>\n");
            }
            // The head closes only after the optional loader script, so that script stays inside
            // head.
            stb.Append("</head>\n");
            stb.Append("<body>\n");
            // 主体
            stb.Append(SourceContent);
            // SourceContent is appended unchanged, so its encoding is up to the caller. Any html
            // or body tags it carries end up nested inside this body.
            stb.Append("</body>\n");
            stb.Append("</html>\n");

            return stb.ToString();
        }

        /// <summary>
        /// Mobile page shell: a viewport meta, cache-busted scripts and styles, a div.main that
        /// holds SourceContent, and a footer built from site settings. Only CallalorSjHybjt,
        /// CallalorBt, CallalorSjHyTbj and CallalorGs vary the output.
        /// </summary>
        public string BeltedorSjIframe(
            string SourceContent,
            string SourceHref,
            GetBeltedor Gh)
        {
            var stb = new StringBuilder();
            stb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">\n");
            stb.Append("<head>\n");
            stb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n");
            stb.Append("<meta name='viewport' content='width=device-width, initial-scale=1.0, minimum-scale=1.0, maximum-scale=2.0, user-scalable=yes' />\n");
            // Unlike the desktop shell, the title is fixed text and carries no site name.
            stb.Append("<title>\n会员中心</title>\n");
            // The head closes before the script and link tags that follow, so they are emitted
            // between head and body rather than inside head.
            stb.Append("</head>\n");
            // The random number from AldaRaGetRandomInt(3) changes the query string on every
            // render. The browser then fetches mobjs.js, js.js and css.css again instead of using
            // a cached copy. The other files have no suffix and stay cacheable.
            stb.Append("<script language=\"javascript\" src=\"images/mobjs.js?" + AldaRaFun.AldaRaGetRandomInt(3).ToString() + "\"></script>\n");
            // Each AldaRaGetRandomInt call is separate, so the three cache-busting suffixes need
            // not match one another.
            stb.Append("<script language=\"javascript\" src=\"../js/js.js?" + AldaRaFun.AldaRaGetRandomInt(3).ToString() + "\"></script>\n");
            stb.Append("<script language=\"javascript\" src=\"../js/date.js\"></script>\n");
            stb.Append("<link rel=\"stylesheet\" href=\"images/css.css?" + AldaRaFun.AldaRaGetRandomInt(3).ToString() + "\"  />\n");
            stb.Append("<link rel=\"stylesheet\" href=\"../images/miniico/font-awesome.css\"  />\n");
            stb.Append("<link rel=\"stylesheet\" href=\"../images/animate.css\"  />\n");
            // jQuery has no random suffix, so it stays cacheable like date.js and the two fixed
            // stylesheets.
            stb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/jquery-1.11.2.min.js\"></script>\n");
            // CallalorSjHybjt goes into the opening tag as raw text, so it has to be a whole
            // attribute or empty for the tag to stay well formed.
            stb.Append("<body>\n<div  class=\"main\"  " + Gh.GhCallalorBeltedor.CallalorSjHybjt + ">\n");
            stb.Append(SourceContent);
            stb.Append("</div>\n");
            stb.Append("<div class=\"foot\">\n");
            stb.Append("<div class=\"lrk\">\n");
            // CallalorBt is the only value null-guarded here. When it is null, div.lrk is simply
            // left empty.
            stb.Append(Gh.GhCallalorBeltedor.CallalorBt ?? "");
            stb.Append("</div>\n");
            stb.Append("<div class=\"fixedh\">\n");
            stb.Append("</div>\n");
            stb.Append("</div>\n");
            // CallalorSjHyTbj goes raw into the footfix tag, just as CallalorSjHybjt does on
            // div.main. The header methods put the same value on the nytop bar, so one setting
            // styles both the bar and the footer.
            stb.Append("<div class=\"footfix\" " + Gh.GhCallalorBeltedor.CallalorSjHyTbj + ">\n");
            stb.Append("<div class=\"lrk\">\n");
            stb.Append(Gh.GhCallalorBeltedor.CallalorGs + "copyright @ " + System.DateTime.Today.Year.ToString());
            stb.Append("</div>\n");
            stb.Append("</div>\n");
            stb.Append("</div>\n</body>\n");
            stb.Append("</html>\n");

            return stb.ToString();
        }

        /// <summary>
        /// Mobile header for a visitor who is not logged in. It has a bar with a home link, a fixed
        /// title and a menu button, followed by the NyXlcd drop-down. Only CallalorSjHyTbj varies
        /// the output, and the rest is fixed markup.
        /// </summary>
        public string BeltedorSjTopLoginNo(
            GetBeltedor Gh,
            BeltedorEnGlobalRequset Hegr)
        {
            var stb = new StringBuilder();
            stb.Append(
                "<ul class=\"nytop\"  " + Gh.GhCallalorBeltedor.CallalorSjHyTbj + " >\n");
            stb.Append(
                "<li class='l' >\n" +
                "<a href=\"./\">\n" +
                "<span class='fa fa-home'></span>" +
                "</a>\n" +
                "</li>\n");
            stb.Append(
                "<li class='c' >\n" +
                "<a>会员管理</a>\n" +
                "</li>\n");
            // The menu button toggles NyXlcd through openhide by reading its inline display style.
            // On the first click no inline display is set yet, so the test fails, the else branch
            // runs and the panel opens with block.
            stb.Append(
                "<li class='r' >\n" +
                "<a class='sy' onclick=\"if(document.getElementById('NyXlcd').style.display=='block'){openhide('NyXlcd','none')}else{openhide('NyXlcd','block')}\">\n" +
                "<span class='fa fa-navicon' style='float: right;width: 30px;'></span>" +
                "</a>\n" +
                "</li>\n");
            stb.Append(
                "</ul>\n");
            // The drop-down holds two links: ./ and ?DHy=m. Both carry the checked class.
            stb.Append(
                "<div  id=\"NyXlcd\" >\n" +
                "<div class=\"cdhs\">\n" +
                "<a href='./' class=\"checked\">\n返回首页</a>\n" +
                "<a href='?DHy=m' class=\"checked\">\n会员中心</a>\n" +
                "</div>\n" +
                "</div >\n");

            return stb.ToString();
        }

        /// <summary>
        /// Mobile header for a logged-in member. With no CallalorKenbest it shows the avatar card,
        /// and with one it shows a title bar with back and home buttons. CallalorKenbest must not be
        /// null, since Trim is called on it.
        /// </summary>
        public string BeltedorSjTopLoginOk(
            GetBeltedor Gh,
            BeltedorEnGlobalRequset Hegr)
        {
            // One of the two branches below always assigns returnnr, so the empty starting value
            // is never returned.
            var returnnr = "";
            var gjhref = "";
            var kenbest = Hegr.CallalorKenbest;
            // A value made only of spaces counts as empty here, so it shows the avatar card rather
            // than the title bar.
            if (kenbest.Trim().Length == 0)
            {
                var hysjkey = new BeltedorEnCallalorHysj();
                // The member record is filled from the SesMem session value together with the
                // CallalorYh field name.
                hysjkey.setValue(AldaRaFun.FunGetSesVal(AllVar.SesMem), "CallalorYh", "", false);
                // Every "|n" marker is removed from the picture path, and the result is
                // HTML-encoded after ../. If the image fails to load, onerror swaps in
                // images/user.png. The avatar links to the uphead page with Dhy=m, and the desktop
                // home page links to that page too.
                returnnr =
                    "\r\n" +
                    "            <div class='mobdbk'>\r\n" +
                    "            <div class='l'>\r\n" +
                    $"            <a href='?Dhy=m&CallalorKenbest=uphead'><img src='../{HttpUtility.HtmlEncode(hysjkey.CallalorTp.Replace("|n", ""))}' onerror=\"this.src='images/user.png';\"></a>\r\n" +
                    $"            <b>{HttpUtility.HtmlEncode(hysjkey.CallalorXm)}</b>\r\n" +
                    $"<div class='hydj'>{hysjkey.CallalorHyLbMc}</div>\r\n" +
                    "            </div>\r\n" +
                    "            </div>\r\n" +
                    "            ";
            }
            else
            {
                // Maps the CallalorKenbest codes used by the menu links to the bar title. Matching
                // is exact and case-sensitive on the untrimmed value. Any other code, such as zkfb
                // or tcdl, gets the default title. The ddgl link with lx=2 shows the order title
                // too, because only CallalorKenbest is checked.
                switch (kenbest)
                {
                    case "wdwg":
                        gjhref = "我的文稿";
                        break;
                    case "zwfb":
                        gjhref = "捐物管理";
                        break;
                    case "gwc":
                        gjhref = "我的购物车";
                        break;
                    case "ddgl":
                        gjhref = "订单管理";
                        break;
                    case "shdz":
                        gjhref = "收货地址";
                        break;
                    case "zhye":
                        gjhref = "账户余额";
                        break;
                    case "zndx":
                        gjhref = "我的纸条";
                        break;
                    case "grzl":
                        gjhref = "修改我的资料";
                        break;
                    case "card":
                        gjhref = "会员卡";
                        break;
                    case "xgmm":
                        gjhref = "修改我的密码";
                        break;

                    default:
                        gjhref = "会员中心";
                        break;
                }

                // The back button calls history.back, and the home button goes to ./?dhy=m. gjhref
                // is joined without encoding, but it only ever holds one of the fixed titles set
                // in the switch.
                returnnr =
                    "\r\n" +
                    "                <ul class=\"nytop\"  " + Gh.GhCallalorBeltedor.CallalorSjHyTbj + " >\r\n" +
                    "                <li class='l'>\r\n" +
                    "                <a class='fh' onclick=\"history.back(-1);\"><span class='fa fa-angle-left'></span></a>\r\n" +
                    "                </li>\r\n" +
                    "                <li class='c'>\r\n" +
                    "                <a class='bt'>" + gjhref + "</a>\r\n" +
                    "                </li>\r\n" +
                    "                <li class='r'>\r\n" +
                    "                <a class='sy' href=\"./?dhy=m\"><span class='fa fa-home'></span></a>\r\n" +
                    "                </li>\r\n" +
                    "                </ul>\r\n" +
                    "            ";
            }

            return returnnr;
        }

        /// <summary>
        /// Always returns an empty string. It takes no parameters and reads no state.
        /// </summary>
        public static string BeltedorSjfot()
        {
            return "";
        }

        // 移动端会员菜单
        public static string BeltedorSjMemMenu(
            GetBeltedor Gh,
            bool t)
        {
            // Returns an empty string when t is false. Each entry appends "&CallalorKenbest=..." to
            // BeltedorSjDefaultUrl(), so that URL is expected to carry a query string already.
            var memp = new FentaToPublic();
            var stb = new StringBuilder();
            if (t)
            {
                // A new FentaToPublic is created on each call only to build link bases.
                // BeltedorSjDefaultUrl is called again for every entry rather than once.
                stb.Append("<ul class=\"sjcd\">\n");
                // donformemberartic
                if (BeltedorDataProcess.GetCsbData("donformemberartic") == "y")
                {
                    // Each submission entry needs both the donformemberartic switch and its own
                    // FunIsTouGao check for news, donate or donation. With the outer switch off,
                    // all three are left out whatever FunIsTouGao would say.
                    if (BeltedorGetFun.FunIsTouGao("news", "y"))
                    {
                        stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=wdwg\">\n<span class='fa fa-book'></span><h5>我的文稿</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    }
                    if (BeltedorGetFun.FunIsTouGao("donate", "y"))
                    {
                        stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=zwfb\">\n<span class='fa fa-gear'></span><h5>捐物管理</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    }
                    if (BeltedorGetFun.FunIsTouGao("donation", "y"))
                    {
                        stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=zkfb\">\n<span class='fa fa-th-list'></span><h5>捐款发布</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    }
                }
                if (BeltedorDataProcess.GetCsbData("donfororderadmin") == "y")
                {
                    // The five order entries are added together under donfororderadmin. Two of
                    // them share the ddgl code and differ only by lx=2.
                    stb.Append("<li ><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=gwc\">\n<span class='fa fa-shopping-cart'></span><h5>我的购物车</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=ddgl\">\n<span class='fa fa-th-list'></span><h5>订单管理</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=shdz\">\n<span class='fa fa-address-card-o'></span><h5>收货地址</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=ddgl&lx=2\">\n<span class='fa fa-th-list'></span><h5>我的捐款</h5><b class='fa fa-angle-right'></b></a></li>\n");
                    stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=zhye\">\n<span class='fa fa-rmb'></span><h5>账户余额</h5><b class='fa fa-angle-right'></b></a></li>\n");
                }

                // The note, profile, password and logout entries do not depend on any switch. Only
                // the member card entry between them depends on Gh._boolDonforhdhwhykgl.
                stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=zndx\">\n<span class='fa fa-commenting-o'></span><h5>我的纸条</h5><b class='fa fa-angle-right'></b></a></li>\n");
                stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=grzl\">\n<span class='fa fa-user-o'></span><h5>个人资料</h5><b class='fa fa-angle-right'></b></a></li>\n");
                if (Gh._boolDonforhdhwhykgl)
                {
                    stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=card\">\n<span class='fa fa-th-list'></span><h5>会员卡</h5><b class='fa fa-angle-right'></b></a></li>\n");
                }

                stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=xgmm\">\n<span class='fa fa-lightbulb-o'></span><h5>修改密码</h5><b class='fa fa-angle-right'></b></a></li>\n");
                // Clicking the tcdl entry runs checkclick with a confirmation prompt. The onclick
                // does not return its result to the link.
                stb.Append("<li><a href=\"" + memp.BeltedorSjDefaultUrl() + "&CallalorKenbest=tcdl\" onclick=\"checkclick('退出登录?');\">\n<span class='fa fa-sign-out'></span><h5>退出登录</h5><b class='fa fa-angle-right'></b></a></li>\n");
                stb.Append("</ul>\n");
            }

            // With t true and every switch off, the list still holds four entries: zndx, grzl,
            // xgmm and tcdl.
            return stb.ToString();
        }
    }
}
