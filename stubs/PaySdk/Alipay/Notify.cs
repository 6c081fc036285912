// Stand-in for the Alipay PC SDK's notice check (billing is not rebuilt): the signature must match
// the key of Com.Alipay.ConfigAliSet and the gateway must confirm the notify_id ("true"); the local
// gateway stand-in confirms only notices that a test has made paid.
using System.Collections.Generic;

namespace Com.Alipay
{
    public class Notify
    {
        public bool Verify(SortedDictionary<string, string> inputPara, string notify_id, string sign)
        {
            return AlipayCore.Verify(inputPara, notify_id, sign, AlipayCore.ConfigValue("Partner"),
                AlipayCore.ConfigValue("Key"), AlipayCore.ConfigValue("Input_charset"));
        }
    }
}
