using System.Data;
using System.Text;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;

namespace AldaRa.AppCode
{
    /// <summary>
    /// The Baidu 熊掌号 side of the messaging-platform admin (CallalorLbLx "xzh"); the WeChat side
    /// is QuameNo.HdhApiWx. The menu comes from the same CallalorGzcd rows, and 熊掌号 pushes its
    /// messages in the WeChat XML form, so they take the WeChat reply path.
    /// </summary>
    public static class HdhApiXzh
    {
        /// <summary>Rebuilds the 熊掌号 menu from CallalorGzcd and returns the platform's answer.</summary>
        public static string CallalorXtszMenu(string AcsTkn)
        {
            GetBeltedor Gh = HdhStruct.GhNow();
            Gh.SetBoolWebSiteFunction();
            StringBuilder Menu = new StringBuilder("{\"button\":[");
            CallalorGzcdMenuButton(Menu, "0", Gh);
            Menu.Append("]}");
            return AldaRaWebRequest.HdhPostData("https://openapi.baidu.com/rest/2.0/cambrian/menu/create?access_token=" + HttpUtility.UrlEncode(AcsTkn),
                "menues=" + HttpUtility.UrlEncode(Menu.ToString()), "POST", "application/x-www-form-urlencoded", "UTF-8");
        }

        /// <summary>Answers a message or event pushed by the platform (written to the response).</summary>
        public static void ApiCallalorMsg(string HdhXml)
        {
            QuameNo.HdhApiWx.ApiCallalorMsg(HdhXml);
        }

        /// <summary>
        /// One menu level: CallalorSx "0" is a group whose rows (CallalorLb = its id) become
        /// sub_button; "|url|" + address is a link (site-relative ones go to the mobile site when it
        /// is on); anything else is a click key.
        /// </summary>
        private static void CallalorGzcdMenuButton(StringBuilder Menu, string Lb, GetBeltedor Gh)
        {
            string Site = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + (Gh._boolDonformobilesite ? "m/" : "");
            using (DataTable Dt = AldaRaData.GetDataTable("select CallalorId,CallalorMc,CallalorSx from " + AllVar.SjkQz() + "CallalorGzcd where CallalorLb=@p0 order by CallalorPl asc", AldaRaFun.AldaRaGetNum(Lb)))
            {
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    string Mc = HttpUtility.JavaScriptStringEncode(Dt.Rows[i]["CallalorMc"].ToString());
                    string Sx = Dt.Rows[i]["CallalorSx"].ToString();
                    Menu.Append(i > 0 ? "," : "").Append("{\"name\":\"").Append(Mc).Append("\",");
                    if (Sx == "0" && Lb == "0")
                    {
                        Menu.Append("\"sub_button\":[");
                        CallalorGzcdMenuButton(Menu, Dt.Rows[i]["CallalorId"].ToString(), Gh);
                        Menu.Append("]}");
                    }
                    else if (Sx.IndexOf("|url|") >= 0)
                    {
                        string Url = Sx.Replace("|url|", "");
                        Menu.Append("\"type\":\"view\",\"url\":\"").Append(HttpUtility.JavaScriptStringEncode(Url.StartsWith("http") ? Url : Site + Url)).Append("\"}");
                    }
                    else
                    {
                        Menu.Append("\"type\":\"click\",\"key\":\"").Append(HttpUtility.JavaScriptStringEncode(Sx)).Append("\"}");
                    }
                }
            }
        }
    }
}
