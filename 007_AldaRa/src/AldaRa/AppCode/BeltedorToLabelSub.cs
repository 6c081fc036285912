/*
 * Turns paging tags in a block of page content into navigation markup, using row counts from the
 * article or comment tables. GarleVexPageNoOne finds each tag in turn, reads its attributes from
 * the opening tag, and builds a WHERE clause, an ORDER BY clause and a base link for it. It then
 * counts the matching rows to get the page count. With that count it fills the first, previous,
 * next and last links, the totals and the current page, and repeats each page-number block over a
 * window of pages. Variables declared before the loop are shared by all tags of one call, so
 * values such as the search keyword carry over from one tag to the next.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.Web;
using TalraRa.BeltedorInterface;
using TalraRa;
using AldaRaSub;
using FennoNor;

namespace AldaRa.AppCode
{
    /// <summary>
    /// 标签类 
    /// </summary>
    public partial class BeltedorToLabel
    {
        #region 分页
        /// 无参数的分页
        /// <summary>
        /// 无参数的分页
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Dyj"></param>
        /// <param name="Dej"></param>
        /// <param name="Dsj"></param>
        /// <param name="Did"></param>
        /// <param name="Dym"></param>
        /// <param name="Dzj"></param>
        /// <param name="Dlr"></param>
        /// <param name="BeltedorGjc"></param>
        /// <param name="Space"></param>
        /// <returns></returns>
        public string GarleVexPageNoOne(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr,string BeltedorGjc,string Space)
        {
            // Expands every {garlevex:pageno ...}...{/garlevex:pageno} tag in CallalorLr and
            // returns the text. Each tag is replaced by paging links, record and page totals and a
            // page-number list. A tag whose filters give no matching rows, or that names no class,
            // column, space or search, is replaced by an empty string.
            string a, c, t, x, y;
            string s;
            // The value returned here is placed before and after the search keyword in both LIKE
            // patterns built further down.
            string CallalorZsjSna = BeltedorSqlAcsFun.FunGetSjkTpf();
            // CallalorSpace and CallalorYh are set only in the article branch, so a comment tag
            // that follows an article tag in the same call still sees that tag's space and column
            // values.
            string CallalorSpace = "", CallalorYh = "", tqz;
           // cs collects the WHERE clause and ct the ORDER BY clause for the tag being expanded;
           // both are rebuilt for each tag.
           string cs="",ct="";
            string bt, by, cq, cr, cu, cv, cw, cx, cy, cz;
            int cj = 0;
            string ca,cb,ce="",cf="",cg="",ch,ci,ck,cl,cm,cn,co,cp;
            bt = "0"; by = "0"; cu = "CallalorId"; cy = ""; cz = ""; cj = 0; cr = ""; cq = "";
            // cv holds the search keyword; once it has been filled, it stays set for every later
            // search tag in the same call.
            cv = BeltedorGjc; int cf1 = 0, cx1, cy1;
            y = "{/garlevex:pageno}";
            // The [\D|\d]+ class matches any character, line breaks included, and is greedy, so
            // the match runs from the first opening tag to the last closing tag; the Substring
            // calls cut it back to the first closing tag.
            x = "{garlevex:pageno[\\D|\\d]+" + y;
            Match cifz = Regex.Match(CallalorLr, x);
            t = cifz.ToString();
            if (t.Length > t.IndexOf(y) + y.Length)
            {
                t = t.Substring(0, t.IndexOf(y) + y.Length);
            }
            s = "";
            // s collects every tag text already handled, so if a replacement leaves an identical
            // tag in the content the loop stops instead of expanding it again.
            while (cifz.Success && s.IndexOf(t) == -1)
            {
                t = t.Substring(0, t.IndexOf(y) + y.Length);
                s += t;
                // ch is the opening tag up to its first '}', so words such as comment, search and
                // photonews are looked for only among the tag's attributes, never in its body; a
                // match above 0 is enough because ch always starts with the tag name.
                ch = t.Substring(0, t.IndexOf("}") + 1);
                bt = "0"; by = "0";
                if (ch.IndexOf("comment") > 0)
                {
                    bt = "1";
                }
                if (ch.IndexOf("search") > 0)
                {
                    by = "1";
                    if (string.IsNullOrEmpty(cv))
                    {
                        // With no keyword passed in, the keyword is taken from the CallalorGjc
                        // request value and written back to BeltedorGjc.
                        cv = AldaRaFun.AldaRaRequest("CallalorGjc");
                        BeltedorGjc = cv;
                    }
                }
                if (ch.IndexOf("pageno") > 0)
                {
                    cj = 1;
                    // Dym is the requested page number as text; "0" or empty means page 1, and the
                    // later Convert.ToInt32 calls on it throw FormatException unless it is
                    // numeric.
                    if (Dym == "0" || string.IsNullOrEmpty(Dym))
                    {
                        Dym = "1";
                    }
                }
                                //显示数目
                 ci = AldaRaFun.AldaRaGetNum(Regex.Match(t, "num=(\\w+)\\W+").ToString().Replace("num=", "").Replace("sort","").Trim()).ToString();
                // ci is the page size from num=, as read by AldaRaGetNum; the pattern needs a
                // non-word character after the value, and a result of 0 falls back to 10 rows per
                // page.
                if (ci == "0")
                {
                    ci = "10";
                }
                // Comment tags filter only on CallalorYn and take their class IDs from the Dej and
                // Dsj arguments. The article filters below are skipped for them.
                if (bt == "1")
                {
                    // Here cn and co keep Dej and Dsj as passed, without AldaRaGetNum, so the
                    // class tests further down see the raw argument text.
                    cn = Dej;
                    co = Dsj;
                    cs = " Where CallalorYn<>''";
                }
                else
                {
                    // Articles must have CallalorYn='y' and a positive CallalorLmh. Photo and
                    // video tags also require a non-empty value that is not 'n' in CallalorTp or
                    // CallalorSp.
                    cs = " Where CallalorYn='y' And CallalorLmh > 0";
                    if (ch.IndexOf("photonews") > 0)
                    {
                        cs = cs + " And CallalorTp<>'' And CallalorTp<>'n' ";
                    }
                    if (ch.IndexOf("videonews") > 0)
                    {
                        cs = cs + " And CallalorSp<>'' And CallalorSp<>'n' ";
                    }
                    ////大类ID
                    cn = Regex.Match(t, "bigclass=\\w+ ").ToString().Replace("bigclass=", "").Trim();
                    // The bigclass pattern needs a space after the value, so a value written
                    // directly before '}' gives no match; the literal dej takes the class from the
                    // Dej argument.
                    if (cn == "dej")
                    {
                        cn = Dej;
                    }
                    cn = AldaRaFun.AldaRaGetNum(cn).ToString();
                    // A non-zero big class restricts CallalorDlb to it; otherwise any positive
                    // CallalorDlb is accepted.
                    if (cn != "0" && !string.IsNullOrEmpty(cn))
                    {
                        cs = cs + " And CallalorDlb=" + cn;
                    }
                    else
                    {
                        cs = cs + " And CallalorDlb>0";
                    }
                    //小类ID
                    co = Regex.Match(t, "smallclass=\\w+ ").ToString().Replace("smallclass=", "").Trim();
                    // As with bigclass, the smallclass value needs a trailing space and the
                    // literal dsj takes Dsj; with no small class, no CallalorLb condition is
                    // added.
                    if (co == "dsj")
                    {
                       co = Dsj;
                    }
                    co = AldaRaFun.AldaRaGetNum(co).ToString();
                    if (co != "0" && !string.IsNullOrEmpty(co))
                    {
                        cs = cs + " And CallalorLb=" + co;
                    }
                    else
                    {
                        cs = cs + " ";
                    }
                    //排序方式
                    cr = Regex.Match(t, "sort=" + "[\\s\\S]*. ").ToString().Split(new char[] { ' ' })[0].Replace("sort=", "");
                    //排序列
                    cq = Regex.Match(t, "order=" + "[\\s\\S]*.}").ToString().Replace("order=", "").Split(new char[] { '}' })[0].Replace("}", "");
                    ////栏目ID
                    CallalorYh = Regex.Match(t, "column=\\w+ ").ToString().Replace("column=", "").Trim();
                    // column=dyj, in any letter case, takes the column from Dyj; the value is used
                    // below both for the CallalorLmh filter and in the link.
                    if (string.IsNullOrEmpty(CallalorYh))
                    {
                        CallalorYh = "";
                    }
                    if (CallalorYh.ToLower() == "dyj")
                    {
                        CallalorYh = Dyj;
                    }
                    //空间名称
                    CallalorSpace = Regex.Match(t, "space=\\w+ ").ToString().Replace("space=", "").Trim();
                    // space=0 means the Space argument, and any other value is used as the space
                    // name itself; single quotes in it are doubled in the filter.
                    if (CallalorSpace.Trim().Length > 0)
                    {
                        if (CallalorSpace.Trim() == "0")
                        {
                            CallalorSpace = Space;
                        }
                        cs = cs + " And CallalorYh='" + CallalorSpace.Replace("'", "''") + "' ";
                    }
                }
                //分页格式
                cl = Regex.Match(t, "{garlevex:pageno(.*)}").ToString();
                // cl should end up as the opening tag alone. The .* does not cross line breaks, so
                // a tag written on one line is matched whole and is cut after its first '}', while
                // a multi-line tag is matched up to the last '}' on its first line.
                if (cl == t.Trim())
                {

                    cl = t.Split(new char[] { '}' })[0] + "}";
                }
                //有规定显示ID（第一种ID还是第二种）
                if (cn != "0" || co != "0" || by == "1" || t.IndexOf("space") > 0 || CallalorYh.Length > 0)
                {
                    if (bt == "1")
                    {
                        // c is the base link that every page URL is built from; comment links
                        // already carry ?Get=2, so their later parameters are joined with '&'.
                        c = BeltedorGetFun.GetDefaultFile() + "?Get=2";
                    }
                    else
                    {
                        c = BeltedorGetFun.GetDefaultFile();
                    }
                    ////此项ID是二级栏目ID(co返回值为0)，查栏目类别对应的一级栏目ID
                    if (cn != "0")
                    {
                        // cw is the parent of the big class, read from CallalorWzlm.CallalorLb,
                        // and goes into the link as DYj.
                        a = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm  where CallalorId=" + cn;
                        cw = AldaRaData.GetFieldValue(a, "CallalorLb");
                    }
                    else
                    {
                        cw = "0";
                    }
                    if (CallalorYh.Length > 0)
                    {
                        // column=0 means any positive CallalorLmh and links to the parent class,
                        // joined with '&' when the link already has '?'; any other column goes
                        // through AldaRaGetNum for the filter but into the link as written.
                        if (CallalorYh == "0")
                        {
                            cs = cs + " and CallalorLmh>0 ";
                            c = c + (bt == "1" ? "&DYj=" : "?DYj=") + cw;
                        }
                        else
                        {
                            cs = cs + " and CallalorLmh= " + AldaRaFun.AldaRaGetNum(CallalorYh);
                            c = c + "?DYj=" + CallalorYh;
                        }
                    }
                    else
                    {
                        c = c + "?DYj=" + cw;
                    }
                    // When the big class exists in CallalorWzlm, cw is read again, DEj is added to
                    // the link, and for comment tags the rows are limited to the article given by
                    // Did.
                    if (cn != "0" && !string.IsNullOrEmpty(cn))
                    {
                        a = "select Count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + cn;
                        if (AldaRaData.CountCmd(a) > 0)
                        {
                            a = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + cn;
                            AldaRaData.GetFieldValue(a, "CallalorMc");
                            a = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + cn;
                            cw = AldaRaData.GetFieldValue(a, "CallalorLb");
                            a = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + cw;
                            AldaRaData.GetFieldValue(a, "CallalorMc");
                            cs = cs + " And CallalorDlb=" + cn;
                            if (bt == "1")
                            {
                                cs = cs + " And CallalorWz=" + AldaRaFun.AldaRaGetNum(Did);
                            }
                            c = c + "&DEj=" + cn;
                        }
                    }
                    ////此项ID是三级栏目ID(如果ID=0，则上面的查询栏目会得到co值)
                    if (co != "0" && !string.IsNullOrEmpty(co))
                    {
                        a = "select Count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + co;
                        if (AldaRaData.CountCmd(a) > 0)
                        {
                            a = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + co;
                            AldaRaData.GetFieldValue(a, "CallalorMc");
                            if (cn == "0")
                            {
                                a = "select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + co;
                                cn = AldaRaData.GetFieldValue(a, "CallalorDlb");
                            }
                            a = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + cn;
                            cw = AldaRaData.GetFieldValue(a, "CallalorLb");
                            a = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + cw;
                            AldaRaData.GetFieldValue(a, "CallalorMc");
                            c = c + "&DSj=" + co;
                            cs = cs + " And CallalorLb=" + co;
                        }
                    }
                    ////文章ID
                    else if (bt == "1")
                    {
                        c = c + "&Did=" + Did;
                    }
                    ////
                    if (CallalorSpace.Trim().Length > 0)
                    {
                        c = c + "&Get=4&Space=" + CallalorSpace;
                    }
                    // The flag filters and the search apply only to articles. Comments are always
                    // ordered by CallalorSj.
                    if (bt == "0")
                    {
                        // These flags are looked for in cl, the opening tag, so the same words in
                        // the tag body have no effect.
                        if (cl.IndexOf("donforgd") >= 0)
                        {
                            cs = cs + " And CallalorGd='y'";
                        }
                        if (cl.IndexOf("donfortj") >= 0)
                        {
                            cs = cs + " And CallalorTj='y'";
                        }
                        if (cl.IndexOf("donfortt") >= 0)
                        {
                            cs = cs + " And CallalorTt='y'";
                        }
                        if (cl.IndexOf("search") > 0)
                        {
                            by = "1";
                            websafe.OutFeiFa(cv);
                            // An empty keyword adds no condition, so a search tag then lists every
                            // row the other filters allow.
                            if (cv.Trim().Length > 0)
                            {
                                // The keyword is matched against both CallalorMc and CallalorGjc,
                                // with its quotes doubled.
                                cs = cs + " And (CallalorMc like '" + CallalorZsjSna + cv.Replace("'", "''") + CallalorZsjSna + "' or  CallalorGjc like '" + CallalorZsjSna + cv.Replace("'", "''") + CallalorZsjSna + "')";
                            }
                        }
                        // order= and sort= take everything up to the last '}' or '. ' and keep
                        // only the first '}'- or space-delimited part. A '|' after the first
                        // character of order lists several columns; each column gets the sort word
                        // at the same position, and the last sort word is reused for any columns
                        // beyond it. Example: order=a|b|c sort=asc|desc gives Order By a asc, b
                        // desc, c desc, with the parts joined by AllVar.DVarSpace.
                        if (cq.IndexOf('|') > 0)
                        {
                            ct = "";
                            for (cx1 = 0; cx1 < cq.Split(new char[] { '|' }).Length; cx1++)
                            {
                                ct = ct + ", " + cq.Split(new char[] { '|' })[cx1];
                                if (cr.IndexOf('|') > 0)
                                {
                                    if (cx1 < cr.Split(new char[] { '|' }).Length - 1)
                                    {
                                        ct = ct + AllVar.DVarSpace + cr.Split(new char[] { '|' })[cx1];
                                    }
                                    else
                                    {
                                        ct = ct + AllVar.DVarSpace + cr.Split(new char[] { '|' })[cr.Split(new char[] { '|' }).Length - 1];
                                    }
                                }
                                else
                                {
                                    // With no sort given, every listed column sorts descending.
                                    if (cr.Length == 0)
                                    {
                                        ct = ct + "  desc";
                                    }
                                    else
                                    {
                                        ct = ct + AllVar.DVarSpace + cr;
                                    }
                                }
                            }
                            // Remove(0, 1) drops the comma in front of the first column.
                            ct = " Order By " + ct.Remove(0, 1);
                        }
                        else
                        {
                            cx = cq.Length.ToString();
                            // A single order column is used only when it contains "callalor".
                            // Otherwise the list falls back to CallalorSj, descending unless a
                            // sort is given.
                            if (cx == "0" || cq.IndexOf("callalor") == -1)
                            {
                                ct = " Order By CallalorSj";
                            }
                            else
                            {
                                ct = " Order By " + cq;
                            }
                            if (cr == "")
                            {
                                ct = ct + " desc";
                            }
                            else
                            {
                                ct = ct + " " + cr;
                            }
                        }
                    }
                    else
                    {
                        ct = " Order By CallalorSj";
                    }
                    //显示数目
                    if (ci == "0")
                    {
                        ci = "";
                    }
                    else
                    {
                        // ci becomes the TOP clause text, for example num=20 gives " Top 20 ", and
                        // the page size is read back out of it below.
                        ci = " Top " + ci + " ";
                    }
                    // Comments are counted only when they are approved with CallalorYn='y'.
                    if (bt == "1")
                    {
                        a = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzPl";
                        cs = cs + " and CallalorYn='y' ";
                    }
                    else
                    {
                        a = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr";
                    }
                    a = a + cs;
                    // Only a tag with at least one matching row is expanded; with no rows it
                    // becomes empty.
                    if (AldaRaData.CountCmd(a) > 0)
                    {
                        if (cj == 0)
                        {
                            if (bt == "1")
                            {
                                a = "select" + ci + AllVar.DVarSpace + cu + "  from " + AllVar.SjkQz() + "CallalorWzPl";
                            }
                            else
                            {
                                a = "select" + ci + AllVar.DVarSpace + cu + "  from " + AllVar.SjkQz() + "CallalorWzLr";
                                a = a + cs + ct;
                            }
                        }
                        else
                        {
                            if (t.IndexOf("pageno") > 0)
                            {

                                if (bt == "1")
                                {
                                    a = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzPl";
                                }
                                else
                                {
                                    a = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr";
                                }
                                a = a + cs;
                                // ce repeats the count just made, and cg is the page size taken
                                // back out of ci, so " Top 10 " gives 10.
                                ce = AldaRaData.CountCmd(a).ToString();
                                if (ci.Replace("Top", "").Trim() != "0")
                                {
                                    cg = ci.Replace("Top", "").Trim();
                                }
                                // cf is the page count, rounded up: 25 rows at 10 per page give
                                // (25-1)/10+1 = 3, and 20 rows give 2; ce is at least 1 here, so
                                // cf is at least 1.
                                cf = ((Convert.ToInt32(ce.ToString()) - 1) / Convert.ToInt32(cg.ToString()) + 1).ToString();
                            }
                            // A search or a space replaces the class link entirely, so the page
                            // links then carry only the keyword or the space and not DYj, DEj or
                            // DSj; the space wins when both are set.
                            if (by == "1")
                            {
                                c = BeltedorGetFun.GetDefaultFile() + "?Get=3&CallalorGjc=" + HttpUtility.UrlEncode(cv);
                            }
                            if (CallalorSpace.Trim().Length > 0)
                            {
                                c = BeltedorGetFun.GetDefaultFile() + "?Get=4&Space=" + CallalorSpace;
                            }
                            // front is Dym-1 but not below 1, and next is Dym+1 but not above cf;
                            // for page 3 of 3 this gives first 1, front 2, next 3 and last 3. cn
                            // is reused to hold the last link, as the class ID is no longer
                            // needed.
                            if (Convert.ToInt32(cf.ToString()) > 1)
                            {
                                ck = c + "&DYm=1";
                                if (Convert.ToInt32(Dym) - 1 < 1)
                                {
                                    cp = c + "&DYm=1";
                                }
                                else
                                {
                                    cp = c + "&DYm=" + (Convert.ToInt32(Dym) - 1).ToString();
                                }
                                if (Convert.ToInt32(Dym) + 1 > Convert.ToInt32(cf.ToString()))
                                {
                                    cm = c + "&DYm=" + cf.ToString();
                                }
                                else
                                {
                                    cm = c + "&DYm=" + (Convert.ToInt32(Dym) + 1).ToString();
                                }
                                cn = c + "&DYm=" + cf.ToString();
                            }
                            else
                            {
                                // With a single page, all four links point to page 1.
                                ck = c + "&DYm=1";
                                cp = c + "&DYm=1";
                                cm = c + "&DYm=1";
                                cn = c + "&DYm=1";
                            }
                                // The four link placeholders get their URLs through
                                // AldaRaGetSub.SetUrlValue, and the opening tag cl and the closing
                                // tag are cut out, leaving the tag body as the output template.
                                cz = t.Replace("[page:first]", AldaRaGetSub.SetUrlValue(ck, ""))
                                    .Replace("[page:front]", AldaRaGetSub.SetUrlValue(cp, ""))
                                    .Replace("[page:next]", AldaRaGetSub.SetUrlValue(cm, ""))
                                    .Replace("[page:last]", AldaRaGetSub.SetUrlValue(cn, "")).Replace(cl, "")
                                    .Replace(y, "");
                                // pagenow gets Dym as text, which is "1" when no page was
                                // requested.
                                cz = cz.Replace("[page:recordcount]", ce)
                                    .Replace("[page:pagecount]", cf)
                                    .Replace("[page:pagenow]", Dym);
                                tqz = "";
                                ca = "";
                                cy = "";
                                cx = "";
                                cx1 = 0;
                                cy1 = 0;
                                // Each {pagenum:N}...{/pagenum} block in the output is a template
                                // that is repeated once for each page number in a window of N
                                // pages.
                                tqz = Regex.Match(cz, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                                while (tqz.Trim().Length > 0)
                                {
                                    // The greedy match is cut back to the first closing tag, so
                                    // that only one block is handled per pass.
                                    tqz = tqz.Substring(0, tqz.IndexOf("{/pagenum}") + "{/pagenum}".Length);
                                    cy = "";
                                    ca = tqz.Replace(Regex.Match(tqz, "{pagenum:\\d+}").ToString(), "").Replace("{/pagenum}", "");
                                    // ca is the block body; {class:...} gives the class for
                                    // ordinary pages and {checked:...} the class for the current
                                    // page, and both markers are removed from ca and turned into
                                    // class attributes.
                                    cb = Regex.Match(ca, "{class:[\\D|\\d]+}{").ToString().Replace("{class:", "").Replace("}{", "");
                                    cw = Regex.Match(ca, "{checked:[\\D|\\d]+}").ToString().Replace("{checked:", "").Replace("}", "");
                                    cx = Regex.Match(tqz, "{pagenum:\\d+}").ToString().Replace("{pagenum:", "").Replace("}", "");
                                    cx = AldaRaFun.AldaRaGetNum(cx).ToString();
                                    // A window smaller than 3 pages is raised to 3.
                                    if (Convert.ToInt32(cx) < 3)
                                    {
                                        cx = "3";
                                    }
                                    ca = ca.Replace("{class:" + cb + "}", "").Replace("{checked:" + cw + "}", "");
                                    if (cb.Length > 0)
                                    {
                                        cb = " class=\"" + cb + "\" ";
                                    }
                                    if (cw.Length > 0)
                                    {
                                        cw = " class=\"" + cw + "\" ";
                                    }
                                    if (cx == "0")
                                    {
                                        cx1 = 1;
                                        cy1 = Convert.ToInt32(cf.ToString());
                                    }
                                    else
                                    {
                                        // When the window is wider than the page count, every page
                                        // is listed; when Dym is on or past the last page, the
                                        // last N pages are listed, for example N=5 and 20 pages
                                        // give pages 16 to 20.
                                        if (Convert.ToInt32(cx) > Convert.ToInt32(cf.ToString()))
                                        {
                                            cx1 = 1;
                                            cy1 = Convert.ToInt32(cf.ToString());
                                        }
                                        else if (Convert.ToInt32(Dym) >= Convert.ToInt32(cf.ToString()))
                                        {
                                            cx1 = Convert.ToInt32(cf.ToString()) - Convert.ToInt32(cx) + 1;
                                            cy1 = Convert.ToInt32(cf.ToString());
                                        }
                                        else
                                        {
                                            int by1;
                                            
                                            // Otherwise the window starts N/2 pages before Dym:
                                            // N=5 and Dym=10 give pages 8 to 12, Dym=2 gives 0 and
                                            // so starts at 1 with pages 1 to 5, and Dym=19 of 20
                                            // gives 17 to 21, which is pulled back to 16 to 20.
                                            by1= Convert.ToInt32((Convert.ToInt32(cx) / 2));
                                            if (Convert.ToInt32(Dym) - by1 < 1)
                                            {
                                                cx1 = 1;
                                                cy1 = cx1 + Convert.ToInt32(cx) - 1;
                                            }
                                            else
                                            {
                                                if (Convert.ToInt32(cx) - 1 == by1)
                                                {
                                                    cx1 = Convert.ToInt32(Dym) + by1;
                                                    cy1 = cx1 + Convert.ToInt32(cx) + 1;
                                                }
                                                else
                                                {
                                                    cx1 = Convert.ToInt32(Dym) - by1;
                                                    cy1 = cx1 + Convert.ToInt32(cx) - 1;
                                                }
                                                if (cy1 > Convert.ToInt32(cf.ToString()))
                                                {
                                                    cy1 = Convert.ToInt32(cf.ToString());
                                                    cx1 = cy1 - Convert.ToInt32(cx) + 1;
                                                }
                                            }
                                        }
                                    }
                                    // Each page in the window gets its own copy of ca with its URL
                                    // and number; the current page, matched to Dym as text, gets
                                    // the checked class and "selected", and the others get the
                                    // plain class and an empty value.
                                    for (cf1 = cx1; cf1 <= cy1; cf1++)
                                    {
                                        ch = c + "&DYm=" + cf1;
                                        if (cf1.ToString() == Dym)
                                        {
                                            cy = cy + ca.Replace("[page:url]", AldaRaGetSub.SetUrlValue(ch, "")).Replace("[page:num]", cf1.ToString()).Replace("[class]", cw).Replace("[page:selected]", "selected");
                                        }
                                        else
                                        {
                                            cy = cy + ca.Replace("[page:url]", AldaRaGetSub.SetUrlValue(ch, "")).Replace("[page:num]", cf1.ToString()).Replace("[class]", cb).Replace("[page:selected]", "");
                                        }
                                    }
                                    // The block is replaced by the generated list, and the next
                                    // block is searched for in the updated output, so the blocks
                                    // are handled one at a time until none is left.
                                    cz = cz.Replace(tqz, cy);
                                    tqz = Regex.Match(cz, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                                }
                        }
                    }
                    else
                    {
                        cz = "";
                    }
                }
                else
                {
                    cz = "";
                }
                //替换第一种分页代码cz
                CallalorLr = CallalorLr.Replace(t, cz);
                // The Replace above swaps every identical copy of this tag in one pass, so
                // repeated copies are not expanded again.
                cz = "";
                //另：如果没有填分页标签，相同的代码会无限循环，增加后面的截取条件。
                cifz = Regex.Match(CallalorLr, x);
                // The search restarts on the updated content, so each pass takes the first tag
                // still left, again cut back to its first closing tag.
                t = cifz.ToString();
                if (t.Length > t.IndexOf(y) + y.Length)
                {
                    t = t.Substring(0, t.IndexOf(y) + y.Length);
                }
            }
            // The content is returned with every expanded tag replaced, and text outside the tags
            // is left as it was.
            return CallalorLr;
        }
        #endregion
    }
}
