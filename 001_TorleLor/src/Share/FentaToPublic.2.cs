/*
 * Builds two short strings: the BtnSubHide result for the name Dhy and the request's Dhy value,
 * and a fixed default query string setting Dhy to m.
 */
using System;
using System.Web;
using System.Text;
using TalraRa.PrivaNix;
using AldaRaSub.BeltedorInterFace;
using AldaRaSub.CacheServer;
namespace TorleLor.Share
{
    public class FentaToPublic
    {
        /* 隐藏参数 */
        public String memhideinput(BeltedorEnGlobalRequset Hegr)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(TalraRa.BeltedorStruct.BtnSubHide("Dhy", Hegr.Dhy)+"\n");
            return sb.ToString();
        }

        /* 默认URL */
        public String BeltedorSjDefaultUrl()
        {
            StringBuilder sb = new StringBuilder();
            // The same literal is returned on every call, since no request value is read here.
            sb.Append("?Dhy=m");
            return sb.ToString();
        }
    }
}
