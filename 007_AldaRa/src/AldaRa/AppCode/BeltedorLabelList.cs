/*
 * Builds the HTML help pages that list the template tags an administrator can paste into site
 * templates. Each public method fills a StringBuilder and returns its text. Most sections sit in a
 * div of class xsk, and each sample sits in a div of class dmk, where its text is passed through
 * Server.HtmlEncode inside a pre block so its markup shows as source. TyLabel and BeltedorPubModel
 * give the general and per-group pages, TyLabelYj, TyLabelEj and TyLabelSj splice section IDs read
 * from the request, and TyLabelModel picks samples by a module type read from the database. Shared
 * fragment helpers are called by several of these, and most encoding goes through
 * HttpContext.Current, so the methods need a live web request.
 */
using System;
using System.Web;
using System.Web.Configuration;
using System.Data;
using System.Text;
using System.Xml.Schema;
using System.Xml.XPath;
using FennoNor;
using TalraRa;
using AldaRaSub;
namespace AldaRa.AppCode
{
    /// <summary>
    /// Declares no fields, so every method builds its output only from literals, request values and
    /// database reads. Any instance is as good as another, which is why BeltedorPubModel can create
    /// a fresh one just to reach TyLabel.
    /// </summary>
    public class BeltedorLabelList
    {
        /// <summary>
        /// Produces the general tag reference page. It starts with the member push tags and a plain
        /// placeholder list, adds a domain-licence form only on the main domain, then adds encoded
        /// samples for sharing, menus, breadcrumbs, titles, search, loops, comments, tags and
        /// keywords, and ends with the public pager. One xsk div is opened at the start and closed
        /// only after the pager, so every section shares that single wrapper. BeltedorPubModel
        /// returns this page for any Dmk value it does not match.
        /// </summary>
        public string TyLabel()
        {
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            // hdhname is reused by every section. Each block assigns a new sample, encodes it and
            // appends it. A block that skipped the assignment would encode and append the
            // previous, already encoded text again, so entities would show doubled on the page.
            string hdhname = "";
            // FentaToSendLabel's text is appended raw inside the opening xsk div, so its h1 and br
            // tags render as real headings and breaks rather than being shown as source like the
            // later samples.
            txt.Append("<div class='xsk'>"+FentaToSendLabel()+"");
            txt.Append("<h1>网站通用替换标签</h1>");
            // This placeholder list is appended without HtmlEncode and without a pre block. The br
            // tags in it render as line breaks, while the brace and bracket placeholders contain
            // no characters that HTML treats specially, so they display as written.
            txt.Append("<div class='dmk'>\r\n" + 
            "            {garlevex:deletecachedir}删除缓存目录中超过缓存时间的标签，仅在启缓存时有效\r\n" +
            "            {garlevex:adminloginok}检测是否登录后台，如果有登录跳转到后台，未登录不予处理<br>\r\n" +
            "            {garlevex:sitegs}公司名称<br>\r\n" +
            "            {garlevex:indexlink}网站首页链接<br>\r\n" +
            "            {garlevex:sitebt}网站标题<br>\r\n" +
            "            {garlevex:banner}当前栏目的BANNER图<br>\r\n" +
            "            {garlevex:sitegjc}网站关键词<br>\r\n" +
            "            {garlevex:sitems}网站描述<br>\r\n" +
            "            {garlevex:sitejym}网站域名<br>\r\n" +
            "            {garlevex:sitelogo}网站LOGO<br>\r\n" +
            "            {garlevex:sitemb}网站模板<br>\r\n" +
            "            {garlevex:siteml}网站所在目录<br>\r\n" +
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
            "            [specialcatagorytitle:ID号|dzl]专题栏目标题，ID号时指定链接，dzl时当前栏目链接\r\n" +
            "            [specialcatagorylink:ID号|dzl]专题栏目链接，ID号时指定链接，dzl时当前栏目链接\r\n" +
            "            [specialcontenttitle:ID号|dzt]专题内容标题，ID号时指定链接，dzt时当前内容链接\r\n" +
            "            [specialcontentlink:ID号|dzt]专题内容链接，ID号时指定链接，dzt时当前内容链接\r\n" +
            "            {garlevex:searchkey}当前搜索关键词<br>\r\n" +
            "            {templatefile:[模板文件名]} 模板文件嵌套标签<br>\r\n" +
            "            [module:自定义模块变量名] 辅助自定义模块调用<br>\r\n" +
            "            [contenttitle:内容编号]详细内容标题<br>\r\n" +
            "            [contentlink:内容编号]详细内容链接<br>\r\n" +
            "            [contentdemo:内容编号]详细文章内容<br>\r\n" +
            "            {contentdemo:内容ID号} 显示指定ID号的详细内容，内嵌标签不参与解析<br>\r\n" +
            "            {contenttitle:内容ID号} 显示指定ID号的标题，内嵌标签不参与解析<br>\r\n" +
            "            {garlevex:sheng}来访省名【非静态模式下有效】<br>\r\n" +
            "            {garlevex:shi}来访城市名【非静态模式下有效】<br>\r\n"+
            "            {garlevex:fwqip}服务器IP<br>\r\n" +
            "            {garlevex:khdip}客户端IP<br>\r\n" +
            "            {parametercount:内容ID}返回内容性能参数的总数量\r\n" +
            "                </div>");
            // The licence section is added only when the host returned by AldaRaGetDomain,
            // lowercased, contains TalraRa.AllVar.MainDomain. On any other host the page goes
            // straight from the placeholder list to the sharing sample, and hdhname stays an empty
            // string until that sample assigns it.
            if (AldaRaSub.AldaRaFun.AldaRaGetDomain().ToLower().Contains(TalraRa.AllVar.MainDomain) == true)
            {
                txt.Append("<h1>官网域名授权代码</h1>");
                txt.Append("<div class='dmk'><pre>");
                // The sample form holds fields for domain, licence type, verification code,
                // contact and phone. Its script sends them by jQuery GET to default.aspx with
                // Get=1 and CallalorDo=regedit, splits the reply on '|' and shows the second part
                // in the hdhcmsjcm span. For example, a reply of "1|ABC" would display ABC.
                hdhname = @"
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
                // Encoding turns the sample's angle brackets, quotes and ampersands into entities.
                // The browser therefore shows the form and script as text inside the pre block
                // instead of rendering a working form on the help page.
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
                txt.Append(hdhname);
                txt.Append("</pre></div>");
            }
            // From here on each section follows the same order: an h1 heading, a dmk div with an
            // opening pre, the encoded sample, and then the closing pre and div. If a closing
            // append were dropped, every later section would end up nested inside the unclosed
            // block.
            txt.Append("<h1>微信APP分享，一个页面只能嵌入一次</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The sharing sample pairs an opening and a closing brace tag with bracketed
                // settings between them: type, title, description, image and link. The heading
                // states that a page may embed it only once, and the trailing note says it needs
                // the mobile site and a verified WeChat service account.
                hdhname=@"
{garlevex:appshare}
  [appshareapp:分享的类型，默认为wx]
  [appsharetitle:分享的标题名称]
  [appsharedesc:分享的描述]
  [appshareimage:分享的主图]
  [appsharelink:分享访问的链接]
{/garlevex:appshare}
开启手机网站，同时接入了微信服务号，通过认证后可以正常使用当前标签";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>主菜单标签及调用</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The plain main-menu sample writes the home link by hand before the
                // {garlevex:mainmenu} loop. Inside the loop each first-level section fills the
                // bracket fields. The notes say that [mainmenu:count] starts at 1 and
                // [mainmenu:0count] at 0. Doubled quotes in the verbatim string come out as single
                // quote characters in the sample.
                hdhname = @"<ul>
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
[mainmenu:lmtone]：栏目图一
[mainmenu:lmttwo]：栏目图二";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>主菜单标签及调用（带首页及样式标签）</h1>");
            txt.Append("<div class='dmk'><pre>");
                // This variant moves the home item and the styling into the opening tag. home=
                // names the home entry, class= is the normal style and checked= is the style for
                // the current item. [mainmenu:class] then prints whichever of the two applies, for
                // example class=cssname or class=classed.
                hdhname = @"<ul>
 {garlevex:mainmenu home=首页 class=cssname checked=classed}
 <li>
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
[mainmenu:class]：设置普通的样式名
checked=classed：设置当前页或选择成功后的样式名
[mainmenu:href]：设置栏目跳转的地址
[mainmenu:count]：栏目的当前排列ID，从1开始
[mainmenu:class]：显示样式信息，比如“class=classname或class=classed”
[mainmenu:title]：显示栏目的名称
[mainmenu:subtitle]：显示栏目副标题
[mainmenu:subremark]：显示栏目描述
[mainmenu:id]：一级栏目的ID
[mainmenu:demo]：一级栏目的描述
[mainmenu:lmtone]：栏目图一
[mainmenu:lmttwo]：栏目图二
[mainmenu:lmtbnt]：BANNER图";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>当前位置面包屑标签及调用</h1>");
            txt.Append("<div class='dmk'><pre>");
                // Within the position loop each level prints either as a link or as plain title
                // text. The line after the loop shows the result for three levels.
                // [position:nodid] leaves out the level that carries the Did value.
                hdhname = @"
首页
{garlevex:position} 
 >>[position:link]|[position:title]
 [position:nodid]
{/garlevex:position}
首页 >>新闻发布 >>公司新闻 
[position:link]带链接的面包屑导航
[position:title]不带链接的面包屑导航
[position:nodid]不显示Did值所在的面包屑";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>当前路径标题标签及调用</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The sitetitle sample repeats [sitetitle] followed by the separator, so that
                // separator decides how the level titles are joined. Per the notes, with no
                // separator only the current page title or SEO title is printed.
                hdhname = @"
{garlevex:sitetitle}[sitetitle]-{/garlevex:sitetitle}
根据当前的层及自动生成路径标题
“-”为分隔符及位置，没有分隔符时直接显示当前页的标题或SEO标题
";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>列表所有栏目标签</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The menulist sample has one block per level, menuyj, menuej and menusj, and each
                // block sets its own pair of unselected and selected styles. Per the notes, num=n
                // limits the count, and a non-number or 0 lists everything. menu=0 starts at the
                // first level, a first-level ID starts at its second-level children, and a
                // second-level ID starts at the third level. single keeps the list to one layer,
                // and allmenu shows every menu.
                hdhname = @"
{garlevex:menulist single allmenu num=n menu=0|id|dyj|dej}
{menuyj}
 {yjclass:class1}{yjchecked:class2}
 <li class=""yj"">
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
 <li class=""ej"">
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
 <li class=""sj"">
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
[menulist:class]：栏目相关样式
[menulist:title]：栏目名称
[menulist:subtitle]：栏目副标题
[menulist:subremark]：栏目描述
[menulist:demo]：栏目描述
[menulist:lmtone]：栏目图一
[menulist:lmttwo]：栏目图二
[menulist:lmtbnt]：BANNER图
[menulist:yjcountjsq]：统计从0开始
[menulist:1yjcountjsq]：统计从1开始
[menulist:ejcountjsq]：统计从0开始
[menulist:1ejcountjsq]：统计从1开始
[menulist:sjcountjsq]：统计从0开始
[menulist:1sjcountjsq]：统计从1开始
";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>三级菜单标签及调用</h1>");
            txt.Append("<div class='dmk'><pre>");
                // thrmenu lists the third-level sections under the second-level section given by
                // menu, either dej for the current one or an explicit ID. class and checked name
                // the styles for other items and for the current one, [thrmenu:class] outputs the
                // chosen style, and [thrmenu:count] counts from 1.
                hdhname = @"
{garlevex:thrmenu menu=dej|二级编号 class=class checked=classed}
 <a href=""[thrmenu:href]"" [thrmenu:class]>
 [thrmenu:dsj]、[thrmenu:count]、[thrmenu:title]
<img src=""[thrmenu:lmtone]"" >
<img src=""[thrmenu:lmttwo]"" >
<img src=""[thrmenu:lmtbnt]"" >
 </a>
[thrmenu:lmtone]：栏目图一地址
[thrmenu:lmttwo]：栏目图二地址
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
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>系统自带搜索框</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The built-in search form posts the keyword field CallalorGjc to ?action=ok. The
                // class names Wzk and Tjk are the ones the sample expects the site stylesheet to
                // style.
                hdhname = @"
<form action=?action=ok method=""post"">
<input type=""text"" value="""" name=""CallalorGjc"" class=""Wzk"">
<input type=""submit"" value=""搜一下"" name=""CallalorTjk"" class=""Tjk"">
</form>
";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>自定义模板搜索框</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The custom-template search form matches the built-in one except for the hidden
                // Get=3 field, which is the only thing that tells the two kinds of search apart in
                // the posted data.
                hdhname = @"
<form action=?action=ok method=""post"">
<input type=""text"" value="""" name=""CallalorGjc"" class=""Wzk"">
<input type=""submit"" value=""搜一下"" name=""CallalorTjk"" class=""Tjk"">
<input type=""hidden"" value=""3"" name=""Get"" class=""Tjk"">
</form>
";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>管理员新闻发布数量统计</h1>");
            txt.Append("<div class='dmk'><pre>");
                // In adminauthor, member=0 counts back-end administrators and member=1 counts
                // front-end members. column, bigclass and smallclass take either the dyj, dej or
                // dsj keyword or a fixed ID. The notes state that sort and order currently apply
                // to members only.
                hdhname = @"
{garlevex:adminauthor member=0|1 column=0|dyj|栏目编号 bigclass=dej|栏目编号 smallclass=dsj|栏目编号 sort=排序方式order=排序字段名}
	[adminauthor:user]  管理员名称
	[adminauthor:name]  管理员姓名
	[adminauthor:amount] 发新闻数量
	[adminauthor:href] 管理员空间访问地址
{/garlevex:adminauthor}
member：0=后台管理员，1=前台会员
排序字段与排序方式暂时只支持会员
";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>取得指定字符串的长度，返回字符串的长度</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The length tag takes the text inside its square brackets and is replaced by that
                // text's length. Like every other sample here, it is encoded before being
                // appended.
                hdhname = @"
取得指定字符串的长度，返回字符串的长度
{garlevex:length[AldaRaString]}
AldaRaString:要计算长度的字符串

";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>从指定字符串中截取指定长度的新字符串</h1>");
            txt.Append("<div class='dmk'><pre>");
                // leftstr takes the text and the wanted length inside the brackets, separated by
                // '='. The worked example in the sample asks for the first 8 characters of the
                // text that stands before the '='.
                hdhname = @"
 从指定的字符串中截取指定长度的字符替换
 所有替换的字段串不能不包括有相应的定节符
 {garlevex:leftstr[AldaRaString=AldaRaLength]}
 AldaRaString:要截取长度的字符串
 AldaRaLength:截取的长度
 {garlevex:leftstr[这个就是要截取的字符器，“=”号后在就是要截取的长度=8]}
";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>IF条件判断语句：</h1>");
            txt.Append("<div class='dmk'><pre>");
                // Per the notes, '=' compares either numbers or text, while '>' and '<' compare
                // numbers only. Either side may itself be a built-in tag, and {else} separates the
                // branch used when the test fails.
                hdhname = @"
{garlevex:if[LeftContent操作符RightContent]}
  内容1
{else}
  内容2
{/garlevex:if}
“[]”是的=是比较符，可以是“=、>、<”三种操作符，其中“=”可以是数字，也可以是字符型比较，“>、<”只能比较数字型
“[]”中左边LeftContent表示当前判断的左字符，右边RightContent表示当前判断的右字符，其中左右字符都可以是系统内置的标签
“()”内的左右两边为待比较的字符，“操作符”可为“>、<、=”三种符号比较时均以字符的形式进行比较
";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>for循环标签：</h1>");
            txt.Append("<div class='dmk'><pre>");
                // Per the notes, the direction marker is ++ or --, and ++ is used when neither is
                // given. Counting up needs end greater than start, and counting down needs end
                // less than start. step defaults to 1 when empty, and once makes the body run a
                // single time even when the start already fails the condition.
                hdhname = @"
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
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>文章评论分页显示标签调用(不带盖楼功能)：</h1>");
            txt.Append("<div class='dmk'><pre>");
                // This comment list has no reply nesting. pageno turns on paging, and num=2 shows
                // two comments per page. [comment:donfornc], donforsj, donforip and donforlr fill
                // in the poster, time, IP and text.
                hdhname = @"
 {garlevex:comment pageno num=2}
  <div class=""plwkj"">
  <div class=""plbtd"">
   [comment:donfornc] 发表评论 [comment:donforsj] ip：[comment:donforip]
  </div>
   [comment:donforlr]
  </div>
 {/garlevex:comment}
";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("文章评论分页标签（统一调用通用标签，请注意参数的设置）：</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The comment pager reuses the general pageno tag with comment as its source. Its
                // num, sort and order must match the comment list so that the page links line up.
                // {pagenum:n} wraps the numbered link that repeats, and {class:...}{checked:...}
                // give the normal and current-page styles.
                hdhname = @"
{garlevex:pageno comment num=2 sort=desc order=donforsj}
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
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>文章评论标签（请原样放于内容展示模块）：</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The comment form posts CallalorDo=hdhpl together with the four current IDs, dyj,
                // dej, dsj and did, so the server can tie the comment to the content being shown.
                hdhname = @"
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
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>文章评论分页标签（统一调用通用标签，请注意参数的设置）</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The nested-reply sample keys each reply box by pl[comment:donforid] and toggles
                // it with openclose(). That id is also posted as CallalorYt, so the reply is
                // attached to its parent comment.
                hdhname = @"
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
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>给定固定的Tag标签列表</h1>");
            txt.Append("<div class='dmk'><pre>");
                // Fixed tags are listed inline in tags=[...] and split on ',' or '|'.
                // [taglist:zero] and [taglist:one] number them from 0 and from 1, and
                // [taglist:link] gives each tag's jump address.
                hdhname = @"
            {garlevex:taglist tags=[关键词1|关键词2]}
             <A title='[taglist:title]' href='[taglist:link]'>[taglist:zero]|[taglist:one]、[taglist:title]</A>
            {/garlevex:taglist}
            [关键词1|关键词2]：tag集，多个TAG用“,”或“|”分隔，TAG要放在“[]”中
            [taglist:title]：tag名称
            [taglist:link]：tag的链接
            [taglist:zero]：从0开始，TAG的索引号
            [taglist:one]：从1开始，TAG的索引号
            ";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>从Tags内容表中取Tag并进行跳转系列标签</h1>");
            txt.Append("<div class='dmk'><pre>");
            // For tags read from the Tags table, the notes say the order field defaults to
            // CallalorSszs and sort defaults to Desc.
            hdhname = @"
            {garlevex:taglist code=Tags代号 num=数字  sort=desc|asc order=CallalorSxsj|CallalorDjzs|CallalorSszs }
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
            Sort的排序方法包括Desc 与 Asc ，默认为Desc
            Tags代号：是指Tags分类表中“分类CODE”的的值
            ";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            //keyword数据
            txt.Append("<h1>内容页关键词跳转到搜索模板列表</h1>");
            txt.Append("<div class='dmk'><pre>");
                // keyword loops over the current content's keywords, and each [keyword:href] links
                // to the search template for that word.
                hdhname = @"
            {garlevex:keyword}
            <A title=""[keyword:title]"" href=""[keyword:href]"">[keyword:title]</A>
            {/garlevex:keyword}
            ";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>内容页关键词指定条数文章标题列表</h1>");
            txt.Append("<div class='dmk'><pre>");
                // keyrecord lists num articles that share keywords with the current content, or
                // that match the words given in keyword=, separated by commas. random, photonews,
                // videonews, donforgd, donfortj and donfortt take effect just by appearing in the
                // tag. When both bigclass and smallclass are left out, the list covers all
                // articles on the site.
                hdhname = @"
{garlevex:keyrecord num=10  [keyword=关键] column=栏目编号 bigclass=dej smallclass=dsj random photonews videonews  donforgd donfortj donfortt sort=desc order=donforsj }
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
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            //分页
            txt.Append(BeltedorPubPublicPageList());
            txt.Append("</div>");
            return txt.ToString();
        }
        /// <summary>
        /// Builds the channel-page reference for a first-level section. The Dyj request value is
        /// spliced into the sample tags before encoding, so a request with Dyj=3 shows
        /// [bigtitle:3], [bigsubtitle:3] and [biglink:3]. The page ends with the second-level menu
        /// sample and the webcatalog sample.
        /// </summary>
        public string TyLabelYj()
        {
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            string hdhname = "";
            string Dyj = AldaRaSub.AldaRaFun.AldaRaRequest("Dyj");
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>频道页标签</h1>");
            txt.Append("<div class='dmk'><pre>");
            hdhname = @"
[bigtitle:" + Dyj + @"] 一级栏目标题
[bigsubtitle:" + Dyj + @"] 一级栏目副标题
[biglink:" + Dyj + @"] 一级栏目链接
";
            // Encoding happens after the request value is spliced in. Any markup characters in Dyj
            // are therefore shown as text inside the pre block and never rendered.
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>一级栏目下二级栏目列表</h1>");
            txt.Append("<div class='dmk'><pre>");
                // This menulist sample takes no menu or level options. Its notes list only
                // second-level counters and numbers, because the page covers the children of one
                // first-level section.
                hdhname = @"
{garlevex:menulist}
<A title=""[menulist:title]"" href=""[menulist:href]"" alt=""[menulist:demo]"">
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
";
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>列表所有二级栏目及栏目下文章</h1>");
            txt.Append("<div class='dmk'><pre>");
                // webcatalog repeats once for each child section, and the nested cataloglist lists
                // up to num articles of that child, with photonews and videonews as filters. Per
                // the notes, [hdhcatalog:cataid] is a second-level ID on a first-level channel and
                // a third-level ID on second- or third-level pages.
                hdhname = @"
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
                hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("</div>");
            return txt.ToString();
        }
        /// <summary>
        /// Same layout as TyLabelYj, but it reads Dyj and Dej from the request and shows one block
        /// per level. The second-level block reuses the big* tag names with the Dej value. For
        /// example, Dyj=1 and Dej=7 give [bigtitle:1] in the first block and [bigtitle:7] in the
        /// second.
        /// </summary>
        public string TyLabelEj()
        {
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            string hdhname = "";
            string Dyj = AldaRaSub.AldaRaFun.AldaRaRequest("Dyj");
            string Dej = AldaRaSub.AldaRaFun.AldaRaRequest("Dej");
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>一级栏目标签</h1>");
            txt.Append("<div class='dmk'><pre>");
            hdhname = @"
[bigtitle:" + Dyj + @"] 一级栏目标题
[bigsubtitle:" + Dyj + @"] 一级栏目副标题
[biglink:" + Dyj + @"] 一级栏目链接
";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>二级栏目标签</h1>");
            txt.Append("<div class='dmk'><pre>");
            hdhname = @"
[bigtitle:" + Dej + @"] 二级栏目标题
[bigsubtitle:" + Dej + @"] 二级栏目副标题
[biglink:" + Dej + @"] 二级栏目链接
";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("</div>");
            return txt.ToString();
        }
        /// <summary>
        /// Extends TyLabelEj with a third block for the Dsj request value, which uses the small*
        /// tag names. Three request values therefore give three blocks, in first, second and third
        /// level order, all inside one xsk div.
        /// </summary>
        public string TyLabelSj()
        {
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            string hdhname = "";
            string Dyj = AldaRaSub.AldaRaFun.AldaRaRequest("Dyj");
            string Dej = AldaRaSub.AldaRaFun.AldaRaRequest("Dej");
            string Dsj = AldaRaSub.AldaRaFun.AldaRaRequest("Dsj");
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>一级栏目标签</h1>");
            txt.Append("<div class='dmk'><pre>");
            hdhname = @"
[bigtitle:" + Dyj + @"] 一级栏目标题
[bigsubtitle:" + Dyj + @"] 一级栏目副标题
[biglink:" + Dyj + @"] 一级栏目链接
";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>二级栏目标签</h1>");
            txt.Append("<div class='dmk'><pre>");
            hdhname = @"
[bigtitle:" + Dej + @"] 二级栏目标题
[bigsubtitle:" + Dej + @"] 二级栏目副标题
[biglink:" + Dej + @"] 二级栏目链接
";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>三级栏目标签</h1>");
            txt.Append("<div class='dmk'><pre>");
            hdhname = @"
[smalltitle:" + Dsj + @"] 三级栏目标题
[smallsubtitle:" + Dsj + @"] 三级栏目副标题
[smalllink:" + Dsj + @"] 三级栏目链接
";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("</div>");
            return txt.ToString();
        }
        /// <summary>
        /// Returns the reference for one section's module type. The type is looked up by Dej, while
        /// Dyj, Dej and Dsj are passed unchanged into the list, pager and form samples. Dsj
        /// defaults to "0", which shows up as smallclass=0|dsj. When Dej is not a positive number,
        /// no query runs and an empty string comes back.
        /// </summary>
        public string TyLabelModel(string Dyj,string Dej, string Dsj="0" )
        {
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            string hdhname = "";
            string hdhstr = "";
            string dschlm = "";
            // AldaRaGetNum turns Dej into a number. Only a positive result leads to the lookup,
            // and the same numeric result, not the raw Dej text, is what goes into the SQL below.
            if (AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) > 0)
            {
                // Example: Dej "7" builds a query for CallalorMs of the CallalorWzLm row whose
                // CallalorId is 7. The table name carries the prefix returned by SjkQz().
                hdhname = "select CallalorMs from " + TalraRa.AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Dej);
                // GetFieldValue returns the named column of the query's result, and that text
                // selects the case below. The comparison is case-sensitive, so "News" would not
                // match "news".
                dschlm = AldaRaData.GetFieldValue(hdhname, "CallalorMs");
                // CallalorMs holds the section's module type. An unknown type, an empty value or a
                // missing row falls to default, which appends nothing.
                switch (dschlm)
                {
                    // Single-page sections get only a display sample written out in full by hand.
                    // It does not use BeltedorPubDisplay, and there is no list, pager or
                    // BeltedorDisplayPublic block, because a single page has no list to show.
                    case "page":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>单页内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
	[display:donformc]   标题
	[display:donfortp]   图片
    [display:donforgjc]  关键词
	[display:donforzy]   摘要描述
	[display:donforxbt]  小标题
	[display:donforlr]  详细内容
	[display:donforurl]  外链网址
	[display:donforwz]   位置坐标
	[display:donfordz]   详细地址
    [display:donfordjs]  查看次数
	[display:outtopmc]  一级栏目名称
	[display:outtopurl] 一级栏目网址
	[display:outdlbmc]  二级目名称
	[display:outdlburl]  二级栏目URL
	[display:outxlbmc]  三极栏目名称
	[display:outxlburl]  三级栏目URL
	[display:outwzid]  编号
	[display:outlink]  本文内容链接（这是文章的指向链接由系统自动生成）
	[display:outsjyyr]   发布时间(年-月-日)
	[display:outculsum]  JS统计文章查看次数并显示次数
	[display:outculxs]  JS显示阅读次数不统计
	[display:outcultj]  JS统计阅读次数不查看
	[display:prevlink] 前一篇链接
	[display:prevtitle] 前一篇标题
	[display:nextlink] 后一篇链接
	[display:nexttitle] 后一篇标题
	[display:outphoto] 完整图片标签，此替换带“<img src='图片地址' />”完整替换，请注意设置标签。图片文章没有上传图片则替换为空。	//下为图片内嵌标签，如果图片地址为空则整段不显示
	{display:images}
     <a href='[displayimages:imagesurl]' class='xzlj'>图片链接</a>
 	{/display:images}
{/garlevex:display}
“[]”内的内容是可选项，值说明如下：
column是一级栏目编号，值可以是一级栏目的指定ID号，值也可以为dyj时表示为动态一级栏目ID号
bigclass是二级栏目编号，值可以是二级栏目的指定ID号，值也可以为dej时表示为动态二级栏目ID号smallclass是三栏目编号，值可以是三级栏目的指定ID号，值也可以为dsj时表示为动态三级栏目ID号
content是文章内容的编号，值可以是文章的指定ID号，值也可以为did时表示为动态文章ID号。
";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("</div>");
                       
                       break;
               case "news":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The list pattern for most types is: the type-specific fields, then the
                        // shared content fields, and then the whole thing wrapped in a
                        // {garlevex:content} tag with its notes by BeltedorPubContentTopBom.
                        // Wrapping must come after the shared fields are added, so that they end
                        // up inside the tag.
                        hdhstr = @"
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
 [content:donforlr]   详细内容
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforplsl]  评论条数
";
                        hdhstr = hdhstr + BeltedorPubContent();
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");

                        // Each display sample opens with the note that on a detail page the
                        // bracketed column, bigclass, smallclass and content options can be
                        // dropped. On other pages they pick the content, where dyj, dej, dsj and
                        // did stand for the current IDs.
                        txt.Append("<h1>内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
 [display:donforlr]   详细内容
 [display:donforplsl]  评论条数
";
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        // The display list for each type is closed by hand after the shared
                        // display fields are added. BeltedorPubDisplay does not emit the closing
                        // tag itself.
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        // After the list and display samples come the pager, built with the same
                        // three IDs so its column, bigclass and smallclass match the list tag, and
                        // then the shared parameter, album and video blocks from
                        // BeltedorDisplayPublic. The xsk div opened at the start of the case is
                        // closed last.
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                    // Products follow the news layout and add price, stock, item number and
                    // location fields. They also add shopping samples after the pager: a cart
                    // form, a cart AJAX address, a buy-now form and a multi-spec condition.
                    case "product":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
                        hdhstr = hdhstr + BeltedorPubContent();
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");

                        txt.Append("<h1>内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   标题
 [display:donforxbt]  小标题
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
 [display:donforlr]   详细内容
 [display:donforybj]  市场价
 [display:donforyhj]  优惠价
 [display:donfordjs]  查看次数
 [display:donforplsl]  评论条数
 [display:donforkcsl] 库存数量
 [display:donforsphh] 商品货号
 [display:gwcurl]  加入的购物车链接（这是文章的指向链接由系统自动生成）
 [display:buyurl]  直接下单链接（这是文章的指向链接由系统自动生成）
";
                        // The product display list gains the shared display fields, so tags such
                        // as [display:donfordjs] can appear twice in the final sample, once from
                        // the product list and once from the shared fragment.
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        // In this case the pager comes before the shopping forms, and
                        // BeltedorDisplayPublic is added last, after the multi-spec sample, so the
                        // order of sections differs from news.
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append("<h1>加入购物车表单</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The add-to-cart and buy-now forms post the same fields, Get=1, the
                        // content ID from {garlevex:did}, a quantity and PcSj=s. They differ only
                        // in CallalorDo: gwcok adds to the cart, and buyok orders at once.
                        hdhstr = @"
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>加入购物车AJAX参数</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The AJAX address in this sample carries the same fields as the cart
                        // form. Only CallalorSl changes, and per the notes the reply is the total
                        // count of items in the user's cart.
                        hdhstr = @"
{garlevex:indexlink}?Get=1&CallalorDo=gwcok&Did={garlevex:did}&DAjAx=""ok""&CallalorSl=1 
以上地址只需要对“CallalorSl”值进行改变即可 
以上地址可根据实际需要直接提交或通过AJAX调用提交到购物车
处理完后显示该用户购物车产品的总数 
";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>直接购买产品表单</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>特定状态是否存在比如多规格判断语句：</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // fixedif is a special condition whose left side, goodsnorms, asks whether
                        // a product has several specifications. The product is either the current
                        // one through did or an explicit ID. Per the notes, the word goodsnorms is
                        // reserved for this check and is not used for other comparisons.
                        hdhstr = @"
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                   // The picture-and-text type follows the news pattern unchanged: its own fields,
                   // the shared fields, the content wrapper, the display list, the pager and the
                   // public blocks. Its own fields add video, prices and store address and
                   // coordinates.
                   case "tuwen":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
 [content:donforlr]   详细内容
 [content:donforybj]  原报价
 [content:donforyhj]  优惠价
 [content:donforbjdw] 报价单位
 [content:donforplsl]  评论条数
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforxbt]  小标题
 [content:donforwz]  位置坐标
 [content:donfordz]  门店地址
";
                        hdhstr = hdhstr + BeltedorPubContent();
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");

                        txt.Append("<h1>内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
 [display:donforlr]   详细内容
 [display:donforwz]  位置坐标
 [display:donfordz]  门店地址
";
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                    // Messages get neither the shared field list nor BeltedorPubContentTopBom. The
                    // content tag is written inline with only column and bigclass, and the
                    // parameters Dyj and Dej are spliced in. For example, Dyj "2" and Dej "9" give
                    // column=2|dyj bigclass=9|dej.
                    case "message":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>留言模块指定列表调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
{garlevex:content column="+Dyj+"|dyj bigclass="+Dej+ @"|dej num=4  pageno sort=asc|desc order=字段1|字段2}
 [content:donformc]   留言主题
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
pageno“{}”出现此标签表示有分页功能，无此标签表示无分页功能num 显示数量
sort=desc|asc 表示：by只取两个值，desc或asc，任取其一
order 的取值为以上“[content:”与“]”中间的值，如果是以编号进行排序则请录入“order=donforid”
";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>留言模块分页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The message pager repeats the list tag's column, bigclass, num, sort and
                        // order. Its notes say these must match the list for paging to line up,
                        // and that the class pair must be present even when left empty.
                        hdhstr = @"
{garlevex:pageno column="+Dyj+"|dyj bigclass="+Dej+ @"|dej num=4 pageno  sort=asc|desc order=字段1|字段2}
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
";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>留言录入表单</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The form action comes from BeltedorGetFun.GetDefaultFile(). The empty
                        // string concatenated right after it adds nothing.
                        hdhstr = @"
<form action=""" + BeltedorGetFun.GetDefaultFile() + @"" + @""" method=""post"" >
 留言主题：<input type=text name=""CallalorMc"" value=""""><br>
 公司名称：<input type=text name=""CallalorGjc"" value=""""><br>
 联系人：<input type=text name=""CallalorZz"" value=""""><br>
 联系电话：<input type=text name=""CallalorShr"" value=""""><br>
 联系地址：<input type=text name=""CallalorXzDz"" value=""""><br>
 电子邮件：<input type=text name=""CallalorLy"" value=""""><br>
 详细内容：<br><textarea name=""CallalorLr"" style=""width:400px;height:150px;""></textarea><br>
 <input type=""submit"" value=""提交"">
 <input type=""hidden"" value=""{garlevex:dyj}"" name=""Dyj"">
 <input type=""hidden"" value=""{garlevex:dej}"" name=""Dej"">
 <input type=""hidden"" value=""1"" name=""Get"">
 <input type=""hidden"" value=""1"" name=""SendEmailYn"">(拥有邮件功能时值为1即可发邮件给邮件接收人)
 <input type=""hidden"" value=""lyok"" name=""CallalorDo"">
</form>
";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("</div>");
                       break;
                    // Custom form sections show only a fixed display sample and a result lookup
                    // widget. There is no list, pager or shared display block for this type.
                    case "form":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>自定义表单调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   标题
 [display:donforgjc]  关键词
 [display:donforzy]   摘要描述
 [display:donforlr]  详细内容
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>表单处理结果查询</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The lookup script rejects any code whose length is not 16. Otherwise it
                        // posts the code with Dyj, Dej, BeltedorDo=cxjg and CallalorDo=formok,
                        // splits the reply on '|' and shows the first part as the title and the
                        // second as the body. Example: a reply "OK|done" sets cxjgbt to OK and
                        // cxjglr to done.
                        hdhstr = @"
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
	 $.post(""{garlevex:siteml}/" + BeltedorGetFun.GetDefaultFile() + @""",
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("</div>");
                        break;
                   // Recruitment follows the news pattern but relabels the shared fields for
                   // departments before wrapping. After the pager comes a CV form, and
                   // BeltedorDisplayPublic is not appended.
                   case "recruit":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
[content:donfortp]   封面图
[content:donformc]   招聘职位
[content:donforzz]  联系人
[content:donforzy]   联系电话
[content:donforlr]   招聘要求
[content:donforybj]   薪资待遇
[content:callalor1000]   专业要求
[content:donforsl]   招聘人数
[content:donforsphh]   学历要求
[content:donforxbt]   面试地址
[content:donfordz]   工作地点
[content:donforwz]   位置坐标（腾讯地图坐标）";
                        // Replace works on the shared text before it is wrapped. Any exact
                        // occurrence of the first argument is renamed, so the shared "三级栏目URL"
                        // line is shown as "部门URL". Text that does not occur is left as it is.
                        hdhstr = hdhstr + BeltedorPubContent().Replace("三级目名称", "部门名称").Replace("三级栏目URL", "部门URL");
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");

                        txt.Append("<h1>招聘内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
	[display:donfortp]   封面图
	[display:donformc]   招聘职位
	[display:donforzz]  联系人
	[display:donforzy]   联系电话
	[display:donforlr]   招聘要求
	[display:donforybj]   薪资待遇
	[display:callalor1000]   专业要求
	[display:donforsl]   招聘人数
	[display:donforsphh]   学历要求
	[display:donforxbt]   面试地址
	[display:donfordz]   工作地点
	[display:donforwz]   位置坐标（腾讯地图坐标）
	[display:donforlr]   招聘内容
	[display:donfordjs]  查看次数
	[display:donforwz]   外链网址
	[display:donforzro]   薪资待遇
	[display:donforone]   专业要求
	[display:donfortwo]   招聘人数
	[display:donforthr]   学历要求
";
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append("<h1>应聘简历收集提交表单：</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The application form posts as multipart/form-data to default.aspx with
                        // CallalorDo=jlok. It carries the four current IDs, so the CV arrives with
                        // the posting's section and content numbers.
                        hdhstr = @"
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("</div>");
                       break;
                   // Video sections follow the news pattern, adding the video field donforsp to
                   // both lists, and close with the pager and BeltedorDisplayPublic.
                   case "video":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
 [content:donformc]   标题
 [content:donforxbt]  小标题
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
 [content:donforplsl]  评论条数
 [content:donforlr]   详细内容
";
                        hdhstr = hdhstr + BeltedorPubContent();
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");

                        txt.Append("<h1>视频内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
下面标签在详情页可以简化为=>{garlevex:display}
非详情页调用内容时可以带上“[]”中的参数，但“[]”不用写到标签中。
{garlevex:display [column=dyj bigclass=dej smallclass=dsj content=did]}
 [display:donformc]   标题
 [display:donfortp]   图片
 [display:donforsp]   视频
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
 [display:donforlr]   详细内容
";
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                    // Money-donation sections add a submission form after the display list, then
                    // the pager and the public blocks. The display list adds totals outzkcount and
                    // outzksum for count and amount.
                    case "donation":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The donation list does not add BeltedorPubContent, unlike the other list
                        // types, so only its own fields appear inside the content tag.
                        hdhstr = @"
 [content:donfortp]   照片
 [content:donformc]   受捐项目或人：
 [content:donforly] 来源
 [content:donforbjdw]   受捐所处区域
 [content:donforsj]   添加时间
 [content:donforzy]   描述摘要
 [content:donforjssj]   捐款截止日期
 [content:callalor1000]   受捐原因或目的
 [content:donforhjxx]  相关部门鉴定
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
 [content:donforlr] 备注
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforplsl]  评论条数
";
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>捐款内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                       hdhstr = @"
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
 [display:outzkcount] 捐款总数
 [display:outzksum] 捐款总金额
";
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>提交申请捐款表单</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The donation form pre-fills the amount from [display:donforyhj], takes a
                        // quantity, and posts CallalorDo=zkok with PcSj=s and the current content
                        // ID.
                        hdhstr = @"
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                    // Goods donations follow the full list pattern, with their own fields, the
                    // shared fields and the content wrapper, and then the shared display fields,
                    // pager and public blocks. There is no submission form.
                    case "donate":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
 [content:donformc]   物品名称
 [content:donfortp]   物品照片
 [content:donforbjdw]   物品数量
 [content:donfordp]   联系人
 [content:donforsphh]   联系方式
 [content:donfordz]   联系地址
 [content:donforzy]   摘要描述
 [content:donforsj]   发布时间
 [content:donforlr] 物品描述
 [content:donforly] 数据来源
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforplsl]  评论条数
";
                        hdhstr = hdhstr + BeltedorPubContent();
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>捐款内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                       hdhstr = @"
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
 [display:donforlr] 物品描述
 [display:donforly] 数据来源
";
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                   // Vote sections follow the news pattern and add a voting form between the
                   // display sample and the pager. [content:voteitems] shows its text only once
                   // the vote has expired.
                   case "vote":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
 [content:donforlr]   详细内容
";
                        hdhstr = hdhstr + BeltedorPubContent();
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");

                        txt.Append("<h1>内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
 [display:donforlr]   详细内容
";
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>投票内容提交表单</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The vote form mixes verbatim and escaped literals and takes its action
                        // from BeltedorGetFun.GetDefaultFile(). votelist repeats once per voting
                        // item and votelist:content once per option. The notes say the input shows
                        // as checkbox or radio according to back-end settings. It posts
                        // CallalorDo=tpok with the four current IDs.
                        hdhstr = @"
<form action=""" + BeltedorGetFun.GetDefaultFile() + "\" method=\"post\" >\r\n" +
                   " {garlevex:votelist donforwz=did|num}\r\n" +
                   "  [voteitemid1]|[voteitemid0]<b>[voteitemname]</b><br>  投票项目名\r\n" +
                  "  {votelist:content}\r\n" +
                   "  <div>\r\n" +
                   "   [votelistid0]|[votelistid1]\r\n" +
                   "   <input type=\"[voteliststate]\" value=\"[votelistvalue]\" name=\"[votelistname]\" />\r\n" +
                   "  [votelistchoice]  根据后台配置显示checkbox或radio\r\n" +
                   "  </div>\r\n" +
                   "  {/votelist:content}\r\n" +
                   " {/garlevex:votelist}\r\n" +
                   @" <input type=""submit"" value=""我要投票"">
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                    // Mailbox sections get a three-step wizard plus list and display samples. The
                    // hidden divs field holds 3, the number of step panels ldxx1 to ldxx3. Each
                    // step posts with CallalorDo=ldxx and a DoStep value, then hides every panel
                    // and shows the one named by the first '|' part of the reply.
                    case "mailbox":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>信箱前台提交页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // Example of the wizard flow: a step-one reply "2|ok" alerts ok, hides all
                        // three panels and shows ldxx2. A step-two reply "3|saved|X" shows ldxx3
                        // and copies X into the hidden ThrCallalorWz field, so the final multipart
                        // form posts it with DoStep=3.
                        hdhstr = @"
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
	 $.post(""{garlevex:siteml}/" + BeltedorGetFun.GetDefaultFile() + @""",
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
	 $.post(""{garlevex:siteml}/" + BeltedorGetFun.GetDefaultFile() + @""",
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
	 $.post(""{garlevex:siteml}/" + BeltedorGetFun.GetDefaultFile() + @""",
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
<form action=""{garlevex:siteml}" + BeltedorGetFun.GetDefaultFile() + @"" + @"?get=1"" method=""post"" enctype=""multipart/form-data"">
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // The mailbox list tag is written inline with all three IDs instead of
                        // through BeltedorPubContentTopBom, so its parameter notes are repeated
                        // here. Example: Dsj "0" yields smallclass=0|dsj in both the tag and the
                        // notes.
                        hdhstr = @"
{garlevex:content column=" + Dyj + "|dyj bigclass=" + Dej + "|dej smallclass=" + Dsj + "|dsj num=4  pageno  donforgd donfortj donfortt photonews videonews search sort=asc|desc order=字段1|字段2}\r\n" +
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
                         " [content:donfordp]  处理结果\r\n" +
                         " [content:outtopmc]  一级栏目名称\r\n" +
                         " [content:outtopurl] 一级栏目网址\r\n" +
                         " [content:outdlbmc]  二级目名称\r\n" +
                         " [content:outdlburl]  二级栏目URL\r\n" +
                         " [content:outxlbmc]  三极栏目名称\r\n" +
                         " [content:outxlburl]  三级栏目URL\r\n" +
                         " [content:outwzid]  编号\r\n" +
                         " [content:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）\r\n" +
                         " [content:outcountjsq]  计数器（同一页面内计数器、由系统自动生成）\r\n" +
                         "{/garlevex:content}\r\n" +
                         "column=" + Dyj + "|dyj 显示指定二级分类ID号或根据参数传递值来动态获取分类号\r\n" +
                         "bigclass=" + Dej + "|dej 显示指定二级分类ID号或根据参数传递值来动态获取分类号\r\n" +
                         "smallclass=" + Dsj + "|dsj 显示三级栏目ID号或根据参数传递值来动态获取分类号\r\n" +
                         "donforgd“{}”出现此标签表示增加固顶条件过虑\r\n" +
                         "donfortj“{}”出现此标签表示增加推荐条件过虑\r\n" +
                         "donfortt“{}”出现此标签表示增加头条条件过虑\r\n" +
                         "pageno“{}”出现此标签表示有分页功能，无此标签表示无分页功能\r\n" +
                         "photonews“{}”中出现此标签表示仅显示带图片的信箱（上传了主图的）\r\n" +
                         "videonews“{}”中出现此标签表示仅显示带视频的信箱\r\n" +
                         "search“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】" +
                         "num 显示数量\r\n" +
                         "sort=desc|asc 表示：by只取两个值，desc或asc，任取其一\r\n" +
                         "order 的取值为以上“[content:”与“]”中间的值，如果是以编号进行排序则请录入“order=donforid”\r\n" +
                         "当bigclass与smallclass同时不在标签中表示列表的是所有站内文章数据\r\n";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append("<h1>内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        // The mailbox display sample closes its own tag inside the literal, and
                        // only the pager follows it. BeltedorDisplayPublic is not appended for
                        // this type.
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append("</div>");
                       break;
                   // Downloads follow the news pattern and add the file address, the download URL
                   // and the download count. The nested download block inside the shared fields
                   // shows the hidden and visible file links.
                   case "download":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
 [content:donforlr]   详细内容
 [content:outdownurl]  下载地址
 [content:donforplsl]  评论条数
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforxbt]  小标题
";
                        hdhstr = hdhstr + BeltedorPubContent();
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");

                        txt.Append("<h1>内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
 [display:donforlr]   详细内容
";
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                   // Case sections follow the news pattern, adding prices, location, time span,
                   // scope and award fields to both the list and display samples.
                   case "anli":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
 [content:donformc]   标题
 [content:donfortp]   图片
 [content:donforsp]   视频
 [content:donforgjc]  关键词
 [content:donforzy]   摘要描述
 [content:Callalor1000]   案例描述，限1000字
 [content:donforzz]   发布作者
 [content:donforyh]   添加用户
 [content:donforsj]   发布时间
 [content:donforyn]   是否审核
 [content:donforly]   来源
 [content:donforshr]  审核人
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
 [content:donforhjxx]  获奖信息
 [content:donforplsl]  评论条数
";
                        hdhstr = hdhstr + BeltedorPubContent();
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");

                        txt.Append("<h1>内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
";
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                    // Activities follow the donation layout. The pager comes before a submission
                    // form that is the same as the donation form, posting CallalorDo=zkok, and the
                    // display totals are labelled as participant count and amount.
                    case "activity":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>活动参与列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
                        hdhstr = hdhstr + BeltedorPubContent();
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");

                        txt.Append("<h1>内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                       hdhstr = @"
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
 [display:donforlr] 活动详情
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
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                       txt.Append("<h1>提交申请活动参与表单</h1>");
                        txt.Append("<div class='dmk'><pre>");
                       hdhstr = @"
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
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                    // Certificate sections follow the news pattern. donforxbt is relabelled as the
                    // certificate number and donforzz as the holder's name.
                    case "cert":
                        txt.Append("<div class='xsk'>");
                        txt.Append("<h1>列表页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
 [content:donformc]   证书名称
 [content:donfortp]   图片
 [content:donforsp]   视频
 [content:donforgjc]  关键词
 [content:donforzy]   摘要描述
 [content:donforzz]   获得者姓名 
 [content:donforyh]   添加用户
 [content:donforsj]   发布时间
 [content:donforly]   来源
 [content:donforlr]   详细内容
 [content:donforplsl]  评论条数
 [content:donforgd]   固顶
 [content:donfortj]   推荐
 [content:donforxbt]  证书编号
 [content:donforwz]  位置坐标
 [content:donfordz]  门店地址
";
                        hdhstr = hdhstr + BeltedorPubContent();
                        hdhstr = BeltedorPubContentTopBom(Dyj, Dej, Dsj, hdhstr);
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");

                        txt.Append("<h1>内容显示页调用标签</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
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
 [display:donforlr]   详细内容
 [display:donforwz]  位置坐标
 [display:donfordz]  门店地址
";
                        hdhstr = hdhstr + BeltedorPubDisplay();
                        hdhstr=hdhstr+"{/garlevex:display}";
                        hdhstr = HttpContext.Current.Server.HtmlEncode(hdhstr);
                        txt.Append(hdhstr);
                        txt.Append("</pre></div>");
                        txt.Append(BeltedorPubPageList(Dyj, Dej, Dsj));
                        txt.Append(BeltedorDisplayPublic());
                        txt.Append("</div>");
                        break;
                    default:
                        break;

                }               
               
            }
            // txt stays empty when Dej was not positive or the type matched no case, so callers
            // get an empty string, never null.
            return txt.ToString();
        }
        /// <summary>
        /// Shared display-page fields added after each type's own fields. The caller must append
        /// the closing {/garlevex:display}.
        /// </summary>
        public static string BeltedorPubDisplay()
        {
            // Static and free of request access, it only returns plain text, and each caller
            // encodes the combined sample afterward. Lines starting with // inside the literal are
            // part of the sample text shown to the user, not C# comments.
            string hdhstr = string.Empty;
            hdhstr = hdhstr +
            @"
 [display:donforurl]   自定义外链网址
 [display:donforseobt]   优化标题
 [display:donforurl]  外链网址
 [display:donforwz]   位置坐标
 [display:donfordz]   详细地址
 [display:donforyswz]   演示网址
 [display:donforpl]   自定义排序
 [display:donforgd]   固顶
 [display:donfortj]   推荐
 [display:outtopmc]  一级栏目名称
 [display:outtopurl] 一级栏目网址
 [display:outdlbmc]  二级目名称
 [display:outdlburl]  二级栏目URL
 [display:outxlbmc]  三极栏目名称
 [display:outxlburl]  三级栏目URL
 [display:outkjlb]  用户空间内容列表
 [display:iframeurl] 在框架中打开演示URL网址
 [display:outwzid]  编号
 [display:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）
 [display:outsjyyr]   发布时间(年-月-日)
 [display:outsjyear]   发布时间-年
 [display:outsjmonth]   发布时间-月
 [display:outsjday]   发布时间-日
 [display:outculsum]  JS统计文章查看次数并显示次数
 [display:outculxs]  JS显示阅读次数不统计
 [display:outcultj]  JS统计阅读次数不查看
 [display:prevlink] 前一篇链接
 [display:prevtitle] 前一篇标题
 [display:nextlink] 后一篇链接
 [display:nexttitle] 后一篇标题
 [display:outphoto] 完整图片标签，此替换带“<img src='图片地址' />”完整替换，请注意设置标签。图片文章没有上传图片则替换为空。
 //下为视频内嵌标签，如果视频地址为空则整段不显示
 {display:playvideo}
  <a href=""[displayvideo:videourl]"" class=""xzlj"">视频链接</a>
 {/display:playvideo}
 //下为图片内嵌标签，如果视频地址为空则整段不显示
 {display:images}
  <a href=""[displayimages:imagesurl]"" class=""xzlj"">图片链接</a>
 {/display:images}
 {display:downsoft}
  <a href=""[displaydownsoft:softurl]"" class=""xzlj"">下载文件【隐藏文件地址】</a>
  <a href=""[displaydownsoft:softfile]"" class=""xzlj"">下载文件【显示文件地址】</a>
 {/display:downsoft}
";
            return hdhstr;
        }
        /// <summary>
        /// Shared list fields that go after each type's own fields and before
        /// BeltedorPubContentTopBom wraps them. The text starts with a space, not a line break, so
        /// each type list is expected to end with one. Recruitment runs Replace on this text before
        /// using it.
        /// </summary>
        public static string BeltedorPubContent()
        {
            string hdhstr = string.Empty;
            hdhstr = hdhstr +
            @" [content:donforurl]   自定义外链网址
 [content:donforseobt]   优化标题
 [content:donforyswz]   演示网址
 [content:donfordjs]   查看次数
 [content:donforpl]   自定义排序
 [content:outsjyyr]   发布时间(年-月-日)
 [content:outsjyear]   发布时间-年
 [content:outsjmonth]   发布时间-月
 [content:outsjday]   发布时间-日
 [content:outtopmc]  一级栏目名称
 [content:outtopurl] 一级栏目网址
 [content:outdlbmc]  二级目名称
 [content:outdlburl]  二级栏目URL
 [content:outxlbmc]  三极栏目名称
 [content:outxlburl]  三级栏目URL
 [content:outkjlb]  用户空间内容列表
 [content:iframeurl] 用IFRAME框架打开演示网址
 [content:outwzid]  编号
 [content:outlink]  详细内容链接（这是文章的指向链接由系统自动生成）
 [content:outcountjsq]  计数器（同一页面内计数器、由系统自动生成，从0开始）
 [content:1outcountjsq]  计数器（同一页面内计数器、由系统自动生成，从1开始s）
 [content:truefalse]  返回“0”与“1”轮流值，初始为“0”
 [content:outculxs]  JS显示内容阅读次数不统计
 //下为视频内嵌标签，如果视频地址为空则整段不显示
 {content:playvideo}
  <a href=""[playvideo:videourl]"" class=""xzlj"">视频链接</a>
 {/content:playvideo}
 //下为图片内嵌标签，如果视频地址为空则整段不显示
 {content:playimages}
  <a href=""[playimages:imagesurl]"" class=""xzlj"">图片链接</a>
 {/content:playimages}
 //下为下载的内嵌标签，如果下载地址为空则整段不显示
 {content:downfileload}
  <a href=""[downsoft:downloadurl]"" class=""xzlj"">下载文件【隐藏地址】</a>
  <a href=""[downsoft:downloadfile]"" class=""xzlj"">下载文件【隐藏显示】</a>
 {/content:downfileload}
";
            return hdhstr;
        }
        /// <summary>
        /// Builds the member reference: the auto-mail tag, login and registration forms, author
        /// counts, order ranking, the member list and its pager. Unlike TyLabel, which wraps
        /// everything in one div, each section here opens and closes its own xsk div.
        /// </summary>
        public string BeltedorPubMember()
        {
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            string hdhname = "";
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>【自动发邮件标签】引用</h1>");
            txt.Append("<div class='dmk'><pre>");
            // Per the notes, receiver is taken as an email address when it contains '@' and as a
            // user name otherwise. The tag must contain no spaces, and it is replaced by a hidden
            // one-pixel iframe that triggers the send.
            hdhname = @"
{garlevex:sendemail=receiver}
1、本标签要系统开通邮件功能、伴有会员管理系统且有设置默认联系邮件模板时自动发送邮件。
2、“sendemail=”保留字，表示当前标签为邮件发布标签。
3、“receiver”为接收人，可以是用户名或邮件名，有“@”字符时表示当前邮件地址，没有“@”字符时当前用户。
4、通过在内容或列表页调用该会员隐性的IFRAME来发送。
5、标签替换后在标签区域显示的值：
<iframe style='width:1px;height:1px;' src='/hdhcount.aspx?lx=sendemail&js=receiver'></iframe>
6、当前标签内不能有空格

";
            hdhname = hdhname + "</div>";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("</div>");
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>【会员登录HTML引用】引用</h1>");
            txt.Append("<div class='dmk'><pre>");
            // The login form posts CallalorYhm, CallalorPwd and the optional one-week flag
            // CallalorYn to the member folder's default file with action=ok. The hidden
            // CallalorDalvobex=loginok marks the post as a login, in the same way that regok marks
            // a registration below.
            hdhname = "\r\n" +
                    "<form action=\"/member/" + BeltedorGetFun.GetDefaultFile() + "?action=ok\" method=\"post\">\r\n" +
                    "<h1>会员登录</h1><br />\r\n" +
                    "<div class=\"l\">\r\n" +
                    "<div class=\"kj\"><span>帐    号：</span><input type=\"text\" class=\"srk\" required=\"\" name=\"CallalorYhm\" value=\"\"></div>\r\n" +
                    "<div class=\"kj\"><span>密码：</span><input type=\"password\" class=\"srk\" required=\"\" name=\"CallalorPwd\" value=\"\"></div>\r\n" +
                    "<div class=\"ts\">\r\n" +
                    "<input type=\"checkbox\" id=\"CallalorYn\" name=\"CallalorYn\" value=\"1\"><label for=\"CallalorYn\">一周内自动登录</label></div>\r\n" +
                    "<div class=\"kj\">\r\n" +
                    "<input type=\"submit\" class=\"tjk_red\" name=\"tjk\" value=\"登录\"><input type=\"hidden\" value=\"loginok\" name=\"CallalorDalvobex\">\r\n" +
                    "</div>\r\n" +
                    "</form>\r\n";
            hdhname = hdhname + "</div>";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("</div>");
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>【会员注册完整HTML引用】引用</h1>");
            txt.Append("<div class='dmk'><pre>");
            // The registration form marks password, confirmation, name, phone, email and the terms
            // box as required in the browser. CallalorXb takes y, n or m for the male, female and
            // undisclosed choices.
            hdhname = "\r\n" +
                "<form action=\"/member/" + BeltedorGetFun.GetDefaultFile() + "?action=ok\" method=\"post\">\r\n" +
                "<b>用户名</b><input type=\"text\" name=\"CallalorYhm\" /><br>\r\n" +
                "<b>密码</b><input type=\"password\" required=\"\" name=\"CallalorPwd\" class=\"srk\"><br>\r\n" +
                "<b>确认密码</b><input type=\"password\" required=\"\" name=\"CallalorTwo\" class=\"srk\"><br>\r\n" +
                "<b>姓名</b><input type=\"text\" required=\"\" name=\"CallalorXm\" class=\"srk\"> <br>\r\n" +
                "<b>性别</b><input type=\"radio\" name=\"CallalorXb\" value=\"y\">男\r\n" +
                "            <input type=\"radio\" name=\"CallalorXb\" value=\"n\">女\r\n" +
                "            <input type=\"radio\" name=\"CallalorXb\" value=\"m\">保密\r\n" +
                "            <br>\r\n" +
                "<b>身份证号</b><input type=\"text\" name=\"CallalorSfz\" /><br>\r\n" +
                "<b>出生日期</b><input type=\"text\" name=\"CallalorCsrq\" /><br>\r\n" +
                "<b>联系方式</b><input type=\"text\" required=\"\" name=\"CallalorMob\" class=\"srk\">(手机号码)<br>\r\n" +
                "<b>家庭地址</b><input type=\"text\" name=\"CallalorLxdz\" /><br>\r\n" +
                "<b>籍贯地址</b><input type=\"text\" name=\"CallalorJgdz\" /><br>\r\n" +
                "<b>民族</b><input type=\"text\" name=\"CallalorMz\" /><br>\r\n" +
                "<b>电子邮件</b><input type=\"text\" required=\"\" name=\"CallalorEmail\" class=\"srk\"><br>\r\n" +
                "<b>注册条款</b><input type=\"checkbox\" id=\"CallalorXz\" required=\"\" name=\"CallalorYn\" value=\"1\"><label for=\"CallalorXz\">我已仔细阅读并接受注册许可协议。【<a href=\"#\" onclick=\"document.getElementById('zjxkxy').style.display='block';\">注册许可协议</a>】</label><br>\r\n" +
                "<input type=\"hidden\" value=\"regok\" name=\"CallalorDalvobex\">\r\n" +
                "<input type=\"submit\" value=\"立即注册\" class=\"tjk_orange\">\r\n" +
                "</form>\r\n" +
                "\r\n" +
                "\r\n";
            hdhname = hdhname + "</div>";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("</div>");
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>【管理员新闻发布数量统计】引用</h1>");
            txt.Append("<div class='dmk'><pre>");
            // This adminauthor sample adds num for the record count and [adminauthor:headpic] for
            // the avatar, on top of the fields in TyLabel's version.
            hdhname = @"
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
            hdhname = hdhname + "</div>";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("</div>");
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>【单人订单总金额与订单排名调用标签】引用</h1>");
            txt.Append("<div class='dmk'><pre>");
            // Per the notes, sort=0 ranks shopping orders and sort=1 ranks donations.
            // [ordercount:donforpm] is the rank, beside the count and total amount.
            hdhname = @"
{garlevex:ordercount num=记录条数 sort=0|1}
[ordercount:donforyh]  用户名
[ordercount:donforxm] 姓名
[ordercount:donforcs] 总次数
[ordercount:donforzje] 总金额
[ordercount:donforpm] 当前排名
{/garlevex:ordercount}
0：购物 1捐款
";
            hdhname = hdhname + "</div>";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("</div>");
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>【会员列表标签】引用</h1>");
            txt.Append("<div class='dmk'><pre>");
            // memberlist lists num members and supports pageno, search, section filters, sort and
            // order. [memberlist:count] counts from 1 and [memberlist:0count] from 0.
            hdhname = @"
{garlevex:memberlist num=会员显示数 pageno search column=0|dyj|栏目编号 bigclass=dej|栏目编号 smallclass=dsj|栏目编号 sort=desc order=donforsj}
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
            hdhname = hdhname + "</div>";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("</div>");
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>【会员列表分页标签】引用</h1>");
            txt.Append("<div class='dmk'><pre>");
            // The member pager pairs with memberlist and repeats its num, search and section
            // options. The class pair inside pagenum must be present even when its values are left
            // empty.
            hdhname = @"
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
            hdhname = hdhname + "</div>";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("</div>");
            return txt.ToString();
        }
        /// <summary>
        /// Dispatches on Dmk. "1" lists custom modules, "2" image ad groups, "3" text link groups
        /// and "4" banner samples, and any other value returns the full TyLabel page. Dej picks the
        /// parent group in the first three cases, while "4" filters by the Dyj request value.
        /// </summary>
        public string BeltedorPubModel(string Dej, string Dmk)
        {
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            string hdhstr = "";
            string dtlx = "";
            string hideshow = "";
            string dschlm = "";
            DataTable dt;
            // Dyj comes from the request, goes through AldaRaGetNum and is turned back into text.
            // Case "4" therefore compares and splices the text of an int, never the raw request
            // string.
            int djco = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("Dyj"));
            string Dyj = djco.ToString();
            // Used only by the default branch, to return TyLabel's page.
            BeltedorLabelList BeltedorLs = new BeltedorLabelList();
            switch (Dmk)
            {
                case "1":
                    txt.Append("<div class='xsk'>");
                    // Module rows are the children of the group numbered by Dej, ordered by
                    // CallalorPl ascending. Each row gives a heading with its name and a
                    // [module:code] reference, and no rows means the xsk div is empty.
                    hdhstr = "select CallalorMc,CallalorDh from " + TalraRa.AllVar.SjkQz() + "CallalorWzlb where CallalorDlb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) + " order by CallalorPl asc";
                    dt = AldaRaData.GetDataTable(hdhstr);
                    foreach (DataRow dr in dt.Rows)
                    {
                        hdhstr = dr["CallalorMc"].ToString();
                        dtlx = dr["CallalorDh"].ToString();
                        // The row's name goes into the h1 without encoding, so it is treated as
                        // markup, unlike the samples in pre blocks.
                        txt.Append("<h1>【" + hdhstr + "】引用</h1>");
                        txt.Append("<div class='dmk'>");
                        // The module reference is appended directly, with no pre block and no
                        // HtmlEncode call.
                        hideshow = @"[module:" + dtlx + @"]";
                        txt.Append(hideshow);
                        txt.Append("</div>");

                    }
                    txt.Append("</div>");
                    break;
                case "2":
                    txt.Append("<div class='xsk'>");
                    // CallalorLx=0 selects image ad groups, and case "3" selects CallalorLx=1, the
                    // text link groups. Both are ordered by CallalorPl ascending.
                    hdhstr = "select CallalorId,CallalorDh,CallalorMc,CallalorSl from " + TalraRa.AllVar.SjkQz() + "CallalorGglb where CallalorLx=0 and CallalorDlb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) + " order by CallalorPl asc";
                    dt = AldaRaData.GetDataTable(hdhstr);
                    foreach (DataRow dr in dt.Rows)
                    {
                        hdhstr = dr["CallalorMc"].ToString();//类型名称
                        dtlx = dr["CallalorDh"].ToString();//代号
                        hideshow = dr["CallalorId"].ToString();//类别
                        dschlm = dr["CallalorSl"].ToString();//数量
                        txt.Append("<h1>【" + hdhstr + "】引用</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        // Each group's sample is filled from its own row. Example: CallalorSl 5,
                        // code ab and Id 12 give num=5 code=ab sort=12.
                        hdhstr = @"
广告分类标题:[advert:" + hideshow + @"]
广告列表调用：
{garlevex:slidelist num=" + dschlm + @" code=" + dtlx + @" sort=" + hideshow + @"}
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
[slidelist:linkname] 网址一
[slidelist:linkone] 网址一
[slidelist:link] 网址二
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
{/garlevex:slidelist}
code= 广告调用代号
sort= 广告所属类别ID
调用标签时code与sort可以任选其一，code的权值高于sort的权值


单一广告内容调用：
说明：[textads:广告内容ID]
图片：[picads:广告内容ID]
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
                        txt.Append(System.Web.HttpContext.Current.Server.HtmlEncode(hdhstr));
                        txt.Append("</pre></div>");
                    }
                    txt.Append("</div>");
                    break;
                case "3":

                    txt.Append("<div class='xsk'>");
                    // Text link groups run the same query shape with CallalorLx=1. Unlike case
                    // "2", the sample leaves num as a placeholder instead of filling in the row's
                    // CallalorSl.
                    hdhstr = "select CallalorId,CallalorDh,CallalorMc,CallalorSl from " + TalraRa.AllVar.SjkQz() + "CallalorGglb where CallalorLx=1 and CallalorDlb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Dej) + " order by CallalorPl asc";
                    dt = AldaRaData.GetDataTable(hdhstr);
                    foreach (DataRow dr in dt.Rows)
                    {
                        hdhstr = dr["CallalorMc"].ToString();//类型名称
                        dtlx = dr["CallalorDh"].ToString();//代号
                        hideshow = dr["CallalorId"].ToString();//类别
                        dschlm = dr["CallalorSl"].ToString();//数量
                        txt.Append("<h1>【" + hdhstr + "】引用</h1>");
                        txt.Append("<div class='dmk'><pre>");
                        hdhstr = @"
链接分类标题:[advert:" + hideshow + @"]
链接列表调用：
{garlevex:slidelist num=记录条数 code=" + dtlx + @" sort=" + hideshow + @"}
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
{/garlevex:slidelist}
code= 广告调用代号
sort= 广告所属类别ID
调用标签时code与sort可以任选其一，code的权值高于sort的权值

单一文字链接内容调用：
说明：[textads:广告内容ID]
URL：[urlads:广告内容ID]
标题：[nameads:广告内容ID]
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
                        txt.Append(System.Web.HttpContext.Current.Server.HtmlEncode(hdhstr));
                        txt.Append("</pre></div>");
                    }
                    txt.Append("</div>");
                    break;
                case "4":
                    txt.Append("<div class='xsk'>");
                    // The home banner sample appears only for Dyj "0". Channel rows are listed in
                    // every case, filtered by CallalorLb equal to the numeric Dyj, so the value
                    // put into the SQL is always an integer.
                    if (Dyj == "0")
                    {
                        txt.Append("<h1>【首页BANNER】标签引用</h1>");
                        txt.Append("<div class='dmk'><pre>");
                       // This sample shows banner=auto|0, the home-page form of the channel banner
                       // tag. auto follows the current channel and section, and a number picks
                       // that ID's rotating images.
                       hdhstr = @"
频道自带BANNER标签调用：
{garlevex:slidelist num=记录条数 banner=auto|0 }
<div>
<a href=""[slidelist:link]"" title=""[slidelist:demo]"">
[slidelist:truefalse] 返回“0”与“1”轮流值，初始为“0”
[slidelist:countjsq] 从0开始的广告计数器
[slidelist:1countjsq]从1开始的广告计数器
[slidelist:title] 链接标题
[slidelist:subtitle] 链接副标题
[slidelist:pic]BANNER图片URL
[slidelist:linkname] 网址一
[slidelist:link] 网址二
</a>
</div>
{/garlevex:slidelist}
banner=的值可以为“auto”或“ID值”，为""auto""时表示这是一个
动态的值，根据目前所在的频道与栏目来变更，为具体的ID值时，调用
该ID值所设置的“频道轮播图”
</div>
";
                        txt.Append(System.Web.HttpContext.Current.Server.HtmlEncode(hdhstr));
                        txt.Append("</pre></div>");
                    }
                    hdhstr = "select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzLm where CallalorYn='y' and CallalorLb=" + Dyj + " order by CallalorPl asc";
                    dt = AldaRaData.GetDataTable(hdhstr);
                    foreach (DataRow dr in dt.Rows)
                    {
                        hdhstr = dr["CallalorMc"].ToString();//类型名称
                        dschlm = dr["CallalorId"].ToString();//对应ID值
                        txt.Append("<h1>【" + hdhstr + "】标签引用</h1>");
                        txt.Append("<div class='dmk'><pre>");
                          // Each channel row fills the ID half of banner=auto|ID with its own
                          // CallalorId. Example: a row with CallalorId 4 shows banner=auto|4. The
                          // trailing "\n" adds one more line break after the sample.
                          hdhstr = @"
频道自带BANNER标签调用：
{garlevex:slidelist num=记录条数 banner=auto|" + dschlm + @" }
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
{/garlevex:slidelist}
banner=的值可以为“auto”或“ID值”，为""auto""时表示这是一个
动态的值，根据目前所在的频道与栏目来变更，为具体的ID值时，调用
该ID值所设置的“频道轮播图”
</div>
" + "\n";
                        txt.Append(System.Web.HttpContext.Current.Server.HtmlEncode(hdhstr));
                        txt.Append("</pre></div>");
                    }
                    txt.Append("</div>");
                    break;
                default:
                    //显示栏目信息类型
                    txt.Append(BeltedorLs.TyLabel());
                    break;
            }
            return txt.ToString();
        }
        /// <summary>
        /// 会员推送使用的标签
        /// </summary>
        /// <returns></returns>
        public string FentaToSendLabel()
        {
            // Returns the member push placeholders with no xsk wrapper and no encoding. TyLabel
            // places it first inside its own wrapper, so the h1, bold note and br tags render. The
            // notes say these placeholders only take effect during back-end push.
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            txt.Append("<h1>会员后台推送标签：</h1><b>（本标签后台功能推送时有效）</b><br>");
            txt.Append("<div class='dmk'>\r\n" +
            "                {garlevex:memberxm} 姓名<br>\r\n" +
            "                {garlevex:memberid} ID号<br>\r\n" +
            "                {garlevex:memberzh} 帐号<br>\r\n" +
            "                {garlevex:membertx} 头像<br>\r\n" +
            "                {garlevex:membersr} 生日<br>\r\n" +
            "                {garlevex:memberzj} 证件<br>\r\n" +
            "                {garlevex:sendzdylr} 邮件或推送中的自定义标签，比如会员审核、新闻审核所生成的自定义内容。本标签在推送特殊状态下有效<br>\r\n" +
            "                </div>");
            return txt.ToString();
        }
        /// <summary>
        /// 内容演示公共的标签
        /// </summary>
        /// <returns></returns>
        public string BeltedorDisplayPublic()
        {
            // Returns headings and encoded samples for parameters, albums, videos and multi-part
            // details, without an xsk wrapper. Callers append it inside a wrapper they have
            // already opened, and close that wrapper afterward.
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            string hdhname = "";
            txt.Append("<h1>【产品内容性能参数标签及调用】引用</h1>");
            txt.Append("<div class='dmk'><pre>");
            // Per the notes, id=0 means the current content and a number means that content, while
            // num=0 lists all parameters. [parameter:countone] and countzero number the entries
            // from 1 and from 0.
            hdhname = @"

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
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>【影集图片标签】引用</h1>");
            txt.Append("<div class='dmk'><pre>");
            hdhname = @"
<div align='center'>
{garlevex:photoalbum id=0|指定编号 num=4}
<a href='[photoes:photourl]'>
<img src='[photoes:photourl]' border='0' style='max-width:200px;max-height:120px;' />
<br />
[photoes:phototitle]
</a><br />
{/garlevex:photoalbum}
</div>
[id=0|内容编号]：当ID的值为0时列表当前内容的影集图片；
当ID的值为“内容编号”时，列表指定内容详情的影集图片；
[num=0|数值]：值0时列表内容所有图片，当值>0时列表指定数值的图片
</div>
";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
                txt.Append("<h1>多媒体视频内容显示</h1>");
                txt.Append("<div class='dmk'><pre>");
                // Per the notes, morevideo with id 0 shows the current ID's video, or falls back
                // to the first video in the multimedia section when the current ID is empty or 0.
                // A number shows that video.
                hdhname = @"
{garlevex:morevideo id=0|指定编号}
<video width='320' height='240' controls='controls'>
  <source src='[video:href]' type='video/mp4'>
</video>
视频介绍：[video:content]
{/garlevex:morevideo}
ID值为0时，显示当前编号所对应的视频，如当前编号为空或0则显示多媒体下对应的第一个视频，ID为指定数字时，显示指定数字编号视频。
";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>多媒体视频集列表</h1>");
            txt.Append("<div class='dmk'><pre>");
               // listvideo lists the videos of the multimedia section. class and checked give the
               // normal and current styles, printed through [classname], and did picks the current
               // video.
               hdhname = @"
{garlevex:listvideo class=样式名 checked=样式名  did=0|指定编号}
<div>[listvideo:outwzid]、<a href='[listvideo:outlink]' [classname]>[listvideo:donformc]</a></div>
{/garlevex:listvideo}
ID值为0时，显示当前编号所对应的视频，如当前编号为空或0则显示多媒体下对应的第一个视频，ID为指定数字时，显示指定数字编号视频。
";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>调用指定内容页视频标签</h1>");
            txt.Append("<div class='dmk'><pre>");
            hdhname = @"
{garlevex:video id=0|指定编号}
<video width='320' height='240' controls='controls'>
  <source src='[video:href]' type='video/mp4'>
</video>
{/garlevex:video}
ID值为0时，显示当前编号所对应的视频，ID为指定数字时，显示指定数字编号对应的视频。
";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            txt.Append("<h1>多说明多媒体调用标签（内容在列表后“多说明”管理）</h1>");
            txt.Append("<div class='dmk'><pre>");
                // The title and content blocks each repeat once per detail entry and share
                // [prodetail:countjsq]. The sample uses that counter to pair each tab's class with
                // its list div id, and countall is there for script paging.
                hdhname = @"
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
[prodetail:donforbt]详情标题
[prodetail:donforlr]详情内容
[prodetail:videourl]视频地址
[prodetail:countjsq]对应顺序值，如果是翻页的必填
[prodetail:countall]记录总条数，用于JS对翻页的控制
";
            hdhname = HttpContext.Current.Server.HtmlEncode(hdhname);
            txt.Append(hdhname);
            txt.Append("</pre></div>");
            return txt.ToString();
        }
        /// <summary>
        /// Wraps the field list in beltedorString with a {garlevex:content} opening tag built from
        /// the three IDs, then adds the closing tag and the parameter notes. It returns plain text
        /// that is not encoded, and the caller encodes it.
        /// </summary>
        public string BeltedorPubContentTopBom(string Dyj, string Dej, string Dsj, string beltedorString)
        {
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            // Example: Dyj "1", Dej "5" and Dsj "0" give {garlevex:content column=1|dyj
            // bigclass=5|dej smallclass=0|dsj num=4 ...}. The field list is appended right after
            // the closing brace, so it relies on starting with its own line break.
            txt.Append("{garlevex:content column=" +Dyj+ "|dyj bigclass=" + Dej + "|dej smallclass=" + Dsj + "|dsj num=4 space=0|用户名 random photonews videonews  pageno  donforgd donfortj donfortt search sort=asc|desc order=字段1|字段2}");
            txt.Append(beltedorString);
            // The closing tag comes first, and the notes follow it outside the tag. They repeat
            // the three IDs so the reader can see which values went into the opening tag.
            txt.Append("\r\n{/garlevex:content}\r\n" +
            "column="+Dyj+"|dyj 显示指定一级频道ID号或根据参数传递值来动态获取分类号\r\n" +
            "bigclass=" + Dej + "|dej 显示指定二级分类ID号或根据参数传递值来动态获取分类号\r\n" +
            "smallclass=" + Dsj + "|dsj 显示三级栏目ID号或根据参数传递值来动态获取分类号\r\n" +
            "space=0|用户名 空间用户名,Space为0时，根据参数来，Space为用户名时，用户名的值为用户名\r\n" +
            "donforgd“{}”出现此标签表示增加固顶条件过虑\r\n" +
            "donfortj“{}”出现此标签表示增加推荐条件过虑\r\n" +
            "donfortt“{}”出现此标签表示增加头条条件过虑\r\n" +
            "pageno“{}”出现此标签表示有分页功能，无此标签表示无分页功能\r\n" +
            "photonews“{}”中出现此标签表示仅显示带图片的新闻（上传了主图的）\r\n" +
            "random“{}”中出现此标签表示随机获取指定栏目中指定数据的信息列表\r\n" +
            "videonews“{}”中出现此标签表示仅显示带视频的新闻\r\n" +
            "search“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】" +
            "num 显示数量\r\n" +
            "sort=desc|asc 表示：by只取两个值，desc或asc，任取其一\r\n" +
            "order 的取值为以上“[content:”与“]”中间的值，如果是以编号进行排序则请录入“order=donforid”\r\n" +
            "当bigclass与smallclass同时不在标签中表示列表的是所有站内文章数据\r\n");
            return txt.ToString();
        }
        /// <summary>
        /// 分页列表标签
        /// </summary>
        /// <param name="Dyj">一级栏目</param>
        /// <param name="Dej">二级栏目</param>
        /// <param name="Dsj">三级栏目</param>
        /// <returns></returns>
        public string BeltedorPubPageList(string Dyj, string Dej, string Dsj)
        {
            // The whole pager sample is encoded in one call with the three IDs spliced in. Its
            // notes say the flags, sort, order and num must equal those on the list tag that
            // BeltedorPubContentTopBom builds from the same IDs, or page links will not line up.
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            txt.Append("<h1>分页标签及调用：（本标签主要对二级栏目及三级栏目分页进行链接。）</h1>");
            txt.Append("<div class='dmk'><pre>");
            txt.Append(System.Web.HttpContext.Current.Server.HtmlEncode("\r\n" +
                    "{garlevex:pageno column="+Dyj+"|dyj bigclass=" + Dej + "|dej smallclass=" + Dsj + "|dsj num=4 space=0|用户名 pageno  donforgd donfortj donfortt photonews videonews search sort=asc|desc order=字段1|字段2}\r\n"+
                    "<a href=\"[page:first]\">首页</a>\r\n" +
                    "<a href=\"[page:front]\">前一页</a>\r\n" +
                    "{pagenum:5}\r\n"+
                    "{class:class1}{checked:class2}\r\n"+
                    "<a href=\"[page:url]\" [class]>[page:num]</a>\r\n"+
                    "{/pagenum}\r\n"+
                    "<a href=\"[page:next]\">后一页</a>\r\n" +
                    "<a href=\"[page:last]\">尾页</a>\r\n" +
                    "<a>记录总数：[page:recordcount]</a>\r\n"+
                    "<a>分页总数：[page:pagecount]</a>\r\n"+
                    "<a>当前页：[page:pagenow]</a>\r\n"+
                    "{/garlevex:pageno}\r\n" +
                    "本标签分页与内容列表标签配合使用，其功能是用来对列表页的记录进行翻页处理\r\n" +
            "photonews“{}”中出现此标签表示仅显示带图片的新闻（上传了主图的）\r\n" +
            "videonews“{}”中出现此标签表示仅显示带视频的新闻\r\n" +
            "search“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】\r\n"+
                    "其中“photonews videonews donforgd donfortj donfortt sort=asc|desc order=字段1|字段2 num=10”\r\n"+
                    "的值须与列表标签保持一致方可正确分页\r\n"+
                    "{class:class1}{checked:class2}：此处必填，如果不设置请在class1与class2的值处留空\r\n"));
            txt.Append("</pre></div>");
            return txt.ToString();
        }
        public string BeltedorPubPublicPageList()
        {
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            // publicpage pages any list from a base URL, a page size and a record total, and it is
            // meant to be used inside other tags. Per the notes, each page link is ToUrl followed
            // by Dym=page. Example: tourl=list.aspx?a=1& and page 3 give list.aspx?a=1&Dym=3.
            txt.Append("<h1>共用分页标签(通过已经URL、每页记录数、记录条数来分页，嵌入在其它标签中使用)</h1>");
            txt.Append("<div class='dmk'><pre>");
            txt.Append(System.Web.HttpContext.Current.Server.HtmlEncode("\r\n" +
                    "{garlevex:publicpage tourl=Url地址不包含分页参数 num=每页的条数 records=记录总条数}\r\n" +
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
                    "{/garlevex:publicpage}\r\n" +
                    "本标签分页与内容列表标签配合使用，其功能是用来对列表页的记录进行翻页处理\r\n" +
            "photonews“{}”中出现此标签表示仅显示带图片的新闻（上传了主图的）\r\n" +
            "videonews“{}”中出现此标签表示仅显示带视频的新闻\r\n" +
            "search“{}”中出现此标签表示带关键词的搜索分页显示功能【与搜索结合】\r\n" +
                    "其中“photonews videonews donforgd donfortj donfortt sort=asc|desc order=字段1|字段2 num=10”\r\n" +
                    "的值须与列表标签保持一致方可正确分页\r\n" +
                    "{class:class1}{checked:class2}：此处必填，如果不设置请在class1与class2的值处留空\r\n"+
                    "跳转网址的拼接规则是：ToUrl+Dym=页码\r\n"));
            txt.Append("</pre></div>");
            return txt.ToString();
        }
        //专题
        public string BeltedorPubSpecialList()
        {
            // Builds the special-topic reference in one xsk div: the topic menu, the content list,
            // the public pager from BeltedorPubPublicPageList, then the detail and attribute
            // samples. Each sample is encoded in a single call inside its pre block.
            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            txt.Append("<div class='xsk'>");
            txt.Append("<h1>专题栏目菜单</h1>");
            txt.Append("<div class='dmk'><pre>");
            // Per the notes, menu set to 0 or left out shows all first-level topic sections, and a
            // larger ID shows that section's children. countzero and countone number the items
            // from 0 and from 1.
            txt.Append(System.Web.HttpContext.Current.Server.HtmlEncode("\r\n" +
                    "{garlevex:specialmenu  menu=专题栏目ID  class=classaa  checked=classed }\r\n" +
                    "<a href=\"[specialmenu:menuhref]\" [specialmenu:class]>\r\n" +
                    "[specialmenu:countzero]、[specialmenu:countone]、[specialmenu:menuname]\r\n" +
                    "</a>\r\n" +
                    "{/garlevex:specialmenu}\r\n" +
                    "可以与其它标签组合使用\r\n" +
                    " [specialmenu:menuname]：专题栏目名称\r\n" +
                    " [specialmenu:menuhref]：专题栏目地址\r\n" +
                    "“class”非当前选项时显示调用样式名\r\n" +
                    "“checked”当前选项时显示调用样式名\r\n" +
                    "“[specialmenu:class]”用于样式名的替换\r\n" +
                    "“[specialmenu:countzero]”从0开始累加数值\r\n" +
                    "“[specialmenu:countone]”从1开始累加数值\r\n" +
                    "“menu=专题栏目ID”中“专题栏目ID”为0或无menu时显示所有一级栏目，>0是显示指定一级栏目下的二级栏目。\r\n"
                    ));
            txt.Append("</pre></div>");
            txt.Append("<h1>专题数据列表</h1>");
            txt.Append("<div class='dmk'><pre>");
            // specialcontent takes the same kinds of presence flags as the content list, plus
            // donforts, and the public pager sample follows it. [specialcontent:recordcount] gives
            // the total number of topic records.
            txt.Append(System.Web.HttpContext.Current.Server.HtmlEncode("\r\n"+
                "{garlevex:specialcontent  menu=专题栏目ID  page num=10 random pageno photonews videonews  donforgd donfortj donfortt donforts search sort=desc order=donforsj }\r\n" +
                    "<a href=\"[specialcontent:outlink]\" [specialcontent:class]>\r\n"+
                    "[specialcontent:countzero]、[specialcontent:countone]、[specialcontent:donforztbt]\r\n"+
                    "</a>\r\n" +
                    "{/garlevex:specialcontent}\r\n" +
                    "可以与其它标签组合使用\r\n" +
                    " [specialcontent: outlink]：专题详情地址\r\n" +
                    "“class”非当前选项时显示调用样式名\r\n" +
                    "“checked”当前选项时显示调用样式名\r\n" +
                    "“[specialcontent:class]”用于样式名的替换\r\n" +
                    "“[specialcontent:countzero]”从0开始累加数值\r\n" +
                    "“[specialcontent:countone]”从1开始累加数值\r\n" +
                    "“menu=专题栏目ID”中“专题栏目ID”为0或无menu时显示所有一级栏目，>0是显示指定一级栏目下的二级栏目。\r\n" +
                    "[specialcontent: outflmc]：上级栏目名称\r\n" +
                    "[specialcontent:recordcount]：专题记录总数\r\n" +
                    "[specialcontent:outzturl]：专题详情URL\r\n" +
                    "[specialcontent:donforztbt]：专题标题\r\n" +
                    "[specialcontent:donforszm]：标题首字母\r\n"+
                    "[specialcontent:donfordjs]：专题点击数\r\n" +
                    "[specialcontent:donforsj]：添加时间\r\n" +
                    "[specialcontent:donfortpdz]：图片地址\r\n" +
                    "[specialcontent:donfortpbt]：图片标题\r\n" +
                    "[specialcontent:donforztsp]：专题视频\r\n" +
                    "[specialcontent:donforspbt]：视频标题\r\n" +
                    "[specialcontent:donforztgy]：专题概要\r\n" +
                    "[specialcontent:donforztxq]：专题详情\r\n"
                ));
            txt.Append("</pre></div>");
            txt.Append(BeltedorPubPublicPageList());
            txt.Append("<h1>专题详情展示</h1>");
            txt.Append("<div class='dmk'><pre>");
            // dzt takes a fixed topic ID or the keyword dzt for the current topic. The nested
            // playvideo and images blocks are dropped when their address is empty, and prevlink
            // and nextlink point to neighbouring topics.
            txt.Append(System.Web.HttpContext.Current.Server.HtmlEncode("\r\n" +
                "{garlevex:specialdisplay dzt=专题ID|dzt }\r\n" +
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
                "{specialdisplay:playvideo}\r\n"+
                 " <a href=\"[specialdisplayvideo:videourl]\" class=\"xzlj\">视频链接</a>\r\n" +
                 " {/specialdisplay:playvideo}\r\n" +
                 "//下为图片内嵌标签，如果图片地址为空则整段不显示\r\n" +
                 "{specialdisplay:images}\r\n" +
                 "<a href=\"[specialdisplayimages:imagesurl]\" class=\"xzlj\">图片链接</a>\r\n" +
                 " {/specialdisplay:images}\r\n" +
                "{/garlevex:specialdisplay}\r\n"
               ));
            txt.Append("</pre></div>");
            txt.Append("<h1>专题详情属性调用</h1>");
            txt.Append("<div class='dmk'><pre>");
            // specialattribute lists the items attached to a topic, chosen by dzt and the
            // attribute value sxz. num=0 is the value the sample uses, and countzero and countone
            // number the rows from 0 and from 1.
            txt.Append(System.Web.HttpContext.Current.Server.HtmlEncode("\r\n" +
                    "{garlevex:specialattribute  num=0  dzt=专题ID|dzt  sxz=属性值 sort=desc order= CallalorZjsj }\r\n" +
                    "自动编号\t[specialattribute:donforid]\r\n"+
                    "所属栏目\t[specialattribute:donforsslm]\r\n"+
                    "所属专题\t[specialattribute:donforssxq]\r\n"+
                    "所属附加属性\t[specialattribute:donforsssx]\r\n"+
                    "所属版块分类\t[specialattribute:donforssbk]\r\n"+
                    "文章ID\t\t[specialattribute:callalorWzid]\r\n"+
                    "导入标题\t[specialattribute:donfordrbt]\r\n"+
                    "导入图片\t[specialattribute:donfordrtp]\r\n"+
                    "导入视频\t[specialattribute:donfordrsp]\r\n"+
                    "导入摘要\t[specialattribute:donfordrzy]\r\n"+
                    "是否审核\t[specialattribute:donfordfsh]\r\n" +
                    "添加方式\t[specialattribute:donfortjfs]\r\n"+
                    "增加时间\t[specialattribute:donforzjsj] \r\n"+
                    "从0开始的ID编号 [specialattribute:countzero]\r\n"+
                    "从1开始的ID编号[specialattribute:countone]\r\n"+
                    "{/garlevex: specialattribute}\r\n"
               ));
            txt.Append("</pre></div>");

            txt.Append("</div>");
            return txt.ToString();
        }
    }
}
