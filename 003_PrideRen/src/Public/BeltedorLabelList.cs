using System;
using System.Data;
using System.Text;
using System.Web;
using AldaRaSub;
using TalraRa;
using TalraRa.BeltedorModel;
using FennoNor;
using TalraRa.PrivaNix;
using BeltedorModel = TalraRa.BeltedorModel;

namespace PrideRen.Public
{
    //标签列表
    public class BeltedorLabelList
    {
        #region 字段号及调用标签
        /// <summary>
        /// Builds the general help page: one outer div with class 'xsk' that holds the push-tag
        /// block, the site-wide tag lists, a long series of encoded tag samples, and then the
        /// shared pagination sample. Sections appear on screen in the order of the Append calls.
        /// BeltedorPubModel falls back to this page for any Dmk value it does not handle.
        /// </summary>
        public string TyLabel()
        {
            // Collects the whole page. The method returns its contents once, at the end, so
            // nothing is written to the response here.
            StringBuilder sb = new StringBuilder();
            // Scratch string reused by the encoded sections: each section assigns a new sample,
            // encodes it and appends it, so the value from one section does not carry into the
            // next.
            string labelname = "";
            // Opens the outer 'xsk' div, which is closed only by the last Append before the
            // return, so new sections must go between those two calls. The output of
            // FentaToSendLabel is raw HTML with <br> tags and goes in unencoded.
            sb.Append("<div class='xsk'>" + FentaToSendLabel());
            // Heading for the map sample; the heading text tells the reader to swap the Chinese
            // placeholders for the matching tags.
            sb.Append("<h1>腾讯地图调用[汉字部分用相应的标签替换即可]</h1>");
            // The map iframe sample sits in a textarea instead of an encoded pre block. Browsers
            // show a textarea's content as text, so the iframe markup is displayed rather than
            // rendered, even without HtmlEncode. The Chinese words inside the URL stand for the
            // coordinate, title, address and key tags.
            sb.Append("<textarea class='dmk' style='width:100%;height:50px;'>\r\n"
                    + "            <iframe src='https://apis.map.qq.com/tools/poimarker?type=0&marker=coord:坐标标签;title:标题标签;addr:地址标签&key=密钥标签&referer=myapp' style='width:94%;min-height:500px;border:0px;'></iframe>\r\n"
                    + "            </textarea>");
            // Heading for the site-wide replacement tags that follow; unlike later sections, that
            // list is not wrapped in a pre block.
            sb.Append("<h1>网站通用替换标签</h1>");
            // Appended without HtmlEncode. The list uses real <br> tags for line breaks, and the
            // curly-brace and square-bracket tags have no meaning in HTML, so they show as
            // written. The br tag being described is written with full-width angle brackets so it
            // is displayed instead of breaking the line.
            sb.Append("<div class='dmk'>\r\n" +
             "            {garlevex:br}生成换行标签“＜br＞”<br>\r\n" +
            "            {garlevex:deletecachedir}删除缓存目录中超过缓存时间的标签，仅在启缓存时有效，可以放所有页面，规则是：半夜0点做删除操作。<br>\r\n" +
            "            {garlevex:visiturl}当前访问页面的URL地址<br>\r\n" +
            "            {garlevex:adminloginok}检测是否登录后台，如果有登录跳转到后台，未登录不予处理<br>\r\n" +
            "            {garlevex:sitegs}公司名称<br>\r\n" +
            "            {garlevex:mapkey}地图密钥<br>\r\n" +
            "            {garlevex:coordinate}位置坐标<br>\r\n" +
            "            {garlevex:address}详细地址<br>\r\n" +
            "            {garlevex:indexlink}网站首页链接<br>\r\n" +
            "            {garlevex:sitebt}网站标题<br>\r\n" +
            "            {garlevex:siteseobt}网站优化标题<br>\r\n" +
            "            {garlevex:banner}当前栏目的BANNER图<br>\r\n" +
            "            {garlevex:sitegjc}网站关键词<br>\r\n" +
            "            {garlevex:sitems}网站描述<br>\r\n" +
            "            {garlevex:sitejym}网站域名<br>\r\n" +
            "            {garlevex:sitelogo}电脑端网站LOGO<br>\r\n" +
            "            {garlevex:mobilesitelogo}手机端网站LOGO<br>\r\n" +
            "            {garlevex:siteml}网站所在目录<br>\r\n" +
            "            {garlevex:sitemb}网站模板<br>\r\n" +
            "            {garlevex:randomten}随机数长度10位<br> \r\n" +
            "            {garlevex:dyj}一级栏目编号<br>\r\n" +
            "            {garlevex:dej}二级栏目编号<br>\r\n" +
            "            {garlevex:dsj}三级栏目编号<br>\r\n" +
            "            {garlevex:did}内容或概要显示编号<br>\r\n" +
            "            {garlevex:dzj}长篇章节显示编号<br>\r\n" +
            "            {garlevex:dlr}长篇内容显示编号<br>\r\n" +
            "            {garlevex:dzl}专题栏目编号<br>\r\n" +
            "            {garlevex:dzt}专题内容编号<br>\r\n" +
            "            {garlevex:yzm}验证码图片（开启验证码功能时有效。）<br>\r\n" +
            "            {garlevex:memberpath}会员中心路径<br>\r\n" +
            "            {garlevex:adminname}空间管理员的姓名<br>\r\n" +
            "            {garlevex:membername}会员空间名称或企业公司名<br>\r\n" +
            "            {garlevex:memberpic}会员头像<br>\r\n" +
            "            {garlevex:year}年，比如：2015<br>\r\n" +
            "            {garlevex:month}月，比如3<br>\r\n" +
            "            {garlevex:day}日，比如1<br>\r\n" +
            "            {garlevex:weekday}星期排名,比如日、一、二、三、四、五、六<br>\r\n" +
            "            {garlevex:commentlink}文章评论链接，只在内容显示页起作用<br>\r\n" +
            "            [specialcatagorytitle:ID号|dzl]专题栏目标题，ID号时指定链接，dzl时当前栏目链接<br>\r\n" +
            "            [specialcatagorylink:ID号|dzl]专题栏目链接，ID号时指定链接，dzl时当前栏目链接<br>\r\n" +
            "            [specialcontenttitle:ID号|dzt]专题内容标题，ID号时指定链接，dzt时当前内容链接<br>\r\n" +
            "            [specialcontentlink:ID号|dzt]专题内容链接，ID号时指定链接，dzt时当前内容链接<br>\r\n" +
            "            [bigCount:0]一级栏目数量<br>\r\n" +
            "            {garlevex:searchkey}当前搜索关键词<br>\r\n" +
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
            "            {garlevex:fwqip}服务器IP<br>\r\n" +
            "            {garlevex:khdip}客户端IP<br>\r\n" +
            "            {parametercount:内容ID}返回内容性能参数的总数量<br>\r\n" +
            "            {garlevex:mobileweburl} 手机版网站URL地址<br>\r\n" +
            "            {garlevex:computerweburl} 电脑版网站URL地址<br>\r\n" +
            "            {garlevex:sheng}来访省名【已删除，未来再根据情况集成】<br>\r\n" +
            "            {garlevex:shi}来访城市名【已删除，未来再根据情况集成】<br>\r\n" +
            "            {garlevex:materialphoto_素材ID号}指定ID的素材图片<br> \r\n" +
            "            {garlevex:materialname_素材ID号}指定ID的素材名称<br> \r\n" +
            "            {garlevex:refresmillisecond[500]}防止快速刷新标签,500即500毫秒以下终止访问，为0时不控制\r\n" +
            "            <br>\r\n" +
            "            <b>单一广告内容调用：</b><br>\r\n" +
            "            说明：[textads:广告内容ID]<br>\r\n" +
            "            图片：[picads:广告内容ID]<br>\r\n" +
            "            URL：[urlads:广告内容ID]<br>\r\n" +
            "            标题：[nameads:广告内容ID]<br>\r\n" +
            "            广告标题：{garlevex:adcontent[广告内容ID_CallalorMc]}<br>\r\n" +
            "            广告说明：{garlevex:adcontent[广告内容ID_CallalorSm]}<br>\r\n" +
            "            副标题：{garlevex:adcontent[广告内容ID_CallalorFbt]}<br>\r\n" +
            "            网址一：{garlevex:adcontent[广告内容ID_CallalorLjmc]}<br>\r\n" +
            "            网址二：{garlevex:adcontent[广告内容ID_CallalorWz]}<br>\r\n" +
            "            图片一：{garlevex:adcontent[广告内容ID_CallalorWj]}<br>\r\n" +
            "            图片二：{garlevex:adcontent[广告内容ID_CallalorWjTwo]}<br>\r\n" +
            "            图片三：{garlevex:adcontent[广告内容ID_CallalorWjThr]}<br>\r\n" +
            "            图片四：{garlevex:adcontent[广告内容ID_CallalorWjFor]}<br>\r\n" +
            "            下载一：{garlevex:adcontent[广告内容ID_CallalorXzOne]}<br>\r\n" +
            "            下载二：{garlevex:adcontent[广告内容ID_CallalorXzTwo]}<br>\r\n" +
            "            下载三：{garlevex:adcontent[广告内容ID_CallalorXzThr]}<br>\r\n" +
            "            视频文件：{garlevex:adcontent[广告内容ID_CallalorSp]}<br>\r\n" +
                "                </div>");
            // The domain authorization sample is added only when the current request's domain,
            // lower-cased, contains AllVar.MainDomain as a substring. On any other site this block
            // is skipped and the remaining sections keep their order.
            if (AldaRaFun.AldaRaGetDomain().ToLower().Contains(AllVar.MainDomain))
            {
                // The heading, the pre block and its closing tags all sit inside the if, so
                // skipping the block still leaves the page's markup balanced.
                sb.Append("<h1>官网域名授权代码</h1>");
                sb.Append("<div class='dmk'><pre>");
                // The sample is a form plus a script. The script sends the domain, type,
                // verification code and contact fields as a GET request with Get=1 and
                // CallalorDo=regedit, then writes the part of the reply after the first '|' into
                // the result span. The {garlevex:...} tags inside are left as they are for the
                // template engine to replace.
                labelname = @"
<b>授权域名：</b><input type='text' name='BeltedorYm' id='BeltedorYm'><br>
<b>授权方式：</b>
<select name='BeltedorLx' id='BeltedorLx'>
<option value='1' selected>用域名生成注册码</option>
<option value='2'>授权码生成注册码</option>
</select><br>
<b>验证码：</b><input type='text' name='CallalorYzm' id='CallalorYzm'>{garlevex:yzm}<br>
<b>联系人：</b><input type='text' name='BeltedorLxr' id='BeltedorLxr'><br>
<b>联系电话：</b><input type='text' name='BeltedorLxdh' id='BeltedorLxdh'><br>
<input type='button' value='立即获取授权码' onclick='hdhregdomain()'>
<b>注册码为：</b><span id='hdhcmsjcm'></hdhcmsjcm>
<script>
function hdhregdomain(){
var varBeltedorYm=$('#BeltedorYm').val();
var varCallalorYzm=$('#CallalorYzm').val();
var varBeltedorLx=$('#BeltedorLx').val();
var varBeltedorLxr=$('#BeltedorLxr').val();
var varBeltedorLxdh=$('#BeltedorLxdh').val();
$.get('{garlevex:sitejym}{garlevex:siteml}default.aspx', {
 Get: '1'
, CallalorDo: 'regedit'
, BeltedorYm: varBeltedorYm
, CallalorYzm: varCallalorYzm
,BeltedorLx:varBeltedorLx
,BeltedorLxr:varBeltedorLxr
,BeltedorLxdh:varBeltedorLxdh
},
  function(data){
    $('#hdhcmsjcm').html(data.split('|')[1]);
  });
}
</script>";
                // HtmlEncode escapes the angle brackets, ampersands and quotes of the sample so it
                // shows as source inside the pre block. Encoding happens once, after the sample is
                // complete; otherwise parts of it would render as live HTML.
                labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                sb.Append(labelname);
                sb.Append("</pre></div>");
            }
            // Heading for the app share block. The sub-tags sit between the opening and closing
            // share tags in the sample below, and the note says only one block may be placed on a
            // page.
            sb.Append("<h1>微信APP分享，一个页面只能嵌入一次</h1>");
            sb.Append("<div class='dmk'><pre>");
            labelname = @"
{garlevex:appshare}
  [appshareapp:分享的类型，默认为wx]
  [appsharetitle:分享的标题名称]
  [appsharedesc:分享的描述]
  [appshareimage:分享的主图]
  [appsharelink:分享访问的链接]
{/garlevex:appshare}
开启手机网站，同时接入了微信服务号，通过认证后可以正常使用当前标签";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>当前或指定栏目的栏目信息获取</h1>");
            sb.Append("<div class='dmk'><pre>");
            // The menu info sample takes one of dyj, dej or dsj, set to an id or to auto. For
            // example dej=5 reads second-level column 5, and leaving all three out means the first
            // level, as the notes inside the sample state.
            labelname = @"
            
            {garlevex:menuinfo dyj|dej|dsj=auto}
            [menuinfo:donformc] 栏目名称
            [menuinfo:donforseobt] SEO标题
            [menuinfo:donforseogjc] SEO关键词
            [menuinfo:donforseoms] SEO描述
            [menuinfo:donforlmtone] 栏目图1
            [menuinfo:donforlmttwo] 栏目图2
            [menuinfo:donforlmtbnt] BANNER图
            [menuinfo:donforfbt] 副标题
            [menuinfo:donforlmms]  栏目描述
            {/garlevex:menuinfo}
dyj|dej|dsj=auto：代表当前显示的是哪级栏目信息，如果都不写则表示为一级栏目，在内页中起作用，其中dyj|dej|dsj仅能任选期一，不能同时写在标签中。
比如标签：<br>
{garlevex:menuinfo dyj=1} 表示，ID为1的一级栏目的信息
{garlevex:menuinfo dej=5} 表示，ID为5的二级栏目的信息
{garlevex:menuinfo dsj=5} 表示，ID为5的三级栏目的信息
{garlevex:menuinfo dsj=auto} 表示，当前三级栏目的信息
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>主菜单标签及调用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Doubled quotes in this verbatim string come out as single quotes, so after encoding
            // the sample shows ordinary HTML attributes such as href="[mainmenu:href]".
            labelname = @"<ul>
 <li>
  <a href=""?"">首页</a>
 </li>
 {garlevex:mainmenu}
 <li>
  <a href=""[mainmenu:href]"" alt=""[mainmenu:demo]"">
  [mainmenu:title]
  [mainmenu:subtitle]
  [mainmenu:subremark]
  <img src=""[mainmenu:lmtone]"" >
  <img src=""[mainmenu:lmttwo]"" >
  <img src=""[mainmenu:lmtbnt]"" >
  [mainmenu:title]
  </a>
 </li>
 {/garlevex:mainmenu}
</ul>

[mainmenu:href]：设置栏目跳转的地址
[mainmenu:count]：栏目的当前排列ID，从1开始
[mainmenu:0count]：栏目的当前排列ID，从0开始
[mainmenu:class]：显示样式信息，比如“class=classname或class=classed”
[mainmenu:title]：显示栏目的名称
[mainmenu:subtitle]：显示栏目副标题
[mainmenu:subremark]：显示栏目描述
[mainmenu:id]：一级栏目的ID
[mainmenu:demo]：一级栏目的描述
[mainmenu:lmtone]：栏目图标一
[mainmenu:lmttwo]：栏目图标二
[mainmenu:lmtbnt]：BANNER图
            ";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>网站语言语种列表标签</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Language list sample. The sub-tags between the opening and closing websitelanguage
            // tags repeat once per language, and zero and one give 0-based and 1-based positions.
            labelname = @"{garlevex:websitelanguage}
            [websitelanguage:name] 语种名称
            [websitelanguage:code] 语种代号
            [websitelanguage:href] 跳转路径
            [websitelanguage:zero] 从0开始的序号
            [websitelanguage:one] 从1开始的序号
            {/garlevex:websitelanguage}
            ";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>主菜单标签及调用（带首页及样式标签）</h1>");
            sb.Append("<div class='dmk'><pre>");
            // The same main menu loop as the earlier sample, but with home, class and checked
            // options on the opening tag. [mainmenu:singlecss] yields the bare class name, while
            // [mainmenu:class] yields it with the class= prefix.
            labelname = @"<ul>
 {garlevex:mainmenu home=首页 class=cssname checked=classed}
 <li class=""[mainmenu:singlecss]"">
  <a href=""[mainmenu:href]"" id=""a[mainmenu:count]"" [mainmenu:class]>
  [mainmenu:title]
  [mainmenu:subtitle]
  [mainmenu:subremark]
  <img src=""[mainmenu:lmtone]"" >
  <img src=""[mainmenu:lmttwo]"" >
  <img src=""[mainmenu:lmtbnt]"" >
 </a>
 </li>
 {/garlevex:mainmenu}
</ul>
[mainmenu:singlecss]:不带“class=”的样式名
[mainmenu:class]：设置普通的样式名 带“class=”
checked=classed：设置当前页或选择成功后的样式名
[mainmenu:href]：设置栏目跳转的地址
[mainmenu:count]：栏目的当前排列ID，从1开始
[mainmenu:class]：显示样式信息，比如“class=classname或class=classed”
[mainmenu:title]：显示栏目的名称
[mainmenu:subtitle]：显示栏目副标题
[mainmenu:subremark]：显示栏目描述
[mainmenu:id]：一级栏目的ID
[mainmenu:demo]：一级栏目的描述
[mainmenu:lmtone]：栏目图标一
[mainmenu:lmttwo]：栏目图标二
[mainmenu:lmtbnt]：BANNER图";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>当前位置面包屑标签及调用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Breadcrumb sample. The line after the closing tag shows a rendered trail, and the
            // three sub-tags choose a linked trail, an unlinked trail, or a trail without the
            // crumb for the current Did.
            labelname = @"
首页
{garlevex:position} 
 >>[position:link]|[position:title]
 [position:nodid]
{/garlevex:position}
首页 >>新闻发布 >>公司新闻 
[position:link]带链接的面包屑导航
[position:title]不带链接的面包屑导航
[position:nodid]不显示Did值所在的面包屑";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>当前路径标题标签及调用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Title path sample. The text inside the loop, here "-", acts as the separator between
            // levels, and without a separator only the current page's title is shown.
            labelname = @"
{garlevex:sitetitle}[sitetitle]-{/garlevex:sitetitle}
根据当前的层及自动生成路径标题
“-”为分隔符及位置，没有分隔符时直接显示当前页的标题或SEO标题
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>列表所有栏目标签</h1>");
            sb.Append("<div class='dmk'><pre>");
            // The column list sample has one template block per level (menuyj, menuej and menusj),
            // each with its own class and checked style tags, so the three levels can be styled
            // separately. The options on the opening tag (single, allmenu, num and menu) are
            // explained in the notes below the closing tag.
            labelname = @"
{garlevex:menulist single allmenu num=n menu=0|id|dyj|dej}
{menuyj}
 {yjclass:class1}{yjchecked:class2}
 <li class=""yj [menulist:singleclass]"" >
  <a href=""[menulist:href]"" alt=""[menulist:demo]"" [menulist:class]>
   [menulist:title]
   [menulist:subtitle]
   [menulist:subremark]
   [menulist:yjcountjsq]
   [menulist:1yjcountjsq]
   <img src=""[menulist:lmtone]"" >
   <img src=""[menulist:lmttwo]"" >
   <img src=""[menulist:lmtbnt]"" >
  </a>
 </li>
{/menuyj}
{menuej}
 {ejclass:class1}{ejchecked:class2}
 <li class=""ej [menulist:singleclass]"">
  <a href=""[menulist:href]"" alt=""[menulist:demo]"" [menulist:class]>
   [menulist:title]
   [menulist:subtitle]
   [menulist:ejcountjsq]
   [menulist:1ejcountjsq]
   [menulist:subremark]
   <img src=""[menulist:lmtone]"" >
   <img src=""[menulist:lmttwo]"" >
   <img src=""[menulist:lmtbnt]"" >
  </a>
 </li>
{/menuej}
{menusj}
 {sjclass:class1}{sjchecked:class2}
 <li class=""sj [menulist:singleclass]"">
  <a href=""[menulist:href]"" alt=""[menulist:demo]"" [menulist:class]>
   [menulist:title]
   [menulist:subtitle]
   [menulist:subremark]
   [menulist:sjcountjsq]
   [menulist:1sjcountjsq]
   <img src=""[menulist:lmtone]"" >
   <img src=""[menulist:lmttwo]"" >
   <img src=""[menulist:lmtbnt]"" >
  </a>
 </li>
{/menusj}
{/garlevex:menulist}
“num=n”表示按默认排序仅显示n条栏目数据，无此项时显示所有。其中“n”为数字型，n为非数字或0时显示所有数据。
“allmenu” 加入开始标签后，显示所有菜单 
“single” 加入开始标签后，只列表单一层面的标签 
“id”为0，从一级栏目开始显示
“id”为一级栏目编号，从二级栏目开始显示
“id”为二级栏目编号，从三级栏目开始显示
[menulist:yjbh]：一级栏目编号
[menulist:ejbh]：二级栏目编号
[menulist:sjbh]：三级栏目编号
{yjclass:class1}：一级栏目未选样式
{yjchecked:class2}：一级栏目选中样式
{ejclass:class1}：二级栏目未选样式
{ejchecked:class2}：二级栏目选中样式
{sjclass:class1}：三级栏目未选样式
{sjchecked:class2}：三级栏目选中样式
[menulist:href]：栏目链接地址
[menulist:class]：栏目相关样式，自带class=""样式名""
[menulist:singleclass]：不带class=的样式，使用灵活
[menulist:title]：栏目名称
[menulist:subtitle]：栏目副标题
[menulist:subremark]：栏目描述
[menulist:demo]：栏目描述
[menulist:lmtone]：栏目图标一
[menulist:lmttwo]：栏目图标二
[menulist:lmtbnt]：BANNER图
[menulist:yjcountjsq]：统计从0开始
[menulist:1yjcountjsq]：统计从1开始
[menulist:ejcountjsq]：统计从0开始
[menulist:1ejcountjsq]：统计从1开始
[menulist:sjcountjsq]：统计从0开始
[menulist:1sjcountjsq]：统计从1开始
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>三级菜单标签及调用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Third-level menu under a given second-level id or the current dej. The class and
            // checked options set the normal and current-item styles, which are swapped in through
            // [thrmenu:class].
            labelname = @"
{garlevex:thrmenu menu=dej|二级编号 class=class checked=classed}
 <a href=""[thrmenu:href]"" [thrmenu:class]>
 [thrmenu:dsj]、[thrmenu:count]、[thrmenu:title]
<img src=""[thrmenu:lmtone]"" >
<img src=""[thrmenu:lmttwo]"" >
<img src=""[thrmenu:lmtbnt]"" >
 </a>
[thrmenu:lmtone]：栏目图标一地址
[thrmenu:lmttwo]：栏目图标二地址
[thrmenu:lmtbnt]：BANNER图地址
{/garlevex:thrmenu}
可以与其它标签组合使用
[thrmenu:title]：栏目名称
[thrmenu:subtitle]：栏目副标题
[thrmenu:subremark]：栏目描述
“class”非当前选项时显示调用样式名
“checked”当前选项时显示调用样式名
“[thrmenu:class]”用于样式名的替换
“[thrmenu:count]”从1开始累加数值
“[thrmenu:dsj]”下属三级菜单的ID
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>系统自带搜索框</h1>");
            sb.Append("<div class='dmk'><pre>");
            // The system search form posts the CallalorGjc keyword to ?action=ok. The
            // custom-template version below differs only by one hidden field.
            labelname = @"
<form action=?action=ok method=""post"">
<input type=""text"" value="""" name=""CallalorGjc"" class=""Wzk"">
<input type=""submit"" value=""搜一下"" name=""CallalorTjk"" class=""Tjk"">
</form>
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>自定义模板搜索框</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Adds a hidden Get field with value 3 to the same form; the heading ties this variant
            // to a custom search template.
            labelname = @"
<form action=?action=ok method=""post"">
<input type=""text"" value="""" name=""CallalorGjc"" class=""Wzk"">
<input type=""submit"" value=""搜一下"" name=""CallalorTjk"" class=""Tjk"">
<input type=""hidden"" value=""3"" name=""Get"" class=""Tjk"">
</form>
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>管理员新闻发布数量统计</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Author count sample. member picks back-office admins (0) or front-end members (1),
            // and num=0 lists every record.
            labelname = @"
{garlevex:adminauthor member=0|1 column=0|dyj|栏目编号 bigclass=dej|栏目编号 smallclass=dsj|栏目编号 num=0|显示条数 sort=排序方式order=排序字段名}
	[adminauthor:user]  管理员名称
	[adminauthor:name]  管理员姓名
	[adminauthor:amount] 发新闻数量
	[adminauthor:href] 管理员空间访问地址
{/garlevex:adminauthor}
member：0=后台管理员，1=前台会员
排序字段与排序方式暂时只支持会员
num=0|显示条数，num值为0时显示所有记录排序
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>取得指定字符串的长度，返回字符串的长度</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Length function sample: the string to measure goes inside the square brackets, and
            // the tag is replaced by its length.
            labelname = @"
取得指定字符串的长度，返回字符串的长度
{garlevex:length[AldaRaString]}
AldaRaString:要计算长度的字符串

";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>从指定字符串中截取指定长度的新字符串</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Left-substring sample. The text and the length are separated by '=', so in the last
            // line the words before '=' are cut to 8 characters.
            labelname = @"
 从指定的字符串中截取指定长度的字符替换
 所有替换的字段串不能不包括有相应的定节符
 {garlevex:leftstr[AldaRaString=AldaRaLength]}
 AldaRaString:要截取长度的字符串
 AldaRaLength:截取的长度
 {garlevex:leftstr[这个就是要截取的字符器，“=”号后在就是要截取的长度=8]}
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>IF条件判断语句：</h1>");
            sb.Append("<div class='dmk'><pre>");
            // If sample: the bracket holds a left operand, one of =, > or <, and a right operand.
            // The notes say > and < compare numbers only, while = also compares text, and either
            // side may itself be a built-in tag.
            labelname = @"
{garlevex:if[LeftContent操作符RightContent]}
  内容1
{else}
  内容2
{/garlevex:if}
“[]”是的=是比较符，可以是“=、>、<”三种操作符，其中“=”可以是数字，也可以是字符型比较，“>、<”只能比较数字型
“[]”中左边LeftContent表示当前判断的左字符，右边RightContent表示当前判断的右字符，其中左右字符都可以是系统内置的标签
“()”内的左右两边为待比较的字符，“操作符”可为“>、<、=”三种符号比较时均以字符的形式进行比较
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>for循环标签：</h1>");
            sb.Append("<div class='dmk'><pre>");
            // For loop sample with start, end, step, an optional ++ or -- and an optional once
            // flag. For example, start=0 end=10 step=2 counts up by 2, and with -- the end value
            // must be below start.
            labelname = @"
{garlevex:for start=0 end=10 step=2 操作标识符 once}
 [for:indexzero]：从0开始的索引号
 [for:indexone]：从1开始的索引号
 [for:value]：每运行一次得到的值
{/garlevex:for}
str:开始数字
end：结束数字
step:操作步长，为空时默认步长为1
once:加入时进入循环条件不满足时运行一次，不加入条件不满足时不运行
操作标识符：++（增加）或--（减少） 标签内不包含时默认为“++(增加)”，增加时end要大于start，减少时end是小于start,step是表示每循环一次增加或减少的数字
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>给定固定的Tag标签列表</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Tag list built from fixed keywords given inside the square brackets and separated by
            // '|' or ','. Each keyword becomes one loop pass with a 0-based and a 1-based index.
            labelname = @"
            {garlevex:taglist tags=[关键词1|关键词2]}
             <A title='[taglist:title]' href='[taglist:link]'>[taglist:zero]|[taglist:one]、[taglist:title]</A>
            {/garlevex:taglist}
            [关键词1|关键词2]：tag集，多个TAG用“,”或“|”分隔，TAG要放在“[]”中
            [taglist:title]：tag名称
            [taglist:link]：tag的链接
            [taglist:zero]：从0开始，TAG的索引号
            [taglist:one]：从1开始，TAG的索引号
            ";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>从Tags内容表中取Tag并进行跳转系列标签</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Tag list read from the tags table instead. code chooses the source group (0, 1, 2, 9
            // or a category code), initial filters by first letter, and order picks one of three
            // sort columns, with desc as the default direction.
            labelname = @"
            {garlevex:taglist code=(Tags代号|0|1|2|9) initial=拼音首字母 num=数字  sort=desc|asc order=CallalorSxsj|CallalorDjzs|CallalorSszs }
            <A title='[taglist:title]' href='[taglist:link]'>[taglist:zero]|[taglist:one]、[taglist:title]</A>
            {/garlevex:taglist}
            [关键词1|关键词2]：tag集，多个TAG用“,”或“|”分隔，TAG要放在“[]”中
            [taglist:title]：tag名称
            [taglist:link]：tag的链接
            [taglist:zero]：从0开始，TAG的索引号
            [taglist:one]：从1开始，TAG的索引号
            [taglist:sxsj]：Tags添加时间
            [taglist:djzs]：Tags点击次数
            [taglist:sszs]：Tags搜索次数
            order的排序字段包括如下，默认为DonforSszs
            CallalorSxsj：上线时间
            CallalorDjzs：点击次数
            CallalorSszs：搜索次数
            sort的排序方法包括Desc 与 Asc ，默认为Desc
            sort的排序方法包括Desc 与 Asc ，默认为Desc
            code在无值是是所有的词，有值时说明如下：
              0：所有搜索抓取的词
              1：所有手动录入的普通词
              2：所有手动录入的内链词
              9：所有手动录入的词包括普通词与内链词
              其它(代号)：是指Tags分类表中“分类CODE”的的值，为NULL时所有标签
            initial是指该关键词的拼音首字母，非字符用_代替
            ";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>内容页关键词跳转到搜索模板列表</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Keyword sample for content pages: each keyword of the current item becomes a link to
            // the search template.
            labelname = @"
            {garlevex:keyword}
            <A title=""[keyword:title]"" href=""[keyword:href]"">[keyword:title]</A>
            {/garlevex:keyword}
            ";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>内容页关键词指定条数文章标题列表</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Keyword record sample that lists num articles sharing the current item's keywords.
            // The list can be narrowed by column, class and flags such as donforgd and photonews,
            // and it is sorted by sort and order.
            labelname = @"
{garlevex:keyrecord num=10  [keyword=关键] column=栏目编号 bigclass=dej smallclass=dsj random photonews videonews  donforgd donfortj donfortt sort=desc order=donforid }
	[record:donformc]   标题
	[record:donfortp]   图片
	[record:donforgjc]  关键词
	[record:donforzy]   摘要描述
	[record:donforzz]   发布作者
	[record:donforyh]   添加用户
	[record:donforsj]   发布时间
	[record:outsjyyr]   发布日期（年-月-日）
	[record:donforyn]   是否审核
	[record:donforly]   来源
	[record:donforshr]  审核人
	[record:donforlr]   详细内容
	[record:donforwz]   外链网址
	[record:donforgd]   固顶
	[record:donfortj]   推荐
	[record:donforxbt]  小标题
	[record:donfordjs]  查看次数
	[record:donforid]  编号
	[record:link]  文章查看链接
	[record:jsq] 计数器序号
{/garlevex:keyrecord}
num：记录展示的条数 
keyword=关键词：表示数据当前栏目下指定关键词的文章列表[可选关键词]，指定的多个关键词用半角逗号“,”分隔
bigclass=7|dej 显示指定二级分类ID号或根据参数传递值来动态获取分类号
smallclass=7|dsj 显示三级栏目ID号或根据参数传递值来动态获取分类号
donforgd“{}”出现此标签表示增加固顶条件过虑
donfortj“{}”出现此标签表示增加推荐条件过虑
donfortt“{}”出现此标签表示增加头条条件过虑
photonews“{}”中出现此标签表示仅显示带图片的新闻（上传了主图的）
random“{}”中出现此标签表示随机获取指定栏目中指定数据的信息列表
videonews“{}”中出现此标签表示仅显示带视频的新闻
num 显示数量
sort=desc|asc 表示：by只取两个值，desc或asc，任取其一
order 的取值为以上“[content:”与“]”中间的值，如果是以编号进行排序则请录入“order=donforid”
当bigclass与smallclass同时不在标签中表示列表的是所有站内文章数据

";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            // BeltedorPubPublicPageList returns HTML that is already encoded, so it is appended
            // directly. Running it through HtmlEncode again would show entity codes instead of the
            // tags.
            sb.Append(BeltedorPubPublicPageList());

            // Closes the outer 'xsk' div opened at the start of the page.
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Help page for a first-level channel. The current Dyj request value is read once and
        /// written into every sample, so a visitor on channel 7 sees ready-to-copy tags such as
        /// [bigtitle:7].
        /// </summary>
        public string TyLabelYj()
        {
            StringBuilder sb = new StringBuilder();
            string labelname = "";
            // The raw request string is joined into the samples before HtmlEncode runs, so any
            // markup it contains is escaped along with the sample.
            string jpbh = AldaRaFun.AldaRaRequest("Dyj", 0);
            // Unlike TyLabel, this page starts with no push-tag block and ends without the shared
            // pagination sample.
            sb.Append("<div class='xsk'>");
            sb.Append("<h1>频道页标签</h1>");
            sb.Append("<div class='dmk'><pre>");
            labelname = @"
[bigtitle:" + jpbh + @"] 一级栏目标题
[bigsubtitle:" + jpbh + @"] 一级栏目副标题
[biglink:" + jpbh + @"] 一级栏目链接
[bigCount:" + jpbh + @"]当前一级栏目下的二级栏目数量
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>一级栏目下二级栏目列表</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Second-level list sample for the current channel. Only the ejclass and ejchecked
            // style tags appear, matching the level directly below the channel.
            labelname = @"
{garlevex:menulist}
 {ejclass:class1}{ejchecked:class2}
<A title=""[menulist:title]"" href=""[menulist:href]"" alt=""[menulist:demo]"" [menulist:class] class=""[menulist:singleclass]"" >
 [menulist:title]
 [menulist:subtitle]
 [menulist:subremark]
</A>
{/garlevex:menulist}
[menulist:ejcountjsq]：统计从0开始
[menulist:1ejcountjsq]：统计从1开始
[menulist:ejbh]：二级栏目编号
[menulist:href]：栏目链接地址
[menulist:class]：栏目相关样式
[menulist:title]：栏目名称
[menulist:subtitle]：栏目副标题
[menulist:subremark]：栏目描述
[menulist:demo]：栏目描述
<img src='[menulist:lmtone]' />
<img src='[menulist:lmttwo]' />
<img src='[menulist:lmtbnt]' />
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>列表所有二级栏目及栏目下文章</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Nested sample: an inner cataloglist loop inside webcatalog. [hdhcatalog:cataid] is
            // the id of each child column, and the inner loop lists num articles from that child.
            labelname = @"
{garlevex:webcatalog}
[hdhcatalog:cataid]  
 <A title=""[hdhcatalog:title]"" href=""[hdhcatalog:href]"">
  [hdhcatalog:title]
 </A>
 {garlevex:cataloglist photonews videonews num=10}
  [cataloglist:donformc]   标题
  [cataloglist:donfortp]   图片
  [cataloglist:donforgjc]  关键词
  [cataloglist:donforzy]   摘要描述
  [cataloglist:donforzz]   发布作者
  [cataloglist:donforyh]   添加用户
  [cataloglist:donforsj]   发布时间
  [cataloglist:outsjyyr]   发布日期（年-月-日）
  [cataloglist:outsjyear]   发布日期-年
  [cataloglist:outsjmonth]   发布日期-月
  [cataloglist:outsjday]   发布日期-日
  [cataloglist:donforyn]   是否审核
  [cataloglist:donforly]   来源
  [cataloglist:donforshr]  审核人
  [cataloglist:donforlr]   详细内容
  [cataloglist:donforwz]   外链网址
  [cataloglist:donforgd]   固顶
  [cataloglist:donfortj]   推荐
  [cataloglist:donforxbt]  小标题
  [cataloglist:donfordjs]  查看次数
  [cataloglist:donforid]  编号
  [cataloglist:link]  文章查看链接
  [cataloglist:outkjlb]  作者空间网址
  [cataloglist:jsq] 计数器序号
 {/garlevex:cataloglist}
{/garlevex:webcatalog}
[hdhcatalog:cataid] ：当前网站栏目的下级栏目ID 替换当前栏目的下级栏目标签，
即当前为1级频道时，值为2级频道ID，
当前为2级或3级频道时，值为3级频道ID
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            // Closes the 'xsk' wrapper so the page is returned as one balanced fragment.
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Second-level page. It reads Dyj and Dej from the request and writes two sections that
        /// both use the big* tag names, one with the first-level id and one with the second-level
        /// id. For example, Dyj=2 and Dej=9 produce [bigtitle:2] and [bigtitle:9].
        /// </summary>
        public string TyLabelEj()
        {
            StringBuilder sb = new StringBuilder();
            string labelname = "";
            string jpbh = AldaRaFun.AldaRaRequest("Dyj", 0);
            // Read the same way as Dyj; whatever AldaRaRequest returns is written into the sample
            // text as is.
            string ejbh = AldaRaFun.AldaRaRequest("Dej", 0);

            sb.Append("<div class='xsk'>");
            sb.Append("<h1>一级栏目标签</h1>");
            sb.Append("<div class='dmk'><pre>");
            labelname = @"
[bigtitle:" + jpbh + @"] 一级栏目标题
[bigsubtitle:" + jpbh + @"] 一级栏目副标题
[biglink:" + jpbh + @"] 一级栏目链接
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>二级栏目标签</h1>");
            sb.Append("<div class='dmk'><pre>");
            labelname = @"
[bigtitle:" + ejbh + @"] 二级栏目标题
[bigsubtitle:" + ejbh + @"] 二级栏目副标题
[biglink:" + ejbh + @"] 二级栏目链接
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Third-level page. The first two sections match TyLabelEj, and the third uses the small*
        /// tag names with the Dsj request value, for example [smalltitle:15] when Dsj is 15.
        /// </summary>
        public string TyLabelSj()
        {
            StringBuilder sb = new StringBuilder();
            string labelname = "";
            string jpbh = AldaRaFun.AldaRaRequest("Dyj", 0);
            string ejbh = AldaRaFun.AldaRaRequest("Dej", 0);
            string sjbh = AldaRaFun.AldaRaRequest("Dsj", 0);
            sb.Append("<div class='xsk'>");
            sb.Append("<h1>一级栏目标签</h1>");
            sb.Append("<div class='dmk'><pre>");
            labelname = @"
[bigtitle:" + jpbh + @"] 一级栏目标题
[bigsubtitle:" + jpbh + @"] 一级栏目副标题
[biglink:" + jpbh + @"] 一级栏目链接
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>二级栏目标签</h1>");
            sb.Append("<div class='dmk'><pre>");
            labelname = @"
[bigtitle:" + ejbh + @"] 二级栏目标题
[bigsubtitle:" + ejbh + @"] 二级栏目副标题
[biglink:" + ejbh + @"] 二级栏目链接
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>三级栏目标签</h1>");
            sb.Append("<div class='dmk'><pre>");
            labelname = @"
[smalltitle:" + sjbh + @"] 三级栏目标题
[smallsubtitle:" + sjbh + @"] 三级栏目副标题
[smalllink:" + sjbh + @"] 三级栏目链接
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Picks the help content for one column's module type, read from the CallalorMs field of
        /// that column. Nothing is produced when both Dyj and Dej are zero or not numeric, or when
        /// the type is not one of the listed cases.
        /// </summary>
        public string TyLabelModel(string Dyj, string Dej, string Dsj = "0")
        {
            // The builder stays empty when the guard below fails or the module type matches no
            // case, and the method then returns an empty string.
            StringBuilder sb = new StringBuilder();
            string labelname = "";
            // Holds the module type read from the column row; this value drives the switch.
            string yzlb = "";
            string sql = "";
            // AldaRaGetNum turns both inputs into numbers before they are used in SQL. For
            // example, Dyj "3" with Dej "0" passes this check, while "0" and "abc" do not.
            if (AldaRaFun.AldaRaGetNum(Dej) > 0 || AldaRaFun.AldaRaGetNum(Dyj) > 0)
            {
                // Only the exact string "0" selects the first-level row. A non-numeric Dej such as
                // "x" goes to the else branch, which looks up the id returned by
                // AldaRaGetNum("x").
                if (Dej.Equals("0"))
                {
                    // The table name is built from the AllVar.SjkQz() prefix. With Dej equal to
                    // "0", the first-level column's row is read, and its CallalorMs value decides
                    // the module.
                    sql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + AldaRaFun.AldaRaGetNum(Dyj);
                }
                else
                {
                    // When a second-level column is in view, its own row is read instead, so a
                    // second-level column can carry a different module type from its parent.
                    sql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + AldaRaFun.AldaRaGetNum(Dej);
                }
                // GetFieldValue returns the CallalorMs field of the row found. The switch compares
                // it with exact, case-sensitive string cases, so a value such as "News", or one
                // with extra spaces, lands in default and nothing is written.
                yzlb = AldaRaData.GetFieldValue(sql, "CallalorMs");
                switch (yzlb)
                {
                    // Single-page module: a display sample plus the shared comment, media and
                    // pagination helpers from BeltedorDisplayPublic, with no list sample.
                    case "page":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>单页内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The bracket of optional parameters is printed only when Dej is numeric
                        // and above 0; for Dej "0" the sample opens as plain {garlevex:display}.
                        // BeltedorPubDisplay's shared fields are spliced in before the closing
                        // tag, so they are encoded together with the rest.
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display" + (AldaRaFun.AldaRaGetNum(Dej) > 0 ? @"[column=dyj bigclass=dej smallclass=dsj content=did]" : "") + @"}
	[display:donformc]   标题
	[display:donfortp]   图片
	[display:donforgjc]  关键词
	[display:donforzy]   摘要描述
	[display:donforxbt]  小标题
 	[display:donforhjxx]   获奖信息
 	[display:callalor1000]   概要说明
	[display:donforlr]  详细内容
	[displaytext:donforlr]纯文本详细内容
	[display:donforurl]  外链网址
	[display:donforwz]   位置坐标
	[display:donfordz]   详细地址
	[display:donfordjs]  查看次数
	[display:donforzro]   备用字段0
	[display:donforone]   备用字段1
	[display:donfortwo]   备用字段2
	[display:donforthr]   备用字段3
	[display:donforfor]   备用字段4
	[display:donforfiv]   备用字段5
	[display:donforsix]   备用字段6
	[display:donforsev]   备用字段7
	[display:donforeig]   备用字段8
	[display:donfornin]   备用字段9
	[display:donforten]   备用字段10

    " + BeltedorPubDisplay() + @"
{/garlevex:display}
“[]”内的内容是可选项，值说明如下：
column是一级栏目编号，值可以是一级栏目的指定ID号，值也可以为dyj时表示为动态一级栏目ID号
bigclass是二级栏目编号，值可以是二级栏目的指定ID号，值也可以为dej时表示为动态二级栏目ID号smallclass是三栏目编号，值可以是三级栏目的指定ID号，值也可以为dsj时表示为动态三级栏目ID号
content是文章内容的编号，值可以是文章的指定ID号，值也可以为did时表示为动态文章ID号。
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        // BeltedorDisplayPublic returns encoded HTML and is appended after the pre
                        // block closes, so its headings render as real headings inside this 'xsk'
                        // wrapper.
                        sb.Append(BeltedorDisplayPublic());
                        sb.Append("</div>");
                        break;
                    // News module: a list sample wrapped by BeltedorPubContentTopBom, a display
                    // sample, the pagination sample for the same column ids, and then
                    // BeltedorDisplayPublic.
                    case "news":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The field list starts with a line break, so once wrapped, the first
                        // field begins on the line after the opening content tag.
                        labelname = @"
 [content:donformc]   标题
 [content:donfortp]   图片
 [content:donforgjc]  关键词
 [content:donforxbt]  小标题
 [content:donforzy]   摘要描述
 [content:donforzz]   发布作者
 [content:donforyh]   添加用户
 [content:donforsj]   发布时间
 [content:donforyn]   是否审核
 [content:donforly]   来源
 [content:donforshr]  审核人
 [content:donforhjxx]   获奖信息
 [content:callalor1000]   概要说明
 [content:donforlr]   详细内容
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforplsl]  评论条数
";
                        // The shared list fields are appended before the text is wrapped, so they
                        // end up inside the {garlevex:content} block built by
                        // BeltedorPubContentTopBom.
                        labelname = labelname + BeltedorPubContent();
                        // BeltedorPubContentTopBom returns its own unencoded string, so encoding
                        // has to come after this wrapping step; encoding earlier would leave the
                        // wrapper tags raw.
                        labelname = BeltedorPubContentTopBom(Dyj, Dej, Dsj, labelname);
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // Display sample for the detail page. Here the optional parameter bracket
                        // is printed whatever the value of Dej.
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   标题
 [display:donforxbt]  小标题
 [display:donfortp]   图片
 [display:donfordjs]  查看次数
 [display:donforgjc]  关键词
 [display:donforzy]   摘要描述
 [display:donforzz]   发布作者
 [display:donforyh]   添加用户
 [display:donforsj]   发布时间
 [display:outsjyyr]   发布时间(年-月-日)
 [display:donforyn]   是否审核
 [display:donforly]   来源
 [display:donforshr]  审核人
 [display:donforhjxx]   获奖信息
 [display:callalor1000]   概要说明
 [display:donforlr]   详细内容
 [displaytext:donforlr]纯文本详细内容
 [display:donforplsl]  评论条数
";
                        // The shared display fields must be added before the closing tag on the
                        // next line. Swapping the two lines would leave the shared fields outside
                        // the display block in the sample.
                        labelname = labelname + BeltedorPubDisplay();
                        labelname = labelname + "{/garlevex:display}";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        // Uses the same Dyj, Dej and Dsj as the list tag, so the pagination tag's
                        // column, bigclass and smallclass match it. The notes in that sample say
                        // the two tags' parameters must agree for paging to work.
                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        sb.Append(BeltedorDisplayPublic());
                        sb.Append("</div>");
                        break;
                    // Product module: list and display samples as in news, then pagination, cart
                    // and buy forms, an AJAX cart URL and a multi-spec condition sample, and
                    // finally BeltedorDisplayPublic.
                    case "product":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The product list adds price, stock, item number, address and column-name
                        // fields on top of the shared fields appended below.
                        labelname = @"
[content:donformc] 产品名称
[content:donforxbt]  产品型号
[content:donfortp]  产品主图
[content:donforgjc]  关键词
[content:donforzy]   摘要描述
[content:donforzz]   产品添加人姓名
[content:donforyh]   添加用户
[content:donforsj]   发布时间
[content:donforyn]   是否审核
[content:donforly]   来源
[content:donforshr]  审核人
[content:donforhjxx]   获奖信息
[content:callalor1000]   概要说明
[content:donforlr]   详细内容
[content:donforybj]  市场价
[content:donforyhj]  优惠价，与支付直接挂钩
[content:donforsphh] 商品货号
[content:donfordz] 详细地址
[content:donforwz] 位置坐标
[content:donforbjdw] 报价单位
[content:donforkcsl] 库存数量
[content:donforzz] 产品添加人
[content:donforgd]   固顶
[content:donfortj]   推荐
[content:donforxbt]  小标题
[content:donforplsl]  评论条数
[content:outtopmc]  一级栏目名称
[content:outtopurl] 一级栏目网址
[content:outdlbmc]  二级目名称
[content:outdlburl]  二级栏目URL
[content:outxlbmc]  三极栏目名称
[content:outxlburl]  三级栏目URL
[content:outwzid]  编号
[content:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）
[content:outcountjsq]  计数器（同一页面内计数器、由系统自动生成）
";
                        labelname = labelname + BeltedorPubContent();
                        labelname = BeltedorPubContentTopBom(Dyj, Dej, Dsj, labelname);
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   标题
 [display:donforxbt]  产品型号
 [display:donfortp]   图片
 [display:donforgjc]  关键词
 [display:donfordjs]  查看次数
 [display:donforzy]   摘要描述
 [display:donforzz]   产品添加人
 [display:donforyh]   添加用户
 [display:donforsj]   发布时间
 [display:donforyn]   是否审核
 [display:donforly]   来源
 [display:donforshr]  审核人
 [display:donforhjxx]   获奖信息
 [display:callalor1000]   概要说明
 [display:donforlr]   详细内容
 [displaytext:donforlr]纯文本详细内容
 [display:donforybj]  市场价
 [display:donforyhj]  优惠价
 [display:donfordjs]  查看次数
 [display:donforplsl]  评论条数
 [display:donforkcsl] 库存数量
 [display:donforsphh] 商品货号
 [display:gwcurl]  加入的购物车链接（这是文章的指向链接由系统自动生成）
 [display:buyurl]  直接下单链接（这是文章的指向链接由系统自动生成）
";
                        labelname = labelname + BeltedorPubDisplay();
                        labelname = labelname + "{/garlevex:display}";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        // In this module the pagination sample comes before the forms, and
                        // BeltedorDisplayPublic comes last.
                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        sb.Append("<h1>加入购物车表单</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The cart form posts to the index link with Get=1, CallalorDo=gwcok, the
                        // quantity in CallalorSl and the current item in Did. The buy form below
                        // differs only in CallalorDo=buyok and its button text.
                        labelname = @"
<form action=""{garlevex:indexlink}"" method=""post"" name=""gwcform"">
数量:
<input type=""text"" name=""CallalorSl"" value=""1"" />
<input type=""submit"" value=""加入购物车"" />
<input type=""hidden"" name=""Get"" value=""1"">
<input type=""hidden"" name=""CallalorDo"" value=""gwcok"">
<input type=""hidden"" name=""Did"" value=""{garlevex:did}"" >
<input type=""hidden"" name=""PcSj"" value=""s"">
</form>
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>加入购物车AJAX参数</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // Query-string form of the same cart request. The notes say only
                        // CallalorSl needs to change, and that the reply gives the total number of
                        // items in the user's cart.
                        labelname = @"
{garlevex:indexlink}?Get=1&CallalorDo=gwcok&Did={garlevex:did}&DAjAx=""ok""&CallalorSl=1 
以上地址只需要对“CallalorSl”值进行改变即可 
以上地址可根据实际需要直接提交或通过AJAX调用提交到购物车
处理完后显示该用户购物车产品的总数 
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>直接购买产品表单</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
<form action=""{garlevex:indexlink}"" method=""post"" name=""buyform"">
数量:
<input type=""text"" name=""CallalorSl"" value=""1"" />
<input type=""submit"" value=""直接购买"" />
<input type=""hidden"" name=""Get"" value=""1"">
<input type=""hidden"" name=""CallalorDo"" value=""buyok"">
<input type=""hidden"" name=""Did"" value=""{garlevex:did}"" >
<input type=""hidden"" name=""PcSj"" value=""s"">
</form>
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>特定状态是否存在比如多规格判断语句：</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // Fixed-if sample: goodsnorms is a reserved left operand that tests
                        // whether a product has multiple specs, with did or an explicit product id
                        // on the right.
                        labelname = @"
{garlevex:fixedif [goodsnorms|要比较的字符=did|明确的产品编号]}
返回满足条件的
{garlevex:fixedelse}
返回不满足条件的
{/garlevex:fixedif}
带指定条件的解析，特定的IF条件解析{garlevex:mainmenu[\D|\d]
“goodsnorms”是关键词，表示判断是否存在多规格，不能用作其它的字符比较
[goodsnorms=did|明确的产品编号] 表示产品是否存在多规格
“[]”是的=是比较符，可以是“=、>、<”三种操作符，其中“=”可以是数字，也可以是字符型比较，“>、<”只能比较数字型
“[]”中左边为“goodsnorms”表示判断当前产品是否存在多规格的配置判断
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append(BeltedorDisplayPublic());
                        sb.Append("</div>");
                        break;
                    // Message module: hand-written list and pagination tags and a post form, with
                    // no display sample and no BeltedorDisplayPublic.
                    case "message":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>留言模块指定列表调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The message list tag is written by hand instead of through
                        // BeltedorPubContentTopBom, so its parameters differ from the other
                        // modules, with no smallclass, random or search.
                        labelname = "\r\n{garlevex:content boolinterval=1 column=" + Dyj + "|dyj bigclass=" + Dej + "|dej num=4  records=指定的记录数 pageno sort=asc|desc order=字段1|字段2}\r\n" + @" [content:donformc]   留言主题
 [content:donforgjc]  公司名称
 [content:donforzz]   联系人
 [content:donforshr]  联系电话
 [content:donforxzdz]  联系电话
 [content:donforly]   电子邮件
 [content:donforlr]   留言内容
 [content:donforwz]   留言IP地址
 [content:donforzy]   留言回复
 [content:donforsj]   留言时间
 [content:donforjssj]   回复时间
 [content:donforyh]   添加用户
 [content:outtopmc]  一级栏目名称
 [content:outtopurl] 一级栏目网址
 [content:outdlbmc]  二级目名称
 [content:outdlburl]  二级栏目URL
 [content:outwzid]  编号
 [content:outcountjsq]  计数器（同一页面内计数器、由系统自动生成）
{/garlevex:content}
bigclass=7|dej 显示指定二级分类ID号或根据参数传递值来动态获取分类号
pageno“{}”出现此标签表示有分页功能，无此标签表示无分页功能num 显示数量，不带分页标识时从最新发布的500条数据中进行排列操作，以节省数据库资源
sort=desc|asc 表示：by只取两个值，desc或asc，任取其一
order 的取值为以上“[content:”与“]”中间的值，如果是以编号进行排序则请录入“order=donforid”
records=指定的记录数 是设置参与分页时所取的最大记录数 可以与分页标签共用，非必须，不填写或为0是表示全部
boolinterval：循环时的逻辑间隔，无此参数时控制值为1，用于控制[content:truefalse]的值，
    比如{garlevex:content}标签首次循环时[content:truefalse]地值为0，当控制值为1时
    [content:truefalse]第二次循环的结果是1，如果控制值为2时，则[content:truefalse]
    要运行到第3次时才改变值为1。
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>留言模块分页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The pagination tag repeats the column and bigclass values of the list
                        // tag above, so both render with the same Dyj and Dej.
                        labelname = "\r\n{garlevex:pageno column=" + Dyj + "|dyj bigclass=" + Dej + "|dej num=4 records=指定的记录数 pageno  sort=asc|desc order=字段1|字段2}\r\n" + @"
 <a href=""[page:first]"">首页</a>
 <a href=""[page:front]"">前一页</a>
 {pagenum:5}
  {class:class1}{checked:class2}
  <a href=""[page:url]"" [class]>[page:num]</a>
 {/pagenum}
 <a href=""[page:next]"">后一页</a>
 <a href=""[page:last]"">尾页</a>
<a>记录总数：[page:recordcount]</a>
<a>分页总数：[page:pagecount]</a>
<a>当前页：[page:pagenow]</a>
{/garlevex:pageno}
本标签分页与内容列表标签配合使用，其功能是用来对列表页的记录进行翻页处理
其中“ sort=asc|desc order=字段1|字段2 num=10”的值须与列表标签保持一致方可正确分页
{class:class1}{checked:class2}：此处必填，如果不设置请在class1与class2的值处留空
records=指定的记录数 是设置参与分页时所取的最大记录数 可以与列表标签共用，不填写或为0是表示全部
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>留言录入表单</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The form action comes from BeltedorGetFun.GetDefaultFile(). Hidden
                        // fields carry the column ids as tags, Get=1 and CallalorDo=lyok, and
                        // SendEmailYn=1 asks for a mail when that feature exists.
                        labelname = "\r\n<form action=\"" + BeltedorGetFun.GetDefaultFile() + @"" + "\" method=\"post\" >\r\n 留言主题：<input type=text name=\"CallalorMc\" value=\"\"><br>\r\n 公司名称：<input type=text name=\"CallalorGjc\" value=\"\"><br>\r\n 联系人：<input type=text name=\"CallalorZz\" value=\"\"><br>\r\n 联系电话：<input type=text name=\"CallalorShr\" value=\"\"><br>\r\n 联系地址：<input type=text name=\"CallalorXzDz\" value=\"\"><br>\r\n 电子邮件：<input type=text name=\"CallalorLy\" value=\"\"><br>\r\n 详细内容：<br>" + "<textarea name=\"CallalorLr\" style=\"width:400px;height:150px;\"></textarea><br>" + "\r\n <input type=\"submit\" value=\"提交\">\r\n <input type=\"hidden\" value=\"{garlevex:dyj}\" name=\"Dyj\">\r\n <input type=\"hidden\" value=\"{garlevex:dej}\" name=\"Dej\">\r\n <input type=\"hidden\" value=\"1\" name=\"Get\">\r\n <input type=\"hidden\" value=\"1\" name=\"SendEmailYn\">(拥有邮件功能时值为1即可发邮件给邮件接收人)\r\n <input type=\"hidden\" value=\"lyok\" name=\"CallalorDo\">\r\n</form>\r\n";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");

                        sb.Append("</div>");
                        break;
                    // Custom form module: a self-closing display sample and a lookup box. It uses
                    // neither BeltedorPubDisplay nor the pagination sample.
                    case "form":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>自定义表单调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   标题
 [display:donforgjc]  关键词
 [display:donforzy]   摘要描述
 [display:donforhjxx]   获奖信息
 [display:callalor1000]   概要说明
 [display:donforlr]  详细内容
 [displaytext:donforlr]纯文本详细内容
 [display:donfordjs]  查看次数
 [display:outtopmc]  一级栏目名称
 [display:outtopurl] 一级栏目网址
 [display:outdlbmc]  二级目名称
 [display:outdlburl]  二级栏目URL
 [display:outxlbmc]  三极栏目名称
 [display:outxlburl]  三级栏目URL
 [display:outwzid]  编号
 [display:outlink]  本文内容链接（这是文章的指向链接由系统自动生成）
 [display:outculsum]  JS统计文章查看次数并显示次数
{/garlevex:display}
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>表单处理结果查询</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The lookup script rejects codes whose length is not 16. Otherwise it
                        // posts the code and column ids with CallalorDo=formok and
                        // BeltedorDo=cxjg, and splits the reply on '|' into a title and a body.
                        labelname = @"
 <div class=""YsqgK"">
  <div class=""xxbt"">请输入16位查询编码</div>
  <input type=""hidden"" id=""dyj"" value=""{garlevex:dyj}"" />
  <input type=""hidden"" id=""dej"" value=""{garlevex:dej}"" />
  <div class=""xxsrk""><input type=""text"" value="""" name=""CallalorGjc"" class=""srk"" placeholder=""请输入16位查询编码"" id=""cxddh""></div>
  <div class=""xxsrk""><input type=""button"" value=""查询"" class=""tjk"" onclick=""getcxbd()""></div>
  <div class=""cxjg""><div class=""jgxs"">
   <b id=""cxjgbt""></b><span id=""cxjglr""></span>
  </div></div>
 </div>
 <script language=""javascript"">
  function getcxbd(){
	var CallalorGjc=$(""#cxddh"").val();
	var Dyj=$(""#dyj"").val();
	var Dej=$(""#dej"").val();
	if(CallalorGjc.length!=16){
		alert(""查询编码为16位！"");
	}else{
	 $.post(""{garlevex:siteml}/" + BeltedorModel.BeltedorGetFun.GetDefaultFile() + @""",
     {
	  CallalorGjc:CallalorGjc,
	  Dyj:Dyj,
	  Dej:Dej,
	  BeltedorDo:""cxjg"",
	  CallalorDo:""formok"",
	  Get:""1""
     },
     function(data,status){
		var Str=data;
		var strs= new Array(); 
		strs=Str.split(""|"")
		var a=strs[0];
		var b=strs[1];
		$(""#cxjgbt"").text(a);
		$(""#cxjglr"").text(b);
     });
	}
}
 </script>
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");

                        sb.Append("</div>");
                        break;
                    // Recruitment module: list, display and pagination samples, then a résumé
                    // form. The wrapper closes without BeltedorDisplayPublic.
                    case "recruit":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
[content:donfortp]   封面图
[content:donformc]   招聘职位
[content:donforzz]  发布人
[content:donforlxr]   联系人
[content:donforlxdh]   联系电话
[content:donforlr]   招聘要求
[content:donforybj]   薪资待遇
[content:donforhjxx]   获奖信息
[content:callalor1000]   专业要求
[content:donforsl]   招聘人数
[content:donforsphh]   学历要求
[content:donforxbt]   面试地址
[content:donfordz]   工作地点
[content:donforwz]   位置坐标（腾讯地图坐标）";
                        // The shared list fields pass through Replace before wrapping. Replace
                        // swaps every exact occurrence, so in this module the third-level URL
                        // label reads as a department URL.
                        labelname = labelname + BeltedorPubContent().Replace("三级目名称", "部门名称").Replace("三级栏目URL", "部门URL");
                        labelname = BeltedorPubContentTopBom(Dyj, Dej, Dsj, labelname);
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>招聘内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
	[display:donfortp]   封面图
	[display:donformc]   招聘职位
	[display:donforzz]  联系人
	[display:donforzy]   联系电话
	[display:donforybj]   薪资待遇
	[display:donforsl]   招聘人数
	[display:donforsphh]   学历要求
	[display:donforxbt]   面试地址
	[display:donfordz]   工作地点
	[display:donforwz]   位置坐标（腾讯地图坐标）
	[display:donforhjxx]   获奖信息
	[display:callalor1000]   专业要求
	[display:donforlr]   招聘内容
	[displaytext:donforlr]纯文本招聘内容
	[display:donfordjs]  查看次数
	[display:donforwz]   外链网址
	[display:donforzro]   薪资待遇
	[display:donforone]   专业要求
	[display:donfortwo]   招聘人数
	[display:donforthr]   学历要求
";
                        labelname = labelname + BeltedorPubDisplay();
                        labelname = labelname + "{/garlevex:display}";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        sb.Append("<h1>应聘简历收集提交表单：</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // Résumé form that posts to default.aspx with CallalorDo=jlok; the column
                        // and content ids go along as hidden tag values.
                        labelname = @"
<form name='hdhcmsform' action='default.aspx' method='post' enctype='multipart/form-data'>
<h3>填写简历</h3>
<h4><font color='red'>*</font>为了便于我们及时与您取得联系，请正确填写以下信息！</h4>
真实姓名：<input type='text' name='CallalorXm'><br>
性    别：<input type='text' name='CallalorXb'><br>
身份证号：<input type='text' name='CallalorZjhm'><br>
联系电话：<input type='text' name='CallalorLxdh'><br>
电子邮箱：<input type='text' name='CallalorDzyx'><br>
毕业学历：<input type='text' name='CallalorByxl'><br>
期望月薪：<input type='text' name='CallalorQwyx'><br>
工作经验：<br><textarea required name='CallalorGzjl' >限200字以内！</textarea><br>
自我介绍：<br><textarea required name='CallalorZwjs' >限200字以内！</textarea>
<input type='submit' class='submit' value='确认提交'><br>
<input type='hidden' value='{garlevex:dyj}' name='Dyj'>
<input type='hidden' value='{garlevex:dej}' name='Dej'>
<input type='hidden' value='{garlevex:dsj}' name='Dsj'>
<input type='hidden' value='{garlevex:did}' name='Did'>
<input type='hidden' value='1' name='Get'>
<input type='hidden' value='jlok' name='CallalorDo'>
</form>
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");

                        sb.Append("</div>");
                        break;
                    // Donation module: a list without the shared fields, a display sample, a
                    // pledge form, pagination and BeltedorDisplayPublic.
                    case "donation":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
 [content:donfortp]   照片
 [content:donformc]   受捐项目或人：
 [content:donforly] 来源
 [content:donforbjdw]   受捐所处区域
 [content:donforsj]   添加时间
 [content:donforzy]   描述摘要
 [content:donforjssj]   捐款截止日期
 [content:donforyhj] 参考资助标准
 [content:donforcsrq]   出生日期
 [content:donforzro] 数据来源
 [content:donforone]  补充资料1
 [content:donfortwo]  补充资料2
 [content:donforthr]  补充资料3
 [content:donforfor]  补充资料4
 [content:donforfiv]  补充资料5
 [content:donforsix]  补充资料6
 [content:donforsev]  补充资料7
 [content:donforeig]  补充资料8
 [content:donfornin]  补充资料9
 [content:donforhjxx]  相关部门鉴定
 [content:callalor1000]   受捐原因或目的
 [content:donforlr] 备注
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforplsl]  评论条数
";
                        // Donation lists do not append BeltedorPubContent, so only the fields
                        // listed above are wrapped.
                        labelname = BeltedorPubContentTopBom(Dyj, Dej, Dsj, labelname);
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>捐款内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The donation display adds the outzkcount and outzksum tags for the
                        // number and total of pledges, then the shared display fields.
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donfortp]   照片
 [display:donforly] 来源
 [display:donformc]   受捐项目或人：
 [display:donforbjdw]   受捐所处区域
 [display:donforzy]   描述摘要
 [display:donforsj]   添加时间
 [display:donforjssj]   捐款截止日期
 [display:callalor1000]   受捐原因或目的
 [display:donforhjxx]  相关部门鉴定
 [display:donforyhj]  参考资助标准
 [display:donforcsrq]   出生日期
 [display:donforzro] 数据来源
 [display:donforone]  补充资料1
 [display:donfortwo]  补充资料2
 [display:donforthr]  补充资料3
 [display:donforfor]  补充资料4
 [display:donforfiv]  补充资料5
 [display:donforsix]  补充资料6
 [display:donforsev]  补充资料7
 [display:donforeig]  补充资料8
 [display:donfornin]  补充资料9
 [display:donforlr] 备注
[displaytext:donforlr]纯文本备注
 [display:outzkcount] 捐款总数
 [display:outzksum] 捐款总金额
";
                        labelname = labelname + BeltedorPubDisplay();
                        labelname = labelname + "{/garlevex:display}";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>提交申请捐款表单</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The amount box is prefilled with the [display:donforyhj] tag, and the
                        // form posts CallalorDo=zkok; the activity module's form uses the same
                        // fields.
                        labelname = @"
<form action=""{garlevex:indexlink}"" method=""post"" name=""buyform"">
<input type=""text"" value=""[display:donforyhj]"" name=""CallalorDj"" style=""width:50px;"" />元:
数量:<input type=""text"" name=""CallalorSl"" value=""1"" />
<input type=""submit"" value=""确认资助"" />
<input type=""hidden"" name=""Get"" value=""1"">
<input type=""hidden"" name=""CallalorDo"" value=""zkok"">
<input type=""hidden"" name=""PcSj"" value=""s"">
<input type=""hidden"" name=""Did"" value=""{garlevex:did}"" >
</form>
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        // Here the pagination sample follows the pledge form, whereas news places
                        // it directly after the display sample.
                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        sb.Append(BeltedorDisplayPublic());
                        sb.Append("</div>");
                        break;
                    // Donated-goods module with the news layout: a list with the shared fields, a
                    // display sample, pagination and BeltedorDisplayPublic.
                    case "donate":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
 [content:donformc]   物品名称
 [content:donfortp]   物品照片
 [content:donforbjdw]   物品数量
 [content:donfordp]   联系人
 [content:donforsphh]   联系方式
 [content:donfordz]   联系地址
 [content:donforzy]   摘要描述
 [content:donforsj]   发布时间
 [content:donforhjxx]   获奖信息
 [content:callalor1000]   概要说明
 [content:donforlr] 物品描述
 [content:donforly] 数据来源
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforplsl]  评论条数
";
                        labelname = labelname + BeltedorPubContent();
                        labelname = BeltedorPubContentTopBom(Dyj, Dej, Dsj, labelname);
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>捐款内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   物品名称
 [display:donfortp]   物品照片
 [display:donforbjdw]   物品数量
 [display:donfordp]   联系人
 [display:donforsphh]   联系方式
 [display:donfordz]   联系地址
 [display:donforzy]   摘要描述
 [display:donforsj]   发布时间
 [display:donforhjxx]   获奖信息
 [display:callalor1000]   概要说明
 [display:donforlr] 物品描述
 [displaytext:donforlr]纯文本物品描述
 [display:donforly] 数据来源
";
                        labelname = labelname + BeltedorPubDisplay();
                        labelname = labelname + "{/garlevex:display}";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        sb.Append(BeltedorDisplayPublic());
                        sb.Append("</div>");
                        break;
                    // Vote module: list and display samples, then a vote form, pagination and
                    // BeltedorDisplayPublic.
                    case "vote":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
 [content:donformc]   标题
 [content:voteitems]  投票专用，过期时显示voteitems显示的文字，不过期时显示为空n
 [content:donfortp]   封面图
 [content:donforgjc]  关键词
 [content:donforzy]   摘要描述
 [content:donforzz]   发布作者
 [content:donforyh]   添加用户
 [content:donforsj]   发布时间
 [content:donforyn]   是否审核
 [content:donforly]   来源
 [content:donforshr]  审核人
 [content:donforhjxx]   获奖信息
 [content:callalor1000]   概要说明
 [content:donforlr]   详细内容
";
                        labelname = labelname + BeltedorPubContent();
                        labelname = BeltedorPubContentTopBom(Dyj, Dej, Dsj, labelname);
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   标题
 [display:donforxbt]  小标题
 [display:donfortp]   图片
 [display:donforgjc]  关键词
 [display:donforzy]   摘要描述
 [display:donforzz]   发布作者
 [display:donforyh]   添加用户
 [display:donforsj]   发布时间
 [display:donforyn]   是否审核
 [display:donforly]   来源
 [display:donforshr]  审核人
 [display:donfordjs]  查看次数
 [display:donforplsl]  评论条数
 [display:donforhjxx]   获奖信息
 [display:callalor1000]   概要说明
 [display:donforlr]   详细内容
 [displaytext:donforlr]纯文本详细内容
";
                        labelname = labelname + BeltedorPubDisplay();
                        labelname = labelname + "{/garlevex:display}";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");


                        sb.Append("<h1>投票内容提交表单</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // Vote form sample. The votelist loop renders each poll item and its
                        // options, with the input type taken from [voteliststate]. The form posts
                        // to GetDefaultFile() with CallalorDo=tpok and the four ids.
                        labelname = @"
<form action=""" + BeltedorGetFun.GetDefaultFile() + @""" method=""post"" >
 {garlevex:votelist donforwz=did|num}
  [voteitemid1]|[voteitemid0]<b>[voteitemname]</b><br>  投票项目名
  {votelist:content}
  <div>
   [votelistid0]|[votelistid1]
   <input type=""[voteliststate]"" value=""[votelistvalue]"" name=""[votelistname]"" />
  [votelistchoice]  根据后台配置显示checkbox或radio
  </div>
  {/votelist:content}
 {/garlevex:votelist}
 <input type=""submit"" value=""我要投票"">
 <input type=""hidden"" value=""{garlevex:dyj}"" name=""Dyj"">
 <input type=""hidden"" value=""{garlevex:dej}"" name=""Dej"">
 <input type=""hidden"" value=""{garlevex:dsj}"" name=""Dsj"">
 <input type=""hidden"" value=""{garlevex:did}"" name=""Did"">
 <input type=""hidden"" value=""1"" name=""Get"">
 <input type=""hidden"" value=""tpok"" name=""CallalorDo"">
</form>
[voteitemid0]投票项目编号 从0开始 
[voteitemid1]投票项目编号 从1开始 
[voteitemname]投票项目名 
[votelistid0]投票选项编号 从0开始 
[votelistid1]投票选项编号 从1开始 
[voteliststate]投票选项属性 
[votelistname]投票选项表单名称
[votelisttitle]投票选项名称
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        sb.Append(BeltedorDisplayPublic());
                        sb.Append("</div>");
                        break;
                    // Mailbox module: a three-step submission wizard with a lookup box, a
                    // hand-written list tag that includes smallclass, a display sample and
                    // pagination.
                    case "mailbox":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>信箱前台提交页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The wizard steps are the divs ldxx1 to ldxx3, and the hidden divs field
                        // holds 3, the number of steps the scripts loop over to hide them. Steps
                        // one and two post DoStep 1 or 2 with CallalorDo=ldxx. Each reply 'a|b|c'
                        // gives the step to show in a and a message in b; after step two, c is
                        // copied into step three's hidden CallalorWz. Step three is a normal
                        // multipart post with DoStep=3, and the lookup box posts DoStep=cxjg.
                        labelname = @"
<input type=""hidden"" id=""dyj"" value=""{garlevex:dyj}"" />
<input type=""hidden"" id=""dej"" value=""{garlevex:dej}"" />
<input type=""hidden"" id=""divs"" value=""3"" />
<div class=""LdxxC"">
 <div class=""xxbt"">请输入16位查询编码</div>
 <div class=""xxsrk""><input type=""text"" value="""" name=""CallalorGjc"" class=""srk"" placeholder=""请输入16位查询编码"" id=""cxjgbm"" /></div>
 <div class=""xxsrk""><input type=""button"" value=""查询"" class=""tjk"" onclick=""getcxjg()"" /></div>
 <div class=""cxjg""><div class=""jgxs"">
  <b id=""cxjgbt""></b><span id=""cxjglr""></span>
 </div></div>
</div>
<script language=""javascript"">
 function getcxjg(){
	var CallalorGjc=$(""#cxjgbm"").val();
	var Dyj=$(""#dyj"").val();
	var Dej=$(""#dej"").val();
	if(CallalorGjc.length!=16){
		alert(""查询编码为16位！"");
	}else{
	 $.post(""{garlevex:siteml}/" + BeltedorModel.BeltedorGetFun.GetDefaultFile() + @""",
     {
	  CallalorGjc:CallalorGjc,
	  Dyj:Dyj,
	  Dej:Dej,
	  DoStep:""cxjg"",
	  CallalorDo:""ldxx"",
	  Get:""1""
     },
     function(data,status){
		var Str=data;
		var strs= new Array(); 
		strs=Str.split(""|"")
		var a=strs[0];
		var b=strs[1];
		$(""#cxjgbt"").text(a);
		$(""#cxjglr"").text(b);
     });
	}
 }
</script>
<div class=""LdxxX"" id=""ldxx1"">
 <div class=""jdk"">
  <div class=""khk""></div>
  <div class=""jdh"">1</div>
  <div class=""jdf"">2</div>
  <div class=""jdf"">3</div>
 </div>
 <div class=""xxk"">
  <div class=""btk"">身份验证</div>
  <div class=""smk"">请填入正确的身份证号码，方便我们及时的与你联系！</div>
  <div class=""xmk""><b>姓    名：</b><input type=""text"" name=""CallalorZz"" value="""" id=""OneCallalorZz"" class=""srk"" required />*</div>
  <div class=""xmk""><b>身份证号：</b><input type=""text"" name=""CallalorWz"" value="""" id=""OneCallalorWz"" class=""srk"" required />*</div>
  <div class=""smk"">每张身份证一天只能验证5次</div>
  <div class=""xmk""><b>住址（身份证信息）：最多可填写100字</b></div>
  <div class=""xmk""><input type=""text"" name=""CallalorZy"" value="""" id=""OneCallalorZy"" class=""srk"" required />*</div>
  <div class=""xmk""><input type=""button"" value=""确认"" class=""tjk"" onclick=""submitsubone()""/></div>
 </div>
</div>
<script language=""javascript"">
function submitsubone(){
	var CallalorZz=$(""#OneCallalorZz"").val();
	var CallalorWz=$(""#OneCallalorWz"").val();
	var CallalorZy=$(""#OneCallalorZy"").val();
	var Divs=$(""#divs"").val(); //总共层数
	var Dyj=$(""#dyj"").val();
	var Dej=$(""#dej"").val();
	if(CallalorZz.length==0 || CallalorWz.length==0 || CallalorZy.length==0){
		alert(""姓名、身份证或住址必须输入！"");
		return;
	}else{
	 $.post(""{garlevex:siteml}/" + BeltedorModel.BeltedorGetFun.GetDefaultFile() + @""",
     {
      CallalorZz:CallalorZz,
      CallalorWz:CallalorWz,
	  CallalorZy:CallalorZy,
	  Dyj:Dyj,
	  Dej:Dej,
	  DoStep:""1"",
	  CallalorDo:""ldxx"",
	  Get:""1""
     },
     function(data,status){
		var Str=data;
		var strs= new Array(); 
		strs=Str.split(""|"")
		var a=strs[0];
		var b=strs[1];
		alert(b);
		for(var i=1;i<=Divs;i++){
			document.getElementById(""ldxx""+i).style.display=""none"";
		}
		document.getElementById(""ldxx""+a).style.display=""block"";
      //alert(""数据："" + data + ""
状态："" + status);
     });
	}
}
</script>
<div class=""LdxxX"" id=""ldxx2"" style=""display:none;"">
 <div class=""jdk"">
  <div class=""khk""></div>
  <div class=""jdf"">1</div>
  <div class=""jdh"">2</div>
  <div class=""jdf"">3</div>
 </div>
 <div class=""xxk"">
  <div class=""btk"">完善基本信息</div>
  <div class=""xmk"">
    <b>姓    名：</b><input type=""text"" name=""CallalorZz"" value="""" class=""srk"" id=""TwoCallalorZz"" />
            
    <b>职    业</b>：
    <select name=""CallalorBjdw"" id=""TwoCallalorBjdw"" size=""1"">
    <option value=""公务员"">公务员</option>
    <option value=""农民"">农民</option>
    <option value=""学生"">学生</option>
    <option value=""教师"">教师</option>
    <option value=""医生"">医生</option>
    <option value=""工人"">工人</option>
    <option value=""文体人员"">文体人员</option>
    </select>
  </div>
  <div class=""xmk"">
    <b>性    别：</b>
     <select name=""CallalorLy"" value="""" id=""TwoCallalorLy""/>
      <option value=""男"" selected=""selected"">男</option>
      <option value=""女"">女</option>
     </select>
            
    <b>单    位</b>：<input type=""text"" name=""CallalorZro"" value="""" class=""srk""  id=""TwoCallalorZro""/>
  </div>
  <div class=""xmk""><b>身份证号：</b><input type=""text"" name=""CallalorWz"" value="""" class=""srk""  id=""TwoCallalorWz""/></div>
  <div class=""xmk""><b>手 机 号：</b><input type=""text"" name=""CallalorSp"" value="""" class=""srk"" id=""TwoCallalorSp"" /></div>
  <div class=""xmk""><b>电子信箱：</b><input type=""text"" name=""CallalorSphh"" value="""" class=""srk"" id=""TwoCallalorSphh"" /></div>
  <div class=""xmk""><b>联系住址：</b><input type=""text"" name=""CallalorZy"" value="""" class=""srk"" id=""TwoCallalorZy"" /></div>
  <div class=""xmk"">
  <input type=""button"" value=""确认提交"" class=""tjk"" onclick=""submitsubtwo()"" />
  <input type=""button"" value=""返回验证"" class=""tjk"" onclick=""upstep(1)"" />
  </div>
 </div>
</div>
<script language=""javascript"">
function submitsubtwo(){
	var CallalorZz=$(""#TwoCallalorZz"").val();
	var CallalorBjdw=$(""#TwoCallalorBjdw"").val();
	var CallalorLy=$(""#TwoCallalorLy"").val();
	var CallalorZro=$(""#TwoCallalorZro"").val();
	var CallalorWz=$(""#TwoCallalorWz"").val();
	var CallalorSp=$(""#TwoCallalorSp"").val();
	var CallalorSphh=$(""#TwoCallalorSphh"").val();
	var CallalorZy=$(""#TwoCallalorZy"").val();
	var Divs=$(""#divs"").val(); //总共层数
	var Dyj=$(""#dyj"").val();
	var Dej=$(""#dej"").val();
	if(CallalorZz.length==0 || CallalorWz.length==0 || CallalorZy.length==0){
		alert(""姓名、身份证或住址必须输入！"");
		return;
	}else{
	 $.post(""{garlevex:siteml}/" + BeltedorModel.BeltedorGetFun.GetDefaultFile() + @""",
     {
      CallalorZz:CallalorZz,
      CallalorBjdw:CallalorBjdw,
      CallalorLy:CallalorLy,
      CallalorZro:CallalorZro,
      CallalorWz:CallalorWz,
      CallalorSp:CallalorSp,
      CallalorSphh:CallalorSphh,
	  CallalorZy:CallalorZy,
	  Dyj:Dyj,
	  Dej:Dej,
	  DoStep:""2"",
	  CallalorDo:""ldxx"",
	  Get:""1""
     },
     function(data,status){
		var Str=data;
		var strs= new Array(); 
		strs=Str.split(""|"")
		var a=strs[0];
		var b=strs[1];
		var c=strs[2];
		for(var i=1;i<=Divs;i++){
			document.getElementById(""ldxx""+i).style.display=""none"";
		}
		document.getElementById(""ldxx""+a).style.display=""block"";
		document.getElementById(""ThrCallalorWz"").value=c;
		alert(b);
      //alert(""数据："" + data + ""
状态："" + status);
     });
	}
}
</script>
<form action=""{garlevex:siteml}" + BeltedorModel.BeltedorGetFun.GetDefaultFile() + @"?get=1"" method=""post"" enctype=""multipart/form-data"">
<div class=""LdxxX"" id=""ldxx3"" style=""display:none;"">
 <div class=""jdk"">
  <div class=""khk""></div>
  <div class=""jdf"">1</div>
  <div class=""jdf"">2</div>
  <div class=""jdh"">3</div>
 </div>
 <div class=""xxk"">
  <div class=""btk"">填写内容</div>
  <div class=""xmk""><b>问题属地：</b>
  <select name=""CallalorShr"">
   {garlevex:adminauthor}
    <option value=""[adminauthor:name]"" />[adminauthor:name]</option>
   {/garlevex:adminauthor}
  </select>
  *</div>
  <div class=""xmk""><b>标    题：</b><input type=""text"" name=""CallalorMc"" value="""" class=""srk"" /></div>
  <div class=""xmk""><span>详细内容：</span>< textarea name=""CallalorLr"" style=""float:left;width::450px;height:200px;"">< /textarea></div>
  <div class=""smk""><b>附件说明：</b>每个附件大小不能超过2M，每个附件的名称不能超过20字，最多可以上传3个附件</div>
  <div class=""xmk""><b>附件一：</b><input type=""file"" name=""CallalorOne"" value="""" /></div>
  <div class=""xmk""><b>附件二：</b><input type=""file"" name=""CallalorTwo"" value="""" /></div>
  <div class=""xmk""><b>附件三：</b><input type=""file"" name=""CallalorThr"" value="""" /></div>
  <div class=""xmk""><b>是否愿意公开：</b><input type=""radio"" name=""CallalorGk"" value=""1"" />愿意公开<input type=""radio"" name=""CallalorGk"" value=""2"" /> 不愿意公开（建议公开，利于监管）</div>
  <div class=""xmk"">
  <input type=""submit"" value=""确认"" class=""tjk"" />
  <input type=""button"" value=""返回"" class=""tjk"" onclick=""upstep(2)"" />
 <input type=""hidden"" value=""1"" name=""SendEmailYn"">(拥有邮件功能时值为1即可发邮件给邮件接收人)
  </div>
 <input type=""hidden"" name=""dyj"" value=""{garlevex:dyj}"" />
 <input type=""hidden"" name=""dej"" value=""{garlevex:dej}"" />
 <input type=""hidden"" name=""DoStep"" value=""3"" />
 <input type=""hidden"" name=""CallalorDo"" value=""ldxx"" />
 <input type=""hidden"" name=""CallalorWz"" value="""" id=""ThrCallalorWz"" />
 </div>
</div>
</form>
<script language=""javascript"">
 function upstep(a){
	var Divs=$(""#divs"").val(); //总共层数
		for(var i=1;i<=Divs;i++){
			document.getElementById(""ldxx""+i).style.display=""none"";
		}
		document.getElementById(""ldxx""+a).style.display=""block""; }
</script>

";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // Unlike the message tag, this hand-written list includes smallclass
                        // together with the search, paging and flag options, with the Dyj, Dej and
                        // Dsj values written in directly.
                        labelname = "\r\n{garlevex:content column=" + Dyj + "|dyj bigclass=" + Dej + "|dej smallclass=" + Dsj + "|dsj num=4  pageno records=指定的记录数 donforgd donfortj donfortt photonews videonews search sort=asc|desc order=字段1|字段2}\r\n" + @" [content:donforzz]   姓名
 [content:donforbjdw]   职业
 [content:donforly]  性别
 [content:donforzro]   单位
 [content:donforwz]   身份证号
 [content:donforsp]   手机号
 [content:donforsphh]   电子信箱
 [content:donforzy]   联系住址
 [content:donformc]   标题
 [content:donforjtwj]  问题属地
 [content:donforlr]   详细内容
 [content:donforone]  附件一
 [content:donfortwo]   附件二
 [content:donforthr]   附件三
 [content:donforgjc]  查询编码
 [content:donforshr]  受理部门
 [content:donfordp]  处理结果
 [content:outtopmc]  一级栏目名称
 [content:outtopurl] 一级栏目网址
 [content:outdlbmc]  二级目名称
 [content:outdlburl]  二级栏目URL
 [content:outxlbmc]  三极栏目名称
 [content:outxlburl]  三级栏目URL
 [content:outwzid]  编号
 [content:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）
 [content:outcountjsq]  计数器（同一页面内计数器、由系统自动生成）
{/garlevex:content}
column=" + Dyj + "|dyj 显示指定二级分类ID号或根据参数传递值来动态获取分类号\r\nbigclass=" + Dej + "|dej 显示指定二级分类ID号或根据参数传递值来动态获取分类号\r\nsmallclass=" + Dsj + "|dsj 显示三级栏目ID号或根据参数传递值来动态获取分类号\r\ndonforgd“{}”出现此标签表示增加固顶条件过虑\r\ndonfortj“{}”出现此标签表示增加推荐条件过虑\r\ndonfortt“{}”出现此标签表示增加头条条件过虑\r\npageno“{}”出现此标签表示有分页功能，无此标签表示无分页功能，不带分页标识时从最新发布的500条数据中进行排列操作，以节省数据库资源\r\nphotonews“{}”中出现此标签表示仅显示带图片的信箱（上传了主图的）\r\nvideonews“{}”中出现此标签表示仅显示带视频的信箱\r\nsearch“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】num 显示数量\r\nsort=desc|asc 表示：by只取两个值，desc或asc，任取其一\r\norder 的取值为以上“[content:”与“]”中间的值，如果是以编号进行排序则请录入“order=donforid”\r\n当bigclass与smallclass同时不在标签中表示列表的是所有站内文章数据\r\nrecords=指定的记录数 是设置参与分页时所取的最大记录数 可以与分页标签共用，非必须，不填写或为0是表示全部\r\n\r\n";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // The mailbox display sample is self-contained, with previous and next
                        // links, and does not append BeltedorPubDisplay.
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donforzz]   姓名
 [display:donforbjdw]   职业
 [display:donforly]  性别
 [display:donforzro]   单位
 [display:donforwz]   身份证号
 [display:donforsp]   手机号
 [display:donforsphh]   电子信箱
 [display:donforzy]   联系住址
 [display:donformc]   标题
 [display:donforjtwj]  问题属地
 [display:donforlr]   详细内容
 [displaytext:donforlr]纯文本详细内容
 [display:donforone]  附件一
 [display:donfortwo]   附件二
 [display:donforthr]   附件三
 [display:donforgjc]  查询编码
 [display:donforshr]  受理部门
 [display:donfordjs]  查看次数
 [display:donforplsl]  评论条数
 [display:outtopmc]  一级栏目名称
 [display:outtopurl] 一级栏目网址
 [display:outdlbmc]  二级目名称
 [display:outdlburl]  二级栏目URL
 [display:outxlbmc]  三极栏目名称
 [display:outxlburl]  三级栏目URL
 [display:outwzid]  编号
 [display:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）
 [display:prevlink] 前一篇链接
 [display:prevtitle] 前一篇标题
 [display:nextlink] 后一篇链接
 [display:nexttitle] 后一篇标题
 [display:outphoto] 完整图片标签，此替换带“<img src='图片地址' />”完整替换，请注意设置标签。图片文章没有上传图片则替换为空。
{/garlevex:display}
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        // The mailbox module ends with pagination only; BeltedorDisplayPublic is
                        // not appended.
                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));

                        sb.Append("</div>");
                        break;
                    // Download module: a list with an outdownurl field, a display sample with file
                    // and download-count fields, pagination and BeltedorDisplayPublic.
                    case "download":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
 [content:donformc]   标题
 [content:donfortp]   图片
 [content:donforsp]   视频
 [content:donforxzdz]   文件地址
 [content:donforgjc]  关键词
 [content:donforzy]   摘要描述
 [content:donforzz]   发布作者
 [content:donforyh]   添加用户
 [content:donforsj]   发布时间
 [content:donforyn]   是否审核
 [content:donforly]   来源
 [content:donforshr]  审核人
 [content:donforhjxx]   获奖信息
 [content:callalor1000]   概要说明
 [content:donforlr]   详细内容
 [content:outdownurl]  下载地址
 [content:donforplsl]  评论条数
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforxbt]  小标题
";
                        labelname = labelname + BeltedorPubContent();
                        labelname = BeltedorPubContentTopBom(Dyj, Dej, Dsj, labelname);
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   标题
 [display:donfortp]   图片
 [display:donforsp]   视频
 [display:donforxzdz]   文件
 [display:donforsl]  下载数量
 [display:donforgjc]  关键词
 [display:donforzy]   摘要描述
 [display:donforzz]   发布作者
 [display:donforyh]   添加用户
 [display:donforsj]   发布时间
 [display:donforyn]   是否审核
 [display:donforly]   来源
 [display:donforshr]  审核人
 [display:donfordjs]  查看次数
 [display:donforplsl]  评论条数
 [display:donforhjxx]   获奖信息
 [display:callalor1000]   概要说明
 [display:donforlr]   详细内容
 [displaytext:donforlr]纯文本详细内容
";
                        labelname = labelname + BeltedorPubDisplay();
                        labelname = labelname + "{/garlevex:display}";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        sb.Append(BeltedorDisplayPublic());
                        sb.Append("</div>");
                        break;
                    // Case module: list and display samples with price, location and time-range
                    // fields, then pagination and BeltedorDisplayPublic.
                    case "anli":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
 [content:donformc]   标题
 [content:donfortp]   图片
 [content:donforsp]   视频
 [content:donforgjc]  关键词
 [content:donforzy]   摘要描述
 [content:donforzz]   发布作者
 [content:donforyh]   添加用户
 [content:donforsj]   发布时间
 [content:donforyn]   是否审核
 [content:donforly]   来源
 [content:donforshr]  审核人
 [content:donforhjxx]  获奖信息
 [content:Callalor1000]   案例描述，限1000字
 [content:donforlr]   详细内容
 [content:donforybj]  原报价
 [content:donforyhj]  优惠价
 [content:donforbjdw] 报价单位
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforxbt]  小标题
 [content:donforzro]  案例位置
 [content:donforone]  开始时间
 [content:donfortwo]  结束时间
 [content:donforthr]  规划范围
 [content:donforfor]  使用范围
 [content:donforplsl]  评论条数
";
                        labelname = labelname + BeltedorPubContent();
                        labelname = BeltedorPubContentTopBom(Dyj, Dej, Dsj, labelname);
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   标题
 [display:donfortp]   图片
 [display:donforgjc]  关键词
 [display:donforzy]   摘要描述
 [display:donforzz]   发布作者
 [display:donforyh]   添加用户
 [display:donforsj]   发布时间
 [display:donforyn]   是否审核
 [display:donforly]   来源
 [display:donforshr]  审核人
 [display:donfordjs]  查看次数，普通查看
 [display:donforplsl]  评论条数
 [display:donforlr]   详细内容
 [displaytext:donforlr]纯文本详细内容
 [display:donforybj]  原报价
 [display:donforyhj]  优惠价
 [display:donforbjdw] 报价单位
 [display:donforxbt]  小标题
 [display:donforzro]  案例位置
 [display:donforone]  开始时间
 [display:donfortwo]  结束时间
 [display:donforthr]  规划范围
 [display:donforfor]  使用范围
 [display:donforhjxx]  获奖信息
 [display:callalor1000]   案例描述
";
                        labelname = labelname + BeltedorPubDisplay();
                        labelname = labelname + "{/garlevex:display}";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");

                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        sb.Append(BeltedorDisplayPublic());
                        sb.Append("</div>");
                        break;
                    // Activity module: list, a display sample with participation totals,
                    // pagination, a participation form, then BeltedorDisplayPublic.
                    case "activity":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>活动参与列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
 [content:donfortp]   活动列表图
 [content:donformc]   活动名称：
 [content:donfordz]   活动举办地点
 [content:donforsj]   添加时间
 [content:donforjssj]  报名截止日期
 [content:donforstr]   活动开始时间
 [content:donforend]   活动结束时间
 [content:donforzy]   活动概要说明
 [content:donforzz]  活动组织者
 [content:donforyhj] 活动费（人）
 [content:donforhjxx]   获奖信息
 [content:callalor1000]   概要说明
 [content:donforlr] 活动详情
 [content:donforly] 数据来源
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforplsl]  评论条数
 [content:donforone]  补充资料1
 [content:donfortwo]  补充资料2
 [content:donforthr]  补充资料3
 [content:donforfor]  补充资料4
 [content:donforfiv]  补充资料5
 [content:donforsix]  补充资料6
 [content:donforsev]  补充资料7
 [content:donforeig]  补充资料8
 [content:donfornin]  补充资料9
";
                        labelname = labelname + BeltedorPubContent();
                        labelname = BeltedorPubContentTopBom(Dyj, Dej, Dsj, labelname);
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donfortp]   照片
 [display:donformc]   活动名称：
 [display:donfordz]   活动举办地点
 [display:donforsj]   发布时间
 [display:donforjssj]  报名截止日期
 [display:donforstr]   活动开始时间
 [display:donforend]   活动结束时间
 [display:donforzy]   活动概要说明
 [display:donforzz]  活动组织者
 [display:donforhjxx]   获奖信息
 [display:callalor1000]   概要说明
 [display:donforlr] 活动详情
 [displaytext:donforlr]纯文本活动详情
 [display:donforyhj]  活动费（人）
 [display:donforly] 数据来源
 [display:outzkcount] 参与总数
 [display:outzksum] 参与总金额
 [display:donforone]  补充资料1
 [display:donfortwo]  补充资料2
 [display:donforthr]  补充资料3
 [display:donforfor]  补充资料4
 [display:donforfiv]  补充资料5
 [display:donforsix]  补充资料6
 [display:donforsev]  补充资料7
 [display:donforeig]  补充资料8
 [display:donfornin]  补充资料9
";
                        labelname = labelname + BeltedorPubDisplay();
                        labelname = labelname + "{/garlevex:display}";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        sb.Append("<h1>提交申请活动参与表单</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        // Same fields as the donation form, including CallalorDo=zkok, so activity
                        // sign-ups post the same action value as pledges.
                        labelname = @"
<form action=""{garlevex:indexlink}"" method=""post"" name=""buyform"">
<input type=""text"" value=""[display:donforyhj]"" name=""CallalorDj"" style=""width:50px;"" />元:
数量:
<input type=""text"" name=""CallalorSl"" value=""1"" />
<input type=""submit"" value=""确认资助"" />
<input type=""hidden"" name=""Get"" value=""1"">
<input type=""hidden"" name=""CallalorDo"" value=""zkok"">
<input type=""hidden"" name=""PcSj"" value=""s"">
<input type=""hidden"" name=""Did"" value=""{garlevex:did}"" >
</form>
";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");

                        sb.Append(BeltedorDisplayPublic());
                        sb.Append("</div>");
                        break;
                    // Certificate module: list and display samples with certificate number and
                    // location fields, then pagination and BeltedorDisplayPublic.
                    case "cert":
                        sb.Append("<div class='xsk'>");
                        sb.Append("<h1>列表页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
 [content:donformc]   证书名称
 [content:donfortp]   图片
 [content:donforsp]   视频
 [content:donforgjc]  关键词
 [content:donforzy]   摘要描述
 [content:donforzz]   获得者姓名 
 [content:donforyh]   添加用户
 [content:donforsj]   发布时间
 [content:donforly]   来源
 [content:donforhjxx]   获奖信息
 [content:callalor1000]   概要说明
 [content:donforlr]   详细内容
 [content:donforplsl]  评论条数
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforxbt]  证书编号
 [content:donforwz]  位置坐标
 [content:donfordz]  门店地址
";
                        labelname = labelname + BeltedorPubContent();
                        labelname = BeltedorPubContentTopBom(Dyj, Dej, Dsj, labelname);
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                        sb.Append("<h1>内容显示页调用标签</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   证书名称
 [display:donforxbt]  证书编号
 [display:donfortp]   图片
 [display:donforgjc]  关键词
 [display:donforzy]   摘要描述
 [display:donforzz]   获得者姓名
 [display:donforyh]   添加用户
 [display:donforsj]   发布时间
 [display:donforyn]   是否审核
 [display:donforly]   来源
 [display:donforshr]  审核人
 [display:donfordjs]  查看次数
 [display:donforplsl]  评论条数
 [display:donforhjxx]   获奖信息
 [display:callalor1000]   概要说明
 [display:donforlr]   详细内容
 [displaytext:donforlr]纯文本详细内容
 [display:donforwz]  位置坐标
 [display:donfordz]  门店地址
";
                        labelname = labelname + BeltedorPubDisplay();
                        labelname = labelname + "{/garlevex:display}";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");

                        sb.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        sb.Append(BeltedorDisplayPublic());
                        sb.Append("</div>");
                        break;
                    // Any other module type writes nothing, so the caller gets an empty string for
                    // that column.
                    default:
                        break;
                }
            }
            return sb.ToString();
        }
        #endregion

        #region 通用标签
        //内容显示标签
        public static string BeltedorPubDisplay()
        {
            // A static block of display tags that several module cases append just before they
            // close {/garlevex:display}. It ends with a line break so the closing tag starts on a
            // new line.
            string returnString = "" +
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
            // Returned unencoded. Every caller in this class appends it into a larger sample and
            // only then calls HtmlEncode, so the tags and the <img> text inside are escaped
            // exactly once.
            return returnString;
        }

        //内容列表标签
        public static string BeltedorPubContent()
        {
            // Unlike BeltedorPubDisplay, this text starts straight with a tab and a field, so the
            // text before it must end with its own line break to keep that field on a new line.
            string returnString = "" +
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
            // Also returned unencoded; each caller passes the combined list through
            // BeltedorPubContentTopBom and then through HtmlEncode.
            return returnString;
        }

        //会员相关标签
        public string BeltedorPubMember()
        {
            // Member-related page. Unlike TyLabel, each section here opens and closes its own
            // 'xsk' div.
            StringBuilder sb = new StringBuilder();
            string labelname = "";
            sb.Append("<div class='xsk'>");
            sb.Append("<h1>【自动发邮件标签】引用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Send-mail tag sample. Per the notes, the receiver is treated as a mail address when
            // it contains '@' and as a user name otherwise, and the tag must contain no spaces.
            labelname = @"
{garlevex:sendemail=receiver}
1、本标签要系统开通邮件功能、伴有会员管理系统且有设置默认联系邮件模板时自动发送邮件。
2、“sendemail=”保留字，表示当前标签为邮件发布标签。
3、“receiver”为接收人，可以是用户名或邮件名，有“@”字符时表示当前邮件地址，没有“@”字符时当前用户。
4、通过在内容或列表页调用该会员隐性的IFRAME来发送。
5、标签替换后在标签区域显示的值：
<iframe style='width:1px;height:1px;' src='/hdhcount.aspx?lx=sendemail&js=receiver'></iframe>
6、当前标签内不能有空格

";
            labelname += @"</div>";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("</div>");
            sb.Append("<div class='xsk'>");
            sb.Append("<h1>【会员登录HTML引用】引用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Login form that posts to GetDefaultFile() under /member/ with action=ok, carrying
            // loginok in the hidden CallalorDalvobex field.
            labelname = @"
<form action=""/member/" + BeltedorModel.BeltedorGetFun.GetDefaultFile() + @"?action=ok"" method=""post"">
<h1>会员登录</h1><br />
<div class=""l"">
<div class=""kj""><span>帐    号：</span><input type=""text"" class=""srk"" required="""" name=""CallalorYhm"" value=""""></div>
<div class=""kj""><span>密码：</span><input type=""password"" class=""srk"" required="""" name=""CallalorPwd"" value=""""></div>
<div class=""ts"">
<input type=""checkbox"" id=""CallalorYn"" name=""CallalorYn"" value=""1""><label for=""CallalorYn"">一周内自动登录</label></div>
<div class=""kj"">
<input type=""submit"" class=""tjk_red"" name=""tjk"" value=""登录""><input type=""hidden"" value=""loginok"" name=""CallalorDalvobex"">
</div>
</form>
";
            labelname += @"</div>";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("</div>");
            sb.Append("<div class='xsk'>");
            sb.Append("<h1>【会员注册完整HTML引用】引用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Registration form posting to the same address, with CallalorDalvobex=regok; the
            // terms checkbox is marked required.
            labelname = @"
<form action=""/member/" + BeltedorModel.BeltedorGetFun.GetDefaultFile() + @"?action=ok"" method=""post"">
<b>用户名</b><input type=""text"" name=""CallalorYhm"" /><br>
<b>密码</b><input type=""password"" required="""" name=""CallalorPwd"" class=""srk""><br>
<b>确认密码</b><input type=""password"" required="""" name=""CallalorTwo"" class=""srk""><br>
<b>姓名</b><input type=""text"" required="""" name=""CallalorXm"" class=""srk""> <br>
<b>性别</b><input type=""radio"" name=""CallalorXb"" value=""y"">男
            <input type=""radio"" name=""CallalorXb"" value=""n"">女
            <input type=""radio"" name=""CallalorXb"" value=""m"">保密
            <br>
<b>身份证号</b><input type=""text"" name=""CallalorSfz"" /><br>
<b>出生日期</b><input type=""text"" name=""CallalorCsrq"" /><br>
<b>联系方式</b><input type=""text"" required="""" name=""CallalorMob"" class=""srk"">(手机号码)<br>
<b>家庭地址</b><input type=""text"" name=""CallalorLxdz"" /><br>
<b>籍贯地址</b><input type=""text"" name=""CallalorJgdz"" /><br>
<b>民族</b><input type=""text"" name=""CallalorMz"" /><br>
<b>电子邮件</b><input type=""text"" required="""" name=""CallalorEmail"" class=""srk""><br>
<b>注册条款</b><input type=""checkbox"" id=""CallalorXz"" required="""" name=""CallalorYn"" value=""1""><label for=""CallalorXz"">我已仔细阅读并接受注册许可协议。【<a href=""#"" onclick=""document.getElementById('zjxkxy').style.display='block';"">注册许可协议</a>】</label><br>
<input type=""hidden"" value=""regok"" name=""CallalorDalvobex"">
<input type=""submit"" value=""立即注册"" class=""tjk_orange"">
</form>


";
            labelname += @"</div>";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("</div>");
            sb.Append("<div class='xsk'>");
            sb.Append("<h1>【管理员新闻发布数量统计】引用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Author count sample for the member page. It adds [adminauthor:headpic] and a num
            // option compared with the version in TyLabel.
            labelname = @"
{garlevex:adminauthor num=10 member=0|1 column=0|dyj|栏目编号 bigclass=dej|栏目编号 smallclass=dsj|栏目编号}
	[adminauthor:user]  管理员名称
	[adminauthor:name]  管理员姓名
	[adminauthor:amount] 发新闻数量
	[adminauthor:href] 管理员空间访问地址
	[adminauthor:headpic] 会员管理员头像
{/garlevex:adminauthor}
member：0=后台管理员，1=前台会员
Num：显示的记录条数
";
            labelname += @"</div>";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("</div>");
            sb.Append("<div class='xsk'>");
            sb.Append("<h1>【单人订单总金额与订单排名调用标签】引用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Order ranking sample: num limits the rows, and sort=0 ranks purchases while sort=1
            // ranks donations.
            labelname = @"
{garlevex:ordercount num=记录条数 sort=0|1}
[ordercount:donforyh]  用户名
[ordercount:donforxm] 姓名
[ordercount:donforcs] 总次数
[ordercount:donforzje] 总金额
[ordercount:donforpm] 当前排名
{/garlevex:ordercount}
0：购物 1捐款
";
            labelname += @"</div>";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("</div>");
            sb.Append("<div class='xsk'>");
            sb.Append("<h1>【会员列表标签】引用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Member list sample with paging, search and column options; each field tag stands for
            // one member profile value.
            labelname = @"
{garlevex:memberlist num=会员显示数 pageno search column=0|dyj|栏目编号 bigclass=dej|栏目编号 smallclass=dsj|栏目编号 sort=desc order=donforid}
	[memberlist:href]：会员空间的跳转的地址
	[memberlist:count]：会员的当前排列ID，从1开始
	[memberlist:0count]：会员的当前排列ID，从0开始
	[memberlist:donforyh]     用户ID
	[memberlist:donforuser]   登录用户名
	[memberlist:donfortp]     头像
	[memberlist:donfordzyj]   电子邮件
	[memberlist:donforxm]     姓名
	[memberlist:donforxb]     性别
	[memberlist:donforsj]     手机
	[memberlist:donfordh]     电话
	[memberlist:donforgsm]    公司名
	[memberlist:donforqy]    区域
	[memberlist:donforlxdz]   联系地址
	[memberlist:donforyzbm]   邮政编码
	[memberlist:donforsfz]    身份证
	[memberlist:donforcsrq]   出生日期
	[memberlist:donforlogo]   LOGO
	[memberlist:donforhyzb]   会员级别
	[memberlist:donforzhjf]   帐号积分
	[memberlist:donforzhje]   帐号金额
	[memberlist:donforjcsj]   注册时间
	[memberlist:donforjcip]   注册IP
	[memberlist:donfordlsj]   登录时间
	[memberlist:donfordlcs]   登录次数
	[memberlist:donforqdsj]   签到时间
	[memberlist:donfordsfId]  第三方登录ID
	[memberlist:donforhylb]   会员类别
	[memberlist:donforlocxy]  地址坐标
	[memberlist:donformz]     民族
	[memberlist:donforjgdz]   籍贯地址
	[memberlist:outsjyyr] 年-月-日
	[memberlist:outsjyear] 年
	[memberlist:outsjmonth] 月
	[memberlist:outsjday] 日
	[memberlist:hrefone] 跳转到带参数的会员空间发布内容列表
{/garlevex:memberlist}
";
            labelname += @"</div>";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("</div>");
            sb.Append("<div class='xsk'>");
            sb.Append("<h1>【会员列表分页标签】引用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Pagination sample for the member list, sharing the num, search and column options of
            // the memberlist tag.
            labelname = @"
{garlevex:memberpage num=会员显示数 pageno search column=0|dyj|栏目编号 bigclass=dej|栏目编号 smallclass=dsj|栏目编号}
<a href='[page:first]'>首页</a>
<a href='[page:front]'>前一页</a>
{pagenum:5}
{class:class1}{checked:class2}
<a href='[page:url]' [class]>[page:num]</a>
{/pagenum}
<a href='[page:next]'>后一页</a>
<a href='[page:last]'>尾页</a>
{/garlevex:memberpage}
本标签分页与会员列表标签配合使用，其功能是用来对列表页的记录进行翻页处理
{class:class1}{checked:class2}：此处必填，如果不设置请在class1与class2的值处留空
";
            labelname += @"</div>";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("</div>");
            return sb.ToString();
        }

        //标签相关「含内置模块」
        public string BeltedorPubModel(string Dej, string Dmk, GetBeltedor Gh)
        {
            #region 内置栏目及模块栏目,内置BANNER调用
            // Builds the page for one built-in block type chosen by Dmk. Cases 1 to 3 read Dej as
            // the parent id, and case 4 reads the Dyj request value. Each numbered case wraps its
            // output in one 'xsk' div.
            StringBuilder sb = new StringBuilder();
            string labelname = "";
            string pmc = "";
            string pnr = "";
            string foldColumn = "";
            // Passing the request value through AldaRaGetNum and back to a string makes yjlm a
            // number text. Case 4 compares it with "0" and places it in SQL without quotes.
            string yjlm = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Dyj", 0)).ToString();
            // Dmk "1" lists custom modules, "2" image ad groups, "3" text link groups and "4"
            // banners. Any other value, null included, falls to default and returns the general
            // TyLabel page.
            switch (Dmk)
            {
                case "1":
                    sb.Append("<div class='xsk'>");
                    // Modules are filtered by the Dej number and by Gh's
                    // BeltedorAdminLanguageCode. Single quotes in the code are doubled so the
                    // value stays inside the SQL literal, and a null code becomes an empty string.
                    // Rows come in CallalorPl order, and the using block disposes the table after
                    // the loop.
                    using (DataTable odt = AldaRaData.GetDataTable("select CallalorMc,CallalorDh from " + AllVar.SjkQz() + "CallalorWzlb where CallalorDlb=" + AldaRaFun.AldaRaGetNum(Dej) + " and CallalorYydh='" + (Gh.BeltedorAdminLanguageCode ?? "").Replace("'", "''") + "' order by CallalorPl asc"))
                    {
                        // Each module row adds one heading and five tag lines built from its
                        // CallalorDh code; with no rows, this case yields an empty 'xsk' div.
                        foreach (DataRow Dr in odt.Rows)
                        {
                            pmc = Dr["CallalorMc"].ToString();
                            pnr = Dr["CallalorDh"].ToString();
                            sb.Append("<h1>【" + pmc + "】引用</h1>");
                            // These lines are plain text with <br> breaks, so this case uses a div
                            // without a pre block and without HtmlEncode.
                            sb.Append("<div class='dmk'>");
                            sb.Append("<b>模块图片地址调用：</b>[modulephoto:" + pnr + "]<br>");
                            sb.Append("<b>模块跳转地址调用：</b>[moduletolink:" + pnr + "]<br>");
                            sb.Append("<b>模块标题说明调用：</b>[moduletitle:" + pnr + "]<br>");
                            sb.Append("<b>模块概要介绍调用：</b>[moduleprofile:" + pnr + "]<br>");
                            sb.Append("<b>模块详情明细调用：</b>[module:" + pnr + "]<br>");
                            sb.Append("</div>");
                        }
                    }
                    // The closing div sits outside the using block, so it is written even when the
                    // query returns no rows.
                    sb.Append("</div>");
                    break;
                case "2":
                    sb.Append("<div class='xsk'>");
                    // CallalorLx=0 picks the image ad categories; case "3" runs the same query
                    // with 1 for text links.
                    using (DataTable odt = AldaRaData.GetDataTable("select CallalorId,CallalorDh,CallalorMc,CallalorSl from " + AllVar.SjkQz() + "CallalorGglb where CallalorLx=0 and CallalorDlb=" + AldaRaFun.AldaRaGetNum(Dej) + " order by CallalorPl asc"))
                    {
                        foreach (DataRow Dr in odt.Rows)
                        {
                            // pmc and pnr are method-level strings overwritten for every row, so
                            // each heading uses only the current row's values.
                            pmc = Dr["CallalorMc"].ToString();
                            pnr = Dr["CallalorDh"].ToString();
                            // The category id becomes the sort= value and the CallalorDh code
                            // becomes code=. The notes inside the sample say code takes priority
                            // when both are given.
                            foldColumn = Dr["CallalorId"].ToString();
                            // The category's CallalorSl value becomes the num= value in the
                            // sample, so the example shows the configured row count.
                            string PhRows = Dr["CallalorSl"].ToString();
                            sb.Append("<h1>【" + pmc + "】引用</h1>");
                            sb.Append("<div class='dmk'><pre>");
                            // Worked example: a row with CallalorDh "top", CallalorId 5 and
                            // CallalorSl 3 yields the opening tag {garlevex:slidelist
                            // boolinterval=1 num=3 code=top sort=5}, and the title line shows
                            // [advert:top][advert:5].
                            labelname = @"
广告分类标题:[advert:" + pnr + @"][advert:" + foldColumn + @"]
广告列表调用：
{garlevex:slidelist boolinterval=1 num=" + PhRows + " code=" + pnr + " sort=" + foldColumn + @"}
<div>
<a href=""[slidelist:link]"">
[slidelist:truefalse] 返回“0”与“1”轮流值，初始为“0”
[slidelist:countjsq] 从0开始的广告计数器
[slidelist:1countjsq]从1开始的广告计数器
<img src=""[slidelist:pic]"" alt=""[slidelist:demo]"">
</a>
<br>
[slidelist:title]
</div>
[slidelist:title]主标题
[slidelist:subtitle] 副标题
[slidelist:linkone] 网址一
[slidelist:linktwo] 网址二
[slidelist:picone] 广告图片一
[slidelist:pictwo] 广告图片二
[slidelist:picthr] 广告图片三
[slidelist:picfor] 广告图片四
[slidelist:fileone] 文件链接一
[slidelist:filetwo] 文件链接二
[slidelist:filethr] 文件链接三
[slidelist:demo] 广告描述
[slidelist:videoone] 视频文件
[slidelist:donforxxdz] 详细地址
[slidelist:donforwzzb] 位置坐标
{/garlevex:slidelist}
code= 广告调用代号
sort= 广告所属类别ID
调用标签时code与sort可以任选其一，code的权值高于sort的权值
boolinterval：循环时的逻辑间隔，无此参数时控制值为1，用于控制[slidelist:truefalse]的值，
    比如{garlevex:slidelist}标签首次循环时[slidelist:truefalse]地值为0，当控制值为1时
    [slidelist:truefalse]第二次循环的结果是1，如果控制值为2时，则[slidelist:truefalse]
    要运行到第3次时才改变值为1。

单一广告内容调用：
说明：[textads:广告内容ID]
图片：[picads:广告内容ID]
图片一：[picadsone:广告内容ID]
图片二：[picadstwo:广告内容ID]
图片三：[picadsthree:广告内容ID]
图片四：[picadsfour:广告内容ID]
URL：[urlads:广告内容ID]
标题：[nameads:广告内容ID]
广告标题：{garlevex:adcontent[广告内容ID_CallalorMc]}
广告说明：{garlevex:adcontent[广告内容ID_CallalorSm]}
副标题：{garlevex:adcontent[广告内容ID_CallalorFbt]}
网址一：{garlevex:adcontent[广告内容ID_CallalorLjmc]}
网址二：{garlevex:adcontent[广告内容ID_CallalorWz]}
图片一：{garlevex:adcontent[广告内容ID_CallalorWj]}
图片二：{garlevex:adcontent[广告内容ID_CallalorWjTwo]}
图片三：{garlevex:adcontent[广告内容ID_CallalorWjThr]}
图片四：{garlevex:adcontent[广告内容ID_CallalorWjFor]}
下载一：{garlevex:adcontent[广告内容ID_CallalorXzOne]}
下载二：{garlevex:adcontent[广告内容ID_CallalorXzTwo]}
下载三：{garlevex:adcontent[广告内容ID_CallalorXzThr]}
视频文件：{garlevex:adcontent[广告内容ID_CallalorSp]}

";
                            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                            sb.Append(labelname);
                            sb.Append("</pre></div>");
                        }
                    }
                    sb.Append("</div>");
                    break;
                // Text links use the same query shape with CallalorLx=1. In this sample, num= is
                // placeholder text rather than the row's CallalorSl.
                case "3":
                    sb.Append("<div class='xsk'>");
                    using (DataTable odt = AldaRaData.GetDataTable("select CallalorId,CallalorDh,CallalorMc,CallalorSl from " + AllVar.SjkQz() + "CallalorGglb where CallalorLx=1 and CallalorDlb=" + AldaRaFun.AldaRaGetNum(Dej) + " order by CallalorPl asc"))
                    {
                        foreach (DataRow Dr in odt.Rows)
                        {
                            pmc = Dr["CallalorMc"].ToString();
                            pnr = Dr["CallalorDh"].ToString();
                            foldColumn = Dr["CallalorId"].ToString();
                            string PhRows = Dr["CallalorSl"].ToString();
                            sb.Append("<h1>【" + pmc + "】引用</h1>");
                            sb.Append("<div class='dmk'><pre>");
                            // Here the heading line shows only [advert:id], and the loop sample
                            // lists link fields instead of pictures.
                            labelname = @"
链接分类标题:[advert:" + foldColumn + @"]
链接列表调用：
{garlevex:slidelist num=记录条数 code=" + pnr + " sort=" + foldColumn + @"}
<div>
<a href=""[slidelist:link]"" title=""[slidelist:demo]"">
[slidelist:truefalse] 返回“0”与“1”轮流值，初始为“0”
[slidelist:countjsq] 从0开始的广告计数器
[slidelist:1countjsq]从1开始的广告计数器
[slidelist:title] 链接标题
[slidelist:subtitle] 链接副标题
[slidelist:linkname] 网址一
[slidelist:link] 网址二
</a>
</div>
[slidelist:title]主标题
[slidelist:subtitle] 副标题
[slidelist:linkname] 网址一
[slidelist:linkone] 网址一
[slidelist:link] 网址二
[slidelist:linktwo] 网址二
[slidelist:fileone] 文件链接一
[slidelist:filetwo] 文件链接二
[slidelist:filethr] 文件链接三
[slidelist:demo] 广告描述
[slidelist:donforxxdz] 详细地址
[slidelist:donforwzzb] 位置坐标
{/garlevex:slidelist}
code= 广告调用代号
sort= 广告所属类别ID
调用标签时code与sort可以任选其一，code的权值高于sort的权值

单一文字链接内容调用：
说明：[textads:广告内容ID]
URL：[urlads:广告内容ID]
标题：[nameads:广告内容ID]
视频：[videoads:广告内容ID]
广告标题：{garlevex:adcontent[广告内容ID_CallalorMc]}
广告说明：{garlevex:adcontent[广告内容ID_CallalorSm]}
副标题：{garlevex:adcontent[广告内容ID_CallalorFbt]}
网址一：{garlevex:adcontent[广告内容ID_CallalorLjmc]}
网址二：{garlevex:adcontent[广告内容ID_CallalorWz]}
下载一：{garlevex:adcontent[广告内容ID_CallalorXzOne]}
下载二：{garlevex:adcontent[广告内容ID_CallalorXzTwo]}
下载三：{garlevex:adcontent[广告内容ID_CallalorXzThr]}
</div>
";
                            labelname = labelname ?? "";
                            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                            sb.Append(labelname);
                            sb.Append("</pre></div>");
                        }
                    }
                    sb.Append("</div>");
                    break;
                case "4":
                    sb.Append("<div class='xsk'>");
                    // When yjlm is "0", the home banner sample is added first, ahead of the
                    // per-column banner samples.
                    if (yjlm == "0")
                    {
                        sb.Append("<h1>【首页BANNER】标签引用</h1>");
                        sb.Append("<div class='dmk'><pre>");
                        labelname = @"
频道自带BANNER标签调用：
{garlevex:slidelist num=记录条数 banner=auto|0 }
<div>
<a href=""[slidelist:link]"">
[slidelist:truefalse] 返回“0”与“1”轮流值，初始为“0”
[slidelist:countjsq] 从0开始的广告计数器
[slidelist:1countjsq]从1开始的广告计数器
<img src=""[slidelist:pic]"" alt=""[slidelist:demo]"">
</a>
<br>
[slidelist:title]
</div>
[slidelist:title]标题
[slidelist:link] 网址
[slidelist:donforxxdz] 详细地址
[slidelist:donforwzzb] 位置坐标
[slidelist:donforfbt]副标题
[slidelist:linkone] 网址一
[slidelist:linktwo] 网址二
[slidelist:demo] 内容描述
{/garlevex:slidelist}
banner=的值可以为“auto”或“ID值”，为""auto""时表示这是一个
动态的值，根据目前所在的频道与栏目来变更，为具体的ID值时，调用
该ID值所设置的“频道轮播图”
</div>
";
                        labelname = labelname ?? "";
                        labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                        sb.Append(labelname);
                        sb.Append("</pre></div>");
                    }
                    // Lists the enabled rows (CallalorYn='y') of CallalorWzLm whose CallalorLb
                    // equals yjlm, in CallalorPl order. For yjlm "4", these are the rows filed
                    // under 4. Each row's id fills the banner=auto|id option.
                    using (DataTable odt = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLm where CallalorYn='y' and CallalorLb=" + yjlm + " order by CallalorPl asc"))
                    {
                        foreach (DataRow Dr in odt.Rows)
                        {
                            pmc = Dr["CallalorMc"].ToString();
                            pnr = Dr["CallalorId"].ToString();
                            sb.Append("<h1>【" + pmc + "】标签引用</h1>");
                            sb.Append("<div class='dmk'><pre>");
                            labelname = @"
频道自带BANNER标签调用：
{garlevex:slidelist num=记录条数 banner=auto|" + pnr + @" }
<div>
<a href=""[slidelist:link]"">
[slidelist:truefalse] 返回“0”与“1”轮流值，初始为“0”
[slidelist:countjsq] 从0开始的广告计数器
[slidelist:1countjsq]从1开始的广告计数器
<img src=""[slidelist:pic]"" alt=""[slidelist:demo]"">
</a>
<br>
[slidelist:title]
</div>
[slidelist:title]标题
[slidelist:link] 网址
{/garlevex:slidelist}
banner=的值可以为“auto”或“ID值”，为""auto""时表示这是一个
动态的值，根据目前所在的频道与栏目来变更，为具体的ID值时，调用
该ID值所设置的“频道轮播图”
</div>
";
                            labelname += "\n";
                            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
                            sb.Append(labelname);
                            sb.Append("</pre></div>");
                        }
                    }
                    sb.Append("</div>");
                    break;
                // TyLabel's whole page, with its own 'xsk' wrapper, is nested inside whatever page
                // called this method.
                default:
                    sb.Append(TyLabel());
                    break;
            }
            return sb.ToString();
            #endregion
        }
        #endregion

        #region 会员后台推送标签
        /// <summary>
        /// Returns the member push tags as raw HTML with &lt;br&gt; breaks and no HtmlEncode.
        /// TyLabel inserts it right after opening its wrapper, so it has no 'xsk' div of its own.
        /// </summary>
        public string FentaToSendLabel()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<h1>会员后台推送标签：</h1><b>（本标签后台功能推送时有效）</b><br>");
            // The bold note limits these tags to back-office pushes. {garlevex:sendzdylr} carries
            // custom text, such as the content generated by a member or news review.
            sb.Append(@"<div class='dmk'>
                {garlevex:memberxm} 姓名<br>
                {garlevex:memberid} ID号<br>
                {garlevex:memberzh} 帐号<br>
                {garlevex:membertx} 头像<br>
                {garlevex:membersr} 生日<br>
                {garlevex:memberzj} 证件<br>
                {garlevex:sendzdylr} 邮件或推送中的自定义标签，比如会员审核、新闻审核所生成的自定义内容。本标签在推送特殊状态下有效<br>
                </div>");
            return sb.ToString();
        }

        //特殊类型的标签相关
        public string BeltedorDisplayPhotoVideoXn()
        {
            // Parameter and media tag samples. The method adds headings directly with no 'xsk'
            // wrapper; its only caller, BeltedorDisplayPublic, appends the result inside a module
            // page's wrapper.
            StringBuilder sb = new StringBuilder();
            string labelname = "";
            sb.Append("<h1>【性能参数标签及调用】引用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Parameter list sample: id=0 uses the current item and a number picks another item;
            // num=0 lists every parameter.
            labelname = @"

<div align='center'>
{garlevex:parameter id=0|指定编号 num=0|4}
项目名：[parameter:donforxmm]<br>
项目值：[parameter:donforxmz]<br>  
1开始排列:[parameter:countone]<br>  
0开始排列:[parameter:countzero]<br>  
{/garlevex:parameter}
</div>
[id=0|内容编号]：当ID的值为0时列表当前内容的性能参数信息；
当ID的值为“内容编号”时，列表指定内容详情的性能参数信息；
[num=0|数值]：值0时列表内容所有性能参数信息，当值>0时列表指定数值的图片

";
            labelname = labelname ?? "";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");



            sb.Append("<h1>【影集图片标签】引用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Photo album sample. boolinterval sets how many passes [photoes:truefalse] keeps one
            // value before flipping; with 2, it reads 0 until the third pass.
            labelname = @"
<div align='center'>
{garlevex:photoalbum boolinterval=1 id=0|指定编号 num=4}
<a href='[photoes:photourl]'>
<img src='[photoes:photourl]' border='0' style='max-width:200px;max-height:120px;' />
<br />
[photoes:phototitle]
[photoes:photoaddress] 详细地址
[photoes:photocoordinate] 位置坐标
</a><br />
[photoes:donforone]  文本值一
[photoes:donfortwo]  文本值二
[photoes:donforthr]  文本值三
[photoes:donforfor]  文本值四
[photoes:donforfiv]  文本值五
[photoes:donforsix]  文本值六
[photoes:donforsev]  文本值七
[photoes:donforeig]  文本值八
[photoes:truefalse]  0与1的逻辑值，从0开始
[photoes:outcountjsq] 顺序值，从0开始
[photoes:1outcountjsq]顺序值，从1开始
{/garlevex:photoalbum}
</div>
[id=0|内容编号]：当ID的值为0时列表当前内容的影集图片；
boolinterval：循环时的逻辑间隔，无此参数时控制值为1，用于控制[photoes:truefalse]的值，
    比如{garlevex:photoalbum}标签首次循环时[photoes:truefalse]地值为0，当控制值为1时
    [photoes:truefalse]第二次循环的结果是1，如果控制值为2时，则[photoes:truefalse]
    要运行到第3次时才改变值为1。
当ID的值为“内容编号”时，列表指定内容详情的影集图片；
[num=0|数值]：值0时列表内容所有图片，当值>0时列表指定数值的图片
</div>
";
            labelname = labelname ?? "";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            sb.Append("<h1>多媒体视频内容显示</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Video sample: id=0 shows the current item's video and falls back to the first media
            // video when there is no current id.
            labelname = @"
{garlevex:morevideo id=0|指定编号}
<video width='320' height='240' controls='controls'>
  <source src='[video:href]' type='video/mp4'>
</video>
视频介绍：[video:content]
{/garlevex:morevideo}
ID值为0时，显示当前编号所对应的视频，如当前编号为空或0则显示多媒体下对应的第一个视频，ID为指定数字时，显示指定数字编号视频。
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>多说明视频集列表</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Video list with class and checked styles for the current entry, plus 0-based and
            // 1-based order tags.
            labelname = @"
{garlevex:listvideo class=样式名 checked=样式名  did=0|指定编号}
<div>[listvideo:outwzid]、<a href='[listvideo:outlink]' [listvideo:classname]>[listvideo:donformc]</a></div>
{/garlevex:listvideo}
[listvideo:donforlr] 视频详情介绍
[listvideo:orderzero] 从0开始的排序值
[listvideo:orderone] 从1开始的排序值
ID值为0时，显示当前编号所对应的视频，如当前编号为空或0则显示多媒体下对应的第一个视频，ID为指定数字时，显示指定数字编号视频。
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>说明内容详情展示标签：【可内嵌于内容显示标签】</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Remark detail sample that can be nested inside a display block; dlr=0 uses the
            // current remark.
            labelname = @"
{garlevex:remarkdetail  dlr=0|指定编号}
[remarkdetail:donforbt], 说明标题
[remarkdetail:videourl], 视频URL
[remarkdetail:donforlr], 说明内容
[remarkdetail:donforwzzb], 位置坐标
[remarkdetail:donforxxdz], 联系地址
[remarkdetail:donforzz], 作者
[remarkdetail:donforsj], 时间
[remarkdetail:outlink]，当前路径
[remarkdetail:donforwz], 文章ID
[remarkdetail:prevurl]： 前一篇URL
[remarkdetail:prevname]： 前一篇标题
[remarkdetail:nexturl]： 后一篇URL
[remarkdetail:nextname]： 后一篇标题
{/garlevex:remarkdetail}
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>调用指定内容页视频标签</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Single video for the current content id (id=0) or for a given content id.
            labelname = @"
{garlevex:video id=0|指定编号}
<video width='320' height='240' controls='controls'>
  <source src='[video:href]' type='video/mp4'>
</video>
{/garlevex:video}
ID值为0时，显示当前编号所对应的视频，ID为指定数字时，显示指定数字编号对应的视频。
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>多说明多媒体调用标签（内容在列表后“多说明”管理）</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Tab sample: the title loop and the content loop use the same [prodetail:countjsq],
            // so tab n and panel listn carry matching numbers for the script to pair.
            // [prodetail:countall] gives the total row count for paging logic.
            labelname = @"
<div>
{garlevex:prodetail}
 <ul>
 {prodetail:title}
  <li onClick='prodInfoTab([prodetail:countjsq])' class='prodInfoTab[prodetail:countjsq]' >[prodetail:donforbt]</li>
 {/prodetail:title}
 </ul>
 {prodetail:content}
  <div class='list' id='list[prodetail:countjsq]'>
   [prodetail:videourl]
   [prodetail:donforlr]
  </div>
 {/prodetail:content}  
{/garlevex:prodetail}
</div>
[prodetail:donforwzzb]位置坐标
[prodetail:donforxxdz]详细地址
[prodetail:donforbt]详情标题
[prodetail:donforlr]详情内容
[prodetail:videourl]视频地址
[prodetail:countjsq]从0开始的对应顺序值，如果是翻页的必填
[prodetail:0countjsq]从0开始的对应顺序值，如果是翻页的必填
[prodetail:1countjsq]从1开始的对应顺序值，如果是翻页的必填
[prodetail:countall]记录总条数，用于JS对翻页的控制
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");
            return sb.ToString();
        }

        //文章记录所公用的标签
        public string BeltedorDisplayPublic()
        {
            // Shared detail-page tags: comment list, comment pagination, comment form and threaded
            // comments, then the media samples from BeltedorDisplayPhotoVideoXn. The output is
            // already encoded and has no 'xsk' wrapper.
            StringBuilder sb = new StringBuilder();
            string labelname = "";
            sb.Append("<h1>评论分页显示标签调用(不带盖楼功能)：</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Comment list with paging; records caps the rows used for paging, and 0 or no value
            // means all rows.
            labelname = @"
 {garlevex:comment pageno  records=指定的记录数 num=2}
  <div class=""plwkj"">
  <div class=""plbtd"">
   [comment:donfornc] 发表评论 [comment:donforsj] ip：[comment:donforip]
  </div>
   [comment:donforlr]
  </div>
 {/garlevex:comment}
records=指定的记录数 是设置参与分页时所取的最大记录数 可以与分页标签共用，非必须，不填写或为0是表示全部

";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>评论分页标签（统一调用通用标签，请注意参数的设置）：</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Pagination for comments. The comment keyword makes the shared pageno tag page
            // comments, and num=2 mirrors the list sample above.
            labelname = @"
{garlevex:pageno comment num=2 sort=desc order=donforid}
<a href=""[page:first]"">首页</a>
<a href=""[page:front]"">前一页</a>
{pagenum:2}
{class:class1}{checked:class2}
<a href=""[page:url]"" [class]>[page:num]</a>
{/pagenum}
<a href=""[page:next]"">后一页</a>
<a href=""[page:last]"">尾页</a>
<a>记录总数：[page:recordcount]</a>
<a>分页总数：[page:pagecount]</a>
<a>当前页：[page:pagenow]</a>
{/garlevex:pageno}
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>评论标签（请原样放于内容展示模块）：</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Comment form that posts to the index link with CallalorDo=hdhpl; the hidden DYj,
            // DEj, DSj and DId fields take the current ids from tags.
            labelname = @"
<div class=""lrk"">
 <form action=""{garlevex:indexlink}"" method=""post"" >
 <textarea style=""width:98%;margin:auto 1%;height:80px;"" required=""required"" name=""CallalorLr""></textarea>
 <b>验证码：</b><input type=""text"" name=""CallalorYzm"" required=""required"" value="""" />
 {garlevex:yzm}<br />
 <input type=""submit"" value=""发表评论"" />
 <input type=""hidden"" name=""get"" value=""1"" />
 <input type=""hidden"" name=""DYj"" value=""{garlevex:dyj}"" />
 <input type=""hidden"" name=""DEj"" value=""{garlevex:dej}"" />
 <input type=""hidden"" name=""DSj"" value=""{garlevex:dsj}"" />
 <input type=""hidden"" name=""DId"" value=""{garlevex:did}"" />
 <input type=""hidden"" name=""CallalorDo"" value=""hdhpl"" />
 </form>
 </div>
";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            sb.Append("<h1>评论分页标签（统一调用通用标签，请注意参数的设置）</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Threaded version. Each comment has a nested reply loop and a hidden reply form whose
            // CallalorYt field carries the parent comment id, and openclose switches that form
            // between display block and none.
            labelname = @"
 {garlevex:comment pageno num=20}
  <div class=""plwkj"">
  <div class=""plbtd"">
   [comment:donfornc] 发表评论 [comment:donforsj] ip：[comment:donforip]
  </div>
   {comment:reply}
   <span style=""display:block;margin:2px;padding:2px;border:1px solid #efefef;background:#fff;"">
   [reply:comment]
    [reply:donfornc]:[reply:donforlr]
   </span>
   {/comment:reply}
   <span class=""pllr"">
    [comment:donforlr]
   </span>
   <span onClick=""openclose('pl[comment:donforid]')"">回复</span>
   <div id=""pl[comment:donforid]"" class=""plhfk"">
   <form action=""{garlevex:indexlink}"" method=""post"" >
   <textarea style=""width:98%;margin:auto 1%;height:80px;"" required name=""CallalorLr""></textarea>
   <input type=""submit"" value=""回复此贴"" />
   <input type=""hidden"" name=""get"" value=""1"" />
   <input type=""hidden"" name=""CallalorYt"" value=""[comment:donforid]"" />
   <input type=""hidden"" name=""DYj"" value=""{garlevex:dyj}"" />
   <input type=""hidden"" name=""DEj"" value=""{garlevex:dej}"" />
   <input type=""hidden"" name=""DSj"" value=""{garlevex:dsj}"" />
   <input type=""hidden"" name=""DId"" value=""{garlevex:did}"" />
   <input type=""hidden"" name=""CallalorDo"" value=""hdhpl"" />
   </form>
   </div>
  </div>
 {/garlevex:comment}
  <div class=""fy"">
{garlevex:pageno comment num=20 sort=asc order=字段1}
<a href=""[page:first]"">首页</a>
<a href=""[page:front]"">前一页</a>
{pagenum:6}
{class:class1}{checked:class2}
<a href=""[page:url]"" [class]>[page:num]</a>
{/pagenum}
<a href=""[page:next]"">后一页</a>
<a href=""[page:last]"">尾页</a>
共[page:pagecount]页 当前第[page:pagenow]页
<a>记录总数：[page:recordcount]</a>
<a>分页总数：[page:pagecount]</a>
<a>当前页：[page:pagenow]</a>
{/garlevex:pageno} 
</div> 
 <script type=""text/javascript"">
 function openclose(doid){
	 if(document.getElementById(doid).style.display==""block""){
		 document.getElementById(doid).style.display=""none"";
	 }else{
		 document.getElementById(doid).style.display=""block"";
	 }
 }
 </script>

";
            labelname = HttpContext.Current.Server.HtmlEncode(labelname);
            sb.Append(labelname);
            sb.Append("</pre></div>");

            // The media samples go last, appended as the already encoded output of
            // BeltedorDisplayPhotoVideoXn.
            sb.Append(BeltedorDisplayPhotoVideoXn());
            return sb.ToString();
        }

        //内容展示区所使用的通用标签内容
        public string BeltedorPubContentTopBom(string Dyj, string Dej, string Dsj, string beltedorString)
        {
            // Wraps a caller's field list in the content list tag and adds the parameter notes
            // after it. Nothing here is encoded.
            StringBuilder sb = new StringBuilder();
            // bigclass and smallclass are included only when Dej is numeric and above 0. For
            // example, Dyj "3" with Dej "0" gives "column=3|dyj  num=4 ...", while Dyj "3", Dej
            // "12" and Dsj "0" give "column=3|dyj  bigclass=12|dej smallclass=0|dsj num=4 ...". No
            // line break follows the opening tag, so the caller's text must begin with one.
            sb.Append("{garlevex:content boolinterval=1 column=" + Dyj + "|dyj " + (AldaRaFun.AldaRaGetNum(Dej) > 0 ? " bigclass=" + Dej + "|dej smallclass=" + Dsj + "|dsj" : "") + " num=4  records=指定的记录数 space=0|用户名 random photonews videonews  pageno  donforgd donfortj donfortt search sort=asc|desc order=字段1|字段2}");
            // The caller's text is inserted unchanged between the opening tag and the closing tag
            // below.
            sb.Append(beltedorString);
            // The notes after the closing tag describe bigclass and smallclass even when the
            // opening tag leaves them out.
            sb.Append(@"
{/garlevex:content}
column=" + Dyj + @"|dyj 显示指定一级频道ID号或根据参数传递值来动态获取分类号
column=1|2|3 表示展示一级栏目ID为1，2，3下的内容信息
bigclass=" + Dej + @"|dej 显示指定二级分类ID号或根据参数传递值来动态获取分类号
smallclass=" + Dsj + @"|dsj 显示三级栏目ID号或根据参数传递值来动态获取分类号
space=0|用户名 空间用户名,Space为0时，根据参数来，Space为用户名时，用户名的值为用户名
donforgd“{}”出现此标签表示增加固顶条件过虑
donfortj“{}”出现此标签表示增加推荐条件过虑
donfortt“{}”出现此标签表示增加头条条件过虑
pageno“{}”出现此标签表示有分页功能，无此标签表示无分页功能，不带分页标识时从最新发布的500条数据中进行排列操作，以节省数据库资源
photonews“{}”中出现此标签表示仅显示带图片的新闻（上传了主图的）
random“{}”中出现此标签表示随机获取指定栏目中指定数据的信息列表
videonews“{}”中出现此标签表示仅显示带视频的新闻
search“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】num 显示数量
sort=desc|asc 表示：by只取两个值，desc或asc，任取其一
order 的取值为以上“[content:”与“]”中间的值，如果是以编号进行排序则请录入“order=donforid”
当bigclass与smallclass同时不在标签中表示列表的是所有站内文章数据
records=指定的记录数 是设置参与分页时所取的最大记录数 可以与分页标签共用，非必须，不填写或为0是表示全部
boolinterval：循环时的逻辑间隔，无此参数时控制值为1，用于控制[content:truefalse]的值，
    比如{garlevex:content}标签首次循环时[content:truefalse]地值为0，当控制值为1时
    [content:truefalse]第二次循环的结果是1，如果控制值为2时，则[content:truefalse]
    要运行到第3次时才改变值为1。
");
            return sb.ToString();
        }

        //分页所用的标签
        public string BeltedorPubPageList(string Dyj, string Dej, string Dsj)
        {
            // Pagination section for the list modules. Unlike BeltedorPubContentTopBom, this
            // method encodes its own sample, so callers append the result as it is.
            StringBuilder sb = new StringBuilder();
            sb.Append("<h1>分页标签及调用：（本标签主要对二级栏目及三级栏目分页进行链接。）</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Same rule as the list tag: bigclass and smallclass appear only when Dej is numeric
            // and above 0, so for a first-level column the tag carries only column= with the Dyj
            // value.
            sb.Append(HttpContext.Current.Server.HtmlEncode(@"
{garlevex:pageno column=" + Dyj + @"|dyj " + (AldaRaFun.AldaRaGetNum(Dej) > 0 ? " bigclass=" + Dej + @"|dej smallclass=" + Dsj + @"|dsj" : "") + @" num=4 space=0|用户名 records=指定的记录数  pageno  donforgd donfortj donfortt photonews videonews search sort=asc|desc order=字段1|字段2}
<a href=""[page:first]"">首页</a>
<a href=""[page:front]"">前一页</a>
{pagenum:5}
{class:class1}{checked:class2}
<a href=""[page:url]"" [class]>[page:num]</a>
{/pagenum}
<a href=""[page:next]"">后一页</a>
<a href=""[page:last]"">尾页</a>
<a>记录总数：[page:recordcount]</a>
<a>分页总数：[page:pagecount]</a>
<a>当前页：[page:pagenow]</a>
{/garlevex:pageno}
本标签分页与内容列表标签配合使用，其功能是用来对列表页的记录进行翻页处理
photonews“{}”中出现此标签表示仅显示带图片的新闻（上传了主图的）
videonews“{}”中出现此标签表示仅显示带视频的新闻
search“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】
其中“photonews videonews donforgd donfortj donfortt sort=asc|desc order=字段1|字段2 num=10”
的值须与列表标签保持一致方可正确分页
{class:class1}{checked:class2}：此处必填，如果不设置请在class1与class2的值处留空
"));
            sb.Append("</pre></div>");
            return sb.ToString();
        }


        //公共分页标签
        public string BeltedorPubPublicPageList()
        {
            // Generic pagination sample: the target URL, page size and record total are given on
            // the tag. The last note builds each page link as ToUrl followed by Dym= and the page
            // number. TyLabel and BeltedorPubSpecialList use it.
            StringBuilder sb = new StringBuilder();
            sb.Append("<h1>共用分页标签(通过已经URL、每页记录数、记录条数来分页，嵌入在其它标签中使用)</h1>");
            sb.Append("<div class='dmk'><pre>");
            sb.Append(HttpContext.Current.Server.HtmlEncode(@"
{garlevex:publicpage tourl=Url地址不包含分页参数 num=每页的条数 records=记录总条数}
<a href=""[page:first]"">首页</a>
<a href=""[page:front]"">前一页</a>
{pagenum:5}
{class:class1}{checked:class2}
<a href=""[page:url]"" [class]>[page:num]</a>
{/pagenum}
<a href=""[page:next]"">后一页</a>
<a href=""[page:last]"">尾页</a>
<a>记录总数：[page:recordcount]</a>
<a>分页总数：[page:pagecount]</a>
<a>当前页：[page:pagenow]</a>
{/garlevex:publicpage}
本标签分页与内容列表标签配合使用，其功能是用来对列表页的记录进行翻页处理
photonews“{}”中出现此标签表示仅显示带图片的新闻（上传了主图的）
videonews“{}”中出现此标签表示仅显示带视频的新闻
search“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】
其中“photonews videonews donforgd donfortj donfortt sort=asc|desc order=字段1|字段2 num=10”
的值须与列表标签保持一致方可正确分页
{class:class1}{checked:class2}：此处必填，如果不设置请在class1与class2的值处留空
跳转网址的拼接规则是：ToUrl+Dym=页码
"));
            sb.Append("</pre></div>");
            return sb.ToString();
        }

        //专题标签
        public string BeltedorPubSpecialList()
        {
            // Special-topic tags page inside one 'xsk' wrapper: topic menu, submenu, topic content
            // list, generic pagination, topic detail and topic attributes, in that order.
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class='xsk'>");

            sb.Append("<h1>专题栏目菜单</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Topic menu sample: menu=0, or no menu option, lists the top topic columns, and a
            // positive id lists that column's children.
            sb.Append(HttpContext.Current.Server.HtmlEncode(@"
{garlevex:specialmenu  menu=专题栏目ID  class=classaa  checked=classed }
<a href=""[specialmenu:menuhref]"" [specialmenu:class]>
[specialmenu:countzero]、[specialmenu:countone]、[specialmenu:menuname]
</a>
{/garlevex:specialmenu}
可以与其它标签组合使用
 [specialmenu:menuname]：专题栏目名称
 [specialmenu:banner]：专题BANNER图
 [specialmenu:bannerone]：专题栏目图1
 [specialmenu:bannertwo]：专题栏目图2
 [specialmenu:menuhref]：专题栏目地址
“class”非当前选项时显示调用样式名
“checked”当前选项时显示调用样式名
“[specialmenu:class]”用于样式名的替换
“[specialmenu:countzero]”从0开始累加数值
“[specialmenu:countone]”从1开始累加数值
“menu=专题栏目ID”中“专题栏目ID”为0或无menu时显示所有一级栏目，>0是显示指定一级栏目下的二级栏目。
"));
            sb.Append("</pre></div>");
            sb.Append("<h1>专题子栏目菜单【与上面配置使用】</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Submenu variant using the specialsubmenu tags; its heading ties it to the menu
            // sample above.
            sb.Append(HttpContext.Current.Server.HtmlEncode(@"
{garlevex:specialsubmenu  menu=专题栏目ID  class=classaa  checked=classed }
<a href=""[specialsubmenu:menuhref]"" [specialsubmenu:class]>
[specialsubmenu:countzero]、[specialsubmenu:countone]、[specialsubmenu:menuname]
</a>
{/garlevex:specialsubmenu}
可以与其它标签组合使用
 [specialsubmenu:menuname]：专题栏目名称
 [specialsubmenu:banner]：专题BANNER图
 [specialsubmenu:bannerone]：专题子栏目图1
 [specialsubmenu:bannertwo]：专题子栏目图2
 [specialsubmenu:menuhref]：专题栏目地址
“class”非当前选项时显示调用样式名
“checked”当前选项时显示调用样式名
“[specialsubmenu:class]”用于样式名的替换
“[specialsubmenu:countzero]”从0开始累加数值
“[specialsubmenu:countone]”从1开始累加数值
“menu=专题栏目ID”中“专题栏目ID”为0或无menu时显示所有一级栏目，>0是显示指定一级栏目下的二级栏目。
"));
            sb.Append("</pre></div>");


            sb.Append("<h1>专题数据列表</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Topic content list with paging, random, media and flag options, sorted by sort and
            // order.
            sb.Append(HttpContext.Current.Server.HtmlEncode(@"
{garlevex:specialcontent  menu=专题栏目ID  page num=10 random pageno photonews videonews  donforgd donfortj donfortt donforts search sort=desc order=donforid }
<a href=""[specialcontent:outzturl]"" [specialcontent:class]>
[specialcontent:countzero]、[specialcontent:countone]、[specialcontent:donforztbt]
</a>
{/garlevex:specialcontent}
可以与其它标签组合使用
“class”非当前选项时显示调用样式名
“checked”当前选项时显示调用样式名
“[specialcontent:class]”用于样式名的替换
“[specialcontent:countzero]”从0开始累加数值
“[specialcontent:countone]”从1开始累加数值
“menu=专题栏目ID”中“专题栏目ID”为0或无menu时显示所有一级栏目，>0是显示指定一级栏目下的二级栏目。
[specialcontent: outflmc]：上级栏目名称
[specialcontent:recordcount]：专题记录总数
[specialcontent:outzturl]：专题详情URL
[specialcontent:donforztbt]：专题标题
[specialcontent:donforszm]：标题首字母
[specialcontent:donfordjs]：专题点击数
[specialcontent:donforsj]：添加时间
[specialcontent:donfortpdz]：图片地址
[specialcontent:donfortpbt]：图片标题
[specialcontent:donforztsp]：专题视频
[specialcontent:donforspbt]：视频标题
[specialcontent:donforztgy]：专题概要
[specialcontent:donforztxq]：专题详情
"));
            sb.Append("</pre></div>");

            // The generic pagination fragment, already encoded, goes between the topic list and
            // the detail sample.
            sb.Append(BeltedorPubPublicPageList());
            sb.Append("<h1>专题详情展示</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Topic detail sample with dzt set to an id or to the current dzt. The notes inside
            // say the nested video and image blocks are left out when their address is empty.
            sb.Append(HttpContext.Current.Server.HtmlEncode(@"
{garlevex:specialdisplay dzt=专题ID|dzt }
自动编号	[specialdisplay:callalorId]
专题标题	[specialdisplay:donforztbt]
标题首字母	[specialdisplay:donforszm]
专题点击数	[specialdisplay:donfordjs]
添加时间	[specialdisplay:donforsj]
添加用户	[specialdisplay:donfortjr]
图片地址	[specialdisplay:donfortpdz]
图片标题	[specialdisplay:donfortpbt]
专题视频	[specialdisplay:donforztsp]
视频标题	[specialdisplay:donforspbt]
专题概要	[specialdisplay:donfoztgy]
专题详情	[specialdisplay:donforztxq]
作者	[specialdisplay:donforzz]
标题颜色	[specialdisplay:donforys]
上级栏目URL	[specialdisplay:outztlmwz]
上级栏目名称	[specialdisplay:outztlmmc]
前一篇链接[specialdisplay:prevlink] 
前一篇标题[specialdisplay:prevtitle] 
后一篇链接[specialdisplay:nextlink] 
后一篇标题[specialdisplay:nexttitle] 
//下为视频内嵌标签，如果视频地址为空则整段不显示
{specialdisplay:playvideo}
 <a href=""[specialdisplayvideo:videourl]"" class=""xzlj"">视频链接</a>
 {/specialdisplay:playvideo}
//下为图片内嵌标签，如果图片地址为空则整段不显示
{specialdisplay:images}
<a href=""[specialdisplayimages:imagesurl]"" class=""xzlj"">图片链接</a>
 {/specialdisplay:images}
{/garlevex:specialdisplay}
"));
            sb.Append("</pre></div>");
            sb.Append("<h1>专题详情属性调用</h1>");
            sb.Append("<div class='dmk'><pre>");
            // Attribute list for a topic, filtered by dzt and sxz and sorted descending by
            // CallalorZjsj.
            sb.Append(HttpContext.Current.Server.HtmlEncode(@"
{garlevex:specialattribute  num=0  dzt=专题ID|dzt  sxz=属性值 sort=desc order= CallalorZjsj }
自动编号	[specialattribute:donforid]
所属栏目	[specialattribute:donforsslm]
所属专题	[specialattribute:donforssxq]
所属附加属性	[specialattribute:donforsssx]
所属版块分类	[specialattribute:donforssbk]
文章ID		[specialattribute:callalorWzid]
导入标题	[specialattribute:donfordrbt]
导入图片	[specialattribute:donfordrtp]
导入视频	[specialattribute:donfordrsp]
导入摘要	[specialattribute:donfordrzy]
是否审核	[specialattribute:donforsfsh]
添加方式	[specialattribute:donfortjfs]
增加时间	[specialattribute:donforzjsj] 
从0开始的ID编号 [specialattribute:countzero]
从1开始的ID编号[specialattribute:countone]
跳转导入文章详细地址 [specialattribute:outzturl]
{/garlevex: specialattribute}
"));
            sb.Append("</pre></div>");

            sb.Append("</div>");
            // Returns the page; the wrapper div was closed by the previous append.
            return sb.ToString();

        }

        #endregion
    }
}
