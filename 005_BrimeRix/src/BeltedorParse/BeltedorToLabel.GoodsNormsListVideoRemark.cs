/*
 * Expands three template blocks in a page's text into HTML built from database rows: a goods spec
 * list, a video list and a single video detail with links to its neighbours. Each method works the
 * same way: a regex finds the first remaining block, the code builds its replacement text, puts it
 * into the page with string Replace, and searches again until no block is left. The page text
 * passes in as CallalorLr and comes back with the blocks expanded. The request object supplies the
 * current record and content ids, and Gh is passed on to URL building and record loading.
 */
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using AldaRaSub;
using FennoNor;
using QuameNo;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        #region 前台标签解析版
        #region 和动画 {garlevex:goodsnorms}商品规格
        /// <summary>
        /// 和动画定义 {garlevex:goodsnorms}商品规格
        /// </summary>
        public string GarleVexProGoodsNorms(string CallalorLr, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Of these request values, this method uses only CallalorId, the current record id,
            // which every spec query below filters on through CallalorWz.
            int Dyj = Hegr.Dyj; string CallalorYj = Dyj.ToString();
            int Dej = Hegr.Dej; string CallalorEj = Dej.ToString();
            int Dsj = Hegr.Dsj; string CallalorSj = Dsj.ToString();
            int Did = Hegr.Did; string CallalorId = Did.ToString();
            int Dym = Hegr.Dym; string CallalorYm = Dym.ToString();
            int Dzj = Hegr.Dzj; string CallalorZj = Dzj.ToString();
            int Dlr = Hegr.Dlr; string CallalorLrYs = Dlr.ToString();
            int Dzl = Hegr.Dzl; string CallalorZl = Dzl.ToString();
            int Dzt = Hegr.Dzt; string CallalorZt = Dzt.ToString();//是否大于等于1, 0为审核,1为已审 ,大于1为第N审
            string CallalorGjc = Hegr.CallalorGjc.ToString();//是否为搜索页
            string s_CallalorFl = Hegr.Space;
            // Dq selects which set of spec groups applies, through CallalorGglx = Dq in the group
            // query.
            string Dq = TalraRa.AllVar.SysGgsxCpgg, CallalorForm = "", CallalorId_in = "", CallalorId_key = "", CallalorId_value = "", CallalorGg = "", CallalorLb = "", CallalorFiled = "", CallalorMc = "";
            string mm, nn, CallalorTDHCms_AA, CallalorMb, CallalorBl, CallalorIn, pp, qq, rr, CallalorCo;
            pp = ""; qq = ""; rr = ""; CallalorCo = ""; CallalorBl = ""; CallalorIn = ""; CallalorMb = "";
            // Sbzh is created once, outside the block loop, so it collects the group column names
            // from every goodsnorms block on the page, not only the current one.
            StringBuilder Sbzh = new StringBuilder();//组合字段拼接
            int iJ = 0;//i变量
            CallalorGg = "{/garlevex:goodsnorms}";
            // [\D|\d] matches any character, including a newline, and the + is greedy. With two
            // blocks on the page, the match therefore runs from the first opening tag to the last
            // closing tag.
            mm = "{garlevex:goodsnorms}[\\D|\\d]+" + CallalorGg;//只要标签如，需要转义
            Regex reg = new Regex(mm);
            Match ma = reg.Match(CallalorLr);
            CallalorTDHCms_AA = ma.ToString();
            // This trims the greedy match back to the first closing tag. Example: for
            // "{A}x{/A}y{A}z{/A}" the match is the whole text, and the cut at the first "{/A}"
            // leaves "{A}x{/A}", the first block only.
            if (CallalorTDHCms_AA.Length > (CallalorTDHCms_AA.IndexOf(CallalorGg) + CallalorGg.Length)) CallalorTDHCms_AA = CallalorTDHCms_AA.Substring(0, CallalorTDHCms_AA.IndexOf(CallalorGg) + CallalorGg.Length);
            //取规格参数
            while (ma.Success && CallalorIn.IndexOf(CallalorTDHCms_AA) == -1)
            {
                // Each pass starts with fresh group lists. The loop ends when no block is left, or
                // when the previous block's output already contains the next block's text, which
                // stops a block whose output reproduces itself from looping forever.
                CallalorBl = ""; CallalorMc = ""; CallalorLb = ""; CallalorFiled = ""; CallalorIn = "";
                // CallalorForm is the block's body without its outer tags. It holds
                // [goodsnorms:name], [goodsnorms:value] and one inner item template.
                CallalorForm = CallalorTDHCms_AA.Replace("{garlevex:goodsnorms}", "").Replace("{/garlevex:goodsnorms}", "");//去掉标签头尾，然后包装
                // This inner match is greedy too and is not trimmed, so it runs to the last
                // {/goodsnorms:beltedor} in the block body.
                nn = "{goodsnorms:beltedor}[\\D|\\d]+" + "{/goodsnorms:beltedor}";//匹配模板是否存在，需要转义
                CallalorMb = Regex.Match(CallalorForm, nn).ToString();
                // Newlines are stripped from the item template and exactly one is appended, so
                // each rendered option ends up on its own line.
                CallalorCo = CallalorMb.Replace("{goodsnorms:beltedor}", "").Replace("{/goodsnorms:beltedor}", "").Replace("\n", "") + "\n";
                // Only top-level spec groups (CallalorLb=0) in CallalorPl order are read. That order
                // fixes the order of the groups on the page.
                string strsql1 = "select CallalorMc,CallalorBl,CallalorId From " + TalraRa.AllVar.SjkQz() + "CallalorGgsx where CallalorGglx='" + Dq + "' and CallalorLb=0 order by CallalorPl asc";//and CallalorLb=0(不是详情才有)
                // Note the column order: CallalorId_in takes the name CallalorMc, CallalorId_key
                // takes the column name CallalorBl, and CallalorId_value takes the group's own
                // CallalorId.
                using (DataTable dtinfo1 = AldaRaData.GetDataTable(strsql1))
                {
                    foreach (DataRow drinfo1 in dtinfo1.Rows)
                    {
                        CallalorId_in = drinfo1[0].ToString();
                        CallalorId_key = drinfo1[1].ToString();
                        CallalorId_value = drinfo1[2].ToString();
                        // CallalorId_key is a column name in CallalorGgzh. A group counts only if that
                        // column is set above 0 for the current record.
                        string strsql2 = "select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorGgzh where " + CallalorId_key + ">0 and CallalorWz=" + CallalorId;
                        // A group whose column is 0 or below for this record is skipped
                        // completely. It enters none of the lists, so it never shows on the page.
                        if (AldaRaData.CountCmd(strsql2) > 0)
                        {
                            // CallalorBl, CallalorMc and CallalorLb are parallel comma lists that grow
                            // one entry per group. The same index must refer to the same group in
                            // all three.
                            if (string.IsNullOrEmpty(CallalorBl))
                            {
                                CallalorBl = CallalorId_key; CallalorMc = CallalorId_in; CallalorLb = CallalorId_value; CallalorFiled = CallalorId_key + ">0";
                            }
                            else
                            {
                                CallalorBl += "," + CallalorId_key;
                                CallalorMc += "," + CallalorId_in;
                                CallalorLb += "," + CallalorId_value;
                                CallalorFiled += " and " + CallalorId_key + ">0";
                            }
                            // Sbzh holds a comma list of column names with no repeats. It later
                            // replaces {goodsnorms:goodsfield}.
                            int _len = Sbzh.Length;
                            if (_len.Equals(0))
                            {
                                Sbzh.Append(CallalorId_key);
                            }
                            else
                            {
                                // Presence is tested with a substring search on the joined text,
                                // so a name already contained in an earlier entry counts as
                                // present and is not appended.
                                int _int = Sbzh.ToString().IndexOf(CallalorId_key);
                                if (_int.Equals(-1))
                                {
                                    Sbzh.Append("," + CallalorId_key);
                                }
                            }
                        }
                    }
                }

                // The group lists are split again on each pass. Index ii picks the same group from
                // CallalorMc, CallalorLb and CallalorBl.
                for (int ii = 0; !string.IsNullOrEmpty(CallalorBl) && ii < CallalorMc.Split(',').Length; ii++)
                {
                    //参数二级循环分类穷举
                    string CallalorFQ = CallalorLb.Split(',')[ii].ToString();
                    // The options are the child entries of group CallalorFQ whose ids appear in the
                    // group's column for this record.
                    string CallalorTD = "select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorGgsx where CallalorLb=" + CallalorFQ + " and CallalorId in (select " + CallalorBl.Split(',')[ii] + " from " + TalraRa.AllVar.SjkQz() + "CallalorGgzh where CallalorWz=" + CallalorId + ")";
                    // This loop does not run when no group passed the count check. CallalorIn then
                    // stays empty and the block is removed from the page.
                    using (DataTable dtinfo2 = AldaRaData.GetDataTable(CallalorTD))
                    {
                        if (dtinfo2.Rows.Count > 0)
                        {
                            // qq starts as the whole block body with this group's display name
                            // filled in. The option list is inserted into it below.
                            qq = CallalorForm.Replace("[goodsnorms:name]", CallalorMc.Split(',')[ii]);
                            pp = "";//清除
                            // Option numbering restarts at 1 for each group. Example: three
                            // options render with [goodsnorms:i] = 1, 2, 3, and iJ ends at 4.
                            iJ = 1;
                            foreach (DataRow dr2a in dtinfo2.Rows)
                            {
                                CallalorId_in = dr2a[0].ToString();//二字段
                                CallalorId_key = dr2a[1].ToString();//二ID
                                rr = CallalorCo.Replace("[goodsnorms:i]", iJ.ToString());
                                rr = rr.Replace("[goodsnorms:id]", CallalorId_in);
                                rr = rr.Replace("[goodsnorms:mc]", CallalorId_key);
                                pp += rr;
                                iJ += 1;
                            }
                            // After the loop iJ is one past the last option, so iJ - 1 is the
                            // option count; in the example above, 3. It is replaced only in pp, so
                            // [goodsnorms:zs] works only inside the item template.
                            pp = pp.Replace("[goodsnorms:zs]", (iJ - 1).ToString());
                        }
                        else
                        {
                            // A group with no matching options produces no text at all, not even
                            // its name.
                            qq = "";
                        }
                    }
                    // The whole inner template, tags included, is swapped for the rendered
                    // options. If the block has no inner template, the options are dropped.
                    if (CallalorMb.Length > 0) qq = qq.Replace(CallalorMb, pp);//替换
                    // [goodsnorms:value] receives the group's column name from CallalorBl, not a
                    // numeric id.
                    qq = qq.Replace("[goodsnorms:value]", CallalorBl.Split(',')[ii]);//分类ID
                    CallalorIn += qq;
                }

                // Replace swaps every identical copy of this block at once, so repeated identical
                // blocks are all rendered in one pass.
                CallalorLr = CallalorLr.Replace(CallalorTDHCms_AA, CallalorIn);
                ma = Regex.Match(CallalorLr, mm);//匹配{}
                CallalorTDHCms_AA = ma.ToString();
                if (CallalorTDHCms_AA.Length > (CallalorTDHCms_AA.IndexOf(CallalorGg) + CallalorGg.Length)) CallalorTDHCms_AA = CallalorTDHCms_AA.Substring(0, CallalorTDHCms_AA.IndexOf(CallalorGg) + CallalorGg.Length);
                // This runs on every pass with the list gathered so far. Example: after groups "a"
                // and "b" have passed, every {goodsnorms:goodsfield} in the page becomes "a,b".
                CallalorLr = CallalorLr.Replace("{goodsnorms:goodsfield}", Sbzh.ToString());
            }
            // The page text is returned with every goodsnorms block it could expand replaced.
            return CallalorLr;


        }
        #endregion

        #region //和动画 {garlevex:listvideo}视频列表
        /// <summary>
        /// 和动画 {garlevex:listvideo}视频列表
        /// </summary>
        public string GarleVexListVideo(string CallalorLr, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Of these values, Did supplies the default list id and CallalorLrYs marks the current
            // item. The rest are not read by this method.
            int Dyj = Hegr.Dyj; string CallalorYj = Dyj.ToString();
            int Dej = Hegr.Dej; string CallalorEj = Dej.ToString();
            int Dsj = Hegr.Dsj; string CallalorSj = Dsj.ToString();
            int Did = Hegr.Did; string CallalorId = Did.ToString();
            int Dym = Hegr.Dym; string CallalorYm = Dym.ToString();
            int Dzj = Hegr.Dzj; string CallalorZj = Dzj.ToString();
            int Dlr = Hegr.Dlr; string CallalorLrYs = Dlr.ToString();
            int Dzl = Hegr.Dzl; string CallalorZl = Dzl.ToString();
            int Dzt = Hegr.Dzt; string CallalorZt = Dzt.ToString();//是否大于等于1, 0为审核,1为已审 ,大于1为第N审
            string CallalorGjc = Hegr.CallalorGjc.ToString();//是否为搜索页
            string s_CallalorFl = Hegr.Space;
            string CallalorAldaRaClassHtml;
            string CallalorTDHCms_AA_OLD_01 = "0";//循环前记录|HTML标签文本
            string CallalorTDHCms_AA_OLD_02 = "";
            string CallalorTDHCms_AA_OLD_03 = "";
            string vClass = "";
            string vChecked = "";
            // The default file name is the base of every item link built below.
            string Donforsitehtml = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile();
            //数据连接
            int iJ = 0;//i变量
            string Donforstrsql = "";
            CallalorTDHCms_AA_OLD_02 = "";//替换后的值
            CallalorAldaRaClassHtml = "{/garlevex:listvideo}";
            // The opening tag is matched without its closing brace, so attributes such as class=,
            // checked= and did= can sit inside it.
            string CallalorAldaRaClassOne = "{garlevex:listvideo[\\D|\\d]+" + CallalorAldaRaClassHtml;//只要标签如，需要转义
            Regex reg = new Regex(CallalorAldaRaClassOne);
            Match ma = reg.Match(CallalorLr);
            CallalorTDHCms_AA_OLD_01 = ma.ToString();
            // This trims the greedy match back to the first closing tag, as in the goodsnorms
            // method.
            if (CallalorTDHCms_AA_OLD_01.Length > (CallalorTDHCms_AA_OLD_01.IndexOf(CallalorAldaRaClassHtml) + CallalorAldaRaClassHtml.Length)) CallalorTDHCms_AA_OLD_01 = CallalorTDHCms_AA_OLD_01.Substring(0, CallalorTDHCms_AA_OLD_01.IndexOf(CallalorAldaRaClassHtml) + CallalorAldaRaClassHtml.Length);
            while (ma.Success && CallalorTDHCms_AA_OLD_02.IndexOf(CallalorTDHCms_AA_OLD_01) == -1)
            {
                // The output is cleared so each block is built on its own; the loop condition
                // checks the previous block's output.
                CallalorTDHCms_AA_OLD_02 = "";
                // Each attribute value is a run of word characters with no quotes. A missing
                // attribute matches nothing and gives an empty value, so vClass becomes class="".
                Match ma_class = Regex.Match(CallalorTDHCms_AA_OLD_01, "class=(\\w+)");
                vClass = "class=\"" + ma_class.ToString().Replace("class=", "") + "\"";
                Match ma_checked1 = Regex.Match(CallalorTDHCms_AA_OLD_01, "checked=(\\w+)");
                // The checked= value is also written as a class attribute. It is the class the
                // current item receives.
                vChecked = "class=\"" + ma_checked1.ToString().Replace("checked=", "") + "\"";
                Match ma_did = Regex.Match(CallalorTDHCms_AA_OLD_01, "did=(\\w+)");
                // A missing did= attribute leaves this empty, and the next step then falls back to
                // the request's Did.
                CallalorId = ma_did.ToString().Replace("did=", "");
                // The lazy match spans the first { to the next } on one line, which captures the
                // whole opening tag with its attributes.
                Match ma_HTML = Regex.Match(CallalorTDHCms_AA_OLD_01, "{(.*?)}");
                // The first {...} in the block is its opening tag with all attributes. It is
                // removed to leave the item template.
                CallalorTDHCms_AA_OLD_03 = ma_HTML.ToString();
                //---0返回本ID
                if (CallalorId == "0" || CallalorId == "") CallalorId = Did.ToString();
                // The id is converted to a number before it is put into SQL. Any value that does
                // not convert ends up as the number that AldaRaGetNum returns.
                CallalorId = (AldaRaFun.AldaRaGetNum(CallalorId)).ToString();
                //---模式没设定
                Donforstrsql = @"
                select CallalorId,CallalorBt,CallalorMs,CallalorLr,CallalorPl 
                from " + TalraRa.AllVar.SjkQz() + @"CallalorZjLr where CallalorWz=" + CallalorId + @" order by CallalorPl asc,CallalorId desc";
                //处理
                string CallalorAldaRaClassTwo = CallalorTDHCms_AA_OLD_01.Replace(CallalorTDHCms_AA_OLD_03, "").Replace(CallalorAldaRaClassHtml, "");//HTML代码
                //数据操作
                using (DataTable dt = AldaRaData.GetDataTable(Donforstrsql))
                {
                    // Rows come in CallalorPl ascending order, and rows with equal CallalorPl are
                    // ordered by descending CallalorId. This order sets iJ and the page order.
                    foreach (DataRow dr in dt.Rows)
                    {
                        iJ++;//编号
                        string CallalorId2 = AldaRaFun.AldaRaObjectToString(dr["CallalorId"]);//Donfor编号
                        string CallalorBt2 = AldaRaFun.AldaRaObjectToString(dr["CallalorBt"]);//Donfor标题
                        string VideoUrl2 = AldaRaFun.AldaRaObjectToString(dr["CallalorMs"]);//视频地址
                        string CallalorLr2 = AldaRaFun.AldaRaObjectToString(dr["CallalorLr"]);//Donfor内容自己
                        int CallalorPl2 = AldaRaFun.AldaRaGetNum(dr["CallalorPl"]);//Donfor排序
                        //链接模式
                        string CallalorLink2 = AldaRaGetSub.SetUrlValue(Donforsitehtml + "?dlr=" + CallalorId2, Gh, "");
                        // Every item after the first gets its id inserted before ".html". Example:
                        // with iJ = 2 and id 15, "v.html?..." becomes "v_15.html?...", while the
                        // first item keeps the plain link.
                        if (iJ > 1 && Gh._boolDonforsitehtml) CallalorLink2 = CallalorLink2.Replace(".html", "_" + CallalorId2 + ".html");
                        //替换分类名称
                        if (CallalorLrYs == CallalorId2)
                        {
                            // The row whose id equals the request's content id is the current item
                            // and gets the checked= class; every other row gets the class= value.
                            CallalorTDHCms_AA_OLD_02 += CallalorAldaRaClassTwo.Replace("[listvideo:outwzid]", CallalorId2).Replace("[listvideo:outlink]", CallalorLink2).Replace("[listvideo:donformc]", CallalorBt2).Replace("[listvideo:videourl]", VideoUrl2).Replace("[listvideo:donforlr]", CallalorLr2).Replace("[listvideo:orderone]", (iJ).ToString()).Replace("[listvideo:orderzero]", (iJ - 1).ToString()).Replace("[listvideo:classname]", vChecked);
                        }
                        else
                        {
                            // orderone is the running number from 1, and orderzero is the same
                            // number minus one.
                            CallalorTDHCms_AA_OLD_02 += CallalorAldaRaClassTwo.Replace("[listvideo:outwzid]", CallalorId2).Replace("[listvideo:outlink]", CallalorLink2).Replace("[listvideo:donformc]", CallalorBt2).Replace("[listvideo:videourl]", VideoUrl2).Replace("[listvideo:donforlr]", CallalorLr2).Replace("[listvideo:orderone]", (iJ).ToString()).Replace("[listvideo:orderzero]", (iJ - 1).ToString()).Replace("[listvideo:classname]", vClass);
                        }
                    }
                }
                // When the list has no rows, the output is empty and the block disappears from the
                // page.
                CallalorLr = CallalorLr.Replace(CallalorTDHCms_AA_OLD_01, CallalorTDHCms_AA_OLD_02);
                ma = Regex.Match(CallalorLr, CallalorAldaRaClassOne);//匹配{}
                CallalorTDHCms_AA_OLD_01 = ma.ToString();
                if (CallalorTDHCms_AA_OLD_01.Length > (CallalorTDHCms_AA_OLD_01.IndexOf(CallalorAldaRaClassHtml) + CallalorAldaRaClassHtml.Length)) CallalorTDHCms_AA_OLD_01 = CallalorTDHCms_AA_OLD_01.Substring(0, CallalorTDHCms_AA_OLD_01.IndexOf(CallalorAldaRaClassHtml) + CallalorAldaRaClassHtml.Length);
            }//while (ma.Success && CallalorTDHCms_AA_OLD_02.IndexOf(CallalorTDHCms_AA_OLD_01) == -1)
            // The page text is returned with the listvideo blocks expanded.
            return CallalorLr;
        }
        #endregion


        #region 和动画 {garlevex:remarkdetail }视频页
        /// <summary>
        /// 和动画 {garlevex:remarkdetail }视频页
        /// </summary>
        public string GarleVexRemarkDetail(string CallalorLr, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Only CallalorLrYs, the request's content id, is read from these values. It serves as
            // the fallback item id.
            int Dyj = Hegr.Dyj; string CallalorYj = Dyj.ToString();
            int Dej = Hegr.Dej; string CallalorEj = Dej.ToString();
            int Dsj = Hegr.Dsj; string CallalorSj = Dsj.ToString();
            int Did = Hegr.Did; string CallalorId = Did.ToString();
            int Dym = Hegr.Dym; string CallalorYm = Dym.ToString();
            int Dzj = Hegr.Dzj; string CallalorZj = Dzj.ToString();
            int Dlr = Hegr.Dlr; string CallalorLrYs = Dlr.ToString();
            int Dzl = Hegr.Dzl; string CallalorZl = Dzl.ToString();
            int Dzt = Hegr.Dzt; string CallalorZt = Dzt.ToString();//是否大于等于1, 0为审核,1为已审 ,大于1为第N审
            string CallalorGjc = Hegr.CallalorGjc.ToString();//是否为搜索页
            string s_CallalorFl = Hegr.Space;

            // One record object is reused for every block and reloaded through setValue on each
            // pass.
            BeltedorEnCallalorZjlr Donforkey = new BeltedorEnCallalorZjlr();
            string CallalorTDHCms_AA_OLD_01 = "0";//循环前记录|HTML标签文本
            string CallalorTDHCms_AA_OLD_02 = "";//循环前记录|HTML标签文本
            //数据连接
            string CallalorAldaRaClassHtml, CallalorTDHCms_AA_OLD_03, CallalorTDHCms_AA_OLD_04, CallalorTDHCms_AA_OLD_05, CallalorTDHCms_AA_OLD_06, CallalorTDHCms_AA_OLD_07, CallalorTDHCms_AA_OLD_08, CallalorTDHCms_AA_OLD_09;
            CallalorTDHCms_AA_OLD_02 = "";//替换后的值
            CallalorTDHCms_AA_OLD_03 = "0";
            CallalorTDHCms_AA_OLD_04 = "";
            // The default file name is the base for the item link and both neighbour links.
            CallalorTDHCms_AA_OLD_08 = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile();
            CallalorTDHCms_AA_OLD_09 = "";

            CallalorAldaRaClassHtml = "{/garlevex:remarkdetail}";
            // The pattern leaves the opening tag unclosed so that a dlr= attribute can sit inside
            // it.
            string CallalorAldaRaClassOne = "{garlevex:remarkdetail[\\D|\\d]+" + CallalorAldaRaClassHtml;//只要标签如，需要转义
            Regex reg = new Regex(CallalorAldaRaClassOne);
            Match ma = reg.Match(CallalorLr);
            CallalorTDHCms_AA_OLD_01 = ma.ToString();
            // This trims the greedy match back to the first closing tag, as in the methods above.
            if (CallalorTDHCms_AA_OLD_01.Length > (CallalorTDHCms_AA_OLD_01.IndexOf(CallalorAldaRaClassHtml) + CallalorAldaRaClassHtml.Length)) CallalorTDHCms_AA_OLD_01 = CallalorTDHCms_AA_OLD_01.Substring(0, CallalorTDHCms_AA_OLD_01.IndexOf(CallalorAldaRaClassHtml) + CallalorAldaRaClassHtml.Length);
            while (ma.Success && CallalorTDHCms_AA_OLD_02.IndexOf(CallalorTDHCms_AA_OLD_01) == -1)
            {
                // dlr= selects the item to show. Only the value "0" is replaced by the current
                // content id; a missing attribute gives an empty string.
                Match ma_did = Regex.Match(CallalorTDHCms_AA_OLD_01, "dlr=(\\w+)");
                CallalorTDHCms_AA_OLD_03 = ma_did.ToString().Replace("dlr=", "");
                // The first {...} is the opening tag with its attributes, and it is stripped from
                // the template.
                Match ma_HTML = Regex.Match(CallalorTDHCms_AA_OLD_01, "{(.*?)}");
                CallalorTDHCms_AA_OLD_04 = ma_HTML.ToString();
                //---0返回本ID
                if (CallalorTDHCms_AA_OLD_03 == "0") CallalorTDHCms_AA_OLD_03 = CallalorLrYs;
                // This loads the record into Donforkey. CallalorId stays 0 or below when nothing is
                // found.
                Donforkey.setValue(Gh, (AldaRaFun.AldaRaGetNum(CallalorTDHCms_AA_OLD_03)));//调用类
                //处理
                string CallalorAldaRaClassTwo = CallalorTDHCms_AA_OLD_01.Replace(CallalorTDHCms_AA_OLD_04, "").Replace(CallalorAldaRaClassHtml, "");//HTML代码
                // The link is built before the found check, but it is only used when a record was
                // loaded.
                string CallalorLink = AldaRaGetSub.SetUrlValue(CallalorTDHCms_AA_OLD_08 + "?dlr=" + Donforkey.CallalorId, Gh, "");
                // These defaults stand when there is no neighbouring item: the link is "#" and the
                // name is the fixed placeholder text.
                CallalorTDHCms_AA_OLD_05 = "#";
                CallalorTDHCms_AA_OLD_06 = "没有了";
                CallalorTDHCms_AA_OLD_07 = "#";
                CallalorTDHCms_AA_OLD_09 = "没有了";
                // When no record is loaded, the output stays empty and the block is removed from
                // the page.
                if (Donforkey.CallalorId > 0)
                {
                    //上下关联
                    string Dteshu = " + ";
                    // The SQL string concatenation operator is + by default and || when the data
                    // type setting is "3". It joins the id, a "|" and the title into a single
                    // field.
                    if (Gh.AldaRaDataType == "3")
                    {
                        Dteshu = " || ";
                    }                    

                    // The previous item has the next lower CallalorPl in the same CallalorWz, and the
                    // query returns "id|title".
                    string PrevArtic = AldaRaData.GetFieldValue(@"select top 1(convert(varchar, CallalorId) "+ Dteshu + @" '|' "+ Dteshu + @" CallalorBt) PrevArtic from " + TalraRa.AllVar.SjkQz() + @"CallalorZjlr where CallalorWz = " 
                        + Donforkey.CallalorWz + @" and CallalorPl<" + Donforkey.CallalorPl + @" order by CallalorPl desc", "PrevArtic");
                    // A result of at most one character after trimming is treated as no neighbour.
                    // The split takes the id before the first "|" and the title after it, so a
                    // title that itself contains "|" is cut at that character.
                    if (PrevArtic.Trim().Length > 1) { CallalorTDHCms_AA_OLD_05 = AldaRaGetSub.SetUrlValue(CallalorTDHCms_AA_OLD_08 + "?dlr=" + PrevArtic.Split('|')[0], Gh, ""); CallalorTDHCms_AA_OLD_06 = PrevArtic.Split('|')[1]; }

                    // The next item has the next higher CallalorPl in the same CallalorWz. Items with
                    // equal CallalorPl are never reached as neighbours.
                    string NextArtic = AldaRaData.GetFieldValue(@"select top 1(convert(varchar, CallalorId) " + Dteshu + @" '|' " + Dteshu + @" CallalorBt) NextArtic from " + TalraRa.AllVar.SjkQz() + @"CallalorZjlr where CallalorWz = " + 
                        Donforkey.CallalorWz + @" and CallalorPl>" + Donforkey.CallalorPl + @" order by CallalorPl asc", "NextArtic");
                    // The next link and name are filled the same way as the previous ones.
                    if (NextArtic.Trim().Length > 1) { CallalorTDHCms_AA_OLD_07 = AldaRaGetSub.SetUrlValue(CallalorTDHCms_AA_OLD_08 + "?dlr=" + NextArtic.Split('|')[0], Gh, ""); CallalorTDHCms_AA_OLD_09 = NextArtic.Split('|')[1]; ; }
					// The detail fields and both neighbour links and names are filled into the
					// template, and the result is added to this block's output.
					CallalorTDHCms_AA_OLD_02 += CallalorAldaRaClassTwo.Replace("[remarkdetail:outwzid]", Donforkey.CallalorWz.ToString()).Replace("[remarkdetail:donforbt]", Donforkey.CallalorBt).Replace("[remarkdetail:outlink]", CallalorLink).Replace("[remarkdetail:videourl]", Donforkey.CallalorMs).Replace("[remarkdetail:donforlr]", Donforkey.CallalorLr).Replace("[remarkdetail:donforzz]", Donforkey.CallalorZz).Replace("[remarkdetail:donforsj]", Donforkey.CallalorSj).Replace("[remarkdetail:donforwzzb]", Donforkey.CallalorWzzb).Replace("[remarkdetail:donforxxdz]", Donforkey.CallalorXxdz).Replace("[remarkdetail:donforwz]", Donforkey.CallalorWz.ToString()).Replace("[remarkdetail:prevurl]", CallalorTDHCms_AA_OLD_05).Replace("[remarkdetail:prevname]", CallalorTDHCms_AA_OLD_06).Replace("[remarkdetail:nexturl]", CallalorTDHCms_AA_OLD_07).Replace("[remarkdetail:nextname]", CallalorTDHCms_AA_OLD_09);
				}
                // Every identical copy of the block is replaced by the output.
                CallalorLr = CallalorLr.Replace(CallalorTDHCms_AA_OLD_01, CallalorTDHCms_AA_OLD_02);
                // The output is cleared before the loop condition runs, so that condition's second
                // test sees empty text, and the loop continues for as long as a block remains in
                // the page.
                CallalorTDHCms_AA_OLD_02 = "";
                ma = Regex.Match(CallalorLr, CallalorAldaRaClassOne);//匹配{}
                CallalorTDHCms_AA_OLD_01 = ma.ToString();
                if (CallalorTDHCms_AA_OLD_01.Length > (CallalorTDHCms_AA_OLD_01.IndexOf(CallalorAldaRaClassHtml) + CallalorAldaRaClassHtml.Length)) CallalorTDHCms_AA_OLD_01 = CallalorTDHCms_AA_OLD_01.Substring(0, CallalorTDHCms_AA_OLD_01.IndexOf(CallalorAldaRaClassHtml) + CallalorAldaRaClassHtml.Length);
            }//while (ma.Success && CallalorTDHCms_AA_OLD_02.IndexOf(CallalorTDHCms_AA_OLD_01) == -1)
            // The page text is returned with the remarkdetail blocks expanded or removed.
            return CallalorLr;
        }
        #endregion

        #endregion
    }
}
