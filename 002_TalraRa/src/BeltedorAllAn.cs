namespace TalraRa
{
	/// <summary>
	/// 共用的按钮语言。
	/// </summary>
	public class BeltedorAllAn
	{
		/// <summary>
		/// The constructor is empty and every caption is a public static field. Callers can read
		/// them without an instance, and one copy is shared by the whole application domain.
		/// Because the fields are neither const nor readonly, assigning one at runtime changes that
		/// caption for every request until the domain restarts. The up and down entries are single
		/// symbols, not words; their doc comments give the direction. The captions for turning
		/// something on and off have a space between the two characters, and any code that compares
		/// a posted caption against these values has to match that space. Several entries are
		/// shortened forms of the phrase in their doc comment, for example the two-character
		/// entries for cancelling pin and recommend. The value is what users see.
		/// </summary>
		public BeltedorAllAn()
		{}
		/// <summary>
		/// 提交
		/// </summary>
		public static string An_Tj = "提交";
		/// <summary>
		/// 增加
		/// </summary>
		public static string An_Zj = "增加";
		/// <summary>
		/// 删除
		/// </summary>
		public static string An_Sc = "删除";
		/// <summary>
		/// 修改
		/// </summary>
		public static string An_Xg = "修改";
		/// <summary>
		/// 向上
		/// </summary>
		public static string An_Qy = "∧";
		/// <summary>
		/// 向下
		/// </summary>
		public static string An_Hy = "∨";
		/// <summary>
		/// "开 启";
		/// </summary>
		public static string An_Kq = "开 启";
		/// <summary>
		/// "关 闭";
		/// </summary>
		public static string An_Gb = "关 闭";
		/// <summary>
		/// 启用
		/// </summary>
		public static string An_Qiy = "启用";
		/// <summary>
		/// 广告
		/// </summary>
		public static string An_Gg = "广告";
		/// <summary>
		/// 保存
		/// </summary>
		public static string An_Save = "保存";
		/// <summary>
		/// 禁止
		/// </summary>
		public static string An_Jz = "禁止";
        /// <summary>
        /// 后台
        /// </summary>
        public static string An_Ht = "后台";
        /// <summary>
        /// 管理
        /// </summary>
        public static string An_Gl = "管理";
        /// <summary>
        /// 上传
        /// </summary>
        public static string An_Up = "上传";
        /// <summary>
        /// 首页
        /// </summary>
        public static string An_Sy = "首页";
        /// <summary>
        /// 视频
        /// </summary>
        public static string An_Sp = "视频";
        /// <summary>
        /// 固顶
        /// </summary>
        public static string An_Gd = "固顶";
        /// <summary>
        /// 推荐
        /// </summary>
        public static string An_Tui = "推荐";
        /// <summary>
        /// 取消固顶
        /// </summary>
        public static string An_QxGd = "消顶";
        /// <summary>
        /// 取消推荐
        /// </summary>
        public static string An_QxTui = "消推";
        /// <summary>
        /// 处理
        /// </summary>
        public static string An_Cl = "处理";
        /// <summary>
        /// 审核
        /// </summary>
        public static string An_Sh = "审核";
        /// <summary>
        /// 维护
        /// </summary>
        public static string An_Wh = "维护";
        /// <summary>
        /// 项目
        /// </summary>
        public static string An_Xm = "项目";
        /// <summary>
        /// 已完成
        /// </summary>
        public static string An_Ywc = "已完成";
        /// <summary>
        /// 待处理
        /// </summary>
        public static string An_Dcl = "待处理";
        /// <summary>
        /// 处理中
        /// </summary>
        public static string An_Clz = "处理中";
        /// <summary>
        /// 已处理
        /// </summary>
        public static string An_Ycl = "已处理";
        /// <summary>
        /// 异常结束
        /// </summary>
        public static string An_Ycjs = "异常结束";
        /// <summary>
        /// 取消选择
        /// </summary>
        public static string An_Qxxz = "取消选择";
        /// <summary>
        /// 管理员
        /// </summary>
        public static string An_Gly = "管理员";
        /// <summary>
        /// 取消
        /// </summary>
        public static string An_Qxiao = "取消";
        /// <summary>
        /// 全选
        /// </summary>
        public static string An_Qbxz = "全选";
        /// <summary>
        /// 不选
        /// </summary>
        public static string An_Qbbx = "不选";
        /// <summary>
        /// 反选
        /// </summary>
        public static string An_Xzzh = "反选";
        /// <summary>
        /// 选取此项目
        /// </summary>
        public static string An_Xzcxm = "选取此项目";
        /// <summary>
        /// 返回上级项目
        /// </summary>
        public static string An_Fhsjxm = "返回上级项目";
        /// <summary>
        /// 权限
        /// </summary>
        public static string An_Qxian = "权限";
        /// <summary>
        /// 复制
        /// </summary>
        public static string An_Copy = "复制";
        /// <summary>
        /// 导入
        /// </summary>
        public static string An_Dr = "导入";
        /// <summary>
        /// 导出
        /// </summary>
        public static string An_Dc = "导出";
        /// <summary>
        /// 新增资料
        /// </summary>
        public static string An_Xzzl = "新增资料";
        /// <summary>
        /// 返回
        /// </summary>
        public static string An_Fh = "返回";
        /// <summary>
        /// 清除主站空目录
        /// </summary>
        public static string An_Qczzkml = "清除主站空目录";
        /// <summary>
        /// 清除上传空目录
        /// </summary>
        public static string An_Qcsckml = "清除上传空目录";
        /// <summary>
        /// 发布资料
        /// </summary>
        public static string An_Fbzl = "发布资料";
		/// <summary>
		/// 删除视频文件
		/// </summary>
		public static string An_Scspwj = "删除视频文件";
        /// <summary>
        /// 清空所有数据
        /// </summary>
        public static string An_Qksysj = "清空所有数据";
        /// <summary>
        /// 增加新支付方式
        /// </summary>
        public static string An_Zjxdzffs = "增加新支付方式";
        /// <summary>
        /// 所有支付方式
        /// </summary>
        public static string An_Syzffs = "所有支付方式";
        /// <summary>
        /// PC支付接口
        /// </summary>
        public static string An_Pczfjk = "PC支付接口";
        /// <summary>
        /// 手机支付接口
        /// </summary>
        public static string An_Sjzfjk = "手机支付接口";
        /// <summary>
        /// 双向支付接口
        /// </summary>
        public static string An_Sxzfjk = "双向支付接口";
        /// <summary>
        /// 更新
        /// </summary>
        public static string An_Gx = "更新";
        /// <summary>
        /// 新增支付方式
        /// </summary>
        public static string An_Xzzffs = "新增支付方式";
        /// <summary>
        /// 修改支付方式
        /// </summary>
        public static string An_Xgzffs = "修改支付方式";
        /// <summary>
        /// 修改资料
        /// </summary>
        public static string An_Xgzl = "修改资料";
        /// <summary>
        /// 打回
        /// </summary>
        public static string An_Dh = "打回";
        /// <summary>
        /// 通过
        /// </summary>
        public static string An_Tg = "通过";
        /// <summary>
        /// 待审
        /// </summary>
        public static string An_Ds = "待审";
        /// <summary>
        /// 退稿
        /// </summary>
        public static string An_Tuig = "退稿";
        /// <summary>
        /// 多媒体：视频、音频
        /// </summary>
        public static string An_Dmt = "多媒体";
        /// <summary>
        /// 增加表单项
        /// </summary>
        public static string An_Zjbdx = "增加表单项";
        /// <summary>
        /// 增加选项值
        /// </summary>
        public static string An_Zjxxz = "增加选项值";
        /// <summary>
        /// 修改表单项
        /// </summary>
        public static string An_Xgbdx = "修改表单项";
        /// <summary>
        /// 修改选项值
        /// </summary>
        public static string An_Xgxxz = "修改选项值";
        /// <summary>
        /// 子选项管理
        /// </summary>
        public static string An_Zxxgl = "子选项管理";
        /// <summary>
        /// 获取素材图片
        /// </summary>
        public static string An_Hqsctp = "获取素材图片";
        /// <summary>
        /// 置初
        /// </summary>
        public static string An_Zc = "置初";
        /// <summary>
        /// 头条
        /// </summary>
        public static string An_Tt = "头条";
        /// <summary>
        /// 消头
        /// </summary>
        public static string An_Xt = "消头";
        /// <summary>
        /// 禁用
        /// </summary>
        public static string An_Jy = "禁用";
        /// <summary>
        /// 新增
        /// </summary>
        public static string An_Xz = "新增";
        /// <summary>
        /// 锁定
        /// </summary>
        public static string An_Sd = "锁定";
        /// <summary>
        /// 改内容
        /// </summary>
        public static string An_Glr = "改内容";
        /// <summary>
        /// 改图片
        /// </summary>
        public static string An_Gtp = "改图片";
        /// <summary>
        /// 查看并回复
        /// </summary>
        public static string An_Ckbhf = "查看并回复";
        /// <summary>
        /// 是否参与互动
        /// </summary>
        public static string An_Sfcyhd = "是否参与互动";
        /// <summary>
        /// 职业配置
        /// </summary>
        public static string An_Zypz = "职业配置";
        /// <summary>
        /// 属地配置
        /// </summary>
        public static string An_Sdpz = "属地配置";
        /// <summary>
        /// 登录次数
        /// </summary>
        public static string An_Dlcs = "登录次数";
        /// <summary>
        /// 发文数量
        /// </summary>
        public static string An_Fwsl = "发文数量";
        /// <summary>
        /// 排序修改
        /// </summary>
        public static string An_Pxxg = "排序修改";
        /// <summary>
        /// 是否展示标签
        /// </summary>
        public static string An_Sfxsbq = "是否展示标签";
        /// <summary>
        /// 清除无栏目内容
        /// </summary>
        public static string An_Qcwlmnr = "清除无栏目内容";
    }
}
