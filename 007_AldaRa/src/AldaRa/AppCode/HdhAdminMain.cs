/*
 * Builds the admin page that drives static HTML generation, and also answers the requests that
 * write each static file. HdhJtsc branches on the HdhTo request value. "html" renders one template
 * through Templable and writes it to disk. The other values return a page whose script loads
 * iframes, each pointing back at this method with HdhTo=html and the ids of one channel, page or
 * article. Long runs are split over several requests: ejlm passes numStr, and hdhlr and hdhzj pass
 * PageNow in a delayed redirect. Every branch but "html" appends to one HTML string, which gets
 * HdhStruct header and footer calls and is returned.
 */
using System;
using System.Linq;
using System.Web;
using TalraRa;
using AldaRaSub;
using FennoNor;
using System.Text.RegularExpressions;

namespace AldaRa.AppCode
{
    public partial class HdhAdminMain
    {
        /// <summary>
        /// Returns the whole admin page as a string for every HdhTo value except "html", which
        /// writes its output through AldaRaFun instead. The CallalorDalvobex argument is
        /// URL-encoded into HdhQueryStr, so links and iframes built from that string carry it back
        /// on the next request. Channel and article ids come from the request object rather than
        /// from parameters, so one method serves both the control page and each file-writing
        /// iframe.
        /// </summary>
        public string HdhJtsc(string CallalorDalvobex)
        {
            Match HdhStrMatch;
            // HdhNumTtz is the page loop counter in the channel cases. In hdhlr it is also the
            // running Di value handed to chapter iframes, so its starting value of 0 matters
            // there.
            int HdhNumTtz = 0;
            // HdhPageStart, HdhPageEnd and HdhPageSize are used only by the ejlm batching. At most
            // HdhPageSize pages are scheduled per request, starting at the numStr request value.
            // HdhPageNextYn turns false when pages remain, which swaps the finish message for a
            // progress note.
            int HdhPageStart = 1;
            int HdhPageEnd = 10;
            int HdhPageSize = 10;
            bool HdhPageNextYn = true;
            // youX and youXOrder hold the WHERE and ORDER BY fragments of the content queries in
            // hdhlr and hdhzj. The same text goes into the count, the page query and the NOT IN
            // subquery, so all three see the same set of rows in the same order.
            string youX = "";
            string youXOrder = "";
            string SqlStr;
            string HdhStrpcxxsql;
            string HdhStrcolumn = "";
            string HdhStrPcXx = "";
            string HdhAdminMain = "";
            string HdhStrLmId;
            string HdhStrLmMc;
            string HdhStrEjId;
            string HdhStrEjMc;
            string HdhStrSjId;
            string HdhStrSjMc;
            // A relative URL made only of a query string, so links and iframes built from it
            // target the current page; later code appends &-separated parameters to it.
            string HdhQueryStr = "?CallalorDalvobex=" + HttpUtility.UrlEncode(CallalorDalvobex);
            TalraRa.PrivaNix.BeltedorEnGlobalRequset My_HdhEnGlobalRequset = new TalraRa.PrivaNix.BeltedorEnGlobalRequset();
            // requestValue fills the request object before its members are copied into strings
            // below. The same object is passed to Templable in the html case, so a template is
            // rendered with the values of the URL that reached this request.
            My_HdhEnGlobalRequset.requestValue();
            // The level ids are compared as strings against "0" in most places and through
            // AldaRaGetNum in others. Several cases below overwrite them from database rows, so
            // after a loop they hold the last row's values and no longer the request's.
            string HdhStrgdyi = My_HdhEnGlobalRequset.Dyj.ToString();
            string HdhStrgdej = My_HdhEnGlobalRequset.Dej.ToString();
            string HdhStrgdsan = My_HdhEnGlobalRequset.Dsj.ToString();
            string HdhStrgdsi = My_HdhEnGlobalRequset.Did.ToString();
            string HdhStrgdwu = My_HdhEnGlobalRequset.Dym.ToString();
            string HdhStrgdliu = My_HdhEnGlobalRequset.Dzj.ToString();
            string HdhStrgdqi = My_HdhEnGlobalRequset.Dlr.ToString();
            // HdhStrgdbgye starts from the request object's Get value, but every case that uses it
            // first reassigns it as the URL of the next iframe.
            string HdhStrgdbgye = My_HdhEnGlobalRequset.Get.ToString();
            string HdhStrXym = " ";
            string HdhStrMbtj;
            string HdhStrBasePath = "";
            string HdhStrMbmc = "";
            // HdhStrAbsPath starts at the save directory and is only extended in the html case for
            // content pages, where a SysJtml subfolder under it is created.
            string HdhStrAbsPath = AldaRaFun.FunGetSesVal(TalraRa.AllVar.SysDirSave);
            string HdhStrPcmb = "";
            string HdhStrTemp = "";
            // String-typed page-calculation slots: column1 is items per page, column2 the page
            // count, column4 the record count, and column3 the current batch in hdhlr and hdhzj.
            // Several channel cases reset them after each row so one channel's numbers do not
            // carry into the next.
            string HdhStrcolumn1 = "0";
            string HdhStrcolumn2 = "0";
            string HdhStrcolumn3 = "1";
            string HdhStrcolumn4 = "0";
            // Adding HdhTo=html makes every iframe built from this string run the html case, which
            // writes one file and echoes its path into the iframe.
            string HdhStrQueryStr = HdhQueryStr + "&HdhTo=html";
            // HdhTo selects the switch case below. DYm is the page number of a paged channel
            // listing, and only the html case reads it, to name page files.
            string HdhStrHdhPageDq = AldaRaFun.AldaRaRequest("HdhTo");
            string HdhStrupage = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DYm")).ToString();
            BeltedorToHtml My_HdhToHtml = new BeltedorToHtml();
            BeltedorAllCw My_HdhAllCw = new BeltedorAllCw();
            // The page is assembled as one string: header, a row of navigation links, the output
            // of the chosen case, then the closing calls at the end of the method.
            HdhAdminMain = HdhStruct.AdminRightTop("静态文件生成管理中心");
            // Set on every call, before the switch. The html case reads this session value as a
            // column name, both inside Count( ) and as the field to fetch, so each channel's or
            // article's template file name comes from that column.
            HttpContext.Current.Session[TalraRa.AllVar.SesGetPcSjDir] = TalraRa.AllVar.SysGetPcDir;
            // Liji is the delay in milliseconds passed to the next setTimeout call. Each scheduled
            // item adds Litime, so items get 300, 800, 1300 and so on. Livwh is the larger step
            // added before the redirect to the next batch in hdhlr and hdhzj.
            int Liji = 300;
            int Litime = 500;
            int Livwh = 700;
            // Navigation links back to this page, each setting HdhTo. The two content runs also
            // pass Dyj=0, which in hdhlr selects articles of every first-level channel.
            HdhAdminMain += HdhStruct.AdminRightL();
            HdhAdminMain += HdhStruct.FunAnBackHref("生成管理", AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref), "auto");
            HdhAdminMain += HdhStruct.FunAnBackHref("生成首页", HdhQueryStr + "&HdhTo=index", "auto");
            HdhAdminMain += HdhStruct.FunAnBackHref("生成一级频道", HdhQueryStr + "&HdhTo=yjlm", "auto");
            HdhAdminMain += HdhStruct.FunAnBackHref("生成二级频道", HdhQueryStr + "&HdhTo=ejpd", "auto");
            HdhAdminMain += HdhStruct.FunAnBackHref("生成三级频道", HdhQueryStr + "&HdhTo=sjpd", "auto");
            HdhAdminMain += HdhStruct.FunAnBackHref("全新生成内容", HdhQueryStr + "&HdhTo=hdhlr&Dyj=0", "auto");
            HdhAdminMain += HdhStruct.FunAnBackHref("追加生成内容", HdhQueryStr + "&HdhTo=hdhzj&Dyj=0", "auto");
            // Closes the navigation block and opens the area that the chosen case writes into.
            HdhAdminMain += HdhStruct.AdminRightR();
            HdhAdminMain += HdhStruct.AdminRightL();
            // Any HdhTo value not listed below falls through to the default channel tree.
            switch (HdhStrHdhPageDq)
            {
                // The html case is the target of the iframes. It writes exactly one static file
                // and reports through AldaRaWrite and AldaRaOver, not through the returned string.
                case "html":
                    AdminIsDemo();
                    AldaRaFun.AldaRaWrite("<span style='font-size:12px;'>");
                    // A Dyj of "0" selects the home page; any other value goes to the channel and
                    // content branch.
                    if (HdhStrgdyi == "0")
                    {
                        AldaRaFun.FunGetSesVal(AllVar.SysDirTemp);
                        HdhStrBasePath = AldaRaFun.FunGetSesVal(AllVar.SysDirSave);
                        // The home-page file goes directly in the save directory, named
                        // BeltedorZwjm + BeltedorKzm.
                        HdhStrPcXx = HdhStrBasePath + AllVar.BeltedorZwjm + AllVar.BeltedorKzm;
                        // The inner query picks the template-set column configured for this WeChat
                        // user. The outer query turns it into the template folder name
                        // (CallalorWj).
                        HdhStrpcxxsql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + "  from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
                        HdhStrXym = "select CallalorWj from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=(" + HdhStrpcxxsql + ")";
                        // HdhStrMbmc becomes the template folder name. It is used below both to
                        // look up that template's CallalorSm and as a path segment.
                        HdhStrMbmc = FennoNor.AldaRaData.GetFieldValue(HdhStrXym, "CallalorWj");
                        HdhStrpcxxsql = "select CallalorSm from " + AllVar.SjkQz() + "CallalorXtmb where CallalorWj='" + HdhStrMbmc + "'";
                        // The CallalorSm of the chosen template is kept in session under
                        // SesTempFile and names the home template inside the folder. The read path
                        // is save directory + folder + that name.
                        HttpContext.Current.Session[TalraRa.AllVar.SesTempFile] = FennoNor.AldaRaData.GetFieldValue(HdhStrpcxxsql, "CallalorSm");
                        HdhStrXym = TalraRa.AldaRaGetSub.GetFileContent(HdhStrBasePath + HdhStrMbmc + HttpContext.Current.Session[TalraRa.AllVar.SesTempFile].ToString());
                        // Templable fills the template from the same request object, so the
                        // rendered page depends on the ids in this iframe's URL. The result is
                        // written to HdhStrPcXx, and the path is echoed into the iframe.
                        HdhStrXym = My_HdhToHtml.Templable(HdhStrXym, My_HdhEnGlobalRequset);
                        HdhGetSub.DoCreateTxtFile(HdhStrPcXx, HdhStrXym);
                        AldaRaFun.AldaRaWrite(HdhStrPcXx);
                    }
                    else
                    {
                        //一级以下的更新
                        HdhStrMbtj = "";
                        // Channel and content pages start from the save directory. Each level
                        // block below appends one directory name followed by the BeltedorZfjFxg
                        // separator.
                        HdhStrPcXx = HdhStrPcXx + AldaRaFun.FunGetSesVal(AllVar.SysDirSave);
                        // The template folder is resolved the same way as for the home page; only
                        // the file inside it differs by level.
                        HdhStrpcxxsql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + "  from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
                        HdhStrMbmc = "select CallalorWj from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=(" + HdhStrpcxxsql + ")";
                        HdhStrMbmc = FennoNor.AldaRaData.GetFieldValue(HdhStrMbmc, "CallalorWj");
                        // Each channel block needs the level below it to be 0, so at most one of
                        // the three runs. For example, Dyj=5,Dej=0 runs this one;
                        // Dyj=5,Dej=7,Dsj=0 runs the second; all three set with Did 0 runs the
                        // third. When Did is non-zero, the content block runs after them and
                        // replaces both HdhStrMbtj and HdhStrPcXx.
                        if (HdhStrgdyi != "0" && AldaRaFun.AldaRaGetNum(HdhStrgdej) == 0)
                        {
                            // The folder is the first-level channel's CallalorMlm. DoCreateDir is
                            // called on it before any file is written into it.
                            HdhStrPcXx = HdhStrPcXx + FennoNor.AldaRaData.GetFieldValue("select CallalorMlm from " + AllVar.SjkQz() + "CallalorWzLm Where CallalorId=" + HdhStrgdyi, "CallalorMlm") + AllVar.BeltedorZfjFxg;
                            HdhGetSub.DoCreateDir(HdhStrPcXx);
                            // Count over the template column confirms the channel row exists with
                            // a non-null value there before it is read. Otherwise AldaRaOver is
                            // called with the Error_Mbwjicz message and no template is chosen
                            // here.
                            SqlStr = "select Count(" + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + ") from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + HdhStrgdyi;
                            if (FennoNor.AldaRaData.CountCmd(SqlStr) > 0)
                            {
                                SqlStr = "select " + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + "  from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + HdhStrgdyi;
                                HdhStrMbtj = FennoNor.AldaRaData.GetFieldValue(SqlStr, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                            }
                            else
                            {
                                AldaRaFun.AldaRaOver(My_HdhAllCw.Error_Mbwjicz);
                            }
                        }
                        if (HdhStrgdyi != "0" && HdhStrgdej != "0" && AldaRaFun.AldaRaGetNum(HdhStrgdsan) == 0)
                        {
                            // Second-level pages go two folders deep: first-level CallalorMlm,
                            // then second-level CallalorMlm, both from CallalorWzLm. The template
                            // comes from the Dej row.
                            HdhStrPcXx = HdhStrPcXx + FennoNor.AldaRaData.GetFieldValue("select CallalorMlm from " + AllVar.SjkQz() + "CallalorWzLm Where CallalorId=" + HdhStrgdyi, "CallalorMlm") + AllVar.BeltedorZfjFxg;
                            HdhStrPcXx = HdhStrPcXx + FennoNor.AldaRaData.GetFieldValue("select CallalorMlm from " + AllVar.SjkQz() + "CallalorWzLm Where CallalorId=" + HdhStrgdej, "CallalorMlm") + AllVar.BeltedorZfjFxg;
                            HdhGetSub.DoCreateDir(HdhStrPcXx);
                            SqlStr = "select Count(" + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + ") from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + HdhStrgdej;
                            if (FennoNor.AldaRaData.CountCmd(SqlStr) > 0)
                            {
                                SqlStr = "select " + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + "  from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + HdhStrgdej;
                                HdhStrMbtj = FennoNor.AldaRaData.GetFieldValue(SqlStr, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                                SqlStr = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + HdhStrgdyi;
                                FennoNor.AldaRaData.GetFieldValue(SqlStr, "CallalorMs");
                            }
                            else
                            {
                                AldaRaFun.AldaRaOver(My_HdhAllCw.Error_Mbwjicz);
                            }
                        }
                        // Third-level pages go three folders deep, under the same first- and
                        // second-level folders as above.
                        if (HdhStrgdyi != "0" && HdhStrgdej != "0" && HdhStrgdsan != "0" && AldaRaFun.AldaRaGetNum(HdhStrgdsi) == 0)
                        {
                            HdhStrPcXx = HdhStrPcXx + FennoNor.AldaRaData.GetFieldValue("select CallalorMlm from " + AllVar.SjkQz() + "CallalorWzLm Where CallalorId=" + HdhStrgdyi, "CallalorMlm") + AllVar.BeltedorZfjFxg;
                            HdhStrPcXx = HdhStrPcXx + FennoNor.AldaRaData.GetFieldValue("select CallalorMlm from " + AllVar.SjkQz() + "CallalorWzLm Where CallalorId=" + HdhStrgdej, "CallalorMlm") + AllVar.BeltedorZfjFxg;
                            // The third-level directory name comes from CallalorWzLb, not
                            // CallalorWzLm, because third-level channels are kept in that table.
                            HdhStrPcXx = HdhStrPcXx + FennoNor.AldaRaData.GetFieldValue("select CallalorMlm from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + HdhStrgdsan, "CallalorMlm") + AllVar.BeltedorZfjFxg;
                            HdhGetSub.DoCreateDir(HdhStrPcXx);
                            // The template column is read from the CallalorWzLb row of Dsj,
                            // matching the table the directory name came from.
                            SqlStr = "select Count(" + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + ") from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + HdhStrgdsan;
                            if (FennoNor.AldaRaData.CountCmd(SqlStr) > 0)
                            {
                                SqlStr = "select " + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + "  from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + HdhStrgdsan;
                                HdhStrMbtj = FennoNor.AldaRaData.GetFieldValue(SqlStr, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                            }
                            else
                            {
                                AldaRaFun.AldaRaOver(My_HdhAllCw.Error_Mbwjicz);
                            }
                        }
                        // For content pages, the SysJtml folder under the save directory is
                        // created and the template column comes from the article's CallalorWzLr
                        // row. BeltedorGetJtFileName(Did) then supplies the output path, replacing
                        // whatever the channel blocks built.
                        if (HdhStrgdsi != "0")
                        {
                            HdhStrAbsPath = HdhStrAbsPath + AllVar.SysJtml + AllVar.BeltedorZfjFxg;
                            HdhGetSub.DoCreateDir(HdhStrAbsPath);
                            SqlStr = "select Count(" + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + ") from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + HdhStrgdsi;
                            if (FennoNor.AldaRaData.CountCmd(SqlStr) > 0)
                            {
                                SqlStr = "select " + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + "  from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + HdhStrgdsi;
                                HdhStrMbtj = FennoNor.AldaRaData.GetFieldValue(SqlStr, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                            }
                            else
                            {
                                AldaRaFun.AldaRaOver(My_HdhAllCw.Error_Mbwjicz);
                            }
                            SqlStr = "select CallalorSj from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + HdhStrgdsi;
                            FennoNor.AldaRaData.GetFieldValue(SqlStr, "CallalorSj");
                            SqlStr = "select CallalorSj from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + HdhStrgdsi;
                            FennoNor.AldaRaData.GetFieldValue(SqlStr, "CallalorSj");
                            HdhStrPcXx = BeltedorGetFun.BeltedorGetJtFileName(HdhStrgdsi);
                        }
                        AldaRaFun.FunGetSesVal(AllVar.SysDirTemp);
                        HdhStrBasePath = AldaRaFun.FunGetSesVal(AllVar.SysDirSave);
                        // Only channel pages get an index-style name. A DYm above 1 adds the page
                        // number; for example DYm=3 gives BeltedorZwjm + "3" + BeltedorKzm. Page 1
                        // keeps the plain name, so it stays the channel's default file.
                        if (HdhStrgdsi == "0")
                        {
                            if (AldaRaFun.AldaRaGetNum(HdhStrupage) > 1)
                            {
                                HdhStrPcXx = HdhStrPcXx + AllVar.BeltedorZwjm + HdhStrupage + AllVar.BeltedorKzm;
                            }
                            else
                            {
                                HdhStrPcXx = HdhStrPcXx + AllVar.BeltedorZwjm + AllVar.BeltedorKzm;
                            }
                        }
                        // For numeric ids the four conditions above cover every combination, so
                        // one of them sets HdhStrMbtj or calls AldaRaOver with the error. The
                        // template path is save directory + template folder + that file name.
                        HdhStrXym = TalraRa.AldaRaGetSub.GetFileContent(HdhStrBasePath + HdhStrMbmc + HdhStrMbtj);
                        HdhStrXym = My_HdhToHtml.Templable(HdhStrXym, My_HdhEnGlobalRequset);
                        HdhGetSub.DoCreateTxtFile(HdhStrPcXx, HdhStrXym);
                        AldaRaFun.AldaRaWrite(HdhStrPcXx);
                    }
                    AldaRaFun.AldaRaOver("生成完成！");
                    break;
                // Schedules the home page, then each enabled first-level channel in CallalorPl
                // order, each followed by its enabled children, so the items follow the channel
                // tree depth first.
                case "hdhpt":
                    //标识生成频道
                    HdhAdminMain += "<div id=\"hdhid\" style='height:500px;overflow-y:scroll;'></div>";
                    HdhAdminMain += "<script language=\"javascript\">";
                    // Each call passes Liji as the delay. The appended markup names the item and
                    // holds an iframe whose src runs the html case for it.
                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【首页频道】<b><br><iframe width=100% height=30 src=\"" + HdhStrQueryStr + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                    Liji = Liji + Litime;
                    // Only enabled top-level rows (CallalorLb=0) are taken, in CallalorPl order;
                    // that order is the order the items are written into the script.
                    SqlStr = "select CallalorId,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=0 And CallalorYn='y' order by CallalorPl Asc";
                    // Each using block disposes its DataTable once its rows have been turned into
                    // script text.
                    using (System.Data.DataTable rm = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (System.Data.DataRow dr in rm.Rows)
                        {
                            HdhStrLmId = dr[0].ToString();
                            HdhStrLmMc = dr[1].ToString();
                            // With Dyj 0 in the request, the row becomes the first-level id.
                            // Otherwise the row id is sent as Dej under the request's Dyj.
                            if (HdhStrgdyi == "0")
                            {
                                HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrLmId;
                            }
                            else
                            {
                                HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrLmId;
                            }
                            HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                            Liji = Liji + Litime;
                            // The children of the current first-level row are the enabled
                            // CallalorWzLm rows whose CallalorLb equals its id.
                            SqlStr = "select CallalorId,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=" + HdhStrLmId + " And CallalorYn='y' order by CallalorPl Asc";
                            using (System.Data.DataTable rd = AldaRaData.GetDataTable(SqlStr))
                            {
                                foreach (System.Data.DataRow dp in rd.Rows)
                                {
                                    HdhStrEjId = dp[0].ToString();
                                    HdhStrEjMc = dp[1].ToString();
                                    // Uses the first-level id as Dyj and the child id as Dej, so
                                    // each child row schedules its own second-level URL.
                                    HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrLmId + "&Dej=" + HdhStrEjId;
                                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrEjMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                    Liji = Liji + Litime;
                                }
                            }
                        }
                    }
                    // One extra Litime gap comes before the last item. That item shows the
                    // completion text and a link back to this page with the request's Dyj, Dej and
                    // Dsj.
                    Liji = Liji + Litime;
                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b><br><b><a href=\"" + HdhQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "\">返回上层</a></b>'," + Liji + ");";
                    HdhAdminMain += "</script>";
                    break;
                // Home page only: a single iframe whose URL carries no channel ids, followed by
                // the completion link.
                case "index":
                    //标识单更新首页
                    HdhAdminMain += "<div id=\"hdhid\"></div>";
                    HdhAdminMain += "<script language=\"javascript\">";
                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【首页频道】<b><br><iframe width=100% height=30 src=\"" + HdhStrQueryStr + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                    Liji = Liji + Litime;
                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b><br><b><a href=\"" + HdhQueryStr + "\">返回上层</a></b>'," + Liji + ");";
                    HdhAdminMain += "</script>";
                    break;
                // Rebuilds first-level channel pages. With Dyj 0 it schedules the home page and
                // every enabled first-level channel; otherwise only the one channel. Each
                // channel's list template decides whether it is paged.
                case "yjlm":
                    //标识更新一级频道
                    HdhAdminMain += "<div id=\"hdhid\" style='height:500px;overflow-y:scroll;'></div>";
                    HdhAdminMain += "<script language=\"javascript\">";
                    HdhStrMatch = Regex.Match(HdhStrTemp, "{garlevex:content(.*)}");
                    if (HdhStrTemp.IndexOf("column") > 0)
                    {
                        HdhStrcolumn = AldaRaFun.AldaRaGetNum(Regex.Match(HdhStrTemp, "column=(\\w+)\\W+").ToString().Replace("column=", "")).ToString();
                    }
                    else
                    {
                        HdhStrcolumn = HdhStrgdyi;
                    }
                    if (AldaRaFun.AldaRaGetNum(HdhStrgdyi) == 0)
                    {
                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【首页频道】<b><br><iframe width=100% height=30 src=\"" + HdhStrQueryStr + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                        Liji = Liji + Litime;
                        SqlStr = "select CallalorId,CallalorMc,CallalorPcMb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=0 And CallalorYn='y' order by CallalorPl Asc";
                    }
                    else
                    {
                        // HdhStrcolumn holds the request's Dyj at this point, so only that channel
                        // is selected, and only if it is enabled.
                        SqlStr = "select CallalorId,CallalorMc,CallalorPcMb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + HdhStrcolumn + " And CallalorYn='y' order by CallalorPl Asc";
                    }
                    using (System.Data.DataTable rd = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (System.Data.DataRow dd in rd.Rows)
                        {
                            HdhStrLmId = dd[0].ToString();
                            HdhStrLmMc = dd[1].ToString();
                            // HdhStrcolumn is set to the row id so the record count below is taken
                            // per channel.
                            HdhStrcolumn = HdhStrLmId;
                            // Template path is save directory + SysPcmbMl folder + the row's
                            // CallalorPcMb file. The file is read so its {garlevex:content ...}
                            // tag can be inspected.
                            HdhStrPcmb = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) /*栏目模板路径*/+ AldaRaFun.FunGetSesVal(AllVar.SysPcmbMl) + dd[2].ToString();
                            HdhStrTemp = TalraRa.AldaRaGetSub.GetFileContent(HdhStrPcmb);
                            // A template without the tag gets one iframe and no page number.
                            if (HdhStrTemp.IndexOf("garlevex:content") > 0)
                            {
                                //1判断循环体内标识
                                HdhStrMatch = Regex.Match(HdhStrTemp, "{garlevex:content(.*)}");
                                // Only the first match is kept. Because "." does not cross line
                                // breaks, the match runs from that tag to the last } on the same
                                // line.
                                HdhStrTemp = HdhStrMatch.ToString();
                                // A tag containing pageno makes the channel paged. Its num= value
                                // is the items per page, and the count of CallalorWzlr rows with
                                // this CallalorLmh gives the total.
                                if (HdhStrTemp.IndexOf("pageno") > 0)
                                {
                                    // For a tag with num=12, the regex matches "num=12" plus the
                                    // next non-word characters. Removing "num=" leaves the number
                                    // text for AldaRaGetNum.
                                    HdhStrcolumn1 = AldaRaFun.AldaRaGetNum(Regex.Match(HdhStrTemp, "num=(\\w+)\\W+").ToString().Replace("num=", "")).ToString();
                                    //获取当前栏目下数据库有多少个公开数据。
                                    SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLmh=" + HdhStrcolumn;
                                    HdhStrcolumn4 = AldaRaData.CountCmd(SqlStr).ToString();
                                    // Round-up page count: 25 records at 10 per page gives
                                    // (25-1)/10+1 = 3, and 10 records gives 1. 0 records gives
                                    // (-1)/10+1 = 1, since C# integer division truncates toward
                                    // zero, so an empty channel still gets one page.
                                    HdhStrcolumn2 = ((AldaRaFun.AldaRaGetNum(HdhStrcolumn4) - 1) / AldaRaFun.AldaRaGetNum(HdhStrcolumn1) + 1).ToString();
                                    // Only more than one page adds DYm. A single page is scheduled
                                    // without it, and in the html case only a DYm above 1 adds a
                                    // number to the file name.
                                    if (AldaRaFun.AldaRaGetNum(HdhStrcolumn2) > 1)
                                    {
                                        // Every page is scheduled in this one request, from 1 to
                                        // the page count, each with DYm set to its number.
                                        for (HdhNumTtz = 1; HdhNumTtz <= AldaRaFun.AldaRaGetNum(HdhStrcolumn2); HdhNumTtz++)
                                        {
                                            HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrcolumn + "&DYm=" + HdhNumTtz;
                                            HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                            Liji = Liji + Litime;
                                        }
                                    }
                                    else
                                    {
                                        HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrcolumn;
                                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                        Liji = Liji + Litime;
                                    }
                                }
                                else
                                {
                                    HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrcolumn;
                                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                    Liji = Liji + Litime;
                                }
                                // Resets the paging slots before the next channel row.
                                HdhStrcolumn1 = "0";
                                HdhStrcolumn2 = "0";
                                HdhStrcolumn3 = "1";
                                HdhStrcolumn4 = "0";
                            }
                            else
                            {
                                //当前页面没有任何生成列表
                                HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrLmId;
                                HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                Liji = Liji + Litime;
                            }
                        }
                    }
                    // The back link uses the request's level ids, which this case never
                    // overwrites.
                    Liji = Liji + Litime;
                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b><br><b><a href=\"" + HdhQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "\">返回上层</a></b>'," + Liji + ");";
                    HdhAdminMain += "</script>";
                    break;
                // The same as yjlm without reading templates: one iframe per channel and never a
                // DYm page. It runs only when HdhTo equals this full label.
                case "yjlm-没分页的":
                    HdhAdminMain += "<div id=\"hdhid\" style='height:500px;overflow-y:scroll;'></div>";
                    HdhAdminMain += "<script language=\"javascript\">";
                    if (AldaRaFun.AldaRaGetNum(HdhStrgdyi) == 0)
                    {
                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【首页频道】<b><br><iframe width=100% height=30 src=\"" + HdhStrQueryStr + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                        Liji = Liji + Litime;
                        SqlStr = "select CallalorId,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=0 And CallalorYn='y' order by CallalorPl Asc";
                    }
                    else
                    {
                        SqlStr = "select CallalorId,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + HdhStrgdyi + " And CallalorYn='y' order by CallalorPl Asc";
                    }
                    using (System.Data.DataTable rd = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (System.Data.DataRow dd in rd.Rows)
                        {
                            HdhStrLmId = dd[0].ToString();
                            HdhStrLmMc = dd[1].ToString();
                            // With a Dyj in the request, every row's URL uses that Dyj rather than
                            // the row id.
                            if (HdhStrgdyi == "0")
                            {
                                HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrLmId;
                            }
                            else
                            {
                                HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi;
                            }
                            HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                            Liji = Liji + Litime;
                        }
                    }
                    Liji = Liji + Litime;
                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b><br><b><a href=\"" + HdhQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "\">返回上层</a></b>'," + Liji + ");";
                    HdhAdminMain += "</script>";
                    break;
                // Second-level channel pages under the first-level Dyj. Paged children are split
                // into batches of HdhPageSize pages per request.
                case "ejlm":
                    HdhAdminMain += "<div id=\"hdhid\" style='height:500px;overflow-y:scroll;'></div>";
                    HdhAdminMain += "<script language=\"javascript\">";
                    if (AldaRaFun.AldaRaGetNum(HdhStrgdej) == 0)
                    {
                        // With Dej 0, every enabled child of Dyj is listed. Otherwise the child
                        // must also belong to Dyj, so a Dej from another parent yields no rows.
                        SqlStr = "select CallalorId,CallalorMc,CallalorPcMb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=" + HdhStrgdyi + " And CallalorYn='y' order by CallalorPl Asc";
                    }
                    else
                    {
                        SqlStr = "select CallalorId,CallalorMc,CallalorPcMb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=" + HdhStrgdyi + " And CallalorId=" + HdhStrgdej + " And CallalorYn='y' order by CallalorPl Asc";
                    }
                    using (System.Data.DataTable rd = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (System.Data.DataRow dd in rd.Rows)
                        {
                            HdhStrLmId = dd[0].ToString();
                            HdhStrLmMc = dd[1].ToString();
                            HdhStrPcmb = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) /*栏目模板路径*/+ AldaRaFun.FunGetSesVal(AllVar.SysPcmbMl) + dd[2].ToString();
                            HdhStrTemp = TalraRa.AldaRaGetSub.GetFileContent(HdhStrPcmb);
                            if (HdhStrTemp.IndexOf("garlevex:content") > 0)
                            {
                                //1判断循环体内标识
                                HdhStrMatch = Regex.Match(HdhStrTemp, "{garlevex:content(.*)}");
                                HdhStrTemp = HdhStrMatch.ToString();
                                if (HdhStrTemp.IndexOf("pageno") > 0)
                                {
                                    HdhStrcolumn1 = AldaRaFun.AldaRaGetNum(Regex.Match(HdhStrTemp, "num=(\\w+)\\W+").ToString().Replace("num=", "")).ToString();
                                    //获取当前栏目下数据库有多少个公开数据。
                                    SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr where CallalorDlb=" + HdhStrLmId;
                                    HdhStrcolumn4 = AldaRaData.CountCmd(SqlStr).ToString();
                                    // Same round-up as the first-level count, but counting by
                                    // CallalorDlb. For example, 31 records at num=10 gives 30/10+1
                                    // = 4 pages.
                                    HdhStrcolumn2 = ((AldaRaFun.AldaRaGetNum(HdhStrcolumn4) - 1) / AldaRaFun.AldaRaGetNum(HdhStrcolumn1) + 1).ToString();
                                    if (AldaRaFun.AldaRaGetNum(HdhStrcolumn2) > 1)
                                    {
                                        // numStr gives the first page of this batch, and a value
                                        // of 0 becomes 1. The batch ends HdhPageSize-1 pages
                                        // later, clamped to the page count. For example, 25 pages
                                        // and numStr 0 schedule pages 1 to 10.
                                        HdhPageStart = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("numStr"));
                                        if (HdhPageStart == 0)
                                        {
                                            HdhPageStart = 1;
                                        }
                                        HdhPageEnd = HdhPageStart + HdhPageSize - 1;
                                        if (HdhPageEnd > AldaRaFun.AldaRaGetNum(HdhStrcolumn2))
                                        {
                                            HdhPageEnd = AldaRaFun.AldaRaGetNum(HdhStrcolumn2);
                                        }
                                        for (HdhNumTtz = HdhPageStart; HdhNumTtz <= HdhPageEnd; HdhNumTtz++)
                                        {
                                            HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrLmId + "&DYm=" + HdhNumTtz;
                                            HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                            Liji = Liji + Litime;
                                        }
                                        // If pages remain, HdhPageNextYn turns false and the next
                                        // bounds are computed: 11 to 20 in the example. A delayed
                                        // redirect then reloads ejlm with numStr=11. With
                                        // numStr=21, the end of 30 is clamped to 25 and no
                                        // redirect follows.
                                        if (HdhPageEnd < AldaRaFun.AldaRaGetNum(HdhStrcolumn2))
                                        {
                                            HdhPageNextYn = false;
                                            HdhPageStart = HdhPageEnd + 1;
                                            HdhPageEnd = HdhPageStart + HdhPageSize - 1;
                                            // Dyj and Dej are repeated from the request,
                                            // URL-encoded, so the next batch selects the same
                                            // channels. Inside the function, the comma and Liji
                                            // form a comma expression after the location.href
                                            // assignment; the outer Liji is the delay.
                                            HdhAdminMain += "aa=setTimeout(function (){location.href='" + HdhQueryStr + "&HdhTo=ejlm&Dyj=" + HttpUtility.UrlEncode(AldaRaFun.AldaRaRequest("Dyj")) + "&Dej=" + HttpUtility.UrlEncode(AldaRaFun.AldaRaRequest("Dej")) + "&numStr=" + HdhPageStart + "'," + Liji + "}," + Liji + ");";
                                        }
                                    }
                                    else
                                    {
                                        HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrLmId;
                                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                        Liji = Liji + Litime;
                                    }
                                }
                                else
                                {
                                    HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrLmId;
                                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                    Liji = Liji + Litime;
                                }
                            }
                            else
                            {
                                HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrLmId;
                                HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                Liji = Liji + Litime;
                            }
                        }
                    }
                    Liji = Liji + Litime;
                    // With pages left, a progress note replaces the finish message. HdhPageStart
                    // is already advanced, so HdhPageStart-HdhPageSize to HdhPageStart-1 is the
                    // batch just scheduled. After the first batch it reports 1-10 done and 11-20
                    // next.
                    if (HdhPageNextYn)
                    {
                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b><br><b><a href=\"" + HdhQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "\">返回上层</a></b>'," + Liji + ");";
                    }
                    else
                    {
                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>栏目生成总页数（" + HdhStrcolumn2 + "页），当前生成（" + (HdhPageStart - HdhPageSize) + "-" + (HdhPageStart - 1) + "页），即将进入下一页生成（" + HdhPageStart + "-" + HdhPageEnd + "页）！<b><b>'," + Liji + ");";
                    }
                    HdhAdminMain += "</script>";
                    break;
                // Second-level pages across the site, or for one Dej. Pages of a paged child are
                // all scheduled in this request, without numStr batching.
                case "ejpd":
                    //一级栏目+二级频道页面
                    HdhAdminMain += "<div id=\"hdhid\" style='height:500px;overflow-y:scroll;'></div>";
                    HdhAdminMain += "<script language=\"javascript\">";
                    if (HdhStrgdej == "0")
                    {
                        // All enabled channels that have a parent (CallalorLb>0) across the site,
                        // or just the one given by Dej.
                        SqlStr = "select CallalorId,CallalorMc,CallalorPcMb,CallalorLb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorLb>0 And CallalorYn='y' order by CallalorPl Asc";
                    }
                    else
                    {
                        SqlStr = "select CallalorId,CallalorMc,CallalorPcMb,CallalorLb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorLb>0 And CallalorId=" + HdhStrgdej + " And CallalorYn='y' order by CallalorPl Asc";
                    }
                    using (System.Data.DataTable rd = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (System.Data.DataRow dd in rd.Rows)
                        {
                            HdhStrLmId = dd[0].ToString();
                            HdhStrLmMc = dd[1].ToString();
                            HdhStrPcmb = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) /*栏目模板路径*/+ AldaRaFun.FunGetSesVal(AllVar.SysPcmbMl) + dd[2].ToString();
                            // The row's CallalorLb, its parent first-level id, replaces HdhStrgdyi
                            // so each URL carries the right Dyj. As a result, the back link after
                            // the loop carries the parent of the last row.
                            HdhStrgdyi = dd[3].ToString();
                            HdhStrTemp = TalraRa.AldaRaGetSub.GetFileContent(HdhStrPcmb);
                            if (HdhStrTemp.IndexOf("garlevex:content") > 0)
                            {
                                //1判断循环体内标识
                                HdhStrMatch = Regex.Match(HdhStrTemp, "{garlevex:content(.*)}");
                                HdhStrTemp = HdhStrMatch.ToString();
                                if (HdhStrTemp.IndexOf("pageno") > 0)
                                {
                                    HdhStrcolumn1 = AldaRaFun.AldaRaGetNum(Regex.Match(HdhStrTemp, "num=(\\w+)\\W+").ToString().Replace("num=", "")).ToString();
                                    //获取当前栏目下数据库有多少个公开数据。
                                    SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr where CallalorDlb=" + HdhStrLmId;
                                    HdhStrcolumn4 = AldaRaData.CountCmd(SqlStr).ToString();
                                    // The count is by CallalorDlb, as in ejlm, and rounds up the
                                    // same way: 31 records at 10 per page gives 4 pages.
                                    HdhStrcolumn2 = ((AldaRaFun.AldaRaGetNum(HdhStrcolumn4) - 1) / AldaRaFun.AldaRaGetNum(HdhStrcolumn1) + 1).ToString();
                                    if (AldaRaFun.AldaRaGetNum(HdhStrcolumn2) > 1)
                                    {
                                        for (HdhNumTtz = 1; HdhNumTtz <= AldaRaFun.AldaRaGetNum(HdhStrcolumn2); HdhNumTtz++)
                                        {
                                            HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrLmId + "&DYm=" + HdhNumTtz;
                                            HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                            Liji = Liji + Litime;
                                        }
                                    }
                                    else
                                    {
                                        HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrLmId;
                                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                        Liji = Liji + Litime;
                                    }
                                }
                                else
                                {
                                    HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrLmId;
                                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                    Liji = Liji + Litime;
                                }
                                HdhStrcolumn1 = "0";
                                HdhStrcolumn2 = "0";
                                HdhStrcolumn3 = "1";
                                HdhStrcolumn4 = "0";
                            }
                            else
                            {
                                HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrLmId;
                                HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                Liji = Liji + Litime;
                            }
                        }
                    }
                    Liji = Liji + Litime;
                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b><br><b><a href=\"" + HdhQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "\">返回上层</a></b>'," + Liji + ");";
                    HdhAdminMain += "</script>";
                    break;
                case "sjlm":
                    HdhAdminMain += "<div id=\"hdhid\" style='height:500px;overflow-y:scroll;'></div>";
                    HdhAdminMain += "<script language=\"javascript\">";
                    // With Dsj 0, all third-level channels whose CallalorDlb is Dej are listed;
                    // otherwise only the Dsj row. The request's Dyj and Dej go unchanged into each
                    // URL, with the row id as Dsj.
                    if (HdhStrgdsan == "0")
                    {
                        SqlStr = "select CallalorId,CallalorMc,CallalorPcMb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + HdhStrgdej + " order by CallalorPl Asc";
                    }
                    else
                    {
                        SqlStr = "select CallalorId,CallalorMc,CallalorPcMb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + HdhStrgdsan + " order by CallalorPl Asc";
                    }
                    using (System.Data.DataTable rd = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (System.Data.DataRow dd in rd.Rows)
                        {
                            HdhStrLmId = dd[0].ToString();
                            HdhStrLmMc = dd[1].ToString();
                            //模板内容
                            HdhStrPcmb = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) /*栏目模板路径*/+ AldaRaFun.FunGetSesVal(AllVar.SysPcmbMl) + dd[2].ToString();
                            HdhStrTemp = TalraRa.AldaRaGetSub.GetFileContent(HdhStrPcmb);
                            if (HdhStrTemp.IndexOf("garlevex:content") > 0)
                            {
                                //1判断循环体内标识
                                HdhStrMatch = Regex.Match(HdhStrTemp, "{garlevex:content(.*)}");
                                HdhStrTemp = HdhStrMatch.ToString();
                                if (HdhStrTemp.IndexOf("pageno") > 0)
                                {
                                    HdhStrcolumn1 = AldaRaFun.AldaRaGetNum(Regex.Match(HdhStrTemp, "num=(\\w+)\\W+").ToString().Replace("num=", "")).ToString();
                                    //获取当前栏目下数据库有多少个公开数据。
                                    SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=" + HdhStrLmId;
                                    HdhStrcolumn4 = AldaRaData.CountCmd(SqlStr).ToString();
                                    // Round-up page count per third-level channel, counted by
                                    // CallalorLb.
                                    HdhStrcolumn2 = ((AldaRaFun.AldaRaGetNum(HdhStrcolumn4) - 1) / AldaRaFun.AldaRaGetNum(HdhStrcolumn1) + 1).ToString();
                                    if (AldaRaFun.AldaRaGetNum(HdhStrcolumn2) > 1)
                                    {
                                        for (HdhNumTtz = 1; HdhNumTtz <= AldaRaFun.AldaRaGetNum(HdhStrcolumn2); HdhNumTtz++)
                                        {
                                            // Each page of a paged third-level channel gets its
                                            // own iframe, carrying all three level ids and DYm.
                                            HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrLmId + "&DYm=" + HdhNumTtz;
                                            HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                            Liji = Liji + Litime;
                                        }
                                    }
                                    else
                                    {
                                        HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrLmId;
                                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                        Liji = Liji + Litime;
                                    }
                                }
                                else
                                {
                                    HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrLmId;
                                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                    Liji = Liji + Litime;
                                }
                                HdhStrcolumn1 = "0";
                                HdhStrcolumn2 = "0";
                                HdhStrcolumn3 = "1";
                                HdhStrcolumn4 = "0";
                            }
                            else
                            {
                                //当前页面没有任何生成列表
                                HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrLmId;
                                HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                Liji = Liji + Litime;
                            }
                        }
                    }
                    Liji = Liji + Litime;
                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b><br><b><a href=\"" + HdhQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "\">返回上层</a></b>'," + Liji + ");";
                    HdhAdminMain += "</script>";
                    break;
                // Every third-level channel across the site, in CallalorPl order. The first- and
                // second-level ids come from each row, not from the request.
                case "sjpd":
                    HdhAdminMain += "<div id=\"hdhid\" style='height:500px;overflow-y:scroll;'></div>";
                    HdhAdminMain += "<script language=\"javascript\">";
                    // The join supplies the first-level id of each third-level channel's parent,
                    // so one query can address every level. Rows with a non-empty CallalorDh are
                    // left out.
                    SqlStr = "select a.CallalorId,a.CallalorMc,a.CallalorPcMb,a.CallalorDlb,b.CallalorLb as CallalorLmh from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb a left join " + AllVar.SjkQz() + "CallalorWzLm b on a.CallalorDlb=b.CallalorId where a.CallalorDlb>0 and (CallalorDh is null or Len(CallalorDh)=0) order by a.CallalorPl Asc";
                    using (System.Data.DataTable rd = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (System.Data.DataRow dd in rd.Rows)
                        {
                            HdhStrLmId = dd[0].ToString();
                            HdhStrLmMc = dd[1].ToString();
                            //模板内容
                            HdhStrPcmb = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) /*栏目模板路径*/+ AldaRaFun.FunGetSesVal(AllVar.SysPcmbMl) + dd[2].ToString();
                            // The row's CallalorDlb is its second-level id and the joined
                            // CallalorLb is its first-level id. Both replace the request values,
                            // so each URL names the full path of its own row.
                            HdhStrgdej = dd[3].ToString();
                            HdhStrgdyi = dd[4].ToString();

                            HdhStrTemp = TalraRa.AldaRaGetSub.GetFileContent(HdhStrPcmb);
                            if (HdhStrTemp.IndexOf("garlevex:content") > 0)
                            {
                                //1判断循环体内标识
                                HdhStrMatch = Regex.Match(HdhStrTemp, "{garlevex:content(.*)}");
                                HdhStrTemp = HdhStrMatch.ToString();
                                if (HdhStrTemp.IndexOf("pageno") > 0)
                                {
                                    HdhStrcolumn1 = AldaRaFun.AldaRaGetNum(Regex.Match(HdhStrTemp, "num=(\\w+)\\W+").ToString().Replace("num=", "")).ToString();
                                    //获取当前栏目下数据库有多少个公开数据。
                                    SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=" + HdhStrLmId;
                                    HdhStrcolumn4 = AldaRaData.CountCmd(SqlStr).ToString();
                                    // Round-up page count per third-level channel, counted by
                                    // CallalorLb, as in "sjlm".
                                    HdhStrcolumn2 = ((AldaRaFun.AldaRaGetNum(HdhStrcolumn4) - 1) / AldaRaFun.AldaRaGetNum(HdhStrcolumn1) + 1).ToString();
                                    if (AldaRaFun.AldaRaGetNum(HdhStrcolumn2) > 1)
                                    {
                                        for (HdhNumTtz = 1; HdhNumTtz <= AldaRaFun.AldaRaGetNum(HdhStrcolumn2); HdhNumTtz++)
                                        {
                                            HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrLmId + "&DYm=" + HdhNumTtz;
                                            HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                            Liji = Liji + Litime;
                                        }
                                    }
                                    else
                                    {
                                        HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrLmId;
                                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                        Liji = Liji + Litime;
                                    }
                                }
                                else
                                {
                                    HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrLmId;
                                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                    Liji = Liji + Litime;
                                }
                                HdhStrcolumn1 = "0";
                                HdhStrcolumn2 = "0";
                                HdhStrcolumn3 = "1";
                                HdhStrcolumn4 = "0";
                            }
                            else
                            {
                                //当前页面没有任何生成列表
                                HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrLmId;
                                HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                Liji = Liji + Litime;
                            }
                        }
                    }
                    Liji = Liji + Litime;
                    // The back link uses the last row's Dyj and Dej but the request's Dsj.
                    HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b><br><b><a href=\"" + HdhQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "\">返回上层</a></b>'," + Liji + ");";
                    HdhAdminMain += "</script>";
                    break;
                // Content pages, ten articles per request, newest CallalorSj first. PageNow
                // selects the batch, and each finished batch redirects to the next until the page
                // count is reached.
                case "hdhlr":
                    HdhAdminMain += "<div id=\"hdhid\" style='height:500px;overflow-y:scroll;'></div>";
                    HdhAdminMain += "<script language=\"javascript\">";
                    // The count, the page count and both TOP clauses use this value, so the batch
                    // size stays consistent.
                    HdhStrcolumn1 = "10"; //每页生成的记录数
                    // A PageNow of 0 becomes 1, so the first request needs no PageNow.
                    HdhStrcolumn3 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow")).ToString(); //标识翻到的页数
                    if (HdhStrcolumn3 == "0")
                    {
                        HdhStrcolumn3 = "1";
                    }
                    youXOrder = " order by CallalorSj Desc";
                    // The filter narrows by level. No Dyj means every enabled article with a
                    // first-level id, and each further non-zero id adds its column. For example,
                    // Dyj=2,Dej=5,Dsj=0 gives CallalorLmh=2 and CallalorDlb=5.
                    if (HdhStrgdyi == "0")
                    {
                        youX = "where CallalorYn='y' And CallalorLmh>0";
                    }
                    else
                    {
                        if (HdhStrgdej == "0")
                        {
                            youX = "where CallalorYn='y' And CallalorLmh=" + HdhStrgdyi;
                        }
                        else
                        {
                            if (HdhStrgdsan == "0")
                            {
                                youX = "where CallalorYn='y' And CallalorLmh=" + HdhStrgdyi + " and CallalorDlb=" + HdhStrgdej;
                            }
                            else
                            {
                                youX = "where CallalorYn='y' And CallalorLmh=" + HdhStrgdyi + " and CallalorDlb=" + HdhStrgdej + " and CallalorLb=" + HdhStrgdsan;
                            }
                        }
                    }
                    // A non-zero Did narrows the run to that one article.
                    if (HdhStrgdsi != "0")
                    {
                        youX = youX + " and CallalorId=" + HdhStrgdsi;
                    }
                    // The count uses the same filter, so the page count matches what the batches
                    // will walk: 25 articles give (25-1)/10+1 = 3 requests.
                    HdhStrpcxxsql = "select Count(CallalorId) from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr" + AllVar.DVarKg + youX;
                    HdhStrcolumn4 = AldaRaData.CountCmd(HdhStrpcxxsql).ToString();
                    HdhStrcolumn2 = ((AldaRaFun.AldaRaGetNum(HdhStrcolumn4) - 1) / AldaRaFun.AldaRaGetNum(HdhStrcolumn1) + 1).ToString();
                    // Page 1 takes the top 10 directly. Later pages exclude, with NOT IN, the ids
                    // of the first (PageNow-1)*10 rows in the same order; PageNow=3 skips the top
                    // 20 and takes the next 10.
                    if (HdhStrcolumn3 == "1")
                    {
                        SqlStr = "select  top " + HdhStrcolumn1 + " CallalorId,CallalorMc,CallalorLmh,CallalorDlb,CallalorLb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr" + AllVar.DVarKg;
                        SqlStr = SqlStr + youX + youXOrder;
                    }
                    else
                    {
                        SqlStr = "select  top " + HdhStrcolumn1 + " CallalorId,CallalorMc,CallalorLmh,CallalorDlb,CallalorLb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr" + AllVar.DVarKg;
                        SqlStr = SqlStr + youX + " And CallalorId Not in(select Top " + ((AldaRaFun.AldaRaGetNum(HdhStrcolumn3) - 1) * AldaRaFun.AldaRaGetNum(HdhStrcolumn1)) + " CallalorId From " + AllVar.SjkQz() + "CallalorWzLr " + youX + youXOrder + " )" + youXOrder;
                    }
                    using (System.Data.DataTable rd = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (System.Data.DataRow dd in rd.Rows)
                        {
                            HdhStrLmId = dd[0].ToString();
                            HdhStrLmMc = dd[1].ToString();
                            // The article's own level ids replace the request values, so its URL
                            // reaches the content branch of the html case with all four ids. The
                            // redirect below reads the request again to keep the original filter.
                            HdhStrgdyi = dd[2].ToString();
                            HdhStrgdej = dd[3].ToString();
                            HdhStrgdsan = dd[4].ToString();
                            HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "&Did=" + HdhStrLmId;
                            //判断ID是否有分页文章
                            HdhStrpcxxsql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + HdhStrLmId;
                            // Articles without chapter rows get one iframe. Articles with chapters
                            // get one iframe per chapter, ordered by CallalorPl.
                            if (FennoNor.AldaRaData.CountCmd(HdhStrpcxxsql) == 0)
                            {
                                HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                Liji = Liji + Litime;
                            }
                            else
                            {
                                // HdhNumTtz is shared across the whole batch and starts at 0. The
                                // first article with chapters raises it to 1, its chapters get
                                // Di=1 and Di=2, and it is left at 3. The next such article's
                                // first chapter gets Di=4. DZj carries the chapter id.
                                HdhNumTtz++;
                                HdhStrpcxxsql = "select CallalorId,CallalorBt from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + HdhStrLmId + " Order By CallalorPl asc";
                                using (System.Data.DataTable rm = AldaRaData.GetDataTable(HdhStrpcxxsql))
                                {
                                    foreach (System.Data.DataRow dm in rm.Rows)
                                    {
                                        HdhStrEjId = dm[0].ToString();
                                        HdhStrEjMc = dm[1].ToString();
                                        HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "&Did=" + HdhStrLmId + "&DZj=" + HdhStrEjId + "&Di=" + HdhNumTtz;
                                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrEjMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                                        Liji = Liji + Litime;
                                        HdhNumTtz++;
                                    }
                                }
                            }
                        }
                    }
                    // The run is finished when PageNow+1 exceeds the page count. With 3 pages,
                    // PageNow=3 gives 4>3 and shows the completion link. PageNow=2 shows the
                    // progress line and, after a further Livwh, redirects with PageNow=3.
                    if (AldaRaFun.AldaRaGetNum(HdhStrcolumn3) + 1 > AldaRaFun.AldaRaGetNum(HdhStrcolumn2))
                    {
                        Liji = Liji + Litime;
                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b><br><b><a href=\"" + HdhQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "\">返回上层</a></b>'," + Liji + ");";
                    }
                    else
                    {
                        Liji = Liji + Litime;
                        HdhStrcolumn3 = (AldaRaFun.AldaRaGetNum(HdhStrcolumn3) + 1).ToString();
                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b style=\"color:#f00;\">总共有" + HdhStrcolumn2 + "页同时" + HdhStrcolumn4 + "条记录需要生成，即将生成第" + HdhStrcolumn3 + "页下" + HdhStrcolumn1 + "条内容！</b>'," + Liji + ");";
                        Liji = Liji + Livwh;
                        // Dyj, Dej and Dsj are read from the request, URL-encoded, not from the
                        // variables overwritten by the rows, so the next batch applies the same
                        // filter. Did is not passed on.
                        HdhAdminMain += "aa=setTimeout(function (){location.href='" + HdhQueryStr + "&HdhTo=hdhlr&Dyj=" + HttpUtility.UrlEncode(AldaRaFun.AldaRaRequest("Dyj")) + "&Dej=" + HttpUtility.UrlEncode(AldaRaFun.AldaRaRequest("Dej")) + "&Dsj=" + HttpUtility.UrlEncode(AldaRaFun.AldaRaRequest("Dsj")) + "&PageNow=" + HdhStrcolumn3 + "'," + Liji + "}," + Liji + ");";
                    }
                    HdhAdminMain += "</script>";
                    break;
                // Append run with a fixed filter: request ids play no part in choosing articles,
                // and each article gets exactly one iframe with no chapter split.
                case "hdhzj":
                    HdhAdminMain += "<div id=\"hdhid\" style='height:500px;overflow-y:scroll;'></div>";
                    HdhAdminMain += "<script language=\"javascript\">";
                    HdhStrcolumn1 = "10";
                    HdhStrcolumn3 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow")).ToString(); //标识翻到的页数
                    if (HdhStrcolumn3 == "0")
                    {
                        HdhStrcolumn3 = "1";
                    }
                    youXOrder = " order by CallalorSj Desc";

                    // Only articles whose CallalorJtwj is shorter than 5 characters are picked,
                    // which is what makes this an append run and not a full rebuild.
                    youX = "where CallalorYn='y' And CallalorLmh>0 And Len(CallalorJtwj)<5";

                    // The count and page count are recomputed on every request from the rows
                    // matching the filter at that moment.
                    HdhStrpcxxsql = "select Count(CallalorId) from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr" + AllVar.DVarKg + youX;
                    HdhStrcolumn4 = AldaRaData.CountCmd(HdhStrpcxxsql).ToString();
                    HdhStrcolumn2 = ((AldaRaFun.AldaRaGetNum(HdhStrcolumn4) - 1) / AldaRaFun.AldaRaGetNum(HdhStrcolumn1) + 1).ToString();
                    // No NOT IN offset here: PageNow only feeds the finish test and the progress
                    // message. Each request takes the first 10 matching rows, newest first.
                    SqlStr = "select  top " + HdhStrcolumn1 + " CallalorId,CallalorMc,CallalorLmh,CallalorDlb,CallalorLb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr" + AllVar.DVarKg;
                    SqlStr = SqlStr + youX + youXOrder;
                    using (System.Data.DataTable rd = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (System.Data.DataRow dd in rd.Rows)
                        {
                            HdhStrLmId = dd[0].ToString();
                            HdhStrLmMc = dd[1].ToString();
                            HdhStrgdyi = dd[2].ToString();
                            HdhStrgdej = dd[3].ToString();
                            HdhStrgdsan = dd[4].ToString();
                            // The row's own level ids and its id as Did make up the URL, as in
                            // hdhlr.
                            HdhStrgdbgye = HdhStrQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "&Did=" + HdhStrLmId;
                            HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + HdhStrLmMc + "】静态<b><br><iframe width=100% height=30 src=\"" + HdhStrgdbgye + "\" scrolling=no frameborder=0></iframe>'," + Liji + ");";
                            Liji = Liji + Litime;
                        }
                    }
                    if (AldaRaFun.AldaRaGetNum(HdhStrcolumn3) + 1 > AldaRaFun.AldaRaGetNum(HdhStrcolumn2))
                    {
                        Liji = Liji + Litime;
                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b><br><b><a href=\"" + HdhQueryStr + "&Dyj=" + HdhStrgdyi + "&Dej=" + HdhStrgdej + "&Dsj=" + HdhStrgdsan + "\">返回上层</a></b>'," + Liji + ");";
                    }
                    else
                    {
                        Liji = Liji + Litime;
                        // The next PageNow is the current one plus 1, and the redirect repeats the
                        // request's Dyj, Dej and Dsj with HdhTo=hdhzj.
                        HdhStrcolumn3 = (AldaRaFun.AldaRaGetNum(HdhStrcolumn3) + 1).ToString();
                        HdhAdminMain += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b style=\"color:#f00;\">总共有" + HdhStrcolumn2 + "页同时" + HdhStrcolumn4 + "条记录需要生成，即将生成第" + HdhStrcolumn3 + "页下" + HdhStrcolumn1 + "条内容！</b>'," + Liji + ");";
                        Liji = Liji + Livwh;
                        HdhAdminMain += "aa=setTimeout(function (){location.href='" + HdhQueryStr + "&HdhTo=hdhzj&Dyj=" + HttpUtility.UrlEncode(AldaRaFun.AldaRaRequest("Dyj")) + "&Dej=" + HttpUtility.UrlEncode(AldaRaFun.AldaRaRequest("Dej")) + "&Dsj=" + HttpUtility.UrlEncode(AldaRaFun.AldaRaRequest("Dsj")) + "&PageNow=" + HdhStrcolumn3 + "'," + Liji + "}," + Liji + ");";
                    }
                    HdhAdminMain += "</script>";
                    break;
                // Channel tree for starting runs: a home row, then every first-level channel with
                // its links. The children of the channel named by Dyj are listed below it, and the
                // third-level channels of the second-level Dej below those, so Dyj and Dej mark
                // the expanded branches.
                default:
                    HdhAdminMain += "<table border=\"0\" class=\"lb\" >";
                    HdhAdminMain += "<tr>";
                    HdhAdminMain += "<td width=\"400\">首页</td><td>";
                    HdhAdminMain += HdhStruct.FunAnBackHrefCss("生成首页", HdhQueryStr + "&HdhTo=index", "", "auto", "");
                    HdhAdminMain += HdhStruct.FunAnBackHrefCss("更新一级频道页", HdhQueryStr + "&HdhTo=yjlm", "", "auto", "");
                    HdhAdminMain += HdhStruct.FunAnBackHrefCss("生成网站所有内容页", HdhQueryStr + "&HdhTo=hdhlr&Dyj=0", "", "auto", "");
                    HdhAdminMain += "</td></tr>";
                    // Has no CallalorYn condition, so disabled first-level channels still appear
                    // in the tree.
                    SqlStr = "select CallalorId,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=0 order by CallalorPl asc";
                    using (System.Data.DataTable rd = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (System.Data.DataRow dd in rd.Rows)
                        {
                            HdhStrLmId = dd[0].ToString();
                            HdhStrLmMc = dd[1].ToString();
                            HdhAdminMain += "<tr>";
                            // The first link reloads this page with Dyj set to this channel, which
                            // expands it on the next view. The other three start yjlm, ejlm and
                            // hdhlr for this channel.
                            HdhAdminMain += "<td>" + HdhStrLmMc + "&nbsp;&nbsp;&nbsp;&nbsp;" + HdhStruct.FunAnBackHrefCss("进入子栏目", HdhQueryStr + "&Dyj=" + HdhStrLmId, "", "auto", "") + "</td><td>";
                            HdhAdminMain += HdhStruct.FunAnBackHrefCss("更新本频道首页", HdhQueryStr + "&HdhTo=yjlm&Dyj=" + HdhStrLmId, "", "auto", "");
                            HdhAdminMain += HdhStruct.FunAnBackHrefCss("更新二级频道页", HdhQueryStr + "&HdhTo=ejlm&Dyj=" + HdhStrLmId, "", "auto", "");
                            HdhAdminMain += HdhStruct.FunAnBackHrefCss("生成本栏目下内容", HdhQueryStr + "&HdhTo=hdhlr&Dyj=" + HdhStrLmId, "", "auto", "");
                            HdhAdminMain += "</td></tr>";
                            //输出二级栏目
                            if (HdhStrgdyi == HdhStrLmId)
                            {
                                SqlStr = "select CallalorId,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=" + HdhStrgdyi + AllVar.DVarKg + "order by CallalorPl asc";
                                using (System.Data.DataTable rd2 = AldaRaData.GetDataTable(SqlStr))
                                {
                                    foreach (System.Data.DataRow dd2 in rd2.Rows)
                                    {
                                        HdhStrEjId = dd2[0].ToString();
                                        HdhStrEjMc = dd2[1].ToString();
                                        HdhAdminMain += "<tr>";
                                        // The entry link sets both Dyj and Dej, so the next view
                                        // expands this second-level channel as well.
                                        HdhAdminMain += "<td>&nbsp;&nbsp;&nbsp;&nbsp;|__" + HdhStrEjMc + "&nbsp;&nbsp;&nbsp;&nbsp;" + HdhStruct.FunAnBackHrefCss("进入子栏目", HdhQueryStr + "&Dyj=" + HdhStrLmId + "&Dej=" + HdhStrEjId, "", "auto", "") + "</td>";
                                        HdhAdminMain += "<td>&nbsp;&nbsp;|__" + HdhStruct.FunAnBackHrefCss("更新本频道页", HdhQueryStr + "&HdhTo=ejlm&Dyj=" + HdhStrLmId + "&DEj=" + HdhStrEjId, "", "auto", "") + HdhStruct.FunAnBackHrefCss("更新三级频道页", HdhQueryStr + "&HdhTo=sjlm&Dyj=" + HdhStrLmId + "&DEj=" + HdhStrEjId, "", "auto", "") + AllVar.DVarKg + AllVar.DVarKg + HdhStruct.FunAnBackHrefCss("生成所有资料", HdhQueryStr + "&HdhTo=hdhlr&Dyj=" + HdhStrLmId + "&DEj=" + HdhStrEjId, "", "auto", "");
                                        HdhAdminMain += "</td>";
                                        HdhAdminMain += "</tr>";
                                        //输出三级栏目
                                        if (HdhStrgdej == HdhStrEjId)
                                        {
                                            SqlStr = "select CallalorId,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + HdhStrgdej + AllVar.DVarKg + "order by CallalorPl asc";
                                            using (System.Data.DataTable rd3 = AldaRaData.GetDataTable(SqlStr))
                                            {
                                                foreach (System.Data.DataRow dd3 in rd3.Rows)
                                                {
                                                    HdhStrSjId = dd3[0].ToString();
                                                    HdhStrSjMc = dd3[1].ToString();
                                                    HdhAdminMain += "<tr>";
                                                    HdhAdminMain += "<td>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;|__" + HdhStrSjMc + "</td>";
                                                    // Third-level rows get links for sjlm and hdhlr with
                                                    // all three level ids, so each run is limited to
                                                    // that channel.
                                                    HdhAdminMain += "<td>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;|_" + HdhStruct.FunAnBackHrefCss("生成本频道页", HdhQueryStr + "&HdhTo=sjlm&Dyj=" + HdhStrLmId + "&Dej=" + HdhStrEjId + "&Dsj=" + HdhStrSjId, "", "auto", "") + AllVar.DVarKg + AllVar.DVarKg + HdhStruct.FunAnBackHrefCss("生成所有资料", HdhQueryStr + "&HdhTo=hdhlr&Dyj=" + HdhStrLmId + "&Dej=" + HdhStrEjId + "&Dsj=" + HdhStrSjId, "", "auto", "");
                                                    HdhAdminMain += "</td>";
                                                    HdhAdminMain += "</tr>";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    HdhAdminMain += "</table>";
                    break;
            }
            // Closes the case area and adds the footer; for every case except html, the caller
            // receives the finished page as this string.
            HdhAdminMain += HdhStruct.AdminRightR();
            HdhAdminMain += HdhStruct.AdminRightFot();
            return HdhAdminMain;
        }
    }
}
