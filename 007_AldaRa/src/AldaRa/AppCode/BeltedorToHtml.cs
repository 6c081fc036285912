/*
 * Renders a site page to HTML. It finds the page's template file on disk and runs that file
 * through tag parsing. Each public page method checks that the session value AllVar.SesGetPcSjDir,
 * which is used as a column name, is set. It then looks up the template directory name for
 * AllVar.WxUser, chooses the page-specific file name from a table row, reads FromPath + directory
 * + file name, and hands the text to Templable. If the configuration or directory is missing, the
 * method calls AldaRaOver with an error message and returns null or an empty string instead of
 * markup.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;
using TalraRa;
using FennoNor;
using AldaRaSub;
using System.Data.OleDb;
using AldaRa.AppCode.Pub;
using AldaRa.AppCode.AppSys;
using TalraRa.PrivaNix;
using TalraRa.Pub.KeyWord;

namespace AldaRa.AppCode
{
    /// <summary>
    /// Page methods share no instance state besides the label object below. Everything they need
    /// comes from session values, database lookups and the Hegr request object passed to each call.
    /// </summary>
    public class BeltedorToHtml
    {
        /// <summary>
        /// The constructor calls SetDefDir on this instance, so each new BeltedorToHtml repeats
        /// that setup once.
        /// </summary>
        BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();
        /// <summary>
        /// 构造函数
        /// </summary>
        public BeltedorToHtml()
        {
            // This runs before any page method can be called on the new instance.
            BeltedorToLabel.SetDefDir();
        }
        #region Templable
        /// <summary>
        /// 执行标签
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <returns></returns>
        public string Templable(string CallalorLr,BeltedorEnGlobalRequset Hegr)
        {
            // Empty input skips all parsing and comes back unchanged. A null CallalorLr would
            // throw here when Length is read, so callers must pass a string.
            if (CallalorLr.Length > 0)
            {
                // H_GetBeltedor carries state through the whole pipeline. It is primed with "y",
                // passed into label expansion and HdhRunIsOk, and its CallalorSsMl supplies the
                // path prefix used below.
                GetBeltedor H_GetBeltedor = new GetBeltedor();
                H_GetBeltedor.SetValue("y");
                BeltedorToLabel Htl = new BeltedorToLabel();
                // Parsing runs twice in a row, so tags that the first pass emits are expanded by
                // the second pass.
                CallalorLr = ParseHtml.Parsing(CallalorLr, Hegr);
                CallalorLr = ParseHtml.Parsing(CallalorLr, Hegr);
                // List labels are expanded by the BeltedorToLabel type from
                // BrimeRix.BeltedorParse, which is a different type from the field of the same
                // name. The expansion uses the H_GetBeltedor that was set up above.
                CallalorLr = new BrimeRix.BeltedorParse.BeltedorToLabel().GarleVexContentListLabel(CallalorLr, Hegr, H_GetBeltedor);
                // Only double-quoted values are rewritten. For example, "../css/a.css" becomes the
                // quote, then CallalorSsMl, then css/a.css. Single-quoted or unquoted "../" paths
                // are left as they are.
                CallalorLr = CallalorLr.Replace("\"../", "\"" + H_GetBeltedor.CallalorSsMl);
                // The final pass runs after the path rewrite, so it sees the rewritten links.
                CallalorLr = HdhDoDef.HdhRunIsOk(CallalorLr, H_GetBeltedor);
            }
            return CallalorLr;
        }
        #endregion

        #region special
        /// <summary>
        /// 生成专题页模板文件
        /// </summary>
        /// <returns></returns>
        public string special(BeltedorEnGlobalRequset Hegr)
        {
            // Builds a special-topic page. A positive Hegr.Dzt selects the file name from
            // CallalorZtxq and takes priority over a positive Hegr.Dzl, which uses CallalorZtlm.
            // If neither id is positive, the method returns null.
            BeltedorAllCw H_AllCw = new BeltedorAllCw();
            string CallalorLr;
            CallalorLr = "";

            string Temp_FileName;

            string FromPath;

            string sql;

            string CallalorResourcesFileName;

            //是否是第三方（文件寄存在服务器的用户）
            string Callalor_Error_Qszwzmb = H_AllCw.Error_Qszwzmb;
            //判断是否存在数据库类型配置
            if (!string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir)))
            {
                // When the session column equals AllVar.SysGetSjDir, the quoted 'admin/' inside
                // the error message becomes '../admin/', so that relative link points one
                // directory up.
                if (AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) == AllVar.SysGetSjDir) { Callalor_Error_Qszwzmb = Callalor_Error_Qszwzmb.Replace("'admin/'", "'../admin/'"); }
                //模板寄存文件
                Temp_FileName = AldaRaFun.FunGetSesVal(AllVar.SysDirTemp);
                //保存路径(存储文件生成夹路径)
                FromPath = AldaRaFun.FunGetSesVal(AllVar.SysDirSave);

                // The inner query reads the column named by BeltedorSetPcSjMl from the
                // CallalorBeltedor row for WxUser. That value must be a single scalar, because the
                // next line uses it as a CallalorId.
                sql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + "  from " + AllVar.SjkQz() + "CallalorBeltedor where  CallalorWxUser='" + AllVar.WxUser + "'";
                // The outer query turns that id into CallalorWj, the template directory name, from
                // CallalorXtmb.
                sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorXtmb where  CallalorId=(" + sql + ")";
                CallalorResourcesFileName = AldaRaData.GetFieldValue(sql, "CallalorWj");

                // A directory name that is empty or only whitespace counts as missing, because
                // Trim runs before the length test.
                if (CallalorResourcesFileName.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                    return "";
                }
                else
                {
                    if (Hegr.Dzt > 0)
                    {
                        sql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + " from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId=" + Hegr.Dzt + "";
                        // Count over the session-named column counts only non-null values for that
                        // CallalorId. A matching row whose column is NULL therefore gives 0 and
                        // leads to the error branch.
                        sql = "select Count(" + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + ") from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId=" + Hegr.Dzt + "";
                        if (AldaRaData.CountCmd(sql) > 0)
                        {
                            sql = "select " + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + "  from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId=" + Hegr.Dzt + "";
                            // The same session value names both the selected column and the field
                            // read from the result, so the two must stay identical.
                            CallalorLr = AldaRaData.GetFieldValue(sql, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                        }
                        else
                        {
                            // After this call, the method still goes on to store CallalorLr in the
                            // session and read a file.
                            AldaRaFun.AldaRaOver(H_AllCw.Error_Mbwjicz);
                        }
                    }
                    else if (Hegr.Dzl > 0)
                    {
                        sql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + " from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + Hegr.Dzl + "";
                        sql = "select Count(" + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + ") from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + Hegr.Dzl + "";
                        if (AldaRaData.CountCmd(sql) > 0)
                        {
                            sql = "select " + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + "  from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + Hegr.Dzl + "";
                            CallalorLr = AldaRaData.GetFieldValue(sql, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                        }
                        else
                        {
                            AldaRaFun.AldaRaOver(H_AllCw.Error_Mbwjicz);
                        }
                    }
                    else
                    {
                        // This branch returns null, while the other early exits in this method
                        // return an empty string. Callers have to handle both.
                        CallalorLr = "";
                        return null;
                    }
                    // The chosen file name is stored in the session under SesTempFile and read
                    // straight back to build the path. Later code that reads SesTempFile sees this
                    // page's file.
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesTempFile, CallalorLr);
                    // The parts are joined with no separator, so each part must carry its own
                    // slashes. For example, "/skin/" + "blue/" + "zt.html" gives
                    // "/skin/blue/zt.html".
                    CallalorLr = AldaRaGetSub.GetFileContent(FromPath + CallalorResourcesFileName + AldaRaFun.FunGetSesVal(AllVar.SesTempFile));
                    CallalorLr = Templable(CallalorLr, Hegr);
                    return CallalorLr;
                }
            }
            else
            {
                AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                return "";
            }
        }
        #endregion

        #region index
        /// <summary>
        /// 生成首页模板文件
        /// </summary>
        /// <returns></returns>
        public string index(BeltedorEnGlobalRequset Hegr)
        {
            // Builds the home page. Unlike the other methods, it rewrites the error message before
            // checking the configuration. After reading the template, it also requires the request
            // URL to contain FromPath.
            BeltedorAllCw H_AllCw = new BeltedorAllCw();
            string Temp_FileName;
            string CallalorLr = " ";

            string FromPath;
            string sql;
            string CallalorResourcesFileName;

            //是否是第三方（文件寄存在服务器的用户）
            string Callalor_Error_Qszwzmb = H_AllCw.Error_Qszwzmb;
            if (AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) == AllVar.SysGetSjDir) { Callalor_Error_Qszwzmb = Callalor_Error_Qszwzmb.Replace("'admin/'", "'../admin/'"); }
            //模板寄存文件
            Temp_FileName = AldaRaFun.FunGetSesVal(AllVar.SysDirTemp);
            //保存路径(存储文件生成夹路径)
            FromPath = AldaRaFun.FunGetSesVal(AllVar.SysDirSave);

            if (!string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir)))
            {
                sql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + " from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
                CallalorResourcesFileName = AldaRaData.GetFieldValue(sql, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=(" + sql + ")";
                CallalorResourcesFileName = AldaRaData.GetFieldValue(sql, "CallalorWj");
                if (CallalorResourcesFileName.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                    return null;
                }

                // The file name comes from CallalorSm in the CallalorXtmb row whose CallalorWj
                // equals the directory just found.
                sql = "select CallalorSm from " + AllVar.SjkQz() + "CallalorXtmb where CallalorWj='" + CallalorResourcesFileName + "'";
                AldaRaFun.AldaRaSetSesVal(AllVar.SesTempFile, AldaRaData.GetFieldValue(sql, "CallalorSm"));
                CallalorLr = AldaRaGetSub.GetFileContent(FromPath + CallalorResourcesFileName + AldaRaFun.FunGetSesVal(AllVar.SesTempFile));

                // The template has already been read at this point, but it is only parsed if this
                // URL check passes.
                string _strUrl = HttpContext.Current.Request.Url.ToString();
                if (_strUrl.IndexOf(FromPath) == -1)
                {
                    AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                    return null;
                }

                CallalorLr = Templable(CallalorLr, Hegr);

                return CallalorLr;
            }
            else
            {
                AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Builds the comment page. It follows the directory lookup described at the top of the
        /// file and takes the file name from the CallalorComment column. It returns null on either
        /// failure.
        /// </summary>
        public string comment(BeltedorEnGlobalRequset Hegr)
        {
            BeltedorAllCw H_AllCw = new BeltedorAllCw();
            string CallalorLr = " ";
            string Temp_FileName;
            string FromPath;
            string sql;
            string CallalorResourcesFileName;

            //是否是第三方（文件寄存在服务器的用户）
            string Callalor_Error_Qszwzmb = H_AllCw.Error_Qszwzmb;
            //判断是否存在数据库类型配置
            if (!string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir)))
            {
                if (AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) == AllVar.SysGetSjDir) { Callalor_Error_Qszwzmb = Callalor_Error_Qszwzmb.Replace("'admin/'", "'../admin/'"); }
                //模板寄存文件
                Temp_FileName = AldaRaFun.FunGetSesVal(AllVar.SysDirTemp);
                //保存路径(存储文件生成夹路径)
                FromPath = AldaRaFun.FunGetSesVal(AllVar.SysDirSave);

                sql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + "  from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
                sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=(" + sql + ")";
                CallalorResourcesFileName = AldaRaData.GetFieldValue(sql, "CallalorWj");
                if (CallalorResourcesFileName.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                    return null;
                }
                else
                {
                    sql = "select CallalorComment from " + AllVar.SjkQz() + "CallalorXtmb where CallalorWj='" + CallalorResourcesFileName + "'";
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesTempFile, AldaRaData.GetFieldValue(sql, "CallalorComment"));
                    CallalorLr = AldaRaGetSub.GetFileContent(FromPath + CallalorResourcesFileName + AldaRaFun.FunGetSesVal(AllVar.SesTempFile));
                    CallalorLr = Templable(CallalorLr, Hegr);

                    return CallalorLr;
                }
            }
            else
            {
                AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                return null;
            }
        }
        /// <summary>
        /// Builds the search page. Before rendering, it records the submitted keyword
        /// Hegr.CallalorGjc in CallalorTagsLr.
        /// </summary>
        public string search(BeltedorEnGlobalRequset Hegr)
        {
            string CallalorGjc = Hegr.CallalorGjc;
            BeltedorAllCw H_AllCw = new BeltedorAllCw();
            string CallalorLr = " ";
            string Temp_FileName;
            string sql = "";
            string FromPath;

            string CallalorResourcesFileName;

            //是否是第三方（文件寄存在服务器的用户）
            string Callalor_Error_Qszwzmb = H_AllCw.Error_Qszwzmb;

            // The keyword is normalised through AldaRaObjectToString before the checks, so the
            // Trim calls below work on that result.
            CallalorGjc = AldaRaFun.AldaRaObjectToString(CallalorGjc);
            // Only keywords of 2 to 20 characters after trimming are recorded. "ab" passes, while
            // "a" or a 21-character string is skipped. Text rejected by
            // AldaRaStringIsContainSpecialChar is also skipped. The length test uses the trimmed
            // text, but the untrimmed text is what gets stored.
            if (CallalorGjc.Trim().Length > 1 && CallalorGjc.Trim().Length < 21 && !AldaRaFun.AldaRaStringIsContainSpecialChar(CallalorGjc, ""))
            {
                // Any GetHeadOfSingleChs result that is not exactly one character after trimming
                // is replaced with "_", so CallalorSzm always gets a single-character value.
                string Vszm = AldaRaSpell.GetHeadOfSingleChs(CallalorGjc);
                if (Vszm.Trim().Length != 1)
                {
                    Vszm = "_";
                }
                // Single quotes are doubled so the keyword fits inside a quoted SQL literal. For
                // example, O'Neil becomes O''Neil. The comparisons and the insert all use this
                // form.
                string CallalorGjcSql = CallalorGjc.Replace("'", "''");
                sql = "select COUNT(*) from " + AllVar.SjkQz() + "CallalorTagsLr where CallalorGjcmc='" + CallalorGjcSql + "'";
                // A keyword that is not yet present is inserted with CallalorSszs set to 1 and
                // fixed values for the other flag columns.
                if (AldaRaData.CountCmd(sql).Equals(0))
                {
                    sql = "insert into " + AllVar.SjkQz() + "CallalorTagsLr(CallalorGjcmc,CallalorSszs,CallalorSsfl,CallalorDkfs,CallalorZxfs,CallalorKqzt,CallalorSzm) values('" + CallalorGjcSql + "',1,0,2,1,2,'" + Vszm + "')";
                }
                else
                {
                    // An existing keyword has its CallalorSszs incremented by one and its
                    // CallalorSzm refreshed. Repeated searches for "ab" raise the count 1, 2, 3
                    // and so on.
                    sql = "update " + AllVar.SjkQz() + "CallalorTagsLr set CallalorSszs=CallalorSszs+1,CallalorSzm='" + Vszm + "' where CallalorGjcmc='" + CallalorGjcSql + "'";
                }
                // The write happens before the template lookup, so the keyword is recorded even
                // when rendering fails later.
                AldaRaData.ExecuteCmd(sql);
            }
            // Rendering runs whether or not the keyword passed the checks above.
            if (!string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir)))
            {
                if (AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) == AllVar.SysGetSjDir) { Callalor_Error_Qszwzmb = Callalor_Error_Qszwzmb.Replace("'admin/'", "'../admin/'"); }
                //模板寄存文件
                Temp_FileName = AldaRaFun.FunGetSesVal(AllVar.SysDirTemp);
                //保存路径(存储文件生成夹路径)
                FromPath = AldaRaFun.FunGetSesVal(AllVar.SysDirSave);

                sql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + "  from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
                sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=(" + sql + ")";
                CallalorResourcesFileName = AldaRaData.GetFieldValue(sql, "CallalorWj");
                if (CallalorResourcesFileName.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                    return null;
                }

                // The search page's file name comes from the CallalorSearch column of the
                // directory's CallalorXtmb row.
                sql = "select CallalorSearch from " + AllVar.SjkQz() + "CallalorXtmb where CallalorWj='" + CallalorResourcesFileName + "'";
                AldaRaFun.AldaRaSetSesVal(AllVar.SesTempFile, AldaRaData.GetFieldValue(sql, "CallalorSearch"));
                CallalorLr = AldaRaGetSub.GetFileContent(FromPath + CallalorResourcesFileName + AldaRaFun.FunGetSesVal(AllVar.SesTempFile));
                CallalorLr = Templable(CallalorLr, Hegr);

                return CallalorLr;
            }
            else
            {
                AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                return null;
            }
        }
        /// <summary>
        /// Builds the space page. It follows the same lookup, takes the file name from
        /// CallalorSpace, and returns an empty string rather than null on failure.
        /// </summary>
        public string space(BeltedorEnGlobalRequset Hegr)
        {
            BeltedorAllCw H_AllCw = new BeltedorAllCw();
            string CallalorLr = " ";
            string Temp_FileName;
            string FromPath;

            string sql;

            string CallalorResourcesFileName;

            //是否是第三方（文件寄存在服务器的用户）
            string Callalor_Error_Qszwzmb = H_AllCw.Error_Qszwzmb;

            //判断是否存在数据库类型配置
            if (!string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir)))
            {
                if (AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) == AllVar.SysGetSjDir) { Callalor_Error_Qszwzmb = Callalor_Error_Qszwzmb.Replace("'admin/'", "'../admin/'"); }
                //模板寄存文件
                Temp_FileName = AldaRaFun.FunGetSesVal(AllVar.SysDirTemp);
                //保存路径(存储文件生成夹路径)
                FromPath = AldaRaFun.FunGetSesVal(AllVar.SysDirSave);

                sql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + "  from " + AllVar.SjkQz() + "CallalorBeltedor where  CallalorWxUser='" + AllVar.WxUser + "'";
                sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorXtmb where  CallalorId=(" + sql + ")";
                CallalorResourcesFileName = AldaRaData.GetFieldValue(sql, "CallalorWj");

                if (CallalorResourcesFileName.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                    return "";
                }
                else
                {
                    // The file name is looked up by directory name, so two CallalorXtmb rows
                    // sharing a CallalorWj would make the result depend on which row GetFieldValue
                    // reads.
                    sql = "select CallalorSpace from " + AllVar.SjkQz() + "CallalorXtmb where  CallalorWj='" + CallalorResourcesFileName + "'";
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesTempFile, AldaRaData.GetFieldValue(sql, "CallalorSpace"));
                    CallalorLr = AldaRaGetSub.GetFileContent(FromPath + CallalorResourcesFileName + AldaRaFun.FunGetSesVal(AllVar.SesTempFile));
                    CallalorLr = Templable(CallalorLr, Hegr);

                    return CallalorLr;
                }
            }
            else
            {
                AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                return "";
            }
        }
        /// <summary>
        /// 生成内容页模板文件
        /// </summary>
        /// <returns></returns>
        public string content(BeltedorEnGlobalRequset Hegr)
        {
            string callalorLmId = "";
            string callalorFLmId = "";
            string callalorZtId = "";
            string CallalorNrId = "";
            BeltedorAllCw H_AllCw = new BeltedorAllCw();
            // The ids are turned into strings. Later tests compare them against the literal "0",
            // and some also go through AldaRaGetNum.
            callalorLmId = Hegr.Dyj.ToString();
            callalorFLmId = Hegr.Dej.ToString();
            callalorZtId = Hegr.Dsj.ToString();
            CallalorNrId = Hegr.Did.ToString();

            string sql;
            string CallalorResourcesFileName = "";
            string CallalorTempFile = "";
            string FromPath;
            string Temp_FileName;
            string CallalorLr = "";

            //是否是第三方（文件寄存在服务器的用户）
            string Callalor_Error_Qszwzmb = H_AllCw.Error_Qszwzmb;
            // The error-message rewrite runs before the configuration check here, as it does in
            // index.
            if (AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) == AllVar.SysGetSjDir) { Callalor_Error_Qszwzmb = Callalor_Error_Qszwzmb.Replace("'admin/'", "'../admin/'"); }
            //判断是否存在数据库类型配置
            if (!string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir)))
            {
                sql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + "  from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
                sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=(" + sql + ")";
                CallalorResourcesFileName = AldaRaData.GetFieldValue(sql, "CallalorWj");
                if (CallalorResourcesFileName.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                    return null;
                }
                // Top-level case: a nonzero Dyj with Dej numerically 0 uses Dyj's CallalorWzlm
                // row. For example, Dyj=3 with the other ids 0 reads CallalorWzlm id 3.
                if (callalorLmId != "0")
                {
                    if (AldaRaFun.AldaRaGetNum(callalorFLmId) == 0)
                    {
                        sql = "select Count(" + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + ") from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + callalorLmId + "";
                        if (AldaRaData.CountCmd(sql) > 0)
                        {
                            sql = "select " + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + "  from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + callalorLmId + "";
                            CallalorTempFile = AldaRaData.GetFieldValue(sql, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                        }
                        else
                        {
                            AldaRaFun.AldaRaOver(H_AllCw.Error_Mbwjicz);
                        }
                    }
                }
                if (callalorLmId != "0")
                {
                    if (callalorFLmId != "0")
                    {
                        // Second-level case: it applies only when Dsj and Did are both 0. For
                        // example, Dyj=3 and Dej=5 replace the earlier choice with CallalorWzlm id
                        // 5.
                        if (AldaRaFun.AldaRaGetNum(callalorZtId) == 0 && AldaRaFun.AldaRaGetNum(CallalorNrId) == 0)
                        {
                            sql = "select Count(" + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + ") from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + callalorFLmId + "";
                            if (AldaRaData.CountCmd(sql) > 0)
                            {
                                sql = "select " + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + "  from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + callalorFLmId + "";
                                CallalorTempFile = AldaRaData.GetFieldValue(sql, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                                sql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + callalorFLmId + "";
                                string CallalorContentLmMs = AldaRaData.GetFieldValue(sql, "CallalorMs");
                            }
                            else
                            {
                                AldaRaFun.AldaRaOver(H_AllCw.Error_Mbwjicz);
                            }
                        }
                    }
                }
                if (callalorLmId != "0")
                {
                    if (callalorFLmId != "0")
                    {
                        if (callalorZtId != "0")
                        {
                            // Third-level case: a nonzero Dsj with Did 0 reads the file name from
                            // CallalorWzLb instead of CallalorWzlm.
                            if (AldaRaFun.AldaRaGetNum(CallalorNrId) == 0)
                            {
                                sql = "select Count(" + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + ") from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + callalorZtId + "";
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    sql = "select " + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + "  from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + callalorZtId + "";
                                    CallalorTempFile = AldaRaData.GetFieldValue(sql, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                                }
                                else
                                {
                                    AldaRaFun.AldaRaOver(H_AllCw.Error_Mbwjicz);
                                }
                            }
                        }
                    }
                }
                // This block runs last and does not depend on the other ids. Any nonzero Did, for
                // example Did=9, therefore takes CallalorWzLr id 9 over every earlier choice.
                if (CallalorNrId != "0")
                {
                    sql = "select Count(" + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + ") from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorNrId + "";
                    if (AldaRaData.CountCmd(sql) > 0)
                    {
                        sql = "select " + AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) + "  from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorNrId + "";
                        CallalorTempFile = AldaRaData.GetFieldValue(sql, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                    }
                    else
                    {
                        AldaRaFun.AldaRaOver(H_AllCw.Error_Mbwjicz);
                    }
                }


                //模板寄存文件
                Temp_FileName = AldaRaFun.FunGetSesVal(AllVar.SysDirTemp);

                //保存路径(存储文件生成夹路径)
                FromPath = AldaRaFun.FunGetSesVal(AllVar.SysDirSave);

                // If no block matched, CallalorTempFile stays empty and the path ends at the
                // directory. Unlike the other pages, this method does not store the file name
                // under SesTempFile.
                CallalorLr = AldaRaGetSub.GetFileContent(FromPath + CallalorResourcesFileName + CallalorTempFile);
                CallalorLr = Templable(CallalorLr, Hegr);
                return CallalorLr;
            }
            else
            {
                AldaRaFun.AldaRaOver(Callalor_Error_Qszwzmb);
                return null;
            }
        }
    }
}
