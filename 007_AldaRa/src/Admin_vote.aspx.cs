/*
 * Builds the markup of one admin page into HdhListStr on every load. It first renders a header
 * with a title, action buttons, a keyword search and the child categories of the category in
 * CallalorAllCs. It then appends a body chosen by the request value read through
 * AllVar.HdhVarZblm. The "result" branch draws vote tallies as percentage bars, and the "vote"
 * branch either writes to the CallalorZjlb and CallalorZjlr option tables and redirects through
 * FunTsxx, or draws their edit forms. Any other value is handed to hdhVote or HdhAdminMain. The
 * session value AllVar.AdminHref is set early and is the base of every link and redirect built
 * after it.
 */
using System;  
using System.Data;  
using System.Data.OleDb;  
using System.Web; 
using System.Web.SessionState;  
using System.Web.UI;  
using System.Web.UI.WebControls;  
using System.Web.UI.HtmlControls;
using AldaRaSub;
using TalraRa;
using FennoNor;

public class Admin_vote : System.Web.UI.Page
{
    public string HdhListStr = "";

    /// <summary>
    /// Doubles every single quote so the text can sit inside a '...' SQL literal; for example
    /// O'Neil becomes O''Neil. A null passes through unchanged, and string concatenation then turns
    /// it into empty text.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        string a , b, m, t;
        string x="", y="", s="", bt="", by="", ce= "";
        string ss = string.Empty;
        string m1 = string.Empty;
          string Glvoteid;
        AldaRa.AppCode.HdhContent.hdhVote hdhvote = new AldaRa.AppCode.HdhContent.hdhVote();
        string errorid = "0";
        // Paired with EndRunValue at the end of Page_Load.
        TalraRa.HdhGetSub.SubRunValue();

        AldaRa.AppCode.AppSys.GetGlyInfo hdhgly = new AldaRa.AppCode.AppSys.GetGlyInfo();
        GetBeltedor hdhobj = new GetBeltedor();
        hdhobj.AdminIsOk();
        hdhobj.SetValue("y");
        hdhobj.SetBoolWebSiteFunction();
        hdhgly.SetValue("");
        int AdminQx = TalraRa.BeltedorModel.BeltedorGetFun.FunGetAdminQx();
        bool BoolBq = hdhobj.AdminBqYn;
        string AdminId = AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
        string dz;
        AldaRa.AppCode.HdhAdminMain page = new AldaRa.AppCode.HdhAdminMain();
        TalraRa.BeltedorSetXm xm = new TalraRa.BeltedorSetXm();
        AldaRa.AppCode.BeltedorAllCw cw = new AldaRa.AppCode.BeltedorAllCw();
        AldaRa.AppCode.BeltedorToLabel label = new AldaRa.AppCode.BeltedorToLabel();
        HdhListStr = "";
        AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");
        string xz, pc2;
        DataTable dt;
        int xs;
        decimal sfbild;
        int i, k;
        DataTable dt2, dt3;
        string wb, ct,ctdr, z, fddr,drid;
        DataTable dtdr, dt2dr;
        int aclassid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorAllCs"));
        #region 安全攻防
        a = aclassid.ToString();
        AldaRaSub.websafe.OutFeiFa(a);
        #endregion
        string AdminName = AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminName);
        b = AldaRaSub.AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        ce = AldaRaSub.AldaRaFun.AldaRaRequest("HdhKey");
          #region  安全攻防
        AldaRaSub.websafe.OutFeiFa(b);
        #endregion
       // Sets the base URL that every later link appends "&..." to. With a = "12" it is
       // "?CallalorAllCs=12".
       AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, "?CallalorAllCs=" + a + "");
        #region 标识当前分类位置
        string qyClassId = string.Empty;
        m = string.Empty;
        ss = string.Empty;
        m1 = string.Empty;
        string CallalorShYn = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorShYn");

        // The root category "0" takes its title from xm.Wgshzx, while any other id checks the
        // directory and reads its title through GetDirData.
        if (a == "0")//根目录
        {
            m = xm.Wgshzx;
        }
        else
        {
            TalraRa.HdhGetSub.DoDirExists(a);
            m = TalraRa.HdhDataGet.GetDirData(a);
            TalraRa.HdhDataGet.GetMklx(a);



        }

        // Plain assignment, not append, so the header always starts the output. The title is the
        // category name followed by xm.Glzx.
        HdhListStr = HdhStruct.AdminRightTop(m + xm.Glzx);


        #endregion
        HdhListStr += HdhStruct.AdminRightL();

        // The Lmgl button appears only for an AdminQx below 1 or when the hdhobj flag is set. The
        // other buttons always appear.
        if (AdminQx < 1 || hdhobj._boolDonforhdhzlmgl == true)
        {
            HdhListStr += HdhStruct.FunAnBackHrefCss(xm.Lmgl, AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=lb", "xan", "auto", "icon-file");
        }
        HdhListStr += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Fbzl, AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add", "xan", "auto", "icon-file");


        HdhListStr += HdhStruct.FunAnBackHrefCss("所有数据", AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan", "auto", "icon-file");
        // The keyword is URL-encoded into the session base URL only here. Buttons built above keep
        // the bare URL, and every link built after this line carries HdhKey.
        if (!string.IsNullOrEmpty(ce))
        {
            HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&HdhKey=" + HttpUtility.UrlEncode(ce) + "";
        }
        HdhListStr += TalraRa.HdhDataGet.HdhHtSearch(ce, a, "0");//关键字搜索
        if (a != "0")
        {
            #region  生成栏目管理左侧
            // Lists the child categories of a that have no CallalorDh value, in CallalorPl order,
            // as buttons. The one matching the CallalorLb request value gets the xan_red class.
            t = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where  (CallalorDh is null or CallalorDh = '') and CallalorDlb="+a+"  Order by CallalorPl Asc";
            using (dt = AldaRaData.GetDataTable(t))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    x = dr[0].ToString();
                    y = dr[1].ToString();
                    if (AldaRaFun.AldaRaRequest("CallalorLb") == x)
                        HdhListStr += HdhStruct.FunAnBackHrefCss(y, AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + x, "xan_red", "auto", "");
                    else
                        HdhListStr += HdhStruct.FunAnBackHrefCss(y, AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + x, "xan", "auto", "");
                }
                dt.Dispose();
            }
            #endregion
        }
        // Closes the header block opened by AdminRightTop and AdminRightL.
        HdhListStr += HdhStruct.AdminRightR();
        HdhListStr += HdhStruct.AdminRightFot();

        switch (b)
        {
            // Shows tallies for one vote: its title and total count come from CallalorWzLr, then
            // each option and its sub-options are drawn as bars sized relative to that total.
            case "result":
                {
                    xs = 0; 

                    Glvoteid= AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorVoteId")).ToString();
                    t = "select CallalorMc,CallalorSl from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Glvoteid;
                    x = AldaRaData.GetFieldValue(t, "CallalorMc");
                    // xs is the total count that every bar is divided by.
                    xs =AldaRaFun.AldaRaGetNum( AldaRaData.GetFieldValue(t, "CallalorSl"));
                    HdhListStr += "<table class=\"lb\" cellspacing=\"0\">\n";
                    HdhListStr += "<tr class='bjsls'><td width=10></td>\n";
                    HdhListStr += "<td width=\"300\" align='center' colspan=\"2\"><b class='white'>" + x + "</b>(参与人数：" + xs.ToString() + ")</td>\n";
                    HdhListStr += "</tr>\n";
                    t = "select CallalorId,CallalorTm,CallalorSl from " + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + Glvoteid;
                    // i numbers the options. k numbers sub-options and is never reset, so
                    // numbering runs on across options; for example, two options with two
                    // sub-options each show 1, 2 and then 3, 4.
                    i = 1;
                    k = 1;
                    using (dt = AldaRaData.GetDataTable(t))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            x = dr["CallalorId"].ToString();
                            y = dr["CallalorTm"].ToString();
                            s = dr["CallalorSl"].ToString();
                            // When the total is zero, the width is set to 0 rather than dividing,
                            // which would throw DivideByZeroException for decimal.
                            if (xs == 0)
                            {
                                sfbild = 0;
                            }
                            else
                            {
                                // The share of the total as a percentage. With s = "15" and xs =
                                // 60, this gives 15 / 60 * 100 = 25, so the bar is 25% wide.
                                // Uneven ratios keep many decimal places in the style text, and a
                                // count above xs yields a width over 100%.
                                sfbild = (decimal)AldaRaFun.AldaRaGetNum(s) / (decimal)xs * 100;
                            }
                            HdhListStr += "<tr><td width=\"10\">" + i + "、</td>\n";
                            HdhListStr += "<td align='left'width=\"120\">\n" + y + "</td>\n";
                            HdhListStr += "<td height=\"30\" align='left'>\n";
                            HdhListStr += "<div style='float:left;width:" + sfbild + "%;height:20px;background:#f00;text-align:center;color:#fff;'>" + s + "</div>";
                            HdhListStr += "</td>\n";
                            HdhListStr += "</tr>\n";
                            // Loads the sub-options of the current option x, which are then drawn
                            // with the same percentage rule as the options.
                            t = "select CallalorId,CallalorBt,CallalorSl from " + AllVar.SjkQz() + "CallalorZjlr where CallalorWz=" + Glvoteid + " and CallalorZj=" + x;
                            using (dt2 = AldaRaData.GetDataTable(t))
                            {
                                foreach (DataRow dr2 in dt2.Rows)
                                {
                                    drid = dr2["CallalorId"].ToString();
                                    bt = dr2["CallalorBt"].ToString();
                                    by = dr2["CallalorSl"].ToString();
                                    if (xs == 0)
                                    {
                                        sfbild = 0;
                                    }
                                    else
                                    {
                                        sfbild = (decimal)AldaRaFun.AldaRaGetNum(by) / (decimal)xs * 100;
                                    }
                                    HdhListStr += "<tr><td width=\"10\"></td>\n";
                                    HdhListStr += "<td align='left'width=\"120\">\n" + k + "、" + bt + "</td>\n";
                                    HdhListStr += "<td height=\"30\" align='left'>\n";
                                    HdhListStr += "<div style='float:left;width:" + sfbild + "%;height:20px;background:#f00;text-align:center;color:#fff;'>" + by + "</div>";
                                    HdhListStr += "</td>\n";
                                    HdhListStr += "</tr>\n";
                                    k++;
                                }
                            }
                            i++;


                        }
                    }

                    HdhListStr += "<tr><td width=\"10\"></td>\n";
                    // Returns to the category page through the session base URL.
                    HdhListStr += "<td align='left'colspan=\"2\">\n<a href='" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "'>" + xm.Fh + "</a></td>\n";//返回

                    HdhListStr += "</tr>\n";
                    HdhListStr += "</table>\n";
                    break;
                }
            // Manages the options of one vote. A CallalorType of add, addz or delz performs a
            // write and redirects; any other value draws the edit forms.
            case "vote":
                {
                    ct = string.Empty;
                    z = string.Empty;
                    bt = string.Empty;
                    fddr = string.Empty;
                    wb = string.Empty;
                    ctdr = string.Empty;
                    // wb is sub-option text, ct is option text, z is the option type value, fddr
                    // is the option id, ctdr is the sub-option id and drid is the option whose
                    // sub-options are expanded. The numeric ones are normalised through
                    // AldaRaGetNum.
                    wb = AldaRaFun.AldaRaRequest("VoteTxmc");
                    ct = AldaRaFun.AldaRaRequest("VoteTpmc");
                    z = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("VoteTpXx")).ToString();
                    fddr = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("VoteTpId")).ToString();
                    ctdr=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("VoteTxId")).ToString();
                    drid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("GlTpId")).ToString();
                    Glvoteid= AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorVoteId")).ToString();


                    // The base URL for every link and redirect in this branch. It keeps the branch
                    // value b and the vote id so the user lands back on the same vote.
                    xz = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=" + b + "&CallalorVoteId=" + Glvoteid;
                    t = "select CallalorMc From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + Glvoteid;
                    // The vote title, used only in the heading of the form view.
                    pc2 = AldaRaData.GetFieldValue(t, "CallalorMc");
                    TalraRa.HdhGetSub.SubIsNumeric(errorid, cw.Error_Czcw);
                   

                        #region 增加信息
                    // Picks the write to perform. Each write case calls AdminIsDemo before
                    // touching the database.
                    dz = AldaRaFun.AldaRaRequest("CallalorType");
                    switch (dz)
                    {
                        case "add":
                            #region  安全攻防
                            AldaRa.AppCode.HdhAdminMain.AdminIsDemo();

                            // A positive option id updates that option's text and type. Otherwise
                            // a new option is inserted under the vote, with CallalorZj set to 0.
                            if (AldaRaFun.AldaRaGetNum(fddr) > 0)
                            {
                                t = "update " + AllVar.SjkQz() + "CallalorZjlb set CallalorTm='" + SqlText(ct) + "',CallalorSx=" + z + " where CallalorId=" + fddr + "";
                            }
                            else
                            {
                                t = "insert into " + AllVar.SjkQz() + "CallalorZjlb(CallalorWz,CallalorZj,CallalorTm,CallalorSx) values(" + Glvoteid + ",0,'" + SqlText(ct) + "'," + z + ")";
                            }
                            AldaRaData.ExecuteCmd(t);
                            // Finds the option id by its text so the redirect can pass it as
                            // GlTpId and open that option's sub-option forms.
                            t="select CallalorId from "+AllVar.SjkQz()+"CallalorZjlb where CallalorTm='"+SqlText(ct)+"'";
                            x=AldaRaData.GetFieldValue(t,"CallalorId");
                            // Shows the success message Tsxx_Czcg and sends the browser to the
                            // given URL.
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, xz + "&GlTpId=" + x);
                    
                            #endregion
                            break;
                        case "addz":
                            #region 增加子选项
                            AldaRa.AppCode.HdhAdminMain.AdminIsDemo();
                        
                            // z now holds the raw GlTpId request value and is used only to keep
                            // the same option expanded after the redirect.
                            z = AldaRaFun.AldaRaRequest("GlTpId");
                            // A positive sub-option id updates its text. Otherwise a sub-option is
                            // inserted, linked to category a, the vote, and the parent option fddr
                            // through CallalorZj.
                            if (AldaRaFun.AldaRaGetNum(ctdr) > 0)
                            {
                                t = "update " + AllVar.SjkQz() + "CallalorZjlr set CallalorBt='" + SqlText(wb) + "' where CallalorId=" + ctdr + "";
                            }
                            else
                            {
                                t = "insert into " + AllVar.SjkQz() + "CallalorZjlr(CallalorBt,CallalorDlb,CallalorWz,CallalorZj) values('" + SqlText(wb) + "'," + a + "," + Glvoteid + "," + fddr + ")";
                            }
                            AldaRaData.ExecuteCmd(t);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, xz + "&GlTpId=" + z);
                    
                            #endregion
                            break;
                        // The sub-option id is checked first, so a link carrying both ids deletes
                        // only the sub-option. An option is deleted only when no sub-option
                        // references it through CallalorZj. With neither id present, the request
                        // goes back with an error.
                        case "delz":
                            #region  安全攻防
                            AldaRa.AppCode.HdhAdminMain.AdminIsDemo();
                            if (AldaRaFun.AldaRaGetNum(ctdr) > 0)
                            {
                                t = "delete from " + AllVar.SjkQz() + "CallalorZjlr where CallalorId=" + ctdr + "";
                                AldaRaData.ExecuteCmd(t);
                            }
                            else if (AldaRaFun.AldaRaGetNum(fddr) > 0)
                            {
                                t = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorZjlr where CallalorZj=" + fddr + "";
                                if (AldaRaData.CountCmd(t) > 0)
                                {
                                    AldaRaFun.FunHistoryBack("请先删除子选项！");
                                }
                                else
                                {
                                    t = "delete from " + AllVar.SjkQz() + "CallalorZjlb where CallalorId=" + fddr + "";
                                    AldaRaData.ExecuteCmd(t);
                                }
                            }
                            else
                                AldaRaFun.FunHistoryBack("Error!");

                            // Redirects with GlTpId set to the option id, so after a sub-option is
                            // deleted its parent option stays expanded.
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, xz + "&GlTpId=" + fddr);
                            #endregion
                            break;
                        default:
                            // The form view draws its own header block, headed by the vote title.
                            HdhListStr += HdhStruct.AdminRightTop(pc2 + xm.Glzx);
                            HdhListStr += HdhStruct.AdminRightL();
                            // A blank form for a new option. It posts CallalorType=add with
                            // VoteTpId taken from the request, so the add case inserts whenever
                            // that id is not positive.
                            HdhListStr += "<form action='?vote.aspx' method='post'><div class='TlxWdiv'>";
                            HdhListStr += "<div class='dl'><input type='text' name='VoteTpmc'></div>";
                            HdhListStr += "<div class='dl'>";
                            HdhListStr += "<select name='VoteTpXx'>";
                            // Lists each VoteItem value as an option, using its integer as the
                            // value and its enum name as the text.
                            foreach (int values in Enum.GetValues(typeof(BeltedorMainEnum.VoteItem)))
                            {
                                HdhListStr += "<option value='" + values + "'>" + Enum.GetName(typeof(BeltedorMainEnum.VoteItem), values) + "</option>";

                            }
                            HdhListStr += "</select>";
                            HdhListStr += "</div>";
                            HdhListStr += "<div class='dl'><input type='submit' value='增加'></div>";
                            HdhListStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, b);
                            HdhListStr += HdhStruct.BtnSubHide("CallalorAllCs", a);
                            HdhListStr += HdhStruct.BtnSubHide("CallalorType", "add");
                            HdhListStr += HdhStruct.BtnSubHide("CallalorVoteId", Glvoteid);
                            HdhListStr += HdhStruct.BtnSubHide("VoteTpId", fddr);
                            HdhListStr += "</div></form>";
                            // One form per existing option. It reuses the field names of the
                            // new-option form, so submitting it reaches the same add case, which
                            // updates because VoteTpId is now the row id.
                            t = "select CallalorId,CallalorWz,CallalorTm,CallalorSx from " + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + Glvoteid;
                            using (dt = AldaRaData.GetDataTable(t))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    fddr = dr["CallalorId"].ToString();
                                    ct = dr["CallalorTm"].ToString();
                                    z = dr["CallalorSx"].ToString();
                                    HdhListStr += "<form action='?vote.aspx' method='post'><div class='TlxWdiv'>";
                                    HdhListStr += "<div class='dl'><input type='text' name='VoteTpmc' value='" + HttpUtility.HtmlEncode(ct) + "'></div>";
                                    HdhListStr += "<div class='dl'>";
                                    HdhListStr += "<select name='VoteTpXx'>";
                                    foreach (int values in Enum.GetValues(typeof(BeltedorMainEnum.VoteItem)))
                                    {
                                        // Preselects the type stored in CallalorSx.
                                        if (AldaRaFun.AldaRaGetNum(z) == values)
                                            HdhListStr += "<option value='" + values + "' selected>" + Enum.GetName(typeof(BeltedorMainEnum.VoteItem), values) + "</option>";
                                        else
                                            HdhListStr += "<option value='" + values + "'>" + Enum.GetName(typeof(BeltedorMainEnum.VoteItem), values) + "</option>";

                                    }
                                    HdhListStr += "</select>";
                                    HdhListStr += "</div>";
                                    HdhListStr += "<div class='dl'>";
                                    HdhListStr += "<input type='submit' value='修改'>";
                                    // The first link opens this option's sub-options through
                                    // GlTpId. The delete link sends only VoteTpId, so delz removes
                                    // the option itself, and only when it has no sub-options.
                                    HdhListStr += "<a href='" + xz + "&GlTpId=" + fddr + "'>管理子项</a>&nbsp;";
                                    HdhListStr += "<a href='" + xz + "&VoteTpId=" + fddr + "&CallalorType=delz' onclick=\"checkclick('确认删除？');\">删除</a>";
                                    HdhListStr += "</div>";
                                    HdhListStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, b);
                                    HdhListStr += HdhStruct.BtnSubHide("CallalorAllCs", a);
                                    HdhListStr += HdhStruct.BtnSubHide("CallalorType", "add");
                                    HdhListStr += HdhStruct.BtnSubHide("CallalorVoteId", Glvoteid);
                                    HdhListStr += HdhStruct.BtnSubHide("VoteTpId", fddr);
                                    HdhListStr += "</div></form>";

                                    // Only the option whose id equals the requested GlTpId is
                                    // expanded; both sides are compared as numbers.
                                    if (AldaRaFun.AldaRaGetNum(drid) == AldaRaFun.AldaRaGetNum(fddr))
                                    {
                                        // The new sub-option form sends VoteTxId=0 so addz
                                        // inserts. Its text box is prefilled with wb, which at
                                        // this point still holds the VoteTxmc request value.
                                        HdhListStr += "<form action='?vote.aspx' method='post'><div class='TlxTpz'>";
                                        HdhListStr += "<div class='dl'><input type='text' name='VoteTxmc' value='" + HttpUtility.HtmlEncode(wb) + "'></div>";
                                        HdhListStr += "<div class='dl'>";
                                        HdhListStr += "<input type='submit' value='增加'>";
                                        HdhListStr += "</div>";
                                        HdhListStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, b);
                                        HdhListStr += HdhStruct.BtnSubHide("CallalorAllCs", a);
                                        HdhListStr += HdhStruct.BtnSubHide("CallalorType", "addz");
                                        HdhListStr += HdhStruct.BtnSubHide("CallalorVoteId", Glvoteid);
                                        HdhListStr += HdhStruct.BtnSubHide("VoteTpId", fddr);
                                        HdhListStr += HdhStruct.BtnSubHide("VoteTxId", "0");
                                        HdhListStr += HdhStruct.BtnSubHide("GlTpId", drid);
                                        HdhListStr += "</div></form>";
                                        // Lists the expanded option's sub-options, each with its
                                        // own edit form. wb and ctdr are overwritten on every row.
                                        t = "select CallalorId,CallalorBt,CallalorWz,CallalorZj from " + AllVar.SjkQz() + "CallalorZjlr where CallalorWz=" + Glvoteid + " and CallalorZj=" + drid;
                                        using (dt2 = AldaRaData.GetDataTable(t))
                                        {
                                            foreach (DataRow dr2 in dt2.Rows)
                                            {
                                                wb = dr2["CallalorBt"].ToString();
                                                ctdr = dr2["CallalorId"].ToString();
                                                HdhListStr += "<form action='?vote.aspx' method='post'><div class='TlxTpz'>";
                                                HdhListStr += "<div class='dl'><input type='text' name='VoteTxmc' value='" + HttpUtility.HtmlEncode(wb) + "'></div>";
                                                HdhListStr += "<div class='dl'>";
                                                HdhListStr += "<input type='submit' value='修改'>";
                                                HdhListStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, b);
                                                HdhListStr += HdhStruct.BtnSubHide("CallalorAllCs", a);
                                                HdhListStr += HdhStruct.BtnSubHide("CallalorType", "addz");
                                                HdhListStr += HdhStruct.BtnSubHide("CallalorVoteId", Glvoteid);
                                                HdhListStr += HdhStruct.BtnSubHide("GlTpId", drid);
                                                HdhListStr += HdhStruct.BtnSubHide("VoteTxId", ctdr);
                                                // Sends both ids, so delz deletes only this
                                                // sub-option and then redirects with the parent
                                                // option expanded.
                                                HdhListStr += "<a href='" + xz + "&VoteTpId=" + fddr + "&VoteTxId=" + ctdr + "&CallalorType=delz' onclick=\"checkclick('确认删除？');\">删除</a>";
                                                HdhListStr += "</div>";
                                                HdhListStr += "</div></form>";
                                            }
                                        }

                                    }

                                }
                            }

                            HdhListStr += HdhStruct.AdminRightR();
                            HdhListStr += HdhStruct.AdminRightFot();
                            break;
                    }
#endregion
                    break;
                }
            // The remaining cases hand category a and branch value b to hdhVote or HdhAdminMain
            // and append the markup they return.
            case "add":
                #region 程序类智库新增/修改

               HdhListStr += hdhvote.NewsPicAddModi(a, b);
               #endregion
                break;
            case "lb":
                #region 新闻程序资源列表


                HdhListStr += page.BeltedorSjlm(a, b);
                #endregion
                break;
            case "glq":
                #region 新闻程序资源列表

                HdhListStr += hdhvote.NewsListState(a, b);
                #endregion
                break;
            case "donfordoallchoice":
                #region 批量删除/整理类别

                HdhListStr += hdhvote.DoAllChoice(a, b);
                #endregion
                break;
            case "photo":
                #region 图片管理中心

                HdhListStr += hdhvote.NewsPhotoesCenter(a, b);
                #endregion
                break;
            case "more":
                #region 更多设置中心

                HdhListStr += hdhvote.MoreRemark(a, b);
                #endregion
                break;
            // Reached when b is empty or matches no case, which makes the list the page's default
            // view.
            default:
                #region 程序类智库
                HdhListStr += hdhvote.NewsList(a, b);
                #endregion
                break;
        }
        // Closes the run started by SubRunValue at the top of the load.
        TalraRa.HdhGetSub.EndRunValue();
    }
}
