/*
 * Supplies shared prompt, confirmation and success texts as public static strings, read through
 * the class name without creating an object. None of the fields is const or readonly, so any code
 * can reassign one at runtime and every later reader in the process sees the new text. Several
 * entries are built for embedding in scripts or markup rather than plain display.
 */
namespace TalraRa
{
	/// <summary>
	/// 共用的提示信息语言。
	/// </summary>
	public class BeltedorAllTs
	{
		/// <summary>
		/// The empty constructor is not needed to read any field, because every member is static.
		/// </summary>
		public BeltedorAllTs()
		{}
		public static string Tsxx_Cgtcht = "成功退出后台管理";
		public static string Tsxx_Czcg = "操作成功！";
        public static string Tsxx_Qxbg = "权限不够！";
        public static string Tsxx_Rzgmc = "如只改名称与分类请此项保留为空！";
        /// <summary>
        /// The doubled backslash produces the two characters \ and n, not a newline. They become
        /// line breaks only when the text is placed inside a JavaScript string literal, such as a
        /// confirm dialog, which leaves a blank line between the two sentences.
        /// </summary>
        public static string Tsxx_Qdsccjl = "确定删除此记录？\\n\\n点击确定删除后不可恢复！";
        public static string Tsxx_Qdxgcxm = "确定修改此项目？";
        public static string Tsxx_Clcg = "处理成功！";
        public static string Tsxx_Qdczcl = "确定操作处理？";
        public static string Tsxx_Sjyjcz = "数据已经存在，请不要重复添加。";
        public static string Tsxx_Xqyyw = "向前移一位";
        public static string Tsxx_Xhyyw = "向后移一位";
        public static string Tsxx_Qsrdlmc = "请正确输入登录名称";
        public static string Tsxx_Kqcgn = "开启此功能";
        public static string Tsxx_Gbcgn = "关闭此功能";
        public static string Tsxx_Qrxgcjl = "确定修改此记录？";
        public static string Tsxx_Qdxgcsp = "确定修改此视频？";
        public static string Tsxx_Yhmhmmcw = "用户名或密码错误!";
        public static string Tsxx_Sjgxz = "数据更新中------";
        public static string Tsxx_Qdgdcxx = "确定固顶展示此信息";
        public static string Tsxx_Qdqxcxxdgdzs = "确定取消此信息的固顶展示";
        public static string Tsxx_Hyhl = "欢迎您回来!";
        public static string Tsxx_Qdtjcxx = "确定推荐展示此信息";
        public static string Tsxx_Qdqxcxxdtjzs = "确定取消此信息的推荐展示";
        public static string Tsxx_Qqdscsykml = "确定删除本网站产生的所有空目录？";
        public static string Tsxx_Cgscjl = "成功删除记录";
        public static string Tsxx_Qdqkgwc = "清除购物车内的所有数据？";
        public static string Tsxx_Qdscscwjkml = "确定删除上传文件时产品的所有空目录？";
        public static string Tsxx_Qxzfl = "请选择分类。";
        public static string Tsxx_Qszlb = "请设置类别。";
        public static string Tsxx_Xzndcz = "选择您的操作";
        public static string Tsxx_Qdxhyyskqtg = "确认向会员开启以上选择的栏目进行投稿？";
        public static string Tsxx_Qdxdcxm = "确定选定此项目？";
        public static string Tsxx_Qxxmxz = "取消项目选择并返回？";
        public static string Tsxx_Mcbnwk = "名称不能为空！";
        public static string Tsxx_Hqxt = "放弃选图，返回原模块！";
        public static string Tsxx_Qdkqysmkdplgn = "确认开启以上模块的评论功能？";
        public static string Tsxx_Qdfzcxm = "确定复制此项目？\\n \\n复制后请填写正确的资料以便于区别。";
        public static string Tsxx_Qlrbtqkzzssgzf = "请录入标题，请控制在30个字符以内!";
        public static string Tsxx_Jccg = "注册成功!";
        public static string Tsxx_Qxzyscdwjhtp = "选择要上传的文件或图片";
        public static string Tsxx_Qdzxdl = "确定注销登录";
        public static string Tsxx_Scxzcg = "素材选择成功！";
        public static string Tsxx_Qddrlm = "确定导入网站栏目？导入后原有栏目将被清除！";
        /// <summary>
        /// This contains an HTML anchor with escaped double quotes, so it renders as a link only if
        /// it is written out without HTML encoding.
        /// </summary>
        public static string Tsxx_Wzfptmsts = "【在<a href=\"https://pay.weixin.qq.com/index.php\" target=\"_blank\" >【微信支付商户平台】</a>帐户设置->API安全(先要安装证书后才可以设置)->设置密钥】";
        public static string Tsxx_Wzfmlszts = "【<span>复制此地址到微信支付后台的“支付授权目录”（正式上线时）或“测试授权目录”（测试时）</span >】";
        public static string Tsxx_Qcsywyjl = "确定清除所有未有记录？";
        public static string Tsxx_Dqddhcpmx = "当前订单号所包含的产品明细如下";
        public static string Tsxx_Ychyhwfxz = "*隐藏后，用户将无选择此信息";
        public static string Tsxx_Qdshtg = "确定审核通过？";
        public static string Tsxx_Qdqcbjhtpsc = "确定清除背景或图片素材？";
        /// <summary>
        /// {garlevex} is a named token that is swapped for the card count by string replacement;
        /// replacing it with 5 gives 成功增加会员卡5张. Passing this text to string.Format would throw a
        /// FormatException, because the braces hold no numeric index.
        /// </summary>
        public static string Tsxx_Cgzjhyk = "成功增加会员卡{garlevex}张";
        public static string Tsxx_Qdzcwwyq = "确定置初为未领取状态？";
        public static string Tsxx_Qrsc = "确认上传？";
        public static string Tsxx_Qdscwlmnr = "确定删除所有无二级栏目与一级栏目的内容？";
    }
}
