/*
 * Builds the admin listing page for one column's activity records as a single HTML string. It
 * reads filter and page values from the request and assembles one WHERE clause, which feeds both a
 * row count and a paged top-N query. Each record becomes a table row with a sort box, a selection
 * checkbox, media previews, the summed amount of its status-5 orders, and action links chosen by
 * permission flags and audit status. Below the table it writes the batch form for move, delete and
 * re-sort, then a pager. The filter query string is built once and reused in every link and in the
 * pager, so the filters survive navigation.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FennoNor;
using AldaRaSub;
using TalraRa;

namespace AldaRa.AppCode.BeltedorContent
{
    /// <summary>
    /// Inherits from HdhContent.hdhNews and overrides only its NewsList rendering.
    /// </summary>
    public class beltedorActivity:HdhContent.hdhNews
    {
        #region//信息列表
        /// <summary>
        /// Returns the complete markup. CallalorAllCs is the column id: it is turned into a number
        /// for the CallalorDlb filter and echoed into links and a hidden field. CallalorKenbest is
        /// accepted but not read in this method.
        /// </summary>
        public override string NewsList(string CallalorAllCs, string CallalorKenbest = "")
        {
            //创建目录
            HdhGetSub.DoDirExists(CallalorAllCs);
            AppCode.AppSys.GetGlyInfo hglyInfo = new AppCode.AppSys.GetGlyInfo();
            BeltedorSetXm hallXm = new BeltedorSetXm();
            BeltedorAllCw rallCw = new BeltedorAllCw();
            string hdAs_Qx = BeltedorGetFun.FunGetAdminQx().ToString();
            StringBuilder mMyBuilder = new StringBuilder();
            // SetValue runs before Glfw is read further down, where Glfw decides whether the list
            // is limited to the current admin's own records.
            hglyInfo.SetValue("");
            AppCode.AppSys.GetControl BeltedorControl = new AppCode.AppSys.GetControl();
            // getCsYn is called before the CallalorHdhzdshysh and CallalorHdhxzzhfw flags are read
            // in the row loop, where those flags pick which set of action links each row gets.
            BeltedorControl.getCsYn();
            StringBuilder Donforstr = new StringBuilder();
            // This session value is compared with each record's CallalorYh column when Glfw is
            // "2".
            string CallalorAdd = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            string CallalorKon = "0";
            string CallalorPxSk = "";
            string CallalorSql;
            string CallalorPx;
            string DonforlxMs = "";
            string CallalorId, CallalorMc, CallalorSj, CallalorYn, CallalorTp, CallalorEig, CallalorDayIndex, CallalorTj, CallalorSp, CallalorLrr;
            string CallalorSPTP = "";
            string CallalorSptmc = AllVar.SysGgsxCpgg;
            string CallalorGjc = "";
            string CallalorTt = "";
            string CallalorGdzt, CallalorXtzt;
            string CallalorGrade, CallalorLx;
            int DonforiNum = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs"));
            string DonforiName = DonforiNum.ToString();
            string CallalorJe = "";
            // These two request values are only carried into the link query string. CallalorYn is
            // read again into CallalorLx so it can also act as a filter.
            string CallalorCallalorZptp = AldaRaFun.AldaRaRequest("BeltedorXslx");
            string CallalorHd_Hb_Fgdd = AldaRaFun.AldaRaRequest("CallalorYn");
            //分页公共变量
            int pagesize = 20;
            int pagenow = 0;
            int i_total = 1;
            //取栏目
            HdhDataGet.GetDirData(CallalorAllCs);
            // The column's module type, used later to list the columns a record can be moved to.
            DonforlxMs = HdhDataGet.GetMklx(CallalorAllCs);
            CallalorPx = AldaRaFun.AldaRaRequest("CallalorLb");
            CallalorGrade = CallalorPx;
            CallalorLx = AldaRaFun.AldaRaRequest("CallalorYn");
            // Every filter value is URL-encoded and prefixed to every action link and to the
            // pager. For example, column 5 with category 2 gives
            // "?CallalorAllCs=5&CallalorLb=2&BeltedorXslx=&CallalorYn=".
            string CallalorLy = "?CallalorAllCs=" + HttpUtility.UrlEncode(CallalorAllCs) + "&CallalorLb=" + HttpUtility.UrlEncode(CallalorPx) + "&BeltedorXslx=" + HttpUtility.UrlEncode(CallalorCallalorZptp) + "&CallalorYn=" + HttpUtility.UrlEncode(CallalorHd_Hb_Fgdd);
            pagesize = 20;
            pagenow = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
            // A page number of 0 from AldaRaGetNum is treated as page 1.
            if (pagenow == 0)
            {
                pagenow = 1;
            }

            // The WHERE clause starts with AllVar.DVarSpace and the numeric column id. The count,
            // the page query and the skip subquery all share it unchanged, so they agree on the
            // same row set.
            CallalorSql = AllVar.DVarSpace + "where CallalorDlb=" + AldaRaFun.AldaRaGetNum(CallalorAllCs);
            if ((CallalorLx != null) && CallalorLx.Length > 0)
            {
                // The status filter is a quoted text literal, and doubling single quotes keeps a
                // value such as O'x inside the literal.
                CallalorSql = CallalorSql + " And CallalorYn='" + CallalorLx.Replace("'", "''") + "'";
            }
            

            if ((CallalorPx != null) && CallalorPx.Length > 0)
            {
                // The category goes through AldaRaGetNum, so it lands in the SQL as a number
                // rather than as quoted text.
                CallalorSql = CallalorSql + " And CallalorLb=" + AldaRaFun.AldaRaGetNum(CallalorPx);
            }

            //搜索
            if (!string.IsNullOrEmpty(CallalorGjc))
            {
                CallalorSql = CallalorSql + " and (CallalorMc like '%" + CallalorGjc.Replace("'", "''") + "%' Or CallalorGjc like '%" + CallalorGjc.Replace("'", "''") + "%')";
            }

            if (hglyInfo.Glfw == "2")
            {
                // When Glfw is "2", only records whose CallalorYh equals the session admin value
                // are listed. A missing session value becomes an empty string before the quotes
                // are doubled.
                CallalorSql = CallalorSql + " and CallalorYh='" + (CallalorAdd ?? "").Replace("'", "''") + "'";
            }


            string sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + CallalorSql;
            // i_total drives both the page count and the pager at the end.
            i_total = AldaRaData.CountCmd(sql);
            // This is an integer ceiling. 45 rows give (44/20)+1 = 3 pages and 40 rows give
            // (39/20)+1 = 2. With 0 rows, (-1/20) truncates to 0 in C#, so pagecount is 1 and
            // never drops below 1.
            int pagecount = ((i_total - 1) / pagesize) + 1;
            // The loop reads positions 0 to 8, 10 and 11 by index, and reads CallalorYh and
            // CallalorPl by name. Inserting a column anywhere before position 11 therefore shifts
            // the values the loop reads.
            Donforstr.Append("CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorTp,CallalorEig,CallalorGd,CallalorTj,CallalorSp,CallalorYh,CallalorTt");
            // Two syntaxes of the same correlated subquery, chosen by BeltedorGetAcsOrSql. Both
            // sum CallalorDdje over CallalorDdgl rows whose CallalorZkId equals the outer
            // a.CallalorId and whose CallalorDdzt is 5, counting null amounts as 0.
            if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
            {
                Donforstr.Append(",(select sum(isnull(CallalorDdje,0)) from " + AllVar.SjkQz() + "CallalorDdgl where CallalorZkId=a.CallalorId and CallalorDdzt=5)");
            }
            else { Donforstr.Append(",(select sum(iif(isnull(CallalorDdje),0,CallalorDdje)) from " + AllVar.SjkQz() + "CallalorDdgl where CallalorZkId=a.CallalorId and CallalorDdzt=5)"); }
            // CallalorPl is appended after the sum so the amount stays at position 11.
            Donforstr.Append(",CallalorPl");

            // The requested page is clamped to the last page: PageNow=7 with 3 pages shows page 3.
            if (pagenow > pagecount)
            {
                pagenow = pagecount;
            }

            // Page 1, and any value below 2, simply takes the 20 newest rows by CallalorSj.
            if (pagenow < 2)
            {
                sql = "select top " + pagesize + AllVar.DVarSpace + Donforstr + "  from " + AllVar.SjkQz() + "CallalorWzLr a " + CallalorSql + " order by  CallalorSj Desc";
            }
            else
            {
                // Later pages skip rows by excluding the ids of the first (pagenow-1)*pagesize
                // rows in the same order. Page 3 excludes the top 40 ids and then takes the next
                // 20. The table is aliased as a here so the amount subquery can refer to
                // a.CallalorId.
                sql = "select top " + pagesize + AllVar.DVarSpace + Donforstr + "  from " + AllVar.SjkQz() + "CallalorWzLr a " + CallalorSql + " And CallalorId Not In(select top " + ((pagenow - 1) * pagesize) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + CallalorSql + " order by  CallalorSj Desc) order by  CallalorSj Desc";
            }

            // The form carries the checkboxes, the sort boxes and the batch controls, and posts
            // back to the same page with acton=ok.
            mMyBuilder.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
            mMyBuilder.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
            mMyBuilder.Append("<tr class='bjsls'><td width=10></td>\n");
            // The header labels come from BeltedorSetXm. The seven header cells must line up with
            // the seven cells each row writes.
            mMyBuilder.Append("<td width=50><b class='white'>" + hallXm.Px + "</b></td>\n");
            mMyBuilder.Append("<td width=\"260\" align='center'><b class='white'>" + hallXm.Xm + "</b></td>\n");
            mMyBuilder.Append("<td width=\"120\" align='center'><b class='white'>" + hallXm.Fbsj + "</b></td>\n");
            mMyBuilder.Append("<td width=\"230\" align='center'><b class='white'>" + hallXm.Tp + "</b></td>\n");
            mMyBuilder.Append("<td width=\"100\" align='center'><b class='white'>参与总金额</b></td>\n");
            mMyBuilder.Append("<td height=\"30\" align='center'><b class='white'>" + hallXm.Gl + "</b></td>\n");
            mMyBuilder.Append("</tr>\n");
            // CallalorSlef counts rendered rows and numbers the checkboxes CallalorDoRecord1 to n.
            // The final count goes to the select-all scripts and is posted as CallalorCount.
            int CallalorSlef = 0;
            DataTable CallalorPubDataTable = FennoNor.AldaRaData.GetDataTable(sql);
            foreach (DataRow CallalorPubRow in CallalorPubDataTable.Rows)
            {
                CallalorSlef = CallalorSlef + 1;
                CallalorId = CallalorPubRow[0].ToString();
                CallalorMc = CallalorPubRow[1].ToString();
                CallalorSj = CallalorPubRow[2].ToString();
                CallalorYn = CallalorPubRow[3].ToString();
                CallalorTp = CallalorPubRow[4].ToString();
                CallalorEig = CallalorPubRow[5].ToString();
                CallalorGdzt = CallalorPubRow[6].ToString();
                CallalorTj = CallalorPubRow[7].ToString();
                CallalorSp = CallalorPubRow[8].ToString();
                // Position 10 is CallalorTt, used as the featured flag in the toggles below.
                // Position 9, CallalorYh, is read by name instead.
                CallalorXtzt = CallalorPubRow[10].ToString();
                // A record with no matching orders gets a null sum, which becomes an empty string
                // before AldaRaGetDoubleAll converts it.
                double CallalorDb = AldaRaFun.AldaRaGetDoubleAll(CallalorPubRow[11].ToString());
                CallalorJe = CallalorDb.ToString();
                CallalorLrr = CallalorPubRow["CallalorYh"].ToString();
                CallalorKon = CallalorPubRow["CallalorPl"].ToString();
                // Builds a comma list of sort box names; ids 12 and 15 give "Px12,Px15". It is
                // posted as PxAddHidn so the sortnow action can locate each row's Px field.
                if (CallalorPxSk.Length < 1)
                {
                    CallalorPxSk = "Px" + CallalorId;
                }
                else
                {
                    CallalorPxSk = CallalorPxSk + ",Px" + CallalorId;
                }

                mMyBuilder.Append("<tr><td></td>\n");
                // The sort box is prefilled with CallalorPl and named Px plus the id, matching an
                // entry in the list built above.
                mMyBuilder.Append("<td align='center'>\n<input type=\"text\" value=\"" + CallalorKon + "\" style=\"width:30px;\" name=\"Px" + CallalorId + "\"></td>\n");
                // The checkbox value is the record id, and the label's for a+id makes clicking the
                // name toggle the box. The name and CallalorEig pass through AldaRaReplaceHtml
                // before output.
                mMyBuilder.Append("<td align='left'><label for=\"a" + CallalorId + "\"><input type=checkbox name='CallalorDoRecord" + CallalorSlef + "' value='" + CallalorId + "' id=\"a" + CallalorId + "\" style='Border:0px;'><b class=\"blue\">\n" + AldaRaFun.AldaRaReplaceHtml(CallalorMc) + "</b>（" + AldaRaFun.AldaRaReplaceHtml(CallalorEig) + "）</label></td>\n");
                mMyBuilder.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n" + CallalorSj + "</td>\n");
                mMyBuilder.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n");
                // The image path is the upload root plus the stored file name, and the onload
                // script caps the displayed width at 80 pixels.
                mMyBuilder.Append(" <img src='" + BeltedorUpWj.UpWj_Djml + CallalorTp + "' onload=\"if(this.width>80){this.width=80;}\" />\n");
                // A video player is written only when the stored video path is longer than seven
                // characters; shorter values render no player.
                if (CallalorSp.Length > 7)
                {
                    mMyBuilder.Append("<video width='120' height='70' controls='controls'><source src='" + BeltedorUpWj.UpWj_Djml + CallalorSp + "' type='video/mp4'></video>\n<br>\n");
                }

                mMyBuilder.Append("</td>\n");
                mMyBuilder.Append("<td>"+ CallalorJe + "元 </td>\n");
                mMyBuilder.Append("<td height=\"30\" align='center' style='line-height:200%;'>\n");
                // The details link is built from the session AdminHref rather than CallalorLy, so
                // it does not carry the list filters.
                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("参与明细", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=zkmx&CallalorId=" + CallalorId, "anblue"));
                // Three link sets are possible. With either control flag on, FunGetAdminQx above 1
                // gets the owner-only set and 1 or below gets the full managing set. With both
                // flags off, the else branch gives edit links plus audit links that target this
                // page.
                if ((BeltedorControl.CallalorHdhzdshysh) || (BeltedorControl.CallalorHdhxzzhfw))
                {
                    if (BeltedorGetFun.FunGetAdminQx() > 1)
                    {
                        //编辑本人
                        if (AldaRaFun.FunGetSesVal(AllVar.AdminName).Trim() == CallalorLrr.Trim())
                        {
                            // Status n adds a red "#" label before the links, and status d adds a
                            // resubmit link to the same edit URL. Any status other than y, n or d
                            // produces no links from this switch.
                            switch (CallalorYn)
                            {
                                case "y":
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anblue"));
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorLy + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorId, "anblue"));
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorLy + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorId, "anblue"));
                                    break;
                                case "n":
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Ds, "#", "anonered"));
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anblue"));
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorLy + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorId, "anblue"));
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorLy + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorId, "anblue"));
                                    break;
                                case "d":
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("已打回，修改提交", CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anonered"));
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anblue"));
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorLy + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorId, "anblue"));
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorLy + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorId, "anblue"));
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(hallXm.Wqxzz, "#", "anonered"));
                        }
                    }
                    else
                    {
                        // Managing set for permission level 1 or below. The approve and return
                        // links for status n target Auditing.aspx, and the delete link after the
                        // switch is added for every status.
                        switch (CallalorYn)
                        {
                            case "y":
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anblue"));
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorLy + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorId, "anblue"));
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorLy + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorId, "anblue"));
                                //是否固顶
                                if (CallalorGdzt == "y")
                                {
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxGd, CallalorLy + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorId, "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdgdzs));
                                }
                                else
                                {
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Gd, CallalorLy + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdgdcxx));
                                }
                                //是否推荐
                                if (CallalorTj == "y")
                                {
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxTui, CallalorLy + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorId, "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdtjzs));
                                }
                                else
                                {
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tui, CallalorLy + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdtjcxx));
                                }
                                //是否特推
                                if (CallalorXtzt == "y")
                                {
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Xt, CallalorLy + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorId, "anonered", BeltedorSetTs.Tsxx_Qdxgcxm));
                                }
                                else
                                {
                                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tt, CallalorLy + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdxgcxm));
                                }
                                break;
                            case "n":
                                // Pending records get approve and return links, each with a
                                // confirm prompt, followed by the usual edit and upload links.
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, "Auditing.aspx?CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anonered", BeltedorTs.Qdshtg));
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Dh, "Auditing.aspx?CallalorKenbest=shen&CallalorType=d&CallalorId=" + CallalorId, "anblue", BeltedorSetAn.An_Dh + "？"));
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anblue"));
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorLy + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorId, "anblue"));
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorLy + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorId, "anblue"));
                                break;
                            case "d":
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("已打回，等待提交", "#", "anonered"));
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anblue"));
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorLy + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorId, "anblue"));
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorLy + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorId, "anblue"));
                                break;
                        }
                        mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, CallalorLy + "&CallalorKenbest=glq&CallalorType=scwz&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                    }
                }
                else
                {
                    //编辑
                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anblue"));
                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("直接传图", CallalorLy + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorId, "anblue"));
                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCss("载减传图", CallalorLy + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorId, "anblue"));
                    //审核状态
                    switch (CallalorYn)
                    {
                        case "y":
                            //是否固顶
                            if (CallalorGdzt == "y")
                            {
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxGd, CallalorLy + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorId, "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdgdzs));
                            }
                            else
                            {
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Gd, CallalorLy + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdgdcxx));
                            }
                            //是否推荐
                            if (CallalorTj == "y")
                            {
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_QxTui, CallalorLy + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorId, "anonered", BeltedorSetTs.Tsxx_Qdqxcxxdtjzs));
                            }
                            else
                            {
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tui, CallalorLy + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdtjcxx));
                            }
                            //是否特推
                            if (CallalorXtzt == "y")
                            {
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Xt, CallalorLy + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorId, "anonered", BeltedorSetTs.Tsxx_Qdxgcxm));
                            }
                            else
                            {
                                mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tt, CallalorLy + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdxgcxm));
                            }
                            break;
                        case "n":
                            // Pending records get approve, return (type d) and retreat (type t)
                            // links. Returned or retreated records get only the approve link.
                            mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anonered", BeltedorTs.Qdshtg));
                            mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Dh, CallalorLy + "&CallalorKenbest=shen&CallalorType=d&CallalorId=" + CallalorId, "anblue", BeltedorSetAn.An_Dh + "？"));
                            mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tuig, CallalorLy + "&CallalorKenbest=shen&CallalorType=t&CallalorId=" + CallalorId, "anblue", BeltedorSetAn.An_Tuig + "？"));
                            break;
                        case "d":
                            mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anonered", BeltedorTs.Qdshtg));
                            break;
                        case "t":
                            mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sh, CallalorLy + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorId, "anonered", BeltedorTs.Qdshtg));
                            break;
                    }

                    // The video edit link is shown only when the system video switch is "y".
                    if (AllVar.SysControlVideo == "y")
                    {
                        mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Sp, CallalorLy + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + CallalorId, "anblue"));
                    }

                    mMyBuilder.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, CallalorLy + "&CallalorKenbest=glq&CallalorType=scwz&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                }

                // These four links are appended to every row, whichever permission branch ran.
                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(hallXm.Xgsp, CallalorLy + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + CallalorId, "anblue"));
                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(hallXm.Yjgl, CallalorLy + "&CallalorKenbest=photo&CallalorIdh=" + CallalorId, "anblue"));
                mMyBuilder.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Dmt, CallalorLy + "&CallalorKenbest=more&CallalorId=" + CallalorId, "anblue"));
                // HdhHtyl receives "did|" plus the record id.
                mMyBuilder.Append(HdhAdminMain.HdhHtyl("did|" + CallalorId, "anonered"));
                mMyBuilder.Append("</td>\n");
                mMyBuilder.Append("</tr>\n");
            }
            // The query text is cleared and the page table is disposed once all rows are written.
            sql = ""; CallalorPubDataTable.Dispose();
            mMyBuilder.Append("</table>\n");
            mMyBuilder.Append("<div class='CallalorNoBorder'>\n");
            // Each select-all button script receives the rendered row count so it knows how many
            // numbered checkboxes to touch.
            mMyBuilder.Append("<input type=button value='" + BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + CallalorSlef + ")' class=\"antjk\"><input type=button value='" + BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + CallalorSlef + ")' class=\"antjk\"><input type=button value='" + BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + CallalorSlef + ")' class=\"antjk\">\n");
            // The hidden category and column values are HTML-attribute-encoded before being
            // written into value attributes.
            mMyBuilder.Append("<input type=hidden name=CallalorZlb value='" + HttpUtility.HtmlAttributeEncode(CallalorPx) + "'><input type=hidden name=CallalorAllCs value='" + HttpUtility.HtmlAttributeEncode(CallalorAllCs) + "'>\n");
            mMyBuilder.Append("<input type=hidden name=CallalorCount value='" + CallalorSlef + "'><b style='color:#ff0000;'>" + BeltedorSetTs.Tsxx_Xzndcz + "：</b>\n");
            // The move option appears only when at least one column shares this column's module
            // type. Otherwise only the delete and sort radios are written, and none of the radios
            // is checked.
            sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlm  where CallalorMs='" + DonforlxMs + "'";
            //执行总数
            if (AldaRaData.CountCmd(sql) > 0)
            {
                mMyBuilder.Append("<input type=radio name=DoChoice value='moveto' checked style='Border:0px;'>" + hallXm.Zyd + "<select name=CallalorMoveToInput size=1><Option Value='0'>--" + hallXm.Qxz + "--</Option>\n");
                // Target columns are ordered by CallalorLb and then CallalorPl, and each column's
                // categories are loaded with their own query inside the loop.
                sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm  where CallalorMs='" + DonforlxMs + "' order by CallalorLb asc, CallalorPl asc";
                DataTable Ddt = FennoNor.AldaRaData.GetDataTable(sql);
                foreach (DataRow dr in Ddt.Rows)
                {
                    string CallalorDt_dlbid = dr[0].ToString();
                    string CallalorDt_dlbmc = dr[1].ToString();
                    // A column's option value is its id alone, while a category's value is
                    // "column|category", for example "5|12". Value 0 is the placeholder option.
                    mMyBuilder.Append("<option value='" + CallalorDt_dlbid + "'>\n" + CallalorDt_dlbmc + "</option>\n");
                    sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorDlb=" + CallalorDt_dlbid + " order by CallalorPl asc";
                    DataTable Ddt1 = FennoNor.AldaRaData.GetDataTable(sql);
                    foreach (DataRow dr1 in Ddt1.Rows)
                    {
                        string DonforbLeiDm1 = dr1[0].ToString();
                        string DonforbLeiMc1 = dr1[1].ToString();
                        mMyBuilder.Append("<option value='" + CallalorDt_dlbid + "|" + DonforbLeiDm1 + "'>\n&nbsp;&nbsp;|__" + DonforbLeiMc1 + "</option>\n");
                    }
                }
                mMyBuilder.Append("</select>\n");
            }
            mMyBuilder.Append("<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorSetAn.An_Sc);
            mMyBuilder.Append("<input type=radio name=DoChoice value='sortnow' style='Border:0px;'>" + BeltedorSetAn.An_Pxxg);
            // This hidden field routes the posted form to the donfordoallchoice batch action,
            // which acts on the DoChoice value moveto, delerecord or sortnow.
            mMyBuilder.Append("<input type=hidden name=CallalorKenbest value='donfordoallchoice'>\n");
            mMyBuilder.Append("<input type=hidden name=PxAddHidn value='" + CallalorPxSk + "'>\n");
            // The submit button runs checkclick with the confirmation text before the form is
            // posted.
            mMyBuilder.Append("<input type=submit value='" + BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + BeltedorSetTs.Tsxx_Qdczcl + "');\">\n");
            mMyBuilder.Append("</div>\n");
            mMyBuilder.Append("</form>\n");
            // The pager comes after the form and receives the total, the page size, the clamped
            // page and the filter query string, so page links keep the filters.
            mMyBuilder.Append(BeltedorGetFun.FunGetPage(i_total, pagesize, pagenow, CallalorLy));
            return mMyBuilder.ToString();
        }
        #endregion
    }
}
