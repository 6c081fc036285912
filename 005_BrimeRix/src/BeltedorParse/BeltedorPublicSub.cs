/*
 * Restores member and admin names in the session and runs the customer-pool UPDATE batch. Keeps a
 * whole-page output cache on disk and builds admin menu HTML. BeltedorCacheFileRead and
 * BeltedorCacheFileWrite work as a pair: Read looks up the page under the key from
 * BeltedorCacheFileName and may send the stored body, then returns a "path|expiry|printed" string;
 * Write needs that string for the same request together with the newly rendered page.
 * BeltedorCacheFileDelete rebuilds the same keys for one content id and removes those files
 * through BeltedorCacheFilePath. BeltedorControlMenu calls SubRunValue first, so building a menu
 * also runs the pool updates.
 */
using System;
using System.Web;
using System.Text;
using System.Collections.Generic;

using AldaRaSub;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.BeltedorModel;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorPublicSub
    {
        /// <summary>
        /// Restores the member and admin names in session. Unless AldaRaDataType is "2" or the
        /// pool setting is off, it then returns customers to the pool with up to three UPDATE
        /// statements.
        /// </summary>
        public void SubRunValue(GetBeltedor Gh)
        {
            BeltedorToLabel hdhfun = new BeltedorToLabel();
            // A SesMem value that is blank after Trim means no member is known yet, so the member
            // name is read from the member cookie. A non-blank SesMem leaves MemName as it is.
            if (AldaRaFun.FunGetSesVal(AllVar.SesMem).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, AldaRaFun.AldaRaCookiesGet(AllVar.CokMemSet, AllVar.CokMemUse, true));
            }
            // The admin name is overwritten on every call with Gh's Glcy.Admin_Xm, whatever the
            // session held before.
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminName, Gh.GhCallalorBeltedor.Glcy.Admin_Xm);
            string boolwxh = AldaRaFun.FunGetSesVal(AllVar.Wxh);
            // Still no member session: a session Wxh value longer than 5 characters is looked up
            // in CallalorWxh, and its CallalorYh becomes the member name.
            if (AldaRaFun.FunGetSesVal(AllVar.SesMem).Trim().Length == 0 && boolwxh.Length > 5)
            {
                BeltedorEnCallalorHysj Fdfh = new BeltedorEnCallalorHysj();
                Fdfh.setValue(boolwxh, "CallalorWxh", "", false);
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, Fdfh.CallalorYh);
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, AldaRaFun.FunGetSesVal(AllVar.SesMem));
            }
            // SetDefDir runs after the session steps and before the pool updates.
            // BeltedorControlMenu calls it again after this method returns.
            hdhfun.SetDefDir(Gh);
            if (!Gh.AldaRaDataType.Equals("2"))
            {
                BeltedorEnCallalorKhxxBhqgz Fdfkbg = new BeltedorEnCallalorKhxxBhqgz();
                // setValue with no arguments loads the settings read below: the switch
                // BeltedorKhbhqYn, the day limits BeltedorDaysWgd and BeltedorDaysWdd, and the
                // mode flags BeltedorDaysXhs and BeltedorPcycjYn.
                Fdfkbg.setValue();
                if (Fdfkbg.BeltedorKhbhqYn.Equals(1))
                {
                    StringBuilder strup = new StringBuilder();
                    StringBuilder strupwgd = new StringBuilder();
                    // Collects one to three statements that ExecuteMoreCmd runs together at the
                    // end. The list is never empty, because the first statement is always added.
                    List<string> arcmd = new List<string>();
                    // Always queued first: type 1 rows whose CallalorGjr is null or shorter than 2
                    // characters go to type 3. The day limits below are numbers written into the
                    // SQL as literals.
                    string sqlupds = "update " + AllVar.SjkQz() + "CallalorKhxx set CallalorKhlx=" + 3 + ",CallalorGjsj=null,CallalorGjr='' where (CallalorGjr is null or " + HdhSqlAcsFun.HdhGetStringLong() + "(CallalorGjr)<2) and CallalorKhlx='" + 1 + "'";
                    arcmd.Add(sqlupds);
                    if (Fdfkbg.BeltedorDaysWgd > 0)
                    {
                        // The "Wgd>0" literal is always true in this block, since the block runs
                        // only when BeltedorDaysWgd is positive. For example, a limit of 15 gives
                        // "where 15>0". The CallalorGjr length test (>1) selects exactly the rows
                        // the first statement skips (length 1 or less), so the two statements
                        // never match the same row.
                        strup.Append("update " + AllVar.SjkQz() + "CallalorKhxx set CallalorKhlx=" + 3 + ",CallalorGjsj=null,CallalorGjr='' where " + Fdfkbg.BeltedorDaysWgd + ">0 ");
                        strup.Append(" and " + HdhSqlAcsFun.HdhGetStringLong() + "(CallalorGjr)>1");
                        // With BeltedorDaysXhs 1, idle time counts from CallalorGjsj when it is
                        // set, otherwise from CallalorFpsj. Otherwise only rows without
                        // CallalorGjsj are aged, from CallalorFpsj.
                        if (Fdfkbg.BeltedorDaysXhs.Equals(1))
                        {
                            // A row with CallalorGjsj set is judged only on CallalorGjsj here. Its
                            // CallalorFpsj age does not count, however large it is.
                            strup.Append(@"
                            and (
                             (" + HdhSqlAcsFun.HdhGetDateSubString("CallalorFpsj", "getdate()", 1) + ">" + Fdfkbg.BeltedorDaysWgd + @" and CallalorGjsj is null) 
                              or 
                             (CallalorGjsj is not null and " + HdhSqlAcsFun.HdhGetDateSubString("CallalorGjsj", "getdate()", 1) + ">" + Fdfkbg.BeltedorDaysWgd + @") 
                             )
                            ");
                        }
                        else
                        {
                            // In this mode a row with CallalorGjsj set is never reset by this
                            // statement, however old its CallalorFpsj is.
                            strup.Append(@"
                            and " + HdhSqlAcsFun.HdhGetDateSubString("CallalorFpsj", "getdate()", 1) + ">" + Fdfkbg.BeltedorDaysWgd + @"
                            and CallalorGjsj is null
                            ");
                        }
                        // With BeltedorPcycjYn 1 this statement touches only type 1 rows. Any
                        // other value also includes type 2 rows.
                        if (Fdfkbg.BeltedorPcycjYn.Equals(1))
                            strup.Append("and CallalorKhlx in (" + 1 + ")");
                        else
                            strup.Append("and CallalorKhlx in (" + 1 + "," + 2 + ")");
                        arcmd.Add(strup.ToString());
                    }
                    // A separate limit on time since CallalorFpsj, for rows with no
                    // CallalorSchzrq. This one also clears CallalorFpsj.
                    if (Fdfkbg.BeltedorDaysWdd > 0)
                    {
                        // Unlike the Wgd statement, this one does not test CallalorGjr or
                        // CallalorGjsj, and it checks only type 1 rows.
                        strupwgd.Append("update " + AllVar.SjkQz() + "CallalorKhxx \r\n                        set CallalorKhlx=" + 3 + ",CallalorGjsj=null,CallalorGjr='',CallalorFpsj=null where " + Fdfkbg.BeltedorDaysWdd + ">0 \r\n                        and " + HdhSqlAcsFun.HdhGetDateSubString("CallalorFpsj", "getdate()", 1) + ">" + Fdfkbg.BeltedorDaysWdd + " and CallalorSchzrq is null\r\n                        ");
                        strupwgd.Append("and CallalorKhlx in (" + 1 + ")");
                        arcmd.Add(strupwgd.ToString());
                    }
                    if (arcmd != null)
                    {
                        // The list runs in the order it was queued, so the reset of rows without a
                        // CallalorGjr comes before both day-based statements.
                        FennoNor.AldaRaData.ExecuteMoreCmd(arcmd);
                    }
                }
            }
        }

        /// <summary>
        /// The result depends on Fdh's CallalorSsMl, CallalorHcml and CallalorHcsj and on the
        /// request fields in Hegr. The desktop or mobile part of the key comes from the current
        /// request URL, through BeltedorCacheFileName.
        /// </summary>
        public string BeltedorCacheFileRead(BeltedorEnCallalorBeltedor Fdh, BeltedorEnGlobalRequset Hegr)
        {
            string backFileTime = "";
            // boolprin becomes "1" only after a cached body has been written to the response.
            string boolprin = "0";
            // Caching is skipped when CallalorHcsj is not positive, for Get 1, 2 and 4, when Dhy
            // is "m" and when Dym exceeds 40.
            if (Fdh.CallalorHcsj > 0 && Hegr.Get != 1 && Hegr.Get != 2 && Hegr.Get != 4 && Hegr.Dhy != "m" && Hegr.Dym <= 40)
            {
                string strNewFileName = BeltedorCacheFileName(Hegr);
                // A CallalorHcml with a dot is a file pattern whose "*" takes the hash. Otherwise
                // it is a directory: the hash gets ".html" and a "/" is added when missing, so
                // "cache" gives CallalorSsMl + "cache/<hash>.html". An empty CallalorHcml makes
                // the Substring below throw ArgumentOutOfRangeException.
                if (Fdh.CallalorHcml.IndexOf(".") > -1)
                {
                    strNewFileName = Fdh.CallalorSsMl + Fdh.CallalorHcml.Replace("*", strNewFileName);
                }
                else if (Fdh.CallalorHcml.Substring(Fdh.CallalorHcml.Length - 1, 1) != "/")
                {
                    strNewFileName = Fdh.CallalorSsMl + Fdh.CallalorHcml + "/" + strNewFileName + ".html";
                }
                else
                {
                    strNewFileName = Fdh.CallalorSsMl + Fdh.CallalorHcml + strNewFileName + ".html";
                }
                // The file holds the expiry text, the "||hdhcmscache||" separator and then the
                // page body, which is the layout BeltedorCacheFileWrite stores. Nothing is sent
                // unless the first part parses as a date.
                string[] fileArray = AldaRaFun.AldaRaStringToSplitDim(AldaRaFile.AldaRaGetFileContent(strNewFileName), "||hdhcmscache||");
                if (AldaRaFun.AldaRaIsDate(fileArray[0]))
                {
                    if (fileArray[1].Trim().Length > 0)
                    {
                        AldaRaFun.AldaRaWrite(fileArray[1]);
                        boolprin = "1";
                    }
                    DateTime dateTime = Convert.ToDateTime(fileArray[0]);
                    // The stored time is already an expiry (write time plus CallalorHcsj), so a
                    // copy counts as fresh until then: with 60 seconds and a write at 10:00:00,
                    // until 10:01:00.
                    if (DateTime.Compare(dateTime, DateTime.Now) > -1)
                    {
                        // Reached only for a fresh copy whose body was already sent above. A stale
                        // copy's body is still sent, and boolprin "1" keeps BeltedorCacheFileWrite
                        // from sending the new page a second time.
                        AldaRaFun.AldaRaOver("");
                    }
                }
                // A new expiry is worked out on every pass through this block. A stale copy is
                // then replaced with one valid for CallalorHcsj more seconds: with 60 seconds and
                // the time now 10:05:00, the new expiry is 10:06:00.
                string strNewFileTime = DateTime.Now.AddSeconds(AldaRaFun.AldaRaGetNum(Fdh.CallalorHcsj)).ToString();
                // Passed to BeltedorCacheFileWrite as "path|expiry|printed". The expiry uses the
                // current culture's DateTime format and is read back with Convert.ToDateTime.
                // Stays empty when caching does not apply.
                backFileTime = strNewFileName + "|" + strNewFileTime + "|" + boolprin;
            }
            return backFileTime;
        }

        /// <summary>
        /// An empty or short strBackFileTime, which is what BeltedorCacheFileRead returns when
        /// caching does not apply, goes to the else branch and only sends the page. The cache file
        /// is written only when the text before the first "|" is longer than 20 characters, so a
        /// cache path of 20 characters or fewer is never written.
        /// </summary>
        public void BeltedorCacheFileWrite(string strBackFileTime, string Context)
        {
            if (strBackFileTime.Trim().Length > 20 && strBackFileTime.IndexOf("|") > 20 && Context.Trim().Length > 0)
            {
                // Flag "0" means BeltedorCacheFileRead sent nothing, so the fresh page goes out
                // here.
                if (strBackFileTime.Split('|')[2].Equals("0"))
                {
                    AldaRaFun.AldaRaWrite(Context);
                }
                string strNewFileName = strBackFileTime.Split('|')[0];
                // The text is stored as expiry, then the separator Read splits on, then the page.
                // So in Read, fileArray[0] is the expiry and fileArray[1] is the body.
                string strNewFileTime = strBackFileTime.Split('|')[1] + "||hdhcmscache||" + Context;
                // A path whose last dot-separated part is "html" (in any case) is written with its
                // content. Otherwise the name is rebuilt as that last part, then the text before
                // the first dot, then ".html", and the file gets empty text: "cache/a.htm" becomes
                // "htmcache/a.html".
                if (!strNewFileName.Split('.')[strNewFileName.Split('.').Length - 1].ToLower().Equals("html"))
                {
                    strNewFileName = strNewFileName.Split('.')[strNewFileName.Split('.').Length - 1] + strNewFileName.Split('.')[0] + ".html";
                    strNewFileTime = "";
                }
                AldaRaFile.AldaRaCreateTxtFile(strNewFileName, strNewFileTime, "UTF-8");
            }
            else
            {
                // Requests outside caching reach this branch, so their page is still sent.
                AldaRaFun.AldaRaWrite(Context);
            }
        }

        /// <summary>
        /// Returns "1" after trying to delete the cache files for Fdlr's CallalorId: one with the
        /// key built from the current URL's prefix and one forced to the mobile prefix.
        /// </summary>
        public string BeltedorCacheFileDelete(BeltedorEnCallalorWzlr Fdlr,BeltedorEnCallalorBeltedor Fdh)
        {
            string backblor = "0";
            if (AldaRaFun.AldaRaGetNum(Fdlr.CallalorId) > 0)
            {
                // Only Did is set on the new request object. BeltedorCacheFileName therefore takes
                // its Did branch as long as the object's Dzt and Dzl are not positive. For id 42
                // on desktop the key is MD5 of "aldaradid42".
                BeltedorEnGlobalRequset Hegr = new BeltedorEnGlobalRequset();
                Hegr.Did = AldaRaFun.AldaRaGetNum(Fdlr.CallalorId);
                if (Hegr.Did > 0)
                {
                    string strNewFileName = BeltedorCacheFileName(Hegr);
                    AldaRaFile.AldaRaDeleteFile(BeltedorCacheFilePath(Fdh, strNewFileName), "../");
                    // YnMobile 1 forces the "hdhcmsmobile" prefix for the second key. When the
                    // current request URL contains "|m|", the first call also gives the mobile
                    // key, so the desktop file is not deleted.
                    strNewFileName = BeltedorCacheFileName(Hegr,1);
                    AldaRaFile.AldaRaDeleteFile(BeltedorCacheFilePath(Fdh, strNewFileName), "../");
                    backblor = "1";
                }
            }
            // "1" once deletion was attempted, "0" when CallalorId is not positive.
            return backblor;
        }

        /// <summary>
        /// Uses the same path rules as the inline code in BeltedorCacheFileRead and must stay in
        /// step with it, or deletes will miss the files Read and Write use. With an empty
        /// CallalorHcml, EndsWith returns false and the path is CallalorSsMl + "/" + hash +
        /// ".html", where Read's Substring throws instead.
        /// </summary>
        private string BeltedorCacheFilePath(BeltedorEnCallalorBeltedor Fdh, string strHash)
        {
            if (Fdh.CallalorHcml.IndexOf(".") > -1)
                return Fdh.CallalorSsMl + Fdh.CallalorHcml.Replace("*", strHash);
            if (!Fdh.CallalorHcml.EndsWith("/"))
                return Fdh.CallalorSsMl + Fdh.CallalorHcml + "/" + strHash + ".html";
            return Fdh.CallalorSsMl + Fdh.CallalorHcml + strHash + ".html";
        }

        public string BeltedorCacheFileName(BeltedorEnGlobalRequset Hegr,int YnMobile = 0)
        {
            string strLocalWwwUrl = AldaRaFun.AldaRaStringToSplitDim(HttpContext.Current.Request.Url.ToString().Replace("://", "").Replace("/", "|").ToLower(), "&lx=")[0];
            string strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl.Replace(strLocalWwwUrl.Split('|')[0] + "|", ""));
            // A "|m|" segment, which comes from an "/m/" path part, or YnMobile 1 selects the
            // "hdhcmsmobile" prefix; otherwise the prefix is "aldara". This keeps the desktop and
            // mobile copies of the same page under separate keys.
            if (strLocalWwwUrl.IndexOf("|m|") > -1 || YnMobile.Equals(1))
                strLocalWwwUrl = "hdhcmsmobile";
            else
                strLocalWwwUrl = "aldara";
            // Only the first positive field in the order Dzt, Dzl, Did, Dsj, Dej, Dyj decides the
            // key. A request with both Dzl 7 and Did 42 is keyed on Dzl alone.
            if (Hegr.Dzt > 0) { strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "dzt" + Hegr.Dzt); }
            else if (Hegr.Dzl > 0)
            {
                // Dym is added only when it is 2 or more, so pages 0 and 1 share a key. Dzl 7 on
                // page 3 hashes "aldaradzl7dym3"; on page 1 it hashes "aldaradzl7".
                if (Hegr.Dym < 2) strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "dzl" + Hegr.Dzl);
                else strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "dzl" + Hegr.Dzl + "dym" + Hegr.Dym);
            }
            else if (Hegr.Did > 0) { strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "did" + Hegr.Did); }
            else if (Hegr.Dsj > 0)
            {
                if (Hegr.Dym < 2) strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "dsj" + Hegr.Dsj);
                else strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "dsj" + Hegr.Dsj + "dym" + Hegr.Dym);
            }
            else if (Hegr.Dej > 0)
            {
                if (Hegr.Dym < 2) strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "dej" + Hegr.Dej);
                else strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "dej" + Hegr.Dej + "dym" + Hegr.Dym);
            }
            else if (Hegr.Dyj > 0)
            {
                if (Hegr.Dym < 2) strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "dyj" + Hegr.Dyj);
                else strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "dyj" + Hegr.Dyj + "dym" + Hegr.Dym);
            }
            else if (Hegr.Get == 3) { strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "search" + Hegr.CallalorGjc + "dym" + Hegr.Dym); }
            else { strUrlHash = AldaRaFun.AldaRaGetMd5(strLocalWwwUrl + "default"); }
            return strUrlHash;
        }


        /// <summary>
        /// menulx chooses the block: 1 gives settings links filtered by admin role, 2 gives
        /// template links, 3 gives a fixed legend of content icons. listbt adds the block heading.
        /// </summary>
        public string BeltedorControlMenu(GetBeltedor Gh,bool listbt=true,int listlx=0, int menulx = 0)
        {
            BeltedorToLabel hdhfun = new BeltedorToLabel();
            BeltedorPublicSub pubsub = new BeltedorPublicSub();
            // Calling SubRunValue here means the pool UPDATE batch also runs whenever a menu is
            // built, unless AldaRaDataType is "2".
            pubsub.SubRunValue(Gh);
            BeltedorGetFun.FunTopQxOk();
            hdhfun.SetDefDir(Gh);
            // Each case writes its div before incrementing iami, so any block produced has the
            // inner div id "xm1".
            int iami = 1;
            BeltedorGetFun.FunGetAdminQx();
            string strBeltedorHmenu = "";
            Dictionary<string, string> ardic = new Dictionary<string, string>();
            // With listlx 1, links open in the right pane through BeltedorToRight; otherwise they
            // open in iframe popups. The listlx 1 set lacks keys such as "标签帮助", "操作日志" and
            // "引用图标", which menulx 1 and 2 read, so those need a listlx other than 1 or the
            // indexer throws KeyNotFoundException.
            if (listlx == 1)
            {
                ardic.Add("员工管理", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=gly')\"><i class=\"fa fa-check-square\"></i>员工管理</a>");
                ardic.Add("模型管理", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=file')\"><i class=\"fa fa-check-square\"></i>模型管理</a>");
                ardic.Add("公众平台", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=gzpt')\"><i class=\"fa fa-check-square\"></i>公众平台</a>");
                ardic.Add("小程序", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=xcx')\"><i class=\"fa fa-check-square\"></i>小程序</a>");
                ardic.Add("小纸条", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=msg')\"><i class=\"fa fa-check-square\"></i>小纸条</a>");
                ardic.Add("评论管理", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=plzx')\"><i class=\"fa fa-check-square\"></i>评论管理</a>");
                ardic.Add("产品规格", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=cpgg')\"><i class=\"fa fa-check-square\"></i>产品规格</a>");
                ardic.Add("图库素材", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=sck')\"><i class=\"fa fa-check-square\"></i>图库素材</a>");
                ardic.Add("域名授权", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=ymgl')\"><i class=\"fa fa-check-square\"></i>域名授权</a>");
                ardic.Add("设备管理", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=sbgl')\"><i class=\"fa fa-check-square\"></i>设备管理</a>");
                ardic.Add("TAGS管理", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=tags')\"><i class=\"fa fa-check-square\"></i>TAGS管理</a>");
                ardic.Add("模板分类", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=temp&CallalorType=mblb')\"><i class=\"fa fa-check-square\"></i>模板分类</a>");
                ardic.Add("电脑模板", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=temp&CallalorYn=1')\"><i class=\"fa fa-check-square\"></i>电脑模板</a>");
                ardic.Add("手机模板", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=temp&CallalorYn=0')\"><i class=\"fa fa-check-square\"></i>手机模板</a>");
                ardic.Add("城区设置", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=mem&CallalorType=hyqy')\"><i class=\"fa fa-check-square\"></i>城区设置</a>");
            }
            else
            {
                ardic.Add("公众平台", "<a onclick=\"aldaRaOpenIframes('公众平台','92%;','Hdhadmin.aspx?CallalorDalvobex=gzpt','modelLable','gzpt','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>公众平台</a>");
                ardic.Add("小程序", "<a onclick=\"aldaRaOpenIframes('小程序','92%;','Hdhadmin.aspx?CallalorDalvobex=xcx','modelLable','xcx','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>小程序</a>");
                ardic.Add("小纸条", "<a onclick=\"aldaRaOpenIframes('小纸条','92%;','Hdhadmin.aspx?CallalorDalvobex=msg','modelLable','msg','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>小纸条</a>");
                ardic.Add("评论管理", "<a onclick=\"aldaRaOpenIframes('评论管理','92%;','Hdhadmin.aspx?CallalorDalvobex=plzx','modelLable','plzx','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>评论管理</a>");
                ardic.Add("操作日志", "<a onclick=\"aldaRaOpenIframes('操作日志','92%;','Hdhadmin.aspx?CallalorDalvobex=czrz','modelLable','plzx','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>操作日志</a>");
                ardic.Add("图库素材", "<a onclick=\"aldaRaOpenIframes('图库素材','92%;','Hdhadmin.aspx?CallalorDalvobex=sck','modelLable','sck','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>图库素材</a>");
                ardic.Add("域名授权", "<a onclick=\"aldaRaOpenIframes('域名授权','92%;','Hdhadmin.aspx?CallalorDalvobex=ymgl','modelLable','ymgl','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>域名授权</a>");
                ardic.Add("设备管理", "<a onclick=\"aldaRaOpenIframes('设备管理','92%;','Hdhadmin.aspx?CallalorDalvobex=sbgl','modelLable','sbgl','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>设备管理</a>");
                ardic.Add("TAGS管理", "<a onclick=\"aldaRaOpenIframes('TAGS管理','92%;','Hdhadmin.aspx?CallalorDalvobex=tags','modelLable','tags','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>TAGS管理</a>");
                ardic.Add("模板分类", "<a onclick=\"aldaRaOpenIframes('模板分类','92%;','Hdhadmin.aspx?CallalorDalvobex=temp&CallalorType=mblb','modelLable','mbfllb','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>模板分类</a>");
                ardic.Add("电脑模板", "<a onclick=\"aldaRaOpenIframes('电脑模板','92%;','Hdhadmin.aspx?CallalorDalvobex=temp&CallalorYn=1','modelLable','dnmbgl','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>电脑模板</a>");
                ardic.Add("手机模板", "<a onclick=\"aldaRaOpenIframes('手机模板','92%;','Hdhadmin.aspx?CallalorDalvobex=temp&CallalorYn=0','modelLable','sjmbgl','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>手机模板</a>");
                ardic.Add("标签帮助", "<a onclick=\"aldaRaOpenIframes('标签帮助','92%;','BeltedorAdmin.aspx?CallalorDalvobex=label','modelLable','label','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>标签帮助</a>");
                ardic.Add("抽奖活动", "<a onclick=\"aldaRaOpenIframes('抽奖活动','92%;','Hdhadmin.aspx?CallalorDalvobex=cjhd','modelLable','cjhd','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>互动抽奖</a>");
                ardic.Add("静态生成", "<a onclick=\"aldaRaOpenIframes('静态生成管理','92%;','Hdhadmin.aspx?CallalorDalvobex=scjt','modelLable','scjt','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>静态生成</a>");
                ardic.Add("插件中心", "<a onclick=\"aldaRaOpenIframes('插件中心','92%;','pluginunit.aspx','modelLable','pluginunit','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>插件中心</a>");
                // This is the only entry built from Gh: its iframe loads the icon page under
                // CallalorSsMl.
                ardic.Add("引用图标", "<a onclick=\"aldaRaOpenIframes('引用图标窗口','92%;','" + Gh.GhCallalorBeltedor.CallalorSsMl + "images/miniico/index.html','modelLable','yytpdz','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>引用图标</a>");
            }
            switch (menulx)
            {
                // This case reads no ardic entry, so it works with any listlx.
                case 3:
                    strBeltedorHmenu += "<div class='admincd'>\n";
                    if (listbt) { strBeltedorHmenu += "<b><i class=\"iconfont icon-folder\"></i>后台功能图标及说明</b>\n"; }
                    strBeltedorHmenu += "<div class='xm' id='xm" + iami + "'>\n";//加载布局
                    strBeltedorHmenu += @"
                    <span class='titleblock antjk' >内容管理图标及说明</span>
                    <a style='width:200px;'><span class='fa fa-edit' alt='修改文章' title='修改文章'> </span>：文章修改图标</a>
                    <a style='width:200px;'><span class='fa fa-arrow-down' alt='取消固顶设置' title='取消固顶设置'> </span>：取消固顶设置图标</a>
                    <a style='width:200px;'><span class='fa fa-arrow-up' alt='设为固顶文章' title='设为固顶文章'> </span>：设为固顶文章图标</a>
                    <a style='width:200px;'><span class='fa fa-hand-o-down' alt='取消推荐设置' title='取消推荐设置'> </span>：取消推荐设置图标</a>
                    <a style='width:200px;'><span class='fa fa-hand-o-up' alt='设为推荐文章' title='设为推荐文章'> </span>：设为推荐文章图标</a>
                    <a style='width:200px;'><span class='fa fa-arrow-circle-down' alt='取消头条设置' title='取消头条设置'> </span>：取消头条设置图标</a>
                    <a style='width:200px;'><span class='fa fa-arrow-circle-up' alt='设为头条文章' title='设为头条文章'> </span>：设为头条文章图标</a>
                    <a style='width:200px;'><span class='fa fa-envelope-o' alt='参与明细' title='参与明细'> </span>：参与明细图标</a>
                    <a style='width:200px;'><span class='fa fa-check' alt='审核文章' title='审核文章'> </span>：审核文章图标</a>
                    <a style='width:200px;'><span class='fa fa-mail-reply' alt='打回审核文章' title='打回审核文章'> </span>：打回审核文章图标</a>
                    <a style='width:200px;'><span class='fa fa-reply-all' alt='文章退稿' title='文章退稿'> </span>：文章退稿图标</a>
                    <a style='width:200px;'><span class='fa fa-check-circle-o' alt='恢复文章' title='恢复文章'> </span>：恢复文章图标</a>
                    <a style='width:200px;'><span class='fa fa-file-picture-o' alt='多图片管理' title='多图片管理'> </span>：多图片管理图标</a>
                    <a style='width:200px;'><span class='fa fa-film' alt='说明集管理' title='说明集管理'> </span>：说明集管理图标</a>
                    <a style='width:200px;'><span class='fa fa-eye' alt='查看当前内容' title='查看当前内容'> </span>：查看当前内容图标</a>
                    <a style='width:200px;'><span class='fa fa-photo' alt='查看文章的素材' title='查看文章的素材'> </span>：查看当前文章的素材</a>
                    ";
                    //获取菜单的结尾组合
                    strBeltedorHmenu += "</div>\n";//加载布局结尾
                    strBeltedorHmenu += "</div>\n";
                    iami += 1;
                    break;
                case 2:
                    strBeltedorHmenu += "<div class='admincd'>\n";
                    if (listbt) { strBeltedorHmenu += "<b><i class=\"iconfont icon-folder\"></i>系统设置中心</b>\n"; }
                    strBeltedorHmenu += "<div class='xm' id='xm" + iami + "'>\n";//加载布局
                    strBeltedorHmenu += ardic["模板分类"] + ardic["电脑模板"];
                    // The mobile-template link appears only when Gh._boolDonformobilesite is true.
                    // The other links in this case are always added.
                    if (Gh._boolDonformobilesite)
                        strBeltedorHmenu += ardic["手机模板"];
                    strBeltedorHmenu += ardic["标签帮助"];
                    strBeltedorHmenu += ardic["引用图标"];
                    //获取菜单的结尾组合
                    strBeltedorHmenu += "</div>\n";//加载布局结尾
                    strBeltedorHmenu += "</div>\n";
                    iami += 1;
                    break;
                case 1:
                    strBeltedorHmenu += "<div class='admincd'>\n";
                    if (listbt) { strBeltedorHmenu += "<b><i class=\"iconfont icon-folder\"></i>系统设置中心</b>\n"; }
                    strBeltedorHmenu += "<div class='xm' id='xm" + iami + "'>\n";//加载布局
                    //公众平台
                    if (Gh._boolDonforpublicopen && Gh.BeltedorGetAdminRoleIsOk(Gh, "gzptgl", true))
                        strBeltedorHmenu += ardic["公众平台"];
                    //小程序
                    if (Gh._boolDonforhdhkqxcxjr && Gh.BeltedorGetAdminRoleIsOk(Gh, "xcxgl", true))
                        strBeltedorHmenu += ardic["小程序"];
                    //抽奖活动
                    if (Gh.BeltedorGetAdminRoleIsOk(Gh, "cjhdgl,cjhdcx", true))
                        strBeltedorHmenu += ardic["抽奖活动"];
                    // TAGS管理, 图库素材, 评论管理, 操作日志 and 静态生成 are added with no role check. 操作日志 and
                    // 静态生成 exist only in the set built when listlx is not 1, so this case also
                    // needs that listlx.
                    strBeltedorHmenu += ardic["TAGS管理"];
                    //设备管理
                    if (Gh.BeltedorGetAdminRoleIsOk(Gh, "sbsjgl", true))
                        strBeltedorHmenu += ardic["设备管理"];
                    strBeltedorHmenu += ardic["图库素材"];
                    //小纸条
                    if (Gh.BeltedorGetAdminRoleIsOk(Gh, "ztxxgl", true))
                        strBeltedorHmenu += ardic["小纸条"];
                    strBeltedorHmenu += ardic["评论管理"];
                    strBeltedorHmenu += ardic["操作日志"];
                    strBeltedorHmenu += ardic["静态生成"];
                    //插件中心
                    if (Gh.BeltedorGetAdminRoleIsOk(Gh, "cjxxgl", true))
                        strBeltedorHmenu += ardic["插件中心"];
                    //获取菜单的结尾组合
                    strBeltedorHmenu += "</div>\n";//加载布局结尾
                    strBeltedorHmenu += "</div>\n";
                    iami += 1;
                    break;
            }
            // For menulx 0, the default, no case runs and the result is the empty string.
            return strBeltedorHmenu;
        }
    }
}
