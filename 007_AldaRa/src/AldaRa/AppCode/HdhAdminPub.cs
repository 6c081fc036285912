/*
 * Builds back-office HTML as strings and carries out the admin actions behind that markup. One
 * method manages the child rows of CallalorXtsz that hang under a parent row found by a fixed
 * CallalorDh code. The same method lists them, renders an edit form, saves, deletes and reorders
 * them by swapping CallalorPl values, and its own links and form route each request back into it
 * through DMbSj. Other methods emit the login and registration pages, the head and foot wrappers
 * of admin pages, a navigation tree with a label panel driven by request parameters, and a
 * sub-category select filtered by admin permission. Each method builds its own GetBeltedor
 * settings object and calls SetValue("y") before reading it, so nothing is shared between calls
 * except session and request data.
 */
using System;
using System.Data;
using System.Web;

using TalraRa;
using FennoNor;
using AldaRaSub;
using AldaRa.AppCode.AppSys;

namespace AldaRa.AppCode
{
    public class HdhAdminPub
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. Only text columns go through it; numeric parts of the queries
        /// are concatenated unquoted and rely on AldaRaGetNum having produced a number.
        /// </summary>
        private static string SqlStr(string value)
        {
            // A null value is returned unchanged, and C# concatenation turns a null into an empty
            // segment, so callers building SQL get '' rather than an exception.
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Dispatches on DMbSj. "add" and the default case return markup, while "addok", "del",
        /// "upp" and "dnn" perform a write and then call FunTsxx, appending nothing, so from those
        /// branches the returned string is empty. The list links and the form's hidden DMbSj field
        /// feed the next request back into this switch.
        /// </summary>
        public string Hdhhydsfdl(string CallalorDalvobex, string CallalorType, string DMbSj)
        {
            // Reused as the SQL text for every query in turn; each assignment replaces the
            // previous statement.
            string Callalor02 = "";
            BeltedorSetXm Xm = new BeltedorSetXm();
            BeltedorAllCw Cw = new BeltedorAllCw();
            // SetValue("y") has to run before CsXt01.CallalorJym and CallalorSsMl are read for the
            // callback field in the "add" branch.
            GetBeltedor CsXt01 = new GetBeltedor(); CsXt01.SetValue("y");

            string CallalorId = "";
            string CallalorZbm = "";
            string CallalorId1 = "";
            string CallalorPl = "";
            string CallalorPl2 = "";
            string CallalorYn = "";
            string CallalorMc = "";
            string CallalorDh = "";
            string CallalorSz = "";
            string strHasZyj = "";
            string CallalorWbz = "";
            string CallalorAppId = "";
            string CallalorAppKey = "";
            strHasZyj = "";
            // CallalorZbm is the CallalorId of the top-level row (CallalorLb=0) whose CallalorDh
            // equals AllVar.HdhConectDsfdl. Every child query below filters on
            // CallalorLb=CallalorZbm, so the children are the rows whose CallalorLb points at that
            // parent.
            CallalorZbm = AldaRaData.GetFieldValue("Select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + AllVar.HdhConectDsfdl + "' And CallalorLb=0", "CallalorId");
            switch (DMbSj)
            {
                // Saves the posted form. A CallalorId of 0 means a new row and takes the insert
                // path; any positive ID updates that row.
                case "addok":
                    // Every write branch calls AdminIsDemo before touching the database, and the
                    // check has to stay ahead of the first ExecuteCmd.
                    HdhAdminMain.AdminIsDemo();
                    // The raw request value is passed to OutFeiFa before it is converted to a
                    // number on the next line.
                    websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId"));
                    // Converted through AldaRaGetNum and back to text so it can be concatenated
                    // unquoted into the SQL.
                    CallalorId1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc");
                    websafe.OutFeiFa(CallalorMc);
                    CallalorDh = AldaRaFun.AldaRaRequest("CallalorDh");
                    websafe.OutFeiFa(CallalorDh);
                    CallalorSz = AldaRaFun.AldaRaRequest("CallalorSz");
                    websafe.OutFeiFa(CallalorSz);
                    // CallalorYn skips the OutFeiFa check; SqlStr escapes it when it is written.
                    CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");

                    CallalorAppId = AldaRaFun.AldaRaRequest("CallalorAppId");
                    CallalorAppKey = AldaRaFun.AldaRaRequest("CallalorAppKey");
                    // AppId and AppKey are stored together in CallalorWbz as "id,key", each
                    // trimmed, so " abc " and "k1" become "abc,k1". The "add" branch splits this
                    // on commas and keeps only the first two parts.
                    CallalorWbz = CallalorAppId.Trim() + "," + CallalorAppKey.Trim();
                    // Convert.ToInt16 throws OverflowException for an ID above 32767.
                    if (Convert.ToInt16(CallalorId1) > 0)
                    {
                        // Stops with Error_Czcw when no row has the posted ID.
                        Callalor02 = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId1;
                        if (AldaRaData.CountCmd(Callalor02) == 0)
                        {
                            AldaRaFun.FunHistoryBack(Cw.Error_Czcw);
                        }
                        // Rejects the edit if another child of the same parent, excluding this row
                        // itself, already uses the same CallalorDh.
                        Callalor02 = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where  CallalorId <>" + CallalorId1 + " And CallalorDh='" + SqlStr(CallalorDh) + "' And CallalorLb=" + CallalorZbm;
                        if (AldaRaData.CountCmd(Callalor02) > 0)
                        {
                            AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                        }
                        // CallalorPl is left unchanged, so an edited row keeps its place in the
                        // order.
                        Callalor02 = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorMc='" + SqlStr(CallalorMc) + "',CallalorYn='" + SqlStr(CallalorYn) + "',CallalorWbz='" + SqlStr(CallalorWbz) + "',CallalorLb=" + CallalorZbm + "  where CallalorId=" + CallalorId1;
                    }
                    else
                    {
                        // For a new row, any existing child with the same CallalorDh makes the
                        // insert stop with Tsxx_Sjyjcz.
                        Callalor02 = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + SqlStr(CallalorDh) + "' And CallalorLb=" + CallalorZbm;
                        if (AldaRaData.CountCmd(Callalor02) > 0)
                        {
                            AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                        }
                        Callalor02 = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + SqlStr(CallalorDh) + "' And CallalorLb=" + CallalorZbm;
                        if (AldaRaData.CountCmd(Callalor02) > 0)
                        {
                            AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                        }

                        // A new row is placed after the current last one. If the children hold
                        // CallalorPl values 0, 1 and 4, the highest is 4 and the new row gets 5;
                        // with no nonnegative values it gets 0.
                        Callalor02 = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorPl>=0 And CallalorLb=" + CallalorZbm;
                        if (AldaRaData.CountCmd(Callalor02) > 0)
                        {
                            Callalor02 = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorPl>=0 And CallalorLb=" + CallalorZbm + "  order by CallalorPl Desc";
                            // CallalorId is reused here to hold the position value, not an ID.
                            // Convert.ToInt16 bounds the highest position at 32767.
                            CallalorId = Convert.ToString(Convert.ToInt16(AldaRaData.GetFieldValue(Callalor02, "CallalorPl")) + 1);
                        }
                        else
                        {
                            CallalorId = "0";
                        }
                        Callalor02 = "insert into " + AllVar.SjkQz() + "CallalorXtsz(CallalorMc,CallalorYn,CallalorPl,CallalorLb,CallalorWbz) values('" + SqlStr(CallalorMc) + "','" + SqlStr(CallalorYn) + "'," + CallalorId + "," + CallalorZbm + ",'" + SqlStr(CallalorWbz) + "')";
                    }
                    // Runs whichever update or insert the branch above left in Callalor02.
                    AldaRaData.ExecuteCmd(Callalor02);
                    // Shows the success message with a return address made from the session-stored
                    // admin href plus CallalorType, which brings the admin back to the list.
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType);
                    break;
                // Renders the form for editing an existing row, or for adding a new one when
                // CallalorId is 0.
                case "add":
                    object timetiao = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCopy")); //被复制的第三方登录ID
                    // Copggg is compared with "0" further down, which is how a zero ID renders as
                    // text.
                    string Copggg = timetiao.ToString();
                    websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId"));
                    CallalorId1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
                    // Reads the CallalorDh of the parent row; the new-row path clears it again.
                    Callalor02 = "select CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorZbm;
                    CallalorDh = AldaRaData.GetFieldValue(Callalor02, "CallalorDh");
                    // The back-link button is added only when CallalorYn is exactly "0" or "1".
                    if (CallalorYn == "0" || CallalorYn == "1")
                    {
                        strHasZyj += HdhStruct.FunAnBackHref("新增登录", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorYn + "&CallalorType=" + CallalorType + "&CallalorType=add", "auto");
                    }
                    strHasZyj += "<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n";
                    strHasZyj += "<tr><td width=\"10\"></td><td colspan=\"2\" align=\"left\" ><b class=\"bigbt\">\n";
                    // A positive ID loads the stored row for editing; otherwise the fields start
                    // blank for a new row.
                    if (AldaRaFun.AldaRaGetNum(CallalorId1) > 0)
                    {
                        // An ID with no matching row stops the request with "error!".
                        if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId1) == 0)
                        {
                            AldaRaFun.FunHistoryBack("error!");
                        }
                        // GetFieldValue is called once per column, so this same select runs four
                        // times.
                        Callalor02 = "select CallalorMc,CallalorYn,CallalorSz,CallalorWbz From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorId1;
                        CallalorMc = AldaRaData.GetFieldValue(Callalor02, "CallalorMc");
                        CallalorYn = AldaRaData.GetFieldValue(Callalor02, "CallalorYn");
                        CallalorSz = AldaRaData.GetFieldValue(Callalor02, "CallalorSz");
                        CallalorWbz = AldaRaData.GetFieldValue(Callalor02, "CallalorWbz");
                        // Splits the stored "id,key" pair back into its two fields. A value
                        // without a comma leaves both fields blank.
                        if (!string.IsNullOrEmpty(CallalorWbz) && CallalorWbz.IndexOf(',') >= 0)
                        {
                            CallalorAppId = CallalorWbz.Split(',')[0].ToString();
                            CallalorAppKey = CallalorWbz.Split(',')[1].ToString();
                        }
                        else
                        {
                            CallalorAppId = "";
                            CallalorAppKey = "";
                        }
                        strHasZyj += "修改第三方登录";
                    }
                    else
                    {
                        HdhGetSub.SubDoIt(1);
                        CallalorMc = "";
                        CallalorDh = "";
                        CallalorSz = "0";
                        strHasZyj += "新增第三方登录";
                        // With a nonzero CallalorCopy, the new row's name and visibility are
                        // prefilled from that existing row. AppId and AppKey are not copied.
                        if (Copggg != "0")
                        {
                            // A copy source that does not exist stops the request with "error!".
                            if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + Copggg) == 0)
                            {
                                AldaRaFun.FunHistoryBack("error!");
                            }
                            Callalor02 = "select CallalorMc,CallalorYn From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + Copggg;
                            CallalorMc = AldaRaData.GetFieldValue(Callalor02, "CallalorMc");
                            CallalorYn = AldaRaData.GetFieldValue(Callalor02, "CallalorYn");
                        }
                    }
                    strHasZyj += "</b></td></tr>\n";
                    // The form posts to ?admin=ok. The hidden fields added at the end send the
                    // submission to the "addok" case.
                    strHasZyj += "<form action='?admin=ok' method='post'>\n";
                    strHasZyj += "<tr >\n";
                    strHasZyj += "<td></td><td width=\"100\"><span><b>回调地址:</b></span></td>\n";
                    // This input has no name attribute, so browsers do not submit it. It only
                    // displays the callback address built from CsXt01.CallalorJym,
                    // CsXt01.CallalorSsMl and /member/connect.aspx.
                    strHasZyj += "<td align=\"left\"><input type=\"text\" value=\"" + CsXt01.CallalorJym + CsXt01.CallalorSsMl + "/member/connect.aspx\"></td>\n";
                    strHasZyj += "</tr>\n";
                    strHasZyj += "<tr >\n";
                    strHasZyj += "<td></td><td width=\"100\"><span><b>登录名称:</b></span></td>\n";
                    strHasZyj += "<td align=\"left\"><input type=\"text\" name=\"CallalorMc\" value=\"" + CallalorMc + "\"></td>\n";
                    strHasZyj += "</tr>\n";
                    strHasZyj += "<tr>\n";
                    strHasZyj += "<td></td><td><span><b>是否隐藏:</b></span></td>\n";
                    strHasZyj += "<td align=\"left\">";
                    strHasZyj += "<select size=\"1\" name=\"CallalorYn\" >";

                    // Only an exact "y" preselects the first option. Any other value, including an
                    // empty one on a fresh new row, preselects "n".
                    switch (CallalorYn)
                    {
                        case "y":
                            strHasZyj += "<option value=\"y\" selected>正常</option>";
                            strHasZyj += "<option value=\"n\">隐藏</option>";
                            break;

                        default:
                            strHasZyj += "<option value=\"y\">正常</option>";
                            strHasZyj += "<option value=\"n\" selected>隐藏</option>";
                            break;
                    }
                    strHasZyj += "</select><span class=\"ts\">*隐藏后，用户将无选择此第三方登录。</span>";
                    strHasZyj += "</td>\n";
                    strHasZyj += "</tr>\n";
                    strHasZyj += "<tr >\n";
                    strHasZyj += "<td></td><td width=\"100\"><span><b>APPID:</b></span></td>\n";
                    strHasZyj += "<td align=\"left\"><input type=\"text\" name=\"CallalorAppId\" value=\"" + CallalorAppId + "\"></td>\n";
                    strHasZyj += "</tr>\n";
                    strHasZyj += "<tr >\n";
                    strHasZyj += "<td></td><td width=\"100\"><span><b>APPKey:</b></span></td>\n";
                    strHasZyj += "<td align=\"left\"><input type=\"text\" name=\"CallalorAppKey\" value=\"" + CallalorAppKey + "\"></td>\n";
                    strHasZyj += "</tr>\n";
                    strHasZyj += "<tr>\n";
                    strHasZyj += "<td></td><td colspan=2><input type=\"submit\" value=\"" + BeltedorSetAn.An_Tj + "\" class=\"an\"></td>\n";
                    strHasZyj += "</tr>\n";
                    // Carries the context into the save request. CallalorDalvobex goes under the
                    // name held in AllVar.HdhVarZblm, and CallalorId1 is 0 for a new row, which
                    // later selects the insert path in "addok".
                    strHasZyj += "<input type='hidden' value='" + CallalorDalvobex + "' name='" + AllVar.HdhVarZblm + "' />\n";
                    strHasZyj += "<input type='hidden' value='" + CallalorType + "' name='CallalorType' />\n";
                    strHasZyj += "<input type='hidden' value='" + CallalorId1 + "' name='CallalorId' />\n";
                    strHasZyj += "<input type='hidden' value='addok' name='DMbSj' />\n";
                    strHasZyj += "</form>\n";
                    strHasZyj += "</table>\n";
                    break;

                // Deletes the row with the posted ID. The remaining rows are not renumbered, so
                // gaps can open in CallalorPl. The move branches tolerate gaps because they look
                // for the nearest smaller or larger value, not value ± 1.
                case "del":
                    HdhAdminMain.AdminIsDemo();
                    CallalorId1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();

                    Callalor02 = "delete from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId1;
                    AldaRaData.ExecuteCmd(Callalor02);

                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType);
                    break;

                // Moves a row up by swapping its CallalorPl with the nearest smaller one among its
                // siblings. If row A has 3 and the closest lower sibling B has 1, A gets 1 and B
                // gets 3.
                case "upp":
                    HdhAdminMain.AdminIsDemo();
                    websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId"));
                    CallalorId1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();

                    // The existence check is scoped to this parent, so the IDs of other groups are
                    // rejected with Error_Czcw.
                    Callalor02 = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbm + " And CallalorId=" + CallalorId1;
                    if (AldaRaData.CountCmd(Callalor02) == 0)
                    {
                        AldaRaFun.FunHistoryBack(Cw.Error_Czcw);
                    }
                    Callalor02 = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbm + " And CallalorId=" + CallalorId1;
                    CallalorPl = AldaRaData.GetFieldValue(Callalor02, "CallalorPl");
                    // When no sibling has a smaller position, the row is already first: nothing is
                    // updated, but the success message is still shown.
                    Callalor02 = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbm + " And CallalorPl<" + CallalorPl;
                    if (AldaRaData.CountCmd(Callalor02) > 0)
                    {
                        // Ordering by CallalorPl descending and taking the top row picks the
                        // closest lower position, not the lowest one.
                        Callalor02 = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbm + " And CallalorPl<" + CallalorPl + "  order by CallalorPl Desc";
                        CallalorId = AldaRaData.GetFieldValue(Callalor02, "CallalorId");
                        CallalorPl2 = AldaRaData.GetFieldValue(Callalor02, "CallalorPl");
                        // The first update gives this row the neighbour's position, and the second
                        // gives the neighbour this row's old position, which was saved in
                        // CallalorPl before either write.
                        Callalor02 = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorPl2 + " Where CallalorLb=" + CallalorZbm + " And CallalorId=" + CallalorId1;
                        AldaRaData.ExecuteCmd(Callalor02);
                        Callalor02 = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorPl + " Where CallalorLb=" + CallalorZbm + " And CallalorId=" + CallalorId;
                        AldaRaData.ExecuteCmd(Callalor02);
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType);
                    break;

                // Mirror of "upp": swaps with the nearest larger CallalorPl so the row moves one
                // place down, and does nothing when the row is already last.
                case "dnn":
                    HdhAdminMain.AdminIsDemo();
                    websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId"));
                    CallalorId1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    Callalor02 = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbm + " And CallalorId=" + CallalorId1;
                    if (AldaRaData.CountCmd(Callalor02) == 0)
                    {
                        AldaRaFun.FunHistoryBack(Cw.Error_Czcw);
                    }
                    Callalor02 = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbm + " And CallalorId=" + CallalorId1;
                    CallalorPl = AldaRaData.GetFieldValue(Callalor02, "CallalorPl");
                    Callalor02 = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbm + " And CallalorPl>" + CallalorPl;
                    if (AldaRaData.CountCmd(Callalor02) > 0)
                    {
                        // Ascending order picks the closest higher position.
                        Callalor02 = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbm + " And CallalorPl>" + CallalorPl + "  order by CallalorPl Asc";
                        CallalorId = AldaRaData.GetFieldValue(Callalor02, "CallalorId");
                        CallalorPl2 = AldaRaData.GetFieldValue(Callalor02, "CallalorPl");
                        Callalor02 = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorPl2 + " Where CallalorLb=" + CallalorZbm + " And CallalorId=" + CallalorId1;
                        AldaRaData.ExecuteCmd(Callalor02);
                        Callalor02 = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorPl + " Where CallalorLb=" + CallalorZbm + " And CallalorId=" + CallalorId;
                        AldaRaData.ExecuteCmd(Callalor02);
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType);
                    break;

                // Lists the children of the parent in CallalorPl order, with edit, delete, up and
                // down buttons for each row.
                default:
                    strHasZyj += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                    strHasZyj += "<tr class='bjsls'><td width=10></td>\n";
                    strHasZyj += "<td width=\"120\" align='center'><b class='white'>登录名称</b></td>\n";
                    strHasZyj += "<td width=\"120\" align='center'><b class='white'>控制变量</b></td>\n";
                    strHasZyj += "<td width=\"60\" align='center'><b class='white'>" + Xm.Yc + "</b></td>\n";
                    strHasZyj += "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                    strHasZyj += "</tr>\n";
                    // The list is sorted by CallalorPl, so the swaps done by "upp" and "dnn"
                    // change the order shown here.
                    Callalor02 = "select CallalorId,CallalorMc,CallalorYn from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorZbm + " Order By CallalorPl Asc";
                    using (DataTable dt = AldaRaData.GetDataTable(Callalor02))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            CallalorId1 = dr["CallalorId"].ToString();
                            CallalorMc = dr["CallalorMc"].ToString();
                            CallalorYn = dr["CallalorYn"].ToString();
                            strHasZyj += "<tr><td></td>\n";
                            strHasZyj += "<td align='center'>" + CallalorMc + "</td>\n";
                            strHasZyj += "<td align='center'>" + CallalorMc + "</td>\n";
                            strHasZyj += "<td align='center'>";
                            // "y" shows the Xm.Zc label; any other value shows Xm.Yc.
                            if (CallalorYn == "y") { strHasZyj += Xm.Zc; } else { strHasZyj += Xm.Yc; }
                            strHasZyj += "</td>\n";
                            strHasZyj += "<td height=\"30\" align='center'>\n";
                            // The edit button sends DMbSj=add with the row's ID, which opens the
                            // form filled from the stored row.
                            strHasZyj += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorYn + "&CallalorType=" + CallalorType + "&DMbSj=add&CallalorId=" + CallalorId1, "anblue", "auto", "");
                            // Delete, up and down use FunAnBackHrefCssTsxx, which takes a prompt
                            // text (Tsxx_Qdsccjl, Tsxx_Xqyyw, Tsxx_Xhyyw) in addition to the
                            // address.
                            strHasZyj += HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorYn + "&CallalorType=" + CallalorType + "&DMbSj=del&CallalorId=" + CallalorId1, "anblue", BeltedorSetTs.Tsxx_Qdsccjl);
                            strHasZyj += HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorYn + "&CallalorType=" + CallalorType + "&DMbSj=upp&CallalorId=" + CallalorId1, "anblue", BeltedorSetTs.Tsxx_Xqyyw);
                            strHasZyj += HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorYn + "&CallalorType=" + CallalorType + "&DMbSj=dnn&CallalorId=" + CallalorId1, "anblue", BeltedorSetTs.Tsxx_Xhyyw);
                            strHasZyj += "</td>\n";
                            strHasZyj += "</tr>\n";
                        }
                        dt.Dispose();
                    }
                    strHasZyj += "</table>\n";
                    break;
            }
            return strHasZyj;

        }

        /// <summary>
        /// 后台登录页面
        /// </summary>
        /// <returns></returns>
        public string hdhhtgldl()
        {
            // Renders the full admin login page as one HTML string that posts to login.aspx.
            GetBeltedor CsXt01 = new GetBeltedor(); CsXt01.SetValue("y");
            // This setting decides whether a register button is offered. hdhhtgljc checks the same
            // flag.
            bool CallalorZc = HdhDataGet.GetCsYn("donforhdhkqglyjc");
            string strCallalorLogin = "";
            // Every render stores a new value from FunGetRandomOne(4) in session key HdhLoginSes,
            // replacing the value from any earlier render.
            AldaRaFun.AldaRaSetSesVal("HdhLoginSes", AldaRaFun.FunGetRandomOne(4));
            strCallalorLogin += "<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n";
            strCallalorLogin += "             <head>\r\n";
            strCallalorLogin += "             <meta name=\"renderer\" content=\"webkit\"><meta http-equiv='Content-Type' content='text/html; charset=utf-8'>\r\n";
            strCallalorLogin += "             <title>" + CsXt01.CallalorGs + BeltedorSetMk.Htglzx + "</title>\r\n";
            strCallalorLogin += "             </head><meta name=\"keywords\" content=\"" + CsXt01.CallalorGs + "\" />\r\n"; //关键词
            strCallalorLogin += "             <meta name=\"description\" content=\"" + CsXt01.CallalorGs + "\" />\r\n"; //描述
            strCallalorLogin += "             <meta name=\"Author\" content=\"Dalvobex\" />\r\n";
            strCallalorLogin += "             </head>\r\n";
            // The stylesheet name is the BeltedorAdminCssValue enum member whose number equals
            // CallalorCss. Enum.GetName returns null for an undefined number, which gives the path
            // images/.css.
            strCallalorLogin += "              <link type=\"text/css\" rel=\"Stylesheet\" href=\"images/" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorAdminCssValue), AldaRaFun.AldaRaGetNum(CsXt01.CallalorCss)) + ".css\" />\r\n";
            strCallalorLogin += "              <script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/md5.js\"></script>\r\n";
            strCallalorLogin += "             <body>\r\n";
            strCallalorLogin += "            <div class=\"allkj\">\r\n";
            strCallalorLogin += "            <div class=\"center\"><div class=\"loginkj\"><div class=\"srk\"><form action=\"login.aspx\" method=\"post\"><strong>" + CsXt01.CallalorGs + "</strong>\r\n";
            strCallalorLogin += "            <div class=\"yhm\"><input type=\"text\" class=\"ady\" value=\"\" name=\"CallalorYhm\" /></div>\r\n";
            strCallalorLogin += "            <div class=\"mm\"><input type=\"password\" class=\"adm\" value=\"\" name=\"CallalorPwd\" /></div>";
            // The captcha input and image appear only when the "donforhtdlyzm" setting is on.
            // Clicking the image adds a random query value so the browser fetches a new picture
            // instead of a cached one.
            if (HdhDataGet.GetCsYn("donforhtdlyzm"))
            {
                strCallalorLogin += "<div class=\"yzm\"><input type=\"text\" class=\"yzm\" name=\"CallalorYzm\" value=\"\" /><img src=\"../yzm.aspx\" id=\"Img1\" onclick=\"this.src='../yzm.aspx?aa='+ Math.random()\" class=\"yzm\" style='cursor:pointer;' /></div>";
            }
            // The hidden field named by AllVar.HdhVarZblm carries "loginok" along with the
            // credentials.
            strCallalorLogin += "<span><input type='submit' value='" + BeltedorSetAn.An_Tj + "' class=\"tjk\" /><input type=\"hidden\" value=\"loginok\" name=\"" + AllVar.HdhVarZblm + "\" /></span>";
            if (CallalorZc)
            {
                // The register button reloads the page with HdhLx=jc.
                strCallalorLogin += "<span><input type='button' value='注册' class=\"tjk\" onclick=\"location.href='?HdhLx=jc';\" /></span>";
            }
            strCallalorLogin += "</form></div></div></div>\r\n";
            strCallalorLogin += "            </div>\r\n";
            strCallalorLogin += "            </body>";
            strCallalorLogin += "</html>";
            return strCallalorLogin;
        }

        /// <summary>
        /// Renders the registration page: user name, nickname, password and its confirmation, plus
        /// the optional captcha. It posts to login.aspx with HdhLx=ok.
        /// </summary>
        public string hdhhtgljc()
        {
            GetBeltedor CsXt01 = new GetBeltedor(); CsXt01.SetValue("y");
            bool CallalorZc = HdhDataGet.GetCsYn("donforhdhkqglyjc");
            // Target of both the login button and the redirect used when registration is disabled.
            string maxLink = "login.aspx";
            string strCallalorLogin = "";
            strCallalorLogin += "<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n";
            strCallalorLogin += "             <head>\r\n";
            strCallalorLogin += "             <meta name=\"renderer\" content=\"webkit\"><meta http-equiv='Content-Type' content='text/html; charset=utf-8'>\r\n";
            strCallalorLogin += "             <title>" + CsXt01.CallalorGs + BeltedorSetMk.Htglzx + "</title>\r\n";
            strCallalorLogin += "             </head><meta name=\"keywords\" content=\"" + CsXt01.CallalorGs + "\" />\r\n"; //关键词
            strCallalorLogin += "             <meta name=\"description\" content=\"" + CsXt01.CallalorGs + "\" />\r\n"; //描述
            strCallalorLogin += "             <meta name=\"Author\" content=\"Dalvobex\" />\r\n";
            strCallalorLogin += "             </head>\r\n";
            strCallalorLogin += "              <link type=\"text/css\" rel=\"Stylesheet\" href=\"images/" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorAdminCssValue), AldaRaFun.AldaRaGetNum(CsXt01.CallalorCss)) + ".css\" />\r\n";
            strCallalorLogin += "             <body>\r\n";
            strCallalorLogin += "            <div class=\"allkj\">\r\n";
            strCallalorLogin += "            <div class=\"center\"><div class=\"loginkj\"><div class=\"srk\"><form action=\"login.aspx\" method=\"post\"><strong>在线注册</strong>\r\n";
            // The required attributes are enforced only by the browser.
            strCallalorLogin += "            <div class=\"yhm\"><input type=\"text\" class=\"ady\" value=\"\" placeholder=\"请输入用户名\" name=\"CallalorYhm\" required /></div>\r\n";
            strCallalorLogin += "            <div class=\"yhm\"><input type=\"text\" class=\"ady\" value=\"\" placeholder=\"请输入姓名/昵称\" name=\"CallalorNc\" required /></div>\r\n";
            strCallalorLogin += "            <div class=\"mm\"><input type=\"password\" class=\"adm\" value=\"\" placeholder=\"请输入密码\" name=\"CallalorPwd\" required /></div>\r\n";
            strCallalorLogin += "            <div class=\"mm\"><input type=\"password\" class=\"adm\" value=\"\" placeholder=\"请验证密码\" name=\"CallalorYzPwd\" required /></div>";
            // The same "donforhtdlyzm" switch as the login page controls the captcha here.
            if (HdhDataGet.GetCsYn("donforhtdlyzm"))
            {
                strCallalorLogin += "<div class=\"yzm\"><input type=\"text\" class=\"yzm\" name=\"CallalorYzm\" value=\"\" /><img src=\"../yzm.aspx\" id=\"Img1\" onclick=\"this.src='../yzm.aspx?aa='+ Math.random()\" class=\"yzm\" style='cursor:pointer;' /></div>";
            }
            // With registration enabled, the submit and login buttons are added. Otherwise
            // AldaRaToDirection is sent toward login.aspx, but the rest of the page string is
            // still built and returned.
            if (CallalorZc)
            {
                strCallalorLogin += "<span><input type='submit' value='注册' class=\"tjk\" /></span>";
                strCallalorLogin += "<span><input type='button' value='登录' class=\"tjk\" onclick=\"location.href='" + maxLink + "';\"  /></span>";
            }
            else { AldaRaFun.AldaRaToDirection(maxLink); }
            // The hidden HdhLx=ok field marks the post as a registration submit, unlike the
            // HdhLx=jc link that opens this page.
            strCallalorLogin += "<input type='hidden' value='ok' name=\"HdhLx\" />";
            strCallalorLogin += "</form></div></div></div>\r\n";
            strCallalorLogin += "            </div>\r\n";
            strCallalorLogin += "            </body>";
            strCallalorLogin += "</html>";
            return strCallalorLogin;
        }

        /// <summary>
        /// 顶部导航
        /// </summary>
        /// <returns></returns>
        public string hdhhttop(string BodyCss = "")
        {
            // Opens an admin page: no-cache meta tags, title, the chosen stylesheet, ico.css and
            // js.js. It returns markup up to and including the opening body tag, and hdhhtfot
            // supplies the matching close.
            GetBeltedor CsXt01 = new GetBeltedor(); CsXt01.SetValue("y");
            string strAdminTop = "";

            strAdminTop = "<html xmlns='http://www.w3.org/1999/xhtml'>";
            strAdminTop += "<META HTTP-EQUIV='pragma' CONTENT='no-cache'>";
            strAdminTop += "<META HTTP-EQUIV='Cache-Control' CONTENT='no-cache, must-revalidate'>";
            strAdminTop += "<META HTTP-EQUIV='expires' CONTENT='0'>";
            strAdminTop += "<head>";
            strAdminTop += "<title>" + CsXt01.CallalorGs + BeltedorSetMk.Htglzx + "</title>";
            strAdminTop += "<link type='text/css' rel='Stylesheet' href='images/" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorAdminCssValue), AldaRaFun.AldaRaGetNum(CsXt01.CallalorCss)) + ".css' />";
            strAdminTop += "<link type='text/css' rel='Stylesheet' href='images/ico.css' />";
            strAdminTop += "<script type='text/javascript' charset='utf-8' src='../js/js.js'></script>";
            // When the "donfortestonline" setting is off, a script is written through AldaRaWrite
            // rather than appended to the returned string. The script sends a top-level load of
            // the page, one not inside a frame, to BeltedorGetFun.GetDefaultFile().
            if (!HdhDataGet.GetCsYn("donfortestonline"))
            {
                AldaRaFun.AldaRaWrite("<script language=\"javascript\">if(top.location ==self.location){location.href='" + BeltedorGetFun.GetDefaultFile() + "';}</script>");
            }

            strAdminTop += "</head>";
            // BodyCss is inserted as-is inside the body tag, so a caller passing class='x' gets
            // <body class='x'>. The default empty string leaves <body >.
            strAdminTop += "<body " + BodyCss + ">";
            return strAdminTop;
        }
        /// <summary>
        /// 底部导航
        /// </summary>
        /// <returns></returns>
        public string hdhhtfot()
        {
            // Closes the body and html elements opened by hdhhttop; pages are expected to wrap
            // their content between the two.
            string strAdminFoot = "";
            strAdminFoot += "</body>";
            strAdminFoot += "</html>";
            return strAdminFoot;
        }
        


        /// <summary>
        /// Builds the two-column label screen: a left menu tree and a right panel. Both are chosen
        /// from the request parameters Dyj, Dej and Dsj (three tree levels), Dmk (model), Dzl, Dzt
        /// and DState.
        /// </summary>
        public string AldaRaLabel(string CallalorDalvobex)
        {
            string strYjId = "";
            string strEjId = "";
            string strSjId = "";
            string wangzimk = "";
            string tu_Version = "";
            string tu_IP = "";
            string CallalorYj = "";
            string CallalorEj = "";
            string CallalorSj = "";
            string strYjMc = "";
            string strEjMc = "";
            string strSjMc = "";
            string param = "";
            string strQh_T = "";
            int Callalor01;
            int Callalor02;
            int Callalor03;
            int Callalor04;
            int Callalor05;
            int Callalor06;
            // Each parameter passes through AldaRaGetNum and back to text, so the comparisons
            // below test numeric strings such as "0".
            Callalor01 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Dyj"));
            //一级ID
            strYjId = Callalor01.ToString();
            Callalor02 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Dej"));
            //二级ID
            strEjId = Callalor02.ToString();
            Callalor03 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Dsj"));
            //三级ID
            strSjId = Callalor03.ToString();
            Callalor04 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Dmk"));
            //模块ID
            wangzimk = Callalor04.ToString();
            Callalor05 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Dzl"));
            tu_Version = Callalor05.ToString();
            Callalor06 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Dzt"));
            tu_IP = Callalor06.ToString();
            CallalorYj = "0";
            CallalorEj = "0";
            CallalorSj = "0";
            // Every link in the menu starts from this query string and appends its own parameters.
            param = "?CallalorDalvobex=" + CallalorDalvobex;
            int Callalor07 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DState"));
            string CallalorState = Callalor07.ToString();
            BeltedorLabelList CallalorLabel = new BeltedorLabelList();
            strQh_T = "";
            strQh_T = strQh_T + "<div class='hkjlr'><div class='xsk'>";
            strQh_T = strQh_T + "<div class='hl'>";
            strQh_T = strQh_T + "<ul class='labelzcd'>";
            // A DState of 0 is treated as state 1, so a bare request opens the first state.
            if (CallalorState == "0") { CallalorState = "1"; }
            // With no first-level item selected and Dzl at 0, state 1 is drawn. When it is the
            // current state it is expanded with its model list; in every other case it appears as
            // a single collapsed link.
            if (strYjId == "0" && tu_Version.Equals("0"))
            {
                string Callalor08 = CallalorState;
                int Callalor09 = 1;
                if (Callalor08 == Callalor09.ToString())
                {
                    strQh_T = strQh_T + "<li class='yj'>";
                    strQh_T = strQh_T + "<a href='" + param + "&DState=1' class='axz'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminState), AldaRaFun.AldaRaGetNum(CallalorState)) + "</a>";
                    strQh_T = strQh_T + "</li>";
                    // One child link is added per AldaRaAdminModel value. The one equal to Dmk
                    // gets class axz; for example Dmk=2 highlights the value 2 entry.
                    foreach (int Callalor11 in Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminModel)))
                    {
                        strQh_T = strQh_T + "<li class='ej'>";
                        if (wangzimk.Trim() == Callalor11.ToString())
                        {
                            strQh_T = strQh_T + "<a href='" + param + "&DState=" + CallalorState + "&Dmk=" + Callalor11.ToString();
                            strQh_T = strQh_T + "' class='axz'>|_" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminModel), Callalor11);
                            strQh_T = strQh_T + "</a>";
                        }
                        else
                        {
                            strQh_T = strQh_T + "<a href='" + param + "&DState=" + CallalorState + "&Dmk=" + Callalor11.ToString();
                            strQh_T = strQh_T + "'>|_" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminModel), Callalor11);
                            strQh_T = strQh_T + "</a>";
                        }
                        strQh_T = strQh_T + "</li>";
                    }
                }
                else
                {
                    strQh_T = strQh_T + "<li class='yj'>";
                    strQh_T = strQh_T + "<a href='" + param + "&DState=1'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminState), 1) + "</a>";
                    strQh_T = strQh_T + "</li>";
                }
            }
            else
            {
                strQh_T = strQh_T + "<li class='yj'>";
                strQh_T = strQh_T + "<a href='" + param + "&DState=1'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminState), 1) + "</a>";
                strQh_T = strQh_T + "</li>";
            }
            // Top-level menu entries are the CallalorWzlm rows with CallalorLb=0, in CallalorPl
            // order.
            string adminsql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 order by CallalorPl asc";
            using (DataTable dt = AldaRaData.GetDataTable(adminsql))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    CallalorYj = dr["CallalorId"].ToString();
                    strYjMc = dr["CallalorMc"].ToString();
                    // The selected top-level entry is highlighted, followed by its model links and
                    // then its second-level children; unselected entries get a single plain link.
                    if (strYjId == CallalorYj)
                    {
                        strQh_T = strQh_T + "<li class='yj'>";
                        strQh_T = strQh_T + "<a href='" + param + "&Dyj=" + CallalorYj + "' class='axz'>" + strYjMc + "</a>";
                        strQh_T = strQh_T + "</li>";
                        foreach (int Callalor13 in Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminModel)))
                        {
                            strQh_T = strQh_T + "<li class='ej'>";
                            if (wangzimk.Trim() == Callalor13.ToString())
                            {
                                strQh_T = strQh_T + "<a href='" + param + "&Dyj=" + CallalorYj + "&Dmk=" + Callalor13.ToString() + "' class='axz'>|_" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminModel), Callalor13);
                                strQh_T = strQh_T + "</a>";
                            }
                            else
                            {
                                strQh_T = strQh_T + "<a href='" + param + "&Dyj=" + CallalorYj + "&Dmk=" + Callalor13.ToString() + "'>|_" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminModel), Callalor13);
                                strQh_T = strQh_T + "</a>";
                            }
                            strQh_T = strQh_T + "</li>";
                        }

                        // Only visible children (CallalorYn='y') of the selected top-level entry
                        // are listed.
                        string Callalor14 = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=" + strYjId + " and CallalorYn='y' order by CallalorPl asc";
                        using (DataTable dt0 = AldaRaData.GetDataTable(Callalor14))
                        {
                            foreach (DataRow dr0 in dt0.Rows)
                            {
                                CallalorEj = dr0["CallalorId"].ToString();
                                strEjMc = dr0["CallalorMc"].ToString();
                                // The selected second-level entry expands into its third-level
                                // items from CallalorWzlb, where CallalorDlb equals the selected
                                // ID, and the item matching Dsj is highlighted.
                                if (strEjId == CallalorEj)
                                {
                                    strQh_T = strQh_T + "<li class='ej'>";
                                    strQh_T = strQh_T + "<a href='" + param + "&Dyj=" + CallalorYj + "&Dej=" + CallalorEj + "' class='axz'>|_" + strEjMc + "</a>";
                                    strQh_T = strQh_T + "</li>";

                                    string Callalor15 = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlb where CallalorDlb=" + strEjId + " and CallalorYn=1  order by CallalorPl asc";
                                    using (DataTable dt1 = AldaRaData.GetDataTable(Callalor15))
                                    {
                                        foreach (DataRow dr1 in dt1.Rows)
                                        {
                                            CallalorSj = dr1["CallalorId"].ToString();
                                            strSjMc = dr1["CallalorMc"].ToString();
                                            strQh_T = strQh_T + "<li class='sj'>";
                                            if (strSjId == CallalorSj)
                                            {
                                                strQh_T = strQh_T + "<a href='" + param + "&Dyj=" + CallalorYj + "&Dej=" + CallalorEj + "&Dsj=" + CallalorSj + "' class='axz'>|_" + strSjMc + "</a>";
                                            }
                                            else
                                            {
                                                strQh_T = strQh_T + "<a href='" + param + "&Dyj=" + CallalorYj + "&Dej=" + CallalorEj + "&Dsj=" + CallalorSj + "'>|_" + strSjMc + "</a>";
                                            }
                                            strQh_T = strQh_T + "</li>";
                                        }
                                    }
                                    // Skips the plain link below so the expanded entry is not
                                    // listed twice.
                                    continue;
                                }
                                strQh_T = strQh_T + "<li class='ej'>";
                                strQh_T = strQh_T + "<a href='" + param + "&Dyj=" + CallalorYj + "&Dej=" + CallalorEj + "'>|_" + strEjMc + "</a>";
                                strQh_T = strQh_T + "</li>";
                            }
                        }
                        // Likewise, prevents the selected top-level entry from also getting the
                        // plain link at the bottom of the loop.
                        continue;
                    }
                    strQh_T = strQh_T + "<li class='yj'>";
                    strQh_T = strQh_T + "<a href='" + param + "&Dyj=" + CallalorYj + "'>" + strYjMc + "</a>";
                    strQh_T = strQh_T + "</li>";
                }
            }
            // The remaining states follow the tree. State 1 is skipped because it was drawn above,
            // state 2 appears only when "donformemberartic" is on, and the state equal to DState
            // is highlighted.
            foreach (int Callalor17 in Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminState)))
            {
                if (Callalor17 != 1)
                {
                    bool Callalor18 = true;
                    switch (Callalor17)
                    {
                        case 2:
                            if (!HdhDataGet.GetCsYn("donformemberartic")) { Callalor18 = false; }
                            break;
                    }
                    if (Callalor18)
                    {
                        strQh_T = strQh_T + "<li class='yj'>";
                        if (Callalor17.Equals(AldaRaFun.AldaRaGetNum(CallalorState)))
                        {
                            strQh_T = strQh_T + "<a href='" + param + "&DState=" + Callalor17.ToString() + "' class='axz'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminState), Callalor17) + "</a>";
                        }
                        else
                        {
                            strQh_T = strQh_T + "<a href='" + param + "&DState=" + Callalor17.ToString() + "'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.AldaRaAdminState), Callalor17) + "</a>";
                        }
                        strQh_T = strQh_T + "</li>";
                    }
                }
            }
            strQh_T = strQh_T + "</ul>";
            strQh_T = strQh_T + "</div>";
            strQh_T = strQh_T + "<div class='hr'>";
            strQh_T = strQh_T + " <div class='labelzlrk'>";
            // The right panel depends on the same parameters. With no first-level item and Dzt at
            // 0, the state picks the panel: 3 and 2 have their own lists, and anything else shows
            // BeltedorPubModel(strEjId, wangzimk). When Dzt is nonzero the panel stays empty.
            if (strYjId == "0" && tu_IP.Equals("0"))
            {
                // Callalor01 is reused here to hold the numeric state, no longer the Dyj value.
                Callalor01 = AldaRaFun.AldaRaGetNum(CallalorState);
                switch (Callalor01)
                {
                    case 3:      //专题栏目。
                        strQh_T = strQh_T + CallalorLabel.BeltedorPubSpecialList();
                        break;

                    case 2:      //会员。
                        strQh_T = strQh_T + CallalorLabel.BeltedorPubMember();
                        break;

                    default:
                        strQh_T = strQh_T + CallalorLabel.BeltedorPubModel(strEjId, wangzimk);
                        break;
                }
            }
            else
            {
                if (tu_IP.Equals("0"))
                {
                    // For example, Dyj=5, Dej=0, Dmk=2 gives BeltedorPubModel("5","2"), and Dyj=5,
                    // Dej=0, Dmk=0 gives TyLabelYj. With Dej set, Dyj=5, Dej=8, Dsj=0 gives
                    // TyLabelEj followed by TyLabelModel("5","8","0").
                    if (strEjId == "0")
                    {
                        if (wangzimk != "0")
                        {
                            strQh_T = strQh_T + CallalorLabel.BeltedorPubModel(strYjId, wangzimk);
                        }
                        else
                        {
                            strQh_T = strQh_T + CallalorLabel.TyLabelYj();
                        }
                    }
                    else
                    {
                        if (strSjId == "0")
                        {
                            strQh_T = strQh_T + CallalorLabel.TyLabelEj();
                        }
                        else
                        {
                            strQh_T = strQh_T + CallalorLabel.TyLabelSj();
                        }
                        strQh_T = strQh_T + CallalorLabel.TyLabelModel(strYjId, strEjId, strSjId);
                    }
                }
            }
            strQh_T = strQh_T + " </div>";
            strQh_T = strQh_T + "</div>";
            strQh_T = strQh_T + "</div></div>";
            return strQh_T;
        }

        /// <summary>
        /// Builds a select named CallalorZlb listing the CallalorWzLb sub-categories whose
        /// CallalorDlb equals CallalorAllCs, with the entry equal to CallalorZlb preselected.
        /// CallalorAllCs is concatenated unquoted, so it must be numeric.
        /// </summary>
        public string AldaRaThrMenuSelect(string CallalorZlb, string CallalorAllCs)
        {

            // FunGetAdminQx decides the scope. Below 2, all sub-categories and the "0" option are
            // offered; at 2 or above, only what CallalorGlqx grants to the session admin.
            int Callalor01 = BeltedorGetFun.FunGetAdminQx();
            string sql_xt_glqx = "";
            string adminname = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            BeltedorSetXm Xm = new BeltedorSetXm();
            string strCallalorZlb = "";
            strCallalorZlb += "<select size=\"1\" name=\"CallalorZlb\" style='width:150px;' class=\"xsrk\" >\n";
            if (Callalor01 < 2)
            {
                if (CallalorZlb == "0")
                {
                    strCallalorZlb = strCallalorZlb + "<option value=\"0\" selected >" + Xm.Bxzlm + "</option>\n";

                }
                else
                {
                    strCallalorZlb = strCallalorZlb + "<option value=\"0\">" + Xm.Bxzlm + "</option>\n";
                }
            }
            else
            {
                // A restricted admin gets the "0" option only if CallalorGlqx holds a row for this
                // admin and module with CallalorZlm=0.
                sql_xt_glqx = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + adminname + "' and CallalorMkm=" + CallalorAllCs + " and CallalorZlm=0";
                if (AldaRaData.CountCmd(sql_xt_glqx) > 0)
                {
                    if (CallalorZlb == "0")
                    {
                        strCallalorZlb = strCallalorZlb + "<option value=\"0\" selected >" + Xm.Bxzlm + "</option>\n";
                    }
                    else
                    {
                        strCallalorZlb = strCallalorZlb + "<option value=\"0\">" + Xm.Bxzlm + "</option>\n";
                    }
                }
            }
            // The two branches split on the same level value as above: 1 or lower sees everything,
            // 2 or higher is filtered.
            if (Callalor01 > 1)
            {
                sql_xt_glqx = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorAllCs;
                // The subquery matches any CallalorZlm granted to this admin, and the outer
                // CallalorDlb filter keeps the list to this module.
                sql_xt_glqx = sql_xt_glqx + " and CallalorId in (select CallalorZlm from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + adminname + "')";
            }
            else
            {
                sql_xt_glqx = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorAllCs;
            }
            string CallalorId, CallalorMc;
            using (DataTable dt = AldaRaData.GetDataTable(sql_xt_glqx))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The columns are read by position, so the select lists must keep CallalorId
                    // first and CallalorMc second.
                    CallalorId = dr[0].ToString();
                    CallalorMc = dr[1].ToString();
                    // Only an exact text match with CallalorZlb is preselected. When the admin has
                    // no grant for that ID, nothing is marked and the browser shows the first
                    // option.
                    if (CallalorZlb == CallalorId)
                    {
                        strCallalorZlb = strCallalorZlb + "<option value=\"" + CallalorId + "\" selected >\n" + CallalorMc + "</option>\n";
                    }
                    else
                    {
                        strCallalorZlb = strCallalorZlb + "<option value=\"" + CallalorId + "\">\n" + CallalorMc + "</option>\n";
                    }

                }
                dt.Dispose();
            }
            strCallalorZlb += "</select>\n";
            return strCallalorZlb;
        }


    }
}
