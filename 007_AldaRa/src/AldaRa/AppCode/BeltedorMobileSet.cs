/*
 * Shows and saves three mobile background settings (two member-area backgrounds and one
 * activity-page background) kept on the CallalorBeltedor row of the current AllVar.WxUser. setmob
 * reads CallalorType from the request. The value "setok" writes a posted colour code into the
 * column named by CallalorZdm. Any other value builds an HTML page with three side-by-side panels,
 * each previewing the stored value and offering a colour form that posts back as "setok". The
 * CallalorKenbest argument goes into each form as a hidden field under AllVar.HdhVarZblm, so the
 * submit comes back to this same page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using FennoNor;
using TalraRa;
using AldaRaSub;



namespace AldaRa.AppCode
{
    /// <summary>
    /// Holds no fields; each call takes its inputs from the current request.
    /// </summary>
    public class BeltedorMobileSet
    {
        /// <summary>
        /// Returns the page HTML on the display path and an empty string on the save path.
        /// </summary>
        public string setmob(string CallalorKenbest)
        {
            // Holds the HTML being built despite its name; the save path never assigns it.
            string sqlstr = "";
            string strsql;

          




            string CallalorType = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorType");

            // These are filled from the database only on the display path.
            string CallalorSjHyTbj = "", CallalorSjHybjt = "", CallalorSjHdbjt = "";

            // On the save path this is the posted colour; the display path reuses it to prefill
            // each panel's text box.
            string CallalorYsbh = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorYsbh");

            // Suffix that selects the target column, for example "Hybjt" becomes CallalorSjHybjt.
            string CallalorZdm = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorZdm");



            switch (CallalorType)
            {

                case "setok":



                    // Runs before any validation or write on the save path.
                    HdhAdminMain.AdminIsDemo();


                    websafe.OutFeiFa(CallalorYsbh);
                    // Only the length and the leading '#' are checked. "#ff0000" passes, while
                    // "ff0000" (six characters) and "#fff" (four) fail.
                    if (CallalorYsbh.Length != 7 || CallalorYsbh.Substring(0, 1) != "#")
                    {
                        // The colour is JavaScript-encoded because it is placed inside a script
                        // message.
                        AldaRaSub.AldaRaFun.FunHistoryBack(HttpUtility.JavaScriptStringEncode(CallalorYsbh) + "颜色填写错误!正确格式如下。\\n 比如红色为：#ff0000");
                    }

                    // The suffix is joined into the column name, so only the three known suffixes
                    // go on. Any other value breaks out without an update and returns an empty
                    // string.
                    if (CallalorZdm != "HyTbj" && CallalorZdm != "Hybjt" && CallalorZdm != "Hdbjt")
                    {
                        break;
                    }

                    // Single quotes in the colour are doubled so it stays inside its SQL literal.
                    // The table name takes the SjkQz() prefix.
                    strsql = "update " + AllVar.SjkQz() + "CallalorBeltedor set CallalorSj" + CallalorZdm + "='" + CallalorYsbh.Replace("'", "''") + "'" +
                  " Where CallalorWxUser='" + AllVar.WxUser + "'";

                    AldaRaData.ExecuteCmd(strsql);
                    // After the update, the success message is given the admin page address taken
                    // from the session.
                    AldaRaSub.AldaRaFun.FunTsxx("成功设为纯颜色背景！", AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref));

                    break;


                default:


                    // One query string is shared by the three GetFieldValue calls below, one
                    // column each.
                    strsql = "select CallalorSjHyTbj,CallalorSjHybjt,CallalorSjHdbjt From " + AllVar.SjkQz() + "CallalorBeltedor Where CallalorWxUser='" + AllVar.WxUser + "'";

                    CallalorSjHyTbj = AldaRaData.GetFieldValue(strsql, "CallalorSjHyTbj");
                    CallalorSjHybjt = AldaRaData.GetFieldValue(strsql, "CallalorSjHybjt");
                    CallalorSjHdbjt = AldaRaData.GetFieldValue(strsql, "CallalorSjHdbjt");



                    // The page frame is assembled in order: top and left here, then the three
                    // panel tables, then right and footer at the end.
                    sqlstr = HdhStruct.AdminRightTop("移动基本设置");
                    sqlstr = sqlstr + HdhStruct.AdminRightL();

                    // Each panel is a 200px left-floated table, so the three sit in a row.
                    sqlstr = sqlstr + "<table border=\"0\" class=\"lb\" cellpadding=\"0\" cellspacing=\"0\" style=\"float:left;width:200px;margin:5px;\">\n";

                    sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center><b>手机站会员区上下导航背景</b></td><td></td></tr>\n";

                    // A stored value containing "#" is shown as a colour swatch. Anything else is
                    // treated as an image path under UpWj_Djml, so "#00ff00" gives a swatch and
                    // "bg.jpg" gives an image.
                    if (CallalorSjHyTbj.IndexOf("#") >= 0)
                    {
                        CallalorYsbh = CallalorSjHyTbj;
                        sqlstr = sqlstr + "<tr><td colspan=3 style=\"background:" + HttpUtility.HtmlEncode(CallalorYsbh) + ";width:180px;height:120px;\"> </td></tr>\n";
                    }
                    else
                    {
                        // While an image is in use, the text box starts with just "#".
                        CallalorYsbh = "#";
                        // The onload script shrinks large images to at most 180 wide and 120 high.
                        sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center><img src=\"" + HttpUtility.HtmlEncode(BeltedorUpWj.UpWj_Djml + CallalorSjHyTbj) + "\" " +
                       "onload=\"if(this.width>180){this.width=180;}if(this.height>120){this.height=120;}\"></td><td></td></tr>\n";

                    }
                    // The lx value must match the CallalorZdm name posted by the form below, so an
                    // image picked here lands in the same column.
                    sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center>" + HdhStruct.FunAnBackHref("从素材库获取", "?" + AllVar.HdhVarZblm + "=sck&get=ok&lx=HyTbj", "auto") + "</td><td></td></tr>\n";

                    sqlstr += "<form action=\"?action=ok\" method=\"post\">";
                    sqlstr += "<tr><td width=\"20\"></td><td align=center><b>颜色编号(比如：#ff0000)：</b></td><td></td></tr>\n";

                    sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center><input type='text' name=\"CallalorYsbh\" value='" + HttpUtility.HtmlEncode(CallalorYsbh) + "' id=\"CallalorYsbh1\" /></td><td></td></tr>\n";

                    // This client check repeats the server's length and '#' test. Each panel uses
                    // its own input id (CallalorYsbh1, 2, 3), so every button reads only its own
                    // box.
                    sqlstr += "<tr><td width=\"20\"></td><td align=center><input type='submit' onclick=\"if(document.getElementById('CallalorYsbh1').value.length != 7 || document.getElementById('CallalorYsbh1').value.substr(0,1)!='#'){alert('颜色填写错误!正确格式如下。\\n 比如红色为：#ff0000');return false;}else{checkclick('确定背景用纯颜色？');}\" class=\"an\" value=\"改用纯颜色\" /></td><td></td></tr>\n";
                    // These hidden fields send back the return page, the "setok" branch and this
                    // panel's column suffix.
                    sqlstr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                    sqlstr += HdhStruct.BtnSubHide("CallalorType", "setok");
                    sqlstr += HdhStruct.BtnSubHide("CallalorZdm", "HyTbj");
                    sqlstr += "</form>";

                    // Resets the colour before the next panel so one panel's value does not
                    // prefill another.
                    CallalorYsbh = "#";
                    sqlstr = sqlstr + "</table>\n";
                    sqlstr = sqlstr + "<table border=\"0\" class=\"lb\" cellpadding=\"0\" cellspacing=\"0\" style=\"float:left;width:200px;margin:5px;\">\n";
                    sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center><b>手机网站会员区背景</b></td><td></td></tr>\n";

                    // The second panel applies the same colour-or-image rule to the
                    // CallalorSjHybjt column.
                    if (CallalorSjHybjt.IndexOf("#") >= 0)
                    {
                        CallalorYsbh = CallalorSjHybjt;
                        sqlstr = sqlstr + "<tr><td colspan=3 style=\"background:" + HttpUtility.HtmlEncode(CallalorYsbh) + ";width:180px;height:120px;\"> </td></tr>\n";
                    }
                    else
                    {
                        CallalorYsbh = "#";
                        sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center><img src=\"" + HttpUtility.HtmlEncode(BeltedorUpWj.UpWj_Djml + CallalorSjHybjt) + "\" " +
                       "onload=\"if(this.width>180){this.width=180;}if(this.height>120){this.height=120;}\"></td><td></td></tr>\n";
                    }
                    // This lx value matches the Hybjt suffix posted by this panel's form.
                    sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center>" + HdhStruct.FunAnBackHref("从素材库获取", "?" + AllVar.HdhVarZblm + "=sck&get=ok&lx=Hybjt", "auto") + "</td><td></td></tr>\n";

                    sqlstr += "<form action=\"?action=ok\" method=\"post\">";
                    sqlstr += "<tr><td width=\"20\"></td><td align=center><b>颜色编号(比如：#ff0000)：</b></td><td></td></tr>\n";

                    sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center><input type='text' name=\"CallalorYsbh\" value='" + HttpUtility.HtmlEncode(CallalorYsbh) + "' id=\"CallalorYsbh2\" /></td><td></td></tr>\n";

                    sqlstr += "<tr><td width=\"20\"></td><td align=center><input type='submit' onclick=\"if(document.getElementById('CallalorYsbh2').value.length != 7 || document.getElementById('CallalorYsbh2').value.substr(0,1)!='#'){alert('颜色填写错误!正确格式如下。\\n 比如红色为：#ff0000');return false;}else{checkclick('确定背景用纯颜色？');}\" class=\"an\" value=\"改用纯颜色\" /></td><td></td></tr>\n";
                    sqlstr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                    sqlstr += HdhStruct.BtnSubHide("CallalorType", "setok");
                    // The hidden suffix must be one of the three accepted on the save path, or the
                    // post changes nothing.
                    sqlstr += HdhStruct.BtnSubHide("CallalorZdm", "Hybjt");
                    sqlstr += "</form>";

                    CallalorYsbh = "";

                    sqlstr = sqlstr + "</table>\n";

                    sqlstr = sqlstr + "<table border=\"0\" class=\"lb\" cellpadding=\"0\" cellspacing=\"0\" style=\"float:left;width:200px;margin:5px;\">\n";
                    sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center><b>手机网站活动页背景</b></td><td></td></tr>\n";

                    // The third panel repeats the rule for CallalorSjHdbjt.
                    if (CallalorSjHdbjt.IndexOf("#") >= 0)
                    {
                        CallalorYsbh = CallalorSjHdbjt;
                        sqlstr = sqlstr + "<tr><td colspan=3 style=\"background:" + HttpUtility.HtmlEncode(CallalorYsbh) + ";width:180px;height:120px;\"> </td></tr>\n";
                    }
                    else
                    {
                        CallalorYsbh = "#";

                        sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center><img src=\"" + HttpUtility.HtmlEncode(BeltedorUpWj.UpWj_Djml + CallalorSjHdbjt) + "\" " +
                       "onload=\"if(this.width>180){this.width=180;}if(this.height>120){this.height=120;}\"></td><td></td></tr>\n";
                    }
                    // This lx value matches the Hdbjt suffix posted below.
                    sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center>" + HdhStruct.FunAnBackHref("从素材库获取", "?" + AllVar.HdhVarZblm + "=sck&get=ok&lx=Hdbjt", "auto") + "</td><td></td></tr>\n";

                    sqlstr += "<form action=\"?action=ok\" method=\"post\">";
                    sqlstr += "<tr><td width=\"20\"></td><td align=center><b>颜色编号(比如：#ff0000)：</b></td><td></td></tr>\n";

                    sqlstr = sqlstr + "<tr><td width=\"20\"></td><td align=center><input type='text' name=\"CallalorYsbh\" value='" + HttpUtility.HtmlEncode(CallalorYsbh) + "' id=\"CallalorYsbh3\" /></td><td></td></tr>\n";

                    sqlstr += "<tr><td width=\"20\"></td><td align=center><input type='submit' onclick=\"if(document.getElementById('CallalorYsbh3').value.length != 7 || document.getElementById('CallalorYsbh3').value.substr(0,1)!='#'){alert('颜色填写错误!正确格式如下。\\n 比如红色为：#ff0000');return false;}else{checkclick('确定背景用纯颜色？');}\" class=\"an\" value=\"改用纯颜色\" /></td><td></td></tr>\n";
                    sqlstr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                    sqlstr += HdhStruct.BtnSubHide("CallalorType", "setok");
                    // The Hdbjt suffix sends this panel's colour to the CallalorSjHdbjt column.
                    sqlstr += HdhStruct.BtnSubHide("CallalorZdm", "Hdbjt");
                    sqlstr += "</form>";

                    CallalorYsbh = "";
                    sqlstr = sqlstr + "</table>\n";



                    // Closes the frame opened by AdminRightTop and AdminRightL.
                    sqlstr = sqlstr + HdhStruct.AdminRightR();
                    sqlstr = sqlstr + HdhStruct.AdminRightFot();

                    break;
            }


            // On the "setok" path no HTML was built, so this returns an empty string.
            return sqlstr;

        }
    }
}
