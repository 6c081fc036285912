using System.Web;

namespace AldaRaSub
{
    /// <summary>
    /// 站点地址。
    /// </summary>
    public static class AldaRaWeb
    {
        /// <summary>
        /// Scheme and authority the request was sent to, e.g. "http://www.example.com" or
        /// "http://127.0.0.1:8080"; "" outside a request.
        /// </summary>
        public static string BeltedorGetMainDomain()
        {
            HttpContext ctx = HttpContext.Current;
            if (ctx == null)
            {
                return "";
            }
            return ctx.Request.Url.Scheme + "://" + ctx.Request.Url.Authority;
        }
    }
}
