/*
 * Reads and writes the site's module, column, parameter, member and log tables, and builds some
 * admin HTML fragments. Every query puts the prefix returned by AllVar.SjkQz() in front of the
 * table name and passes text values through BeltedorSqlStr, so quotes inside them stay within the
 * SQL literal. Results come back as strings from AldaRaData.GetFieldValue or as counts from
 * CountCmd. Most lookups turn an empty result into a fixed default such as "n", "0" or "100".
 * Several methods use the session through FunGetSesVal and AldaRaSetSesVal, so one request can
 * reuse a value another method looked up.
 */
using System;
using System.Linq;
using System.Text;
using FennoNor;
using TalraRa;
using AldaRaSub;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;
using System.Data;
using System.Data.SqlClient;

namespace TalraRa
{
    public class BeltedorDataProcess
    {
        /// <summary>
        /// Registers a module code if it is missing. MkString must hold at least one '|', for
        /// example "xw|文章管理"; without one, Split('|')[1] throws IndexOutOfRangeException.
        /// </summary>
        public static void DoCreateMk(string MkString)
        {

            string CallalorDh = MkString.Split('|')[0];
            string CallalorMc = MkString.Split('|')[1];
            // A module counts as present only when a CallalorWzLb row has this code and
            // CallalorDlb=0, so rows with other CallalorDlb values do not stop the insert.
            string DoCmd = "select count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=0 And CallalorDh='" + BeltedorSqlStr(CallalorDh) + "'";
            if (AldaRaData.CountCmd(DoCmd) == 0)
            {
                // New module rows always get CallalorHy='y' and CallalorDlb=0, which are the
                // values DoModiMk and DoGetMk filter on when they find the module again.
                DoCmd = "insert into " + AllVar.SjkQz() + "CallalorWzLb(CallalorMc,CallalorHy,CallalorDlb,CallalorDh) values('" + BeltedorSqlStr(CallalorMc) + "','y',0,'" + BeltedorSqlStr(CallalorDh) + "')";
                AldaRaData.ExecuteCmd(DoCmd);
            }
        }

        #region 根据栏目值,获得当前栏目类型的编号
        /// <summary>
        /// 根据栏目值,获得当前栏目类型的编号
        /// </summary>
        /// <param name="Cjz"></param>
        /// <param name="Cjlx">1、栏目</param>
        /// <returns></returns>
        public static string getNewCallalorCjbh(string Cjz = "0",int Cjlx=1)
        {
            // Column codes are built from 3-character segments: top-level codes have length 3, and
            // each child code is its parent's code plus 3 more characters. The next code is found
            // by taking the largest code at the target length and adding 1.
            string getNewCallalorCjbh = "";
            string cmdSql = "";
            string getCallalorCjbhMax = "";
            switch (Cjlx)
            {
                case (int)BeltedorEnum.BeltedorMainEnum.BeltedorCjgl.Lmgl:
                    // For the column type, a Cjz other than "0" is taken as a CallalorId, and the
                    // parent's code is looked up. If no row matches, Cjz becomes an empty string
                    // and falls into the top-level branch below.
                    if (!Cjz.Equals("0"))
                    {
                        //跟进ID值获取父栏目编号
                        cmdSql = "select CallalorCjbh from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + AldaRaFun.AldaRaGetNum(Cjz).ToString();
                        Cjz = AldaRaData.GetFieldValue(cmdSql, "CallalorCjbh");
                    }
                    break;
            }
            // Any Cjz shorter than 3 characters, such as "0" or an empty lookup result, is treated
            // as "no parent". Example: if the largest 3-character code is "105", the result is
            // "106"; if there is none, the result is "100".
            if (Cjz.Length < 3)
            {
                cmdSql = "select Max(CallalorCjbh) as Cjbh from " + AllVar.SjkQz() + "CallalorZtlm where len(CallalorCjbh)=3";
                getCallalorCjbhMax = AldaRaData.GetFieldValue(cmdSql, "Cjbh");
                if (getCallalorCjbhMax.Trim().Length.Equals(0))
                {
                    getNewCallalorCjbh = "100";
                }
                else
                {
                    getNewCallalorCjbh = (AldaRaFun.AldaRaGetDoubleAll(getCallalorCjbhMax) + 1).ToString();
                }
            }
            else
            {
                // Children of a parent share its prefix and are exactly 3 characters longer.
                // Example: for parent "100" the query looks at 6-character codes that start with
                // "100"; a largest code of "100102" gives "100103", and no children gives
                // "100100".
                cmdSql = "select Max(CallalorCjbh) as Cjbh from " + AllVar.SjkQz() + "CallalorZtlm where len(CallalorCjbh)=" + (Cjz.Length + 3).ToString() + " and left(CallalorCjbh," + Cjz.Length.ToString() + ")='" + BeltedorSqlStr(Cjz) + "'";
                getCallalorCjbhMax = AldaRaData.GetFieldValue(cmdSql, "Cjbh");
                if (getCallalorCjbhMax.Trim().Length == 0)
                {
                    getNewCallalorCjbh = Cjz + "100";
                }
                else
                {
                    getNewCallalorCjbh = (AldaRaFun.AldaRaGetDoubleAll(getCallalorCjbhMax) + 1).ToString();
                }
            }
            return getNewCallalorCjbh;
        }
        #endregion

        #region 获得上级编号
        /// <summary>
        /// 获得上级编号
        /// </summary>
        /// <param name="DqCjz"></param>
        /// <param name="Cjlx"></param>
        /// <returns></returns>
        public static string GetUpCallalorCjbh(string DqCjz = "0", int Cjlx=1)
        {
            // Returns the parent's code by dropping the last 3 characters of the current code, or
            // "0" when the code has no parent.
            string sql = "";
            string getCallalorCjbh = "0";
            switch (Cjlx)
            {
                case (int)BeltedorEnum.BeltedorMainEnum.BeltedorCjgl.Lmgl:
                    // As in getNewCallalorCjbh, a value other than "0" for the column type is a
                    // CallalorId, and it is first replaced by that row's code.
                    if (!DqCjz.Equals("0"))
                    {
                        //跟进ID值获取父栏目编号
                        sql = "select CallalorCjbh from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + AldaRaFun.AldaRaGetNum(DqCjz).ToString();
                        DqCjz = AldaRaData.GetFieldValue(sql, "CallalorCjbh");
                    }
                    break;
            }
            // Only codes longer than 3 characters have a parent. "100102" gives "100", while
            // "100", "0" or an empty lookup result all give "0".
            if (DqCjz.Length > 3)
            {
                getCallalorCjbh=DqCjz.Substring(0,DqCjz.Length-3);
            }
            return getCallalorCjbh;
        }
        #endregion

        /// <summary>
        /// 获得参数表Bl的数据
        /// </summary>
        /// <param name="CallalorBl"></param>
        /// <returns></returns>
        public static string GetCsbData(string CallalorBl)
        {
            // Returns the CallalorZhi value stored under the key CallalorBl. It returns "n" only
            // when no row has that key; otherwise the stored value comes back as it is, which may
            // be any text.
            string getCsbData;
            string cmd = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtcs where CallalorBl='" + BeltedorSqlStr(CallalorBl) + "'";
            if (AldaRaData.CountCmd(cmd) > 0)
            {
                cmd = "select CallalorZhi from " + AllVar.SjkQz() + "CallalorXtcs where CallalorBl='" + BeltedorSqlStr(CallalorBl) + "'";
                getCsbData = AldaRaData.GetFieldValue(cmd, "CallalorZhi");
            }
            else
            {
                getCsbData = "n";
            }
            return getCsbData;
        }

        /// <summary>
        /// 获得会员默认选中状态
        /// </summary>
        /// <returns></returns>
        public static bool GetMemDefChecked()
        {
            // Decides whether the member option starts checked. It is unchecked only when
            // CallalorMrYn is exactly "n".
            bool o_checked = true;
            string sql = "";
            // The CallalorXtsz id for the key AllVar.HdhMemberLbMc is cached in the session under
            // that same key, so the lookup by CallalorDh runs once per session. Later calls here
            // and in GetMemZkxxfbYn read the cached id.
            if (string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.HdhMemberLbMc)))
            {
                sql = "select CallalorId from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh ='" + AllVar.HdhMemberLbMc + "'";
                AldaRaFun.AldaRaSetSesVal(AllVar.HdhMemberLbMc, AldaRaData.GetFieldValue(sql, "CallalorId"));
            }
            // The cached session id is placed directly into the query as a number. This query must
            // therefore run after the block above has filled it.
            sql = "select CallalorMrYn from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + AldaRaFun.FunGetSesVal(AllVar.HdhMemberLbMc);
            if (AldaRaData.GetFieldValue(sql, "CallalorMrYn") == "n")
            {
                o_checked = false;
            }
            return o_checked;
        }

        /// <summary>
        /// 获得会员在线文章是否过审后更新
        /// </summary>
        /// <returns></returns>
        public static bool GetMemZkxxfbYn()
        {
            // Uses the same session-cached id as GetMemDefChecked, but reads CallalorZdYn. It
            // returns false only when the numeric value equals the YesNo.否 member; any other
            // value, including an empty one, gives true.
            bool o_fbYn = true;
            string sql = "";
            if (string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.HdhMemberLbMc)))
            {
                sql = "select CallalorId from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh ='" + AllVar.HdhMemberLbMc + "'";
                AldaRaFun.AldaRaSetSesVal(AllVar.HdhMemberLbMc, AldaRaData.GetFieldValue(sql, "CallalorId"));
            }
            sql = "select CallalorZdYn from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + AldaRaFun.FunGetSesVal(AllVar.HdhMemberLbMc);
            // The stored value is turned into a number by AldaRaGetNum before it is compared with
            // the enum value converted to Int16.
            if (AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sql, "CallalorZdYn")) == Convert.ToInt16(BeltedorEnum.BeltedorMainEnum.YesNo.否))
            {
                o_fbYn = false;
            }
            return o_fbYn;
        }

        /// <summary>
        /// 获得会员类型
        /// </summary>
        /// <param name="MemberName"></param>
        /// <returns></returns>
        public static string GetMemberTypeName(string MemberName)
        {
            // Finds the member's row in CallalorHysj by CallalorYh, then reads the CallalorMc of
            // the CallalorXtsz row whose id is that member's CallalorHylb.
            string getMemberMc = "";
            string sql = "";
            sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=(select CallalorHylb from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + BeltedorSqlStr(MemberName) + "')";
            getMemberMc = AldaRaData.GetFieldValue(sql, "CallalorMc");
            // If the member or their type is not found, or the name is blank, the generic label
            // "会员" is returned, so callers never get an empty string.
            if (getMemberMc.Trim().Length == 0)
            {
                getMemberMc = "会员";
            }
            return getMemberMc;
        }

        /// <summary>
        /// 获得公众号不识别的回复信息
        /// </summary>
        /// <returns></returns>
        public static string GetOutWords()
        {
            // Returns the CallalorMgc text from the CallalorBeltedor row flagged
            // CallalorWxUser='y'. There is no default here, so callers get whatever GetFieldValue
            // returns when no row matches.
            string getOutWords = "";
            string sql = "select CallalorMgc from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='y'";
            getOutWords = AldaRaData.GetFieldValue(sql, "CallalorMgc");
            return getOutWords;
        }

        /// <summary>
        /// Boolean form of a CallalorXtcs parameter lookup. The result is true only when the stored
        /// value is exactly "y". A missing row, "Y", "yes" or any other value gives false.
        /// </summary>
        public static bool GetCsBoolYn(string CallalorBl)
        {
            string getCsbData;
            string cmd = "select CallalorZhi from " + AllVar.SjkQz() + "CallalorXtcs where CallalorBl='" + BeltedorSqlStr(CallalorBl) + "'";
            getCsbData = AldaRaData.GetFieldValue(cmd, "CallalorZhi");
            if (getCsbData != "y")
            {
                getCsbData = "n";
            }
            if(getCsbData=="y")
            {
                return  true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the CallalorMs of the CallalorWzlm row whose id is CallalorBl after numeric
        /// conversion. If the result is blank it returns "n", the same fallback GetCsbData uses.
        /// </summary>
        public static string GetMklx(string CallalorBl)
        {
            string getMklx;
            string cmd = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorBl).ToString();
            getMklx = AldaRaData.GetFieldValue(cmd, "CallalorMs");
            if (getMklx.Trim().Length == 0)
            {
                getMklx = "n";
            }
            return getMklx;
        }

        /// <summary>
        /// Calls HdhGetSub.DoDirExists with the raw argument before the lookup. The argument is
        /// then converted to a number to find the CallalorWzlm row, and that row's CallalorMc is
        /// returned.
        /// </summary>
        public static string GetDirData(string CallalorDalvobex)
        {
            HdhGetSub.DoDirExists(CallalorDalvobex);
            string cmd = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorDalvobex).ToString();
            string getMklx = AldaRaData.GetFieldValue(cmd, "CallalorMc");
            return getMklx;
        }

        /// <summary>
        /// 根据关键词获取参数表
        /// </summary>
        /// <param name="CallalorDhm"></param>
        /// <returns></returns>
        public static string GetCallalorSetId(string CallalorDhm)
        {
            // Returns the CallalorXtsz id stored under the given CallalorDh key. Unlike
            // GetMemDefChecked, it does not cache the value in the session.
            string cmd = "select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + BeltedorSqlStr(CallalorDhm) + "'";
            string getCallalorId = AldaRaData.GetFieldValue(cmd, "CallalorId");
            return getCallalorId;
        }
        /// <summary>
        /// 获取HdhCMS状态
        /// </summary>
        /// <param name="Gh"></param>
        public static void GetXtzt(GetBeltedor Gh)
        {
            // When _boolDonforjzfwwzxt is set on Gh, AldaRaOver is called with an empty string;
            // otherwise nothing happens.
            if (Gh._boolDonforjzfwwzxt)
            {
                AldaRaFun.AldaRaOver("");
            }
        }
        /// <summary>
        /// 修改添加栏目内容
        /// </summary>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <param name="MkString">xw|文章管理</param>
        /// <param name="MkType"></param>
        /// <returns></returns>
        public static string DoModiMk(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, string MkString, string MkType = "html", string MkVar = "", string MkVal = "", string MkRem = "")
        {
            // Serves both halves of the edit cycle for one module's content. When the request's
            // CallalorCzMs is "addok", the posted form is saved. In every other case, the edit
            // form is rendered with CallalorCzMs preset to "addok", so submitting it comes back
            // into the save branch.
            string BeltedorHtml = "";
            string Donforwebadminurl = "";
            //专用变量
            string CallalorId;
            string CallalorLb;
            string CallalorDir;
            string CallalorMc;
            string CallalorCzMs;
            string CallalorGjc;
            string CallalorZy;
            string CallalorSj;
            string CallalorLr;
            string CallalorKmsm;
            string sql;
            string temp;
            DataTable dr;
            //全局变量 
            BeltedorAllCw Cw = new BeltedorAllCw();
            #region 初始化变量
            // CallalorDir is set to "0" and is not changed again in this method, so each
            // CallalorWzLr read and write here targets the row with CallalorDlb=0 for this module.
            CallalorDir = "0";
            #endregion
            string strModulesName;
            string StrModulesNameZh;
            // MkString must contain a '|'. The first part is the module code, and the second part
            // is the display name used when no stored name exists.
            strModulesName = MkString.Split('|')[0];
            StrModulesNameZh = MkString.Split('|')[1];
            sql = "Select CallalorId From " + AllVar.SjkQz() + "CallalorWzLb where CallalorHy='y' And CallalorDh='" + BeltedorSqlStr(strModulesName) + "' And CallalorDlb=0";
            // CallalorLb holds the module's CallalorWzLb id as a string. It is placed unquoted
            // into later queries, so those queries rely on it being numeric.
            CallalorLb = AldaRaData.GetFieldValue(sql, "CallalorId");
            CallalorCzMs = AldaRaFun.AldaRaRequest("CallalorCzMs");
            switch (CallalorCzMs)
            {
                case "addok":
                    // The demo check on Gh runs before any posted value is read or stored.
                    BeltedorModel.BeltedorAdminMain.AdminIsDemo(Gh, "");
                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");                    
                    // Title, keywords and summary pass through AldaRaRequestSubStr with limits of
                    // 50, 50 and 150. The content and time fields are read whole with
                    // AldaRaRequest.
                    CallalorMc = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 50);
                    CallalorGjc = AldaRaFun.AldaRaRequestSubStr("CallalorGjc", 50);
                    CallalorZy = AldaRaFun.AldaRaRequestSubStr("CallalorZy", 150);
                    CallalorSj = AldaRaFun.AldaRaRequest("CallalorSj");
                    CallalorLr = AldaRaFun.AldaRaRequest("CallalorLr");
                    // Paths inside the content that contain "net/../../" are shortened to "../"
                    // before the content is stored.
                    CallalorLr = CallalorLr.Replace("net/../../", "../");
                    if (CallalorDir == "0")
                    {
                        CallalorKmsm = CallalorMc;
                    }
                    else
                    {
                        sql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorDir;
                        CallalorKmsm = AldaRaData.GetFieldValue(sql, "CallalorMs");
                    }
                    sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorLb + " and CallalorDlb=" + CallalorDir;
                    // Works as an upsert keyed on the pair (CallalorLb, CallalorDlb). An existing
                    // row has its text fields updated, and CallalorYn keeps its current value. A
                    // new row is inserted with CallalorYn='y'.
                    if (AldaRaData.CountCmd(sql) > 0)
                    {
                        sql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorMc='" + BeltedorSqlStr(CallalorMc) + "',CallalorGjc='" + BeltedorSqlStr(CallalorGjc) + "',CallalorZy='" + BeltedorSqlStr(CallalorZy) + "',CallalorLr='" + BeltedorSqlStr(CallalorLr) + "',CallalorSj='" + BeltedorSqlStr(CallalorSj) + "' where CallalorLb=" + CallalorLb + " and CallalorDlb=" + CallalorDir;
                    }
                    else
                    {
                        sql = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn) values(";
                        sql += CallalorLb + ",";
                        sql += CallalorDir + ",'";
                        sql += BeltedorSqlStr(CallalorMc) + "','";
                        sql += BeltedorSqlStr(CallalorGjc) + "','";
                        sql += BeltedorSqlStr(CallalorZy) + "','";
                        sql += BeltedorSqlStr(CallalorLr) + "','";
                        sql += BeltedorSqlStr(CallalorSj) + "','";
                        sql += "y')";
                    }
                    AldaRaData.ExecuteCmd(sql);
                    // After the content is saved, pending CallalorSctp rows for AllVar.WxUser are
                    // copied into CallalorScLr. They are then deleted, so each pending row is
                    // copied only once.
                    sql = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                    if (AldaRaData.CountCmd(sql) > 0)
                    {
                        sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        using (dr = AldaRaData.GetDataTable(sql))
                        {
                            foreach (DataRow drow in dr.Rows)
                            {
                                temp = drow["CallalorWj"].ToString();
                                // Each copied row takes the module id, CallalorKmsm, the trimmed
                                // title cut to 28 characters, the file value, and the posted
                                // CallalorId as a number. For example, a 40-character title is
                                // stored as its first 28 characters.
                                sql = "insert into " + AllVar.SjkQz() + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values(" + CallalorLb + ",'" + BeltedorSqlStr(CallalorKmsm) + "','" + BeltedorSqlStr(CallalorMc.Trim().Length > 28 ? CallalorMc.Trim().Substring(0, 28) : CallalorMc.Trim()) + "','" + BeltedorSqlStr(temp) + "'," + AldaRaFun.AldaRaGetNum(CallalorId).ToString() + ")";
                                AldaRaData.ExecuteCmd(sql);
                            }
                            dr.Dispose();
                        }
                        sql = "delete from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        AldaRaData.ExecuteCmd(sql);
                    }
                    // The return address keeps the request's CallalorType. When MkVar is given,
                    // "&MkVar=MkVal" is added, so the caller's extra parameter survives the round
                    // trip.
                    Donforwebadminurl = Hegr.AdminHref + "&CallalorType=" + AldaRaFun.AldaRaRequest("CallalorType");
                    if (MkVar.Trim().Length > 0)
                    {
                        Donforwebadminurl = Donforwebadminurl + "&" + MkVar + "=" + MkVal;
                    }
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, Donforwebadminurl);

                    break;
                default:
                    // CallalorLb is "0" only when the module lookup returned "0". Any other value
                    // must still exist in CallalorWzLb, or FunHistoryBack is called with
                    // Cw.Error_Jlbcz.
                    if (!CallalorLb.Equals("0"))
                    {
                        sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorLb;
                        if (AldaRaData.CountCmd(sql).Equals(0))
                        {
                            AldaRaFun.FunHistoryBack(Cw.Error_Jlbcz);
                        }
                    }
                    sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorLb + " And CallalorDlb=" + CallalorDir;
                    // With no stored content, the form starts empty: CallalorId "0", the current
                    // time, and a name taken from CallalorWzlm or CallalorWzLb depending on
                    // whether a module id was found.
                    if (AldaRaData.CountCmd(sql).Equals(0))
                    {//添加
                        CallalorId = "0";
                        if (CallalorLb.Equals("0"))
                        {
                            sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorDir;
                            CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorMc");
                        }
                        else
                        {
                            sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorLb;
                            CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorMc");
                        }
                        CallalorGjc = "";
                        CallalorZy = "";
                        CallalorLr = "";
                        CallalorSj = System.DateTime.Now.ToString();
                    }
                    else
                    {
                        // The stored row is read by column position, so the order of the select
                        // list must match the indexes 0 to 5 below.
                        sql = "select CallalorId,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorLb + " And CallalorDlb=" + CallalorDir;
                        using (dr = AldaRaData.GetDataTable(sql))
                        {
                            CallalorId = dr.Rows[0][0].ToString();
                            CallalorMc = dr.Rows[0][1].ToString();
                            CallalorGjc = dr.Rows[0][2].ToString();
                            CallalorZy = dr.Rows[0][3].ToString();
                            CallalorLr = dr.Rows[0][4].ToString();
                            CallalorSj = dr.Rows[0][5].ToString();
                            dr.Dispose();
                        }
                    }
                    // If no name was stored or found, the display name from the second part of
                    // MkString is used.
                    if (CallalorMc == "")
                    {
                        CallalorMc = StrModulesNameZh;
                    }
                    BeltedorHtml += "<table class=\"lb\" width=\"98%\" cellspacing=\"0\">\n";
                    BeltedorHtml += "<form action=\"?action=ok\" method=\"post\" onsubmit='addlr()'>\n";
                    // The CallalorDh of the module is shown as the tag "[module:code]". This is
                    // the code DoGetMk takes as the first part of its own argument.
                    sql = "select CallalorDh from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + CallalorLb;
                    BeltedorHtml += "<tr><td width=\"10\"></td><td width=\"100\" ><b>当前管理模块：</b></td><td align=\"left\">" + CallalorMc + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<b>调用标签：</b>[module:" + AldaRaData.GetFieldValue(sql, "CallalorDh") + "]</td><td width=\"10\"></td></tr>\n";
                    BeltedorHtml += HdhStruct.BtnSubHide("CallalorMc", CallalorMc);
                    BeltedorHtml += HdhStruct.BtnSubHide("CallalorGjc", CallalorGjc);
                    BeltedorHtml += HdhStruct.BtnSubHide("CallalorZy", CallalorZy);
                    // The hidden CallalorSj field always gets the current time, not the stored
                    // CallalorSj, so saving the form updates the time.
                    BeltedorHtml += HdhStruct.BtnSubHide("CallalorSj", System.DateTime.Now.ToString());
                    BeltedorHtml += "<tr><td width=\"10\"></td><td colspan=\"2\" align=left>\n";
                    // MkType "html" loads the rich-text editor scripts and puts the content inside
                    // the editor's script element. Any other MkType renders a plain textarea named
                    // CallalorLr.
                    switch (MkType)
                    {
                        case "html":
                            BeltedorHtml += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.config.js\"></script>\n";
                            BeltedorHtml += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.all.min.js\"> </script>\n";
                            BeltedorHtml += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"lang/zh-cn/zh-cn.js\"></script>\n";
                            BeltedorHtml += "<script id=\"editor\" type=\"text/plain\" style=\"width:100%;height:500px;\">" + CallalorLr + "</script>\n";
                            BeltedorHtml += "<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n";
                            BeltedorHtml += "<script type=\"text/javascript\">\n";
                            BeltedorHtml += " var ue = UE.getEditor('editor');";
                            // addlr copies the editor content into the hidden CallalorLr input,
                            // because that is the field the save branch reads. The form's onsubmit
                            // calls addlr() without returning its result, so the submit still goes
                            // ahead.
                            BeltedorHtml += " function addlr() {";
                            BeltedorHtml += "document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();";
                            BeltedorHtml += "  return false;";
                            BeltedorHtml += " }";
                            BeltedorHtml += "</script>\n";
                            break;
                        default:
                            BeltedorHtml += "<textarea name='CallalorLr' style='width:100%;height:100px;'>" + CallalorLr + "</textarea>";
                            break;
                    }
                    BeltedorHtml += "</td><td width=\"10\"></td></tr>\n";
                    BeltedorHtml += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                    BeltedorHtml += HdhStruct.BtnSubList("tj", BeltedorAllAn.An_Tj, "submit", "anonered", "");
                    // These hidden fields carry the column, CallalorDalvobex, mode, caller
                    // parameter, type and row id back on submit. CallalorCzMs set to "addok" is
                    // what selects the save branch.
                    BeltedorHtml += HdhStruct.BtnSubHide("CallalorAllCs", CallalorDir);
                    BeltedorHtml += HdhStruct.BtnSubHide("CallalorDalvobex", AldaRaFun.AldaRaRequest("CallalorDalvobex"));
                    BeltedorHtml += HdhStruct.BtnSubHide("CallalorCzMs", "addok");
                    BeltedorHtml += HdhStruct.BtnSubHide(MkVar, MkVal);
                    BeltedorHtml += HdhStruct.BtnSubHide("CallalorType", AldaRaFun.AldaRaRequest("CallalorType"));
                    BeltedorHtml += HdhStruct.BtnSubHide("CallalorId", CallalorId);
                    BeltedorHtml += "</td><td width=\"10\"></td></tr>\n";
                    BeltedorHtml += "</form>\n";
                    // A non-empty MkRem is shown in red in an extra row below the form but inside
                    // the table.
                    if (MkRem.Trim().Length > 0)
                    {
                        BeltedorHtml += "<tr class='bjsls'><td width=\"10\"></td><td colspan=\"2\" align=left>\n";
                        BeltedorHtml = BeltedorHtml + "<div style='color:#f00;text-align:left;'>" + MkRem + "</div>";
                        BeltedorHtml += "</td><td width=\"10\"></td></tr>\n";
                    }
                    BeltedorHtml += "</table>\n";
                    break;
            }
            return BeltedorHtml;
        }

        /// <summary>
        /// Returns the stored CallalorLr content for the module whose code is the first part of
        /// MkString. Only modules with CallalorHy='y' count, and any CallalorWzLr row under them
        /// can supply the value.
        /// </summary>
        public static string DoGetMk(string MkString)
        {
            string CallalorLr;
            string CallalorDh;
            CallalorDh = MkString.Split('|')[0];
            string sql = "Select CallalorLr From " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb in (Select CallalorId From " + AllVar.SjkQz() + "CallalorWzLb where CallalorHy='y' And CallalorDh='" + BeltedorSqlStr(CallalorDh) + "')";
            CallalorLr = AldaRaData.GetFieldValue(sql, "CallalorLr");
            return CallalorLr;
        }
        /// <summary>
        /// 获取用户
        /// </summary>
        /// <param name="CallalorUid">用户ID/用户名</param>
        /// <param name="searchFieldName">根据字段查询数据,如果使用默认数据值,默认取DonforId判断</param>
        /// <param name="getFieldName">获取数据的的字段</param>
        public static string DoGetUser(string CallalorUid, string searchFieldName = "CallalorId", string getFieldName = "CallalorYh")
        {
            // searchFieldName and getFieldName are placed into the SQL as column names, while
            // CallalorUid is quoted as a value. With the defaults, DoGetUser("5") returns the
            // CallalorYh of the CallalorHysj row whose CallalorId is '5'. A blank result becomes
            // "0".
            string CallalorYh;
            string sql = "select " + getFieldName + " From " + AllVar.SjkQz() + "CallalorHysj Where " + searchFieldName + "='" + BeltedorSqlStr(CallalorUid) + "'";
            CallalorYh = AldaRaData.GetFieldValue(sql, getFieldName);
            if (CallalorYh.Trim().Length.Equals(0))
            {
                CallalorYh = "0";
            }
            return CallalorYh;

        }

        #region 会员状态数据获取
        /// <summary>
        /// 会员状态数据获取
        /// </summary>
        /// <param name="Beltedor"></param>
        public static void BeltedorSetMem(string Beltedor)
        {
            // Loads five values for the member name and stores them in the session under the
            // BeltedorAllHy keys. An empty name or a missing row stores empty strings, which
            // overwrites any earlier values.
            string HyXm = "";
            string HyJf = "";
            string HyJe = "";
            string HyQdSj = "";
            string HyKh = "";
            string sql = "";
            if (!string.IsNullOrEmpty(Beltedor))
            {
                sql = "select CallalorXm,CallalorZhjf,CallalorZhje,CallalorQdsj,";
                // CallalorHysj and CallalorKhsj rows are both matched on the member name and
                // AllVar.WxUser. CallalorKh comes from a subquery, so it is null when no
                // CallalorKhsj row exists. The five columns are read back by index in this order.
                sql += "(select CallalorKh from " + AllVar.SjkQz() + "CallalorKhsj where CallalorYh='" + BeltedorSqlStr(Beltedor) + "' And CallalorWxUser='" + AllVar.WxUser + "') as CallalorKh from " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + BeltedorSqlStr(Beltedor) + "' And CallalorWxUser='" + AllVar.WxUser + "'";
                using (DataTable drIn = AldaRaData.GetDataTable(sql))
                {
                    if (drIn.Rows.Count > 0)
                    {
                        HyXm = drIn.Rows[0][0].ToString();
                        HyJf = drIn.Rows[0][1].ToString();
                        HyJe = drIn.Rows[0][2].ToString();
                        HyQdSj = drIn.Rows[0][3].ToString();
                        HyKh = drIn.Rows[0][4].ToString();
                    }
                }
            }
            AldaRaFun.AldaRaSetSesVal(BeltedorAllHy.HyXm, HyXm);
            AldaRaFun.AldaRaSetSesVal(BeltedorAllHy.HyJf, HyJf);
            AldaRaFun.AldaRaSetSesVal(BeltedorAllHy.HyJe, HyJe);
            AldaRaFun.AldaRaSetSesVal(BeltedorAllHy.HyKh, HyKh);
            AldaRaFun.AldaRaSetSesVal(BeltedorAllHy.QdSj, HyQdSj);
        }
        #endregion

        /// <summary>
        /// Builds the search bar for an admin list. Each request value is converted by AldaRaGetNum
        /// first, so anything that is not a number becomes a number before it goes into the links.
        /// </summary>
        public static string BeltedorHtSearch(string BeltedorKey, string CallalorAllCs, string ListType = "0")
        {
            string temp = "0";
            BeltedorAllXm Xm = new BeltedorAllXm();
            string CallalorLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLb")).ToString();
            string BeltedorPxzd = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("BeltedorPxzd")).ToString();
            string BeltedorPxfs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("BeltedorPxfs")).ToString();
            string BeltedorXslx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("BeltedorXslx")).ToString();
            string CallalorSsfl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSsfl")).ToString();
            // backHref is the base for every dropdown's onchange link. It always has
            // CallalorAllCs, and it has CallalorLb only when that value is not "0".
            string backHref = "?CallalorAllCs=" + CallalorAllCs;
            StringBuilder sb = new StringBuilder();
            if (!CallalorLb.Equals("0"))
            {
                backHref += "&CallalorLb=" + CallalorLb;
            }
            sb.Append("<form action=\"?action=ok\" method=\"post\">");
            sb.Append("<table border=\"0\" class=\"zhssk\">");
            sb.Append("<tr>");
            // ListType "4" only adds a hidden CallalorDalvobex "ztgl". "3" adds a status filter.
            // "1" and "2" add no controls. Any other value adds the sort field, sort order and
            // status dropdowns.
            switch (ListType)
            {
                case "4":
                    sb.Append(HdhStruct.BtnSubHide("CallalorDalvobex", "ztgl"));
                    break;
                case "3":
                    sb.Append("<td width='10'></td><td><select Size='1' name='' onchange=\"BeltedorToHref('" + backHref + "&CallalorDalvobex=tags&CallalorSsfl=" + CallalorSsfl + "&BeltedorXslx='+this.value)\">");
                    // The "所有" option has value 0 and is selected when BeltedorXslx is 0. The
                    // other options come from the AuditClose enum values and names.
                    sb.Append("<option value='0'" + (System.Convert.ToInt16(BeltedorXslx) == 0 ? " selected " : "") + ">所有</option>");
                    foreach (int tm in Enum.GetValues(typeof(BeltedorEnum.BeltedorMainEnum.AuditClose)))
                    {
                        sb.Append("<option value='" + tm.ToString() + "'" + (System.Convert.ToInt16(BeltedorXslx) == tm ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorEnum.BeltedorMainEnum.AuditClose), tm) + "</option>");
                    }
                    sb.Append("</select>");
                    sb.Append(HdhStruct.BtnSubHide("CallalorDalvobex", "tags"));
                    break;
                case "2":
                    break;
                case "1":
                    break;
                default:
                    // Each sort dropdown's link repeats the other two current choices, so changing
                    // one keeps the others. The new value is appended last from this.value.
                    sb.Append("<td><select name='BeltedorPxzd' size='1' onchange=\"BeltedorToHref('" + backHref + "&BeltedorXslx=" + BeltedorXslx + "&BeltedorPxfs=" + BeltedorPxfs + "&BeltedorPxzd='+this.value)\">");
                    foreach (int g in Enum.GetValues(typeof(BeltedorEnum.BeltedorMainEnum.BeltedorNewPxzd)))
                    {
                        if (BeltedorPxzd.Equals(g.ToString()))
                        {
                            sb.Append("<option value='" + g.ToString() + "' selected>" + Enum.GetName(typeof(BeltedorEnum.BeltedorMainEnum.BeltedorNewPxzd), g) + "</option>");
                        }
                        else
                        {
                            sb.Append("<option value='" + g.ToString() + "' >" + Enum.GetName(typeof(BeltedorEnum.BeltedorMainEnum.BeltedorNewPxzd), g) + "</option>");
                        }
                    }
                    sb.Append("</select></td>");
                    sb.Append("<td><select name='BeltedorPxfs' size='1' onchange=\"BeltedorToHref('" + backHref + "&BeltedorXslx=" + BeltedorXslx + "&BeltedorPxzd=" + BeltedorPxzd + "&BeltedorPxfs='+this.value)\">");
                    foreach (int g in Enum.GetValues(typeof(BeltedorEnum.BeltedorMainEnum.BeltedorNewPxfs)))
                    {
                        if (BeltedorPxfs.Equals("1"))
                        {
                            sb.Append("<option value='" + g.ToString() + "' selected>" + Enum.GetName(typeof(BeltedorEnum.BeltedorMainEnum.BeltedorNewPxfs), g) + "</option>");
                        }
                        else
                        {
                            sb.Append("<option value='" + g.ToString() + "' >" + Enum.GetName(typeof(BeltedorEnum.BeltedorMainEnum.BeltedorNewPxfs), g) + "</option>");
                        }
                    }
                    sb.Append("</select></td>");
                    sb.Append("<td><select Size='1' name='Hdhlx' onchange=\"BeltedorToHref('" + backHref + "&BeltedorPxzd=" + BeltedorPxzd + "&BeltedorPxfs=" + BeltedorPxfs + "&BeltedorXslx='+this.value)\">");
                    foreach (int g in Enum.GetValues(typeof(BeltedorEnum.BeltedorMainEnum.BeltedorNrtjzt)))
                    {
                        if (System.Convert.ToInt16(BeltedorXslx) == g)
                        {
                            sb.Append("<option value='" + g.ToString() + "' selected>" + Enum.GetName(typeof(BeltedorEnum.BeltedorMainEnum.BeltedorNrtjzt), g) + "</option>");
                        }
                        else
                        {
                            sb.Append("<option value='" + g.ToString() + "'>" + Enum.GetName(typeof(BeltedorEnum.BeltedorMainEnum.BeltedorNrtjzt), g) + "</option>");
                        }
                    }
                    sb.Append("</select>");
                    break;
            }
            sb.Append("</td>");
            // The keyword box, the search button and a clear button follow. The clear button
            // empties BeltedorKey and submits, which searches with no keyword.
            sb.Append("<td style='width:170px;'><b class=\"xanred\">" + Xm.Gjc + "：</b>");
            sb.Append(HdhStruct.BtnSubList("BeltedorKey", BeltedorKey, "text", "xanred\" id='BeltedorKey' style=\"width:50px;", ""));
            sb.Append("</td><td>");
            sb.Append(HdhStruct.BtnSubList("", Xm.WoSou, "submit", "xanred", ""));
            sb.Append(HdhStruct.BtnSubList("", "清除\" onclick=\" document.getElementById('BeltedorKey').value='';this.form.submit() ", "button", "xanred", ""));
            // A numeric CallalorAllCs is passed back as CallalorAllCs. Any other value is passed
            // as CallalorDalvobex, and the value "temp" also passes CallalorYn and the raw
            // CallalorLb.
            if (AldaRaFun.AldaRaIsNum(CallalorAllCs))
            {
                sb.Append(HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs));
            }
            else
            {
                sb.Append(HdhStruct.BtnSubHide("CallalorDalvobex", CallalorAllCs));
                switch (CallalorAllCs)
                {
                    case "temp":
                        // CallalorYn becomes "1" for any request value except exactly "0",
                        // including a missing one, so the "temp" list filter defaults to 1.
                        if (!AldaRaFun.AldaRaRequest("CallalorYn").Equals("0"))
                        {
                            temp = "1";

                        }
                        sb.Append(HdhStruct.BtnSubHide("CallalorYn", temp));
                        sb.Append(HdhStruct.BtnSubHide("CallalorLb", AldaRaFun.AldaRaRequest("CallalorLb")));
                        break;
                }
            }
            sb.Append("</td></tr>");
            sb.Append("</table>");
            sb.Append("</form>");
            return sb.ToString();
        }

        #region 处理文章关键词自动添加链接/用于文章
        /// <summary>
        /// 处理文章关键词自动添加链接
        /// </summary>
        /// <param name="BeltedorLr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public static string DoConentAddLink(string BeltedorLr, GetBeltedor Gh)
        {
            // Turns enabled tags (CallalorSslx=2, CallalorKqzt=1) into links inside the content.
            // Each tag name found in the text is replaced with the tag's template, after the link
            // target is filled into that template.
            string sql = "select CallalorZxdz,CallalorGjcmc,CallalorThsj from " + AllVar.SjkQz() + "CallalorTagsLr where CallalorSslx=" + 2.ToString() + " and CallalorKqzt=1 ";
            using (DataTable dr = AldaRaData.GetDataTable(sql))
            {
                if (dr.Rows.Count > 0)
                {
                    foreach (DataRow drow in dr.Rows)
                    {
                        string CallalorZxdz = AldaRaFun.AldaRaObjectToString(drow["CallalorZxdz"]);
                        string CallalorGjcmc = AldaRaFun.AldaRaObjectToString(drow["CallalorGjcmc"]);
                        string CallalorThsj = AldaRaFun.AldaRaObjectToString(drow["CallalorThsj"]);
                        // The link target is built from CallalorZxdz by putting the tag name into
                        // both placeholders and then passing it through AldaRaGetSub.SetUrlValue.
                        // The result takes the place of [hdhcmstagshref] in the template.
                        CallalorZxdz = CallalorZxdz.Replace("[hdhcmstagsname]", CallalorGjcmc).Replace("[hdhcmsthistags]", CallalorGjcmc);
                        CallalorZxdz = AldaRaGetSub.SetUrlValue(CallalorZxdz, Gh);
                        CallalorThsj = CallalorThsj.Replace("[hdhcmstagshref]", CallalorZxdz);
                        // Tag names are only replaced when the text does not already contain the
                        // finished template. Running the method again on output from an earlier
                        // run therefore does not wrap the same name twice.
                        if (!BeltedorLr.Contains(CallalorThsj))
                        {
                            // This replaces every occurrence of the tag name, not only the first.
                            // If two tags overlap, the one that comes later in the query result
                            // acts on text the earlier one already changed.
                            BeltedorLr = BeltedorLr.Replace(CallalorGjcmc, CallalorThsj);
                        }
                        BeltedorLr = BeltedorLr.Replace("[hdhcmsthistags]", CallalorGjcmc).Replace("[hdhcmstagsname]", CallalorGjcmc);
                    }
                }
                else
                {
                    // With no enabled tags, the three placeholders are removed, so they never show
                    // in the output.
                    BeltedorLr = BeltedorLr.Replace("[hdhcmstagsname]", "").Replace("[hdhcmstagshref]", "").Replace("[hdhcmsthistags]", "");
                }
            }
            return BeltedorLr;
        }
        #endregion

        #region 系统行为记录
        /// <summary>
        /// The form every caller uses: the request context first. The log entry is written as the
        /// overload below writes it.
        /// </summary>
        public static void BeltedorWriteLog(GetBeltedor Gh, string CallalorLx, string CallalorBz, string CallalorYh = "", string CallalorLm = "0")
        {
            // Gh is not passed on. The overload below creates its own GetBeltedor.
            BeltedorWriteLog(CallalorLx, CallalorBz, CallalorYh, CallalorLm);
        }
        /// <summary>
        /// 系统行为记录
        /// </summary>
        /// <param name="CallalorLx">动作</param>
        /// <param name="CallalorBz">备注</param>
        /// <param name="CallalorYh">操作人</param>
        /// <param name="CallalorLm">栏目编号</param>
        public static void BeltedorWriteLog(string CallalorLx, string CallalorBz, string CallalorYh = "", string CallalorLm = "0")
        {
            // A fresh GetBeltedor with CallalorPcMb set to "y" is used only to read Glcy.Admin_Qx.
            // Nothing is logged unless that value is above 0.
            GetBeltedor Gh = new GetBeltedor();
            Gh.SetValue("CallalorPcMb", "y");
            if (Gh.GhCallalorBeltedor.Glcy.Admin_Qx > 0)
            {
                if (CallalorYh.Trim().Length == 0)
                {
                    // A blank operator name falls back to the admin name stored in the session
                    // under AllVar.SesAdmin.
                    CallalorYh = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
                }
                string sql = string.Empty;
                // Notes longer than 200 characters are trimmed and cut to 200. CallalorLm is
                // forced to a number. CallalorLx becomes "0" when its numeric value is 0.
                if (CallalorBz.Trim().Length > 200)
                {
                    CallalorBz = CallalorBz.Trim().Substring(0, 200);
                }
                CallalorLm = AldaRaFun.AldaRaGetNum(CallalorLm).ToString();
                if (AldaRaFun.AldaRaGetNum(CallalorLx) == 0)
                {
                    CallalorLx = "0";
                }
                string IP = AldaRaFun.AldaRaGetIp();

                if (CallalorYh.Length > 0)
                {
                    sql = "select count(*) from " + AllVar.SjkQz() + "CallalorXtrz where CallalorYh='" + BeltedorSqlStr(CallalorYh) + "'";
                    // Each operator keeps a capped log. Once the count is above 300, the oldest
                    // row by CallalorSj is overwritten with the new entry and a new CallalorSj.
                    // For example, a user with 301 rows still has 301 after this call.
                    if (AldaRaData.CountCmd(sql) > 300)
                    {
                        sql = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorXtrz where CallalorYh='" + BeltedorSqlStr(CallalorYh) + "' order by CallalorSj asc";
                        string upid = AldaRaData.GetFieldValue(sql, "CallalorId");
                        sql = "update " + AllVar.SjkQz() + "CallalorXtrz set CallalorYh='" + BeltedorSqlStr(CallalorYh) + "',CallalorLx=" + CallalorLx + ",CallalorLm=" + CallalorLm + ",CallalorBz='" + BeltedorSqlStr(CallalorBz) + "',CallalorIp='" + BeltedorSqlStr(IP) + "',CallalorSj='" + System.DateTime.Now.ToString() + "'  where CallalorId=" + upid;
                    }
                    else
                    {
                        sql = "insert into " + AllVar.SjkQz() + "CallalorXtrz(CallalorYh,CallalorLx,CallalorLm,CallalorBz,CallalorIp) values('" + BeltedorSqlStr(CallalorYh) + "'," + CallalorLx + "," + CallalorLm + ",'" + BeltedorSqlStr(CallalorBz) + "','" + BeltedorSqlStr(IP) + "')";
                    }
                    // A named entry, whether an update or an insert, is written only when the
                    // trimmed name is shorter than 15 characters. Longer names produce no log row.
                    if (CallalorYh.Trim().Length < 15)
                    {
                        AldaRaData.ExecuteCmd(sql);
                    }
                }
                else
                {
                    // Entries without an operator name are always inserted, so the 300-row cap
                    // does not apply to them.
                    sql = "insert into " + AllVar.SjkQz() + "CallalorXtrz(CallalorYh,CallalorLx,CallalorLm,CallalorBz,CallalorIp) values('" + BeltedorSqlStr(CallalorYh) + "'," + CallalorLx + "," + CallalorLm + ",'" + BeltedorSqlStr(CallalorBz) + "','" + BeltedorSqlStr(IP) + "')";
                    AldaRaData.ExecuteCmd(sql);
                }
            }
        }
        #endregion

        #region 检查文章是不是只有本人审核
        /// <summary>
        /// 检查文章是不是只有本人审核
        /// </summary>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public static bool BeltedorArticIsOk(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Returns false only when the request has Did above 0, Dzt 0 and Dzl 0, and no
            // CallalorWzLr row has that id with CallalorYn='y'. All other requests return true
            // without a query.
            string sql = "";
            bool re = true;
            if (Hegr.Did > 0 && Hegr.Dzt.Equals(0) && Hegr.Dzl.Equals(0))
            {
                // The column inside Count() comes from Gh.BeltedorGetPcSjDir, while the id comes
                // from Hegr.Did as an integer.
                sql = "select Count(" + Gh.BeltedorGetPcSjDir + ") from " + AllVar.SjkQz() + "CallalorWzLr where  CallalorId=" + Hegr.Did.ToString() + " and CallalorYn='y'";
                if (AldaRaData.CountCmd(sql).Equals(0))
                {
                    re = false;
                }
            }
            return re;
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string BeltedorSqlStr(string value)
        {
            // Maps null to an empty string and doubles each single quote, so "it's" becomes
            // "it''s". Every caller wraps the result in single quotes itself.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
