/*
 * Builds HTML fragments for the admin back office and turns away demo accounts. BeltedorGetYm
 * returns table rows with one registration-code form for every caller, plus two more when
 * FunTopQxOk passes; all of them post to ?actin=ok. AdminIsDemo looks up the session admin in the
 * CallalorGlcy table. When that account has admin_qx 9, it passes a refusal message to
 * FunHistoryBack. AdminGetFzMenu builds a top menu of four links, takes their labels from fixed
 * positions in the comma list AllVar.BeltedorHtglCd, and highlights the link chosen by index.
 */
using System;
using System.Web;
using TalraRa;
using FennoNor;
using AldaRaSub;
using System.Web.UI.WebControls;
namespace AldaRa.AppCode
{
    public partial class HdhAdminMain
    {

        #region 提交后台注册码=== 

        /// <summary>
        /// Each form posts its own CallalorType value (jcmok, sqok, jcmo) so the handler can tell
        /// which action was submitted; tj is carried back as a hidden field.
        /// </summary>
        public static string BeltedorGetYm(string tj = "")
        {
            string dir = "";
            // The fragment holds bare tr rows, so the caller must place it inside a table element.
            dir += "<form action=\"?actin=ok\" method=\"post\" >\n";
            dir += "<tr><td width=\"20\"></td><td class=\"xhx\" width=\"120\" ><span>注册码授权:</span></td><td>";
            dir += "<input type=\"text\" style=\"float:left;\" name=\"CallalorJym\" value=\"\">";
            // Echoes tj back under the field name held in AllVar.HdhVarZblm; an empty tj is still
            // posted.
            dir += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, tj);
            dir += HdhStruct.BtnSubHide("CallalorType", "jcmok");
            dir += "<input type=\"submit\" value=\"" + BeltedorSetAn.An_Tj + "\" class=\"\">";
            dir += "</td></tr>\n";
            dir += "</form>\n";


            // The direct-grant and code-generation forms are appended only when FunTopQxOk returns
            // true; otherwise the result holds just the first form.
            if (BeltedorGetFun.FunTopQxOk())
            { //主管可看
                dir += "<form action=\"?actin=ok\" method=\"post\" >\n";
                dir += "<tr><td width=\"20\"></td><td class=\"xhx\" width=\"120\" ><span>直接授权:</span></td><td>";
                dir += "<input type=\"text\" style=\"float:left;\" name=\"CallalorJym\" value=\"\">";
                dir += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, tj);
                dir += HdhStruct.BtnSubHide("CallalorType", "sqok");
                dir += "<input type=\"submit\" value=\"" + BeltedorSetAn.An_Tj + "\" class=\"\">";
                dir += "</td></tr>\n";
                dir += "</form>\n";


                dir += "<form action=\"?actin=ok\" method=\"post\" >\n";
                dir += "<tr><td width=\"20\"></td><td class=\"xhx\" width=\"120\" ><span>生成注册码:</span></td><td>";
                // This form names its text box CallalorKey rather than CallalorJym, so the handler
                // reads a different field for the jcmo action.
                dir += "<input type=\"text\" style=\"float:left;\" name=\"CallalorKey\" value=\"\">";
                dir += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, tj);
                dir += HdhStruct.BtnSubHide("CallalorType", "jcmo");
                dir += "<input type=\"submit\" value=\"" + BeltedorSetAn.An_Tj + "\" class=\"\">";
                dir += "</td></tr>\n";
                dir += "</form>\n";
            }

            return dir;

        }

        public static void AdminIsDemo()
        {
            // Doubling single quotes keeps the session name inside the SQL literal, and a null
            // session value becomes an empty name.
            String sql = "select count(*) from " + AllVar.SjkQz() + "CallalorGlcy where admin='" + (AldaRaFun.FunGetSesVal(AllVar.SesAdmin) ?? "").Replace("'", "''") + "' and  admin_qx=9";
            if (AldaRaData.CountCmd(sql) > 0)
            {//为演示员工
                // A single matching row is enough to trigger the message.
                AldaRaFun.FunHistoryBack("您是演示用户，不可更新数据！");
            }


            #endregion



        }

        #region--------------------------------管理员社保后台首页顶部菜单//

        public static string AdminGetFzMenu(string CallalorAllCs, int x = 0)
        {

            string dir = "";
            String target0 = "auto";//默认跳转控件为”auto“

            String[] trclass0 = { "xan", "xan", "xan", "xan" };//默认值为
            // An index at or past the four slots falls back to 0: x = 7 highlights the first link,
            // while x = 2 gives the third link the class xan_red.
            if (x >= trclass0.Length)
            {
                x = 0;
            }

            trclass0[x] = "xan_red";


            // Labels come from positions 34, 12, 17, 20 and 35 of the comma-split list, so the
            // list needs at least 36 entries or indexing throws.
            dir += HdhStruct.AdminRightTop(AllVar.BeltedorHtglCd.Split(',')[34] + "管理中心");


            dir += HdhStruct.AdminRightL();
            // Only this first link targets module.aspx; the other three go to Hdhadmin.aspx with
            // different CallalorDalvobex values.
            dir += HdhStruct.FunAnBackHrefCss(AllVar.BeltedorHtglCd.Split(',')[12], "module.aspx?CallalorAllCs=" + CallalorAllCs + "&CallalorDalvobex=lb", trclass0[0], target0, "icon-list-menu");


            dir += HdhStruct.FunAnBackHrefCss(AllVar.BeltedorHtglCd.Split(',')[17], "Hdhadmin.aspx?CallalorDalvobex=ggb&CallalorAllCs=" + CallalorAllCs, trclass0[1], target0, "icon-list-menu");

            dir += HdhStruct.FunAnBackHrefCss(AllVar.BeltedorHtglCd.Split(',')[20], "Hdhadmin.aspx?CallalorDalvobex=wzlj&CallalorAllCs=" + CallalorAllCs, trclass0[2], target0, "icon-list-menu");


            dir += HdhStruct.FunAnBackHrefCss(AllVar.BeltedorHtglCd.Split(',')[35], "Hdhadmin.aspx?CallalorDalvobex=getlbt&CallalorAllCs=" + CallalorAllCs, trclass0[3], target0, "icon-list-menu");





            dir += HdhStruct.AdminRightR();//右部分结束-------
            dir += HdhStruct.AdminRightFot();//尾
            return dir;


        }
        #endregion
    }
}
