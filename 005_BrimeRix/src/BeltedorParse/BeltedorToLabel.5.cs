/*
 * Expands three kinds of template blocks in a page's text by replacing each block with rows from
 * the database: author lists ({aldara:adminauthor}), the site's main navigation
 * ({aldara:mainmenu}) and photo albums ({aldara:photoalbum}). Each method works the same way: it
 * matches the first block, cuts it at its first closing tag, splits off the opening tag to get the
 * row template, fills that template's placeholders once per data row, puts the joined result in
 * place of the block, and searches again until no block is left. The page text comes in as
 * CallalorLr and goes back out with the blocks expanded. Hegr supplies the current request's ids,
 * and Gh supplies the language code, the site root path and the device directory. In
 * GarleVexMainMenu the author blocks are expanded first, then the bare main-menu form, and then
 * the form with attributes.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using TalraRa.AdminManage;
using TalraRa;
using PrideRen;
using AldaRaSub;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using FennoNor;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// 转换标签指定内容
    /// </summary>
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// 处理管理员循环
        /// 网站主导航菜单 {aldara:mainmenu}
        /// </summary>
        public string GarleVexMainMenu(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            #region 前期变量定义
            // Current request ids: TmpClass (Dyj) marks the selected menu item and resolves
            // column=dyj, TmpMs (Dej) resolves bigclass=dej, and TmpTitle (Dsj) resolves
            // smallclass=dsj; TmpMs and TmpTitle are reused for row data later.
            string TmpClass = Hegr.Dyj.ToString();
            string TmpMs = Hegr.Dej.ToString();
            string TmpTitle = Hegr.Dsj.ToString();

            //page表ID
            string TmpPageID = Hegr.Did.ToString();
            string TmpPageNum = Hegr.Dym.ToString();
            string TmpPageSubjectCount = Hegr.Dzj.ToString();
            string TmpPageSize = Hegr.Dlr.ToString();
            //自定义的页面大小
            string TmpLabelPageSize = Hegr.Dzl.ToString();
            string TmpGroup = Hegr.Dzt.ToString();
            string TmpUrlPath = Hegr.CallalorGjc.ToString();
            string TmpSpaceHome = Hegr.Space;


            string TmpName, regexStr, tmpStr, MainMenuRNT, RefField, CallalorUrl, Tmpmain, finStr, FooterStr, Sqlstr;
            string CallalorXm, CallalorShzt, CallalorLrr, CallalorSjmc, CallalorPhoto;
            string CallalorMc, CallalorSeoMs, CallalorLb, CallalorSubTitle, CallalorSubRemark;
            string TmpSql = "";
            string TmpOrder = "";
            string RNT1 = "";
            string rnt2 = "";
            string OldParse = "";
            // Single quotes are doubled so the language code can be placed between quotes in the
            // SQL text; the + "" turns a null code into an empty string first.
            string TmpLanguageCode = (Gh.BeltedorNowLanguageCode + "").Replace("'", "''");
            string TmpTbName = "";
            int i = 0;
            Match m;
            Tmpmain = string.Empty;
            regexStr = string.Empty;
            tmpStr = string.Empty;
            MainMenuRNT = "";
            RefField = "";
            TmpName = "";
            TmpTbName = "";
            CallalorSeoMs = "";
            CallalorLb = "0";
            Tmpmain = string.Empty;
            RefField = string.Empty;
            CallalorPhoto = "0";
            CallalorMc = "";


            // Site root path, put in front of stored relative paths such as the column images.
            CallalorUrl = Gh.GhCallalorBeltedor.CallalorSsMl;
            finStr = "";
            #region 管理员功能标签
            FooterStr = "{/aldara:adminauthor}";
            // The greedy pattern runs to the last closing tag in the page, so the next step cuts
            // the match back to the first block.
            regexStr = "{aldara:adminauthor[\\D|\\d]+" + FooterStr;
            Match m2 = System.Text.RegularExpressions.Regex.Match(CallalorLr, regexStr);
            tmpStr = m2.ToString();
            // Example: for "{aldara:adminauthor}A{/aldara:adminauthor} x
            // {aldara:adminauthor}B{/aldara:adminauthor}" the match spans both blocks, and this
            // cut keeps only the text up to the end of the first closing tag.
            if (tmpStr.Length > tmpStr.IndexOf(FooterStr) + FooterStr.Length)
                tmpStr = tmpStr.Substring(0, tmpStr.IndexOf(FooterStr) + FooterStr.Length);
            // Each pass replaces the current block in CallalorLr and then searches again, so the
            // loop ends once no block is left to match.
            while (m2.Success && OldParse.IndexOf(tmpStr) == -1)
            {
                finStr = "";
                // The bare opening tag with no attributes takes this branch. It lists every
                // administrator with admin_qx > 0 and hdyn = 1, ranked by article count; the else
                // branch reads sort, order, member, num, column, bigclass and smallclass
                // attributes.
                if (tmpStr.IndexOf("{aldara:adminauthor}") >= 0)
                {
                    Tmpmain = tmpStr.Replace("{aldara:adminauthor}", "").Replace("{/aldara:adminauthor}", "");
                    // For each administrator, newcount counts the articles written by that user in
                    // the current language whose column (CallalorWzlm) has mode news, tuwen or
                    // video.
                    Sqlstr = @"
select * from (
                    select 
                    admin
                    ,(select count(c.CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr b," + AllVar.SjkQz() + "CallalorWzlm c  where b.CallalorYydh=c.CallalorYydh and b.CallalorYydh='" + TmpLanguageCode + @"' and b.CallalorYh=a.Admin and b.CallalorDlb=c.CallalorId and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as newcount
                    ,admin_xm from " + AllVar.SjkQz() + @"CallalorGlcy a
                    where admin_qx> 0 and hdyn = 1
)newtable order by newcount desc
                    ";
                    using (DataTable dt = AldaRaData.GetDataTable(Sqlstr))
                    {
                        foreach (DataRow myrow in dt.Rows)
                        {
                            CallalorXm = myrow["admin"].ToString();
                            CallalorLb = myrow["newcount"].ToString();
                            CallalorMc = myrow["admin_xm"].ToString();
                            // An empty or blank display name falls back to the login name, so
                            // [adminauthor:name] is never left empty.
                            if (CallalorMc.Trim().Length == 0)
                            {
                                CallalorMc = CallalorXm;
                            }
                            // The author link opens the user's space page (get=4) through the
                            // default file, with URL rewriting applied by SetUrlValue.
                            MainMenuRNT = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + CallalorXm, Gh);
                            finStr = finStr + Tmpmain.Replace("[adminauthor:user]", CallalorXm).Replace("[adminauthor:amount]", CallalorLb).Replace("[adminauthor:name]", CallalorMc).Replace("[adminauthor:href]", MainMenuRNT);
                        }
                    }
                    // Only the first occurrence of the block text is replaced; if the same block
                    // text appears again, the next search finds it.
                    CallalorLr = CallalorLr.Replace(tmpStr, finStr);
                    m2 = System.Text.RegularExpressions.Regex.Match(CallalorLr, regexStr);
                    tmpStr = m2.ToString();
                }
                else
                {
                    //增加排序
                    string sort = System.Text.RegularExpressions.Regex.Match(tmpStr, @"sort=(\w+)").ToString().Replace("sort=", "");
                    if (sort.Trim().Length < 3)
                    {
                        sort = " desc";
                    }
                    // The same rule applies to order=: a missing value or one shorter than three
                    // characters falls back to the CallalorJcsjBack column.
                    string order = System.Text.RegularExpressions.Regex.Match(tmpStr, @"order=(\w+)").ToString().Replace("order=", "");
                    // The default order column CallalorJcsjBack is an alias that both the member
                    // and the administrator query provide.
                    if (order.Trim().Length < 3)
                    {
                        order = " CallalorJcsjBack";
                    }
                    // With both defaults this gives " Order by  CallalorJcsjBack  desc". It is
                    // appended after the outer query at the end, so it sorts the rows of newtable.
                    TmpOrder = " Order by " + order + " " + sort;


                    //读取是否查询会员
                    string TmpSearchMember = System.Text.RegularExpressions.Regex.Match(tmpStr, @"member=\w+").ToString().Replace("member=", "");
                    //读取调用数量
                    string TmpLabelNum = System.Text.RegularExpressions.Regex.Match(tmpStr, @"num=\w+").ToString().Replace("num=", "");

                    // The num= value is normalized through AldaRaGetNum. That number is later used
                    // as the row cap for both halves of the paging wrapper.
                    TmpLabelNum = AldaRaFun.AldaRaGetNum(TmpLabelNum).ToString();

                    // After normalization, only the text "1" selects the member query below.
                    TmpSearchMember = AldaRaFun.AldaRaGetNum(TmpSearchMember).ToString();

                    //读取TmpSql
                    string TmpDef = System.Text.RegularExpressions.Regex.Match(tmpStr, @"column=\w+").ToString().Replace("column=", "");
                    if (string.IsNullOrEmpty(TmpDef))
                        TmpDef = "0";
                    // The keyword "dyj" is matched without regard to case and takes the current
                    // request's Dyj value; bigclass=dej and smallclass=dsj below are compared with
                    // exact case.
                    if (TmpDef.ToLower() == "dyj")
                        TmpDef = TmpClass;
                    TmpDef = AldaRaFun.AldaRaGetNum(TmpDef).ToString();
                    // A nonzero column= limits the counted articles to that CallalorLmh value.
                    // Otherwise any positive CallalorLmh is counted.
                    if ((TmpDef != "0") && (!string.IsNullOrEmpty(TmpDef)))
                        TmpSql = " and b.CallalorLmh=" + TmpDef;
                    else
                        TmpSql = " and b.CallalorLmh>0";

                    //判断是否含有大类
                    TmpDef = System.Text.RegularExpressions.Regex.Match(tmpStr, @"bigclass=\w+").ToString().Replace("bigclass=", "");
                    // bigclass=dej takes the current Dej value. A value that normalizes to a
                    // positive number adds a filter on b.CallalorDlb; anything else adds no
                    // filter.
                    if ((TmpDef == "dej"))
                    {
                        TmpDef = TmpMs;
                    }
                    TmpDef = AldaRaFun.AldaRaGetNum(TmpDef).ToString();
                    if (AldaRaFun.AldaRaGetNum(TmpDef) > 0)
                        TmpSql += " and b.CallalorDlb=" + TmpDef;



                    //判断是否含有小类
                    TmpDef = System.Text.RegularExpressions.Regex.Match(tmpStr, @"smallclass=\w+").ToString().Replace("smallclass=", "");
                    // smallclass=dsj takes the current Dsj value. A positive result adds a filter
                    // on b.CallalorLb.
                    if ((TmpDef == "dsj"))
                    {
                        TmpDef = TmpTitle;
                    }
                    TmpDef = AldaRaFun.AldaRaGetNum(TmpDef).ToString();
                    if (AldaRaFun.AldaRaGetNum(TmpDef) > 0)
                        TmpSql += " and b.CallalorLb=" + TmpDef;

                    // Without RegexOptions.Singleline, "." stops at line breaks, so on a one-line
                    // block this greedy match reaches the last "}" and equals the whole block.
                    Tmpmain = System.Text.RegularExpressions.Regex.Match(tmpStr, @"{aldara:adminauthor(.*)}").ToString();
                    if (Tmpmain == tmpStr.Trim())
                    {
                        // In that case the opening tag is taken as the text up to the first "}".
                        // Example: "{aldara:adminauthor
                        // num=5}<li>[adminauthor:name]</li>{/aldara:adminauthor}" gives the
                        // opening tag "{aldara:adminauthor num=5}" and the row template
                        // "<li>[adminauthor:name]</li>".
                        Tmpmain = tmpStr.Split('}')[0] + "}";
                    }
                    Tmpmain = tmpStr.Replace(Tmpmain, "").Replace(FooterStr, "");
                    // member=1 lists members from CallalorHysj. Any other value lists
                    // administrators.
                    if (TmpSearchMember == "1")
                    {
                        // The paging prefix from BeltedorGetPageTopRecord (hdhini) goes right
                        // after select, and its suffix (hdhend) is appended after the ORDER BY, so
                        // the num= cap covers the whole wrapped query.
                        Sqlstr = @"
                        select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaFun.AldaRaGetNum(TmpLabelNum), 1, BeltedorMainEnum.BeltedorDataType.hdhini, 1) + @" * from(
                        select a.CallalorYh,(select count(c.CallalorId) 
                        from 
                        " + AllVar.SjkQz() + @"CallalorWzlr b,
                         " + AllVar.SjkQz() + @"CallalorWzlm c  
                        where 
                         b.CallalorYh=a.CallalorYh " + TmpSql + " and b.CallalorDlb=c.CallalorId and b.CallalorYydh=c.CallalorYydh and b.CallalorYydh='" + TmpLanguageCode + @"'
                         and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as amount
                        ,CallalorXm,CallalorTp,a.CallalorJcsj,a.CallalorJcsj as CallalorJcsjBack 
                        from " + AllVar.SjkQz() + @"CallalorHysj a 
                        where a.CallalorYn='y'
                        )newtable 
                        ";
                    }
                    else
                    {
                        // The administrator query selects admins with admin_qx > 0 and bqyn = 1,
                        // which differs from the bare form's hdyn = 1. It returns the fixed photo
                        // value 'n' and exposes LastDate under both date names, so the same ORDER
                        // BY aliases work in both queries.
                        Sqlstr = @"
                        select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaFun.AldaRaGetNum(TmpLabelNum), 1, BeltedorMainEnum.BeltedorDataType.hdhini, 1) + @" * from(
                        select admin,(select count(c.CallalorId) 
                        from " + AllVar.SjkQz() + @"CallalorWzlr b,
                         " + AllVar.SjkQz() + @"CallalorWzlm c  
                        where 
                         b.CallalorYh=a.Admin " + TmpSql + " and b.CallalorDlb=c.CallalorId and b.CallalorYydh=c.CallalorYydh and b.CallalorYydh='" + TmpLanguageCode + @"' 
                        and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as amount
                        ,admin_xm,'n' as CallalorTp,LastDate as CallalorJcsj,LastDate as CallalorJcsjBack 
                        from " + AllVar.SjkQz() + @"CallalorGlcy a 
                        where admin_qx>0 and bqyn=1
                        )newtable 
                        ";
                    }

                    Sqlstr = Sqlstr + " " + TmpOrder + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaFun.AldaRaGetNum(TmpLabelNum), 1, BeltedorMainEnum.BeltedorDataType.hdhend, 1);
                    using (DataTable DtHuiYuanArray = AldaRaData.GetDataTable(Sqlstr))
                    {
                        foreach (DataRow myrow in DtHuiYuanArray.Rows)
                        {
                            // Columns are read by position: 0 is the user, 1 is amount and 2 is
                            // the display name. Both queries must keep this column order.
                            CallalorXm = myrow[0].ToString();
                            CallalorLb = myrow[1].ToString();
                            CallalorMc = myrow[2].ToString();
                            if (CallalorMc.Trim().Length == 0)
                            {
                                CallalorMc = CallalorXm;
                            }

                            // For members, CallalorTp is the stored photo value; for
                            // administrators it is always 'n'.
                            CallalorPhoto = myrow["CallalorTp"].ToString();

                            MainMenuRNT = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + CallalorXm, Gh);
                            finStr = finStr + Tmpmain.Replace("[adminauthor:user]", CallalorXm).Replace("[adminauthor:amount]", CallalorLb).Replace("[adminauthor:name]", CallalorMc).Replace("[adminauthor:href]", MainMenuRNT).Replace("[adminauthor:headpic]", CallalorPhoto);
                        }
                    }
                    // The expanded rows replace the block, and the page is searched again for the
                    // next author block.
                    CallalorLr = CallalorLr.Replace(tmpStr, finStr);
                    m2 = System.Text.RegularExpressions.Regex.Match(CallalorLr, regexStr);
                    tmpStr = m2.ToString();
                }


            }
            #endregion 管理员功能标签

            #endregion 前期变量定义

            #region 判定是否后台请求
            // TmpPageID no longer holds the page id from here on; it is rebuilt as the extra WHERE
            // text for the column queries below.
            TmpPageID = "";
            // TmpPageID is reused as a SQL filter fragment. Mobile requests keep columns with
            // CallalorSj='y', others keep CallalorYn='y', and both are limited to the current
            // language code.
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                TmpPageID = " And CallalorSj='y'";
            }
            else
            {
                TmpPageID = " And CallalorYn='y'";
            }
            TmpPageID = TmpPageID + " and CallalorYydh='" + TmpLanguageCode + "'";
            #endregion 判定是否后台请求
            #region 主菜单生成----如果没有主栏目及自定义非系统栏目才生成

            #region 主菜单生成--------网站主级栏目
            FooterStr = "{/aldara:mainmenu}";
            finStr = "";
            // This first pass takes only the bare {aldara:mainmenu} form, with the brace right
            // after the name. The later pass at the "{aldara:mainmenu" pattern also matches this
            // form, so the bare blocks must be consumed here first or they would be rendered with
            // the highlighting rules instead.
            regexStr = "{aldara:mainmenu}[\\D|\\d]+" + FooterStr;
            // The same first-block cut is used here: the greedy match is trimmed to end at the
            // first closing tag.
            m = System.Text.RegularExpressions.Regex.Match(CallalorLr, regexStr);
            tmpStr = m.ToString();
            if (tmpStr.Length > tmpStr.IndexOf(FooterStr) + FooterStr.Length)
            {
                tmpStr = tmpStr.Substring(0, tmpStr.IndexOf(FooterStr) + FooterStr.Length);
            }
            while (m.Success && OldParse.IndexOf(tmpStr) == -1)
            {
                // The row template is everything between the bare opening tag and the closing tag.
                Tmpmain = tmpStr.Replace("{aldara:mainmenu}", "").Replace(FooterStr, "");
                //网站主栏目


                Sqlstr = @"select CallalorId,CallalorMc,CallalorUrl,CallalorSeoMs,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + AllVar.SjkQz() + @"CallalorWzlm where CallalorLb=0 and CallalorYymx=1 " + TmpPageID + " order by CallalorPl Asc";
                using (DataTable dt = AldaRaData.GetDataTable(Sqlstr))
                {
                    finStr = "";
                    i = 0;
                    foreach (DataRow myrow in dt.Rows)
                    {
                        // i starts at 1 for the first row, so [mainmenu:count] is 1-based and
                        // [mainmenu:0count] is 0-based; for the third column these are 3 and 2.
                        i++;
                        TmpTitle = myrow[1].ToString();
                        TmpMs = myrow[2].ToString();
                        CallalorSeoMs = myrow[3].ToString();
                        // The three column image paths are prefixed with the site root path.
                        CallalorShzt = CallalorUrl + myrow["CallalorLmtOne"].ToString();
                        CallalorLrr = CallalorUrl + myrow["CallalorLmtTwo"].ToString();
                        CallalorSjmc = CallalorUrl + myrow["CallalorLmtBnt"].ToString();
                        CallalorSubTitle = myrow["CallalorFbt"].ToString();
                        CallalorSubRemark = myrow["CallalorLmms"].ToString();


                        // A stored URL longer than two characters is used as the link exactly as
                        // stored. Otherwise the link points to the default file with ?DYj=<column
                        // id> and is passed through SetUrlValue.
                        if (TmpMs.Trim().Length > 2)
                            MainMenuRNT = Tmpmain.Replace("[mainmenu:href]", TmpMs).Replace("[mainmenu:subtitle]",
                                CallalorSubTitle).Replace("[mainmenu:subremark]", CallalorSubRemark).Replace("[mainmenu:lmtone]", CallalorShzt).Replace("[mainmenu:lmttwo]", CallalorLrr).Replace("[mainmenu:lmtbnt]", CallalorSjmc).Replace("[mainmenu:title]",
                                TmpTitle).Replace("[mainmenu:id]", myrow[0].ToString()).Replace("[mainmenu:demo]", CallalorSeoMs).Replace("[mainmenu:0count]", (i - 1).ToString()).Replace("[mainmenu:count]", i.ToString());
                        else
                        {
                            TmpMs = BeltedorGetFun.GetDefaultFile() + "?DYj=" + myrow[0].ToString();


                            MainMenuRNT = Tmpmain.Replace("[mainmenu:href]", AldaRaGetSub.SetUrlValue(TmpMs, Gh)).Replace("[mainmenu:subtitle]",
                                CallalorSubTitle).Replace("[mainmenu:subremark]", CallalorSubRemark).Replace("[mainmenu:lmtone]", CallalorShzt).Replace("[mainmenu:lmttwo]", CallalorLrr).Replace("[mainmenu:lmtbnt]", CallalorSjmc).Replace("[mainmenu:title]",
                                TmpTitle).Replace("[mainmenu:id]", myrow[0].ToString()).Replace("[mainmenu:demo]", CallalorSeoMs).Replace("[mainmenu:0count]", (i - 1).ToString()).Replace("[mainmenu:count]", i.ToString());
                        }

                        finStr = finStr + MainMenuRNT;
                    }



                    // The block text is swapped for the concatenated rows. A column list with no
                    // rows leaves an empty string in its place.
                    CallalorLr = CallalorLr.Replace(tmpStr, finStr);
                    dt.Clear();
                    dt.Dispose();
                }


                tmpStr = "";
                regexStr = "{aldara:mainmenu}[\\D|\\d]+" + FooterStr;
                m = System.Text.RegularExpressions.Regex.Match(CallalorLr, regexStr);
                tmpStr = m.ToString();
                if (tmpStr.Length > tmpStr.IndexOf(FooterStr) + FooterStr.Length)
                {
                    tmpStr = tmpStr.Substring(0, tmpStr.IndexOf(FooterStr) + FooterStr.Length);
                }
            }

            #endregion 主菜单生成--------网站主级栏目

            #region 主菜单生成--------主菜单当前样式判定
            Tmpmain = "";
            RefField = "";
            TmpName = "";
            TmpTbName = "";
            CallalorLb = "0";
            Tmpmain = string.Empty;
            RefField = string.Empty;
            finStr = "";
            // The pattern no longer requires "}" right after the tag name, so it matches blocks
            // with attributes such as home=, class= and checked=.
            regexStr = "{aldara:mainmenu[\\D|\\d]+" + FooterStr;
            m = System.Text.RegularExpressions.Regex.Match(CallalorLr, regexStr);
            tmpStr = m.ToString();
            if (tmpStr.Length > tmpStr.IndexOf(FooterStr) + FooterStr.Length)
            {
                tmpStr = tmpStr.Substring(0, tmpStr.IndexOf(FooterStr) + FooterStr.Length);
            }
            i = 0;
            while (m.Success && OldParse.IndexOf(tmpStr) == -1)
            {

                // The home= value must be followed by a space, because the pattern ends in a
                // space. Example: "{aldara:mainmenu home=Home class=nav checked=cur}" gives
                // "Home"; without the space the value is empty and no home item is produced.
                if (tmpStr.IndexOf("home=") > 0)
                {
                    RefField = System.Text.RegularExpressions.Regex.Match(tmpStr, @"home=(\w+) ").ToString().Replace("home=", "").Replace(" ", "");
                    if (RefField.Length == 0) RefField = ""; //首页菜单代码
                }
                else
                {
                    RefField = "";
                }

                if (tmpStr.IndexOf("class=") > 0)
                {
                    // class= also needs a trailing space. It names the CSS class for items that
                    // are not selected.
                    TmpName = System.Text.RegularExpressions.Regex.Match(tmpStr, @"class=(\w+) ").ToString().Replace("class=", "").Replace(" ", "");
                }
                else
                {
                    TmpName = "";
                }

                if (tmpStr.IndexOf("checked=") > 0)
                {
                    // checked= must sit directly before the closing "}" of the opening tag, so it
                    // has to be the last attribute. It names the class for the selected item.
                    TmpTbName = System.Text.RegularExpressions.Regex.Match(tmpStr, @"checked=(\w+)}").ToString().Replace("checked=", "").Replace("}", "");
                }
                else
                {
                    TmpTbName = "";
                }



                // The opening tag is taken up to its first "}", and the row template is what is
                // left after removing that tag and the closing tag.
                Tmpmain = tmpStr.Substring(0, tmpStr.IndexOf("}") + 1);
                Tmpmain = tmpStr.Replace(Tmpmain, "").Replace(FooterStr, "").Replace(tmpStr, "").Replace(FooterStr, "");
                // regexStr keeps the full block text because tmpStr is cleared below; that saved
                // text is what gets replaced once the rows are built.
                regexStr = tmpStr;

                MainMenuRNT = "";
                finStr = "";
                i = 0;
                // The home item is marked as selected only when the current Dyj is "0", that is,
                // when no column is selected.
                if (TmpClass != "0")
                {
                    // RNT1 is the full class="..." attribute for [mainmenu:class], and rnt2 is the
                    // bare class name for [mainmenu:singlecss].
                    RNT1 = @"class=""" + TmpName + @"""";
                    rnt2 = TmpName;
                }
                else
                {
                    RNT1 = @"class=""" + TmpTbName + @"""";
                    rnt2 = TmpTbName;
                }

                tmpStr = "";
                // The home item is produced only when home= was given, with home= as its title, id
                // -1, count 0 and 0count -1.
                if (RefField.Length > 0)
                {

                    // On the device directory (AllVar.SysGetSjDir) the home link points to the
                    // site root's "m/" path; otherwise it points to the default file. Both links
                    // go through SetUrlValue.
                    if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                    {
                        MainMenuRNT = Tmpmain.Replace("[mainmenu:href]", AldaRaGetSub.SetUrlValue(CallalorUrl + "m/", Gh)).Replace("[mainmenu:singlecss]", rnt2).Replace("[mainmenu:title]",
                                RefField).Replace("[mainmenu:class]", RNT1).Replace("[mainmenu:count]", i.ToString()).Replace("[mainmenu:demo]", CallalorSeoMs).Replace("[mainmenu:id]", "-1").Replace("[mainmenu:0count]", (i - 1).ToString());
                    }
                    else
                    {
                        MainMenuRNT = Tmpmain.Replace("[mainmenu:href]", AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile(), Gh)).Replace("[mainmenu:singlecss]", rnt2).Replace("[mainmenu:title]",
                            RefField).Replace("[mainmenu:class]", RNT1).Replace("[mainmenu:count]", i.ToString()).Replace("[mainmenu:demo]", CallalorSeoMs).Replace("[mainmenu:id]", "-1").Replace("[mainmenu:0count]", (i - 1).ToString());
                    }
                }
                finStr = finStr + MainMenuRNT;
                MainMenuRNT = "";

                //网站主栏目
                Sqlstr = @"select CallalorId,CallalorMc,CallalorUrl,CallalorSeoMs,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + AllVar.SjkQz() + @"CallalorWzlm where CallalorLb=0 and CallalorYymx=1 " + TmpPageID + " order by CallalorPl Asc";
                using (DataTable dt = AldaRaData.GetDataTable(Sqlstr))
                {
                    foreach (DataRow myrow in dt.Rows)
                    {
                        // i was reset to 0 before the home item, so the first column row is
                        // counted 1 whether or not a home item was produced.
                        i++;



                        // The row whose id equals the current Dyj gets the checked class; all
                        // other rows get the class= value. For example, with Dyj=5, row 5 is
                        // rendered with class="cur".
                        if (TmpClass != myrow[0].ToString())
                        {
                            RNT1 = @"class=""" + TmpName + @"""";
                            rnt2 = TmpName;
                        }
                        else
                        {
                            RNT1 = @"class=""" + TmpTbName + @"""";
                            rnt2 = TmpTbName;
                        }
                        TmpMs = myrow[2].ToString();
                        TmpTitle = myrow[1].ToString();
                        CallalorSeoMs = myrow[3].ToString();

                        CallalorShzt = CallalorUrl + myrow["CallalorLmtOne"].ToString();
                        CallalorLrr = CallalorUrl + myrow["CallalorLmtTwo"].ToString();
                        CallalorSjmc = CallalorUrl + myrow["CallalorLmtBnt"].ToString();
                        CallalorSubTitle = myrow["CallalorFbt"].ToString();
                        CallalorSubRemark = myrow["CallalorLmms"].ToString();


                        // The link rule is the same as in the bare pass: a stored URL longer than
                        // two characters is used directly, otherwise a ?DYj=<id> link is built.
                        if (TmpMs.Trim().Length > 2)
                            MainMenuRNT = Tmpmain.Replace("[mainmenu:href]", TmpMs).Replace("[mainmenu:singlecss]", rnt2).Replace("[mainmenu:id]", myrow[0].ToString()).Replace("[mainmenu:subtitle]",
                                CallalorSubTitle).Replace("[mainmenu:subremark]", CallalorSubRemark).Replace("[mainmenu:lmtone]", CallalorShzt).Replace("[mainmenu:lmttwo]", CallalorLrr).Replace("[mainmenu:lmtbnt]", CallalorSjmc).Replace("[mainmenu:title]",
                                TmpTitle).Replace("[mainmenu:class]", RNT1).Replace("[mainmenu:count]", i.ToString()).Replace("[mainmenu:demo]", CallalorSeoMs).Replace("[mainmenu:0count]", (i - 1).ToString());
                        else
                        {
                            TmpMs = BeltedorGetFun.GetDefaultFile() + "?DYj=" + myrow[0].ToString();


                            MainMenuRNT = Tmpmain.Replace("[mainmenu:href]", AldaRaGetSub.SetUrlValue(TmpMs, Gh)).Replace("[mainmenu:singlecss]", rnt2).Replace("[mainmenu:id]", myrow[0].ToString()).Replace("[mainmenu:subtitle]",
                                CallalorSubTitle).Replace("[mainmenu:subremark]", CallalorSubRemark).Replace("[mainmenu:lmtone]", CallalorShzt).Replace("[mainmenu:lmttwo]", CallalorLrr).Replace("[mainmenu:lmtbnt]", CallalorSjmc).Replace("[mainmenu:title]",
                                TmpTitle).Replace("[mainmenu:class]", RNT1).Replace("[mainmenu:count]", i.ToString()).Replace("[mainmenu:demo]", CallalorSeoMs).Replace("[mainmenu:0count]", (i - 1).ToString());
                        }

                        finStr = finStr + MainMenuRNT;
                    }



                    // The saved block text is replaced, since tmpStr was cleared before the rows
                    // were built.
                    CallalorLr = CallalorLr.Replace(regexStr, finStr);
                    dt.Clear();
                    dt.Dispose();
                }


                tmpStr = "";
                // regexStr is set back to the search pattern because it was used to hold the block
                // text during this pass.
                regexStr = "{aldara:mainmenu[\\D|\\d]+" + FooterStr;
                m = System.Text.RegularExpressions.Regex.Match(CallalorLr, regexStr);
                tmpStr = m.ToString();
                if (tmpStr.Length > tmpStr.IndexOf(FooterStr) + FooterStr.Length)
                {
                    tmpStr = tmpStr.Substring(0, tmpStr.IndexOf(FooterStr) + FooterStr.Length);
                }
            }

            #endregion 主菜单生成--------主菜单当前样式判定

            #endregion 主菜单生成--------主菜单当前样式判定
            return CallalorLr;
        }

        /// <summary>
        /// 处理相册展示调用
        /// </summary>
        public string GarleVexPhotoAlbum(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            #region 前期变量定义
            string TmpClass = Hegr.Dyj.ToString();
            string TmpMs = Hegr.Dej.ToString();
            string TmpTitle = Hegr.Dsj.ToString();

            //page表ID
            string TmpPageID = Hegr.Did.ToString();
            string TmpPageNum = Hegr.Dym.ToString();
            string TmpPageSubjectCount = Hegr.Dzj.ToString();
            string TmpPageSize = Hegr.Dlr.ToString();
            //自定义的页面大小
            string TmpLabelPageSize = Hegr.Dzl.ToString();
            string TmpGroup = Hegr.Dzt.ToString();
            string TmpUrlPath = Hegr.CallalorGjc.ToString();
            string TmpSpaceHome = Hegr.Space;

            string OldParse = "";
            string FooterStr, Tmpmain, finStr, Sqlstr;
            string regexStr = "";
            FooterStr = "{/aldara:photoalbum}";
            regexStr = "{aldara:photoalbum[\\D|\\d]+" + FooterStr;

            string PhotoInfo = "";
            // The photo-album block is found and cut at its first closing tag, in the same way as
            // the other blocks.
            Match m = System.Text.RegularExpressions.Regex.Match(CallalorLr, regexStr);
            Tmpmain = m.ToString();
            if (Tmpmain.Length > Tmpmain.IndexOf(FooterStr) + FooterStr.Length)
            {
                Tmpmain = Tmpmain.Substring(0, Tmpmain.IndexOf(FooterStr) + FooterStr.Length);
            }

            //相册显示代码
            string xcapp = "";

            string CallalorTp;
            string CallalorTm;
            string CallalorNum = "0";
            string tmpid = "0";
            int TmpIntervalCount;
            string CallalorTruefalse = "0";
            #endregion 前期变量定义

            while (m.Success && OldParse.IndexOf(Tmpmain) == -1)
            {

                Tmpmain = Tmpmain.Substring(0, Tmpmain.IndexOf(FooterStr) + FooterStr.Length);

                // The opening tag is split off as in the author block: if the greedy one-line
                // match covers the whole block, the text up to the first "}" is used instead; the
                // rest, minus the closing tag, becomes the row template xcapp.
                finStr = System.Text.RegularExpressions.Regex.Match(Tmpmain, @"{aldara:photoalbum(.*)}").ToString();
                if (finStr == Tmpmain.Trim())
                {
                    finStr = Tmpmain.Split('}')[0] + "}";
                }
                xcapp = Tmpmain.Replace(finStr, "").Replace(FooterStr, "");
                // boolinterval= sets how many photos share one [photoes:truefalse] value before it
                // flips; a value that normalizes to 0, including a missing attribute, is treated
                // as 1.
                TmpIntervalCount = AldaRaFun.AldaRaGetNum(System.Text.RegularExpressions.Regex.Match(Tmpmain, @"boolinterval=(\w+)").ToString().Replace("boolinterval=", ""));
                if (TmpIntervalCount.Equals(0))
                    TmpIntervalCount = 1;
                #region 分析相册调用参数
                if (finStr.IndexOf("num=") > 0)
                {
                    // num= caps the number of photos through the paging wrapper; "0" means all
                    // photos of the album are returned.
                    CallalorNum = AldaRaFun.AldaRaGetNum(System.Text.RegularExpressions.Regex.Match(Tmpmain, @"num=(\w+)").ToString().Replace("num=", "")).ToString();
                }

                tmpid = "0";
                if (finStr.IndexOf("id=") > 0)
                {
                    tmpid = AldaRaFun.AldaRaGetNum(System.Text.RegularExpressions.Regex.Match(Tmpmain, @"id=(\w+)").ToString().Replace("id=", "")).ToString();
                }
                // A missing or zero id= falls back to the page id from the request (Did), so the
                // block shows the current page's album.
                if (tmpid == "0")
                    tmpid = AldaRaFun.AldaRaGetNum(TmpPageID).ToString();
                Sqlstr = "select count(1) from " + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + tmpid;
                #endregion 分析相册调用参数
                // The album query runs only when at least one CallalorZjlb row belongs to the
                // target id; otherwise PhotoInfo stays empty and the block is removed from the
                // page.
                if (AldaRaData.CountCmd(Sqlstr) > 0)
                {
                    if (CallalorNum == "0")
                    {
                        Sqlstr = @"select 
                        --CallalorTp,CallalorTm,CallalorWzzb,CallalorXxdz
                        --,CallalorOne,CallalorTwo,CallalorThr,CallalorFor,CallalorFiv,CallalorSix,CallalorSev,CallalorEig 
                        *
                       from " + AllVar.SjkQz() + @"CallalorZjlb where CallalorWz=" + tmpid + " Order By CallalorPl asc";
                    }
                    else
                    {
                        Sqlstr = @"select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaFun.AldaRaGetNum(CallalorNum), 1, BeltedorMainEnum.BeltedorDataType.hdhini, 1) + @" 
                        --CallalorTp,CallalorTm,CallalorWzzb,CallalorXxdz 
                        --,CallalorOne,CallalorTwo,CallalorThr,CallalorFor,CallalorFiv,CallalorSix,CallalorSev,CallalorEig 
                       *
                        from " + AllVar.SjkQz() + @"CallalorZjlb where CallalorWz=" + tmpid + " Order By CallalorPl asc" + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaFun.AldaRaGetNum(CallalorNum), 1, BeltedorMainEnum.BeltedorDataType.hdhend, 1);

                    }

                    int TmpCount = 0;
                    using (DataTable DtAlbum = AldaRaData.GetDataTable(Sqlstr))
                    {
                        foreach (DataRow myrow in DtAlbum.Rows)
                        {
                            // Each row is loaded into a BeltedorEnCallalorZjLb entity, and its
                            // fields fill the placeholders.
                            BeltedorEnCallalorZjLb enAlbum = new BeltedorEnCallalorZjLb();
                            enAlbum.getDataRow(myrow);

                            // The stored picture path is prefixed with the site root path to form
                            // [photoes:photourl].
                            CallalorTp = Gh.GhCallalorBeltedor.CallalorSsMl + enAlbum.CallalorTp;
                            CallalorTm = enAlbum.CallalorTm;
                            string CallalorInformation = enAlbum.CallalorXxdz;
                            string CallalorMapCoordinates = enAlbum.CallalorWzzb;
                            PhotoInfo = PhotoInfo + xcapp.Replace("[photoes:photourl]", CallalorTp)
                                .Replace("[photoes:phototitle]", CallalorTm)
                                .Replace("[photoes:photoaddress]", CallalorInformation)
                                .Replace("[photoes:photocoordinate]", CallalorMapCoordinates)
                                .Replace("[photoes:outcountjsq]", TmpCount.ToString())
                                .Replace("[photoes:1outcountjsq]", (TmpCount + 1).ToString())
                                .Replace("[photoes:truefalse]", CallalorTruefalse)
                                .Replace("[photoes:donforone]", enAlbum.CallalorOne)
                                .Replace("[photoes:donfortwo]", enAlbum.CallalorTwo)
                                .Replace("[photoes:donforthr]", enAlbum.CallalorThr)
                                .Replace("[photoes:donforfor]", enAlbum.CallalorFor)
                                .Replace("[photoes:donforfiv]", enAlbum.CallalorFiv)
                                .Replace("[photoes:donforsix]", enAlbum.CallalorSix)
                                .Replace("[photoes:donforsev]", enAlbum.CallalorSev)
                                .Replace("[photoes:donforeig]", enAlbum.CallalorEig);
                            // The toggle flips after every TmpIntervalCount photos. With
                            // boolinterval=2, photos 1 and 2 get "0", photos 3 and 4 get "1",
                            // photos 5 and 6 get "0" again.
                            if ((TmpCount + 1) % TmpIntervalCount == 0)
                            {
                                if (CallalorTruefalse == "0")
                                {
                                    CallalorTruefalse = "1";
                                }
                                else
                                { CallalorTruefalse = "0"; }
                            }
                            TmpCount++;
                        }
                    }
                }
                PhotoInfo = PhotoInfo.Replace("[photoes:photourl]", "");
                PhotoInfo = PhotoInfo.Replace("[photoes:phototitle]", "");
                // The block text is replaced with the built photo rows, and PhotoInfo is emptied
                // so the next block starts fresh.
                CallalorLr = CallalorLr.Replace(Tmpmain, PhotoInfo);
                PhotoInfo = "";

                // The search is repeated on the updated page, so each remaining album block is
                // expanded in turn.
                m = System.Text.RegularExpressions.Regex.Match(CallalorLr, regexStr);
                Tmpmain = m.ToString();
                if (Tmpmain.Length > Tmpmain.IndexOf(FooterStr) + FooterStr.Length)
                {
                    Tmpmain = Tmpmain.Substring(0, Tmpmain.IndexOf(FooterStr) + FooterStr.Length);
                }

            }

            return CallalorLr;
        }


    }
}
