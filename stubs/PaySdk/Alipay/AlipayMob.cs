// Stand-in for the Alipay WAP SDK (billing is not rebuilt): its settings class and request builder.
// The settings come from appSettings AlipayMobPartner, AlipayMobSellerId and AlipayMobKey (empty
// when absent) and can be replaced by the program through the setters.
using System.Collections.Generic;
using System.Configuration;
using Com.Alipay;

namespace Com.AlipayMob
{
    public class AlipayConfig
    {
        private static string partner = ConfigurationManager.AppSettings["AlipayMobPartner"] ?? "";
        private static string seller_id = ConfigurationManager.AppSettings["AlipayMobSellerId"] ?? "";
        private static string key = ConfigurationManager.AppSettings["AlipayMobKey"] ?? "";

        public static string Partner { get { return partner; } set { partner = value; } }
        public static string Seller_id { get { return seller_id; } set { seller_id = value; } }
        public static string Key { get { return key; } set { key = value; } }
        public static string Input_charset { get { return "utf-8"; } }
    }

    public class SubmitSj
    {
        public static string BuildRequest(SortedDictionary<string, string> sParaTemp, string strMethod, string strButtonValue)
        {
            return AlipayCore.BuildForm(sParaTemp, AlipayConfig.Key, AlipayConfig.Input_charset, strMethod, strButtonValue);
        }
    }
}
