/*
 * Builds two admin pages as HTML strings. BeltedorCzrz shows the operation log in pages of 20 with
 * a type filter and limits lower-ranked administrators to their own entries. It also handles three
 * actions chosen by CallalorType: delete all (optionally one user's entries), delete one, and
 * delete the checked rows posted back by its own form. BeltedorLmfs lists every site column, its
 * sub-columns, their categories and the enabled special topics, each with a share address and a
 * copy button. Both read through AldaRaData.GetDataTable and CountCmd, passing SQL with no values.
 */
namespace BrimeRix.BeltedorParse
{
    using FennoNor;
    using TalraRa;
    using TalraRa.PrivaNix;
    using static TalraRa.BeltedorEnum.BeltedorMainEnum;
    using TalraRa.BeltedorModel;
    using AldaRaSub;
    using System;
    using System.Data;
    using System.Text;

    public partial class BeltedorPublicSub
    {
        public string BeltedorCzrz(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            BeltedorPublicSub hpsArgs = new BeltedorPublicSub();
            string Hurl = Hegr.CallalorDalvobex;
            // Hadminhref starts as the page's admin link and gains the type filter once the select
            // below is built.
            string Hadminhref = Hegr.AdminHref;
            string sqlstr = "";
            string sqlwhere = "";
            int Hlx = 0;
            // CallalorType selects the branch of the switch below; values it does not name show
            // the list.
            string Hdonfortype = AldaRaFun.AldaRaRequest("CallalorType", 0);
            string CallalorId = "";
            string Hdonforlx = "";
            string Donforyh = "";
            string CallalorDoRecord;
            string strCallalorCount;
            string donforcount;
            string donforyh;
            string donforlx;
            string donforsj;
            string donforip;
            string donforbz;
            string donforxm;
            int CallalorCount;
            string doforcheckstr;
            StringBuilder Adminstr;
            BeltedorAllCw hwzt;
            // Hlx first holds the type filter; the delete branches later reuse it for a record id.
            Hlx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("BeltedorLx", 0));
            Hdonforlx = Hlx.ToString();
            CallalorCount = 0;
            Adminstr = new StringBuilder();
            hwzt = new BeltedorAllCw();
            // Opening layout fragments. The matching AdminRightR and AdminRightFot are appended
            // after the switch, so every branch's output ends up wrapped.
            Adminstr.Append(HdhStruct.AdminRightTop("", ""));
            Adminstr.Append(HdhStruct.AdminRightL());
            // The always-true CallalorId>0 condition lets every later filter start with and.
            sqlwhere = AllVar.DVarKg + " where rz.CallalorId>0";
            // The first |-separated part of the role string, stripped of brackets, is the role
            // number; above 1, the log is limited to the session administrator's entries. For
            // example, [2]|… gives 2 and restricts the list, while [1]|… shows everyone's. Quotes
            // are doubled before the account name goes into the SQL.
            if (AldaRaFun.AldaRaGetNum(Gh.BeltedorGetAdminRole.Split('|')[0].Replace("[", "").Replace("]", "")) > 1)
            {
                sqlwhere = sqlwhere + " and rz.CallalorYh='" + System.Convert.ToString(AldaRaFun.FunGetSesVal(AllVar.SesAdmin)).Replace("'", "''") + "' ";
            }
            // The delete-all link asks for confirmation through checkclick before it navigates.
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "xtrzsc", false))
            {
                Adminstr.Append(HdhStruct.FunAnBackHrefCss(Gh, "删除所有日志", Hadminhref + "&CallalorType=delall\" onclick=\"checkclick('确定删除所有日志？删除后不可恢复');", "xan", "auto", ""));
            }
            // Changing the select reloads the page with the current CallalorDalvobex and the
            // chosen type; 0 stands for all types.
            Adminstr.Append("<select name='BeltedorLx' id='BeltedorLx' size='1' class='xan' OnChange=\"location.href='?CallalorDalvobex=" + System.Web.HttpUtility.UrlEncode(Hurl) + "&BeltedorLx='+this.value\">");
            Adminstr.Append("<option value='0'>所有类型</option>");
            foreach (int logTypeValue in System.Enum.GetValues(typeof(BeltedorLogType)))
            {
                string logTypeName = System.Enum.GetName(typeof(BeltedorLogType), logTypeValue);
                Adminstr.Append("<option value='" + logTypeValue.ToString() + "' " + (logTypeValue.Equals(AldaRaFun.AldaRaGetNum(Hdonforlx)) ? " selected " : "") + ">" + logTypeName + "</option>");
            }
            Adminstr.Append("</select>");
            // From here Hadminhref carries the type filter, so delete links, redirects and the
            // pager keep it.
            Hadminhref = Hadminhref + "&BeltedorLx=" + Hdonforlx;
            // Hdonforlx came from AldaRaGetNum, so only a number is appended.
            if (AldaRaFun.AldaRaGetNum(Hdonforlx) > 0)
            {
                sqlwhere = sqlwhere + " and rz.CallalorLx=" + Hdonforlx;
            }
            Adminstr.Append(HdhStruct.AdminRightR());
            Adminstr.Append(HdhStruct.AdminRightL());
            switch (Hdonfortype)
            {
                case "delall":
                    // AdminIsDemo(Gh, "") is called in each of the three action branches before
                    // anything is deleted.
                    BeltedorAdminMain.AdminIsDemo(Gh, "");
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "xtrzsc", false))
                    {
                        // With a CallalorYh value, only that user's entries are deleted, with
                        // quotes doubled; without it, the whole log table is emptied.
                        Donforyh = AldaRaFun.AldaRaRequest("CallalorYh", 0);
                        if (Donforyh.Trim().Length > 0)
                        {
                            sqlstr = "delete from " + AllVar.SjkQz() + "CallalorXtrz where CallalorYh='" + Donforyh.Replace("'", "''") + "'";
                        }
                        else
                        {
                            sqlstr = "delete from " + AllVar.SjkQz() + "CallalorXtrz";
                        }
                        AldaRaData.ExecuteCmd(sqlstr);
                        // The success message is shown with Hadminhref, which keeps the type
                        // filter.
                        AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, Hadminhref);
                    }
                    else
                    {
                        AldaRaFun.FunHistoryBack("没有日志删除的权限");
                    }
                    break;
                case "scxx":
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "xtrzsc", false))
                    {
                        BeltedorAdminMain.AdminIsDemo(Gh, "");
                        // The id passes through AldaRaGetNum before it is put into the delete
                        // statement.
                        Hlx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0));
                        CallalorId = Hlx.ToString();
                        sqlstr = "delete from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorXtrz" + AllVar.DVarKg + AllVar.DVarKg + " where CallalorId=" + CallalorId;
                        AldaRaData.ExecuteCmd(sqlstr);
                        AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, Hadminhref);
                    }
                    else
                    {
                        AldaRaFun.FunHistoryBack("没有日志删除的权限");
                    }
                    break;
                case "donfordoallchoice":
                    BeltedorAdminMain.AdminIsDemo(Gh, "");
                    // CallalorCount is the row count the list wrote into a hidden field. The
                    // checkboxes are named CallalorDoRecord1 to CallalorDoRecordN in the same
                    // numbering.
                    strCallalorCount = AldaRaFun.AldaRaRequest("CallalorCount", 0);
                    doforcheckstr = AldaRaFun.AldaRaRequest("DoChoice", 0);
                    // Donforyh is reused for the return address, Hegr.AdminHref, which lacks the
                    // type filter that was added to Hadminhref.
                    Donforyh = Hegr.AdminHref;
                    switch (doforcheckstr)
                    {
                        case "delerecord":
                            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "xtrzsc", false))
                            {
                                CallalorCount = 1;
                                // Loops from 1 to CallalorCount inclusive and deletes one record
                                // per box, skipping values that convert to 0. With CallalorCount 3
                                // and boxes 1 and 3 checked, two deletes run.
                                while (CallalorCount <= System.Convert.ToInt16(strCallalorCount))
                                {
                                    Hlx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + CallalorCount.ToString(), 0));
                                    CallalorDoRecord = Hlx.ToString();
                                    if (CallalorDoRecord != "0")
                                    {
                                        sqlstr = "delete from " + AllVar.SjkQz() + "CallalorXtrz where CallalorId=" + CallalorDoRecord;
                                        AldaRaData.ExecuteCmd(sqlstr);
                                    }
                                    CallalorCount = CallalorCount + 1;
                                }
                            }
                            else
                            {
                                AldaRaFun.FunHistoryBack("没有日志删除的权限");
                            }
                            break;
                        default:
                            // A DoChoice other than delerecord reports hwzt.Error_Czcw.
                            AldaRaFun.FunTsxx(hwzt.Error_Czcw, Donforyh);
                            break;
                    }
                    // The success message follows the inner switch, so it is reached for every
                    // DoChoice value.
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, Donforyh);
                    break;
                default:
                    int i = 0;
                    Adminstr.Append("<table border=0 width=100% cellapdding=0 cellspacing=0>\n");
                    Adminstr.Append("<tr>");
                    Adminstr.Append("<td valign=\"top\">");
                    string Hadminhrefpage = Hadminhref;
                    // Twenty entries per page; a PageNow that converts to 0 becomes page 1.
                    int AldaRaPageCount = 20;
                    int AldaRaPage = 0;
                    AldaRaPageCount = 20;
                    AldaRaPage = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow", 0));
                    if (AldaRaPage == 0)
                    {
                        AldaRaPage = 1;
                    }
                    // The count uses the same filter as the listing, so the page count matches the
                    // rows that can be shown.
                    sqlstr = "select count(*) from " + AllVar.SjkQz() + "CallalorXtrz rz" + sqlwhere;
                    int iCount = AldaRaData.CountCmd(sqlstr);
                    // The page count uses integer division: 45 entries give 44/20+1 = 3 pages, and
                    // 0 entries give -1/20+1 = 1, because C# truncates -1/20 to 0. A requested
                    // page beyond the last is clamped to the last.
                    int iCountPage = (iCount - 1) / AldaRaPageCount + 1;
                    if (AldaRaPage > iCountPage)
                    {
                        AldaRaPage = iCountPage;
                    }
                    // Page 1 takes the newest entries directly. Later pages use NOT IN to exclude
                    // the ids the inner query selects in the same CallalorSj order, then take the
                    // next entries. HdhGetPageTopRecord supplies the limiting fragments around
                    // each select, with 1 for the outer query and 2 for the inner one.
                    if (AldaRaPage < 2)
                    {
                        sqlstr = @"
                        select " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaPageCount, AldaRaPage, BeltedorDataType.DataInt, 1) + @" 
                         rz.CallalorId,rz.CallalorYh,rz.CallalorLx,rz.CallalorLm,rz.CallalorBz,rz.CallalorSj,rz.CallalorIp
                         ,gl.admin_xm
                         from " + AllVar.SjkQz() + @"CallalorXtrz rz
                         left join " + AllVar.SjkQz() + @"CallalorGlcy gl on rz.CallalorYh=gl.admin
                         " + sqlwhere + @"
                          order by rz.CallalorSj Desc
                        " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaPageCount, AldaRaPage, BeltedorDataType.DataText, 1);
                    }
                    else
                    {
                        sqlstr = @"
                        select " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaPageCount, AldaRaPage, BeltedorDataType.DataInt, 1) + @" 
                         rz.CallalorId,rz.CallalorYh,rz.CallalorLx,rz.CallalorLm,rz.CallalorBz,rz.CallalorSj,rz.CallalorIp
                         ,gl.admin_xm
                         from " + AllVar.SjkQz() + @"CallalorXtrz rz
                         left join " + AllVar.SjkQz() + @"CallalorGlcy gl on rz.CallalorYh=gl.admin
                        " + sqlwhere + @" and rz.CallalorId not in
                         (
                         select " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaPageCount, AldaRaPage, BeltedorDataType.DataInt, 2) + @" rz.CallalorId 
                         from " + AllVar.SjkQz() + @"CallalorXtrz rz
                         left join " + AllVar.SjkQz() + @"CallalorGlcy gl on rz.CallalorYh=gl.admin
                         " + sqlwhere + @"
                          order by rz.CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaPageCount, AldaRaPage, BeltedorDataType.DataText, 2) + @"
                         )
                          order by rz.CallalorSj Desc
                        " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaPageCount, AldaRaPage, BeltedorDataType.DataText, 1);
                    }
                    // The form posts back to this page, and its hidden CallalorType routes the
                    // submit to donfordoallchoice.
                    Adminstr.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
                    Adminstr.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                    Adminstr.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
                    Adminstr.Append("<td width=50><b class='white'>编号</b></td>\n");
                    Adminstr.Append("<td width=\"300\" align='center'><b class='white'>日志详情</b></td>\n");
                    Adminstr.Append("<td width=50><b class='white'>操作用户</b></td>\n");
                    Adminstr.Append("<td width=50><b class='white'>所属模块</b></td>\n");
                    Adminstr.Append("<td width=\"200\" align='center'><b class='white'>生成时间</b></td>\n");
                    Adminstr.Append("<td width=\"200\" align='center'><b class='white'>操作IP</b></td>\n");
                    Adminstr.Append("<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n");
                    Adminstr.Append("</tr>\n");
                    // The left join keeps entries whose CallalorYh has no matching administrator
                    // row.
                    using (DataTable dr = AldaRaData.GetDataTable(sqlstr))
                    {
                        foreach (DataRow drow in dr.Rows)
                        {
                            // i numbers the rows from 1 and names each checkbox, matching the loop
                            // in the donfordoallchoice branch.
                            i = i + 1;
                            donforcount = AldaRaFun.AldaRaObjectToString(drow["CallalorId"]);
                            donforyh = AldaRaFun.AldaRaObjectToString(drow["CallalorYh"]);
                            donforlx = AldaRaFun.AldaRaObjectToString(drow["CallalorLx"]);
                            donforip = AldaRaFun.AldaRaObjectToString(drow["CallalorLm"]);
                            donforbz = AldaRaFun.AldaRaObjectToString(drow["CallalorBz"]);
                            donforsj = AldaRaFun.AldaRaObjectToString(drow["CallalorSj"]);
                            donforip = AldaRaFun.AldaRaObjectToString(drow["CallalorIp"]);
                            donforxm = AldaRaFun.AldaRaObjectToString(drow["admin_xm"]);
                            Adminstr.Append("<tr>");
                            Adminstr.Append("<td width=\"10\"></td>\n");
                            Adminstr.Append("<td align='center'>\n" + donforcount + "</td>\n");
                            Adminstr.Append("<td align='left'>");
                            // The label targets the checkbox id a+CallalorId, so clicking the
                            // description ticks the box.
                            Adminstr.Append("<label for=\"a" + donforcount + "\">");
                            Adminstr.Append("<input type=checkbox name='CallalorDoRecord" + i.ToString() + "' value='" + donforcount + "' id=\"a" + donforcount + "\" style='Border:0px;'>\n");
                            // Description, administrator name and IP are HTML-encoded; the id and
                            // the time are written as read.
                            Adminstr.Append(System.Web.HttpUtility.HtmlEncode(donforbz));
                            Adminstr.Append("</label>");
                            Adminstr.Append("</td>\n");
                            Adminstr.Append("<td align='center'>\n" + System.Web.HttpUtility.HtmlEncode(donforxm) + "</td>\n");
                            // Enum.GetName returns null for an undefined type number, which
                            // concatenates into an empty cell.
                            Adminstr.Append("<td align='center'>\n" + System.Enum.GetName(typeof(BeltedorLogType), AldaRaFun.AldaRaGetNum(donforlx)) + "</td>\n");
                            Adminstr.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n");
                            Adminstr.Append(donforsj);
                            Adminstr.Append("</td>\n");
                            Adminstr.Append("<td align='center'>\n" + System.Web.HttpUtility.HtmlEncode(donforip) + "</td>\n");
                            Adminstr.Append("<td height=\"30\" align='center'>\n");
                            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "xtrzsc", false))
                            {
                                Adminstr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, Hadminhref + "&CallalorType=scxx&CallalorId=" + donforcount, "xan_blue", BeltedorAllTs.Tsxx_Qdsccjl));
                            }
                            Adminstr.Append("</td>\n");
                            Adminstr.Append("</tr>\n");
                        }//foreach wend
                        dr.Clear();
                        dr.Dispose();
                    }
                    Adminstr.Append("</table>\n");
                    sqlstr = "";
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "xtrzsc", false))
                    {
                        Adminstr.Append("<div class='CallalorNoBorder'>\n");
                        // The select-all, select-none and invert buttons receive the row count i
                        // so the script can address CallalorDoRecord1 to i. The same count goes
                        // into the hidden CallalorCount.
                        Adminstr.Append("<input type=button value='" + BeltedorAllAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + i.ToString() + ")' class=\"antjk\"><input type=button value='全部不选' onClick='UnCallalorCheckDoAll(" + i.ToString() + ")' class=\"antjk\"><input type=button value='选择转换' onClick='CallalorSwitchAll(" + i.ToString() + ")' class=\"antjk\">\n");
                        Adminstr.Append("<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorAllAn.An_Sc);
                        Adminstr.Append("<input type=hidden name=CallalorType value='donfordoallchoice'>\n");
                        Adminstr.Append("<input type=hidden name=CallalorDalvobex value='" + System.Web.HttpUtility.HtmlAttributeEncode(Hurl) + "'>\n");
                        Adminstr.Append(HdhStruct.BtnSubHide("CallalorCount", i.ToString()));
                        Adminstr.Append("<input type=submit value='" + BeltedorAllAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('确认您的操作，如果是删除记录，将无法恢复！');\">\n");
                        Adminstr.Append("</div>\n");
                    }
                    Adminstr.Append("</form>\n");
                    // The pager uses Hadminhrefpage, captured after the type filter was added, so
                    // page links keep the filter.
                    Adminstr.Append(BeltedorGetFun.FunGetPage(Gh, iCount, AldaRaPageCount, AldaRaPage, Hadminhrefpage));
                    Adminstr.Append("</td></tr></table>\n");
                    break;
            }

            // Closing fragments for the layout opened before the switch.
            Adminstr.Append(HdhStruct.AdminRightR());
            Adminstr.Append(HdhStruct.AdminRightFot("divelse", "38px"));
            return Adminstr.ToString();
        }
        public string BeltedorLmfs(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            StringBuilder Adminstr = new StringBuilder();
            // Header of a four-column table: a spacer, the id, the name with a copy button, and
            // the share address.
            Adminstr.Append(@"<table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>
           <tr class='bjsls'><td width='10'></td>
           <td width=40><b class='white'>编号</b></td>
           <td width='400' align='center'><b class='white'>栏目名称</b></td>
           <td align='center'><b class='white'>分享地址</b></td>
           </tr>");
            // Top-level columns have CallalorLb=0 and belong to the administrator's language code.
            // Their children are then read by parent id, and each child's categories come from
            // CallalorWzlb by CallalorDlb.
            using (DataTable dr = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 and CallalorYydh='" + Gh.BeltedorAdminLanguageCode + "'"))
            {
                foreach (DataRow drow in dr.Rows)
                {
                    // Top-level links use the Dyj parameter with the column name after #.
                    // SetUrlValue processes the address, and CallalorJym is put in front of the
                    // result.
                    string myurl = Gh.GhCallalorBeltedor.CallalorSsMl + "default.aspx?Dyj=" + drow["CallalorId"]?.ToString() + "#" + drow["CallalorMc"]?.ToString() + "";
                    myurl = Gh.GhCallalorBeltedor.CallalorJym + AldaRaGetSub.SetUrlValue(myurl, Gh);
                    // The input id shareid+CallalorId is what the copy button selects, so both
                    // must be built from the same id.
                    string myurlinput = @"<input type = 'text' id = 'shareid" + drow["CallalorId"]?.ToString() + @"' value = '" + myurl + @"' style = 'width:100%;' onclick =""this.select(); document.execCommand('Copy'); alert('已复制！');"" >";
                    Adminstr.Append(@"
                    <tr>
                    <td></td>
                    <td>" + drow["CallalorId"]?.ToString() + @"</td>
                    <td><span class='wzauto'>" + drow["CallalorMc"]?.ToString() + @"</span><input type='button' value='复制' class='xan' onclick=""document.getElementById('shareid" + drow["CallalorId"]?.ToString() + @"').select(); document.execCommand('Copy'); alert('已复制！');"" ></td>
                    <td>" + myurlinput + @"</td>
                    <tr>
                    ");
                    // Children have CallalorLb equal to the parent's CallalorId, use the Dej
                    // parameter and are indented by four &nbsp;.
                    using (DataTable dr2 = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=" + drow["CallalorId"]?.ToString()))
                    {
                        foreach (DataRow drow2 in dr2.Rows)
                        {
                            myurl = Gh.GhCallalorBeltedor.CallalorSsMl + "default.aspx?Dej=" + drow2["CallalorId"]?.ToString() + "#" + drow2["CallalorMc"]?.ToString() + "";
                            myurl = Gh.GhCallalorBeltedor.CallalorJym + AldaRaGetSub.SetUrlValue(myurl, Gh);
                            myurlinput = @"<input type = 'text' id = 'shareid" + drow2["CallalorId"]?.ToString() + @"' value = '" + myurl + @"' style = 'width:100%;' onclick =""this.select(); document.execCommand('Copy'); alert('已复制！');"" >";
                            Adminstr.Append(@"
                            <tr>
                            <td></td>
                            <td>" + drow2["CallalorId"]?.ToString() + @"</td>
                            <td><span class='wzauto'>&nbsp;&nbsp;&nbsp;&nbsp;" + drow2["CallalorMc"]?.ToString() + @"</span><input type='button' value='复制' class='xan' onclick=""document.getElementById('shareid" + drow2["CallalorId"]?.ToString() + @"').select(); document.execCommand('Copy'); alert('已复制！');"" ></td>
                            <td>" + myurlinput + @"</td>
                            <tr>
                            ");
                            // Categories come from a separate table, CallalorWzlb, matched by
                            // CallalorDlb. They use the Dsj parameter and are indented by six
                            // &nbsp;.
                            using (DataTable dr3 = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlb where CallalorDlb=" + drow2["CallalorId"]?.ToString()))
                            {
                                foreach (DataRow drow3 in dr3.Rows)
                                {
                                    myurl = Gh.GhCallalorBeltedor.CallalorSsMl + "default.aspx?Dsj=" + drow3["CallalorId"]?.ToString() + "#" + drow3["CallalorMc"]?.ToString() + "";
                                    myurl = Gh.GhCallalorBeltedor.CallalorJym + AldaRaGetSub.SetUrlValue(myurl, Gh);
                                    myurlinput = @"<input type = 'text' id = 'shareid" + drow3["CallalorId"]?.ToString() + @"' value = '" + myurl + @"' style = 'width:100%;' onclick =""this.select(); document.execCommand('Copy'); alert('已复制！');"" >";
                                    Adminstr.Append(@"
                                    <tr>
                                    <td></td>
                                    <td>" + drow3["CallalorId"]?.ToString() + @"</td>
                                    <td><span class='wzauto'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + drow3["CallalorMc"]?.ToString() + @"</span><input type='button' value='复制' class='xan' onclick=""document.getElementById('shareid" + drow3["CallalorId"]?.ToString() + @"').select(); document.execCommand('Copy'); alert('已复制！');"" ></td>
                                    <td>" + myurlinput + @"</td>
                                    <tr>
                                    ");
                                }//foreach wend
                            }
                        }//foreach wend
                    }
                }//foreach wend
            }
            // Only topics with CallalorYn=1 are listed, sorted by CallalorCjbh, whose length also
            // sets each row's indent below.
            using (DataTable dr = AldaRaData.GetDataTable("select CallalorId,CallalorFlm,CallalorCjbh  from " + AllVar.SjkQz() + "CallalorZtlm where CallalorYn=1 order by CallalorCjbh asc"))
            {
                foreach (DataRow drow in dr.Rows)
                {
                    string myurl = Gh.GhCallalorBeltedor.CallalorSsMl + "default.aspx?Dzl=" + drow["CallalorId"]?.ToString() + "#" + drow["CallalorFlm"]?.ToString() + "";
                    myurl = Gh.GhCallalorBeltedor.CallalorJym + AldaRaGetSub.SetUrlValue(myurl, Gh);
                    // Every three characters of CallalorCjbh count as one level. Length 3 gives 1
                    // and no indent, length 6 gives 2 and six &nbsp;, and length 9 gives 3 and
                    // nine; a length of 5 still counts as 1.
                    int cbhlength = AldaRaFun.AldaRaObjectToString(drow["CallalorCjbh"]).Length / 3;
                    string cbhstr = "";
                    if (cbhlength > 1)
                    {
                        // A run of | characters is built and then replaced, producing cbhlength*3
                        // copies of &nbsp;.
                        cbhstr = new string('|', cbhlength * 3);
                        cbhstr = cbhstr.Replace("|", "&nbsp;");
                    }
                    // These ids use the shareidzt prefix, which keeps them apart from the shareid
                    // ids of the column inputs.
                    string myurlinput = @"<input type = 'text' id = 'shareidzt" + drow["CallalorId"]?.ToString() + @"' value = '" + myurl + @"' style = 'width:100%;' onclick =""this.select(); document.execCommand('Copy'); alert('已复制！');"" >";
                    Adminstr.Append(@"
                    <tr>
                    <td></td>
                    <td>" + drow["CallalorId"]?.ToString() + @"</td>
                    <td><span class='wzauto'>" + cbhstr + drow["CallalorFlm"]?.ToString() + @"</span><input type='button' value='复制' class='xan' onclick=""document.getElementById('shareidzt" + drow["CallalorId"]?.ToString() + @"').select(); document.execCommand('Copy'); alert('已复制！');"" ></td>
                    <td>" + myurlinput + @"</td>
                    <tr>
                    ");
                }//foreach wend
            }
            Adminstr.Append("</table>");
            return Adminstr.ToString();
        }
    }
}
