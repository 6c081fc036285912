/*
 * Renders the administrator list page for donation items as one HTML string: a filtered, paged
 * table of rows with per-row action links, followed by a batch-operation form and a pager.
 * NewsList first turns request values and the current administrator's scope into a shared WHERE
 * clause, then uses it both to count rows and to fetch the current page. Each row shows its image,
 * optional video and total donated amount, then action links chosen by the review flags from
 * GetControl, the permission level and the row's status column. After the rows, it builds the
 * batch form from the column and sub-category tables, then the pager links that keep the same
 * filters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Security.Cryptography;

using TalraRa;
using AldaRaSub;
using FennoNor;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.Plugin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Aspose.Cells;
//捐赠管理
namespace AldaRa.AppCode.HdhContent
{
    /// <summary>
    /// Replaces only the list rendering inherited from hdhNews; everything else comes from the base
    /// class.
    /// </summary>
    public class hdhDonate : hdhNews
    {
        /// <summary>
        /// Returns finished HTML and writes nothing to the database; only SELECT statements are
        /// run. Every link it emits routes back through CallalorAllCs, with the requested action in
        /// CallalorKenbest and CallalorType.
        /// </summary>
        public override string NewsList(string CallalorAllCs, string CallalorKenbest="")
        {
            HdhGetSub.DoDirExists(CallalorAllCs);
            GetGlyInfo GlyInfoClass = new GetGlyInfo();
            BeltedorSetXm HdhXm = new BeltedorSetXm();
            BeltedorAllCw HdhCw = new BeltedorAllCw();             
            BeltedorGetFun.FunGetAdminQx();
            StringBuilder HdhStr = new StringBuilder();
            // SetValue must run before Glfw is read further down, because that value narrows the
            // query to the administrator's own rows.
            GlyInfoClass.SetValue("");
            GetControl G = new GetControl();
            // getCsYn is called before the loop reads CallalorHdhzdshysh and CallalorHdhxzzhfw,
            // which choose the action-link branch for every row.
            G.getCsYn();
            StringBuilder SbNn = new StringBuilder(); //建立内层值变量
            // Session value for the current administrator, matched against CallalorYh when the
            // scope restriction applies.
            string ESACdm = AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesAdmin);
            string HdhId = "0";
            string PxAddHidn = "";
            string HdhSelect;
            string HdhId2, HdhName, HdhTjf, HdhYn, HdhTu, HdhEig;
            string HdhGd, HdhTj, HdhSj, HdhTt, HdhTpldsl;
            string Yhmc = "";
            string HdhTypeCnHdm;
            string HdhZdBh = TalraRa.AllVar.SysGgsxCpgg;
            string HdhGjz = "";
            string RowLx = "";
            int PageSize, TotalPage, TotalNumber, PageNumber;
            // Fixed page size of 20 rows, used by the count, the TOP clauses, the skip count and
            // the pager.
            PageSize = 20;
            PageNumber = 0; TotalNumber = 1;
            string CallalorIdn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs")).ToString();
            string ReturnValue = ""; string XslxWz = AldaRaFun.AldaRaRequest("HdhXslx");

            // GetMklx supplies the module type that later selects which column list fills the
            // move-to drop-down.
            HdhDataGet.GetDirData(CallalorAllCs);
            string HdhZlb = HdhDataGet.GetMklx(CallalorAllCs);
            // Base query string for every per-row action link; each link appends its own action
            // and the row id.
            string HrefNews = "?CallalorAllCs=" + CallalorAllCs;
            HdhYn = AldaRaFun.AldaRaRequest("CallalorYn");

            PageSize = 20;
            // A missing PageNow that yields 0 is treated as page 1.
            PageNumber= AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
            if (PageNumber == 0) { PageNumber = 1; }

              // The WHERE clause starts from the numeric CallalorAllCs, so only records of that
              // section are counted or listed. The same string is reused in the count, the page
              // query and the NOT IN subquery, so a filter added here applies to all three.
              HdhSelect = TalraRa.AllVar.DVarSpace + "where CallalorDlb=" + AldaRaFun.AldaRaGetNum(CallalorAllCs).ToString() + "";
            
            if (HdhYn != null)
            {
                if (HdhYn.Length > 0)
                {
                    // Single quotes are doubled so the status value stays inside its SQL string
                    // literal.
                    HdhSelect = HdhSelect + " And CallalorYn='" + HdhYn.Replace("'", "''") + "'";
                }
            }
            HdhTypeCnHdm = AldaRaFun.AldaRaRequest("CallalorLb");

            if (HdhTypeCnHdm != null)
            {
                if (HdhTypeCnHdm.Length > 0)
                {
                    // The category is passed through AldaRaGetNum, so it goes into the clause as a
                    // number rather than raw text.
                    HdhSelect = HdhSelect + " And CallalorLb=" + AldaRaFun.AldaRaGetNum(HdhTypeCnHdm).ToString() + "";
                }
            }
            if (!string.IsNullOrEmpty(HdhGjz))
            {
                HdhSelect = HdhSelect + " and (CallalorMc like '%" + HdhGjz + "%' Or CallalorGjc like '%" + HdhGjz + "%')";
            }
            // A Glfw value of "2" limits the list to records whose CallalorYh equals the session
            // administrator value.
            if (GlyInfoClass.Glfw == "2")
            {
                
                    HdhSelect = HdhSelect + " and CallalorYh='" + ESACdm + "'";
                
            }
            
            // The pager links carry the category, display type and status filters, so moving
            // between pages keeps the same filtered set.
            string HrefPage = "?CallalorAllCs=" + CallalorAllCs + "&CallalorLb=" + HdhTypeCnHdm + "&HdhXslx=" + XslxWz + "&CallalorYn=" + HdhYn + "";

            string HdhSql;

                // Counts rows with the same WHERE clause as the page query, so the page total
                // matches what can be listed.
                HdhSql = "select count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr" + HdhSelect;       //读取总数
                TotalNumber = AldaRaData.CountCmd(HdhSql);                              //总数
                // Integer ceiling division, always at least 1: 45 rows give (44)/20+1 = 3 pages,
                // 40 give 2, and 0 rows give (-1)/20+1 = 1 because C# division truncates toward
                // zero.
                TotalPage = (TotalNumber - 1) / PageSize + 1;
                // Column order is fixed because the row loop reads them by index 0 to 10. The
                // correlated subquery at index 10 sums CallalorDdje over CallalorDdgl rows that
                // point to this record through CallalorZkId and have CallalorDdzt equal to 5.
                SbNn.Append("CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorTp,CallalorEig,CallalorGd,CallalorTj,CallalorSp,CallalorTt");
                //累计捐赠
                SbNn.Append(",(select sum(CallalorDdje) from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl where CallalorZkId=a.CallalorId and CallalorDdzt=5)");
                // CallalorPl is appended last and is read by name in the loop, not by index.
                SbNn.Append(",CallalorPl");
                
                // Clamps a too-large page request to the last page. With the clamp, the skip count
                // below never goes past the end, and the pager receives a valid page.
                if (PageNumber > TotalPage)//比页总数大
                {
                    PageNumber = TotalPage;
                }
                // Page 1 takes the top 20 newest rows directly. Later pages skip the first
                // (PageNumber-1)*20 ids with a NOT IN subquery under the same filter and ordering,
                // so page 3 excludes the newest 40 ids and takes the next 20. Both queries sort by
                // CallalorSj descending, so the skipped set and the listed set follow one order.
                if (PageNumber < 2)
                {
                    
                    HdhSql = "select top " + PageSize + TalraRa.AllVar.DVarSpace + SbNn.ToString() + "  from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr a " + HdhSelect + " order by  CallalorSj Desc";
                }
                else
                    HdhSql = "select top " + PageSize + TalraRa.AllVar.DVarSpace + SbNn.ToString() + "  from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr a " + HdhSelect + " And CallalorId Not In(select top " + ((PageNumber - 1) * PageSize) + " CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr " + HdhSelect + " order by  CallalorSj Desc) order by  CallalorSj Desc";

            // 列内容标题
            HdhStr.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
            // Header with seven cells, matching the seven cells each data row appends: spacer,
            // checkbox, sort input with name, time, media, amount, actions.
            HdhStr.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
            HdhStr.Append("<tr class='bjsls'><td width=10></td>\n");
            HdhStr.Append("<td width=50><b class='white'>排序</b></td>\n");
            HdhStr.Append("<td width=\"260\" align='center'><b class='white'>物品名称</b></td>\n");
            HdhStr.Append("<td width=\"120\" align='center'><b class='white'>发布时间</b></td>\n");
            HdhStr.Append("<td width=\"230\" align='center'><b class='white'>物品图片</b></td>\n");
            HdhStr.Append("<td width=\"100\" align='center'><b class='white'>捐助数量</b></td>\n");
            HdhStr.Append("<td height=\"30\" align='center'><b class='white'>管理</b></td>\n");
            HdhStr.Append("</tr>\n");

            // Row counter, starting from 1 for the first row. It numbers the checkbox names and is
            // later posted as CallalorCount and passed to the select-all scripts.
            int MywebYnYxz;
            MywebYnYxz = 0;
            
              // The using block disposes the page table when the loop ends, even if rendering
              // throws.
              using (DataTable ZkDt = AldaRaData.GetDataTable(HdhSql))
              {
                foreach (DataRow ZkDr in ZkDt.Rows)
                {
                        MywebYnYxz++;
                        HdhId = ZkDr[0].ToString();
                        HdhName = ZkDr[1].ToString();     
                        HdhSj = ZkDr[2].ToString();
                        HdhTjf = ZkDr[3].ToString();
                        HdhTu = ZkDr[4].ToString();
                        HdhEig = ZkDr[5].ToString();
                        HdhGd = ZkDr[6].ToString();
                        HdhTj = ZkDr[7].ToString();
                        // HdhSelect now holds this row's column 8 value. Both queries are already
                        // built, so the filter text is no longer needed at this point.
                        HdhSelect = ZkDr[8].ToString();
                        HdhTt = ZkDr[9].ToString();
                        //捐赠数量
                        Double HdhDmNum2 = AldaRaFun.AldaRaGetDoubleAll(ZkDr[10].ToString());
                        ReturnValue = HdhDmNum2.ToString();
                        // Current sort value, shown in the editable Px text box of this row.
                        RowLx = ZkDr["CallalorPl"].ToString();
                        // Builds a comma list of sort-box names such as "Px12,Px15". It is posted
                        // in the PxAddHidn hidden field, so the sort-update action can locate each
                        // row's Px input.
                        if (PxAddHidn.Length < 1)
                            PxAddHidn = "Px" + HdhId;
                        else
                            PxAddHidn = PxAddHidn + ",Px" + HdhId;


                        HdhStr.Append("<tr><td></td>\n");
                        HdhStr.Append("<td align='left'><label for=\"a" + HdhId + "\"><input type=checkbox name='CallalorDoRecord" + MywebYnYxz + "' value='" + HdhId + "' id=\"a" + HdhId + "\" style='Border:0px;'></label></td>\n");
                    // The text input is named Px plus the record id, matching the PxAddHidn entry
                    // added for this row. The item name passes through AldaRaReplaceHtml before it
                    // is written out.
                    HdhStr.Append("<td align='center'>\n<input type=\"text\" value=\"" + RowLx + "\" style=\"width:30px;\" name=\"Px" + HdhId + "\">" + AldaRaFun.AldaRaReplaceHtml(HdhName) + "</td>\n");
                        HdhStr.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n" + HdhSj + "</td>\n");
                        HdhStr.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n");
                    // Image path is the upload directory prefix plus the stored file name. The
                    // onload script shrinks images wider than 80 pixels.
                    HdhStr.Append(" <img src='"+ BeltedorUpWj.UpWj_Djml +"" + HdhTu + "' onload=\"if(this.width>80){this.width=80;}\" />\n");
                    // A video player is added only when the stored value is longer than seven
                    // characters. Shorter or empty values show just the image.
                    if (HdhSelect.Length > 7)
                    {
                        HdhStr.Append("<video width='120' height='70' controls='controls'><source src='"+ BeltedorUpWj.UpWj_Djml + "" + HdhSelect + "' type='video/mp4'></video>\n<br>\n");
                    }
                    HdhStr.Append("</td>\n");
                    // Shows the summed donation amount followed by the yuan unit.
                    HdhStr.Append("<td>"+ ReturnValue + "元 </td>\n");
                    HdhStr.Append("<td height=\"30\" align='center'>\n");
                    // Three rendering modes follow. If either review flag is set, links depend on
                    // the permission level and on the row status. If neither is set, the edit and
                    // upload links always appear, followed by status links, an optional video link
                    // and delete.
                    if (G.CallalorHdhzdshysh || G.CallalorHdhxzzhfw)
                    {
                        // A permission level above 1 gets the editing links only when the trimmed
                        // session admin name matches Yhmc. Otherwise a single label pointing to
                        // "#" is shown instead.
                        if (BeltedorGetFun.FunGetAdminQx() > 1)
                        {

                            // Status "y", "n" and "d" each get the edit and both upload links; "n"
                            // and "d" also get a leading red status marker. Any other status adds
                            // nothing here.
                            if (AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminName).Trim() == Yhmc.Trim())
                            {
                                switch (HdhTjf)
                                {
                                    case "y":
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("直接传图", HrefNews + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("载减传图", HrefNews + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        break;
                                    case "n":
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Ds, "#", "anonered", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("直接传图", HrefNews + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("载减传图", HrefNews + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        break;
                                    case "d":
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("已打回，修改提交", HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anonered", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("直接传图", HrefNews + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("载减传图", HrefNews + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        break;
                                }
                            }
                            else
                            {
                                // Label link pointing to "#", so nothing can be done from this
                                // row.
                                HdhStr.Append(HdhStruct.FunAnBackHrefCss(HdhXm.Wqxzz, "#", "anonered", "auto", ""));
                            }
                        }
                        else
                        {
                            //审核判断

                            switch (HdhTjf)
                                {
                                    // Status "y" gets the edit and upload links plus three
                                    // toggles. Each toggle shows its cancel wording in red when
                                    // the matching flag (CallalorGd, CallalorTj, CallalorTt) is
                                    // "y", and its set wording in blue otherwise. Every toggle has
                                    // a confirmation prompt.
                                    case "y":

                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("直接传图", HrefNews + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("载减传图", HrefNews + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                       
                                        if (HdhGd == "y")
                                        {
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxGd, HrefNews + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + HdhId + "", "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdgdzs));
                                        }
                                        else
                                        {
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Gd, HrefNews + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + HdhId + "", "anblue", BeltedorSetTs.Tsxx_Qdgdcxx));
                                        }
                                        if (HdhTj == "y")
                                        {
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxTui, HrefNews + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + HdhId + "", "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdtjzs));
                                        }
                                        else
                                        {
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tui, HrefNews + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + HdhId + "", "anblue", BeltedorSetTs.Tsxx_Qdtjcxx));
                                        }
                                        if (HdhTt == "y")
                                        {
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Xt, HrefNews + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + HdhId + "", "anonered", BeltedorSetTs.Tsxx_Qdxgcxm));
                                        }
                                        else
                                        {
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tt, HrefNews + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + HdhId + "", "anblue", BeltedorSetTs.Tsxx_Qdxgcxm));
                                        }
                                        break;
                                    case "n":                                            
                                            // In this branch the approve and return links go to
                                            // Auditing.aspx rather than through HrefNews; the
                                            // return link carries CallalorType=d.
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, "Auditing.aspx?CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anonered", BeltedorTs.Qdshtg));
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Dh, "Auditing.aspx?CallalorKenbest=shen&CallalorType=d&CallalorId=" + HdhId + "", "anblue", BeltedorSetAn.An_Dh + "？"));
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCss("直接传图", HrefNews + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                            HdhStr.Append(HdhStruct.FunAnBackHrefCss("载减传图", HrefNews + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                            break;
                                    case "d":
                                        // Returned rows get a red marker pointing to "#" plus the
                                        // usual edit and upload links.
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("已打回，等待提交", "#", "anonered", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("直接传图", HrefNews + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("载减传图", HrefNews + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                                        break;

                                }
                            // Delete is added for every row in this branch, whatever the status,
                            // and uses a confirmation prompt.
                            HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, HrefNews + "&CallalorKenbest=glq&CallalorType=scwz&CallalorId=" + HdhId + "", "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                        }
                    }
                    else
                    {
                        // With neither review flag set, edit and both upload links come first for
                        // every row, before the status-specific links.
                        HdhStr.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("直接传图", HrefNews + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                        HdhStr.Append(HdhStruct.FunAnBackHrefCss("载减传图", HrefNews + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                        // Same toggle logic as the reviewed branch for status "y". Status "n" gets
                        // approve, return and a third review link with CallalorType=t, all going
                        // through HrefNews instead of Auditing.aspx.
                        switch (HdhTjf)
                        {
                            case "y":
                               
                                if (HdhGd == "y")
                                {
                                    HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxGd, HrefNews + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + HdhId + "", "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdgdzs));
                                }
                                else
                                {
                                    HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Gd, HrefNews + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + HdhId + "", "anblue", BeltedorSetTs.Tsxx_Qdgdcxx));
                                }
                                if (HdhTj == "y")
                                {
                                    HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxTui, HrefNews + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + HdhId + "", "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdtjzs));
                                }
                                else
                                {
                                    HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tui, HrefNews + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + HdhId + "", "anblue", BeltedorSetTs.Tsxx_Qdtjcxx));
                                }
                                if (HdhTt == "y")
                                {
                                    HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Xt, HrefNews + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + HdhId + "", "anonered", BeltedorSetTs.Tsxx_Qdxgcxm));
                                }
                                else
                                {
                                    HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tt, HrefNews + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + HdhId + "", "anblue", BeltedorSetTs.Tsxx_Qdxgcxm));
                                }

                                break;
                            case "n":
                                HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anonered", BeltedorTs.Qdshtg));
                                HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Dh, HrefNews + "&CallalorKenbest=shen&CallalorType=d&CallalorId=" + HdhId + "", "anblue", BeltedorSetAn.An_Dh + "？"));
                                HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tuig, HrefNews + "&CallalorKenbest=shen&CallalorType=t&CallalorId=" + HdhId + "", "anblue", BeltedorSetAn.An_Tuig + "？"));

                                break;
                            case "d":
                                    HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anonered", BeltedorTs.Qdshtg));
                                break;
                            // Status "d" and "t" both offer only the approve link.
                            case "t":
                                HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, HrefNews + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + HdhId + "", "anonered", BeltedorTs.Qdshtg));
                                break;
                        }
                        //视频判断
                        if (TalraRa.AllVar.SysControlVideo == "y")
                        {
                            // The video link appears only when the SysControlVideo setting is "y".
                            HdhStr.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Sp, HrefNews + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                        }
                         // Delete is always appended in this branch, after the optional video
                         // link.
                         HdhStr.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, HrefNews + "&CallalorKenbest=glq&CallalorType=scwz&CallalorId=" + HdhId + "", "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                    }                    
                    //参数设置


                    HdhStr.Append(HdhStruct.FunAnBackHrefCss(HdhXm.Xgsp, HrefNews + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                    // Unlike the other links, this one starts from the session AdminHref value
                    // instead of HrefNews.
                    HdhStr.Append(HdhStruct.FunAnBackHrefCss(HdhXm.Glwj, AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorKenbest=add&CallalorType=xzwj&CallalorId=" + HdhId + "", "anblue", "auto", ""));
                   
                    // The photo link passes the id as CallalorIdh rather than CallalorId.
                    HdhStr.Append(HdhStruct.FunAnBackHrefCss(HdhXm.Yjgl, HrefNews + "&CallalorKenbest=photo&CallalorIdh=" + HdhId + "", "anblue", "auto", ""));
                    
                    HdhStr.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Dmt, HrefNews + "&CallalorKenbest=more&CallalorId=" + HdhId + "", "anblue", "auto", ""));

                    // HdhHtyl gets a "did|" prefix plus the record id and the red style name.
                    // These last links are added to every row, whichever branch ran.
                    HdhStr.Append(HdhAdminMain.HdhHtyl("did|" + HdhId + "", "anonered"));
                    HdhStr.Append("</td>\n");
                    HdhStr.Append("</tr>\n");
                }

                ZkDt.Dispose();
              }
            
            // Clears the page query before HdhSql is reused for the batch-form queries.
            HdhSql = "";

            HdhStr.Append("</table>\n");

            //批量操作
            HdhStr.Append("<div class='CallalorNoBorder'>\n");
            // The select-all, deselect-all and invert buttons get the row count, so the scripts
            // can reach CallalorDoRecord1 to CallalorDoRecordN.
            HdhStr.Append("<input type=button value='" + TalraRa.BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + MywebYnYxz + ")' class=\"antjk\"><input type=button value='" + TalraRa.BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + MywebYnYxz + ")' class=\"antjk\"><input type=button value='" + TalraRa.BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + MywebYnYxz + ")' class=\"antjk\">\n");

            // HdhTypeCnHdm still holds the requested category here. This must run before the
            // drop-down loop below, which overwrites that variable with sub-category ids.
            HdhStr.Append("<input type=hidden name=CallalorZlb value='" + HttpUtility.HtmlEncode(HdhTypeCnHdm) + "'><input type=hidden name=CallalorAllCs value='" + CallalorAllCs + "'>\n");
            HdhStr.Append("<input type=hidden name=CallalorCount value='" + MywebYnYxz + "'><b style='color:#ff0000;'>" + TalraRa.BeltedorSetTs.Tsxx_Xzndcz + "：</b>\n");
            // The move-to choice is offered only when at least one column row has CallalorMs equal
            // to this module type.
            HdhSql = "select Count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm  where CallalorMs='" + HdhZlb + "'";

            //操作选择
            if (AldaRaData.CountCmd(HdhSql) > 0)
            {
                // Move-to is the default batch choice. Option value 0 is the placeholder entry.
                HdhStr.Append("<input type=radio name=DoChoice value='moveto' checked style='Border:0px;'>" + HdhXm.Zyd + "<select name=CallalorMoveToInput size=1><Option Value='0'>--" + HdhXm.Qxz + "--</Option>\n");

                // Columns are listed by CallalorLb, then CallalorPl. Each one is followed at once
                // by its own sub-categories, so the list reads as a tree.
                HdhSql = "select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm  where CallalorMs='" + HdhZlb + "' order by CallalorLb asc, CallalorPl asc";
                using (DataTable zk_Dt2 = AldaRaData.GetDataTable(HdhSql))
                {
                foreach (DataRow zk_Dr2 in zk_Dt2.Rows)
                {
                    HdhId2 = zk_Dr2[0].ToString();
                    HdhName = zk_Dr2[1].ToString();
                    HdhStr.Append("<option value='" + HdhId2 + "'>\n" + HdhName + "</option>\n");
                    
                    
                    // Sub-categories are the CallalorWzLb rows whose CallalorDlb equals the
                    // current column id.
                    HdhSql = "select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzLb  where CallalorDlb=" + HdhId2 + " order by CallalorPl asc";
                    using (DataTable zk_Dt = AldaRaData.GetDataTable(HdhSql))
                    {
                    foreach (DataRow zk_Dr in zk_Dt.Rows)
                    {
                        HdhTypeCnHdm = zk_Dr[0].ToString();
                        HdhName = zk_Dr[1].ToString();

                        // Option values combine column and sub-category as "columnId|subId", for
                        // example "3|8". Plain column options carry only the column id. The "|__"
                        // prefix indents the text under its column.
                        HdhStr.Append("<option value='" + HdhId2 + "|" + HdhTypeCnHdm + "'>\n&nbsp;&nbsp;|__" + HdhName + "</option>\n");
                        
                    }
                    zk_Dt.Dispose();
                    }
                }
                }
                HdhStr.Append("</select>\n");
            }
            // Delete and sort-update radios are always offered, even when the move-to drop-down
            // was left out.
            HdhStr.Append("<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorSetAn.An_Sc);
                HdhStr.Append("<input type=radio name=DoChoice value='sortnow' style='Border:0px;'>" + BeltedorSetAn.An_Pxxg);

            // Posted value of CallalorKenbest naming the batch action. The chosen DoChoice radio
            // then tells which operation to run.
            HdhStr.Append("<input type=hidden name=CallalorKenbest value='donfordoallchoice'>\n");
            // Carries the list of sort-box names built in the loop, for the sort-update choice.
            HdhStr.Append("<input type=hidden name=PxAddHidn value='" + PxAddHidn + "'>\n");
            // The submit button runs checkclick with a confirmation message before the form posts.
            HdhStr.Append("<input type=submit value='" + TalraRa.BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + BeltedorSetTs.Tsxx_Qdczcl + "');\">\n");
            HdhStr.Append("</div>\n");
            HdhStr.Append("</form>\n");            

            // Pager uses the clamped page number, the full filtered count and HrefPage, so its
            // links keep the current filters.
            HdhStr.Append(BeltedorGetFun.FunGetPage(TotalNumber, PageSize, PageNumber, HrefPage));

            
            // The caller gets table, batch form and pager as a single HTML string.
            return HdhStr.ToString();
        }

    }
}
