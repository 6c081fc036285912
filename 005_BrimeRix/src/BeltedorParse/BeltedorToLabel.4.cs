/*
 * Expands two template tags in a page template by reading titles and category fields from the
 * database for the page the request points at. Both public methods take the template, the request
 * values in Hegr (page ids as text) and Gh (SQL dialect code and current language), and return the
 * template with the tags replaced. Each runs the same loop: find a tag with a greedy regex, cut
 * the match back to its first closing tag, build the replacement, replace every identical copy,
 * then scan the changed template again until no tag is found. SqlTextValue doubles quotes in text
 * values placed inside the SQL strings.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using QuameNo;
using AldaRaSub;
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace BrimeRix.BeltedorParse {
    public partial class BeltedorToLabel : IBeltedorToLabel {
        /// <summary>
        /// 获取标签[aldara:sitetitle][/aldara:sitetitle]中间的内容
        /// </summary>
        /// <param name="CallalorLr">需要替换的模版</param>
        /// <returns>返回替换后的内容</returns>
        public string GarleVexSiteTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh) {
            // Each page id arrives as text, and every branch below treats "0" or an empty string
            // as absent.
            string CallalorDnfj = Hegr.Dyj.ToString();           //一级目录，
            string CallalorDejnf = Hegr.Dej.ToString();                   //当前二级栏目
            string CallalorDsj = Hegr.Dsj.ToString();                    //当前三级栏目
            string CallalorDId = Hegr.Did.ToString();                    //当前文章
            string CallalorDtp = Hegr.Dym.ToString();                   //当前图片
            string CallalorDysp = Hegr.Dzj.ToString();               //当前视频
            string CallalorDlr = Hegr.Dlr.ToString();                 //留言板
            string CallalorDzl = Hegr.Dzl.ToString();                 //专栏的页面id  
            string CallalorDzt = Hegr.Dzt.ToString();                 //专题的页面id  
            string CallalorGjc = Hegr.CallalorGjc.ToString();        //如果没有设置文章，则使用关键词管理,  
            string Space = Hegr.Space.ToString();
            // Dqz holds the title from the latest query. Zdybq gathers the joined result for one
            // tag and is cleared after that tag is written.
            string Dqz = "";            //当前值
            string Yysz = "";
            string Fhz, Usqt, KbdsTwo;
            System.Text.StringBuilder Sb = new System.Text.StringBuilder();
            string Zdybq = "";//自定义标签

            string Sql, WereSql = "";

            Usqt = "";        //完整标签,
            KbdsTwo = "{/aldara:sitetitle}";   //完整标签2
            // Md collects the text of every tag already handled. It is never cleared, so it spans
            // all passes of the loop.
            string Md = ""; //读取的文本

            // [\D|\d] matches any character, line breaks included, so a tag may span lines. The +
            // needs at least one character between the tags, so
            // "{aldara:sitetitle}{/aldara:sitetitle}" is not matched.
            string RePattern = "{aldara:sitetitle}[\\D|\\d]+" + KbdsTwo;
            Match Reqt = Regex.Match(CallalorLr, RePattern);
            Usqt = Reqt.ToString();
            // The pattern is greedy, so with two tags on a page the match runs from the first
            // opening tag to the last closing one. Cutting at the first closing tag leaves exactly
            // one tag. For example,
            // "{aldara:sitetitle}A{/aldara:sitetitle}x{aldara:sitetitle}B{/aldara:sitetitle}" is
            // cut back to the part ending just after A.
            if (Usqt.Length > Usqt.IndexOf(KbdsTwo) + KbdsTwo.Length) {       //这里是为了兼容标签接续
                Usqt = Usqt.Substring(0, Usqt.IndexOf(KbdsTwo) + KbdsTwo.Length);
            }

            // Each pass handles one tag, writes it into CallalorLr, and then searches the changed
            // template again at the bottom of the loop.
            while (Reqt.Success) {
                // When a tag's text has been seen before, the loop stops. This keeps it from
                // repeating on a tag that a replacement left in the template.
                if (Md.IndexOf(Usqt) == -1) {//这样就避免了相同标签
                    Sb.Clear();
                    Md += Usqt;
                    // The tag body without the [sitetitle] marker is the separator. For
                    // "{aldara:sitetitle}[sitetitle] - {/aldara:sitetitle}" it is " - ". A body of
                    // only spaces counts as no separator, and then only the first non-blank title
                    // is kept.
                    Fhz = Usqt.Replace("{aldara:sitetitle}", "").Replace("{/aldara:sitetitle}", "").Replace("[sitetitle]", "");


                    if (CallalorDzt != "0" && !string.IsNullOrEmpty(CallalorDzt)) {              //专题页
                        WereSql = " " + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoBt,CallalorZtbt) ";
                        Sql = "select " + WereSql + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorZtxq Where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorDzt);
                        Dqz = FennoNor.AldaRaData.GetFieldValue(Sql, "CallalorSeoBt");
                    }

                    if (CallalorDzl != "0" && !string.IsNullOrEmpty(CallalorDzl)) {              //专栏页

                        // Dialect "2" calls the null function with one argument inside iif. Every
                        // other dialect passes CallalorFlm to it as the fallback second argument.
                        if (!Gh.AldaRaDataType.Equals("2")) {
                            WereSql = " " + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoBt,CallalorFlm) ";
                        } else {
                            WereSql = " iif(" + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoBt),CallalorFlm, CallalorSeoBt ) ";
                        }
                        Sql = "select " + WereSql + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorZtlm Where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorDzl);
                        Dqz = FennoNor.AldaRaData.GetFieldValue(Sql, "CallalorSeoBt");
                    }
                    // On a message-board page, the entry's title and CallalorWz are read as one
                    // "title|value" string. Dialect "3" joins them with ||, and the others use +
                    // after converting CallalorWz to varchar.
                    if (CallalorDlr != "0" && !string.IsNullOrEmpty(CallalorDlr)) {
                        switch (Gh.AldaRaDataType) {
                            case "3":
                                Sql = "select (CallalorBt||'|'||CallalorWz) abc from " + TalraRa.AllVar.SjkQz() + "CallalorZjLr Where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorDlr);
                                break;
                            default:
                                Sql = "select (CallalorBt+'|'+convert(varchar,CallalorWz)) abc from " + TalraRa.AllVar.SjkQz() + "CallalorZjLr Where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorDlr);
                                break;
                        }
                        Yysz = FennoNor.AldaRaData.GetFieldValue(Sql, "abc");
                        // For example, "Hello|42" gives the title "Hello" and sets CallalorDId to
                        // "42", so the article branch below then runs for id 42. Without a '|',
                        // only the title is taken.
                        string[] YyszParts = Yysz.Split('|');
                        if (YyszParts.Length > 1) {
                            CallalorDId = YyszParts[1];
                        }
                        Dqz = YyszParts[0];
                        Sb.Append(Dqz);
                        // A non-blank separator joins every title found, in branch order: entry,
                        // article, level three, level two, level one or home, keyword. A blank
                        // separator keeps only the first non-blank title, and later titles are
                        // dropped.
                        if (Fhz.Trim().Length > 0) {
                            if (Zdybq != "") {
                                Zdybq = Zdybq + Fhz + Sb.ToString();
                            } else {
                                Zdybq = Sb.ToString();
                            }
                        } else {
                            if (Zdybq.Trim().Length == 0) {
                                Zdybq = Sb.ToString();
                            }
                        }
                    }
                    // The article title is read from CallalorWzLr for the current language code.
                    // It runs after the message-board branch so it can use the id that branch may
                    // have set.
                    if (CallalorDId != "0" && !string.IsNullOrEmpty(CallalorDId)) {                    //文章第一选择,此时不能获取当前三级栏目判断所属栏目
                        switch (Gh.AldaRaDataType) {
                            default:
                                // The default and "3" forms apply LTRIM, so an SEO title of only
                                // spaces counts as empty and CallalorMc is used. Dialect "2" uses
                                // iif with the one-argument null function.
                                WereSql = "  case when " + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                                break;
                            case "2":
                                WereSql = " iif(" + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                                break;
                            case "3":
                                WereSql = "  case when " + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                                break;
                        }
                        Sql = "select " + WereSql + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorDId) + " and CallalorYydh='" + SqlTextValue(Gh.BeltedorNowLanguageCode) + "'";
                        Dqz = FennoNor.AldaRaData.GetFieldValue(Sql, "CallalorSeoBt");
                        // Sb is cleared so the article title is not appended after the entry title
                        // that is still in it.
                        Sb.Clear();
                        Sb.Append(Dqz);
                        if (Fhz.Trim().Length > 0) {
                            if (Zdybq != "") {
                                Zdybq = Zdybq + Fhz + Sb.ToString();
                            } else {
                                Zdybq = Sb.ToString();
                            }
                        } else {
                            if (Zdybq.Trim().Length == 0) {
                                Zdybq = Sb.ToString();
                            }
                        }
                    }


                    // Level-three titles come from CallalorWzLb, with the same SEO-title-or-name
                    // rule and the same language filter as the article.
                    if (CallalorDsj != "0" && !string.IsNullOrEmpty(CallalorDsj)) {                    //当前三级栏目
                        Sb.Clear();
                        switch (Gh.AldaRaDataType) {
                            default:
                                WereSql = "  case when " + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                                break;
                            case "2":
                                WereSql = " iif(" + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                                break;
                            case "3":
                                WereSql = "  case when " + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                                break;
                        }
                        Sql = "select " + WereSql + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorDsj) + " and CallalorYydh='" + SqlTextValue(Gh.BeltedorNowLanguageCode) + "'";
                        Dqz = FennoNor.AldaRaData.GetFieldValue(Sql, "CallalorSeoBt");
                        Sb.Append(Dqz);
                        if (Fhz.Trim().Length > 0) {
                            if (Zdybq != "") {
                                Zdybq = Zdybq + Fhz + Sb.ToString();
                            } else {
                                Zdybq = Sb.ToString();
                            }
                        } else {
                            if (Zdybq.Trim().Length == 0) {
                                Zdybq += Sb.ToString();
                            }
                        }
                    }


                    // Level-two titles come from CallalorWzlm. The level-one branch below reads
                    // the same table with its own id.
                    if (CallalorDejnf != "0" && !string.IsNullOrEmpty(CallalorDejnf)) {                   //某二级栏目第二选择
                        Sb.Clear();
                        switch (Gh.AldaRaDataType) {
                            default:
                                WereSql = "  case when " + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                                break;
                            case "2":
                                WereSql = " iif(" + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                                break;
                            case "3":
                                WereSql = "  case when " + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                                break;
                        }
                        Sql = "select " + WereSql + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorDejnf) + " and CallalorYydh='" + SqlTextValue(Gh.BeltedorNowLanguageCode) + "'";
                        Dqz = FennoNor.AldaRaData.GetFieldValue(Sql, "CallalorSeoBt");
                        Sb.Append(Dqz);
                        if (Fhz.Trim().Length > 0) {
                            if (Zdybq != "") {
                                Zdybq = Zdybq + Fhz + Sb.ToString();
                            } else {
                                Zdybq = Sb.ToString();
                            }
                        } else {
                            if (Zdybq.Trim().Length == 0) {
                                Zdybq = Sb.ToString();
                            }
                        }
                    }



                    // Worked example with separator " - ": article "A", level two "B" and level
                    // one "C" give "A - B - C". The site title is appended later, giving "A - B -
                    // C - Site".
                    if (CallalorDnfj != "0" && !string.IsNullOrEmpty(CallalorDnfj)) {                        //某一级栏目
                        Sb.Clear();
                        switch (Gh.AldaRaDataType) {
                            default:
                                WereSql = "  case when " + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                                break;
                            case "2":
                                WereSql = " iif(" + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                                break;
                            case "3":
                                WereSql = "  case when " + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                                break;
                        }
                        Sql = "select " + WereSql + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorDnfj) + " and CallalorYydh='" + SqlTextValue(Gh.BeltedorNowLanguageCode) + "' ";
                        Dqz = FennoNor.AldaRaData.GetFieldValue(Sql, "CallalorSeoBt");
                        Sb.Append(Dqz);
                        if (Fhz.Trim().Length > 0) {
                            if (Zdybq != "") {
                                Zdybq = Zdybq + Fhz + Sb.ToString();
                            } else {
                                Zdybq = Sb.ToString();
                            }
                        } else {
                            if (Zdybq.Trim().Length == 0) {
                                Zdybq = Sb.ToString();
                            }
                        }
                    } else {
                        // With no level-one id and an empty "Get" request value, the site's own
                        // title for the current WxUser and language is used. With a non-empty
                        // "Get", nothing is added here.
                        if (string.IsNullOrEmpty(AldaRaSub.AldaRaFun.AldaRaRequest("Get", 0))) {       //只是首页
                            Sb.Clear();
                            Sql = "select CallalorBt from " + TalraRa.AllVar.SjkQz() + "CallalorBeltedor Where CallalorWxUser='" + SqlTextValue(TalraRa.AllVar.WxUser) + "' and CallalorYydh='" + SqlTextValue(Gh.BeltedorNowLanguageCode) + "'";
                            Sb.Append(FennoNor.AldaRaData.GetFieldValue(Sql, "CallalorBt"));
                            if (Fhz.Trim().Length > 0) {
                                if (Zdybq != "") {
                                    Zdybq = Zdybq + Fhz + Sb.ToString();
                                } else {
                                    Zdybq = Sb.ToString();
                                }
                            } else {
                                if (Zdybq.Trim().Length == 0) {
                                    Zdybq = Sb.ToString();
                                }
                            }
                        }
                    }
                    // When the "Get" request value is "3" and a CallalorGjc request value is
                    // present, that value is added as the last part after HTML encoding. For
                    // example, "<b>" becomes "&lt;b&gt;".
                    if (!string.IsNullOrEmpty(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorGjc", 0)) && AldaRaSub.AldaRaFun.AldaRaRequest("Get", 0) == "3") {
                        if (Fhz.Trim().Length > 0) {
                            if (Zdybq != "") {
                                Zdybq = Zdybq + Fhz + HttpUtility.HtmlEncode(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorGjc", 0));
                            } else {
                                Zdybq = HttpUtility.HtmlEncode(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorGjc", 0));
                            }
                        } else {
                            if (Zdybq.Trim().Length == 0) {
                                Zdybq = HttpUtility.HtmlEncode(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorGjc", 0));
                            }
                        }
                    }

                    // An empty result replaces the tag with nothing, which removes it from the
                    // page.
                    if (string.IsNullOrEmpty(Zdybq)) {      //1没有为这些没有设置
                        CallalorLr = CallalorLr.Replace(Usqt, Zdybq);
                    } else {                            //设置了
                        // With a level-one id, the site title is appended after the separator.
                        // With a blank separator, it is used only when the gathered text is all
                        // whitespace.
                        if (CallalorDnfj != "0" && !string.IsNullOrEmpty(CallalorDnfj)) {               //一级目录
                            Sql = "select CallalorBt from " + TalraRa.AllVar.SjkQz() + "CallalorBeltedor Where CallalorWxUser='" + SqlTextValue(TalraRa.AllVar.WxUser) + "' and CallalorYydh='" + SqlTextValue(Gh.BeltedorNowLanguageCode) + "'";

                            if (Fhz.Trim().Length > 0) {
                                Zdybq = Zdybq + Fhz + FennoNor.AldaRaData.GetFieldValue(Sql, "CallalorBt");
                            } else {
                                if (Zdybq.Trim().Length == 0) {
                                    Zdybq = FennoNor.AldaRaData.GetFieldValue(Sql, "CallalorBt");
                                }
                            }
                            // String.Replace changes every copy of this exact tag text at once, so
                            // identical tags elsewhere in the template get the same title.
                            CallalorLr = CallalorLr.Replace(Usqt, Zdybq);
                        } else {
                            CallalorLr = CallalorLr.Replace(Usqt, Zdybq);             //其他
                        }
                    }
                } else {
                    break;
                }


                // Zdybq is cleared so the next tag starts empty. The ids, including one changed by
                // the message-board branch, carry over to the next tag.
                Zdybq = "";
                // The search runs on the already-replaced template, so it finds the next tag that
                // is still present.
                Reqt = Regex.Match(CallalorLr, RePattern);
                Usqt = Reqt.ToString();
                if (Usqt.Length > Usqt.IndexOf(KbdsTwo) + KbdsTwo.Length) {       //这里是为了兼容标签接续
                    Usqt = Usqt.Substring(0, Usqt.IndexOf(KbdsTwo) + KbdsTwo.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 获取标签[aldara:menuinfo][/aldara:menuinfo]中间的内容
        /// </summary>
        /// <param name="CallalorLr">需要替换的模版</param>
        /// <returns>返回替换后的内容</returns>
        public string GarleVexMenuInfo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh) {
            // Each {aldara:menuinfo ...}...{/aldara:menuinfo} tag is replaced by its body, with
            // the [menuinfo:...] placeholders filled from one category row. The opening tag may
            // carry dyj=, dej= or dsj= to choose the category.
            string CallalorDnfj = Hegr.Dyj.ToString();           //一级目录，
            string CallalorDejnf = Hegr.Dej.ToString();                   //当前二级栏目
            string CallalorDsj = Hegr.Dsj.ToString();                    //当前三级栏目
            // These are declared outside the loop and reset at the start of each tag.
            int CallalorSelectMlbh = 0, Selectmlbh = 0;

            string Usqt;            //完整标签
            string Usqt2;           //特殊参数标签
            string Kbdstwo;     //正则表达式
            string Yysz;            //产生文本
            string Sql, Fhz, EveryF;      //前缀

            string Donforbt = "";      //标题
            string Donforseobt = "";   //SEO标题
            string CallalorSeoGjc = "";   //关键词
            string donforseoms = "";   //描述
            string CallalorLmtOne = "";  //栏目一
            string CallalorLmtttwo = "";  //栏目二

            string CallalorLmtBnt = "";  //栏目按钮

            string Ukyhf = "";
            string lanmunum = "";
           
            string KbdsTwo = "{/aldara:menuinfo}";   //完整标签2
            // The pattern has no closing brace after "menuinfo", so the opening tag may carry
            // attributes before its "}". Like the site-title pattern, it matches across lines.
            Kbdstwo = "{aldara:menuinfo[\\D|\\d]+" + KbdsTwo;
            Match Omenu = Regex.Match(CallalorLr, Kbdstwo);
            Usqt = Omenu.ToString();
            // The match is greedy and runs to the last closing tag. It is cut back to the first
            // closing tag so that only one tag is handled per pass.
            if (Usqt.Length > Usqt.IndexOf(KbdsTwo) + KbdsTwo.Length) {       //这里是为了兼容标签接续
                Usqt = Usqt.Substring(0, Usqt.IndexOf(KbdsTwo) + KbdsTwo.Length);
            }
            string RsUsqt;          //兼容完整标签
            while (Omenu.Success) {
                CallalorSelectMlbh = 0;
                Selectmlbh = 0;

                // This is the opening tag up to its first "}", e.g. "{aldara:menuinfo dej=auto}".
                RsUsqt = Usqt.Substring(0, Usqt.IndexOf("}") + 1);
                // The Contains tests and the regex matches below run over the whole tag text, so
                // the body is searched as well as the opening tag.
                if (Usqt.Contains("dyj=")) {
                    // The dyj value must be followed by a space. Unlike dej and dsj, there is no
                    // second try ending at "}", so "{aldara:menuinfo dyj=5}" leaves the id
                    // unchanged.
                    Match rs = Regex.Match(Usqt, @"dyj=(\w+) ");
                    Fhz = rs.ToString().Replace("dyj=", "").Replace("}", "").Trim();
                    // A value that AldaRaGetNum turns into a positive id selects that category
                    // directly. "dyj" or "auto" takes the current page's id instead. For example,
                    // dej=auto on a page whose level-two id is 12 selects 12.
                    if (AldaRaFun.AldaRaGetNum(Fhz) > 0) {
                        CallalorSelectMlbh = AldaRaFun.AldaRaGetNum(Fhz);
                    } else {
                        if (Fhz.Equals("dyj") || Fhz.Equals("auto")) {
                            CallalorSelectMlbh = AldaRaFun.AldaRaGetNum(CallalorDnfj);
                        }
                    }
                }

                // dej is read after dyj and writes the same variable, so dej wins when both are
                // given. For example, "{aldara:menuinfo dyj=3 dej=7}" selects 7.
                if (Usqt.Contains("dej=")) {
                    Match rs = Regex.Match(Usqt, @"dej=(\w+) ");
                    if (!rs.Success) {
                        // When no space follows the value, the second pattern accepts a value that
                        // ends the opening tag, as in "dej=7}".
                        rs = Regex.Match(Usqt, @"dej=(\w+)\}");
                    }
                    // For example, the match "dej=auto}" becomes "auto", and "dej=7 " becomes "7".
                    Fhz = rs.ToString().Replace("dej=", "").Replace("}", "").Trim();
                    if (AldaRaFun.AldaRaGetNum(Fhz) > 0) {
                        CallalorSelectMlbh = AldaRaFun.AldaRaGetNum(Fhz);
                    } else {
                        if (Fhz.Equals("dej") || Fhz.Equals("auto")) {
                            CallalorSelectMlbh = AldaRaFun.AldaRaGetNum(CallalorDejnf);
                        }
                    }
                }



                // dsj fills a separate id. At the table choice below, it wins over dyj and dej.
                if (Usqt.Contains("dsj=")) {
                    Match rs = Regex.Match(Usqt, @"dsj=(\w+) ");
                    if (!rs.Success) {
                        rs = Regex.Match(Usqt, @"dsj=(\w+)\}");
                    }
                    Fhz = rs.ToString().Replace("dsj=", "").Replace("}", "").Trim();
                    if (AldaRaFun.AldaRaGetNum(Fhz) > 0) {
                        Selectmlbh = AldaRaFun.AldaRaGetNum(Fhz);
                    } else {
                        if (Fhz.Equals("dsj") || Fhz.Equals("auto")) {
                            Selectmlbh = AldaRaFun.AldaRaGetNum(CallalorDsj);
                        }
                    }
                }

                // For example, a plain "{aldara:menuinfo}" on a page whose level-one id is 5
                // selects category 5. When that id is "0", the query asks for CallalorId=0.
                if (CallalorSelectMlbh.Equals(0) && Selectmlbh.Equals(0)) {  //如果没有则默认当前所属栏目
                    CallalorSelectMlbh = AldaRaFun.AldaRaGetNum(CallalorDnfj);
                }



                // Usqt2 is the tag body between the opening and closing tags. For example,
                // "{aldara:menuinfo dej=auto}<h1>[menuinfo:donformc]</h1>{/aldara:menuinfo}" gives
                // "<h1>[menuinfo:donformc]</h1>".
                Usqt2 = Usqt.Replace(RsUsqt, "").Replace(KbdsTwo, "").Replace(Usqt, "").Replace(KbdsTwo, "");
                // Kbdstwo now holds the literal tag text to replace. It has to be set back to the
                // pattern before the next search.
                Kbdstwo = Usqt;
                Yysz = "";
                EveryF = "";

                EveryF += Yysz;
                // A dsj id reads the row from CallalorWzlb. Otherwise the row comes from
                // CallalorWzlm, using the dyj, dej or default id.
                if (Selectmlbh > 0) {
                    Sql = "select CallalorId,CallalorMc,CallalorSeoBt,CallalorSeoGjc,CallalorSeoMs,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + TalraRa.AllVar.SjkQz() + "CallalorWzlb where CallalorId=" + Selectmlbh + " ";
                } else {
                    Sql = "select CallalorId,CallalorMc,CallalorSeoBt,CallalorSeoGjc,CallalorSeoMs,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorSelectMlbh + " ";
                }



                DataTable wzmlb = FennoNor.AldaRaData.GetDataTable(Sql);

                try {
                    // Only the first row is used. When no row is found, EveryF stays empty and the
                    // tag is removed from the template.
                    if (wzmlb.Rows.Count > 0) {
                        DataRow wzmlbh = wzmlb.Rows[0];
                        Donforbt = AldaRaFun.AldaRaObjectToString(wzmlbh["CallalorMc"]);
                        Donforseobt = AldaRaFun.AldaRaObjectToString(wzmlbh["CallalorSeoBt"]);
                        CallalorSeoGjc = AldaRaFun.AldaRaObjectToString(wzmlbh["CallalorSeoGjc"]);
                        donforseoms = AldaRaFun.AldaRaObjectToString(wzmlbh["CallalorSeoMs"]);
                        // The image columns get the CallalorSsMl prefix. A null column
                        // concatenates as an empty string, so only the prefix remains.
                        CallalorLmtOne = Gh.GhCallalorBeltedor.CallalorSsMl + wzmlbh["CallalorLmtOne"];
                        CallalorLmtttwo = Gh.GhCallalorBeltedor.CallalorSsMl + wzmlbh["CallalorLmtTwo"];
                        CallalorLmtBnt = Gh.GhCallalorBeltedor.CallalorSsMl + wzmlbh["CallalorLmtBnt"];
                        // These two columns use ToString, which turns a database null into an
                        // empty string.
                        Ukyhf = wzmlbh["CallalorFbt"].ToString();
                        lanmunum = wzmlbh["CallalorLmms"].ToString();
                        // Only the nine listed placeholders are filled. Any other text in the
                        // body, including unknown placeholders, is kept as written.
                        Yysz = Usqt2.Replace("[menuinfo:donformc]", Donforbt).Replace("[menuinfo:donforseobt]", Donforseobt).Replace("[menuinfo:donforseogjc]", CallalorSeoGjc).Replace("[menuinfo:donforseoms]", donforseoms).Replace("[menuinfo:donforlmtone]", CallalorLmtOne).Replace("[menuinfo:donforlmttwo]", CallalorLmtttwo).Replace("[menuinfo:donforlmtbnt]", CallalorLmtBnt).Replace("[menuinfo:donforfbt]", Ukyhf).Replace("[menuinfo:donforlmms]", lanmunum);
                        EveryF += Yysz;
                    }

                    // Every identical copy of this tag is replaced by the same filled body, so
                    // repeated identical tags cost one query.
                    CallalorLr = CallalorLr.Replace(Kbdstwo, EveryF);
                    wzmlb.Clear();
                    wzmlb.Dispose();
                }
                finally {
                    if (wzmlb != null) {
                        wzmlb.Dispose();
                    }
                }
                Usqt = "";
                // The search pattern is restored here. Without this, the next match would search
                // for the literal text of the tag just replaced.
                Kbdstwo = "{aldara:menuinfo[\\D|\\d]+" + KbdsTwo;
                Omenu = Regex.Match(CallalorLr, Kbdstwo);
                Usqt = Omenu.ToString();
                if (Usqt.Length > Usqt.IndexOf(KbdsTwo) + KbdsTwo.Length) {       //这里是为了兼容标签接续
                    Usqt = Usqt.Substring(0, Usqt.IndexOf(KbdsTwo) + KbdsTwo.Length);
                }

            }
            // The template is returned once no menuinfo tag matches any more.
            return CallalorLr;
        }
        /// <summary>
        /// 转义SQL文本中的单引号
        /// </summary>
        private static string SqlTextValue(object Value) {
            // Convert.ToString turns null into an empty string, and each single quote is doubled.
            // For example, "O'Neil" becomes "O''Neil", so it stays one SQL string literal.
            return Convert.ToString(Value).Replace("'", "''");
        }
    }
}
