using System.Web;

namespace TalraRa.BeltedorEnum
{
    public class BeltedorEnumField
    {
        public enum BeltedorActiveFileName
        {
            手机号码 = 0,
            单位名称,
            证件号码
        }
        /// <summary>
        /// Matches BeltedorActiveFileName by value, e.g. 单位名称 = AsCompany = 1.
        /// </summary>
        public enum BeltedorActiveFileValue
        {
            AsMobile = 0,
            AsCompany,
            AsCertificate
        }

    }
}
