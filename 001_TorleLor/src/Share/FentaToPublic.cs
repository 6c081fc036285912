/*
 * Builds small text fragments carrying a Dhy value: one from a request's Dhy through a TalraRa
 * helper, and one as a fixed query string.
 */
using System.Text;

namespace TorleLor.Share
{
    public class FentaToPublic
    {
        public string memhideinput(TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(TalraRa.HdhStruct.BtnSubHide("Dhy", Hegr.Dhy, "") + "\n");

            return sb.ToString();
        }

        public string BeltedorSjDefaultUrl()
        {
            StringBuilder sb = new StringBuilder();
            // Always returns the same literal, independent of any request.
            sb.Append("?Dhy=m");

            return sb.ToString();
        }


    }
}
