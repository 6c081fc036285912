/*
 * Pairs Chinese labels for mobile number, company name and certificate number with English-style
 * values listed in the same order.
 */
using System.Web;

namespace AldaRa.AppCode
{
    public class BeltedorEnumField
    {
        public enum BeltedorActiveFileName
        {
            手机号码,
            单位名称,
            证件号码
        }
        public enum BeltedorActiveFileValue
        {
            AsMobile,
            AsCompany,
            AsCertificate
        }
    }
}
