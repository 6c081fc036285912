// Stand-in for the Alipay PC SDK's request builder (billing is not rebuilt). Signs with the key of
// the program's Com.Alipay.ConfigAliSet and returns the self-submitting form to the gateway.
using System.Collections.Generic;

namespace Com.Alipay
{
    public class Submit
    {
        public static string BuildRequest(SortedDictionary<string, string> sParaTemp, string strMethod, string strButtonValue)
        {
            return AlipayCore.BuildForm(sParaTemp, AlipayCore.ConfigValue("Key"), AlipayCore.ConfigValue("Input_charset"), strMethod, strButtonValue);
        }
    }
}
