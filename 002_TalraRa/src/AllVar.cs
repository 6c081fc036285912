/*
 * Holds the names the rest of the program shares: the table prefix, session keys, cookie names,
 * system-setting category codes, separators and delimited menu text lists. Most members are
 * constants read by other classes. SjkQz() prefixes every table name in HdhGetSub and in the
 * finance entity. SesGetPcSjDir is given its default in HdhGetSub.SubRunValue, and SysGetSjDir is
 * compared in AldaRaGetSub.KeepUrlValue. HdhVarZblm is the only member that reads the current
 * request.
 */
using System.Web;

namespace TalraRa
{
    /// <summary>
    /// 全局变量：表前缀、会话键、Cookie 名、分隔符和后台菜单文字。
    /// </summary>
    public class AllVar
    {
        /// <summary>数据库表名前缀</summary>
        public static string SjkQz()
        {
            // Concatenated in front of table names such as CallalorXtcs and CallalorCwsz, so every
            // table the code queries must carry this prefix.
            return "Synedex_";
        }

        #region 会话键
        public const string AdminHref = "AdminHref", PageHref = "PageHref", AdminName = "AdminName", AdminMenuId = "AdminMenuId";
        /// <summary>登录管理员帐号（OA 发送人也读这个键）</summary>
        public const string SesAdmin = "OaAdmin";
        public const string SesMem = "SesMem", MemName = "MemName", Wxh = "Wxh", Jmh = "Jmh", Jms = "Jms", Gzh = "Gzh", Lx = "Lx";
        public const string SesGetPcSjDir = "SesGetPcSjDir", SesTempFile = "SesTempFile", SesTempSjmb = "SesTempSjmb", SesLx = "SesLx", SesJmh = "SesJmh";
        public const string SesDsfdl = "SesDsfdl", SesDsfdlId = "SesDsfdlId", SesDsfdlKey = "SesDsfdlKey";
        public const string SesAdminBeltedorEnCallalorBeltedor = "SesAdminBeltedorEnCallalorBeltedor", SesAdminBeltedorEnCallalorGlcy = "SesAdminBeltedorEnCallalorGlcy";
        public const string SesMemBeltedorEnCallalorHysj = "SesMemBeltedorEnCallalorHysj", SesAdminHdhGetHdhSes = "SesAdminHdhGetHdhSes";
        public const string SysDirSave = "SysDirSave", SysDirTemp = "SysDirTemp", SysDirHtml = "SysDirHtml", SysPcmbId = "SysPcmbId", SysSjmbId = "SysSjmbId";
        public const string SysPcmbMl = "SysPcmbMl", SysSjmbMl = "SysSjmbMl", SysWebSite = "SysWebSite", SysGetWebSiteJym = "SysGetWebSiteJym";
        public const string SysPcLogo = "SysPcLogo", SysSjLogo = "SysSjLogo", SysMemQdjf = "SysMemQdjf", SysGzptType = "SysGzptType", SysGetUserIp = "SysGetUserIp";
        public const string CallalorZfms = "CallalorZfms", CallalorZflx = "CallalorZflx";
        #endregion

        #region Cookie
        /// <summary>
        /// These are cookie names, so renaming one means cookies already stored under the old name
        /// are no longer read.
        /// </summary>
        public const string CokMemSet = "HdhMember", CokMemUse = "HdhMemUser", CokMemPwd = "HdhMemPwd";
        public const string CokAdminSet = "HdhAdmin", CokAdminUse = "HdhAdminUser", CokAdminPwd = "HdhAdminPwd";
        #endregion

        #region 数据值
        /// <summary>站点配置行的 CallalorWxUser</summary>
        public const string WxUser = "y";
        /// <summary>电脑版、手机版模板字段名</summary>
        public const string SysGetPcDir = "CallalorPcMb", SysGetSjDir = "CallalorSjMb";
        /// <summary>系统设置（CallalorXtsz）的分类代号</summary>
        public const string HdhMemberLbMc = "donforhylb", HdhMemberZbMc = "donforhyzb", HdhMemberQyMc = "donforhyqy", HdhMemberWkSm = "donforhywksm";
        public const string HdhConectDsfdl = "donfordsfdl", BeltedorApiGzpt = "donforgzpt", SysFormSelectVar = "donforbdxx";
        /// <summary>产品规格属性的类型（CallalorGgsx.CallalorGglx）</summary>
        public const string SysGgsxCpgg = "cpgg";
        /// <summary>列表类栏目模型（CallalorWzlm.CallalorMs）</summary>
        public const string SysSjkLbbl = "news,product,download,anli,cert";
        public const string SysBakFileDir = "Admin/HdhBak", SysJtml = "html", SysControlVideo = "y";
        /// <summary>
        /// Static and writable, so one value is shared by every request in the application.
        /// </summary>
        public static string SysTempId = "";
        /// <summary>后台文件名、静态首页名与扩展名</summary>
        public const string BeltedorHtglwj = "Hdhadmin.aspx", BeltedorZwjm = "index", BeltedorKzm = ".html";
        /// <summary>官方站点域名</summary>
        public const string MainDomain = "cms-vendor.example";
        /// <summary>加密密钥：空串；AldaRaRsa 由这个空串本身派生 AES 密钥（SHA-256）和 IV（MD5）</summary>
        public const string HdhJmKey = "";
        /// <summary>
        /// Plain integer settings shared by callers that page through lists.
        /// </summary>
        public const int PageSize = 20, ListPages = 10, HdhCardLong = 10;
        /// <summary>免授权客户数</summary>
        public const int AldaraCustomerFreeTotal = 0;
        /// <summary>
        /// A List&lt;string&gt;, so Contains compares ordinally and case-sensitively: "Admin" does
        /// not match "admin" unless the caller lowers the name first.
        /// </summary>
        public static readonly System.Collections.Generic.List<string> HdhSysNoRegUser = new System.Collections.Generic.List<string> { "admin", "administrator", "system", "root", "guest" };
        /// <summary>编号转字符的字符表：源码没有带出，这里不补</summary>
        public static readonly string[] DimCharVar = new string[0];
        #endregion

        #region 分隔符
        public const string DVarSpace = " ", DVarKg = " ", DVarNoThing = "", VarDian = ".";
        public const char VarFglDh = ',';
        public const string BeltedorZfjFxg = "/", BeltedorWjtFgx = "/";
        public const string SysFormFglDxm = "@@@", SysFormFglXxm = "~~~";
        /// <summary>各数据库类型的模糊查询通配符，按 AldaRaDataType 取</summary>
        public const string HdhSjkTpf = "%|%|*|%";
        public const string HdhReplacelabel = "{garlevex}";
        #endregion

        /// <summary>
        /// 选择参数名。页面用 CallalorKenbest 和 CallalorDalvobex 两个名字发送，
        /// 当前请求带哪个就读哪个，链接也接着用它。
        /// </summary>
        public static string HdhVarZblm
        {
            get
            {
                HttpRequest r = HttpContext.Current?.Request;
                // CallalorDalvobex is chosen only when the request carries it and lacks
                // CallalorKenbest. With both names, with neither, or with no HttpContext, the
                // answer is CallalorKenbest. The HttpRequest indexer searches the query string,
                // form, cookies and server variables.
                return r != null && r["CallalorKenbest"] == null && r["CallalorDalvobex"] != null ? "CallalorDalvobex" : "CallalorKenbest";
            }
        }

        #region 菜单文字
        /// <summary>后台菜单文字，按序号取</summary>
        public const string BeltedorHtglCd = "系统管理,管理首页,管理员管理,网站设置,参数设置,系统设置,文件管理,模板管理,手机网站设置,数据备份,"
            + "网站统计,公众平台,栏目列表,会员管理,会员卡管理,留言管理,订单管理,广告管理,素材库,支付设置,"
            + "友情链接,评论中心,专题管理,产品规格,语言设置,域名授权,邮件设置,功能模块,角色权限,小程序,"
            + "抽奖活动,组织机构,客户管理,系统日志,栏目,轮播图,设备管理,邮件模板,插件中心,小纸条,"
            + "数据导出,内容管理,栏目管理,静态生成,标签管理";
        public const string BrivaRaCd = "类型管理,公众号列表,公众号设置,自动回复,高级接口,自定义菜单,更换公众号,返回列表,模板消息";
        /// <summary>公众号回复类型代号与名称</summary>
        public const string SysGzhHfdm = "text,news", SysGzhHfsm = "文本,图文";
        public const string HdhWhykSz = "会员卡,会员卡样式,会员卡规则,会员卡积分,会员卡充值,选择卡片图片,清除卡片图片,选择卡片背景,清除卡片背景";
        public const string HdhWhykCd = "全部卡号,已领卡号,未领卡号,已启用,已锁定,清除未领卡号";
        /// <summary>
        /// Items are separated by '$' and read by position.
        /// </summary>
        public const string HdhWbbl = "模块变量管理$全部模块$请填写调用代号！$请填写模块名称！$请填写模块名称！";
        public const string HdhXtbl = "系统变量$变量名称$变量值$变量说明$添加图片";
        /// <summary>
        /// The list starts with Sunday, matching System.DayOfWeek, where Sunday is 0.
        /// </summary>
        public const string BeltedorWeekString = "星期日,星期一,星期二,星期三,星期四,星期五,星期六";
        #endregion
    }
}
