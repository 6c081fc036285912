/*
 * Builds the HTML for member pages as strings: receiving addresses, account balance with top-up,
 * password change and, for the app only, a membership card. The Dn methods serve the web pages and
 * the Sj methods serve the app. Each method reads a type string and then either writes to the
 * database and hands off through FunTsxx, FunHistoryBack or AldaRaToDirection, or appends a form
 * or list to a StringBuilder and returns it. Every query prefixes table names with AllVar.SjkQz(),
 * and several filter on the session user from FunGetSesVal(AllVar.SesMem) or on the member id in
 * HeHysj.CallalorId. The pages work as a round trip: a form posts a hidden CallalorType ("ok",
 * "czok" or "modiok"), and list links carry CallalorType=add, del or def with CallalorDoId, so the
 * next request takes the matching branch.
 */
using System;
using System.Text;
using System.Web;
using System.Data;
using TalraRa;
using TalraRa.PrivaNix;
using FennoNor;
using AldaRaSub;

namespace TorleLor.Model
{
    /// <summary>
    /// 会员前台-控制数据输出
    /// </summary>
    public class FentaToControl
    {
        /// <summary>
        /// 收货地址-web
        /// </summary>

        public static string HdhDnReceiveAddress(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {  
            // Address manager for the web pages. It first writes a two-button bar, then jumps on
            // Hegr.CallalorType to one of five labelled blocks: delete, set default, edit form,
            // save, or list. Each block ends by reaching LoadEnd, so the result is always the
            // button bar followed by whatever that block appended. The write blocks (del, def, ok)
            // append nothing after the bar.
            string ses = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            // Every link and every FunTsxx target starts from adminhref. Sub-actions are added
            // with "&CallalorType=...", which relies on adminhref already carrying a query string.
            string adminhref = Hegr.AdminHref; //调用物理路径
            string donforkenbest = Hegr.CallalorKenbest;//菜单
            string donfortype = Hegr.CallalorType;//类别
            //
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            // donforid is overwritten below with the member id from HeHysj. donfordoid keeps "0"
            // unless the request supplies CallalorDoId, and "0" is the value that LoadAdd and
            // LoadOk treat as a new address.
            string donforid = "0";  string sql; string donfordoid = "0";
            DataTable dt;
            // All field values start as "", so the add form shows empty inputs whenever no stored
            // row is loaded.
            string donforxm = "", donforqy = "", donforlxdz = "", donforsjhm = "", donforlxdh = "", donfordzyj = "", donforyzbm = "", donforyn = "";
            //
            donforid = HeHysj.CallalorId;
            //
            strb.Append("<dl>\n");
            // Only type "add" swaps the CSS classes. For "add", the 增加 button gets xan_blue and 列表
            // gets xan_green. Any other type, including "ok", "del", "def" or an empty value,
            // gives 列表 the blue class.
            switch (donfortype)
            {
                case "add":
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "列表", adminhref, "xan_green", "auto", ""));
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "增加", adminhref + "&CallalorType=add", "xan_blue", "auto", ""));
                    break;
                default:
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "列表", adminhref, "xan_blue", "auto", ""));
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "增加", adminhref + "&CallalorType=add", "xan_green", "auto", ""));
                    break;
            }
            strb.Append("</dl>\n");
            // This second switch routes with goto. Any type not listed, including an empty one,
            // lands on LoadList. The del, def, add and ok blocks each end with an explicit goto.
            // LoadList is last and runs straight into LoadEnd.
            switch (donfortype)
            {
                case "ok":
                    goto LoadOk;
                case "del":
                    goto LoadDel;
                case "def":
                    goto LoadDef;
                case "add":
                    goto LoadAdd;
                default:
                    goto LoadList;
            }
            //删除
        LoadDel:
            donfordoid = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoId"))).ToString();
            // The delete matches on both the address id and CallalorUid, so the only rows it can
            // remove are ones whose owner column equals the current member id.
            sql = "delete from " + AllVar.SjkQz() + "CallalorShdz Where CallalorId=" + donfordoid + " And CallalorUid=" + donforid;
            AldaRaData.ExecuteCmd(sql);
            // After the delete, FunTsxx gets the message and adminhref as its target. The method
            // then returns only the button bar.
            AldaRaFun.FunTsxx("操作成功！", adminhref);
            goto LoadEnd;
            //默认
        LoadDef:
            donfordoid = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoId"))).ToString();
            //
            sql = "update " + AllVar.SjkQz() + "CallalorShdz Set CallalorYn='n' Where CallalorUid=" + donforid;
            // Setting a default takes two steps, and their order matters. First every address of
            // the member is set to 'n', then the chosen one is set to 'y'. Example: rows 4 (y) and
            // 7 (n), def on 7. After step one both rows are n; after step two only row 7 is y. Run
            // in the reverse order, the clear would also wipe the new default.
            AldaRaData.ExecuteCmd(sql);
            //
            sql = "update " + AllVar.SjkQz() + "CallalorShdz Set CallalorYn='y' Where CallalorId=" + donfordoid + " And CallalorUid=" + donforid;
            // This update also requires the member id. If donfordoid names another member's row,
            // nothing matches, and the member is left with no default after the clear above.
            AldaRaData.ExecuteCmd(sql);
            AldaRaFun.FunTsxx("操作成功！", adminhref);
            goto LoadEnd;
            //增加修改
        LoadAdd:
            donfordoid = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoId"))).ToString();
            //
            if (donfordoid != "0")
            {
                // An existing address is loaded only when the id is non-zero and the row belongs
                // to this member. The columns are read by position 0 to 7, so the select list must
                // stay in step with the assignments below.
                sql = "select CallalorXm,CallalorQy,CallalorLxdz,CallalorSjhm,CallalorLxdh,CallalorDzyj,CallalorYzbm,CallalorYn From " + AllVar.SjkQz() + "CallalorShdz Where CallalorId=" + donfordoid + " And CallalorUid=" + donforid;
                dt = AldaRaData.GetDataTable(sql);
                using (dt)
                {
                    // When no row matches, the fields stay "", so the form appears blank but still
                    // carries the requested id in its hidden CallalorDoId.
                    if (dt.Rows.Count > 0)
                    {
                        donforxm = dt.Rows[0][0].ToString();
                        donforqy = dt.Rows[0][1].ToString();
                        donforlxdz = dt.Rows[0][2].ToString();
                        donforsjhm = dt.Rows[0][3].ToString();
                        donforlxdh = dt.Rows[0][4].ToString();
                        donfordzyj = dt.Rows[0][5].ToString();
                        donforyzbm = dt.Rows[0][6].ToString();
                        donforyn = dt.Rows[0][7].ToString();
                    }
                    dt.Dispose();
                }
            }
            //
            strb.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
            strb.Append("<dl>\n<dt>\n");
            strb.Append("<em>*</em>\n姓名：\n");
            strb.Append("</dt>\n<dd>\n");
            // The maxlength values here (50, 20, 20, 100, 7, 100) match the lengths the save block
            // passes to AldaRaRequestSubStr.
            strb.Append("<div><input type=\"text\" name=\"CallalorXm\" value=\"" + donforxm + "\" class=\"srk\" maxlength=\"50\"><div>\n");
            strb.Append("</dd>\n</dl>\n");
            strb.Append("<dl>\n<dt>\n");
            strb.Append("<em>*</em>\n手机号码：\n");
            strb.Append("</dt>\n<dd>\n<div>\n");
            strb.Append("<input type=\"text\" name=\"CallalorSjhm\" value=\"" + donforsjhm + "\" class=\"srk\" maxlength=\"20\">\n");
            strb.Append("<div></dd>\n</dl>\n");
            strb.Append("<dl>\n<dt>\n");
            strb.Append("<em>*</em>\n电话：\n");
            strb.Append("</dt>\n<dd>\n<div>\n");
            strb.Append("<input type=\"text\" name=\"CallalorLxdh\" value=\"" + donforlxdh + "\" class=\"srk\" maxlength=\"20\">\n");
            strb.Append("<div></dd>\n</dl>\n");
            // Region choices come from CallalorXtsz rows whose CallalorLb equals the set id looked
            // up for AllVar.HdhMemberQyMc. Only enabled ('y') rows are used, ordered by
            // CallalorPl. If there are no such rows, the whole region field is left out of the
            // form.
            sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + BeltedorDataProcess.GetCallalorSetId(AllVar.HdhMemberQyMc) + " And CallalorYn='y' Order By CallalorPl Asc";
            using (dt = AldaRaData.GetDataTable(sql))
            {
                if (dt.Rows.Count > 0)
                {
                    strb.Append("<dl>\n<dt>\n");
                    strb.Append("<em>*</em>\n地区：\n");
                    strb.Append("</dt>\n<dd>\n<div>\n");
                    strb.Append("<select name=\"CallalorQy\" size=\"1\">\n");
                    foreach (DataRow dr in dt.Rows)
                    {
                        string val = dr["CallalorMc"].ToString();
                        // A region is preselected only by an exact match on its stored name. If
                        // the stored name is not in the current list, nothing gets the selected
                        // attribute.
                        if (donforqy == val)
                        {
                            strb.Append("<option value=\"" + val + "\" selected>\n" + val + "</option>\n");
                        }
                        else
                        {
                            strb.Append("<option value=\"" + val + "\">\n" + val + "</option>\n");
                        }
                    }
                    dt.Dispose();
                    strb.Append("</select>\n");
                    strb.Append("<div></dd>\n</dl>\n");
                }
            }
            strb.Append("<dl>\n<dt>\n");
            strb.Append("<em>*</em>\n地址：\n");
            strb.Append("</dt>\n<dd>\n<div>\n");
            // The option values are the region names, so the saved CallalorQy is a name, not an
            // id.
            strb.Append("<input type=\"text\" name=\"CallalorLxdz\" value=\"" + donforlxdz + "\" class=\"srk\" maxlength=\"100\">\n");
            strb.Append("<div></dd>\n</dl>\n");
            strb.Append("<dl>\n<dt>\n");
            strb.Append("<em>*</em>\n邮政编码：\n");
            strb.Append("</dt>\n<dd>\n<div>\n");
            strb.Append("<input type=\"text\" name=\"CallalorYzbm\" value=\"" + donforyzbm + "\" class=\"srk\" maxlength=\"7\">\n");
            strb.Append("<div></dd>\n</dl>\n");
            strb.Append("<dl>\n");
            strb.Append("<dt>\n");
            strb.Append("<em>*</em>\nEmail：\n");
            strb.Append("</dt>\n");
            strb.Append("<dd>\n");
            strb.Append("<div><input type=\"text\" name=\"CallalorDzyj\" value=\"" + donfordzyj + "\" class=\"srk\" maxlength=\"100\"><div>\n");
            strb.Append("</dd>\n");
            strb.Append("</dl>\n");
            strb.Append("<dl>\n<dt>\n");
            strb.Append("<em>*</em>\n默认：\n");
            strb.Append("</dt>\n<dd>\n<div>\n");
            strb.Append("<select name=\"CallalorYn\" size=\"1\">\n");
            // Only a stored "y" preselects 是. A new address (donforyn is "") and any other stored
            // value show 否 as selected.
            if (donforyn == "y")
            {
                strb.Append("<option value=\"y\" selected>\n是</option>\n");
                strb.Append("<option value=\"n\">\n否</option>\n");
            }
            else
            {
                strb.Append("<option value=\"y\">\n是</option>\n");
                strb.Append("<option value=\"n\" selected>\n否</option>\n");
            }
            strb.Append("</select>\n");
            strb.Append("<div></dd>\n</dl>\n");
            //end
            strb.Append("<div align=\"center\"><input type=\"submit\" value=\"修改\" class=\"tjk_orange\" ></div>\n");
            // CallalorKenbest keeps the current menu across the post. CallalorType "ok" and
            // CallalorDoId together decide between insert ("0") and update.
            strb.Append(HdhStruct.BtnSubHide("CallalorKenbest", donforkenbest));
            strb.Append(HdhStruct.BtnSubHide("CallalorType", "ok"));
            strb.Append(HdhStruct.BtnSubHide("CallalorDoId", donfordoid));
            strb.Append("</form>\n");
            goto LoadEnd;
            //
        LoadOk:
            donfordoid = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoId"))).ToString();
            // Each posted field is cut to the same length as its input maxlength. CallalorYn is
            // cut to one character, so only a leading "y" counts as a default below.
            donforxm = AldaRaFun.AldaRaRequestSubStr("CallalorXm", 50);
            donforqy = AldaRaFun.AldaRaRequestSubStr("CallalorQy", 50);
            donforlxdz = AldaRaFun.AldaRaRequestSubStr("CallalorLxdz", 100);
            donforsjhm = AldaRaFun.AldaRaRequestSubStr("CallalorSjhm", 20);
            donforlxdh = AldaRaFun.AldaRaRequestSubStr("CallalorLxdh", 20);
            donfordzyj = AldaRaFun.AldaRaRequestSubStr("CallalorDzyj", 100);
            donforyzbm = AldaRaFun.AldaRaRequestSubStr("CallalorYzbm", 7);
            donforyn = AldaRaFun.AldaRaRequestSubStr("CallalorYn", 1);
            //
            if (donforyn == "y")
            {
                // When the saved address is marked default, the member's other addresses are
                // cleared first. The row written next is then the member's only 'y' row.
                sql = "update " + AllVar.SjkQz() + "CallalorShdz set CallalorYn='n' Where CallalorUid=" + donforid;
                AldaRaData.ExecuteCmd(sql);
            }
            //
            if (donfordoid == "0")
            {
                // New address: the member id goes in as the last parameter, @p8, so the row is
                // owned by the current member.
                sql = "insert into " + AllVar.SjkQz() + "CallalorShdz" +
                    "(CallalorXm,CallalorQy,CallalorLxdz,CallalorSjhm,CallalorLxdh,CallalorDzyj,CallalorYzbm,CallalorYn,CallalorUid) " +
                    "values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)";
            }
            else
            {
                // Existing address: the id is written into the SQL text, and the owner check is
                // bound as @p8. Only a row owned by the current member is updated.
                sql = "update " + AllVar.SjkQz() + "CallalorShdz set CallalorXm=@p0,CallalorQy=@p1,CallalorLxdz=@p2,CallalorSjhm=@p3,CallalorLxdh=@p4,CallalorDzyj=@p5,CallalorYzbm=@p6,CallalorYn=@p7 Where CallalorId=" + donfordoid + " And CallalorUid=@p8";
            }
            // The values bind to @p0 through @p8 by position: name, region, address, mobile,
            // phone, email, postcode, default flag, member id. Adding or moving a column means
            // changing both SQL strings and this argument order together.
            AldaRaData.ExecuteCmd(sql, donforxm, donforqy, donforlxdz, donforsjhm, donforlxdh, donfordzyj, donforyzbm, donforyn, donforid);
            AldaRaFun.FunTsxx("操作成功！", adminhref);
            goto LoadEnd;
        //列表
        LoadList:
            sql = "select CallalorXm,CallalorQy,CallalorLxdz,CallalorSjhm,CallalorLxdh,CallalorDzyj,CallalorYzbm,CallalorYn,CallalorId From " + AllVar.SjkQz() + "CallalorShdz Where CallalorUid=" + donforid;
            // The list view writes a seven-column table: a blank first cell, five data columns and
            // an action column.
            strb.Append("<table class=\"tablelb\" cellpadding=\"5\" cellspacing=\"0\" >\n");
            strb.Append("<tr class=\"bt\"><td width=\"20\"></td>\n");
            strb.Append("<td width=\"100\">\n姓名</td>\n");
            strb.Append("<td width=\"160\">\n地区/地址</td>\n");
            strb.Append("<td width=\"160\">\n手机号码</td>\n");
            strb.Append("<td width=\"100\">Email</td>\n");
            strb.Append("<td width=\"100\">\n邮政编码</td>\n");
            strb.Append("<td width=\"160\"></td>\n");
            strb.Append("</tr>\n");
            dt = AldaRaData.GetDataTable(sql);
            // Each row reuses the donfor variables. The columns are read by position, with the
            // address id last (index 8) for building the action links.
            foreach (DataRow dr in dt.Rows)
            {
                donforxm = dr[0].ToString();
                donforqy = dr[1].ToString();
                donforlxdz = dr[2].ToString();
                donforsjhm = dr[3].ToString();
                donforlxdh = dr[4].ToString();
                donfordzyj = dr[5].ToString();
                donforyzbm = dr[6].ToString();
                donforyn = dr[7].ToString();
                donfordoid = dr[8].ToString();
                //
                strb.Append("<tr><td></td>\n");
                strb.Append("<td align='center'>\n");
                strb.Append(donforxm);
                // The red 【默认】 tag is added only to the address whose CallalorYn is "y".
                if (donforyn == "y")
                {
                    strb.Append("<span class='red'>【默认】</span>\n");
                }
                strb.Append("</td>\n");
                // Region and address share one cell, joined by "-". Mobile and phone share the
                // next cell on two lines.
                strb.Append("<td align='center'>\n" + donforqy + "-" + donforlxdz + "</td>\n");
                strb.Append("<td align='center'>\n" + donforsjhm + "<br>\n" + donforlxdh + "</td>\n");
                strb.Append("<td align='center'>\n" + donfordzyj + "</td>\n");
                strb.Append("<td align='center'>\n" + donforyzbm + "</td>\n");
                strb.Append("<td align='center'>\n");
                // The edit link reuses type "add" and passes the row id, so LoadAdd loads this row
                // into the form.
                strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "修改", adminhref + "&CallalorType=add&CallalorDoId=" + donfordoid, "", "auto", ""));
                // The class argument contains a closing quote followed by an onclick that calls
                // checkclick. When the helper writes this argument inside a quoted attribute, the
                // link gets a confirmation step.
                strb.Append(AllVar.DVarSpace + HdhStruct.FunAnBackHrefCss(Gh, "删除", adminhref + "&CallalorType=del&CallalorDoId=" + donfordoid, " \" onclick=\"checkclick('删除?'); ", "auto", ""));
                // The set-default link appears only on rows marked "n". A row with any other value
                // gets neither the tag nor this link.
                if (donforyn == "n")
                {
                    strb.Append(AllVar.DVarSpace + HdhStruct.FunAnBackHrefCss(Gh, "默认", adminhref + "&CallalorType=def&CallalorDoId=" + donfordoid, " \" onclick=\"checkclick('默认?'); ", "auto", ""));
                }
                strb.Append("</td>\n");
                strb.Append("<tr>\n");
            }
            // After the data rows comes one empty trailing row that closes the table body.
            strb.Append("<tr><td></td><td colspan=\"5\">\n");
            strb.Append("</td><td></td><tr>\n");
            strb.Append("</table>\n");
        // Common exit for all five blocks. It returns the button bar plus whatever the chosen
        // block appended.
        LoadEnd:
            return strb.ToString();
        }

        /// <summary>
        /// 账户余额-web
        /// </summary>

        public static string HdhDnBalance(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj) {
            // Balance page for the web. Type "czok" creates a top-up order and redirects to it.
            // Any other type shows the balance and, when enabled, a top-up form.
            string adminhref = Hegr.AdminHref;//调用物理路径
            string ses = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            string donforkenbest = Hegr.CallalorKenbest;//菜单
            string donfortype = Hegr.CallalorType;//类别
            //
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            //
            string donforid = "0";
            string ddh; string sql;
            //
            donforid = HeHysj.CallalorId;
            //
            strb.Append("<dl>\n");
            // Type "lst" only swaps which tab gets the blue class. The switch below has no "lst"
            // case, so that type still renders the balance view.
            switch (donfortype)
            {
                case "lst":
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "账户余额", adminhref, "xan_green", "auto", "") + "\n");
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "充值记录", adminhref + "&CallalorType=lst", "xan_blue", "auto", "") + "\n");
                    break;
                default:
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "账户余额", adminhref, "xan_blue", "auto", "") + "\n");
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "充值记录", adminhref + "&CallalorType=lst", "xan_green", "auto", "") + "\n");
                    break;
            }
            strb.Append("</dl>");
            switch (donfortype)
            {
                case "czok":
                    goto LoadCzok;
                default:
                    goto LoadList;
            }
            //充值
        LoadCzok:
            ddh = AldaRaFun.AldaRaGetDateToString(5, 1);
            //
            sql = "select Count(CallalorDdh) From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + ddh + "'";
            // The order number comes from AldaRaGetDateToString(5, 1) and is redrawn for as long
            // as CallalorDdgl already holds a row with that number. The loop ends only when an
            // unused number turns up.
            while (AldaRaData.CountCmd(sql) > 0)
            {
                ddh = AldaRaFun.AldaRaGetDateToString(5, 1);
                sql = "select Count(CallalorDdh) From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + ddh + "'";
            }
            // The amount is converted to a number and back to text, and the text "0" is taken as a
            // rejected amount. Example: a posted "0" gives float 0, which prints as "0" and hits
            // FunHistoryBack.
            string donforcze = (AldaRaFun.FunGetFloat(AldaRaFun.AldaRaRequest("CallalorCzje"))).ToString();
            if (donforcze == "0")
            {
                AldaRaFun.FunHistoryBack("仅限数字！");
            }
            // The new order row stores the number, the amount, status 1, the member id, type '3'
            // and the tag 'zxcz'.
            sql = "insert into " + AllVar.SjkQz() + "CallalorDdGl" +
                "(CallalorDdh,CallalorDdje,CallalorDdzt,CallalorUid,CallalorDdlx,CallalorSsbk) " +
                "values('" + ddh + "'," + donforcze + ",1," + donforid + ",'3','zxcz')";
            AldaRaData.ExecuteCmd(sql);
            // Redirects to the order page with CallalorKenbest=ddgl, type list and the new order
            // number in a relative query string.
            AldaRaFun.AldaRaToDirection("?CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + ddh);
            goto LoadEnd;
            //列表
        LoadList:
            sql = "select CallalorZhje from " + AllVar.SjkQz() + "CallalorHysj  where CallalorYh='" + ses + "' And CallalorWxUser='" + AllVar.WxUser + "'";
            // The balance is read from the member row that matches both the session user and
            // AllVar.WxUser.
            string donforzhje = AldaRaData.GetFieldValue(sql, "CallalorZhje");
            // The form's hidden CallalorType "czok" is what sends the next request into LoadCzok.
            strb.Append("<form action=\"?Action=ok\" method=\"post\">");
            strb.Append("<dl>\n");
            strb.Append("<dt><b>账户余额：</b></dt>\n");
            strb.Append("<dd>" + donforzhje + "  元</dd>\n");
            strb.Append("</dl>\n");
            // Without this flag the page shows only the balance, with no amount input and no
            // submit button.
            if (Gh._boolDonforonlinepay)//前台是否允许在线充值
            {
                strb.Append("<dl>\n");
                strb.Append("<dt><b>充值金额：</b></dt>\n");
                strb.Append("<dd>\n");
                // In the browser, onChange resets any non-numeric entry to '0'. Example: "12a"
                // becomes "0", which the server then rejects as zero.
                strb.Append("<input type=\"text\" name=\"CallalorCzje\" value=\"0\" onChange=\"if (isNaN(this.value)){this.value='0';}\" style='width:50px;' /> 元\n");
                strb.Append("</dd>\n");
                strb.Append("</dl>\n");
                strb.Append("<dl>\n");
                strb.Append("<dt>" + HdhStruct.BtnSubList("tjk", "账户充值", "submit", "tjk_blue", "") + "</dt>\n");
                strb.Append(HdhStruct.BtnSubHide("CallalorKenbest", donforkenbest) + "\n");
                strb.Append(HdhStruct.BtnSubHide("CallalorType", "czok") + "\n");
                strb.Append("</dl>");
            }
            strb.Append("</form>");
        // LoadCzok jumps here; LoadList reaches it by running straight on.
        LoadEnd://
            return strb.ToString();
        }

        /// <summary>
        /// 密码修改-web
        /// </summary>

        public static string HdhDnPassword(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj) {
            // Password change for the web. Type "modiok" checks the old password and writes the
            // new one. Any other type renders the form.
            string ses = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            string donforkenbest = Hegr.CallalorKenbest;//菜单
            string donfortype = Hegr.CallalorType;//类别
            string donforhref = Hegr.CallalorHref;//跳转链接
            //
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            //
            switch (donfortype)
            {
                case "modiok":
                    string donforjmm;//账户原密码
                    string donforxmm;//账户新密码
                    string donforqrmm;//确认新密码
                    string sql;//SQL命令
                    //
                    donforjmm = AldaRaFun.AldaRaGetMd5(AldaRaFun.AldaRaRequest("CallalorJmm"));
                    donforxmm = AldaRaFun.AldaRaGetMd5(AldaRaFun.AldaRaRequest("CallalorXmm"));
                    // The length rule is checked on the raw new password. Example: "abc12" (5
                    // characters) is refused, and "abc123" (6) passes.
                    if (AldaRaFun.AldaRaRequest("CallalorXmm").Length < 6)
                    {
                        AldaRaFun.FunHistoryBack("用户名长度为5-20位字母、数字或下划线组合，首字符必须为字母！");
                    }
                    donforqrmm = AldaRaFun.AldaRaGetMd5(AldaRaFun.AldaRaRequest("CallalorQrmm"));
                    // The old password counts as correct when at least one member row has the
                    // session user and the old hash.
                    sql = "select count(CallalorYh) From " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + ses + "' And CallalorMm='" + donforjmm + "'";
                    // The change is refused either when the old password fails to match or when
                    // the new and confirm hashes differ.
                    if (AldaRaData.CountCmd(sql) < 1 || donforxmm != donforqrmm)
                    {
                        AldaRaFun.FunHistoryBack("失败！");
                    }
                    // The stored value is the MD5 hash of the new password, keyed on the session
                    // user.
                    sql = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorMm='" + donforxmm + "' Where CallalorYh='" + ses + "'";
                    AldaRaData.ExecuteCmd(sql);
                    // On success the target is Hegr.CallalorHref. The builder is still empty in
                    // this branch, so the method returns "".
                    AldaRaFun.FunTsxx("操作成功！",
                    donforhref);
                    break;
                default:
                    strb.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
                    strb.Append("<dl>\n<dt>\n");
                    strb.Append("<em>*</em>\n帐    号：\n");
                    strb.Append("</dt>\n<dd>\n");
                    // The account box is disabled and has no name, so it only displays the session
                    // user and is never posted.
                    strb.Append("<div><input type=\"text\" value=\"" + ses + "\" class=\"srk\"disabled><div>\n");
                    strb.Append("</dd>\n</dl>\n");
                    strb.Append("<dl>\n");
                    strb.Append("<dt>\n");
                    strb.Append("<em>*</em>\n旧密码：\n");
                    strb.Append("</dt>\n");
                    strb.Append("<dd>\n");
                    strb.Append("<div><input type=\"password\" name=\"CallalorJmm\" value=\"\" class=\"srk\" ><div>\n");
                    strb.Append("</dd>\n");
                    strb.Append("</dl>\n");
                    strb.Append("<dl>\n");
                    strb.Append("<dt>\n");
                    strb.Append("<em>*</em>\n密    码：\n");
                    strb.Append("</dt>\n");
                    strb.Append("<dd>\n");
                    strb.Append("<div><input type=\"password\" name=\"CallalorXmm\" value=\"\" class=\"srk\" ><div>\n");
                    strb.Append("</dd>\n");
                    strb.Append("</dl>\n");
                    strb.Append("<dl>\n");
                    strb.Append("<dt>\n");
                    strb.Append("<em>*</em>\n确认密码：\n");
                    strb.Append("</dt>\n");
                    strb.Append("<dd>\n");
                    strb.Append("<div><input type=\"password\" name=\"CallalorQrmm\" value=\"\" class=\"srk\" ><div>\n");
                    strb.Append("</dd>\n");
                    strb.Append("</dl>\n");
                    strb.Append("<div align=\"center\"><input type=\"submit\" value=\"修改\" class=\"tjk_orange\" ></div>\n");
                    strb.Append(HdhStruct.BtnSubHide("CallalorKenbest", donforkenbest));
                    // The hidden CallalorType "modiok" routes the submitted form into the update
                    // branch.
                    strb.Append(HdhStruct.BtnSubHide("CallalorType", "modiok"));
                    strb.Append("</form>\n");
                    break;
            }
            // Returns the form for the default branch, or an empty string after an update.
            return strb.ToString();
        }

        /// <summary>
        /// 收货地址-APP
        /// </summary>

        public static string HdhSjReceiveAddress(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
            // App version of the address manager. It reads the type straight from the request,
            // keeps only name, mobile, region, address and the default flag, and points every link
            // and redirect at h5url.
            string ses = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            TorleLor.Share.FentaToPublic fentato = new TorleLor.Share.FentaToPublic();
            //
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            //
            string donforid = "0"; string sql; string h5str; string donfordoid = "0";
            h5str = AldaRaFun.AldaRaRequest("CallalorType");
            // h5url is the app's default URL plus the current menu. Sub-actions are added to it
            // with "&CallalorType=...".
            string h5url = fentato.BeltedorSjDefaultUrl() + "&CallalorKenbest=" + Hegr.CallalorKenbest;
            DataTable dt;
            string donforxm = "", donforqy = "", donforlxdz = "", donforsjhm = "", donforyn = "";
            //
            donforid = HeHysj.CallalorId;
            //
            switch (h5str)
            {
                // The same five-way goto dispatch as the web version. Anything unrecognised shows
                // the list.
                case "ok":
                    goto HTML5ok;
                case "del":
                    goto HTML5del;
                case "def":
                    goto HTML5def;
                case "add":
                    goto HTML5add;
                default:
                    goto HTML5list;
            }
            //删除
        HTML5del:
            donfordoid = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoId"))).ToString();
            // The delete is limited to rows whose CallalorUid equals the member id.
            sql = "delete from " + AllVar.SjkQz() + "CallalorShdz Where CallalorId=" + donfordoid + " And CallalorUid=" + donforid;
            AldaRaData.ExecuteCmd(sql);
            AldaRaFun.FunTsxx("操作成功！", h5url);
            goto HTML5End;
            //设为默认
        HTML5def:
            donfordoid = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoId"))).ToString();
            //
            sql = "update " + AllVar.SjkQz() + "CallalorShdz Set CallalorYn='n' Where CallalorUid=" + donforid;
            // Same two-step default switch: clear every row of the member, then mark the chosen
            // one.
            AldaRaData.ExecuteCmd(sql);
            //
            sql = "update " + AllVar.SjkQz() + "CallalorShdz Set CallalorYn='y' Where CallalorId=" + donfordoid + " And CallalorUid=" + donforid;
            AldaRaData.ExecuteCmd(sql);
            AldaRaFun.FunTsxx("操作成功！", h5url);
            goto HTML5End;
        //增加修改
        HTML5add:
            donfordoid = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoId"))).ToString();
            //
            if (donfordoid != "0")
            {
                // Only five columns are loaded, read by position 0 to 4, and only for a row the
                // member owns.
                sql = "select CallalorXm,CallalorQy,CallalorLxdz,CallalorSjhm,CallalorYn From " + AllVar.SjkQz() + "CallalorShdz Where CallalorId=" + donfordoid + " And CallalorUid=" + donforid;
                using (dt = AldaRaData.GetDataTable(sql))
                {
                    if (dt.Rows.Count > 0)
                    {
                        donforxm = dt.Rows[0][0].ToString();
                        donforqy = dt.Rows[0][1].ToString();
                        donforlxdz = dt.Rows[0][2].ToString();
                        donforsjhm = dt.Rows[0][3].ToString();
                        donforyn = dt.Rows[0][4].ToString();
                    }
                    dt.Dispose();
                }
            }
            // The edit form lives at HTML5added, after the save block, so this jump skips the save
            // code.
            goto HTML5added;
            //修改保存
        HTML5ok:
            donfordoid = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoId"))).ToString();
            // Field lengths are capped here to match the form's maxlength values.
            donforxm = AldaRaFun.AldaRaRequestSubStr("CallalorXm", 50);
            donforqy = AldaRaFun.AldaRaRequestSubStr("CallalorQy", 50);
            donforlxdz = AldaRaFun.AldaRaRequestSubStr("CallalorLxdz", 100);
            donforsjhm = AldaRaFun.AldaRaRequestSubStr("CallalorSjhm", 20);
            donforyn = AldaRaFun.AldaRaRequestSubStr("CallalorYn", 1);
            //
            if (donforyn == "y")
            {
                // A new default first clears the member's other defaults, so the saved row ends up
                // as the only 'y'.
                sql = "update " + AllVar.SjkQz() + "CallalorShdz set CallalorYn='n' Where CallalorUid=" + donforid;
                AldaRaData.ExecuteCmd(sql);
            }
            //
            if (donfordoid == "0")
            {
                // Six parameters, with the member id last as @p5, mirroring the six-argument call
                // below.
                sql = "insert into " + AllVar.SjkQz() + "CallalorShdz" +
                    "(CallalorXm,CallalorQy,CallalorLxdz,CallalorSjhm,CallalorYn,CallalorUid) " +
                    "values(@p0,@p1,@p2,@p3,@p4,@p5)";
            }
            else
            {
                // The update binds the owner check to @p5, so it can change only the member's own
                // row.
                sql = "update " + AllVar.SjkQz() + "CallalorShdz set CallalorXm=@p0,CallalorQy=@p1,CallalorLxdz=@p2,CallalorSjhm=@p3,CallalorYn=@p4 Where CallalorId=" + donfordoid + " And CallalorUid=@p5";
            }
            // The values bind to @p0 through @p5 by position: name, mobile, region, address,
            // default flag, member id. This order must match both SQL strings.
            AldaRaData.ExecuteCmd(sql, donforxm, donforqy, donforlxdz, donforsjhm, donforyn, donforid);
            AldaRaFun.FunTsxx("操作成功！", h5url);
            goto HTML5End;
        //修改输入
        HTML5added:
            strb.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
            strb.Append("<dl>\n<dt>\n");
            strb.Append("<em>*</em>\n姓名：\n");
            strb.Append("</dt>\n<dd>\n");
            strb.Append("<div><input type=\"text\" name=\"CallalorXm\" value=\"" + donforxm + "\" class=\"srk\" maxlength=\"50\"><div>\n");
            strb.Append("</dd>\n</dl>\n");
            strb.Append("<dl>\n<dt>\n");
            strb.Append("<em>*</em>\n手机号码：\n");
            strb.Append("</dt>\n<dd>\n<div>\n");
            strb.Append("<input type=\"text\" name=\"CallalorSjhm\" value=\"" + donforsjhm + "\" class=\"srk\" maxlength=\"20\">\n");
            strb.Append("<div></dd>\n</dl>\n");
            // The region list uses the same lookup as the web form and is left out when no enabled
            // regions exist.
            sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + BeltedorDataProcess.GetCallalorSetId(AllVar.HdhMemberQyMc) + " And CallalorYn='y' Order By CallalorPl Asc";
            using (dt = AldaRaData.GetDataTable(sql))
            {
                if (dt.Rows.Count > 0)
                {
                    strb.Append("<dl>\n<dt>\n");
                    strb.Append("<em>*</em>\n地区：\n");
                    strb.Append("</dt>\n<dd>\n<div>\n");
                    strb.Append("<select name=\"CallalorQy\" size=\"1\">\n");
                    foreach (DataRow dr in dt.Rows)
                    {
                        string val = dr["CallalorMc"].ToString();
                        if (donforqy == val)
                        {
                            strb.Append("<option value=\"" + val + "\" selected>\n" + val + "</option>\n");
                        }
                        else
                        {
                            strb.Append("<option value=\"" + val + "\">\n" + val + "</option>\n");
                        }
                    }
                    strb.Append("</select>\n");
                    strb.Append("<div></dd>\n</dl>\n");
                }
                dt.Dispose();
            }
            strb.Append("<dl>\n<dt>\n");
            strb.Append("<em>*</em>\n地址：\n");
            strb.Append("</dt>\n<dd>\n<div>\n");
            strb.Append("<input type=\"text\" name=\"CallalorLxdz\" value=\"" + donforlxdz + "\" class=\"srk\" maxlength=\"100\">\n");
            strb.Append("<div></dd>\n</dl>\n");
            strb.Append("<dl>\n<dt>\n");
            strb.Append("<em>*</em>\n默认：\n");
            strb.Append("</dt>\n<dd>\n<div>\n");
            strb.Append("<select name=\"CallalorYn\" size=\"1\">\n");
            // A new address shows 否 preselected; only a stored "y" preselects 是.
            if (donforyn == "y")
            {
                strb.Append("<option value=\"y\" selected>\n是</option>\n");
                strb.Append("<option value=\"n\">\n否</option>\n");
            }
            else
            {
                strb.Append("<option value=\"y\">\n是</option>\n");
                strb.Append("<option value=\"n\" selected>\n否</option>\n");
            }
            strb.Append("</select>\n");
            strb.Append("<div></dd>\n</dl>\n");
            //end
            strb.Append("<div align=\"center\"><input type=\"submit\" value=\"修改\" class=\"tjk_orange\" ></div>\n");
            // Besides the menu, type and id fields, memhideinput adds the app's own hidden inputs
            // built from Hegr.
            strb.Append(HdhStruct.BtnSubHide("CallalorKenbest", Hegr.CallalorKenbest));
            strb.Append(HdhStruct.BtnSubHide("CallalorType", "ok"));
            strb.Append(HdhStruct.BtnSubHide("CallalorDoId", donfordoid));
            strb.Append(fentato.memhideinput(Hegr));
            strb.Append("</form>\n");
            goto HTML5End;
            //列表
        HTML5list:
            strb.Append("<a href='" + h5url + "&CallalorType=add' class='fotBtm'><b>+</b>新建收货地址</a> ");
            // Columns are read by position, with the id at index 5 for the edit and delete links.
            sql = "select CallalorXm,CallalorQy,CallalorLxdz,CallalorSjhm,CallalorYn,CallalorId From " + AllVar.SjkQz() + "CallalorShdz Where CallalorUid=" + donforid;
            using (dt = AldaRaData.GetDataTable(sql))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    donforxm = dr[0].ToString();
                    donforqy = dr[1].ToString();
                    // The region is wrapped in 【】 only when it has visible characters. Example:
                    // "北京" becomes "【北京】", while an empty value adds nothing in front of the
                    // address.
                    if (donforqy.Trim().Length > 0)
                    {
                        donforqy = "【" + donforqy + "】";
                    }
                    donforlxdz = dr[2].ToString();
                    donforsjhm = dr[3].ToString();
                    donforyn = dr[4].ToString();
                    donfordoid = dr[5].ToString();
                    //
                    string wdstr = "";
                    // Only a 'y' row gets the red 【默认】 tag next to the name and mobile.
                    if (donforyn == "y")
                    {
                        wdstr = "<i class='red'>【默认】</i>\n";
                    }
                    //
                    strb.Append(@"
                            <div class='hdhshdz'>
                            <div class='l'><span>"+ AldaRaFun.AldaRaGetString(donforxm,0,1)+ @"</span></div>
                            <div class='r'>
                            <a href='" + h5url + @"&CallalorType=add&CallalorDoId=" + donfordoid + @"' class='fa fa-edit'></a>
                            <a href='" + h5url + @"&CallalorType=del&CallalorDoId=" + donfordoid + @"'onclick=""checkclick('删除当前收货地址？');"" class='fa fa-trash-o'></a>
                            </div>
                            <div class='c'>
                            <dl><b>" + donforxm + "</b><span>" + donforsjhm + "</span>" + wdstr + @"</dl>
                            <dl> " + donforqy + donforlxdz + @"</dl>
                            </div>
                            </div>
                            ");
                }
            }
        // Exit label for all five blocks. The write blocks return an empty string.
        HTML5End:
            return strb.ToString();
        }

        /// <summary>
        /// 账户余额-app
        /// </summary>

        public static string HdhSjBalance(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
            // App balance page. It works like HdhDnBalance but takes the type from the request,
            // redirects through the app URL and adds a hidden Dhy field.
            string adminhref = Hegr.AdminHref;//调用物理路径
            string ses = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            //
            string donforkenbest = Hegr.CallalorKenbest;//菜单
            TorleLor.Share.FentaToPublic fentato = new TorleLor.Share.FentaToPublic();
            //
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            //
            string ddh; string donforcze; string sql;//订单号
            string donforid = "0"; string donfortype;

            // Type comes straight from the request, so the hidden CallalorType in the form below
            // controls the next branch.
            donfortype = AldaRaFun.AldaRaRequest("CallalorType");
            donforid = HeHysj.CallalorId;
            //
            strb.Append("<dl>\n");
            // "lst" only changes tab colours; the next switch still treats it as the balance view.
            switch (donfortype)
            {
                case "lst":
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "账户余额", adminhref, "xan_green", "auto", "") + "\n");
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "充值记录", adminhref + "&CallalorType=lst", "xan_blue", "auto", "") + "\n");
                    break;
                default:
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "账户余额", adminhref, "xan_blue", "auto", "") + "\n");
                    strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "充值记录", adminhref + "&CallalorType=lst", "xan_green", "auto", "") + "\n");
                    break;
            }
            strb.Append("</dl>\n");
            switch (donfortype)
            {
                case "czok":
                    goto LoadCzok;
                default:
                    goto LoadList;
            }
            //充值
        LoadCzok:
            ddh = AldaRaFun.AldaRaGetDateToString(5, 1);
            //
            sql = "select Count(CallalorDdh) From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + ddh + "'";
            // Draws a new order number until none exists in CallalorDdgl.
            while (AldaRaData.CountCmd(sql) > 0)
            {
                ddh = AldaRaFun.AldaRaGetDateToString(5, 1);
                sql = "select Count(CallalorDdh) From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + ddh + "'";
            }
            donforcze = (AldaRaFun.FunGetFloat(AldaRaFun.AldaRaRequest("CallalorCzje"))).ToString();
            // Here the zero check is numeric: the text is converted back with Convert.ToSingle and
            // compared with 0.
            if (Convert.ToSingle(donforcze) == 0)
            {
                AldaRaFun.FunHistoryBack("仅限数字！");
            }
            // The order row is built the same way as on the web page: status 1, type '3', tag
            // 'zxcz'.
            sql = "insert into " + AllVar.SjkQz() + "CallalorDdGl" +
                "(CallalorDdh,CallalorDdje,CallalorDdzt,CallalorUid,CallalorDdlx,CallalorSsbk) "+
                "values('" + ddh + "'," + donforcze  + ",1," + donforid + ",'3','zxcz')";
            AldaRaData.ExecuteCmd(sql);

            // Redirects to the app order list, passing the new order number.
            AldaRaFun.AldaRaToDirection(fentato.BeltedorSjDefaultUrl() + "&CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + ddh);
            goto LoadEnd;
            //列表
        LoadList:
            sql = "select CallalorZhje from  " + AllVar.SjkQz() +"CallalorHysj  where CallalorYh='" + ses + "' And CallalorWxUser='" + AllVar.WxUser + "'";
            // The balance is read for the session user under AllVar.WxUser.
            string donforzhje = AldaRaData.GetFieldValue(sql, "CallalorZhje");
            strb.Append("<form action=\"?Action=ok\" method=\"post\">\n");
            strb.Append("<dl>\n");
            strb.Append("<dt><b>\n账户余额：</b></dt>\n");
            strb.Append("<dd>\n" + donforzhje + "  元</dd>\n");
            strb.Append("</dl>\n");
            // The top-up part of the form appears only when this flag is true.
            if (Gh._boolDonforonlinepay)//前台是否允许在线充值
            {
                strb.Append("<dl>\n");
                strb.Append("<dt><b>\n充值金额：</b></dt>\n");
                strb.Append("<dd>\n");
                strb.Append("<input type=\"text\" name=\"CallalorCzje\" value=\"0\" onChange=\"if (isNaN(this.value)){this.value='0';}\" style='width:50px;' />\n 元\n");
                strb.Append("</dd>\n");
                strb.Append("</dl>\n");
                strb.Append("<dl>\n");
                strb.Append("<dt>\n" + HdhStruct.BtnSubList("tjk", "账户充值", "submit", "tjk_blue", "") + "</dt><dd></dd>\n");
                strb.Append(HdhStruct.BtnSubHide("CallalorKenbest", donforkenbest) + "\n");
                strb.Append(HdhStruct.BtnSubHide("CallalorType", "czok") + "\n");
                // The hidden Dhy field with value "m" is the only extra field compared with the
                // web form.
                strb.Append(HdhStruct.BtnSubHide("Dhy", "m") + "\n");
                strb.Append("</dl>\n");
            }
            strb.Append("</form>\n");
            goto LoadEnd;
        // LoadCzok and LoadList both reach this label, and the method returns the builder's text.
        LoadEnd://
            return strb.ToString();
        }

         /// <summary>
        /// 会员卡-app
        /// </summary>

        public static string HdhSjCard(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
            // Membership card page for the app. It loads the card design for AllVar.WxUser and the
            // member's profile. If the member holds no card, it either handles the application
            // (Hdh=ok) or shows the application form. If the member holds a card, it shows the
            // card and expandable sections for points and stores.
            string ses = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            TorleLor.Share.FentaToPublic fentato = new TorleLor.Share.FentaToPublic();
            //
            string donforkenbest = Hegr.CallalorKenbest;//菜单
            //
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            //
            string dbdw = "", dbxm = "", dbphone = "", dbsr = "", dbqyid = "";
            string dbhykmc = "", dbhyby = "", dbhybj = "", dbhykxx = "", dbhydp = "", dbhykh = "";
            string sql;//SQL命令
            //
            sql = "select CallalorMc,CallalorBy,CallalorBj,CallalorTp from"+AllVar.DVarKg+ AllVar.SjkQz()+"CallalorKhsz where CallalorWxUser='" + AllVar.WxUser + "'";
            using (DataTable dt = AldaRaData.GetDataTable(sql))
            {
                if (dt.Rows.Count > 0)
                {
                    dbhykmc = dt.Rows[0][0].ToString();
                    dbhyby = dt.Rows[0][1].ToString();
                    dbhybj = dt.Rows[0][2].ToString();
                    dbhykxx = dt.Rows[0][3].ToString();
                }
            }
            //
            if (dbhykxx.Length < 5)
            {
                dbhykxx = Gh.GhCallalorBeltedor.CallalorLogo; 
            }
            dbhykxx = "../" + dbhykxx;
            //
            if (dbhybj.Length < 5)
            {
                dbhybj = "images/card_bj.png";
            }
            else {
                dbhybj = "../" + dbhybj;
            }
            //
            sql = "select CallalorQy,CallalorXm,CallalorSj,CallalorCsrq from " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + ses + "'";
            // Columns are read in the order region id, name, mobile, birth date. The values
            // prefill the application form.
            using (DataTable dt =AldaRaData.GetDataTable(sql))
            {
                if (dt.Rows.Count > 0)
                {
                    dbqyid = dt.Rows[0][0].ToString();
                    dbxm = dt.Rows[0][1].ToString();
                    dbphone = dt.Rows[0][2].ToString();
                    dbsr = dt.Rows[0][3].ToString();
                }
            }
            //
            sql = "select count(CallalorId) from" + AllVar.DVarKg + AllVar.SjkQz()+"CallalorKhsj where CallalorYh='" + ses + "' And CallalorWxUser='" + AllVar.WxUser + "'";
            // The member holds a card when at least one CallalorKhsj row has the session user in
            // CallalorYh under this AllVar.WxUser. A count of zero leads to the application path.
            if (AldaRaData.CountCmd(sql) == 0)
            {
                //保存
                if (AldaRaFun.AldaRaRequest("Hdh") == "ok")
                {
                    // Name and phone are cut to 50 and 20 characters. The birth date is taken raw
                    // from the post. The region id goes through AldaRaGetNum.
                    dbxm = AldaRaFun.AldaRaRequestSubStr("CallalorName", 50);
                    dbphone = AldaRaFun.AldaRaRequestSubStr("CallalorPhone", 20);
                    dbsr = AldaRaFun.AldaRaRequestPost("CallalorQslyr");
                    dbqyid = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequestPost("CallalorQyidh"))).ToString();
                    // The region id is written as numeric text into the SQL. Name, phone and birth
                    // date go in as @p0, @p1 and @p2, in that argument order.
                    sql = "update" + AllVar.DVarKg + AllVar.SjkQz()+"CallalorHysj set CallalorXm=@p0,CallalorSj=@p1,CallalorQy=" + dbqyid + ",CallalorCsrq=@p2 where CallalorYh='" + ses + "'";
                    AldaRaData.ExecuteCmd(sql, dbxm, dbphone, dbsr);
                    // A card counts as unassigned when its CallalorYh holds 'n'. This count has no
                    // CallalorWxUser filter.
                    sql = "select Count(CallalorYh) from" + AllVar.DVarKg + AllVar.SjkQz()+"CallalorKhsj where CallalorYh='n'";
                    if (AldaRaData.CountCmd(sql) < 1)
                    {
                        AldaRaFun.FunHistoryBack("操作错误！(No Card)");
                    }
                    // Picks one unassigned card for the current AllVar.WxUser. With Top 1 and no
                    // ORDER BY, the database decides which free card is returned.
                    sql = "select  Top 1 CallalorKh from" + AllVar.DVarKg + AllVar.SjkQz()+"CallalorKhsj where CallalorYh='n' And CallalorWxUser='" + AllVar.WxUser + "'";
                    dbhykh = AldaRaData.GetFieldValue(sql, "CallalorKh");
                    // Assigns the card by writing the session user into CallalorYh for that card
                    // number. From then on the count at the top finds it.
                    sql = "update" + AllVar.DVarKg + AllVar.SjkQz()+"CallalorKhsj set CallalorYh='" + ses + "' where CallalorKh='" + dbhykh + "'";
                    AldaRaData.ExecuteCmd(sql);
                    //
                    AldaRaFun.FunTsxx("操作成功！", fentato.BeltedorSjDefaultUrl() + "&CallalorKenbest=" + donforkenbest);
                }
                else
                {
                    // Application form. The card shows 待领取 in place of a number, followed by the
                    // card description and input fields.
                    strb.Append("<div class='cardcenter' >\n");
                    strb.Append(" <div class='card'>\n");
                    // onerror falls back to the bundled background image when the configured one
                    // does not load.
                    strb.Append("  <img src='" + dbhybj + "' class='cardbg' onerror=\"this.src='images/card_bj.png'\" />\n");
                    strb.Append("  <img id='cardlogo' class='logo' src='" + dbhykxx + "'>\n");
                    strb.Append("  <h1>" + dbhykmc + "</h1>\n");
                    strb.Append("  <strong class='pdo verify'>\n");
                    strb.Append("   <span class='cdnb' >\n");
                    strb.Append("    <em>会员卡</em>\n");
                    strb.Append("待领取\n");
                    strb.Append("   </span>\n");
                    strb.Append("  </strong>\n");
                    strb.Append(" </div>\n");
                    strb.Append("<div  style=\"text-align:center\" ><b >" + dbhyby + "</b></div >\n");
                    strb.Append("<form action=\"?action=ok\"  method=\"post\" >\n");
                    strb.Append("<b >您的姓名：</b><input id=\"CallalorName\" style=\"width:180px;background:#fff;border-radius:5px;border:1px solid #ababab;\" name=\"CallalorName\" value=\"" + dbxm + "\"  /><br />\n");
                    strb.Append("<b >您的电话：</b><input id=\"CallalorPhone\" style=\"width:180px;background:#fff;border-radius:5px;border:1px solid #ababab;\" name=\"CallalorPhone\" value=\"" + dbphone + "\"  /><br />\n");
                    strb.Append("<b >出生日期：</b><input id=\"CallalorQslyr\" style=\"width:180px;background:#fff;border-radius:5px;border:1px solid #ababab;\" onclick=\"DJsInputDate(event,this,this)\"  onfocus=\"this.select()\" readonly=\"readonly\" name=\"CallalorQslyr\" value=\"" + dbsr + "\" type=\"text\"  /><br />\n");
                    strb.Append("<b >所在区域：</b>\n");
                    strb.Append("<select  name=\"CallalorQyidh\" Size=\"1\" style=\"width:180px;\" >\n");
                    // Unlike the address forms, the region options here use CallalorId as the
                    // value, matching the numeric column written at save time. dbphone and dbdw
                    // are reused as scratch for each option's name and id.
                    sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + BeltedorDataProcess.GetCallalorSetId(AllVar.HdhMemberQyMc) + " And CallalorYn='y' Order By CallalorPl Asc";
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            dbphone = dr["CallalorMc"].ToString();
                            dbdw = dr["CallalorId"].ToString();
                            // The option is preselected by comparing the member's stored region id
                            // with the option id as strings.
                            if (dbqyid == dbdw)
                            {
                                strb.Append("<option value=\"" + dbdw + "\" selected>\n" + dbphone + "</option>\n");
                            }
                            else
                            {
                                strb.Append("<option value=\"" + dbdw + "\">\n" + dbphone + "</option>\n");
                            }
                        }
                        dt.Dispose();
                    }
                    strb.Append("</select >\n");
                    strb.Append("<br />\n");
                    // The browser lets the form submit when either the phone or the birth date is
                    // longer than 7 characters. Example: phone "12345678" (8) passes, and an empty
                    // phone with birth "1990-01-01" also passes.
                    strb.Append("<input onclick=\"if(document.getElementById('CallalorPhone').value.length>7 || document.getElementById('CallalorQslyr').value.length>7 ){return true;}else{alert('正确录入联系电话！');document.getElementById('CallalorPhone').focus();return false;}\" type=\"Submit\" value=\"申请\" class=\"autobtn\"  />\n");
                    // Hidden Hdh=ok makes the next request take the save branch, and memhideinput
                    // adds the app fields.
                    strb.Append(HdhStruct.BtnSubHide("CallalorKenbest", donforkenbest) + fentato.memhideinput(Hegr) + HdhStruct.BtnSubHide("Hdh", "ok"));
                    strb.Append("</form >\n");
                    strb.Append("</div>\n");
                }
            }    
            else
            {
                // The member's card number is looked up by session user and kept in the session
                // under BeltedorAllHy.HyKh. It is then read back from the session for display.
                sql = "select CallalorKh from" + AllVar.DVarKg +AllVar.SjkQz()+"CallalorKhsj where CallalorYh='" + ses + "'";
                System.Web.HttpContext.Current.Session[BeltedorAllHy.HyKh] = AldaRaData.GetFieldValue(sql, "CallalorKh");
                strb.Append("<div class='cardcenter' >\n");
                strb.Append("<div class='card'>\n");
                strb.Append("<img src='" + dbhybj + "' class='cardbg' onerror=\"this.src='images/card_bj.png'\" />\n");
                strb.Append("<img id='cardlogo' class='logo' src='" + dbhykxx + "'>\n");
                strb.Append("<h1>" + dbhykmc + "</h1>\n");
                strb.Append("<strong class='pdo verify'>\n");
                strb.Append("<span class='cdnb' >\n");
                strb.Append("<em>会员卡</em>\n");
                strb.Append(System.Web.HttpContext.Current.Session[BeltedorAllHy.HyKh].ToString() + "\n");
                strb.Append("</span>\n");
                strb.Append("</strong>\n");
                strb.Append("</div>\n");
                strb.Append("<div class=\"cardby\" ><b >" + dbhyby + "</b></div >\n");
                strb.Append("</div>\n");
                // The rows below are links with "#" targets whose span click handlers do the work.
                strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "<span>" + ses + "</span>", "#", "bjktmbais", "auto", ""));
                //会员积分
                strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "<span onclick=\"HdhOpenDiv('wdjfone');\">我的积分</span>", "#", "bjktmbais", "auto", ""));
                // The points panel has id "wdjfone" and is toggled by the HdhOpenDiv call in the
                // link above. The points value comes from the session entry BeltedorAllHy.HyJf.
                strb.Append("<div class=\"hykgbkq\" id=\"wdjfone\"> ");
                strb.Append("账户积分：" + AldaRaFun.AldaRaObjectToString(System.Web.HttpContext.Current.Session[BeltedorAllHy.HyJf]) + "积分");
                strb.Append("</div>");
                //
                strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "<span>交易明细</span>", "#", "bjktmbais", "auto", ""));
                strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "<span>适用门店及电话</span>", "#", "bjktmbais", "auto", ""));
                //
                sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorHy='y' And CallalorDh='" + AllVar.HdhMemberWkSm + "' Order by CallalorPl Asc";
                // The store list is the CallalorWzLb rows with CallalorHy='y' whose CallalorDh
                // equals AllVar.HdhMemberWkSm, ordered by CallalorPl.
                using (DataTable dt = AldaRaData.GetDataTable(sql))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dbdw = dr[0].ToString();
                        dbphone = dr[1].ToString();
                        // Rows with a blank id are skipped. Each remaining store gets a link and a
                        // panel whose id is "wdjf" plus the row id. Example: id 12 gives the panel
                        // "wdjf12", opened by HdhOpenDiv('wdjf12').
                        if (dbdw.Trim().Length > 0)
                        {
                            // The panel content is the CallalorLr field of the first matching
                            // content row whose CallalorLb equals this store's id.
                            sql = "select CallalorLr From " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + dbdw;
                            dbhydp = AldaRaData.GetFieldValue(sql, "CallalorLr");
                            strb.Append(HdhStruct.FunAnBackHrefCss(Gh, "<span onclick=\"HdhOpenDiv('wdjf" + dbdw + "');\">" + dbphone + "</span>", "#", "bjktmbais", "auto", ""));
                            strb.Append("<div class=\"hykgbkq\" id=\"wdjf" + dbdw + "\"> ");
                            strb.Append(dbhydp);
                            strb.Append("</div>");
                        }
                    }
                }
            }
            // Returns the card markup. A successful application reaches this line with an empty
            // builder.
            return strb.ToString();
        }

        /// <summary>
        /// 密码修改-app
        /// </summary>

        public static string HdhSjPassword(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
            // App password change. It follows HdhDnPassword, but the form also shows the nickname
            // and account from HeHysj, includes memhideinput, and success goes to adminhref
            // instead of CallalorHref.
            string adminhref = Hegr.AdminHref;//调用物理路径
            string ses = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            string donforkenbest = Hegr.CallalorKenbest;//菜单
            string donfortype = Hegr.CallalorType;//类别
            string donforhref = Hegr.CallalorHref;//跳转链接
            //
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            //
            string donforjmm; string donforxmm; string donforqrmm; string sql;//SQL命令
            TorleLor.Share.FentaToPublic fentato  = new TorleLor.Share.FentaToPublic();
            //
            switch (donfortype)
            {
                case "modiok":
                    // Old and new passwords are hashed before use, as on the web page.
                    donforjmm = AldaRaFun.AldaRaGetMd5(AldaRaFun.AldaRaRequest("CallalorJmm"));
                    donforxmm = AldaRaFun.AldaRaGetMd5(AldaRaFun.AldaRaRequest("CallalorXmm"));
                    // Counts raw characters of the new password: fewer than 6 is refused.
                    if (AldaRaFun.AldaRaRequest("CallalorXmm").Length < 6)
                    {
                        AldaRaFun.FunHistoryBack("用户名长度为5-20位字母、数字或下划线组合，首字符必须为字母！");
                    }
                    donforqrmm = AldaRaFun.AldaRaGetMd5(AldaRaFun.AldaRaRequest("CallalorQrmm"));
                    // The old password must match a member row for the session user, and the new
                    // and confirm hashes must be equal.
                    sql = "select count(CallalorYh) From " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + ses + "' And CallalorMm='" + donforjmm + "'";
                    if (AldaRaData.CountCmd(sql) < 1 || donforxmm != donforqrmm)
                    {
                        AldaRaFun.FunHistoryBack("失败！");
                    }
                    // Stores the hash of the new password for the session user.
                    sql = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorMm='" + donforxmm + "' Where CallalorYh='" + ses + "'";
                    AldaRaData.ExecuteCmd(sql);
                    AldaRaFun.FunTsxx("操作成功！",
                    adminhref);
                    break;
                default:
                    strb.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
                    strb.Append("<dl>\n<dt>\n");
                    strb.Append("<em>*</em>\n昵    称：\n");
                    strb.Append("</dt>\n<dd>\n");
                    // The nickname and account boxes are disabled and unnamed, so they are shown
                    // but never posted.
                    strb.Append("<div><input type=\"text\" value=\"" + HeHysj.CallalorXm + "\" class=\"srk\"disabled><div>\n");
                    strb.Append("</dd>\n</dl>\n");
                    strb.Append("<dl>\n<dt>\n");
                    strb.Append("<em>*</em>\n帐    号：\n");
                    strb.Append("</dt>\n<dd>\n");
                    strb.Append("<div><input type=\"text\" value=\"" + HeHysj.CallalorUser + "\" class=\"srk\"disabled><div>\n");
                    strb.Append("</dd>\n</dl>\n");
                    strb.Append("<dl>\n");
                    strb.Append("<dt>\n");
                    strb.Append("<em>*</em>\n旧密码：\n");
                    strb.Append("</dt>\n");
                    strb.Append("<dd>\n");
                    strb.Append("<div><input type=\"password\" name=\"CallalorJmm\" value=\"\" class=\"srk\" ><div>\n");
                    strb.Append("</dd>\n");
                    strb.Append("</dl>\n");
                    strb.Append("<dl>\n");
                    strb.Append("<dt>\n");
                    strb.Append("<em>*</em>\n密    码：\n");
                    strb.Append("</dt>\n");
                    strb.Append("<dd>\n");
                    strb.Append("<div><input type=\"password\" name=\"CallalorXmm\" value=\"\" class=\"srk\" ><div>\n");
                    strb.Append("</dd>\n");
                    strb.Append("</dl>\n");
                    strb.Append("<dl>\n");
                    strb.Append("<dt>\n");
                    strb.Append("<em>*</em>\n确认密码：\n");
                    strb.Append("</dt>\n");
                    strb.Append("<dd>\n");
                    strb.Append("<div><input type=\"password\" name=\"CallalorQrmm\" value=\"\" class=\"srk\" ><div>\n");
                    strb.Append("</dd>\n");
                    strb.Append("</dl>\n");
                    strb.Append("<div align=\"center\"><input type=\"submit\" value=\"修改\" class=\"tjk_orange\" ></div>\n");
                    strb.Append(HdhStruct.BtnSubHide("CallalorKenbest", donforkenbest));
                    // The hidden CallalorType "modiok" routes the submitted form into the update
                    // branch.
                    strb.Append(HdhStruct.BtnSubHide("CallalorType", "modiok"));
                    strb.Append(fentato.memhideinput(Hegr));
                    strb.Append("</form>\n");
                    break;
            }
            // Returns the form, or an empty string after the update branch.
            return strb.ToString();
        }
    }
}
