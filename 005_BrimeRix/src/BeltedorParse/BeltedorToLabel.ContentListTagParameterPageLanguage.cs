/*
 * Expands template tags in a page's HTML text into content read from database tables. Each public
 * method takes the current text plus request (Hegr) and page (Gh) context, and returns the text
 * with its tags replaced. Single-token tags are collected with Regex.Matches and replaced match by
 * match. Block tags are handled by a loop: find the first block, cut it at its first closing tag,
 * replace it, then search the updated text again. Table names get the AllVar.SjkQz() prefix,
 * quoted strings pass through SqlLiteralText, and language-dependent queries filter on
 * Gh.BeltedorNowLanguageCode.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.HdhSys;
using TalraRa.BeltedorEnum;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using AldaRaSub;
using System.Web;

namespace BrimeRix.BeltedorParse
{
    /*SYS-模块**************************************************
    *CLASS：BeltedorToLabel
    *模种：beltedor
    *功能：通用标签解析类，作用：将模板中的通用标签所描述的内容制作成HTML文件
    */
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        //SQL字符串常量：单引号转义
        private static string SqlLiteralText(string value)
        {
            // Doubling each single quote lets the value sit inside a '...' SQL literal, so O'Neil
            // becomes O''Neil. Null becomes an empty string, so callers can concatenate the result
            // without a null check.
            return value == null ? "" : value.Replace("'", "''");
        }

        #region 列表内容
        //列表内容
        public string GarleVexContentListLabel(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string LabelValue_str, strs, DbField_Str;
            int ii;

            #region 信息标题

            string ResultStr = "";
            strs = "{contenttitle:";
            // The \w+ capture limits the id to word characters, and that id is placed into the SQL
            // unquoted as the CallalorId value.
            MatchCollection mc2 = Regex.Matches(CallalorLr, "\\{contenttitle:(\\w+)}");
            if (mc2.Count > 0)
            {
                // 遍历 mc2 中的所有匹配
                for (ii = 0; ii < mc2.Count; ii++)
                {
                    LabelValue_str = mc2[ii].Groups[1].Value;
                    // The count query runs before the fetch. A tag whose id has no row for the
                    // current language is left in the text unchanged.
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + LabelValue_str + " and CallalorYydh='" + SqlLiteralText(Gh.BeltedorNowLanguageCode) + "'") > 0)
                    {
                        DbField_Str = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + LabelValue_str + " and CallalorYydh='" + SqlLiteralText(Gh.BeltedorNowLanguageCode) + "'";
                        ResultStr = AldaRaData.GetFieldValue(DbField_Str, "CallalorMc");
                        // String.Replace removes every copy of the same tag at once. A repeated id
                        // in a later match is then queried again but finds nothing left to
                        // replace.
                        CallalorLr = CallalorLr.Replace(strs + LabelValue_str + "}", ResultStr);
                    }
                }
            }

            #endregion
            #region 信息简介

            strs = "{contentdemo:";
            mc2 = Regex.Matches(CallalorLr, "\\{contentdemo:(\\w+)}");
            if (mc2.Count > 0)
            {
                // 遍历 mc2 中的所有匹配
                for (ii = 0; ii < mc2.Count; ii++)
                {
                    LabelValue_str = mc2[ii].Groups[1].Value;
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + LabelValue_str + " and CallalorYydh='" + SqlLiteralText(Gh.BeltedorNowLanguageCode) + "'") > 0)
                    {
                        DbField_Str = "select CallalorLr,CallalorHtml from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + LabelValue_str + " and CallalorYydh='" + SqlLiteralText(Gh.BeltedorNowLanguageCode) + "'";
                        ResultStr = AldaRaData.GetFieldValue(DbField_Str, "CallalorLr");
                        // The stored CallalorLr text passes through DoConentAddLink with the page
                        // context before any plain-text handling below.
                        ResultStr = BeltedorDataProcess.DoConentAddLink(ResultStr, Gh);
                        // A CallalorHtml value of 2 marks plain-text content. It is HTML-decoded
                        // and its line breaks are turned into <br>. Other values are inserted as
                        // stored.
                        if (AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(DbField_Str, "CallalorHtml")) == 2)
                        {
                            ResultStr = HttpContext.Current.Server.HtmlDecode(ResultStr);
                            // The two-character "\b\n" pair is replaced first so it yields one
                            // <br> rather than two. Lone \n and lone \b (the backspace character)
                            // are handled after it.
                            ResultStr = ResultStr.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                        }
                        CallalorLr = CallalorLr.Replace(strs + LabelValue_str + "}", ResultStr);
                    }
                }
            }

            #endregion
            return CallalorLr;
        }

        #endregion

        #region TAG标签
        //TAG标签
        public string GarleVexTagList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            //变量初始化
            string FNTStrLable, StrEndLable, StrWord;
            string LabelValue_str = "";
            string StrSort = "";
            string StrOrder = "";
            string ResultStr = "";

            //读取HTML
            Match mc3;
            StrEndLable = "{/garlevex:taglist}";
            // [\D|\d]+ matches any character, newlines included, and is greedy. The match
            // therefore runs from the first opening tag to the last closing tag in the text. The
            // check below cuts it back to the first closing tag, so each pass handles exactly one
            // block.
            FNTStrLable = "{garlevex:taglist[\\D|\\d]+" + StrEndLable;
            mc3 = Regex.Match(CallalorLr, FNTStrLable);
            StrWord = mc3.ToString();
            // With no match StrWord is "" and IndexOf returns -1, so the test is 0 > 18 and no cut
            // happens. Example: for "{garlevex:taglist a}X{/garlevex:taglist}Y{/garlevex:taglist}"
            // the cut keeps everything up to and including the first end tag.
            if (StrWord.Length > StrWord.IndexOf(StrEndLable) + StrEndLable.Length)
            {
                StrWord = StrWord.Substring(0, StrWord.IndexOf(StrEndLable) + StrEndLable.Length);
            }
            //开始解析标签及赋值
            while (mc3.Success && ResultStr.IndexOf(StrWord) == -1)
            {
                string Before_sql = "";
                int HSQ_ii = 0;
                int NumValue_int;

                //截取TAG标签
                string STagValue = Regex.Match(StrWord, "{(.*)}").ToString();
                if (STagValue == StrWord.Trim())
                {
                    // Example: "{garlevex:taglist
                    // tags=[a,b]}<a>[taglist:title]</a>{/garlevex:taglist}" gives the opening tag
                    // "{garlevex:taglist tags=[a,b]}". LastStr then becomes the per-item template
                    // "<a>[taglist:title]</a>".
                    STagValue = StrWord.Split('}')[0] + "}";
                }
                //截取AGJC标签中【默认使用TAGJC库中的数据】里的参数 tags=[心情，情绪，育儿]
                string Tag1GjcValue = Regex.Match(StrWord, "tags=\\[(.*)]").ToString().Replace("tags=[", "").Replace(";", "").Trim().Replace("]", "").Replace("|", ",").Replace(";", ",").Replace(" ", ",").Replace(".", ",").Replace("。", ",").Replace("，", ",").Replace(" ", ",");
                //截取TAG标签后段
                string LastStr = StrWord.Replace(STagValue, "").Replace(StrEndLable, "");
                //判断标签类型是否是TAGS=[]方式
                if (StrWord.IndexOf("tags=") > 0)
                {
                    //输出 tags=[]方式
                    if (Tag1GjcValue.Trim().Length > 1)
                    {
                        // In the tags= branch, each tag links to the default file with
                        // get=3&donforgjc= and the tag text appended. A trailing '/' in the URL
                        // returned by SetUrlValue is dropped before any tag is appended.
                        string StrMainFile = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?get=3&donforgjc=", Gh, "");
                        if (StrMainFile.Substring(StrMainFile.Length - 1, 1).Equals("/"))
                        {
                            StrMainFile = StrMainFile.Substring(0, StrMainFile.Length - 1);
                        }

                        // Separators were turned into commas, so splitting gives the tag list.
                        // Empty entries are skipped but still advance HSQ_ii. For "a,,b", tag a
                        // gets zero 0 and one 1, and tag b gets zero 2 and one 3.
                        string[] ArTag1 = Tag1GjcValue.Split(',');
                        for (int i = 0; i < ArTag1.Length; i++)
                        {
                            if (ArTag1[i].Trim().Length > 0)
                            {
                                LabelValue_str += LastStr.Replace("[taglist:title]", ArTag1[i]).Replace("[taglist:link]", StrMainFile + ArTag1[i].Trim()).Replace("[taglist:zero]", HSQ_ii + "").Replace("[taglist:one]", (HSQ_ii + 1) + "");
                            }
                            HSQ_ii++;
                        }
                    }
                    else
                    {
                        // When the cleaned tags= value is one character or shorter, the output is
                        // empty and the whole block is removed from the text.
                        LabelValue_str = "";
                    }
                }
                else
                {

                    //标签类型：AGJC标签
                    #region 匹配数据库
                    Before_sql = " where CallalorKqzt=1 and CallalorYydh='" + SqlLiteralText(Gh.BeltedorNowLanguageCode) + "'";
                    //截取AGJC标签中【使用RLsql表规则】里的参数  code=0
                    string tag_code = AldaRaFun.AldaRaObjectToString(Regex.Match(StrWord, "code=(\\w+)")).Replace("code=", "");
                    if (tag_code.Trim().Length > 0)
                    {
                        // code=0, 1 and 2 select that CallalorSslx value, and code=9 selects any
                        // value above 0. Any other code is matched against CallalorCode.
                        switch (tag_code)
                        {
                            case "0":
                                Before_sql += " and CallalorSslx=0";
                                break;
                            case "1":
                                Before_sql += " and CallalorSslx=1";
                                break;
                            case "2":
                                Before_sql += " and CallalorSslx=2";
                                break;
                            case "9":
                                Before_sql += " and CallalorSslx>0";
                                break;
                            default:
                                // Any code other than 0, 1, 2 or 9 is compared as a quoted string
                                // against CallalorCode.
                                Before_sql += " and CallalorCode='" + SqlLiteralText(tag_code) + "'";
                                break;
                        }
                    }
                    //截取AGJC标签中【使用RLsql表规则】里的参数  initial=''  
                    string tag_initial = AldaRaFun.AldaRaObjectToString(Regex.Match(StrWord, "initial=(\\w+)")).Replace("initial=", "");
                    // initial= adds a quoted equality filter on CallalorSzm. An absent initial=
                    // adds no filter.
                    if (tag_initial.Trim().Length > 0)
                    {
                        Before_sql += " and CallalorSzm='" + SqlLiteralText(tag_initial) + "'";
                    }
                    //排序项目
                    StrOrder = Regex.Match(StrWord, "order=(\\w+)").ToString().Replace("order=", "");
                    // Without order=, tags are sorted by CallalorSszs, descending unless sort= is
                    // given.
                    if (StrOrder.Trim().Length == 0)
                    {
                        StrOrder = " CallalorSszs";
                    }
                    //排序方式
                    StrSort = Regex.Match(StrWord, "sort=(\\w+)").ToString().Replace("sort=", "");
                    // order and sort are \w+ captures placed unquoted into ORDER BY. Example:
                    // "order=CallalorDjzs sort=asc" yields " order by CallalorDjzs asc".
                    if (StrSort.Trim().Length == 0)
                    {
                        StrSort = " desc ";
                    }
                    //组合Order
                    Before_sql += " order by " + StrOrder + " " + StrSort;
                    //读取数量
                    NumValue_int = AldaRaFun.AldaRaGetNum(Regex.Match(StrWord, "num=(\\w+)").ToString().Replace("num=", ""));
                    //判断NumValue_int是否为0
                    if (NumValue_int.Equals(0))
                    {
                        // When num reads as 0, 50 rows are requested.
                        NumValue_int = 50;
                    }
                    #endregion
                    // BeltedorGetPageTopRecord is called twice with the same count: once for text
                    // placed before the column list and once for text appended after the order
                    // clause. This lets the row limit be written in either position.
                    using (DataTable dt = AldaRaData.GetDataTable("select " + HdhSqlAcsFun.HdhGetPageTopRecord(NumValue_int, 1, BeltedorMainEnum.BeltedorDataType.Top, 1) + " CallalorGjcmc,CallalorZxdz,CallalorSxsj,CallalorDjzs,CallalorSszs from " + AllVar.SjkQz() + "CallalorTagsLr " + Before_sql + HdhSqlAcsFun.HdhGetPageTopRecord(NumValue_int, 1, BeltedorMainEnum.BeltedorDataType.Limit, 1)))
                    {
                        // If no tag rows match, LabelValue_str is empty and the block is removed.
                        if (dt.Rows.Count > 0)
                        {
                            int ih = 0;
                            foreach (DataRow dr in dt.Rows)
                            {
                                //关键词名称
                                string Tag2Name = dr["CallalorGjcmc"].ToString();
                                //链接地址
                                string Tag2Url = dr["CallalorZxdz"].ToString();
                                // A link shorter than five characters after trimming counts as
                                // missing and is replaced by a default.aspx template. The tag name
                                // is then put in for both [hdhcmstagsname] and [hdhcmsthistags].
                                if (Tag2Url.Trim().Length < 5)
                                {
                                    Tag2Url = "default.aspx?get=3&donforgjc=[hdhcmstagsname]";
                                }
                                string Tag2RsultUrl = Tag2Url.Replace("[hdhcmstagsname]", Tag2Name).Replace("[hdhcmsthistags]", Tag2Name);

                                //替换【TAGJC表】
                                LabelValue_str += LastStr.Replace("[taglist:title]", Tag2Name).Replace("[taglist:sxsj]", dr["CallalorSxsj"].ToString()).Replace("[taglist:djzs]", dr["CallalorDjzs"].ToString()).Replace("[taglist:sszs]", dr["CallalorSszs"].ToString()).Replace("[taglist:link]", Tag2RsultUrl).Replace("[taglist:zero]", ih + "").Replace("[taglist:one]", (ih + 1) + "");
                                // ih counts returned rows from 0. [taglist:zero] gets ih and
                                // [taglist:one] gets ih+1.
                                ih++;
                            }
                        }
                        else
                        {
                            LabelValue_str = "";
                        }
                    }
                }
                //替换
                CallalorLr = CallalorLr.Replace(StrWord, LabelValue_str);
                //赋空值
                LabelValue_str = "";
                //判断下段是否复合解析条件
                mc3 = Regex.Match(CallalorLr, FNTStrLable);
                StrWord = mc3.ToString();
                if (StrWord.Length > StrWord.IndexOf(StrEndLable) + StrEndLable.Length)
                {
                    StrWord = StrWord.Substring(0, StrWord.IndexOf(StrEndLable) + StrEndLable.Length);
                }
            }
            //返回
            return CallalorLr;
        }
        #endregion
        #region 参数标签
        //参数
        public string GarleVexParameter(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string Beltedor_parentid = Hegr.Dyj.ToString();
            string classid_str = Hegr.Dej.ToString();
            string thisid_str = Hegr.Dsj.ToString();
            // Hegr.Did gives the content id whenever a parameter block has no usable id=.
            string Reid_str = Hegr.Did.ToString();
            string parameter_parentid = Hegr.Dym.ToString();
            string Child_classid = Hegr.Dzj.ToString();
            string htmllist_type = Hegr.Dlr.ToString();
            string PageBeltedorLabel = Hegr.Dzl.ToString();
            string PageBeltedorTag = Hegr.Dzt.ToString();
            string tsgjc = Hegr.CallalorGjc.ToString();
            string zhuzhan1 = Hegr.Space;
            string strWord, StrEndLable, StrInLable;
            string LabelValue_str = "";
            string StrNum = "0";//生成多少条参数
            string StrGetId = "0";//外取ID

            //开始读取HTML
            Match mc3;
            StrEndLable = "{/garlevex:parameter}";
            StrInLable = "{garlevex:parameter[\\D|\\d]+" + StrEndLable;
            mc3 = Regex.Match(CallalorLr, StrInLable);
            strWord = mc3.ToString();
            if (strWord.Length > strWord.IndexOf(StrEndLable) + StrEndLable.Length)
            {
                strWord = strWord.Substring(0, strWord.IndexOf(StrEndLable) + StrEndLable.Length);
            }

            //开始解析标签及赋值
            string previous_sql;
            string New_Word;
            string Endlabelvalue_str;
            string DbResultStr_Str = "";
            while (mc3.Success && LabelValue_str.IndexOf(strWord) == -1)
            {
                // The block is cut again at its first closing tag at the top of each pass, so the
                // inner template excludes any later block.
                strWord = strWord.Substring(0, strWord.IndexOf(StrEndLable) + StrEndLable.Length);//行键值
                New_Word = Regex.Match(strWord, "{garlevex:parameter(.*)}").ToString();
                // If the greedy {garlevex:parameter(.*)} swallowed the whole block, the opening
                // tag is recovered as the text up to the first }.
                if (New_Word == strWord.Trim())
                {
                    // Example: "{garlevex:parameter
                    // num=3}<li>[parameter:donforxmm]</li>{/garlevex:parameter}" gives the opening
                    // tag "{garlevex:parameter num=3}". The text between the tags becomes
                    // Endlabelvalue_str.
                    New_Word = strWord.Split('}')[0] + "}";
                }

                Endlabelvalue_str = strWord.Replace(New_Word, "").Replace(StrEndLable, "");
                StrNum = "0";
                StrGetId = "0";
                // num= and id= are read only when they appear inside the opening tag. The values
                // are then taken from the first matching text in the block, and both reset to "0"
                // on every pass.
                if (New_Word.IndexOf("num=") > 0)
                {
                    StrNum = AldaRaFun.AldaRaGetNum(Regex.Match(strWord, "num=(\\w+)").ToString().Replace("num=", "")) + "";
                }
                if (New_Word.IndexOf("id=") > 0)
                {
                    StrGetId = AldaRaFun.AldaRaGetNum(Regex.Match(strWord, "id=(\\w+)").ToString().Replace("id=", "")) + "";
                }
                // An id of 0, or a missing id, falls back to the current content id from Hegr.Did.
                if (StrGetId == "0")
                {
                    StrGetId = Reid_str;
                }
                // Passing the id through AldaRaGetNum again means the text concatenated into the
                // unquoted CallalorLrid condition is an int's string form. This also covers the
                // Hegr.Did fallback.
                StrGetId = AldaRaFun.AldaRaGetNum(StrGetId) + "";

                previous_sql = "select count(1) from " + AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + StrGetId + "";
                if (AldaRaData.CountCmd(previous_sql) > 0)
                {
                    // A num of 0 means no row limit; otherwise the row limit from
                    // BeltedorGetPageTopRecord is applied.
                    if (StrNum == "0")
                    {
                        // Rows come in ascending CallalorPl order. The name and value are then
                        // read by position as dr[0] and dr[1], so the column order in both selects
                        // matters.
                        previous_sql = "select CallalorXmm,CallalorXmz from " + AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + StrGetId + " Order By CallalorPl asc";
                    }
                    else
                    {
                        previous_sql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(StrNum), 1, BeltedorMainEnum.BeltedorDataType.Top, 1) + " CallalorXmm,CallalorXmz from " + AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + StrGetId + " Order By CallalorPl asc" + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(StrNum), 1, BeltedorMainEnum.BeltedorDataType.Limit, 1);
                    }
                    using (DataTable dt = AldaRaData.GetDataTable(previous_sql))
                    {
                        int caoshux = 0;
                        foreach (DataRow dr in dt.Rows)
                        {
                            //获得参数名
                            string ParameterM = dr[0].ToString();
                            //获得参数值
                            string ParameterZ = dr[1].ToString();
                            // Each row appends one copy of the inner template. With two rows,
                            // [parameter:countone] reads 1 then 2 and [parameter:countzero] reads
                            // 0 then 1.
                            DbResultStr_Str += Endlabelvalue_str.Replace("[parameter:donforxmm]", ParameterM).Replace("[parameter:donforxmz]", ParameterZ).Replace("[parameter:countone]", (caoshux + 1) + "").Replace("[parameter:countzero]", caoshux + "");
                            caoshux++;
                        }
                    }
                }
                else
                {
                    // DbResultStr_Str is empty when this branch runs, so the result stays empty
                    // and a block with no parameter rows is removed from the text.
                    DbResultStr_Str = DbResultStr_Str.Replace("[parameter:donforxmm]", "").Replace("[parameter:donforxmz]", "").Replace("[parameter:countone]", "1").Replace("[parameter:countzero]", "0");
                }
                CallalorLr = CallalorLr.Replace(strWord, DbResultStr_Str);
                // The buffer is cleared so the next block starts with no output from this one.
                DbResultStr_Str = "";
                mc3 = Regex.Match(CallalorLr, StrInLable);
                strWord = mc3.ToString();
                if (strWord.Length > strWord.IndexOf(StrEndLable) + StrEndLable.Length)
                {
                    strWord = strWord.Substring(0, strWord.IndexOf(StrEndLable) + StrEndLable.Length);
                }
            }// While Result

            return CallalorLr;
        }
        #endregion
        #region 参数数量标签
        //参数数量标签：统计内容参数的条数
        public string GarleVexParameterCount(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string Label_value;
            string strs;
            int i;
            string ResultStr_str = "";

            strs = "{parametercount:";
            MatchCollection mc2 = Regex.Matches(CallalorLr, "\\{parametercount:(\\w+)}");
            if (mc2.Count > 0)
            {
                for (i = 0; i < mc2.Count; i++)
                {
                    Label_value = mc2[i].Groups[1].Value;
                    // The replace target is rebuilt from the parsed number. {parametercount:12} is
                    // replaced by the number of CallalorLrcs rows whose CallalorLrId is 12.
                    Label_value = AldaRaFun.AldaRaGetNum(Label_value) + "";
                    // This count has no language filter, unlike the content title and summary
                    // lookups above.
                    ResultStr_str = (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorLrcs   where CallalorLrId=" + Label_value)) + "";
                    CallalorLr = CallalorLr.Replace(strs + Label_value + "}", ResultStr_str);
                }
            }
            return CallalorLr;
        }
        #endregion
        #region 分页标签
        public string BeltedorPubPublicPage(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string Cs_ym;
            string strWord, StrEndLable, StrInLable, StrHeadLable;
            string StrPmValue, StrIpagenum, pageurl, nowpageurl;
            string LabelValue, LabelValue1, LabelValue2, LabelValue3, LabelValue4, ResultStr_Str;
            int begin_int, kssj_int, over_int, nowpage_int;
            // The current page number comes from Hegr.Dym. It is also kept as the string Cs_ym,
            // which the page-window code compares against.
            nowpage_int = Hegr.Dym;
            Cs_ym = nowpage_int + "";
            strWord = "";
            ResultStr_Str = "";
            LabelValue = "";
            LabelValue1 = "";
            LabelValue2 = "";
            //开始读取HTML
            Match mc3;
            StrEndLable = "{/garlevex:publicpage}";
            StrInLable = "{garlevex:publicpage[\\D|\\d]+" + StrEndLable;
            mc3 = Regex.Match(CallalorLr, StrInLable);
            strWord = mc3.ToString();
            if (strWord.Length > strWord.IndexOf(StrEndLable) + StrEndLable.Length)
            {
                strWord = strWord.Substring(0, strWord.IndexOf(StrEndLable) + StrEndLable.Length);
            }

            //开始解析标签及赋值
            while (mc3.Success && ResultStr_Str.IndexOf(strWord) == -1)
            {
                StrHeadLable = Regex.Match(strWord, "{(.*)}").ToString();
                // "tourl=(.*) " is greedy up to the last space on that line, so the value is cut
                // at the first ',' and then at the first space. Example: "{garlevex:publicpage
                // tourl=list.aspx?id=5 num=10 records=95}" gives "list.aspx?id=5".
                LabelValue1 = Regex.Match(strWord, "tourl=(.*) ").ToString().Split(',')[0].Replace("tourl=", "").Split(' ')[0];
                // num= is the page size and is parsed the same way as tourl=. In the example above
                // it is 10.
                kssj_int = AldaRaFun.AldaRaGetNum(Regex.Match(strWord, "num=(.*) ").ToString().Split(',')[0].Replace("num=", "").Split(' ')[0]);
                // records= is read from the opening tag up to its closing brace, which is removed.
                // In the example it gives 95 total records.
                LabelValue = Regex.Match(StrHeadLable, "records=[\\s\\S]*.}").ToString().Split(',')[0].Replace("records=", "").Split(' ')[0].Replace("}", "");


                begin_int = AldaRaFun.AldaRaGetNum(LabelValue);
                // This is the ceiling of records divided by page size: 95 records at size 10 gives
                // 94/10+1 = 10 pages. Zero records gives 0+1 = 1 page, because integer division
                // truncates toward zero. A size of 0 also gives 1 page.
                over_int = kssj_int > 0 ? (begin_int - 1) / kssj_int + 1 : 1;

                // Despite their names, lastpageurl fills [page:next] and nowpageurl fills
                // [page:last] below. StrPmValue fills [page:first].
                StrPmValue = LabelValue1 + "&Dym=1";
                string frontpageurl = "";
                string lastpageurl = "";
                nowpageurl = LabelValue1 + "&Dym=" + over_int;
                // The previous link stops at page 1 and the next link stops at the page count. On
                // page 4 of 10 they point to 3 and 5. On page 10 the next link stays at 10.
                if (Hegr.Dym < 2)
                {
                    frontpageurl = LabelValue1 + "&Dym=1";
                }
                else
                {
                    frontpageurl = LabelValue1 + "&Dym=" + (Hegr.Dym - 1);
                }
                if (Hegr.Dym >= over_int)
                {
                    lastpageurl = LabelValue1 + "&Dym=" + over_int;
                }
                else
                {
                    lastpageurl = LabelValue1 + "&Dym=" + (Hegr.Dym + 1);
                }

                // After the link placeholders are filled, the opening and closing tags are
                // stripped, so only the block's inner template goes back into the page.
                LabelValue = strWord.Replace("[page:first]", AldaRaGetSub.SetUrlValue(StrPmValue, Gh, ""))
                                .Replace("[page:front]", AldaRaGetSub.SetUrlValue(frontpageurl, Gh, ""))
                                .Replace("[page:next]", AldaRaGetSub.SetUrlValue(lastpageurl, Gh, ""))
                                .Replace("[page:last]", AldaRaGetSub.SetUrlValue(nowpageurl, Gh, ""))
                                .Replace(StrHeadLable, "").Replace(StrEndLable, "");

                LabelValue = LabelValue.Replace("[page:recordcount]", begin_int + "").Replace("[page:pagecount]", over_int + "")
                        .Replace("[page:pagenow]", Cs_ym);

                StrIpagenum = "";
                LabelValue2 = "";
                LabelValue3 = "";
                LabelValue4 = "";
                int ILabel = 0;
                int fitst_int = 0;
                int over_ii = 0;
                // Inside the block, each {pagenum:N}...{/pagenum} sub-block becomes a numbered
                // page list. The match is greedy and is cut back to the first {/pagenum} below.
                StrIpagenum = Regex.Match(LabelValue, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                while (StrIpagenum.Trim().Length > 0)
                {
                    StrIpagenum = StrIpagenum.Substring(0, StrIpagenum.IndexOf("{/pagenum}") + "{/pagenum}".Length);
                    LabelValue2 = "";
                    LabelValue3 = StrIpagenum.Replace(Regex.Match(StrIpagenum, "{pagenum:\\d+}").ToString(), "").Replace("{/pagenum}", "");

                    // {class:x} sets the class for ordinary page entries and {checked:y} sets the
                    // class for the current page. Both markers are removed from the entry template
                    // and rewritten as class="..." attributes.
                    string marksign = Regex.Match(LabelValue3, "{class:[\\D|\\d]+}{").ToString().Replace("{class:", "").Replace("}{", "");
                    string classnow = Regex.Match(LabelValue3, "{checked:[\\D|\\d]+}").ToString().Replace("{checked:", "").Replace("}", "");
                    // N is the number of page links to show. Values below 3 are raised to 3.
                    nowpage_int = AldaRaFun.AldaRaGetNum(Regex.Match(StrIpagenum, "{pagenum:\\d+}").ToString().Replace("{pagenum:", "").Replace("}", ""));
                    LabelValue4 = nowpage_int + "";
                    if (Convert.ToInt32(LabelValue4) < 3)
                    {
                        LabelValue4 = "3";
                    }
                    LabelValue3 = LabelValue3.Replace("{class:" + marksign + "}", "");
                    LabelValue3 = LabelValue3.Replace("{checked:" + classnow + "}", "");
                    if (marksign.Length > 0)
                    {
                        marksign = " class=\"" + marksign + "\" ";
                    }
                    if (classnow.Length > 0)
                    {
                        classnow = " class=\"" + classnow + "\" ";
                    }

                    if (LabelValue4 == "0")
                    {
                        fitst_int = 1;
                        over_ii = Convert.ToInt32(over_int.ToString());
                    }
                    else if (Convert.ToInt32(LabelValue4) > Convert.ToInt32(over_int.ToString()))
                    {
                        fitst_int = 1;
                        over_ii = Convert.ToInt32(over_int.ToString());
                    }
                    else if (Convert.ToInt32(Cs_ym) >= Convert.ToInt32(over_int.ToString()))
                    {
                        fitst_int = Convert.ToInt32(over_int.ToString()) - Convert.ToInt32(LabelValue4) + 1;
                        over_ii = Convert.ToInt32(over_int.ToString());
                    }
                    else
                    {
                        // Otherwise the window is centred on the current page using half of N.
                        // With N=5 on page 4, ILabel is 2, giving pages 2..6. On page 2 the start
                        // would fall below 1, so pages 1..5 are used.
                        ILabel = Convert.ToInt32((Convert.ToInt32(LabelValue4)) / 2);
                        if (Convert.ToInt32(Cs_ym) - ILabel < 1)
                        {
                            fitst_int = 1;
                            over_ii = fitst_int + Convert.ToInt32(LabelValue4) - 1;
                        }
                        else
                        {
                            if (Convert.ToInt32(LabelValue4) - 1 == ILabel)
                            {
                                fitst_int = Convert.ToInt32(Cs_ym) + ILabel;
                                over_ii = fitst_int + Convert.ToInt32(LabelValue4) + 1;
                            }
                            else
                            {
                                fitst_int = Convert.ToInt32(Cs_ym) - ILabel;
                                over_ii = fitst_int + Convert.ToInt32(LabelValue4) - 1;
                            }
                            // The window is pulled back when it runs past the last page. With 10
                            // pages, N=5 and page 9, pages 7..11 become 6..10.
                            if (over_ii > Convert.ToInt32(over_int.ToString()))
                            {
                                over_ii = Convert.ToInt32(over_int.ToString());
                                fitst_int = over_ii - Convert.ToInt32(LabelValue4) + 1;
                            }
                        }
                    }
                    int ii_timer = fitst_int;
                    while (ii_timer <= over_ii)
                    {
                        pageurl = LabelValue1 + "&DYm=" + ii_timer;
                        // The current page is matched by comparing strings against Cs_ym. It gets
                        // the checked class and "selected". Other pages get the ordinary class and
                        // an empty selection marker.
                        if (ii_timer + "" == Cs_ym)
                        {
                            LabelValue2 += LabelValue3.Replace("[page:url]", AldaRaGetSub.SetUrlValue(pageurl, Gh, "")).Replace("[page:num]", ii_timer + "").Replace("[class]", classnow).Replace("[page:selected]", "selected");
                        }
                        else
                        {
                            LabelValue2 += LabelValue3.Replace("[page:url]", AldaRaGetSub.SetUrlValue(pageurl, Gh, "")).Replace("[page:num]", ii_timer + "").Replace("[class]", marksign).Replace("[page:selected]", "");
                        }
                        ii_timer++;
                    }
                    // The finished list replaces its sub-block, and the search repeats until no
                    // {pagenum:...} sub-block remains.
                    LabelValue = LabelValue.Replace(StrIpagenum, LabelValue2);
                    StrIpagenum = Regex.Match(LabelValue, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                }
                // The expanded block replaces its original text, and the outer loop then looks for
                // the next publicpage block.
                CallalorLr = CallalorLr.Replace(strWord, LabelValue);
                LabelValue = "";
                //判断下段是否复合解析条件
                mc3 = Regex.Match(CallalorLr, StrInLable);
                strWord = mc3.ToString();
                if (strWord.Length > strWord.IndexOf(StrEndLable) + StrEndLable.Length)
                {
                    strWord = strWord.Substring(0, strWord.IndexOf(StrEndLable) + StrEndLable.Length);
                }
            }
            return CallalorLr;
        }

        #endregion
        #region 网站语言标签
        public string BeltedorWebsiteLanguage(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string BigLabelStr, StrEndLable, StrInLable;
            string ResultStr = "";
            string EachXz = "";

            //读取HTML
            StrEndLable = "{/garlevex:websitelanguage}";
            // This opening tag takes no attributes. It must be exactly {garlevex:websitelanguage},
            // followed by the per-language template.
            StrInLable = "{garlevex:websitelanguage}[\\D|\\d]+" + StrEndLable;
            Match mc3 = Regex.Match(CallalorLr, StrInLable);
            BigLabelStr = mc3.ToString();
            if (BigLabelStr.Length > BigLabelStr.IndexOf(StrEndLable) + StrEndLable.Length)
            {
                BigLabelStr = BigLabelStr.Substring(0, BigLabelStr.IndexOf(StrEndLable) + StrEndLable.Length);
            }
            //循环遍历
            while (mc3.Success)
            {
                EachXz = BigLabelStr.Replace("{garlevex:websitelanguage}", "").Replace(StrEndLable, "");
                // The language query runs again for every websitelanguage block. It returns only
                // enabled languages (CallalorSfqy=1), in ascending CallalorPlxx order.
                string DbSqlStr = "select CallalorYymc,CallalorYydh,CallalorSfmr,CallalorBdym from " + AllVar.SjkQz() + "CallalorYysz where CallalorSfqy=1 order by CallalorPlxx asc";
                // A single BeltedorEnCallalorYysz instance is reused for all rows, and each row
                // overwrites its fields before they are used.
                BeltedorEnCallalorYysz PubCallalorYysz = new BeltedorEnCallalorYysz();
                DataTable dt = AldaRaData.GetDataTable(DbSqlStr);
                try
                {
                    ResultStr = "";
                    int i = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        i++;
                        PubCallalorYysz.CallalorYymc = dr["CallalorYymc"].ToString();
                        PubCallalorYysz.CallalorYydh = dr["CallalorYydh"].ToString();
                        PubCallalorYysz.CallalorSfmr = AldaRaFun.AldaRaGetNum(dr["CallalorSfmr"]);
                        PubCallalorYysz.CallalorBdym = AldaRaFun.AldaRaObjectToString(dr["CallalorBdym"]);
                        // The base link is the site directory plus default.aspx. "m/" is inserted
                        // before default.aspx when the page's directory equals AllVar.SysGetSjDir.
                        string url1 = Gh.GhCallalorBeltedor.CallalorSsMl + (Gh.BeltedorGetPcSjDir.Equals(AllVar.SysGetSjDir) ? "m/" : "") + "default.aspx";
                        // A CallalorBdym longer than three characters after trimming replaces the
                        // link entirely. Otherwise, a language whose CallalorSfmr is not 1 gets
                        // ?Change= with its code, and a language with CallalorSfmr 1 keeps the
                        // plain link.
                        if (PubCallalorYysz.CallalorBdym.Trim().Length > 3)
                        {
                            url1 = PubCallalorYysz.CallalorBdym.Trim();
                        }
                        else if (!PubCallalorYysz.CallalorSfmr.Equals(1))
                        {
                            url1 = url1 + "?Change=" + PubCallalorYysz.CallalorYydh;
                        }
                        // i is incremented before use, so [websitelanguage:one] is 1-based and
                        // [websitelanguage:zero] is 0-based.
                        ResultStr += EachXz.Replace("[websitelanguage:name]", PubCallalorYysz.CallalorYymc).Replace("[websitelanguage:code]", PubCallalorYysz.CallalorYydh).
                            Replace("[websitelanguage:href]", url1).Replace("[websitelanguage:zero]", (i - 1) + "").Replace("[websitelanguage:one]", i + "");
                    }
                    // The block is replaced with every enabled language in CallalorPlxx order. If
                    // none are enabled, the block is removed.
                    CallalorLr = CallalorLr.Replace(BigLabelStr, ResultStr);
                    dt.Clear();
                    dt.Dispose();
                }
                finally
                {
                    // The finally block disposes the table even when building the language list
                    // throws.
                    if (dt != null)
                        dt.Dispose();
                }
                //赋空值
                EachXz = "";
                //判断下段是否复合解析条件
                StrInLable = "{garlevex:websitelanguage}[\\D|\\d]+" + StrEndLable;
                // The search repeats on the updated text, and the loop stops once no
                // websitelanguage block is left.
                mc3 = Regex.Match(CallalorLr, StrInLable);
                BigLabelStr = mc3.ToString();
                if (BigLabelStr.Length > BigLabelStr.IndexOf(StrEndLable) + StrEndLable.Length)
                {
                    BigLabelStr = BigLabelStr.Substring(0, BigLabelStr.IndexOf(StrEndLable) + StrEndLable.Length);
                }
            }
            return CallalorLr;
        }

        #endregion
    }
}
