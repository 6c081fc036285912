/*
 * Builds one admin page as a single HTML string in HdhListStr: a header with action buttons, a
 * search box, a row of category filter buttons read from the database, and then one content view
 * picked by the CallalorKenbest request value. Page_Load runs in a fixed order: admin checks and
 * settings, request values, a rebuild of the session link base AdminHref, the header and category
 * row, and finally the view. Every button link starts from the current AdminHref, so the point at
 * which AdminHref is changed decides which query parameters each link carries.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using AldaRa.AppCode;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.HdhContent;
using TalraRa;
using FennoNor;
using AldaRaSub;

namespace AldaRa.Admin
{
    public class anli : System.Web.UI.Page
    {
        /// <summary>
        /// ASP.NET creates a new Page instance for each request, so these fields hold values for
        /// the current request only.
        /// </summary>
        private string CallalorYn = string.Empty;
        public String HdhListStr = "";
        private string CallalorAllCs;
        private string CallalorKenbest;
        private string HdhKey = "";
        private string Ymc;
        private string Sql;
        private string Bmh;
        private string CallalorShr;
        /// <summary>
        /// DtempOne and DtempTwo hold the id and the name of the category row currently being
        /// drawn.
        /// </summary>
        private string DtempOne;
        private string DtempTwo;

        protected void Page_Load(object sender, EventArgs e)
        {

            hdhNews CallalorNews = new hdhNews();
            // Opens the run that EndRunValue closes as the last step of Page_Load.
            HdhGetSub.SubRunValue();
            new HdhAdminPub();
            GetGlyInfo CallalorObjGly = new GetGlyInfo(); GetBeltedor CallalorObjHdh = new GetBeltedor();
            // These calls run before the category-management button condition reads
            // _boolDonforhdhzlmgl from the same object.
            CallalorObjHdh.AdminIsOk(); CallalorObjHdh.SetValue("y"); CallalorObjHdh.SetBoolWebSiteFunction();
            CallalorObjGly.SetValue("");
            // CallalorTemp is compared below, where a value under 1 shows the category-management
            // button whatever the site flag says.
            int CallalorTemp = BeltedorGetFun.FunGetAdminQx(); var CallalorDllqx = CallalorObjHdh.AdminBqYn;
            #region 所使用的的常量都保存到本地变量
            bool CallalorGetZdsh = HdhDataGet.GetCsYn("donforhdhzdshysh");//自定栏目送审
            bool CallalorGetGrtg = HdhDataGet.GetCsYn("donformemberartic");//会员投稿
            bool CallalorGetSyxz = HdhDataGet.GetCsYn("donforhdhxzzhfw");//前台下载服务
            string CallalorGetZd = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            // CallalorObjAllXm supplies the Glzx and Lmgl labels used in the header.
            HdhAdminMain CallalorObjAdmin = new HdhAdminMain(); BeltedorSetXm CallalorObjAllXm = new BeltedorSetXm();
            BeltedorAllCw CallalorObjAllCw = new BeltedorAllCw();
            BeltedorToLabel CallalorObjToLabel = new BeltedorToLabel();
            this.HdhListStr = "";
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");
            //取得传过来的值
            CallalorAllCs = AldaRaFun.AldaRaRequest("CallalorAllCs"); websafe.OutFeiFa(CallalorAllCs);
            CallalorKenbest = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm); websafe.OutFeiFa(CallalorKenbest);
            HdhKey = AldaRaFun.AldaRaRequest("HdhKey");
            CallalorShr = AldaRaFun.FunGetSesVal(AllVar.AdminName);
            #region 刷新清空变量
            // AdminHref is reset on every load from CallalorAllCs alone, so a search key or
            // category added on an earlier request does not pile up in later links.
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, "?CallalorAllCs=" + CallalorAllCs);
            #endregion
            HdhGetSub.DoDirExists(CallalorAllCs);//创建指定目录
            Ymc = HdhDataGet.GetDirData(CallalorAllCs);//名称
            Bmh = HdhDataGet.GetMklx(CallalorAllCs);
            // This assigns rather than appends, so the title block always starts the page.
            this.HdhListStr = HdhStruct.AdminRightTop(Ymc + CallalorObjAllXm.Glzx);
            this.HdhListStr += HdhStruct.AdminRightL();
            // For example, CallalorTemp 0 with the flag false still shows the button, and
            // CallalorTemp 2 with the flag false hides it.
            if (CallalorTemp < 1 || CallalorObjHdh._boolDonforhdhzlmgl)
            {
                this.HdhListStr += HdhStruct.FunAnBackHrefCss(CallalorObjAllXm.Lmgl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=lb", "xan", "auto", "icon-file");
            }
            this.HdhListStr += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Fbzl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add", "xan", "auto", "icon-file");
            this.HdhListStr += HdhStruct.FunAnBackHrefCss("所有数据", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan", "auto", "icon-file");
            // The key is added only after the three top buttons are built, so they drop it while
            // the category buttons keep it. With CallalorAllCs=5 and HdhKey=abc, "所有数据" links to
            // ?CallalorAllCs=5, but category 7 links to ?CallalorAllCs=5&HdhKey=abc&CallalorLb=7.
            if (!string.IsNullOrEmpty(HdhKey))
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&HdhKey=" + HdhKey);
            }
            HdhListStr += HdhDataGet.HdhHtSearch(HdhKey, CallalorAllCs, "0");
            #endregion
            #region 类别
            //读取表中分类字段信息
            int CallalorLmId;
            int.TryParse(CallalorAllCs, out CallalorLmId);
            // The category id is concatenated into the SQL text as an integer, not as the raw
            // request string; if CallalorAllCs does not parse, TryParse leaves CallalorLmId at 0,
            // so the query asks for categories with CallalorDlb=0.
            Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where (CallalorDh is null or CallalorDh = '') and CallalorDlb=" + CallalorLmId + "  Order by CallalorPl Asc";
            // The using block disposes the table after the loop. Buttons come out in CallalorPl
            // order, and a query with no rows just draws no category buttons.
            using (DataTable dt = AldaRaData.GetDataTable(Sql))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    //数据库内容
                    DtempOne = dr[0].ToString();//标记
                    DtempTwo = dr[1].ToString();//名称
                    // The category matching the requested CallalorLb is drawn with the "xan_red"
                    // style to mark the active filter; all others use "xan".
                    if (AldaRaFun.AldaRaRequest("CallalorLb") == DtempOne)
                    {
                        this.HdhListStr += HdhStruct.FunAnBackHrefCss(DtempTwo, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne, "xan_red", "auto", "icon-file");
                    }
                    else
                    {
                        this.HdhListStr += HdhStruct.FunAnBackHrefCss(DtempTwo, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + DtempOne, "xan", "auto", "icon-file");
                    }
                }
            }
            // These close the header block opened by AdminRightTop and AdminRightL, so they must
            // follow the category loop.
            this.HdhListStr += HdhStruct.AdminRightR();
            this.HdhListStr += HdhStruct.AdminRightFot();
            #endregion

            #region 图片中心
            // CallalorKenbest picks the view: photo, add, lb, glq, donfordoallchoice or more; any
            // other value, including empty, falls through to the plain list.
            if (CallalorKenbest == "photo")
            {
                this.HdhListStr += CallalorNews.NewsPhotoesCenter(CallalorAllCs, CallalorKenbest);
            }
            #endregion
            #region 图文详细内容显示
            else if (CallalorKenbest == "add")
            {
                // Reached through the publish button, whose link adds CallalorKenbest=add.
                this.HdhListStr += CallalorNews.NewsPicAddModi(CallalorAllCs, CallalorKenbest);
            }
            #endregion
            else if (CallalorKenbest == "lb")
            {
                // The category-management view comes from CallalorObjAdmin, not from the news
                // object used by the other views.
                this.HdhListStr += CallalorObjAdmin.BeltedorSjlm(CallalorAllCs, CallalorKenbest);
            }
            else if (CallalorKenbest == "glq")
            {
                this.HdhListStr += CallalorNews.NewsListState(CallalorAllCs, CallalorKenbest);
            }
            else if (CallalorKenbest == "donfordoallchoice")
            {
                this.HdhListStr += CallalorNews.DoAllChoice(CallalorAllCs, CallalorKenbest);
            }
            else if (CallalorKenbest == "more")
            {
                this.HdhListStr += CallalorNews.MoreRemark(CallalorAllCs, CallalorKenbest);
            }
            else
            {
                // The "所有数据" button carries no CallalorKenbest, so it lands in this default list.
                this.HdhListStr += CallalorNews.NewsList(CallalorAllCs, CallalorKenbest);
            }

            // Runs after all HTML has been appended, closing the run opened by SubRunValue.
            HdhGetSub.EndRunValue();
        }
    }
}
