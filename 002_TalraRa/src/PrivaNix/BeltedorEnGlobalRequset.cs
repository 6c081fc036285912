/*
 * Snapshot of the current request's parameters, filled by the constructor through requestValue.
 * Because the constructor passes no GetBeltedor, DnUrl and SjUrl lack the site directory until
 * requestValue(Gh) or requestAdmin(Gh) runs again. All reads go through BeltedorRequest, which
 * gives "" outside an HTTP context, so every number becomes 0 there.
 */
using System.Web;
using AldaRaSub;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 请求参数（传给各方法的 Hegr）。建立时读取当前请求：
    /// Dyj/Dej/Dsj 一二三级栏目，Did 信息，Dym 页码，Dzj 分页，Dlr，Dzt/Dzl 专题，Get 页面类型，
    /// Space 会员空间，CallalorGjc 关键词，Dhy 版本（m 为手机版）。缺少或不是数字的编号为 0。
    /// 栏目、信息、页码和专题编号也从伪静态路径读取（default.aspx/dyj1/did3）。
    /// </summary>
    public class BeltedorEnGlobalRequset
    {
        public int Dyj { get; set; }
        public int Dej { get; set; }
        public int Dsj { get; set; }
        public int Did { get; set; }
        public int Dym { get; set; }
        public int Dzj { get; set; }
        public int Dlr { get; set; }
        public int Dzt { get; set; }
        public int Dzl { get; set; }
        public int Get { get; set; }
        public int CallalorLb { get; set; }
        public string Space { get; set; }
        public string CallalorGjc { get; set; }
        public string Dhy { get; set; }
        public string lx { get; set; }
        /// <summary>选择参数（CallalorKenbest 或 CallalorDalvobex 送来的值，两个名字同值）</summary>
        public string CallalorKenbest { get; set; }
        public string CallalorDalvobex { get; set; }
        public string CallalorType { get; set; }
        public string CallalorThree { get; set; }
        public string CallalorFour { get; set; }
        /// <summary>当前页面的基本链接，已带查询串，后面用 &amp; 接参数</summary>
        public string AdminHref { get; set; }
        /// <summary>当前选择的链接：AdminHref 加选择参数</summary>
        public string CallalorHref { get; set; }
        /// <summary>要导出的字段（逗号分隔）</summary>
        public string HdhDataOutField { get; set; }
        /// <summary>要读入的视图文件</summary>
        public string BeltedorImortFile { get; set; }
        /// <summary>电脑版、手机版的当前页地址</summary>
        public string DnUrl { get; set; }
        public string SjUrl { get; set; }

        /// <summary>会话编号（未登录会员的购物车用户名）</summary>
        public string BeltedorGetSessionId
        {
            // Empty when there is no HTTP context or the page has no session state.
            get { return HttpContext.Current == null || HttpContext.Current.Session == null ? "" : HttpContext.Current.Session.SessionID; }
        }

        public BeltedorEnGlobalRequset()
        {
            requestValue();
        }

        /// <summary>读取前台参数</summary>
        public void requestValue(GetBeltedor Gh = null)
        {
            Dyj = BeltedorRequestPathNum("Dyj"); Dej = BeltedorRequestPathNum("Dej"); Dsj = BeltedorRequestPathNum("Dsj"); Did = BeltedorRequestPathNum("Did"); Dym = BeltedorRequestPathNum("Dym");
            Dzj = BeltedorRequestNum("Dzj"); Dlr = BeltedorRequestNum("Dlr"); Dzt = BeltedorRequestPathNum("Dzt"); Dzl = BeltedorRequestPathNum("Dzl"); Get = BeltedorRequestNum("Get"); CallalorLb = BeltedorRequestNum("CallalorLb");
            Space = BeltedorRequest("Space"); CallalorGjc = BeltedorRequest("CallalorGjc"); Dhy = BeltedorRequest("Dhy"); lx = BeltedorRequest("lx");
            // Both properties receive the value of the parameter whose name is AllVar.HdhVarZblm.
            CallalorKenbest = CallalorDalvobex = BeltedorRequest(AllVar.HdhVarZblm);
            CallalorType = BeltedorRequest("CallalorType"); CallalorThree = BeltedorRequest("CallalorThree"); CallalorFour = BeltedorRequest("CallalorFour");
            HdhDataOutField = BeltedorRequest("HdhDataOutField");
            BeltedorImortFile = "";
            // Example: Dhy "m" and selection "x" give "?Dhy=m&" + HdhVarZblm + "=x". UrlEncode
            // keeps special characters from breaking the query string.
            AdminHref = "?Dhy=" + HttpUtility.UrlEncode(Dhy);
            CallalorHref = AdminHref + "&" + AllVar.HdhVarZblm + "=" + HttpUtility.UrlEncode(CallalorKenbest);
            // Uri.Query already includes its leading "?", or is "" when there is none, so it is
            // appended directly. The mobile address differs only by the "m/" prefix.
            string query = HttpContext.Current?.Request.Url.Query ?? "";
            DnUrl = (Gh != null ? Gh.GhCallalorBeltedor.CallalorSsMl : "") + "default.aspx" + query;
            SjUrl = (Gh != null ? Gh.GhCallalorBeltedor.CallalorSsMl : "") + "m/default.aspx" + query;
        }

        /// <summary>读取后台参数：AdminHref 为当前选择的链接</summary>
        public void requestAdmin(GetBeltedor Gh)
        {
            requestValue(Gh);
            // Admin links drop Dhy and carry only the selection parameter, so AdminHref and
            // CallalorHref become identical.
            AdminHref = CallalorHref = "?" + AllVar.HdhVarZblm + "=" + HttpUtility.UrlEncode(CallalorKenbest);
        }

        private static string BeltedorRequest(string name)
        {
            return HttpContext.Current == null ? "" : AldaRaFun.AldaRaRequest(name, 0);
        }

        private static int BeltedorRequestNum(string name)
        {
            return AldaRaFun.AldaRaGetNum(BeltedorRequest(name));
        }

        /// <summary>前台编号：请求没有查询串时读伪静态路径（default.aspx/dyj1/dej2/did3）中的同名段</summary>
        private static int BeltedorRequestPathNum(string name)
        {
            string value = BeltedorRequest(name);
            // The path is consulted only when the parameter is empty and the query string has no
            // keys at all. Dzj, Dlr, Get and CallalorLb use BeltedorRequestNum and are never read
            // from the path.
            if (value.Length == 0 && HttpContext.Current != null && HttpContext.Current.Request.QueryString.Count == 0)
            {
                value = AldaRaGetSub.GetUrlValue(HttpContext.Current.Request.Path, name);
            }
            return AldaRaFun.AldaRaGetNum(value);
        }
    }
}
