/*
 * Expands three kinds of template tag in a page template string: {garlevex:adminauthor} blocks
 * become author lists, {garlevex:mainmenu} blocks become lists of top-level classes, and
 * {garlevex:photoalbum} blocks become photo lists. Each tag kind uses the same cycle. A regex
 * finds a block and the match is cut back to its first closing tag. The inner template is filled
 * once per database row, the block text is replaced in CallalorLr, and the search runs again on
 * the new string. GarleVexMainMenu handles author tags first, then bare menu tags, then menu tags
 * with attributes, and the last two share the UserGroup filter and the template string.
 * GarleVexPhotoAlbum works on its own, keyed by an id attribute or the current article id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using TalraRa.BeltedorInterface;
using AldaRaSub;
using FennoNor;
using TalraRa;
using System.Data.Common;
using AldaRa.AppCode.AppStruct;
namespace AldaRa.AppCode
{
public partial class BeltedorToLabel
{
    /// <summary> 
    /// 主菜单标签
    /// </summary>
    /// <param name="CallalorLr">模版源文件</param>
    /// <param name="Dym">页面名称</param>
    /// <param name="Dyj">一级分类</param>
    /// <param name="Dej">二级分类</param>
    /// <param name="Dsj">三级分类</param>
    /// <param name="Did">文章ID</param>
    /// <param name="Dzj">作者</param>
    /// <param name="Dlr">录入</param>
    /// <returns>替换后内容</returns>
    public string GarleVexMainMenu(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
    {
        #region 定义变量
        string SqlText;
        string LoopTemplet;
        string TdHref = "", TdTitle = "";
        string MainTemp = "";
        string LabeTencontent;
        string FunContent = string.Empty;
        string MenuClass = string.Empty;
        // StartNum is used both as a parsed attribute number and as a row counter, so each section
        // resets it before use.
        int StartNum = 0;
        string COrderType = "0";
        string CColumn = "0";       // 栏目
        string CBigClass = "0";     // 大类
        string CSmallClass = "0";   // 小类
      
        // DtTop stays empty in this method, so DtTop.IndexOf(UserChar) is -1 for any non-empty
        // block and each while test depends on whether the regex matched.
        string DtTop ="";
        string Topnum="";
        string SQLCL = "";

        string CHaveStr = "";

        string LmXz = string.Empty;
        string LmXzLj = string.Empty;
        string LmXzXg = string.Empty;
        string lmxz_fbt = string.Empty;
        string lmxz_lmms = string.Empty;
        string US = string.Empty;
        string UserChar = string.Empty;
        Match UserCharMatch;
        string UName; string UNum; string UXm; string UPic;

        #endregion

        #region 查询微商城域名

        // This is the base URL used for the home entry of the class menu. It comes from the first
        // CallalorBeltedor row flagged for the mobile shop, and the mobile site appends "m/".
        SqlText = "select CallalorSsml from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='y'";
        string WXHTTP = AldaRaData.GetFieldValue(SqlText, "CallalorSsml");
        #endregion

        FunContent = "";

        #region {Beltedor:AdminAuthor}标签

        #region 获取正则匹配值
        US = "{/garlevex:adminauthor}";

        // The class [\D|\d] matches any character, including line breaks, and + is greedy. The
        // match therefore runs from the first opening tag to the last closing tag in the template,
        // and it covers both the bare form and the attribute form.
        UserChar = "{garlevex:adminauthor[\\D|\\d]+" + US;

        UserCharMatch = Regex.Match(CallalorLr, UserChar);

        UserChar = UserCharMatch.ToString();

        // Cuts the greedy match back to the first closing tag so that one block is handled per
        // pass. Example: "{garlevex:adminauthor}a{/garlevex:adminauthor} b
        // {garlevex:adminauthor}c{/garlevex:adminauthor}" is cut to its first block. When nothing
        // matched, UserChar is "" and this test is false.
        if (UserChar.Length > UserChar.IndexOf(US) + US.Length)
            UserChar = UserChar.Substring(0, UserChar.IndexOf(US) + US.Length);
        #endregion


        // Each pass replaces the matched block in CallalorLr and then searches again. The loop ends
        // only when no block is left, so every branch must remove the block it matched.
        while (UserCharMatch.Success && DtTop.IndexOf(UserChar) == -1)//匹配标签
        {
            FunContent = "";
            // A block that contains the bare opening tag, with no attributes, takes the fixed
            // query. An opening tag that carries attributes goes to the else branch.
            if (UserChar.IndexOf("{garlevex:adminauthor}")>=0)
            {
                // Strips both tags so that LoopTemplet holds just the per-author template that is
                // repeated for each row.
                LoopTemplet = UserChar.Replace("{garlevex:adminauthor}", "").Replace("{/garlevex:adminauthor}", "");
                // Lists administrators with admin_qx above zero and hdyn=1. Each one gets a count
                // of their articles whose class has CallalorMs news, tuwen or video, and the list
                // is sorted by that count from highest to lowest.
                SqlText = "\r\n"
                    + "select * from (\r\n"
                    + "                    select \r\n"
                    + "                    admin\r\n"
                    + "                    ,(select count(c.CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr b," + AllVar.SjkQz() + "CallalorWzlm c  where b.CallalorYh=a.Admin and b.CallalorDlb=c.CallalorId and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as newcount\r\n"
                    + "                    ,admin_xm" //用户名称
                    + " from " + AllVar.SjkQz() + "CallalorGlcy a \r\n"
                    + "                    where admin_qx>0 and hdyn=1\r\n"
                    + ")newtable order by newcount desc\r\n"
                    + "                    ";

                using (DataTable TAuthor = AldaRaData.GetDataTable(SqlText))
                {
                    foreach (DataRow TRAuthor in TAuthor.Rows)
                    {
                        UName = TRAuthor["admin"].ToString();
                        UNum = TRAuthor["newcount"].ToString();
                        UXm = TRAuthor["admin_xm"].ToString();
                        // An empty or blank display name falls back to the login name, so
                        // [adminauthor:name] is never blank for a row.
                        if (UXm.Trim().Length==0)
                        {
                            UXm = UName;
                        }
                        // The author link points at the default page with get=4 and the login name
                        // as space. It then goes through AldaRaGetSub.SetUrlValue before it is
                        // inserted.
                        LabeTencontent = BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + UName;
                        LabeTencontent = AldaRaGetSub.SetUrlValue(LabeTencontent, "");

                        // This branch fills user, amount, name and href. A [adminauthor:headpic]
                        // placeholder in a bare block stays in the output as literal text.
                        FunContent += LoopTemplet.Replace("[adminauthor:user]", UName).Replace("[adminauthor:amount]", UNum).Replace("[adminauthor:name]", UXm).Replace("[adminauthor:href]", LabeTencontent);
                    }
                }

                // String.Replace swaps every copy of this exact block text, so identical duplicate
                // blocks are filled in one pass. If the query returns no rows, the block is
                // replaced by an empty string.
                CallalorLr = CallalorLr.Replace(UserChar, FunContent);

                #region 获取正则匹配值
                // Searches the updated template for the next block. Because the filled block no
                // longer contains the tag, the loop moves forward.
                UserCharMatch = Regex.Match(CallalorLr, "{garlevex:adminauthor[\\D|\\d]+" + US);
                UserChar = UserCharMatch.ToString();
                if (UserChar.Length > UserChar.IndexOf(US) + US.Length)
                    UserChar = UserChar.Substring(0, UserChar.IndexOf(US) + US.Length);
                #endregion
            }
            else
            {
                #region 获取正则匹配值
                // A sort value shorter than three characters, or a missing one, falls back to
                // descending. An order value shorter than three characters falls back to
                // CallalorJcsjBack, the alias both queries below expose. Example: "sort=up" is kept,
                // "sort=a" becomes " desc".
                string sort = Regex.Match(UserChar, @"sort=(\w+)").ToString().Replace("sort=", "");
                if (sort.Trim().Length<3)
                {
                    sort=" desc";
                }
                string order = Regex.Match(UserChar, @"order=(\w+)").ToString().Replace("order=", "");
                if (order.Trim().Length<3)
                {
                    order=" CallalorJcsjBack";
                }
                // Builds the ORDER BY clause for the outer query. Example: "order=amount sort=asc"
                // gives " Order by amount asc". The values come from \w+, so they hold only word
                // characters.
                string orderby = " Order by "+order+" "+sort;
                
                // "member=1" lists site members from CallalorHysj. Any other number lists
                // administrators from CallalorGlcy. Both queries return name, amount, display name,
                // picture, and date in the same column order, so the row loop can read by
                // position.
                COrderType = Regex.Match(UserChar, "member=\\w+").ToString().Replace("member=", "").Trim();
                // The num attribute sets the row limit. It is reduced to a number by AldaRaGetNum
                // and kept as text in Topnum before StartNum is reused further down.
                string member=Regex.Match(UserChar,"num=\\w+").ToString().Replace("num=","").Trim();
                StartNum = AldaRaFun.AldaRaGetNum(member);
                Topnum=StartNum.ToString();
                // After this line, COrderType holds digits, so only the number 1 selects the
                // member query.
                COrderType = AldaRaFun.AldaRaGetNum(COrderType).ToString(); // 只允许数字
                CColumn = System.Text.RegularExpressions.Regex.Match(UserChar, "column=\\w+").ToString().Replace("column=", "").Trim();
                if (string.IsNullOrEmpty(CColumn))
                {
                    CColumn = "0";
                }
                // "column=dyj" means the current page's first-level class. An empty or zero column
                // counts every article with CallalorLmh above zero.
                if (CColumn.ToLower() == "dyj")
                {
                    CColumn = Dyj;
                }
                // A column value that is not zero is reduced to a number before it goes into SQL.
                // Example: "column=dyj" with Dyj "5" adds " and b.CallalorLmh=5".
                if(CColumn != "0" && !string.IsNullOrEmpty(CColumn))
                {
                    SQLCL = " and b.CallalorLmh=" + AldaRaFun.AldaRaGetNum(CColumn);
                }else{
                    SQLCL = " and b.CallalorLmh>0";
                }
                CBigClass = System.Text.RegularExpressions.Regex.Match(UserChar, "bigclass=\\w+").ToString().Replace("bigclass=", "").Trim();
                // "bigclass=dej" takes the current page's second-level class.
                if (CBigClass == "dej")
                {
                    CBigClass = Dej;
                }
                // StartNum is overwritten here. The num limit survives because Topnum was already
                // copied from it.
                StartNum = AldaRaFun.AldaRaGetNum(CBigClass);         //只允许数字
                CBigClass = StartNum.ToString();
                // A big class above zero adds a CallalorDlb filter. Example: bigclass=12 appends "
                // and b.CallalorDlb=12" to SQLCL.
                if (AldaRaFun.AldaRaGetNum(CBigClass)>0)
                {
                   SQLCL= SQLCL+" and b.CallalorDlb="+CBigClass;
                }
                CSmallClass = System.Text.RegularExpressions.Regex.Match(UserChar, "smallclass=\\w+").ToString().Replace("smallclass=", "").Trim();
                // "smallclass=dsj" takes the current page's third-level class. A value above zero
                // adds a CallalorLb filter in the same way as bigclass.
                if (CSmallClass == "dsj")
                {
                    CSmallClass = Dsj;
                }
                CSmallClass = AldaRaFun.AldaRaGetNum(CSmallClass).ToString(); //只允许数字
                if (AldaRaFun.AldaRaGetNum(CSmallClass)>0)
                {
                    SQLCL = SQLCL + " and b.CallalorLb=" + CSmallClass;
                }
                #endregion

                #region 获取循环体
                LoopTemplet = System.Text.RegularExpressions.Regex.Match(UserChar, "{garlevex:adminauthor(.*)}").ToString();
                if (LoopTemplet == UserChar.Trim())
                {
                    LoopTemplet = UserChar.Split(new char[] { '}' })[0] + "}";
                }
                // Removing the opening tag and the closing tag leaves the row template. Because
                // RtnStr-style cutting happens at the first "}", attribute values cannot contain
                // "}".
                CHaveStr = UserChar.Replace(LoopTemplet, "").Replace(US, "");
                LoopTemplet = CHaveStr;
                #endregion

                #region 替换开始
                // A num of zero means no limit. Otherwise " top N" goes right after select.
                // Example: num=5 gives "select  top 5 * from(".
                if (Topnum=="0")
                {
                    Topnum="";
                }else
                {
                    Topnum=" top "+Topnum;
                }

                if (COrderType == "1")
                {
                    SqlText = "\r\n"
                              + "select " + Topnum + " * from(\r\n"
                              + "select a.CallalorYh,(select count(c.CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr b," + AllVar.SjkQz() + "CallalorWzlm c  where b.CallalorYh=a.CallalorYh " + SQLCL + " and b.CallalorDlb=c.CallalorId and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as amount,CallalorXm,CallalorTp,a.CallalorJcsj,a.CallalorJcsj as CallalorJcsjBack from " + AllVar.SjkQz() + "CallalorHysj a where a.CallalorYn='y'\r\n"
                              + ")newtable \r\n";
                }
                else
                {
                    // The admin query supplies the literal 'n' as CallalorTp, so
                    // [adminauthor:headpic] becomes "n" for administrators. It also exposes
                    // LastDate under both date aliases.
                    SqlText = "\r\n"
                              + "select " + Topnum + " * from(\r\n"
                              + "select admin,(select count(c.CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr b," + AllVar.SjkQz() + "CallalorWzlm c  where b.CallalorYh=a.Admin " + SQLCL + " and b.CallalorDlb=c.CallalorId and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as amount,admin_xm,'n' as CallalorTp,LastDate as CallalorJcsj,LastDate as CallalorJcsjBack from " + AllVar.SjkQz() + "CallalorGlcy a where admin_qx>0 and hdyn=1\r\n"
                              + ")newtable \r\n";
                }
                // The ORDER BY applies to the outer newtable, so order= can name the aliases
                // amount, CallalorJcsj or CallalorJcsjBack.
                SqlText = SqlText + " " + orderby; 


                #region 获取用户名称
                using (DataTable TRow = AldaRaData.GetDataTable(SqlText))
                {
                    foreach (DataRow TRAdmin in TRow.Rows)
                    {
                        // Columns are read by position because the admin and member queries name
                        // them differently: admin or CallalorYh, admin_xm or CallalorXm.
                        UName = TRAdmin[0].ToString();
                        UNum = TRAdmin[1].ToString();
                        UXm = TRAdmin[2].ToString();
                        if (UXm.Trim().Length == 0)
                        {
                            UXm = UName;
                        }
                        // CallalorTp is read by name because both queries expose that alias.
                        UPic = TRAdmin["CallalorTp"].ToString();
                        
                        LabeTencontent = BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + UName;
                        LabeTencontent = AldaRaGetSub.SetUrlValue(LabeTencontent, "");
                        FunContent += LoopTemplet.Replace("[adminauthor:user]", UName).Replace("[adminauthor:amount]", UNum).Replace("[adminauthor:name]", UXm).Replace("[adminauthor:href]", LabeTencontent).Replace("[adminauthor:headpic]", UPic);
                    }
                }
                #endregion


                // This replaces the attribute block, including every identical copy, with the rows
                // built above.
                CallalorLr = CallalorLr.Replace(UserChar, FunContent);

                #region 获取正则匹配值
                // Searches again. When no author block remains, Success is false and the loop
                // ends.
                UserCharMatch = Regex.Match(CallalorLr, "{garlevex:adminauthor[\\D|\\d]+" + US);
                UserChar = UserCharMatch.ToString();
                if (UserChar.Length > UserChar.IndexOf(US) + US.Length)
                    UserChar = UserChar.Substring(0, UserChar.IndexOf(US) + US.Length);
                #endregion
                #endregion
            }
        }
        #endregion

        #region {garlevex:mainmenu}标签
        // UserGroup is set in this block and reused by the attribute menu section below, so that
        // section has to run after this one.
        string UserGroup = string.Empty;
        {
            // The session value matching SysGetSjDir selects the mobile site. Menu entries are
            // then filtered by CallalorSj instead of CallalorYn.
            if(AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesGetPcSjDir) == TalraRa.AllVar.SysGetSjDir){
                UserGroup=" And CallalorSj='y'";
            }else{
                UserGroup=" And CallalorYn='y'";
            }

            US = "{/garlevex:mainmenu}";
            FunContent = "";
            // The "}" right after the tag name limits this search to bare {garlevex:mainmenu}
            // blocks.
            UserChar = "{garlevex:mainmenu}[\\D|\\d]+" + US;

            UserCharMatch = Regex.Match(CallalorLr, UserChar);

            UserChar = UserCharMatch.ToString();

            if (UserChar.Length > UserChar.IndexOf(US) + US.Length)
                UserChar = UserChar.Substring(0, UserChar.IndexOf(US) + US.Length);

            while (UserCharMatch.Success && DtTop.IndexOf(UserChar) == -1)//匹配标签
            {
                int Startpl = 0;
                int startpl2 = 0;
                string LmC = "";
                // The block is found again by plain string search: it runs from the first bare
                // opening tag up to the first closing tag after it.
                Startpl = CallalorLr.IndexOf("{garlevex:mainmenu}");

                LmC = CallalorLr.Substring(Startpl, CallalorLr.Length - Startpl);

                startpl2 = LmC.IndexOf(US) + US.Length;

                UserChar = LmC.Substring(0, startpl2);

                CHaveStr = UserChar.Replace("{garlevex:mainmenu}", "").Replace(US, "");

                // Selects top-level classes (CallalorLb=0) that pass the UserGroup filter, sorted
                // by CallalorPl. The row loop reads the first four columns by position, so their
                // order here matters.
                SqlText = "select CallalorId,CallalorMc,CallalorUrl,CallalorSeoMs,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 " + UserGroup + " order by CallalorPl Asc";
                using (DataTable TRow = AldaRaData.GetDataTable(SqlText))
                {

                    FunContent = "";
                    StartNum = 0;

                    foreach (DataRow TRPageName in TRow.Rows)
                    {
                        // StartNum counts rows from 1, so [mainmenu:count] is 1-based and
                        // [mainmenu:0count] is 0-based. Example: the third row gives count 3 and
                        // 0count 2.
                        StartNum++;

                        TdTitle = TRPageName[1].ToString();
                        TdHref = TRPageName[2].ToString();
                        MainTemp = TRPageName[3].ToString();

                        // The three menu image paths are stored relative to the site and are
                        // prefixed with Fdh.CallalorSsMl.
                        LmXz = Fdh.CallalorSsMl + TRPageName["CallalorLmtOne"].ToString();
                        LmXzLj = Fdh.CallalorSsMl + TRPageName["CallalorLmtTwo"].ToString();
                        LmXzXg = Fdh.CallalorSsMl + TRPageName["CallalorLmtBnt"].ToString();

                        lmxz_fbt = TRPageName["CallalorFbt"].ToString();
                        lmxz_lmms = TRPageName["CallalorLmms"].ToString();

                        // A stored URL longer than two characters is used as it is. Otherwise the
                        // link is built from the class id. Example: an empty CallalorUrl with id 7
                        // becomes GetDefaultFile() + "?DYj=7", passed through SetUrlValue.
                        if (TdHref.Trim().Length > 2)
                        {

                            // The bare form does not fill [mainmenu:class]. That placeholder is
                            // filled only by the attribute form below.
                            LabeTencontent = CHaveStr.Replace("[mainmenu:href]", TdHref).Replace("[mainmenu:subtitle]", lmxz_fbt).Replace("[mainmenu:subremark]",lmxz_lmms).Replace("[mainmenu:lmtone]", LmXz).Replace("[mainmenu:lmttwo]", LmXzLj).Replace("[mainmenu:lmtbnt]", LmXzXg).Replace("[mainmenu:title]", TdTitle).Replace("[mainmenu:id]", TRPageName[0].ToString()).Replace("[mainmenu:demo]", MainTemp).Replace("[mainmenu:0count]", (StartNum - 1).ToString()).Replace("[mainmenu:count]", StartNum.ToString());

                        }
                        else
                        {
                            TdHref = BeltedorGetFun.GetDefaultFile() + "?DYj=" + TRPageName[0].ToString();

                            LabeTencontent = CHaveStr.Replace("[mainmenu:href]", AldaRaGetSub.SetUrlValue(TdHref, "")).Replace("[mainmenu:subtitle]", lmxz_fbt).Replace("[mainmenu:subremark]",lmxz_lmms).Replace("[mainmenu:lmtone]", LmXz).Replace("[mainmenu:lmttwo]", LmXzLj).Replace("[mainmenu:lmtbnt]", LmXzXg).Replace("[mainmenu:title]", TdTitle).Replace("[mainmenu:id]", TRPageName[0].ToString()).Replace("[mainmenu:demo]", MainTemp).Replace("[mainmenu:0count]", (StartNum - 1).ToString()).Replace("[mainmenu:count]", StartNum.ToString());
                        }

                        FunContent += LabeTencontent;

                    }

                    // Every copy of this block text is replaced. An empty class table leaves an
                    // empty string in its place.
                    CallalorLr = CallalorLr.Replace(UserChar, FunContent);

                }

                UserChar = "";

                #region 获取正则匹配值
                // Searches for the next bare menu block in the updated template.
                UserChar = "{garlevex:mainmenu}[\\D|\\d]+" + US;

                UserCharMatch = Regex.Match(CallalorLr, UserChar);

                UserChar = UserCharMatch.ToString();

                if (UserChar.Length > UserChar.IndexOf(US) + US.Length)
                    UserChar = UserChar.Substring(0, UserChar.IndexOf(US) + US.Length);
                #endregion


            }
        }

        #endregion

        #region 分类页面菜单条标签
        US = "{/garlevex:mainmenu}";
        // Without "}" after the tag name, this matches the attribute form, for example
        // "{garlevex:mainmenu home=Home class=a checked=on}". Bare tags are already replaced by
        // the section above.
        UserChar = "{garlevex:mainmenu[\\D|\\d]+" + US;
        FunContent = "";
        string HomeStr = "";
        string ClassStr = "";
        string CheckStr = "";
        string RtnStr = "";
        UserCharMatch = Regex.Match(CallalorLr, UserChar);

        UserChar = UserCharMatch.ToString();

        if (UserChar.Length > UserChar.IndexOf(US) + US.Length)
            UserChar = UserChar.Substring(0, UserChar.IndexOf(US) + US.Length);
        StartNum = 0;
        while (UserCharMatch.Success && DtTop.IndexOf(UserChar) == -1)//匹配标签
        {

            #region 判断参数that
            // Each attribute value is read by a regex that needs a space after it, except checked,
            // which needs "}" after it. Example: "home=Home class=a checked=on}" gives Home, a and
            // on. A home or class value written directly before "}" does not match, so that value
            // becomes empty.
            if (UserChar.Contains("home="))
            {
                Match mTemp = Regex.Match(UserChar, @"home=(\w+) ");
                HomeStr = mTemp.ToString().Replace("home=", "").Replace(" ", "");
            }
            else
            {
                HomeStr = "";

            }

            if (UserChar.Contains("class="))
            {
                Match mTemp = Regex.Match(UserChar, @"class=(\w+) ");
                ClassStr = mTemp.ToString().Replace("class=", "").Replace(" ", "");

            }
            else
            {
                ClassStr = "";
            }
            if (UserChar.Contains("checked="))
            {
                Match mTemp = Regex.Match(UserChar, @"checked=(\w+)}");
                CheckStr = mTemp.ToString().Replace("checked=", "").Replace("}", "");

            }
            else
            {
                CheckStr = "";
            }

            #endregion
            // 信息条开头标记
            RtnStr = UserChar.Substring(0, UserChar.IndexOf("}") + 1);

            // 信息条模板
            CHaveStr = UserChar.Replace(RtnStr, "").Replace(US, "").Replace(UserChar, "").Replace(US, "");

            // Uses the same class query and UserGroup filter as the bare menu section, so both
            // menu forms list the same classes in the same order.
            SqlText = "select CallalorId,CallalorMc,CallalorUrl,CallalorSeoMs,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 "+UserGroup+" order by CallalorPl Asc";
            using (DataTable TRow = AldaRaData.GetDataTable(SqlText))
            {
                FunContent = "";
                StartNum = 0;

                // The home entry is marked with the checked class only when Dyj is "0". On a class
                // page it gets the plain class. Example: Dyj "0" and checked=on give class="on".
                if (Dyj != "0")
                {
                    MenuClass = "class=\"" + ClassStr + "\"";

                }
                else
                {
                    MenuClass = "class=\"" + CheckStr + "\"";
                }
                // The home entry is rendered before any class row, with StartNum 0, so its count
                // is 0 and its 0count is -1. Its href is WXHTTP plus "m/" on the mobile site, and
                // WXHTTP alone otherwise. [mainmenu:demo] here takes whatever MainTemp holds from
                // earlier in the method, or "" if nothing set it.
                if (AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesGetPcSjDir) == TalraRa.AllVar.SysGetSjDir)
                {
                    LabeTencontent = CHaveStr.Replace("[mainmenu:href]", WXHTTP + "m/").Replace("[mainmenu:title]", HomeStr).Replace("[mainmenu:class]", MenuClass).Replace("[mainmenu:count]", StartNum.ToString()).Replace("[mainmenu:demo]", MainTemp).Replace("[mainmenu:0count]", (StartNum - 1).ToString());
                }
                else
                {
                    LabeTencontent = CHaveStr.Replace("[mainmenu:href]", WXHTTP).Replace("[mainmenu:title]", HomeStr).Replace("[mainmenu:class]", MenuClass).Replace("[mainmenu:count]", StartNum.ToString()).Replace("[mainmenu:demo]", MainTemp).Replace("[mainmenu:0count]", (StartNum - 1).ToString());
                }
                
                FunContent += LabeTencontent;

                foreach (DataRow TRPageName in TRow.Rows)
                {
                    StartNum++;

                    // The row whose id equals Dyj gets the checked class, and the other rows get
                    // the plain class. Example: with Dyj "7", only class 7 is rendered with
                    // class="on".
                    if (Dyj != TRPageName[0].ToString())
                    {
                        MenuClass = "class=\"" + ClassStr + "\"";

                    }
                    else
                    {
                        MenuClass = "class=\"" + CheckStr + "\"";
                    }

                    TdHref = TRPageName[2].ToString();
                    TdTitle = TRPageName[1].ToString();
                    MainTemp = TRPageName[3].ToString();

                    LmXz = Fdh.CallalorSsMl + TRPageName["CallalorLmtOne"].ToString();
                    LmXzLj = Fdh.CallalorSsMl + TRPageName["CallalorLmtTwo"].ToString();
                    LmXzXg = Fdh.CallalorSsMl + TRPageName["CallalorLmtBnt"].ToString();
                    lmxz_fbt = TRPageName["CallalorFbt"].ToString();
                    lmxz_lmms = TRPageName["CallalorLmms"].ToString();

                    // Applies the same link rule as the bare section: a stored URL longer than two
                    // characters is used directly, otherwise a DYj link is built from the class
                    // id.
                    if (TdHref.Trim().Length > 2)
                    {

                        LabeTencontent = CHaveStr.Replace("[mainmenu:href]", TdHref).Replace("[mainmenu:id]", TRPageName[0].ToString()).Replace("[mainmenu:subtitle]", lmxz_fbt).Replace("[mainmenu:subremark]", lmxz_lmms).Replace("[mainmenu:lmtone]", LmXz).Replace("[mainmenu:lmttwo]", LmXzLj).Replace("[mainmenu:lmtbnt]", LmXzXg).Replace("[mainmenu:title]", TdTitle).Replace("[mainmenu:class]", MenuClass).Replace("[mainmenu:count]", StartNum.ToString()).Replace("[mainmenu:demo]", MainTemp).Replace("[mainmenu:0count]", (StartNum - 1).ToString());

                    }
                    else
                    {
                        TdHref = BeltedorGetFun.GetDefaultFile() + "?DYj=" + TRPageName[0].ToString();

                        LabeTencontent = CHaveStr.Replace("[mainmenu:href]", AldaRaGetSub.SetUrlValue(TdHref, "")).Replace("[mainmenu:id]", TRPageName[0].ToString()).Replace("[mainmenu:subtitle]", lmxz_fbt).Replace("[mainmenu:subremark]", lmxz_lmms).Replace("[mainmenu:lmtone]", LmXz).Replace("[mainmenu:lmttwo]", LmXzLj).Replace("[mainmenu:lmtbnt]", LmXzXg).Replace("[mainmenu:title]", TdTitle).Replace("[mainmenu:class]", MenuClass).Replace("[mainmenu:count]", StartNum.ToString()).Replace("[mainmenu:demo]", MainTemp).Replace("[mainmenu:0count]", (StartNum - 1).ToString());
                    }

                    FunContent += LabeTencontent;

                }

                // This replaces the attribute block, with the home entry first and then one entry
                // per class row.
                CallalorLr = CallalorLr.Replace(UserChar, FunContent);

            }

            UserChar = "";

            #region 获取正则匹配值
            // Searches again. Filled blocks no longer contain the tag, so the loop ends when none
            // is left.
            UserChar = "{garlevex:mainmenu[\\D|\\d]+" + US;

            UserCharMatch = Regex.Match(CallalorLr, UserChar);

            UserChar = UserCharMatch.ToString();

            if (UserChar.Length > UserChar.IndexOf(US) + US.Length)
                UserChar = UserChar.Substring(0, UserChar.IndexOf(US) + US.Length);
            #endregion



        }
        #endregion


        // Returns the template with the author and menu blocks expanded.
        return CallalorLr;
    }


    #region 相册标签
    /// <summary> 
    /// 相册标签
    /// </summary>
    /// <param name="CallalorLr">模版源文件</param>
    /// <param name="Dym">页面名称</param>
    /// <param name="Dyj">一级分类</param>
    /// <param name="Dej">二级分类</param>
    /// <param name="Dsj">三级分类</param>
    /// <param name="Did">文章ID</param>
    /// <param name="Dzj">作者</param>
    /// <param name="Dlr">录入</param>
    /// <returns>替换后内容</returns>
    public string GarleVexPhotoAlbum(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
    {
        string SqlText, ArticleMark, LableEndStr;
        string DtTop = "";
        // 返回条数
        string RtnNumber = "0";
        //定义返回ID
        string TypeId = "0";
        // 信息条开头标记
        string MathlTemp;
        // 信息条模板
        string beltedorPhotoLabelEndStr;
        string PhotoUrl, PhotoTitle;
        string PhotoContent = "";

        LableEndStr = "{/garlevex:photoalbum}";
        // Uses the same greedy any-character pattern as the menu tags. The match is cut back to
        // the first closing tag just below.
        ArticleMark = "{garlevex:photoalbum[\\D|\\d]+" + LableEndStr;
        Match beltedorMatch = Regex.Match(CallalorLr, ArticleMark);
        ArticleMark = beltedorMatch.ToString();

        if (ArticleMark.Length > ArticleMark.IndexOf(LableEndStr) + LableEndStr.Length)
            ArticleMark = ArticleMark.Substring(0, ArticleMark.IndexOf(LableEndStr) + LableEndStr.Length);
        while (beltedorMatch.Success && DtTop.IndexOf(ArticleMark) == -1)//匹配标签
        {
            ArticleMark = ArticleMark.Substring(0, ArticleMark.IndexOf(LableEndStr) + LableEndStr.Length);

            // The greedy "(.*)}" can run past the opening tag to the last "}" on the same line.
            // When the whole block sits on one line, the match equals the block, so the opening
            // tag is cut at its first "}" instead. Example: "{garlevex:photoalbum num=3}<img
            // src=[photoes:photourl]>{/garlevex:photoalbum}" gives "{garlevex:photoalbum num=3}".
            MathlTemp = Regex.Match(ArticleMark, "{garlevex:photoalbum(.*)}").ToString();
            if (MathlTemp == ArticleMark.Trim())
            {
                MathlTemp = ArticleMark.Split(new char[] { '}' })[0] + "}";
            }

            // Removing the opening tag and the closing tag leaves the per-photo template that is
            // repeated for each row.
            beltedorPhotoLabelEndStr = ArticleMark.Replace(MathlTemp, "").Replace(LableEndStr, "");

            // These values are reset for each block, so attributes from one album tag do not carry
            // over to the next one.
            RtnNumber = "0";
            TypeId = "0";
            // 获取返回条数
            if (MathlTemp.IndexOf("num=") > 0)
            {
                int BeltedorNum = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(ArticleMark, @"num=(\w+)").ToString().Replace("num=", ""));
                RtnNumber = BeltedorNum.ToString();
            }
            if (MathlTemp.IndexOf("id=") > 0)
            {
                TypeId = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(ArticleMark, @"id=(\w+)").ToString().Replace("id=", "")).ToString();
            }

            // With no id attribute, or an id of zero, the current article id Did is used. A null
            // Did is treated as "".
            if (TypeId == "0")
            {
                TypeId = AldaRaSub.AldaRaFun.AldaRaGetNum(Did ?? "").ToString();
            }

            // The count query comes first. When the article has no photos, PhotoContent stays
            // empty and the block is replaced by an empty string.
            SqlText = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + TypeId;
            if (AldaRaData.CountCmd(SqlText) > 0)
            {
                // RtnNumber "0" means return every photo, ordered by CallalorPl. Any other value
                // limits the result to that many rows.
                if (RtnNumber == "0")
                {
                    SqlText = "select CallalorTp,CallalorTm from " + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + TypeId + " Order By CallalorPl asc";
                }
                else
                {
                    // A positive num limits the rows. The Top keyword and the count are joined
                    // with AllVar.DVarKg.
                    SqlText = "select Top" + AllVar.DVarKg + RtnNumber + " CallalorTp,CallalorTm from " + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + TypeId + " Order By CallalorPl asc";
                }

                using (DataTable TPhoto = AldaRaData.GetDataTable(SqlText))
                {
                    foreach (DataRow TRPhoto in TPhoto.Rows)
                    {
                        // Photo paths are stored relative to the site and are prefixed with
                        // Fdh.CallalorSsMl.
                        PhotoUrl = Fdh.CallalorSsMl + TRPhoto[0].ToString();
                        PhotoTitle = TRPhoto[1].ToString();
                        // Appends one filled copy of the row template for each photo, keeping the
                        // CallalorPl order.
                        PhotoContent += beltedorPhotoLabelEndStr.Replace("[photoes:photourl]", PhotoUrl).Replace("[photoes:phototitle]", PhotoTitle);
                    }
                }
            }

            //清除多余
            PhotoContent = PhotoContent.Replace("[photoes:photourl]", "");

            PhotoContent = PhotoContent.Replace("[photoes:phototitle]", "");

            // Every copy of this exact block text is replaced with the built photo list.
            CallalorLr = CallalorLr.Replace(ArticleMark, PhotoContent);

            // Cleared so that the next album block starts with empty content.
            PhotoContent = "";

            #region 获取正则匹配值
            // Searches for the next album block in the updated template.
            beltedorMatch = Regex.Match(CallalorLr, "{garlevex:photoalbum[\\D|\\d]+" + LableEndStr);

            ArticleMark = beltedorMatch.ToString();

            if (ArticleMark.Length > ArticleMark.IndexOf(LableEndStr) + LableEndStr.Length)
                ArticleMark = ArticleMark.Substring(0, ArticleMark.IndexOf(LableEndStr) + LableEndStr.Length);
            #endregion
        }


        // Returns the template with all album blocks expanded.
        return CallalorLr;
    }
    #endregion

}

}
