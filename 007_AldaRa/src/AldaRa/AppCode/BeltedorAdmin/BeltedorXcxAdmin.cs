using System.Text;
using System.Web;
using AldaRa.AppCode.AppSys;
using AldaRaSub;
using FennoNor;
using TalraRa;

namespace AldaRa.AppCode.BeltedorAdmin
{
    /// <summary>
    /// 小程序接口设置: the screen of the system menu's 小程序 entry (Hdhadmin.aspx?CallalorDalvobex=xcx).
    /// It edits the CallalorXcxjk row of push channel 1 that BeltedorXcxSet, api/xcx.aspx (push
    /// verification) and webservice/getcontent.asmx (content API) read.
    /// </summary>
    public class BeltedorXcxAdmin
    {
        private static readonly string[] Fields = { "CallalorMc", "CallalorLogo", "CallalorEwm", "CallalorXcxLx", "CallalorAppId", "CallalorAppMy", "CallalorYesNo", "CallalorJhlp", "CallalorMbdh", "CallalorWz", "CallalorToken", "CallalorJmmy", "CallalorJmfs", "CallalorSjcs", "CallalorTszt" };
        private static readonly string[] Labels = { "小程序名称", "小程序图标", "小程序码", "小程序类型", "AppID(小程序ID)", "AppSecret(小程序密钥)", "接口开关", "接口令牌", "模板代号", "消息推送URL", "消息推送Token", "EncodingAESKey", "加密方式", "数据格式", "推送接入" };

        public string BeltedorXcxMain(string CallalorDalvobex)
        {
            string href = "?" + AllVar.HdhVarZblm + "=" + CallalorDalvobex;
            string table = AllVar.SjkQz() + "CallalorXcxjk";
            if (AldaRaFun.AldaRaRequest("DMbSj") == "ok")
            {
                HdhAdminMain.AdminIsDemo();
                object[] values = new object[Fields.Length];
                StringBuilder set = new StringBuilder();
                for (int i = 0; i < Fields.Length; i++)
                {
                    values[i] = AldaRaFun.AldaRaRequestSubStr(Fields[i], 200);
                    set.Append(i > 0 ? "," : "").Append(Fields[i]).Append("=@p").Append(i);
                }
                if (AldaRaData.CountCmd("select count(*) from " + table + " where CallalorLx=1") == 0)
                {
                    AldaRaData.ExecuteCmd("insert into " + table + " (CallalorLx) values (1)");
                }
                AldaRaData.ExecuteCmd("update " + table + " set " + set + " where CallalorLx=1", values);
                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, href);
            }
            BeltedorXcxSet Xcx = new BeltedorXcxSet();
            Xcx.SetValue();
            string[] now = { Xcx.CallalorMc, Xcx.CallalorLogo, Xcx.CallalorEwm, Xcx.CallalorXcxLx, Xcx.CallalorAppId, Xcx.CallalorAppMy, Xcx.CallalorYesNo, Xcx.CallalorJhlp, Xcx.CallalorMbdh, Xcx.CallalorWz, Xcx.CallalorToken, Xcx.CallalorJmmy, Xcx.CallalorJmfs, Xcx.CallalorSjcs, Xcx.CallalorTszt };
            StringBuilder sb = new StringBuilder();
            sb.Append(HdhStruct.AdminRightTop("小程序接口设置"));
            sb.Append(HdhStruct.AdminRightL());
            sb.Append("<div class=\"dwzts\">消息推送URL：" + HttpUtility.HtmlEncode(AldaRaWeb.BeltedorGetMainDomain()) + "/api/xcx.aspx?lx=1</div>");
            sb.Append("<table border=0 cellpadding=5 width=98% cellspacing=0 class=\"lb\"><form action=\"" + href + "\" method=\"post\">");
            for (int i = 0; i < Fields.Length; i++)
            {
                sb.Append("<tr><td width=160 align='right'><b>" + Labels[i] + "：</b></td><td>");
                if (Fields[i] == "CallalorYesNo")
                {
                    sb.Append(Select(Fields[i], now[i], "1", "开启", "2", "关闭"));
                }
                else if (Fields[i] == "CallalorTszt")
                {
                    sb.Append(Select(Fields[i], now[i], "1", "已接入", "2", "等待推送验证（api/xcx.aspx 验证通过后为已接入）"));
                }
                else
                {
                    sb.Append(HdhStruct.BtnSubList(Fields[i], HttpUtility.HtmlAttributeEncode(now[i]), "text", "\" style=\"width:300px;"));
                }
                sb.Append("</td></tr>");
            }
            sb.Append("<tr><td></td><td>" + HdhStruct.BtnSubList("tj", "提交", "submit", "antjk") + HdhStruct.BtnSubHide("DMbSj", "ok") + "</td></tr>");
            sb.Append("</form></table>");
            sb.Append(HdhStruct.AdminRightR());
            sb.Append(HdhStruct.AdminRightFot());
            return sb.ToString();
        }

        private static string Select(string name, string value, string v1, string t1, string v2, string t2)
        {
            return "<select name=\"" + name + "\"><option value=\"" + v1 + "\"" + (value == v1 ? " selected" : "") + ">" + t1 + "</option><option value=\"" + v2 + "\"" + (value == v2 ? " selected" : "") + ">" + t2 + "</option></select>";
        }
    }
}
