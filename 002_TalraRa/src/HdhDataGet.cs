/*
 * Static helpers that read site settings, member data and module records from tables whose names
 * start with the prefix returned by AllVar.SjkQz(), and that build two admin HTML fragments.
 * Queries are built as strings, with text values mostly passed through SqlStr and numeric ids
 * through SqlNum, then run through AldaRaData as a count, a single field, a table or a command.
 * Many lookups run a count first and only fetch the field when the count is above zero; otherwise
 * they return a fallback such as "n" or "0". Some methods store values in session through
 * AldaRaFun: a member-category id, and a member's profile fields. DoCreateMk registers a message
 * module by code, DoModiMk both renders that module's edit form and saves what the form posts, and
 * DoGetMk reads back the stored content.
 */
using FennoNor;
using static TalraRa.BeltedorEnum.BeltedorMainEnum;
using AldaRaSub;
using System;
using System.Data;
using System.Web;

namespace TalraRa
{
    /// <summary>
    /// All members are static and there are no fields, so no state is shared between calls. Order
    /// matters only where one method calls another: GetDirData calls DoDirExists, and GetXtzt calls
    /// GetCsYn.
    /// </summary>
    public class HdhDataGet
    {
        #region 权限处理
        #region 统计文章栏目，是否有权限
        /// <summary>
        /// 统计文章栏目，是否有权限
        /// </summary>
        /// <returns></returns>
        public static bool GetWzlmTgYn()
        {
            // Starts false and becomes true only when the count of rows with CallalorTgYn exactly
            // 'y' is above zero, so an empty table gives false.
            bool w = false;
            string s = "select count(*) from " + AllVar.SjkQz()+"CallalorWzLm where CallalorTgYn='y'";
            if (AldaRaData.CountCmd(s) > 0)
            {
                w = true;
            }

            return w;
        }
        #endregion

        #region 读取系统参数
        /// <summary>
        /// 读取系统参数
        /// </summary>
        /// <param name="CallalorBl">参数标识</param>
        /// <returns></returns>
        public static string GetCsbData(string CallalorBl)
        {
            string w;
            // Two round trips: the count decides whether the key exists, so a missing key returns
            // the literal "n" rather than whatever GetFieldValue gives for no row. SqlStr doubles
            // quotes, so a key such as a'b is matched as the literal text a'b.
            string s = "select Count(CallalorId) from " + AllVar.SjkQz()+"CallalorXtcs where CallalorBl='" + SqlStr(CallalorBl) + "'";
            if (AldaRaData.CountCmd(s) > 0)
            {
                s = "select CallalorZhi from " + AllVar.SjkQz()+"CallalorXtcs where CallalorBl='" + SqlStr(CallalorBl) + "'";
                w = AldaRaData.GetFieldValue(s, "CallalorZhi");
            }
            else
            {
                w = "n";
            }

            return w;

        }
        #endregion

        #region 默认会员类别审核状态判断
        /// <summary>
        /// 默认会员类别审核状态判断
        /// </summary>
        /// <returns></returns>
        public static bool GetMemDefChecked()
        {
            // Defaults to true. Only an exact "n" in CallalorMrYn turns it false, so an empty or
            // missing value still counts as checked.
            bool w = true;
            string s = "";
            // The category id is looked up once and kept in session under the key
            // AllVar.HdhMemberLbMc. Later calls in the same session skip this lookup while that
            // session value is non-blank.
            if (string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.HdhMemberLbMc)))//检查类别编号
            {
                // The same AllVar.HdhMemberLbMc string is used both as the session key and as the
                // CallalorDh code searched for.
                s = "select CallalorId from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh ='" + AllVar.HdhMemberLbMc + "'";
                AldaRaFun.AldaRaSetSesVal(AllVar.HdhMemberLbMc, AldaRaData.GetFieldValue(s, "CallalorId"));

            }
            // SqlNum turns a blank or non-numeric session value into 0, so the query still runs
            // and just matches id 0.
            s = "select CallalorMrYn from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + SqlNum(AldaRaFun.FunGetSesVal(AllVar.HdhMemberLbMc));
            if (AldaRaData.GetFieldValue(s, "CallalorMrYn") == "n")
            {
                w = false;
            }

            return w;
        }
        #endregion

        #region 默认会员类别之修改资料是否审核状态判断
        /// <summary>
        /// 默认会员类别之修改资料是否审核状态判断
        /// </summary>
        /// <returns></returns>
        public static bool GetMemZkxxfbYn()
        {
            // Uses the same session caching as GetMemDefChecked. It differs in reading
            // CallalorZdYn as a number instead of comparing it with a letter.
            bool w = true;
            string s = "";
            if (string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.HdhMemberLbMc)))//检查类别编号
            {
                s = "select CallalorId from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh ='" + AllVar.HdhMemberLbMc + "'";
                AldaRaFun.AldaRaSetSesVal(AllVar.HdhMemberLbMc, AldaRaData.GetFieldValue(s, "CallalorId"));

            }
            s = "select CallalorZdYn from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + SqlNum(AldaRaFun.FunGetSesVal(AllVar.HdhMemberLbMc));
            // The result is false only when the numeric value equals the Int16 form of YesNo.否.
            // Any other number keeps the default true.
            if (AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(s, "CallalorZdYn")) == Convert.ToInt16(YesNo.否))
            {
                w = false;
            }

            return w;
        }
        #endregion

        #region 获取会员类别名称之通过用户名
        /// <summary>
        /// 获取会员类别名称之通过用户名
        /// </summary>
        /// <param name="MemberName">用户名</param>
        /// <returns></returns>
        public static string GetMemberTypeName(string MemberName)
        {
            string w = "";
            string s="";//SQl
            // The subquery finds the member's category id by user name, and the outer query reads
            // that category's CallalorMc name from CallalorXtsz.
            s = "select CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=(select CallalorHylb from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + SqlStr(MemberName) + "')";
            w= AldaRaData.GetFieldValue(s, "CallalorMc");
            // An empty or whitespace-only result, which covers an unknown member or a category
            // with no name, falls back to the fixed default label below.
            if (w.Trim().Length == 0)
            {
                w = "会员";
            }
            return w;
        }
        #endregion

        #endregion

        #region 重定义公众号关键词为回复
        /// <summary>
        /// 重定义公众号关键词为回复
        /// </summary>
        /// <returns></returns>
        public static string GetOutWords()
        {
            string w = "";
            // The filter is the literal 'y' on CallalorWxUser, not the AllVar.WxUser value that
            // other methods compare against. The result is whatever GetFieldValue returns for that
            // match.
            string s = "select CallalorMgc from " + AllVar.SjkQz()+"CallalorBeltedor where CallalorWxUser='y'";
            w=AldaRaData.GetFieldValue(s, "CallalorMgc");
            return w;
        }
        #endregion

        #region 读取参数
        /// <summary>
        /// 读取参数
        /// </summary>
        /// <param name="CallalorBl">参数标识</param>
        /// <returns></returns>
        public static bool GetCsYn(string CallalorBl)
        {
            // Same lookup as GetCsbData, reduced to a flag. Only the exact, case-sensitive value
            // "y" gives true. "Y", "1", a missing key (mapped to "n") or any other value gives
            // false.
            string w;
            string s = "select count(CallalorId) from " + AllVar.SjkQz()+"CallalorXtcs where CallalorBl='" + SqlStr(CallalorBl) + "'";
            if (AldaRaData.CountCmd(s) > 0)
            {
                s = "select CallalorZhi from " + AllVar.SjkQz()+"CallalorXtcs where CallalorBl='" + SqlStr(CallalorBl) + "'";
                w = AldaRaData.GetFieldValue(s, "CallalorZhi");
            }
            else
            {
                w = "n";
            }
            if (w == "y")
            {
                return true;
            }

            return false;

        }
        #endregion

        #region 验模块是否管理
        /// <summary>
        /// 验模块是否管理
        /// </summary>
        /// <param name="CallalorBl">模块参数</param>
        /// <returns></returns>
        public static string GetMklx(string CallalorBl)
        {
            string w;
            // COUNT(CallalorMs) ignores NULLs, so a column row whose CallalorMs is NULL counts as
            // absent and yields "n". A non-numeric CallalorBl is looked up as id 0 through SqlNum.
            string s = "select count(CallalorMs) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + SqlNum(CallalorBl);
            if (AldaRaData.CountCmd(s) > 0)
            {
                s = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + SqlNum(CallalorBl);
                w = AldaRaData.GetFieldValue(s, "CallalorMs");
            }
            else
            {
                w="n";
            }

            return w;
        }
        #endregion

        #region 读取模块数据
        /// <summary>
        /// 读取模块数据
        /// </summary>
        /// <param name="CallalorKenbest">模块编号</param>
        public static void DoDirExists(string CallalorKenbest)
        {
            string s;//SQl
            // _SetCw supplies the Error_Jlbcz text passed on when the id has no row. The method
            // returns nothing in either case.
            var _SetCw = new BeltedorSetCw();

            s = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + SqlNum(CallalorKenbest);
            // A non-numeric id becomes 0 through SqlNum. If no CallalorWzlm row has that id,
            // FunHistoryBack is called with the error text.
            if (AldaRaData.CountCmd(s) == 0)
            {
                AldaRaFun.FunHistoryBack(_SetCw.Error_Jlbcz);
            }
        }

        public static string GetDirData(string CallalorKenbest)
        {
            // The existence check runs first. The name query that follows uses the same
            // SqlNum-normalised id.
            DoDirExists(CallalorKenbest);
            string s = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + SqlNum(CallalorKenbest);
            string w = AldaRaData.GetFieldValue(s, "CallalorMc");
            return w;
        }
        #endregion

        #region 登记表处理
        /// <summary>
        /// 读取语言状态
        /// </summary>
        /// <param name="CallalorDhm">登记表模块</param>
        /// <returns></returns>
        public static string GetLanguage(string CallalorDhm)
        {
            string w = "";
            // Two steps: the active language row (CallalorYn='y') holds in CallalorBl the name of
            // a CallalorYylr column. That column is then read for the row whose CallalorDh equals
            // CallalorDhm.
            string s = "select CallalorBl From " + AllVar.SjkQz() + "CallalorYylb Where CallalorYn='y'";

            string v = AldaRaData.GetFieldValue(s, "CallalorBl");
            // With no active language, v is empty and an empty string is returned without the
            // second query. v is placed into the SQL as a column name, so it is not quoted.
            if (v != "")
            {
                s = "select " + v + " From " + AllVar.SjkQz() + "CallalorYylr Where CallalorDh='" + SqlStr(CallalorDhm) + "'";
                w = AldaRaData.GetFieldValue(s, v);
            }

            return w;
        }
        #endregion

        #region 系统数据应用集
        /// <summary>
        /// 获取系统数据编号
        /// </summary>
        /// <param name="CallalorDhm">代号</param>
        /// <returns></returns>
        public static string GetCallalorSetId(string CallalorDhm)
        {
            string s;
            // This "0" is always overwritten on the next lines, so an unknown code returns
            // whatever GetFieldValue gives for no row, not "0".
            string w = "0";
            s = "select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + SqlStr(CallalorDhm) + "'";
            w = AldaRaData.GetFieldValue(s, "CallalorId");
            return w;
        }
        #endregion

        #region 系统状态判断
        /// <summary>
        /// 系统|站点是否关闭
        /// </summary>
        public static void GetXtzt()
        {
            //系统
            if (GetCsYn("donforjzfwwzxt"))
            {
                // Reached only when the stored value of the flag key is exactly "y". AldaRaOver
                // then receives an empty string.
                AldaRaFun.AldaRaOver("");
            }
        }
        #endregion

        #region 修改留言
        #region 修改留言
        /// <summary>
        /// 修改留言
        /// </summary>
        /// <param name="MkString">代号|名称</param>
        /// <param name="MkType">编辑器</param>
        /// <param name="MkVar">来路参数变量</param>
        /// <param name="MkVal">来路参数值</param>
        /// <param name="MkRem">备注</param>
        /// <returns></returns>
        public static string DoModiMk(string MkString, string MkType = "html", string MkVar = "", string MkVal = "", string MkRem = "")
        {
            // Serves both halves of the edit cycle. Any request whose CallalorCzMs is not "addok"
            // gets the form HTML as the return value. The posted form saves the content, moves
            // pending uploads and redirects, and returns an empty string. The module is found by
            // the code before '|' in MkString; the text after '|' is only a fallback title.
            string s = "";//SQl
            string v = "";
            string g;
            string a;
            string c;
            string i;
            // j stays 0 for the whole method and is the CallalorDlb value in every query. Each
            // module's content record is therefore keyed by CallalorLb=k together with
            // CallalorDlb=0.
            int j = 0;
            string ss;//SQL
            string ds;//SQL
            var _SetXm = new BeltedorSetCw();//错误提示
            DataTable d;//表

            string hyk = AllVar.SjkQz();//表前缀
            string k;//模块代号
            string l;//目录标题
            j = 0;//文件
            // MkString must contain '|'. Without it, Split returns one element and the [1] index
            // on the next line throws IndexOutOfRangeException. Example: "msg|Messages" gives
            // y="msg" and z="Messages".
            string y = MkString.Split('|')[0];
            string z = MkString.Split('|')[1];
            // Matches only categories flagged CallalorHy='y' with CallalorDlb 0 and the given
            // code, which is the shape of row DoCreateMk inserts.
            ss = "Select CallalorId From " + hyk + "CallalorWzLb where CallalorHy='y' And CallalorDh='" + SqlStr(y) + "' And CallalorDlb=" + j + "";
            // k is the matched category id as text and is concatenated unquoted into later
            // queries, so it must be numeric for them to run. The default branch treats "0" as "no
            // category".
            k = AldaRaData.GetFieldValue(ss, "CallalorId");//检查是否存在
            // The rendered form sets the hidden CallalorCzMs field to "addok", which routes its
            // submission into the save branch below.
            string donforczms = AldaRaFun.AldaRaRequest("CallalorCzMs");
            //提交处理
            switch (donforczms)
            {
                //添加
                case "addok":
                    // Holds the record id echoed back from the form's hidden field, or "0" for a
                    // new record. Here it only tags the copied uploads.
                    string CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                    // AldaRaRequestSubStr receives 50, 50 and 150 for title, keywords and summary.
                    // Time and content are read without a length argument.
                    string donformc = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 50);//标题
                    string donforgjc = AldaRaFun.AldaRaRequestSubStr("CallalorGjc", 50);//关键词
                    string donforzy = AldaRaFun.AldaRaRequestSubStr("CallalorZy", 150);//摘要
                    string donforsj = AldaRaFun.AldaRaRequest("CallalorSj");//时间
                    string donforlr = AldaRaFun.AldaRaRequest("CallalorLr");//内容
                    // Every occurrence of "net/../../" becomes "../", so "net/../../up/a.png" is
                    // stored as "../up/a.png".
                    donforlr = donforlr.Replace("net/../../", "../");

                    // Because j is 0, l is the submitted title, which becomes the CallalorBm of
                    // each copied upload.
                    if (j == 0)
                    {
                        l = donformc;
                    }
                    else
                    {
                        //查询模块名
                        ds = "select CallalorMs from " + hyk + "CallalorWzlm where CallalorId=" + j;
                        l = AldaRaData.GetFieldValue(ds, "CallalorMs");
                    }
                    //== 检查是否存在 ==
                    ds = "select Count(CallalorId) from " + hyk + "CallalorWzLr where CallalorLb=" + k + " and CallalorDlb=" + j;
                    // Upsert keyed by CallalorLb=k and CallalorDlb=j. An existing row is updated
                    // in place; otherwise a new row is inserted with CallalorYn='y'. This path
                    // therefore never adds a second row for a key that already has one.
                    if (AldaRaData.CountCmd(ds) > 0)
                    {
                        //== 修改 ==
                        ds = "update " + hyk + "CallalorWzLr set CallalorMc='" + SqlStr(donformc) + "',CallalorGjc='" + SqlStr(donforgjc) + "',CallalorZy='" + SqlStr(donforzy) + "',CallalorLr='" + SqlStr(donforlr) + "',CallalorSj='" + SqlStr(donforsj) + "' where CallalorLb=" + k + " and CallalorDlb=" + j;
                    }
                    else
                    {
                        //== 添加 ==
                        ds = "insert into " + hyk + "CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn) values(" + k + "," + j + ",'" + SqlStr(donformc) + "','" + SqlStr(donforgjc) + "','" + SqlStr(donforzy) + "','" + SqlStr(donforlr) + "','" + SqlStr(donforsj) + "','y')";
                    }

                    AldaRaData.ExecuteCmd(ds);
                    //更新临时表到固定表
                    ds = "select count(CallalorWj) from " + hyk + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                    // Pending uploads for the current AllVar.WxUser sit in CallalorSctp. They are
                    // copied into CallalorScLr, and the delete runs only after the copy loop
                    // finishes, so an exception mid-loop leaves the temporary rows in place.
                    if (AldaRaData.CountCmd(ds) > 0)
                    {
                        string donforbt = donformc.Trim();
                        // Upload titles are capped at 28 characters after trimming, so a
                        // 40-character title keeps only its first 28.
                        if (donforbt.Length > 28)
                        {
                            donforbt = donforbt.Substring(0, 28);
                        }
                        ss = "select CallalorWj from " + hyk + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        using (d = AldaRaData.GetDataTable(ss))
                        {
                            foreach (DataRow dataRow in d.Rows)
                            {
                                g = dataRow["CallalorWj"].ToString();
                                // Each pending row gives one insert: category k, label l, the
                                // capped title, the file name, and the SqlNum form of CallalorId
                                // (non-numeric becomes 0). Three pending files therefore produce
                                // three CallalorScLr rows.
                                ds = "insert into " + hyk + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values(" + k + ",'" + SqlStr(l) + "','" + SqlStr(donforbt) + "','" + SqlStr(g) + "'," + SqlNum(CallalorId) + ")";
                                AldaRaData.ExecuteCmd(ds);
                            }
                        }
                        ds = "delete from " + hyk + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        AldaRaData.ExecuteCmd(ds);
                    }




                    // The redirect URL is the admin URL stored in session, plus the current
                    // CallalorType, plus MkVar=MkVal when MkVar is non-blank. Example: base "?m=1"
                    // gives "?m=1&CallalorType=2&pg=3".
                    a = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + AldaRaFun.AldaRaRequest("CallalorType");//刷新当前页面
                    if (MkVar.Trim().Length > 0)
                    {
                        a += "&" + MkVar + "=" + MkVal;
                    }
                    // FunTsxx receives the success message and that URL. v is never set in this
                    // branch, so the method returns "".
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, a);
                    break;
                default:

                    // For a known category, a missing CallalorWzLb row triggers FunHistoryBack
                    // with the error text. A k of "0" skips this check.
                    if (k != "0")
                    {
                        //== 检查编号是否存在 ==
                        ds = "select count(CallalorId) from " + hyk + "CallalorWzLb where CallalorId=" + k;
                        if (AldaRaData.CountCmd(ds) == 0)
                        {
                            AldaRaFun.FunHistoryBack(_SetXm.Error_Jlbcz);
                        }
                    }


                    //== 检查是否存在 ==
                    ds = "select Count(CallalorId) from " + hyk + "CallalorWzLr where CallalorLb=" + k + " And CallalorDlb=" + j;
                    // No content row yet. i becomes "0" so the form posts a new-record id, and the
                    // title c comes from CallalorWzlm when k is "0", otherwise from CallalorWzLb.
                    // The keyword, summary and content fields stay blank.
                    if (AldaRaData.CountCmd(ds) == 0)
                    {
                        i = "0";
                        if (k == "0")
                        {
                            ds = "select CallalorMc from " + hyk + "CallalorWzlm where CallalorId=" + j;
                            c = AldaRaData.GetFieldValue(ds, "CallalorMc");
                        }
                        else
                        {
                            ds = "select CallalorMc from " + hyk + "CallalorWzLb where CallalorId=" + k;
                            c = AldaRaData.GetFieldValue(ds, "CallalorMc");
                        }
                        a = "";
                        s = "";
                        v = "";
                        g = DateTime.Now.ToString();
                    }
                    else
                    {
                        // The count above was non-zero, so Rows[0] exists. Columns are read by
                        // position in select order: id, title, keywords, summary, content, time.
                        ds = "select CallalorId,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj from " + hyk + "CallalorWzLr where CallalorLb=" + k + " And CallalorDlb=" + j;
                        using (d = AldaRaData.GetDataTable(ds))
                        {
                            i = d.Rows[0][0].ToString();
                            c = d.Rows[0][1].ToString();
                            a = d.Rows[0][2].ToString();
                            s = d.Rows[0][3].ToString();
                            v = d.Rows[0][4].ToString();
                            g = d.Rows[0][5].ToString();

                            d.Dispose();
                        }
                    }

                    // An empty title falls back to the name part of MkString.
                    if (c == "")
                    {
                        c = z;

                    }



                    //== 表单开始 ==
                    ds = "<table class=\"lb\" width=\"98%\" cellspacing=\"0\">\n";
                    // The markup is built by concatenation. The title and module code are
                    // HtmlEncoded, and the hidden inputs come from HdhStruct.BtnSubHide.
                    ds += "<form action=\"?action=ok\" method=\"post\" onsubmit='addlr()'>\n";
                    //== 标题 ==
                    ss = "select CallalorDh from " + hyk + "CallalorWzLb  where CallalorId=" + k;
                    // ss fetches the category's CallalorDh so the header can show the module tag
                    // in the form [module:code].
                    ds = ds + "<tr><td width=\"10\"></td><td width=\"100\" ><b>当前管理模块：</b></td><td align=\"left\">" + HttpUtility.HtmlEncode(c) + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<b>调用标签：</b>[module:" + HttpUtility.HtmlEncode(AldaRaData.GetFieldValue(ss, "CallalorDh")) + "]</td><td width=\"10\"></td></tr>\n";
                    ds = ds + "" + HdhStruct.BtnSubHide("CallalorMc", c) + "";
                    ds = ds + "" + HdhStruct.BtnSubHide("CallalorGjc", a) + "";
                    ds = ds + "" + HdhStruct.BtnSubHide("CallalorZy", s) + "";
                    // The time field always carries the current time, so CallalorSj is replaced
                    // with the time of each save rather than kept from the record.
                    ds = ds + "" + HdhStruct.BtnSubHide("CallalorSj", DateTime.Now.ToString() + "") + "";
                    ds = ds + "<tr><td width=\"10\"></td><td colspan=\"2\" align=left>\n";
                    //== 内容表单元素 ==
                    switch (MkType)
                    {
                        // In html mode, the stored content v goes unencoded inside the editor's
                        // script element. On submit, addlr copies the editor content into the
                        // hidden CallalorLr input that the save branch reads. Because onsubmit
                        // calls addlr() without return, its false result does not cancel the
                        // submit.
                        case "html":
                            ds += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.config.js\"></script>\n";
                            ds += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.all.min.js\"> </script>\n";
                            ds += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"lang/zh-cn/zh-cn.js\"></script>\n";
                            ds = ds + "<script id=\"editor\" type=\"text/plain\" style=\"width:100%;height:500px;\">" + v + "</script>\n";
                            ds = ds + "<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n";
                            ds = ds + "<script type=\"text/javascript\">\n";
                            ds = ds + " var ue = UE.getEditor('editor');";
                            ds = ds + " function addlr() {";
                            ds = ds + "document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();";
                            ds = ds + "  return false;";
                            ds = ds + " }";
                            ds = ds + "</script>\n";
                            break;
                        default:
                            // Any other MkType gives a plain textarea named CallalorLr with the
                            // content HtmlEncoded.
                            ds = ds + "<textarea name='CallalorLr' style='width:100%;height:100px;'>" + HttpUtility.HtmlEncode(v) + "</textarea>";
                            break;
                    }

                    ds = ds + "</td><td width=\"10\"></td></tr>\n";
                    //== 提交按钮 ==
                    ds = ds + "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                    ds = ds + "" + HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", "") + "";
                    //== 特殊参数 ==
                    ds = ds + "" + HdhStruct.BtnSubHide("CallalorAllCs", j + "") + "";
                    ds = ds + "" + HdhStruct.BtnSubHide(AllVar.HdhVarZblm, AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm)) + "";//防止和环境冲突
                    // These hidden fields carry what the next post needs. "addok" selects the save
                    // branch, CallalorId carries the record id, and CallalorType and the
                    // AllVar.HdhVarZblm value are echoed from the current request.
                    ds = ds + "" + HdhStruct.BtnSubHide("CallalorCzMs", "addok") + "";
                    // MkVar and MkVal are passed to BtnSubHide even when MkVar is empty.
                    ds = ds + "" + HdhStruct.BtnSubHide(MkVar, MkVal) + "";//其它
                    ds = ds + "" + HdhStruct.BtnSubHide("CallalorType", AldaRaFun.AldaRaRequest("CallalorType")) + "";
                    ds = ds + "" + HdhStruct.BtnSubHide("CallalorId", i) + "";

                    ds = ds + "</td><td width=\"10\"></td></tr>\n";
                    ds = ds + "</form>\n";
                    // MkRem is appended without encoding, so it may contain markup. A blank or
                    // whitespace-only remark adds no row.
                    if (MkRem.Trim().Length > 0)
                    {
                        ds = ds + "<tr class='bjsls'><td width=\"10\"></td><td colspan=\"2\" align=left>\n";
                        ds = ds + "<div style='color:#f00;text-align:left;'>" + MkRem + "</div>";
                        ds = ds + "</td><td width=\"10\"></td></tr>\n";
                    }
                    ds = ds + "</table>\n";
                    // The finished form HTML replaces v and becomes the return value.
                    v = ds;
                    break;
            }

            return v;
        }

        /// <summary>
        /// 获取留言
        /// </summary>
        /// <param name="MkString">代号</param>
        /// <returns></returns>
        public static string DoGetMk(string MkString)
        {
            string w = "";
            string s = "";//SQl

            string v = "";
            // Only the code before '|' is used, so MkString need not contain '|' here. The
            // category id v is concatenated unquoted, and the content row is matched by CallalorLb
            // alone, regardless of CallalorDlb.
            string g = MkString.Split('|')[0];
            s = "Select CallalorId From " + AllVar.SjkQz() + "CallalorWzLb where CallalorHy='y' And CallalorDh='" + SqlStr(g) + "'";
            v = AldaRaData.GetFieldValue(s, "CallalorId");//检查是否存在

            //== 内容处理 ==
            s = "Select CallalorLr From " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + v + "";
            w = AldaRaData.GetFieldValue(s, "CallalorLr");

            return w;
        }
        #endregion

        #region 会员
        /// <summary>
        /// 获取用户账号的编码
        /// </summary>
        /// <param name="CallalorUser">用户账号</param>
        /// <returns></returns>
        public static string DoGetUid(string CallalorUser)
        {
            string w;
            string s;//SQl
            s = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + SqlStr(CallalorUser) + "'";
            // A user name with no CallalorHysj row yields the string "0", not an empty string.
            if (AldaRaData.CountCmd(s) == 0)
            {
                w = "0";
            }
            else
            {
                s = "select CallalorId From " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + SqlStr(CallalorUser) + "'";
                w = AldaRaData.GetFieldValue(s, "CallalorId");
            }

            return w;
        }

        /// <summary>
        /// 获取用户编号的编码
        /// </summary>
        /// <param name="CallalorUid">用户编号</param>
        /// <returns></returns>
        public static string DoGetUser(string CallalorUid)
        {
            string w;
            string s;//SQl
            // The reverse of DoGetUid: it returns "0" when no row matches. A non-numeric id is
            // looked up as 0, and COUNT(CallalorYh) skips rows whose user name is NULL.
            s = "select count(CallalorYh) From " + AllVar.SjkQz() + "CallalorHysj Where CallalorId=" + SqlNum(CallalorUid);
            if (AldaRaData.CountCmd(s) == 0)
            {
                w = "0";
            }
            else
            {
                s = "select CallalorYh From " + AllVar.SjkQz() + "CallalorHysj Where CallalorId=" + SqlNum(CallalorUid);
                w = AldaRaData.GetFieldValue(s, "CallalorYh");
            }

            return w;
        }
        /// <summary>
        /// 获取会员资料并放入到SESSION中
        /// </summary>
        /// <param name="Hdh">会员编号</param>
        public static void HdhSetMem(string Hdh)
        {
            string xm = "";
            string hyc = "";
            string hym = "";
            string hyk = "";
            string zf = "";
            string s = "";//SQL
            DataTable d;
            // All five values start as empty strings and are written to session even when Hdh is
            // empty or matches no row. This overwrites any values left from an earlier member.
            if (!string.IsNullOrEmpty(Hdh))
            {
                // Both the member row and the card subquery are limited to the current
                // AllVar.WxUser. Columns are read by position: the fourth (CallalorQdsj) goes to
                // QdSj and the fifth (the card number) goes to HyKh.
                s = "select CallalorXm,CallalorZhjf,CallalorZhje,CallalorQdsj,(select CallalorKh from " + AllVar.SjkQz() + "CallalorKhsj where CallalorYh='" + SqlStr(Hdh) + "' And CallalorWxUser='" + AllVar.WxUser + "') as CallalorKh from " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + SqlStr(Hdh) + "' And CallalorWxUser='" + AllVar.WxUser + "'";
                using (d = AldaRaData.GetDataTable(s))
                {
                    if (d.Rows.Count > 0)
                    {
                        xm = d.Rows[0][0].ToString();
                        hyc = d.Rows[0][1].ToString();
                        hym = d.Rows[0][2].ToString();
                        zf = d.Rows[0][3].ToString();
                        hyk = d.Rows[0][4].ToString();
                    }
                }
            }
            AldaRaFun.AldaRaSetSesVal(BeltedorAllHy.HyXm, xm);
            AldaRaFun.AldaRaSetSesVal(BeltedorAllHy.HyJf, hyc);
            AldaRaFun.AldaRaSetSesVal(BeltedorAllHy.HyJe, hym);
            AldaRaFun.AldaRaSetSesVal(BeltedorAllHy.HyKh, hyk);
            AldaRaFun.AldaRaSetSesVal(BeltedorAllHy.QdSj, zf);
        }


        #endregion

        /// <summary>
        /// 后台搜索
        /// </summary>
        /// <param name="HdhKey">搜索关键词</param>
        /// <param name="CallalorAllCs">参数</param>
        /// <returns></returns>
        public static string HdhHtSearch(string HdhKey, string CallalorAllCs, string ListType = "0")
        {
            string w = "";
            string s = "0";//SQl
            var _SetXm = new BeltedorSetXm();
            // Lists the three request values that pass through AldaRaGetNum and are then turned
            // back into text with + "", so they can be compared with enum values and placed in
            // URLs.
            string z = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLb")) + "";//栏目
            string pxzd = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("HdhPxzd")) + "";//排序字段
            string pxfs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("HdhPxfs")) + "";//排序方式
            string xslx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("HdhXslx")) + "";//显示类型
            // h is the base query string that every dropdown navigates to. A non-zero CallalorLb
            // is kept in it. Example: CallalorAllCs "5" with CallalorLb "3" gives
            // "?CallalorAllCs=5&CallalorLb=3".
            string h = "?CallalorAllCs=" + CallalorAllCs;

            if (z != "0")
            {
                h += "&CallalorLb=" + z;
            }
            w += "<form action=\"?action=ok\" method=\"post\">";
            w += "<table border=\"0\" class=\"zhssk\">";
            w += "<tr>";
            w += "<td><b class='zhsskb'>滤：</b></td>";
            // ListType "1" and "2" render no dropdowns. Any other value renders three select
            // menus, each built from an enum's integer values and names.
            switch (ListType)
            {
                case "1":
                case "2":
                    break;
                default:
                    // Each onchange keeps the other two current settings in the URL and appends
                    // its own selection last. Example: choosing sort field 2 while xslx is 0 and
                    // pxfs is 1 navigates to h + "&HdhXslx=0&HdhPxfs=1&HdhPxzd=2".
                    w += "<td><select name='HdhPxzd' size='1' onchange=\"HdhToHref('" + h + "&HdhXslx=" + xslx + "&HdhPxfs=" + pxfs + "&HdhPxzd='+this.value)\">";
                    foreach (int name in Enum.GetValues(typeof(BeltedorNewPxzd)))
                    {
                        if (pxzd == name + "")
                        {
                            w += "<option value='" + name + "' selected>" + Enum.GetName(typeof(BeltedorNewPxzd), name) + "</option>";
                        }
                        else
                        {
                            w += "<option value='" + name + "' >" + Enum.GetName(typeof(BeltedorNewPxzd), name) + "</option>";
                        }
                    }
                    w += "</select></td>";
                    w += "<td><select name='HdhPxfs' size='1' onchange=\"HdhToHref('" + h + "&HdhXslx=" + xslx + "&HdhPxzd=" + pxzd + "&HdhPxfs='+this.value)\">";
                    foreach (int name in Enum.GetValues(typeof(BeltedorNewPxfs)))
                    {
                        if (pxfs == 1 + "")
                        {
                            w += "<option value='" + name + "' selected>" + Enum.GetName(typeof(BeltedorNewPxfs), name) + "</option>";
                        }
                        else
                        {
                            w += "<option value='" + name + "' >" + Enum.GetName(typeof(BeltedorNewPxfs), name) + "</option>";
                        }
                    }
                    w += "</select></td>";
                    w += "<td><select Size='1' name='Hdhlx' onchange=\"HdhToHref('" + h + "&HdhPxzd=" + pxzd + "&HdhPxfs=" + pxfs + "&HdhXslx='+this.value)\">";
                    foreach (int name in Enum.GetValues(typeof(BeltedorNrtjzt)))
                    {
                        if (Convert.ToInt16(xslx) == name)
                        {
                            w += "<option value='" + name + "' selected>" + Enum.GetName(typeof(BeltedorNrtjzt), name) + "</option>";
                        }
                        else
                        {
                            w += "<option value='" + name + "'>" + Enum.GetName(typeof(BeltedorNrtjzt), name) + "</option>";
                        }
                    }
                    w += "</select>";
                    break;


            }
            w += "</td>";

            // The keyword is HtmlEncoded before it becomes the text box value.
            w = w + "<td><b class=\"xan_red\">" + _SetXm.Gjc + "：</b>" + HdhStruct.BtnSubList("HdhKey", HttpUtility.HtmlEncode(HdhKey), "text", "xan_red\" style=\"width:50px;", "") + "</td>";
            w += "<td>";
            w += HdhStruct.BtnSubList("", _SetXm.WoSou, "submit", "xan_red", "");
            // A numeric CallalorAllCs is sent as a hidden CallalorAllCs field. Any other value is
            // sent under the AllVar.HdhVarZblm name, and the value "temp" also carries CallalorYn
            // and CallalorLb.
            if (AldaRaFun.AldaRaIsNum(CallalorAllCs))
            {
                //带参数
                w = w + "" + HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs) + "";
            }
            else
            {
                w = w + "" + HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorAllCs) + "";
                switch (CallalorAllCs)
                {
                    case "temp":
                        // CallalorYn becomes "1" unless the request value is exactly "0", in which
                        // case s keeps its initial "0". An empty value therefore gives "1".
                        if (AldaRaFun.AldaRaRequest("CallalorYn") != "0")
                        {
                            s = "1";
                        }
                        w += HdhStruct.BtnSubHide("CallalorYn", s);
                        w += HdhStruct.BtnSubHide("CallalorLb", AldaRaFun.AldaRaRequest("CallalorLb"));
                        break;
                }
            }
            w += "</td></tr>";
            w += "</table>";
            w += "</form>";
            return w;
        }

        /// <summary>
        /// 添加留言模块
        /// </summary>
        /// <param name="MkString">代号|名称</param>
        public static void DoCreateMk(string MkString)
        {
            string s;//SQl

            // MkString needs a '|', or indexing [1] on the next line throws
            // IndexOutOfRangeException.
            string g = MkString.Split('|')[0];//模块代号
            string a = MkString.Split('|')[1];//目录标题
            // Repeated calls with the same code insert only once, because a row with that code and
            // CallalorDlb 0 is then found. COUNT(CallalorMc) ignores rows with a NULL name, so
            // such a row would not block the insert.
            s = "select count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=0 And CallalorDh='" + SqlStr(g) + "'";
            if (AldaRaData.CountCmd(s) == 0)
            {
                //留言板
                s = "insert into " + AllVar.SjkQz() + "CallalorWzLb(CallalorMc,CallalorHy,CallalorDlb,CallalorDh) values('" + SqlStr(a) + "','y',0,'" + SqlStr(g) + "')";
                AldaRaData.ExecuteCmd(s);
            }
        }

        /// <summary>
        /// 生成新的参数值
        /// </summary>
        /// <param name="Cjz">上一级编号</param>
        /// <param name="Cjlx">上级类型1为栏目</param>
        /// <returns></returns>
        public static string getNewCallalorCjbh(string Cjz = "0", int Cjlx = 1)
        {
            // Codes are hierarchical, three digits per level: a child code is its parent's code
            // followed by three more digits. MAX compares strings of equal length here, so lexical
            // order matches numeric order.
            string w = "";
            string s = "";//SQl
            string v = "";//上一级编码
            int g = Cjlx;//上级类型
            switch (g)
            {
                // With type 1, a Cjz other than "0" is treated as an id and replaced by that row's
                // code. Any other type takes Cjz as a code already.
                case 1:
                    if (!Cjz.Equals("0"))
                    {
                        s = "select CallalorCjbh from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + SqlNum(Cjz);
                        Cjz = AldaRaData.GetFieldValue(s, "CallalorCjbh");
                    }
                    break;

            }
            // A code shorter than three characters, such as the default "0", means top level. The
            // next code is the largest three-digit code plus one, or "100" when none exist; a
            // maximum of "104" gives "105".
            if (Cjz.Length < 3)
            {
                // ==取新ID==
                //取上一级最大参数值
                s = "select Max(CallalorCjbh) as Cjbh from " + AllVar.SjkQz() + "CallalorZtlm where len(CallalorCjbh)=3";
                v = AldaRaData.GetFieldValue(s, "Cjbh");
                if (v.Trim().Length.Equals(0))
                {
                    w = "100";//初始值
                }
                else
                {
                    w = ((AldaRaFun.AldaRaGetDoubleAll(v)) + 1) + "";
                }


            }
            else
            {
                // ==取新ID==
                //取上一级最大参数值
                s = "select Max(CallalorCjbh) as Cjbh from " + AllVar.SjkQz() + "CallalorZtlm where len(CallalorCjbh)=" + (Cjz.Length + 3).ToString() + " and left(CallalorCjbh," + Cjz.Length.ToString() + ")='" + SqlStr(Cjz) + "'";

                // Child level: the largest code one level deeper under the prefix Cjz, plus one.
                // With no children, the first child is Cjz + "100". Example: Cjz "102" with no
                // children gives "102100"; a maximum of "102105" gives "102106".
                v = AldaRaData.GetFieldValue(s, "Cjbh");
                if (v.Trim().Length == 0)
                {
                    w = Cjz + "100";//没有同级初始值
                }
                else
                {
                    w = ((AldaRaFun.AldaRaGetDoubleAll(v)) + 1) + "";
                }


            }
            return w;
        }


        /// <summary>
        /// 获取上一级的参数值
        /// </summary>
        /// <param name="DqCjz">当前参数值</param>
        /// <param name="Cjlx">参数类型1：栏目ID；2：CjBh</param>
        /// <returns></returns>
        public static string getUpCallalorCjbh(string DqCjz = "0", int Cjlx = 1)
        {
            string v = "";//SQl
            string w = "0";
            int g = Cjlx;//上级类型

            switch (g)
            {
                case 1:
                    // With type 1, a non-"0" input is an id and is first replaced by that row's
                    // code.
                    if (!DqCjz.Equals("0"))
                    {
                        v = "select CallalorCjbh from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + SqlNum(DqCjz);
                        DqCjz = AldaRaData.GetFieldValue(v, "CallalorCjbh");
                    }
                    break;

            }
            // Drops the last three-digit segment, so "102105" becomes "102". A code of three
            // characters or fewer, which is top level, keeps the default "0".
            if (DqCjz.Length > 3)
            {
                w = DqCjz.Substring(0, DqCjz.Length - 3);
            }
            return w;
        }
        #endregion

        #region SQL值处理
        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        /// <param name="Val">值</param>
        /// <returns></returns>
        private static string SqlStr(string Val)
        {
            // Null becomes an empty string. Otherwise each single quote is doubled so the value
            // can sit inside a quoted SQL literal; it's becomes it''s.
            if (Val == null)
            {
                return "";
            }
            return Val.Replace("'", "''");
        }

        /// <summary>
        /// 取SQL数字值，非数字时为0
        /// </summary>
        /// <param name="Val">值</param>
        /// <returns></returns>
        private static string SqlNum(string Val)
        {
            long n;
            // long.TryParse with the default integer style accepts an optional sign and
            // surrounding whitespace. Null, empty, decimal ("1.5"), non-numeric or out-of-range
            // text gives "0". Examples: " 42 " gives "42", "-7" gives "-7", "abc" gives "0".
            if (long.TryParse(Val, out n))
            {
                return n.ToString();
            }
            return "0";
        }
        #endregion
    }
}
