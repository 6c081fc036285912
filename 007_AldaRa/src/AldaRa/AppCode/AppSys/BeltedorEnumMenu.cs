/*
 * Declares enums nested in BeltedorEnumMenu that only map names to numbers. The paired enums give
 * a code and a display label for the same number.
 */
namespace AldaRa.AppCode.AppSys
{
    public class BeltedorEnumMenu
    {
        public enum ActiveAmLottery
        {
            待抽奖 = 1,
            抽奖中 = 2,
            抽奖完成 = 4,
            /// <summary>
            /// The values are not in order: 领奖中 is 3 and 抽奖完成 is 4.
            /// </summary>
            领奖中 = 3
        }

        public enum ActiveSignState
        {
            待签到 = 1,
            待签退 = 2,
            已完成 = 3
        }

        public enum BeltedorDrawState
        {
            报名中 = 2,
            已结束 = 9,
            未开始 = 1,
            进行中 = 3
        }

        public enum BeltedorDrawType
        {
            微信扫码抽奖 = 1
        }

        /// <summary>
        /// HypxZddm and HypxZdmc both use the numbers 0 to 8, so casting between them pairs a code
        /// with its label, e.g. 4 links CallalorId with 自动编号.
        /// </summary>
        public enum HypxZddm
        {
            CallalorCsrq = 6,
            CallalorDlcs = 3,
            CallalorDlsj = 2,
            CallalorId = 4,
            CallalorJcsj = 0,
            CallalorQdsj = 5,
            CallalorTssj = 1,
            CallalorZhje = 8,
            CallalorZhjf = 7
        }

        public enum HypxZdmc
        {
            出生日期 = 6,
            帐号积分 = 7,
            帐号金额 = 8,
            登录次数 = 3,
            登录时间 = 2,
            签到时间 = 5,
            最近推送 = 1,
            自动编号 = 4,
            注册时间 = 0
        }

        /// <summary>
        /// PxfsDm and PxfsMc pair the same way: 1 is desc/降序 and 2 is asc/升序.
        /// </summary>
        public enum PxfsDm
        {
            asc = 2,
            desc = 1
        }

        public enum PxfsMc
        {
            升序 = 2,
            降序 = 1
        }
    }

}
