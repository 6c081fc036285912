namespace TalraRa
{
	/// <summary>
	/// 共用的订单与支付信息。
	/// </summary>
	public class BeltedorAllDd
	{
	    /// <summary>
	    /// Every member is a display label, not data. For example, the private-key and API-key
	    /// entries hold only the caption text, never a key. The order-status captions are plain
	    /// strings with no status codes attached, so any mapping from a stored state to one of them
	    /// lives outside this class. The currency entry is a suffix meant to follow an amount. Like
	    /// the other text classes, these are public static writable fields shared across all
	    /// requests.
	    /// </summary>
	    public BeltedorAllDd() {}
        /// <summary>
        /// 支付名称
        /// </summary>
        public static string Zfmc = "支付名称";
        /// <summary>
        /// 合作者ID
        /// </summary>
        public static string Hzzid = "合作者ID";
        /// <summary>
        /// 商户私钥
        /// </summary>
        public static string Shss = "商户私钥";
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public static string Zffsmc = "支付方式名称";
        /// <summary>
        /// 支付方式参数
        /// </summary>
        public static string Zffscs = "支付方式参数";
        /// <summary>
        /// 支付默认载体
        /// </summary>
        public static string Zfmrzt = "支付默认载体";
        /// <summary>
        /// PC支付
        /// </summary>
        public static string Pczf = "PC支付";
        /// <summary>
        /// 手机支付
        /// </summary>
        public static string Sjzf = "手机支付";
        /// <summary>
        /// 财付通帐号
        /// </summary>
        public static string Cftzh = "财付通帐号";
        /// <summary>
        /// 财付通商户号
        /// </summary>
        public static string Cftshh = "财付通商户号";
        /// <summary>
        /// 财付通密钥
        /// </summary>
        public static string Cftms = "财付通密钥";
        /// <summary>
        /// 支付宝帐号
        /// </summary>
        public static string Zfbzh = "支付宝帐号";
        /// <summary>
        /// 支付安全码
        /// </summary>
        public static string Zfaqm = "支付安全码";
        /// <summary>
        /// 微支付商户号
        /// </summary>
        public static string Wzfshh = "微支付商户号";
        /// <summary>
        /// API密钥
        /// </summary>
        public static string Apims = "API密钥";
        /// <summary>
        /// 支付授权目录
        /// </summary>
        public static string Zfsqml = "支付授权目录";
        /// <summary>
        /// 订单金额
        /// </summary>
        public static string Ddje = "订单金额";
        /// <summary>
        /// 异常订单
        /// </summary>
        public static string Ycdd = "异常订单";
        /// <summary>
        /// 待处理订单
        /// </summary>
        public static string Dcldd = "待处理订单";
        /// <summary>
        /// 处理中订单
        /// </summary>
        public static string Clzdd = "处理中订单";
        /// <summary>
        /// 待发货订单
        /// </summary>
        public static string Dfhdd = "待发货订单";
        /// <summary>
        /// 发货中订单
        /// </summary>
        public static string Fhzdd = "发货中订单";
        /// <summary>
        /// 已完成订单
        /// </summary>
        public static string Ywcdd = "已完成订单";
        /// <summary>
        /// 已付款
        /// </summary>
        public static string Yfk = "已付款";
        /// <summary>
        /// 未付款
        /// </summary>
        public static string Wfk = "未付款";
        /// <summary>
        /// 当前订单号为
        /// </summary>
        public static string Dqddh = "当前订单号为";
        /// <summary>
        /// 订单联系人
        /// </summary>
        public static string Ddlxr = "订单联系人";
        /// <summary>
        /// 元
        /// </summary>
        public static string Yuan = "元";
        /// <summary>
        /// 下单时间
        /// </summary>
        public static string Xdsj = "下单时间";
        /// <summary>
        /// 订单状态
        /// </summary>
        public static string Ddzt = "订单状态";
        /// <summary>
        /// 是否支付
        /// </summary>
        public static string Sfzf = "是否支付";
        /// <summary>
        /// 支付状态
        /// </summary>
        public static string Zfzt = "支付状态";
        /// <summary>
        /// 在线充值
        /// </summary>
        public static string Zxcz = "在线充值";
        /// <summary>
        /// 收货人信息
        /// </summary>
        public static string Shwxx = "收货人信息";
        /// <summary>
        /// 产品
        /// </summary>
        public static string Cp = "产品";
        /// <summary>
        /// 订价
        /// </summary>
        public static string Dingj = "订价";
        /// <summary>
        /// 小计
        /// </summary>
        public static string Xj = "小计";
        /// <summary>
        /// 待支付
        /// </summary>
        public static string Dzf = "待支付";
        /// <summary>
        /// 货到付款
        /// </summary>
        public static string Hdfk = "货到付款";
        /// <summary>
        /// 取消订单
        /// </summary>
        public static string Qxdd = "取消订单";
        /// <summary>
        /// 快递公司
        /// </summary>
        public static string Ktgs = "快递公司";
        /// <summary>
        /// 快递查询网址
        /// </summary>
        public static string Ktcxwz = "快递查询网址";
        /// <summary>
        /// 快递公司名称
        /// </summary>
        public static string Ktgsmc = "快递公司名称";
        /// <summary>
        /// 支付参数
        /// </summary>
        public static string Zfcs = "支付参数";
        /// <summary>
        /// 支付对象
        /// </summary>
        public static string Zfdx = "支付对象";
        /// <summary>
        /// 快递单号
        /// </summary>
        public static string Ktdh = "快递单号";
        /// <summary>
        /// 快速结单
        /// </summary>
        public static string Ksjd = "快速结单";
        /// <summary>
        /// 确定发货
        /// </summary>
        public static string Qdfh = "确定发货";
        /// <summary>
        /// 无物流发货
        /// </summary>
        public static string Wwlfh = "无物流发货";
        /// <summary>
        /// 进入待发货
        /// </summary>
        public static string Jrdfh = "进入待发货";
        /// <summary>
        /// 接收处理订单
        /// </summary>
        public static string Jscldd = "接收处理订单";
        /// <summary>
        /// 收货结单
        /// </summary>
        public static string Shjd = "收货结单";
    }
}
