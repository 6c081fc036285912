namespace TalraRa {
    /// <summary>要设置中文菜单项目</summary>
    public class BeltedorSetXm {
        /// <summary>会员中心订单管理我的购物车我的文稿</summary>
        public string Hyzx = "会员中心", Ddgl = "订单管理", Wdgwc = "我的购物车", Wdwg = "我的文稿";
        /// <summary>名称调用代号电话参数值数字值原图片是否启用</summary>
        public string Mc = "名称", Dydh = "调用代号", Phone = "电话", Csz = "参数值", Szz = "数字值",
            Ytp = "原图片", Sfqy = "是否启用";
        /// <summary>分类、模板、栏目、文件等通用项目</summary>
        public string Ssfl = "所属分类", Mbfllb = "模板分类列表", Qxz = "请选择", Mb = "模板", Lm = "栏目",
            Qbxz = "全部选中", Zyd = "转移到", Lb = "列表", Xtp = "新图片", Wj = "文件", Wjm = "文件名",
            Sm = "说 明", Sslm = "所属栏目", Wlmcs = "无栏目从属", Syxxlb = "所有信息列表", Flm = "分类名",
            Sl = "数量", Zlm = "子栏目", Mlm = "目录名", Flgl = "分类管理", Wjtp = "文件/图片", Tp = "图片",
            Wz = "网址", Sx = "属性", Ykq = "已开启", Gbz = "关闭中", Gnmk = "功能模块";
        /// <summary>是否、微营销、网站模板、管理中心</summary>
        public string Yes = "是", No = "否", Wyx = "微营销", Pcwzmb = "PC网站模板", Sjwzmb = "手机网站模板", Pcmb = "PC模板", Sjmb = "手机模板", Glzx = "管理中心";
        /// <summary>功能编号</summary>
        public string Gn = "功 能", Bh = "编号";
        /// <summary>素材、栏目、系统参数、订单与支付设置</summary>
        public string Sc = "素材", Nry = "内容页", Lxr = "联系人", Wzlm = "网站栏目", Zdhlm = "主导航栏目", Yjlm = "一级栏目", Xj = "新建", Sz = "设置", Tglm = "投稿栏目", Plmk = "评论模块", Xia = "下", Ejlm = "二级栏目", Sjlm = "上级栏目", Zs = "展示", Xzcsc = "选择此素材", Hqxzfh = "放弃选择返回", Xtcs = "系统参数", Jbgl = "基本管理", Lmgl = "栏目管理", Wgshzx = "文稿审核中心", Lbt = "列表图", Glsp = "管理视频", Btmc = "标题名称", Cssz = "参数设置", Ggjksz = "公共接口设置", Zc = "正常", Yc = "隐藏", Sfyc = "是否隐藏", Sjd = "手机端", Pcd = "PC端", Ddglzx = "订单管理中心", Gwcxq = "购物车详情", Sydd = "所有订单", Ktgswh = "快递公司维护", Zffssz = "支付方式设置", Zfjkcssz = "支付接口参数设置";
        /// <summary>支付方式全部支持所属用户订单号日期处理操作管理</summary>
        public string Zffs = "支付方式", Qbzc = "全部支持", Ssyh = "所属用户", Ddh = "订单号", Rq = "日  期", Clcz = "处理操作", Gl = "管理";
        /// <summary>金额所属子栏目不选子栏目多说明联系电话手机号码</summary>
        public string Je = "金额", Sszlm = "所属子栏目", Bxzlm = "不选子栏目", Dsm = "多说明", Lxdh = "联系电话", Sjhm = "手机号码";
        /// <summary>固定电话电子邮件邮政编码详细地址说明备注</summary>
        public string Gddh = "固定电话", Dzyj = "电子邮件", Yzbm = "邮政编码", Xxdz = "详细地址", Smbj = "说明备注";
        /// <summary>审核状态发布时间上传文件视频地址产品图片修改图片修改视频影集管理中心管理影集输入标题输入内容</summary>
        public string Shzt = "审核状态", Fbsj = "发布时间", Upwj = "上传文件", Spdz = "视频地址", Cptp = "产品图片", Xgtp = "修改图片", Xgsp = "修改视频", Yjglzx = "影集管理中心",
            Yjgl = "管理影集", Srbt = "输入标题", Srlr = "输入内容";
        /// <summary>关键词摘要描述作者来源副标题型号市场价优惠价报价单位演示网址库存数量公司名称留言主题留言内容IP地址管理回复新信息待审所有信息已审信息待审信息部门管理发布信息</summary>
        public string Gjc = "关键词", Zyms = "摘要描述", Zz = "作者", Ly = "来源", Fbt = "副标题", Xh = "型号", Scj = "市场价", Yhj = "优惠价", Bjdw = "报价单位", Yswz = "演示网址",
            Kcsl = "库存数量", Gsmc = "公司名称", Lyzt = "留言主题", Lylr = "留言内容", Ipdz = "IP地址", Glhf = "管理回复", Xxxds = "新信息待审", Syxx = "所有信息", Ysxx = "已审信息",
            Dsxx = "待审信息", Bmgl = "部门管理", Fbxx = "发布信息";
        /// <summary>招聘、自定义表单、文件、网站优化、第三方登录与规格项目</summary>
        public string Zpzw = "招聘职位", Ssbm = "所属部门", Bxbm = "不选部门", Zprs = "招聘人数", Gzdd = "工作地点", Bd = "表单", Zdsz = "字段设置", Scbddm = "生成表单代码",
            Sjjg = "收集结果", Zdybdhtmldm = "自定义表单HTML代码", Ndxm = "您的姓名", Nddh = "您的电话", Lxdz = "联系地址", Yzm = "验证码", Xxm = "选项名", Ssfx = "所属父项",
            Xmm = "项目名", Xmz = "项目值", Tjsj = "提交时间", Xm = "姓名", Dh = "电话", Dz = "地址", Sj = "时间", WoSou = "我搜", Xzwj="下载文件", Glwj="管理文件", Scwj="删除文件", 
            Ggfjbl="广告附件变量", Wjdz="文件地址", Yxsc="允许删除",

            Seobt = "优化标题", Seogjc = "优化关键词", Seoms = "优化描述", HyDsfdl = "第三方登录", Szgg = "设置规格", Ggbj = "规格报价", BeltedorCxplsj = "重新排列数据";
        /// <summary>当前操作项目、商品、资助记录、数据配置与投票等项目</summary>
        public string Dqczxm = "当前操作的项目", Xyb = "下一步", Sphh = "商品货号", Spgg = "商品规格", Px = "排序", ZkZp = "照  片", ZkXm = "姓 名", Zkxb = "性  别",
            Zkqy = "区  域", ZkCsrq = "出生日期", ZkTjsj = "添加时间", ZkFqxm = "父亲姓名", ZkMqxm = "母亲姓名", ZkZkzs = "捐款总数", Zzylxy = "捐助1年费用",
            ZkJdlbj = "就读学校年、班级", Zkjtzz = "家庭住址", ZkYzbm = "邮政编码", ZkJtqtcy = "家庭其他成员", ZkQkyl = "穷困原因", ZkZzrq = "捐款截止日期", Ms = "描述", ZkJtzysr = "家庭主要收入",
            ZkXgmmjd = "相关部门鉴定", Zkbz = "备  注", ZkCkzzbz = "参考资助标准", ZkZzr = "资  助  人", ZkSjly = "数据来源", ZkBzzjl = "被资助记录", Jssj = "结束时间", Sjpz = "数据配置",
            Dqsj = "到期时间", Tpjg = "投票结果", Fh = "返回", Wqxzz = "无权限操作", Nc = "昵称";
        /// <summary>是否富文本操作管理富文本纯文本模块名称无从属栏目</summary>
        public string Sffyb = "是否富文本", Czgl = "操作管理", Fwb = "富文本", Xwb = "纯文本", Mkmc = "模块名称", Wcslm = "无从属栏目";
        /// <summary>专业要求学历要求薪资待遇</summary>
        public string Zysq  = "专业要求",  Xlyq= "学历要求",  Xzdy = "薪资待遇";
    }
}
