/*
 * Renders article lists into a page template: each {garlevex:content ...}...{/garlevex:content}
 * block in the text is replaced by its inner template, repeated once per matching row of
 * CallalorWzLr. GarleVexContent first reads the page number from the dym value of the current
 * request. It then loops: it finds the first block and turns its attributes into a WHERE filter,
 * an ORDER BY clause and a Top limit. It counts the matching rows, builds the select (with a Not
 * In offset for later pages), fills the placeholders of each row, swaps the block for the result
 * and searches again from the start. Blocks with a category, a search or the word space take one
 * path and all others a column path, and both render rows in much the same way. Many locals are
 * declared once for the whole call, so category names, links, the alternating truefalse value and
 * the pageno and donforts flags carry over from one block to the next.
 */
using System;
using System.Web;
using System.Data;
using System.Text.RegularExpressions;
using TalraRa;
using AldaRa.AppCode.AppSys;
using FennoNor;
using AldaRaSub;
using TalraRa.BeltedorInterface;

namespace AldaRa.AppCode
{
    /// <summary>
    /// 解析内容标签
    /// </summary>
    public partial class BeltedorToLabel
    {
        /// <summary>
        /// Expands every {garlevex:content ...}...{/garlevex:content} block in CallalorLr into one
        /// rendered copy of its inner template per matching article row, and returns the rewritten
        /// text. Tags are handled one at a time, from the start of the text, until none is left or
        /// the next one found has already been handled.
        /// </summary>
        public string GarleVexContent(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            // SetValue("y") prepares the site address parts, CallalorJym and CallalorSsMl, that are
            // used to build absolute links and the counter address.
            GetBeltedor myBeltedor = new GetBeltedor();//实例化主参数
            // Runs once, before any block is read. Every counter link, and the donforts base
            // address built later, reads the site parts set here, so this call has to stay ahead
            // of the loop.
            myBeltedor.SetValue("y");
            string Donforsjkgjfh = BeltedorSqlAcsFun.FunGetSjkTpf();//获取数据库关键词分割符号
            bool isform = false;
            string CallalorSql = BeltedorSqlAcsFun.BeltedorGetAcsOrSql();
            string Donforsql;
            string CallalorUrl = "";
            string CallalorXzdz = "";
            // Starts at "0" and is flipped after each row on the category path. It is not reset
            // between blocks, so the value a block starts with depends on the rows printed before
            // it. For example, an earlier block with 3 rows goes 0, 1, 0 and leaves it at "1".
            string truefalse = "0";
            // Row total and page total of a paged block. They are computed only when the block
            // contains pageno and the requested page is above 1.
            string outpageCount = "";
            string outyeCount = "";
            // Page size for the offset query: the num value, or 10 when num is missing or zero.
            string hxlb = "";
            string hdhtp1 = "";
            // Holds either an empty string or a Top clause with spaces on both sides, such as "
            // Top 8 ", so it can be put straight after select.
            string CallalorNum;
            string hxlbbe;
            // Becomes "1" when an opening tag contains pageno and is never set back to "0" in this
            // method, so every later block in the same call is treated as paged too.
            string Donforpageno = "0";
            // Marks a search block. It is set while a block's attributes are read and reset to "0"
            // after the block is written back.
            string Donforyzws = "0";
            string CallalorBigClass = "";
            string CallalorSmallClass = "";
            string CallalorColumn = "";
            string CallalorOrder = string.Empty;
            string CallalorSort = string.Empty;
            string hdhwhere;
            string dqod;
            string CallalorFields;
            // Fixed columns appended after CallalorFields. The subquery returns the name of the
            // row's own small category under the alias BeltedorSjflm, which is used when no small
            // category was named in the tag.
            string CommandText = ",CallalorId,CallalorTp,CallalorYh,(select CallalorMc From " + AllVar.SjkQz() + "CallalorWzlb Where CallalorId=" + AllVar.SjkQz() + "CallalorWzlr.CallalorLb) as BeltedorSjflm";
            string CallalorGjc = BeltedorGjc;
            int m = 0;
            // Video and image values of the current row. The player sections may put PubWebUrl in
            // front of them, and they are loaded again from each row.
            string CallalorDsp = "";
            string CallalorDtp = "";
            string mSpace = "";
            string CallalorSj = "";
            string CallalorYear = "";
            string CallalorMonth = "";
            string CallalorDate = "";
            string CallalorVote = "0";
            // Vote items text from a voteitems attribute. It is only assigned when a block has
            // voteitems, so otherwise it keeps the text of an earlier block.
            string CallalorZdy = string.Empty;
            // Base address put in front of category links. It stays empty, and the links stay
            // relative, until some block carries donforts.
            string outyeall = "";
            string CallalorId = "";
            string CallalorTopmc = "";
            string CallalorMc = "";
            string CallalorTurl = "";
            // Category link. The category path sets it from the database lookups and the column
            // path rebuilds it for each row. The last value stays for later blocks.
            string CallalorWzurl = "";
            // Small category name. Once it has been filled, by lookup or from the first row's
            // BeltedorSjflm, it is never cleared, so later rows and blocks reuse it.
            string CallalorXlbmc = "";
            string CallalorDlburl = "";
            string CallalorDlbmc = "";
            string Donforwzurl = "";
            // Collects the rendered rows of the current block. It is emptied after the block is
            // written back into the text.
            string outcontent = "";

            //分页处理开始
            string nowpage = HttpContext.Current.Request.Url.ToString();
            // Only the part after ".aspx" is kept, which is the query portion. When the configured
            // separators differ, BeltedorZfjFxg is removed from that part before the dym value is
            // read.
            if (nowpage.IndexOf(".aspx") >= 0)
            {
                // Example: for an address ending in list.aspx?dym=3, the part kept is ?dym=3.
                nowpage = nowpage.Substring(nowpage.IndexOf(".aspx") + 5, nowpage.Length - (nowpage.IndexOf(".aspx") + 5));
                if (AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg)
                {
                    if (nowpage.Trim().Length > 0)
                    {
                        nowpage = nowpage.Replace(AllVar.BeltedorZfjFxg, "");
                    }
                }
            }
            // The dym value is passed through AldaRaGetNum. Only a result above 0 is taken as the
            // page number, and anything else gives page 1. Dym is assigned on both paths, so the
            // value the caller passed in is never read.
            if (AldaRaSub.AldaRaFun.AldaRaGetNum(TalraRa.AldaRaGetSub.GetUrlValue(nowpage, "dym")) > 0)
            {
                Dym = AldaRaSub.AldaRaFun.AldaRaGetNum(TalraRa.AldaRaGetSub.GetUrlValue(nowpage, "dym")).ToString();
            }
            else
            {
                Dym = "1";
            }
            //分页处理结束
            string hdhtp = "";
            string ht = "{/garlevex:content}";
            // This pattern runs greedily from the first opening tag to the last closing tag in the
            // text, so with several blocks a single match spans them all. The cut below keeps only
            // the first block.
            string hh = "{garlevex:content[\\D|\\d]+" + ht;
            Match match = Regex.Match(CallalorLr, hh);
            // Example: a match of "{garlevex:content a}X{/garlevex:content}Y{/garlevex:content}"
            // is cut to "{garlevex:content a}X{/garlevex:content}". If the closing tag is already
            // at the end, the match is kept as it is.
            if (match.ToString().Length > match.ToString().IndexOf(ht) + ht.Length)
            {
                hdhtp = match.ToString().Substring(0, match.ToString().IndexOf(ht) + ht.Length);
            }
            else
            {
                hdhtp = match.ToString();
            }
            // Runs while a block is found and its text is not yet part of hdhtp1, the
            // concatenation of every block handled in this call. Replace later swaps all identical
            // copies at once. A block whose text turns up again, for example inside inserted row
            // data, therefore ends the loop instead of being expanded a second time.
            while (match.Success && hdhtp1.IndexOf(hdhtp) == -1)
            {
                // Reset for each block, so random in one block does not carry into the next.
                bool isRandom = false;
                string quzj = "";
                // Base filter used by every tag. CallalorFields starts with the columns that each
                // row reads by name. Because CallalorSj is aliased as OutCallalorSj, the date is read
                // under that name.
                hdhwhere = " Where CallalorYn='y' And CallalorLmh > 0 and CallalorGk=1";
                CallalorFields = "CallalorSp,CallalorXzdz,CallalorVoteYn,CallalorLmh,CallalorDlb,CallalorLb,CallalorSj as OutCallalorSj";
                // Cuts again at the first closing tag. A block taken from the match above is left
                // unchanged by this.
                hdhtp = hdhtp.Substring(0, hdhtp.IndexOf(ht) + ht.Length);
                hdhtp1 += hdhtp;
                // yhdhtp is the opening tag only, up to its first }. pageno is looked for there,
                // not in the inner template.
                string yhdhtp = hdhtp.Substring(0, hdhtp.IndexOf("}") + 1);
                if (yhdhtp.IndexOf("pageno") > 0)
                {
                    Donforpageno = "1";
                    if (Dym == "0" && !string.IsNullOrEmpty(Dym))
                    {
                        Dym = "1";
                    }
                }
                // num is read from the whole block as the word after num= that is followed by a
                // non-word character, with "sort" stripped from the captured text. Example: num=8
                // followed by a space gives " Top 8 ". A result of 0 gives no Top clause, so every
                // matching row is selected.
                CallalorNum = AldaRaSub.AldaRaFun.AldaRaGetNum(System.Text.RegularExpressions.Regex.Match(hdhtp, "num=(\\w+)\\W+").ToString().Replace("num=", "").Replace("sort", "").Trim()).ToString();
                if (CallalorNum == "0")
                {
                    CallalorNum = "";
                }
                else
                {
                    CallalorNum = " Top " + CallalorNum + " ";
                }
                // The value only matches when a space follows it, as in bigclass=5 followed by a
                // space; written directly before } it is not found. The word dej takes the
                // caller's Dej. After AldaRaGetNum, a 0 means any big category (CallalorDlb>0).
                CallalorBigClass = System.Text.RegularExpressions.Regex.Match(hdhtp, "bigclass=\\w+ ").ToString().Replace("bigclass=", "").Trim();
                if (CallalorBigClass == "dej")
                {
                    CallalorBigClass = Dej;
                }
                CallalorBigClass = AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorBigClass).ToString();
                if (CallalorBigClass != "0" && !string.IsNullOrEmpty(CallalorBigClass))
                {
                    hdhwhere = hdhwhere + " And CallalorDlb=" + CallalorBigClass;
                }
                else
                {
                    hdhwhere = hdhwhere + " And CallalorDlb>0";
                }
                // Same reading as bigclass: a trailing space is required and the word dsj takes
                // the caller's Dsj. A value of 0 adds nothing to the filter.
                CallalorSmallClass = System.Text.RegularExpressions.Regex.Match(hdhtp, "smallclass=\\w+ ").ToString().Replace("smallclass=", "").Trim();
                if (CallalorSmallClass == "dsj")
                {
                    CallalorSmallClass = Dsj;
                }
                CallalorSmallClass = AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorSmallClass).ToString();
                if (CallalorSmallClass != "0" && !string.IsNullOrEmpty(CallalorSmallClass))
                {
                    hdhwhere = hdhwhere + " And CallalorLb=" + CallalorSmallClass;
                }
                else
                {
                    hdhwhere = hdhwhere + " ";
                }
                // space also needs a trailing space. The value is used only when the block
                // contains the text space.
                mSpace = System.Text.RegularExpressions.Regex.Match(hdhtp, "space=\\w+ ").ToString().Replace("space=", "").Trim();

                // The greedy pattern runs to the last space in the whole block, and splitting on
                // spaces keeps only the first word after sort=. Example: sort=asc
                // order=callalorid} gives asc. Without a sort attribute the result is empty and
                // desc is used later.
                CallalorSort = System.Text.RegularExpressions.Regex.Match(hdhtp, "sort=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("sort=", "");
                // Everything from order= up to the next } is taken, so any attribute written after
                // order in the opening tag becomes part of the order text. Example:
                // order=callalorid|callalorsj} gives callalorid|callalorsj.
                CallalorOrder = System.Text.RegularExpressions.Regex.Match(hdhtp, "order=[\\s\\S]*.}").ToString().Replace("order=", "").Split('}')[0].Replace("}", "");

                // At this point hdhlr holds the opening tag, which the flag-word tests below
                // search. Inside the row loops the same variable is reused for the rendered row.
                string hdhlr = System.Text.RegularExpressions.Regex.Match(hdhtp, "{garlevex:content(.*)}").ToString();
                // The pattern stops at the last } on the first line. When the whole block sits on
                // one line, that is the closing tag's brace, so the match equals the block and is
                // cut back to the opening tag.
                if (hdhlr == hdhtp.Trim())
                {
                    hdhlr = hdhtp.Split('}')[0] + "}";
                }
                if (hdhlr == hdhtp.Trim())
                {
                    hdhlr = hdhtp.Split('}')[0] + "}";
                }
                // voteitems is looked for in the opening tag, but its value is read from the whole
                // block as the run of non-space characters after voteitems=.
                if (hdhlr.IndexOf("voteitems") >= 0)
                {
                    CallalorZdy = System.Text.RegularExpressions.Regex.Match(hdhtp, "voteitems=[\\S]+").ToString().Replace("voteitems=", "");
                }
                // Flag words are found with IndexOf > 0, so they count anywhere in the opening tag
                // after its first character. photonews keeps only rows whose image value is
                // neither empty nor n, and videonews does the same for the video value.
                if (hdhlr.IndexOf("photonews") > 0)
                {
                    hdhwhere = hdhwhere + " And CallalorTp <> '' And CallalorTp <> 'n'";
                }
                if (hdhlr.IndexOf("videonews") > 0)
                {
                    hdhwhere = hdhwhere + " And CallalorSp <> '' And CallalorSp <> 'n'";
                }
                if (hdhlr.IndexOf("random") > 0)
                {
                    isRandom = true;
                }
                if (isRandom)
                {
                    // The random key depends on the database type reported by BeltedorGetAcsOrSql:
                    // NEWID() for "1" and rnd(CallalorId) for "2". Any other value gives no random
                    // key, so random is ignored.
                    switch (CallalorSql)
                    {
                        case "1":
                            quzj = " NEWID(),";
                            break;
                        case "2":
                            quzj = " rnd(CallalorId),";
                            break;
                        default:
                            break;
                    }
                }
                // This test, like the path choice below, searches the whole block including the
                // inner template, so the word space anywhere turns on the owner filter. When no
                // space= value was read, mSpace is empty and only rows with an empty CallalorYh
                // match. A value of 0 takes the caller's Space.
                if (hdhtp.IndexOf("space") >= 0)
                {
                    if (mSpace.Trim() == "0")
                    {
                        mSpace = Space;
                    }
                    // Quotes in the owner value are doubled, and a null value is treated as empty.
                    hdhwhere = hdhwhere + " And CallalorYh='" + (mSpace ?? "").Replace("'", "''") + "' ";
                }
                // A search block adds a keyword filter only when the caller's keyword is not
                // blank. Donforyzws is set before that check, so the block takes the category path
                // either way.
                if (hdhlr.IndexOf("search") > 0)
                {
                    Donforyzws = "1";
                    websafe.OutFeiFa(CallalorGjc);
                    if (CallalorGjc.Trim().Length > 0)
                    {
                        // Quotes are doubled as for the space filter. The keyword is wrapped on
                        // both sides with the database-specific wildcard from FunGetSjkTpf, so it
                        // matches anywhere in the title or in CallalorGjc.
                        string CallalorGjcSql = CallalorGjc.Replace("'", "''");
                        hdhwhere = hdhwhere + " And (CallalorMc like '" + Donforsjkgjfh + CallalorGjcSql + Donforsjkgjfh + "' or  CallalorGjc like '" + Donforsjkgjfh + CallalorGjcSql + Donforsjkgjfh + "')";
                    }
                }
                // Picks the path. A big or small category, a search, or the word space after the
                // block's first character sends the block down the category path. Any other block
                // goes to the column path below, which filters by CallalorLmh.
                if (CallalorBigClass != "0" || CallalorSmallClass != "0" || Donforyzws == "1" || hdhtp.IndexOf("space") > 0)
                {
                    if (CallalorBigClass != "0" && !string.IsNullOrEmpty(CallalorBigClass))
                    {
                        // The name and link lookups run only when the big category id exists in
                        // CallalorWzlm. With an unknown id, CallalorDlbmc, CallalorTopmc and the related
                        // links keep the values they had before, which may come from an earlier
                        // tag.
                        Donforsql = "select Count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorBigClass;
                        if (AldaRaData.CountCmd(Donforsql) > 0)
                        {
                            Donforsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm  where CallalorId=" + CallalorBigClass;
                            CallalorDlbmc = AldaRaData.GetFieldValue(Donforsql, "CallalorMc");
                            Donforsql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorBigClass;
                            CallalorTopmc = AldaRaData.GetFieldValue(Donforsql, "CallalorLb");
                            // CallalorTopmc is the big category's own CallalorLb. It is looked up
                            // again in CallalorWzlm to get the top name, and both links start from
                            // GetDefaultFile. Example: big category 5 under top 2 gives DYj=2 for
                            // the top link and DYj=2&DEj=5 for the big category link.
                            Donforsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorTopmc;
                            CallalorMc = AldaRaData.GetFieldValue(Donforsql, "CallalorMc");
                            CallalorTurl = BeltedorGetFun.GetDefaultFile() + "?DYj=" + CallalorTopmc;
                            CallalorDlburl = BeltedorGetFun.GetDefaultFile() + "?DYj=" + CallalorTopmc + "&DEj=" + CallalorBigClass;
                            hdhwhere = hdhwhere + " And CallalorDlb=" + CallalorBigClass;
                        }
                    }
                    // The small category's name comes from CallalorWzLb. When no big category was
                    // given, the big category is taken from that small category's CallalorDlb, and
                    // CallalorBigClass keeps that id for the rest of the block. CallalorDlbmc and
                    // CallalorDlburl are not set on this path.
                    if (CallalorSmallClass != "0")
                    {
                        Donforsql = "select Count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + CallalorSmallClass;
                        if (AldaRaData.CountCmd(Donforsql) > 0)
                        {
                            Donforsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + CallalorSmallClass;
                            CallalorXlbmc = AldaRaData.GetFieldValue(Donforsql, "CallalorMc");
                            if (CallalorBigClass == "0")
                            {
                                Donforsql = "select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorSmallClass;
                                CallalorBigClass = AldaRaData.GetFieldValue(Donforsql, "CallalorDlb");
                            }
                            Donforsql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorBigClass;
                            CallalorTopmc = AldaRaData.GetFieldValue(Donforsql, "CallalorLb");
                            Donforsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorTopmc;
                            CallalorMc = AldaRaData.GetFieldValue(Donforsql, "CallalorMc");
                            CallalorTurl = BeltedorGetFun.GetDefaultFile() + "?DYj=" + CallalorTopmc;
                            // Example: top 2, big 5 and small 9 give DYj=2&DEj=5&DSj=9.
                            CallalorWzurl = BeltedorGetFun.GetDefaultFile() + "?DYj=" + CallalorTopmc + "&DEj=" + CallalorBigClass + "&DSj=" + CallalorSmallClass;
                            hdhwhere = hdhwhere + " And CallalorLb=" + CallalorSmallClass;
                        }
                    }
                    else
                    {
                        // Without a small category, the list link stops at the big category and
                        // carries only DYj and DEj.
                        if (CallalorTopmc != "0" || CallalorBigClass != "0")
                        {
                            CallalorWzurl = BeltedorGetFun.GetDefaultFile() + "?DYj=" + CallalorTopmc + "&DEj=" + CallalorBigClass;
                        }
                    }
                    // donforgd, donfortj and donfortt each require the named column to be y, and
                    // they can be combined.
                    if (hdhlr.IndexOf("donforgd") >= 0)
                    {
                        hdhwhere = hdhwhere + " And CallalorGd='y'";
                    }
                    if (hdhlr.IndexOf("donfortj") >= 0)
                    {
                        hdhwhere = hdhwhere + " And CallalorTj='y'";
                    }
                    if (hdhlr.IndexOf("donfortt") >= 0)
                    {
                        hdhwhere = hdhwhere + " And CallalorTt='y'";
                    }

                    // donforts switches on the absolute base address. isform is never reset, so it
                    // stays on for every later block.
                    if (hdhlr.IndexOf("donforts") >= 0)
                    {
                        isform = true;
                    }
                    if (isform)
                    {
                        outyeall = myBeltedor.CallalorJym + myBeltedor.CallalorSsMl;
                    }
                    // With a | in the order value, each part becomes one ORDER BY column. Each
                    // column takes the sort part at the same position while one exists; when the
                    // sort list runs short, its last part is reused, and a sort without | applies
                    // to every column. Example: order=callalorid|callalorsj with sort=asc orders
                    // both columns asc; with no sort, each column gets desc.
                    if (CallalorOrder.IndexOf('|') > 0)
                    {
                        dqod = "";
                        for (m = 0; m < CallalorOrder.Split('|').Length; m++)
                        {
                            dqod = dqod + ", " + CallalorOrder.Split('|')[m];
                            if (CallalorSort.IndexOf('|') > 0)
                            {
                                if (m < CallalorSort.Split('|').Length - 1)
                                {
                                    dqod = dqod + AllVar.DVarSpace + CallalorSort.Split('|')[m];
                                }
                                else
                                {
                                    dqod = dqod + AllVar.DVarSpace + CallalorSort.Split('|')[CallalorSort.Split('|').Length - 1];
                                }
                            }
                            else
                            {

                                if (CallalorSort.Length == 0)
                                {
                                    dqod = dqod + "  desc";
                                }
                                else
                                {
                                    dqod = dqod + AllVar.DVarSpace + CallalorSort;
                                }
                            }
                        }
                        // Remove(0, 1) drops the comma in front of the first column. When the
                        // random key is set it comes first, so it decides the order.
                        dqod = " Order By " + quzj + dqod.Remove(0, 1);
                    }
                    else
                    {
                        // An order value that does not contain "callalor" is ignored and CallalorSj is
                        // used instead. Direction defaults to desc, so the newest items come
                        // first.
                        if (CallalorOrder.Length == 0 || CallalorOrder.IndexOf("callalor") == -1)
                        {
                            dqod = " Order By " + quzj + " CallalorSj";
                        }
                        else
                        {
                            dqod = " Order By " + quzj + CallalorOrder;
                        }
                        if (CallalorSort == "")
                        {
                            dqod = dqod + " desc";
                        }
                        else
                        {
                            dqod = dqod + " " + CallalorSort;
                        }
                    }
                    // Counts the rows that match the finished filter. When there are none, the
                    // block is replaced by an empty string.
                    Donforsql = "select Count(*) from " + AllVar.SjkQz() + "CallalorWzLr";
                    Donforsql = Donforsql + hdhwhere;

                    if (FennoNor.AldaRaData.CountCmd(Donforsql) > 0)
                    {
                        // Inner template: the block without its opening and closing tags. Each row
                        // starts from a fresh copy of it.
                        string outsubstring = hdhtp.Replace(hdhlr, "").Replace("{/garlevex:content}", "");
                        // Every [content:callalorXxx] placeholder in the tag adds its column to the
                        // select list. This is what ties placeholder names to column names:
                        // [content:donfortitle] needs a column named donfortitle.
                        MatchCollection CallalorDbct = System.Text.RegularExpressions.Regex.Matches(hdhtp, "\\[content:callalor(\\w+)]");
                        for (int i = 0; i < CallalorDbct.Count; i++)
                        {
                            Match mat = CallalorDbct[i];
                            hxlbbe = mat.Groups[1].Value;
                            if (mat.Success)
                            {
                                if (CallalorFields == "")
                                {
                                    CallalorFields = "callalor" + hxlbbe;
                                }
                                else
                                {
                                    // The check is a case-sensitive substring search. A
                                    // placeholder already in the list is not added again, but
                                    // callalorlb is still added next to the base CallalorLb.
                                    if (CallalorFields.IndexOf("callalor" + hxlbbe) == -1)
                                    {
                                        CallalorFields = CallalorFields + ",callalor" + hxlbbe;
                                    }
                                }
                            }
                            else
                            {
                                return CallalorLr;
                            }
                        }
                        // Drops from CommandText any fixed column that is already in CallalorFields,
                        // so the select list does not name it twice. string.Replace is
                        // case-sensitive, so only identical spellings are removed.
                        for (int bk = 0; bk < CallalorFields.Split(',').Length; bk++)
                        {
                            CommandText = CommandText.Replace("," + CallalorFields.Split(',')[bk], "");
                        }
                        // Without pageno, one query returns the first num rows. CallalorUrl is
                        // always selected because every row reads it to decide its link.
                        if (Donforpageno == "0")
                        {
                            // callalorurl is looked for in lower case and the base list does not
                            // contain it. CallalorUrl is therefore added unless a placeholder
                            // asked for callalorurl.
                            if (CallalorFields.IndexOf("callalorurl") == -1)
                            {
                                CallalorFields = CallalorFields + ",CallalorUrl";
                            }
                            if (Donforyzws == "1")
                            {
                                // The search and non-search selects differ only in spacing.
                                // CallalorLmh is selected again as CallalorYjbh, which the search
                                // link reads.
                                Donforsql = "select" + CallalorNum + AllVar.DVarSpace + CallalorFields + CommandText + ",CallalorLmh As CallalorYjbh,CallalorDlb,CallalorLb from " + AllVar.SjkQz() + "CallalorWzLr ";
                            }
                            else
                            {
                                Donforsql = "select" + CallalorNum + AllVar.DVarSpace + CallalorFields + CommandText + ",CallalorLmh As CallalorYjbh,CallalorDlb,CallalorLb  from " + AllVar.SjkQz() + "CallalorWzLr ";
                            }
                            Donforsql = Donforsql + hdhwhere + dqod;
                        }
                        else
                        {
                            // Page 1 of a paged block needs no offset, so it uses the same select
                            // as a block without paging.
                            if (Dym == "1")
                            {
                                if (CallalorFields.IndexOf("callalorurl") == -1)
                                {
                                    CallalorFields = CallalorFields + ",CallalorUrl";
                                }
                                if (Donforyzws == "1")
                                {
                                    Donforsql = "select" + CallalorNum + AllVar.DVarSpace + CallalorFields + CommandText + ",CallalorLmh As CallalorYjbh,CallalorDlb,CallalorLb from " + AllVar.SjkQz() + "CallalorWzLr ";
                                }
                                else
                                {
                                    Donforsql = "select" + CallalorNum + AllVar.DVarSpace + CallalorFields + CommandText + ",CallalorLmh As CallalorYjbh,CallalorDlb,CallalorLb  from " + AllVar.SjkQz() + "CallalorWzLr  ";
                                }
                                Donforsql = Donforsql + hdhwhere + dqod;
                            }
                            else
                            {
                                // hxlb is the Top clause with the word Top removed. Example: " Top
                                // 8 " gives 8, and no num gives 10.
                                if (CallalorNum.Replace("Top", "").Trim() != "0" && !string.IsNullOrEmpty(CallalorNum.Replace("Top", "").Trim()))
                                {
                                    hxlb = CallalorNum.Replace("Top", "").Trim();
                                }
                                else
                                {
                                    hxlb = "10";
                                }
                                // pageno is checked again in the whole block. When it is found,
                                // the row total and page total are computed and Dym is capped at
                                // the last page. Example: 25 rows with page size 10 give
                                // (25-1)/10+1 = 3 pages, so Dym 5 becomes 3.
                                if (hdhtp.IndexOf("pageno") > 0)
                                {
                                    Donforsql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr";
                                    Donforsql = Donforsql + hdhwhere;
                                    outpageCount = FennoNor.AldaRaData.CountCmd(Donforsql).ToString();
                                    outyeCount = ((Convert.ToInt32(outpageCount.ToString()) - 1) / Convert.ToInt32(hxlb.ToString()) + 1).ToString();
                                    if (Convert.ToInt32(Dym) > Convert.ToInt32(outyeCount.ToString()))
                                    {
                                        Dym = outyeCount.ToString();
                                    }
                                }
                                if (CallalorFields.IndexOf("callalorurl") == -1)
                                {
                                    CallalorFields = CallalorFields + ",CallalorUrl";
                                }
                                if (Donforyzws == "1")
                                {
                                    Donforsql = "select" + CallalorNum + AllVar.DVarSpace + CallalorFields + CommandText + ",CallalorLmh As CallalorYjbh,CallalorDlb,CallalorLb from " + AllVar.SjkQz() + "CallalorWzLr  ";
                                }
                                else
                                {
                                    // This select has no CallalorYjbh, CallalorDlb or CallalorLb
                                    // columns. The per-row code reads CallalorYjbh only when search
                                    // is on, and search uses the other select.
                                    Donforsql = "select" + CallalorNum + AllVar.DVarSpace + CallalorFields + CommandText + "  from " + AllVar.SjkQz() + "CallalorWzLr";
                                }
                                // Later pages skip the rows of earlier pages. A subquery with the
                                // same filter and order takes the first (Dym-1)*hxlb ids, and
                                // those ids are excluded. Example: page 3 with size 10 excludes
                                // the first 20 ids, and Top then takes the next rows.
                                Donforsql = Donforsql + hdhwhere + " And CallalorId Not In(select Top " + ((Convert.ToInt32(Dym) - 1) * Convert.ToInt32(hxlb.ToString())) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr  " + hdhwhere + dqod + ") " + dqod;
                            }
                        }

                        // The DataTable is disposed once the block's rows are rendered. jsq2
                        // counts the rows of this block only and starts at 0.
                        using (DataTable dt = FennoNor.AldaRaData.GetDataTable(Donforsql))
                        {
                            int jsq2 = 0;
                            foreach (DataRow dr in dt.Rows)
                            {
                                // Search results link to their own column and categories, under
                                // the base address outyeall. A space filter sets the same link
                                // from CallalorLmh directly and replaces the search link.
                                if (Donforyzws == "1")
                                {
                                    CallalorWzurl = outyeall + "?Dyj=" + dr["CallalorYjbh"].ToString() + "&Dej=" + dr["CallalorDlb"].ToString() + "&DSj=" + dr["CallalorLb"].ToString();
                                }
                                if (mSpace.Length > 0)
                                {
                                    CallalorWzurl = outyeall + "?Dyj=" + dr["CallalorLmh"].ToString() + "&Dej=" + dr["CallalorDlb"].ToString() + "&DSj=" + dr["CallalorLb"].ToString();
                                }
                                // Owner of the row. Its space page link uses get=4 and goes
                                // through SetUrlValue like the other links.
                                string CallalorYh = dr["CallalorYh"].ToString();
                                string CallalorSpaceUrl = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + CallalorYh, "");
                                CallalorVote = dr["CallalorVoteYn"].ToString().Trim();
                                CallalorId = dr["CallalorId"].ToString();
                                // Article link, made of the category link plus the article id. A
                                // stored CallalorUrl longer than 10 characters replaces it, so an
                                // external address takes over.
                                Donforwzurl = CallalorWzurl + "&Did=" + CallalorId;
                                CallalorUrl = dr["CallalorUrl"].ToString();
                                CallalorDsp = dr["CallalorSp"].ToString();
                                CallalorDtp = dr["CallalorTp"].ToString();
                                if (CallalorXlbmc.Trim().Length == 0)
                                {
                                    CallalorXlbmc = dr["BeltedorSjflm"].ToString();
                                }
                                // The stored time is parsed, written as yyyy-MM-dd, and parsed
                                // again for the year, month and day placeholders.
                                // Convert.ToDateTime parses with the current culture.
                                CallalorSj = System.Convert.ToDateTime(dr["OutCallalorSj"].ToString()).ToString("yyyy-MM-dd");
                                CallalorYear = System.Convert.ToDateTime(CallalorSj).ToString("yyyy");
                                CallalorMonth = System.Convert.ToDateTime(CallalorSj).ToString("MM");
                                CallalorDate = System.Convert.ToDateTime(CallalorSj).ToString("dd");
                                CallalorXzdz = dr["CallalorXzdz"].ToString();
                                if (CallalorUrl.Length > 10)
                                {
                                    Donforwzurl = CallalorUrl;
                                }
                                // Counter address for [content:iframeurl], built from the site
                                // parts set by SetValue and the article id.
                                string hduqy = myBeltedor.CallalorJym + myBeltedor.CallalorSsMl + "hdhcount.aspx?wzid=" + CallalorId;
                                // Each row starts again from outsubstring, so a placeholder filled
                                // for one row is still there for the next.
                                hdhlr = outsubstring.Replace("[content:iframeurl]", hduqy);
                                hdhlr = hdhlr.Replace("[content:outwzid]", CallalorId);
                                hdhlr = hdhlr.Replace("[content:outsjyyr]", CallalorSj);
                                hdhlr = hdhlr.Replace("[content:outsjyear]", CallalorYear);
                                hdhlr = hdhlr.Replace("[content:outsjmonth]", CallalorMonth);
                                hdhlr = hdhlr.Replace("[content:outsjday]", CallalorDate);
                                hdhlr = hdhlr.Replace("[content:outxlbmc]", CallalorXlbmc);
                                // The small category, big category, article and top links all go
                                // through SetUrlValue before they are inserted.
                                hdhlr = hdhlr.Replace("[content:outxlburl]", AldaRaGetSub.SetUrlValue(CallalorWzurl, ""));
                                hdhlr = hdhlr.Replace("[content:outdlbmc]", CallalorDlbmc);
                                hdhlr = hdhlr.Replace("[content:outdlburl]", AldaRaGetSub.SetUrlValue(CallalorDlburl, ""));
                                hdhlr = hdhlr.Replace("[content:outlink]", AldaRaGetSub.SetUrlValue(Donforwzurl, ""));
                                hdhlr = hdhlr.Replace("[content:outtopmc]", CallalorMc);
                                hdhlr = hdhlr.Replace("content:outtopurl", AldaRaGetSub.SetUrlValue(CallalorTurl, ""));
                                // outcountjsq is the zero-based position of the row within this
                                // block and 1outcountjsq the one-based position. For example, the
                                // third row gives 2 and 3.
                                hdhlr = hdhlr.Replace("[content:outcountjsq]", jsq2.ToString());
                                hdhlr = hdhlr.Replace("[content:1outcountjsq]", (jsq2 + 1).ToString());
                                // The current truefalse is written before it is flipped at the end
                                // of the row, so rows within the block alternate 0 and 1.
                                hdhlr = hdhlr.Replace("[content:truefalse]", truefalse);
                                // [content:outdownurl] points at down.aspx with the article id,
                                // under PubWebUrl.
                                hdhlr = hdhlr.Replace("[content:outdownurl]", PubWebUrl + "down.aspx?CallalorDalvobex=down&Did=" + CallalorId);
                                hdhlr = hdhlr.Replace("[content:outkjlb]", CallalorSpaceUrl);
                                // dr[j] is read by position. Column j of the query must therefore
                                // be the j-th entry of CallalorFields, so CallalorFields always has to
                                // come first in the select list, and nothing may be put in front
                                // of it.
                                for (int j = 0; j < CallalorFields.Split(',').Length; j++)
                                {
                                    // The comparison is case-sensitive, so only the lower-case
                                    // placeholder [content:callalortp] gets the directory prefix.
                                    if ("[content:" + CallalorFields.Split(',')[j] + "]" == "[content:callalortp]")
                                    {
                                        // Image columns are prefixed with Fdh.CallalorSsMl, so
                                        // stored relative image paths resolve from that directory.
                                        hdhlr = hdhlr.Replace("[content:" + CallalorFields.Split(',')[j] + "]", Fdh.CallalorSsMl + dr[j].ToString());
                                    }
                                    else
                                    {
                                        hdhlr = hdhlr.Replace("[content:" + CallalorFields.Split(',')[j] + "]", dr[j].ToString());
                                    }
                                }
                                // Vote items from the tag are shown only for rows whose
                                // CallalorVoteYn is "0". Every other row gets the placeholder
                                // removed.
                                if (CallalorZdy.Length > 0 && CallalorVote == "0")
                                {
                                    hdhlr = hdhlr.Replace("[content:voteitems]", CallalorZdy);
                                }
                                else
                                {
                                    hdhlr = hdhlr.Replace("[content:voteitems]", "");
                                }

                                //视频播放标签解析开始
                                string playvideoBegin = "{content:playvideo}";
                                string playvideoEnd = "{/content:playvideo}";
                                string playurltag = "";
                                string playurltags = "";
                                // Each pass takes the text from the first {content:playvideo} to
                                // the first {/content:playvideo}. With a video value longer than
                                // 10 characters, the section keeps its inner text with
                                // [playvideo:videourl] filled in; otherwise the section is
                                // removed. The loop stops once no begin marker is left or the end
                                // marker sits at position 20 or lower.
                                while (true)
                                {
                                    if (hdhlr.IndexOf(playvideoBegin) > -1 && hdhlr.IndexOf(playvideoEnd) > 20)
                                    {
                                        if (hdhlr.IndexOf(playvideoBegin) > -1)
                                        {
                                            if (hdhlr.IndexOf(playvideoEnd) > 20)
                                            {
                                                playurltag = hdhlr.Substring(hdhlr.IndexOf(playvideoBegin), hdhlr.IndexOf(playvideoEnd) + playvideoEnd.Length - hdhlr.IndexOf(playvideoBegin));
                                                playurltags = playurltag.Replace(playvideoBegin, "").Replace(playvideoEnd, "");
                                                if (CallalorDsp.Trim().Length > 10)
                                                {
                                                    if (CallalorDsp.Substring(0, 7) != "http://" && CallalorDsp.Substring(0, 8) != "https://")
                                                    {
                                                        CallalorDsp = PubWebUrl + CallalorDsp;
                                                    }
                                                    playurltags = playurltags.Replace("[playvideo:videourl]", CallalorDsp);
                                                    hdhlr = hdhlr.Replace(playurltag, playurltags);
                                                }
                                                else
                                                {
                                                    hdhlr = hdhlr.Replace(playurltag, "");
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                //视频播放标签解析结束

                                //图片播放标签解析开始
                                playvideoBegin = "{content:playimages}";
                                playvideoEnd = "{/content:playimages}";
                                playurltag = "";
                                playurltags = "";
                                while (true)
                                {
                                    if (hdhlr.IndexOf(playvideoBegin) > -1)
                                    {
                                        if (hdhlr.IndexOf(playvideoBegin) > -1)
                                        {
                                            if (hdhlr.IndexOf(playvideoEnd) > 20)
                                            {
                                                playurltag = hdhlr.Substring(hdhlr.IndexOf(playvideoBegin), hdhlr.IndexOf(playvideoEnd) + playvideoEnd.Length - hdhlr.IndexOf(playvideoBegin));
                                                playurltags = playurltag.Replace(playvideoBegin, "").Replace(playvideoEnd, "");

                                                if (CallalorDtp.Trim().Length > 10)
                                                {
                                                    if (CallalorDtp.Substring(0, 7) != "http://")
                                                    {
                                                        CallalorDtp = PubWebUrl + CallalorDtp;
                                                    }
                                                    playurltags = playurltags.Replace("[playimages:imagesurl]", CallalorDtp);
                                                    hdhlr = hdhlr.Replace(playurltag, playurltags);
                                                }
                                                else
                                                {
                                                    hdhlr = hdhlr.Replace(playurltag, "");
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                //图片播放标签解析结束
                                //下载标签解析开始
                                playvideoBegin = "{content:downfileload}";
                                playvideoEnd = "{/content:downfileload}";
                                playurltag = "";
                                playurltags = "";
                                while (true)
                                {
                                    if (hdhlr.IndexOf(playvideoBegin) > -1)
                                    {
                                        if (hdhlr.IndexOf(playvideoBegin) > -1)
                                        {
                                            if (hdhlr.IndexOf(playvideoEnd) > 20)
                                            {
                                                playurltag = hdhlr.Substring(hdhlr.IndexOf(playvideoBegin), hdhlr.IndexOf(playvideoEnd) + playvideoEnd.Length - hdhlr.IndexOf(playvideoBegin));
                                                playurltags = playurltag.Replace(playvideoBegin, "").Replace(playvideoEnd, "");

                                                if (CallalorXzdz.Trim().Length > 10)
                                                {
                                                    if (CallalorXzdz.Substring(0, 7) != "http://")
                                                    {
                                                        CallalorXzdz = PubWebUrl + CallalorXzdz;
                                                    }
                                                    playurltags = playurltags.Replace("[downsoft:downloadurl]", CallalorXzdz);
                                                    playurltags = playurltags.Replace("[downsoft:downloadfile]", PubWebUrl + "down.aspx?CallalorDalvobex=down&Did=" + CallalorId);
                                                    hdhlr = hdhlr.Replace(playurltag, playurltags);
                                                }
                                                else
                                                {
                                                    hdhlr = hdhlr.Replace(playurltag, "");
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                //下载标签解析结束
                                outcontent += hdhlr;
                                if (truefalse == "0")
                                {
                                    truefalse = "1";
                                }
                                else
                                {
                                    truefalse = "0";
                                }

                                jsq2 = jsq2 + 1;
                            }
                        }
                    }
                    else
                    {
                        outcontent = "";
                    }
                }
                else
                {
                    // Column path. column needs a trailing space like the other attributes, the
                    // word dyj in any letter case takes the caller's Dyj, and 0 or a missing value
                    // means any column.
                    CallalorColumn = System.Text.RegularExpressions.Regex.Match(hdhtp, "column=\\w+ ").ToString().Replace("column=", "").Trim();
                    if (hdhtp.IndexOf("space") > 0)
                    {
                        mSpace = System.Text.RegularExpressions.Regex.Match(hdhtp, "space=\\w+ ").ToString().Replace("space=", "").Trim();
                        if (mSpace == "0")
                        {
                            mSpace = Space;
                        }
                    }
                    if (string.IsNullOrEmpty(CallalorColumn))
                    {
                        CallalorColumn = "0";
                    }
                    if (CallalorColumn.ToLower() == "dyj")
                    {
                        CallalorColumn = Dyj;
                    }
                    CallalorColumn = AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorColumn).ToString();
                    if (CallalorColumn != "0" && !string.IsNullOrEmpty(CallalorColumn))
                    {
                        hdhwhere = hdhwhere + " And CallalorLmh=" + CallalorColumn;
                    }
                    else
                    {
                        hdhwhere = hdhwhere + " And CallalorLmh>0";
                    }

                    // The same flag words as on the category path, each requiring its column to be
                    // y.
                    if (hdhlr.IndexOf("donforgd") >= 0)
                    {
                        hdhwhere = hdhwhere + " And CallalorGd='y'";
                    }
                    if (hdhlr.IndexOf("donfortj") >= 0)
                    {
                        hdhwhere = hdhwhere + " And CallalorTj='y'";
                    }
                    if (hdhlr.IndexOf("donfortt") >= 0)
                    {
                        hdhwhere = hdhwhere + " And CallalorTt='y'";
                    }

                    if (hdhlr.IndexOf("donforts") >= 0)
                    {
                        isform = true;
                    }
                    // The base address here also includes the last CallalorWzurl, which may come
                    // from an earlier tag.
                    if (isform == true)
                    {
                        outyeall = myBeltedor.CallalorJym + myBeltedor.CallalorSsMl + CallalorWzurl;
                    }

                    // Builds the ORDER BY clause the same way as on the category path, random key
                    // included.
                    if (CallalorOrder.IndexOf('|') > 0)
                    {
                        dqod = "";
                        for (m = 0; m < CallalorOrder.Split('|').Length; m++)
                        {
                            dqod = dqod + ", " + CallalorOrder.Split('|')[m];
                            if (CallalorSort.IndexOf('|') > 0)
                            {
                                if (m < CallalorSort.Split('|').Length - 1)
                                {
                                    dqod = dqod + AllVar.DVarSpace + CallalorSort.Split('|')[m];
                                }
                                else
                                {
                                    dqod = dqod + AllVar.DVarSpace + CallalorSort.Split('|')[CallalorSort.Split('|').Length - 1];
                                }
                            }
                            else
                            {

                                if (CallalorSort.Length == 0)
                                {
                                    dqod = dqod + "  desc";
                                }
                                else
                                {
                                    dqod = dqod + AllVar.DVarSpace + CallalorSort;
                                }
                            }
                        }
                        dqod = " Order By " + quzj + dqod.Remove(0, 1);
                    }
                    else
                    {
                        if (CallalorOrder.Length == 0 || CallalorOrder.IndexOf("callalor") == -1)
                        {
                            dqod = " Order By " + quzj + " CallalorSj";
                        }
                        else
                        {
                            dqod = " Order By " + quzj + CallalorOrder;
                        }
                        if (CallalorSort == "")
                        {
                            dqod = dqod + " desc";
                        }
                        else
                        {
                            dqod = dqod + " " + CallalorSort;
                        }
                    }
                    if (hdhtp.IndexOf("space") > 0)
                    {
                        if (mSpace.Trim() == "0")
                        {
                            hdhwhere = hdhwhere + " And CallalorYh='" + (Space ?? "").Replace("'", "''") + "' ";
                        }
                        else
                        {
                            hdhwhere = hdhwhere + " And CallalorYh='" + (mSpace ?? "").Replace("'", "''") + "' ";
                        }
                    }

                    //分析开始
                    Donforsql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr ";
                    Donforsql = Donforsql + hdhwhere;
                    if (AldaRaData.CountCmd(Donforsql) > 0)
                    {
                        string outsubstring = hdhtp.Replace(hdhlr, "").Replace("{/garlevex:content}", "");
                        // Unlike the category path, each placeholder occurrence adds its column
                        // with no duplicate check, and CommandText is not trimmed here. Columns
                        // still line up, because rows are read by position.
                        MatchCollection dbct = Regex.Matches(hdhtp, "\\[content:callalor(\\w+)]");
                        for (int i = 0; i < dbct.Count; i++)
                        {
                            Match mat = dbct[i];
                            hxlbbe = mat.Groups[1].Value;
                            if (mat.Success)
                            {
                                if (CallalorFields == "")
                                {
                                    CallalorFields = "callalor" + hxlbbe;
                                }
                                else
                                {
                                    CallalorFields = CallalorFields + ",callalor" + hxlbbe;
                                }
                            }
                            else
                            {
                                return CallalorLr;
                            }
                        }
                        if (Donforpageno == "0")
                        {
                            if (CallalorFields.Length == 0)
                            {
                                CallalorFields = "CallalorMc";
                            }
                            // callalorlb is looked for in lower case, so the base CallalorLb does
                            // not count and CallalorLb is added again. CallalorDlb and CallalorLmh
                            // as CallalorYjbh follow, because every row builds its category link
                            // from them.
                            if (CallalorFields.IndexOf("callalorlb") == -1)
                            {
                                CallalorFields = CallalorFields + ",CallalorLb";
                            }
                            CallalorFields = CallalorFields + ",CallalorDlb,CallalorLmh as CallalorYjbh";
                            if (CallalorFields.IndexOf("callalorurl") == -1)
                            {
                                CallalorFields = CallalorFields + ",CallalorUrl";
                            }


                            Donforsql = "select" + CallalorNum + AllVar.DVarSpace + CallalorFields + CommandText + "  from " + AllVar.SjkQz() + "CallalorWzLr ";
                            Donforsql = Donforsql + hdhwhere + dqod;
                        }
                        else
                        {
                            if (CallalorNum.Replace("Top", "").Trim() != "0" && !string.IsNullOrEmpty(CallalorNum.Replace("Top", "").Trim()))
                            {
                                hxlb = CallalorNum.Replace("Top", "").Trim();
                            }
                            else
                            {
                                hxlb = "10";
                            }
                            if (hdhtp.IndexOf("pageno") > 0)
                            {
                                Donforsql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr ";
                                Donforsql = Donforsql + hdhwhere;
                                outpageCount = AldaRaData.CountCmd(Donforsql).ToString();
                                // Dym is capped first at the row total and then at the page total.
                                // Example: with 25 rows, page size 10 and Dym 40, Dym becomes 25
                                // and then 3.
                                if (AldaRaSub.AldaRaFun.AldaRaGetNum(Dym) > AldaRaSub.AldaRaFun.AldaRaGetNum(outpageCount))
                                {
                                    Dym = outpageCount;
                                }
                                outyeCount = ((Convert.ToInt32(outpageCount.ToString()) - 1) / Convert.ToInt32(hxlb.ToString()) + 1).ToString();
                                if (Convert.ToInt32(Dym) > Convert.ToInt32(outyeCount.ToString()))
                                {
                                    Dym = outyeCount.ToString();
                                }
                            }
                            // Moving page 0 to 1 keeps the offset (Dym-1)*hxlb from going below
                            // zero.
                            if (Dym == "0")
                            {
                                Dym = "1";
                            }
                            if (Dym == "1")
                            {

                                if (CallalorFields.IndexOf("callalorlb") == -1)
                                {
                                    CallalorFields = CallalorFields + ",CallalorLb";
                                }
                                CallalorFields = CallalorFields + ",CallalorDlb,CallalorLmh as CallalorYjbh";
                                if (CallalorFields.IndexOf("callalorurl") == -1)
                                {
                                    CallalorFields = CallalorFields + ",CallalorUrl";
                                }

                                Donforsql = "select" + CallalorNum + AllVar.DVarSpace + CallalorFields + CommandText + "  from " + AllVar.SjkQz() + "CallalorWzLr ";
                                Donforsql = Donforsql + hdhwhere + dqod;
                            }
                            else
                            {
                                if (CallalorFields.IndexOf("callalorlb") == -1)
                                {
                                    CallalorFields = CallalorFields + ",CallalorLb";
                                }
                                CallalorFields = CallalorFields + ",CallalorDlb,CallalorLmh as CallalorYjbh";
                                if (CallalorFields.IndexOf("callalorurl") == -1)
                                {
                                    CallalorFields = CallalorFields + ",CallalorUrl";
                                }
                                Donforsql = "select" + CallalorNum + AllVar.DVarSpace + CallalorFields + CommandText + "  from " + AllVar.SjkQz() + "CallalorWzLr ";
                                // Same offset query as on the category path. The subquery puts
                                // hdhwhere straight after the table name, which works because
                                // hdhwhere begins with a space.
                                Donforsql = Donforsql + hdhwhere + " And CallalorId Not In(select Top " + ((Convert.ToInt32(Dym) - 1) * Convert.ToInt32(hxlb.ToString())) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr" + hdhwhere + dqod + ") " + dqod;
                            }
                        }
                        using (DataTable dt = AldaRaData.GetDataTable(Donforsql))
                        {
                            int jsq2 = 0;
                            foreach (DataRow dr in dt.Rows)
                            {
                                CallalorVote = dr["CallalorVoteYn"].ToString().Trim();
                                CallalorId = dr["CallalorId"].ToString();
                                CallalorUrl = dr["CallalorUrl"].ToString();
                                CallalorDsp = dr["CallalorSp"].ToString();
                                CallalorDtp = dr["CallalorTp"].ToString();
                                if (CallalorXlbmc.Trim().Length == 0)
                                {
                                    CallalorXlbmc = dr["BeltedorSjflm"].ToString();
                                }
                                CallalorSj = System.Convert.ToDateTime(dr["OutCallalorSj"].ToString()).ToString("yyyy-MM-dd");
                                CallalorYear = System.Convert.ToDateTime(CallalorSj).ToString("yyyy");
                                CallalorMonth = System.Convert.ToDateTime(CallalorSj).ToString("MM");
                                CallalorDate = System.Convert.ToDateTime(CallalorSj).ToString("dd");
                                // Category link from the row's own ids; the small category is
                                // added only when CallalorLb is not "0". Example: CallalorYjbh 3,
                                // CallalorDlb 12 and CallalorLb 0 give outyeall + ?DYj=3&Dej=12.
                                // The value stays in CallalorWzurl after the block.
                                if (dr["CallalorLb"].ToString() != "0")
                                {
                                    CallalorWzurl = outyeall + "?DYj=" + dr["CallalorYjbh"].ToString() + "&Dej=" + dr["CallalorDlb"].ToString() + "&Dsj=" + dr["CallalorLb"].ToString();
                                }
                                else
                                {
                                    CallalorWzurl = outyeall + "?DYj=" + dr["CallalorYjbh"].ToString() + "&Dej=" + dr["CallalorDlb"].ToString();
                                }
                                Donforwzurl = CallalorWzurl + "&Did=" + CallalorId;
                                if (CallalorUrl.Length > 10)
                                {
                                    Donforwzurl = CallalorUrl;
                                }
                                string hduqy = myBeltedor.CallalorJym + myBeltedor.CallalorSsMl + "hdhcount.aspx?wzid=" + CallalorId;
                                hdhlr = outsubstring.Replace("[content:iframeurl]", hduqy);

                                hdhlr = hdhlr.Replace("[content:outwzid]", CallalorId);
                                hdhlr = hdhlr.Replace("[content:outsjyyr]", CallalorSj);
                                hdhlr = hdhlr.Replace("[content:outsjyear]", CallalorYear);
                                hdhlr = hdhlr.Replace("[content:outsjmonth]", CallalorMonth);
                                hdhlr = hdhlr.Replace("[content:outsjday]", CallalorDate);
                                hdhlr = hdhlr.Replace("[content:outxlbmc]", CallalorXlbmc);
                                hdhlr = hdhlr.Replace("[content:outxlburl]", AldaRaGetSub.SetUrlValue(CallalorWzurl, ""));
                                hdhlr = hdhlr.Replace("[content:outdlbmc]", CallalorDlbmc);
                                hdhlr = hdhlr.Replace("[content:outdlburl]", AldaRaGetSub.SetUrlValue(CallalorDlburl, ""));
                                hdhlr = hdhlr.Replace("[content:outlink]", AldaRaGetSub.SetUrlValue(Donforwzurl, ""));
                                hdhlr = hdhlr.Replace("[content:outtopmc]", CallalorMc);
                                hdhlr = hdhlr.Replace("content:outtopurl", AldaRaGetSub.SetUrlValue(CallalorTurl, ""));
                                hdhlr = hdhlr.Replace("[content:outcountjsq]", jsq2.ToString());
                                hdhlr = hdhlr.Replace("[content:1outcountjsq]", (jsq2 + 1).ToString());
                                hdhlr = hdhlr.Replace("[content:truefalse]", truefalse);
                                hdhlr = hdhlr.Replace("[content:outdownurl]", PubWebUrl + "down.aspx?CallalorDalvobex=down&Did=" + CallalorId);
                                // [content:outculxs] becomes a script element whose src is the
                                // hdhcount.aspx address with Lx=xs and the article id. The address
                                // starts with the session value named by AllVar.SysGetWebSiteJym,
                                // followed by Fdh.CallalorSsMl.
                                hdhlr = hdhlr.Replace("[content:outculxs]", "<script language=\"javascript\" src=\"" + AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + Fdh.CallalorSsMl + "hdhcount.aspx?Lx=xs&Wzid=" + CallalorId + "\"></script>");
                                for (int j = 0; j < CallalorFields.Split(',').Length; j++)
                                {
                                    string getfdname = dr[j].ToString();
                                    // Only the callalorlr column goes through DoConentAddLink,
                                    // with the site settings, before it is inserted. This name
                                    // test ignores case, while the image test below does not.
                                    if (CallalorFields.Split(',')[j].ToLower() == "callalorlr")
                                    {
                                        getfdname = BeltedorDataProcess.DoConentAddLink(getfdname, myBeltedor);
                                    }

                                    if ("[content:" + CallalorFields.Split(',')[j] + "]" == "[content:callalortp]")
                                    {
                                        hdhlr = hdhlr.Replace("[content:" + CallalorFields.Split(',')[j] + "]", Fdh.CallalorSsMl + getfdname);
                                    }
                                    else
                                    {
                                        hdhlr = hdhlr.Replace("[content:" + CallalorFields.Split(',')[j] + "]", getfdname);
                                    }
                                }

                                // The same vote rule as on the category path: items are shown only
                                // for rows whose CallalorVoteYn is "0".
                                if (CallalorZdy.Length > 0 && CallalorVote == "0")
                                {
                                    hdhlr = hdhlr.Replace("[content:voteitems]", CallalorZdy);
                                }
                                else
                                {
                                    hdhlr = hdhlr.Replace("[content:voteitems]", "");
                                }
                                //视频播放标签解析开始
                                string playvideoBegin = "{content:playvideo}";
                                string playvideoEnd = "{/content:playvideo}";
                                string playurltag = "";
                                string playurltags = "";
                                // The video, image and download sections below work as on the
                                // category path.
                                while (true)
                                {
                                    if (hdhlr.IndexOf(playvideoBegin) > -1 && hdhlr.IndexOf(playvideoEnd) > 20)
                                    {
                                        if (hdhlr.IndexOf(playvideoBegin) > -1)
                                        {
                                            if (hdhlr.IndexOf(playvideoEnd) > 20)
                                            {
                                                playurltag = hdhlr.Substring(hdhlr.IndexOf(playvideoBegin), hdhlr.IndexOf(playvideoEnd) + playvideoEnd.Length - hdhlr.IndexOf(playvideoBegin));
                                                playurltags = playurltag.Replace(playvideoBegin, "").Replace(playvideoEnd, "");
                                                if (CallalorDsp.Trim().Length > 10)
                                                {
                                                    if (CallalorDsp.Substring(0, 7) != "http://" && CallalorDsp.Substring(0, 8) != "https://")
                                                    {
                                                        CallalorDsp = PubWebUrl + CallalorDsp;
                                                    }
                                                    playurltags = playurltags.Replace("[playvideo:videourl]", CallalorDsp);
                                                    hdhlr = hdhlr.Replace(playurltag, playurltags);
                                                }
                                                else
                                                {
                                                    hdhlr = hdhlr.Replace(playurltag, "");
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                //视频播放标签解析结束
                                //图片播放标签解析开始
                                playvideoBegin = "{content:playimages}";
                                playvideoEnd = "{/content:playimages}";
                                playurltag = "";
                                playurltags = "";
                                while (true)
                                {
                                    if (hdhlr.IndexOf(playvideoBegin) > -1)
                                    {
                                        if (hdhlr.IndexOf(playvideoBegin) > -1)
                                        {
                                            if (hdhlr.IndexOf(playvideoEnd) > 20)
                                            {
                                                playurltag = hdhlr.Substring(hdhlr.IndexOf(playvideoBegin), hdhlr.IndexOf(playvideoEnd) + playvideoEnd.Length - hdhlr.IndexOf(playvideoBegin));
                                                playurltags = playurltag.Replace(playvideoBegin, "").Replace(playvideoEnd, "");

                                                if (CallalorDtp.Trim().Length > 10)
                                                {
                                                    if (CallalorDtp.Substring(0, 7) != "http://")
                                                    {
                                                        CallalorDtp = PubWebUrl + CallalorDtp;
                                                    }
                                                    playurltags = playurltags.Replace("[playimages:imagesurl]", CallalorDtp);
                                                    hdhlr = hdhlr.Replace(playurltag, playurltags);
                                                }
                                                else
                                                {
                                                    hdhlr = hdhlr.Replace(playurltag, "");
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                //图片播放标签解析结束

                                //下载标签解析开始
                                playvideoBegin = "{content:downfileload}";
                                playvideoEnd = "{/content:downfileload}";
                                playurltag = "";
                                playurltags = "";
                                while (true)
                                {
                                    if (hdhlr.IndexOf(playvideoBegin) > -1)
                                    {
                                        if (hdhlr.IndexOf(playvideoBegin) > -1)
                                        {
                                            if (hdhlr.IndexOf(playvideoEnd) > 20)
                                            {
                                                playurltag = hdhlr.Substring(hdhlr.IndexOf(playvideoBegin), hdhlr.IndexOf(playvideoEnd) + playvideoEnd.Length - hdhlr.IndexOf(playvideoBegin));
                                                playurltags = playurltag.Replace(playvideoBegin, "").Replace(playvideoEnd, "");

                                                if (CallalorXzdz.Trim().Length > 10)
                                                {
                                                    if (CallalorXzdz.Substring(0, 7) != "http://")
                                                    {
                                                        CallalorXzdz = PubWebUrl + CallalorXzdz;
                                                    }
                                                    playurltags = playurltags.Replace("[downsoft:downloadurl]", CallalorXzdz);
                                                    playurltags = playurltags.Replace("[downsoft:downloadfile]", PubWebUrl + "down.aspx?CallalorDalvobex=down&Did=" + CallalorId);
                                                    hdhlr = hdhlr.Replace(playurltag, playurltags);
                                                }
                                                else
                                                {
                                                    hdhlr = hdhlr.Replace(playurltag, "");
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                //下载标签解析结束
                                outcontent += hdhlr;
                                // jsq2 is advanced, but truefalse is not flipped on this path, so
                                // all its rows print the value left by earlier blocks.
                                jsq2 = jsq2 + 1;
                            }
                        }
                    }
                    else
                    {
                        outcontent = "";
                    }
                }

                // Every copy of the block text is replaced by the rendered rows, or removed when
                // there were none.
                CallalorLr = CallalorLr.Replace(hdhtp, outcontent);
                // Only outcontent and Donforyzws are reset between blocks; the other locals keep
                // their values.
                outcontent = "";
                Donforyzws = "0";
                //分析结束
                match = Regex.Match(CallalorLr, hh);
                if (match.ToString().Length > match.ToString().IndexOf(ht) + ht.Length)
                {
                    hdhtp = match.ToString().Substring(0, match.ToString().IndexOf(ht) + ht.Length);
                }
                else
                {
                    hdhtp = match.ToString();
                }

            }
            // Returns the rewritten text once the loop has stopped.
            return CallalorLr;

        }
    }
}
