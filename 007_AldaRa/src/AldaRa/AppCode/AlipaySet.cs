using System.Web;
using Com.Alipay;
using TalraRa;
using TalraRa.PrivaNix;

namespace AldaRa.AppCode
{
    /// <summary>
    /// Loads the PC Alipay account (payment settings row CallalorZflx = "pczfbjsdz") into
    /// Com.Alipay.ConfigAliSet before the Alipay pages sign or verify. The session keys
    /// CallalorZfms/CallalorZflx are set first because ConfigAliSet's static constructor reads
    /// them on first use.
    /// </summary>
    public static class AlipaySet
    {
        /// <summary>即时到账: the payment request, its start page and the notify page.</summary>
        public static void SetJsdz()
        {
            SetZfsz("pczfbjsdz");
        }

        /// <summary>
        /// The return page. Alipay signs its returns with the same partner key for every interface,
        /// and the program keeps only the one PC Alipay row, so this loads that row too.
        /// </summary>
        public static void SetDbzf()
        {
            SetZfsz("pczfbjsdz");
        }

        private static void SetZfsz(string Zflx)
        {
            BeltedorEnCallalorZfsz Zfsz = new BeltedorEnCallalorZfsz();
            Zfsz.setValue(Zflx, 1);
            HttpContext.Current.Session[AllVar.CallalorZfms] = Zfsz.CallalorZfms;
            HttpContext.Current.Session[AllVar.CallalorZflx] = Zflx;
            bool Yn = Zfsz.CallalorYn == "y";
            ConfigAliSet.Partner = Yn ? Zfsz.CallalorHzz : "";
            ConfigAliSet.Seller_email = Yn ? Zfsz.CallalorZfzh : "";
            ConfigAliSet.Key = Yn ? Zfsz.CallalorAqm : "";
        }
    }
}
