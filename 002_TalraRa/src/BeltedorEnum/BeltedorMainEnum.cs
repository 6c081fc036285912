using System.Web;

namespace TalraRa.BeltedorEnum
{
    /// <summary>
    /// Option lists nested here are referenced as BeltedorMainEnum.X. Member names double as labels,
    /// since ToString() returns them. An unvalued member is the previous value plus one, so
    /// inserting one mid-list renumbers the rest.
    /// </summary>
    public class BeltedorMainEnum
    {
        /// <summary>
        ///  栏目关闭状态
        /// </summary>
        public enum AuditClose
        {
            已审 = 1,
            待审,
            禁用
        }

        public enum BeltedorGllx
        {
            总管理员 = 1,
            普通管理,
            /// <summary>
            /// 演示用户 is fixed at 9, leaving 3 to 8 unused; a member added after 普通管理 without a value
            /// would be 3.
            /// </summary>
            演示用户 = 9
        }

        public enum CjZbbLrsx
        {
            不限录入 = 1,
            按月录入,
            按周录入,
            按日录入
        }

        public enum CjCzlx
        {
            传入值 = 1,
            传出值
        }

        public enum BeltedorGlyZt
        {
            已审 = 1,
            待审,
            打回
        }

        public enum BeltedorAdminCssValue
        {
            css = 1,
            BlackCss
        }


        public enum BeltedorAdminCssName
        {
            蓝色风格 = 1,
            黑色风格
        }


        public enum BeltedorHdzt
        {
            未开始 = 1,
            报名中,
            进行中,
            已结束 = 9
        }

        public enum BeltedorNrtjzt
        {
            /// <summary>
            /// 所有 = 0 comes before the four states that BeltedorNewZt numbers 1 to 4, so 固顶 is 2 in
            /// both.
            /// </summary>
            所有 = 0,
            普通,
            固顶,
            推荐,
            头条
        }

        public enum BeltedorHyhdmk
        {
            注册验证 = 1,
            会员审核,
            会员联系,
            投稿审核,
            密码置初
        }

        public enum BeltedorGzhSjCsgs
        {
            JSON = 1,
            XML
        }

        public enum BeltedorGzhXxJmfs
        {
            明文模式 = 1,
            兼容模式,
            安全模式
        }

        public enum BeltedorOrganizationType
        {
            个人 = 1,
            企业
        }

        public enum BeltedorXcxType
        {
            微信小程序 = 1
        }


        /// <summary>
        /// Numbered from 0, unlike AldaRaAdminModel. 广告附件 is 0 here but 2 there, and 文字链接 is 1
        /// versus 3, so values do not carry across.
        /// </summary>
        public enum BeltedorAdType
        {
            广告附件 = 0,
            文字链接,
            小程序素材,
            频道轮播图
        }


        public enum AldaRaAdminState
        {
            通用标签 = 1,
            会员标签,
            专题标签
        }


        public enum BeltedorQjZt
        {
            启用 = 1,
            禁用
        }


        public enum BeltedorDygnpz
        {
            百度推送接口 = 1,
            必应推送接口
        }

        public enum BeltedorMxlx
        {
            网站 = 1,
            办公,
            系统,
            专题
        }

        public enum BeltedorMxlxsz
        {
            网站 = 1,
            办公,
            /// <summary>
            /// Kept entries keep their BeltedorMxlx values, so 专题 stays 4 although 系统 (3) is left
            /// out.
            /// </summary>
            专题 = 4
        }
        public enum AldaRaAdminModel
        {
            文本变量 = 1,
            广告附件,
            文字链接,
            频道轮播
        }


        public enum HtmlText
        {
            Html = 1,
            Text,
            Code
        }

        public enum HtmlTextName
        {
            富文本 = 1,
            纯文本,
            写代码
        }


        public enum BeltedorAuditMc
        {
            通过 = 1,
            待审,
            打回,
            退稿,
            定时
        }

        /// <summary>
        /// Single-letter codes share values with BeltedorAuditMc, e.g. 退稿 = t = 4 and 定时 = s = 5.
        /// </summary>
        public enum BeltedorAuditDm
        {
            y = 1,
            n,
            d,
            t,
            s
        }

        public enum BeltedorAuditMemMc
        {
            通过 = 1,
            待审,
            打回,
            锁定
        }

        /// <summary>
        /// Pairs with BeltedorAuditMemMc by value. Here s is 4 (锁定), while in BeltedorAuditDm it is
        /// 5, so a letter does not map to one number across both.
        /// </summary>
        public enum BeltedorAuditMemDm
        {
            y = 1,
            n,
            d,
            s
        }

        public enum BeltedorZdyZdlx
        {
            单行文本 = 1,
            多行文本,
            单选按钮,
            多选按钮,
            图片上传,
            附件上传,
            日期选择,
            编辑器,
            下拉选择
        }


        public enum BeltedorLogType
        {
            综合日志 = 1,
            后台登录,
            栏目增改,
            内容增改,
            客户管理,
            客户跟单,
            客户售后,
            员工管理,
            客户合同,
            产品档案,
            客户签单,
            签单明细,
            财务收支,
            公海客户,
            样品数据
        }

        public enum BeltedorFieldType
        {
            BeltedorCmsidentity = 1,
            BeltedorCmsint,
            BeltedorCmsnvarchar,
            BeltedorCmsvarchar,
            BeltedorCmsdatetime,
            BeltedorCmsdecimal,
            BeltedorCmsntext
        }

        /// <summary>
        /// Has fewer members than BeltedorFieldType, so values diverge after 3. datetime is 5 there
        /// but AldaRaDatetime is 4 here, and ntext is 7 against 5.
        /// </summary>
        public enum BeltedorFieldEnumCode
        {
            AldaRaIdentity = 1,
            AldaRaInt,
            AldaRaNvarchar,
            AldaRaDatetime,
            AldaRaNtext
        }

        public enum BeltedorSiteMenu
        {
            网站参数设置 = 0,
            邮件接口设置
        }


        public enum BeltedorDataType
        {
            MSSQL = 1,
            ACCESS,
            SQLITE,
            // HdhGetPageTopRecord reads SQLITE as "the clause after ORDER BY" (limit n) and any other
            // value as "the clause after SELECT" (top n); callers name the two places as follows.
            Top = MSSQL, Sql = MSSQL, Num = MSSQL, SqlServer = MSSQL, Normal = MSSQL, Access = MSSQL, Int = MSSQL, DataInt = MSSQL, Oracle = MSSQL, Desc = MSSQL, JsonData = MSSQL, SelectTop = MSSQL, RecordInto = MSSQL, ShuziYun = MSSQL, DaType_Int = MSSQL, dt1 = MSSQL, hdh1 = MSSQL, hdhini = MSSQL, strType = MSSQL,
            Limit = SQLITE, End = SQLITE, Sqlite = SQLITE, MenuList = SQLITE, Rds = SQLITE, Text = SQLITE, DateTime = SQLITE, DataText = SQLITE, MySql = SQLITE, Bottm = SQLITE, SelectLimit = SQLITE, RecordEnd = SQLITE, JiaZhiYun = SQLITE, hdh3 = SQLITE, hdhend = SQLITE
        }


        /// <summary>层级编号的类型 (Cjlx of getNewCallalorCjbh/GetUpCallalorCjbh): 1 栏目</summary>
        public enum BeltedorCjgl
        {
            Lmgl = 1
        }

        public enum BeltedorContentType
        {
            文章内容 = 0,
            单页内容,
            在线表单,
            模块变量,
            在线留言,
            领导信箱
        }

        public enum BeltedorContentRole
        {
            配置 = 1,
            增加,
            修改,
            删除,
            固推,
            审核
        }

        public enum BeltedorLinkType
        {
            搜索词 = 0,
            普通词,
            内链词
        }


        public enum BeltedorSearchType
        {
            模糊查询 = 1,
            对等查询,
            右边模糊,
            左边模糊
        }


        public enum BeltedorLinkOpen
        {
            当前页 = 1,
            新页面
        }

        public enum BeltedorLinkAddr
        {
            搜索页面 = 1,
            指定地址
        }


        public enum BeltedorNrthlx
        {
            普通替换 = 0,
            正则替换
        }

        public enum BeltedorZtSxlx
        {
            介绍 = 1,
            列表
        }

        /// <summary>
        /// Same members and values as BeltedorZtSxlx. The names differ only in letter case, which C#
        /// treats as two separate types.
        /// </summary>
        public enum BeltedorZtsxlx
        {
            介绍 = 1,
            列表
        }


        public enum BeltedorZtTjrlx
        {
            会员 = 1,
            后台
        }

        public enum BeltedorNewPxzd
        {
            默认排列 = 0,
            点击次数,
            排列顺序,
            发布时间
        }

        public enum BeltedorNewPxfs
        {
            降序 = 0,
            升序
        }

        /// <summary>
        /// Lines up by value with BeltedorNewPxzd, e.g. 点击次数 = CallalorDjs = 1.
        /// </summary>
        public enum BeltedorNewPxzdm
        {
            CallalorId = 0,
            CallalorDjs,
            CallalorPl,
            CallalorSj
        }

        public enum BeltedorNewPxfsm
        {
            desc = 0,
            asc
        }

        public enum BeltedorSclx
        {
            网站 = 1,
            专题
        }

        public enum SysControlModel
        {

            插件中心 = 1,
            栏目管理,
            标签查看,
            模板管理,
            会员管理,
            平台设置,
            设备管理,
            抽奖活动,
            手机功能,
            公众平台,
            小程序接入,
            邮件模板
        }

        public enum BeltedorXb
        {
            男 = 1,
            女
        }

        public enum BeltedorXl
        {
            未知 = 1,
            小学,
            初中,
            职高,
            高中,
            专科,
            本科,
            硕士,
            博士
        }

        public enum BeltedorRzzt
        {
            未知 = 1,
            在职,
            离职,
            兼职
        }

        public enum BeltedorSfcs
        {
            已测试 = 1,
            未测试
        }

        public enum BeltedorJfZjZt
        {
            无增减 = 1,
            已增加,
            已扣除
        }

        public enum BeltedorSjblx
        {
            文章内容表 = 1
        }


        public enum BeltedorSjbmc
        {
            CallalorWzlr = 1
        }

        public enum BeltedorDdlx
        {
            购物 = 1,
            捐款,
            充值
        }

        public enum BeltedorDdzt
        {
            待支付 = 1,
            待发货,
            待收货,
            已完成,
            异常单
        }

        public enum BeltedorJgsx
        {
            下属机构 = 1,
            下属部门
        }

        public enum BeltedorZkzt
        {
            待付捐 = 1,
            /// <summary>
            /// 2 and 3 are skipped so that 已捐款 = 4 and 异常捐 = 5 equal 已完成 and 异常单 in BeltedorDdzt,
            /// and 待付捐 = 1 equals 待支付.
            /// </summary>
            已捐款 = 4,
            异常捐 = 5
        }

        public enum BeltedorNewZt
        {
            普通 = 1,
            固顶,
            推荐,
            头条
        }

        public enum BeltedorGlfw
        {
            所有文章 = 1,
            自己文章
        }
        
        public enum OpenClose
        {
            开启 = 1,
            关闭
        }
        public enum YesNo
        {
            是 = 1,
            否
        }
        /// <summary>
        /// 否 is 0 here but 2 in YesNo, so stored values of one cannot be read as the other.
        /// </summary>
        public enum ZeroYn
        {
            是 = 1,
            否 = 0
        }
        public enum TohtmlMljg
        {
            年月日一级 = 1,
            年月与日二级,
            年与月与日三级
        }

        public enum BeltedorWxlx
        {
            订阅号 = 0,
            服务号 = 1
        }
        public enum BeltedorJcYn
        {
            后台添加 = 1,
            自主注册 = 2
        }
        public enum CallalorGk
        {
            公开 = 1,
            禁止 = 2,
            会员 = 3,
            过期 = 4
        }
        public enum VoteItem
        {
            多选 = 1,
            单选 = 2
        }
    }
}
