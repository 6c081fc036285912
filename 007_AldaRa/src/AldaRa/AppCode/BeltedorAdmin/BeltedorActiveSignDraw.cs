/*
 * Renders and processes the admin pages for sign-in lottery activities, building each page as an
 * HTML string from database rows and request values. SignDrawList is the single entry point: it
 * reads the BeltedorFs action code and either returns a bare fragment (a QR code, a delete result,
 * an enable or disable switch) or wraps one sub-page in the HdhStruct admin frame. Each edit page
 * (SignDrawAdd, _SetPrize, _SetPoint) emits a form whose hidden fields route the post back through
 * SignDrawList to its save method (SignDrawAok, _AddPrize, _AddPoint). The database methods work
 * on the CallalorHdfb table family, whose names are prefixed by AllVar.SjkQz().
 */
using System;
using System.Collections.Generic;
using System.Web;
using AldaRaSub;
using System.Data;
using System.Text;
using FennoNor;
using System.IO;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.AppWhd;
using TalraRa;
using BeltedorFun = AldaRaSub.AldaRaFun;

namespace AldaRa.AppCode.BeltedorAdmin
{
    /// <summary>
    /// Has no fields, so no state carries from one call to the next; everything a method needs
    /// comes from its arguments, the current request, a session value or the database.
    /// </summary>
    public class BeltedorActiveSignDraw
    {

        #region 签到抽奖

        /// <summary>
        /// 签到抽奖列表
        /// </summary>
        /// <returns></returns>
        public string SignDrawList(string CallalorDalvobex, string BeltedorHref)
        {
            // BeltedorPt accumulates the whole response. CallalorDalvobex is only forwarded to the
            // add and save sub-pages. BeltedorHref is the base list URL that action links,
            // redirects and pager links are built on.
            string BeltedorPt = "";                                              //主体
            // "0" is the convention for no activity: SignDrawAdd treats AmId "0" as a new record,
            // and SignDrawAok checks for "0" to choose between insert and update.
            string AmId = "0";                                                //记录ID

            string SqlStr = "";                                             //查询语句
            string WHereSql = "";                                           //查询SQL部分
            // These paging values are reset and recomputed inside the default list branch, so
            // these initial values only matter if a later branch reads them without recomputing.
            int PageNow = 1;                                                //当前页数
            int PageCount = 1;                                              //总页数
            int RecordCount = 1;                                            //总记录数
            int PageSize = 20;                                              //单页记录数

            //活动状态
            string WxActiveState = BeltedorFun.AldaRaRequest("WxActiveState");      //活动状态
            // The filter values are read for every call but only the default list branch uses
            // them, both in the WHERE clause and in the pager URL.
            string ActiveName = BeltedorFun.AldaRaRequest("ActiveName");           //活动名称
            string BeltedorLx = BeltedorFun.AldaRaRequest("BeltedorLx");                      //类型值
            string BeltedorFs = BeltedorFun.AldaRaRequest("BeltedorFs");                      //方式
            string BeltedorMk = BeltedorFun.AldaRaRequest("BeltedorMk");                      //模块值
            // BeltedorLx is parsed to a number and mapped to a BeltedorDrawType member name for
            // the page title. When no member has that value, Enum.GetName returns null and the
            // title is just the fixed prefix.
            string Tstd = "抽奖活动>" + Enum.GetName(typeof(BeltedorEnumMenu.BeltedorDrawType), BeltedorFun.AldaRaGetNum(BeltedorLx));

            // FinUrl starts as the base URL and collects the active filter parameters, so pager
            // links rebuilt by FunGetPage keep the current filter when the admin changes pages.
            string FinUrl = BeltedorHref;
            // Index 1 styles the "new activity" button and index 0 the "all activities" button.
            // Only the add action highlights index 1 with an_red; every other action, including
            // the list, highlights index 0.
            string[] ActiveSelected = new string[] { "an", "an" };
            switch (BeltedorFs)
            {
                case "add":
                    ActiveSelected[1] = "an_red";
                    break;
                default:
                    ActiveSelected[0] = "an_red";
                    break;
            }

            // Action codes that parse to a positive number are fragment actions called from
            // iframes, AJAX or plain links. They return immediately without the admin frame. The
            // text codes such as kry, add or aok reach the switch further down only when this test
            // fails.
            if (BeltedorFun.AldaRaGetNum(BeltedorFs) > 0)
            {
                // AmId is passed through AldaRaGetNum and turned back into a string so it holds an
                // integer and can be placed unquoted in the SQL the called methods build.
                AmId = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmId")).ToString();

                switch (BeltedorFs)
                {
                    // Loaded inside the modal iframe that the list's OnSignCode script opens;
                    // CodeID 1, 2 or 3 selects the sign-up, sign-in or sign-out code.
                    case "1"://二维码
                        string CodeID = BeltedorFun.AldaRaRequest("CodeID");
                        BeltedorPt += _GetQRcode(AmId, CodeID);
                        break;
                    // Posted by the list's OnDelActive script, which reloads the page only when
                    // the response is "1".
                    case "2"://删除活动
                        _DelActive(AmId);
                        break;
                    // Loaded inside the modal iframe opened by OnSignCode on the fixed-point
                    // sign-in page, with ApOrder naming the point.
                    case "3"://定点签到的二维码
                        string ApOrder = BeltedorFun.AldaRaRequest("ApOrder");
                        BeltedorPt += _GetQRcodePoint(AmId, ApOrder);
                        break;
                    // Reached from the enable and disable links in the list; the new state travels
                    // in the query string and is read by _BeltedorActiveYn.
                    case "4"://启用或者禁用
                        _BeltedorActiveYn(AmId);
                        break;
                    default:
                        BeltedorPt += "参数错误！";
                        break;
                }
                // Returning here skips the AdminRightTop and AdminRightFot frame, so the fragment
                // can be shown inside an iframe or read as a plain AJAX result.
                return BeltedorPt;
            }

            /* 主体内容 */
            BeltedorPt = HdhStruct.AdminRightTop(Tstd);
            BeltedorPt += HdhStruct.AdminRightL();
            // The "new activity" button links to the same page with BeltedorFs=add, which the add
            // case below turns into an empty edit form.
            BeltedorPt += HdhStruct.FunAnBackHrefCss("新增活动", BeltedorHref + "&BeltedorFs=add", ActiveSelected[1], "auto");
            BeltedorPt += HdhStruct.FunAnBackHrefCss("所有活动", BeltedorHref, ActiveSelected[0], "auto");

            switch (BeltedorFs)
            {
                // Participant list for one activity. An optional delete of a single participant
                // runs first, so the list rendered afterwards already reflects it.
                case "kry"://参与人员
                    string Cylx = BeltedorFun.AldaRaRequest("Cylx");
                    if (Cylx == "sc")
                    {//删除参与人员
                        // ScId goes through AldaRaGetNum before it is put unquoted into the
                        // DELETE, so it is always an integer.
                        string ScId = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("ScId")).ToString();
                        SqlStr = "delete from " + AllVar.SjkQz() + "CallalorHdfbSign where AsId=" + ScId;
                        AldaRaData.ExecuteCmd(SqlStr);
                        BeltedorFun.FunTsxxNodo("删除成功！");
                    }
                    // AmId is re-read here because this branch is not a numeric action and AmId
                    // still holds its "0" default.
                    AmId = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmId")).ToString();
                    string strPrize = BeltedorFun.AldaRaRequest("strPrize");
                    string strState = BeltedorFun.AldaRaRequest("strState");
                    string FindName = BeltedorFun.AldaRaRequest("FindName");
                    string AcMoney = BeltedorFun.AldaRaRequest("AcMoney");
                    // Closes the first panel and opens a second one just for the export button,
                    // then closes that and opens a third panel for the list. The frame calls stay
                    // paired because the method end adds the final AdminRightR and AdminRightFot.
                    BeltedorPt += HdhStruct.AdminRightR();
                    BeltedorPt += HdhStruct.AdminRightFot();
                    BeltedorPt += HdhStruct.AdminRightTop("");
                    BeltedorPt += HdhStruct.AdminRightL();
                    // The export link passes the activity ID to hdhout.aspx with Hlx=cjhd;
                    // ActiveSelected[1] is plain "an" here because the action is not add.
                    BeltedorPt += HdhStruct.FunAnBackHrefCss("导出参与人员", "hdhout.aspx?Hlx=cjhd&AmId=" + AmId, ActiveSelected[1], "auto");
                    BeltedorPt += HdhStruct.AdminRightR();
                    BeltedorPt += HdhStruct.AdminRightL();
                    BeltedorPt += _SignActives(AmId, strPrize, strState, FindName, AcMoney);
                    break;
                // Linked from the "activity start" button that the list shows only for state 2;
                // _StratActive sets the state to 3 and reports back to BeltedorHref.
                case "str"://开始活动
                    AmId = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmId")).ToString();
                    _StratActive(AmId, BeltedorHref);
                    break;
                case "qdd"://签到点设置
                    // The action is appended to BeltedorHref before it is passed on, so links
                    // built by _SetPoint keep pointing at this sub-page.
                    BeltedorHref += "&BeltedorFs=" + BeltedorFs;
                    AmId = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmId")).ToString();

                    // BeltedorMk is "sok" only when the form rendered by _SetPoint is posted,
                    // because that form emits it as a hidden field; a plain visit shows the form
                    // instead.
                    if (BeltedorMk == "sok")
                    {//执行
                        _AddPoint();
                    }
                    else
                    {//设置
                        BeltedorPt += _SetPoint(AmId, BeltedorHref);
                    }
                    break;
                case "jsz"://奖数设置
                    // Same two-step pattern as the sign-point case: _SetPrize renders a form with
                    // hidden BeltedorMk=sok, and posting it comes back here and runs _AddPrize.
                    BeltedorHref += "&BeltedorFs=" + BeltedorFs;
                    AmId = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmId")).ToString();

                    if (BeltedorMk == "sok")
                    {
                        _AddPrize();
                    }
                    else
                    {
                        BeltedorPt += _SetPrize(AmId, BeltedorHref);
                    }
                    break;
                // The edit form from SignDrawAdd posts a hidden BeltedorFs=aok; the "0" passed
                // here does not decide insert or update, because SignDrawAok re-reads AmId from
                // the request.
                case "aok":
                    BeltedorPt += SignDrawAok(CallalorDalvobex, BeltedorFs, BeltedorHref, "0");
                    break;
                case "add":
                    // AmId is 0 for the "new activity" button and the row ID for the edit link,
                    // which makes SignDrawAdd start from defaults or load the stored row.
                    AmId = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmId")).ToString();
                    BeltedorPt += SignDrawAdd(CallalorDalvobex, BeltedorFs, BeltedorHref, AmId);
                    break;
                default:
                    // The list is limited to activities of type 1; the optional state and name
                    // filters are appended with "and".
                    WHereSql = " where AmType=1";

                    #region 初始化
                    PageNow = 1;                                                //当前页数
                    PageCount = 1;                                              //总页数
                    RecordCount = 1;                                            //总记录数
                    PageSize = 20;                                              //单页记录数
                    // A missing or non-numeric PageNow becomes 0 and is moved to page 1 on the
                    // next line.
                    PageNow = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("PageNow"));
                    if (PageNow == 0) { PageNow = 1; }

                    #endregion
                    #region 组合查询SQL

                    if (!string.IsNullOrEmpty(WxActiveState))
                    {
                        // The state filter is parsed to a number before it goes into SQL, but the
                        // raw value is copied into FinUrl for the pager.
                        WHereSql += " and AmState=" + BeltedorFun.AldaRaGetNum(WxActiveState);
                        FinUrl += "&WxActiveState=" + WxActiveState;
                    }
                    if (!string.IsNullOrEmpty(ActiveName))
                    {
                        // Single quotes are doubled so a name such as O'Neil becomes O''Neil
                        // inside the quoted LIKE pattern, which matches the name anywhere in
                        // AmName.
                        WHereSql += " and  AmName like '%" + ActiveName.Replace("'", "''") + "%'";
                        FinUrl += "&ActiveName=" + ActiveName;
                    }
                    #endregion

                    SqlStr = "select count(AmId) from " + AllVar.SjkQz() + "CallalorHdfb" + WHereSql;
                    RecordCount = AldaRaData.CountCmd(SqlStr);
                    // Integer division gives the page count: 45 records at 20 per page give (44 /
                    // 20) + 1 = 3. With 0 records, -1 / 20 truncates to 0, so PageCount is still
                    // 1. PageNow is then capped at PageCount.
                    PageCount = (RecordCount - 1) / PageSize + 1;
                    if (PageNow > PageCount)
                    {
                        PageNow = PageCount;
                    }
                    // Paging uses TOP with NOT IN: for page 3 the subquery takes the first 40 AmId
                    // values in descending order, and the outer query returns the next 20 after
                    // excluding them. Both queries must use the same WHERE clause and ordering, or
                    // pages will overlap or skip rows.
                    if (PageNow > 1)
                    {
                        SqlStr = "select top " + PageSize + " AmId, AmName,AmBack,AmMusic,AmPrizes,AmStr,AmEnd,AmOutline,AmDemo,AmMost,AmSigns,AmOverman,AmOverYn,AmState,  AmYn,";
                        SqlStr += "AmMainPic,AmWechatPic,AmLottery,AmAddr,AmLoc,Amsignover,amMoney,AmIsSignIn,AmIsSignOut,AmIsLottery from  " + AllVar.SjkQz() + "CallalorHdfb " + WHereSql;
                        SqlStr += " and AmId not in (select top " + ((PageNow - 1) * PageSize) + " AmId from " + AllVar.SjkQz() + "CallalorHdfb " + WHereSql + " order by AmId desc)";
                        SqlStr += " order by AmId desc ";
                    }
                    else
                    {
                        // Page 1 needs no exclusion subquery, so it is the plain first 20 rows
                        // ordered by AmId descending.
                        SqlStr = "select top " + PageSize + " AmId, AmName,AmBack,AmMusic,AmPrizes,AmStr,AmEnd,AmOutline,AmDemo,AmMost,AmSigns,AmOverman,AmOverYn,AmState,  AmYn,";
                        SqlStr += "AmMainPic,AmWechatPic,AmLottery,AmAddr,AmLoc,Amsignover,amMoney,AmIsSignIn,AmIsSignOut,AmIsLottery from  " + AllVar.SjkQz() + "CallalorHdfb " + WHereSql;
                        SqlStr += " order by AmId desc ";
                    }

                    // Each activity takes two table rows: a title row with the name and dates, and
                    // a content row with details, images, outline and action links.
                    BeltedorPt += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing=\"0\" class=\"lb\">";
                    BeltedorPt += "<tr class=\"bjsls\"><td width=\"10\"></td>";
                    BeltedorPt += "<td width=300>活动信息</td>";
                    BeltedorPt += "<td width=100>活动图片</td>";
                    BeltedorPt += "<td width=300>活动概要</td>";
                    BeltedorPt += "<td>功能操作</td>";
                    BeltedorPt += "<td width=\"10\"></td></tr>";
                    using (DataTable DT = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (DataRow DR in DT.Rows)
                        {
                            // AmId is reused for each row, so once the loop ends it holds the last
                            // rendered ID, not the request value.
                            AmId = DR["AmId"].ToString();           //活动ID
                            var AmName = DR["AmName"].ToString(); //活动名称
                            string AmStr = DR["AmStr"].ToString(); //活动时间起
                            string AmEnd = DR["AmEnd"].ToString(); //活动时间止
                            // Stored image paths are relative to the site root, while this page
                            // sits one folder down, so "../" is prefixed before the path is used
                            // as an img src.
                            var AmMainPic = "../" + DR["AmMainPic"].ToString(); //活动主图
                            var AmSignOver = DR["AmSignOver"].ToString(); //报名截止日期
                            var AmYn = DR["AmYn"].ToString(); //是否启用
                            var AmState = DR["AmState"].ToString(); //活动状态
                            // AmSigns is normalised to an integer string because it decides both
                            // the fixed-point line here and whether the sign-point settings button
                            // appears.
                            var AmSigns = BeltedorFun.AldaRaGetNum(DR["AmSigns"].ToString()).ToString(); //定点签到次数
                            var AmLottery = DR["AmLottery"].ToString(); //开始抽奖
                            var AmMoney = DR["AmMoney"].ToString(); //报名费
                            var AmWechatPic = "../" + DR["AmWechatPic"].ToString(); //公众号主图
                            var AmOutline = DR["AmOutline"].ToString(); //活动概要
                            string AmIsSignIn = DR["AmIsSignIn"].ToString(); //是否签到
                            string AmIsSignOut = DR["AmIsSignOut"].ToString(); //是否签退
                            string AmIsLottery = DR["AmIsLottery"].ToString(); //是否抽奖


                            BeltedorPt += "<tr class=\"bjsls\"><td width=\"10\"></td>";
                            //标题
                            BeltedorPt += "<td colspan=\"4\">活动名称: " + AmName + "     活动时间：" + AmStr + "  至  " + AmEnd + "</td>";
                            BeltedorPt += "<td width=\"10\"></td></tr>";
                            //内容
                            BeltedorPt += "<tr ><td width=\"10\"></td>";

                            BeltedorPt += "<td>";
                            BeltedorPt += "<img src=\"" + AmMainPic + "\" style=\"float:left;width:75px;height:120px;\" />";
                            BeltedorPt += "<div style=\"float:right;width:220px;\">";
                            BeltedorPt += "<b>报名截止：</b>&nbsp;&nbsp;" + AmSignOver + "<br>";
                            BeltedorPt += "<b>是否启用：</b>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), BeltedorFun.AldaRaGetNum(AmYn)) + "<br>";
                            // Status, fixed-point count, lottery status and fee are shown only for
                            // enabled activities; a disabled one shows only its enabled flag and
                            // deadline.
                            if (AmYn == "1")
                            {
                                BeltedorPt += "<b>活动状态：</b>&nbsp;&nbsp;" + Enum.GetName(typeof(BeltedorEnumMenu.BeltedorDrawState), BeltedorFun.AldaRaGetNum(AmState)) + "<br>";
                                if (BeltedorFun.AldaRaGetNum(AmSigns) > 0)
                                {
                                    BeltedorPt += "<b>定点签到：</b>&nbsp;&nbsp;" + AmSigns + "次<br>";
                                }
                                // The lottery state text comes from the ActiveAmLottery enum and
                                // is shown only when the activity has the lottery switched on
                                // (AmIsLottery 1).
                                if (BeltedorFun.AldaRaGetNum(AmIsLottery) == 1)
                                {
                                    BeltedorPt += "<b>抽奖状态：</b>&nbsp;&nbsp;" + Enum.GetName(typeof(BeltedorEnumMenu.ActiveAmLottery), BeltedorFun.AldaRaGetNum(AmLottery)) + "<br>";
                                }
                                // FunGetFloat lets a fee such as "0.00" count as zero, so only a
                                // positive fee is highlighted.
                                if (BeltedorFun.FunGetFloat(AmMoney) > 0)
                                {
                                    BeltedorPt += "<em style=\"font-style:normal;color:red;\"> 报名费用：" + AmMoney + "（元）</em>";
                                }
                            }
                            BeltedorPt += "</div>";
                            BeltedorPt += "</td>";

                            BeltedorPt += "<td>";
                            BeltedorPt += "<img src='" + AmWechatPic + "' width=80 height=80 >";
                            BeltedorPt += "</td>";

                            BeltedorPt += "<td>";
                            BeltedorPt += AmOutline;
                            BeltedorPt += "</td>";

                            //操作部分
                            BeltedorPt += "<td>";

                            // The sign-up code is always offered; the sign-in and sign-out codes
                            // appear only when those steps are switched on (value 1). Each button
                            // opens the modal iframe with the matching CodeID.
                            BeltedorPt += "<a class=\"xan\" onclick=\"OnSignCode(" + AmId + ",'1')\">报名码 </a>";

                            if (BeltedorFun.AldaRaGetNum(AmIsSignIn) == 1)
                            {
                                BeltedorPt += "<a class=\"xan\" onclick=\"OnSignCode(" + AmId + ",'2')\">签到码 </a>";
                            }

                            if (BeltedorFun.AldaRaGetNum(AmIsSignOut) == 1)
                            {
                                BeltedorPt += "<a class=\"xan\" onclick=\"OnSignCode(" + AmId + ",'3')\">签退码 </a>";
                            }

                            // Edit, delete and prize-setting buttons call script functions defined
                            // in the block appended after the table. Those functions navigate to
                            // the add, jsz action or post to action 2.
                            BeltedorPt += "<a class=\"xan\" onclick=\"OnEdit(" + AmId + ",'1')\">修  改 </span>";
                            BeltedorPt += "<a class=\"xan\" onclick=\"OnDelActive(" + AmId + ",'1')\">删  除 </a>";
                            BeltedorPt += "<a class=\"xan\" onclick=\"OnSetPrize(" + AmId + ",'1')\">奖项设置 </a>";

                            // Fixed-point sign-in settings only make sense when the activity has
                            // at least one fixed point, so the button is hidden for a count of 0.
                            if (BeltedorFun.AldaRaGetNum(AmSigns) > 0)
                            {
                                BeltedorPt += "<a class=\"xan\" onclick=\"OnSignPoint(" + AmId + ",'1')\">签到设置 </a>";
                            }

                            // The big-screen page opens in a new window with the activity ID as
                            // amid.
                            BeltedorPt += "<a href=\"../api/whd.aspx?amid=" + AmId + "\" class=\"xan\" target=\"_blank\">大屏幕 </a>";

                            // State 9 shows an "ended" label and state 2 shows the start link; any
                            // other state gets neither.
                            switch (AmState)
                            {
                                case "9":
                                    BeltedorPt += "<span class=\"xan_red\">已结束 </span>";
                                    break;
                                case "2":
                                    BeltedorPt += "<a onclick=\"checkclick('确认开启活动？');\" href=\"" + BeltedorHref + "&BeltedorFs=str&AmId=" + AmId + "\" class=\"xan\">活动开始</a>";
                                    break;
                            }

                            // OnSignJoinActive navigates to the kry action for this activity,
                            // which renders the participant list.
                            BeltedorPt += "<span onclick=\"OnSignJoinActive('" + AmId + "')\" class=\"xan\">参与人员 </span>";

                            // The toggle link carries the opposite state: an enabled activity
                            // (AmYn 1) offers disable with AmYn=2, any other value offers enable
                            // with AmYn=1. Action 4 handles both.
                            if (AmYn == "1")
                            {
                                BeltedorPt += "<a onclick=\"checkclick('确认禁用？');\" href=\"?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=4&AmId=" + AmId + "&AmYn=2\" class=\"xan\">禁 用 </a>";
                            }
                            else
                            {
                                BeltedorPt += "<a onclick=\"checkclick('确认启用？');\" href=\"?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=4&AmId=" + AmId + "&AmYn=1\" class=\"xan\">启 用 </a>";
                            }
                            BeltedorPt += "</td>";
                            BeltedorPt += "<td width=\"10\"></td></tr>";
                        }
                    }
                    BeltedorPt += "</table>";
                    // FunGetPage builds pager links from FinUrl, so the state and name filters
                    // survive page changes.
                    BeltedorPt += BeltedorGetFun.FunGetPage(RecordCount, PageSize, PageNow, FinUrl);

                    // Client scripts for the buttons above. OnSignCode builds a modal whose iframe
                    // calls this page with action 1 and the CodeID. OnDelActive posts AmId to
                    // action 2 and treats the reply "1" as success. OnSignJoinActive, OnSignPoint,
                    // OnSetPrize and OnEdit navigate to the kry, qdd, jsz and add actions.
                    BeltedorPt += @"
                    <div class=""fdk"" id=""fdk"">
                        <div id=""lrk"" class=""lrk""></div>
                    </div>
                    <script>
                    
                        //大屏幕 抽奖页面
                        function OnScreen(Amid)
                        {
                            window.location.href=""/Member/WxActive/ActiveBigScreen?Amid=""+Amid;
                        }
                        //设置活动开始
                        function OnStardActive(amid) {
                            if (confirm(""确定要开始活动吗？"") == true) {
                                $.ajax({
                                    type: ""POST"",
                                    url: ""/Member/WxActive/OnStardActive"",
                                    data: { ""AmId"": amid },
                                    success: function (date) {
                                        if (date == ""1"") {
                                            alert(""成功设置活动状态为进行中"");
                                            window.location.reload();
                                        }
                                        else {
                                            alert(""设置开始活动失败，请重试。"");
                                        }
                                    }
                                });
                    
                    
                            }
                        }
                    
                    
                        //开始抽奖
                        function OnStardPrizes(amid) {
                            if (confirm(""确定要设置为开始抽奖状态吗？"") == true) {
                                $.ajax({
                                    type: ""POST"",
                                    url: ""/Member/WxActive/OnStardPrizes"",
                                    data: { ""AmId"": amid },
                                    success: function (date) {
                                        if (date == ""1"") {
                                            alert(""成功设置活动状态为抽奖中"");
                                            window.location.reload();
                                        }
                                        else {
                                            alert(""设置活动状态为抽奖中失败，请重试。"");
                                        }
                                    }
                                });
                            }
                        }
                    
                    
                        //查看计划详细信息
                        function OnSignCode(AmId, CodeID) {
                            var strHtml = """";
                            var CodeName = """";
                            if (CodeID == ""1"") {
                                CodeName = ""生成报名二维码"";
                            } else
                                if (CodeID == ""2"") {
                                    CodeName = ""生成签到二维码"";
                                }
                                else
                                    if (CodeID == ""3"") {
                                        CodeName = ""生成签退二维码"";
                                    }
                                    else {
                                        CodeName = ""生成二维码"";
                                    }
                            strHtml += ""<div id=\""myModal\"" class=\""reveal-modal\"">"";
                            strHtml += ""<div class=\""dlgtitleDiv\"">"";
                            strHtml += ""<span class=\""s1\"">"" + CodeName + ""</span>"";
                            strHtml += ""<span class=\""s2\"" onclick=\""BeltedorOpenDiv('fdk')\"">×</span>"";
                            strHtml += ""</div>"";
                            strHtml += ""<div class=\""teacherList\"">"";
                            strHtml += ""<iframe class=\""studentListFram\"" src=\""Hdhadmin.aspx?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=1&AmId="" + AmId + ""&CodeID="" + CodeID + ""\""></iframe>"";
                            strHtml += ""</div>"";
                            strHtml += ""</div>"";
                            $(""#lrk"").html(strHtml);
                            BeltedorOpenDiv('fdk');
                            window.scrollTo(0, 0);
                            $(""#lrk"").css('width', '750');
                            $(""#lrk"").css('height', '400');
                    
                        }
                    
                    
                        //选择活动状态
                        function OnActiveSate() {
                            Find();
                        }
                        //根据活动名称查询
                        function OnFindActive() {
                            Find();
                        }
                        //综合各种查询
                        function Find() {
                            var ActiveSate = $(""#ActiveSate"").val();
                            var FindActive = $(""#FindActive"").val();
                            window.location.href = ""/Member/WxActive/Index?WxActiveState="" + ActiveSate + ""&ActiveName="" + FindActive;
                        }
                    
                    
                        //删除活动
                        function OnDelActive(id) {
                            if (confirm(""你真的要删除该活动吗？"") == true) {
                                $.ajax({
                                    type: ""POST"",
                                    url: ""Hdhadmin.aspx?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=2"",
                                    data: { ""AmId"": id },
                                    success: function (date) {
                                        if (date == ""1"") {
                                            alert(""删除活动成功。"");
                                            window.location.reload();
                                        } else {
                                            alert(""删除失败。"" + date);
                                        }
                                    }
                                });
                            }
                        }
                    
                        //参与人员列表
                        function OnSignJoinActive(id) {
                            window.location.href = ""Hdhadmin.aspx?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=kry&Amid="" + id;
                        }
                    
                    
                        //签到设置
                        function OnSignPoint(id) {
                            window.location.href = ""Hdhadmin.aspx?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=qdd&Amid="" + id;
                        }
                    
                        //设置奖项
                        function OnSetPrize(id) {
                            window.location.href = ""Hdhadmin.aspx?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=jsz&Amid="" + id;
                        }
                    
                        //修改
                        function OnEdit(id) {
                            window.location.href = ""?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=add&AmId="" + id;
                        }
                        //新增
                        function AddActive() {
                            window.location.href = ""/Member/WxActive/AddActive?isType=0&Typeid=0"";
                        }
                    </script>
                    ";
                    break;
            }
            // Closes the panel opened before the switch; for kry this closes the third panel that
            // branch opened.
            BeltedorPt += HdhStruct.AdminRightR();
            BeltedorPt += HdhStruct.AdminRightFot();
            return BeltedorPt;
        }


        /// <summary>
        /// 新建/修改抽奖活动
        /// </summary>
        /// <param name="CallalorDalvobex"></param>
        /// <param name="BeltedorFs"></param>
        /// <param name="BeltedorHref"></param>
        /// <param name="AmId"></param>
        /// <returns></returns>
        private string SignDrawAdd(string CallalorDalvobex, string BeltedorFs, string BeltedorHref, string AmId = "0")
        {
            // Builds the create-or-edit form for one activity. AmId "0" renders defaults; any
            // other value loads that row and pre-fills each field. The form posts to action aok,
            // so SignDrawAok must read the same field names used here. Dates are sent in
            // datetime-local format and flags as 1 (yes) or 2 (no).
            string BeltedorPt = "";
            string SqlStr = "";
            string AmName = "";
            string AmMusic = "";
            string AmPrizes = "";
            // New activities start with the current time for the start, end and sign-up deadline;
            // these are reformatted for the date inputs after the load step.
            string AmStr = DateTime.Now.ToString(); ;
            string AmEnd = DateTime.Now.ToString();
            string AmBack = ""; //活动背景
            string AmOutline = "";
            string AmDemo = "";
            string AmMost = "";
            string AmSigns = "";
            string AmOverman = "";
            string AmOverYn = "";
            string AmState = "";
            string AmYn = "";
            string AmMainPic = ""; //活动主图
            string AmWechatPic = "";//活动公众号图
            string AmAddr = ""; //地址
            string AmLoc = ""; //坐标
            string Amsignover = DateTime.Now.ToString(); //报名截止日期
            // Defaults for a new activity: free, sign-in, sign-out, lottery and gift switched on,
            // no sign-up or sign-in after the start, and both sign-in ranges 0.
            string amMoney = "0.00"; //报名费
            string AmStrIsSignUp = "2"; //活动开始后允许报名
            string AmStrIsSignIn = "2"; //活动开始后允许签到
            string AmIsSignIn = "1"; //活动是否要签到
            string AmIsSignOut = "1"; //活动是否要签退
            string AmIsLottery = "1"; //活动是否开启抽奖
            string AmGiftYn = "1"; //签到礼品

            string AmIsList = "1"; //前台显示参与人
            string AmSignInAddr = ""; //签到位置
            string AmSignInLoc = ""; //签到坐标
            string AmSignInLimit = "0"; //签到范围
            string AmSignOutAddr = ""; //签退位置
            string AmSignOutLoc = ""; //签退坐标
            string AmSignOutLimit = "0"; //签退范围
            string AmSignField = ""; //报名要录入的字段

            // isType is written into the page script: "1" means editing, so the script pre-selects
            // the head-count radio from the stored value and BaseCheck reads image sources instead
            // of values.
            string isType = "0";
            if (AmId != "0")
            {
                isType = "1";

                // If no row matches, the loop body never runs and the form shows the new-activity
                // defaults while still carrying the given AmId.
                SqlStr = "select * from " + AllVar.SjkQz() + "CallalorHdfb where AmId=" + AmId;
                using (DataTable DT = AldaRaData.GetDataTable(SqlStr))
                {
                    foreach (DataRow DR in DT.Rows)
                    {
                        AmName = DR["AmName"].ToString(); //活动名称
                        AmMusic = DR["AmMusic"].ToString(); //活动音乐（链接）
                        AmPrizes = DR["AmPrizes"].ToString(); //奖别数
                        AmStr = DR["AmStr"].ToString();//活动时间起
                        AmEnd = DR["AmEnd"].ToString(); //活动时间止
                        AmOutline = DR["AmOutline"].ToString(); //活动概要
                        AmDemo = DR["AmDemo"].ToString(); //活动介绍
                        AmMost = DR["AmMost"].ToString(); //人数限制
                        AmSigns = DR["AmSigns"].ToString(); //签到次数
                        AmOverman = DR["AmOverman"].ToString(); //是否允许超员
                        AmOverYn = DR["AmOverYn"].ToString(); //允许超员抽奖
                        AmState = DR["AmState"].ToString(); //活动状态
                        AmYn = DR["AmYn"].ToString(); //是否启用
                        // Image paths get "../" for display from this admin folder; SignDrawAok
                        // reads stored paths again from the database, so this prefix never flows
                        // back into the record.
                        AmMainPic = "../" + DR["AmMainPic"].ToString(); //活动主图
                        AmWechatPic = "../" + DR["AmWechatPic"].ToString(); //活动公众号图
                        AmAddr = DR["AmAddr"].ToString(); //地址
                        AmLoc = DR["AmLoc"].ToString(); //坐标
                        Amsignover = DR["Amsignover"].ToString(); //报名截止日期
                        amMoney = DR["amMoney"].ToString(); //报名费
                        AmBack = "../" + DR["AmBack"].ToString(); //活动背景
                        AmStrIsSignUp = DR["AmStrIsSignUp"].ToString(); //活动开始后允许报名
                        AmStrIsSignIn = DR["AmStrIsSignIn"].ToString(); //活动开始后允许签到
                        AmGiftYn = DR["AmGiftYn"].ToString(); //签到礼品
                        AmIsSignIn = DR["AmIsSignIn"].ToString(); //是否签到
                        AmIsSignOut = DR["AmIsSignOut"].ToString(); //是否签退
                        AmIsLottery = DR["AmIsLottery"].ToString(); //是否抽奖
                        AmIsList = DR["AmIsList"].ToString(); //前台显示参与人
                        AmSignInAddr = DR["AmSignInAddr"].ToString(); //签到位置
                        AmSignInLoc = DR["AmSignInLoc"].ToString(); //签到坐标
                        // Both ranges pass through AldaRaGetNum, so a null or non-numeric value
                        // shows as 0 metres.
                        AmSignInLimit = BeltedorFun.AldaRaGetNum(DR["AmSignInLimit"].ToString()).ToString(); //签到范围
                        AmSignOutAddr = DR["AmSignOutAddr"].ToString(); //签退位置
                        AmSignOutLoc = DR["AmSignOutLoc"].ToString(); //签退坐标
                        AmSignOutLimit = BeltedorFun.AldaRaGetNum(DR["AmSignOutLimit"].ToString()).ToString(); //签退范围
                        AmSignField = DR["AmSignField"].ToString(); //报名要录入的字段
                    }
                }
            }
            // datetime-local inputs need the "yyyy-MM-ddTHH:mm" shape with a literal T and no
            // seconds. Convert.ToDateTime parses the stored or default text with the current
            // culture first, so a value it cannot parse throws here.
            Amsignover = Convert.ToDateTime(Amsignover).ToString("yyyy-MM-ddTHH:mm");
            AmStr = Convert.ToDateTime(AmStr).ToString("yyyy-MM-ddTHH:mm");
            AmEnd = Convert.ToDateTime(AmEnd).ToString("yyyy-MM-ddTHH:mm");

            // The form is split into three tables, news1 to news3, switched by the tab headers;
            // only news1 is visible at first. BaseCheck must return true for the browser to
            // submit. The index 0 map fields hold the activity location.
            BeltedorPt += @"

            <form  enctype=""multipart/form-data"" action=""?"" method=""post"" onsubmit=""return BaseCheck()"">
            <ul class=""hdhbtk"" style='display:block;width:100%;'>
            <li id=""title1"" class=""yes"" onclick=""NewsJsOpen(1,3,'yes|no')"">基本内容</li>
            <li id=""title2"" class=""no"" onclick=""NewsJsOpen(2,3,'yes|no')"">活动图片</li>
            <li id=""title3"" class=""no"" onclick=""NewsJsOpen(3,3,'yes|no')"">控制参数</li>
            </ul>

            <table border=""0"" width=""100%"" cellapdding=""15"" cellspacing=""0"" class=""lb"" id='news1'>

            <tr><td width=""10""></td>
            <td align=""right"" style='width:180px;'>*活动名称：</td>
            <td align=""left""><input type=""text"" name=""AmName"" id=""AmName"" value=""" + AmName + @"""  class='xskbig'></td>
            <td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*活动位置：</td><td align=""left"">
            <input type=""text"" name=""AmAddr"" id=""DrvHdhGetAdr_0"" value=""" + AmAddr + @""" placeholder=""签到地点"">
            <input type=""text"" name=""AmLoc"" id=""DrvHdhGetPos_0"" value=""" + AmLoc + @""" placeholder=""签到坐标"">
            <input class=""antjk"" type=""button"" value=""获取腾讯地图坐标"" onclick=""DrvHdhFunOpen(0)"">
            </td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*活动音乐(链接)：</td>
            <td align=""left""><input type=""text"" name=""AmMusic"" placeholder=""请填入音乐地址（网络上的音乐链接）"" id=""AmMusic"" value='" + AmMusic + @"'  class='xskbig'></td>
            <td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*活动概要：</td>
            <td align=""left""><textarea placeholder=""请输入活动概要"" name=""AmOutline"" id=""AmOutline"" style='width:90%;height:200px;'>" + AmOutline + @"</textarea></td>
            <td width=""10""></td></tr>
            <tr><td width=""10""></td>
            <td align=""right"">*报名截止日期：</td><td align=""left"">
            <!--input id=""Amsignover"" type=""text"" value=""" + Amsignover + @""" name=""Amsignover"" placeholder=""报名截止日期"" onclick=""WdatePicker({startDate:'%y-%M-01 00:00:00',dateFmt:'yyyy-MM-dd HH:mm:ss',alwaysUseStartDate:true})"" class=""input2 ""  class='xskbig'-->
            <input id=""Amsignover"" type=""datetime-local"" value=""" + Amsignover + @""" name=""Amsignover"" placeholder=""报名截止日期"" class=""input2 ""  class='xskbig'>
            </td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*活动时间：</td><td align=""left"">
            <!--input id=""AmStr"" type=""text"" value=""" + AmStr + @""" name=""AmStr"" placeholder=""活动时间起"" onclick=""WdatePicker({startDate:'%y-%M-01 00:00:00',dateFmt:'yyyy-MM-dd HH:mm:ss',alwaysUseStartDate:true})"" class=""input2"" style=""width:130px""--> 至
            <input id=""AmStr"" type=""datetime-local"" value=""" + AmStr + @""" name=""AmStr"" placeholder=""活动时间起"" class=""input2"" style=""width:170px""> 至
            <!--input id=""AmEnd"" type=""text"" value=""" + AmEnd + @""" name=""AmEnd"" placeholder=""活动时间止"" onclick=""WdatePicker({startDate:'%y-%M-01 00:00:00',dateFmt:'yyyy-MM-dd HH:mm:ss',alwaysUseStartDate:true})"" class=""input2"" style=""width:130px""-->
            <input id=""AmEnd"" type=""datetime-local"" value=""" + AmEnd + @""" name=""AmEnd"" placeholder=""活动时间止""  class=""input2"" style=""width:170px"">
            </td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*人数限制：</td><td align=""left"">
            <input type=""radio"" name=""AmMost"" onclick=""XZAmMost(0)"" id=""AmMostA"" value=""0"" checked=""checked"">不限制
            <input type=""radio"" name=""AmMost"" onclick=""XZAmMost(1)"" id=""AmMostB"" value=""1"">限制人数
            <input type=""number"" placeholder=""请输入人数限制"" name=""AmMostxz"" id=""txt_AmMost"" checked=""checked"" class=""input2"" style=""width:120px; display:none;"">
            </td><td width=""10""></td></tr>
            <tr><td width=""10""></td>
            <td align=""right"">*活动状态：</td><td align=""left"">
            <select class=""ActiveStateSel"" id=""AmState"" name=""AmState"">
            <option value="""">---请选择状态---</option>";

            // One option per BeltedorDrawState member, using its integer value and name. The
            // stored state is trimmed and compared as text, so state 2 selects the option with
            // value "2".
            foreach (var item in Enum.GetValues(typeof(BeltedorEnumMenu.BeltedorDrawState)))
            {
                if (AmState.Trim() == ((int)item).ToString())
                {
                    BeltedorPt += "<option value=\"" + ((int)item).ToString() + "\" selected>" + Enum.GetName(typeof(BeltedorEnumMenu.BeltedorDrawState), (int)item) + "</option>";
                }
                else
                {
                    BeltedorPt += "<option value=\"" + ((int)item).ToString() + "\">" + Enum.GetName(typeof(BeltedorEnumMenu.BeltedorDrawState), (int)item) + "</option>";
                }
            }

            // Index 1 and 2 map fields are the sign-in and sign-out locations; DrvHdhFunOpen(n)
            // opens the matching DrvHdhIframe_n map overlay defined after the form.
            BeltedorPt += @"</select> 
            </td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">签到位置：</td><td align=""left"">
            <input type=""text"" name=""AmSignInAddr"" id=""DrvHdhGetAdr_1"" value=""" + AmSignInAddr + @""" placeholder=""签到地点"">
            <input type=""text"" name=""AmSignInLoc"" id=""DrvHdhGetPos_1"" value=""" + AmSignInLoc + @""" placeholder=""签到坐标"">
            <input class=""antjk"" type=""button"" value=""获取腾讯地图坐标"" onclick=""DrvHdhFunOpen(1)"">
            </td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">签到范围：</td>
            <td align=""left""><input id=""AmSignInLimit"" type=""text"" value=""" + AmSignInLimit + @""" name=""AmSignInLimit"" placeholder=""签到限制范围"" class='xskbig'>【米】</td>
            <td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">签退位置：</td><td align=""left"">
            <input type=""text"" name=""AmSignOutAddr"" id=""DrvHdhGetAdr_2"" value=""" + AmSignOutAddr + @""" placeholder=""签退地点"">
            <input type=""text"" name=""AmSignOutLoc"" id=""DrvHdhGetPos_2"" value=""" + AmSignOutLoc + @""" placeholder=""签退坐标"">
            <input class=""antjk"" type=""button"" value=""获取腾讯地图坐标"" onclick=""DrvHdhFunOpen(2)"">
            </td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">签退范围：</td>
            <td align=""left""><input id=""AmSignOutLimit"" type=""text"" value=""" + AmSignOutLimit + @""" name=""AmSignOutLimit"" placeholder=""签退限制范围"" class='xskbig'>【米】</td>
            <td width=""10""></td></tr>
            </table>
            <table border=""0"" width=""100%"" cellapdding=""15"" cellspacing=""0"" class=""lb"" id='news2' style='display:none;'>

            <tr><td width=""10""></td>
            <td align=""right"" height=120>*活动主图：</td><td align=""left"">
            <div class=""div-a"">
             <img id=""AmMainPic"" style=""position:absolute;width:188px;height:120px"" src=""" + AmMainPic + @""" onerror=""this.src = 'images/hdhupimg.png'"">
            </div>
            <div class=""div-b"">
             <input id=""AmMainPicFile"" name=""AmMainPicFile"" accept=""image/jpg,image/JPG,image/gif,image/png"" onchange=""change('AmMainPic', 'AmMainPicFile')"" class=""FileUplod_div"" type=""file"">
            </div>
            </td><td width=""10""></td></tr>
            <tr><td width=""10""></td>
            <td align=""right"" height=120 style='width:180px;'>*活动公众号图：</td><td align=""left"">
            <div class=""div-a"">
            <img id=""AmWechatPic"" style=""position:absolute;width:188px;height:120px"" src=""" + AmWechatPic + @""" onerror=""this.src = 'images/hdhupimg.png'"">
            </div>
            <div class=""div-b"">
             <input id=""AmWechatPicFile"" name=""AmWechatPicFile"" accept=""image/jpg,image/JPG,image/gif,image/png"" onchange=""change('AmWechatPic', 'AmWechatPicFile')"" class=""FileUplod_div"" type=""file"">
            </div>
            </td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"" height=120>*活动背景：</td><td align=""left"">
            <div class=""div-a"">
            <img id=""AmBackImg"" style=""position:absolute;width:188px;height:120px"" src=""" + AmBack + @""" onerror=""this.src = 'images/hdhupimg.png'"">
             </div>
            <div class=""div-b"">
             <input id=""AmBackImgFile"" name=""AmBackImgFile"" accept=""image/jpg,image/JPG,image/gif,image/png"" onchange=""change('AmBackImg', 'AmBackImgFile')"" class=""FileUplod_div"" type=""file"">
            </div>
            </td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*报名费用（元）：</td>
            <td align=""left""><input id=""amMoney"" type=""text"" value=""" + amMoney + @""" name=""amMoney"" placeholder=""报名费用"" class=""input2""  class='xskbig'></td>
            <td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*定点签到次数：</td><td align=""left"">
            <input placeholder=""请填写签到次数"" id=""AmSigns"" name=""AmSigns"" value=""" + AmSigns + @""" type=""number"" class=""input2"">【0=没有定点签到点，>0指定签到点】
            </td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*设置奖数：</td><td align=""left"">
            <input placeholder=""请填设置奖数"" id=""AmPrizes"" name=""AmPrizes"" value=""" + AmPrizes + @""" type=""number"" class=""input2"">
            </td><td width=""10""></td></tr>
            </table>
            <table border=""0"" width=""100%"" cellapdding=""15"" cellspacing=""0"" class=""lb"" id='news3' style='display:none;'>

            <tr><td width=""10""></td>
            <td align=""right"" style='width:180px;'>*前台显示参与人：</td><td align=""left"">
            ";
            // Only a stored "1" pre-selects "show participants"; any other value, including 2,
            // pre-selects "hide". The posted values are 1 for show and 2 for hide.
            switch (AmIsList)
            {
                case "1":
                    BeltedorPt += "<input type=\"radio\" name=\"AmIsList\" id=\"AmIsListA\" value=\"2\">不显示";
                    BeltedorPt += "<input type=\"radio\" checked name=\"AmIsList\" id=\"AmIsListB\" value=\"1\">显示";
                    break;
                default:
                    BeltedorPt += "<input type=\"radio\" checked name=\"AmIsList\" id=\"AmIsListA\" value=\"2\">不显示";
                    BeltedorPt += "<input type=\"radio\" name=\"AmIsList\" id=\"AmIsListB\" value=\"1\">显示";
                    break;
            }
            BeltedorPt += @"</td><td width=""10""></td></tr>
            <tr><td width=""10""></td>
            <td align=""right"">*允许超员抽奖：</td><td align=""left"">
            ";
            // A new activity has an empty AmOverYn, so it falls into the default case and
            // pre-selects "not allowed" (value 2).
            switch (AmOverYn)
            {
                case "1":
                    BeltedorPt += "<input type=\"radio\" name=\"AmOverYn\" id=\"AmOverYnA\" value=\"2\">不允许";
                    BeltedorPt += "<input type=\"radio\" name=\"AmOverYn\" id=\"AmOverYnB\" value=\"1\" checked>允许";
                    break;
                default:
                    BeltedorPt += "<input type=\"radio\" name=\"AmOverYn\" id=\"AmOverYnA\" value=\"2\" checked>不允许";
                    BeltedorPt += "<input type=\"radio\" name=\"AmOverYn\" id=\"AmOverYnB\" value=\"1\">允许";
                    break;
            }
            BeltedorPt += @"</td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*是否启用：</td><td align=""left"">
            ";
            // The enabled flag is parsed to a number, so only 1 selects "yes"; an empty value for
            // a new activity parses to something other than 1 and selects "no".
            if (BeltedorFun.AldaRaGetNum(AmYn) == 1)
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmYn"" id=""AmYnB"" checked=""checked"" value=""1"">是
                <input type=""radio"" name=""AmYn"" id=""AmYnA"" value=""2"">否";
            }
            else
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmYn"" id=""AmYnB"" value=""1"">是
                <input type=""radio"" name=""AmYn"" id=""AmYnA"" checked=""checked"" value=""2"">否";
            }
            BeltedorPt += @"</td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*签到礼品：</td><td align=""left"">
            ";
            // The gift, sign-up, sign-in and lottery switches below follow the same pattern: 1
            // checks "yes", anything else checks "no". Their new-activity defaults above decide
            // which is checked at first.
            if (BeltedorFun.AldaRaGetNum(AmGiftYn) == 1)
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmGiftYn"" id=""AmGiftYnB"" checked=""checked"" value=""1"">是
                <input type=""radio"" name=""AmGiftYn"" id=""AmGiftYnA"" value=""2"">否";
            }
            else
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmGiftYn"" id=""AmGiftYnB"" value=""1"">是
                <input type=""radio"" name=""AmGiftYn"" id=""AmGiftYnA"" checked=""checked"" value=""2"">否";
            }
            BeltedorPt += @"</td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*活动开始后允许报名：</td><td align=""left"">
            ";
            // Defaults to "2", so a new activity does not accept sign-ups after it starts unless
            // the admin changes it.
            if (BeltedorFun.AldaRaGetNum(AmStrIsSignUp) == 1)
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmStrIsSignUp"" id=""AmStrIsSignUpB"" checked=""checked"" value=""1"">是
                <input type=""radio"" name=""AmStrIsSignUp"" id=""AmStrIsSignUpA"" value=""2"">否";
            }
            else
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmStrIsSignUp"" id=""AmStrIsSignUpB"" value=""1"">是
                <input type=""radio"" name=""AmStrIsSignUp"" id=""AmStrIsSignUpA"" checked=""checked"" value=""2"">否";
            }
            BeltedorPt += @"</td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*活动开始后允许签到：</td><td align=""left"">
            ";
            if (BeltedorFun.AldaRaGetNum(AmStrIsSignIn) == 1)
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmStrIsSignIn"" id=""AmStrIsSignInB"" checked=""checked"" value=""1"">是
                <input type=""radio"" name=""AmStrIsSignIn"" id=""AmStrIsSignInA"" value=""2"">否";
            }
            else
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmStrIsSignIn"" id=""AmStrIsSignInB"" value=""1"">是
                <input type=""radio"" name=""AmStrIsSignIn"" id=""AmStrIsSignInA"" checked=""checked"" value=""2"">否";
            }
            BeltedorPt += @"</td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*活动是否要签到：</td><td align=""left"">
            ";
            // Switching sign-in or sign-out off also hides the matching QR button in the list,
            // which tests for exactly 1.
            if (BeltedorFun.AldaRaGetNum(AmIsSignIn) == 1)
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmIsSignIn"" id=""AmIsSignInB"" checked=""checked"" value=""1"">是
                <input type=""radio"" name=""AmIsSignIn"" id=""AmIsSignInA"" value=""2"">否";
            }
            else
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmIsSignIn"" id=""AmIsSignInB"" value=""1"">是
                <input type=""radio"" name=""AmIsSignIn"" id=""AmIsSignInA"" checked=""checked"" value=""2"">否";
            }
            BeltedorPt += @"</td><td width=""10""></td></tr>


            <tr><td width=""10""></td>
            <td align=""right"">*活动是否要签退：</td><td align=""left"">
            ";
            if (BeltedorFun.AldaRaGetNum(AmIsSignOut) == 1)
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmIsSignOut"" id=""AmIsSignOutB"" checked=""checked"" value=""1"">是
                <input type=""radio"" name=""AmIsSignOut"" id=""AmIsSignOutA"" value=""2"">否";
            }
            else
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmIsSignOut"" id=""AmIsSignOutB"" value=""1"">是
                <input type=""radio"" name=""AmIsSignOut"" id=""AmIsSignOutA"" checked=""checked"" value=""2"">否";
            }
            BeltedorPt += @"</td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">*活动是否开启抽奖：</td><td align=""left"">
            ";
            if (BeltedorFun.AldaRaGetNum(AmIsLottery) == 1)
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmIsLottery"" id=""AmIsLotteryB"" checked=""checked"" value=""1"">是
                <input type=""radio"" name=""AmIsLottery"" id=""AmIsLotteryA"" value=""2"">否";
            }
            else
            {
                BeltedorPt += @"
                <input type=""radio"" name=""AmIsLottery"" id=""AmIsLotteryB"" value=""1"">是
                <input type=""radio"" name=""AmIsLottery"" id=""AmIsLotteryA"" checked=""checked"" value=""2"">否";
            }
            BeltedorPt += @"</td><td width=""10""></td></tr>

            <tr><td width=""10""></td>
            <td align=""right"">报名要录入的字段：</td><td align=""left"">
            ";

            // Stored sign-up fields have the form "|2|5|". A box is checked when "|n|" occurs in
            // it, so the delimiters keep value 5 from matching inside "|15|". Checked boxes post
            // their values under the one name AmSignField.
            foreach (var item in Enum.GetValues(typeof(BeltedorEnumField.BeltedorActiveFileName)))
            {
                string Ckb = "";
                if (AmSignField.IndexOf("|" + ((int)item).ToString() + "|") > -1)
                {
                    Ckb = " checked";
                }
                // The checkbox value is the enum's integer, and _SignActives maps it back through
                // BeltedorActiveFileName for the label and BeltedorActiveFileValue for the
                // participant column.
                BeltedorPt += "<label for='Ck" + (int)item + "'><input type='checkbox' name='AmSignField' " + Ckb + " value='" + (int)item + "' id='Ck" + (int)item + "'>" + Enum.GetName(typeof(BeltedorEnumField.BeltedorActiveFileName), (int)item) + "</label>";
            }

            BeltedorPt += @"</td><td width=""10""></td></tr>
            </table>




            <table border=""0"" width=""100%"" cellapdding=""15"" cellspacing=""0"" class=""lb"">
            <tr><td width=""10""></td>
            <td align=""left"">*活动介绍：</td><td align=""left"">
            </td><td width=""10""></td></tr>
            <tr><td width=""10""></td>
            <td colspan='2'>";

            // The stored introduction is placed inside the script tag that the editor turns into
            // its edit area. BaseCheck copies the editor content into the hidden AmDemo input just
            // before submit, so the save reads AmDemo.
            BeltedorPt += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.config.js\"></script>\n";
            BeltedorPt += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.all.min.js\"> </script>\n";
            BeltedorPt += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"lang/zh-cn/zh-cn.js\"></script>\n";
            BeltedorPt += "<script id=\"editor\" type=\"text/plain\" style=\"display:block;float:left;width:100%;;height:500px;\">\n" + AmDemo + "</script>\n";
            BeltedorPt += "<input name=\"AmDemo\" type=\"hidden\" id=\"AmDemo\" />\n";
            BeltedorPt += "<script type=\"text/javascript\">\n";
            BeltedorPt += " var ue = UE.getEditor('editor');";
            BeltedorPt += " function addlr() {";
            BeltedorPt += " document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();";
            BeltedorPt += "  return 1;";
            BeltedorPt += " }";
            BeltedorPt += "</script>\n";

            // The hidden fields route the post back to SignDrawList with action aok, which calls
            // SignDrawAok; AmId tells it whether to insert or update.
            BeltedorPt += @"</td><td width=""10""></td></tr>

            </table>
            <table border=""0"" width=""100%"" cellapdding=""15"" cellspacing=""0"" class=""lb"">
            <tr><td width=""10""></td>
            <td align=""right"" style='width:180px;' >
            <input type='hidden' name='AmId' value='" + AmId + @"'>
            <input type='hidden' name='BeltedorFs' value='aok'>
            <input type='hidden' name='BeltedorLx' value='1'>
            <input type='hidden' name='CallalorDalvobex' value='" + CallalorDalvobex + @"'>
            <input type=""submit"" value=""保存活动"" class=""antjk"" />
            </td><td align=""left"">
            </td><td width=""10""></td></tr>
            </table>
            </form>
            <div id=""DrvHdhIframe_0"" class='DrvBeltedorIframe'>
            <br><br>
            <iframe id=""DrvHdhGetIframe_0"" name=""DrvBeltedorGetIframe"" style=""width:100%;max-width:1263px;height:430px;"" src=""QqMapSearch.aspx"" frameborder=""0"" scrolling=""no""></iframe><br />
            <input type=""button"" value=""选定此坐标"" onclick=""DrvHdhGetContent(0)"" class='anonered'>
            <input type=""button"" value=""放弃关闭"" onclick=""DrvHdhCloContent(0)"" class='anonered'>
            </div>
            <div id=""DrvHdhIframe_1"" class='DrvBeltedorIframe'>
            <br><br>
            <iframe id=""DrvHdhGetIframe_1"" name=""DrvBeltedorGetIframe"" style=""width:100%;max-width:1263px;height:430px;"" src=""QqMapSearch.aspx"" frameborder=""0"" scrolling=""no""></iframe><br />
            <input type=""button"" value=""选定此坐标"" onclick=""DrvHdhGetContent(1)"" class='anonered'>
            <input type=""button"" value=""放弃关闭"" onclick=""DrvHdhCloContent(1)"" class='anonered'>
            </div>
            <div id=""DrvHdhIframe_2"" class='DrvBeltedorIframe'>
            <br><br>
            <iframe id=""DrvHdhGetIframe_2"" name=""DrvBeltedorGetIframe"" style=""width:100%;max-width:1263px;height:430px;"" src=""QqMapSearch.aspx"" frameborder=""0"" scrolling=""no""></iframe><br />
            <input type=""button"" value=""选定此坐标"" onclick=""DrvHdhGetContent(2)"" class='anonered'>
            <input type=""button"" value=""放弃关闭"" onclick=""DrvHdhCloContent(2)"" class='anonered'>
            </div>
            ";
            // The on-load script only restores the head-count choice when editing: a stored 0
            // checks "unlimited", any other number checks "limited" and fills the count box.
            // BaseCheck then checks the required fields and that the start time is before the end
            // time.
            BeltedorPt += @"
            <style type=""text/css"">
            html {
            width: 100% !important;
            max-height: 100% !important;
            height: 100% !important;
            }

            #DrvBeltedorIframe {
            position: fixed;
            top: 0px !important;
            left: 0px;
            width: 100% !important;
            height: 100% !important;
            display: none;
            background: #fff;
            opacity: 0.95;
            text-align: center !important;
            z-index: 99999;
            }
            .DrvBeltedorIframe {
            position: fixed;
            top: 0px !important;
            left: 0px;
            width: 100% !important;
            height: 100% !important;
            display: none;
            background: #fff;
            opacity: 0.95;
            text-align: center !important;
            z-index: 99999;
            }
            </style>
            <script language='javascript'>
                $(function () {
                    var TbCount = '" + isType + @"';
                    if (TbCount > 0) {
                        //人数限制
                        var AmMost = '" + BeltedorFun.AldaRaGetNum(AmMost) + @"';
                        if (AmMost == ""0"") {
                            $(""#AmMostA"").attr(""checked"", ""checked"");
                        }
                        else {
                            $(""#AmMostB"").attr(""checked"", ""checked"");
                            $(""#txt_AmMost"").show();
                            $(""#txt_AmMost"").val(AmMost);
                        }
                    }
            
                    //是否允许超员
                    var AmOverman = '';
                    if (AmOverman ==1) {
                        $(""#AmOvermanB"").attr(""checked"", ""checked"");
                    }
                    //允许超员抽奖
                    var AmOverYn = '';
                    if (AmOverYn ==1) {
                        $(""#AmOverYnB"").attr(""checked"", ""checked"");
                    }
                    //是否启用
                    var AmYn = '';
                    if (AmYn ==1) {
                        $(""#AmYnB"").attr(""checked"", ""checked"");
                    }
                });
            
                function BaseCheck() {
                    var strisType = '" + isType + @"';  //isType=1为修改  isType=0为新增
            
                    var AmName = $(""#AmName"").val();  //活动名称
                    if (AmName == """") {
                        alert(""请输入活动名称"");
                        $(""#AmName"").focus();
                        return false;
                    }
                    var ApAddr = $(""#DrvHdhGetAdr_0"").val();    //地点
                    var ApPoint = $(""#DrvHdhGetPos_0"").val();  //坐标
            
                    if (ApAddr == """" || ApPoint == """")
                    {
                        alert(""请选择活动地点"");            
                        $(""#DrvHdhGetPos_0"").focus();
                        return false;
                    }
            
                    var AmMainPic = """"; //活动主图
                    if (strisType == ""0"") {
                        AmMainPic = $(""#AmMainPic"").val();
                    }
                    else {
                        AmMainPic = $(""#AmMainPic"")[0].src;
                    }
                    if (AmMainPic == '') {
                        alert(""请上传活动主图"");
                        $(""#AmMainPic"").focus();
                        return false;
                    }

                    var AmWechatPic = """"; //活动公众号图
                    if (strisType == ""0"") {
                        AmWechatPic = $(""#AmWechatPic"").val();
                    }
                    else {
                        AmWechatPic = $(""#AmWechatPic"")[0].src;
                    }
                    if (AmWechatPic == """") {
                        alert(""请上传活动公众号图"");
                        $(""#AmWechatPic"").focus();
                        return false;
                    }
                    var AmOutline = $(""#AmOutline"").val(); //活动概要
                    if (AmOutline == """") {
                        alert(""请输入活动概要"");
                        $(""#AmOutline"").focus();
                        return false;
                    }
                    if (AmOutline.length >= 500) {
                        alert(""字符长度超过限制，请修改活动概要内容。"");
                        $(""#AmOutline"").focus();
                        return false;
                    }
            
                    var Amsignover = $(""#Amsignover"").val(); //报名截止日期
                    if (Amsignover == """") {
                        alert(""请设置报名截止日期"");
                        $(""#Amsignover"").focus();
                        return false;
                    }
            
                    var AmStr = $(""#AmStr"").val();
                    var AmEnd = $(""#AmEnd"").val();
                    if (AmStr == """") {
                        alert(""请输入开始日期"");
                        $(""#AmStr"").focus();
                        return false;
                    }
            
                    if (AmEnd == """") {
                        alert(""请输入结束日期"");
                        $(""#AmEnd"").focus();
                        return false;
                    }
            
                    var strAmsignover = new Date(Amsignover);
                    var strAmStr = new Date(AmStr);
                    var strAmEnd = new Date(AmEnd);
                    //if (strAmsignover.getTime() >= strAmStr.getTime()) {
                    //    alert(""活动开始日期必须大于活动报名截止日期"");
                    //    $(""#AmStr"").focus();
                    //    return false;
                    //}
            
                    if (strAmStr.getTime() >= strAmEnd.getTime()) {
                        alert(""活动开始时间必须小与活动结束时间"");
                        $(""#AmStr"").focus();
                        return false;
                    }
            
                    var AmSigns = $(""#AmSigns"").val(); //签到次数
                    if (AmSigns == """") {
                        alert(""请输入签到次数"");
                        $(""#AmSigns"").focus();
                        return false;
                    }
            
                    var AmPrizes = $(""#AmPrizes"").val();//设置奖数
                    if (AmPrizes == """") {
                        alert(""请设置奖数"");
                        $(""#AmPrizes"").focus();
                        return false;
                    }
                    var AmState = $(""#AmState"").val(); //活动状态
                    if (AmState == """") {
                        alert(""请选择活动状态"");
                        $(""#AmState"").focus();
                        return false;
                    }
                    document.getElementById('AmDemo').value = UE.getEditor('editor').getContent();
                    var txt_AmMost = """";
                    var AmMostA = $('input:radio[id=""AmMostA""]:checked').val();
                    if (AmMostA == null) {
                        txt_AmMost = $(""#txt_AmMost"").val(); //限制的人数
                        if (txt_AmMost == """") {
                            alert(""请输入限制的人数"");
                            $(""#txt_AmMost"").focus();
                            return false;
                        }
                    }
                    return true;
                }

            </script>

            ";
            return BeltedorPt;
        }


        /// <summary>
        /// 新增或修改
        /// </summary>
        /// <param name="CallalorDalvobex"></param>
        /// <param name="BeltedorFs"></param>
        /// <param name="BeltedorHref"></param>
        /// <param name="AmId"></param>
        /// <returns></returns>
        private string SignDrawAok(string CallalorDalvobex, string BeltedorFs, string BeltedorHref, string AmId = "0")
        {
            // AdminIsDemo is called first, before any request value is read or any data is
            // written.
            HdhAdminMain.AdminIsDemo();
            string BeltedorPt = "";
            string Sqlstr = "";
            /*通用*/
            string AmName = "";
            string AmBack = "";
            string AmMusic = "";
            string AmPrizes = "";
            string AmStr = "";
            string AmEnd = "";
            string AmOutline = "";
            string AmDemo = "";
            string AmMost = "";
            string AmSigns = "";
            string AmOverman = "";
            string AmOverYn = "";
            string AmState = "";
            string AmYn = "";
            string AmMainPic = ""; //活动主图
            string AmWechatPic = "";//活动公众号图
            string AmAddr = ""; //地址
            string AmLoc = ""; //坐标
            string Amsignover = ""; //报名截止日期
            string amMoney = ""; //报名费
            string AmStrIsSignUp = "2"; //活动开始后允许报名
            string AmStrIsSignIn = "2"; //活动开始后允许签到
            string AmIsSignIn = "1"; //活动是否要签到
            string AmIsSignOut = "1"; //活动是否要签退
            string AmIsLottery = "1"; //活动是否开启抽奖
            string AmGiftYn = "1"; //签到礼品

            string AmIsList = "1"; //前台显示参与人
            string AmSignInAddr = ""; //签到位置
            string AmSignInLoc = ""; //签到坐标
            string AmSignInLimit = "0"; //签到范围
            string AmSignOutAddr = ""; //签退位置
            string AmSignOutLoc = ""; //签退坐标
            string AmSignOutLimit = "0"; //签退范围
            string AmSignField = ""; //报名要录入的字段
            #region 读取信息
            string isType = "0";
            // AmId is taken from the posted hidden field, not from the parameter; a missing or
            // non-numeric value becomes "0" and leads to an insert.
            AmId = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmId")).ToString();
            if (AmId != "0")
            {
                isType = "1";
            }

            // Text fields placed inside quoted SQL literals have single quotes doubled; numeric
            // fields go through AldaRaGetNum or FunGetFloat and are placed unquoted.
            AmName = BeltedorFun.AldaRaRequest("AmName").Replace("'", "''");//活动名称
            AmMusic = BeltedorFun.AldaRaRequest("AmMusic").Replace("'", "''");//活动背景音乐
            AmPrizes = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmPrizes")).ToString();//奖数
            // Dates from the datetime-local inputs are reparsed and stored as "yyyy-MM-dd HH:mm".
            // A value Convert.ToDateTime cannot parse throws FormatException.
            AmStr = Convert.ToDateTime(BeltedorFun.AldaRaRequest("AmStr")).ToString("yyyy-MM-dd HH:mm");//活动时间起
            AmEnd = Convert.ToDateTime(BeltedorFun.AldaRaRequest("AmEnd")).ToString("yyyy-MM-dd HH:mm"); //活动时间止
            // The outline is HTML-encoded on the server, unlike the other text fields, which only
            // get quote doubling.
            AmOutline = System.Web.HttpContext.Current.Server.HtmlEncode(BeltedorFun.AldaRaRequest("AmOutline"));//activeSummary
            AmDemo = BeltedorFun.AldaRaRequest("AmDemo").Replace("'", "''");//活动介绍
            // An empty introduction is refused with a history-back message; the editor content
            // reaches the server only through the AmDemo copy made by BaseCheck.
            if (AmDemo == "")
            {
                BeltedorFun.FunHistoryBack("活动介绍不能为空");
            }
            // The radio posts 0 for unlimited or 1 for limited; with 1 the count box replaces it.
            // For example, limited with 50 stores AmMost 50, and limited with an empty box stores
            // 0, which the pages show as unlimited.
            AmMost = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmMost")).ToString();//人数限制
            if (AmMost == "1")//限制人数
            {
                AmMost = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmMostxz")).ToString();//限制的人数
            }
            AmSigns = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmSigns")).ToString();//签到次数
            AmOverman = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmOverman")).ToString();//是否允许超员
            // Any value except 1 is stored as 2, so an absent field means "no overstaffing".
            if (AmOverman != "1")
            {
                AmOverman = "2";
            }

            AmOverYn = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmOverYn")).ToString();//允许超员抽奖
            AmState = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmState")).ToString();//活动状态

            AmYn = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmYn")).ToString();//是否启用
            AmAddr = BeltedorFun.AldaRaRequest("AmAddr").Replace("'", "''");//地址
            AmLoc = BeltedorFun.AldaRaRequest("AmLoc").Replace("'", "''");//坐标
            Amsignover = Convert.ToDateTime(BeltedorFun.AldaRaRequest("Amsignover")).ToString("yyyy-MM-dd HH:mm");// //报名截止日期
            // The fee passes through FunGetFloat and ToString, so it always gives a number for the
            // unquoted amMoney column.
            amMoney = BeltedorFun.FunGetFloat(BeltedorFun.AldaRaRequest("amMoney")).ToString();//报名费

            AmStrIsSignUp = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmStrIsSignUp")).ToString();//活动开始后允许报名
            AmStrIsSignIn = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmStrIsSignIn")).ToString();//活动开始后允许签到
            AmIsSignIn = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmIsSignIn")).ToString();//活动是否要签到
            AmIsSignOut = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmIsSignOut")).ToString();//活动是否要签退
            AmGiftYn = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmGiftYn")).ToString();//签到礼品
            AmIsLottery = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmIsLottery")).ToString();//活动是否开启抽奖

            AmIsList = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmIsList")).ToString();//前台显示参与人
            AmSignInAddr = BeltedorFun.AldaRaRequest("AmSignInAddr").Replace("'", "''");//签到位置
            AmSignInLoc = BeltedorFun.AldaRaRequest("AmSignInLoc").Replace("'", "''");//签到坐标
            AmSignInLimit = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmSignInLimit")).ToString();//签到范围
            AmSignOutAddr = BeltedorFun.AldaRaRequest("AmSignOutAddr").Replace("'", "''");//签退位置
            AmSignOutLoc = BeltedorFun.AldaRaRequest("AmSignOutLoc").Replace("'", "''");//签退坐标
            AmSignOutLimit = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmSignOutLimit")).ToString();//签退范围
            // Checked boxes are expected comma-joined, such as "2,5", which is stored as "|2|5|".
            // With no boxes checked the result is "||". The pipes at both ends let SignDrawAdd
            // test "|n|" and let _SignActives strip one character from each side.
            AmSignField = "|" + BeltedorFun.AldaRaRequest("AmSignField").Replace(",", "|").Replace("'", "''") + "|";//报名要录入的字段
            // Values longer than 200 characters are refused with a history-back message.
            if (AmSignField.Trim().Length > 200)
            {
                BeltedorFun.FunHistoryBack("报名必填字段超过200个字符！");
            }
            #endregion

            #region 处理图片
            string AmBackImg = "";//背景
            string AmMainPicImg = "";//活动主图
            string AmWechatPicImg = "";//活动公众号图
            // Each image arrives as a separate file input; its name must match the file input
            // names in SignDrawAdd's form.
            HttpPostedFile FileAmBack = HttpContext.Current.Request.Files["AmBackImgFile"];
            HttpPostedFile FileAmMainPic = HttpContext.Current.Request.Files["AmMainPicFile"];
            HttpPostedFile FileAmWechatPic = HttpContext.Current.Request.Files["AmWechatPicFile"];
            // For an edit, each image keeps its stored path unless a new file was chosen: a
            // non-empty upload name that differs from the stored path is uploaded with getImgURL,
            // and an empty name falls back to the stored value.
            if (isType == "1")
            {
                #region 判断是否更新图片并且ampic,wapic,   

                //获取背景图片路径
                AmBackImg = FileAmBack.FileName;
                // The stored path is read into BeltedorPt, which is reused here as a scratch
                // variable; the method's return value does not depend on it, since it returns "".
                Sqlstr = "select AmBack from  " + AllVar.SjkQz() + "CallalorHdfb  where AmId=" + AmId;
                BeltedorPt = AldaRaData.GetFieldValue(Sqlstr, "AmBack");
                if (BeltedorPt != AmBackImg)
                {
                    if (!string.IsNullOrEmpty(AmBackImg))
                    {
                        AmBack = getImgURL(AmBackImg, "AmBackImgFile");
                    }
                    else
                    {
                        AmBack = BeltedorPt;
                    }
                }
                else
                {
                    AmBack = BeltedorPt;
                }

                //获取活动主图路径
                AmMainPicImg = FileAmMainPic.FileName;
                // Same keep-or-upload rule as the background image, applied to the main picture.
                Sqlstr = "select AmMainPic from  " + AllVar.SjkQz() + "CallalorHdfb  where AmId=" + AmId;
                BeltedorPt = AldaRaData.GetFieldValue(Sqlstr, "AmMainPic");
                if (BeltedorPt != AmMainPicImg)
                {
                    if (!string.IsNullOrEmpty(AmMainPicImg))
                    {
                        AmMainPic = getImgURL(AmMainPicImg, "AmMainPicFile");
                    }
                    else
                    {
                        AmMainPic = BeltedorPt;
                    }
                }
                else
                {
                    AmMainPic = BeltedorPt;
                }

                //获取活动公众号图路径
                AmWechatPicImg = FileAmWechatPic.FileName;
                // Same keep-or-upload rule, applied to the official-account picture.
                Sqlstr = "select AmWechatPic from  " + AllVar.SjkQz() + "CallalorHdfb  where AmId=" + AmId;
                BeltedorPt = AldaRaData.GetFieldValue(Sqlstr, "AmWechatPic");
                if (BeltedorPt != AmWechatPicImg)
                {
                    if (!string.IsNullOrEmpty(AmWechatPicImg))
                    {
                        AmWechatPic = getImgURL(AmWechatPicImg, "AmWechatPicFile");
                    }
                    else
                    {
                        AmWechatPic = BeltedorPt;
                    }
                }
                else
                {
                    AmWechatPic = BeltedorPt;
                }
                #endregion

                //修改
                List<string> SqlList = new List<string>();


                /*检测定点签到预留空间重新预留*/
                Sqlstr = "select AmSigns from  " + AllVar.SjkQz() + "CallalorHdfb where AmId=" + AmId;
                // When the fixed-point count changes, the activity's stored sign points are
                // deleted in the same batch, before the update. _SetPoint then shows the new
                // number of blank rows instead of stale points for the old count.
                int RuleSigns = BeltedorFun.AldaRaGetNum(AldaRaData.GetFieldValue(Sqlstr, "AmSigns"));
                if (BeltedorFun.AldaRaGetNum(AmSigns) != RuleSigns)
                {
                    Sqlstr = " delete from " + AllVar.SjkQz() + "CallalorHdfbSignPoint where AmId=" + AmId;
                    SqlList.Add(Sqlstr);
                }


                // One UPDATE writes every field, quoting text and date columns and leaving numeric
                // ones unquoted.
                Sqlstr = " update  " + AllVar.SjkQz() + "CallalorHdfb set AmName='" + AmName + "',AmBack='" + AmBack + "',AmMusic='" + AmMusic + "',AmPrizes='" + AmPrizes + "' ";
                Sqlstr += " ,AmStr='" + AmStr + "',AmEnd='" + AmEnd + "',AmOutline='" + AmOutline + "',AmDemo='" + AmDemo + "', AmMost=" + AmMost + ", ";
                Sqlstr += " AmSigns=" + AmSigns + ",AmOverman=" + AmOverman + ",AmOverYn=" + AmOverYn + ",AmState=" + AmState + ",AmYn=" + AmYn;
                Sqlstr += " ,AmMainPic='" + AmMainPic + "',AmWechatPic='" + AmWechatPic + "',AmAddr='" + AmAddr + "',AmLoc='" + AmLoc + "'";
                Sqlstr += " ,Amsignover='" + Amsignover + "',amMoney = " + amMoney + ",AmStrIsSignUp = " + AmStrIsSignUp + ",AmStrIsSignIn = " + AmStrIsSignIn;
                Sqlstr += ",AmIsSignIn = " + AmIsSignIn + ",AmIsSignOut = " + AmIsSignOut + ",AmIsLottery = " + AmIsLottery + ",AmGiftYn = " + AmGiftYn;
                Sqlstr += ",AmIsList = " + AmIsList + ",AmSignInAddr = '" + AmSignInAddr + "',AmSignInLoc = '" + AmSignInLoc + "',AmSignInLimit = " + AmSignInLimit;
                Sqlstr += ",AmSignOutAddr = '" + AmSignOutAddr + "',AmSignOutLoc = '" + AmSignOutLoc + "',AmSignOutLimit = " + AmSignOutLimit;
                Sqlstr += ",AmSignField='" + AmSignField + "'";
                Sqlstr += " where AmId=" + AmId;
                SqlList.Add(Sqlstr);
                // A failed batch leads to the history-back message; success redirects to the list
                // through FunTsxx.
                try
                {
                    AldaRaData.ExecuteMoreCmd(SqlList);
                }
                catch
                {
                    BeltedorFun.FunHistoryBack("修改活动失败。请刷新后重试");
                }
                BeltedorFun.FunTsxx("修改活动成功。", "?CallalorDalvobex=cjhd&BeltedorLx=1");
            }
            else
            {
                #region  新增活动
                // For a new activity, each image is uploaded only when its file input was sent and
                // has a file name; otherwise the path stays empty.
                if (FileAmBack != null)
                {
                    AmBackImg = FileAmBack.FileName;
                    if (!string.IsNullOrEmpty(AmBackImg))
                    {
                        AmBack = getImgURL(AmBackImg, "AmBackImgFile");
                    }
                }
                if (FileAmMainPic != null)
                {
                    AmMainPicImg = FileAmMainPic.FileName;
                    if (!string.IsNullOrEmpty(AmMainPicImg))
                    {
                        AmMainPic = getImgURL(AmMainPicImg, "AmMainPicFile");
                    }
                }
                if (FileAmWechatPic != null)
                {
                    AmWechatPicImg = FileAmWechatPic.FileName;
                    if (!string.IsNullOrEmpty(AmWechatPicImg))
                    {
                        AmWechatPic = getImgURL(AmWechatPicImg, "AmWechatPicFile");
                    }
                }

                // These four switches are read again from the request with the same conversion as
                // earlier, so their values do not change.
                AmStrIsSignUp = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmStrIsSignUp")).ToString();//活动开始后允许报名
                AmStrIsSignIn = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmStrIsSignIn")).ToString();//活动开始后允许签到
                AmIsSignIn = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmIsSignIn")).ToString();//活动是否要签到
                AmGiftYn = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmGiftYn")).ToString();//签到礼品

                // The INSERT lists its columns in the same order as the VALUES below; adding a
                // column means editing both lists at the same position.
                Sqlstr = " insert into " + AllVar.SjkQz() + "CallalorHdfb(AmName,AmBack,AmMusic,AmPrizes,AmStr,AmEnd,AmOutline,AmDemo,AmMost,AmSigns,AmOverman,AmOverYn,AmState,AmYn";
                Sqlstr += @"
                ,AmMainPic,AmWechatPic,AmAddr,AmLoc,Amsignover,amMoney,AmStrIsSignUp,AmStrIsSignIn,AmIsSignIn,AmIsSignOut,AmIsLottery,AmGiftYn
                ,AmIsList,AmSignInAddr,AmSignInLoc,AmSignInLimit,AmSignOutAddr,AmSignOutLoc,AmSignOutLimit,AmSignField) ";
                Sqlstr += " values('" + AmName + "','" + AmBack + "','" + AmMusic + "'," + AmPrizes + ",'" + AmStr + "','" + AmEnd + "','" + AmOutline + "','" + AmDemo + "'," + AmMost + "," + AmSigns + ",";
                Sqlstr += AmOverman + "," + AmOverYn + "," + AmState + "," + AmYn + @"
                ,'" + AmMainPic + "','" + AmWechatPic + "','" + AmAddr + "','" + AmLoc + "','" + Amsignover + @"'
                ," + amMoney + "," + AmStrIsSignUp + "," + AmStrIsSignIn + "," + AmIsSignIn + "," + AmIsSignOut + "," + AmIsLottery + "," + AmGiftYn + @"
                ," + AmIsList + ",'" + AmSignInAddr + "','" + AmSignInLoc + "'," + AmSignInLimit + ",'" + AmSignOutAddr + "','" + AmSignOutLoc + "'," + AmSignOutLimit + @",'" + AmSignField + @"'
                )";

                // ExecuteInsertGetId is expected to return the new ID; a value above 0 counts as
                // success for the usual data type.
                int AmId2 = AldaRaData.ExecuteInsertGetId(Sqlstr);

                /*初始化数据*/
                GetBeltedor GetSet = new GetBeltedor();
                GetSet.SetDataBase();
                // For data type "2", the new ID is taken from max(AmId) after the insert instead,
                // and success is reported without testing it.
                if (GetSet.AldaRaDataType == "2")
                {//
                    Sqlstr = "select (max(AmId)) as TopId from " + AllVar.SjkQz() + "CallalorHdfb";
                    AmId2 = BeltedorFun.AldaRaGetNum(AldaRaData.GetFieldValue(Sqlstr, "TopId"));
                    BeltedorFun.FunTsxx("添加活动成功。", "?CallalorDalvobex=cjhd&BeltedorLx=1");
                }
                else
                {
                    if (AmId2 > 0)
                    {
                        BeltedorFun.FunTsxx("添加活动成功。", "?CallalorDalvobex=cjhd&BeltedorLx=1");
                    }
                    else
                    {
                        BeltedorFun.FunHistoryBack("增加活动失败。请刷新后重试");
                    }
                }
                #endregion
            }
            #endregion
            // The result is "", because both branches report through FunTsxx or FunHistoryBack and
            // this branch adds nothing to the page.
            return "";
        }

        /// <summary>
        /// 上传图片并获取url
        /// </summary>
        /// <param name="Url"></param>
        /// <returns></returns>
        public string getImgURL(string Url, string ConumName)
        {
            // The upload folder is the joined UpWj_Sczml and UpWj_Tpml settings. The allowed file
            // types come from UpWj_Tpwj and the size limit from BeltedorUpWj.UpWj_Tpdx.
            string Returnvalue = "";
            string BeltedorTpwj = BeltedorFun.AldaRaAppVarGet("UpWj_Tpwj");
            string spFilePath = BeltedorFun.AldaRaAppVarGet("UpWj_Sczml") + BeltedorFun.AldaRaAppVarGet("UpWj_Tpml");//我们在上传图片时，文件夹的路径;
            float maxFileSize = BeltedorUpWj.UpWj_Tpdx;
            // The upload reads the file input named by ConumName; whatever upfileadd returns is
            // stored as the image path.
            Returnvalue = HdhUpFile.upfileadd(ConumName, spFilePath, BeltedorTpwj, maxFileSize);
            return Returnvalue;
        }


        /// <summary>
        /// 创建活动众多会员数据表
        /// </summary>
        /// <param name="WAmId"></param>
        public static void CreateWxActive(string WAmId)
        {
            // Creates four per-activity tables whose names embed the activity ID, such as
            // CallalorHdfb7Sign, CallalorHdfb7Prize, CallalorHdfb7SignPoint and
            // CallalorHdfb7SignExplain for ID 7, each only if it does not already exist.
            string SqlStr1 = string.Empty;
            string TableName = string.Empty;//表名
            string TimeDtabl = "";
            GetBeltedor GetSet = new GetBeltedor();
            GetSet.SetDataBase();
            string DtaType = GetSet.AldaRaDataType;
            // The default timestamp must use the current database's function: now() for data type
            // "2", getdate() otherwise.
            if (DtaType == "2")
            {
                TimeDtabl = "now()";
            }
            else
            {
                TimeDtabl = "getdate()";
            }
            // A non-numeric or zero ID creates nothing.
            if (BeltedorFun.AldaRaGetNum(WAmId) > 0)
            {
                TableName = "CallalorHdfb" + WAmId + "Sign";
                if (!AldaRaData.TableIsExists(AllVar.SjkQz() + TableName))
                {
                    // Sign-up rows keep the participant, prize level, sign-in and sign-out times
                    // and locations, order ID, gift time, distances, company and certificate.
                    SqlStr1 = "create table " + AllVar.SjkQz() + TableName + "(AsId int identity(1,1) primary key,WechatId varchar(80),AsName nvarchar(80),AsHead varchar(200),AsMobile varchar(30)\r\n                    ";
                    SqlStr1 += ",AsPrize int default 0 not null,AsGetTime datetime,AsAccTime datetime,AsOverYn int default 0 not null,AsSignOver int default 0 not null\r\n                    ";
                    SqlStr1 += ",AmSignTime datetime default " + TimeDtabl + " not null,AmSignIn datetime,AmSignInLoc varchar(100),AmSignOut datetime,AmSignOutLoc varchar(100)\r\n                    ";
                    SqlStr1 += ",AmSignLoc varchar(100),OrderId varchar(40),AmGiftTime datetime,AmGiftLoc varchar(100),AmSginInDistance\tint default 0 not null,AmSginOutDistance int default 0 not null\r\n                    ";
                    SqlStr1 += ",AsCompany\tnvarchar(40),AsCertificate\tvarchar(40)\r\n                    )";
                    AldaRaData.ExecuteCmd(SqlStr1);
                }
                TableName = "CallalorHdfb" + WAmId + "Prize";
                if (!AldaRaData.TableIsExists(AllVar.SjkQz() + TableName))
                {
                    SqlStr1 = "create table " + AllVar.SjkQz() + TableName + "(ArId int identity(1,1) primary key,ArLevel int default 0 not null,ArName nvarchar(50),ArCount int default 0 not null,ArExplain nvarchar(200),ArUnit nvarchar(30),ArState int default 1 not null,ArLevelName nvarchar(50))";
                    AldaRaData.ExecuteCmd(SqlStr1);
                }
                TableName = "CallalorHdfb" + WAmId + "SignPoint";
                if (!AldaRaData.TableIsExists(AllVar.SjkQz() + TableName))
                {
                    // Sign points default to order 1 and a 30-metre limit when those columns are
                    // not given.
                    SqlStr1 = "create table " + AllVar.SjkQz() + TableName + "(ApId int identity(1,1) primary key,ApOrder int default 1 not null,ApAddr nvarchar(200),ApPoint varchar(80),ApLimit int default 30 not null,ApTicket varchar(150),ApCode varchar(200),ApInvalid datetime,ApExplain ntext)";
                    AldaRaData.ExecuteCmd(SqlStr1);
                }
                TableName = "CallalorHdfb" + WAmId + "SignExplain";
                if (!AldaRaData.TableIsExists(AllVar.SjkQz() + TableName))
                {
                    // Each fixed-point sign-in record links a participant AsId to a point ApId,
                    // with position, distance and a default timestamp.
                    SqlStr1 = "create table " + AllVar.SjkQz() + TableName + "(AeId int identity(1,1) primary key,AsId int not null,ApId int not null,ApSignPoint varchar(80),AsDistance int default 0 not null,AsTime datetime default " + TimeDtabl + " not null)";
                    AldaRaData.ExecuteCmd(SqlStr1);
                }
            }
        }


        /// <summary>
        /// 删除活动众多会员数据
        /// </summary>
        /// <param name="WAmId"></param>
        public static void DelWxActive(string WAmId)
        {
            // Removes an activity's rows from the shared sign-up, prize, sign-point and
            // sign-explain tables by AmId; each table is touched only if it exists.
            string SqlStr1 = string.Empty;
            string TableName = string.Empty;//表名
            // A non-numeric or zero ID deletes nothing.
            if (BeltedorFun.AldaRaGetNum(WAmId) > 0)
            {
                TableName = "CallalorHdfbSign";
                if (AldaRaData.TableIsExists(AllVar.SjkQz() + TableName))
                {
                    SqlStr1 = "delete from  " + AllVar.SjkQz() + TableName + " where AmId=" + WAmId;
                    AldaRaData.ExecuteCmd(SqlStr1);
                }
                TableName = "CallalorHdfbPrize";
                if (AldaRaData.TableIsExists(AllVar.SjkQz() + TableName))
                {
                    SqlStr1 = "delete from  " + AllVar.SjkQz() + TableName + " where AmId=" + WAmId;
                    AldaRaData.ExecuteCmd(SqlStr1);
                }
                TableName = "CallalorHdfbSignPoint";
                if (AldaRaData.TableIsExists(AllVar.SjkQz() + TableName))
                {
                    SqlStr1 = "delete from  " + AllVar.SjkQz() + TableName + " where AmId=" + WAmId;
                    AldaRaData.ExecuteCmd(SqlStr1);
                }
                TableName = "CallalorHdfbSignExplain";
                if (AldaRaData.TableIsExists(AllVar.SjkQz() + TableName))
                {
                    SqlStr1 = "delete from  " + AllVar.SjkQz() + TableName + " where AmId=" + WAmId;
                    AldaRaData.ExecuteCmd(SqlStr1);
                }
            }
        }





        /// <summary>
        /// 生成签到码
        /// </summary>
        /// <param name="AmId"></param>
        /// <returns></returns>
        private string _GetQRcode(string AmId = "", string CodeID = "")
        {
            // Returns HTML for one activity QR code. A stored code that has not yet expired is
            // reused; otherwise the public platform object generates one. The caption names the
            // code type.
            string Tstd = "";
            string QArgument = string.Empty;
            string YnTable = "";
            string FieldName = "";
            string YnWhere = string.Empty;
            string YnSql = string.Empty;
            string BeltedorPt = "";
            HdhAdminGzpt Gzpt = new HdhAdminGzpt();
            // The platform type is read from the session, so the code depends on the logged-in
            // admin's session value.
            string GzptType = BeltedorFun.FunGetSesVal(AllVar.SysGzptType);
            // Empty or blank arguments return "参数错误！" instead of an image.
            if (AmId.Trim().Length == 0 || CodeID.Trim().Length == 0)
            {
                BeltedorPt = "参数错误！";
            }
            else
            {
                YnSql = "";
                // Each code type has its own scene prefix, stored column and expiry column. For
                // example, AmId 7 with CodeID 2 uses "WxActivi7", column AmInEwm and expiry
                // AmInTime.
                switch (CodeID)
                {
                    case "1":
                        QArgument = "WxActive" + AmId;
                        FieldName = "AmEwm";
                        YnWhere = " and AmIvalid>getdate() ";
                        break;
                    case "2":
                        QArgument = "WxActivi" + AmId;
                        FieldName = "AmInEwm";
                        YnWhere = " and AmInTime>getdate() ";
                        break;
                    case "3":
                        QArgument = "WxActivo" + AmId;
                        FieldName = "AmOutEwm";
                        YnWhere = " and AmOutTime>getdate() ";
                        break;
                }
                YnTable = AllVar.SjkQz() + "CallalorHdfb";
                YnSql = "select count(*) from " + YnTable + " where AmId=" + AmId + YnWhere;
                // The count checks whether the activity's code of this type is still valid. Only
                // then is the stored column read; otherwise the scene text is passed to
                // GetActiveQRcode.
                if (AldaRaData.CountCmd(YnSql) > 0)
                {
                    YnSql = "select " + FieldName + " from " + YnTable + " where AmId=" + AmId + YnWhere;
                    QArgument = AldaRaData.GetFieldValue(YnSql, FieldName);
                }
                else
                {
                    QArgument = Gzpt.GetActiveQRcode(GzptType, QArgument);
                }
                switch (CodeID)
                {
                    case "1":
                        Tstd = "报名二维码";
                        break;
                    case "2":
                        Tstd = "签到二维码";
                        break;
                    case "3":
                        Tstd = "签退二维码";
                        break;
                    default:
                        Tstd = "奇怪了，没有值啊。";
                        break;
                }

                BeltedorPt += "<div align='center'>";
                // A result starting with "Error" is shown as text instead of an image.
                if (QArgument.Substring(0, 5) == "Error")
                {
                    BeltedorPt = QArgument;
                }
                else
                {
                    BeltedorPt = " <img src='" + QArgument + "' width='200' height='200' />";
                }
                BeltedorPt += "<br /><b>" + Tstd + "</b>";
                BeltedorPt += "</div>";
            }
            return BeltedorPt;
        }


        /// <summary>
        /// 项目定点签到生成签到码
        /// </summary>
        /// <param name="AmId"></param>
        /// <returns></returns>
        private string _GetQRcodePoint(string AmId = "", string ApOrder = "")
        {
            // Returns the QR code HTML for one fixed sign-in point. The expiry test uses the time
            // function of the current data type: now() for "2", getdate() otherwise.
            GetBeltedor SetData = new GetBeltedor();
            SetData.SetDataBase();
            string TimeDtabl = "";
            string DtaType = SetData.AldaRaDataType;
            if (DtaType == "2")
            {
                TimeDtabl = "now()";
            }
            else
            {
                TimeDtabl = "getdate()";
            }
            string QArgument = string.Empty;
            string BeltedorPt = "";
            string YnSql = "";
            string Htld = "";
            string FieldName = string.Empty;
            string YnWherer = string.Empty;
            HdhAdminGzpt Gzpt = new HdhAdminGzpt();
            string GzptType = BeltedorFun.FunGetSesVal(AllVar.SysGzptType);
            // A missing AmId or ApOrder is passed to AldaRaOver with an error text and the method
            // returns null.
            if (AmId.Trim().Length == 0 || ApOrder.Trim().Length == 0)
            {
                AldaRaFun.AldaRaOver("参数错误！");
                return null;
            }
            ApOrder = BeltedorFun.AldaRaGetNum(ApOrder).ToString();
            YnSql = "";
            FieldName = "ApCode";
            YnWherer = " and ApInvalid > " + TimeDtabl;
            string YnTable = AllVar.SjkQz() + "CallalorHdfbSignPoint";
            // A stored code is reused only when ApCode is longer than 5 characters and not expired
            // for this activity and order.
            YnSql = "select count(*) from " + YnTable + " where Amid=" + AmId + " and len(ApCode)>5 and ApOrder=" + ApOrder + YnWherer;
            if (AldaRaData.CountCmd(YnSql) > 0)
            {
                YnSql = "select " + FieldName + " from " + YnTable + "  where Amid=" + AmId + " and ApOrder=" + ApOrder + YnWherer;
                QArgument = AldaRaData.GetFieldValue(YnSql, FieldName);
            }
            else
            {
                // New point codes use AmId and order in the scene text: activity 7 point 2 gives
                // "WxActivp7_2".
                Htld = "WxActivp" + AmId + "_" + ApOrder;
                QArgument = Gzpt.GetActiveQRcode(GzptType, Htld);
            }
            // The address query repeats the expiry filter, so the caption address is empty when no
            // unexpired row matches this point.
            YnSql = "select ApAddr from " + YnTable + "  where Amid=" + AmId + " and ApOrder=" + ApOrder + YnWherer;
            string ApAddr = AldaRaData.GetFieldValue(YnSql, "ApAddr");

            BeltedorPt += "<div align='center'>";
            if (QArgument.Substring(0, 5) == "Error")
            {
                BeltedorPt = QArgument;
            }
            else
            {
                BeltedorPt = " <img src='" + QArgument + "' width='200' height='200' />";
            }
            BeltedorPt += "<br><b>【定点签到二维码】" + ApAddr + "</b>";
            BeltedorPt += "</div>";
            return BeltedorPt;
        }

        /// <summary>
        /// Deletes one activity: its background and code image files, its rows in the child tables
        /// through DelWxActive, then the activity row. The result "1" or "0" is passed to
        /// AldaRaOver for the list's OnDelActive script.
        /// </summary>
        private void _DelActive(string AmId = "")
        {
            HdhAdminMain.AdminIsDemo();
            string SqlStr = "";
            //删除活动的时候同时 要删除海报图片
            SqlStr = "select AmBack,AmCode from   " + AllVar.SjkQz() + "CallalorHdfb where AmId=" + AmId;
            // A missing activity sends the query text to AldaRaOver.
            DataTable DT = AldaRaData.GetDataTable(SqlStr);
            if (DT.Rows.Count == 0)
            {
                AldaRaFun.AldaRaOver(SqlStr);
            }

            string imgUrl = DT.Rows[0]["AmBack"].ToString();
            string imgCode = DT.Rows[0]["AmCode"].ToString();
            // Stored image paths are relative, so they are joined to the application's base
            // directory. Each file is deleted only if the path is non-empty and the file exists.
            string URls = System.AppDomain.CurrentDomain.BaseDirectory;
            if (!string.IsNullOrEmpty(imgUrl) && File.Exists(URls + imgUrl))
            {
                File.Delete(URls + imgUrl);
            }
            if (!string.IsNullOrEmpty(imgCode) && File.Exists(URls + imgCode))
            {
                File.Delete(URls + imgCode);
            }
            //删除数据表
            DelWxActive(AmId);
            // The child rows are already deleted through DelWxActive, so the activity row is
            // removed last.
            SqlStr = "delete from " + AllVar.SjkQz() + "CallalorHdfb where AmId=" + AmId;
            int tkz = AldaRaData.ExecuteCmd(SqlStr);

            // ExecuteCmd's count decides the reply: at least one deleted row gives "1", which the
            // script treats as success.
            if (tkz >= 1)
            {
                AldaRaFun.AldaRaOver("1");
            }
            else
            {
                AldaRaFun.AldaRaOver("0");
            }
        }


        /// <summary>
        /// Renders the prize-setting form: a summary of the activity and one input row per prize
        /// level up to AmPrizes. The hidden fields send it back to the jsz action with
        /// BeltedorMk=sok, so _AddPrize saves it.
        /// </summary>
        public string _SetPrize(string AmId = "", string BeltedorHref = "")
        {
            string QArgument = "";
            string BeltedorPt = "";

            // The routing values are copied from the current request into hidden fields, so the
            // post returns to the same sub-page.
            string CallalorDalvobex = BeltedorFun.AldaRaRequest("CallalorDalvobex");
            string BeltedorLx = BeltedorFun.AldaRaRequest("BeltedorLx");
            string BeltedorFs = BeltedorFun.AldaRaRequest("BeltedorFs");

            QArgument = "select AmId,AmName,AmPrizes,AmStr,AmEnd,AmOutline,AmDemo,AmMost,AmSigns,AmOverman,AmOverYn,AmState,AmYn  from " + AllVar.SjkQz() + "CallalorHdfb where AmId=" + AmId;
            DataTable DT = AldaRaData.GetDataTable(QArgument);

            #region 第一部分 活动基本信息

            // The activity's prize count decides how many rows the form must offer; it also
            // becomes the hidden "peize" count that _AddPrize loops over.
            int APeizeLen = BeltedorFun.AldaRaGetNum(DT.Rows[0]["AmPrizes"].ToString()); //奖数
            #endregion

            #region 活动奖项信息
            // Stored prizes are listed in insertion order (arid ascending); _AddPrize inserts
            // levels 1 to N in order, so this matches level order for rows it saved.
            QArgument = "select ArLevel,ArName,ArCount,ArExplain,ArUnit,ArLevelName from " + AllVar.SjkQz() + "CallalorHdfbPrize where Amid=" + AmId + " order by  arid asc";
            DataTable DT2 = AldaRaData.GetDataTable(QArgument);

            BeltedorPt += @"
                    <table class=""lb"">
                        <tr>
                            <td style=""text-align:right;padding-right:5px;color: #a0a0a0;"">活动名称</td>
                            <td>" + DT.Rows[0]["AmName"] + @"</td>
                            <td style=""text-align:right;padding-right:5px;color: #a0a0a0;"">活动状态</td>
                            <td>" + Enum.GetName(typeof(BeltedorEnumMenu.BeltedorDrawState), BeltedorFun.AldaRaGetNum(DT.Rows[0]["AmState"].ToString())) + @" </td>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">是否启用</td>
                            <td style="" border-right:none !important;"">" + Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), BeltedorFun.AldaRaGetNum(DT.Rows[0]["AmYn"].ToString())) + @"</td>
                        </tr>
                        <tr>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">奖别等级数</td>
                            <td>" + DT.Rows[0]["AmPrizes"].ToString() + @"</td>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">签到次数</td>
                            <td>" + DT.Rows[0]["AmSigns"].ToString() + @"次</td>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">人数限制</td>
                            ";
            // A stored head count of "0" means unlimited, matching how SignDrawAok stores the
            // radio choice.
            if (DT.Rows[0]["AmMost"].ToString() == "0")
            {
                BeltedorPt += " <td style=\" border-right:none !important;\">不限制</td>";
            }
            else
            {
                BeltedorPt += " <td style=\" border-right:none !important;\"> " + DT.Rows[0]["AmMost"].ToString() + " 人</td>";
            }
            BeltedorPt += @"</tr>
                        <tr>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">是否允许超员</td>
                            <td>" + Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), BeltedorFun.AldaRaGetNum(DT.Rows[0]["AmOverman"].ToString())) + @"</td>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">允许超员抽奖</td>
                            <td>" + Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), BeltedorFun.AldaRaGetNum(DT.Rows[0]["AmOverYn"].ToString())) + @"</td>
                        </tr>
                        <tr>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">开始日期</td>
                            <td>" + DT.Rows[0]["AmStr"] + @"</td>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">结束日期</td>
                            <td>" + DT.Rows[0]["AmEnd"] + @"</td>
                        </tr>
                    </table>
            ";

            #region 第二部分 


            BeltedorPt += @"
                    <table class=""lb""><form action=""?"" method=""post"">
                        <tr class=""bjsls"">
                         <td width=""10%"">奖别</td>
                         <td width=""20%"">奖别名称</td>
                         <td width=""20%"">奖品名称</td>
                         <td width=""10%"">奖品数量</td>
                         <td width=""20%"">奖品说明</td>
                         <td width=""20%"">奖品单位</td>
                        </tr>
            ";
            // Existing prizes are rendered first, then blank rows fill up to AmPrizes. With
            // AmPrizes 5 and 3 stored levels, i ends at 4 and rows 4 and 5 are blank. With more
            // stored rows than AmPrizes, every stored row shows and no blank row is added.
            if (DT2 != null && DT2.Rows.Count > 0)
            {
                int i = 1;
                foreach (DataRow item in DT2.Rows)
                {
                    string strArLevel = "";
                    string strArLevelName = "";
                    string strArName = "";
                    string strArCount = "";
                    string strArExplain = "";
                    string strArUnit = "";

                    strArLevel = item["ArLevel"].ToString();
                    strArName = item["ArName"].ToString();
                    strArCount = item["ArCount"].ToString();
                    strArExplain = item["ArExplain"].ToString();
                    strArUnit = item["ArUnit"].ToString();
                    strArLevelName = item["ArLevelName"].ToString();
                    // An empty stored level name is shown as the level number with "等奖".
                    if (strArLevelName.Trim().Length == 0)
                    {
                        strArLevelName = strArLevel + " 等奖";
                    }
                    // Existing rows are named after their stored level, e.g. PeizeName_3.
                    // _AddPrize reads suffixes 1 to the hidden peize count, so a stored level
                    // above AmPrizes is shown but not read back, and its row is dropped by the
                    // delete-and-reinsert.
                    BeltedorPt += @"
                        <tr>
                         <td>
                         <input type=""text"" placeholder=""奖别"" id=""PeizeID_" + strArLevel + @""" name=""PeizeID_" + strArLevel + @""" value=""" + strArLevel + @" 等奖"" />
                         </td>
                         <td>
                         <input type=""text"" placeholder=""请输入奖别名称"" id=""ArLevelName_" + strArLevel + @""" name=""PeizeLevelName_" + strArLevel + @""" value=""" + strArLevelName + @""" />
                         </td>
                         <td>
                         <input type=""text"" placeholder=""奖品名称"" id=""PeizeName_" + strArLevel + @""" name=""PeizeName_" + strArLevel + @""" value=""" + strArName + @"""/> 
                         </td>
                         <td>
                         <input type=""number"" placeholder=""奖品数量"" id=""PeizeCount_" + strArLevel + @""" name=""PeizeCount_" + strArLevel + @""" value=""" + strArCount + @"""/>
                         </td>
                         <td>
                         <input type=""text"" placeholder=""奖品说明"" id=""PeizeConten_" + strArLevel + @""" name=""PeizeConten_" + strArLevel + @""" value=""" + strArExplain + @"""/>
                         </td>
                         <td>
                             <input type=""text"" placeholder=""奖品单位"" id=""PeizeUnit_" + strArLevel + @""" name=""PeizeUnit_" + strArLevel + @""" value=""" + strArUnit + @"""/>
                         </td>
                        </tr>
                        ";
                    // i counts the rows rendered so far, so the blank-row loop continues numbering
                    // after the stored ones.
                    i += 1;
                }
                // Blank rows take the next suffixes up to AmPrizes and carry only the default "n
                // 等奖" text in their level box.
                for (; i <= APeizeLen; i++)
                {


                    BeltedorPt += @"
                            <tr>
                                <td><input type=""text"" placeholder=""请输入奖项"" id=""PeizeID_" + i + @""" name=""PeizeID_" + i + @""" value=""" + i + @" 等奖"" /> </td>
                                <td><input type=""text"" placeholder=""奖别名称"" id=""ArLevelName_" + i + @""" name=""PeizeLevelName_" + i + @""" /> </td>
                                <td><input type=""text"" placeholder=""奖品名称"" id=""PeizeName_" + i + @""" name=""PeizeName_" + i + @""" /> </td>
                                <td><input type=""number"" placeholder=""奖品数量"" id=""PeizeCount_" + i + @""" name=""PeizeCount_" + i + @""" /> </td>
                                <td><input type=""text"" placeholder=""奖品说明"" id=""PeizeConten_" + i + @""" name=""PeizeConten_" + i + @""" /> </td>
                                <td><input type=""text"" placeholder=""奖品单位"" id=""PeizeUnit_" + i + @""" name=""PeizeUnit_" + i + @""" /> </td>
                            </tr>";
                }
            }
            else
            {
                // With no stored prizes, every level from 1 to AmPrizes gets a blank row; AmPrizes
                // 0 renders only the header and buttons.
                for (int i = 1; i <= APeizeLen; i++)
                {

                    BeltedorPt += @"
                        <tr>
                         <td>
                         <input type=""text"" placeholder=""请输入奖项"" id=""PeizeID_" + i + @""" name=""PeizeID_" + i + @""" value=""" + i + @" 等奖"" />
                         </td>
                         <td><input type=""text"" placeholder=""奖别名称"" id=""ArLevelName_" + i + @""" name=""PeizeLevelName_" + i + @""" /></td>
                         <td><input type=""text"" placeholder=""奖品名称"" id=""PeizeName_" + i + @""" name=""PeizeName_" + i + @""" /></td>
                         <td>
                         <input type=""number"" placeholder=""奖品数量"" id=""PeizeCount_" + i + @""" name=""PeizeCount_" + i + @""" />
                         </td>
                         <td>
                         <input type=""text"" placeholder=""奖品说明"" id=""PeizeConten_" + i + @""" name=""PeizeConten_" + i + @""" />
                         </td>
                         <td>
                         <input type=""text"" placeholder=""奖品单位"" id=""PeizeUnit_" + i + @""" name=""PeizeUnit_" + i + @""" /> 
                         </td>
                        </tr>
                        ";
                }
            }

            BeltedorPt += @"
                        <tr>
                         <td colspan=""2"">
                         <input type=""submit"" value=""保 存"" class=""antjk"" >
                         <input type=""button"" value=""返 回"" onclick=""OnReturn()"" class=""antjk"">
                         </td>
                         <td>
                         </td>
                         <td>
                         </td>
                         <td>
                         </td>
                        </tr>
                        ";
            #endregion
            // BeltedorMk=sok is what makes the jsz case call _AddPrize instead of rendering this
            // form again.
            BeltedorPt += HdhStruct.BtnSubHide("CallalorDalvobex", CallalorDalvobex);
            BeltedorPt += HdhStruct.BtnSubHide("BeltedorLx", BeltedorLx);
            BeltedorPt += HdhStruct.BtnSubHide("BeltedorFs", BeltedorFs);
            BeltedorPt += HdhStruct.BtnSubHide("BeltedorMk", "sok");
            BeltedorPt += HdhStruct.BtnSubHide("AmId", AmId);
            BeltedorPt += HdhStruct.BtnSubHide("peize", APeizeLen.ToString().Trim());
            BeltedorPt += "</form></table>";
            #endregion
            return BeltedorPt;
        }


        /// <summary>
        /// 处理添加/修改奖项
        /// </summary>
        private void _AddPrize()
        {
            // Saves the prize form: reads PeizeN rows named by suffix 1 to PeizeN, deletes all
            // prizes of the activity, then inserts the rows as one batch. The level saved is the
            // loop index, not the text in the PeizeID_ box.
            HdhAdminMain.AdminIsDemo();
            // PeizeN comes from the hidden "peize" field written by _SetPrize; a missing value
            // gives 0 and nothing is read.
            int PeizeN = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("peize"));  //单页显示奖数
            string strSQL = "";
            string AmId = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmId")).ToString();   //活动ID
            int RecordCount = 0;                                        //增加记录数
            string strPeizeID = "";                                     //奖项ID
            string PostPeizeName = "";                                  //奖项名称
            string PostPeizeCount = "";                                 //奖项数量
            string PostPeizeConten = "";                                //奖项备注
            string PostPeizeUnit = "";                                  //奖项单位
            string PostPeizeLevelName = "";                             //奖别名称
            List<WxActivePeize> ListPeize = new List<WxActivePeize>();  //声明奖项集

            #region 获取奖项信息

            // Row i reads the fields PeizeName_i, PeizeCount_i, PeizeConten_i, PeizeUnit_i and
            // PeizeLevelName_i; text values have quotes doubled and the count goes through
            // AldaRaGetNum.
            for (int i = 1; i <= PeizeN; i++)
            {
                strPeizeID = i.ToString();
                WxActivePeize Peize = new WxActivePeize();
                Peize.ArLevel = i;

                PostPeizeName = "PeizeName_" + strPeizeID;
                Peize.ArName = BeltedorFun.AldaRaRequest(PostPeizeName).Replace("'", "''");

                PostPeizeCount = "PeizeCount_" + strPeizeID;
                Peize.ArCount = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest(PostPeizeCount));

                PostPeizeConten = "PeizeConten_" + strPeizeID;
                Peize.ArExplain = BeltedorFun.AldaRaRequest(PostPeizeConten).Replace("'", "''");

                PostPeizeUnit = "PeizeUnit_" + strPeizeID;
                Peize.ArUnit = BeltedorFun.AldaRaRequest(PostPeizeUnit).Replace("'", "''");

                PostPeizeLevelName = "PeizeLevelName_" + strPeizeID;
                Peize.ArLevelName = BeltedorFun.AldaRaRequest(PostPeizeLevelName).Replace("'", "''");
                ListPeize.Add(Peize);
            }
            #endregion

            List<string> SqlList = new List<string>();

            try
            {
                // The delete runs on its own before the insert batch, so the old prizes are
                // already gone if the batch then fails.
                strSQL = "delete from  " + AllVar.SjkQz() + "CallalorHdfbPrize where Amid=" + AmId;
                AldaRaData.ExecuteCmd(strSQL);
                for (int i = 0; i < ListPeize.Count; i++)
                {
                    strSQL = "insert into " + AllVar.SjkQz() + "CallalorHdfbPrize(ArLevel,ArLevelName,ArName,ArCount,ArExplain,ArUnit,AmId) ";
                    strSQL += "values(" + ListPeize[i].ArLevel + ",'" + ListPeize[i].ArLevelName + "','" + ListPeize[i].ArName + "'," + ListPeize[i].ArCount + ",'" + ListPeize[i].ArExplain + "','" + ListPeize[i].ArUnit + "'," + AmId + ")";
                    SqlList.Add(strSQL);
                }
                // The batch count decides the outcome; the failure message appends the number of
                // queued inserts in 【】, which is 0 when no rows were read.
                RecordCount = AldaRaData.ExecuteMoreCmd(SqlList);
            }
            catch
            {
                BeltedorFun.FunHistoryBack("设置活动奖项失败。请重试-002");
            }
            // Success redirects back to the jsz page for the same activity, so the saved values
            // show in the form.
            if (RecordCount >= 1)
            {
                BeltedorFun.FunTsxx("设置活动奖项成功。", "?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=jsz&Amid=" + AmId);
            }
            else
            {
                BeltedorFun.FunHistoryBack("设置活动奖项失败。请重试-001【" + SqlList.Count.ToString() + "】");
            }
        }


        /// <summary>
        /// 签到设置
        /// </summary>
        /// <param name="Amid"></param>
        /// <param name="BeltedorHref"></param>
        /// <returns></returns>
        public string _SetPoint(string Amid = "", string BeltedorHref = "")
        {
            // Renders the fixed-point sign-in form: an activity summary and one row per point with
            // order, address, coordinates, range and a QR link. The hidden fields send it back to
            // the qdd action with BeltedorMk=sok, so _AddPoint saves it.
            string CallalorDalvobex = BeltedorFun.AldaRaRequest("CallalorDalvobex");
            string BeltedorLx = BeltedorFun.AldaRaRequest("BeltedorLx");
            string BeltedorFs = BeltedorFun.AldaRaRequest("BeltedorFs");
            string strSQL = "";
            string AmId = "";                                     //活动ID
            int AmSigns = 0;                                      //签到数

            strSQL = "select AmId,AmName,AmPrizes,AmStr,AmEnd,AmOutline,AmDemo,AmMost,AmSigns,AmOverman,AmOverYn,AmState,AmYn  from " + AllVar.SjkQz() + "CallalorHdfb where AmId=" + Amid;
            DataTable DT_Wx = AldaRaData.GetDataTable(strSQL);
            // AmId is replaced by the ID from the loaded row, and the point query and hidden field
            // below use that value.
            AmId = DT_Wx.Rows[0]["AmId"].ToString();
            AmSigns = BeltedorFun.AldaRaGetNum(DT_Wx.Rows[0]["AmSigns"].ToString()); //签到数
            string AmName = DT_Wx.Rows[0]["AmName"].ToString();
            string AmState = DT_Wx.Rows[0]["AmState"].ToString();
            string AmYn = DT_Wx.Rows[0]["AmYn"].ToString();
            string AmPrizes = DT_Wx.Rows[0]["AmPrizes"].ToString();
            string AmMost = DT_Wx.Rows[0]["AmMost"].ToString();
            string AmOverman = DT_Wx.Rows[0]["AmOverman"].ToString();
            string AmOverYn = DT_Wx.Rows[0]["AmOverYn"].ToString();
            string AmStr = DT_Wx.Rows[0]["AmStr"].ToString();
            string AmEnd = DT_Wx.Rows[0]["AmEnd"].ToString();
            // Points are listed in insertion order (ApId ascending); _AddPoint inserts them from
            // row 1 upward, so this keeps the order they were entered.
            strSQL = "select ApOrder,ApAddr,ApPoint,ApLimit from " + AllVar.SjkQz() + "CallalorHdfbSignPoint where Amid=" + AmId + " order by ApId asc";
            DataTable DT_Point = AldaRaData.GetDataTable(strSQL);


            string BeltedorPt = "";
            BeltedorPt += @"
             <div class=""fdk"" id=""fdk""><div id=""lrk"" class=""lrk""></div></div>
            ";
            BeltedorPt += @"
                    <form enctype='multipart/form-data' action='?' method='post' onsubmit='return BaseCheck()'>
                    <table class='lb'>
                        <tr>
                            <td style=""text-align:right;padding-right:5px;color: #a0a0a0;"">活动名称</td>
                            <td>" + AmName + @"</td>
                            <td style=""text-align:right;padding-right:5px;color: #a0a0a0;"">活动状态</td>
                            <td>" + Enum.GetName(typeof(BeltedorEnumMenu.BeltedorDrawState), BeltedorFun.AldaRaGetNum(AmState)) + @"</td>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">是否启用</td>
                            <td style="" border-right:none !important;"">" + Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), BeltedorFun.AldaRaGetNum(AmYn)) + @"</td>
                        </tr>
                        <tr>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">奖别等级数</td>
                            <td>" + AmPrizes + @" </td>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">签到次数</td>
                            <td>" + AmSigns.ToString() + @" 次</td>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">人数限制</td>
";
            // A head count of "0" is shown as unlimited, matching the other summary pages.
            if (AmMost == "0")
            {
                BeltedorPt += "<td style=' border-right:none !important;'>不限制</td>";
            }
            else
            {
                BeltedorPt += "<td style' border-right:none !important;'> " + AmMost + " 人</td>";
            }
            BeltedorPt += @"</tr>
                        <tr>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">是否允许超员</td>
                            <td>" + Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), BeltedorFun.AldaRaGetNum(AmOverman)) + @"</td>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">允许超员抽奖</td>
                            <td>" + Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), BeltedorFun.AldaRaGetNum(AmOverYn)) + @"</td>
                        </tr>
                        <tr>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">开始日期</td>
                            <td>" + AmStr + @"</td>
                            <td style=""text-align:right;padding-right:5px; color: #a0a0a0;"">结束日期</td>
                            <td>" + AmEnd + @"</td>
                        </tr>
                    </table>
                    ";

            BeltedorPt += @"
                    <table class=""lb""><form action=""?"" method=""post"">
                        <tr class=""bjsls"">
                         <td width=""20%"" align='center'>签到顺序</td>
                         <td width=""20%"" align='center'>签到地点</td>
                         <td width=""20%"" align='center'>签到坐标</td>
                         <td width=""20%"" align='center'>限制签名范围(米)</td>
                         <td width=""20%"" align='center'>签到二维码</td>
                        </tr>
            ";
            // Stored points are rendered with their ApOrder as field suffix; only when none exist
            // are AmSigns blank rows rendered, numbered 1 to AmSigns with range 0.
            if (DT_Point != null && DT_Point.Rows.Count >= 1)
            {
                foreach (DataRow item in DT_Point.Rows)
                {
                    string strApOrder = item["ApOrder"].ToString();
                    string strApAddr = item["ApAddr"].ToString();
                    string strApPoint = item["ApPoint"].ToString();
                    string strApLimit = item["ApLimit"].ToString();
                    // Each stored row offers a QR link that opens OnSignCode's modal iframe with
                    // action 3 and this point's order; blank rows have no link until the points
                    // are saved.
                    BeltedorPt += @"
                        <tr>
                         <td width=""20%"" align='center'><input type=""number"" placeholder=""签到顺序"" id=""SignsOrd_" + strApOrder + @""" name=""SignsOrd_" + strApOrder + @""" value=""" + strApOrder + @""" /></td>
                         <td width=""20%"" align='center'><input type=""text"" placeholder=""签到地点"" id=""ApAddr_" + strApOrder + @""" name=""ApAddr_" + strApOrder + @""" value=""" + strApAddr + @""" /></td>
                         <td width=""20%"" align='center'>
                          <input type=""text"" placeholder=""签到坐标"" id=""ApPoint_" + strApOrder + @""" name=""ApPoint_" + strApOrder + @""" value=""" + strApPoint + @""" />
                          <span onclick=""DrvBeltedorFunOpen(" + strApOrder + @")"" class='antjk'> 选坐标 </span>
                                <div id=""DrvBeltedorIframe_" + strApOrder + @""" class=""DrvBeltedorIframe"">
                                    <iframe id=""DrvBeltedorGetIframe_" + strApOrder + @""" name=""DrvBeltedorGetIframe_" + strApOrder + @""" width=""90%"" height=""450"" src=""QqMapSearch.aspx"" frameborder=""0"" scrolling=""no""></iframe><br />
                                    <input type=""button"" value=""选定此坐标"" onclick=""DrvBeltedorGetContent(" + strApOrder + @")"">
                                    <input type=""button"" value=""放弃关闭"" onclick=""DrvBeltedorCloContent(" + strApOrder + @")"">
                                </div>
                         </td>
                         <td width=""20%"" align='center'>
                         <input type=""number"" placeholder=""限制签名范围"" id=""SignsLimit_" + strApOrder + @""" name=""SignsLimit_" + strApOrder + @""" value=""" + strApLimit + @""" />
                         </td>
                         <td width=""20%"" align='center'><a onclick=""OnSignCode('" + AmId + @"', '" + strApOrder + @"', '" + strApAddr + @"')"" class='anoneblue'>生成二维码</a></td>
                        </tr>
                     ";
                }
            }
            else
            {
                // A changed fixed-point count makes SignDrawAok delete the stored points, so this
                // branch then offers rows for the new count.
                for (int i = 1; i <= AmSigns; i++)
                {

                    BeltedorPt += @"
                        <tr>
                         <td width=""20%"" align='center'><input type=""number"" placeholder=""签到顺序"" id=""SignsOrd_" + i + @""" name=""SignsOrd_" + i + @""" value=""" + i + @""" /></td>
                         <td width=""20%"" align='center'><input type=""text"" placeholder=""签到地点"" id=""ApAddr_" + i + @""" name=""ApAddr_" + i + @""" /></td>
                         <td width=""20%"" align='center'>
                                    <input type=""text"" placeholder=""签到坐标"" id=""ApPoint_" + i + @""" name=""ApPoint_" + i + @""" />
                                    <span onclick=""DrvBeltedorFunOpen(" + i + @")""  class=""anblue""> 选坐标 </span>
                                <div id=""DrvBeltedorIframe_" + i + @""" class=""DrvBeltedorIframe"">
                                    <iframe id=""DrvBeltedorGetIframe_" + i + @""" name=""DrvBeltedorGetIframe_" + i + @""" width=""90%"" height=""450"" src=""QqMapSearch.aspx"" frameborder=""0"" scrolling=""no""></iframe><br />
                                    <input type=""button"" value=""选定此坐标"" class=""anblue"" onclick=""DrvBeltedorGetContent(" + i + @")"">
                                    <input type=""button"" value=""放弃关闭"" class=""anblue"" onclick=""DrvBeltedorCloContent(" + i + @")"">
                                </div>
                         </td>
                         <td width=""20%"" align='center'><input type=""number"" placeholder=""限制签名范围"" id=""SignsLimit_" + i + @""" name=""SignsLimit_" + i + @""" value=""0"" /></td>
                         <td width=""20%"" align='center'></td>
                        </tr>
                     ";
                }
            }

            // The hidden AmSigns tells _AddPoint how many numbered rows to read, so it must match
            // the suffixes rendered above.
            BeltedorPt += HdhStruct.BtnSubHide("CallalorDalvobex", CallalorDalvobex);
            BeltedorPt += HdhStruct.BtnSubHide("BeltedorLx", BeltedorLx);
            BeltedorPt += HdhStruct.BtnSubHide("BeltedorFs", BeltedorFs);
            BeltedorPt += HdhStruct.BtnSubHide("BeltedorMk", "sok");
            BeltedorPt += HdhStruct.BtnSubHide("AmId", AmId);
            BeltedorPt += HdhStruct.BtnSubHide("AmSigns", AmSigns.ToString().Trim());

            BeltedorPt += @"</table>
            <div align='center' style='display:block;float:left;width:100%;'>
            <input type=""submit"" value=""保 存"" class=""xan_red"">
            <input type=""button"" value=""返 回"" onclick=""OnReturn()"" class=""xan"">
            <span style=""width:90%;float:left;text-align:left;font-size:12px;color: red;margin-top:10px;""> 温馨提示：经纬度值（坐标值）只支持腾讯地图，如需计算距离，公众号应该开启“允许使用位置”功能。 </span>
            </div>
            </form>
            ";
            // DrvBeltedorFunOpen(n) shows the map overlay for row n. DrvBeltedorGetContent(n)
            // copies poi_cur and addr_cur from the map iframe's document into that row's
            // coordinate and address inputs, using document.frames where document.all exists.
            // OnSignCode opens the point QR modal.
            BeltedorPt += @"
<style type=""text/css"">
    html {
        width: 100% !important;
        max-height: 100% !important;
        height: 100% !important;
    }
    .DrvBeltedorIframe {
        position: fixed;
        top: 0px !important;
        left: 0px;
        width: 100% !important;
        height: 100% !important;
        display: none;
        background: rgba(255,255,255,0.8);
        color:#fff;
        text-align: center !important;
        z-index: 999;
    }
</style>

<script>
    //打开QQ地图控件
    function DrvBeltedorFunOpen(id) { 
        //alert(""DrvBeltedorIframe_""+id);
        $(""#DrvBeltedorIframe_""+id).show();
        //document.getElementById(""DrvBeltedorIframe""+id).style.display = ""block""; 
    }
    //获取QQ地图坐标数据
    //选定此坐标
    function DrvBeltedorGetContent(id) {
        var DrvBeltedorObj;
        if (document.all) {
            DrvBeltedorObj = document.frames[""DrvBeltedorGetIframe_""+id].document;
        } else {
            DrvBeltedorObj = document.getElementById(""DrvBeltedorGetIframe_""+id).contentDocument;
        }
        //alert(DrvBeltedorObj.getElementById(""addr_cur"").value);
        document.getElementById(""ApPoint_""+id).value = DrvBeltedorObj.getElementById(""poi_cur"").value;
        document.getElementById(""ApAddr_""+id).value = DrvBeltedorObj.getElementById(""addr_cur"").value;
        document.getElementById(""DrvBeltedorIframe_""+id).style.display = ""none"";
    }
    function DrvBeltedorCloContent(id) {
        var DrvBeltedorObj;
        if (document.all) {
            DrvBeltedorObj = document.frames[""DrvBeltedorGetIframe_""+id].document;
        } else {
            DrvBeltedorObj = document.getElementById(""DrvBeltedorGetIframe_""+id).contentDocument;
        }
        document.getElementById(""DrvBeltedorIframe_""+id).style.display = ""none"";
    }

    //查看计划详细信息
    function OnSignCode(AmId, ApOrder,ApName) {
        var strHtml = """";
        strHtml += ""<div id=\""myModal\"" class=\""reveal-modal\"">"";
        strHtml += ""<div class=\""dlgtitleDiv\"">"";
        strHtml += ""<span class=\""s1\"">"" + ApName + ""</span>"";
        strHtml += ""<span class=\""s2\"" onclick=\""BeltedorOpenDiv('fdk')\"">×</span>"";
        strHtml += ""</div>"";
        strHtml += ""<div class=\""teacherList\"">"";
        strHtml += ""<iframe class=\""studentListFram\"" src=\""Hdhadmin.aspx?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=3&AmId="" + AmId + ""&ApOrder="" + ApOrder + ""\""></iframe>"";
        strHtml += ""</div>"";
        strHtml += ""</div>"";
        $(""#lrk"").html(strHtml);
        BeltedorOpenDiv('fdk');
        window.scrollTo(0, 0);
        $(""#lrk"").css('width', '750');
        $(""#lrk"").css('height', '400');
    }
    //返回
    function OnReturn()
    {
        history.back(-1);
    }
</script>
            ";
            return BeltedorPt;
        }

        /// <summary>
        /// 添加修改定点签到
        /// </summary>
        private void _AddPoint()
        {
            // Saves the fixed-point form: deletes all points of the activity, then inserts one row
            // per suffix 1 to AmSigns as a batch.
            HdhAdminMain.AdminIsDemo();
            int RecordCount = 0;                                         //增加记录数
            int AmSigns = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("AmSigns"));//签到数
            string AmId = BeltedorFun.AldaRaRequest("AmId");                     //活动ID

            string strSQL = "";
            string strSignsOrd = "";                              //签到顺序
            string strApAddr = "";                                //签到地点
            string strApPoint = "";                               //签到坐标
            string strSignsLimit = "";                            //签到范围
            string str = "";                                      //签到ID
            List<string> SqlList = new List<string>();
            // An empty AmId sends a session-expired message with the login page; otherwise it is
            // reduced to an integer for the SQL.
            if (string.IsNullOrEmpty(AmId))
            {
                BeltedorFun.FunTsxx("会话已过期，请重新登录。", "login.aspx");
            }
            AmId = BeltedorFun.AldaRaGetNum(AmId).ToString();
            try
            {
                // As with prizes, the delete runs before the batch, so a failed batch leaves the
                // activity without points.
                strSQL = "delete from  " + AllVar.SjkQz() + "CallalorHdfbSignPoint where Amid=" + AmId;
                AldaRaData.ExecuteCmd(strSQL);
                /*开始写入数据*/
                for (int i = 1; i <= AmSigns; i++)
                {
                    str = i.ToString();
                    // The stored order is the number the admin typed, not the loop index. If row 2
                    // is given order 5, its fields are read from suffix 2 but it is saved with
                    // ApOrder 5.
                    strSignsOrd = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("SignsOrd_" + str)).ToString();
                    strApAddr = BeltedorFun.AldaRaRequest("ApAddr_" + str).Replace("'", "''");
                    strApPoint = BeltedorFun.AldaRaRequest("ApPoint_" + str).Replace("'", "''");
                    strSignsLimit = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("SignsLimit_" + str)).ToString();

                    strSQL = " insert into " + AllVar.SjkQz() + "CallalorHdfbSignPoint(ApOrder,ApAddr,ApPoint,ApLimit,AmId)";
                    strSQL += " values(" + strSignsOrd + ",'" + strApAddr + "','" + strApPoint + "'," + strSignsLimit + "," + AmId + ")";
                    SqlList.Add(strSQL);
                }
                // The batch count decides the outcome; success redirects back to the qdd page for
                // the same activity.
                RecordCount = AldaRaData.ExecuteMoreCmd(SqlList);
            }
            catch
            {
                BeltedorFun.FunHistoryBack("签到设置失败，请重试。");
            }
            if (RecordCount >= 1)
            {
                BeltedorFun.FunTsxx("签到设置成功。", "?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=qdd&Amid=" + AmId);
            }
            else
            {
                BeltedorFun.FunHistoryBack("签到设置失败，请重试。");
            }
        }

        /*************************项目抽奖***********************************/
        /// <summary>
        /// 设置开始抽奖 
        /// </summary>
        /// <param name="amid"></param>
        private void _StratActive(string AmId, string BeltedorHref)
        {
            // Moves the activity to state 3. The list offers this only for state 2 and shows no
            // start link for state 3.
            HdhAdminMain.AdminIsDemo();
            string sqlstr = "";
            // AmId reaches this method already reduced to an integer by the str case in
            // SignDrawList.
            sqlstr = "update " + AllVar.SjkQz() + "CallalorHdfb set AmState=3  where AmId=" + AmId;
            try
            {
                AldaRaData.ExecuteCmd(sqlstr);
            }
            catch
            {
                BeltedorFun.FunHistoryBack("参数错误！");
            }
            BeltedorFun.FunTsxx("活动正式开始", BeltedorHref);
        }

        /// <summary>
        /// Sets the enabled flag from the request for the activity given by the action 4 link, then
        /// reports and redirects to the list URL rebuilt from the request's CallalorDalvobex and
        /// BeltedorLx.
        /// </summary>
        private void _BeltedorActiveYn(string Amid = "")
        {
            HdhAdminMain.AdminIsDemo();
            // The new state is parsed to a number; the list links send 1 to enable and 2 to
            // disable.
            string YnVal = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("amYn")).ToString();
            string SqlStr = "";
            List<string> SqlList = new List<string>();
            SqlStr = "update " + AllVar.SjkQz() + "CallalorHdfb set AmYn =" + YnVal + " where AmId=" + Amid;
            SqlList.Add(SqlStr);
            string CallalorDalvobex = BeltedorFun.AldaRaRequest("CallalorDalvobex");
            string BeltedorLx = BeltedorFun.AldaRaRequest("BeltedorLx");
            string BeltedorHref = "?CallalorDalvobex=" + CallalorDalvobex + "&BeltedorLx=" + BeltedorLx;
            try
            {
                AldaRaData.ExecuteMoreCmd(SqlList);
            }
            catch
            {
                BeltedorFun.FunTsxx("修改异常！", BeltedorHref);
            }
            BeltedorFun.FunTsxx("修改成功！", BeltedorHref);
        }

        //参与人员列表
        private string _SignActives(string Amid = "", string strPrize = "", string strState = "", string FindName = "", string AcMoney = "")
        {
            // Renders one page of the participants of an activity. Each row shows the sign-up
            // fields chosen for the activity, the sign-in and sign-out times, the fixed-point
            // sign-ins, the prize and a delete link.
            string BeltedorPt = "";

            // BeltedorPt first serves as the SQL text and is reassigned for each query, while the
            // page is built in SB_Pt.
            string Hbid = Amid;
            BeltedorWhdMain ButtonOut = new BeltedorWhdMain();
            BeltedorPt = "select * from " + AllVar.SjkQz() + "CallalorHdfbSign where Amid=" + Hbid;

            string AsId = "";
            string WechatId = "";
            string AsName = "";
            string AsHead = "";
            string AsMobile = "";
            string AsPrize = "";
            string AsGetTime = "";
            string AsAccTime = "";
            string AsOverYn = "";
            string AsSignOver = "";
            string AmSignTime = "";
            string AmSignIn = "";
            string AmSignInLoc = "";
            string AmSignOut = "";
            string AmSignOutLoc = "";
            string AmSignLoc = "";
            string OrderId = "";
            string AmGiftTime = "";
            string AmGiftLoc = "";
            string BeltedorHref = "?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=kry&Amid=" + Amid;


            BeltedorWhdBasic ActiveBase = new BeltedorWhdBasic();
            // The activity settings are read from ActiveBase.FHdfb after SetActiveValue(Amid); the
            // fixed-point count, lottery and sign switches decide which columns and lines appear.
            ActiveBase.SetActiveValue(Amid);
            int AmSigns = BeltedorFun.AldaRaGetNum(ActiveBase.FHdfb.AmSigns);
            int AmIsLottery = BeltedorFun.AldaRaGetNum(ActiveBase.FHdfb.AmIsLottery);
            int AmIsSignIn = BeltedorFun.AldaRaGetNum(ActiveBase.FHdfb.AmIsSignIn);
            int AmIsSignOut = BeltedorFun.AldaRaGetNum(ActiveBase.FHdfb.AmIsSignOut);
            string GetSignPoint = "";

            // Points are packed into one string of the form "1#Gate#x,y|2#Hall#x,y", holding
            // order, address and coordinates. Each participant row splits it again.
            BeltedorPt = "select ApOrder,ApAddr,ApPoint from " + AllVar.SjkQz() + "CallalorHdfbSignPoint where Amid=" + Hbid;
            if (AmSigns > 0)
            {
                using (DataTable dtable = AldaRaData.GetDataTable(BeltedorPt))
                {
                    foreach (DataRow item in dtable.Rows)
                    {
                        GetSignPoint += "|" + BeltedorFun.AldaRaObjectToString(item["ApOrder"]) + "#" + BeltedorFun.AldaRaObjectToString(item["ApAddr"]) + "#" + BeltedorFun.AldaRaObjectToString(item["ApPoint"]);
                    }
                }

                // The loop prefixes every point with "|", so the first character is removed to
                // leave pipes only between points.
                if (GetSignPoint.Length > 0 && GetSignPoint.Substring(0, 1) == "|")
                {
                    GetSignPoint = GetSignPoint.Remove(0, 1);
                }
            }

            string wherestr = "  where Amid=" + Hbid + " and AsId>0 ";
            int PageNow = 1;                                                //当前页数
            int PageCount = 1;                                              //总页数
            int RecordCount = 1;                                            //总记录数
            int PageSize = 20;                                              //单页记录数
            PageNow = BeltedorFun.AldaRaGetNum(BeltedorFun.AldaRaRequest("PageNow"));
            if (PageNow == 0) { PageNow = 1; }

            BeltedorPt = "select count(*) from " + AllVar.SjkQz() + "CallalorHdfbSign" + wherestr;
            RecordCount = AldaRaData.CountCmd(BeltedorPt);

            // Same page maths as the activity list: e.g. 21 participants at 20 per page give 2
            // pages, and 0 participants still give page 1.
            PageCount = (RecordCount - 1) / PageSize + 1;

            if (PageNow > PageCount)
            {
                PageNow = PageCount;
            }
            // Page 1 takes the top 20; later pages exclude the AsId values of earlier pages with
            // NOT IN, and both queries order by AsId descending.
            if (PageNow < 2)
            {
                BeltedorPt = "select top " + PageSize + " * from " + AllVar.SjkQz() + "CallalorHdfbSign" + wherestr;
            }
            else
            {
                BeltedorPt = "select top " + PageSize + " * from " + AllVar.SjkQz() + "CallalorHdfbSign" + wherestr;
                BeltedorPt += " and AsId not in (select top " + ((PageNow - 1) * PageSize) + " AsId from " + AllVar.SjkQz() + "CallalorHdfbSign " + wherestr + " order by AsId desc)";
            }
            BeltedorPt += " order by AsId desc";
            StringBuilder SB_Pt = new StringBuilder();
            // BeltedorWebTop and BeltedorWebFot from BeltedorWhdMain wrap the table instead of the
            // HdhStruct frame used elsewhere.
            SB_Pt.Append(ButtonOut.BeltedorWebTop("", "", ""));

            SB_Pt.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing=\"0\" class=\"lb\">");
            SB_Pt.Append("<tr class=\"bjsls\"><td width=\"10\"></td>");
            SB_Pt.Append("<td width=20%>用户信息</td>");
            SB_Pt.Append("<td width=20%>报名信息</td>");
            SB_Pt.Append("<td width=20%>签到信息</td>");
            // The lottery column is added only when the activity has the lottery on, and the row
            // body uses the same test, so the cells stay aligned.
            if (AmIsLottery == 1)
            {
                SB_Pt.Append("<td width=20%>抽奖信息</td>");
            }
            SB_Pt.Append("<td>功能操作</td>");
            SB_Pt.Append("<td width=\"10\"></td></tr>");
            using (DataTable DT = AldaRaData.GetDataTable(BeltedorPt))
            {
                foreach (DataRow DR in DT.Rows)
                {

                    AsId = DR["AsId"].ToString();
                    WechatId = DR["WechatId"].ToString();
                    AsName = DR["AsName"].ToString();
                    AsHead = DR["AsHead"].ToString();
                    // An avatar value shorter than 5 characters counts as missing; otherwise it is
                    // HTML-encoded into an img tag.
                    if (AsHead.Trim().Length < 5)
                    {
                        AsHead = "";
                    }
                    else
                    {
                        AsHead = "<img src='" + HttpUtility.HtmlEncode(AsHead) + "' style='max-width:100px;max-height:100px;margin:auto;'>";
                    }
                    AsMobile = DR["AsMobile"].ToString();
                    AsPrize = DR["AsPrize"].ToString();
                    // A prize level below 1 shows "待抽奖"; any other level shows as "n 等奖".
                    if (BeltedorFun.AldaRaGetNum(AsPrize) < 1)
                    {
                        AsPrize = "待抽奖";
                    }
                    else
                    {
                        AsPrize = AsPrize + " 等奖";
                    }
                    AsGetTime = DR["AsGetTime"].ToString();
                    AsAccTime = DR["AsAccTime"].ToString();
                    AsOverYn = DR["AsOverYn"].ToString();
                    AsSignOver = DR["AsSignOver"].ToString();
                    AmSignTime = DR["AmSignTime"].ToString();
                    AmSignIn = DR["AmSignIn"].ToString();
                    // Sign-in and sign-out texts shorter than 5 characters count as not yet done;
                    // a real timestamp is always longer.
                    if (AmSignIn.Trim().Length < 5)
                    {
                        AmSignIn = "签到：未签到";
                    }
                    else
                    {
                        AmSignIn = "签到：" + AmSignIn;
                    }

                    AmSignInLoc = DR["AmSignInLoc"].ToString();

                    AmSignOut = DR["AmSignOut"].ToString();
                    if (AmSignOut.Trim().Length < 5)
                    {
                        AmSignOut = "签退：未签退";
                    }
                    else
                    {
                        AmSignOut = "签退：" + AmSignOut;
                    }
                    AmSignOutLoc = DR["AmSignOutLoc"].ToString();
                    AmSignLoc = DR["AmSignLoc"].ToString();
                    OrderId = DR["OrderId"].ToString();
                    AmGiftTime = DR["AmGiftTime"].ToString();
                    AmGiftLoc = DR["AmGiftLoc"].ToString();
                    SB_Pt.Append("<tr><td width=\"10\"></td>");
                    SB_Pt.Append("<td>");
                    SB_Pt.Append("姓名：" + HttpUtility.HtmlEncode(AsName) + "<br>");
                    // The activity's field list "|2|5|" loses its first and last character to
                    // become "2|5". Each number is mapped to a label through
                    // BeltedorActiveFileName and to a participant column through
                    // BeltedorActiveFileValue, so every value of that second enum must name a
                    // column in CallalorHdfbSign.
                    string BeltedorFields = ActiveBase.FHdfb.AmSignField;
                    if (BeltedorFields.Trim().Length > 0)
                    {
                        BeltedorFields = BeltedorFields.Remove(0, 1);
                        BeltedorFields = BeltedorFields.Remove(BeltedorFields.Length - 1, 1);
                        string[] GetFields = BeltedorFields.Split('|');
                        for (int i = 0; i < GetFields.Length; i++)
                        {
                            int FieldVal = BeltedorFun.AldaRaGetNum(GetFields[i]);
                            SB_Pt.Append(Enum.GetName(typeof(BeltedorEnumField.BeltedorActiveFileName), FieldVal) + "：" + HttpUtility.HtmlEncode(DR[Enum.GetName(typeof(BeltedorEnumField.BeltedorActiveFileValue), FieldVal)].ToString()) + "<br>");
                        }
                    }
                    SB_Pt.Append("</td>");

                    SB_Pt.Append("<td>");
                    SB_Pt.Append("报名日期：" + AmSignTime + "<br>");
                    SB_Pt.Append(AsHead + "<br>");
                    SB_Pt.Append("</td>");

                    SB_Pt.Append("<td>");
                    // The default sign-in heading appears when either step is switched on, and
                    // each time line only when its own step is on.
                    if (AmIsSignIn == 1 || AmIsSignOut == 1)
                    {
                        SB_Pt.Append("<b>活动默认签到签退信息如下：</b><br>");
                    }
                    if (AmIsSignIn == 1)
                    {
                        SB_Pt.Append(AmSignIn + "<br>");
                    }
                    if (AmIsSignOut == 1)
                    {
                        SB_Pt.Append(AmSignOut + "<br>");
                    }
                    SB_Pt.Append("<br><b>定点签到信息如下：</b>");
                    // Fixed-point lines need at least one point and a packed string longer than 4
                    // characters; each point then gets its order, address and sign-in status.
                    if (AmSigns > 0 && GetSignPoint.Trim().Length > 4)
                    {
                        for (int i = 0; i < GetSignPoint.Split('|').Length; i++)
                        {
                            SB_Pt.Append("<br><b>第【" + GetSignPoint.Split('|')[i].Split('#')[0] + "】定点签到地址：</b>");
                            SB_Pt.Append("<br>&nbsp;&nbsp;<b>地址：</b>" + GetSignPoint.Split('|')[i].Split('#')[1]);
                            // The ApId filter is given the point's ApOrder value, so sign records
                            // are matched by order number; the count decides between the record's
                            // details and "未签到".
                            BeltedorPt = "select count(*) from " + AllVar.SjkQz() + "CallalorHdfbSignExplain  where Amid=" + Hbid + " and AsId=" + AsId + " and ApId=" + GetSignPoint.Split('|')[i].Split('#')[0];
                            SB_Pt.Append("<br>&nbsp;&nbsp;<b>签到：</b>");
                            if (AldaRaData.CountCmd(BeltedorPt) > 0)
                            {
                                BeltedorPt = "select * from " + AllVar.SjkQz() + "CallalorHdfbSignExplain  where Amid=" + Hbid + " and AsId=" + AsId + " and ApId=" + GetSignPoint.Split('|')[i].Split('#')[0];
                                using (DataTable dttt = AldaRaData.GetDataTable(BeltedorPt))
                                {
                                    if (dttt.Rows.Count > 0)
                                    {
                                        string ApSignPoint = BeltedorFun.AldaRaObjectToString(dttt.Rows[0]["ApSignPoint"]);
                                        string AsDistance = BeltedorFun.AldaRaObjectToString(dttt.Rows[0]["AsDistance"]);
                                        string AsTime = BeltedorFun.AldaRaObjectToString(dttt.Rows[0]["AsTime"]);
                                        SB_Pt.Append(AsTime);
                                        // A distance of 0 shows nothing. 1000 metres or more is
                                        // shown in kilometres, e.g. 1500 gives 1.5公里, while 800
                                        // stays 800米.
                                        if (BeltedorFun.FunGetFloat(AsDistance) > 0)
                                        {
                                            SB_Pt.Append("<br>&nbsp;&nbsp;<b>签到距离：</b>");
                                            if (BeltedorFun.FunGetFloat(AsDistance) >= 1000)
                                            {
                                                SB_Pt.Append((BeltedorFun.FunGetFloat(AsDistance) / 1000).ToString() + "公里 ");
                                            }
                                            else
                                            {
                                                SB_Pt.Append(BeltedorFun.FunGetFloat(AsDistance).ToString() + "米");
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                SB_Pt.Append("未签到");
                            }
                        }
                    }


                    SB_Pt.Append("</td>");
                    if (AmIsLottery == 1)
                    {
                        SB_Pt.Append("<td>");
                        SB_Pt.Append("抽奖：" + AsPrize + "<br>");
                        SB_Pt.Append("</td>");
                    }

                    SB_Pt.Append("<td>");
                    // The delete link goes back to the kry action with Cylx=sc and ScId, and
                    // SignDrawList deletes that sign-up row before rendering this list again.
                    SB_Pt.Append("<a href='" + BeltedorHref + "&&Cylx=sc&ScId=" + AsId + "' onclick=\"checkclick('确定删除当前参与人员?');\">删除</a>");
                    SB_Pt.Append("</td>");
                    SB_Pt.Append("<td width=\"10\"></td></tr>");
                }
            }
            SB_Pt.Append("</table>");
            // The pager links reuse the kry URL for this activity, so page changes stay on the
            // same participant list.
            SB_Pt.Append(BeltedorGetFun.FunGetPage(RecordCount, PageSize, PageNow, BeltedorHref));

            SB_Pt.Append(ButtonOut.BeltedorWebFot());
            return SB_Pt.ToString();

        }

        /// <summary>
        /// Holds one prize row read from the posted form, so _AddPrize can read all rows before
        /// building its delete and insert statements.
        /// </summary>
        private class WxActivePeize
        {
            /// <summary>
            /// The level is set from the loop index in _AddPrize, not from the posted level text.
            /// </summary>
            public int ArLevel { get; set; }

            public string ArName { get; set; }

            public int ArCount { get; set; }

            public string ArExplain { get; set; }

            public string ArUnit { get; set; }

            public string ArLevelName { get; set; }
        }
        #endregion
    }
}
