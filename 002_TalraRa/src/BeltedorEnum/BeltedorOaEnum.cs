/*
 * Declares integer option lists as enums nested in BeltedorOaEnum, with no code beyond the values.
 * Every list starts at 1 and most count up without gaps. A few jump to 7, 8 or 9 for a final or
 * exceptional state, so numbers within a list are not always contiguous.
 */
using System.Web;

namespace TalraRa.BeltedorEnum
{
    public class BeltedorOaEnum
    {

        /// <summary>
        /// Covers the same modules as part of BeltedorMainEnum.BeltedorLogType in a different order.
        /// 客户管理 is 1 here and 5 there, so values cannot be cast between them.
        /// </summary>
        public enum beltedorShmk
        {
            客户管理 = 1,
            客户合同,
            客户售后,
            客户签单,
            财务收支,
            公海客户,
            签单明细,
            产品档案,
            客户跟单
        }


        public enum BeltedorKhly
        {
            后台录入 = 1,
            会员录入,
            电脑网站,
            手机网站
        }

        public enum BeltedorHtzt
        {
            待审合同 = 1,
            合同有效,
            合同无效
        }

        /// <summary>
        /// Lines up with BeltedorHtzt value for value, so 待审续签 and 待审合同 are both 1, and the next
        /// two match the same way.
        /// </summary>
        public enum BeltedorXqzt
        {
            待审续签 = 1,
            续签有效,
            续签无效
        }

        public enum BeltedorFflx
        {
            单次成交 = 1,
            周期续费
        }


        public enum BeltedorGdfs
        {
            电话跟进 = 1,
            上门拜访,
            QQ交谈,
            微信沟通,
            电子邮件
        }

        public enum BeltedorGdjd
        {
            初次沟通 = 1,
            潜在意向,
            考虑购买,
            购买成功,
            结束失败
        }

        public enum BeltedorGjzt
        {
            等待跟进 = 1,
            完成跟进,
            结束跟进
        }

        public enum BeltedorKhlx
        {
            正式客户 = 1,
            公海审核,
            公海客户
        }

        public enum BeltedorKhjb
        {
            暂未归类 = 1,
            低质客户,
            普通客户,
            重点客户
        }

        public enum BeltedorLxrzw
        {
            老板 = 1,
            总裁,
            董事长,
            总经理,
            负责人,
            业务员,
            技术员,
            /// <summary>
            /// 未知 comes last here at 8, whereas BeltedorMainEnum.BeltedorXl and BeltedorRzzt put 未知
            /// at 1.
            /// </summary>
            未知
        }

        public enum BeltedorLrlx
        {
            员工 = 1,
            客户,
            游客
        }

        public enum BeltedorXmgjzt
        {
            暂无跟进 = 1,
            正在跟进
        }

        public enum BeltedorCpkclx
        {
            无异常产品 = 1,
            预警线产品,
            零库存产品,
            负库存产品
        }
        public enum BeltedorCclx
        {
            区域 = 1,
            仓库,
            储架,
            储位
        }
        public enum BeltedorSfzcw
        {
            在储位 = 1,
            已借出,
            /// <summary>
            /// 未入库 = 9 leaves 3 to 8 unused, so a check from 1 up to the member count (3) would
            /// reject it.
            /// </summary>
            未入库 = 9
        }

        public enum BeltedorCwszlx
        {
            收入 = 1,
            支出
        }

        public enum BeltedorCwszzt
        {
            待收支 = 1,
            已收支,
            已审核
        }

        public enum BeltedorYpjhzt
        {
            借用 = 1,
            归还,
            异常 = 9
        }

        /// <summary>
        /// Only 1 and 9 are defined, so 0 or any other number matches neither member.
        /// </summary>
        public enum BeltedorFhzt
        {
            已发货 = 1,
            未发货 = 9
        }

        public enum BeltedorClzt
        {
            待处理 = 1,
            处理中 = 2,
            /// <summary>
            /// 已处理 = 8 leaves 3 to 7 with no member.
            /// </summary>
            已处理 = 8
        }

        public enum BeltedorQdzt
        {
            待审 = 1,
            在跟,
            /// <summary>
            /// 完结 = 7 makes 过期 8 and 无效 9 by counting on. An unvalued member added after 完结 would
            /// push them to 9 and 10.
            /// </summary>
            完结 = 7,
            过期,
            无效
        }

        public enum BeltedorQdmxlx
        {
            非标录入 = 1,
            产品档案
        }
    }
}
