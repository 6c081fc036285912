/*
 * Static accessors for the mobile Alipay account. Input_charset is fixed, and each of the others
 * reads one column of a freshly loaded settings row on every access.
 */
using TalraRa.PrivaNix;

namespace Com.AlipayMob
{
    /// <summary>
    /// 手机支付宝(WAP)账户：支付设置中启用的 CallalorZflx = "zfbsjwzzf" 一行，每次使用时读取
    /// (电脑版账户见 Com.Alipay.ConfigAliSet)。CallalorHzz 合作者身份ID，CallalorZfzh 卖家账号，CallalorAqm 安全校验码。
    /// </summary>
    public class AlipayConfig
    {
        public static string Partner
        {
            get { return Zfsz().CallalorHzz; }
        }

        public static string Seller_id
        {
            get { return Zfsz().CallalorZfzh; }
        }

        public static string Key
        {
            get { return Zfsz().CallalorAqm; }
        }

        public static string Input_charset
        {
            get { return "utf-8"; }
        }

        private static BeltedorEnCallalorZfsz Zfsz()
        {
            BeltedorEnCallalorZfsz Zfsz = new BeltedorEnCallalorZfsz();
            Zfsz.setValue("zfbsjwzzf", 1);
            // A row whose CallalorYn isn't "y" is swapped for a blank instance, so a disabled
            // account's values are never returned.
            return Zfsz.CallalorYn == "y" ? Zfsz : new BeltedorEnCallalorZfsz();
        }
    }
}
