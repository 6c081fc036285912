/*
 * Builds an admin page for a donation-style content module by concatenating HTML into the
 * HdhListStr field during Page_Load. HdhGetSub.SubRunValue and EndRunValue bracket the work. In
 * between, the method reads request parameters and stores a base admin URL in session, which every
 * button link is built from. It then emits a toolbar of navigation buttons, one of which is
 * generated for each subcategory row read from the database. An optional row of review-status
 * filters follows. Last, a body is chosen by the view parameter: a donation detail table with a
 * search form and total, built inline, or markup returned by HdhDonation, HdhMainAdm or
 * HdhAdminMem.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Text;

using AldaRaSub;
using FennoNor;
using TalraRa;
using AldaRa.AppCode;
using AldaRa.AppCode.AppSys;   

using Newtonsoft.Json;

using AldaRa.AppCode.HdhContent;
using AldaRa.AppCode.BeltedorContent;

public partial class Admin_product : System.Web.UI.Page
{
        /// <summary>
        /// The page's single output buffer. It is cleared again before the toolbar is built, and
        /// every branch below only appends to it, so the order of the appends is the order of the
        /// rendered HTML.
        /// </summary>
        public string HdhListStr = "";
        /// <summary>
        /// Runs strictly top to bottom, and the order matters. The AdminHref session value is
        /// written before any link is built, and every link reads it back. The HdhKey suffix is
        /// added only after the first three buttons, so only the links created after that point
        /// carry the keyword.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Paired with HdhGetSub.EndRunValue at the very end of this method. There is no
            // try/finally, so an exception thrown anywhere in between leaves the closing call
            // unmade.
            HdhGetSub.SubRunValue();                                                 // 初始化加载
                HdhAdminPub HdhAdPub = new HdhAdminPub();  
 
                GetGlyInfo GlyRet = new GetGlyInfo();
                GetBeltedor HdhGetAppAllHdh = new GetBeltedor();                         // 寄存函数
                
                // These three calls on HdhGetAppAllHdh run before its AdminBqYn and
                // _boolDonforhdhzlmgl members are read further down, so any new use of those
                // members must stay after this block.
                HdhGetAppAllHdh.AdminIsOk();
                HdhGetAppAllHdh.SetValue("y");
                HdhGetAppAllHdh.SetBoolWebSiteFunction();
                
                GlyRet.SetValue("");

                // An admin level below 1 shows the category-management button whatever the
                // _boolDonforhdhzlmgl flag says.
                int iAdminQx = BeltedorGetFun.FunGetAdminQx();
                bool boolBqYn = HdhGetAppAllHdh.AdminBqYn;                     // 权限
                bool boolCreatHtml = HdhDataGet.GetCsYn("donforhdhzdshysh");         //sql
                // If either of these two settings is true, the second button row with the
                // review-status filters is rendered.
                bool boolForMemberArtic = HdhDataGet.GetCsYn("donformemberartic");  //sql
                bool boolHdhxzzhfw = HdhDataGet.GetCsYn("donforhdhxzzhfw");         //sql
                string userName =  AldaRaFun.FunGetSesVal(AllVar.SesAdmin);

                beltedorDonation HdhDonation = new beltedorDonation();
                HdhAdminMain HdhMainAdm = new HdhAdminMain();             // 文章相关
                BeltedorSetXm HdhMyStr = new BeltedorSetXm();                        // 各种名称
                BeltedorAllCw HdhMyCw = new BeltedorAllCw();                         // 寄存错误
                BeltedorToLabel HdhLab = new BeltedorToLabel();              // 细细的各种标签转换

                var sysGgsxCpgg = AllVar.SysGgsxCpgg;

                // DMs goes through AldaRaGetNum, so only an integer's text ever becomes
                // strMsnGame. That value is spliced into the detail view's status filter and used
                // to highlight a status button. "0" means no status filter.
                int iMsn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs"));
                string strMsnGame = iMsn.ToString();
 
                // Selects which review-status button is highlighted. Any value other than y, n, d
                // or t highlights ALL.
                string strCallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
 
                StringBuilder pageSb = new StringBuilder();
                 

                // Cleared here so that the output starts with the toolbar header.
                HdhListStr = "";

                AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1"); 


               // 其他变量

               string strVSetTp;
                string strCallalorListAll;
                 

                // Both the module value and the view value pass through websafe.OutFeiFa before
                // they are used below. They end up in session URLs, hidden form fields and the
                // view switch.
                strCallalorListAll = AldaRaFun.AldaRaRequest("CallalorAllCs");        //  app
                websafe.OutFeiFa(strCallalorListAll);
                strVSetTp = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm); 
                websafe.OutFeiFa(strVSetTp);
                string strKeyHdh = AldaRaFun.AldaRaRequest("HdhKey");


                // Every link below is this base plus "&name=value". For CallalorAllCs=12 the base
                // is "?CallalorAllCs=12", and the add button then points to
                // "?CallalorAllCs=12&CallalorKenbest=add". It is rewritten on each load, so
                // suffixes from earlier requests do not pile up.
                AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, "?CallalorAllCs=" + strCallalorListAll);

                // Called with the module value before its directory data and type are fetched.
                HdhGetSub.DoDirExists(strCallalorListAll);
                string strDirList;
                // strDirList becomes the title text of the toolbar header, followed by
                // HdhMyStr.Glzx.
                strDirList = HdhDataGet.GetDirData(strCallalorListAll);      // app  返回类目，一位二级后面有时候就成了4位数
                string sListMklx = HdhDataGet.GetMklx(strCallalorListAll);      // app

                // AdminRightTop opens the toolbar. Each row of buttons sits between AdminRightL
                // and AdminRightR, and AdminRightFot closes the whole block. These calls must stay
                // balanced when rows are added or removed.
                HdhListStr = HdhStruct.AdminRightTop(strDirList + HdhMyStr.Glzx);    //app 显示文章列表的头部
                HdhListStr += HdhStruct.AdminRightL();          // app
                // The category-management button links with CallalorKenbest=lb.
                if ((iAdminQx < 1) || (HdhGetAppAllHdh._boolDonforhdhzlmgl))            //  app app 权限栏目管理查询
                {
                    HdhListStr += HdhStruct.FunAnBackHrefCss(HdhMyStr.Lmgl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=lb", "xan", "auto", "icon-file");
                }
                HdhListStr += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Fbzl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add", "xan", "auto", "icon-file");    // HdhAnAdd
                // Links to the bare base URL, so any subcategory, view or status selection is
                // dropped.
                HdhListStr += HdhStruct.FunAnBackHrefCss("所有数据", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan", "auto", "icon-file");
                // Appends the search keyword to the session base URL, which is then read by the
                // remaining links on this page. With base "?CallalorAllCs=12" and HdhKey=abc it
                // becomes "?CallalorAllCs=12&HdhKey=abc". The three buttons above were already
                // built and do not carry it.
                if (!string.IsNullOrEmpty(strKeyHdh))
                {
                    Session[AllVar.AdminHref] = Session[AllVar.AdminHref] + "&HdhKey=" + strKeyHdh;
                }
                // Adds the search box, passing the current keyword, the module value and "0".
                HdhListStr += HdhDataGet.HdhHtSearch(strKeyHdh, strCallalorListAll, "0");
                // Reads the subcategories of the current module. These are rows whose CallalorDh
                // is null or empty and whose CallalorDlb equals the module value converted to a
                // number, sorted by CallalorPl ascending. The table name prefix comes from
                // AllVar.SjkQz().
                string lm_Sel = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where (CallalorDh is null or CallalorDh = '') and CallalorDlb=" + AldaRaFun.AldaRaGetNum(strCallalorListAll) + "  Order by CallalorPl Asc";     // app
                string strArId = "";                       // app
                string strArName = "";                     // app
                // The using block disposes the DataTable once the buttons are built.
                using (DataTable av = AldaRaData.GetDataTable(lm_Sel))          // 数据库获取数据
                {
                    foreach (DataRow bw in av.Rows)
                    {
                        strArId = bw[0].ToString();
                        strArName = bw[1].ToString();
                        // The subcategory whose id matches the CallalorLb request value gets the
                        // xan_red style, and all others get xan. Each button links to the base URL
                        // plus its own CallalorLb.
                        if (AldaRaFun.AldaRaRequest("CallalorLb") == strArId)
                        {
                            HdhListStr += HdhStruct.FunAnBackHrefCss(strArName, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + strArId, "xan_red", "auto", "icon-file");
                        }
                        else
                        {
                            HdhListStr += HdhStruct.FunAnBackHrefCss(strArName, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + strArId, "xan", "auto", "icon-file");
                        }
                    }
                }
                // The ranking button is highlighted only while the zkpm view is active.
                if (strVSetTp == "zkpm")
                {
                    HdhListStr += HdhStruct.FunAnBackHrefCss("捐款排名", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=zkpm", "xan_red", "auto", "icon-file");
                }
                else {
                    HdhListStr += HdhStruct.FunAnBackHrefCss("捐款排名", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=zkpm", "xan", "auto", "icon-file");
                }
                HdhListStr += HdhStruct.AdminRightR();
 
                // This row is shown only when one of the two review settings is on.
                if ((boolForMemberArtic) || (boolHdhxzzhfw))
                {
                    HdhListStr += HdhStruct.AdminRightL();
                    // Every case emits the same five links in the same order. Only the link
                    // matching the current status gets xan_red, and the rest get xan_blue. A new
                    // status value needs a new link in every case and a case of its own.
                    switch (strCallalorYn)
                    {
                        case "y":
                            HdhListStr += HdhStruct.FunAnBackHrefCss("ALL",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("通过",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=y", "xan_red", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("待审",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=n", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("打回",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=d", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("退稿",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=t", "xan_blue", "auto", "icon-file");
                            break;
                        case "n":
                            HdhListStr += HdhStruct.FunAnBackHrefCss("ALL",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("通过",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=y", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("待审",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=n", "xan_red", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("打回",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=d", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("退稿",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=t", "xan_blue", "auto", "icon-file");
                            break;
                        case "d":
                            HdhListStr += HdhStruct.FunAnBackHrefCss("ALL",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("通过",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=y", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("待审",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=n", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("打回",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=d", "xan_red", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("退稿",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=t", "xan_blue", "auto", "icon-file");
                            break;
                        case "t":
                            HdhListStr += HdhStruct.FunAnBackHrefCss("ALL",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("通过",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=y", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("待审",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=n", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("打回",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=d", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("退稿",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=t", "xan_red", "auto", "icon-file");
                            break;
                        // Covers an empty or unrecognised CallalorYn, so ALL is highlighted.
                        default:
                            HdhListStr += HdhStruct.FunAnBackHrefCss("ALL",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_red", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("通过",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=y", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("待审",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=n", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("打回",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=d", "xan_blue", "auto", "icon-file");
                            HdhListStr += HdhStruct.FunAnBackHrefCss("退稿",
                                AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=t", "xan_blue", "auto", "icon-file");
                            break;
                    }
                    HdhListStr += HdhStruct.AdminRightR();
                }                                                    // app

                // Closes the toolbar block opened by AdminRightTop. Everything after this is the
                // page body.
                HdhListStr += HdhStruct.AdminRightFot();     // app

                // Picks the body by view value. Every branch appends to HdhListStr, and the
                // default lists entries through HdhDonation.NewsList.
                switch (strVSetTp)
                {
                    case "zkpm":
                        {
                            // The ranking view is produced entirely by HdhAdminMem.hyzkpmxx,
                            // called with the view value and "over".
                            HdhAdminMem memberApp =new HdhAdminMem();
                            HdhListStr += memberApp.hyzkpmxx(strVSetTp,"over");
                            break;
                        }
                    case "zkmx":
                                {

                                    // The recipient record id, converted to a number. It keys the
                                    // name lookup, the order filter and the links in this view.
                                    int CallalorIdNum = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));     // app
                                    
                                    // Base for the status buttons. With AdminHref
                                    // "?CallalorAllCs=12" and id 7 it is
                                    // "?CallalorAllCs=12&CallalorKenbest=zkmx&CallalorId=7".
                                    string CsUrlStr = AldaRaFun.FunGetSesVal(AllVar.AdminHref)+"&CallalorKenbest="+strVSetTp+"&CallalorId="+CallalorIdNum;     // app

                                    string StrTime = AldaRaFun.AldaRaRequest("StrTime");
                                    string EndTime = AldaRaFun.AldaRaRequest("EndTime");
                                    string ZkrXm = AldaRaFun.AldaRaRequest("Zkr");
                                    // Stays "0" until the sum query below overwrites it.
                                    string CallalorData = "0";
                                    // A start date that is missing or rejected by AldaRaIsDate
                                    // becomes the date 20 days before today. Otherwise it is
                                    // re-emitted as yyyy-MM-dd, which is the value format an HTML
                                    // date input expects.
                                    if (!AldaRaFun.AldaRaIsDate(StrTime) || string.IsNullOrEmpty(StrTime))
                                    {
                                       
                                      
                                        DateTime EDate = DateTime.Now.AddDays(-20);
                                        StrTime = EDate.ToString("yyyy-MM-dd");   // 20天
                                     
                                    }
                                    else
                                    {
                                        DateTime EDate = DateTime.Parse(StrTime);

                                        StrTime = EDate.ToString("yyyy-MM-dd");
                                    }

                                    // An end date rejected by AldaRaIsDate becomes today.
                                    // Otherwise it is normalised to yyyy-MM-dd, so the
                                    // DateTime.Parse in the query filter below always receives a
                                    // valid date.
                                    if (!AldaRaFun.AldaRaIsDate(EndTime) || string.IsNullOrEmpty(StrTime))
                                    {

                                        DateTime EDateEnd = DateTime.Now;

                                        EndTime = EDateEnd.ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        DateTime EDateEnd = DateTime.Parse(EndTime);

                                        EndTime = EDateEnd.ToString("yyyy-MM-dd");
                                    }
                                     
                                    // The form posts to "?action=ok", which drops the current
                                    // query string. The hidden fields below therefore resend the
                                    // module, view, recipient id, search marker and status, so the
                                    // same view is rebuilt with the filters applied.
                                    HdhListStr += "<form action='?action=ok' method='post'><div>";
                                    lm_Sel = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorIdNum;     // app
                                    // Shows the recipient's CallalorMc, looked up by the numeric
                                    // id in the CallalorWzLr table.
                                    HdhListStr = HdhListStr + "<b>受款人姓名：<b>" + FennoNor.AldaRaData.GetFieldValue(lm_Sel, "CallalorMc");
                                    // The name search term is HTML-encoded when it is echoed back
                                    // into the input. The two dates are already in yyyy-MM-dd
                                    // form.
                                    HdhListStr += "&nbsp;&nbsp;&nbsp;&nbsp;捐款记录搜索：</b><input type='text' name=Zkr value='"+ HttpUtility.HtmlEncode(ZkrXm) + "'><b>开始日期：</b><input type='date' name=StrTime value='" + StrTime + "'> <b>结束日期：</b><input type='date' name=EndTime value='" + EndTime + "'>";
                                     HdhListStr += "<input type='submit' value='搜索'>";
                                    HdhListStr = HdhListStr + "<input type='hidden' name=CallalorAllCs value='" + strCallalorListAll + "'>";     //  app
                                    HdhListStr = HdhListStr + "<input type='hidden' name=CallalorKenbest value='" + strVSetTp + "'>";     // app
                                    HdhListStr += "<input type='hidden' name=CallalorId value='"+ CallalorIdNum + "'>";     // app
                                    // Ss=ok is what switches on the date and name filters when the
                                    // list query is built.
                                    HdhListStr += "<input type='hidden' name=Ss value='ok'>";     // app
                                    HdhListStr = HdhListStr + "<input type='hidden' name=DMs value='" + strMsnGame + "'>";     // app
                                    HdhListStr += "</div></form>";

                                    // The status that matches DMs (1, 5 or 6) is drawn with
                                    // FunAnBackHrefCss and the an_red style, and the other two use
                                    // the plain FunAnBackHref. Any other value, including 0,
                                    // highlights none of them.
                                    switch (strMsnGame)
                                    {
                                        case "6":
                                            HdhListStr += HdhStruct.FunAnBackHref("待支付捐款", CsUrlStr+"&DMs=1", "auto");
                                            HdhListStr += HdhStruct.FunAnBackHref("已完成捐款", CsUrlStr + "&DMs=5", "auto");
                                            HdhListStr += HdhStruct.FunAnBackHrefCss("异常终止捐款", CsUrlStr+"&DMs=6","an_red" , "auto","");
                                            break;
                                        case "5":
                                            HdhListStr += HdhStruct.FunAnBackHref("待支付捐款", CsUrlStr + "&DMs=1", "auto");
                                            HdhListStr += HdhStruct.FunAnBackHrefCss("已完成捐款", CsUrlStr + "&DMs=5","an_red" , "auto","");
                                            HdhListStr += HdhStruct.FunAnBackHref("异常终止捐款", CsUrlStr + "&DMs=6", "auto");
                                            break;
                                        case "1":
                                            HdhListStr += HdhStruct.FunAnBackHrefCss("待支付捐款", CsUrlStr + "&DMs=1", "an_red", "auto", "");
                                            HdhListStr += HdhStruct.FunAnBackHref("已完成捐款", CsUrlStr + "&DMs=5", "auto");
                                            HdhListStr += HdhStruct.FunAnBackHref("异常终止捐款", CsUrlStr + "&DMs=6", "auto");
                                            break;
                                        default:
                                            HdhListStr += HdhStruct.FunAnBackHref("待支付捐款", CsUrlStr + "&DMs=1", "auto");
                                            HdhListStr += HdhStruct.FunAnBackHref("已完成捐款", CsUrlStr + "&DMs=5", "auto");
                                            HdhListStr += HdhStruct.FunAnBackHref("异常终止捐款", CsUrlStr + "&DMs=6", "auto");
                                            break;
                                    }
                                    CsUrlStr = CsUrlStr + "&DMs="+ strMsnGame;
                                    // The header columns are order number, donor, phone, time,
                                    // amount and period. The cells written in the row loop must
                                    // keep the same order.
                                    HdhListStr += "<br><table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>\n";
                                    HdhListStr += "<tbody><tr class='bjsls'><td width='10'></td>\n";
                                    HdhListStr += "<td width='260' align='center'><b class='white'>捐款订单</b></td>\n";
                                    HdhListStr += "<td width='100' align='center'><b class='white'>捐款人</b></td>\n";
                                    HdhListStr += "<td width='100' align='center'><b class='white'>联系电话</b></td>\n";
                                    HdhListStr += "<td width='120' align='center'><b class='white'>捐款时间</b></td>\n";
                                    HdhListStr += "<td width='120' align='center'><b class='white'>捐款金额</b></td>\n";
                                    HdhListStr += "<td height='30' align='center'><b class='white'>捐款年限</b></td>\n";
                                    HdhListStr += "</tr>\n";

                                    // Every query in this view is limited to rows with
                                    // CallalorDdlx 2 that belong to this recipient. Further
                                    // conditions are appended as " and ..." clauses.
                                    string lmIdNum = " where CallalorDdlx=" + 2 + " and CallalorZkid=" + CallalorIdNum;              //sql
                                    // Adds the status condition unless the status is "0". For
                                    // example, DMs=5 appends " and CallalorDdzt=5".
                                    if (strMsnGame !="0")
                                    {
                                        lmIdNum = lmIdNum + " and CallalorDdzt="+ strMsnGame;     // app
                                    }

                                    // The date and name filters apply only after the form has been
                                    // submitted. The window is after StrTime and before the day
                                    // following EndTime, so orders placed at any time on the end
                                    // day itself are included.
                                    if (AldaRaFun.AldaRaRequest("Ss") == "ok")
                                    {
                                        lmIdNum = lmIdNum + " and (CallalorXdsj>'" + StrTime + "' and CallalorXdsj<'" + DateTime.Parse(EndTime).AddDays(1).ToString("yyyy-MM-dd") + "')";
                                        // The name filter keeps orders whose CallalorUid belongs
                                        // to a CallalorHysj row whose CallalorYh contains the
                                        // term. Single quotes in the term are doubled before it is
                                        // placed in the literal.
                                        if (ZkrXm.Length > 0)
                                        {
                                            lmIdNum = lmIdNum + " And CallalorUid in (select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh like '%" + ZkrXm.Replace("'", "''") + "%')";
                                        
                                    }
                                        
                                        }
                                     // The total uses exactly the same filter string as the
                                     // listing, so the sum matches the rows shown.
                                     lm_Sel = "select sum(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl " + lmIdNum;     // app
                                    CallalorData = FennoNor.AldaRaData.SumCmd(lm_Sel);     // 金额统计
                                     // The left join on CallalorHysj supplies CallalorSj for the
                                     // phone column. Orders with no matching row still appear,
                                     // with that cell empty. The filter string starts with "
                                     // where", so it can be appended straight after the join.
                                     lm_Sel = "select CallalorDdh,CallalorYh,CallalorXdSj,CallalorCsrq,CallalorEnd,CallalorDdje,b.CallalorSj from "+AllVar.SjkQz()+"CallalorDdgl a left join "+ AllVar.SjkQz() + "CallalorHysj b on b.CallalorId=a.CallalorUid";     // app
                                    lm_Sel = lm_Sel + lmIdNum;
                                    using (DataTable AppMdb = AldaRaData.GetDataTable(lm_Sel))        // app
                                    {
                                        // The query has no ORDER BY, so rows appear in whatever
                                        // order the database returns them.
                                        foreach (DataRow NDtw in AppMdb.Rows)
                                        {
                                            HdhListStr += "<tr><td></td>\n";
                                            HdhListStr += "<td align='left'>\n" + NDtw["CallalorDdh"] + "</td>\n";
                                            HdhListStr += "<td>\n" + NDtw["CallalorYh"] + "</td>\n";
                                            HdhListStr += "<td align='center' style='word-break: break-all; overflow:hidden;'>" + NDtw["CallalorSj"] + "</td>\n";
                                            HdhListStr += "<td align='center' style='word-break: break-all; overflow:hidden;'>" + NDtw["CallalorXdsj"] + "</td>\n";
                                            HdhListStr += "<td align='center' style='word-break: break-all; overflow:hidden;'>" + NDtw["CallalorDdje"] + "元</td>\n";
                                            // Shows the period as CallalorCsrq and CallalorEnd
                                            // joined by "--".
                                            HdhListStr += "<td align='center' style='word-break: break-all; overflow:hidden;'>\n" + NDtw["CallalorCsrq"] + "--" + NDtw["CallalorEnd"] + "</td>\n";
                                            HdhListStr += "</tr>\n";
                                        }
                                    }
                                    HdhListStr += "</tbody></table>\n";
                                    // Prints the total returned by SumCmd for the current filters,
                                    // followed by the currency unit.
                                    HdhListStr = HdhListStr + "<br><b>本次查询涉及捐款金额：" + CallalorData + "元";
                                    break;
                                }

                    case "photo":
                        {
                            // The photo, more, add, glq and donfordoallchoice views are built
                            // entirely by HdhDonation, which is given the module value and the
                            // view value.
                            HdhListStr += HdhDonation.NewsPhotoesCenter(strCallalorListAll, strVSetTp);
                            break;
                        }
                    case "more":
                        {
                            HdhListStr += HdhDonation.MoreRemark(strCallalorListAll, strVSetTp);
                            break;
                        }
                    case "add":         // app
                        {
                            HdhListStr += HdhDonation.NewsPicAddModi(strCallalorListAll, strVSetTp);
                            break;
                        }
                    case "lb":         // app
                        {
                            // The lb view is the only body built by HdhMainAdm rather than
                            // HdhDonation.
                            HdhListStr += HdhMainAdm.BeltedorSjlm(strCallalorListAll, strVSetTp);
                            break;
                        }
                    case "glq":
                        {
                            HdhListStr += HdhDonation.NewsListState(strCallalorListAll, strVSetTp);
                            break;
                        }
                    case "donfordoallchoice":
                        {
                            HdhListStr += HdhDonation.DoAllChoice(strCallalorListAll, strVSetTp);
                            break;
                        }
                    default:    //app
                        HdhListStr += HdhDonation.NewsList(strCallalorListAll, strVSetTp);
                        break;
                } //===============================循环数据结束
 
                // Closes the bracket opened by SubRunValue. It is reached only after every branch
                // of the view switch has finished appending.
                HdhGetSub.EndRunValue();
        }
}
