/*
 * Builds the back-office HTML list for one directory of donation records, with a donation total
 * per record, per-row action buttons, batch controls and paging. NewsList reads the directory id,
 * filters and page number from the request, then builds one WHERE clause that the row count, the
 * page query and the paging subquery all share. Each returned row becomes a table row, and its
 * buttons depend on two site settings, the admin level, record ownership and the row's status
 * flags. After the table come the batch form controls, a move-target list built from the
 * directory's mode, and the page links, which carry the same filters.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI.WebControls;
using TalraRa;
using AldaRaSub;
using FennoNor;
using AldaRa.AppCode.AppSys;
namespace AldaRa.AppCode.BeltedorContent
{
    /// <summary>
    /// Derives from HdhContent.hdhNews and overrides only NewsList.
    /// </summary>
    public class beltedorDonation : HdhContent.hdhNews
    {
        /// <summary>
        /// 信息管理列表
        /// </summary>
        public override string NewsList(string CallalorAllCs, string CallalorKenbest = "")
        {
            // Runs before any query, so the directory check comes ahead of the list.
            HdhGetSub.DoDirExists(CallalorAllCs);//目录存在验证
            GetGlyInfo glyInfoOb = new GetGlyInfo();
            BeltedorAllXm BeltedorAllXmCs = new BeltedorAllXm();
            new BeltedorAllCw();
            // The admin level is read once here for the owner filter. The per-row button logic
            // calls FunGetAdminQx again instead of using this value.
            int AdminQxTemp = BeltedorGetFun.FunGetAdminQx();
            StringBuilder mysb = new StringBuilder();
            // SetValue is called before Glfw is read in the owner-filter check below, so this call
            // has to stay ahead of that check.
            glyInfoOb.SetValue("");
            AldaRa.AppCode.AppSys.GetControl sysSetCs = new AppSys.GetControl();
            // getCsYn is called before CallalorHdhzdshysh and CallalorHdhxzzhfw are read in the
            // row loop, where those two flags choose which set of buttons each row gets.
            sysSetCs.getCsYn();
            StringBuilder sbSql = new StringBuilder();//SQL语句组件
            string userC = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            string PxsqlAddNum = "0";
            string PxsqlAdd = "";
            string sqlZd;//SQL字段
            string CallalorUrl;//列表链接
            string CallalorPageUrl;//分页链接
            string CallalorZlb = "";//展示列表--栏目的ID
            string CallalorSql;//SQL路径
            string CallalorLbxs = "";//展示列表--二级栏目
            string CallalorDZT = "";//记录ID
            string CallalorZjs = "";
            string CallalorZgjc = "";
            string CallalorFbr = "";
            string CallalorTu = "";//展示列表--展示图片
            string CallalorZdlyt = "";
            string CallalorZdGd = "";
            string CallalorZdTj = "";
            string CallalorZdSp = "";
            string CallalorZdTt = "";
            string CallalorYswz = AllVar.SysGgsxCpgg;
            string CallalorZuiTing;
            string CallalorWzbt;
            string CallalorSj;//时间
            string CallalorSh;//审核
            string Donforguid;

            int CallalorDc = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs"));
            CallalorDc.ToString();
            Donforguid = "";
            string BeltedorXslx = AldaRaFun.AldaRaRequest("BeltedorXslx");
            string CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
            // Rows per page. The same value sets the TOP size and the offset in the page queries
            // and the page count, so all three must agree.
            int CallalorPageS = 20;//每页记录数
            int CallalorPageN = 0;//当前页
            int CallalorA_Z = 1;//记录计算
            // GetDirData is called before GetMklx. The mode returned by GetMklx later limits the
            // move-target list to directories with the same CallalorMs.
            HdhDataGet.GetDirData(CallalorAllCs);//id|目录id|目录名|栏目模式|内容属性|图片|图片存放目录|引用连接|修饰语|模式|辅助模式|画布专题模式|共享||字段组|参数|||文件夹类型|文件夹属性|文件夹打开方式||
            string CallalorMklx = HdhDataGet.GetMklx(CallalorAllCs);
            CallalorLbxs = AldaRaFun.AldaRaRequest("CallalorLb");

            #region "分页设置参数"
            CallalorZlb = CallalorLbxs;
            // CallalorUrl holds only the directory and is the base of the per-row action links.
            // CallalorPageUrl also carries the CallalorLb, BeltedorXslx and CallalorYn filters, so
            // the page links keep the current filter.
            CallalorUrl = "?CallalorAllCs=" + HttpUtility.UrlEncode(CallalorAllCs);
            CallalorPageUrl = CallalorUrl + "&CallalorLb=" + HttpUtility.UrlEncode(CallalorZlb) + "&BeltedorXslx=" + HttpUtility.UrlEncode(BeltedorXslx) + "&CallalorYn=" + HttpUtility.UrlEncode(CallalorYn);
            CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
            CallalorPageS = 20;
            // The requested page is parsed to a number, and zero becomes 1. The upper limit is
            // applied later, once the total is known.
            CallalorPageN = AldaRaFun.AldaRaGetNum((AldaRaFun.AldaRaRequest("PageNow")));if (CallalorPageN == 0) { CallalorPageN = 1; }
            // The WHERE clause is built once and reused unchanged in the count, the first-page
            // query and the NOT IN subquery, so all three see the same rows. The directory id is
            // forced to a number before it is concatenated.
            CallalorSql = AllVar.DVarSpace + "where " + "CallalorDlb=" + AldaRaFun.AldaRaGetNum(CallalorAllCs) ;
            // The status filter is added only when the request has a value, and single quotes are
            // doubled because the value is placed inside a quoted SQL literal.
            if (!string.IsNullOrEmpty(CallalorYn)) { CallalorSql = CallalorSql + " And CallalorYn='" + CallalorYn.Replace("'", "''") + "'"; }
            // The sub-category filter is added only when present and is converted to a number, so
            // it goes into the SQL unquoted.
            if (!string.IsNullOrEmpty(CallalorLbxs)) { CallalorSql = CallalorSql + " And CallalorLb=" + AldaRaFun.AldaRaGetNum(CallalorLbxs); }
            // Restricts the list to the current user's own records only when both the Glfw value
            // is "2" and the admin level is exactly 2. In any other combination, all records in
            // the directory are counted and listed.
            if (glyInfoOb.Glfw == "2")//自己
            {
                if (AdminQxTemp == 2)
                {
                    CallalorSql = CallalorSql + " and CallalorYh='" + userC + "'";
                }
            }
            sqlZd = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + CallalorSql;
            // CallalorA_Z now holds the total matching rows. It feeds the page count here and the
            // pager at the end.
            CallalorA_Z = AldaRaData.CountCmd(sqlZd);
            // Integer division rounds up to whole pages. For example, 45 rows give (45-1)/20+1 = 3
            // pages, and 40 rows give 39/20+1 = 2. With 0 rows, C# truncates -1/20 to 0, so the
            // result is 1 and page 1 still renders with an empty table.
            int getpages = (CallalorA_Z - 1) / CallalorPageS + 1;//获取总的页数
            // Columns are read back by position in the loop (indexes 0 to 10), so adding or
            // reordering columns here shifts every index there. Only CallalorPl and CallalorYh are
            // read by name.
            sbSql.Append("CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorTp,CallalorBjdw,CallalorGd,CallalorTj,CallalorSp,CallalorTt");
            // The per-record total is a correlated subquery over CallalorDdgl that sums
            // CallalorDdje for orders linked through CallalorZkId, counting only orders with
            // CallalorDdzt=5. When the helper returns "1", the subquery uses isnull. Otherwise the
            // same subquery is written with iif.
            if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
            {
                sbSql.Append(",(select sum(isnull(CallalorDdje,0)) from " + AllVar.SjkQz() + "CallalorDdgl where CallalorZkId=a.CallalorId and CallalorDdzt=5)");
            }
            else
            {
                sbSql.Append(",(select sum(iif(CallalorDdje=null,CallalorDdje,0)) from " + AllVar.SjkQz() + "CallalorDdgl where CallalorZkId=a.CallalorId and CallalorDdzt=5)");
            }
            sbSql.Append(",CallalorPl,CallalorYh");
            // Clamps the page after the count is known. For example, asking for page 9 of 3 gives
            // page 3, so the offset below never skips past every row.
            if (CallalorPageN > getpages) { CallalorPageN = getpages; }
            if (CallalorPageN < 2)
            {
                // Page 1, and any page below 2, takes the newest 20 rows by CallalorSj directly.
                sqlZd = "select top " + CallalorPageS + AllVar.DVarSpace + sbSql.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a " + CallalorSql + " order by  CallalorSj Desc";
            }
            else
            {
                // Later pages skip earlier rows with NOT IN over the first (N-1)*20 ids in the
                // same order. For example, page 3 excludes the top 40 ids and then takes the next
                // 20, newest first.
                sqlZd = "select top " + CallalorPageS + AllVar.DVarSpace + sbSql.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a " + CallalorSql + " And CallalorId Not In(select top " + ((CallalorPageN - 1) * CallalorPageS) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + CallalorSql + " order by  CallalorSj Desc) order by  CallalorSj Desc";
            }
            #endregion

            #region "列表显示"
            // The checkboxes, sort boxes, hidden fields and submit button built below all sit
            // inside this one form, so the batch action posts all of them together.
            mysb.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
            mysb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
            mysb.Append("<tr class='bjsls'><td width=10></td>\n");
            mysb.Append("<td width=50><b class='white'>排序</b></td>\n");
            mysb.Append("<td width=\"260\" align='center'><b class='white'>受款人姓名</b></td>\n");
            mysb.Append("<td width=\"120\" align='center'><b class='white'>发布时间</b></td>\n");
            mysb.Append("<td width=\"230\" align='center'><b class='white'>相关照片</b></td>\n");
            mysb.Append("<td width=\"100\" align='center'><b class='white'>捐款总金额</b></td>\n");
            mysb.Append("<td height=\"30\" align='center'><b class='white'>管理操作</b></td>\n");
            mysb.Append("</tr>\n");

            // Counts the rendered rows. Each count names one checkbox (CallalorDoRecord1, 2 and so
            // on), and the final value goes to the select-all scripts and the CallalorCount hidden
            // field.
            int CallalorSi = 0;
            #region "循环记录集"
            using (DataTable sqlDtDataBaseTable = AldaRaData.GetDataTable(sqlZd))
            {
                foreach (DataRow sqlDtDataBaseRow in sqlDtDataBaseTable.Rows)
                {
                    CallalorSi++;
                    CallalorDZT = sqlDtDataBaseRow[0].ToString();//ID
                    CallalorZjs = sqlDtDataBaseRow[1].ToString();
                    CallalorSj = sqlDtDataBaseRow[2].ToString();//发布时间
                    CallalorSh = sqlDtDataBaseRow[3].ToString();//审核
                    CallalorTu = sqlDtDataBaseRow[4].ToString();//图片
                    CallalorZgjc = sqlDtDataBaseRow[5].ToString();
                    CallalorZdGd = sqlDtDataBaseRow[6].ToString();
                    CallalorZdTj = sqlDtDataBaseRow[7].ToString();//推荐调用
                    CallalorZdSp = sqlDtDataBaseRow[8].ToString();//视频
                    CallalorZdTt = sqlDtDataBaseRow[9].ToString();
                    // Index 10 is the unaliased sum subquery. The value is converted through
                    // AldaRaGetDoubleAll before it is displayed with the currency suffix.
                    double TotalMoney = AldaRaFun.AldaRaGetDoubleAll(sqlDtDataBaseRow[10].ToString());
                    CallalorWzbt = TotalMoney.ToString();
                    // The current sort value goes into a text box named "Px" plus the row id, so a
                    // sort change can be matched to its record on submit.
                    PxsqlAddNum = sqlDtDataBaseRow["CallalorPl"].ToString();
                    CallalorZdlyt = sqlDtDataBaseRow["CallalorYh"].ToString();
                    // Builds the comma list of sort-box names that is posted in PxAddHidn. For
                    // example, rows with ids 7 and 9 give "Px7,Px9".
                    if (PxsqlAdd.Length < 1)
                    {
                        PxsqlAdd = "Px" + CallalorDZT;
                    }
                    else
                    {
                        PxsqlAdd = PxsqlAdd + ",Px" + CallalorDZT;
                    }
                    mysb.Append("<tr><td></td>\n");
                    mysb.Append("<td align='center'>\n<input type=\"text\" value=\"" + PxsqlAddNum + "\" style=\"width:30px;\" name=\"Px" + CallalorDZT + "\"></td>\n");
                    // The label's for attribute points at the checkbox id "a" plus the record id,
                    // so clicking the name toggles that row's checkbox. Both text fields pass
                    // through AldaRaReplaceHtml before output.
                    mysb.Append("<td align='left'><label for=\"a" + CallalorDZT + "\"><input type=checkbox name='CallalorDoRecord" + CallalorSi + "' value='" + CallalorDZT + "' id=\"a" + CallalorDZT + "\" style='Border:0px;'><b class=\"blue\">\n" + AldaRaFun.AldaRaReplaceHtml(CallalorZjs) + "</b>（" + AldaRaFun.AldaRaReplaceHtml(CallalorZgjc) + "）</label></td>\n");
                    mysb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n" + CallalorSj + "</td>\n");
                    mysb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n");
                    // The image path is the upload directory plus the stored file name, and the
                    // onload handler caps the display width at 80 pixels.
                    mysb.Append(" <img src='" + BeltedorUpWj.UpWj_Djml + CallalorTu + "' onload=\"if(this.width>80){this.width=80;}\" />\n");
                    // A video player is added only when the stored video value is longer than 7
                    // characters. Shorter or empty values show the image alone.
                    if (CallalorZdSp.Length > 7)
                    {
                        mysb.Append("<video width='120' height='70' controls='controls'><source src='" + BeltedorUpWj.UpWj_Djml + CallalorZdSp + "' type='video/mp4'></video>\n<br>\n");
                    }
                    mysb.Append("</td>\n");
                    mysb.Append("<td>" + CallalorWzbt + "元 </td>\n");
                    mysb.Append("<td height=\"30\" align='center'>\n");
                    // When either site flag is on, buttons depend on admin level and ownership.
                    // When both are off, the else branch gives every row the edit buttons plus
                    // status-based audit buttons.
                    if (sysSetCs.CallalorHdhzdshysh || sysSetCs.CallalorHdhxzzhfw)
                    {
                        // Above level 1, a user gets buttons only for records whose CallalorYh
                        // matches their session AdminName, after trimming both. Other rows show
                        // only the Wqxzz label linked to "#".
                        if (BeltedorGetFun.FunGetAdminQx() > 1)
                        {
                            if (AldaRaFun.FunGetSesVal(AllVar.AdminName).Trim() == CallalorZdlyt.Trim())
                            {
                                // Only "y", "n" and "d" produce buttons here. Any other status
                                // leaves the owner's cell without edit buttons.
                                switch (CallalorSh)
                                {
                                    case "y":
                                        mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                        mysb.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                        mysb.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                        break;
                                    case "n":
                                        mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Ds, "#", "anonered", "auto", ""));
                                        mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                        mysb.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                        mysb.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                        break;
                                    case "d":
                                        mysb.Append(HdhStruct.FunAnBackHrefCss("已打回，修改提交", CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anonered", "auto", ""));
                                        mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                        mysb.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                        mysb.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            { mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorAllXmCs.Wqxzz, "#", "anonered", "auto", "")); }
                        }
                        else
                        {
                            // At level 1 or below, rows are not filtered by ownership. Status "y"
                            // adds toggles for the Gd, Tj and Tt flags, "n" adds audit links, and
                            // every row ends with the delete button.
                            switch (CallalorSh)
                            {
                                case "y":
                                    mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                    mysb.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                    mysb.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                    // The gdcz link is the same whether the flag is set or not.
                                    // Only the label, the style class and the confirm text change,
                                    // so the target handler receives just the id.
                                    if (CallalorZdGd == "y")
                                    {
                                        mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxGd, CallalorUrl + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorDZT, "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdgdzs));
                                    }
                                    else
                                    {
                                        mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Gd, CallalorUrl + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorDZT, "anblue", BeltedorSetTs.Tsxx_Qdgdcxx));
                                    }
                                    if (CallalorZdTj == "y")
                                    {
                                        mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxTui, CallalorUrl + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorDZT, "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdtjzs));
                                    }
                                    else
                                    {
                                        mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tui, CallalorUrl + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorDZT, "anblue", BeltedorSetTs.Tsxx_Qdtjcxx));
                                    }
                                    if (CallalorZdTt == "y")
                                    {
                                        mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Xt, CallalorUrl + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorDZT, "anonered", BeltedorSetTs.Tsxx_Qdxgcxm));
                                    }
                                    else
                                    {
                                        mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tt, CallalorUrl + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorDZT, "anblue", BeltedorSetTs.Tsxx_Qdxgcxm));
                                    }
                                    break;
                                case "n":
                                    // On this path, approve and send-back link to Auditing.aspx
                                    // and not to CallalorUrl, so these two links carry no
                                    // CallalorAllCs.
                                    mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, "Auditing.aspx?CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anonered", BeltedorTs.Qdshtg));
                                    mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Dh, "Auditing.aspx?CallalorKenbest=shen&CallalorType=d&CallalorId=" + CallalorDZT, "anblue", BeltedorSetAn.An_Dh + "？"));
                                    mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                    mysb.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                    mysb.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                    break;
                                case "d":
                                    mysb.Append(HdhStruct.FunAnBackHrefCss("已打回，等待提交", "#", "anonered", "auto", ""));
                                    mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                    mysb.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                    mysb.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                                    break;
                                default:
                                    break;
                            }
                            mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, CallalorUrl + "&CallalorKenbest=glq&CallalorType=scwz&CallalorId=" + CallalorDZT, "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                        }
                    }
                    else
                    {
                        mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                        mysb.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                        mysb.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                        // Status "t" is handled only on this path. "d" and "t" show only the
                        // approve link, and "n" adds both the send-back and the "t" action.
                        switch (CallalorSh)
                        {
                            case "y":
                                if (CallalorZdGd == "y")
                                {
                                    mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxGd, CallalorUrl + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorDZT, "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdgdzs));
                                }
                                else
                                {
                                    mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Gd, CallalorUrl + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorDZT, "anblue", BeltedorSetTs.Tsxx_Qdgdcxx));
                                }
                                if (CallalorZdTj == "y")
                                {
                                    mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxTui, CallalorUrl + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorDZT, "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdtjzs));
                                }
                                else
                                {
                                    mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tui, CallalorUrl + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorDZT, "anblue", BeltedorSetTs.Tsxx_Qdtjcxx));
                                }
                                if (CallalorZdTt == "y")
                                {
                                    mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Xt, CallalorUrl + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorDZT, "anonered", BeltedorSetTs.Tsxx_Qdxgcxm));
                                }
                                else
                                {
                                    mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tt, CallalorUrl + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorDZT, "anblue", BeltedorSetTs.Tsxx_Qdxgcxm));
                                }
                                break;
                            case "n":
                                mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anonered", BeltedorTs.Qdshtg));
                                mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Dh, CallalorUrl + "&CallalorKenbest=shen&CallalorType=d&CallalorId=" + CallalorDZT, "anblue", BeltedorSetAn.An_Dh + "？"));
                                mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tuig, CallalorUrl + "&CallalorKenbest=shen&CallalorType=t&CallalorId=" + CallalorDZT, "anblue", BeltedorSetAn.An_Tuig + "？"));
                                break;
                            case "d":
                                mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anonered", BeltedorTs.Qdshtg));
                                break;
                            case "t":
                                mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, CallalorUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorDZT, "anonered", BeltedorTs.Qdshtg));
                                break;
                            default:
                                break;
                        }
                        // The video button appears only when the system video setting is "y". The
                        // more-actions block below still adds its own xgsp link to every row.
                        if (AllVar.SysControlVideo == "y")
                        {
                            mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Sp, CallalorUrl + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                        }
                        mysb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, CallalorUrl + "&CallalorKenbest=glq&CallalorType=scwz&CallalorId=" + CallalorDZT, "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                    }

                    #region "ysb更多操作"
                    // These links are added to every row, whatever the flags, level or ownership.
                    // Two of them use the session AdminHref as their base instead of CallalorUrl.
                    mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorAllXmCs.Xgsp, CallalorUrl + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                    mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorAllXmCs.Glwj, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorType=xzwj&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                    mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorAllXmCs.Yjgl, CallalorUrl + "&CallalorKenbest=photo&CallalorIdh=" + CallalorDZT, "anblue", "auto", ""));
                    mysb.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Dmt, CallalorUrl + "&CallalorKenbest=more&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                    mysb.Append(HdhStruct.FunAnBackHrefCss("捐款明细", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=zkmx&CallalorId=" + CallalorDZT, "anblue", "auto", ""));
                    mysb.Append(HdhAdminMain.HdhHtyl("did|" + CallalorDZT, "anonered"));
                    mysb.Append("</td>\n");
                    #endregion
                    mysb.Append("</tr>\n");
                }
            }
            #endregion
            // sqlZd is cleared here and then reused for the move-target queries.
            sqlZd = "";
            mysb.Append("</table>\n");
            #endregion

            #region "底部操作"
            mysb.Append("<div class='CallalorNoBorder'>\n");
            // Each select-all script receives the rendered row count, so it can reach the
            // checkboxes CallalorDoRecord1 through CallalorDoRecordN.
            mysb.Append("<input type=button value='" + BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + CallalorSi + ")' class=\"antjk\"><input type=button value='" + BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + CallalorSi + ")' class=\"antjk\"><input type=button value='" + BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + CallalorSi + ")' class=\"antjk\">\n");
            // The directory and sub-category values go back into hidden fields, HTML-attribute
            // encoded, so the batch handler knows which list was shown.
            mysb.Append("<input type=hidden name=CallalorZlb value='" + HttpUtility.HtmlAttributeEncode(CallalorZlb) + "'><input type=hidden name=CallalorAllCs value='" + HttpUtility.HtmlAttributeEncode(CallalorAllCs) + "'>\n");
            mysb.Append("<input type=hidden name=CallalorCount value='" + CallalorSi + "'><b style='color:#ff0000;'>" + BeltedorSetTs.Tsxx_Xzndcz + "：</b>\n");
            #region "移动"
            // The move option and its select list are rendered only when at least one directory
            // shares this directory's mode. Otherwise the delete and sort options are the only
            // choices.
            sqlZd = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlm " + " where CallalorMs='" + CallalorMklx + "'";
            if (AldaRaData.CountCmd(sqlZd) > 0)
            {
                mysb.Append("<input type=radio name=DoChoice value='moveto' checked style='Border:0px;'>" + BeltedorAllXmCs.Zyd + "<select name=CallalorMoveToInput size=1><Option Value='0'>--" + BeltedorAllXmCs.Qxz + "--</Option>\n");
                sqlZd = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm " + " where CallalorMs='" + CallalorMklx + "' order by CallalorLb asc, CallalorPl asc";
                using (DataTable sqlDtDataBaseTable = AldaRaData.GetDataTable(sqlZd))
                {
                    foreach (DataRow sqlDtDataBaseRow in sqlDtDataBaseTable.Rows)
                    {
                        CallalorZuiTing = sqlDtDataBaseRow[0].ToString();
                        CallalorZgjc = sqlDtDataBaseRow[1].ToString();
                        mysb.Append("<option value='" + CallalorZuiTing + "'>\n" + CallalorZgjc + "</option>\n");
                        // For each directory, a second query fetches its sub-categories in
                        // CallalorPl order and lists them right under their parent.
                        sqlZd = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb " + " where CallalorDlb=" + CallalorZuiTing + " order by CallalorPl asc";
                        using (DataTable sqlDtDataBaseTable1 = AldaRaData.GetDataTable(sqlZd))
                        {
                            foreach (DataRow sqlDtDataBaseRow1 in sqlDtDataBaseTable1.Rows)
                            {
                                CallalorFbr = sqlDtDataBaseRow1[0].ToString();
                                CallalorTu = sqlDtDataBaseRow1[1].ToString();
                                // A sub-category option's value is the parent id and the child id
                                // joined by "|", while a top-level option's value is the bare id,
                                // so the handler can tell a directory target from a sub-category
                                // target.
                                mysb.Append("<option value='" + CallalorZuiTing + "|" + CallalorFbr + "'>\n&nbsp;&nbsp;|__" + CallalorTu + "</option>\n");
                            }
                        }
                    }
                }
                mysb.Append("</select>\n");
            }
            mysb.Append("<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorSetAn.An_Sc);
            mysb.Append("<input type=radio name=DoChoice value='sortnow' style='Border:0px;'>" + BeltedorSetAn.An_Pxxg);
            // The fixed CallalorKenbest value routes the submitted form to the batch handler,
            // which reads DoChoice to choose move, delete or sort.
            mysb.Append("<input type=hidden name=CallalorKenbest value='donfordoallchoice'>\n");
            // Posts the list of sort-box names built in the row loop, so the sort choice knows
            // which Px fields to read.
            mysb.Append("<input type=hidden name=PxAddHidn value='" + PxsqlAdd + "'>\n");//批量修改排序用的字段
            mysb.Append("<input type=submit value='" + BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + BeltedorSetTs.Tsxx_Qdczcl + "');\">\n");
            mysb.Append("</div>\n");
            #endregion
            mysb.Append("</form>\n");
            // The pager sits outside the form and gets the total, page size, clamped page and the
            // filtered page URL.
            mysb.Append(BeltedorGetFun.FunGetPage(CallalorA_Z, CallalorPageS, CallalorPageN, CallalorPageUrl));
            return mysb.ToString();
            #endregion
        }
     
    }
}
