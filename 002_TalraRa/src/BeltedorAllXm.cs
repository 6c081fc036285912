using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using AldaRaSub;
namespace TalraRa
{
    /// <summary>
    /// 程序语言包类。
    /// </summary>
    public class BeltedorAllXm
    {
        #region 用户权限名称
        /// <summary>
        /// Permission names live here as plain public instance fields, not constants. Every page
        /// therefore has to create an BeltedorAllXm object to read them, and any code can overwrite
        /// a value on that object. If these strings are saved with stored permission records, or
        /// compared against them, then renaming one cuts the link to records that already hold the
        /// old text.
        /// </summary>
        public string Hyzx = "会员中心";
        /// <summary>
        /// 后台栏目权限名称。
        /// </summary>
        public string Ddgl = "订单管理";

        /// <summary>
        /// The member-side labels (cart, manuscripts) sit in the same region as the admin menu
        /// names. This puts them in the same label table, although nothing here ties them to any
        /// rights check.
        /// </summary>
        public string Wdgwc = "我的购物车";
        /// <summary>
        /// Kept next to Wdgwc. Both are labels for the member-centre menu.
        /// </summary>
        public string Wdwg = "我的文稿";

        #endregion

        #region 分类管理名称
        /// <summary>
        /// 分类项目名称-代号。
        /// </summary>
        public string Dydh = "调用代号";
        /// <summary>
        /// 分类项目名称-电话。
        /// </summary>
        public string Phone = "电话";
        /// <summary>
        /// 分类项目名称-参数值。
        /// </summary>
        public string Csz = "参数值";
        /// <summary>
        /// 分类项目名称-数字值。
        /// </summary>
        public string Szz = "数字值";
        #endregion

        #region 文件管理名称
        /// <summary>
        /// 文件项目名称-原图片。
        /// </summary>
        public string Ytp = "原图片";
        /// <summary>
        /// 文件项目名称-启用状态。
        /// </summary>
        public string Sfqy = "是否启用";
        /// <summary>
        /// 文件项目名称-所属分类。
        /// </summary>
        public string Ssfl = "所属分类";
        /// <summary>
        /// 文件项目名称-模板分类列表。
        /// </summary>
        public string Mbfllb = "模板分类列表";
        #endregion

        #region 调用模板名称
        /// <summary>
        /// 选择提示字符。
        /// </summary>
        public string Qxz = "请选择";
        /// <summary>
        /// 文件项目名称-调用模板。
        /// </summary>
        public string Mb="模板";
        /// <summary>
        /// 文件项目名称-调用栏目。
        /// </summary>
        public string Lm="栏目";
        /// <summary>
        /// 文件项目名称-全部选择提示。
        /// </summary>
        public string Qbxz="全部选中";
        /// <summary>
        /// 文件项目名称-转移到。
        /// </summary>
        public string Zyd="转移到";
        #endregion

        #region 图片名称
        /// <summary>
        /// 列表页、列表。
        /// </summary>
        public string Lb = "列表";
        /// <summary>
        /// 文件项目名称-新图片。
        /// </summary>
        public string Xtp = "新图片";
        /// <summary>
        /// 文件项目名称-文件。
        /// </summary>
        public string Wj = "文件";
        /// <summary>
        /// 文件项目名称-文件名。
        /// </summary>
        public string Wjm = "文件名";

        #endregion

        #region 模块名称
        /// <summary>
        /// 模块-模块项目名称-说明。
        /// </summary>
        public string Sm = "说 明";
        /// <summary>
        /// 模块-模块项目名称-所属栏目。
        /// </summary>
        public string Sslm = "所属栏目";
        /// <summary>
        /// 模块-模块项目名称-无栏目从属。
        /// </summary>
        public string Wlmcs = "无栏目从属";
        /// <summary>
        /// 模块-模块项目名称-所有信息列表。
        /// </summary>
        public string Syxxlb = "所有信息列表";
        #endregion

        #region 分类名称
        /// <summary>
        /// 分类-分类项目名称-名称。
        /// </summary>
        public string Flm = "分类名";
        /// <summary>
        /// 分类-分类项目名称-数量。
        /// </summary>
        public string Sl = "数量";
        /// <summary>
        /// 分类-分类项目名称-子栏目。
        /// </summary>
        public string Zlm = "子栏目";
        /// <summary>
        /// 分类-分类项目名称-目录名。
        /// </summary>
        public string Mlm = "目录名";
        #endregion

        #region 文件名称
        /// <summary>
        /// 文件项目名称-分类管理。
        /// </summary>
        public string Flgl = "分类管理";
        /// <summary>
        /// 文件项目名称-文件/图片。
        /// </summary>
        public string Wjtp = "文件/图片";
        /// <summary>
        /// 文件项目名称-图片。
        /// </summary>
        public string Tp = "图片";
        /// <summary>
        /// 文件项目名称-网址。
        /// </summary>
        public string Wz = "网址";
        /// <summary>
        /// 文件项目名称-已开启状态。
        /// </summary>
        public string Ykq = "已开启";
        /// <summary>
        /// 文件项目名称-关闭中状态。
        /// </summary>
        public string Gbz = "关闭中";
        /// <summary>
        /// 栏目功能模块列表。
        /// </summary>
        public string Gnmk = "功能模块";
        /// <summary>
        /// 文件项目名称-是。
        /// </summary>
        public string Yes = "是";
        /// <summary>
        /// 文件项目名称-否。
        /// </summary>
        public string No = "否";
        /// <summary>
        /// 文件项目名称-微营销。
        /// </summary>
        public string Wyx= "微营销";
        /// <summary>
        /// 文件项目名称-PC网站模板。
        /// </summary>
        public string Pcwzmb = "PC网站模板";
        /// <summary>
        /// 文件项目名称-手机网站模板。
        /// </summary>
        public string Sjwzmb = "手机网站模板";
        /// <summary>
        /// 文件项目名称-PC模板。
        /// </summary>
        public string Pcmb = "PC模板";
        /// <summary>
        /// 文件项目名称-手机模板。
        /// </summary>
        public string Sjmb = "手机模板";
        #endregion

        #region 管理中心名称
        /// <summary>
        /// 文件项目名称-的管理中心。
        /// </summary>
        public string Glzx = "管理中心";
        /// <summary>
        /// 文件项目名称-功能。
        /// </summary>
        public string Gn = "功 能";
        /// <summary>
        /// 文件项目名称-编号。
        /// </summary>
        public string Bh = "编号";
        /// <summary>
        /// 文件项目名称-素材。
        /// </summary>
        public string Sc = "素材";
        /// <summary>
        /// 文件项目名称-内容页。
        /// </summary>
        public string Nry = "内容页";
        /// <summary>
        /// 文件项目名称-联系人。
        /// </summary>
        public string Lxr = "联系人";
        /// <summary>
        /// 文件项目名称-网站栏目。
        /// </summary>
        public string Wzlm = "网站栏目";
        /// <summary>
        /// 文件项目名称-主导航栏目。
        /// </summary>
        public string Zdhlm = "主导航栏目";
        /// <summary>
        /// 文件项目名称-一级栏目。
        /// </summary>
        public string Yjlm = "一级栏目";
        /// <summary>
        /// 文件项目名称-新建。
        /// </summary>
        public string Xj = "新建";
        /// <summary>
        /// 文件项目名称-设置。
        /// </summary>
        public string Sz = "设置";
        /// <summary>
        /// 文件项目名称-投稿栏目。
        /// </summary>
        public string Tglm = "投稿栏目";
        /// <summary>
        /// 文件项目名称-评论模块。
        /// </summary>
        public string Plmk = "评论模块";
        /// <summary>
        /// 文件项目名称-下。
        /// </summary>
        public string Xia = "下";
        /// <summary>
        /// 文件项目名称-二级栏目。
        /// </summary>
        public string Ejlm = "二级栏目";
        /// <summary>
        /// 文件项目名称-上级栏目。
        /// </summary>
        public string Sjlm = "上级栏目";
        /// <summary>
        /// 文件项目名称-展示。
        /// </summary>
        public string Zs = "展示";
        /// <summary>
        /// 文件项目名称-选择此素材。
        /// </summary>
        public string Xzcsc = "选择此素材";
        /// <summary>
        /// 文件项目名称-放弃选择返回。
        /// </summary>
        public string Hqxzfh = "放弃选择返回";
        /// <summary>
        /// 文件项目名称-系统参数。
        /// </summary>
        public string Xtcs = "系统参数";
        /// <summary>
        /// 文件项目名称-基本管理。
        /// </summary>
        public string Jbgl = "基本管理";
        /// <summary>
        /// 文件项目名称-栏目管理。
        /// </summary>
        public string Lmgl = "栏目管理";
        /// <summary>
        /// 文件项目名称-文件项目名称-文稿审核中心。
        /// </summary>
        public string Wgshzx = "文稿审核中心";
        /// <summary>
        /// 文件项目名称-文件项目名称-列表图。
        /// </summary>
        public string Lbt = "列表图";
        /// <summary>
        /// 文件项目名称-管理视频。
        /// </summary>
        public string Glsp = "管理视频";
        /// <summary>
        /// 文件项目名称-标题名称。
        /// </summary>
        public string Btmc = "标题名称";
        /// <summary>
        /// 文件项目名称-业务中心-参数设置。
        /// </summary>
        public string Cssz = "参数设置";
        /// <summary>
        /// 文件项目名称-业务中心-公共接口设置。
        /// </summary>
        public string Ggjksz = "公共接口设置";
        /// <summary>
        /// 文件项目名称-业务中心-前台会有“正常”提示。
        /// </summary>
        public string Zc = "正常";
        /// <summary>
        /// 文件项目名称-业务中心-前台会有“隐藏”提示。
        /// </summary>
        public string Yc = "隐藏";
        /// <summary>
        /// 文件项目名称-业务中心-是否隐藏。
        /// </summary>
        public string Sfyc = "是否隐藏";
        /// <summary>
        /// 文件项目名称-业务中心-手机端。
        /// </summary>
        public string Sjd = "手机端";
        /// <summary>
        /// 文件项目名称-业务中心-PC端。
        /// </summary>
        public string Pcd = "PC端";
        /// <summary>
        /// 文件项目名称-订单管理中心。
        /// </summary>
        public string Ddglzx = "订单管理中心";
        /// <summary>
        /// 文件项目名称-购物车详情。
        /// </summary>
        public string Gwcxq = "购物车详情";
        /// <summary>
        /// 文件项目名称-快递公司维护。
        /// </summary>
        public string Ktgswh = "快递公司维护";
        /// <summary>
        /// 文件项目名称-支付方式设置。
        /// </summary>
        public string Zffssz = "支付方式设置";
        /// <summary>
        /// 文件项目名称-全部支持。
        /// </summary>
        public string Qbzc = "全部支持";
        /// <summary>
        /// 文件项目名称-所属子栏目。
        /// </summary>
        public string Sszlm = "所属子栏目";
        /// <summary>
        /// 文件项目名称-不选子栏目。
        /// </summary>
        public string Bxzlm = "不选子栏目";
        /// <summary>
        /// 文件项目名称-多说明。
        /// </summary>
        public string Dsm = "多说明";
        /// <summary>
        /// 文件项目名称-联系电话。
        /// </summary>
        public string Lxdh = "联系电话";
        /// <summary>
        /// 文件项目名称-手机号码。
        /// </summary>
        public string Sjhm = "手机号码";
        /// <summary>
        /// 文件项目名称-固定电话。
        /// </summary>
        public string Gddh = "固定电话";
        /// <summary>
        /// 文件项目名称-电子邮件。
        /// </summary>
        public string Dzyj = "电子邮件";
        /// <summary>
        /// 文件项目名称-邮政编码。
        /// </summary>
        public string Yzbm = "邮政编码";
        /// <summary>
        /// 文件项目名称-详细地址。
        /// </summary>
        public string Xxdz = "详细地址";
        /// <summary>
        /// 文件项目名称-说明备注。
        /// </summary>
        public string Smbj = "说明备注";
        /// <summary>
        /// 文件项目名称-审核状态。
        /// </summary>
        public string Shzt = "审核状态";
        /// <summary>
        /// 文件项目名称-发布时间。
        /// </summary>
        public string Fbsj = "发布时间";
        /// <summary>
        /// 文件项目名称-上传文件。
        /// </summary>
        public string Upwj = "上传文件";
        /// <summary>
        /// 文件项目名称-视频地址。
        /// </summary>
        public string Spdz = "视频地址";
        /// <summary>
        /// 文件项目名称-产品图片。
        /// </summary>
        public string Cptp = "产品图片";
        /// <summary>
        /// 文件项目名称-修改图片。
        /// </summary>
        public string Xgtp = "修改图片";
        /// <summary>
        /// 文件项目名称-修改视频。
        /// </summary>
        public string Xgsp = "修改视频";
        /// <summary>
        /// 文件项目名称-影集管理中心。
        /// </summary>
        public string Yjglzx = "影集管理中心";
        /// <summary>
        /// 文件项目名称-管理影集。
        /// </summary>
        public string Yjgl = "管理影集";
        /// <summary>
        /// 文件项目名称-输入标题。
        /// </summary>
        public string Srbt = "输入标题";
        /// <summary>
        /// 文件项目名称-输入内容。
        /// </summary>
        public string Srlr = "输入内容";
        /// <summary>
        /// 文件项目名称-关键词。
        /// </summary>
        public string Gjc = "关键词";
        /// <summary>
        /// 文件项目名称-摘要描述。
        /// </summary>
        public string Zyms = "摘要描述";
        /// <summary>
        /// 文件项目名称-作者。
        /// </summary>
        public string Zz = "作者";
        /// <summary>
        /// 文件项目名称-来源。
        /// </summary>
        public string Ly = "来源";
        /// <summary>
        /// 文件项目名称-副标题。
        /// </summary>
        public string Fbt = "副标题";
        /// <summary>
        /// 文件项目名称-素材型号。
        /// </summary>
        public string Xh = "型号";
        /// <summary>
        /// 文件项目名称-市场价。
        /// </summary>
        public string Scj = "市场价";
        /// <summary>
        /// 文件项目名称-优惠价。
        /// </summary>
        public string Yhj = "优惠价";
        /// <summary>
        /// 文件项目名称-报价单位。
        /// </summary>
        public string Bjdw = "报价单位";
        /// <summary>
        /// 文件项目名称-演示网址。
        /// </summary>
        public string Yswz = "演示网址";
        /// <summary>
        /// 文件项目名称-库存数量。
        /// </summary>
        public string Kcsl = "库存数量";
        /// <summary>
        /// 文件项目名称-公司名称。
        /// </summary>
        public string Gsmc = "公司名称";
        /// <summary>
        /// 文件项目名称-留言主题。
        /// </summary>
        public string Lyzt = "留言主题";
        /// <summary>
        /// 文件项目名称-留言内容。
        /// </summary>
        public string Lylr = "留言内容";
        /// <summary>
        /// 文件项目名称-IP地址。
        /// </summary>
        public string Ipdz = "IP地址";
        /// <summary>
        /// 文件项目名称-管理回复。
        /// </summary>
        public string Glhf = "管理回复";
        /// <summary>
        /// 文件项目名称-新信息待审。
        /// </summary>
        public string Xxxds = "新信息待审";
        /// <summary>
        /// 文件项目名称-所有信息。
        /// </summary>
        public string Syxx = "所有信息";
        /// <summary>
        /// 文件项目名称-已审信息。
        /// </summary>
        public string Ysxx = "已审信息";
        /// <summary>
        /// 文件项目名称-待审信息。
        /// </summary>
        public string Dsxx = "待审信息";
        /// <summary>
        /// 文件项目名称-部门管理。
        /// </summary>
        public string Bmgl = "部门管理";
        /// <summary>
        /// 文件项目名称-发布信息。
        /// </summary>
        public string Fbxx = "发布信息";
        /// <summary>
        /// 文件项目名称-招聘职位。
        /// </summary>
        public string Zpzw = "招聘职位";
        /// <summary>
        /// 文件项目名称-所属部门。
        /// </summary>
        public string Ssbm = "所属部门";
        /// <summary>
        /// 文件项目名称-不选部门。
        /// </summary>
        public string Bxbm = "不选部门";
        /// <summary>
        /// 文件项目名称-招聘人数。
        /// </summary>
        public string Zprs = "招聘人数";
        /// <summary>
        /// 文件项目名称-工作地点。
        /// </summary>
        public string Gzdd = "工作地点";
        /// <summary>
        /// 文件项目名称-表单。
        /// </summary>
        public string Bd = "表单";
        /// <summary>
        /// 文件项目名称-字段设置。
        /// </summary>
        public string Zdsz = "字段设置";
        /// <summary>
        /// 文件项目名称-生成表单代码。
        /// </summary>
        public string Scbddm = "生成表单代码";
        /// <summary>
        /// 文件项目名称-收集结果。
        /// </summary>
        public string Sjjg = "收集结果";
        /// <summary>
        /// 文件项目名称-自定义表单HTML代码。
        /// </summary>
        public string Zdybdhtmldm = "自定义表单HTML代码";
        /// <summary>
        /// 文件项目名称-您的姓名。
        /// </summary>
        public string Ndxm = "您的姓名";
        /// <summary>
        /// 文件项目名称-您的电话。
        /// </summary>
        public string Nddh = "您的电话";
        /// <summary>
        /// 文件项目名称-联系地址。
        /// </summary>
        public string Lxdz = "联系地址";
        /// <summary>
        /// 文件项目名称-验证码。
        /// </summary>
        public string Yzm = "验证码";
        /// <summary>
        /// 文件项目名称-项目名。
        /// </summary>
        public string Xmm = "项目名";
        /// <summary>
        /// 文件项目名称-项目值。
        /// </summary>
        public string Xmz = "项目值";
        /// <summary>
        /// 文件项目名称-提交时间。
        /// </summary>
        public string Tjsj = "提交时间";
        /// <summary>
        /// 文件项目名称-姓名。
        /// </summary>
        public string Xm = "姓名";
        /// <summary>
        /// 文件项目名称-电话。
        /// </summary>
        public string Dh = "电话";
        /// <summary>
        /// 文件项目名称-地址。
        /// </summary>
        public string Dz = "地址";
        /// <summary>
        /// 文件项目名称-时间。
        /// </summary>
        public string Sj = "时间";
        /// <summary>
        /// 微搜索表。
        /// </summary>
        public string WoSou = "我搜";
        /// <summary>
        /// SEO优化标题。
        /// </summary>
        public string Seobt = "优化标题";
        /// <summary>
        /// SEO优化关键字。
        /// </summary>
        public string Seogjc = "优化关键词";
        /// <summary>
        /// SEO优化描述。
        /// </summary>
        public string Seoms = "优化描述";
        /// <summary>
        /// 会员登陆第三方接口关键词收集。
        /// </summary>
        public string HyDsfdl = "第三方登录";
        /// <summary>
        /// 参数设置规格
        /// </summary>
        public string Szgg = "设置规格";

        /// <summary>
        /// 参数设置报价规格
        /// </summary>
        public string Ggbj = "规格报价";
        /// <summary>
        /// 参数设置当前字段项目名称。
        /// </summary>
        public string Dqczxm = "当前操作的项目";
        /// <summary>
        /// 参数设置下一步。
        /// </summary>
        public string Xyb = "下一步";
        /// <summary>
        /// 参数设置商品货号。
        /// </summary>
        public string Sphh = "商品货号";
        /// <summary>
        /// 参数设置商品规格。
        /// </summary>
        public string Spgg = "商品规格";
        /// <summary>
        /// 参数设置重新排列数据。
        /// </summary>
        public string BeltedorCxplsj = "重新排列数据";
        /// <summary>
        /// 参数设置排序。
        /// </summary>
        public string Px = "排序";
        #endregion

        #region 助困官网关键词名称
        /// <summary>
        /// 助困官网参数名-照片。
        /// </summary>
        public string ZkZp = "照  片";
        /// <summary>
        /// 助困官网参数名-姓名。
        /// </summary>
        public string ZkXm = "姓 名";
        /// <summary>
        /// 助困官网参数名-性别。
        /// </summary>
        public string Zkxb = "性  别";
        /// <summary>
        /// 助困官网参数名-区域。
        /// </summary>
        public string Zkqy = "区  域";
        /// <summary>
        /// 助困官网参数名-出生日期。
        /// </summary>
        public string ZkCsrq = "出生日期";
        /// <summary>
        /// 助困官网参数名-添加时间。
        /// </summary>
        public string ZkTjsj = "添加时间";
        /// <summary>
        /// 助困官网参数名-父亲姓名。
        /// </summary>
        public string ZkFqxm = "父亲姓名";
        /// <summary>
        /// 助困官网参数名-母亲姓名。
        /// </summary>
        public string ZkMqxm = "母亲姓名";

        /// <summary>
        /// 助困官网参数名-捐款总数。
        /// </summary>
        public string ZkZkzs = "捐款总数";
        /// <summary>
        /// 助困官网参数名-捐助1年费用。
        /// </summary>
        public string Zzylxy = "捐助1年费用";
        /// <summary>
        /// 助困官网参数名-就读学校年、班级。
        /// </summary>
        public string ZkJdlbj = "就读学校年、班级";
        /// <summary>
        /// 助困官网参数名-家庭住址。
        /// </summary>
        public string Zkjtzz = "家庭住址";
        /// <summary>
        /// 助困官网参数名-邮政编码。
        /// </summary>
        public string ZkYzbm = "邮政编码";
        /// <summary>
        /// 助困官网参数名-家庭其他成员。
        /// </summary>
        public string ZkJtqtcy = "家庭其他成员";
        /// <summary>
        /// 助困官网参数名-穷困原因。
        /// </summary>
        public string ZkQkyl = "穷困原因";
        /// <summary>
        /// 助困官网参数名-捐款截止日期。
        /// </summary>
        public string ZkZzrq = "捐款截止日期";
        /// <summary>
        /// 助困官网参数名-描述。
        /// </summary>
        public string Ms = "描述";
        /// <summary>
        /// 助困官网参数名-家庭主要收入。
        /// </summary>
        public string ZkJtzysr = "家庭主要收入";
        /// <summary>
        /// 助困官网参数名-相关部门鉴定。
        /// </summary>
        public string ZkXgmmjd = "相关部门鉴定";
        /// <summary>
        /// 助困官网参数名-备注。
        /// </summary>
        public string Zkbz = "备  注";
        /// <summary>
        /// 助困官网参数名-参考资助标准。
        /// </summary>
        public string ZkCkzzbz = "参考资助标准";
        /// <summary>
        /// 助困官网参数名-资助人。
        /// </summary>
        public string ZkZzr = "资  助  人";
        /// <summary>
        /// 助困官网参数名-参数来源。
        /// </summary>
        public string ZkSjly = "数据来源";
        /// <summary>
        /// 助困官网参数名-被资助记录。
        /// </summary>
        public string ZkBzzjl = "被资助记录";
    #endregion

        #region 点播参数及系统参数
        /// <summary>
        /// 点播稿件结束时间。
        /// </summary>
        public string Jssj = "结束时间";
        /// <summary>
        /// 点播稿件配置。
        /// </summary>
        public string Sjpz = "数据配置";
        /// <summary>
        /// 投票到期时间。
        /// </summary>
        public string Dqsj = "到期时间";
        /// <summary>
        /// 投票结果。
        /// </summary>
        public string Tpjg = "投票结果";
        /// <summary>
        /// 稿件返回。
        /// </summary>
        public string Fh = "返回";
        #endregion

        /// <summary>
        /// 无权限操作。
        /// </summary>
        public string Wqxzz = "无权限操作"; 
        /// <summary>
        /// 昵称。
        /// </summary>
        public string Nc = "昵称";
        /// <summary>
        /// 是否富文本。
        /// </summary>
        public string Sffyb = "是否富文本"; 
        /// <summary>
        /// 操作管理。
        /// </summary>
        public string Czgl = "操作管理"; 
        /// <summary>
        /// 富文本。
        /// </summary>
        public string Fwb = "富文本"; 
        /// <summary>
        /// 纯文本。
        /// </summary>
        public string Xwb = "纯文本";
        /// <summary>
        /// 模块名称。
        /// </summary>
        public string Mkmc = "模块名称";
        /// <summary>
        /// 无从属栏目。
        /// </summary>
        public string Wcslm = "无从属栏目";
        /// <summary>
        /// 下载文件。
        /// </summary>
        public string Xzwj = "下载文件";
        /// <summary>
        /// 管理文件。
        /// </summary>
        public string Glwj = "管理文件";
        /// <summary>
        /// 删除文件。
        /// </summary>
        public string Scwj = "删除文件";
        /// <summary>
        /// 文件地址。
        /// </summary>
        public string Wjdz = "文件地址";
        /// <summary>
        /// 允许删除。
        /// </summary>
        public string Yxsc = "允许删除";
        /// <summary>
        /// 薪资待遇。
        /// </summary>
        public string Xzdy = "薪资待遇";
        /// <summary>
        /// 专业要求。
        /// </summary>
        public string Zysq = "专业要求";
        /// <summary>
        /// 学历要求。
        /// </summary>
        public string Xlyq = "学历要求";

        /// <summary>
        /// 广告附件变量。
        /// </summary>
        public string Ggfjbl = "广告附件变量";

    }
}
