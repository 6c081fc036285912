using System.Text;
using System.Web;
using TalraRa;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;

namespace AldaRa.AppCode
{
    public partial class HdhAdminMain
    {
        /// <summary>
        /// 后台预览: a link that opens the front page of a record in a new window. CallalorCs holds
        /// name|value pairs joined by commas (the lists pass "did|" + record id); they become the
        /// query of the site's default file, which SetUrlValue turns into the static page when the
        /// whole site is generated.
        /// </summary>
        public static string HdhHtyl(string CallalorCs, string CallalorCss)
        {
            GetBeltedor Gh = HdhStruct.GhNow();
            StringBuilder Query = new StringBuilder();
            foreach (string Pair in (CallalorCs ?? "").Split(','))
            {
                string[] Kv = Pair.Split('|');
                if (Kv.Length == 2 && Kv[0].Length > 0)
                {
                    Query.Append(Query.Length == 0 ? "?" : "&").Append(Kv[0]).Append('=').Append(HttpUtility.UrlEncode(Kv[1]));
                }
            }
            string Url = AldaRaGetSub.SetUrlValue(Gh.CallalorSsMl + BeltedorGetFun.GetDefaultFile() + Query, Gh);
            return "<a href=\"" + HttpUtility.HtmlAttributeEncode(Url) + "\" target=\"_blank\" class=\"" + CallalorCss + "\">预览</a>";
        }
    }
}
