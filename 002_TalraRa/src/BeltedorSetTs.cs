namespace TalraRa
{
    using FennoNor;
    using AldaRaSub;

    /// <summary>
    /// Hdhcms个操作文本提示定义类
    /// </summary>
    public class BeltedorSetTs
    {
        /// <summary>
        /// 成功退出后台
        /// </summary>
        public static string Tsxx_Cgtcht = "成功退出后台管理";
        /// <summary>
        /// 操作成功!
        /// </summary>
        public static string Tsxx_Czcg = "操作成功！";
        /// <summary>
        /// 权限不够!
        /// </summary>
        public static string Tsxx_Qxbg = "权限不够！";
        /// <summary>
        /// 如只改名称与分类请此项保留为空
        /// </summary>
        public static string Tsxx_Rzgmc = "如只改名称与分类请此项保留为空！";
        /// <summary>
        /// 确定删除此记录
        /// </summary>
        public static string Tsxx_Qdsccjl = "确定删除此记录？\\n\\n点击确定删除后不可恢复！";
        /// <summary>
        /// 确定修改此项目?
        /// </summary>
        public static string Tsxx_Qdxgcxm = "确定修改此项目？";
        /// <summary>
        /// 处理成功!
        /// </summary>
        public static string Tsxx_Clcg = "处理成功！";
        /// <summary>
        /// 确定操作处理?
        /// </summary>
        public static string Tsxx_Qdczcl = "确定操作处理？";
        /// <summary>
        /// 数据已经存在，请不要重复添加!
        /// </summary>
        public static string Tsxx_Sjyjcz = "数据已经存在，请不要重复添加。";
        /// <summary>
        /// 向前移一位
        /// </summary>
        public static string Tsxx_Xqyyw = "向前移一位";
        /// <summary>
        /// 向后移一位
        /// </summary>
        public static string Tsxx_Xhyyw = "向后移一位";
        /// <summary>
        /// 请正确输入登录名称
        /// </summary>
        public static string Tsxx_Qsrdlmc= "请正确输入登录名称";
        /// <summary>
        /// 开启此功能!
        /// </summary>
        public static string Tsxx_Kqcgn = "开启此功能";
        /// <summary>
        /// 关闭此功能
        /// </summary>
        public static string Tsxx_Gbcgn = "关闭此功能";
        /// <summary>
        /// 确定修改此记录?
        /// </summary>
        public static string Tsxx_Qrxgcjl = "确定修改此记录？";
        /// <summary>
        /// 确定修改此视频?
        /// </summary>
        public static string Tsxx_Qdxgcsp = "确定修改此视频？";
        /// <summary>
        /// 用户名或密码错误
        /// </summary>
        public static string Tsxx_Yhmhmmcw = "用户名或密码错误!";
        /// <summary>
        /// 数据更新中
        /// </summary>
        public static string Tsxx_Sjgxz = "数据更新中------";
        /// <summary>
        /// 确定固顶展示此信息
        /// </summary>
        public static string Tsxx_Qdgdcxx = "确定固顶展示此信息";
        /// <summary>
        /// 确定取消此信息的固顶展示
        /// </summary>
        public static string Tsxx_Qdqxcxxdgdzs = "确定取消此信息的固顶展示";
        /// <summary>
        /// 欢迎您回来
        /// </summary>
        public static string Tsxx_Hyhl = "欢迎您回来!";
        /// <summary>
        /// 确定推荐展示此信息
        /// </summary>
        public static string Tsxx_Qdtjcxx = "确定推荐展示此信息";
        /// <summary>
        /// 确定取消此信息的推荐展示
        /// </summary>
        public static string Tsxx_Qdqxcxxdtjzs = "确定取消此信息的推荐展示";
        /// <summary>
        /// 确定删除所产生的空目录
        /// </summary>
        public static string Tsxx_Qqdscsykml = "确定删除本网站产生的所有空目录？";
        /// <summary>
        /// 成功删除记录
        /// </summary>
        public static string Tsxx_Cgscjl = "成功删除记录";
        /// <summary>
        /// 名称不能是为空
        /// </summary>
        public static string Tsxx_Mcbnwk = "名称不能为空！";
        /// <summary>
        /// 确定注销登录
        /// </summary>
        public static string Tsxx_Qdzxdl= "确定注销登录";
        /// <summary>
        /// 确定删除上传文件时所产生的空目录
        /// </summary>
        public static string Tsxx_Qdscscwjkml= "确定删除上传文件时产品的所有空目录？";
        /// <summary>
        /// 请选择分类
        /// </summary>
        public static string Tsxx_Qxzfl = "请选择分类。";
        /// <summary>
        /// 请设置类别
        /// </summary>
        public static string Tsxx_Qszlb = "请设置类别。";
        /// <summary>
        /// 请选择具体要做的操作
        /// </summary>
        public static string Tsxx_Xzndcz = "选择您的操作";
        /// <summary>
        /// 确认开启以上选择的栏目投稿
        /// </summary>
        public static string Tsxx_Qdxhyyskqtg = "确认向会员开启以上选择的栏目进行投稿？";
        /// <summary>
        /// 确认选定此项目
        /// </summary>
        public static string Tsxx_Qdxdcxm = "确定选定此项目？";
        /// <summary>
        /// 取消选定此项目
        /// </summary>
        public static string Tsxx_Qxxmxz = "取消项目选择并返回？";

        /// <summary>
        /// 放弃选图并返回
        /// </summary>
        public static string Tsxx_Hqxt = "放弃选图，返回原模块！";
        /// <summary>
        /// 指定开启以上模块
        /// </summary>
        public static string Tsxx_Qdkqysmkdplgn = "确认开启以上模块的评论功能？";
        /// <summary>
        /// 确认复制此项目
        /// </summary>
        public static string Tsxx_Qdfzcxm = "确定复制此项目？\\n \\n复制后请填写正确的资料以便于区别。";
        /// <summary>
        /// 请正确输入标题
        /// </summary>
        public static string Tsxx_Qlrbtqkzzssgzf = "请录入标题，请控制在30个字符以内!";
        /// <summary>
        /// 注册成功
        /// </summary>
        public static string Tsxx_Jccg = "注册成功!";
        /// <summary>
        /// 请选择上传文件或者图片
        /// </summary>
        public static string Tsxx_Qxzyscdwjhtp = "选择要上传的文件或图片";        /// <summary>
        /// 素材选择成功
        /// </summary>
        public static string Tsxx_Scxzcg = "素材选择成功！";
        /// <summary>
        /// 确定导入网站栏目
        /// </summary>
        public static string Tsxx_Qddrlm = "确定导入网站栏目？导入后原有栏目将被清除！";
        /// <summary>
        /// 确定微信支付密钥设置网页地址
        /// </summary>
        public static string Tsxx_Wzfptmsts= "【在<a href=\"https://pay.weixin.qq.com/index.php\" target=\"_blank\" >【微信支付商户平台】</a>帐户设置->API安全(先要安装证书后才可以设置)->设置密钥】";
        /// <summary>
        /// 微信支付提示信息
        /// </summary>
        public static string Tsxx_Wzfmlszts= "【<span>复制此地址到微信支付后台的“支付授权目录”（正式上线时）或“测试授权目录”（测试时）</span >】";
        /// <summary>
        /// 确定清除所哟未有记录
        /// </summary>
        public static string Tsxx_Qcsywyjl = "确定清除所有未有记录？";
        /// <summary>
        /// 当前订单号所包含的产品明细
        /// </summary>
        public static string Tsxx_Dqddhcpmx = "当前订单号所包含的产品明细如下";
        /// <summary>
        /// 隐藏后用户将无法选择此信息
        /// </summary>
        public static string Tsxx_Ychyhwfxz = "*隐藏后，用户将无选择此信息"; 
        /// <summary>
        /// 确定清空购物车的内容
        /// </summary>
        public static string Tsxx_Qdqkgwc = "清除购物车内的所有数据？";
        /// <summary>
        /// 确定审核通过
        /// </summary>
        public static string Tsxx_Qdshtg = "确定审核通过？";
        /// <summary>
        /// 是否清楚背景图片，或素材
        /// </summary>
        public static string Tsxx_Qdqcbjhtpsc = "确定清除背景或图片素材？";
        /// <summary>
        /// 成功增加会员卡数量
        /// </summary>
        public static string Tsxx_Cgzjhyk = "成功增加会员卡{garlevex}张";
        /// <summary>
        /// 确定置初为未领取状态
        /// </summary>
        public static string Tsxx_Qdzcwwyq = "确定置初为未领取状态？"; 
        /// <summary>
        /// 上传信息确定
        /// </summary>
        public static string Tsxx_Qrsc = "确认上传？"; 
        /// <summary>
        /// 确定删除所有无二级栏目与一级栏目的内容？
        /// </summary>
        public static string Tsxx_Qdscwlmnr ="确定删除所有无二级栏目与一级栏目的内容？"; 
    }
}
