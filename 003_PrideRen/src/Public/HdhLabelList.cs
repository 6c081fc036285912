/*
 * Builds the HTML help panels that show template tags and sample markup. A panel is a div of class
 * xsk holding h1 headings and dmk divs. Most samples are plain strings passed through
 * Server.HtmlEncode and set in pre blocks, so they show as source. TyLabel gives the general
 * reference, and TyLabelYj, TyLabelEj and TyLabelSj fill column tags from request values.
 * TyLabelModel picks a module section from the column row's CallalorMs value, and HdhPubModel
 * picks by its Dmk code and falls back to TyLabel. The module sections are built from the shared
 * helpers lower down, and every method that encodes reads HttpContext.Current, so it needs a live
 * request.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;

namespace PrideRen.Public
{
    /// <summary>
    /// The class holds no fields, so instances keep no state between calls and every method builds
    /// its string from scratch on each call. HdhPubDisplay and HdhPubContent are static and return
    /// bare text. The other methods are instance methods that each create their own StringBuilder,
    /// so calling them in any order or more than once gives the same output for the same request.
    /// </summary>
    public class HdhLabelList
    {
        /// <summary>
        /// Returns the general tag reference as one xsk div. The map sample and the common tag list
        /// are appended as live HTML. Every section after them is encoded text inside a pre block.
        /// An authorization sample is added only on the main domain, and the public paging sample
        /// from HdhPubPublicPageList closes the panel. The only input it reads is the host from
        /// AldaRaGetDomain, so two calls on the same host return identical text.
        /// </summary>
        public string TyLabel()
        {
            // One builder collects every section in order, and nothing already appended is
            // reordered, so the order of the Append calls below is the order the sections appear
            // on screen.
            StringBuilder strsb = new StringBuilder();
            // Scratch text reused by every encoded section. Each section assigns it with = before
            // encoding, never +=, so no text from the previous section carries into the next one.
            string strTem = "";
            // The outer xsk div opened here is closed just before the return, and every section in
            // between sits inside it. FentaToSendLabel returns HTML whose <br> tags are meant to
            // render, so it is appended without encoding.
            strsb.Append("<div class='xsk'>" + FentaToSendLabel());
            // Headings are appended as raw HTML. Their text holds no <, > or &, so it needs no
            // encoding, but text added to a heading later with those characters would have to be
            // encoded like the samples.
            strsb.Append("<h1>腾讯地图调用[汉字部分用相应的标签替换即可]</h1>");
            // The map sample sits inside a textarea. Browsers show textarea content as text rather
            // than parsing it as elements, so the iframe markup shows as source and can be copied
            // without being rendered. That is why this block skips HtmlEncode. The Chinese words
            // inside the URL mark where an author puts the coordinate, title, address and key
            // tags.
            strsb.Append("<textarea class='dmk' style='width:98%;height:50px;margin:0px 1%;'>\r\n" +
                         "            <iframe src='https://apis.map.qq.com/tools/poimarker?type=0&marker=coord:坐标标签;title:标题标签;addr:地址标签&key=密钥标签&referer=myapp' style='width:94%;min-height:500px;border:0px;'></iframe>\r\n"+
                         "            </textarea>");
            strsb.Append("<h1>网站通用替换标签</h1>");
            // The common tag list is appended without encoding so its <br> tags break the lines.
            // Braces and square brackets are not HTML markup, so the {aldara:...} and [...] tags
            // still print literally. The entry for the line-break tag is written with fullwidth
            // angle brackets, which are ordinary characters, so it shows as text instead of
            // inserting a break.
            strsb.Append("<div class='dmk'>\r\n" + 
            "            {aldara:br}生成换行标签“＜br＞”<br>\r\n" +
            "            {aldara:deletecachedir}删除缓存目录中超过缓存时间的标签，仅在启缓存时有效，可以放所有页面，规则是：半夜0点做删除操作。<br>\r\n" +
            "            {aldara:visiturl}当前访问页面的URL地址<br>\r\n" +
            "            {aldara:adminloginok}检测是否登录后台，如果有登录跳转到后台，未登录不予处理<br>\r\n" +
            "            {aldara:sitegs}公司名称<br>\r\n" +
            "            {aldara:mapkey}地图密钥<br>\r\n" +
            "            {aldara:coordinate}位置坐标<br>\r\n" +
            "            {aldara:address}/{aldara:siteaddress}详细地址<br>\r\n" +
            "            {aldara:sitephone}公司电话<br>\r\n" +
            "            {aldara:siteemail}公司邮箱<br>\r\n" +
            "            {aldara:sitetime}工作时间<br>\r\n" +
            "            {aldara:indexlink}网站首页链接<br>\r\n" +
            "            {aldara:sitebt}网站标题<br>\r\n" +
            "            {aldara:siteseobt}网站优化标题<br>\r\n" +
            "            {aldara:banner}当前栏目的BANNER图<br>\r\n" +
            "            {aldara:sitegjc}网站关键词<br>\r\n" +
            "            {aldara:sitems}网站描述<br>\r\n" +
            "            {aldara:sitejym}网站域名<br>\r\n" +
            "            {aldara:sitelogo}电脑端网站LOGO<br>\r\n" +
            "            {aldara:mobilesitelogo}手机端网站LOGO<br>\r\n" +
            "            {aldara:siteml}网站所在目录<br>\r\n" +
            "            {aldara:sitemb}网站模板目录<br>\r\n" +
            "            {aldara:randomten}随机数长度10位<br> \r\n" +
            "            {aldara:dyj}一级栏目编号<br>\r\n" +
            "            {aldara:dej}二级栏目编号<br>\r\n" +
            "            {aldara:dsj}三级栏目编号<br>\r\n" +
            "            {aldara:did}内容或概要显示编号<br>\r\n" +
            "            {aldara:dzj}长篇章节显示编号<br>\r\n" +
            "            {aldara:dlr}长篇内容显示编号<br>\r\n" +
            "            {aldara:dzl}专题栏目编号<br>\r\n" +
            "            {aldara:dzt}专题内容编号<br>\r\n" +
            "            {aldara:yzm}验证码图片（开启验证码功能时有效。）<br>\r\n" +
            "            {aldara:memberpath}会员中心路径<br>\r\n" +
            "            {aldara:adminname}空间管理员的姓名<br>\r\n" +
            "            {aldara:membername}会员空间名称或企业公司名<br>\r\n" +
            "            {aldara:memberpic}会员头像<br>\r\n" +
            "            {aldara:year}年，比如：2015<br>\r\n" +
            "            {aldara:month}月，比如3<br>\r\n" +
            "            {aldara:day}日，比如1<br>\r\n" +
            "            {aldara:weekday}星期排名,比如日、一、二、三、四、五、六<br>\r\n" +
            "            {aldara:commentlink}文章评论链接，只在内容显示页起作用<br>\r\n" +
            "            [specialcatagorytitle:ID号|dzl]专题栏目标题，ID号时指定链接，dzl时当前栏目链接<br>\r\n" +
            "            [specialcatagorylink:ID号|dzl]专题栏目链接，ID号时指定链接，dzl时当前栏目链接<br>\r\n" +
            "            [specialcontenttitle:ID号|dzt]专题内容标题，ID号时指定链接，dzt时当前内容链接<br>\r\n" +
            "            [specialcontentlink:ID号|dzt]专题内容链接，ID号时指定链接，dzt时当前内容链接<br>\r\n" +
            "            [bigCount:0]一级栏目数量<br>\r\n" +
            "            {aldara:searchkey}当前搜索关键词<br>\r\n" +
            "            {templatefile:[模板文件名]} 模板文件嵌套标签<br>\r\n" +
            "            [module:自定义模块变量名] 辅助自定义模块详情调用<br>\r\n" +
            "            [modulephoto:自定义模块变量名] 辅助自定义模块图片调用<br>\r\n" +
            "            [moduletitle:自定义模块变量名] 辅助自定义模块标题调用<br>\r\n" +
            "            [moduleprofile:自定义模块变量名] 辅助自定义模块概要介绍调用<br>\r\n" +
            "            [contenttitle:内容编号]详细内容标题<br>\r\n" +
            "            [contentlink:内容编号]详细内容链接<br>\r\n" +
            "            [contentdemo:内容编号]详细文章内容<br>\r\n" +
            "            {contentdemo:内容ID号} 显示指定ID号的详细内容，内嵌标签不参与解析<br>\r\n" +
            "            {contenttitle:内容ID号} 显示指定ID号的标题，内嵌标签不参与解析<br>\r\n" +
            "            {aldara:fwqip}服务器IP<br>\r\n" +
            "            {aldara:khdip}客户端IP<br>\r\n" +
            "            {parametercount:内容ID}返回内容性能参数的总数量<br>\r\n" +
            "            {aldara:mobileweburl} 手机版网站URL地址<br>\r\n" +
            "            {aldara:computerweburl} 电脑版网站URL地址<br>\r\n" +
            "            {aldara:sheng}来访省名【已删除，未来再根据情况集成】<br>\r\n" +
            "            {aldara:shi}来访城市名【已删除，未来再根据情况集成】<br>\r\n" +
            "            {aldara:materialphoto_素材ID号}指定ID的素材图片<br> \r\n" +
            "            {aldara:materialname_素材ID号}指定ID的素材名称<br> \r\n" +
            "            {aldara:refresmillisecond[500]}防止快速刷新标签,500即500毫秒以下终止访问，为0时不控制\r\n" +
            "            <br>\r\n" +
            "            <b>单一广告内容调用：</b><br>\r\n" +
            "            说明：[textads:广告内容ID]<br>\r\n" +
            "            图片：[picads:广告内容ID]<br>\r\n" +
            "            URL：[urlads:广告内容ID]<br>\r\n" +
            "            标题：[nameads:广告内容ID]<br>\r\n" +
            "            广告标题：{aldara:adcontent[广告内容ID_CallalorMc]}<br>\r\n" +
            "            广告说明：{aldara:adcontent[广告内容ID_CallalorSm]}<br>\r\n" +
            "            副标题：{aldara:adcontent[广告内容ID_CallalorFbt]}<br>\r\n" +
            "            网址一：{aldara:adcontent[广告内容ID_CallalorLjmc]}<br>\r\n" +
            "            网址二：{aldara:adcontent[广告内容ID_CallalorWz]}<br>\r\n" +
            "            图片一：{aldara:adcontent[广告内容ID_CallalorWj]}<br>\r\n" +
            "            图片二：{aldara:adcontent[广告内容ID_CallalorWjTwo]}<br>\r\n" +
            "            图片三：{aldara:adcontent[广告内容ID_CallalorWjThr]}<br>\r\n" +
            "            图片四：{aldara:adcontent[广告内容ID_CallalorWjFor]}<br>\r\n" +
            "            下载一：{aldara:adcontent[广告内容ID_CallalorXzOne]}<br>\r\n" +
            "            下载二：{aldara:adcontent[广告内容ID_CallalorXzTwo]}<br>\r\n" +
            "            下载三：{aldara:adcontent[广告内容ID_CallalorXzThr]}<br>\r\n" +
            "            视频文件：{aldara:adcontent[广告内容ID_CallalorSp]}<br>\r\n" +
            "                </div>");
            // The authorization sample is added only when the lowercased host contains MainDomain.
            // Contains is an ordinal, case-sensitive search and only the host side is lowercased,
            // so a MainDomain written with capitals would never match. Any host that merely
            // includes the MainDomain text, such as a subdomain, does match.
            if(AldaRaSub.AldaRaFun.AldaRaGetDomain().ToLower().Contains(TalraRa.AllVar.MainDomain))
            {
                //官网使用
                strsb.Append("<h1>官网域名授权代码</h1>");
                // The pre and the div are opened here and closed after the encoded sample, all
                // inside the if block. Moving either tag outside the block would leave an
                // unbalanced tag on hosts that fail the domain test.
                strsb.Append("<div class='dmk'><pre>");
                // This sample is for the site front end, not for this page. It uses $ so the page
                // it is pasted into must load jQuery, and the {aldara:...} tags in the URL are
                // left for the template engine to fill. The reply is split on '|' and only field 1
                // is shown. A reply with no pipe gives undefined, which makes .html() act as a
                // getter and leaves the span unchanged.
                strTem = "\r\n" +
                "<b>授权域名：</b><input type='text' name='HdhYm' id='HdhYm'><br>\r\n" +
                "<b>授权方式：</b>\r\n" +
                "<select name='HdhLx' id='HdhLx'>\r\n"+
                "<option value='1' selected>用域名生成注册码</option>\r\n" +
                "<option value='2'>授权码生成注册码</option>\r\n" +
                "</select><br>\r\n"+
                "<b>验证码：</b><input type='text' name='CallalorYzm' id='CallalorYzm'>{aldara:yzm}<br>\r\n" +
                "<b>联系人：</b><input type='text' name='HdhLxr' id='HdhLxr'><br>\r\n" +
                "<b>联系电话：</b><input type='text' name='HdhLxdh' id='HdhLxdh'><br>\r\n" +
                "<input type='button' value='立即获取授权码' onclick='hdhregdomain()'>\r\n" + 
                "<b>注册码为：</b><span id='hdhcmsjcm'></hdhcmsjcm>\r\n"+
                "<script>\r\n"+
                "function hdhregdomain(){\r\n" +
                "var varHdhYm=$('#HdhYm').val();\r\n"+
                "var varCallalorYzm=$('#CallalorYzm').val();\r\n"+
                "var varHdhLx=$('#HdhLx').val();\r\n" +
                "var varHdhLxr=$('#HdhLxr').val();\r\n" +
                "var varHdhLxdh=$('#HdhLxdh').val();\r\n" +
                "$.get('{aldara:sitejym}{aldara:siteml}default.aspx', {\r\n" + 
                " Get: '1'\r\n" +
                ", CallalorDo: 'regedit'\r\n" +
                ", HdhYm: varHdhYm\r\n" +
                ", CallalorYzm: varCallalorYzm\r\n" +
                ",HdhLx:varHdhLx\r\n" +
                ",HdhLxr:varHdhLxr\r\n" +
                ",HdhLxdh:varHdhLxdh\r\n" +
                "},\r\n"+
                "  function(data){\r\n" +
                "    $('#hdhcmsjcm').html(data.split('|')[1]);\r\n" +
                "  });\r\n"+
                "}\r\n"+
                "</script>"+
                "";
                // HtmlEncode turns <, > and & into entities. The form, the script and the
                // {aldara:yzm} tag therefore appear as source inside the pre block and do not run
                // on this admin page.
                strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                strsb.Append(strTem);
                strsb.Append("</pre></div>");
            }
            // This section and all those after it follow one pattern: a raw h1, a dmk div with a
            // pre, the sample text encoded, then the closing tags. The pre keeps the \r\n breaks
            // and the indentation, so nested tags show as written.
            strsb.Append("<h1>微信APP分享，一个页面只能嵌入一次</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The share sample puts the [appshare...] field tags between {aldara:appshare} and its
            // closing tag. The last line is a plain note and sits outside the block.
            strTem = "\r\n" +
            "{aldara:appshare}\r\n" +
            "  [appshareapp:分享的类型，默认为wx]\r\n" +
            "  [appsharetitle:分享的标题名称]\r\n" +
            "  [appsharedesc:分享的描述]\r\n" + 
            "  [appshareimage:分享的主图]\r\n" + 
            "  [appsharelink:分享访问的链接]\r\n" + 
            "{/aldara:appshare}\r\n" +
            "开启手机网站，同时接入了微信服务号，通过认证后可以正常使用当前标签";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>当前或指定栏目的栏目信息获取</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The menuinfo sample takes one level selector, dyj, dej or dsj, set to a number or to
            // auto, followed by the field tags for that column. The example lines after the
            // closing tag show each form. The <br> written inside this text is encoded with the
            // rest, so it prints as the characters "<br>" rather than a break.
            strTem = "\r\n" +

            "            \r\n" +
            "            {aldara:menuinfo dyj|dej|dsj=auto}\r\n" +
            "            [menuinfo:donformc] 栏目名称\r\n" +
            "            [menuinfo:donforseobt] SEO标题\r\n" +
            "            [menuinfo:donforseogjc] SEO关键词\r\n" +
            "            [menuinfo:donforseoms] SEO描述\r\n" +
            "            [menuinfo:donforlmtone] 栏目图1\r\n" +
            "            [menuinfo:donforlmttwo] 栏目图2\r\n" +
            "            [menuinfo:donforlmtbnt] BANNER图\r\n" +
            "            [menuinfo:donforfbt] 副标题\r\n" +
            "            [menuinfo:donforlmms]  栏目描述\r\n" +
            "            {/aldara:menuinfo}\r\n" +
            "dyj|dej|dsj=auto：代表当前显示的是哪级栏目信息，如果都不写则表示为一级栏目，在内页中起作用，其中dyj|dej|dsj仅能任选期一，不能同时写在标签中。\r\n" +
            "比如标签：<br>\r\n" +
            "{aldara:menuinfo dyj=1} 表示，ID为1的一级栏目的信息\r\n" +
            "{aldara:menuinfo dej=5} 表示，ID为5的二级栏目的信息\r\n" +
            "{aldara:menuinfo dsj=5} 表示，ID为5的三级栏目的信息\r\n" +
            "{aldara:menuinfo dsj=auto} 表示，当前三级栏目的信息\r\n";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>主菜单标签及调用</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The main menu sample starts with a literal home link outside the repeated block.
            // After it, the li between {aldara:mainmenu} and its closing tag is the part repeated
            // per menu entry. The escaped \" quotes keep the attribute quotes inside the C#
            // literal, and HtmlEncode later turns them into &quot;, which the browser shows as
            // plain quotes.
            strTem = "<ul>\r\n" +
            " <li>\r\n" +
            "  <a href=\"?\">首页</a>\r\n" +
            " </li>\r\n" +
            " {aldara:mainmenu}\r\n" +
            " <li>\r\n" +
            "  <a href=\"[mainmenu:href]\" alt=\"[mainmenu:demo]\">\r\n" +
            "  [mainmenu:title]\r\n" +
            "  [mainmenu:subtitle]\r\n" +
            "  [mainmenu:subremark]\r\n" +
            "  <img src=\"[mainmenu:lmtone]\" >\r\n" +
            "  <img src=\"[mainmenu:lmttwo]\" >\r\n" +
            "  <img src=\"[mainmenu:lmtbnt]\" >\r\n" +
            "  [mainmenu:title]\r\n" +
            "  </a>\r\n" +
            " </li>\r\n" +
            " {/aldara:mainmenu}\r\n" +
            "</ul>\r\n" +
            "\r\n" +
            "[mainmenu:href]：设置栏目跳转的地址\r\n" +
            "[mainmenu:count]：栏目的当前排列ID，从1开始\r\n" +
            "[mainmenu:0count]：栏目的当前排列ID，从0开始\r\n" +
            "[mainmenu:class]：显示样式信息，比如“class=classname或class=classed”\r\n" +
            "[mainmenu:title]：显示栏目的名称\r\n" +
            "[mainmenu:subtitle]：显示栏目副标题\r\n" +
            "[mainmenu:subremark]：显示栏目描述\r\n" +
            "[mainmenu:id]：一级栏目的ID\r\n" +
            "[mainmenu:demo]：一级栏目的描述\r\n" +
            "[mainmenu:lmtone]：栏目图标一\r\n" +
            "[mainmenu:lmttwo]：栏目图标二\r\n" +
            "[mainmenu:lmtbnt]：BANNER图\r\n            "; 
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");

            strsb.Append("<h1>网站语言语种列表标签</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The language list sample carries no parameters. Its five field tags cover name,
            // code, link and two counters, one starting at 0 and one at 1.
            strTem = "{aldara:websitelanguage}\r\n" +
            "  [websitelanguage:name] 语种名称\r\n" +
            "  [websitelanguage:code] 语种代号\r\n" +
            "  [websitelanguage:href] 跳转路径\r\n" +
            "  [websitelanguage:zero] 从0开始的序号\r\n" +
            "  [websitelanguage:one] 从1开始的序号\r\n" +
            "{/aldara:websitelanguage}\r\n            ";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");

            strsb.Append("<h1>主菜单标签及调用（带首页及样式标签）</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // This variant moves the home link and the styles into the opening tag's home, class
            // and checked parameters. [mainmenu:singlecss] is the bare class name, so it goes
            // inside an existing class attribute as on the li. [mainmenu:class] carries its own
            // class= part, so it stands alone inside the a tag.
            strTem = "<ul>\r\n" +
            " {aldara:mainmenu home=首页 class=cssname checked=classed}\r\n" +
            " <li class=\"[mainmenu:singlecss]\">\r\n" +
            "  <a href=\"[mainmenu:href]\" id=\"a[mainmenu:count]\" [mainmenu:class]>\r\n" +
            "  [mainmenu:title]\r\n" +
            "  [mainmenu:subtitle]\r\n" +
            "  [mainmenu:subremark]\r\n" +
            "  <img src=\"[mainmenu:lmtone]\" >\r\n" +
            "  <img src=\"[mainmenu:lmttwo]\" >\r\n" +
            "  <img src=\"[mainmenu:lmtbnt]\" >\r\n" +
            " </a>\r\n" +
            " </li>\r\n" +
            " {/aldara:mainmenu}\r\n" +
            "</ul>\r\n" +
            "[mainmenu:singlecss]:不带“class=”的样式名\r\n" +
            "[mainmenu:class]：设置普通的样式名 带“class=”\r\n" +
            "checked=classed：设置当前页或选择成功后的样式名\r\n" +
            "[mainmenu:href]：设置栏目跳转的地址\r\n" +
            "[mainmenu:count]：栏目的当前排列ID，从1开始\r\n" +
            "[mainmenu:class]：显示样式信息，比如“class=classname或class=classed”\r\n" +
            "[mainmenu:title]：显示栏目的名称\r\n" +
            "[mainmenu:subtitle]：显示栏目副标题\r\n" +
            "[mainmenu:subremark]：显示栏目描述\r\n" +
            "[mainmenu:id]：一级栏目的ID\r\n" +
            "[mainmenu:demo]：一级栏目的描述\r\n" +
            "[mainmenu:lmtone]：栏目图标一\r\n" +
            "[mainmenu:lmttwo]：栏目图标二\r\n" +
            "[mainmenu:lmtbnt]：BANNER图";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>当前位置面包屑标签及调用</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The breadcrumb sample shows a literal home label before the block and a rendered
            // example line after it. [position:link] gives linked items and [position:title] gives
            // plain ones.
            strTem = "\r\n" +
            "首页\r\n"+
            "{aldara:position} \r\n" +
            " >>[position:link]|[position:title]\r\n" +
            " [position:nodid]\r\n" +
            "{/aldara:position}\r\n" +
            "首页 >>新闻发布 >>公司新闻 \r\n" + 
            "[position:link]带链接的面包屑导航\r\n" + 
            "[position:title]不带链接的面包屑导航\r\n" + 
            "[position:nodid]不显示Did值所在的面包屑";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>当前路径标题标签及调用</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // In the sitetitle sample, the hyphen after [sitetitle] marks both the separator and
            // where it goes between path titles.
            strTem = "\r\n" +
            "{aldara:sitetitle}[sitetitle]-{/aldara:sitetitle}\r\n" +
            "根据当前的层及自动生成路径标题\r\n" +
            "“-”为分隔符及位置，没有分隔符时直接显示当前页的标题或SEO标题\r\n" +
            "";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>列表所有栏目标签</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The menulist sample nests three level blocks, menuyj, menuej and menusj. Each block
            // has its own style pair and its own 0-based and 1-based counters. The notes say a num
            // value that is not a number, or is 0, shows every entry, and that single and allmenu
            // are bare flags added to the opening tag.
            strTem = "\r\n" +
            "{aldara:menulist single allmenu num=n menu=0|id|dyj|dej}\r\n" + 
            "{menuyj}\r\n" +
            " {yjclass:class1}{yjchecked:class2}\r\n" +
            " <li class=\"yj [menulist:singleclass]\" >\r\n" +
            "  <a href=\"[menulist:href]\" alt=\"[menulist:demo]\" [menulist:class]>\r\n" +
            "   [menulist:title]\r\n" +
            "   [menulist:subtitle]\r\n" +
            "   [menulist:subremark]\r\n" +
            "   [menulist:yjcountjsq]\r\n" +
            "   [menulist:1yjcountjsq]\r\n" +
            "   <img src=\"[menulist:lmtone]\" >\r\n" +
            "   <img src=\"[menulist:lmttwo]\" >\r\n" +
            "   <img src=\"[menulist:lmtbnt]\" >\r\n" +
            "  </a>\r\n" +
            " </li>\r\n" +
            "{/menuyj}\r\n" +
            "{menuej}\r\n" +
            " {ejclass:class1}{ejchecked:class2}\r\n" +
            " <li class=\"ej [menulist:singleclass]\">\r\n" +
            "  <a href=\"[menulist:href]\" alt=\"[menulist:demo]\" [menulist:class]>\r\n" +
            "   [menulist:title]\r\n" +
            "   [menulist:subtitle]\r\n" +
            "   [menulist:ejcountjsq]\r\n" +
            "   [menulist:1ejcountjsq]\r\n" +
            "   [menulist:subremark]\r\n" +
            "   <img src=\"[menulist:lmtone]\" >\r\n" +
            "   <img src=\"[menulist:lmttwo]\" >\r\n" +
            "   <img src=\"[menulist:lmtbnt]\" >\r\n" +
            "  </a>\r\n" +
            " </li>\r\n" +
            "{/menuej}\r\n" +
            "{menusj}\r\n" +
            " {sjclass:class1}{sjchecked:class2}\r\n" +
            " <li class=\"sj [menulist:singleclass]\">\r\n" +
            "  <a href=\"[menulist:href]\" alt=\"[menulist:demo]\" [menulist:class]>\r\n" +
            "   [menulist:title]\r\n" +
            "   [menulist:subtitle]\r\n" +
            "   [menulist:subremark]\r\n" +
            "   [menulist:sjcountjsq]\r\n" +
            "   [menulist:1sjcountjsq]\r\n" +
            "   <img src=\"[menulist:lmtone]\" >\r\n" +
            "   <img src=\"[menulist:lmttwo]\" >\r\n" +
            "   <img src=\"[menulist:lmtbnt]\" >\r\n" +
            "  </a>\r\n" +
            " </li>\r\n" +
            "{/menusj}\r\n" +
            "{/aldara:menulist}\r\n" +
            "“num=n”表示按默认排序仅显示n条栏目数据，无此项时显示所有。其中“n”为数字型，n为非数字或0时显示所有数据。\r\n"+
            "“allmenu” 加入开始标签后，显示所有菜单 \r\n" + 
            "“single” 加入开始标签后，只列表单一层面的标签 \r\n" + 
            "“id”为0，从一级栏目开始显示\r\n" +
            "“id”为一级栏目编号，从二级栏目开始显示\r\n" +
            "“id”为二级栏目编号，从三级栏目开始显示\r\n" +
            "[menulist:yjbh]：一级栏目编号\r\n" +
            "[menulist:ejbh]：二级栏目编号\r\n" +
            "[menulist:sjbh]：三级栏目编号\r\n" +
            "{yjclass:class1}：一级栏目未选样式\r\n" +
            "{yjchecked:class2}：一级栏目选中样式\r\n" +
            "{ejclass:class1}：二级栏目未选样式\r\n" +
            "{ejchecked:class2}：二级栏目选中样式\r\n" +
            "{sjclass:class1}：三级栏目未选样式\r\n" +
            "{sjchecked:class2}：三级栏目选中样式\r\n" +
            "[menulist:href]：栏目链接地址\r\n" +
            "[menulist:class]：栏目相关样式，自带class=\"样式名\"\r\n" +
            "[menulist:singleclass]：不带class=的样式，使用灵活\r\n" +
            "[menulist:title]：栏目名称\r\n" +
            "[menulist:subtitle]：栏目副标题\r\n" +
            "[menulist:subremark]：栏目描述\r\n" +
            "[menulist:demo]：栏目描述\r\n" +
            "[menulist:lmtone]：栏目图标一\r\n" +
            "[menulist:lmttwo]：栏目图标二\r\n" +
            "[menulist:lmtbnt]：BANNER图\r\n" +
            "[menulist:yjcountjsq]：统计从0开始\r\n" +
            "[menulist:1yjcountjsq]：统计从1开始\r\n" +
            "[menulist:ejcountjsq]：统计从0开始\r\n" +
            "[menulist:1ejcountjsq]：统计从1开始\r\n" +
            "[menulist:sjcountjsq]：统计从0开始\r\n" +
            "[menulist:1sjcountjsq]：统计从1开始\r\n" +
            "";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>三级菜单标签及调用</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The thrmenu sample names a second-level column with menu=, either dej or a fixed
            // number, and lists its third-level entries. class and checked choose the style names
            // that [thrmenu:class] prints for other entries and for the current entry.
            strTem = "\r\n" +
            "{aldara:thrmenu menu=dej|二级编号 class=class checked=classed}\r\n" +
            " <a href=\"[thrmenu:href]\" [thrmenu:class]>\r\n" +
            " [thrmenu:dsj]、[thrmenu:count]、[thrmenu:title]\r\n" +
            "<img src=\"[thrmenu:lmtone]\" >\r\n" +
            "<img src=\"[thrmenu:lmttwo]\" >\r\n" +
            "<img src=\"[thrmenu:lmtbnt]\" >\r\n" +
            " </a>\r\n" +
            "[thrmenu:lmtone]：栏目图标一地址\r\n" +
            "[thrmenu:lmttwo]：栏目图标二地址\r\n" +
            "[thrmenu:lmtbnt]：BANNER图地址\r\n" +
            "{/aldara:thrmenu}\r\n" +
            "可以与其它标签组合使用\r\n" +
            "[thrmenu:title]：栏目名称\r\n" +
            "[thrmenu:subtitle]：栏目副标题\r\n" +
            "[thrmenu:subremark]：栏目描述\r\n" +
            "“class”非当前选项时显示调用样式名\r\n" +
            "“checked”当前选项时显示调用样式名\r\n" +
            "“[thrmenu:class]”用于样式名的替换\r\n" +
            "“[thrmenu:count]”从1开始累加数值\r\n" +
            "“[thrmenu:dsj]”下属三级菜单的ID\r\n";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>系统自带搜索框</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The built-in search box posts CallalorGjc to ?action=ok on the current page. The
            // submit button also carries the name CallalorTjk.
            strTem = "\r\n" +
            "<form action=?action=ok method=\"post\">\r\n" +
            "<input type=\"text\" value=\"\" name=\"CallalorGjc\" class=\"Wzk\">\r\n" +
            "<input type=\"submit\" value=\"搜一下\" name=\"CallalorTjk\" class=\"Tjk\">\r\n" +
            "</form>\r\n";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");

            strsb.Append("<h1>自定义模板搜索框</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The custom-template search box is the built-in one plus a hidden Get=3 field. That
            // field is the only difference between the two forms.
            strTem = "\r\n" +
            "<form action=?action=ok method=\"post\">\r\n" +
            "<input type=\"text\" value=\"\" name=\"CallalorGjc\" class=\"Wzk\">\r\n" +
            "<input type=\"submit\" value=\"搜一下\" name=\"CallalorTjk\" class=\"Tjk\">\r\n" +
            "<input type=\"hidden\" value=\"3\" name=\"Get\" class=\"Tjk\">\r\n" +
            "</form>\r\n";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");

            strsb.Append("<h1>管理员新闻发布数量统计</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The adminauthor sample counts posts per author. member picks back-end admins (0) or
            // front-end members (1), column, bigclass and smallclass narrow by level, and num=0
            // lists every record.
            strTem = "\r\n" +
            "{aldara:adminauthor member=0|1 column=0|dyj|栏目编号 bigclass=dej|栏目编号 smallclass=dsj|栏目编号 num=0|显示条数 sort=排序方式order=排序字段名}\r\n" +
            "\t[adminauthor:user]  管理员名称\r\n" +
            "\t[adminauthor:name]  管理员姓名\r\n" +
            "\t[adminauthor:amount] 发新闻数量\r\n" +
            "\t[adminauthor:href] 管理员空间访问地址\r\n" +
            "{/aldara:adminauthor}\r\n" +
            "member：0=后台管理员，1=前台会员\r\n"+
            "排序字段与排序方式暂时只支持会员\r\n" +
            "num=0|显示条数，num值为0时显示所有记录排序\r\n" +
            "";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");

            strsb.Append("<h1>取得指定字符串的长度，返回字符串的长度</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The length sample wraps the text to measure in square brackets inside the tag.
            strTem = "\r\n" +
            "取得指定字符串的长度，返回字符串的长度\r\n" +
            "{aldara:length[AldaRaString]}\r\n" +
            "AldaRaString:要计算长度的字符串\r\n" +
            "\r\n"                    + "";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");


            strsb.Append("<h1>从指定字符串中截取指定长度的新字符串</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // In the leftstr sample the last = splits the text from the length. The example string
            // holds only the full-width equals sign, so only the final half-width =8 acts as the
            // separator and sets a length of 8.
            strTem = "\r\n" +
            " 从指定的字符串中截取指定长度的字符替换\r\n"+
            " 所有替换的字段串不能不包括有相应的定节符\r\n"+
            " {aldara:leftstr[AldaRaString=AldaRaLength]}\r\n" +
            " AldaRaString:要截取长度的字符串\r\n" +
            " AldaRaLength:截取的长度\r\n" +
            " {aldara:leftstr[这个就是要截取的字符器，“=”号后在就是要截取的长度=8]}\r\n" +
            "";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");

            strsb.Append("<h1>IF条件判断语句：</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The if sample compares a left and a right value with =, > or < and has an optional
            // {else} branch. Either side may itself be a built-in tag.
            strTem = "\r\n" +
            "{aldara:if[LeftContent操作符RightContent]}\r\n" +
            "  内容1\r\n" +
            "{else}\r\n" +
            "  内容2\r\n" +
            "{/aldara:if}\r\n" +
            "“[]”是的=是比较符，可以是“=、>、<”三种操作符，其中“=”可以是数字，也可以是字符型比较，“>、<”只能比较数字型\r\n" + 
            "“[]”中左边LeftContent表示当前判断的左字符，右边RightContent表示当前判断的右字符，其中左右字符都可以是系统内置的标签\r\n" + 
            "“()”内的左右两边为待比较的字符，“操作符”可为“>、<、=”三种符号比较时均以字符的形式进行比较\r\n" + 
            "";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>for循环标签：</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The for sample takes start, end and step, an optional ++ or -- direction, and the
            // bare flag once. The notes say ++ needs end above start, -- needs end below start,
            // and once runs the body a single time when the start condition already fails.
            strTem = "\r\n" +
            "{aldara:for start=0 end=10 step=2 操作标识符 once}\r\n" +
            " [for:indexzero]：从0开始的索引号\r\n" +
            " [for:indexone]：从1开始的索引号\r\n" +
            " [for:value]：每运行一次得到的值\r\n" +
            "{/aldara:for}\r\n" +
            "str:开始数字\r\n" +
            "end：结束数字\r\n" +
            "step:操作步长，为空时默认步长为1\r\n" +
            "once:加入时进入循环条件不满足时运行一次，不加入条件不满足时不运行\r\n" +
            "操作标识符：++（增加）或--（减少） 标签内不包含时默认为“++(增加)”，增加时end要大于start，减少时end是小于start,step是表示每循环一次增加或减少的数字\r\n";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>给定固定的Tag标签列表</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The fixed taglist sample puts its tags in square brackets in the tags parameter,
            // separated by | or a comma. It prints one link per tag with 0-based and 1-based
            // indexes.
            strTem = "\r\n" +
            "            {aldara:taglist tags=[关键词1|关键词2]}\r\n" +
            "             <A title='[taglist:title]' href='[taglist:link]'>[taglist:zero]|[taglist:one]、[taglist:title]</A>\r\n" +
            "            {/aldara:taglist}\r\n" +
            "            [关键词1|关键词2]：tag集，多个TAG用“,”或“|”分隔，TAG要放在“[]”中\r\n" +
            "            [taglist:title]：tag名称\r\n" +
            "            [taglist:link]：tag的链接\r\n" +
            "            [taglist:zero]：从0开始，TAG的索引号\r\n" +
            "            [taglist:one]：从1开始，TAG的索引号\r\n" +
            "            ";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>从Tags内容表中取Tag并进行跳转系列标签</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The table-driven taglist sample selects words by code: 0, 1, 2 and 9 are fixed
            // groups, and any other code names a category. It can also filter by initial letter
            // and limit by num. Its order field is one of CallalorSxsj, CallalorDjzs or
            // CallalorSszs, and sort is desc or asc.
            strTem = "\r\n" +
            "            {aldara:taglist code=(Tags代号|0|1|2|9) initial=拼音首字母 num=数字  sort=desc|asc order=CallalorSxsj|CallalorDjzs|CallalorSszs }\r\n" +
            "            <A title='[taglist:title]' href='[taglist:link]'>[taglist:zero]|[taglist:one]、[taglist:title]</A>\r\n" +
            "            {/aldara:taglist}\r\n" +
            "            [关键词1|关键词2]：tag集，多个TAG用“,”或“|”分隔，TAG要放在“[]”中\r\n" +
            "            [taglist:title]：tag名称\r\n" +
            "            [taglist:link]：tag的链接\r\n" +
            "            [taglist:zero]：从0开始，TAG的索引号\r\n" +
            "            [taglist:one]：从1开始，TAG的索引号\r\n" +
            "            [taglist:sxsj]：Tags添加时间\r\n" +
            "            [taglist:djzs]：Tags点击次数\r\n" +
            "            [taglist:sszs]：Tags搜索次数\r\n" + 
            "            order的排序字段包括如下，默认为DonforSszs\r\n" + 
            "            CallalorSxsj：上线时间\r\n" + 
            "            CallalorDjzs：点击次数\r\n" + 
            "            CallalorSszs：搜索次数\r\n" + 
            "            sort的排序方法包括Desc 与 Asc ，默认为Desc\r\n" +
            "            sort的排序方法包括Desc 与 Asc ，默认为Desc\r\n" +
            "            code在无值是是所有的词，有值时说明如下：\r\n" + 
            "              0：所有搜索抓取的词\r\n" + 
            "              1：所有手动录入的普通词\r\n" + 
            "              2：所有手动录入的内链词\r\n" + 
            "              9：所有手动录入的词包括普通词与内链词\r\n" + 
            "              其它(代号)：是指Tags分类表中“分类CODE”的的值，为NULL时所有标签\r\n" + 
            "            initial是指该关键词的拼音首字母，非字符用_代替\r\n" +
            "            ";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>内容页关键词跳转到搜索模板列表</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The keyword sample needs no parameters. It prints one search link per keyword of the
            // current content.
            strTem = "\r\n" +
            "            {aldara:keyword}\r\n" +
            "            <A title=\"[keyword:title]\" href=\"[keyword:href]\">[keyword:title]</A>\r\n" +
            "            {/aldara:keyword}\r\n" +
            "            ";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>内容页关键词指定条数文章标题列表</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // The keyrecord sample lists articles that share keywords with the current one. It
            // takes num, an optional bracketed keyword list, level filters, the bare flags random,
            // photonews, videonews, donforgd, donfortj and donfortt, and a sort and order pair.
            strTem = "\r\n" +
            "{aldara:keyrecord num=10  [keyword=关键] column=栏目编号 bigclass=dej smallclass=dsj random photonews videonews  donforgd donfortj donfortt sort=desc order=donforid }\r\n" +
            "\t[record:donformc]   标题\r\n" +
            "\t[record:donfortp]   图片\r\n" +
            "\t[record:donforgjc]  关键词\r\n" +
            "\t[record:donforzy]   摘要描述\r\n" +
            "\t[record:donforzz]   发布作者\r\n" +
            "\t[record:donforyh]   添加用户\r\n" +
            "\t[record:donforsj]   发布时间\r\n" +
            "\t[record:outsjyyr]   发布日期（年-月-日）\r\n" +
            "\t[record:donforyn]   是否审核\r\n" +
            "\t[record:donforly]   来源\r\n" +
            "\t[record:donforshr]  审核人\r\n" +
            "\t[record:donforlr]   详细内容\r\n" +
            "\t[record:donforwz]   外链网址\r\n" +
            "\t[record:donforgd]   固顶\r\n" +
            "\t[record:donfortj]   推荐\r\n" +
            "\t[record:donforxbt]  小标题\r\n" +
            "\t[record:donfordjs]  查看次数\r\n" +
            "\t[record:donforid]  编号\r\n" +
            "\t[record:link]  文章查看链接\r\n" +
            "\t[record:jsq] 计数器序号\r\n" +
            "{/aldara:keyrecord}\r\n" +
            "num：记录展示的条数 \r\n" +
            "keyword=关键词：表示数据当前栏目下指定关键词的文章列表[可选关键词]，指定的多个关键词用半角逗号“,”分隔\r\n" +
            "bigclass=7|dej 显示指定二级分类ID号或根据参数传递值来动态获取分类号\r\n" +
            "smallclass=7|dsj 显示三级栏目ID号或根据参数传递值来动态获取分类号\r\n" +
            "donforgd“{}”出现此标签表示增加固顶条件过虑\r\n" +
            "donfortj“{}”出现此标签表示增加推荐条件过虑\r\n" +
            "donfortt“{}”出现此标签表示增加头条条件过虑\r\n" +
            "photonews“{}”中出现此标签表示仅显示带图片的新闻（上传了主图的）\r\n" +
            "random“{}”中出现此标签表示随机获取指定栏目中指定数据的信息列表\r\n" +
            "videonews“{}”中出现此标签表示仅显示带视频的新闻\r\n" +
            "num 显示数量\r\n" +
            "sort=desc|asc 表示：by只取两个值，desc或asc，任取其一\r\n" +
            "order 的取值为以上“[content:”与“]”中间的值，如果是以编号进行排序则请录入“order=donforid”\r\n" +
            "当bigclass与smallclass同时不在标签中表示列表的是所有站内文章数据\r\n" +
            "\r\n" +
            "";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            // The shared public paging sample goes inside the outer xsk div, before the tag that
            // closes it.
            strsb.Append(HdhPubPublicPageList());
            strsb.Append("</div>");
            return strsb.ToString();
        }
        /// <summary>
        /// Returns the channel-page reference for a first-level column. It holds the column's title
        /// tags filled with the Dyj request value, a menulist sample for its second-level entries,
        /// and a webcatalog sample with a nested cataloglist. Every section is encoded, and the
        /// whole panel sits in one xsk div that this method opens and closes.
        /// </summary>
        public string TyLabelYj()
        {
            StringBuilder strsb = new StringBuilder();
            string strTem = "";
            // AldaRaRequest's result goes into the tags as returned, so a Dyj of 5 gives
            // "[bigtitle:5]". It is encoded with the rest before being appended, so any markup
            // characters in it show as text.
            string stdata = AldaRaSub.AldaRaFun.AldaRaRequest("Dyj", 0);
            strsb.Append("<div class='xsk'>");
            strsb.Append("<h1>频道页标签</h1>");
            strsb.Append("<div class='dmk'><pre>");
            strTem = "\r\n" +
            "[bigtitle:"+stdata + "] 一级栏目标题\r\n" +
            "[bigsubtitle:" + stdata+"] 一级栏目副标题\r\n" +
            "[biglink:" + stdata + "] 一级栏目链接\r\n" +
            "[bigCount:"+stdata + "]当前一级栏目下的二级栏目数量\r\n";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>一级栏目下二级栏目列表</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // This menulist sample takes no parameters and no level blocks, and uses only the
            // ejclass and ejchecked style pair. The img lines after the closing tag are reference
            // lines and are not inside the repeated block.
            strTem = "\r\n" +
            "{aldara:menulist}\r\n" +
            " {ejclass:class1}{ejchecked:class2}\r\n" +
            "<A title=\"[menulist:title]\" href=\"[menulist:href]\" alt=\"[menulist:demo]\" [menulist:class] class=\"[menulist:singleclass]\" >\r\n" +
            " [menulist:title]\r\n" +
            " [menulist:subtitle]\r\n" +
            " [menulist:subremark]\r\n" +
            "</A>\r\n" +
            "{/aldara:menulist}\r\n" +
            "[menulist:ejcountjsq]：统计从0开始\r\n" +
            "[menulist:1ejcountjsq]：统计从1开始\r\n" +
            "[menulist:ejbh]：二级栏目编号\r\n" +
            "[menulist:href]：栏目链接地址\r\n" +
            "[menulist:class]：栏目相关样式\r\n" +
            "[menulist:title]：栏目名称\r\n" +
            "[menulist:subtitle]：栏目副标题\r\n" +
            "[menulist:subremark]：栏目描述\r\n" +
            "[menulist:demo]：栏目描述\r\n" +
            "<img src='[menulist:lmtone]' />\r\n" +
            "<img src='[menulist:lmttwo]' />\r\n" +
            "<img src='[menulist:lmtbnt]' />\r\n" + 
            "";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("<h1>列表所有二级栏目及栏目下文章</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // webcatalog repeats once per child column, and the nested cataloglist sits inside it,
            // so the article fields repeat within each child column. cataloglist takes photonews
            // and videonews as bare flags and num=10 as its limit.
            strTem = "\r\n" +
            "{aldara:webcatalog}\r\n" +
            "[hdhcatalog:cataid]  \r\n" +
            " <A title=\"[hdhcatalog:title]\" href=\"[hdhcatalog:href]\">\r\n" +
            "  [hdhcatalog:title]\r\n" +
            " </A>\r\n" +
            " {aldara:cataloglist photonews videonews num=10}\r\n" +
            "  [cataloglist:donformc]   标题\r\n" +
            "  [cataloglist:donfortp]   图片\r\n" +
            "  [cataloglist:donforgjc]  关键词\r\n" +
            "  [cataloglist:donforzy]   摘要描述\r\n" +
            "  [cataloglist:donforzz]   发布作者\r\n" +
            "  [cataloglist:donforyh]   添加用户\r\n" +
            "  [cataloglist:donforsj]   发布时间\r\n" +
            "  [cataloglist:outsjyyr]   发布日期（年-月-日）\r\n" +
            "  [cataloglist:outsjyear]   发布日期-年\r\n" +
            "  [cataloglist:outsjmonth]   发布日期-月\r\n" +
            "  [cataloglist:outsjday]   发布日期-日\r\n" +
            "  [cataloglist:donforyn]   是否审核\r\n" +
            "  [cataloglist:donforly]   来源\r\n" +
            "  [cataloglist:donforshr]  审核人\r\n" +
            "  [cataloglist:donforlr]   详细内容\r\n" +
            "  [cataloglist:donforwz]   外链网址\r\n" +
            "  [cataloglist:donforgd]   固顶\r\n" +
            "  [cataloglist:donfortj]   推荐\r\n" +
            "  [cataloglist:donforxbt]  小标题\r\n" +
            "  [cataloglist:donfordjs]  查看次数\r\n" +
            "  [cataloglist:donforid]  编号\r\n" +
            "  [cataloglist:link]  文章查看链接\r\n" +
            "  [cataloglist:outkjlb]  作者空间网址\r\n" +
            "  [cataloglist:jsq] 计数器序号\r\n" +
            " {/aldara:cataloglist}\r\n" +          
            "{/aldara:webcatalog}\r\n" +
            "[hdhcatalog:cataid] ：当前网站栏目的下级栏目ID 替换当前栏目的下级栏目标签，\r\n" +
            "即当前为1级频道时，值为2级频道ID，\r\n" +
            "当前为2级或3级频道时，值为3级频道ID\r\n"+
            "";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("</div>");
           return strsb.ToString();
        }

        /// <summary>
        /// Returns the tags for a second-level page. The first section is filled with the Dyj
        /// request value and the second with Dej. Both sections use the bigtitle, bigsubtitle and
        /// biglink names and differ only in the number, so Dyj 2 and Dej 9 give [bigtitle:2] and
        /// [bigtitle:9].
        /// </summary>
        public string TyLabelEj()
        {
            StringBuilder strsb = new StringBuilder();
            string strTem = "";
            string stdata = AldaRaSub.AldaRaFun.AldaRaRequest("Dyj", 0);
            string stdataej = AldaRaSub.AldaRaFun.AldaRaRequest("Dej", 0);
            strsb.Append("<div class='xsk'>");
            strsb.Append("<h1>一级栏目标签</h1>");
            strsb.Append("<div class='dmk'><pre>");
            strTem = "\r\n" +
            "[bigtitle:" + stdata + "] 一级栏目标题\r\n" +
            "[bigsubtitle:" + stdata + "] 一级栏目副标题\r\n" +
            "[biglink:" + stdata + "] 一级栏目链接\r\n"; 
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");

            strsb.Append("<h1>二级栏目标签</h1>");
            strsb.Append("<div class='dmk'><pre>");
            strTem = "\r\n" +
            "[bigtitle:" + stdataej + "] 二级栏目标题\r\n" +
            "[bigsubtitle:" + stdataej + "] 二级栏目副标题\r\n" +
            "[biglink:" + stdataej + "] 二级栏目链接\r\n";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("</div>");
            return strsb.ToString();
        }

        /// <summary>
        /// Returns the tags for a third-level page. The first two sections repeat TyLabelEj's, and
        /// a third uses smalltitle, smallsubtitle and smalllink filled with the Dsj request value.
        /// Each request value is inserted as returned and encoded with its section.
        /// </summary>
        public string TyLabelSj()
        {
            StringBuilder strsb = new StringBuilder();
            string strTem = "";
            string stdata = AldaRaSub.AldaRaFun.AldaRaRequest("Dyj", 0);
            string stdataej = AldaRaSub.AldaRaFun.AldaRaRequest("Dej", 0);
            string stdatasj = AldaRaSub.AldaRaFun.AldaRaRequest("Dsj", 0);
            strsb.Append("<div class='xsk'>");
            strsb.Append("<h1>一级栏目标签</h1>");
            strsb.Append("<div class='dmk'><pre>");
            strTem = "\r\n" +
            "[bigtitle:" + stdata + "] 一级栏目标题\r\n" +
            "[bigsubtitle:" + stdata + "] 一级栏目副标题\r\n" +
            "[biglink:" + stdata + "] 一级栏目链接\r\n";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");

            strsb.Append("<h1>二级栏目标签</h1>");
            strsb.Append("<div class='dmk'><pre>");
            strTem = "\r\n" +
            "[bigtitle:" + stdataej + "] 二级栏目标题\r\n" +
            "[bigsubtitle:" + stdataej + "] 二级栏目副标题\r\n" +
            "[biglink:" + stdataej + "] 二级栏目链接\r\n";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");

            strsb.Append("<h1>三级栏目标签</h1>");
            strsb.Append("<div class='dmk'><pre>");
            // Only the third-level section switches to the small... tag names. The three values
            // come from separate request reads, so each may differ, for example [bigtitle:2],
            // [bigtitle:9] and [smalltitle:31].
            strTem = "\r\n" +
            "[smalltitle:" + stdatasj + "] 三级栏目标题\r\n" +
            "[smallsubtitle:" + stdatasj + "] 三级栏目副标题\r\n" +
            "[smalllink:" + stdatasj + "] 三级栏目链接\r\n";
            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
            strsb.Append(strTem);
            strsb.Append("</pre></div>");
            strsb.Append("</div>");
            return strsb.ToString();
        }

        /// <summary>
        /// Picks the module help by the CallalorMs value stored on the column row. It returns an
        /// empty string when neither Dej nor Dyj gives a number above zero through AldaRaGetNum. It
        /// also returns empty when CallalorMs matches none of the cases, since there is no default
        /// branch. Dsj defaults to "0", so callers on a two-level column may leave it out.
        /// </summary>
        public string TyLabelModel(string Dyj, string Dej, string Dsj = "0")
        {
            // Locals for the builder, the scratch sample text, the lookup query and the module
            // code read from the column row. All start empty, so an early exit returns "".
            StringBuilder strsb = new StringBuilder();
            string strTem = "";
            string strSQl = "";
            string strDm = "";
            // AldaRaGetNum is called again in each branch below rather than stored here, so the
            // query uses the same conversion as this test.
            if (AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) > 0 || AldaRaSub.AldaRaFun.AldaRaGetNum(Dyj) > 0)
            {
                // The branch is chosen on the string, not on the number. Only the exact text "0"
                // looks the row up by Dyj, and any other Dej text is looked up by its own number.
                // Dyj "4" with Dej "0" reads the row whose CallalorId is 4. Dyj "4" with Dej "11"
                // reads row 11.
                if (Dej.Equals("0"))
                {
                    // The table name is built from the SjkQz prefix, and only an int from
                    // AldaRaGetNum is joined into the where clause.
                    strSQl = "select CallalorMs from " + TalraRa.AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Dyj) + "";
                }
                else
                {
                    strSQl = "select CallalorMs from " + TalraRa.AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) + "";
                }
                // GetFieldValue returns the CallalorMs text of the chosen row. The switch compares
                // it ordinally and case-sensitively against fourteen labels, so "News" or "news "
                // matches no case and the builder stays empty.
                strDm = FennoNor.AldaRaData.GetFieldValue(strSQl, "CallalorMs");
                switch (strDm)
                {
                    // A page column gets one display sample with no list or paging section. It is
                    // followed by the comment and media samples from HdhDisplayPublic.
                    case "page":
                        #region page
                            strsb.Append("<div class='xsk'>");
                            strsb.Append("<h1>单页内容显示页调用标签</h1>");
                            strsb.Append("<div class='dmk'><pre>");
                            // The bracket parameters on the display tag are printed only when Dej
                            // is above zero. With Dej "0" the sample reads "{aldara:display}";
                            // with Dej "7" it reads "{aldara:display[column=dyj bigclass=dej
                            // smallclass=dsj content=did]}". HdhPubDisplay is placed inside this
                            // same string, before the closing tag, so its fields belong to the
                            // block.
                            strTem = "\r\n" +
                            "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                            "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                            "{aldara:display" + (AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) > 0 ? "[column=dyj bigclass=dej smallclass=dsj content=did]" : "") + "}\r\n" +
                            "\t[display:donformc]   标题\r\n" +
                            "\t[display:donfortp]   图片\r\n" +
                            "\t[display:donforgjc]  关键词\r\n" +
                            "\t[display:donforzy]   摘要描述\r\n" +
                            "\t[display:donforxbt]  小标题\r\n " +
                            "\t[display:donforhjxx]   获奖信息\r\n " +
                            "\t[display:callalor1000]   概要说明\r\n" +
                            "\t[display:donforlr]  详细内容\r\n" +
                            "\t[displaytext:donforlr]纯文本详细内容\r\n" +
                            "\t[display:donforurl]  外链网址\r\n" +
                            "\t[display:donforwz]   位置坐标\r\n" +
                            "\t[display:donfordz]   详细地址\r\n" +
                            "\t[display:donfordjs]  查看次数\r\n" +
                            "\t[display:donforzro]   备用字段0\r\n" +
                            "\t[display:donforone]   备用字段1\r\n" +
                            "\t[display:donfortwo]   备用字段2\r\n" +
                            "\t[display:donforthr]   备用字段3\r\n" +
                            "\t[display:donforfor]   备用字段4\r\n" +
                            "\t[display:donforfiv]   备用字段5\r\n" +
                            "\t[display:donforsix]   备用字段6\r\n" +
                            "\t[display:donforsev]   备用字段7\r\n" +
                            "\t[display:donforeig]   备用字段8\r\n" +
                            "\t[display:donfornin]   备用字段9\r\n" +
                            "\t[display:donforten]   备用字段10\r\n" +
                            "\r\n" +
                            "    " + HdhPubDisplay() + "\r\n" +
                            "{/aldara:display}\r\n" +
                            "“[]”内的内容是可选项，值说明如下：\r\n" +
                            "column是一级栏目编号，值可以是一级栏目的指定ID号，值也可以为dyj时表示为动态一级栏目ID号\r\n" +
                            "bigclass是二级栏目编号，值可以是二级栏目的指定ID号，值也可以为dej时表示为动态二级栏目ID号" +
                            "smallclass是三栏目编号，值可以是三级栏目的指定ID号，值也可以为dsj时表示为动态三级栏目ID号\r\n" +
                            "content是文章内容的编号，值可以是文章的指定ID号，值也可以为did时表示为动态文章ID号。\r\n";
                            strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                            strsb.Append(strTem);
                            strsb.Append("</pre></div>");
                            // HdhDisplayPublic opens no xsk div of its own. Its sections land
                            // inside the div opened for this case and closed on the next line.
                            strsb.Append(HdhDisplayPublic());
                            strsb.Append("</div>");
                        #endregion
                        break;
                    // news is the full content pattern that most later cases copy: a list wrapped
                    // by HdhPubContentTopBom, a display block closed by HdhPubDisplay, the paging
                    // sample, then the comment and media samples.
                    case "news":
                        #region news
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The module's own field lines each end with \r\n. HdhPubContent has no
                        // leading break, so that final break is what puts its first shared field
                        // on a new line.
                        strTem = "\r\n" +
                        " [content:donformc]   标题\r\n" +
                        " [content:donfortp]   图片\r\n" +
                        " [content:donforgjc]  关键词\r\n" +
                        " [content:donforxbt]  小标题\r\n" +
                        " [content:donforzy]   摘要描述\r\n" +
                        " [content:donforzz]   发布作者\r\n" +
                        " [content:donforyh]   添加用户\r\n" +
                        " [content:donforsj]   发布时间\r\n" +
                        " [content:donforyn]   是否审核\r\n" +
                        " [content:donforly]   来源\r\n" +
                        " [content:donforshr]  审核人\r\n" +
                        " [content:donforhjxx]   获奖信息\r\n" +
                        " [content:callalor1000]   概要说明\r\n" +
                        " [content:donforlr]   详细内容\r\n" +
                        " [content:donforgd]   固顶\r\n" +
                        " [content:donfortj]   推荐\r\n" +
                        " [content:donforplsl]  评论条数\r\n" +
                        "";
                        // The shared field list must be appended before HdhPubContentTopBom wraps
                        // the text, so that it lands between {aldara:content ...} and
                        // {/aldara:content}. Encoding comes after the wrap so the wrapper lines
                        // are encoded with the fields. The other list sections below repeat this
                        // order, and swapping any two of these three steps breaks the sample.
                        strTem += HdhPubContent();
                        strTem = HdhPubContentTopBom(Dyj, Dej, Dsj, strTem);
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // This text ends without a break and HdhPubDisplay begins with one, so the
                        // shared fields start on a new line. The closing tag is added afterwards
                        // with no leading break, and it still lands on its own line because
                        // HdhPubDisplay's last field ends with \r\n.
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donformc]   标题\r\n" +
                        " [display:donforxbt]  小标题\r\n" +
                        " [display:donfortp]   图片\r\n" +
                        " [display:donfordjs]  查看次数\r\n"+
                        " [display:donforgjc]  关键词\r\n" +
                        " [display:donforzy]   摘要描述\r\n" +
                        " [display:donforzz]   发布作者\r\n" +
                        " [display:donforyh]   添加用户\r\n" +
                        " [display:donforsj]   发布时间\r\n" +
                        " [display:outsjyyr]   发布时间(年-月-日)\r\n" +
                        " [display:donforyn]   是否审核\r\n" +
                        " [display:donforly]   来源\r\n" +
                        " [display:donforshr]  审核人\r\n" +
                        " [display:donforhjxx]   获奖信息\r\n" +
                        " [display:callalor1000]   概要说明\r\n" +
                        " [display:donforlr]   详细内容\r\n" +
                        " [displaytext:donforlr]纯文本详细内容\r\n" +
                        " [display:donforplsl]  评论条数\r\n" +
                        "";
                        // The display block is encoded only after the shared fields and the
                        // closing tag are added. Encoding any piece on its own first would encode
                        // it twice and print entities such as &amp;lt;.
                        strTem += HdhPubDisplay();
                        strTem += "{/aldara:display}"; ;
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        // HdhPubPageList returns finished HTML with its own h1 and encoded pre, so
                        // it is appended as is and must not be encoded again here.
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));
                        strsb.Append(HdhDisplayPublic());
                        strsb.Append("</div>");
                        #endregion
                        break;
                    // product follows the news pattern. Between the paging sample and the comment
                    // samples it adds a cart form, the cart request as a query string, a
                    // direct-buy form and a multi-spec test.
                    case "product":
                        #region product
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The product list names its price, stock and item number fields and the
                        // level names and links. This text also ends with \r\n, so HdhPubContent's
                        // lines follow on new lines.
                        strTem = "\r\n" +
                        "[content:donformc] 产品名称\r\n" +
                        "[content:donforxbt]  产品型号\r\n" +
                        "[content:donfortp]  产品主图\r\n" +
                        "[content:donforgjc]  关键词\r\n" +
                        "[content:donforzy]   摘要描述\r\n" +
                        "[content:donforzz]   产品添加人姓名\r\n" +
                        "[content:donforyh]   添加用户\r\n" +
                        "[content:donforsj]   发布时间\r\n" +
                        "[content:donforyn]   是否审核\r\n" +
                        "[content:donforly]   来源\r\n" +
                        "[content:donforshr]  审核人\r\n" +
                        "[content:donforhjxx]   获奖信息\r\n" +
                        "[content:callalor1000]   概要说明\r\n" +
                        "[content:donforlr]   详细内容\r\n" +
                        "[content:donforybj]  市场价\r\n" +
                        "[content:donforyhj]  优惠价，与支付直接挂钩\r\n" +
                        "[content:donforsphh] 商品货号\r\n" +
                        "[content:donfordz] 详细地址\r\n" +
                        "[content:donforwz] 位置坐标\r\n" +
                        "[content:donforbjdw] 报价单位\r\n" +
                        "[content:donforkcsl] 库存数量\r\n" +
                        "[content:donforzz] 产品添加人\r\n" +
                        "[content:donforgd]   固顶\r\n" +
                        "[content:donfortj]   推荐\r\n" +
                        "[content:donforxbt]  小标题\r\n" +
                        "[content:donforplsl]  评论条数\r\n" +
                        "[content:outtopmc]  一级栏目名称\r\n" +
                        "[content:outtopurl] 一级栏目网址\r\n" +
                        "[content:outdlbmc]  二级目名称\r\n" +
                        "[content:outdlburl]  二级栏目URL\r\n" +
                        "[content:outxlbmc]  三极栏目名称\r\n" +
                        "[content:outxlburl]  三级栏目URL\r\n" +
                        "[content:outwzid]  编号\r\n" +
                        "[content:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）\r\n" +
                        "[content:outcountjsq]  计数器（同一页面内计数器、由系统自动生成）\r\n";
                        strTem += HdhPubContent();
                        strTem = HdhPubContentTopBom(Dyj, Dej, Dsj, strTem);
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donformc]   标题\r\n" +
                        " [display:donforxbt]  产品型号\r\n" +
                        " [display:donfortp]   图片\r\n" +
                        " [display:donforgjc]  关键词\r\n" +
                        " [display:donfordjs]  查看次数\r\n" +
                        " [display:donforzy]   摘要描述\r\n" +
                        " [display:donforzz]   产品添加人\r\n" +
                        " [display:donforyh]   添加用户\r\n" +
                        " [display:donforsj]   发布时间\r\n" +
                        " [display:donforyn]   是否审核\r\n" +
                        " [display:donforly]   来源\r\n" +
                        " [display:donforshr]  审核人\r\n" +
                        " [display:donforhjxx]   获奖信息\r\n" +
                        " [display:callalor1000]   概要说明\r\n" +
                        " [display:donforlr]   详细内容\r\n" +
                        " [displaytext:donforlr]纯文本详细内容\r\n" +
                        " [display:donforybj]  市场价\r\n" +
                        " [display:donforyhj]  优惠价\r\n" +
                        " [display:donfordjs]  查看次数\r\n" +
                        " [display:donforplsl]  评论条数\r\n" +
                        " [display:donforkcsl] 库存数量\r\n" +
                        " [display:donforsphh] 商品货号\r\n" +
                        " [display:gwcurl]  加入的购物车链接（这是文章的指向链接由系统自动生成）\r\n" +
                        " [display:buyurl]  直接下单链接（这是文章的指向链接由系统自动生成）\r\n" +
                        "";
                        strTem += HdhPubDisplay();
                        strTem += "{/aldara:display}"; ;
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));
                        strsb.Append("<h1>加入购物车表单</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The cart sample posts Get=1, CallalorDo=gwcok, PcSj and the current item
                        // from {aldara:did}; the visitor is meant to change only CallalorSl.
                        strTem = "\r\n" +
                        "<form action=\"{aldara:indexlink}\" method=\"post\" name=\"gwcform\">\r\n" +
                        "数量:\r\n" +
                        "<input type=\"text\" name=\"CallalorSl\" value=\"1\" />\r\n" +
                        "<input type=\"submit\" value=\"加入购物车\" />\r\n" +
                        "<input type=\"hidden\" name=\"Get\" value=\"1\">\r\n" +
                        "<input type=\"hidden\" name=\"CallalorDo\" value=\"gwcok\">\r\n" +
                        "<input type=\"hidden\" name=\"Did\" value=\"{aldara:did}\" >\r\n" +
                        "<input type=\"hidden\" name=\"PcSj\" value=\"s\">\r\n" +
                        "</form>\r\n" +
                        "";
                        // The forms are encoded like every other sample, so {aldara:indexlink} and
                        // {aldara:did} show as tags for the author to place. The server never
                        // fills them on this help page.
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");

                        strsb.Append("<h1>加入购物车AJAX参数</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // This is the cart form's request written as a query string with DAjAx
                        // added. Only the CallalorSl value needs to change between calls.
                        strTem = "\r\n" +
                        "{aldara:indexlink}?Get=1&CallalorDo=gwcok&Did={aldara:did}&DAjAx=\"ok\"&CallalorSl=1 \r\n" +
                        "以上地址只需要对“CallalorSl”值进行改变即可 \r\n" +
                        "以上地址可根据实际需要直接提交或通过AJAX调用提交到购物车\r\n" +
                        "处理完后显示该用户购物车产品的总数 \r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>直接购买产品表单</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The direct-buy form is the cart form with CallalorDo=buyok instead of
                        // gwcok.
                        strTem = "\r\n" +
                        "<form action=\"{aldara:indexlink}\" method=\"post\" name=\"buyform\">\r\n" +
                        "数量:\r\n" +
                        "<input type=\"text\" name=\"CallalorSl\" value=\"1\" />\r\n" +
                        "<input type=\"submit\" value=\"直接购买\" />\r\n" +
                        "<input type=\"hidden\" name=\"Get\" value=\"1\">\r\n" +
                        "<input type=\"hidden\" name=\"CallalorDo\" value=\"buyok\">\r\n" +
                        "<input type=\"hidden\" name=\"Did\" value=\"{aldara:did}\" >\r\n" +
                        "<input type=\"hidden\" name=\"PcSj\" value=\"s\">\r\n" +
                        "</form>\r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");

                        strsb.Append("<h1>特定状态是否存在比如多规格判断语句：</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The fixedif sample is a fixed-purpose if block. Its bracket compares the
                        // keyword goodsnorms with did or with a product number, and
                        // {aldara:fixedelse} separates the matching branch from the other one.
                        strTem = "\r\n" +
                        "{aldara:fixedif [goodsnorms|要比较的字符=did|明确的产品编号]}\r\n" +
                        "返回满足条件的\r\n" +
                        "{aldara:fixedelse}\r\n" +
                        "返回不满足条件的\r\n" +
                        "{/aldara:fixedif}\r\n" +
                        "带指定条件的解析，特定的IF条件解析{aldara:mainmenu[\\D|\\d]\r\n" +
                        "“goodsnorms”是关键词，表示判断是否存在多规格，不能用作其它的字符比较\r\n" +
                        "[goodsnorms=did|明确的产品编号] 表示产品是否存在多规格\r\n" +
                        "“[]”是的=是比较符，可以是“=、>、<”三种操作符，其中“=”可以是数字，也可以是字符型比较，“>、<”只能比较数字型\r\n" +
                        "“[]”中左边为“goodsnorms”表示判断当前产品是否存在多规格的配置判断\r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");


                        // Comments and media come last, inside the same product panel, after the
                        // fixedif sample.
                        strsb.Append(HdhDisplayPublic());
                        strsb.Append("</div>");
                        #endregion
                        break;
                    // A message column has no display section, no HdhPubPageList and no
                    // HdhDisplayPublic. It gets a list tag, a paging tag and an entry form, all
                    // written out here.
                    case "message":
                        #region message
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>留言模块指定列表调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // Dyj and Dej are inserted as given, not through HdhPubContentTopBom, so
                        // bigclass is printed even when Dej is "0". Dyj "3" with Dej "0" gives
                        // "column=3|dyj bigclass=0|dej". Dsj is not used by this case.
                        strTem = "\r\n" +
                        "{aldara:content boolinterval=1 column=" + Dyj + "|dyj bigclass=" + Dej + "|dej num=4  records=指定的记录数 pageno sort=desc order=donforid}\r\n" +
                        " [content:donformc]   留言主题\r\n" +
                        " [content:donforgjc]  公司名称\r\n" +
                        " [content:donforzz]   联系人\r\n" +
                        " [content:donforshr]  联系电话\r\n" +
                        " [content:donforxzdz]  联系电话\r\n" +
                        " [content:donforly]   电子邮件\r\n" +
                        " [content:donforlr]   留言内容\r\n" +
                        " [content:donforwz]   留言IP地址\r\n" +
                        " [content:donforzy]   留言回复\r\n" +
                        " [content:donforsj]   留言时间\r\n" +
                        " [content:donforjssj]   回复时间\r\n" +
                        " [content:donforyh]   添加用户\r\n" +
                        " [content:outtopmc]  一级栏目名称\r\n" +
                        " [content:outtopurl] 一级栏目网址\r\n" +
                        " [content:outdlbmc]  二级目名称\r\n" +
                        " [content:outdlburl]  二级栏目URL\r\n" +
                        " [content:outwzid]  编号\r\n" +
                        " [content:outcountjsq]  计数器（同一页面内计数器、由系统自动生成）\r\n" + 
                        "{/aldara:content}\r\n" +
                        "bigclass=7|dej 显示指定二级分类ID号或根据参数传递值来动态获取分类号\r\n" +
                        "pageno“{}”出现此标签表示有分页功能，无此标签表示无分页功能num 显示数量，不带分页标识时从最新发布的500条数据中进行排列操作，以节省数据库资源\r\n" +
                        "sort=desc表示默认按降序排列，还可以是asc按升序排列，总共有两个值，desc或asc，任取其一\r\n" +
                        "order=donforid 表示排序的字段，默认为donforid，可以取值为以上“[content:”与“]”中间的值，如果是多个字段格式：order=donforid|donforsj \r\n" +
                        "records=指定的记录数 是设置参与分页时所取的最大记录数 可以与分页标签共用，非必须，不填写或为0是表示全部\r\n" +
                        "boolinterval：循环时的逻辑间隔，无此参数时控制值为1，用于控制[content:truefalse]的值，\r\n"+
                        "    比如{aldara:content}标签首次循环时[content:truefalse]地值为0，当控制值为1时\r\n"+
                        "    [content:truefalse]第二次循环的结果是1，如果控制值为2时，则[content:truefalse]\r\n"+
                        "    要运行到第3次时才改变值为1。\r\n";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>留言模块分页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The paging tag repeats the list tag's column, bigclass, num, records,
                        // sort and order values. The notes say sort and order must match the list
                        // for paging to work, and both samples print sort=desc order=donforid.
                        strTem = "\r\n" +
                        "{aldara:pageno column=" + Dyj + "|dyj bigclass=" + Dej + "|dej num=4 records=指定的记录数 pageno  sort=desc order=donforid}\r\n" +
                        " <a href=\"[page:first]\">首页</a>\r\n" +
                        " <a href=\"[page:front]\">前一页</a>\r\n" +
                        " {pagenum:5}\r\n" +
                        "  {class:class1}{checked:class2}\r\n" +
                        "  <a href=\"[page:url]\" [class]>[page:num]</a>\r\n" +
                        " {/pagenum}\r\n" +
                        " <a href=\"[page:next]\">后一页</a>\r\n" +
                        " <a href=\"[page:last]\">尾页</a>\r\n" +
                        "<a>记录总数：[page:recordcount]</a>\r\n" +
                        "<a>分页总数：[page:pagecount]</a>\r\n" +
                        "<a>当前页：[page:pagenow]</a>\r\n" +
                        "{/aldara:pageno}\r\n" +
                        "本标签分页与内容列表标签配合使用，其功能是用来对列表页的记录进行翻页处理\r\n" +
                        "sort=desc表示默认按降序排列，还可以是asc按升序排列，总共有两个值，desc或asc，任取其一，值须与列表标签保持一致方可正确分页\r\n" +
                        "order=donforid 表示排序的字段，默认为donforid，可以取值为以上“[content:”与“]”中间的值，如果是多个字段格式：order=donforid|donforsj ,值须与列表标签保持一致方可正确分页\r\n"+
                        "{class:class1}{checked:class2}：此处必填，如果不设置请在class1与class2的值处留空\r\n" +
                        "records=指定的记录数 是设置参与分页时所取的最大记录数 可以与列表标签共用，不填写或为0是表示全部\r\n";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");

                        strsb.Append("<h1>留言录入表单</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The action takes the file name returned by GetDefaultFile. Get=1 and
                        // CallalorDo=lyok go with the post, and SendEmailYn=1 asks for a mail when
                        // the site has mail set up.
                        strTem = "\r\n" +
                        "<form action=\"" + TalraRa.HdhModel.HdhGetFun.GetDefaultFile() + "\" method=\"post\" >\r\n" +
                        " 留言主题：<input type=text name=\"CallalorMc\" value=\"\"><br>\r\n" +
                        " 公司名称：<input type=text name=\"CallalorGjc\" value=\"\"><br>\r\n" +
                        " 联系人：<input type=text name=\"CallalorZz\" value=\"\"><br>\r\n" +
                        " 联系电话：<input type=text name=\"CallalorShr\" value=\"\"><br>\r\n" +
                        " 联系地址：<input type=text name=\"CallalorXzDz\" value=\"\"><br>\r\n" +
                        " 电子邮件：<input type=text name=\"CallalorLy\" value=\"\"><br>\r\n" +
                        " 详细内容：<br><textarea name=\"CallalorLr\" style=\"width:400px;height:150px;\"></textarea><br>\r\n" +
                        " <input type=\"submit\" value=\"提交\">\r\n" +
                        " <input type=\"hidden\" value=\"{aldara:dyj}\" name=\"Dyj\">\r\n" +
                        " <input type=\"hidden\" value=\"{aldara:dej}\" name=\"Dej\">\r\n" +
                        " <input type=\"hidden\" value=\"1\" name=\"Get\">\r\n" +
                        " <input type=\"hidden\" value=\"1\" name=\"SendEmailYn\">(拥有邮件功能时值为1即可发邮件给邮件接收人)\r\n" + 
                        " <input type=\"hidden\" value=\"lyok\" name=\"CallalorDo\">\r\n" +
                        "</form>\r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("</div>");
                        #endregion
                        break;
                    // A form column gets only a display sample and a lookup script. There is no
                    // list, paging or comment section.
                    case "form":
                        #region form
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>自定义表单调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // This display sample is closed inside the same string and does not call
                        // HdhPubDisplay, so only the fields listed here appear in it.
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donformc]   标题\r\n" +
                        " [display:donforgjc]  关键词\r\n" +
                        " [display:donforzy]   摘要描述\r\n" +
                        " [display:donforhjxx]   获奖信息\r\n" +
                        " [display:callalor1000]   概要说明\r\n" +
                        " [display:donforlr]  详细内容\r\n" +
                        " [displaytext:donforlr]纯文本详细内容\r\n" +
                        " [display:donfordjs]  查看次数\r\n" +
                        " [display:outtopmc]  一级栏目名称\r\n" +
                        " [display:outtopurl] 一级栏目网址\r\n" +
                        " [display:outdlbmc]  二级目名称\r\n" +
                        " [display:outdlburl]  二级栏目URL\r\n" +
                        " [display:outxlbmc]  三极栏目名称\r\n" +
                        " [display:outxlburl]  三级栏目URL\r\n" +
                        " [display:outwzid]  编号\r\n" +
                        " [display:outlink]  本文内容链接（这是文章的指向链接由系统自动生成）\r\n" +
                        " [display:outculsum]  JS统计文章查看次数并显示次数\r\n" +
                        "{/aldara:display}\r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>表单处理结果查询</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The lookup refuses any code whose length is not 16 before posting. The
                        // reply is split on '|', and the two fields go into #cxjgbt and #cxjglr
                        // with .text(), so any markup in the reply shows as text. The post carries
                        // HdhDo "cxjg" and CallalorDo "formok".
                        strTem = "\r\n" +
                        " <div class=\"YsqgK\">\r\n" +
                        "  <div class=\"xxbt\">请输入16位查询编码</div>\r\n" +
                        "  <input type=\"hidden\" id=\"dyj\" value=\"{aldara:dyj}\" />\r\n" +
                        "  <input type=\"hidden\" id=\"dej\" value=\"{aldara:dej}\" />\r\n" +
                        "  <div class=\"xxsrk\"><input type=\"text\" value=\"\" name=\"CallalorGjc\" class=\"srk\" placeholder=\"请输入16位查询编码\" id=\"cxddh\"></div>\r\n" +
                        "  <div class=\"xxsrk\"><input type=\"button\" value=\"查询\" class=\"tjk\" onclick=\"getcxbd()\"></div>\r\n" +
                        "  <div class=\"cxjg\"><div class=\"jgxs\">\r\n" +
                        "   <b id=\"cxjgbt\"></b><span id=\"cxjglr\"></span>\r\n" +
                        "  </div></div>\r\n" +
                        " </div>\r\n" +
                        " <script language=\"javascript\">\r\n" +
                        "  function getcxbd(){\r\n" +
                        "\tvar CallalorGjc=$(\"#cxddh\").val();\r\n" +
                        "\tvar Dyj=$(\"#dyj\").val();\r\n" +
                        "\tvar Dej=$(\"#dej\").val();\r\n" +
                        "\tif(CallalorGjc.length!=16){\r\n" +
                        "\t\talert(\"查询编码为16位！\");\r\n" +
                        "\t}else{\r\n" +
                        "\t $.post(\"{aldara:siteml}/" + TalraRa.HdhModel.HdhGetFun.GetDefaultFile() + "\",\r\n" +
                        "     {\r\n" +
                        "\t  CallalorGjc:CallalorGjc,\r\n" +
                        "\t  Dyj:Dyj,\r\n" +
                        "\t  Dej:Dej,\r\n" +
                        "\t  HdhDo:\"cxjg\",\r\n" +
                        "\t  CallalorDo:\"formok\",\r\n" +
                        "\t  Get:\"1\"\r\n" +
                        "     },\r\n" +
                        "     function(data,status){\r\n" +
                        "\t\tvar Str=data;\r\n" +
                        "\t\tvar strs= new Array(); \r\n" +
                        "\t\tstrs=Str.split(\"|\")\r\n" +
                        "\t\tvar a=strs[0];\r\n" +
                        "\t\tvar b=strs[1];\r\n" +
                        "\t\t$(\"#cxjgbt\").text(a);\r\n" +
                        "\t\t$(\"#cxjglr\").text(b);\r\n" +
                        "     });\r\n" +
                        "\t}\r\n" +
                        "}\r\n" +
                        " </script>\r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("</div>");
                        #endregion
                        break;
                    // recruit follows the news pattern and adds a resume form between the paging
                    // sample and the end of the panel. It does not call HdhDisplayPublic, so no
                    // comment samples appear.
                    case "recruit":
                        #region recruit
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        "[content:donfortp]   封面图\r\n" +
                        "[content:donformc]   招聘职位\r\n" +
                        "[content:donforzz]  发布人\r\n" +
                        "[content:donforlxr]   联系人\r\n" +
                        "[content:donforlxdh]   联系电话\r\n" +
                        "[content:donforlr]   招聘要求\r\n" +
                        "[content:donforybj]   薪资待遇\r\n" +
                        "[content:donforhjxx]   获奖信息\r\n" +
                        "[content:callalor1000]   专业要求\r\n" +
                        "[content:donforsl]   招聘人数\r\n" +
                        "[content:donforsphh]   学历要求\r\n" +
                        "[content:donforxbt]   面试地址\r\n" +
                        "[content:donfordz]   工作地点\r\n" +
                        "[content:donforwz]   位置坐标（腾讯地图坐标）";
                        // String.Replace changes every exact occurrence and leaves the text as it
                        // is where the search string is absent. This relabels the shared
                        // third-level URL line as the department URL before the list is wrapped.
                        strTem += HdhPubContent()
                                .Replace("三级目名称", "部门名称")
                                .Replace("三级栏目URL", "部门URL");
                        // The recruit list is wrapped and then encoded, in the same order as news,
                        // after the shared fields are relabelled.
                        strTem = HdhPubContentTopBom(Dyj, Dej, Dsj, strTem);
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>招聘内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The recruit display maps job data onto the generic fields, such as
                        // salary on donforybj and education on donforsphh, so the labels differ
                        // from news while the tag names stay the same.
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        "\t[display:donfortp]   封面图\r\n" +
                        "\t[display:donformc]   招聘职位\r\n" +
                        "\t[display:donforzz]  联系人\r\n" +
                        "\t[display:donforzy]   联系电话\r\n" +
                        "\t[display:donforybj]   薪资待遇\r\n" +
                        "\t[display:donforsl]   招聘人数\r\n" +
                        "\t[display:donforsphh]   学历要求\r\n" +
                        "\t[display:donforxbt]   面试地址\r\n" +
                        "\t[display:donfordz]   工作地点\r\n" +
                        "\t[display:donforwz]   位置坐标（腾讯地图坐标）\r\n" +
                        "\t[display:donforhjxx]   获奖信息\r\n" +
                        "\t[display:callalor1000]   专业要求\r\n" +
                        "\t[display:donforlr]   招聘内容\r\n" +
                        "\t[displaytext:donforlr]纯文本招聘内容\r\n" +
                        "\t[display:donfordjs]  查看次数\r\n" +
                        "\t[display:donforwz]   外链网址\r\n" +
                        "\t[display:donforzro]   薪资待遇\r\n" +
                        "\t[display:donforone]   专业要求\r\n" +
                        "\t[display:donfortwo]   招聘人数\r\n" +
                        "\t[display:donforthr]   学历要求\r\n" +
                        "";
                        strTem += HdhPubDisplay();
                        strTem += "{/aldara:display}"; ;
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));

                        strsb.Append("<h1>应聘简历收集提交表单：</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The resume form posts as multipart/form-data with CallalorDo=jlok and
                        // the four ids from the dyj, dej, dsj and did tags. Its action is the
                        // fixed name default.aspx, while the message form's action comes from
                        // GetDefaultFile.
                        strTem = "\r\n" +
                        "<form name='hdhcmsform' action='default.aspx' method='post' enctype='multipart/form-data'>\r\n" +
                        "<h3>填写简历</h3>\r\n" +
                        "<h4><font color='red'>*</font>为了便于我们及时与您取得联系，请正确填写以下信息！</h4>\r\n" +
                        "真实姓名：<input type='text' name='CallalorXm'><br>\r\n" +
                        "性    别：<input type='text' name='CallalorXb'><br>\r\n" +
                        "身份证号：<input type='text' name='CallalorZjhm'><br>\r\n" +
                        "联系电话：<input type='text' name='CallalorLxdh'><br>\r\n" +
                        "电子邮箱：<input type='text' name='CallalorDzyx'><br>\r\n" +
                        "毕业学历：<input type='text' name='CallalorByxl'><br>\r\n" +
                        "期望月薪：<input type='text' name='CallalorQwyx'><br>\r\n" +
                        "工作经验：<br><textarea required name='CallalorGzjl' >限200字以内！</textarea><br>\r\n" +
                        "自我介绍：<br><textarea required name='CallalorZwjs' >限200字以内！</textarea>\r\n" +
                        "<input type='submit' class='submit' value='确认提交'><br>\r\n" +
                        "<input type='hidden' value='{aldara:dyj}' name='Dyj'>\r\n" +
                        "<input type='hidden' value='{aldara:dej}' name='Dej'>\r\n" +
                        "<input type='hidden' value='{aldara:dsj}' name='Dsj'>\r\n" +
                        "<input type='hidden' value='{aldara:did}' name='Did'>\r\n" +
                        "<input type='hidden' value='1' name='Get'>\r\n" +
                        "<input type='hidden' value='jlok' name='CallalorDo'>\r\n" +
                        "</form>\r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");

                        strsb.Append("</div>");
                        #endregion
                        break;
                    // donation follows the news layout, but its list is wrapped by
                    // HdhPubContentTopBom without HdhPubContent. Only its own fields appear inside
                    // the content block.
                    case "donation":
                        #region donation
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        " [content:donfortp]   照片\r\n" +
                        " [content:donformc]   受捐项目或人：\r\n" +
                        " [content:donforly] 来源\r\n" +
                        " [content:donforbjdw]   受捐所处区域\r\n" +
                        " [content:donforsj]   添加时间\r\n" +
                        " [content:donforzy]   描述摘要\r\n" +
                        " [content:donforjssj]   捐款截止日期\r\n" +
                        " [content:donforyhj] 参考资助标准\r\n" +
                        " [content:donforcsrq]   出生日期\r\n" +
                        " [content:donforzro] 数据来源\r\n" +
                        " [content:donforone]  补充资料1\r\n" +
                        " [content:donfortwo]  补充资料2\r\n" +
                        " [content:donforthr]  补充资料3\r\n" +
                        " [content:donforfor]  补充资料4\r\n" +
                        " [content:donforfiv]  补充资料5\r\n" +
                        " [content:donforsix]  补充资料6\r\n" +
                        " [content:donforsev]  补充资料7\r\n" +
                        " [content:donforeig]  补充资料8\r\n" +
                        " [content:donfornin]  补充资料9\r\n" +
                        " [content:donforhjxx]  相关部门鉴定\r\n" +
                        " [content:callalor1000]   受捐原因或目的\r\n" +
                        " [content:donforlr] 备注\r\n" +
                        " [content:donforgd]   固顶\r\n" +
                        " [content:donfortj]   推荐\r\n" +
                        " [content:donforplsl]  评论条数\r\n" +
                        "";
                        // Wrapping without appending shared fields still leaves the closing tag on
                        // its own line, because HdhPubContentTopBom starts it with \r\n.
                        strTem = HdhPubContentTopBom(Dyj, Dej, Dsj, strTem);
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>捐款内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donfortp]   照片\r\n" +
                        " [display:donforly] 来源\r\n" +
                        " [display:donformc]   受捐项目或人：\r\n" +
                        " [display:donforbjdw]   受捐所处区域\r\n" +
                        " [display:donforzy]   描述摘要\r\n" +
                        " [display:donforsj]   添加时间\r\n" +
                        " [display:donforjssj]   捐款截止日期\r\n" +
                        " [display:callalor1000]   受捐原因或目的\r\n" +
                        " [display:donforhjxx]  相关部门鉴定\r\n" +
                        " [display:donforyhj]  参考资助标准\r\n" +
                        " [display:donforcsrq]   出生日期\r\n" +
                        " [display:donforzro] 数据来源\r\n" +
                        " [display:donforone]  补充资料1\r\n" +
                        " [display:donfortwo]  补充资料2\r\n" +
                        " [display:donforthr]  补充资料3\r\n" +
                        " [display:donforfor]  补充资料4\r\n" +
                        " [display:donforfiv]  补充资料5\r\n" +
                        " [display:donforsix]  补充资料6\r\n" +
                        " [display:donforsev]  补充资料7\r\n" +
                        " [display:donforeig]  补充资料8\r\n" +
                        " [display:donfornin]  补充资料9\r\n" +
                        " [display:donforlr] 备注\r\n" +
                        "[displaytext:donforlr]纯文本备注\r\n" +
                        " [display:outzkcount] 捐款总数\r\n" +
                        " [display:outzksum] 捐款总金额\r\n" +
                        "";
                        strTem += HdhPubDisplay();
                        strTem += "{/aldara:display}"; 
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>提交申请捐款表单</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The donation form pre-fills CallalorDj with [display:donforyhj], so it
                        // takes the amount from the display block, and it posts CallalorDo=zkok
                        // with the quantity and the current item id.
                        strTem = "\r\n" +
                        "<form action=\"{aldara:indexlink}\" method=\"post\" name=\"buyform\">\r\n" +
                        "<input type=\"text\" value=\"[display:donforyhj]\" name=\"CallalorDj\" style=\"width:50px;\" />元:\r\n" +
                        "数量:<input type=\"text\" name=\"CallalorSl\" value=\"1\" />\r\n" +
                        "<input type=\"submit\" value=\"确认资助\" />\r\n" +
                        "<input type=\"hidden\" name=\"Get\" value=\"1\">\r\n" +
                        "<input type=\"hidden\" name=\"CallalorDo\" value=\"zkok\">\r\n" +
                        "<input type=\"hidden\" name=\"PcSj\" value=\"s\">\r\n" +
                        "<input type=\"hidden\" name=\"Did\" value=\"{aldara:did}\" >\r\n" +
                        "</form>\r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");

                        // Here the paging and comment samples come after the form, while news
                        // places paging directly after the display block.
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));
                        strsb.Append(HdhDisplayPublic());
                        strsb.Append("</div>");
                        #endregion
                        break;
                    // donate follows the news pattern for goods donations. Its field labels name
                    // the item, the quantity and contact details on the generic fields.
                    case "donate":

                        #region donate
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        " [content:donformc]   物品名称\r\n" +
                        " [content:donfortp]   物品照片\r\n" +
                        " [content:donforbjdw]   物品数量\r\n" +
                        " [content:donfordp]   联系人\r\n" +
                        " [content:donforsphh]   联系方式\r\n" +
                        " [content:donfordz]   联系地址\r\n" +
                        " [content:donforzy]   摘要描述\r\n" +
                        " [content:donforsj]   发布时间\r\n" +
                        " [content:donforhjxx]   获奖信息\r\n" +
                        " [content:callalor1000]   概要说明\r\n" +
                        " [content:donforlr] 物品描述\r\n" +
                        " [content:donforly] 数据来源\r\n" +
                        " [content:donforgd]   固顶\r\n" +
                        " [content:donfortj]   推荐\r\n" +
                        " [content:donforplsl]  评论条数\r\n" +
                        "";
                        strTem += HdhPubContent();
                        strTem = HdhPubContentTopBom(Dyj, Dej, Dsj, strTem);
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>捐款内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donformc]   物品名称\r\n" +
                        " [display:donfortp]   物品照片\r\n" +
                        " [display:donforbjdw]   物品数量\r\n" +
                        " [display:donfordp]   联系人\r\n" +
                        " [display:donforsphh]   联系方式\r\n" +
                        " [display:donfordz]   联系地址\r\n" +
                        " [display:donforzy]   摘要描述\r\n" +
                        " [display:donforsj]   发布时间\r\n" +
                        " [display:donforhjxx]   获奖信息\r\n" +
                        " [display:callalor1000]   概要说明\r\n" +
                        " [display:donforlr] 物品描述\r\n" +
                        " [displaytext:donforlr]纯文本物品描述\r\n" +
                        " [display:donforly] 数据来源\r\n" +
                        "";
                        strTem += HdhPubDisplay();
                        strTem += "{/aldara:display}";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));
                        strsb.Append(HdhDisplayPublic());
                        strsb.Append("</div>");
                        #endregion
                        break;
                    // vote follows the news pattern and adds a voting form before the paging and
                    // comment samples.
                    case "vote":
                        #region vote
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        " [content:donformc]   标题\r\n" +
                        " [content:voteitems]  投票专用，过期时显示voteitems显示的文字，不过期时显示为空n\r\n" +
                        " [content:donfortp]   封面图\r\n" +
                        " [content:donforgjc]  关键词\r\n" +
                        " [content:donforzy]   摘要描述\r\n" +
                        " [content:donforzz]   发布作者\r\n" +
                        " [content:donforyh]   添加用户\r\n" +
                        " [content:donforsj]   发布时间\r\n" +
                        " [content:donforyn]   是否审核\r\n" +
                        " [content:donforly]   来源\r\n" +
                        " [content:donforshr]  审核人\r\n" +
                        " [content:donforhjxx]   获奖信息\r\n" +
                        " [content:callalor1000]   概要说明\r\n" +
                        " [content:donforlr]   详细内容\r\n" +
                        "";
                        strTem += HdhPubContent();
                        strTem = HdhPubContentTopBom(Dyj, Dej, Dsj, strTem);
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donformc]   标题\r\n" +
                        " [display:donforxbt]  小标题\r\n" +
                        " [display:donfortp]   图片\r\n" +
                        " [display:donforgjc]  关键词\r\n" +
                        " [display:donforzy]   摘要描述\r\n" +
                        " [display:donforzz]   发布作者\r\n" +
                        " [display:donforyh]   添加用户\r\n" +
                        " [display:donforsj]   发布时间\r\n" +
                        " [display:donforyn]   是否审核\r\n" +
                        " [display:donforly]   来源\r\n" +
                        " [display:donforshr]  审核人\r\n" +
                        " [display:donfordjs]  查看次数\r\n" +
                        " [display:donforplsl]  评论条数\r\n" +
                        " [display:donforhjxx]   获奖信息\r\n" +
                        " [display:callalor1000]   概要说明\r\n" +
                        " [display:donforlr]   详细内容\r\n" +
                        " [displaytext:donforlr]纯文本详细内容\r\n" +
                        "";
                        strTem += HdhPubDisplay();
                        strTem += "{/aldara:display}";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>投票内容提交表单</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The voting form nests {votelist:content} inside {aldara:votelist}, so
                        // the options repeat within each voting item. It posts CallalorDo=tpok
                        // with the four column and item ids. The form's action comes from
                        // GetDefaultFile.
                        strTem = "\r\n" +
                        "<form action=\"" + TalraRa.HdhModel.HdhGetFun.GetDefaultFile() + "\" method=\"post\" >\r\n" +
                        " {aldara:votelist donforwz=did|num}\r\n" +
                        "  [voteitemid1]|[voteitemid0]<b>[voteitemname]</b><br>  投票项目名\r\n" +
                        "  {votelist:content}\r\n" +
                        "  <div>\r\n" +
                        "   [votelistid0]|[votelistid1]\r\n" +
                        "   <input type=\"[voteliststate]\" value=\"[votelistvalue]\" name=\"[votelistname]\" />\r\n" +
                        "  [votelistchoice]  根据后台配置显示checkbox或radio\r\n" +
                        "  </div>\r\n" +
                        "  {/votelist:content}\r\n" +
                        " {/aldara:votelist}\r\n" +
                        " <input type=\"submit\" value=\"我要投票\">\r\n" +
                        " <input type=\"hidden\" value=\"{aldara:dyj}\" name=\"Dyj\">\r\n" +
                        " <input type=\"hidden\" value=\"{aldara:dej}\" name=\"Dej\">\r\n" +
                        " <input type=\"hidden\" value=\"{aldara:dsj}\" name=\"Dsj\">\r\n" +
                        " <input type=\"hidden\" value=\"{aldara:did}\" name=\"Did\">\r\n" +
                        " <input type=\"hidden\" value=\"1\" name=\"Get\">\r\n" +
                        " <input type=\"hidden\" value=\"tpok\" name=\"CallalorDo\">\r\n" +
                        "</form>\r\n" +
                        "[voteitemid0]投票项目编号 从0开始 \r\n"+
                        "[voteitemid1]投票项目编号 从1开始 \r\n"+
                        "[voteitemname]投票项目名 \r\n" +
                        "[votelistid0]投票选项编号 从0开始 \r\n"+
                        "[votelistid1]投票选项编号 从1开始 \r\n"+
                        "[voteliststate]投票选项属性 \r\n"+
                        "[votelistname]投票选项表单名称\r\n"+
                        "[votelisttitle]投票选项名称\r\n"+
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));
                        strsb.Append(HdhDisplayPublic());
                        strsb.Append("</div>");
                        #endregion
                        break;
                    case "mailbox":
                        #region mailbox
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>信箱前台提交页调用标签</h1>");
                        // Step one posts DoStep "1" and step two posts DoStep "2" by AJAX. Step
                        // three is an ordinary multipart post with DoStep 3, so its three attached
                        // files travel with it. Step two copies the third '|' field of its reply
                        // into #ThrCallalorWz, and step three submits that as CallalorWz. Going
                        // straight to step three with the "返回" buttons leaves that field as its
                        // empty default.
                        strsb.Append("<div class='dmk'><pre>");
                        // The three step divs are ldxx1 to ldxx3, and the hidden #divs value 3
                        // tells the scripts how many to hide before showing the one named by the
                        // reply's first '|' field. A reply of "2|..." hides all three and shows
                        // ldxx2. If the number of step divs changes, #divs must change with it, or
                        // getElementById returns null for a missing id and the script stops with
                        // an error.
                        strTem = "\r\n" +
                        "<input type=\"hidden\" id=\"dyj\" value=\"{aldara:dyj}\" />\r\n" +
                        "<input type=\"hidden\" id=\"dej\" value=\"{aldara:dej}\" />\r\n" +
                        "<input type=\"hidden\" id=\"divs\" value=\"3\" />\r\n" +
                        "<div class=\"LdxxC\">\r\n" +
                        " <div class=\"xxbt\">请输入16位查询编码</div>\r\n" +
                        " <div class=\"xxsrk\"><input type=\"text\" value=\"\" name=\"CallalorGjc\" class=\"srk\" placeholder=\"请输入16位查询编码\" id=\"cxjgbm\" /></div>\r\n" +
                        " <div class=\"xxsrk\"><input type=\"button\" value=\"查询\" class=\"tjk\" onclick=\"getcxjg()\" /></div>\r\n" +
                        " <div class=\"cxjg\"><div class=\"jgxs\">\r\n" +
                        "  <b id=\"cxjgbt\"></b><span id=\"cxjglr\"></span>\r\n" +
                        " </div></div>\r\n" +
                        "</div>\r\n" +
                        "<script language=\"javascript\">\r\n" +
                        " function getcxjg(){\r\n" +
                        "\tvar CallalorGjc=$(\"#cxjgbm\").val();\r\n" +
                        "\tvar Dyj=$(\"#dyj\").val();\r\n" +
                        "\tvar Dej=$(\"#dej\").val();\r\n" +
                        "\tif(CallalorGjc.length!=16){\r\n" +
                        "\t\talert(\"查询编码为16位！\");\r\n" +
                        "\t}else{\r\n" +
                        "\t $.post(\"{aldara:siteml}/" + TalraRa.HdhModel.HdhGetFun.GetDefaultFile() + "\",\r\n" +
                        "     {\r\n" +
                        "\t  CallalorGjc:CallalorGjc,\r\n" +
                        "\t  Dyj:Dyj,\r\n" +
                        "\t  Dej:Dej,\r\n" +
                        "\t  DoStep:\"cxjg\",\r\n" +
                        "\t  CallalorDo:\"ldxx\",\r\n" +
                        "\t  Get:\"1\"\r\n" +
                        "     },\r\n" +
                        "     function(data,status){\r\n" +
                        "\t\tvar Str=data;\r\n" +
                        "\t\tvar strs= new Array(); \r\n" +
                        "\t\tstrs=Str.split(\"|\")\r\n" +
                        "\t\tvar a=strs[0];\r\n" +
                        "\t\tvar b=strs[1];\r\n" +
                        "\t\t$(\"#cxjgbt\").text(a);\r\n" +
                        "\t\t$(\"#cxjglr\").text(b);\r\n" +
                        "     });\r\n" +
                        "\t}\r\n" +
                        " }\r\n" +
                        "</script>\r\n" +
                        "<div class=\"LdxxX\" id=\"ldxx1\">\r\n" +
                        " <div class=\"jdk\">\r\n" +
                        "  <div class=\"khk\"></div>\r\n" +
                        "  <div class=\"jdh\">1</div>\r\n" +
                        "  <div class=\"jdf\">2</div>\r\n" +
                        "  <div class=\"jdf\">3</div>\r\n" +
                        " </div>\r\n" +
                        " <div class=\"xxk\">\r\n" +
                        "  <div class=\"btk\">身份验证</div>\r\n" +
                        "  <div class=\"smk\">请填入正确的身份证号码，方便我们及时的与你联系！</div>\r\n" +
                        "  <div class=\"xmk\"><b>姓\u00A0\u00A0\u00A0\u00A0名：</b><input type=\"text\" name=\"CallalorZz\" value=\"\" id=\"OneCallalorZz\" class=\"srk\" required />*</div>\r\n" +
                        "  <div class=\"xmk\"><b>身份证号：</b><input type=\"text\" name=\"CallalorWz\" value=\"\" id=\"OneCallalorWz\" class=\"srk\" required />*</div>\r\n" +
                        "  <div class=\"smk\">每张身份证一天只能验证5次</div>\r\n" +
                        "  <div class=\"xmk\"><b>住址（身份证信息）：最多可填写100字</b></div>\r\n" +
                        "  <div class=\"xmk\"><input type=\"text\" name=\"CallalorZy\" value=\"\" id=\"OneCallalorZy\" class=\"srk\" required />*</div>\r\n" +
                        "  <div class=\"xmk\"><input type=\"button\" value=\"确认\" class=\"tjk\" onclick=\"submitsubone()\"/></div>\r\n" +
                        " </div>\r\n" +
                        "</div>\r\n" +
                        "<script language=\"javascript\">\r\n" +
                        "function submitsubone(){\r\n" +
                        "\tvar CallalorZz=$(\"#OneCallalorZz\").val();\r\n" +
                        "\tvar CallalorWz=$(\"#OneCallalorWz\").val();\r\n" +
                        "\tvar CallalorZy=$(\"#OneCallalorZy\").val();\r\n" +
                        "\tvar Divs=$(\"#divs\").val(); //总共层数\r\n" +
                        "\tvar Dyj=$(\"#dyj\").val();\r\n" +
                        "\tvar Dej=$(\"#dej\").val();\r\n" +
                        "\tif(CallalorZz.length==0 || CallalorWz.length==0 || CallalorZy.length==0){\r\n" +
                        "\t\talert(\"姓名、身份证或住址必须输入！\");\r\n" +
                        "\t\treturn;\r\n" +
                        "\t}else{\r\n" +
                        "\t $.post(\"{aldara:siteml}/" + TalraRa.HdhModel.HdhGetFun.GetDefaultFile() + "\",\r\n" +
                        "     {\r\n" +
                        "      CallalorZz:CallalorZz,\r\n" +
                        "      CallalorWz:CallalorWz,\r\n" +
                        "\t  CallalorZy:CallalorZy,\r\n" +
                        "\t  Dyj:Dyj,\r\n" +
                        "\t  Dej:Dej,\r\n" +
                        "\t  DoStep:\"1\",\r\n" +
                        "\t  CallalorDo:\"ldxx\",\r\n" +
                        "\t  Get:\"1\"\r\n" +
                        "     },\r\n" +
                        "     function(data,status){\r\n" +
                        "\t\tvar Str=data;\r\n" +
                        "\t\tvar strs= new Array(); \r\n" +
                        "\t\tstrs=Str.split(\"|\")\r\n" +
                        "\t\tvar a=strs[0];\r\n" +
                        "\t\tvar b=strs[1];\r\n" +
                        "\t\talert(b);\r\n" +
                        "\t\tfor(var i=1;i<=Divs;i++){\r\n" +
                        "\t\t\tdocument.getElementById(\"ldxx\"+i).style.display=\"none\";\r\n" +
                        "\t\t}\r\n" +
                        "\t\tdocument.getElementById(\"ldxx\"+a).style.display=\"block\";\r\n" +
                        "      //alert(\"数据：\" + data + \"\r\n状态：\" + status);\r\n" +
                        "     });\r\n" +
                        "\t}\r\n" +
                        "}\r\n" +
                        "</script>\r\n" +
                        "<div class=\"LdxxX\" id=\"ldxx2\" style=\"display:none;\">\r\n" +
                        " <div class=\"jdk\">\r\n" +
                        "  <div class=\"khk\"></div>\r\n" +
                        "  <div class=\"jdf\">1</div>\r\n" +
                        "  <div class=\"jdh\">2</div>\r\n" +
                        "  <div class=\"jdf\">3</div>\r\n" +
                        " </div>\r\n" +
                        " <div class=\"xxk\">\r\n" +
                        "  <div class=\"btk\">完善基本信息</div>\r\n" +
                        "  <div class=\"xmk\">\r\n" +
                        "    <b>姓\u00A0\u00A0\u00A0\u00A0名：</b><input type=\"text\" name=\"CallalorZz\" value=\"\" class=\"srk\" id=\"TwoCallalorZz\" />\r\n" +
                        "    \u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\r\n" +
                        "    <b>职\u00A0\u00A0\u00A0\u00A0业</b>：\r\n" +
                        "    <select name=\"CallalorBjdw\" id=\"TwoCallalorBjdw\" size=\"1\">\r\n" +
                        "    <option value=\"公务员\">公务员</option>\r\n" +
                        "    <option value=\"农民\">农民</option>\r\n" +
                        "    <option value=\"学生\">学生</option>\r\n" +
                        "    <option value=\"教师\">教师</option>\r\n" +
                        "    <option value=\"医生\">医生</option>\r\n" +
                        "    <option value=\"工人\">工人</option>\r\n" +
                        "    <option value=\"文体人员\">文体人员</option>\r\n" +
                        "    </select>\r\n" +
                        "  </div>\r\n" +
                        "  <div class=\"xmk\">\r\n" +
                        "    <b>性\u00A0\u00A0\u00A0\u00A0别：</b>\r\n" +
                        "     <select name=\"CallalorLy\" value=\"\" id=\"TwoCallalorLy\"/>\r\n" +
                        "      <option value=\"男\" selected=\"selected\">男</option>\r\n" +
                        "      <option value=\"女\">女</option>\r\n" +
                        "     </select>\r\n" +
                        "    \u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\r\n" +
                        "    <b>单\u00A0\u00A0\u00A0\u00A0位</b>：<input type=\"text\" name=\"CallalorZro\" value=\"\" class=\"srk\"  id=\"TwoCallalorZro\"/>\r\n" +
                        "  </div>\r\n" +
                        "  <div class=\"xmk\"><b>身份证号：</b><input type=\"text\" name=\"CallalorWz\" value=\"\" class=\"srk\"  id=\"TwoCallalorWz\"/></div>\r\n" +
                        "  <div class=\"xmk\"><b>手\u00A0机\u00A0号：</b><input type=\"text\" name=\"CallalorSp\" value=\"\" class=\"srk\" id=\"TwoCallalorSp\" /></div>\r\n" +
                        "  <div class=\"xmk\"><b>电子信箱：</b><input type=\"text\" name=\"CallalorSphh\" value=\"\" class=\"srk\" id=\"TwoCallalorSphh\" /></div>\r\n" +
                        "  <div class=\"xmk\"><b>联系住址：</b><input type=\"text\" name=\"CallalorZy\" value=\"\" class=\"srk\" id=\"TwoCallalorZy\" /></div>\r\n" +
                        "  <div class=\"xmk\">\r\n" +
                        "  <input type=\"button\" value=\"确认提交\" class=\"tjk\" onclick=\"submitsubtwo()\" />\r\n" +
                        "  <input type=\"button\" value=\"返回验证\" class=\"tjk\" onclick=\"upstep(1)\" />\r\n" +
                        "  </div>\r\n" +
                        " </div>\r\n" +
                        "</div>\r\n" +
                        "<script language=\"javascript\">\r\n" +
                        "function submitsubtwo(){\r\n" +
                        "\tvar CallalorZz=$(\"#TwoCallalorZz\").val();\r\n" +
                        "\tvar CallalorBjdw=$(\"#TwoCallalorBjdw\").val();\r\n" +
                        "\tvar CallalorLy=$(\"#TwoCallalorLy\").val();\r\n" +
                        "\tvar CallalorZro=$(\"#TwoCallalorZro\").val();\r\n" +
                        "\tvar CallalorWz=$(\"#TwoCallalorWz\").val();\r\n" +
                        "\tvar CallalorSp=$(\"#TwoCallalorSp\").val();\r\n" +
                        "\tvar CallalorSphh=$(\"#TwoCallalorSphh\").val();\r\n" +
                        "\tvar CallalorZy=$(\"#TwoCallalorZy\").val();\r\n" +
                        "\tvar Divs=$(\"#divs\").val(); //总共层数\r\n" +
                        "\tvar Dyj=$(\"#dyj\").val();\r\n" +
                        "\tvar Dej=$(\"#dej\").val();\r\n" +
                        "\tif(CallalorZz.length==0 || CallalorWz.length==0 || CallalorZy.length==0){\r\n" +
                        "\t\talert(\"姓名、身份证或住址必须输入！\");\r\n" +
                        "\t\treturn;\r\n" +
                        "\t}else{\r\n" +
                        "\t $.post(\"{aldara:siteml}/" + TalraRa.HdhModel.HdhGetFun.GetDefaultFile() + "\",\r\n" +
                        "     {\r\n" +
                        "      CallalorZz:CallalorZz,\r\n" +
                        "      CallalorBjdw:CallalorBjdw,\r\n" +
                        "      CallalorLy:CallalorLy,\r\n" +
                        "      CallalorZro:CallalorZro,\r\n" +
                        "      CallalorWz:CallalorWz,\r\n" +
                        "      CallalorSp:CallalorSp,\r\n" +
                        "      CallalorSphh:CallalorSphh,\r\n" +
                        "\t  CallalorZy:CallalorZy,\r\n" +
                        "\t  Dyj:Dyj,\r\n" +
                        "\t  Dej:Dej,\r\n" +
                        "\t  DoStep:\"2\",\r\n" +
                        "\t  CallalorDo:\"ldxx\",\r\n" +
                        "\t  Get:\"1\"\r\n" +
                        "     },\r\n" +
                        "     function(data,status){\r\n" +
                        "\t\tvar Str=data;\r\n" +
                        "\t\tvar strs= new Array(); \r\n" +
                        "\t\tstrs=Str.split(\"|\")\r\n" +
                        "\t\tvar a=strs[0];\r\n" +
                        "\t\tvar b=strs[1];\r\n" +
                        "\t\tvar c=strs[2];\r\n" +
                        "\t\tfor(var i=1;i<=Divs;i++){\r\n" +
                        "\t\t\tdocument.getElementById(\"ldxx\"+i).style.display=\"none\";\r\n" +
                        "\t\t}\r\n" +
                        "\t\tdocument.getElementById(\"ldxx\"+a).style.display=\"block\";\r\n" +
                        "\t\tdocument.getElementById(\"ThrCallalorWz\").value=c;\r\n" +
                        "\t\talert(b);\r\n" +
                        "      //alert(\"数据：\" + data + \"\r\n状态：\" + status);\r\n" +
                        "     });\r\n" +
                        "\t}\r\n" +
                        "}\r\n" +
                        "</script>\r\n" +
                        "<form action=\"{aldara:siteml}" + TalraRa.HdhModel.HdhGetFun.GetDefaultFile() + "?get=1\" method=\"post\" enctype=\"multipart/form-data\">\r\n" +
                        "<div class=\"LdxxX\" id=\"ldxx3\" style=\"display:none;\">\r\n" +
                        " <div class=\"jdk\">\r\n" +
                        "  <div class=\"khk\"></div>\r\n" +
                        "  <div class=\"jdf\">1</div>\r\n" +
                        "  <div class=\"jdf\">2</div>\r\n" +
                        "  <div class=\"jdh\">3</div>\r\n" +
                        " </div>\r\n" +
                        " <div class=\"xxk\">\r\n" +
                        "  <div class=\"btk\">填写内容</div>\r\n" +
                        "  <div class=\"xmk\"><b>问题属地：</b>\r\n" +
                        "  <select name=\"CallalorShr\">\r\n" +
                        "   {aldara:adminauthor}\r\n" +
                        "    <option value=\"[adminauthor:name]\" />[adminauthor:name]</option>\r\n" +
                        "   {/aldara:adminauthor}\r\n" +
                        "  </select>\r\n" +
                        "  *</div>\r\n" +
                        "  <div class=\"xmk\"><b>标\u00A0\u00A0\u00A0\u00A0题：</b><input type=\"text\" name=\"CallalorMc\" value=\"\" class=\"srk\" /></div>\r\n" +
                        "  <div class=\"xmk\"><span>详细内容：</span>< textarea name=\"CallalorLr\" style=\"float:left;width::450px;height:200px;\">< /textarea></div>\r\n" +
                        "  <div class=\"smk\"><b>附件说明：</b>每个附件大小不能超过2M，每个附件的名称不能超过20字，最多可以上传3个附件</div>\r\n" +
                        "  <div class=\"xmk\"><b>附件一：</b><input type=\"file\" name=\"CallalorOne\" value=\"\" /></div>\r\n" +
                        "  <div class=\"xmk\"><b>附件二：</b><input type=\"file\" name=\"CallalorTwo\" value=\"\" /></div>\r\n" +
                        "  <div class=\"xmk\"><b>附件三：</b><input type=\"file\" name=\"CallalorThr\" value=\"\" /></div>\r\n" +
                        "  <div class=\"xmk\"><b>是否愿意公开：</b><input type=\"radio\" name=\"CallalorGk\" value=\"1\" />愿意公开<input type=\"radio\" name=\"CallalorGk\" value=\"2\" /> 不愿意公开（建议公开，利于监管）</div>\r\n" +
                        "  <div class=\"xmk\">\r\n" +
                        "  <input type=\"submit\" value=\"确认\" class=\"tjk\" />\r\n" +
                        "  <input type=\"button\" value=\"返回\" class=\"tjk\" onclick=\"upstep(2)\" />\r\n" +
                        " <input type=\"hidden\" value=\"1\" name=\"SendEmailYn\">(拥有邮件功能时值为1即可发邮件给邮件接收人)\r\n" + 
                        "  </div>\r\n" +
                        " <input type=\"hidden\" name=\"dyj\" value=\"{aldara:dyj}\" />\r\n" +
                        " <input type=\"hidden\" name=\"dej\" value=\"{aldara:dej}\" />\r\n" +
                        " <input type=\"hidden\" name=\"DoStep\" value=\"3\" />\r\n" +
                        " <input type=\"hidden\" name=\"CallalorDo\" value=\"ldxx\" />\r\n" +
                        " <input type=\"hidden\" name=\"CallalorWz\" value=\"\" id=\"ThrCallalorWz\" />\r\n" +
                        " </div>\r\n" +
                        "</div>\r\n" +
                        "</form>\r\n" +
                        "<script language=\"javascript\">\r\n" +
                        " function upstep(a){\r\n" +
                        "\tvar Divs=$(\"#divs\").val(); //总共层数\r\n" +
                        "\t\tfor(var i=1;i<=Divs;i++){\r\n" +
                        "\t\t\tdocument.getElementById(\"ldxx\"+i).style.display=\"none\";\r\n" +
                        "\t\t}\r\n" +
                        "\t\tdocument.getElementById(\"ldxx\"+a).style.display=\"block\"; }\r\n" +
                        "</script>\r\n\r\n" +
                        "";
                        // The whole three-step sample, scripts included, is encoded in one call,
                        // so the JavaScript shows as text here and only runs on a page that uses
                        // the sample.
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The mailbox list inserts Dyj, Dej and Dsj directly, so every level is
                        // printed even when a value is "0". Dsj defaults to "0", so leaving it out
                        // gives "smallclass=0|dsj".
                        strTem = "\r\n" +
                        "{aldara:content column=" + Dyj + "|dyj bigclass=" + Dej + "|dej smallclass=" + Dsj + "|dsj num=4  pageno records=指定的记录数 donforgd donfortj donfortt photonews videonews search sort=desc order=donforid}\r\n" +
                        " [content:donforzz]   姓名\r\n" +
                        " [content:donforbjdw]   职业\r\n" +
                        " [content:donforly]  性别\r\n" +
                        " [content:donforzro]   单位\r\n" +
                        " [content:donforwz]   身份证号\r\n" +
                        " [content:donforsp]   手机号\r\n" +
                        " [content:donforsphh]   电子信箱\r\n" +
                        " [content:donforzy]   联系住址\r\n" +
                        " [content:donformc]   标题\r\n" +
                        " [content:donforjtwj]  问题属地\r\n" +
                        " [content:donforlr]   详细内容\r\n" +
                        " [content:donforone]  附件一\r\n" +
                        " [content:donfortwo]   附件二\r\n" +
                        " [content:donforthr]   附件三\r\n" +
                        " [content:donforgjc]  查询编码\r\n" +
                        " [content:donforshr]  受理部门\r\n" +
                        " [content:donfordp]  处理结果\r\n"+
                        " [content:outtopmc]  一级栏目名称\r\n" +
                        " [content:outtopurl] 一级栏目网址\r\n" +
                        " [content:outdlbmc]  二级目名称\r\n" +
                        " [content:outdlburl]  二级栏目URL\r\n" +
                        " [content:outxlbmc]  三极栏目名称\r\n" +
                        " [content:outxlburl]  三级栏目URL\r\n" +
                        " [content:outwzid]  编号\r\n" +
                        " [content:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）\r\n" +
                        " [content:outcountjsq]  计数器（同一页面内计数器、由系统自动生成）\r\n" + 
                        "{/aldara:content}\r\n" +
                        "column=" + Dyj + "|dyj 显示指定二级分类ID号或根据参数传递值来动态获取分类号\r\n" +
                        "bigclass=" + Dej + "|dej 显示指定二级分类ID号或根据参数传递值来动态获取分类号\r\n" +
                        "smallclass=" + Dsj + "|dsj 显示三级栏目ID号或根据参数传递值来动态获取分类号\r\n" +
                        "donforgd“{}”出现此标签表示增加固顶条件过虑\r\n" +
                        "donfortj“{}”出现此标签表示增加推荐条件过虑\r\n" +
                        "donfortt“{}”出现此标签表示增加头条条件过虑\r\n" +
                        "pageno“{}”出现此标签表示有分页功能，无此标签表示无分页功能，不带分页标识时从最新发布的500条数据中进行排列操作，以节省数据库资源\r\n" +
                        "photonews“{}”中出现此标签表示仅显示带图片的信箱（上传了主图的）\r\n" +
                        "videonews“{}”中出现此标签表示仅显示带视频的信箱\r\n" +
                        "search“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】num 显示数量\r\n" +
                        "sort=desc表示默认按降序排列，还可以是asc按升序排列，总共有两个值，desc或asc，任取其一\r\n" +
                        "order=donforid 表示排序的字段，默认为donforid，可以取值为以上“[content:”与“]”中间的值，如果是多个字段格式：order=donforid|donforsj\r\n" +
                        "当bigclass与smallclass同时不在标签中表示列表的是所有站内文章数据\r\n" +
                        "records=指定的记录数 是设置参与分页时所取的最大记录数 可以与分页标签共用，非必须，不填写或为0是表示全部\r\n" +
                        "\r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The mailbox display is closed inside this string without HdhPubDisplay.
                        // It lists the complaint fields, the attachments, the lookup code and the
                        // previous and next links itself.
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donforzz]   姓名\r\n" +
                        " [display:donforbjdw]   职业\r\n" +
                        " [display:donforly]  性别\r\n" +
                        " [display:donforzro]   单位\r\n" +
                        " [display:donforwz]   身份证号\r\n" +
                        " [display:donforsp]   手机号\r\n" +
                        " [display:donforsphh]   电子信箱\r\n" +
                        " [display:donforzy]   联系住址\r\n" +
                        " [display:donformc]   标题\r\n" +
                        " [display:donforjtwj]  问题属地\r\n" +
                        " [display:donforlr]   详细内容\r\n" +
                        " [displaytext:donforlr]纯文本详细内容\r\n" +
                        " [display:donforone]  附件一\r\n" +
                        " [display:donfortwo]   附件二\r\n" +
                        " [display:donforthr]   附件三\r\n" +
                        " [display:donforgjc]  查询编码\r\n" +
                        " [display:donforshr]  受理部门\r\n" +
                        " [display:donfordjs]  查看次数\r\n" +
                        " [display:donforplsl]  评论条数\r\n" +
                        " [display:outtopmc]  一级栏目名称\r\n" +
                        " [display:outtopurl] 一级栏目网址\r\n" +
                        " [display:outdlbmc]  二级目名称\r\n" +
                        " [display:outdlburl]  二级栏目URL\r\n" +
                        " [display:outxlbmc]  三极栏目名称\r\n" +
                        " [display:outxlburl]  三级栏目URL\r\n" +
                        " [display:outwzid]  编号\r\n" +
                        " [display:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）\r\n" +
                        " [display:prevlink] 前一篇链接\r\n" +
                        " [display:prevtitle] 前一篇标题\r\n" +
                        " [display:nextlink] 后一篇链接\r\n" +
                        " [display:nexttitle] 后一篇标题\r\n" +
                        " [display:outphoto] 完整图片标签，此替换带“<img src='图片地址' />”完整替换，请注意设置标签。图片文章没有上传图片则替换为空。\r\n" +
                        "{/aldara:display}\r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        // The mailbox panel ends after the paging sample and does not call
                        // HdhDisplayPublic, so no comment form or media samples appear.
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));
                        strsb.Append("</div>");
                        #endregion
                        break;
                    // download follows the news pattern. The list adds a file address and
                    // [content:outdownurl], and the display adds file and download-count fields
                    // before the shared ones.
                    case "download":
                        #region download
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        " [content:donformc]   标题\r\n" +
                        " [content:donfortp]   图片\r\n" +
                        " [content:donforsp]   视频\r\n" +
                        " [content:donforxzdz]   文件地址\r\n" +
                        " [content:donforgjc]  关键词\r\n" +
                        " [content:donforzy]   摘要描述\r\n" +
                        " [content:donforzz]   发布作者\r\n" +
                        " [content:donforyh]   添加用户\r\n" +
                        " [content:donforsj]   发布时间\r\n" +
                        " [content:donforyn]   是否审核\r\n" +
                        " [content:donforly]   来源\r\n" +
                        " [content:donforshr]  审核人\r\n" +
                        " [content:donforhjxx]   获奖信息\r\n" +
                        " [content:callalor1000]   概要说明\r\n" +
                        " [content:donforlr]   详细内容\r\n" +
                        " [content:outdownurl]  下载地址\r\n" +
                        " [content:donforplsl]  评论条数\r\n" +
                        " [content:donforgd]   固顶\r\n" +
                        " [content:donfortj]   推荐\r\n" +
                        " [content:donforxbt]  小标题\r\n" +
                        "";
                        strTem += HdhPubContent();
                        strTem = HdhPubContentTopBom(Dyj, Dej, Dsj, strTem);
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donformc]   标题\r\n" +
                        " [display:donfortp]   图片\r\n" +
                        " [display:donforsp]   视频\r\n" +
                        " [display:donforxzdz]   文件\r\n" +
                        " [display:donforsl]  下载数量\r\n" +
                        " [display:donforgjc]  关键词\r\n" +
                        " [display:donforzy]   摘要描述\r\n" +
                        " [display:donforzz]   发布作者\r\n" +
                        " [display:donforyh]   添加用户\r\n" +
                        " [display:donforsj]   发布时间\r\n" +
                        " [display:donforyn]   是否审核\r\n" +
                        " [display:donforly]   来源\r\n" +
                        " [display:donforshr]  审核人\r\n" +
                        " [display:donfordjs]  查看次数\r\n" +
                        " [display:donforplsl]  评论条数\r\n" +
                        " [display:donforhjxx]   获奖信息\r\n" +
                        " [display:callalor1000]   概要说明\r\n" +
                        " [display:donforlr]   详细内容\r\n" +
                        " [displaytext:donforlr]纯文本详细内容\r\n" +
                        "";
                        strTem += HdhPubDisplay();
                        strTem += "{/aldara:display}";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));
                        strsb.Append(HdhDisplayPublic());
                        strsb.Append("</div>");
                        #endregion
                        break;
                    // anli follows the news pattern. Its list and display map case location, start
                    // and end time and scope onto the spare fields donforzro to donforfor.
                    case "anli":
                        #region anli
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        " [content:donformc]   标题\r\n" +
                        " [content:donfortp]   图片\r\n" +
                        " [content:donforsp]   视频\r\n" +
                        " [content:donforgjc]  关键词\r\n" +
                        " [content:donforzy]   摘要描述\r\n" +
                        " [content:donforzz]   发布作者\r\n" +
                        " [content:donforyh]   添加用户\r\n" +
                        " [content:donforsj]   发布时间\r\n" +
                        " [content:donforyn]   是否审核\r\n" +
                        " [content:donforly]   来源\r\n" +
                        " [content:donforshr]  审核人\r\n" +
                        " [content:donforhjxx]  获奖信息\r\n" +
                        " [content:Callalor1000]   案例描述，限1000字\r\n" +
                        " [content:donforlr]   详细内容\r\n" +
                        " [content:donforybj]  原报价\r\n" +
                        " [content:donforyhj]  优惠价\r\n" +
                        " [content:donforbjdw] 报价单位\r\n" +
                        " [content:donforgd]   固顶\r\n" +
                        " [content:donfortj]   推荐\r\n" +
                        " [content:donforxbt]  小标题\r\n" +
                        " [content:donforzro]  案例位置\r\n" +
                        " [content:donforone]  开始时间\r\n" +
                        " [content:donfortwo]  结束时间\r\n" +
                        " [content:donforthr]  规划范围\r\n" +
                        " [content:donforfor]  使用范围\r\n" +
                        " [content:donforplsl]  评论条数\r\n" +
                        "";
                        strTem += HdhPubContent();
                        strTem = HdhPubContentTopBom(Dyj, Dej, Dsj, strTem);
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donformc]   标题\r\n" +
                        " [display:donfortp]   图片\r\n" +
                        " [display:donforgjc]  关键词\r\n" +
                        " [display:donforzy]   摘要描述\r\n" +
                        " [display:donforzz]   发布作者\r\n" +
                        " [display:donforyh]   添加用户\r\n" +
                        " [display:donforsj]   发布时间\r\n" +
                        " [display:donforyn]   是否审核\r\n" +
                        " [display:donforly]   来源\r\n" +
                        " [display:donforshr]  审核人\r\n" +
                        " [display:donfordjs]  查看次数，普通查看\r\n" +
                        " [display:donforplsl]  评论条数\r\n" +
                        " [display:donforlr]   详细内容\r\n" +
                        " [displaytext:donforlr]纯文本详细内容\r\n" +
                        " [display:donforybj]  原报价\r\n" +
                        " [display:donforyhj]  优惠价\r\n" +
                        " [display:donforbjdw] 报价单位\r\n" +
                        " [display:donforxbt]  小标题\r\n" +
                        " [display:donforzro]  案例位置\r\n" +
                        " [display:donforone]  开始时间\r\n" +
                        " [display:donfortwo]  结束时间\r\n" +
                        " [display:donforthr]  规划范围\r\n" +
                        " [display:donforfor]  使用范围\r\n" +
                        " [display:donforhjxx]  获奖信息\r\n" +
                        " [display:callalor1000]   案例描述\r\n" +
                        "";
                        strTem += HdhPubDisplay();
                        strTem += "{/aldara:display}";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));
                        strsb.Append(HdhDisplayPublic());
                        strsb.Append("</div>");
                        #endregion
                        break;
                    // activity follows the news pattern and adds a participation form after the
                    // paging sample. The list and display both expose the nine spare fields
                    // donforone to donfornin.
                    case "activity":
                        #region activity
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>活动参与列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        " [content:donfortp]   活动列表图\r\n" +
                        " [content:donformc]   活动名称：\r\n" +
                        " [content:donfordz]   活动举办地点\r\n" +
                        " [content:donforsj]   添加时间\r\n" +
                        " [content:donforjssj]  报名截止日期\r\n" +
                        " [content:donforstr]   活动开始时间\r\n" +
                        " [content:donforend]   活动结束时间\r\n" +
                        " [content:donforzy]   活动概要说明\r\n" +
                        " [content:donforzz]  活动组织者\r\n" +
                        " [content:donforyhj] 活动费（人）\r\n" +
                        " [content:donforhjxx]   获奖信息\r\n" +
                        " [content:callalor1000]   概要说明\r\n" +
                        " [content:donforlr] 活动详情\r\n" +
                        " [content:donforly] 数据来源\r\n" +
                        " [content:donforgd]   固顶\r\n" +
                        " [content:donfortj]   推荐\r\n" +
                        " [content:donforplsl]  评论条数\r\n" +
                        " [content:donforone]  补充资料1\r\n" +
                        " [content:donfortwo]  补充资料2\r\n" +
                        " [content:donforthr]  补充资料3\r\n" +
                        " [content:donforfor]  补充资料4\r\n" +
                        " [content:donforfiv]  补充资料5\r\n" +
                        " [content:donforsix]  补充资料6\r\n" +
                        " [content:donforsev]  补充资料7\r\n" +
                        " [content:donforeig]  补充资料8\r\n" +
                        " [content:donfornin]  补充资料9\r\n" +
                        "";
                        strTem += HdhPubContent();
                        strTem = HdhPubContentTopBom(Dyj, Dej, Dsj, strTem);
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The activity display adds [display:outzkcount] and [display:outzksum],
                        // the same field names the donation display uses for its totals.
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donfortp]   照片\r\n" +
                        " [display:donformc]   活动名称：\r\n" +
                        " [display:donfordz]   活动举办地点\r\n" +
                        " [display:donforsj]   发布时间\r\n" +
                        " [display:donforjssj]  报名截止日期\r\n" +
                        " [display:donforstr]   活动开始时间\r\n" +
                        " [display:donforend]   活动结束时间\r\n" +
                        " [display:donforzy]   活动概要说明\r\n" +
                        " [display:donforzz]  活动组织者\r\n" +
                        " [display:donforhjxx]   获奖信息\r\n" +
                        " [display:callalor1000]   概要说明\r\n" +
                        " [display:donforlr] 活动详情\r\n" +
                        " [displaytext:donforlr]纯文本活动详情\r\n" +
                        " [display:donforyhj]  活动费（人）\r\n" +
                        " [display:donforly] 数据来源\r\n" +
                        " [display:outzkcount] 参与总数\r\n" +
                        " [display:outzksum] 参与总金额\r\n" +
                        " [display:donforone]  补充资料1\r\n" +
                        " [display:donfortwo]  补充资料2\r\n" +
                        " [display:donforthr]  补充资料3\r\n" +
                        " [display:donforfor]  补充资料4\r\n" +
                        " [display:donforfiv]  补充资料5\r\n" +
                        " [display:donforsix]  补充资料6\r\n" +
                        " [display:donforsev]  补充资料7\r\n" +
                        " [display:donforeig]  补充资料8\r\n" +
                        " [display:donfornin]  补充资料9\r\n" +
                        "";
                        strTem += HdhPubDisplay();
                        strTem += "{/aldara:display}";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));

                        strsb.Append("<h1>提交申请活动参与表单</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // As in the donation form, the amount field is pre-filled with
                        // [display:donforyhj], so this form belongs inside the display block. It
                        // posts the same CallalorDo value, zkok.
                        strTem = "\r\n" +
                        "<form action=\"{aldara:indexlink}\" method=\"post\" name=\"buyform\">\r\n" +
                        "<input type=\"text\" value=\"[display:donforyhj]\" name=\"CallalorDj\" style=\"width:50px;\" />元:\r\n" +
                        "数量:\r\n" +
                        "<input type=\"text\" name=\"CallalorSl\" value=\"1\" />\r\n" +
                        "<input type=\"submit\" value=\"确认资助\" />\r\n" +
                        "<input type=\"hidden\" name=\"Get\" value=\"1\">\r\n" +
                        "<input type=\"hidden\" name=\"CallalorDo\" value=\"zkok\">\r\n" +
                        "<input type=\"hidden\" name=\"PcSj\" value=\"s\">\r\n" +
                        "<input type=\"hidden\" name=\"Did\" value=\"{aldara:did}\" >\r\n" +
                        "</form>\r\n" +
                        "";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");

                        strsb.Append(HdhDisplayPublic());
                        strsb.Append("</div>");

                        #endregion
                        break;
                    // cert follows the news pattern without a form. The certificate number is on
                    // donforxbt and the holder's name is on donforzz.
                    case "cert":

                        #region cert
                        strsb.Append("<div class='xsk'>");
                        strsb.Append("<h1>列表页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        " [content:donformc]   证书名称\r\n" +
                        " [content:donfortp]   图片\r\n" +
                        " [content:donforsp]   视频\r\n" +
                        " [content:donforgjc]  关键词\r\n" +
                        " [content:donforzy]   摘要描述\r\n" +
                        " [content:donforzz]   获得者姓名 \r\n" +
                        " [content:donforyh]   添加用户\r\n" +
                        " [content:donforsj]   发布时间\r\n" +
                        " [content:donforly]   来源\r\n" +
                        " [content:donforhjxx]   获奖信息\r\n" +
                        " [content:callalor1000]   概要说明\r\n" +
                        " [content:donforlr]   详细内容\r\n" +
                        " [content:donforplsl]  评论条数\r\n" +
                        " [content:donforgd]   固顶\r\n" +
                        " [content:donfortj]   推荐\r\n" +
                        " [content:donforxbt]  证书编号\r\n" +
                        " [content:donforwz]  位置坐标\r\n" +
                        " [content:donfordz]  门店地址\r\n" +
                        "";
                        strTem += HdhPubContent();
                        strTem = HdhPubContentTopBom(Dyj, Dej, Dsj, strTem);
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append("<h1>内容显示页调用标签</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        strTem = "\r\n" +
                        "下面标签在详情页可以简化为=>{aldara:display}\r\n" +
                        "非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。\r\n" +
                        "{aldara:display [column=dyj bigclass=dej smallclass=dsj content=did]}\r\n" +
                        " [display:donformc]   证书名称\r\n" +
                        " [display:donforxbt]  证书编号\r\n" +
                        " [display:donfortp]   图片\r\n" +
                        " [display:donforgjc]  关键词\r\n" +
                        " [display:donforzy]   摘要描述\r\n" +
                        " [display:donforzz]   获得者姓名\r\n" +
                        " [display:donforyh]   添加用户\r\n" +
                        " [display:donforsj]   发布时间\r\n" +
                        " [display:donforyn]   是否审核\r\n" +
                        " [display:donforly]   来源\r\n" +
                        " [display:donforshr]  审核人\r\n" +
                        " [display:donfordjs]  查看次数\r\n" +
                        " [display:donforplsl]  评论条数\r\n" +
                        " [display:donforhjxx]   获奖信息\r\n" +
                        " [display:callalor1000]   概要说明\r\n" +
                        " [display:donforlr]   详细内容\r\n" +
                        " [displaytext:donforlr]纯文本详细内容\r\n" +
                        " [display:donforwz]  位置坐标\r\n" +
                        " [display:donfordz]  门店地址\r\n" +
                        "";
                        strTem += HdhPubDisplay();
                        strTem += "{/aldara:display}";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                        strsb.Append(HdhPubPageList(Dyj, Dej, Dsj));
                        strsb.Append(HdhDisplayPublic());
                        strsb.Append("</div>");
                        #endregion
                        break;
                }
            }
            // When the guard fails or no case matches, the builder is still empty and this returns
            // an empty string, not null.
            return strsb.ToString();
        }
    /// <summary>
    /// Shared display fields that the module sections insert just before {/aldara:display}. It
    /// returns plain, unencoded text with \r\n line ends. The callers encode the combined string,
    /// so encoding here as well would show entities such as &amp;lt; on screen. It starts with a
    /// line break, so the first shared field begins on a new line after the module's own list.
    /// </summary>
    public static string HdhPubDisplay()
    {
        // The nested blocks at the end use their own field prefixes, displayvideo, displayimages
        // and displaydownsoft, which differ from the display prefix of the lines above them and
        // from the names HdhPubContent uses.
        return string.Empty +
            "\r\n" +
            "\t[display:donforurl]   自定义外链网址\r\n" +
            "\t[display:donforseobt]   优化标题\r\n" +
            "\t[display:donforurl]  外链网址\r\n" +
            "\t[display:donforwz]   位置坐标\r\n" +
            "\t[display:donfordz]   详细地址\r\n" +
            "\t[display:donforyswz]   演示网址\r\n" +
            "\t[display:donforpl]   自定义排序\r\n" +
            "\t[display:donforsp]   视频地址\r\n" +
            "\t[display:donforgd]   固顶\r\n" +
            "\t[display:donfortj]   推荐\r\n" +
            "\t[display:outtopmc]  一级栏目名称\r\n" +
            "\t[display:outtopurl] 一级栏目网址\r\n" +
            "\t[display:outdlbmc]  二级目名称\r\n" +
            "\t[display:outdlburl]  二级栏目URL\r\n" +
            "\t[display:outxlbmc]  三极栏目名称\r\n" +
            "\t[display:outxlburl]  三级栏目URL\r\n" +
            "\t[display:outuplmid] 上级栏目ID\r\n" +
            "\t[display:outuplmmc] 上级栏目名称\r\n" +
            "\t[display:outuplmlj] 上级栏目链接\r\n" +
            "\t[display:outkjlb]  用户空间内容列表\r\n" +
            "\t[display:iframeurl] 在框架中打开演示URL网址\r\n" +
            "\t[display:outwzid]  编号\r\n" +
            "\t[display:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）\r\n" +
            "\t[display:outsjyyr]   发布时间(年-月-日)\r\n" +
            "\t[display:outsjyear]   发布时间-年\r\n" +
            "\t[display:outsjmonth]   发布时间-月\r\n" +
            "\t[display:outsjday]   发布时间-日\r\n" +
            "\t[display:outculsum]  JS统计文章查看次数并显示次数\r\n" +
            "\t[display:outculxs]  JS显示阅读次数不统计\r\n" +
            "\t[display:outcultj]  JS统计阅读次数不查看\r\n" +
            "\t[display:prevlink] 前一篇链接\r\n" +
            "\t[display:prevtitle] 前一篇标题\r\n" +
            "\t[display:nextlink] 后一篇链接\r\n" +
            "\t[display:nexttitle] 后一篇标题\r\n" +
            "\t[display:outphoto] 完整图片标签，此替换带“<img src='图片地址' />”完整替换，请注意设置标签。图片文章没有上传图片则替换为空。\r\n" +
            " \t//下为视频内嵌标签，如果视频地址为空则整段不显示\r\n" +
            " \t{display:playvideo}\r\n" +
            "  \t<a href=\"[displayvideo:videourl]\" class=\"xzlj\">视频链接</a>\r\n" +
            " \t{/display:playvideo}\r\n" +
            " \t//下为图片内嵌标签，如果视频地址为空则整段不显示\r\n" +
            " \t{display:images}\r\n" +
            "  \t<a href=\"[displayimages:imagesurl]\" class=\"xzlj\">图片链接</a>\r\n" +
            " \t{/display:images}\r\n" +
            " \t{display:downsoft}\r\n" +
            "  \t<a href=\"[displaydownsoft:softurl]\" class=\"xzlj\">下载文件【隐藏文件地址】</a>\r\n" +
            "  \t<a href=\"[displaydownsoft:softfile]\" class=\"xzlj\">下载文件【显示文件地址】</a>\r\n" +
            " \t{/display:downsoft}\r\n" +
            "";
    }
    /// <summary>
    /// Shared list fields that the module sections insert inside {aldara:content}. Like
    /// HdhPubDisplay it returns unencoded text for the caller to encode. It has no leading line
    /// break, so the text it is appended to needs to end with \r\n, or the last module line and the
    /// first shared line join.
    /// </summary>
    public static string HdhPubContent()
    {
        // The nested blocks here are content:playvideo, content:playimages and
        // content:downfileload. Their fields use the playvideo, playimages and downsoft prefixes,
        // so they cannot be copied into a display block unchanged.
        return string.Empty +
            "\t[content:donforurl]   自定义外链网址\r\n" +
            "\t[content:donforseobt]   优化标题\r\n" +
            "\t[content:donforyswz]   演示网址\r\n" +
            "\t[content:donfordjs]   查看次数\r\n" +
            "\t[content:donforpl]   自定义排序\r\n" +
            "\t[content:donforsp]   视频地址\r\n" +
            "\t[content:outsjyyr]   发布时间(年-月-日)\r\n" +
            "\t[content:outsjyear]   发布时间-年\r\n" +
            "\t[content:outsjmonth]   发布时间-月\r\n" +
            "\t[content:outsjday]   发布时间-日\r\n" +
            "\t[content:outtopmc]  一级栏目名称\r\n" +
            "\t[content:outtopurl] 一级栏目网址\r\n" +
            "\t[content:outdlbmc]  二级目名称\r\n" +
            "\t[content:outdlburl]  二级栏目URL\r\n" +
            "\t[content:outxlbmc]  三极栏目名称\r\n" +
            "\t[content:outxlburl]  三级栏目URL\r\n" +
            "\t[content:outkjlb]  用户空间内容列表\r\n" +
            "\t[content:iframeurl] 用IFRAME框架打开演示网址\r\n" +
            "\t[contenttext:donforlr] 纯文本显示内容\r\n" +
            "\t[content:outwzid]  编号\r\n" +
            "\t[content:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）\r\n" +
            "\t[content:outcountjsq]  计数器（同一页面内计数器、由系统自动生成，从0开始）\r\n" +
            "\t[content:1outcountjsq]  计数器（同一页面内计数器、由系统自动生成，从1开始s）\r\n" +
            "\t[content:truefalse]  返回“0”与“1”轮流值，初始为“0”\r\n" +
            "\t[content:outculxs]  JS显示内容阅读次数不统计\r\n" +
            " //下为视频内嵌标签，如果视频地址为空则整段不显示\r\n" +
            " {content:playvideo}\r\n" +
            "  <a href=\"[playvideo:videourl]\" class=\"xzlj\">视频链接</a>\r\n" +
            " {/content:playvideo}\r\n" +
            " //下为图片内嵌标签，如果视频地址为空则整段不显示\r\n" +
            " {content:playimages}\r\n" +
            "  <a href=\"[playimages:imagesurl]\" class=\"xzlj\">图片链接</a>\r\n" +
            " {/content:playimages}\r\n" +
            " //下为下载的内嵌标签，如果下载地址为空则整段不显示\r\n" +
            " {content:downfileload}\r\n" +
            "  <a href=\"[downsoft:downloadurl]\" class=\"xzlj\">下载文件【隐藏地址】</a>\r\n" +
            "  <a href=\"[downsoft:downloadfile]\" class=\"xzlj\">下载文件【隐藏显示】</a>\r\n" +
            " {/content:downfileload}\r\n" +
            "";
    }

    /// <summary>
    /// Member-related samples, each in its own xsk div. The login and registration forms post to
    /// /member/ plus GetDefaultFile with action=ok. The hidden CallalorKenbest is loginok for login
    /// and regok for registration.
    /// </summary>
    public string HdhPubMember()
    {
        // Despite its name, stringSql holds the HTML output. No query runs in this method.
        StringBuilder stringSql = new StringBuilder();
        String strTem = "";
        stringSql.Append("<div class='xsk'>");
        stringSql.Append("<h1>【自动发邮件标签】引用</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The sendemail sample shows the iframe that the tag becomes. Because the whole sample is
        // encoded, the iframe prints as text and is not loaded on this page.
        strTem = "\r\n" +
        "{aldara:sendemail=receiver}\r\n" +
        "1、本标签要系统开通邮件功能、伴有会员管理系统且有设置默认联系邮件模板时自动发送邮件。\r\n" +
        "2、“sendemail=”保留字，表示当前标签为邮件发布标签。\r\n" +
        "3、“receiver”为接收人，可以是用户名或邮件名，有“@”字符时表示当前邮件地址，没有“@”字符时当前用户。\r\n" +
        "4、通过在内容或列表页调用该会员隐性的IFRAME来发送。\r\n" +
        "5、标签替换后在标签区域显示的值：\r\n" +
        "<iframe style='width:1px;height:1px;' src='/hdhcount.aspx?lx=sendemail&js=receiver'></iframe>\r\n" +
        "6、当前标签内不能有空格\r\n" +
        "\r\n"
        + "";
        strTem += "</div>";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");
        stringSql.Append("</div>");

        stringSql.Append("<div class='xsk'>");
        stringSql.Append("<h1>【会员登录HTML引用】引用</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The login form posts CallalorYhm and CallalorPwd. The CallalorYn checkbox sends 1 only
        // when ticked.
        strTem = "\r\n" +
        "<form action=\"/member/" + TalraRa.HdhModel.HdhGetFun.GetDefaultFile() + "?action=ok\" method=\"post\">\r\n" +
        "<h1>会员登录</h1><br />\r\n" +
        "<div class=\"l\">\r\n" +
        "<div class=\"kj\"><span>帐    号：</span><input type=\"text\" class=\"srk\" required=\"\" name=\"CallalorYhm\" value=\"\"></div>\r\n" +
        "<div class=\"kj\"><span>密码：</span><input type=\"password\" class=\"srk\" required=\"\" name=\"CallalorPwd\" value=\"\"></div>\r\n" +
        "<div class=\"ts\">\r\n" +
        "<input type=\"checkbox\" id=\"CallalorYn\" name=\"CallalorYn\" value=\"1\"><label for=\"CallalorYn\">一周内自动登录</label></div>\r\n" +
        "<div class=\"kj\">\r\n" +
        "<input type=\"submit\" class=\"tjk_red\" name=\"tjk\" value=\"登录\"><input type=\"hidden\" value=\"loginok\" name=\"CallalorKenbest\">\r\n" +
        "</div>\r\n" +
        "</form>\r\n"
        + "";
        strTem += "</div>";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");
        stringSql.Append("</div>");

        stringSql.Append("<div class='xsk'>");
        stringSql.Append("<h1>【会员注册完整HTML引用】引用</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // Registration posts CallalorXb as y, n or m. The CallalorYn checkbox is required, so the
        // browser will not submit until it is ticked. The agreement link shows the element with id
        // zjxkxy, which the page using the sample must provide.
        strTem = "\r\n" +
        "<form action=\"/member/" + TalraRa.HdhModel.HdhGetFun.GetDefaultFile() + "?action=ok\" method=\"post\">\r\n" +
        "<b>用户名</b><input type=\"text\" name=\"CallalorYhm\" /><br>\r\n" +
        "<b>密码</b><input type=\"password\" required=\"\" name=\"CallalorPwd\" class=\"srk\"><br>\r\n" +
        "<b>确认密码</b><input type=\"password\" required=\"\" name=\"CallalorTwo\" class=\"srk\"><br>\r\n" +
        "<b>姓名</b><input type=\"text\" required=\"\" name=\"CallalorXm\" class=\"srk\"> <br>\r\n" +
        "<b>性别</b><input type=\"radio\" name=\"CallalorXb\" value=\"y\">男\r\n            " +
               "<input type=\"radio\" name=\"CallalorXb\" value=\"n\">女\r\n            " +
               "<input type=\"radio\" name=\"CallalorXb\" value=\"m\">保密\r\n            <br>\r\n" +
        "<b>身份证号</b><input type=\"text\" name=\"CallalorSfz\" /><br>\r\n" +
        "<b>出生日期</b><input type=\"text\" name=\"CallalorCsrq\" /><br>\r\n" +
        "<b>联系方式</b><input type=\"text\" required=\"\" name=\"CallalorMob\" class=\"srk\">(手机号码)<br>\r\n" +
        "<b>家庭地址</b><input type=\"text\" name=\"CallalorLxdz\" /><br>\r\n" +
        "<b>籍贯地址</b><input type=\"text\" name=\"CallalorJgdz\" /><br>\r\n" +
        "<b>民族</b><input type=\"text\" name=\"CallalorMz\" /><br>\r\n" +
        "<b>电子邮件</b><input type=\"text\" required=\"\" name=\"CallalorEmail\" class=\"srk\"><br>\r\n" +
        "<b>注册条款</b><input type=\"checkbox\" id=\"CallalorXz\" required=\"\" name=\"CallalorYn\" value=\"1\"><label for=\"CallalorXz\">我已仔细阅读并接受注册许可协议。【<a href=\"#\" onclick=\"document.getElementById('zjxkxy').style.display='block';\">注册许可协议</a>】</label><br>\r\n" +
        "<input type=\"hidden\" value=\"regok\" name=\"CallalorKenbest\">\r\n" +
        "<input type=\"submit\" value=\"立即注册\" class=\"tjk_orange\">\r\n" +
        "</form>\r\n\r\n" +
        "\r\n"
        + "";
        strTem += "</div>";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");
        stringSql.Append("</div>");

        stringSql.Append("<div class='xsk'>");
        stringSql.Append("<h1>【管理员新闻发布数量统计】引用</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // This adminauthor sample matches the one in TyLabel, with num moved first and
        // [adminauthor:headpic] added.
        strTem = "\r\n" +
        "{aldara:adminauthor num=10 member=0|1 column=0|dyj|栏目编号 bigclass=dej|栏目编号 smallclass=dsj|栏目编号}\r\n" +
        "\t[adminauthor:user]  管理员名称\r\n" +
        "\t[adminauthor:name]  管理员姓名\r\n" +
        "\t[adminauthor:amount] 发新闻数量\r\n" +
        "\t[adminauthor:href] 管理员空间访问地址\r\n" +
        "\t[adminauthor:headpic] 会员管理员头像\r\n" +
        "{/aldara:adminauthor}\r\n" +
        "member：0=后台管理员，1=前台会员\r\n" +
        "Num：显示的记录条数\r\n" +
        "";
        strTem += "</div>";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");
        stringSql.Append("</div>");

        stringSql.Append("<div class='xsk'>");
        stringSql.Append("<h1>【单人订单总金额与订单排名调用标签】引用</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // In the ordercount sample, sort=0 ranks by purchases and sort=1 by donations, and num
        // limits the rows.
        strTem = "\r\n" +
        "{aldara:ordercount num=记录条数 sort=0|1}\r\n" +
            "[ordercount:donforyh]  用户名\r\n"+
            "[ordercount:donforxm] 姓名\r\n" +
            "[ordercount:donforcs] 总次数\r\n" +
            "[ordercount:donforzje] 总金额\r\n" +
            "[ordercount:donforpm] 当前排名\r\n" +
        "{/aldara:ordercount}\r\n" +
        "0：购物 1捐款\r\n" +
        "";
        strTem += "</div>";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");
        stringSql.Append("</div>");

        stringSql.Append("<div class='xsk'>");
        stringSql.Append("<h1>【会员列表标签】引用</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The memberlist sample takes num, the bare flags pageno and search, level filters and a
        // sort and order pair. It lists the member profile fields plus 0-based and 1-based
        // counters.
        strTem = "\r\n" +
            "{aldara:memberlist num=会员显示数 pageno search column=0|dyj|栏目编号 bigclass=dej|栏目编号 smallclass=dsj|栏目编号 sort=desc order=donforid}\r\n" +
            "\t[memberlist:href]：会员空间的跳转的地址\r\n" +
            "\t[memberlist:count]：会员的当前排列ID，从1开始\r\n" +
            "\t[memberlist:0count]：会员的当前排列ID，从0开始\r\n" +
            "\t[memberlist:donforyh]     用户ID\r\n" +
            "\t[memberlist:donforuser]   登录用户名\r\n" +
            "\t[memberlist:donfortp]     头像\r\n" +
            "\t[memberlist:donfordzyj]   电子邮件\r\n" +
            "\t[memberlist:donforxm]     姓名\r\n" +
            "\t[memberlist:donforxb]     性别\r\n" +
            "\t[memberlist:donforsj]     手机\r\n" +
            "\t[memberlist:donfordh]     电话\r\n" +
            "\t[memberlist:donforgsm]    公司名\r\n" +
            "\t[memberlist:donforqy]    区域\r\n" +
            "\t[memberlist:donforlxdz]   联系地址\r\n" +
            "\t[memberlist:donforyzbm]   邮政编码\r\n" +
            "\t[memberlist:donforsfz]    身份证\r\n" +
            "\t[memberlist:donforcsrq]   出生日期\r\n" +
            "\t[memberlist:donforlogo]   LOGO\r\n" +
            "\t[memberlist:donforhyzb]   会员级别\r\n" +
            "\t[memberlist:donforzhjf]   帐号积分\r\n" +
            "\t[memberlist:donforzhje]   帐号金额\r\n" +
            "\t[memberlist:donforjcsj]   注册时间\r\n" +
            "\t[memberlist:donforjcip]   注册IP\r\n" +
            "\t[memberlist:donfordlsj]   登录时间\r\n" +
            "\t[memberlist:donfordlcs]   登录次数\r\n" +
            "\t[memberlist:donforqdsj]   签到时间\r\n" +
            "\t[memberlist:donfordsfId]  第三方登录ID\r\n" +
            "\t[memberlist:donforhylb]   会员类别\r\n" +
            "\t[memberlist:donforlocxy]  地址坐标\r\n" +
            "\t[memberlist:donformz]     民族\r\n" +
            "\t[memberlist:donforjgdz]   籍贯地址\r\n" +
            "\t[memberlist:outsjyyr] 年-月-日\r\n" +
            "\t[memberlist:outsjyear] 年\r\n" +
            "\t[memberlist:outsjmonth] 月\r\n" +
            "\t[memberlist:outsjday] 日\r\n" +
            "\t[memberlist:hrefone] 跳转到带参数的会员空间发布内容列表\r\n" +
            "{/aldara:memberlist}\r\n" +
        "";
        strTem += "</div>";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");
        stringSql.Append("</div>");

        stringSql.Append("<div class='xsk'>");
        stringSql.Append("<h1>【会员列表分页标签】引用</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The memberpage sample pages the member list. It repeats the list's num, pageno, search
        // and level parameters, and its notes require the class and checked pair.
        strTem = "\r\n" +
        "{aldara:memberpage num=会员显示数 pageno search column=0|dyj|栏目编号 bigclass=dej|栏目编号 smallclass=dsj|栏目编号}\r\n" +
        "<a href='[page:first]'>首页</a>\r\n" +
        "<a href='[page:front]'>前一页</a>\r\n" +
        "{pagenum:5}\r\n" +
        "{class:class1}{checked:class2}\r\n" +
        "<a href='[page:url]' [class]>[page:num]</a>\r\n" +
        "{/pagenum}\r\n" +
        "<a href='[page:next]'>后一页</a>\r\n" +
        "<a href='[page:last]'>尾页</a>\r\n" +
        "{/aldara:memberpage}\r\n" +
        "本标签分页与会员列表标签配合使用，其功能是用来对列表页的记录进行翻页处理\r\n" +
        "{class:class1}{checked:class2}：此处必填，如果不设置请在class1与class2的值处留空\r\n" +
        "";
        strTem += "</div>";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");
        stringSql.Append("</div>");
        return stringSql.ToString();
    }
    //频道、栏目标签自定义的广告内容标
    public string HdhPubModel(string Dej, string Dmk, TalraRa.PrivaNix.GetHdh Gh)
    {
        // Builds one xsk panel chosen by Dmk. "1" lists module tags per module row, "2" lists ad
        // category samples, "3" lists link category samples, "4" lists banner samples per column,
        // and any other value returns the whole TyLabel reference. Dej only feeds the SQL through
        // AldaRaGetNum, and Gh only supplies the admin language code for case "1".
        StringBuilder strsb = new StringBuilder();
        string strTem = "";
        string strColumnName = "";
        string HdhDh = "";
        string HdhDo = "";
        string StrMkdh = "";

        // The Dyj request value becomes an int through AldaRaGetNum, so StrMkdh is the text of an
        // int. Only digits and a possible minus sign reach the case "4" query through it.
        int IntAdminPidLanguage = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest(
            "Dyj"
            , 0));
        // The number is turned back into text so it can be compared with "0" and joined into the
        // case "4" query.
        StrMkdh = IntAdminPidLanguage.ToString();
        // A fresh instance supplies TyLabel for the default branch. The class keeps no fields, so
        // this gives the same output as calling it on the current instance.
        HdhLabelList hll = new HdhLabelList();
        // Dmk is matched ordinally and case-sensitively. A null Dmk matches none of the case
        // labels and falls to default, like any unknown code.
        switch (Dmk)
        {
            // Module tags are appended as live HTML inside a plain dmk div with no pre, and only
            // the <br> tags format the lines. The square-bracket tags need no encoding to show
            // literally.
            case "1":
                #region 1
                strsb.Append("<div class='xsk'>");
                // Rows come from CallalorWzlb for the Dej column and the admin language, in CallalorPl
                // order. "" + Gh.HdhAdminLanguageCode turns a null code into an empty string, so
                // Replace cannot throw. Each ' is doubled, as SQL requires for a quote inside a
                // quoted literal.
                using (DataTable mbDtMain = FennoNor.AldaRaData.GetDataTable("select CallalorMc,CallalorDh from " + TalraRa.AllVar.SjkQz() + 
                    "CallalorWzlb where CallalorDlb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) + 
                    " and CallalorYydh='"+ ("" + Gh.HdhAdminLanguageCode).Replace("'", "''") + "' order by CallalorPl asc"))
                {
                    // One heading and five module tags are printed per row. CallalorDh fills every
                    // tag, so two rows sharing a CallalorDh print identical tag sets.
                    foreach (DataRow mbRows in mbDtMain.Rows)
                    {
                        strColumnName = mbRows["CallalorMc"].ToString();
                        HdhDh = mbRows["CallalorDh"].ToString();
                        strsb.Append("<h1>【" + strColumnName + "】引用</h1>");
                        strsb.Append("<div class='dmk'>");
                        strsb.Append("<b>模块图片地址调用：</b>[modulephoto:" + HdhDh + "]<br>");
                        strsb.Append("<b>模块跳转地址调用：</b>[moduletolink:" + HdhDh + "]<br>");
                        strsb.Append("<b>模块标题说明调用：</b>[moduletitle:" + HdhDh + "]<br>");
                        strsb.Append("<b>模块概要介绍调用：</b>[moduleprofile:" + HdhDh + "]<br>");
                        strsb.Append("<b>模块详情明细调用：</b>[module:" + HdhDh + "]<br>");
                        strsb.Append("</div>");
                    }
                }
                // The xsk div is closed after the using block, so a table with no rows still
                // yields an empty but balanced panel.
                strsb.Append("</div>");
                #endregion
                break;
            case "2":
                #region 2 
                strsb.Append("<div class='xsk'>");
                // Ad categories are the CallalorGglb rows with CallalorLx=0 under the Dej column, in
                // CallalorPl order. Each row yields one heading and one slidelist sample filled from
                // its own values.
                using (DataTable mbDtAdver = FennoNor.AldaRaData.GetDataTable("select CallalorId,CallalorDh,CallalorMc,CallalorSl from "
                    + TalraRa.AllVar.SjkQz() + "CallalorGglb where CallalorLx=0 and CallalorDlb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) + " order by CallalorPl asc"))
                {
                    foreach (DataRow Rows in mbDtAdver.Rows)
                    {
                        strColumnName = Rows["CallalorMc"].ToString();
                        HdhDh = Rows["CallalorDh"].ToString();
                        HdhDo = Rows["CallalorId"].ToString();
                        // strTem holds CallalorSl only until the next statement, whose right-hand
                        // side reads it as num= before strTem is replaced by the finished text.
                        // For example, CallalorSl 5, CallalorDh "ab" and CallalorId 12 give
                        // "{aldara:slidelist boolinterval=1 num=5 code=ab sort=12}". Moving this
                        // line below the next one would print the whole template as the num value.
                        strTem = Rows["CallalorSl"].ToString();
                        strsb.Append("<h1>【" + strColumnName + "】引用</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // Each ad category prints both header forms, [advert:code] and
                        // [advert:id]. Its slidelist sample passes code= from CallalorDh and sort=
                        // from CallalorId, and the notes say code takes precedence when both are
                        // set.
                        strTem = "\r\n" +
                        "广告分类标题:[advert:" + HdhDh + "][advert:" + HdhDo + "]\r\n" +
                        "广告列表调用：\r\n" +
                        "{aldara:slidelist boolinterval=1 num=" + strTem + " code=" + HdhDh + " sort=" + HdhDo + "}\r\n" +
                        "<div>\r\n" +
                        "<a href=\"[slidelist:link]\">\r\n" +
                        "[slidelist:truefalse] 返回“0”与“1”轮流值，初始为“0”\r\n" +
                        "[slidelist:countjsq] 从0开始的广告计数器\r\n" +
                        "[slidelist:1countjsq]从1开始的广告计数器\r\n" +
                        "<img src=\"[slidelist:pic]\" alt=\"[slidelist:demo]\">\r\n" +
                        "</a>\r\n" +
                        "<br>\r\n" +
                        "[slidelist:title]\r\n" +
                        "</div>\r\n" +
                        "[slidelist:title]主标题\r\n" +
                        "[slidelist:subtitle] 副标题\r\n" +
                        "[slidelist:linkone] 网址一\r\n" +
                        "[slidelist:linktwo] 网址二\r\n" +
                        "[slidelist:picone] 广告图片一\r\n" +
                        "[slidelist:pictwo] 广告图片二\r\n" +
                        "[slidelist:picthr] 广告图片三\r\n" +
                        "[slidelist:picfor] 广告图片四\r\n" +
                        "[slidelist:fileone] 文件链接一\r\n" +
                        "[slidelist:filetwo] 文件链接二\r\n" +
                        "[slidelist:filethr] 文件链接三\r\n" +
                        "[slidelist:demo] 广告描述\r\n" +
                        "[slidelist:videoone] 视频文件\r\n" +
                        "[slidelist:donforxxdz] 详细地址\r\n" +
                        "[slidelist:donforwzzb] 位置坐标\r\n" +
                        "{/aldara:slidelist}\r\n" +
                        "code= 广告调用代号\r\n" +
                        "sort= 广告所属类别ID\r\n" +
                        "调用标签时code与sort可以任选其一，code的权值高于sort的权值\r\n" +
                        "boolinterval：循环时的逻辑间隔，无此参数时控制值为1，用于控制[slidelist:truefalse]的值，\r\n" +
                        "    比如{aldara:slidelist}标签首次循环时[slidelist:truefalse]地值为0，当控制值为1时\r\n" +
                        "    [slidelist:truefalse]第二次循环的结果是1，如果控制值为2时，则[slidelist:truefalse]\r\n" +
                        "    要运行到第3次时才改变值为1。\r\n" +
                        "\r\n" +
                        "单一广告内容调用：\r\n" +
                        "说明：[textads:广告内容ID]\r\n" +
                        "图片：[picads:广告内容ID]\r\n" +
                        "图片一：[picadsone:广告内容ID]\r\n" +
                        "图片二：[picadstwo:广告内容ID]\r\n" +
                        "图片三：[picadsthree:广告内容ID]\r\n" +
                        "图片四：[picadsfour:广告内容ID]\r\n" +
                        "URL：[urlads:广告内容ID]\r\n" +
                        "标题：[nameads:广告内容ID]\r\n" +
                        "广告标题：{aldara:adcontent[广告内容ID_CallalorMc]}\r\n" +
                        "广告说明：{aldara:adcontent[广告内容ID_CallalorSm]}\r\n" +
                        "副标题：{aldara:adcontent[广告内容ID_CallalorFbt]}\r\n" +
                        "网址一：{aldara:adcontent[广告内容ID_CallalorLjmc]}\r\n" +
                        "网址二：{aldara:adcontent[广告内容ID_CallalorWz]}\r\n" +
                        "图片一：{aldara:adcontent[广告内容ID_CallalorWj]}\r\n" +
                        "图片二：{aldara:adcontent[广告内容ID_CallalorWjTwo]}\r\n" +
                        "图片三：{aldara:adcontent[广告内容ID_CallalorWjThr]}\r\n" +
                        "图片四：{aldara:adcontent[广告内容ID_CallalorWjFor]}\r\n" +
                        "下载一：{aldara:adcontent[广告内容ID_CallalorXzOne]}\r\n" +
                        "下载二：{aldara:adcontent[广告内容ID_CallalorXzTwo]}\r\n" +
                        "下载三：{aldara:adcontent[广告内容ID_CallalorXzThr]}\r\n" +
                        "视频文件：{aldara:adcontent[广告内容ID_CallalorSp]}\r\n" +
                        "\r\n" +
                        "";
                        // Each category's sample is encoded on its own and wrapped in its own dmk
                        // pre, so the categories appear as separate blocks under their own
                        // headings.
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                    }
                }
                strsb.Append("</div>");
                #endregion
                break;
            case "3":
                #region 3
                strsb.Append("<div class='xsk'>");
                // Link categories are the CallalorGglb rows with CallalorLx=1. Unlike the ad case, num
                // is left as a placeholder for the user to fill in.
                using (DataTable mbDtAdver = FennoNor.AldaRaData.GetDataTable("select CallalorId,CallalorDh,CallalorMc,CallalorSl from "
                    + TalraRa.AllVar.SjkQz() + "CallalorGglb where CallalorLx=1 and CallalorDlb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) + " order by CallalorPl asc"))
                {
                    foreach (DataRow Rows in mbDtAdver.Rows)
                    {
                        strColumnName = Rows["CallalorMc"].ToString();
                        HdhDh = Rows["CallalorDh"].ToString();
                        HdhDo = Rows["CallalorId"].ToString();
                        strTem = Rows["CallalorSl"].ToString();
                        strsb.Append("<h1>【" + strColumnName + "】引用</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // The link header prints only [advert:id], while the ad case prints both
                        // the code and the id. The link fields add linkname and omit the picture
                        // fields.
                        strTem = "\r\n" +
                        "链接分类标题:[advert:" + HdhDo + "]\r\n" +
                        "链接列表调用：\r\n" +
                        "{aldara:slidelist num=记录条数 code=" + HdhDh + " sort=" + HdhDo + "}\r\n" +
                        "<div>\r\n" +
                        "<a href=\"[slidelist:link]\" title=\"[slidelist:demo]\">\r\n" +
                        "[slidelist:truefalse] 返回“0”与“1”轮流值，初始为“0”\r\n" +
                        "[slidelist:countjsq] 从0开始的广告计数器\r\n" +
                        "[slidelist:1countjsq]从1开始的广告计数器\r\n" +
                        "[slidelist:title] 链接标题\r\n" +
                        "[slidelist:subtitle] 链接副标题\r\n" +
                        "[slidelist:linkname] 网址一\r\n" +
                        "[slidelist:link] 网址二\r\n" +
                        "</a>\r\n" +
                        "</div>\r\n" +
                        "[slidelist:title]主标题\r\n" +
                        "[slidelist:subtitle] 副标题\r\n" +
                        "[slidelist:linkname] 网址一\r\n" +
                        "[slidelist:linkone] 网址一\r\n" +
                        "[slidelist:link] 网址二\r\n" +
                        "[slidelist:linktwo] 网址二\r\n" +
                        "[slidelist:fileone] 文件链接一\r\n" +
                        "[slidelist:filetwo] 文件链接二\r\n" +
                        "[slidelist:filethr] 文件链接三\r\n" +
                        "[slidelist:demo] 广告描述\r\n" +
                        "[slidelist:donforxxdz] 详细地址\r\n" +
                        "[slidelist:donforwzzb] 位置坐标\r\n" +
                        "{/aldara:slidelist}\r\n" +
                        "code= 广告调用代号\r\n" +
                        "sort= 广告所属类别ID\r\n" +
                        "调用标签时code与sort可以任选其一，code的权值高于sort的权值\r\n" +
                        "\r\n" +
                        "单一文字链接内容调用：\r\n" +
                        "说明：[textads:广告内容ID]\r\n" +
                        "URL：[urlads:广告内容ID]\r\n" +
                        "标题：[nameads:广告内容ID]\r\n" +
                        "视频：[videoads:广告内容ID]\r\n" +
                        "广告标题：{aldara:adcontent[广告内容ID_CallalorMc]}\r\n" +
                        "广告说明：{aldara:adcontent[广告内容ID_CallalorSm]}\r\n" +
                        "副标题：{aldara:adcontent[广告内容ID_CallalorFbt]}\r\n" +
                        "网址一：{aldara:adcontent[广告内容ID_CallalorLjmc]}\r\n" +
                        "网址二：{aldara:adcontent[广告内容ID_CallalorWz]}\r\n" +
                        "下载一：{aldara:adcontent[广告内容ID_CallalorXzOne]}\r\n" +
                        "下载二：{aldara:adcontent[广告内容ID_CallalorXzTwo]}\r\n" +
                        "下载三：{aldara:adcontent[广告内容ID_CallalorXzThr]}\r\n" +
                        "";
                        strTem = strTem ?? "\r\n";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                    }
                }
                strsb.Append("</div>");
                #endregion
                break;
            case "4":
                #region 4 
                strsb.Append("<div class='xsk'>");
                // StrMkdh is "0" when the Dyj request value gives 0 through AldaRaGetNum. Only
                // then does the homepage banner sample come first.
                if (StrMkdh == "0")
                {
                    // The homepage banner sample uses banner=auto|0. The per-column samples below
                    // replace the 0 with each column's id.
                    strsb.Append("<h1>【首页BANNER】频道自带BANNER标签调用标签引用</h1>");
                    strsb.Append("<div class='dmk'><pre>");
                    strTem = "\r\n" +
                    "{aldara:slidelist num=记录条数 banner=auto|0 }\r\n" +
                    "<div>\r\n" +
                    "<a href=\"[slidelist:link]\">\r\n" +
                    "[slidelist:truefalse] 返回“0”与“1”轮流值，初始为“0”\r\n" +
                    "[slidelist:countjsq] 从0开始的广告计数器\r\n" +
                    "[slidelist:1countjsq]从1开始的广告计数器\r\n" +
                    "<img src=\"[slidelist:pic]\" alt=\"[slidelist:demo]\">\r\n" +
                    "</a>\r\n" +
                    "<br>\r\n" +
                    "[slidelist:title]\r\n" +
                    "</div>\r\n" +
                    "[slidelist:title]标题\r\n" +
                    "[slidelist:link] 网址\r\n" +
                    "[slidelist:donforxxdz] 详细地址\r\n" +
                    "[slidelist:donforwzzb] 位置坐标\r\n" +
                    "[slidelist:subtitle]副标题\r\n" +
                    "[slidelist:linkone] 网址一\r\n" +
                    "[slidelist:linktwo] 网址二\r\n" +
                    "[slidelist:demo] 内容描述\r\n" +
                    "{/aldara:slidelist}\r\n" +
                    "banner=的值可以为“auto”或“ID值”，为\"auto\"时表示这是一个\r\n" +
                    "动态的值，根据目前所在的频道与栏目来变更，为具体的ID值时，调用\r\n" +
                    "该ID值所设置的“频道轮播图”\r\n"
                    + "";
                    strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                    strsb.Append(strTem);
                    strsb.Append("</pre></div>");
                }
                // Lists enabled columns (CallalorYn='y') whose CallalorLb equals StrMkdh, in CallalorPl
                // order, with one banner sample each. This loop runs for every StrMkdh, including
                // "0", after the homepage block.
                using (DataTable mbDtLm = FennoNor.AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzLm where CallalorYn='y' and CallalorLb=" + StrMkdh + " order by CallalorPl asc"))
                {
                    foreach (DataRow Rows in mbDtLm.Rows)
                    {

                        strColumnName = Rows["CallalorMc"].ToString();
                        // strTem holds the column's CallalorId until the next statement, whose
                        // right-hand side reads it into banner=auto|id before the reassignment.
                        // CallalorId 12 gives "banner=auto|12".
                        strTem = Rows["CallalorId"].ToString();
                        strsb.Append("<h1>【" + strColumnName + "】频道自带BANNER标签调用</h1>");
                        strsb.Append("<div class='dmk'><pre>");
                        // Each column's banner sample gets banner=auto|id with the id taken from
                        // its own row, so listing ten columns prints ten samples that differ only
                        // in heading and id.
                        strTem = "\r\n" +
                        "{aldara:slidelist num=记录条数 banner=auto|" + strTem + " }\r\n" +
                        "<div>\r\n" +
                        "<a href=\"[slidelist:link]\">\r\n" +
                        "[slidelist:truefalse] 返回“0”与“1”轮流值，初始为“0”\r\n" +
                        "[slidelist:countjsq] 从0开始的广告计数器\r\n" +
                        "[slidelist:1countjsq]从1开始的广告计数器\r\n" +
                        "<img src=\"[slidelist:pic]\" alt=\"[slidelist:demo]\">\r\n" +
                        "</a>\r\n" +
                        "<br>\r\n" +
                        "[slidelist:title]\r\n" +
                        "</div>\r\n" +
                        "[slidelist:title]标题\r\n" +
                        "[slidelist:link] 网址\r\n" +
                        "{/aldara:slidelist}\r\n" +
                        "banner=的值可以为“auto”或“ID值”，为\"auto\"时表示这是一个\r\n" +
                        "动态的值，根据目前所在的频道与栏目来变更，为具体的ID值时，调用\r\n" +
                        "该ID值所设置的“频道轮播图”\r\n" +
                        "</div>\r\n"
                        + "\n";
                        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
                        strsb.Append(strTem);
                        strsb.Append("</pre></div>");
                    }
                }
                strsb.Append("</div>");
                #endregion
                break;
            // Any other Dmk, including an empty string or null, returns the full general
            // reference.
            default:
                strsb.Append(hll.TyLabel());
                break;
        }

        // Every numbered case opens and closes its own xsk div, so the returned text is always one
        // balanced panel or the TyLabel output.
        return strsb.ToString();
    }
    /// <summary>
    /// Returns the member push tags as a raw HTML fragment with no xsk wrapper. TyLabel places it
    /// straight after its opening div. The method reads no request data, so it always returns the
    /// same text.
    /// </summary>
    public string FentaToSendLabel()
    {
        StringBuilder strsb = new StringBuilder();
        strsb.Append("<h1>会员后台推送标签：</h1><b>（本标签后台功能推送时有效）</b><br>");
        // The list is appended unencoded so the <br> tags break the lines. The brace tags print
        // literally because braces are not markup.
        strsb.Append("<div class='dmk'>\r\n" +
        "                {aldara:memberxm} 姓名<br>\r\n" +
        "                {aldara:memberid} ID号<br>\r\n" +
        "                {aldara:memberzh} 帐号<br>\r\n" +
        "                {aldara:membertx} 头像<br>\r\n" +
        "                {aldara:membersr} 生日<br>\r\n" +
        "                {aldara:memberzj} 证件<br>\r\n" +
        "                {aldara:sendzdylr} 邮件或推送中的自定义标签，比如会员审核、新闻审核所生成的自定义内容。本标签在推送特殊状态下有效<br>\r\n" +
        "                </div>");
        return strsb.ToString();
    }
    /// <summary>
    /// Returns seven encoded media sections: parameters, photo album, video, video list, remark
    /// detail, single video and multi-tab detail. It opens no xsk div, so the caller must append it
    /// inside one, as HdhDisplayPublic does.
    /// </summary>
    public string HdhDisplayPhotoVideoXn()
    {
        StringBuilder stringSql = new StringBuilder();
        String strTem = "";
        stringSql.Append("<h1>【性能参数标签及调用】引用</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // In the parameter sample, id=0 means the current content and a number means that content,
        // while num=0 lists all parameters and a positive num limits the count.
        strTem = "\r\n\r\n" +
        "<div align='center'>\r\n" +
        "{aldara:parameter id=0|指定编号 num=0|4}\r\n" +
        "项目名：[parameter:donforxmm]<br>\r\n" +
        "项目值：[parameter:donforxmz]<br>  \r\n" +
        "1开始排列:[parameter:countone]<br>  \r\n" +
        "0开始排列:[parameter:countzero]<br>  \r\n" +
        "{/aldara:parameter}\r\n" +
        "</div>\r\n" +
        "[id=0|内容编号]：当ID的值为0时列表当前内容的性能参数信息；\r\n" +
            "当ID的值为“内容编号”时，列表指定内容详情的性能参数信息；\r\n" +
        "[num=0|数值]：值0时列表内容所有性能参数信息，当值>0时列表指定数值的图片\r\n" +
        "\r\n"+
        "";
        strTem = strTem ?? "";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");



        stringSql.Append("<h1>【影集图片标签】引用</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The photoalbum sample repeats per image, and boolinterval sets how often
        // [photoes:truefalse] flips. The notes give the 0 and 1 pattern for intervals of 1 and 2.
        strTem = "\r\n" +
        "<div align='center'>\r\n" +
        "{aldara:photoalbum boolinterval=1 id=0|指定编号 num=4}\r\n" +
        "<a href='[photoes:photourl]'>\r\n" +
        "<img src='[photoes:photourl]' border='0' style='max-width:200px;max-height:120px;' />\r\n" +
        "<br />\r\n" +
        "[photoes:phototitle]\r\n" +
        "[photoes:photoaddress] 详细地址\r\n" +
        "[photoes:photocoordinate] 位置坐标\r\n" +
        "</a><br />\r\n" +
        "[photoes:donforone]  文本值一\r\n" +
        "[photoes:donfortwo]  文本值二\r\n" +
        "[photoes:donforthr]  文本值三\r\n" +
        "[photoes:donforfor]  文本值四\r\n" +
        "[photoes:donforfiv]  文本值五\r\n" +
        "[photoes:donforsix]  文本值六\r\n" +
        "[photoes:donforsev]  文本值七\r\n" +
        "[photoes:donforeig]  文本值八\r\n" +
        "[photoes:truefalse]  0与1的逻辑值，从0开始\r\n" +
        "[photoes:outcountjsq] 顺序值，从0开始\r\n" +
        "[photoes:1outcountjsq]顺序值，从1开始\r\n" +
        "{/aldara:photoalbum}\r\n" +
        "</div>\r\n" +
        "[id=0|内容编号]：当ID的值为0时列表当前内容的影集图片；\r\n" +
        "boolinterval：循环时的逻辑间隔，无此参数时控制值为1，用于控制[photoes:truefalse]的值，\r\n" +
        "    比如{aldara:photoalbum}标签首次循环时[photoes:truefalse]地值为0，当控制值为1时\r\n" +
        "    [photoes:truefalse]第二次循环的结果是1，如果控制值为2时，则[photoes:truefalse]\r\n" +
        "    要运行到第3次时才改变值为1。\r\n" +
        "当ID的值为“内容编号”时，列表指定内容详情的影集图片；\r\n" +
        "[num=0|数值]：值0时列表内容所有图片，当值>0时列表指定数值的图片\r\n" +
        "</div>\r\n" +
        "";
        strTem = strTem ?? "";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");




        stringSql.Append("<h1>多媒体视频内容显示</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The morevideo sample fills a video element's source from [video:href]. The note says
        // id=0 picks the current item's video, or the first one when there is no current id.
        strTem = "\r\n" +
        "{aldara:morevideo id=0|指定编号}\r\n" +
        "<video width='320' height='240' controls='controls'>\r\n" +
        "  <source src='[video:href]' type='video/mp4'>\r\n" +
        "</video>\r\n" +
        "视频介绍：[video:content]\r\n" +
        "{/aldara:morevideo}\r\n" +
        "ID值为0时，显示当前编号所对应的视频，如当前编号为空或0则显示多媒体下对应的第一个视频，ID为指定数字时，显示指定数字编号视频。\r\n" +
        "";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");




        stringSql.Append("<h1>多说明视频集列表</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The listvideo sample lists videos as links. class and checked choose the styles that
        // [listvideo:classname] prints, and did=0 refers to the current item.
        strTem = "\r\n" +
        "{aldara:listvideo class=样式名 checked=样式名  did=0|指定编号}\r\n" +
        "<div>[listvideo:outwzid]、<a href='[listvideo:outlink]' [listvideo:classname]>[listvideo:donformc]</a></div>\r\n" +
        "{/aldara:listvideo}\r\n" +
        "[listvideo:donforlr] 视频详情介绍\r\n" +
        "[listvideo:orderzero] 从0开始的排序值\r\n" +
        "[listvideo:orderone] 从1开始的排序值\r\n" +
        "ID值为0时，显示当前编号所对应的视频，如当前编号为空或0则显示多媒体下对应的第一个视频，ID为指定数字时，显示指定数字编号视频。\r\n" +
        "";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");



        stringSql.Append("<h1>说明内容详情展示标签：【可内嵌于内容显示标签】</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The remarkdetail sample can sit inside a display block. dlr=0 refers to the current
        // remark, and it offers previous and next links.
        strTem = "\r\n" +
        "{aldara:remarkdetail  dlr=0|指定编号}\r\n" +
        "[remarkdetail:donforbt], 说明标题\r\n" +
        "[remarkdetail:videourl], 视频URL\r\n" +
        "[remarkdetail:donforlr], 说明内容\r\n" +
        "[remarkdetail:donforwzzb], 位置坐标\r\n" +
        "[remarkdetail:donforxxdz], 联系地址\r\n" +
        "[remarkdetail:donforzz], 作者\r\n" +
        "[remarkdetail:donforsj], 时间\r\n" +

        "[remarkdetail:outlink]，当前路径\r\n" +
        "[remarkdetail:donforwz], 文章ID\r\n" +
        "[remarkdetail:prevurl]： 前一篇URL\r\n" +
        "[remarkdetail:prevname]： 前一篇标题\r\n" +
        "[remarkdetail:nexturl]： 后一篇URL\r\n" +
        "[remarkdetail:nextname]： 后一篇标题\r\n" +
        "{/aldara:remarkdetail}\r\n" +
        "";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");


        stringSql.Append("<h1>调用指定内容页视频标签</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The single video sample differs from morevideo in having no [video:content] line. Its
        // note covers only id=0 and a fixed id.
        strTem = "\r\n" +
        "{aldara:video id=0|指定编号}\r\n" +
        "<video width='320' height='240' controls='controls'>\r\n" +
        "  <source src='[video:href]' type='video/mp4'>\r\n" +
        "</video>\r\n" +
        "{/aldara:video}\r\n" +
        "ID值为0时，显示当前编号所对应的视频，ID为指定数字时，显示指定数字编号对应的视频。\r\n" +
        "";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");

        stringSql.Append("<h1>多说明多媒体调用标签（内容在列表后“多说明”管理）</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The title and content sub-blocks both use [prodetail:countjsq], so the third entry's tab
        // calls prodInfoTab(2) and its panel has the id list2. The template using the sample must
        // define prodInfoTab for the tabs to switch.
        strTem = "\r\n" +
        "<div>\r\n" +
        "{aldara:prodetail}\r\n" +
        " <ul>\r\n" +
        " {prodetail:title}\r\n" +
        "  <li onClick='prodInfoTab([prodetail:countjsq])' class='prodInfoTab[prodetail:countjsq]' >[prodetail:donforbt]</li>\r\n" +
        " {/prodetail:title}\r\n" +
        " </ul>\r\n" +
        " {prodetail:content}\r\n" +
        "  <div class='list' id='list[prodetail:countjsq]'>\r\n" +
        "   [prodetail:videourl]\r\n" +
        "   [prodetail:donforlr]\r\n" +
        "  </div>\r\n" +
        " {/prodetail:content}  \r\n" +
        "{/aldara:prodetail}\r\n" +
        "</div>\r\n" +

        "[prodetail:donforwzzb]位置坐标\r\n" +
        "[prodetail:donforxxdz]详细地址\r\n" +
        "[prodetail:donforbt]详情标题\r\n" +
        "[prodetail:donforlr]详情内容\r\n" +
        "[prodetail:videourl]视频地址\r\n" +
        "[prodetail:countjsq]从0开始的对应顺序值，如果是翻页的必填\r\n" +
        "[prodetail:0countjsq]从0开始的对应顺序值，如果是翻页的必填\r\n" +
        "[prodetail:1countjsq]从1开始的对应顺序值，如果是翻页的必填\r\n" +
        "[prodetail:countall]记录总条数，用于JS对翻页的控制\r\n" +
        "";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");
        return stringSql.ToString();
    }
    /// <summary>
    /// Returns the comment samples: a list, its paging, the comment form, and a threaded list with
    /// reply forms and paging. It then appends HdhDisplayPhotoVideoXn. Like that helper it opens no
    /// xsk div, so every caller shown appends it inside the module panel before closing that panel.
    /// </summary>
    public string HdhDisplayPublic()
    {
        StringBuilder stringSql = new StringBuilder();
        String strTem = "";

        stringSql.Append("<h1>评论分页显示标签调用(不带盖楼功能)：</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The plain comment list takes pageno, records and num=2. Its paging sample below repeats
        // num=2, which keeps the two tags on the same page size.
        strTem = "\r\n" +
        " {aldara:comment pageno  records=指定的记录数 num=2}\r\n" +
        "  <div class=\"plwkj\">\r\n" +
        "  <div class=\"plbtd\">\r\n" +
        "   [comment:donfornc] 发表评论 [comment:donforsj] ip：[comment:donforip]\r\n" +
        "  </div>\r\n" +
        "   [comment:donforlr]\r\n" +
        "  </div>\r\n" +
        " {/aldara:comment}\r\n" +
        "records=指定的记录数 是设置参与分页时所取的最大记录数 可以与分页标签共用，非必须，不填写或为0是表示全部\r\n" +
        "\r\n"
        + "";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");


        stringSql.Append("<h1>评论分页标签（统一调用通用标签，请注意参数的设置）：</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The comment keyword on pageno makes the shared paging tag page comments instead of
        // content, with sort and order given alongside.
        strTem = "\r\n" +
        "{aldara:pageno comment num=2 sort=desc order=donforid}\r\n" +
        "<a href=\"[page:first]\">首页</a>\r\n" +
        "<a href=\"[page:front]\">前一页</a>\r\n" +
        "{pagenum:2}\r\n" +
        "{class:class1}{checked:class2}\r\n" +
        "<a href=\"[page:url]\" [class]>[page:num]</a>\r\n" +
        "{/pagenum}\r\n" +
        "<a href=\"[page:next]\">后一页</a>\r\n" +
        "<a href=\"[page:last]\">尾页</a>\r\n" +
        "<a>记录总数：[page:recordcount]</a>\r\n" +
        "<a>分页总数：[page:pagecount]</a>\r\n" +
        "<a>当前页：[page:pagenow]</a>\r\n" +
        "{/aldara:pageno}\r\n" +
        "";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");



        stringSql.Append("<h1>评论标签（请原样放于内容展示模块）：</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // The comment form posts CallalorDo=hdhpl with the current DYj, DEj, DSj and DId. It also
        // needs the captcha image from {aldara:yzm}, which the typed CallalorYzm must match.
        strTem = "\r\n" +
        "<div class=\"lrk\">\r\n" +
        " <form action=\"{aldara:indexlink}\" method=\"post\" >\r\n" +
        " <textarea style=\"width:98%;margin:auto 1%;height:80px;\" required=\"required\" name=\"CallalorLr\"></textarea>\r\n" +
        " <b>验证码：</b><input type=\"text\" name=\"CallalorYzm\" required=\"required\" value=\"\" />\r\n" +
        " {aldara:yzm}<br />\r\n" +
        " <input type=\"submit\" value=\"发表评论\" />\r\n" +
        " <input type=\"hidden\" name=\"get\" value=\"1\" />\r\n" +
        " <input type=\"hidden\" name=\"DYj\" value=\"{aldara:dyj}\" />\r\n" +
        " <input type=\"hidden\" name=\"DEj\" value=\"{aldara:dej}\" />\r\n" +
        " <input type=\"hidden\" name=\"DSj\" value=\"{aldara:dsj}\" />\r\n" +
        " <input type=\"hidden\" name=\"DId\" value=\"{aldara:did}\" />\r\n" +
        " <input type=\"hidden\" name=\"CallalorDo\" value=\"hdhpl\" />\r\n" +
        " </form>\r\n" +
        " </div>\r\n" +
        "";
        // Each comment sample is encoded separately, so the form and hidden inputs print as source
        // and post nothing from this page.
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");
        stringSql.Append("<h1>评论分页标签（统一调用通用标签，请注意参数的设置）</h1>");
        stringSql.Append("<div class='dmk'><pre>");
        // Each reply form carries CallalorYt set to [comment:donforid], which ties the reply to its
        // parent comment. openclose toggles the div whose id is "pl" plus that same id.
        // style.display reads only the inline style, which starts empty, so the first click always
        // sets it to block, even when a stylesheet already shows the box.
        strTem = "\r\n" +
        " {aldara:comment pageno num=20}\r\n" +
        "  <div class=\"plwkj\">\r\n" +
        "  <div class=\"plbtd\">\r\n" +
        "   [comment:donfornc] 发表评论 [comment:donforsj] ip：[comment:donforip]\r\n" +
        "  </div>\r\n" +
        "   {comment:reply}\r\n" +
        "   <span style=\"display:block;margin:2px;padding:2px;border:1px solid #efefef;background:#fff;\">\r\n" +
        "   [reply:comment]\r\n" +
        "    [reply:donfornc]:[reply:donforlr]\r\n" +
        "   </span>\r\n" +
        "   {/comment:reply}\r\n" +
        "   <span class=\"pllr\">\r\n" +
        "    [comment:donforlr]\r\n" +
        "   </span>\r\n" +
        "   <span onClick=\"openclose('pl[comment:donforid]')\">回复</span>\r\n" +
        "   <div id=\"pl[comment:donforid]\" class=\"plhfk\">\r\n" +
        "   <form action=\"{aldara:indexlink}\" method=\"post\" >\r\n" +
        "   <textarea style=\"width:98%;margin:auto 1%;height:80px;\" required name=\"CallalorLr\"></textarea>\r\n" +
        "   <input type=\"submit\" value=\"回复此贴\" />\r\n" +
        "   <input type=\"hidden\" name=\"get\" value=\"1\" />\r\n" +
        "   <input type=\"hidden\" name=\"CallalorYt\" value=\"[comment:donforid]\" />\r\n" +
        "   <input type=\"hidden\" name=\"DYj\" value=\"{aldara:dyj}\" />\r\n" +
        "   <input type=\"hidden\" name=\"DEj\" value=\"{aldara:dej}\" />\r\n" +
        "   <input type=\"hidden\" name=\"DSj\" value=\"{aldara:dsj}\" />\r\n" +
        "   <input type=\"hidden\" name=\"DId\" value=\"{aldara:did}\" />\r\n" +
        "   <input type=\"hidden\" name=\"CallalorDo\" value=\"hdhpl\" />\r\n" +
        "   </form>\r\n" +
        "   </div>\r\n" +
        "  </div>\r\n" +
        " {/aldara:comment}\r\n" +
        "  <div class=\"fy\">\r\n" +
        "{aldara:pageno comment num=20 sort=asc order=字段1}\r\n" +
        "<a href=\"[page:first]\">首页</a>\r\n" +
        "<a href=\"[page:front]\">前一页</a>\r\n" +
        "{pagenum:6}\r\n" +
        "{class:class1}{checked:class2}\r\n" +
        "<a href=\"[page:url]\" [class]>[page:num]</a>\r\n" +
        "{/pagenum}\r\n" +
        "<a href=\"[page:next]\">后一页</a>\r\n" +
        "<a href=\"[page:last]\">尾页</a>\r\n" +
        "共[page:pagecount]页 当前第[page:pagenow]页\r\n" +
        "<a>记录总数：[page:recordcount]</a>\r\n" +
        "<a>分页总数：[page:pagecount]</a>\r\n" +
        "<a>当前页：[page:pagenow]</a>\r\n" +
        "{/aldara:pageno} \r\n" +
        "</div> \r\n" +
        " <script type=\"text/javascript\">\r\n" +
        " function openclose(doid){\r\n" +
        "\t if(document.getElementById(doid).style.display==\"block\"){\r\n" +
        "\t\t document.getElementById(doid).style.display=\"none\";\r\n" +
        "\t }else{\r\n" +
        "\t\t document.getElementById(doid).style.display=\"block\";\r\n" +
        "\t }\r\n" +
        " }\r\n" +
        " </script>\r\n\r\n" +
        "";
        strTem = HttpContext.Current.Server.HtmlEncode(strTem);
        stringSql.Append(strTem);
        stringSql.Append("</pre></div>");
        // The media samples come last, so they appear after all comment samples inside the
        // caller's panel.
        stringSql.Append(HdhDisplayPhotoVideoXn());
        return stringSql.ToString();
    }
    /// <summary>
    /// Wraps a field list in a full {aldara:content} tag and appends the parameter notes. The
    /// bigclass and smallclass part appears only when Dej gives a number above zero through
    /// AldaRaGetNum. Dyj "3" with Dej "0" yields "column=3|dyj  num=4 ..." with no bigclass. Dyj
    /// "3", Dej "8" and Dsj "0" yield "column=3|dyj  bigclass=8|dej smallclass=0|dsj num=4 ...".
    /// hdhString goes in unchanged between the opening and closing tags, so it must reach here
    /// unencoded; the caller encodes the result.
    /// </summary>
    public string HdhPubContentTopBom(
        string Dyj,
        string Dej,
        string Dsj,
        string hdhString)
    {
        StringBuilder strsb = new StringBuilder();
        // Dyj is inserted unchecked, so an empty Dyj prints "column=|dyj". Only Dej passes through
        // AldaRaGetNum, and only to decide whether the bigclass part appears.
        strsb.Append("{aldara:content boolinterval=1 column=" + Dyj + "|dyj " +
            (AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) > 0 ? " bigclass=" + Dej + "|dej smallclass=" + Dsj + "|dsj" : "") +
            " num=4  records=指定的记录数 space=0|用户名 random photonews videonews  pageno  donforgd donfortj donfortt search sort=desc order=donforid}");
        // hdhString is added between the opening tag and the closing text with nothing in between,
        // so any leading break must already be part of the caller's string.
        strsb.Append(hdhString);
        // The closing tag starts with \r\n, so a hdhString without a trailing line break still
        // leaves {/aldara:content} on its own line.
        strsb.Append(
            "\r\n{/aldara:content}\r\n" +
            "column=" + Dyj + "|dyj 显示指定一级频道ID号或根据参数传递值来动态获取分类号\r\n"+
            "column=1|2|3 表示展示一级栏目ID为1，2，3下的内容信息\r\n" +
            "bigclass=" + Dej + "|dej 显示指定二级分类ID号或根据参数传递值来动态获取分类号\r\n" +
            "smallclass=" + Dsj + "|dsj 显示三级栏目ID号或根据参数传递值来动态获取分类号\r\n" +
            "space=0|用户名 空间用户名,Space为0时，根据参数来，Space为用户名时，用户名的值为用户名\r\n" +
            "donforgd“{}”出现此标签表示增加固顶条件过虑\r\n" +
            "donfortj“{}”出现此标签表示增加推荐条件过虑\r\n" +
            "donfortt“{}”出现此标签表示增加头条条件过虑\r\n" +
            "pageno“{}”出现此标签表示有分页功能，无此标签表示无分页功能，不带分页标识时从最新发布的500条数据中进行排列操作，以节省数据库资源\r\n" +
            "photonews“{}”中出现此标签表示仅显示带图片的新闻（上传了主图的）\r\n" +
            "random“{}”中出现此标签表示随机获取指定栏目中指定数据的信息列表\r\n" +
            "videonews“{}”中出现此标签表示仅显示带视频的新闻\r\n" +
            "search“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】num 显示数量\r\n" +
            "sort=desc表示默认按降序排列，还可以是asc按升序排列，总共有两个值，desc或asc，任取其一\r\n" +
            "order=donforid 表示排序的字段，默认为donforid，可以取值为以上“[content:”与“]”中间的值，如果是多个字段格式：order=donforid|donforsj\r\n" +
            "当bigclass与smallclass同时不在标签中表示列表的是所有站内文章数据\r\n" +
            "records=指定的记录数 是设置参与分页时所取的最大记录数 可以与分页标签共用，非必须，不填写或为0是表示全部\r\n" +
            "boolinterval：循环时的逻辑间隔，无此参数时控制值为1，用于控制[content:truefalse]的值，\r\n"+
            "    比如{aldara:content}标签首次循环时[content:truefalse]地值为0，当控制值为1时\r\n"+
            "    [content:truefalse]第二次循环的结果是1，如果控制值为2时，则[content:truefalse]\r\n"+
            "    要运行到第3次时才改变值为1。\r\n"
            );
        return strsb.ToString();
    }
    /// <summary>
    /// Returns the paging sample as a finished h1 and encoded pre, with no xsk wrapper. Dyj "3",
    /// Dej "8" and Dsj "2" give "{aldara:pageno column=3|dyj  bigclass=8|dej smallclass=2|dsj num=4
    /// ...". With Dej "0" the bigclass part drops out and the tag reads "column=3|dyj  num=4 ...".
    /// </summary>
    public string HdhPubPageList(
        string Dyj,
        string Dej,
        string Dsj)
    {
        StringBuilder strsb = new StringBuilder();

        strsb.Append("<h1>分页标签及调用：（本标签主要对二级栏目及三级栏目分页进行链接。）</h1>");
        strsb.Append("<div class='dmk'><pre>");
        // The whole sample is encoded here in one call. Callers append the result as is, and
        // encoding it again would print entities.
        strsb.Append(HttpContext.Current.Server.HtmlEncode(
            "\r\n" +
            "{aldara:pageno column=" + Dyj + "|dyj " +
            (AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) > 0 ? " bigclass=" + Dej + "|dej smallclass=" + Dsj + "|dsj" : "") +
            " num=4 space=0|用户名 records=指定的记录数  pageno " +
            " donforgd donfortj donfortt photonews videonews search sort=desc order=donforid}\r\n" +
            "<a href=\"[page:first]\">首页</a>\r\n" +
            "<a href=\"[page:front]\">前一页</a>\r\n" +
            "{pagenum:5}\r\n" +
            "{class:class1}{checked:class2}\r\n" +
            "<a href=\"[page:url]\" [class]>[page:num]</a>\r\n" +
            "{/pagenum}\r\n" +
            "<a href=\"[page:next]\">后一页</a>\r\n" +
            "<a href=\"[page:last]\">尾页</a>\r\n" +
            "<a>记录总数：[page:recordcount]</a>\r\n" +
            "<a>分页总数：[page:pagecount]</a>\r\n" +
            "<a>当前页：[page:pagenow]</a>\r\n" +
            "<a>当前页显示记录条数：[page:nowcount]</a>\r\n" +
            "{/aldara:pageno}\r\n" +
            "本标签分页与内容列表标签配合使用，其功能是用来对列表页的记录进行翻页处理\r\n" +
            "photonews“{}”中出现此标签表示仅显示带图片的新闻（上传了主图的）\r\n" +
            "videonews“{}”中出现此标签表示仅显示带视频的新闻\r\n" +
            "search“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】\r\n" +
            "其中“photonews videonews donforgd donfortj donfortt sort=asc|desc order=字段1|字段2 num=10”\r\n" +
            "的值须与列表标签保持一致方可正确分页\r\n" +
            "sort=desc表示默认按降序排列，还可以是asc按升序排列，总共有两个值，desc或asc，任取其一，值须与列表标签保持一致方可正确分页\r\n" +
            "order=donforid 表示排序的字段，默认为donforid，可以取值为以上“[content:”与“]”中间的值，如果是多个字段格式：order=donforid|donforsj ,值须与列表标签保持一致方可正确分页\r\n" +
            "{class:class1}{checked:class2}：此处必填，如果不设置请在class1与class2的值处留空\r\n"));
        strsb.Append("</pre></div>");
        return strsb.ToString();
    }

    /// <summary>
    /// Returns the public paging sample, an h1 and an encoded pre, with no wrapper and no inputs,
    /// so every call gives the same text. TyLabel and HdhPubSpecialList both append it.
    /// </summary>
    public string HdhPubPublicPageList()
    {
        StringBuilder strsb = new StringBuilder();
        strsb.Append("<h1>共用分页标签(通过已经URL、每页记录数、记录条数来分页，嵌入在其它标签中使用)</h1>");
        strsb.Append("<div class='dmk'><pre>");
        // The rule printed in this sample joins tourl and Dym=page number directly. A tourl of
        // "/list.aspx?" with page 3 therefore gives "/list.aspx?Dym=3", so tourl needs its own ?
        // or & at the end.
        strsb.Append(HttpContext.Current.Server.HtmlEncode(
            "\r\n" +
            "{aldara:publicpage tourl=Url地址不包含分页参数 num=每页的条数 records=记录总条数}\r\n" +
            "<a href=\"[page:first]\">首页</a>\r\n" +
            "<a href=\"[page:front]\">前一页</a>\r\n" +
            "{pagenum:5}\r\n" +
            "{class:class1}{checked:class2}\r\n" +
            "<a href=\"[page:url]\" [class]>[page:num]</a>\r\n" +
            "{/pagenum}\r\n" +
            "<a href=\"[page:next]\">后一页</a>\r\n" +
            "<a href=\"[page:last]\">尾页</a>\r\n" +
            "<a>记录总数：[page:recordcount]</a>\r\n" +
            "<a>分页总数：[page:pagecount]</a>\r\n" +
            "<a>当前页：[page:pagenow]</a>\r\n" +
            "<a>当前页显示记录条数：[page:nowcount]</a>\r\n" +
            "{/aldara:publicpage}\r\n" +
            "本标签分页与内容列表标签配合使用，其功能是用来对列表页的记录进行翻页处理\r\n" +
            "{class:class1}{checked:class2}：此处必填，如果不设置请在class1与class2的值处留空\r\n" +
            "跳转网址的拼接规则是：ToUrl+Dym=页码\r\n"
            ));
        strsb.Append("</pre></div>");
        return strsb.ToString();
    }

    /// <summary>
    /// Returns the special-topic reference as one xsk div with five encoded sections. The shared
    /// public paging sample sits between the content list and the detail view.
    /// </summary>
    public string HdhPubSpecialList()
    {
        StringBuilder strsb = new StringBuilder();
        strsb.Append("<div class='xsk'>");
        strsb.Append("<h1>专题栏目菜单</h1>");
        strsb.Append("<div class='dmk'><pre>");
        // The specialmenu sample lists topic columns. menu=0, or no menu at all, lists every
        // first-level column, and a positive id lists the second-level columns under it.
        strsb.Append(HttpContext.Current.Server.HtmlEncode("\r\n{aldara:specialmenu  menu=专题栏目ID  class=classaa  checked=classed }\r\n" +
            "<a href=\"[specialmenu:menuhref]\" [specialmenu:class]>\r\n"
            + "[specialmenu:countzero]、[specialmenu:countone]、[specialmenu:menuname]\r\n"
            + "</a>\r\n"
            + "{/aldara:specialmenu}\r\n"
            + "可以与其它标签组合使用\r\n"
            + " [specialmenu:menuname]：专题栏目名称\r\n"
            + " [specialmenu:banner]：专题BANNER图\r\n"
            + " [specialmenu:bannerone]：专题栏目图1\r\n"
            + " [specialmenu:bannertwo]：专题栏目图2\r\n"
            + " [specialmenu:menuhref]：专题栏目地址\r\n"
            + "“class”非当前选项时显示调用样式名\r\n"
            + "“checked”当前选项时显示调用样式名\r\n"
            + "“[specialmenu:class]”用于样式名的替换\r\n"
            + "“[specialmenu:countzero]”从0开始累加数值\r\n"
            + "“[specialmenu:countone]”从1开始累加数值\r\n"
            + "“menu=专题栏目ID”中“专题栏目ID”为0或无menu时显示所有一级栏目，>0是显示指定一级栏目下的二级栏目。\r\n"));
        strsb.Append("</pre></div>");
        strsb.Append("<h1>专题子栏目菜单【与上面配置使用】</h1>");
        strsb.Append("<div class='dmk'><pre>");
        // The specialsubmenu sample mirrors specialmenu with its own prefix and image fields. It
        // is used together with the menu above.
        strsb.Append(HttpContext.Current.Server.HtmlEncode("\r\n{aldara:specialsubmenu  menu=专题栏目ID  class=classaa  checked=classed }\r\n" +
            "<a href=\"[specialsubmenu:menuhref]\" [specialsubmenu:class]>\r\n"
            + "[specialsubmenu:countzero]、[specialsubmenu:countone]、[specialsubmenu:menuname]\r\n"
            + "</a>\r\n"
            + "{/aldara:specialsubmenu}\r\n"
            + "可以与其它标签组合使用\r\n"
            + " [specialsubmenu:menuname]：专题栏目名称\r\n"
            + " [specialsubmenu:banner]：专题BANNER图\r\n"
            + " [specialsubmenu:bannerone]：专题子栏目图1\r\n"
            + " [specialsubmenu:bannertwo]：专题子栏目图2\r\n"
            + " [specialsubmenu:menuhref]：专题栏目地址\r\n"
            + "“class”非当前选项时显示调用样式名\r\n"
            + "“checked”当前选项时显示调用样式名\r\n"
            + "“[specialsubmenu:class]”用于样式名的替换\r\n"
            + "“[specialsubmenu:countzero]”从0开始累加数值\r\n"
            + "“[specialsubmenu:countone]”从1开始累加数值\r\n"
            + "“menu=专题栏目ID”中“专题栏目ID”为0或无menu时显示所有一级栏目，>0是显示指定一级栏目下的二级栏目。\r\n"));
        strsb.Append("</pre></div>");
        strsb.Append("<h1>专题数据列表</h1>");
        strsb.Append("<div class='dmk'><pre>");
        // The specialcontent sample takes menu, num, the bare flags page, random, pageno,
        // photonews, videonews, donforgd, donfortj, donfortt, donforts and search, and a sort and
        // order pair. It lists topic fields with 0-based and 1-based counters.
        strsb.Append(HttpContext.Current.Server.HtmlEncode(
        "\r\n{aldara:specialcontent  menu=专题栏目ID  page num=10 random pageno photonews videonews  donforgd donfortj donfortt donforts search sort=desc order=donforid }\r\n" +
        "<a href=\"[specialcontent:outzturl]\" [specialcontent:class]>\r\n"
        + "[specialcontent:countzero]、[specialcontent:countone]、[specialcontent:donforztbt]\r\n"
        + "</a>\r\n"
        + "{/aldara:specialcontent}\r\n"
        + "可以与其它标签组合使用\r\n"
        + "“class”非当前选项时显示调用样式名\r\n"
        + "“checked”当前选项时显示调用样式名\r\n"
        + "“[specialcontent:class]”用于样式名的替换\r\n"
        + "“[specialcontent:countzero]”从0开始累加数值\r\n"
        + "“[specialcontent:countone]”从1开始累加数值\r\n"
        + "“menu=专题栏目ID”中“专题栏目ID”为0或无menu时显示所有一级栏目，>0是显示指定一级栏目下的二级栏目。\r\n"
        + "[specialcontent: outflmc]：上级栏目名称\r\n"
        + "[specialcontent:recordcount]：专题记录总数\r\n"
        + "[specialcontent:outzturl]：专题详情URL\r\n"
        + "[specialcontent:donforztbt]：专题标题\r\n"
        + "[specialcontent:donforszm]：标题首字母\r\n"
        + "[specialcontent:donfordjs]：专题点击数\r\n"
        + "[specialcontent:donforsj]：添加时间\r\n"
        + "[specialcontent:donfortpdz]：图片地址\r\n"
        + "[specialcontent:donfortpbt]：图片标题\r\n"
        + "[specialcontent:donforztsp]：专题视频\r\n"
        + "[specialcontent:donforspbt]：视频标题\r\n"
        + "[specialcontent:donforztgy]：专题概要\r\n"
        + "[specialcontent:donforztxq]：专题详情\r\n"
        ));
        strsb.Append("</pre></div>");

        // The public paging sample sits right after the topic list, since that list carries no
        // paging tag of its own.
        strsb.Append(HdhPubPublicPageList());

        strsb.Append("<h1>专题详情展示</h1>");
        strsb.Append("<div class='dmk'><pre>");
        // The specialdisplay sample picks a topic by id or with dzt for the current one. Its
        // nested playvideo and images blocks use the specialdisplayvideo and specialdisplayimages
        // prefixes.
        strsb.Append(HttpContext.Current.Server.HtmlEncode(
        "\r\n{aldara:specialdisplay dzt=专题ID|dzt }\r\n" +
        "自动编号\t[specialdisplay:callalorId]\r\n" +
        "专题标题\t[specialdisplay:donforztbt]\r\n" +
        "标题首字母\t[specialdisplay:donforszm]\r\n" +
        "专题点击数\t[specialdisplay:donfordjs]\r\n" +
        "添加时间\t[specialdisplay:donforsj]\r\n" +
        "添加用户\t[specialdisplay:donfortjr]\r\n" +
        "图片地址\t[specialdisplay:donfortpdz]\r\n" +
        "图片标题\t[specialdisplay:donfortpbt]\r\n" +
        "专题视频\t[specialdisplay:donforztsp]\r\n" +
        "视频标题\t[specialdisplay:donforspbt]\r\n" +
        "专题概要\t[specialdisplay:donfoztgy]\r\n" +
        "专题详情\t[specialdisplay:donforztxq]\r\n" +
        "作者\t[specialdisplay:donforzz]\r\n" +
        "标题颜色\t[specialdisplay:donforys]\r\n" +
        "上级栏目URL\t[specialdisplay:outztlmwz]\r\n" +
        "上级栏目名称\t[specialdisplay:outztlmmc]\r\n" +
        "前一篇链接[specialdisplay:prevlink] \r\n" +
        "前一篇标题[specialdisplay:prevtitle] \r\n" +
        "后一篇链接[specialdisplay:nextlink] \r\n" +
        "后一篇标题[specialdisplay:nexttitle] \r\n" +
        "//下为视频内嵌标签，如果视频地址为空则整段不显示\r\n" +
        "{specialdisplay:playvideo}\r\n" +
        " <a href=\"[specialdisplayvideo:videourl]\" class=\"xzlj\">视频链接</a>\r\n" +
        " {/specialdisplay:playvideo}\r\n" +
        "//下为图片内嵌标签，如果图片地址为空则整段不显示\r\n" +
        "{specialdisplay:images}\r\n" +
        "<a href=\"[specialdisplayimages:imagesurl]\" class=\"xzlj\">图片链接</a>\r\n" +
        " {/specialdisplay:images}\r\n" +
        "{/aldara:specialdisplay}\r\n" 
        ));
        strsb.Append("</pre></div>");

        strsb.Append("<h1>专题详情属性调用</h1>");
        strsb.Append("<div class='dmk'><pre>");
        // The specialattribute sample lists attribute rows for a topic. It filters by dzt and the
        // sxz value and orders by CallalorZjsj under the given sort.
        strsb.Append(HttpContext.Current.Server.HtmlEncode(
        "\r\n{aldara:specialattribute  num=0  dzt=专题ID|dzt  sxz=属性值 sort=desc order= CallalorZjsj }\r\n" +
        "自动编号\t[specialattribute:donforid]\r\n" +
        "所属栏目\t[specialattribute:donforsslm]\r\n" +
        "所属专题\t[specialattribute:donforssxq]\r\n" +
        "所属附加属性\t[specialattribute:donforsssx]\r\n" +
        "所属版块分类\t[specialattribute:donforssbk]\r\n" +
        "文章ID\t\t[specialattribute:callalorWzid]\r\n" +
        "导入标题\t[specialattribute:donfordrbt]\r\n" +
        "导入图片\t[specialattribute:donfordrtp]\r\n" +
        "导入视频\t[specialattribute:donfordrsp]\r\n" +
        "导入摘要\t[specialattribute:donfordrzy]\r\n" +
        "是否审核\t[specialattribute:donforsfsh]\r\n" +
        "添加方式\t[specialattribute:donfortjfs]\r\n" +
        "增加时间\t[specialattribute:donforzjsj] \r\n" +
        "从0开始的ID编号 [specialattribute:countzero]\r\n" +
        "从1开始的ID编号[specialattribute:countone]\r\n" +
        "跳转导入文章详细地址 [specialattribute:outzturl]\r\n" +
        "{/aldara: specialattribute}\r\n" 
        ));
        strsb.Append("</pre></div>");
 
        // The xsk div opened at the start of this method is closed only after all five sections
        // and the shared paging sample.
        strsb.Append("</div>");
        return strsb.ToString();
    }
    }
}
