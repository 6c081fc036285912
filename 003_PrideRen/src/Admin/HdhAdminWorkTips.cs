/*
 * Builds and returns the markup of a table with class lb that holds a single empty row, giving the
 * same string on every call.
 */
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using System.Linq;
using System.Text;


namespace PrideRen.Admin
{
    class HdhAdminWorkTips
    {
        public string HdhWorkTips(GetBeltedor Gh, BeltedorEnGlobalRequset hegr)
        {
            StringBuilder r = new StringBuilder();
            r.Append("<table class='lb'>");
            r.Append("<tr>"); 
            r.Append("</tr>");
            r.Append("</table>");
            return r.ToString();
        }

    }
}
