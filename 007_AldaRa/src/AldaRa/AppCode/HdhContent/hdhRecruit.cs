/*
 * Builds two admin HTML list pages as strings. NewsList pages through rows of CallalorWzLr with
 * per-row action links, and JlxxList pages through rows of CallalorJlxx. Each method reads its
 * paging and filter values from the request and builds a WHERE fragment. It counts the matching
 * rows to get the page count, clamps the requested page, and selects one page with a "top N … Not
 * In(top M …)" query ordered newest first. Each row gets a numbered checkbox. The form footer
 * carries the row count, hidden fields and batch-action radios, and a pager from
 * BeltedorGetFun.FunGetPage is appended after the form. All state is local to each call.
 */
using System;
using System.Web;
using System.Text;
using System.Data;
using TalraRa;
using AldaRaSub;
using FennoNor;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.AppStruct;
/// <summary>
/// hdhRecruit 招聘模型
/// </summary>
namespace AldaRa.AppCode.HdhContent
{
    /// <summary>
    /// Derives from hdhNews and overrides its NewsList. JlxxList is an extra public method with the
    /// same paging scheme but a different table, a different sort column and a fixed set of row
    /// actions.
    /// </summary>
    public class hdhRecruit : hdhNews
    {
        /// <summary>
        /// 招聘列表
        /// </summary>
        /// <returns></returns>
        public override string NewsList(string CallalorAllCs, string CallalorKenbest = "")
        {
            // NewsList works in a fixed order. It resolves the column and filters, builds the
            // WHERE fragment, counts rows to clamp the page, renders one page of rows with
            // state-dependent links, and then renders the batch-action footer and the pager.
            HdhGetSub.DoDirExists(CallalorAllCs);//文件夹检查
            AldaRa.AppCode.AppSys.GetGlyInfo hGetxx = new AldaRa.AppCode.AppSys.GetGlyInfo();
            BeltedorSetXm hAllxm = new BeltedorSetXm();
            BeltedorAllCw hAllcw = new BeltedorAllCw();
            int htQx = BeltedorGetFun.FunGetAdminQx();
            StringBuilder sb = new StringBuilder();
            hGetxx.SetValue("");//设置会话变量
            // getCsYn must run before the loop, because the loop reads CallalorHdhzdshysh and
            // CallalorHdhxzzhfw on getConYn to choose which set of action links each row gets.
            AldaRa.AppCode.AppSys.GetControl getConYn = new AldaRa.AppCode.AppSys.GetControl();
            //读入系统控制数据    
            getConYn.getCsYn();
            DataTable dt, dtJu;///临时变量
            string CallalorSqlJu, CallalorSqlju = "";//Sql语句
            StringBuilder tButton = new StringBuilder();
            AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            string Px;
            Px = "0";
            string h = "";
            //栏目
            string CallalorLmPx;
            // Serves as scratch storage. Inside the row loop it holds each row's title, and inside
            // the move-to dropdown it holds column and subcategory names, so this initial value is
            // overwritten before being shown.
            string CallalorLmXm = AllVar.SysGgsxCpgg;
            string CallalorLmXmA = "";
            // CallalorPd collects the SQL WHERE fragment and is later reused for column ids.
            // CallalorLmZw is the value that the restricted branch compares with the session admin
            // name.
            string CallalorLb = "", CallalorPd = "", CallalorLmZw = "";
            // The category id from the request is copied into CallalorLmXmA, which both narrows
            // the query and is forwarded in the pager URL.
            CallalorLb = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLb");
            CallalorLmXmA = CallalorLb;
            string CallalorYn;
            string CallalorSj, CallalorJg;
            string CallalorGd, CallalorTj;
            string CallalorLmMs;
            int Mss;
            Mss = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("DMs"));
            Mss.ToString();
            string CallalorXslx = "", CallalorRsb = "";
            //信息类型
            CallalorXslx = AldaRaSub.AldaRaFun.AldaRaRequest("HdhXslx");
            CallalorRsb = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorYn");
            //每页显示公告数
            int CallalorDxs = 20;
            //当前页数
            int CallalorYs = 0;
            //总页数量
            int CallalorZys = 1;
            // CallalorMklx, the module type for this column, is needed by the join condition when
            // CallalorAllCs is "0" and by the move-to dropdown queries in the footer.
            HdhDataGet.GetDirData(CallalorAllCs);
            string CallalorMklx = HdhDataGet.GetMklx(CallalorAllCs);
            // FunPageModalUrl is the base for every row action link. FunPageModalUrlKuo adds the
            // URL-encoded filters so that pager links keep them. For example, CallalorAllCs=5 and
            // CallalorLb=3 with no other filters give
            // "?CallalorAllCs=5&CallalorLb=3&HdhXslx=&CallalorYn=".
            string FunPageModalUrl = "?CallalorAllCs=" + CallalorAllCs;
            string FunPageModalUrlKuo = FunPageModalUrl + "&CallalorLb=" + HttpUtility.UrlEncode(CallalorLmXmA) + "&HdhXslx=" + HttpUtility.UrlEncode(CallalorXslx) + "&CallalorYn=" + HttpUtility.UrlEncode(CallalorRsb);
            int CallalorSl = 0;
            CallalorLb = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLb");
            CallalorLmXmA = CallalorLb;
            CallalorRsb = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorYn");
            CallalorDxs = 20;

            //接收页面类别及当前页号参数
            CallalorYs = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("PageNow"));
            // A page value of 0 becomes page 1. A negative value is not raised here, but it falls
            // into the CallalorYs < 2 branches below and so fetches the first page.
            if (CallalorYs == 0) CallalorYs = 1;
            //栏目条件
            if (CallalorAllCs == "0")
            {
                // Column "0" means every column of this module type. The content table a is joined
                // with the column table b, and the rows are restricted to columns whose CallalorMs
                // equals CallalorMklx. The fragment starts with AllVar.DVarSpace and is appended
                // directly after the table names below.
                CallalorPd = AllVar.DVarSpace + "where a.CallalorDlb=b.CallalorId And b.CallalorMs='" + CallalorMklx + "'";
            }
            else
            {
                // For a specific column, the parameter is reduced to a number with AldaRaGetNum
                // before it goes into the fragment.
                CallalorPd = AllVar.DVarSpace + "where CallalorDlb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorAllCs);
            }

            //是否审核条件
            if ((CallalorRsb != null) && (CallalorRsb.Length > 0))
            {
                // Single quotes in the status value are doubled because it is placed inside a
                // quoted SQL literal.
                CallalorPd = CallalorPd + " And CallalorYn='" + CallalorRsb.Replace("'", "''") + "'";
            }
            //大类小类识别
            if ((AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorLmXmA) > 0) && (CallalorLmXmA.Length > 0))
            {
                //该栏目不细分大类
                CallalorPd = CallalorPd + " And CallalorLb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorLmXmA);
            }
            //新闻个数
            if (CallalorAllCs == "0")
            {
                // The count query must use the same tables and fragment as the page query, so that
                // the page count matches what the paging returns.
                CallalorSqlJu = "select count(a.CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr a," + AllVar.SjkQz() + "CallalorWzlm b" + CallalorPd;
            }
            else
            {
                CallalorSqlJu = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + CallalorPd;
            }
            // The page count uses integer division. For example, 45 rows at 20 per page gives
            // (44)/20+1 = 3, and 40 rows gives 39/20+1 = 2. With 0 rows, C# truncates -1/20 to 0,
            // so the result is still 1 page.
            int CallalorJls = FennoNor.AldaRaData.CountCmd(CallalorSqlJu);
            CallalorZys = (CallalorJls - 1) / CallalorDxs + 1;
            //如果当前页号大于总页数
            if (CallalorYs > CallalorZys)
                CallalorYs = CallalorZys;
            //分页显示开始--条件
            if (CallalorAllCs == "0")
            {
                // Page 1, or a lower number, needs only a plain "top 20" in date-descending order.
                if (CallalorYs < 2)
                {
                    CallalorSqlJu = "select top " + CallalorDxs + "  a.CallalorId,a.CallalorMc,a.CallalorSj,a.CallalorYn,a.CallalorGd,a.CallalorTj,a.CallalorSp,a.CallalorPl,a.CallalorTt from " + AllVar.SjkQz() + "CallalorWzLr a," + AllVar.SjkQz() + "CallalorWzlm b" + CallalorPd + " order by  a.CallalorSj Desc";
                }
                else
                {
                    // A later page skips the ids of the earlier pages. For page 3 the subquery
                    // takes the top 40 ids in the same order and filter, and the outer query takes
                    // the next 20. The order and fragment must match in both parts, or rows would
                    // repeat or be skipped.
                    CallalorSqlJu = "select top " + CallalorDxs + "  a.CallalorId,a.CallalorMc,a.CallalorSj,a.CallalorYn,a.CallalorGd,a.CallalorTj,a.CallalorSp,a.CallalorPl,a.CallalorTt from " + AllVar.SjkQz() + "CallalorWzLr a," + AllVar.SjkQz() + "CallalorWzlm b" + CallalorPd + " And CallalorId Not In(select top " + (CallalorYs - 1) * CallalorDxs + "  a.CallalorId from " + AllVar.SjkQz() + "CallalorWzLr a," + AllVar.SjkQz() + "CallalorWzlm b " + CallalorPd + " order by  a.CallalorSj Desc) order by  a.CallalorSj Desc";
                }
            }
            else
            {
                if (CallalorYs < 2)
                {
                    CallalorSqlJu = "select top " + CallalorDxs + " CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorSp,CallalorPl,CallalorTt from " + AllVar.SjkQz() + "CallalorWzLr" + CallalorPd + " order by  CallalorSj Desc";
                }
                else
                {
                    // This is the single-table form of the same skip-by-ids paging, used when a
                    // specific column is selected.
                    CallalorSqlJu = "select top " + CallalorDxs + " CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorSp,CallalorPl,CallalorTt from " + AllVar.SjkQz() + "CallalorWzLr" + CallalorPd + " And CallalorId Not In(select top " + (CallalorYs - 1) * CallalorDxs + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + CallalorPd + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                }
            }
            //分页显示结束
            sb.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
            // The header row has six cells: spacer, id, sort, title, time and management. Each
            // data row below appends cells in the same order.
            sb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
            sb.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
            sb.Append("<td width=50><b>" + hAllxm.Bh + "</b></td>\n");
            sb.Append("<td width=50><b>" + hAllxm.Px + "</b></td>\n");
            sb.Append("<td width=\"300\" align='center'><b>" + hAllxm.Btmc + "</b></td>\n");
            sb.Append("<td width=\"200\" align='center'><b>" + hAllxm.Fbsj + "</b></td>\n");
            sb.Append("<td height=\"30\" align='center'><b>" + hAllxm.Gl + "</b></td>\n");
            sb.Append("</tr>\n");
            // The select lists the columns in a fixed order, because the loop reads the first
            // seven by position.
            dt = FennoNor.AldaRaData.GetDataTable(CallalorSqlJu);
            try
            {
                // Columns 0–6 are read by index: id, title, time, status, the CallalorGd flag, the
                // CallalorTj flag and CallalorSp. CallalorPl and CallalorTt are read by name.
                // Reordering the select list would shift the values read by index.
                foreach (DataRow dr in dt.Rows)
                {

                    CallalorSl++;
                    CallalorLmPx = dr[0].ToString();
                    CallalorLmXm = dr[1].ToString();
                    CallalorSj = dr[2].ToString();
                    CallalorYn = dr[3].ToString();
                    CallalorGd = dr[4].ToString();
                    CallalorTj = dr[5].ToString();
                    CallalorLmMs = dr[6].ToString();
                    Px = dr["CallalorPl"].ToString();
                    CallalorJg = dr["CallalorTt"].ToString();
                    // Builds a comma-separated list of the sort-input names on this page, such as
                    // "Px12,Px15". It is posted as PxAddHidn, which tells the batch handler which
                    // Px inputs exist.
                    if (h.Length < 1)
                    {
                        h = "Px" + CallalorLmPx;
                    }
                    else
                    {
                        h = h + ",Px" + CallalorLmPx;
                    }
                    sb.Append("<tr><td width=\"10\"></td>\n");
                    sb.Append("<td align='center'>\n" + CallalorLmPx + "</td>\n");
                    // The sort input is named "Px" plus the row id and pre-filled with the row's
                    // current CallalorPl value.
                    sb.Append("<td align='center'>\n<input type=\"text\" value=\"" + Px + "\" style=\"width:30px;\" name=\"Px" + CallalorLmPx + "\"></td>\n");
                    // Checkbox names are numbered 1..n by CallalorSl, and each checkbox value is
                    // the row id. The footer's select-all scripts receive n and walk these
                    // numbered names.
                    sb.Append("<td align='left'><label for=\"a" + CallalorLmPx + "\"><input type=checkbox name='CallalorDoRecord" + CallalorSl.ToString() + "' value='" + CallalorLmPx + "' id=\"a" + CallalorLmPx + "\" style='Border:0px;'>\n" + CallalorLmXm + "</label></td>\n");
                    sb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n");
                    // A video preview is added only when CallalorSp is longer than 7 characters.
                    // Its source is the upload directory prefix BeltedorUpWj.UpWj_Djml joined to
                    // that value.
                    if (CallalorLmMs.Length > 7)
                    {
                        sb.Append("<video width='120' height='70' controls='controls'><source src='" + BeltedorUpWj.UpWj_Djml + CallalorLmMs + "' type='video/mp4'></video>\n<br>\n");
                    }
                    sb.Append(CallalorSj);//时间
                    sb.Append("</td>\n");
                    sb.Append("<td height=\"30\" align='center'>\n");
                    #region 修改招聘
                    //审核审核回收
                    if (getConYn.CallalorHdhzdshysh || getConYn.CallalorHdhxzzhfw)
                    {
                        // Levels above 1 take the restricted path. Levels of 1 or below get review
                        // actions, including the Auditing.aspx links.
                        if (BeltedorGetFun.FunGetAdminQx() > 1)
                        {
                            // Edit links are offered only when the trimmed session admin name
                            // equals CallalorLmZw. This method does not assign CallalorLmZw after
                            // it is initialised to "", so the match depends on the admin name
                            // being empty.
                            if (AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminName).Trim() == CallalorLmZw.Trim())
                            {
                                //审核,文章处理..改变栏目
                                switch (CallalorYn)
                                {
                                    //本人已审核
                                    case "y":
                                        //c
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                        //i
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                        //v
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                        break;
                                    //已回收
                                    case "n":
                                        //z
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Ds, "#", "anonered", "auto", ""));
                                        //c
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                        //i
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                        //v
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                        break;
                                    //已打回
                                    case "d":
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("已打回，修改提交", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anonered", "auto", ""));
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                        break;
                                }
                            }
                            else
                            {
                                // Any other admin gets a non-navigating "#" button labelled
                                // hAllxm.Wqxzz instead of edit links.
                                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(hAllxm.Wqxzz, "#", "anonered", "auto", ""));
                            }
                        }
                        else
                        {
                            // A status other than "y", "n" or "d" adds no state-specific links
                            // here. The delete link after the switch is still added.
                            switch (CallalorYn)
                            {
                                case "y":
                                    //c
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                    //i
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                    //v
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                    // Each pair of links works as a toggle button. Both states
                                    // post the same CallalorType (gdcz here; tjcz and ttcz below),
                                    // and only the label, the style (red when set, blue when not)
                                    // and the confirmation text show the current state.
                                    if (CallalorGd == "y")
                                    {
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxGd, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorLmPx, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdgdzs));
                                    }
                                    else
                                    {
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Gd, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdgdcxx));
                                    }
                                    if (CallalorTj == "y")
                                    {
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxTui, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorLmPx, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdtjzs));
                                    }
                                    else
                                    {
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tui, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdtjcxx));
                                    }
                                    if (CallalorJg == "y")
                                    {
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Xt, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorLmPx, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm));
                                    }
                                    else
                                    {
                                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tt, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm));
                                    }
                                    break;
                                case "n":
                                    // These two review links point to Auditing.aspx rather than
                                    // FunPageModalUrl, so they do not carry CallalorAllCs.
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh, "Auditing.aspx?CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anonered", BeltedorTs.Qdshtg));
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Dh, "Auditing.aspx?CallalorKenbest=shen&CallalorType=d&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetAn.An_Dh + "？"));
                                    //c
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                    //i
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                    //v
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                    break;
                                case "d":
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("已打回，等待提交", "#", "anonered", "auto", ""));
                                    //c
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                    //i
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                    //v
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                                    break;
                            }
                            // In this review branch, the delete link is appended after the status
                            // switch for every row.
                            sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=scwz&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdsccjl));
                        }
                    }
                    else
                    {
                        //c
                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                        //i
                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                        //v
                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", FunPageModalUrl + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                        // In the unrestricted branch, edit and upload links come first for every
                        // row, then the links that depend on status.
                        switch (CallalorYn)
                        {
                            //已审核
                            case "y":
                                if (CallalorGd == "y")
                                {
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxGd, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorLmPx, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdgdzs));
                                }
                                else
                                {
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Gd, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdgdcxx));
                                }
                                if (CallalorTj == "y")
                                {
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxTui, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorLmPx, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdtjzs));
                                }
                                else
                                {
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tui, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdtjcxx));
                                }
                                if (CallalorJg == "y")
                                {
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Xt, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorLmPx, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm));
                                }
                                else
                                {
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tt, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm));
                                }
                                break;
                            //已回收
                            case "n":
                                // Status "n" gets three actions: approve through add/scgt, and two
                                // "shen" actions whose CallalorType is "d" or "t".
                                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anonered", BeltedorTs.Qdshtg));
                                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Dh, FunPageModalUrl + "&CallalorKenbest=shen&CallalorType=d&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetAn.An_Dh + "？"));
                                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tuig, FunPageModalUrl + "&CallalorKenbest=shen&CallalorType=t&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetAn.An_Tuig + "？"));
                                break;
                            //已打回
                            case "d":
                                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anonered", BeltedorTs.Qdshtg));
                                break;
                            //已提交
                            case "t":
                                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + CallalorLmPx, "anonered", BeltedorTs.Qdshtg));
                                break;
                        }
                        // The video-edit button is added only when AllVar.SysControlVideo is "y".
                        // Separately, an xgsp link labelled hAllxm.Xgsp is appended for every row
                        // after this region.
                        if (AllVar.SysControlVideo == "y")
                        {
                            sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Sp, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                        }
                        sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc, FunPageModalUrl + "&CallalorKenbest=glq&CallalorType=scwz&CallalorId=" + CallalorLmPx, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdsccjl));
                    }
                    #endregion
                    //快捷设置
                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(hAllxm.Xgsp, FunPageModalUrl + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                    // This link's base is the session's AdminHref value, not FunPageModalUrl, so
                    // it does not carry CallalorAllCs.
                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(hAllxm.Glwj, AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorType=xzwj&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                    // This link passes the row id as CallalorIdh rather than CallalorId.
                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(hAllxm.Yjgl, FunPageModalUrl + "&CallalorKenbest=photo&CallalorIdh=" + CallalorLmPx, "anblue", "auto", ""));
                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Dmt, FunPageModalUrl + "&CallalorKenbest=more&CallalorId=" + CallalorLmPx, "anblue", "auto", ""));
                    // HdhAdminMain.HdhHtyl receives "did|" plus the row id.
                    sb.Append(HdhAdminMain.HdhHtyl("did|" + CallalorLmPx, "anonered"));//地址页
                    sb.Append("</td>\n");
                    sb.Append("</tr>\n");
                }
                dt.Dispose();
            }
            finally
            {
                // The finally block disposes dt even if rendering a row throws. On the normal path
                // the table has already been disposed inside the try.
                if (dt != null)
                    ((IDisposable)dt).Dispose();
            }

            sb.Append("</table>\n");
            CallalorSqlJu = "";
            sb.Append("<div class='CallalorNoBorder'>\n");
            // The select-all, select-none and invert buttons receive the number of rows rendered
            // on this page, which matches the highest checkbox suffix.
            sb.Append("<input type=button value='" + TalraRa.BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + CallalorSl + ")' class=\"antjk\"><input type=button value='" + TalraRa.BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + CallalorSl + ")' class=\"antjk\"><input type=button value='" + TalraRa.BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + CallalorSl + ")' class=\"antjk\">\n");
            // Hidden fields return the category and column to the batch handler, so the post stays
            // in the same context.
            sb.Append("<input type=hidden name=CallalorZlb value='" + HttpUtility.HtmlEncode(CallalorLb) + "'><input type=hidden name=CallalorAllCs value='" + CallalorAllCs + "'>\n");
            sb.Append("<input type=hidden name=CallalorCount value='" + CallalorSl + "'><b style='color:#ff0000;'>" + TalraRa.BeltedorSetTs.Tsxx_Xzndcz + "：</b>\n");
            // The move-to dropdown is rendered only when at least one column shares this module
            // type.
            CallalorSqlJu = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlm  where CallalorMs='" + CallalorMklx + "'";
            //批量转移
            if (FennoNor.AldaRaData.CountCmd(CallalorSqlJu) > 0)
            {
                // Option value 0 is the placeholder. The moveto radio is pre-checked only when
                // this dropdown exists.
                sb.Append("<input type=radio name=DoChoice value='moveto' checked style='Border:0px;'>" + hAllxm.Zyd + "<select name=CallalorMoveToInput size=1><Option Value='0'>--" + hAllxm.Qxz + "--</Option>\n");
                CallalorSqlJu = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm  where CallalorMs='" + CallalorMklx + "' order by CallalorPl asc";
                dtJu = FennoNor.AldaRaData.GetDataTable(CallalorSqlJu);
                try
                {
                    foreach (DataRow drJu in dtJu.Rows)
                    {
                        // CallalorPd now holds a column id rather than the WHERE fragment. This is
                        // safe here only because every paging query has already been built.
                        CallalorPd = drJu[0].ToString();
                        CallalorLmXm = drJu[1].ToString();
                        sb.Append("<option value='" + CallalorPd + "'>\n" + CallalorLmXm + "</option>\n");
                        // One subcategory query runs per column, taking rows from CallalorWzLb
                        // whose CallalorDlb is that column id, ordered by CallalorPl.
                        CallalorSqlju = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorDlb=" + CallalorPd + " order by CallalorPl asc";
                        // dt is reused for the subcategory table. The page table it held earlier
                        // was disposed after the row loop.
                        dt = FennoNor.AldaRaData.GetDataTable(CallalorSqlju);
                        try
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                CallalorLmPx = dr[0].ToString();
                                CallalorLmXm = dr[1].ToString();
                                // A subcategory option value combines column and subcategory ids,
                                // for example "4|9", while a column option uses the bare id "4".
                                // This lets the handler tell the two levels apart.
                                sb.Append("<option value='" + CallalorPd + "|" + CallalorLmPx + "'>\n&nbsp;&nbsp;|__" + CallalorLmXm + "</option>\n");
                            }
                            dt.Dispose();
                        }
                        finally
                        {
                            if (dt != null)
                                ((IDisposable)dt).Dispose();
                        }
                    }
                }
                finally
                {
                    if (dtJu != null)
                        ((IDisposable)dtJu).Dispose();
                }
                sb.Append("</select>\n");
            }
            //删除
            sb.Append("<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + TalraRa.BeltedorSetAn.An_Sc);
            sb.Append("<input type=radio name=DoChoice value='sortnow' style='Border:0px;'>" + TalraRa.BeltedorSetAn.An_Pxxg);
            // The hidden CallalorKenbest value routes the form post to the batch-choice handling,
            // in contrast to the per-row links that set CallalorKenbest themselves.
            sb.Append("<input type=hidden name=CallalorKenbest value='donfordoallchoice'>\n");
            // Posts the list of sort-input names collected in the row loop. It is empty when the
            // page had no rows.
            sb.Append("<input type=hidden name=PxAddHidn value='" + h + "'>\n");
            sb.Append("<input type=submit value='" + TalraRa.BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + TalraRa.BeltedorSetTs.Tsxx_Qdczcl + "');\">\n");
            sb.Append("</div>\n");
            sb.Append("</form>\n");

            // The pager receives the total row count, the page size, the clamped page number and
            // the filter-carrying URL. It is appended after the closing form tag.
            sb.Append(BeltedorGetFun.FunGetPage(CallalorJls, CallalorDxs, CallalorYs, FunPageModalUrlKuo));

            return sb.ToString();
        }
        /// <summary>
        /// 简历信息列表
        /// </summary>
        /// <returns></returns>
        public string JlxxList(string CallalorAllCs, string CallalorKenbest = "")
        {
            // JlxxList uses the same steps as NewsList: check the column, count rows, clamp the
            // page, select with skip-by-ids paging and render rows plus a footer. Its rows come
            // from CallalorJlxx, newest first by CallalorLrsj.
            HdhGetSub.DoDirExists(CallalorAllCs);
            int htQx = BeltedorGetFun.FunGetAdminQx();
            StringBuilder sb = new StringBuilder();
            AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            DataTable dt;///临时变量            
            string CallalorSqlJu;//Sql语句            
            int JlZlb;
            // JlZlb and JlZwh are parsed to numbers and, in this method, used only in the pager
            // URL. They do not narrow the query.
            JlZlb = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("JlZlb"));
            string JlZlbss = JlZlb.ToString();
            int JlZwh;
            JlZwh = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("JlZwh"));
            string JlZwhss = JlZwh.ToString();

            string CallalorRsb = "";
            CallalorRsb = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorYn");
            //每页显示公告数
            int CallalorDxs = 20;
            //当前页数
            int CallalorYs = 0;
            //总页数量
            int CallalorZys = 1;
            HdhDataGet.GetMklx(CallalorAllCs);
            string CallalorPd;
            // One instance is reused for every row. Each field shown below is overwritten from the
            // current row before it is rendered.
            FieldCallalorJlxx htJlxx = default(FieldCallalorJlxx);
            string FunPageModalUrl = "?CallalorAllCs=" + CallalorAllCs;
            // The pager URL carries CallalorKenbest=jlxx and both numeric parameters, so a page
            // change returns to this list.
            string FunPageModalUrlKuo = FunPageModalUrl + "&CallalorKenbest=jlxx&JlZlb=" + JlZlbss + "&JlZwh=" + JlZwhss;
            int CallalorSl = 0;
            CallalorDxs = 20;
            //接收页面类别及当前页号参数
            CallalorYs = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("PageNow"));
            if (CallalorYs == 0) CallalorYs = 1;
            //栏目条件
            CallalorPd = AllVar.DVarSpace + "where CallalorDlb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorAllCs);
            //新闻个数
            CallalorSqlJu = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorJlxx" + CallalorPd;

            // Gives the same page count as NewsList. For example, 21 rows gives (20)/20+1 = 2
            // pages, and 0 rows gives 1 page.
            int CallalorJls = FennoNor.AldaRaData.CountCmd(CallalorSqlJu);
            CallalorZys = (CallalorJls - 1) / CallalorDxs + 1;
            //如果当前页号大于总页数
            if (CallalorYs > CallalorZys)
                CallalorYs = CallalorZys;
            //分页显示开始--条件
            if (CallalorYs < 2)
            {
                // The query uses "select *", so the loop reads columns by name rather than by
                // position.
                CallalorSqlJu = "select top " + CallalorDxs + " * from " + AllVar.SjkQz() + "CallalorJlxx" + CallalorPd + " order by  CallalorLrsj Desc";
            }
            else
            {
                // For page 2, the subquery takes the first 20 ids in CallalorLrsj order, and the
                // outer query returns the next 20 rows with the same filter and order.
                CallalorSqlJu = "select top " + CallalorDxs + " * from " + AllVar.SjkQz() + "CallalorJlxx" + CallalorPd + " And CallalorId Not In(select top " + (CallalorYs - 1) * CallalorDxs + " CallalorId from " + AllVar.SjkQz() + "CallalorJlxx " + CallalorPd + " order by  CallalorLrsj Desc) order by  CallalorLrsj Desc";
            }
            //分页显示结束
            sb.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
            // The five header cells (spacer, name, ID number, phone, expected salary) are followed
            // by the management cell, matching the cells appended per row.
            sb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
            sb.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
            sb.Append("<td width=180><b>姓名</b></td>\n");
            sb.Append("<td width=150><b>身份证号</b></td>\n");
            sb.Append("<td width=\"100\" align='center'><b>联系电话</b></td>\n");
            sb.Append("<td width=\"100\" align='center'><b>期望月薪</b></td>\n");
            sb.Append("<td height=\"30\" align='center'><b>管理</b></td>\n");
            sb.Append("</tr>\n");
            dt = FennoNor.AldaRaData.GetDataTable(CallalorSqlJu);
            try
            {
                foreach (DataRow drJu in dt.Rows)
                {
                    // Fields are read by column name. A missing column in CallalorJlxx would fail
                    // here rather than shift values.
                    htJlxx.CallalorId = drJu["CallalorId"].ToString();
                    htJlxx.CallalorXm = drJu["CallalorXm"].ToString();
                    htJlxx.CallalorXb = drJu["CallalorXb"].ToString();
                    htJlxx.CallalorZjhm = drJu["CallalorZjhm"].ToString();
                    htJlxx.CallalorLxdh = drJu["CallalorLxdh"].ToString();
                    htJlxx.CallalorQwyx = drJu["CallalorQwyx"].ToString();
                    CallalorSl++;
                    sb.Append("<tr><td width=\"10\"></td>\n");
                    // Every value from the row is HTML-encoded before output. The checkbox
                    // numbering matches the NewsList scheme, so the same footer scripts work with
                    // CallalorSl.
                    sb.Append("<td align='left'>\n<label for=\"a" + htJlxx.CallalorId + "\"><input type=checkbox name='CallalorDoRecord" + CallalorSl.ToString() + "' value='" + htJlxx.CallalorId + "' id=\"a" + htJlxx.CallalorId + "\" style='Border:0px;'>\n" + HttpUtility.HtmlEncode(htJlxx.CallalorXm) + "【" + HttpUtility.HtmlEncode(htJlxx.CallalorXb) + "】</label></td>\n");
                    sb.Append("<td align='center'>\n" + HttpUtility.HtmlEncode(htJlxx.CallalorZjhm) + "</td>\n");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(htJlxx.CallalorLxdh) + "</td>\n");
                    sb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n" + HttpUtility.HtmlEncode(htJlxx.CallalorQwyx) + "</td>\n");
                    sb.Append("<td height=\"30\" align='center'>\n");
                    #region 查看代码
                    // The name sits inside a JavaScript string inside an HTML attribute, so it is
                    // HTML-encoded, then JavaScript-string-encoded, then HTML-encoded again for
                    // the attribute.
                    sb.Append("<a onclick=\"OpenIframeReplaceUrl('查看【" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(htJlxx.CallalorXm))) + "】的简历', 500, '0', '" + FunPageModalUrl + "&CallalorKenbest=jlck&JlId=" + htJlxx.CallalorId + "', 'hdhcmsopen','hdhjlck')\" class=\"anblue\">查看</a>");
                    // The delete link sends CallalorKenbest=jlsc with JlId, the same action value
                    // that the footer form posts for batch deletion.
                    sb.Append("<a onclick=\"checkclick('确定删除【" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(htJlxx.CallalorXm)) + "】的简历信息？')\" href=\"" + FunPageModalUrl + "&CallalorKenbest=jlsc&JlId=" + htJlxx.CallalorId + "\" class=\"anblue\">删除</a>");
                    #endregion
                    sb.Append("</td>\n");
                    sb.Append("</tr>\n");
                }
                dt.Dispose();
            }
            finally
            {
                // Disposes the table even if row rendering throws. On the normal path it has
                // already been disposed inside the try.
                if (dt != null)
                    ((IDisposable)dt).Dispose();
            }

            sb.Append("</table>\n");
            CallalorSqlJu = "";
            sb.Append("<div class='CallalorNoBorder'>\n");
            // The select buttons receive the rendered row count, so they cover checkboxes 1..n on
            // this page only.
            sb.Append("<input type=button value='" + TalraRa.BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + CallalorSl + ")' class=\"antjk\"><input type=button value='" + TalraRa.BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + CallalorSl + ")' class=\"antjk\"><input type=button value='" + TalraRa.BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + CallalorSl + ")' class=\"antjk\">\n");
            sb.Append("<input type=hidden name=CallalorCount value='" + CallalorSl + "'><b style='color:#ff0000;'>" + TalraRa.BeltedorSetTs.Tsxx_Xzndcz + "：</b>\n");
            //删除
            sb.Append("<input type=radio name=DoChoice value='delerecord' style='Border:0px;' required>" + TalraRa.BeltedorSetAn.An_Sc);
            sb.Append("<input type=hidden name=CallalorAllCs value='" + CallalorAllCs + "'>\n");
            // The batch form posts to jlsc with the numbered checkboxes and CallalorCount, where
            // the per-row link posts a single JlId.
            sb.Append("<input type=hidden name=CallalorKenbest value='jlsc'>\n");
            sb.Append("<input type=submit value='" + TalraRa.BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + TalraRa.BeltedorSetTs.Tsxx_Qdczcl + "');\">\n");
            sb.Append("</div>\n");
            sb.Append("</form>\n");

            // The pager uses the clamped page and the jlxx URL, so its links reload this list
            // rather than NewsList.
            sb.Append(BeltedorGetFun.FunGetPage(CallalorJls, CallalorDxs, CallalorYs, FunPageModalUrlKuo));

            return sb.ToString();
        }
    }
}
