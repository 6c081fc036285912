/*
 * Builds the admin side menu as HTML and stores it in the public HdhListStr field. A logged-in
 * admin gets either the control menu (HdhType=control) or one folder per top-level CallalorWzlm
 * row, each holding its child blocks as links that open in the right pane. Visibility depends on
 * the permission level from FunGetAdminQx. Levels below 2 and level 9 see every section, while
 * other levels see only sections and blocks that have a CallalorGlqx row for their session admin
 * name. With no top-level rows at all, the page redirects to its own control variant.
 */
using System;
using System.Data;
using System.Text;

using TalraRa;
using AldaRaSub;
using FennoNor;
using AldaRa.AppCode;
using TalraRa.HdhPublic;

public partial class Admin_hdhmenu : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        HdhAdminPub hap = new HdhAdminPub();//初始化后台公共类
        StringBuilder Str = new StringBuilder();
        string AdminType = AldaRaFun.AldaRaRequest("HdhType");//菜单类型
        // Numbers each section block from 1, pairing doClick(ii) with the element id "xm"+ii. The
        // first section is therefore xm1, which the closing script opens.
        int ii = 1;//模块标记
        // Permission level: values below 2 and 9 get full access in the section query and list
        // links, and other values are filtered through CallalorGlqx.
        int Qxnum = BeltedorGetFun.FunGetAdminQx();
        // QlxId is reused: first as SQL text, then as a section id, then as a block id.
        string QlxId, Hdhxm, HdhMkm, Hdhtb, HdhAdminMc = AldaRaFun.FunGetSesVal(AllVar.SesAdmin),HdhHtKzm;

        HdhDoDef.GetMainCom();//屏蔽干扰
        Str.Append(hap.hdhhttop(" style='background:#2E81D8;' "));
        // Without a login, only the header and footer from hap are appended, so HdhListStr holds
        // no menu.
        if (BeltedorGetFun.FunAdminLogin())
        {
            Str.Append("<div class='cdzx' id='cdmain'>");
            switch (AdminType)
            {
                case "control":Str.Append(HdhAdminMain.BeltedorControlMenu(false, 1, 0));break;
                default:
                    // Only full-access levels get the clickable entry that opens module.aspx with
                    // CallalorAllCs=0.
                    if (Qxnum < 2 || Qxnum == 9)
                    {
                        Str.Append("<div class='admincd' onclick='HdhToRight(\"module.aspx?CallalorAllCs=0&CallalorDalvobex=lb\")'>\n");
                    }
                    // Menu labels come from the comma-separated BeltedorHtglCd by zero-based
                    // index; item 41 here and item 42 for the list link below.
                    Str.Append("<b><i class=\"iconfont icon-folder\"></i>" + AllVar.BeltedorHtglCd.Split(',')[41] + "</b>\n");
                    Str.Append("</div>");
                    QlxId = "select count(*) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0";
                    // With no top-level sections (CallalorLb=0), the page redirects to the control
                    // menu.
                    if (AldaRaData.CountCmd(QlxId) > 0)
                    {
                        // Subquery of section ids this admin may see, joined on
                        // CallalorGlqx.CallalorMkm. Single quotes in the name are doubled for the
                        // SQL literal, so a'b becomes 'a''b'; a null name becomes ''.
                        string Query = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm a left join " + AllVar.SjkQz() + "CallalorGlqx b on a.CallalorId=b.CallalorMkm where b.CallalorGly='" + (HdhAdminMc ?? "").Replace("'", "''") + "'";
                        if (Qxnum < 2 || Qxnum == 9)
                        {
                            QlxId = "select CallalorId,CallalorMc,CallalorZlmbl from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 Order By CallalorPl Asc";
                        }
                        else
                        {
                            // Restricted levels keep only top-level sections whose id appears in
                            // the permission subquery, still ordered by CallalorPl.
                            QlxId = "select CallalorId,CallalorMc,CallalorZlmbl from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 and CallalorId in (" + Query + ") Order By CallalorPl Asc";
                        }
                        DataTable dt = AldaRaData.GetDataTable(QlxId);
                        try
                        {
                            // An empty result adds no folders, but the closing script still runs.
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow hdhkl in dt.Rows)
                                {
                                    QlxId = hdhkl[0].ToString();//栏目ID
                                    Hdhxm = hdhkl[1].ToString();//栏目名称
                                    // CallalorZlmbl; "1" adds a section list link below.
                                    Hdhtb = hdhkl[2].ToString();
                                    Str.Append("<div class='admincd' onclick='doClick(" + ii.ToString() + ")'>\n");
                                    Str.Append("<b><i class=\"iconfont icon-folder\"></i>" + Hdhxm + "</b>\n");
                                    // Child rows take this section's id as their CallalorLb,
                                    // ordered by CallalorPl.
                                    HdhMkm = "select CallalorId,CallalorMc,CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=" + QlxId + " Order By CallalorPl Asc";
                                    DataTable dtNext = AldaRaData.GetDataTable(HdhMkm);
                                    try
                                    {
                                        Str.Append("<div class='xm' id='xm" + ii.ToString() + "'>\n");
                                        // The section list link appears only when CallalorZlmbl is
                                        // "1" and the admin has full access.
                                        if (Hdhtb.Equals("1"))
                                        {
                                            if (Qxnum < 2 || Qxnum == 9)
                                            {
                                                Str.Append("<a onclick='HdhToRight(\"module.aspx?CallalorAllCs=" + QlxId + "&CallalorDalvobex=lb\")'><i class=\"iconfont icon-cart\"></i>" + AllVar.BeltedorHtglCd.Split(',')[42] + "</a>\n");
                                            }
                                        }
                                        foreach (DataRow dr in dtNext.Rows)
                                        {
                                            // QlxId now holds the block id; the section id is no
                                            // longer needed at this point.
                                            QlxId = dr[0].ToString();//板块ID
                                            // The page matching the requested CallalorAllCs stores
                                            // its block number in the session as the menu id.
                                            if (AldaRaFun.AldaRaRequest("CallalorAllCs") != null && QlxId == AldaRaFun.AldaRaRequest("CallalorAllCs").ToString())
                                            {
                                                AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, ii.ToString());
                                            }
                                            Hdhxm = dr[1].ToString();//板块名称
                                            Hdhtb = dr[2].ToString();//板块页面
                                            // Link target is the block's page value,
                                            // AllVar.VarDian and the configured string for
                                            // DSetHtKzm joined together.
                                            HdhHtKzm = Hdhtb + AllVar.VarDian + BeltedorGetFun.BeltedorGetCxChar(BeltedorNumVar.DSetHtKzm);
                                            // Levels 0 and 1 take the else branch and see every
                                            // block. Level 9 enters here but passes the check
                                            // without a matching row. Any other level, for example
                                            // 3 with a zero count, gets no link for that block.
                                            if (Qxnum > 1 || Qxnum == 9)
                                            {
                                                HdhMkm = "select Count(CallalorGly) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorMkm=" + QlxId + " And CallalorGly='" + (AldaRaFun.FunGetSesVal(AllVar.SesAdmin) ?? "").Replace("'", "''") + "'";
                                                if (AldaRaData.CountCmd(HdhMkm) > 0 || Qxnum == 9)
                                                {
                                                    Str.Append("<a onclick='HdhToRight(\"" + HdhHtKzm + "?CallalorAllCs=" + QlxId + "\")'><i class=\"iconfont icon-file\"></i>" + Hdhxm + "</a>\n");
                                                }
                                            }
                                            else
                                            {
                                                Str.Append("<a onclick='HdhToRight(\"" + HdhHtKzm + "?CallalorAllCs=" + QlxId + "\")'><i class=\"iconfont icon-file\"></i>" + Hdhxm + "</a>\n");
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // Disposed in finally so the child table is released even
                                        // if building a link throws.
                                        dtNext.Dispose();
                                    }
                                    Str.Append("</div>\n");
                                    Str.Append("</div>\n");
                                    // Advanced once per section, after both of its closing divs,
                                    // keeping ids and doClick numbers in step.
                                    ii++;
                                }
                            }
                        }
                        finally
                        {
                            // Releases the section table whether or not the loop completes.
                            dt.Dispose();
                        }
                    }
                    else
                    {
                        // Sends the browser to this page with HdhType=control, which takes the
                        // first switch case.
                        AldaRaFun.AldaRaToDirection("hdhmenu.aspx?HdhType=control");
                    }
                    break;
            }
            // Opens the xm1 block on load. This also runs after the control menu, whether or not
            // an xm1 element exists.
            Str.Append(" <script language=\"javascript\">document.getElementById(\"xm1\").style.display=\"block\";</script>\n");
            Str.Append("</div>");
        }
        Str.Append(hap.hdhhtfot());
        // The finished markup is kept in the public field rather than written directly.
        HdhListStr = Str.ToString();
    }

    private void SetPageNoCache()
    {
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
        Response.AppendHeader("Pragma", "No-Cache");
    }
    public string HdhListStr = "";
}
