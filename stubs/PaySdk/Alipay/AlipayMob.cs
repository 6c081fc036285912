// Stand-in for the Alipay WAP SDK (billing is not rebuilt): its request builder. The account
// (partner, seller, key) is the program's own Com.AlipayMob.AlipayConfig (007, the payment
// settings row "zfbsjwzzf"), read by type name at run time since this assembly cannot reference
// the site's, as Com.Alipay.Submit reads Com.Alipay.ConfigAliSet.
using System.Collections.Generic;
using Com.Alipay;

namespace Com.AlipayMob
{
    public class SubmitSj
    {
        public static string BuildRequest(SortedDictionary<string, string> sParaTemp, string strMethod, string strButtonValue)
        {
            return AlipayCore.BuildForm(sParaTemp, AlipayCore.ConfigValue("Com.AlipayMob.AlipayConfig", "Key"),
                AlipayCore.ConfigValue("Com.AlipayMob.AlipayConfig", "Input_charset"), strMethod, strButtonValue);
        }
    }
}
