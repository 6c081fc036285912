/*
 * Shared per-request helpers for the site's pages and admin screens: SubRunValue fills session
 * values and, when the stored rule allows, runs SQL that returns stale leads to the open pool; a
 * file page cache keeps rendered output with an expiry stamp; BeltedorControlMenu builds admin
 * menu HTML. The cache works in two steps: BeltedorCacheFileRead writes any cached copy to the
 * response, ends the request if that copy is still fresh, and returns a "path|stamp|flag" string,
 * which the caller later passes with the rendered content to BeltedorCacheFileWrite.
 * BeltedorCacheFileName derives the MD5 file name from the request's ids, so
 * BeltedorCacheFileDelete can rebuild an article's name from its id alone. BeltedorControlMenu
 * runs SubRunValue before it builds any menu.
 */
namespace BrimeRix.BeltedorParse {
    using AldaRaSub;
    using FennoNor;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.SessionState;
    using TalraRa;
    using TalraRa.PrivaNix;
    using TalraRa.PrivaNix.BeltedorCrm;
    using TalraRa.BeltedorModel;
    using PrideRen;
    using QuameNo;
    /// <summary>
    /// 公共代码页
    /// </summary>
    public partial class BeltedorPublicSub {
        /// <summary>
        /// 公共代码页执行
        /// </summary>
        /// <param name="Gh"></param>
        public void SubRunValue(GetBeltedor Gh) {
            // Its only use in this method is the SetDefDir call made after the session values
            // below are written.
            BeltedorToLabel beltedorTl = new BeltedorToLabel();
            #region 公共代码
            //定义公共变量,特别注意，这些变量在后台不太好使用，所以要慎重使用。
            if (AldaRaFun.AldaRaGetSesVal(AllVar.SesMem).Trim().Length < 1) {
                // When the SesMem session value is blank after trimming, MemName is filled from
                // the member cookie read with CokMemSet and CokMemUse.
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, AldaRaFun.AldaRaCookiesGet(AllVar.CokMemSet, AllVar.CokMemUse, true));
            }
            // The admin name is overwritten on every call with Admin_Xm from the configuration
            // record that Gh carries.
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminName, Gh.GhCallalorBeltedor.Glcy.Admin_Xm);
            // Read once here and used by the length check below; a value of 5 characters or fewer
            // never triggers the member lookup.
            string strWxh = AldaRaFun.AldaRaGetSesVal(AllVar.Wxh);
            // A session with no member but a stored Wxh longer than 5 characters is matched to a
            // member record by CallalorWxh, and that record's user name is put into the session.
            if (AldaRaFun.AldaRaGetSesVal(AllVar.SesMem).Trim().Length == 0 && strWxh.Length > 5) {
                BeltedorEnCallalorHysj Fdhy = new BeltedorEnCallalorHysj();
                // setValue loads the record by the given column, and CallalorYh of the loaded
                // record becomes the session's MemName on the next line.
                Fdhy.setValue(strWxh, "CallalorWxh");
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, Fdhy.CallalorYh);
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, AldaRaFun.AldaRaGetSesVal(AllVar.SesMem));
            }

            //自定义路径处理
            string strtempList = AldaRaFun.AldaRaGetSesVal(AllVar.Wxh);
            // SetDefDir runs on every call, before the AldaRaDataType check, so the directory
            // setup does not depend on whether lead maintenance runs.
            beltedorTl.SetDefDir(Gh);
            // Lead maintenance runs on every call unless AldaRaDataType is "2", and only when
            // the rule's BeltedorKhbhqYn switch is 1.
            if (!Gh.AldaRaDataType.Equals("2")) {
                BeltedorEnCallalorKhxxBhqgz hdhcontact = new BeltedorEnCallalorKhxxBhqgz();
                // The parameterless setValue loads the rule record, whose fields BeltedorKhbhqYn,
                // BeltedorDaysWgd, BeltedorDaysXhs, BeltedorPcycjYn and BeltedorDaysWdd decide
                // which statements are built below.
                hdhcontact.setValue();

                //自动维护潜在客户与公海客户
                if (hdhcontact.BeltedorKhbhqYn.Equals(1)) {
                    // strSbwh and strSbwh2 each build one UPDATE statement; strlistSql collects
                    // strSql1 plus whichever of those two are built, so it holds one to three
                    // statements.
                    StringBuilder strSbwh = new StringBuilder();
                    StringBuilder strSbwh2 = new StringBuilder();
                    List<string> strlistSql = new List<string>();
                    // Leads of type 1 with an empty or one-character CallalorGjr are moved to type
                    // 3, the open pool, and their follow-up time and owner are cleared.
                    string strSql1 = "update "+AllVar.SjkQz()+ "CallalorKhxx set CallalorKhlx=3,CallalorGjsj=null,CallalorGjr='' where (CallalorGjr is null or " + BeltedorSqlAcsFun.BeltedorGetStringLong() + "(CallalorGjr)<2) and CallalorKhlx='1'";
                    strlistSql.Add(strSql1);

                    // BeltedorDaysWgd is the number of days without follow-up before an assigned
                    // lead goes back to the pool; when it is zero or less, this rule is not added.
                    if (hdhcontact.BeltedorDaysWgd > 0) {
                        // The length condition keeps this rule to leads whose CallalorGjr has two
                        // or more characters, the opposite of strSql1; with BeltedorDaysWgd 7 the
                        // statement starts "where 7>0 and ...(CallalorGjr)>1".
                        strSbwh.Append("update " + AllVar.SjkQz() + "CallalorKhxx set CallalorKhlx=3,CallalorGjsj=null,CallalorGjr='' where " + hdhcontact.BeltedorDaysWgd + ">0 ");
                        strSbwh.Append(" and " + BeltedorSqlAcsFun.BeltedorGetStringLong() + "(CallalorGjr)>1");
                        // When BeltedorDaysXhs is 1, a lead that has been followed up is measured
                        // from its last follow-up time; otherwise only leads never followed up are
                        // counted, and only from the assignment time CallalorFpsj.
                        if (hdhcontact.BeltedorDaysXhs.Equals(1)) {
                            // Example with BeltedorDaysWgd 7: a lead assigned 10 days ago and
                            // never followed up is moved, a lead last followed up 8 days ago is
                            // moved, and a lead followed up 3 days ago stays.
                            strSbwh.Append("\r\n" +
                        "                            and (\r\n" +
                        "                             (" + BeltedorSqlAcsFun.BeltedorGetDateSubString("CallalorFpsj", "getdate()") + ">" + hdhcontact.BeltedorDaysWgd + " and CallalorGjsj is null) \r\n" +
                        "                              or \r\n" +
                        "                             (CallalorGjsj is not null and " + BeltedorSqlAcsFun.BeltedorGetDateSubString("CallalorGjsj", "getdate()") + ">" + hdhcontact.BeltedorDaysWgd + ") \r\n" +
                        "                             )\r\n" +
                        "                            ");
                        } else {
                            // In this branch any lead with a CallalorGjsj value is left alone
                            // however old that follow-up is, because the statement requires
                            // CallalorGjsj to be null.
                            strSbwh.Append("\r\n" +
                        "                            and " + BeltedorSqlAcsFun.BeltedorGetDateSubString("CallalorFpsj", "getdate()") + ">" + hdhcontact.BeltedorDaysWgd + "\r\n" +
                        "                            and CallalorGjsj is null\r\n" +
                        "                            ");
                        }
                        // With BeltedorPcycjYn 1 only type-1 leads are eligible; any other value
                        // also lets type-2 leads be returned to the pool by this rule.
                        if (hdhcontact.BeltedorPcycjYn.Equals(1)) {
                            strSbwh.Append("and CallalorKhlx in (1)");
                        } else {
                            strSbwh.Append("and CallalorKhlx in (1,2)");
                        }
                        strlistSql.Add(strSbwh.ToString());
                    }

                    // BeltedorDaysWdd counts days from assignment, and a type-1 lead with no
                    // CallalorSchzrq set is returned to the pool once that many days have passed.
                    // This update also clears CallalorFpsj.
                    if (hdhcontact.BeltedorDaysWdd > 0) {
                        // Example with BeltedorDaysWdd 30: a type-1 lead assigned 31 days ago with
                        // CallalorSchzrq still null is moved to type 3 even if it was followed up
                        // yesterday, since this statement does not look at CallalorGjsj.
                        strSbwh2.Append("update " + AllVar.SjkQz() + "CallalorKhxx \r\n" +
                        "                        set CallalorKhlx=3,CallalorGjsj=null,CallalorGjr='',CallalorFpsj=null where " + hdhcontact.BeltedorDaysWdd + ">0 \r\n" +
                        "                        and " + BeltedorSqlAcsFun.BeltedorGetDateSubString("CallalorFpsj", "getdate()") + ">" + hdhcontact.BeltedorDaysWdd + " and CallalorSchzrq is null\r\n" +
                        "                        ");
                        strSbwh2.Append("and CallalorKhlx in (1)");
                        strlistSql.Add(strSbwh2.ToString());
                    }
                    if (strlistSql != null) {
                        // The whole list goes to ExecuteMoreCmd in a single call, with strSql1
                        // always first and the BeltedorDaysWgd statement before the
                        // BeltedorDaysWdd one when both are present.
                        AldaRaData.ExecuteMoreCmd(strlistSql);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// 标签缓存读取,在标签处理前面加入标签缓存代码
        /// 标签缓存逻辑，一个页面URL，为一个独立缓存文件,时间到后自动抛弃此缓存文件，重新生成。
        /// </summary>
        /// <param name="Fdh">主配置表</param>
        /// <param name="Hegr">目录请求</param>
        /// <returns></returns>
        public string BeltedorCacheFileRead(BeltedorEnCallalorBeltedor Fdh, BeltedorEnGlobalRequset Hegr) {
            //标签缓存的值，保存路径|缓存结束时间|缓存处理状态（1:已经读取缓存，0:需要重新生成/写入此缓存路径）
            string  strBackFileTime = "";
            // Caching is attempted only when CallalorHcsj is positive, Get is not 1, 2 or 4, Dhy
            // is not "m" and Dym is at most 40; otherwise the empty string is returned and
            // BeltedorCacheFileWrite just writes the content.
            string strHasCache = "0";
            //有设置缓存时间才读取缓存
            if (Fdh.CallalorHcsj > 0 && Hegr.Get!=1 && Hegr.Get != 2 && Hegr.Get != 4 && Hegr.Dhy != "m" && Hegr.Dym <= 40) {
                // The MD5 name from BeltedorCacheFileName is placed below CallalorSsMl using the
                // layout held in CallalorHcml.
                string strAldaRaFile = BeltedorCacheFileName(Hegr);
                // A CallalorHcml containing a dot is a file pattern in which "*" is replaced by
                // the hashed name; otherwise it is a folder, and "<md5>.html" is appended with
                // exactly one slash between them.
                if (Fdh.CallalorHcml.IndexOf(".") > -1) {
                    strAldaRaFile = Fdh.CallalorSsMl + Fdh.CallalorHcml.Replace("*", strAldaRaFile);
                } else {
                    if (Fdh.CallalorHcml.Substring(Fdh.CallalorHcml.Length - 1, 1) != "/") {
                        // Example: CallalorHcml "cache" gives CallalorSsMl + "cache/<md5>.html";
                        // "cache/" gives the same path through the branch below.
                        strAldaRaFile = Fdh.CallalorSsMl + Fdh.CallalorHcml + "/" + strAldaRaFile + ".html";
                    } else {
                        strAldaRaFile = Fdh.CallalorSsMl + Fdh.CallalorHcml + strAldaRaFile + ".html";
                    }
                }
                // The file text is split on the separator that BeltedorCacheFileWrite uses, giving
                // the stored stamp in element 0 and the page content in element 1.
                string[] strBeltedorAcact = AldaRaSub.AldaRaFun.AldaRaStringToSplitDim(AldaRaSub.AldaRaFile.AldaRaGetFileContent(strAldaRaFile), "||hdhcmscache||");
                // Only a first element that parses as a date counts as a cache hit; then non-blank
                // content is written to the response and strHasCache becomes "1", whether or not
                // the stamp has passed.
                if (AldaRaSub.AldaRaFun.AldaRaIsDate(strBeltedorAcact[0])) {
                    //有值时输出内容
                    if (strBeltedorAcact[1].Trim().Length > 0) { AldaRaSub.AldaRaFun.AldaRaWrite(strBeltedorAcact[1]); strHasCache = "1"; }
                    DateTime strBeltedorTimeEnd = Convert.ToDateTime(strBeltedorAcact[0]), strBeltedorNowTime = DateTime.Now;
                    // The cached page has already been written out above; if its stored stamp
                    // is not yet past, the request ends here, otherwise
                    // execution continues and the caller regenerates the page.
                    if (DateTime.Compare(strBeltedorTimeEnd, strBeltedorNowTime) > -1) {
                        AldaRaSub.AldaRaFun.AldaRaOver("");
                   } 
                }
                //cmd代码的写入文件处理
                string strBeltedorNewDate = "";
                // A new stamp is computed on every pass through here, so a page regenerated after
                // an expired hit gets a fresh expiry time.
                DateTime strNowTime = DateTime.Now;
                // The new stamp is the current time plus CallalorHcsj seconds; for example, at
                // 10:00:00 with CallalorHcsj 600, the value written is 10:10:00.
                strNowTime = strNowTime.AddSeconds(AldaRaSub.AldaRaFun.AldaRaGetNum(Fdh.CallalorHcsj));
                // ToString and Convert.ToDateTime both use the current culture, so the stamp is
                // parsed back above in the format it was written in.
                strBeltedorNewDate = strNowTime.ToString();
                //要返回的标签里面写入缓存代码
                strBackFileTime = strAldaRaFile + "|" + strBeltedorNewDate + "|" + strHasCache;
            }
            // BeltedorCacheFileWrite splits this value on '|' into path, stamp and flag, so
            // neither the path nor the stamp may contain '|'.
            return strBackFileTime;
        }
        /// <summary>
        /// 标签缓存文件写入
        /// </summary>
        /// <param name="strBackFileTime">要写入缓存的文件路径以及时间</param>
        /// <param name="Context">要缓存的内容</param>
        /// <returns></returns>
        public void BeltedorCacheFileWrite(string strBackFileTime, string Context) {
            //标签缓存处理
            if(strBackFileTime.Trim().Length > 20 && strBackFileTime.IndexOf("|")>20 && Context.Trim().Length > 0) {
                // Flag "0" means no cached content was written during the read, so the rendered
                // content goes out now; with "1" the cached copy already went out and this content
                // is only saved.
                if (strBackFileTime.Split('|')[2].Equals("0")) {
                    AldaRaSub.AldaRaFun.AldaRaWrite(Context);
                }
                // The stored text puts the stamp in front of the content with the same
                // "||hdhcmscache||" separator that BeltedorCacheFileRead splits on; changing either
                // side breaks reading.
                string strFilePath = strBackFileTime.Split('|')[0],strFileContext= strBackFileTime.Split('|')[1] + "||hdhcmscache||" + Context;
                //处理路径中的域名路径标签
                if (strFilePath.Split('.')[strFilePath.Split('.').Length-1].ToLower().Equals("html") == false) { 
                    // A path whose last dot-separated part is not "html" in any letter case is
                    // rebuilt from its last and first dot-separated parts; "cache/abc.htm" becomes
                    // "htmcache/abc.html", and the file is created with empty content.
                    strFilePath = strFilePath.Split('.')[strFilePath.Split('.').Length - 1] + strFilePath.Split('.')[0] + ".html";
                    strFileContext = "";
                }
                // The stamp-prefixed text is written to the path; the next read of this path
                // checks that stamp.
                AldaRaSub.AldaRaFile.AldaRaCreateTxtFile(strFilePath, strFileContext);
            } else {
                // When there is no usable cache string or the content is blank, the content is
                // written straight to the response and nothing is stored.
                AldaRaSub.AldaRaFun.AldaRaWrite(Context);
            }
        }
        /// <summary>
        /// 根据文章id,获取当前文章的页面缓存文件并删除
        /// </summary>
        /// <param name="Fdlr"></param>
        public string BeltedorCacheFileDelete(BeltedorEnCallalorWzlr Fdlr, BeltedorEnCallalorBeltedor Fdh) {
            // Returns "1" once both the desktop and mobile deletions have been requested, and "0"
            // when the article id is not positive.
            string strClear = "0";
            if(AldaRaSub.AldaRaFun.AldaRaGetNum(Fdlr.CallalorId) > 0) {
                BeltedorEnGlobalRequset Hegr = new BeltedorEnGlobalRequset();
                // Only Did is set on this request object, so BeltedorCacheFileName takes the "did"
                // branch, provided the current request URL does not make it pick the mobile
                // prefix.
                Hegr.Did = AldaRaSub.AldaRaFun.AldaRaGetNum(Fdlr.CallalorId);//后面获取唯一md5因为只使用了id,所以不用过多处理,
                if (Hegr.Did > 0) {
                    string strAldaRaFile = BeltedorCacheFileName(Hegr);
                    // The path here is CallalorHcml with "*" replaced by the hashed name, with no
                    // CallalorSsMl prefix, and "../" is passed to AldaRaDeleteFile as its second
                    // argument.
                    AldaRaSub.AldaRaFile.AldaRaDeleteFile(Fdh.CallalorHcml.Replace("*", strAldaRaFile), "../");
                    //手机版本清理
                    strAldaRaFile = BeltedorCacheFileName(Hegr, 1);
                    AldaRaSub.AldaRaFile.AldaRaDeleteFile(Fdh.CallalorHcml.Replace("*", strAldaRaFile), "../");
                    strClear = "1";
                }
            }
            return strClear;
        }
        /// <summary>
        /// 返回当前生成文件的名称
        /// </summary>
        /// <param name="Hegr"></param>
        /// <param name="YnMobile">默认0电脑板：1强制使用手机版</param>
        /// <returns></returns>
        public  string BeltedorCacheFileName(BeltedorEnGlobalRequset Hegr,int YnMobile=0) {
            //这个方法用于生成一个唯一文件名，用于文章发布生成，页面生成等默保存，以便于下次删除重建
            string strUrl = AldaRaSub.AldaRaFun.AldaRaStringToSplitDim(HttpContext.Current.Request.Url.ToString().Replace("://", "").Replace("/", "|").ToLower(), "&lx=")[0];
            string strPrefix = (strUrl.IndexOf("|m|") > -1 || YnMobile.Equals(1)) ? "hdhcmsmobile" : "aldara";
            //分页大于1时加入页码
            string strPage = (Hegr.Dym < 2) ? "" : "dym" + Hegr.Dym.ToString();
            string strKey;
            // The first positive id in the order Dzt, Dzl, Did, Dsj, Dej, Dyj wins; the page
            // suffix is added only for Dzl, Dsj, Dej and Dyj, so Dzl 12 with Dym 3 gives
            // "dzl12dym3", while Dym 1 gives "dzl12".
            if (Hegr.Dzt > 0) {
                strKey = "dzt" + Hegr.Dzt.ToString();
            } else if (Hegr.Dzl > 0) {
                strKey = "dzl" + Hegr.Dzl.ToString() + strPage;
            } else if (Hegr.Did > 0) {
                strKey = "did" + Hegr.Did.ToString();
            } else if (Hegr.Dsj > 0) {
                strKey = "dsj" + Hegr.Dsj.ToString() + strPage;
            } else if (Hegr.Dej > 0) {
                strKey = "dej" + Hegr.Dej.ToString() + strPage;
            } else if (Hegr.Dyj > 0) {
                strKey = "dyj" + Hegr.Dyj.ToString() + strPage;
            } else if (Hegr.Get == 3) {
                // Search keys always carry "dym" and the page number, even for page 1 or 0, unlike
                // the suffix built from strPage.
                strKey = "search" + Hegr.CallalorGjc.ToString() + "dym" + Hegr.Dym.ToString();
            } else {
                // Every request that matches none of the ids above shares the one "default" cache
                // name for its prefix.
                strKey = "default";
            }
            // The file name is the MD5 of prefix plus key; for example, "aldara" + "did25" hashes
            // the same way every time, which lets BeltedorCacheFileDelete rebuild the name from the
            // article id alone.
            return AldaRaSub.AldaRaFun.AldaRaGetMd5(strPrefix + strKey);
        }
        /// <summary>
        /// 后台功能菜单
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="listbt">是否显示栏目标题</param>
        /// <param name="listlx">栏目状态：0自上级右侧，1为左侧栏</param>
        /// <param name="menulx">菜单种类：1功能操作菜单,2系统设置中心以及帮助,3后台功能图标说明</param>
        /// <returns></returns>
        public string BeltedorControlMenu(GetBeltedor Gh, bool listbt = true,int listlx=0,int menulx=0) {
            BeltedorToLabel beltedorTl = new BeltedorToLabel();
            // A fresh BeltedorPublicSub runs SubRunValue, so every menu render also refreshes
            // session values and may run the lead maintenance statements.
            BeltedorPublicSub Hps = new BeltedorPublicSub(); Hps.SubRunValue(Gh);
            //加入权限的判定
            BeltedorGetFun.FunTopQxOk(); beltedorTl.SetDefDir(Gh);
            // Only one case of the switch runs per call, so the generated id is always "xm1".
            int intCoun = 1;
            //栏目权限-1
            BeltedorGetFun.FunGetAdminQx();
            //定义返回结果
            string strValSub = "";
            // Cases read entries through the indexer, which throws KeyNotFoundException for an
            // absent key, and Add throws for a repeated label, so each key set must hold every
            // label its case reads, once.
            Dictionary<string, string> jsonBackSub = new Dictionary<string, string>();
            // With listlx 1, links load into the right-hand frame through BeltedorToRight;
            // otherwise each link opens a 92%-wide iframe dialog. Only the second set has the keys
            // used by menulx 1 and 2.
            if (listlx == 1) {
                jsonBackSub.Add("员工管理", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=gly')\"><i class=\"fa fa-check-square\"></i>员工管理</a>");
                jsonBackSub.Add("模型管理", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=file')\"><i class=\"fa fa-check-square\"></i>模型管理</a>");
                jsonBackSub.Add("公众平台", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=gzpt')\"><i class=\"fa fa-check-square\"></i>公众平台</a>");
                jsonBackSub.Add("小程序", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=xcx')\"><i class=\"fa fa-check-square\"></i>小程序</a>");
                jsonBackSub.Add("小纸条", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=msg')\"><i class=\"fa fa-check-square\"></i>小纸条</a>");
                jsonBackSub.Add("评论管理", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=plzx')\"><i class=\"fa fa-check-square\"></i>评论管理</a>");
                jsonBackSub.Add("产品规格", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=cpgg')\"><i class=\"fa fa-check-square\"></i>产品规格</a>");
                jsonBackSub.Add("图库素材", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=sck')\"><i class=\"fa fa-check-square\"></i>图库素材</a>");
                jsonBackSub.Add("域名授权", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=ymgl')\"><i class=\"fa fa-check-square\"></i>域名授权</a>");
                jsonBackSub.Add("设备管理", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=sbgl')\"><i class=\"fa fa-check-square\"></i>设备管理</a>");
                jsonBackSub.Add("TAGS管理", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=tags')\"><i class=\"fa fa-check-square\"></i>TAGS管理</a>");
                jsonBackSub.Add("模板分类", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=temp&CallalorType=mblb')\"><i class=\"fa fa-check-square\"></i>模板分类</a>");
                jsonBackSub.Add("电脑模板", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=temp&CallalorYn=1')\"><i class=\"fa fa-check-square\"></i>电脑模板</a>");
                jsonBackSub.Add("手机模板", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=temp&CallalorYn=0')\"><i class=\"fa fa-check-square\"></i>手机模板</a>");
                jsonBackSub.Add("城区设置", "<a onclick=\"BeltedorToRight('Hdhadmin.aspx?CallalorDalvobex=mem&CallalorType=hyqy')\"><i class=\"fa fa-check-square\"></i>城区设置</a>");
            } else {
                jsonBackSub.Add("公众平台", "<a onclick=\"aldaRaOpenIframes('公众平台','92%;','Hdhadmin.aspx?CallalorDalvobex=gzpt','modelLable','gzpt','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>公众平台</a>");
                jsonBackSub.Add("小程序", "<a onclick=\"aldaRaOpenIframes('小程序','92%;','Hdhadmin.aspx?CallalorDalvobex=xcx','modelLable','xcx','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>小程序</a>");
                jsonBackSub.Add("小纸条", "<a onclick=\"aldaRaOpenIframes('小纸条','92%;','Hdhadmin.aspx?CallalorDalvobex=msg','modelLable','msg','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>小纸条</a>");
                jsonBackSub.Add("评论管理", "<a onclick=\"aldaRaOpenIframes('评论管理','92%;','Hdhadmin.aspx?CallalorDalvobex=plzx','modelLable','plzx','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>评论管理</a>");
                jsonBackSub.Add("操作日志", "<a onclick=\"aldaRaOpenIframes('操作日志','92%;','Hdhadmin.aspx?CallalorDalvobex=czrz','modelLable','plzx','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>操作日志</a>");
                jsonBackSub.Add("图库素材", "<a onclick=\"aldaRaOpenIframes('图库素材','92%;','Hdhadmin.aspx?CallalorDalvobex=sck','modelLable','sck','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>图库素材</a>");
                jsonBackSub.Add("域名授权", "<a onclick=\"aldaRaOpenIframes('域名授权','92%;','Hdhadmin.aspx?CallalorDalvobex=ymgl','modelLable','ymgl','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>域名授权</a>");
                jsonBackSub.Add("设备管理", "<a onclick=\"aldaRaOpenIframes('设备管理','92%;','Hdhadmin.aspx?CallalorDalvobex=sbgl','modelLable','sbgl','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>设备管理</a>");
                jsonBackSub.Add("TAGS管理", "<a onclick=\"aldaRaOpenIframes('TAGS管理','92%;','Hdhadmin.aspx?CallalorDalvobex=tags','modelLable','tags','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>TAGS管理</a>");
                jsonBackSub.Add("模板分类", "<a onclick=\"aldaRaOpenIframes('模板分类','92%;','Hdhadmin.aspx?CallalorDalvobex=temp&CallalorType=mblb','modelLable','mbfllb','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>模板分类</a>");
                jsonBackSub.Add("电脑模板", "<a onclick=\"aldaRaOpenIframes('电脑模板','92%;','Hdhadmin.aspx?CallalorDalvobex=temp&CallalorYn=1','modelLable','dnmbgl','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>电脑模板</a>");
                jsonBackSub.Add("手机模板", "<a onclick=\"aldaRaOpenIframes('手机模板','92%;','Hdhadmin.aspx?CallalorDalvobex=temp&CallalorYn=0','modelLable','sjmbgl','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>手机模板</a>");
                jsonBackSub.Add("标签帮助", "<a onclick=\"aldaRaOpenIframes('标签帮助','92%;','BeltedorAdmin.aspx?CallalorDalvobex=label','modelLable','label','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>标签帮助</a>");
                jsonBackSub.Add("抽奖活动", "<a onclick=\"aldaRaOpenIframes('抽奖活动','92%;','Hdhadmin.aspx?CallalorDalvobex=cjhd','modelLable','cjhd','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>互动抽奖</a>");
                jsonBackSub.Add("静态生成", "<a onclick=\"aldaRaOpenIframes('静态生成管理','92%;','Hdhadmin.aspx?CallalorDalvobex=scjt','modelLable','scjt','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>静态生成</a>");
                jsonBackSub.Add("插件中心", "<a onclick=\"aldaRaOpenIframes('插件中心','92%;','pluginunit.aspx','modelLable','pluginunit','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>插件中心</a>");
                // The icon page address is built from CallalorSsMl so it follows the site's
                // configured directory.
                jsonBackSub.Add("引用图标", "<a onclick=\"aldaRaOpenIframes('引用图标窗口','92%;','" + Gh.GhCallalorBeltedor.CallalorSsMl + "images/miniico/index.html','modelLable','yytpdz','hdhztl','hdhtckall')\"><i class=\"fa fa-check-square\"></i>引用图标</a>");
            }
            // A menulx of 0, the default, or any value other than 1, 2 or 3 matches no case and
            // returns an empty string.
            switch (menulx) {
                case 3:
                    //只留帮助：无设置中心
                    strValSub += "<div class='admincd'>\n";
                    // listbt only controls whether the heading line is emitted; the item block is
                    // written either way.
                    if (listbt) { strValSub += "<b><i class=\"iconfont icon-folder\"></i>后台功能图标及说明</b>\n"; }
                    strValSub += "<div class='xm' id='xm" + intCoun.ToString() + "'>\n";
                    // This case is a fixed icon legend and reads nothing from jsonBackSub, so it
                    // works with either key set.
                    strValSub += "\r\n" +
"                    <a style='width:200px;'><span class='fa fa-edit' alt='修改文章' title='修改文章'> </span>：文章修改图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-arrow-down' alt='取消固顶设置' title='取消固顶设置'> </span>：取消固顶设置图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-arrow-up' alt='设为固顶文章' title='设为固顶文章'> </span>：设为固顶文章图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-hand-o-down' alt='取消推荐设置' title='取消推荐设置'> </span>：取消推荐设置图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-hand-o-up' alt='设为推荐文章' title='设为推荐文章'> </span>：设为推荐文章图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-arrow-circle-down' alt='取消头条设置' title='取消头条设置'> </span>：取消头条设置图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-arrow-circle-up' alt='设为头条文章' title='设为头条文章'> </span>：设为头条文章图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-envelope-o' alt='参与明细' title='参与明细'> </span>：参与明细图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-check' alt='审核文章' title='审核文章'> </span>：审核文章图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-mail-reply' alt='打回审核文章' title='打回审核文章'> </span>：打回审核文章图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-reply-all' alt='文章退稿' title='文章退稿'> </span>：文章退稿图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-check-circle-o' alt='恢复文章' title='恢复文章'> </span>：恢复文章图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-file-picture-o' alt='多图片管理' title='多图片管理'> </span>：多图片管理图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-film' alt='说明集管理' title='说明集管理'> </span>：说明集管理图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-eye' alt='查看当前内容' title='查看当前内容'> </span>：查看当前内容图标</a>\r\n" +
"                    <a style='width:200px;'><span class='fa fa-photo' alt='查看文章的素材' title='查看文章的素材'> </span>：查看当前文章的素材</a>\r\n" +
"                    ";
                    strValSub += "</div>\n";
                    strValSub += "</div>\n";
                    intCoun++;
                    break;
                case 2:
                    //设置中心,包含帮助
                    strValSub += "<div class='admincd'>\n";
                    if (listbt) { strValSub += "<b><i class=\"iconfont icon-folder\"></i>系统设置中心</b>\n"; }
                    strValSub += "<div class='xm' id='xm" + intCoun.ToString() + "'>\n";
                    // The mobile template link appears only when _boolDonformobilesite is true;
                    // the other four links are always shown in this case.
                    strValSub += "" +
                        jsonBackSub["模板分类"] + jsonBackSub["电脑模板"] + ((Gh._boolDonformobilesite == true) ? jsonBackSub["手机模板"] : "") +
                        jsonBackSub["标签帮助"] + jsonBackSub["引用图标"]  +
                        "";
                    strValSub += "</div>\n";
                    strValSub += "</div>\n";
                    intCoun++;
                    break;
                case 1:
                    //扩展功能
                    strValSub += "<div class='admincd'>\n";
                    if (listbt) { strValSub += "<b><i class=\"iconfont icon-folder\"></i>系统设置中心</b>\n"; }
                    strValSub += "<div class='xm' id='xm" + intCoun.ToString() + "'>\n";
                    // Each optional entry needs its feature flag, its role check through
                    // BeltedorGetAdminRoleIsOk, or both; "TAGS管理", "图库素材", "评论管理" and "操作日志" are
                    // always included.
                    strValSub += "" +
                        ((Gh._boolDonforpublicopen == true && Gh.BeltedorGetAdminRoleIsOk(Gh,"gzptgl")) ? jsonBackSub["公众平台"] : "") +
                        ((Gh._boolDonforhdhkqxcxjr == true && Gh.BeltedorGetAdminRoleIsOk(Gh, "xcxgl")) ? jsonBackSub["小程序"] : "") +
                        ((Gh.BeltedorGetAdminRoleIsOk(Gh, "cjhdgl,cjhdcx")) ? jsonBackSub["抽奖活动"] : "") +
                        jsonBackSub["TAGS管理"] +
                        ((Gh.BeltedorGetAdminRoleIsOk(Gh, "sbsjgl")) ? jsonBackSub["设备管理"] : "") +
                        jsonBackSub["图库素材"] +
                        ((Gh.BeltedorGetAdminRoleIsOk(Gh, "ztxxgl")) ? jsonBackSub["小纸条"] : "") +
                        jsonBackSub["评论管理"] +
                        jsonBackSub["操作日志"] +
                        ((Gh._boolDonforsitehtml == true) ? jsonBackSub["静态生成"] : "") +
                        ((Gh.BeltedorGetAdminRoleIsOk(Gh, "cjxxgl")) ? jsonBackSub["插件中心"] : "") +
                        "";
                    strValSub += "</div>\n";
                    strValSub += "</div>\n";
                    intCoun++;
                    break;
            }
            // Holds the HTML of at most one menu block, or the empty string when no case matched.
            return strValSub;
        }
    }
}
