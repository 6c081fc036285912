/*
 * Replaces placeholder tags and template blocks in a page content string with values from database
 * tables and from the request object, then returns the rewritten string. Each method scans the
 * content with regular expressions, builds a replacement for every tag or block it finds, and
 * writes it back with string Replace, so every identical copy of a tag or block changes at once.
 * The methods share no fields. They build each table name from the AllVar.SjkQz prefix and read
 * data through AldaRaData. GarleVexBigTitle fills single bracket tags for categories and special
 * topics. The other four methods each repeat a search, expand and search again loop over one block
 * kind (order ranking, fixedif, if and for) until no such block is found.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using QuameNo;
using PrideRen;
using AldaRaSub;
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// 大标签上标签最新标签替换
        /// </summary>
        /// <param name="CallalorLr">内容</param>
        /// <param name="Hegr">请求类</param>
        /// <param name="Gh">获取服务器信息</param>
        /// <returns>返回替换的值</returns>
        public string GarleVexBigTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string CallalorCount, CallalorCount1, CallalorCount2;
            int Uids;
            string CallalorBm, CallalorUrl, CallalorInt;
            int CallalorBargingConfigure;
            string CallalorZdName;
            string CallalorPath;
            // SjkQz is put in front of every table name in the queries below. This method and the
            // others each read it separately.
            string SjkQz = AllVar.SjkQz();
            // Dyj, Dej and Dsj are turned into strings so that a tag argument of dyj, dej or dsj
            // can be swapped for the matching request id in the bigtitle and bigsubtitle passes.
            Uids = Hegr.Dyj;
            CallalorCount = Uids.ToString();
            Uids = Hegr.Dej;
            CallalorCount1 = Uids.ToString();
            Uids = Hegr.Dsj;
            CallalorCount2 = Uids.ToString();
            Uids = Hegr.Did;
            Uids.ToString();
            Uids = Hegr.Dym;
            Uids.ToString();
            Uids = Hegr.Dzj;
            Uids.ToString();
            Uids = Hegr.Dlr;
            Uids.ToString();
            Uids = Hegr.Dzl;
            Uids.ToString();
            Uids = Hegr.Dzt;
            Uids.ToString();
            CallalorBm = Hegr.CallalorGjc.ToString();
            Hegr.Space.ToString();
            CallalorUrl = "";
            CallalorInt = string.Empty;
            // CallalorZdName holds the current tag prefix. Each replacement rebuilds the literal
            // tag as prefix + argument + "]" so only that exact tag text is replaced.
            CallalorZdName = "[bigtitle:";

            CallalorBargingConfigure = 0;
            CallalorPath = "";
            // \w+ takes letters, digits and underscore, so both a numeric id such as [bigtitle:12]
            // and a keyword such as [bigtitle:dyj] match. A tag with spaces or other punctuation
            // in its argument is not matched and stays in the content.
            MatchCollection CallalorBargingBigtitle = Regex.Matches(CallalorLr, @"\[bigtitle:(\w+)]");
            if (CallalorBargingBigtitle.Count > 0)
            {
                for (CallalorBargingConfigure = 0; CallalorBargingConfigure < CallalorBargingBigtitle.Count; CallalorBargingConfigure++)
                {
                    // The match list is built before any replacement. Replace removes every copy
                    // of a tag the first time it is seen, so a later duplicate match finds nothing
                    // to replace and has no effect.
                    CallalorPath = CallalorBargingBigtitle[CallalorBargingConfigure].Groups[1].Value;
                    CallalorInt = CallalorPath;
                    // The keyword test ignores case, but the Replace below uses the argument as
                    // written. For example, [bigtitle:DEJ] with request Dej = 7 looks up
                    // CallalorId=7 and replaces the literal "[bigtitle:DEJ]".
                    if (CallalorPath.ToLower() == "dyj") { CallalorInt = CallalorCount; }
                    if (CallalorPath.ToLower() == "dej") { CallalorInt = CallalorCount1; }
                    if (CallalorPath.ToLower() == "dsj") { CallalorInt = CallalorCount2; }
                    // Any argument other than the three keywords goes into the query unchanged as
                    // the id. The category name CallalorMc is read from CallalorWzlm.
                    CallalorUrl = AldaRaData.GetFieldValue("select CallalorMc from " + SjkQz + "CallalorWzlm where CallalorId=" + CallalorInt, "CallalorMc");
                    // A name that is empty or only whitespace removes the tag instead of leaving
                    // it in the page.
                    if (CallalorUrl.Trim().Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", CallalorUrl);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", "");
                    }
                }
            }
            // The biglink pass uses the argument only as a category id. There is no dyj/dej/dsj
            // mapping here, unlike bigtitle.
            CallalorZdName = "[biglink:";
            CallalorBargingBigtitle = Regex.Matches(CallalorLr, @"\[biglink:(\w+)]");
            if (CallalorBargingBigtitle.Count > 0)
            {
                for (CallalorBargingConfigure = 0; CallalorBargingConfigure < CallalorBargingBigtitle.Count; CallalorBargingConfigure++)
                {
                    CallalorPath = CallalorBargingBigtitle[CallalorBargingConfigure].Groups[1].Value;
                    // The row must exist before its URL is read. An unknown id removes the tag
                    // through the else branch.
                    if (AldaRaData.CountCmd("select count(1) from " + SjkQz + "CallalorWzlm where CallalorId=" + CallalorPath) > 0)
                    {
                        CallalorUrl = AldaRaData.GetFieldValue("select CallalorUrl from " + SjkQz + "CallalorWzlm where CallalorId=" + CallalorPath, "CallalorUrl");
                        // A stored URL under 2 characters after trimming counts as empty, and a
                        // link to the default file is built instead. For example, id 12 with a
                        // CallalorLb of 3 gives default file + "?dej=12", and with CallalorLb 0 it
                        // gives "?dyj=12".
                        if (CallalorUrl.Trim().Length < 2)
                        {
                            Uids = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue("select CallalorLb from " + SjkQz + "CallalorWzlm  where CallalorId=" + CallalorPath, "CallalorLb"));
                            CallalorInt = Uids.ToString();
                            if (CallalorInt != "0")
                            {
                                CallalorUrl = BeltedorGetFun.GetDefaultFile() + "?dej=" + CallalorPath;
                            }
                            else
                            {
                                CallalorUrl = BeltedorGetFun.GetDefaultFile() + "?dyj=" + CallalorPath;
                            }
                            // Only generated links go through SetUrlValue with the server info Gh.
                            // A stored URL without brackets or braces is inserted as it is stored.
                            CallalorUrl = AldaRaGetSub.SetUrlValue(CallalorUrl, Gh, "");
                        }
                        else
                        {
                            // A stored URL that has a square bracket or brace after its first
                            // character is treated like the empty case and replaced with a
                            // generated link. A bracket or brace at index 0 does not trigger this,
                            // because IndexOf must be greater than 0.
                            if (CallalorUrl.IndexOf("[") > 0 || CallalorUrl.IndexOf("]") > 0 || CallalorUrl.IndexOf("{") > 0 || CallalorUrl.IndexOf("}") > 0)
                            {
                                Uids = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue("select CallalorLb from " + SjkQz + "CallalorWzlm  where CallalorId=" + CallalorPath, "CallalorLb"));
                                CallalorInt = Uids.ToString();
                                if (CallalorInt != "0")
                                {
                                    CallalorUrl = BeltedorGetFun.GetDefaultFile() + "?dej=" + CallalorPath;
                                }
                                else
                                {
                                    CallalorUrl = BeltedorGetFun.GetDefaultFile() + "?dyj=" + CallalorPath;
                                }
                                CallalorUrl = AldaRaGetSub.SetUrlValue(CallalorUrl, Gh, "");
                            }
                        }
                        // The final URL, generated or stored, replaces every copy of this biglink
                        // tag.
                        CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", CallalorUrl);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", "");
                    }
                }
            }
            // Each pass works on the output of the passes before it. Any bigCount, bigsubtitle or
            // special tag text placed by bigtitle or biglink values is expanded in the passes that
            // follow.
            CallalorZdName = "[bigCount:";
            CallalorBargingBigtitle = Regex.Matches(CallalorLr, @"\[bigCount:(\w+)]");
            if (CallalorBargingBigtitle.Count > 0)
            {
                for (CallalorBargingConfigure = 0; CallalorBargingConfigure < CallalorBargingBigtitle.Count; CallalorBargingConfigure++)
                {
                    CallalorPath = CallalorBargingBigtitle[CallalorBargingConfigure].Groups[1].Value;
                    // This counts the rows whose CallalorLb equals the id. A category with no such
                    // rows shows "0", not an empty string.
                    int CallalorCount3 = AldaRaData.CountCmd("select count(1) from " + SjkQz + "CallalorWzlm where CallalorLb=" + CallalorPath);
                    CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", CallalorCount3.ToString());
                }
            }
            // bigsubtitle maps dyj/dej/dsj the same way bigtitle does, but it checks that the row
            // exists first. It then inserts CallalorFbt even when that field is empty.
            CallalorZdName = "[bigsubtitle:";
            CallalorBargingBigtitle = Regex.Matches(CallalorLr, @"\[bigsubtitle:(\w+)]");
            if (CallalorBargingBigtitle.Count > 0)
            {
                for (CallalorBargingConfigure = 0; CallalorBargingConfigure < CallalorBargingBigtitle.Count; CallalorBargingConfigure++)
                {
                    CallalorPath = CallalorBargingBigtitle[CallalorBargingConfigure].Groups[1].Value;
                    CallalorInt = CallalorPath;
                    if (CallalorPath.ToLower() == "dyj") { CallalorInt = CallalorCount; }
                    if (CallalorPath.ToLower() == "dej") { CallalorInt = CallalorCount1; }
                    if (CallalorPath.ToLower() == "dsj") { CallalorInt = CallalorCount2; }
                    if (AldaRaData.CountCmd("select count(1) from " + SjkQz + "CallalorWzlm where CallalorId=" + CallalorInt) > 0)
                    {
                        CallalorUrl = AldaRaData.GetFieldValue("select CallalorFbt from " + SjkQz + "CallalorWzlm where CallalorId=" + CallalorInt, "CallalorFbt");
                        CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", CallalorUrl);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", "");
                    }
                }
            }
            CallalorZdName = "[specialcatagorylink:";
            CallalorBargingBigtitle = Regex.Matches(CallalorLr, @"\[specialcatagorylink:(\w+)]");
            //专题栏目链接
            if (CallalorBargingBigtitle.Count > 0)
            {
                for (CallalorBargingConfigure = 0; CallalorBargingConfigure < CallalorBargingBigtitle.Count; CallalorBargingConfigure++)
                {
                    CallalorPath = CallalorBargingBigtitle[CallalorBargingConfigure].Groups[1].Value;

                    // The keyword dzl is case-insensitive and takes the request Dzl. Any other
                    // argument is used as the special category id.
                    if (CallalorPath.ToLower().Equals("dzl"))
                    {
                        Uids = Hegr.Dzl;
                        CallalorInt = Uids.ToString();
                    }
                    else
                    {
                        CallalorInt = CallalorPath;
                    }
                    // The id is checked as a number. A value of 0 gives an empty replacement.
                    // Otherwise the link is built from the id text. For example,
                    // [specialcatagorylink:dzl] with Dzl = 4 gives default file + "?dzl=4" before
                    // SetUrlValue runs.
                    Uids = AldaRaFun.AldaRaGetNum(CallalorInt);
                    if (Uids.Equals(0))
                    {
                        CallalorUrl = "";
                    }
                    else
                    {
                        CallalorUrl = BeltedorGetFun.GetDefaultFile() + "?dzl=" + CallalorInt;
                        CallalorUrl = AldaRaGetSub.SetUrlValue(CallalorUrl, Gh, "");
                    }
                    CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", CallalorUrl);
                }
            }
            CallalorZdName = "[specialcatagorytitle:";
            CallalorBargingBigtitle = Regex.Matches(CallalorLr, @"\[specialcatagorytitle:(\w+)]");
            //专题栏目标题
            if (CallalorBargingBigtitle.Count > 0)
            {
                for (CallalorBargingConfigure = 0; CallalorBargingConfigure < CallalorBargingBigtitle.Count; CallalorBargingConfigure++)
                {
                    CallalorPath = CallalorBargingBigtitle[CallalorBargingConfigure].Groups[1].Value;
                    if (CallalorPath.ToLower().Equals("dzl"))
                    {
                        Uids = Hegr.Dzl;
                        CallalorInt = Uids.ToString();
                    }
                    else
                    {
                        CallalorInt = CallalorPath;
                    }
                    // The special category title comes from CallalorFlm in CallalorZtlm. There is
                    // no existence check, so whatever GetFieldValue returns for the id is
                    // inserted.
                    CallalorUrl = AldaRaData.GetFieldValue("select CallalorFlm from " + SjkQz + "CallalorZtlm  where CallalorId=" + CallalorInt, "CallalorFlm");
                    CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", CallalorUrl);
                }
            }
            CallalorZdName = "[specialcontentlink:";
            CallalorBargingBigtitle = Regex.Matches(CallalorLr, @"\[specialcontentlink:(\w+)]");
            //专题栏目内容链接
            if (CallalorBargingBigtitle.Count > 0)
            {
                for (CallalorBargingConfigure = 0; CallalorBargingConfigure < CallalorBargingBigtitle.Count; CallalorBargingConfigure++)
                {
                    CallalorPath = CallalorBargingBigtitle[CallalorBargingConfigure].Groups[1].Value;
                    // Special content tags use the keyword dzt and the request Dzt, in the same
                    // way the category tags use dzl.
                    if (CallalorPath.ToLower().Equals("dzt"))
                    {
                        Uids = Hegr.Dzt;
                        CallalorInt = Uids.ToString();
                    }
                    else
                    {
                        CallalorInt = CallalorPath;
                    }
                    // This uses the same zero test as the category link. A nonzero id gives
                    // default file + "?dzt=" + id, for example "?dzt=15" for
                    // [specialcontentlink:15].
                    Uids = AldaRaFun.AldaRaGetNum(CallalorInt);
                    if (Uids.Equals(0))
                    {
                        CallalorUrl = "";
                    }
                    else
                    {
                        CallalorUrl = BeltedorGetFun.GetDefaultFile() + "?dzt=" + CallalorInt;
                        CallalorUrl = AldaRaGetSub.SetUrlValue(CallalorUrl, Gh, "");
                    }
                    CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", CallalorUrl);
                }
            }
            CallalorZdName = "[specialcontenttitle:";
            CallalorBargingBigtitle = Regex.Matches(CallalorLr, @"\[specialcontenttitle:(\w+)]");
            //专题内容标题
            if (CallalorBargingBigtitle.Count > 0)
            {
                for (CallalorBargingConfigure = 0; CallalorBargingConfigure < CallalorBargingBigtitle.Count; CallalorBargingConfigure++)
                {
                    CallalorPath = CallalorBargingBigtitle[CallalorBargingConfigure].Groups[1].Value;
                    if (CallalorPath.ToLower().Equals("dzt"))
                    {
                        Uids = Hegr.Dzt;
                        CallalorInt = Uids.ToString();
                    }
                    else
                    {
                        CallalorInt = CallalorPath;
                    }
                    // The special content title is CallalorZtbt from CallalorZtxq. As with the
                    // category title, no existence check is made first.
                    CallalorUrl = AldaRaData.GetFieldValue("select CallalorZtbt from " + SjkQz + "CallalorZtxq  where CallalorId=" + CallalorInt, "CallalorZtbt");
                    CallalorLr = CallalorLr.Replace(CallalorZdName + CallalorPath + "]", CallalorUrl);
                }
            }
            // The content returned has every recognized tag in these eight forms replaced, and
            // some of them removed.
            return CallalorLr;
        }

        /// <summary>
        /// 订单统计排名标签解析
        /// </summary>
        /// <param name="CallalorLr">内容</param>
        /// <param name="Hegr">请求类</param>
        /// <param name="Gh">获取服务器信息</param>
        /// <returns></returns>
        public string GarleVexOrderCount(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Expands each {garlevex:ordercount num=N sort=S}body{/garlevex:ordercount} block. The
            // body is repeated once per ranked member, highest completed order total first.
            string CallalorSql;
            string CallalorCount = "0";
            string CallalorLable, CallalorMatch;
            string CallalorAllLable = "";
            string CallalorEndLable;
            int num = 0;
            Match Hz;
            string CallalorChange, CallalorValue;
            string CallalorResult = "";
            string SjkQz = AllVar.SjkQz();
            CallalorEndLable = "{/garlevex:ordercount}";
            // [\D|\d] matches any character, including line breaks, and the + is greedy. The match
            // therefore runs from the first opening tag to the last closing tag in the content.
            // The trim below cuts it back to the first closing tag.
            CallalorMatch = @"{garlevex:ordercount num=.*}[\D|\d]+" + CallalorEndLable;
            Hz = Regex.Match(CallalorLr, CallalorMatch);
            CallalorLable = Hz.ToString();
            // This trim is only needed when the match goes past the first end tag. For example,
            // with two ordercount blocks A and B, the match spans from A's opening tag to B's end
            // tag, and the trim keeps only A.
            if (CallalorLable.Length > CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length)
            {
                CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
            }
            // CallalorAllLable keeps the text of every block already expanded. The loop stops when
            // no block is found, or when the block found has the same text as one that was already
            // handled.
            while (Hz.Success && CallalorAllLable.IndexOf(CallalorLable) == -1)
            {
                CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
                CallalorAllLable = CallalorAllLable + CallalorLable;
                // For {garlevex:ordercount num=10 sort=1}, Sort is "1". The quantity match "num=10
                // sort" gives 10, so "sort" must follow num.
                string Sort = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorLable, @"=(\w+)}").ToString().Replace("=", "").Replace("}", "")).ToString();
                string CallalorQuantity = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorLable, @"num=(\w+)\W+sort").ToString().Replace("num=", "").Replace("sort", "").Trim()).ToString();//数量
                CallalorSql = "select CallalorId from " + SjkQz + "CallalorXtsz where CallalorDh='donforhylb'";
                // This looks up the CallalorXtsz row coded 'donforhylb'. Its id is the CallalorLb
                // value that groups the member categories counted below.
                CallalorCount = AldaRaData.GetFieldValue(CallalorSql, "CallalorId");
                // The member count uses the same category filter as the ranking queries below:
                // categories whose CallalorLb is the 'donforhylb' id and whose CallalorZdYn is
                // '0'.
                CallalorSql = "select count(CallalorYh) from " + SjkQz + "CallalorHysj a where CallalorHylb in (select CallalorId from " + SjkQz + "CallalorXtsz where CallalorLb=" + CallalorCount + " and CallalorZdYn='0' ) ";
                // With no members in those categories, CallalorResult stays empty and the whole
                // block is removed.
                if (AldaRaData.CountCmd(CallalorSql) > 0)
                {
                    // CallalorContent should be the opening tag, from "{garlevex:ordercount" to
                    // "sort=N}". The sort value must be digits for this pattern to match.
                    string CallalorContent = Regex.Match(CallalorLable, @"{garlevex:ordercount(.*)sort=(\d+)}").ToString();
                    // If the match covers the whole block, the opening tag is taken instead as the
                    // text up to the first '}'.
                    if (CallalorContent == CallalorLable.Trim()) { CallalorContent = CallalorLable.Split('}')[0] + "}"; }
                    if (!string.IsNullOrEmpty(CallalorContent))
                    {
                        // CallalorValue is the body between the opening tag and the end tag. It
                        // serves as the template that is copied once for each ranked row.
                        CallalorValue = CallalorLable.Replace(CallalorContent, "").Replace("{/garlevex:ordercount}", "");
                        if (!string.IsNullOrEmpty(CallalorValue))
                        {
                            // sort=1 sums only orders with CallalorDdlx=2. Any other sort sums
                            // every order whose CallalorSsbk is not 'zxzk'. Both count orders with
                            // CallalorDdlx=2, and both count only CallalorDdzt=5.
                            if (Sort == "1")
                            {
                                // HdhGetPageTopRecord is called twice with the same quantity, once
                                // after select as SelectTop and once at the end as SelectLimit, to
                                // limit the row count. HdhGetNullName gives the null-replacement
                                // function that wraps each sum and count so they come out as 0
                                // instead of null. Only members with a total above 0 are listed,
                                // highest CallalorZk first.
                                CallalorSql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(CallalorQuantity), 1, BeltedorMainEnum.BeltedorDataType.SelectTop, 1) + " CallalorYh,CallalorXm,(select " + HdhSqlAcsFun.HdhGetNullName() + "(Sum(CallalorDdje),0) from " + SjkQz + "CallalorDdgl b where b.CallalorUid=a.CallalorId and b.CallalorDdzt=5 and CallalorDdlx=" + 2 + ") as CallalorZk,(select " + HdhSqlAcsFun.HdhGetNullName() + "(Count(CallalorDdje),0) from " + SjkQz + "CallalorDdgl b where b.CallalorUid=a.CallalorId and b.CallalorDdzt=5 and CallalorDdlx=" + 2 + ") as CallalorCs from " + SjkQz + "CallalorHysj a where CallalorHylb in (select CallalorId from " + SjkQz + "CallalorXtsz where CallalorLb=" + CallalorCount + " and CallalorZdYn='0' ) and (select " + HdhSqlAcsFun.HdhGetNullName() + "(Sum(CallalorDdje),0) from " + SjkQz + "CallalorDdgl b where b.CallalorUid=a.CallalorId and b.CallalorDdzt=5 and CallalorDdlx=" + 2 + ")>0 Order by CallalorZk desc" + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(CallalorQuantity), 1, BeltedorMainEnum.BeltedorDataType.SelectLimit, 1);
                            }
                            else
                            {
                                CallalorSql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(CallalorQuantity), 1, BeltedorMainEnum.BeltedorDataType.SelectTop, 1) + " CallalorYh,CallalorXm,(select " + HdhSqlAcsFun.HdhGetNullName() + "(Sum(CallalorDdje),0) from " + SjkQz + "CallalorDdgl b where b.CallalorUid=a.CallalorId and b.CallalorDdzt=5 and CallalorSsbk != 'zxzk') as CallalorZk,(select " + HdhSqlAcsFun.HdhGetNullName() + "(Count(CallalorDdje),0) from " + SjkQz + "CallalorDdgl b where b.CallalorUid=a.CallalorId and b.CallalorDdzt=5 and CallalorDdlx=" + 2 + ") as CallalorCs from " + SjkQz + "CallalorHysj a where CallalorHylb in (select CallalorId from " + SjkQz + "CallalorXtsz where CallalorLb=" + CallalorCount + " and CallalorZdYn='0' ) and (select " + HdhSqlAcsFun.HdhGetNullName() + "(Sum(CallalorDdje),0) from " + SjkQz + "CallalorDdgl b where b.CallalorUid=a.CallalorId and b.CallalorDdzt=5 and CallalorSsbk != 'zxzk')>0 Order by CallalorZk desc" + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(CallalorQuantity), 1, BeltedorMainEnum.BeltedorDataType.SelectLimit, 1);
                            }
                            // The table is cleared and disposed inside the using block. The using
                            // block disposes it again on exit, including when an exception is
                            // thrown.
                            using (DataTable dTable = AldaRaData.GetDataTable(CallalorSql))
                            {
                                foreach (DataRow Row in dTable.Rows)
                                {
                                    num = num + 1;
                                    // The order follows the select list: CallalorYh, CallalorXm,
                                    // total (CallalorZk), count (CallalorCs).
                                    string[] Gzpt = { Row[0].ToString(), Row[1].ToString(), Row[2].ToString(), Row[3].ToString() };
                                    // Each row fills the five ordercount placeholders, and
                                    // donforpm gets the 1-based position in the loop. For example,
                                    // the third row returned gives "3".
                                    CallalorChange = CallalorValue.Replace("[ordercount:donforyh]", Gzpt[0]).Replace("[ordercount:donforxm]", Gzpt[1]).Replace("[ordercount:donforzje]", Gzpt[2]).Replace("[ordercount:donforcs]", Gzpt[3]).Replace("[ordercount:donforpm]", num.ToString());
                                    CallalorResult = CallalorResult + CallalorChange;
                                }
                                dTable.Clear();
                                dTable.Dispose();
                            }
                        }
                        else
                        {
                            CallalorResult = "";
                        }
                    }
                    else
                    {
                        CallalorResult = "";
                    }
                }
                // Every identical copy of this block is replaced with the same generated rows.
                // CallalorResult is then reset so the next block starts empty.
                CallalorLr = CallalorLr.Replace(CallalorLable, CallalorResult);
                CallalorResult = "";
                // The search starts again on the rewritten content. Blocks written into the output
                // are therefore found on later passes.
                Hz = Regex.Match(CallalorLr, CallalorMatch);
                CallalorLable = Hz.ToString();
                if (CallalorLable.Length > CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length)
                {
                    CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// 定义标签固定整合表达式计算
        /// </summary>
        /// <param name="CallalorLr">内容</param>
        /// <param name="Hegr">请求类</param>
        public string GarleVexfixedif(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Expands {garlevex:fixedif[left op right]}then{garlevex:fixedelse}else{/garlevex:fixedif},
            // keeping one branch. A right side of did takes the request Did. A left side of
            // goodsnorms tests for spec rows instead of comparing.
            string CallalorDid = AldaRaFun.AldaRaObjectToString(Hegr.Did);
            string CallalorLable;
            string CallalorEndLabel;
            string CallalorStart, CallalorSenond, CallalorDecide;
            string CallalorCondition;
            char CallalorWhich;
            string CallalorValue;
            Match Hz;
            string CallalorResult = "";
            CallalorEndLabel = "{garlevex:fixedelse}";
            string CallalorEndLable = "{/garlevex:fixedif}";
            // As in the ordercount method, this greedy pattern reaches the last fixedif end tag
            // and is trimmed back below to the first one.
            string CallalorMatch = @"{garlevex:fixedif[\D|\d]+" + CallalorEndLable;
            Hz = Regex.Match(CallalorLr, CallalorMatch);
            CallalorLable = Hz.ToString();
            if (CallalorLable.Length > CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length)
            {
                CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
            }
            // CallalorResult is always empty here, so this check never stops the loop. The loop
            // ends only when no fixedif block is left.
            while (Hz.Success && CallalorResult.IndexOf(CallalorLable) == -1)
            {
                CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
                // Every block must contain {garlevex:fixedelse}. Without it, IndexOf gives -1 and
                // Substring throws.
                CallalorStart = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLabel));
                // CallalorSenond is the else branch. It is what remains after the then part, the
                // fixedelse marker and the end tag are removed.
                CallalorSenond = CallalorLable.Replace(CallalorStart, "").Replace(CallalorEndLabel, "").Replace(CallalorEndLable, "");
                // The greedy .* runs to the last '}' on the line of the opening tag. The opening
                // tag should therefore end its line, or stand before text that has no '}'.
                CallalorDecide = Regex.Match(CallalorLable, @"{garlevex:fixedif(.*)}").ToString();
                // Removing the opening tag from the text before the else marker leaves the then
                // branch.
                CallalorStart = CallalorStart.Replace(CallalorDecide, "");
                // All spaces are removed and the brackets are stripped. For example,
                // "{garlevex:fixedif[ price > 10 ]}" becomes "price>10".
                CallalorCondition = CallalorDecide.Trim().Replace(" ", "").Replace("{garlevex:fixedif[", "").Replace("]}", "");
                // '=' is checked first, so "a>=b" splits at '=' into "a>" and "b" and is compared
                // as text. A condition must contain =, > or <. Otherwise it splits into one piece,
                // and reading [1] throws.
                if (CallalorCondition.IndexOf("=") > -1) CallalorWhich = '='; else if (CallalorCondition.IndexOf(">") > -1) CallalorWhich = '>'; else CallalorWhich = '<';
                string CallalorLeftContent = CallalorCondition.Split(CallalorWhich)[0];
                string CallalorRightContent = CallalorCondition.Split(CallalorWhich)[1];
                
                // Only the exact lowercase text "did" on the right side is swapped for the request
                // Did. A left side of did is not swapped.
                if (CallalorRightContent ==  "did" ) {
                    CallalorRightContent = CallalorDid;
                }
                // goodsnorms ignores the operator. The then-branch is kept when any CallalorGgzh
                // row has CallalorWz equal to the right side as a number. For example,
                // [goodsnorms=did] checks the current Did.
                if (CallalorLeftContent == "goodsnorms")
                {
                    if (AldaRaData.CountCmd("select count(1) from "+ AllVar.SjkQz() +"CallalorGgzh where CallalorWz="+ AldaRaFun.AldaRaGetNum(CallalorRightContent)) > 0)
                    {
                        CallalorValue = CallalorStart;
                    }
                    else
                    {
                        CallalorValue = CallalorSenond;
                    }
                    
                }
                else
                {
                    switch (CallalorWhich)
                    {
                        case '=':
                            // '=' compares the two sides as text, with case counted. For example,
                            // "1=1.0" is false, and "A=a" is false.
                            if (CallalorLeftContent == CallalorRightContent)
                            {
                                CallalorValue = CallalorStart;
                            }
                            else
                            {
                                CallalorValue = CallalorSenond;
                            }
                            break;
                        case '>':
                            // '>' and '<' compare the two sides as doubles, using
                            // AldaRaGetDoubleAll on each side.
                            if (AldaRaFun.AldaRaGetDoubleAll(CallalorLeftContent) > AldaRaFun.AldaRaGetDoubleAll(CallalorRightContent))
                            {
                                CallalorValue = CallalorStart;
                            }
                            else
                            {
                                CallalorValue = CallalorSenond;
                            }
                            break;
                        case '<':
                            if (AldaRaFun.AldaRaGetDoubleAll(CallalorLeftContent) < AldaRaFun.AldaRaGetDoubleAll(CallalorRightContent))
                            {
                                CallalorValue = CallalorStart;
                            }
                            else
                            {
                                CallalorValue = CallalorSenond;
                            }
                            break;
                        default: CallalorValue = ""; break;
                    }
                }
                // The chosen branch replaces every copy of this block. The search then starts
                // again, so a fixedif inside the kept branch is expanded on a later pass.
                CallalorLr = CallalorLr.Replace(CallalorLable, CallalorValue);
                CallalorResult = "";
                Hz = Regex.Match(CallalorLr, CallalorMatch);
                CallalorLable = Hz.ToString();
                if (CallalorLable.Length > CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length)
                {
                    CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// 定义标签if判断
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <returns></returns>
        public string GarleVexif(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Expands {garlevex:if[left op right]}then{else}else{/garlevex:if} with the same operator
            // rules as fixedif, but without the did or goodsnorms cases.
            string CallalorLable;
            string CallalorEndLabel;
            string CallalorStart, CallalorSenond, CallalorDecide;
            string CallalorCondition;
            char CallalorWhich;
            string CallalorValue;
            Match Hz;
            string CallalorResult = "";
            // Plain if blocks use "{else}" as the separator instead of "{garlevex:fixedelse}".
            // Every block must contain it, or the Substring below throws.
            CallalorEndLabel = "{else}";
            string CallalorEndLable = "{/garlevex:if}";
            string CallalorMatch = @"{garlevex:if[\D|\d]+" + CallalorEndLable;
            Hz = Regex.Match(CallalorLr, CallalorMatch);
            CallalorLable = Hz.ToString();
            if (CallalorLable.Length > CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length)
            {
                CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
            }
            // CallalorResult is always empty, so the loop ends only when no if block remains.
            while (Hz.Success && CallalorResult.IndexOf(CallalorLable) == -1)
            {
                CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
                // CallalorFront is everything before the first {else}, which is the opening tag
                // plus the then branch.
                string CallalorFront = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLabel));
                // Cutting CallalorFront at its first '}' removes the opening tag. For example,
                // "{garlevex:if[a=a]}yes{else}no{/garlevex:if}" gives a then branch of "yes" and
                // an else branch of "no".
                CallalorStart = CallalorFront.Replace(AldaRaFun.AldaRaObjectToString(CallalorFront.Split('}')[0]) + "}", "");
                if (String.IsNullOrEmpty(CallalorStart))
                {
                    CallalorStart = "";
                }
                CallalorSenond = CallalorLable.Replace(CallalorFront, "").Replace(CallalorEndLabel, "").Replace(CallalorEndLable, "");
                // The opening tag is found only when it ends in "]}". Without that ending the
                // match is empty.
                CallalorDecide = AldaRaFun.AldaRaObjectToString(Regex.Match(CallalorLable, @"{garlevex:if(.*)]}"));
                if (String.IsNullOrEmpty(CallalorDecide))
                {
                    CallalorDecide = "";
                }
                // An empty or blank condition tag calls AldaRaOver with a message saying the tag
                // was used wrongly and the "[]" must be checked.
                if (CallalorDecide.Trim().Length.Equals(0))
                {
                    AldaRaFun.AldaRaOver("“{garlevex:if[LeftContent操作符RightContent]}”标签使用错误！注意前后“[]”。");
                }
                CallalorStart = CallalorStart.Replace(CallalorDecide, "");
                // The condition is parsed as in fixedif. The spaces are removed, the brackets are
                // stripped, and '=' takes priority over '>' and '<'.
                CallalorCondition = CallalorDecide.Trim().Replace(" ", "").Replace("{garlevex:if[", "").Replace("]}", "");
                if (CallalorCondition.IndexOf("=") > -1) CallalorWhich = '='; else if (CallalorCondition.IndexOf(">") > -1) CallalorWhich = '>'; else CallalorWhich = '<';
                string CallalorLeftContent = CallalorCondition.Split(CallalorWhich)[0];
                string CallalorRightContent = CallalorCondition.Split(CallalorWhich)[1];
                switch (CallalorWhich)
                {
                    case '=':
                        if (CallalorLeftContent == CallalorRightContent)
                        {
                            CallalorValue = CallalorStart;
                        }
                        else
                        {
                            CallalorValue = CallalorSenond;
                        }
                        break;
                    case '>':
                        if (AldaRaFun.AldaRaGetDoubleAll(CallalorLeftContent) > AldaRaFun.AldaRaGetDoubleAll(CallalorRightContent))
                        {
                            CallalorValue = CallalorStart;
                        }
                        else
                        {
                            CallalorValue = CallalorSenond;
                        }
                        break;
                    case '<':
                        if (AldaRaFun.AldaRaGetDoubleAll(CallalorLeftContent) < AldaRaFun.AldaRaGetDoubleAll(CallalorRightContent))
                        {
                            CallalorValue = CallalorStart;
                        }
                        else
                        {
                            CallalorValue = CallalorSenond;
                        }
                        break;
                    default: CallalorValue = ""; break;
                }
                // Every copy of the block is replaced with the chosen branch. The search then
                // starts again on the new content.
                CallalorLr = CallalorLr.Replace(CallalorLable, CallalorValue);
                CallalorResult = "";
                Hz = Regex.Match(CallalorLr, CallalorMatch);
                CallalorLable = Hz.ToString();
                if (CallalorLable.Length > CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length)
                {
                    CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// 定义标签of循环
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexFor(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Expands {garlevex:for start=a end=b step=c}body{/garlevex:for}. The body repeats with
            // [for:value], [for:indexzero] and [for:indexone] filled in.
            string CallalorLable;
            string CallalorEndLable = "{/garlevex:for}";
            int num = 0;
            string CallalorMatch = @"{garlevex:for[\D|\d]+" + CallalorEndLable;
            Match Hz;
            // CallalorPD selects counting up (true) or down (false). CallalorOnce asks for one
            // output when the range is empty. Both flags are reset for each block.
            bool CallalorPD = true;
            bool CallalorOnce = false;
            string DonforchangeHz;
            string CallalorAllLable = "";
            string CallalorString = string.Empty;
            Hz = Regex.Match(CallalorLr, CallalorMatch);
            CallalorLable = Hz.ToString();
            if (CallalorLable.Length > CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length)
            {
                CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
            }
            while (Hz.Success && CallalorAllLable.IndexOf(CallalorLable) == -1)
            {
                CallalorPD = true;
                CallalorOnce = false;
                CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
                CallalorAllLable = CallalorAllLable + CallalorLable;
                int CallalorStart = 0;
                // start, end and step are read as \w+ text after their keys and converted with
                // AldaRaGetNum.
                CallalorStart = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorLable, @"start=(\w+)").ToString().Replace("start=", ""));
                int CallalorEnd = 0;
                CallalorEnd = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorLable, @"end=(\w+)").ToString().Replace("end=", ""));
                int CallalorStep = 0;
                CallalorStep = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorLable, @"step=(\w+)").ToString().Replace("step=", ""));
                DonforchangeHz = Regex.Match(CallalorLable, @"{garlevex:for.*}").ToString();
                // A step of 0 becomes 1, so the counting loops below always move toward their end
                // value.
                if (CallalorStep == 0) { CallalorStep = 1; }
                // "{garlevex:for" fills indices 0–12. Only a "--" after the tag name selects the
                // other branch.
                if (DonforchangeHz.IndexOf("--") > 10) { CallalorPD = false; }
                // "once" must appear past index 5 of the opening tag to turn on single output for
                // an empty range.
                if (DonforchangeHz.IndexOf("once") > 5) { CallalorOnce = true; }
                // When the whole block sits on one line, the greedy ".*}" runs to the end tag. In
                // that case the opening tag is cut at the first '}' instead. For example,
                // "{garlevex:for start=1 end=3}[for:value]{/garlevex:for}" first matches the whole
                // block, and after the cut it gives "{garlevex:for start=1 end=3}".
                if (DonforchangeHz == CallalorLable.Trim()) { DonforchangeHz = CallalorLable.Split('}')[0] + "}"; }
                if (!string.IsNullOrEmpty(DonforchangeHz))
                {
                    string CallalorValue = CallalorLable.Replace(DonforchangeHz, "").Replace(CallalorEndLable, "");
                    if (CallalorPD)
                    {
                        // When counting up and start is above end, the range is empty. With once,
                        // a single copy is emitted with [for:value] set to start. Without once,
                        // nothing is emitted. For example, start=5 end=1 once gives one copy with
                        // value 5.
                        if (CallalorStart > CallalorEnd)
                        {
                            if (CallalorOnce)
                            {
                                CallalorString = CallalorValue.Replace("[for:indexzero]", num.ToString()).Replace("[for:indexone]", (num + 1).ToString()).Replace("[for:value]", CallalorStart.ToString());
                            }
                            else
                            {
                                CallalorString = "";
                            }
                        }
                        else
                        {
                            // This loop includes the end value. For example, start=1 end=7 step=3
                            // gives values 1, 4 and 7, and [for:indexone] is always one more than
                            // [for:indexzero].
                            for (int i = CallalorStart; i <= CallalorEnd; i += CallalorStep)
                            {
                                CallalorString = CallalorString + CallalorValue.Replace("[for:indexzero]", num.ToString()).Replace("[for:indexone]", (num + 1).ToString()).Replace("[for:value]", i.ToString());
                                num = num + 1;
                            }
                        }
                    }
                    else
                    {
                        // The down-counting mode mirrors the up-counting one. When start is below
                        // end the range is empty, and only once emits a single copy using start.
                        if (CallalorStart < CallalorEnd)
                        {
                            if (CallalorOnce)
                            {
                                CallalorString = CallalorString + CallalorValue.Replace("[for:indexzero]", num.ToString()).Replace("[for:indexone]", (num + 1).ToString()).Replace("[for:value]", CallalorStart.ToString());
                            }
                            else
                            {
                                CallalorString = "";
                            }
                        }
                        else
                        {
                            // The down-counting loop also includes the end value. For example,
                            // start=10 end=0 step=5 gives 10, 5 and 0.
                            for (int i = CallalorStart; i >= CallalorEnd; i -= CallalorStep)
                            {
                                CallalorString = CallalorString + CallalorValue.Replace("[for:indexzero]", num.ToString()).Replace("[for:indexone]", (num + 1).ToString()).Replace("[for:value]", i.ToString());
                                num = num + 1;
                            }
                        }
                    }
                }
                else
                {
                    CallalorString = "";
                }
                // Every identical copy of the block is replaced with the joined copies.
                // CallalorString is then cleared so the next block starts empty.
                CallalorLr = CallalorLr.Replace(CallalorLable, CallalorString);
                CallalorString = "";
                Hz = Regex.Match(CallalorLr, CallalorMatch);
                CallalorLable = Hz.ToString();
                if (CallalorLable.Length > CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length)
                {
                    CallalorLable = CallalorLable.Substring(0, CallalorLable.IndexOf(CallalorEndLable) + CallalorEndLable.Length);
                }
            }
            return CallalorLr;
        }
    }
}
