/*
 * Provides admin JSON web methods for parameter value lists, content replacement rules and bulk
 * text replacement over the CallalorWzlr table. The constructor checks the admin login on a shared
 * GetBeltedor context before any method body runs. The save, delete and replace methods also check
 * a named permission through AdminIsDemoIsTrue. Each method builds a success or failure string
 * with AldaRaJson and ends by passing it to AldaRaOver. Statements are built as text, with string
 * values quote-escaped and field lists filtered by SqlFields. ReplaceNtxtLrth works one page at a
 * time and returns the arguments for the next page call in its data.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.UI;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.HdhSys;
using TalraRa.HdhHelper;
using TalraRa.HdhDbHelper;
using TalraRa.BeltedorModel;
using TalraRa.HdhPublic;
using System.Web.Script.Serialization;
using AldaRaSub;
using FennoNor;


namespace AldaRa.webservice
{
    /// <summary>
    /// hdhcommondata 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://cms.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    // 若要允许使用 ASP.NET AJAX 从脚本中调用此 Web 服务，请取消对下行的注释。 
    [System.Web.Script.Services.ScriptService]
    [SoapDocumentService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class hdhcommondata : WebService
    {
        /// <summary>
        /// One context per service instance: the constructor sets CallalorPcMb and checks the login
        /// on it, and the permission checks in the web methods read it.
        /// </summary>
        private GetBeltedor Gh = new GetBeltedor();

        /// <summary>
        /// The login check runs in the constructor, so every web method below is gated before its
        /// body runs. Setting CallalorPcMb to "y" first marks the request as the PC back end for
        /// FunAdminLogin.
        /// </summary>
        public hdhcommondata()
        {
            //检测登陆
            Gh.SetValue("CallalorPcMb", "y");
            // FunAdminLogin reads the context prepared on the previous line, so the flag must be
            // set before this check.
            if (!BeltedorGetFun.FunAdminLogin(Gh))
            {
                // Hands the not-logged-in failure JSON to AldaRaOver, the same output call each
                // web method ends with.
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("未登录系统", null));
            }
        }
        /// <summary>
        /// 读取参数数据
        /// </summary>
        /// <param name="Flbl">类别标签</param>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void GetTypeValue(string Flbl)
        {
            string strValue = "";
            string strError = "";
            bool boolSuccess = false;
            // A blank or whitespace-only label skips the lookup and fails with the parameter
            // error.
            if (Flbl.Trim().Length > 0)
            {
                strValue = HdhEnCallalorXtflsz.getCallalorFlz(Flbl);
                // An empty stored value counts as not found; example: a label "xyz" with no value
                // yields a failure message naming "xyz".
                if (strValue.Trim().Length.Equals(0))
                {
                    strError = "查不到“" + Flbl + "”信息的值！";

                }
                else
                {
                    strError = "参数查询成功！";
                    boolSuccess = true;
                }
            }
            else
            {
                strError = "参数传递错误，聚会失败！";
            }
            // On success the looked-up value becomes the JSON data and strError carries the
            // success message; on failure the data is null.
            if (boolSuccess)
            {
                strValue = AldaRaJson.JsonSuccess(strError, strValue);
            }
            else
            {
                strValue = AldaRaJson.JsonFail(strError, null);
            }
            AldaRaFun.AldaRaOver(strValue);
        }
        /// <summary>
        /// 保留参数数据
        /// </summary>
        /// <param name="CallalorFlbl">类别标签</param>
        /// <param name="CallalorFlz">当前参数值</param>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void SaveTypeValue(string CallalorFlbl, string CallalorFlz)
        {
            HdhEnCallalorXtflsz HdhEn = new HdhEnCallalorXtflsz();
            string strReturn = "";
            // Turns false only when a removed value is still in use; the loop then also sets the
            // failure reply, so the update below is skipped.
            bool canSave = true;
            // The permission key "wzcssz" guards the change; without it nothing is read or written
            // and the reply is a no-permission failure.
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "wzcssz", false))//参数设置
            {
                // Loads the stored row for this label, so HdhEn.CallalorFlz holds the old value list
                // to compare against the new one.
                HdhEn.setValue(CallalorFlbl);
                // A loaded label of two characters or fewer is treated as invalid and fails with
                // the wrong-variable message.
                if (HdhEn.CallalorFlbl.Length > 2)//防止标签为空
                {
                    // New value list split on "|", the same separator the stored list uses.
                    string[] strValueNew = CallalorFlz.Split('|');
                    // The stored list is split again on each pass; the table and column for the
                    // in-use check come from the stored row, not from the request.
                    for (int i = 0; i < HdhEn.CallalorFlz.Split('|').Length; i++)
                    {
                        // Each old "|"-separated value that is missing from the new list is a
                        // removal. It is only allowed when no row in table CallalorSsb has that
                        // value in column CallalorSszd. Example: old "a|b|c", new "a|c" checks "b"
                        // only.
                        if (!strValueNew.Contains(HdhEn.CallalorFlz.Split('|')[i]) && AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + HdhEn.CallalorSsb + " where " + HdhEn.CallalorSszd + "='" + SqlText(HdhEn.CallalorFlz.Split('|')[i]) + "'") > 0)
                        {
                            // The first blocking value ends the loop, so only that value is named
                            // in the reply.
                            strReturn = AldaRaJson.JsonFail("分类“" + HdhEn.CallalorFlz.Split('|')[i] + "”存在数据，不能删除！", null);
                            canSave = false;
                            break;
                        }
                    }
                    if (canSave)
                    {
                        // Overwrites the whole list for the label in one statement; zero affected
                        // rows gives the failure reply named with CallalorFlmc.
                        if (AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorXtflsz set CallalorFlz='" + SqlText(CallalorFlz) + "' where CallalorFlbl='" + SqlText(CallalorFlbl) + "'") > 0)
                        {
                            strReturn = AldaRaJson.JsonSuccess("分类“" + HdhEn.CallalorFlmc + "”修改成功！", null);
                        }
                        else
                        {
                            strReturn = AldaRaJson.JsonFail("分类“" + HdhEn.CallalorFlmc + "”修改失败！", null);
                        }

                    }
                }
                else
                {
                    strReturn = AldaRaJson.JsonFail("操作变量不正确，修改失败！", null);
                }
            }
            else
            {
                strReturn = AldaRaJson.JsonFail("没有操作权限，修改失败！", null);
            }
            AldaRaFun.AldaRaOver(strReturn);
        }


        /// <summary>
        /// 替换内容设置保存
        /// </summary>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void SaveLrthsz()
        {
            HdhEnCallalorLrthsz HdhEn = new HdhEnCallalorLrthsz();
            // requestValue fills the entity from the request, so CallalorId decides between insert
            // (0) and update (non-zero).
            HdhEn.requestValue();
            string strReturn;
            // Uses the permission key "yhqlgl", shared with DeleLrthsz and both replace methods.
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "yhqlgl", false))
            {
                // A return of 0 from setInsertUpdate means failure; CallalorId as read from the
                // request then picks the message, 0 meaning an insert was tried.
                if (HdhEn.setInsertUpdate(HdhEn, 0).Equals(0))
                {
                    if (HdhEn.CallalorId.Equals(0))
                    {
                        strReturn = AldaRaJson.JsonFail("新增失败！有可能值重复！", null);
                    }
                    else
                    {
                        strReturn = AldaRaJson.JsonFail("修改失败！", null);
                    }
                }
                else
                {
                    if (HdhEn.CallalorId.Equals(0))
                    {
                        strReturn = AldaRaJson.JsonSuccess("新增成功！", null);
                    }
                    else
                    {
                        strReturn = AldaRaJson.JsonSuccess("修改成功！", null);
                    }
                }
            }
            else
            {
                strReturn = AldaRaJson.JsonFail("没有操作权限，修改失败！", null);
            }
            AldaRaFun.AldaRaOver(strReturn);
        }
        /// <summary>
        /// 删除替换内容设置
        /// </summary>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void DeleLrthsz()
        {
            HdhEnCallalorLrthsz HdhEn = new HdhEnCallalorLrthsz();
            HdhEn.requestValue();
            string strReturn;
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "yhqlgl", false))
            {
                // CallalorId is an entity field formatted with ToString, so no quoting is added
                // around it in this statement.
                int intReturn = AldaRaData.ExecuteCmd("delete from " + AllVar.SjkQz() + "CallalorLrthsz where CallalorId=" + HdhEn.CallalorId.ToString());
                // Zero deleted rows, as for an id that matches no row, gives the failure reply.
                if (intReturn == 0)
                {
                    strReturn = AldaRaJson.JsonFail("删除失败！有可能值重复！", null);
                }
                else
                {
                    strReturn = AldaRaJson.JsonSuccess("删除成功！", null);
                }
            }
            else
            {
                strReturn = AldaRaJson.JsonFail("没有操作权限，删除失败！", null);
            }
            AldaRaFun.AldaRaOver(strReturn);
        }

        #region 页面基础方法
        /// <summary>
        /// 单字段批量替换
        /// </summary>
        /// <param name="strId">ID值</param>
        /// <param name="strCallalorThlx">0：普通替换（不区分大小写，支持通配符）；1：Asp.net/C#正则替换【支持分组替换】</param>
        /// <param name="nvarField">字段名称，逗号隔开(nvar)</param>
        /// <param name="strBefore">替换前的字符串</param>
        /// <param name="strAfter">替换后的字符串</param>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void ReplaceNvarLrth(string strId = "", string nvarField = "", string strBefore = "", string strAfter = "", string strCallalorThlx = "0")
        {
            // Without the permission the method replies and returns before any argument is read.
            if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "yhqlgl", false))
            {
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("没有操作权限，替换失败！", null));
                return;
            }
            int intThlx = AldaRaFun.AldaRaGetNum(strCallalorThlx);
            string strSql = "";
            int intEffect = 0;
            //检测：初始ID
            strId = AldaRaFun.AldaRaGetNum(strId).ToString();
            // strId is first reduced to its numeric value; example: if AldaRaGetNum yields 0,
            // strId becomes "1", so the update starts from the first id.
            if (AldaRaFun.AldaRaGetNum(strId) < 1)
            {
                strId = "1";
            }
            //异常检测
            if (nvarField.Trim().Length.Equals(0) || strBefore.Trim().Length.Equals(0))
            {
                // A blank field list or blank strBefore fails here; strAfter may be empty, which
                // turns the replacement into removal of strBefore.
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("处理失败，参数错误！", null));
            }
            else
            {
                string fieldValue = "";//字段值
                string whereValue = "";//条件值
                switch (intThlx)
                {
                    // Remove(0, 1) drops the first character, the leading comma the list arrives
                    // with, and SqlFields then keeps word characters and commas; example:
                    // ",CallalorNr,CallalorZy" becomes "CallalorNr,CallalorZy".
                    case 0://常规替换
                           //批量替换，使用sql
                        nvarField = SqlFields(nvarField.Remove(0, 1));
                        for (int i = 0; i < nvarField.Split(',').Length; i++)
                        {
                            // Each field gets its own SQL Replace in the SET list and its own LIKE
                            // test in the WHERE list, both using the same escaped strings.
                            fieldValue += "," + nvarField.Split(',')[i] + "=Replace(" + nvarField.Split(',')[i] + ",'" + SqlText(strBefore) + "','" + SqlText(strAfter) + "')";
                            whereValue += " or " + nvarField.Split(',')[i] + " like '%" + SqlText(strBefore) + "%'";
                        }

                        // These two Removes strip the leading comma and the leading " or"; example
                        // for fields a,b and text x: SET a=Replace(a,'x',...),b=Replace(b,'x',...)
                        // and WHERE a like '%x%' or b like '%x%'.
                        fieldValue = fieldValue.Remove(0, 1);
                        whereValue = whereValue.Remove(0, 3);
                        //大于等于当前ID
                        strSql = "update {0}CallalorWzlr set {1} where CallalorId>={2} and ({3})";
                        // The OR list sits in parentheses so the CallalorId>=strId bound applies
                        // to every LIKE test.
                        strSql = string.Format(strSql, AllVar.SjkQz(), fieldValue, strId, whereValue);
                        break;
                    case 1://正则替换
                        break;
                }
                // Only type 0 fills strSql; for any other type no statement runs, intEffect stays
                // 0 and the reply is the no-replacement failure.
                if (strSql.Trim().Length > 5)
                {
                    intEffect = AldaRaData.ExecuteCmd(strSql);
                }
                string strReturn = "";
                // intEffect is the affected row count, so a success reports how many records
                // changed.
                if (intEffect < 1)
                {
                    strReturn = AldaRaJson.JsonFail("没有替换！", null);
                }
                else
                {
                    strReturn = AldaRaJson.JsonSuccess("替换成功【共" + intEffect.ToString() + "条记录】！", null);
                }
                AldaRaFun.AldaRaOver(strReturn);
            }
        }
        /// <summary>
        /// 对文章数据表【lt字段】进行替换
        /// </summary>
        /// <param name="ntxtField">替换字段，逗号分隔，最多4个</param>
        /// <param name="pageNum">从第几页开始替换</param>
        /// <param name="strId">替换开始记录的ID值</param>
        /// <param name="strCallalorId">替换历史记录ID</param>
        /// <param name="strCount">页面替换记录条数</param>
        /// <param name="strBefore">替换前的字符串</param>
        /// <param name="strAfter">替换后的字符串</param>
        /// <param name="strCallalorThlx">0：普通替换（不区分大小写，支持通配符）；1：Asp.net/C#正则替换【支持分组替换】</param>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void ReplaceNtxtLrth(string ntxtField, int pageNum, string strId, int strCallalorId, int strCount, string strBefore, string strAfter, int pageCount = 0, string strCallalorThlx = "0")
        {
            // Without the permission the method replies and returns before any query is built.
            if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "yhqlgl", false))
            {
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("没有操作权限，替换失败！", null));
                return;
            }
            int intThlx = AldaRaFun.AldaRaGetNum(strCallalorThlx);
            // Ends as the CallalorId of the last row read on this page, or 0 if the page has no
            // rows; it is saved into the rule at the end.
            int intUpId = 0;//最大替换记录ID
            string strJson = "";
            // Holds one UPDATE per changed row; they all run together in a single ExecuteMoreCmd
            // call after the page is read.
            List<string> strSqlList = new List<string>();
            // Collects an HTML list of changed rows and rows whose replacement failed, returned as
            // nextMessage.
            StringBuilder strMessage = new StringBuilder();
            //-----------------开始替换
            BeltedorEnCallalorWzlr HdhEn = new BeltedorEnCallalorWzlr();
            // The field list keeps its leading comma so it can follow CallalorMc directly in the
            // select. Split(',')[0] is therefore empty, which is why the loop below starts at 1.
            ntxtField = SqlFields(ntxtField);
            // Selects rows from strId upward; {1} places the filtered field list directly after
            // CallalorMc.
            string sqlStr = "select CallalorId,CallalorMc{1} from {0}CallalorWzLr where  CallalorId>={2}";
            sqlStr = string.Format(sqlStr, AllVar.SjkQz(), ntxtField, AldaRaFun.AldaRaGetNum(strId));
            // Wraps the row query so each row gets a sequence number named id, which the paging
            // below selects on.
            string vSql = @"
            select 
            {2}
            id,* from({1})hdhall 
            ";
            // When AldaRaDataType is "3" the number comes from a correlated COUNT over the same
            // row query, marked SQLITE; any other type uses ROW_NUMBER over CallalorId ascending,
            // marked MSSQL.
            string rnoSql = Gh.AldaRaDataType.Equals("3") ?
                @"
            (SELECT COUNT(1) FROM (" + sqlStr + @") b WHERE b.CallalorId >= hdhall.CallalorId)  --SQLITE
            " :
                @"
            ROW_NUMBER() over(order by CallalorId asc)   --MSSQL
            ";
            vSql = string.Format(vSql, AllVar.SjkQz(), sqlStr, rnoSql);//嵌套了，只要每一步都稳稳的返回一个 二维表，那么就很简单。
            // pageCount is computed only when the caller passes 0; later calls reuse the
            // nextPageCount returned earlier. Example: 45 rows with strCount 20 gives 45/20+1 = 3
            // pages.
            if (pageCount.Equals(0))
            {
                pageCount = AldaRaData.CountCmd("select count(1) from (" + vSql + ")allSql") / strCount + 1;
            }

            // A pageNum above pageCount skips all work and leaves strJson empty.
            if (pageNum <= pageCount)
            {
                // Example: pageNum 2 with strCount 20 selects sequence numbers 21 through 40.
                int startCount = (pageNum - 1) * strCount + 1;
                int endCount = pageNum * strCount;
                using (DataTable dt = AldaRaData.GetDataTable("select * from (" + vSql + ")hdhrec where id between " + startCount + " and " + endCount))
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        //文章数据
                        HdhEn.CallalorId = AldaRaFun.AldaRaObjectToString(row["CallalorId"]);
                        HdhEn.CallalorMc = AldaRaFun.AldaRaObjectToString(row["CallalorMc"]);
                        //构造文章更新SQL
                        string vSetField = "";
                        // Each listed field is read from the row by name; changed fields are
                        // appended to vSetField as field='value' with single quotes doubled.
                        for (int i = 1; i < ntxtField.Split(',').Length; i++)
                        {
                            string strValue = AldaRaFun.AldaRaObjectToString(row[ntxtField.Split(',')[i]]);//更新字段值
                            intUpId = AldaRaFun.AldaRaGetNum(row["CallalorId"]);//当前ID值

                            switch (intThlx)
                            {
                                case 0://常规替换
                                    // Plain replacement applies only when strBefore occurs in the
                                    // value; unchanged fields are left out of the update.
                                    if (strValue.IndexOf(strBefore) > -1)
                                    {
                                        strValue = strValue.Replace(strBefore, strAfter);
                                        vSetField += "," + ntxtField.Split(',')[i] + "='" + strValue.Replace("'", "''") + "'";
                                    }
                                    break;
                                case 1://正则替换
                                    try
                                    {
                                        // strBefore is used as a .NET regular expression and
                                        // strAfter as its replacement pattern, so group references
                                        // such as $1 are expanded.
                                        if (System.Text.RegularExpressions.Regex.IsMatch(strValue, strBefore, System.Text.RegularExpressions.RegexOptions.Compiled))
                                        {
                                            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(strBefore);//创建Regex实例r
                                            string strValueNew = regex.Replace(strValue, strAfter);
                                            //如果内容发生了变化
                                            if (!strValue.Equals(strValueNew) && strValueNew.Trim().Length > 30)
                                            {
                                                // A result is kept only if it differs from the old
                                                // value and its trimmed length is over 30; example:
                                                // a 25-character result is dropped and the field is
                                                // not updated.
                                                strValue = strValueNew;//替换正则替换后的值
                                                vSetField += "," + ntxtField.Split(',')[i] + "='" + strValue.Replace("'", "''") + "'";
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // A failure clears every field gathered for this row so
                                        // far and logs the row's id and title with an exception
                                        // note; the loop still goes on to the next field.
                                        vSetField = "";
                                        strMessage.Append("<br>" + AldaRaFun.AldaRaGetNum(row["CallalorId"]) + "、" + HdhEn.CallalorMc + "[当前文章替换异常]");
                                    }
                                    break;
                            }

                        }
                        //如果有信息需要更新，开始构造sql语句
                        if (vSetField.Trim().Length > 0)
                        {
                            // Rows with at least one changed field get one UPDATE keyed by
                            // CallalorId, after the leading comma of vSetField is removed.
                            string updateSql = "update " + AllVar.SjkQz() + "CallalorWzlr set " + vSetField.Remove(0, 1) + " where CallalorId=" + HdhEn.CallalorId;
                            strMessage.Append("<br>" + AldaRaFun.AldaRaGetNum(row["CallalorId"]) + "、" + HdhEn.CallalorMc);
                            strSqlList.Add(updateSql);
                        }

                    }
                }

                // Pauses 50 ms after the page is read and before the updates run.
                System.Threading.Thread.Sleep(50);
                //构造输出信息
                if (strSqlList == null)
                {
                    if (pageCount >= pageNum + 1)
                    {
                        strJson = AldaRaJson.JsonSuccess("<br>=>当前第" + pageNum + "页没有替换记录！", new { nextPageNum = pageNum + 1, nextId = strId, nextCount = strCount, nextMessage = strMessage, nextPageCount = pageCount });
                    }
                    else
                    {
                        strJson = AldaRaJson.JsonFail("<br>=>当前第" + pageNum + "页没有替换记录！<br>所有记录替换完成！", null);
                    }
                }
                else
                {
                    // Runs every collected statement; intEffect picks between the replaced and
                    // nothing-replaced messages.
                    int intEffect = AldaRaData.ExecuteMoreCmd(strSqlList);
                    // While pages remain, the reply is a success whose data holds the next page
                    // number, the same start id, count and page total, and this page's messages,
                    // ready to be passed back on the next call.
                    if (pageCount >= pageNum + 1)
                    {
                        if (intEffect > 0)
                        {
                            strJson = AldaRaJson.JsonSuccess("<br>=>当前第" + pageNum + "页替换成功。", new { nextPageNum = pageNum + 1, nextId = strId, nextCount = strCount, nextMessage = strMessage, nextPageCount = pageCount });
                        }
                        else
                        {
                            strJson = AldaRaJson.JsonSuccess("<br>=>当前第" + pageNum + "页没有替换记录！", new { nextPageNum = pageNum + 1, nextId = strId, nextCount = strCount, nextMessage = strMessage, nextPageCount = pageCount });
                        }
                    }
                    else
                    {
                        // On the last page, a page without changes gives a failure with null data,
                        // so no next-call arguments are returned.
                        if (intEffect > 0)
                        {
                            strJson = AldaRaJson.JsonSuccess("<br>=>当前第" + pageNum + "页替换成功。所有记录已经更新完毕！", new { nextPageNum = pageNum + 1, nextId = strId, nextCount = strCount, nextMessage = strMessage, nextPageCount = pageCount });
                        }
                        else
                        {
                            strJson = AldaRaJson.JsonFail("<br>=>当前第" + pageNum + "页没有替换记录！所有记录已经更新完毕！", null);
                        }
                    }
                }

                // Saves the last processed CallalorId into rule strCallalorId's CallalorZjbh, only if a
                // row was processed and a rule id was given.
                if (intUpId > 0 && strCallalorId > 0)
                {
                    //日志文件处理
                    sqlStr = "update " + AllVar.SjkQz() + "CallalorLrthsz set CallalorZjbh=" + intUpId + " where CallalorId=" + strCallalorId;
                    AldaRaData.ExecuteCmd(sqlStr);
                }
            }
            // Sends strJson, which is empty when pageNum was above pageCount.
            AldaRaFun.AldaRaOver(strJson);
        }
        /// <summary>
        /// 取消推送
        /// (3.8.3开始使用2019-10-4)
        /// (3.9.6重构2020-8-24)
        /// </summary>
        /// <param name="id">从当前ID开始到最大ID间的记录</param>
        /// <param name="bl">1判断头条 2判断推荐（详见分类参数）</param>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void CancelSend(int id, int bl)
        {
            string str = "";
            // Both id and bl must be positive; otherwise no statement runs and the reply names the
            // id or type error.
            if (id > 0 && bl > 0)
            {
                //头条 推荐
                string sslist = "|CallalorXzhYn|CallalorBingYn";
                // bl selects the column by index: 1 is CallalorXzhYn and 2 is CallalorBingYn. Index 0
                // is the empty entry before the first "|", and bl above 2 throws.
                int _intEffec = AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorWzlr set " + sslist.Split('|')[bl] + "=null where CallalorId>=" + id);
                // Zero affected rows, such as for an id above every record, gives the failure
                // reply.
                if (_intEffec > 0)
                {
                    str = AldaRaJson.JsonSuccess("取消从“" + id + "”开始到结尾的推送成功！", null);
                }
                else
                {
                    str = AldaRaJson.JsonFail("取消失败，数据库操作错误！", null);
                }
            }
            else
            {
                str = AldaRaJson.JsonFail("取消失败，ID或类型错误！", null);
            }
            AldaRaFun.AldaRaOver(str);
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes so the value can sit inside a '...' SQL literal; example: it's
            // becomes it''s. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 字段列表只保留字母数字下划线和逗号
        /// </summary>
        private static string SqlFields(string value)
        {
            // Removes every character that is neither a word character nor a comma, so spaces,
            // quotes, brackets and dots are dropped; example: ",a b;c" becomes ",abc". The leading
            // comma survives, which ReplaceNtxtLrth relies on.
            return value == null ? null : System.Text.RegularExpressions.Regex.Replace(value, @"[^\w,]", "");
        }
        #endregion
    }
}
