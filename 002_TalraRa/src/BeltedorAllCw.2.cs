/*
 * Holds the program's user-facing error and prompt texts as public string fields with initial
 * values. Code reads a message by creating a BeltedorAllCw instance and taking a field, so every
 * new instance starts with the same texts, but a field reassigned on one instance changes only
 * that instance. Most fields are short Chinese sentences for failures such as a wrong password, a
 * missing file, an empty required value or a record that cannot be found. Two fields instead hold
 * whole HTML blocks of deployment guidance, and one of them is documented as the home-page text
 * shown when the template is empty.
 */
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using AldaRaSub;
namespace TalraRa
{
    /// <summary>
    /// 程序语言包类(公共语言类-提示类，操作类)。
    /// </summary>
    public class BeltedorAllCw
    {

        #region 程序错误提示类
        /// <summary>
        /// 错误信息基本提示。
        /// </summary>
        public string Error_Czcw = "操作错误！";
        /// <summary>
        /// 在参数传递的时候，请注意防止SQL非法注入提示！
        /// </summary>
        public string Error_Ffzr = "请不要非法注入！";
        /// <summary>
        /// 参数不能为空值提示。
        /// </summary>
        public string Error_Yffkz = "有非法空值！";
        /// <summary>
        /// 参数密码错误提示。
        /// </summary>
        public string Error_Mmcw = "密码错误！";
        /// <summary>
        /// 参数两次密码输入不相同提示。
        /// </summary>
        public string Error_Lcmmsrbxt = "两次密码输入不相同！";
        /// <summary>
        /// 参数删除操作错误提示。
        /// </summary>
        public string Error_Sccw = "删除错误！";
        /// <summary>
        /// 参数请勿非法修改程序功能提示。
        /// </summary>
        public string Error_Qbyffxg = "请不要非法修改程序功能！";
        /// <summary>
        /// 栏目下有资料提示。
        /// </summary>
        public string Error_Clmxezl = "此栏目下有资料！";
        /// <summary>
        /// 记录不存在或值传递错误提示。
        /// </summary>
        public string Error_Jlbcz = "记录不存在或值传递错误！";
        /// <summary>
        /// 参数请注意正确上传文件提示。
        /// </summary>
        public string Error_Wjgscw = "文件格式不正确";
        /// <summary>
        /// 请先删除栏目下资料提示。
        /// </summary>
        public string Error_Qxscclmxzl = "请先删除此栏目下的资料！";
        /// <summary>
        /// 模板文件不存在提示。
        /// </summary>
        public string Error_Mbwjicz = "模板文件不存在！";


        /// <summary>
        /// HTML block announcing that deployment finished, with a link for a domain registration
        /// code, a link into the admin directory and steps for choosing templates and setting the
        /// site directory. The box is fixed at 600px wide, and left:50% with margin-left:-300px
        /// pulls it back by half its width so it sits centred: on a 1000px window its left edge
        /// lands at 500 − 300 = 200px. Apart from its opening lines, the text is the same as in
        /// Error_Mbwk, so a change to the shared guidance affects only the field that is edited.
        /// </summary>
        public string Error_Qszwzmb = "<div style='position:fixed;display:block;width:600px;height:500px;left:50%;margin-left:-300px;line-height:200%;padding:10px;top:50px;'>\r\n" +
        "<div align='center'><h1>恭喜您，您的网站已经部署完成！</h1></div>\r\n" +
        "<br><b>免费授权地址：</b><a href='http://www.cms-vendor.example' target='_blank'>前往官网免费获取域名注册码</a>\r\n" +
        "<br>请登录网站的后台设置网站模板，登录网站后台在“系统设置中心”模块中“模板文件管理”建好网站对应的模板，然后再在“平台基本设置”选好网站需要使用的模板！\r\n" +
        "<br><a href='admin/'>点此进入网站管理后台</a>\r\n" +
        "<br>默认用户名：admin\r\n" +
        "<br>默认密码：123456 \r\n" +
        "<br><b>【注：如果已经在后台对密码进行修改，则上面的密码自动失效！】</b>\r\n" +
        "<br>网站帮助请见所提供的“ALDARA 文档”目录下帮助文件。<br>\r\n" +
        "&nbsp;&nbsp;&nbsp;&nbsp;<b>如果您重复看到的是本页面</b>，说明您部署的项目是自身带有数据库。但数据库中配置的后台路径目录与网站部署目录可能不一致！<br>\r\n" +
        "&nbsp;&nbsp;&nbsp;&nbsp;请登录后台在顶部右边点“设置”后再点左边菜单的“平台基本设置”，\r\n" +
        "在“网站目录:”填写正确的目录后点“提交”按钮即可。一般情况下此处理填写“/”表示网站是部署在域名的根目录，\r\n" +
        "如果填写“/AldaRa/”表示网站部署在域名的“ALDARA”目录，记得二级目录的前后需要加上“/”。<br>\r\n" +
        "&nbsp;&nbsp;&nbsp;&nbsp;您可以通过“域名+网站部置路径+后台管理目录”的方式访问后台进行修改。并按以下的规则访问进入后台。<br>\r\n" +
        "&nbsp;&nbsp;&nbsp;&nbsp;比如您的站部署在“/”根目录域名为“http://www.cms-vendor.example”，则后台访问地址：http://www.cms-vendor.example/admin。<br>\r\n" +
        "&nbsp;&nbsp;&nbsp;&nbsp;比如您的站部署在“aldara”目录域名为“http://www.cms-vendor.example”，则后台访问地址：http://www.cms-vendor.example/aldara/admin。<br>\r\n" +
        "</div>";

        //以下是专门用于模板为空的时候用的提示语。
        /// <summary>
        /// 模板为空时网站首页显示的提示代码。
        /// </summary>
        public string Error_Mbwk = "<div style='position:fixed;display:block;width:600px;height:500px;left:50%;margin-left:-300px;line-height:200%;padding:10px;top:50px;'>\r\n" +
        "<div align='center'><h1>恭喜您，您的网站已经部署完成！</h1></div>\r\n" +
        "<br>如果您看到这个界面，表示您的模板设置有问题，或者模板为空！\r\n"+
        "<br>请登录到后台在顶部右边点“模板”，新建或修改您的模板信息。\r\n"+
        "<br>点击顶部右边“设置”在下左菜单选【平台基本设置】，配置好对应的PC或手机模板后提交。\r\n"+
        "<br>点击顶部右边“栏目”设置您各栏目的模板页\r\n"+
        "<br>请登录网站的后台设置网站模板，登录网站后台在“系统设置中心”模块中“模板文件管理”建好网站对应的模板，然后再在“平台基本设置”选好网站需要使用的模板！\r\n" +
        "<br><a href='admin/'>点此进入网站管理后台</a>\r\n" +
        "<br>默认用户名：admin\r\n" +
        "<br>默认密码：123456 \r\n" +
        "<br><b>【注：如果已经在后台对密码进行修改，则上面的密码自动失效！】</b>\r\n" +
        "<br>网站帮助请见所提供的“ALDARA 文档”目录下帮助文件。<br>\r\n" +
        "&nbsp;&nbsp;&nbsp;&nbsp;<b>如果您重复看到的是本页面</b>，说明您部署的项目是自身带有数据库。但数据库中配置的后台路径目录与网站部署目录可能不一致！<br>\r\n" +
        "&nbsp;&nbsp;&nbsp;&nbsp;请登录后台在顶部右边点“设置”后再点左边菜单的“平台基本设置”，\r\n" +
        "在“网站目录:”填写正确的目录后点“提交”按钮即可。一般情况下此处理填写“/”表示网站是部署在域名的根目录，\r\n" +
        "如果填写“/AldaRa/”表示网站部署在域名的“ALDARA”目录，记得二级目录的前后需要加上“/”。<br>\r\n" +
        "&nbsp;&nbsp;&nbsp;&nbsp;您可以通过“域名+网站部置路径+后台管理目录”的方式访问后台进行修改。并按以下的规则访问进入后台。<br>\r\n" +
        "&nbsp;&nbsp;&nbsp;&nbsp;比如您的站部署在“/”根目录域名为“http://www.cms-vendor.example”，则后台访问地址：http://www.cms-vendor.example/admin。<br>\r\n" +
        "&nbsp;&nbsp;&nbsp;&nbsp;比如您的站部署在“aldara”目录域名为“http://www.cms-vendor.example”，则后台访问地址：http://www.cms-vendor.example/aldara/admin。<br>\r\n" +
        "</div>";

        /// <summary>
        /// 所有记录必须填写提示。
        /// </summary>
        public string Error_Syjlbxtx = "所有记录必须填写！";


        //验证码错误
        public string Error_Yzmcw = "验证码错误！";


        /// <summary>
        /// 文件不存在提示。
        /// </summary>
        public string Error_Wjbcz = "文件不存在！";
        /// <summary>
        /// 未正确选择操作选项提示。
        /// </summary>
        public string Error_Czcwqxzyczdxx = "操作错误，请正确选择要操作的选项！";
        /// <summary>
        /// 名称或调用代号为空提示。
        /// </summary>
        public string Error_Mchdydhhsxbnok = "名称或调用代号属性不能为空！";
        /// <summary>
        /// 没有资料无法导出提示。
        /// </summary>
        public string Error_Myzlwfdc = "没有资料无法导出！";
        /// <summary>
        /// 包含非法字符提示。
        /// </summary>
        public string Error_Qbybhtxzf = "请不要包含“$”或“|”或“#”类的字符。";
        /// <summary>
        /// 请先设置目录名称提示。
        /// </summary>
        public string Error_Qxszml = "请先设置目录名称！";

        #endregion

    }
}
