/*
 * Renders the admin pages for income and expense (收支) records and builds the SQL behind their
 * list, export and paging. BeltedorFinanceMain branches on the request's CallalorType to one of
 * four pages: a read-only detail table, an Excel export, an add/edit form with its save script, or
 * the list page template. It checks permissions before each one. The query builders nest.
 * BeltedorFinanceMainGetSqlCondition wraps the record source from BeltedorEnCallalorCwsz.getSql in
 * a where clause built from the request filters. BeltedorFinanceMainGetSql selects and aliases its
 * columns, BeltedorFinanceMainGetSqlField renames those aliases, and BeltedorFinanceMainGetSqlPage
 * counts and slices the result. Every date expression has two forms chosen by Gh.AldaRaDataType:
 * SQLite functions for "3" and SQL Server functions otherwise.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.PrivaNix.HdhSys;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using TalraRa.BeltedorModel;
using PrideRen.Public;
using BrimeRix.HdhShare;
using AldaRaSub;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;

namespace BrimeRix.BeltedorAdmin
{
    /// <summary>
    /// Holds only static methods and keeps no state between calls, so each request rebuilds its
    /// entity objects and SQL from the request and from Gh.
    /// </summary>
    public class BeltedorFinance
    {
        /// <summary>
        /// Builds the HTML for one finance page and returns it. Only the detail and add branches
        /// always put markup into sb, and the export branch does so only for its filter dialog.
        /// Refusals and the list page are sent through AldaRaFun or AldaRaVoid calls instead, so
        /// the returned string can be empty. Gh supplies the current user's admin key, the site
        /// root path and the rights checks used throughout.
        /// </summary>
        public static string BeltedorFinanceMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            StringBuilder sb = new StringBuilder();

            // Its CallalorCwid decides whether the add branch treats the record as new (0) or
            // loads a stored one. Its fields fill both the detail table and the form.
            BeltedorEnCallalorCwsz hedCwxx = new BeltedorEnCallalorCwsz(); //收支基本信息
            // Loaded only in the add branch, and only when a linked contract names a customer. For
            // a new record it supplies the customer name, customer id and follow-up person shown
            // on the form.
            BeltedorEnCallalorKhxx hedKhxx = new BeltedorEnCallalorKhxx();
            // In the add branch this is filled from the request. When a linked sign order points
            // at a contract, it is reloaded from that contract id.
            BeltedorEnCallalorKhht hedHt = new BeltedorEnCallalorKhht(); //合同基本信息
            BeltedorEnCallalorKhqd hedQd = new BeltedorEnCallalorKhqd(); //签单基本信息
            BeltedorEnCallalorKhsh hedSh = new BeltedorEnCallalorKhsh(); //售后基本信息
            // Caption prefix placed before labels such as 名称, 金额 and 日期. The detail branch fixes
            // it to 收支, and the add branch takes it from the BeltedorCwszlx enum name of the
            // record type.
            string sGlbq;
            // The add branch wraps these in select tags. The default branch clears them and keeps
            // only the option elements for the template.
            StringBuilder sbSzlb = new StringBuilder();
            StringBuilder sbSzfs = new StringBuilder();
            StringBuilder sbSzzt = new StringBuilder();
            // Both lists come from system settings as pipe-separated strings: for example "A|B"
            // becomes two options, A and B. An empty or blank setting yields no options at all.
            string sSzlb = HdhEnCallalorXtflsz.getCallalorFlz("donforcwszdonforszlb");
            string sSzfs = HdhEnCallalorXtflsz.getCallalorFlz("donforcwszdonforszfs");
            // Carries the list filters read from the request: customer id, date range code, type,
            // status, category, method, search field, search text and paging. The export branch
            // and the SQL builders read it.
            BeltedorEnCrmRequest heKhRequest = new BeltedorEnCrmRequest();
            heKhRequest.requestValue();
            // The detail branch compares this with the record's follow-up person when the user
            // lacks syszgl.
            string sAdmin = Gh.GhCallalorBeltedor.Glcy.Admin;
            // Reads the record id and posted fields before the switch, so every branch sees them.
            // For an existing record, setValue then loads the stored data for that id.
            hedCwxx.requestValue();
            // Any CallalorType other than detail, out or add falls through to the default list
            // page.
            switch (Hegr.CallalorType)
            {
                case "detail":
                    {
                        sGlbq = "收支";
                        HdhStruct.AdminRightTop("", "");
                        // setValue replaces the request values with the stored record for
                        // CallalorCwid. The ownership test below therefore uses the stored
                        // follow-up person, not a posted one.
                        hedCwxx.requestValue();
                        hedCwxx.setValue(Gh, hedCwxx.CallalorCwid);
                        // Two conditions must both hold. The listed finance rights must pass
                        // AdminIsDemoIsTrue, and either the user holds syszgl or the record's
                        // CallalorGjr equals the user's own admin key. For example, a user without
                        // syszgl who opens a record followed by someone else gets the refusal
                        // message.
                        if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,cwszsc,cwszck,cwszdc,cwszsh,cwshxg", true) || (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "syszgl", false) && hedCwxx.CallalorGjr != sAdmin))
                        {
                            AldaRaFun.AldaRaOver("没有查看财务收支的权限！");
                            // Breaking here skips the table, so a refused detail request returns
                            // an empty string.
                            break;
                        }
                        // Every text value is HTML-encoded before insertion, but the amount is
                        // written as its value. The 预计回款 row appears only when CallalorDclrq is
                        // longer than five characters after trimming, so an empty or short value
                        // hides it.
                        sb.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                        sb.Append(@"
                            <tr>
                            <td class='xhx' width='120' ><span>客户名称:*</span></td>
                            <td id='beltedorKhmc'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorKhmc) + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>客户联系人:*</span></td>
                            <td>" + HttpUtility.HtmlEncode(hedCwxx.CallalorKhlxrxm) + @"</td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>" + sGlbq + @"名称:*</span></td>
                            <td>
                             " + HttpUtility.HtmlEncode(hedCwxx.CallalorSzmc) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>" + sGlbq + @"金额:*</span></td>
                            <td>
                             " + hedCwxx.CallalorSzje + @"
                            </td>
                            </tr>
                            " + (hedCwxx.CallalorDclrq.Trim().Length > 5
                                ? @"
                              <tr > 
                              <td class='xhx'><span>预计回款:*</span></td>
                              <td colspan = '2' >
                              " + HttpUtility.HtmlEncode(hedCwxx.CallalorDclrq) + @"
                              </td>
                              </tr>
                            "
                                : "") + @"
                              <tr > 
                              <td class='xhx'><span>" + sGlbq + @"日期:*</span></td>
                              <td colspan = '2' >
                               " + HttpUtility.HtmlEncode(hedCwxx.CallalorSzrq) + @"
                              </td>
                              </tr>
                            <tr >
                            <td class='xhx'><span>" + sGlbq + @"类别:*</span></td>
                            <td colspan = '2' >
                            " + HttpUtility.HtmlEncode(hedCwxx.CallalorSzlb) + @"
                            </td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>" + sGlbq + @"方式:*</span></td>
                            <td colspan = '2' >
                            " + HttpUtility.HtmlEncode(hedCwxx.CallalorSzfs) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>" + sGlbq + @"单号:*</span></td>
                            <td colspan = '2' >
                            " + HttpUtility.HtmlEncode(hedCwxx.CallalorSzdh) + @"
                            </td>
                            </tr>
                             <tr>
                            <td class='xhx'><span>" + sGlbq + @"备注:</span></td>
                            <td colspan = '2' >
                             " + HttpUtility.HtmlEncode(hedCwxx.CallalorSzbj) + @"
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx' width='120' ><span>关联合同:</span></td>
                            <td id='beltedorHtmc'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorHtmc) + @"</td>
                            </tr>
                             <tr>
                            <td class='xhx' width='90' ><span>签单项目:</span></td>
                            <td id='beltedorQdxm'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorQdxm) + @"</td>
                            </tr>
                             <tr>
                            <td class='xhx' width='90' ><span>售后服务项目:</span></td>
                            <td id='beltedorQdxm'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorShfwxm) + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>跟进人:*</span></td>
                            <td >" + HttpUtility.HtmlEncode(hedCwxx.CallalorGjrxm) + @"</td>
                            </tr>

                           ");
                        // Closes the single table. The detail page has no form inputs and no save
                        // script.
                        sb.Append("</table>\n");
                        break;
                    }
                case "out":
                    { //导出数据
                        // Export needs the qdjxdc right. A request with CallalorThree set to ok
                        // produces the file; any other request only shows the column and filter
                        // dialog.
                        if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdjxdc", false))
                        {
                            if (Hegr.CallalorThree == "ok")
                            {
                                // Wraps the full list query and puts id first under the alias 编号,
                                // the first caption in the header list below. The where clause
                                // comes from heKhRequest, which was read from this same request.
                                string sql = "select id 编号,* from (" + BeltedorFinanceMainGetSql(heKhRequest, Gh) + ")hdhcmsall";
                                // The name carries the current day as yyyyMMdd, so every export
                                // made on the same day gets the same file name.
                                string sFileName = "财务收支导出" + System.DateTime.Now.ToString("yyyyMMdd") + ".xls";
                                // HdhDataOutHandle receives the finished query and file name and
                                // handles the output.
                                HdhModePub.HdhDataOutHandle(Hegr, Gh, sql, sFileName); //excel数据处理导出
                            }
                            else
                            {
                                string sHeadFilter = "编号,收支单号,收支名称,收支金额,收支日期,待处理日期,收支类别,收支方式,收支备注,跟进人,录入人员,录入时间,审核人,审核时间,收支状态,收支类型,客户名称,客户联系人,合同名称,合同编号,签单项目,签单流水号,售后服务项目";
                                // Hidden inputs carry the current filter values into the dialog:
                                // range code, status, type, category, method, search field and
                                // search text.
                                string sBotFilter = HdhStruct.BtnSubHide("beltedorGllx", heKhRequest.beltedorGllx.ToString())
                                    + HdhStruct.BtnSubHide("beltedorShzt", heKhRequest.beltedorShzt.ToString())
                                    + HdhStruct.BtnSubHide("beltedorSzlx", heKhRequest.beltedorSzlx.ToString())
                                    + HdhStruct.BtnSubHide("beltedorSzlb", heKhRequest.beltedorSzlb.ToString())
                                    + HdhStruct.BtnSubHide("beltedorSzfs", heKhRequest.beltedorSzfs.ToString())
                                    + HdhStruct.BtnSubHide("beltedorSslx", heKhRequest.beltedorSslx.ToString())
                                    + HdhStruct.BtnSubHide("beltedorSsz", heKhRequest.beltedorSsz.ToString());
                                // The dialog markup is the only output of this first export step,
                                // and it is returned through sb.
                                sb.Append(HdhModePub.HdhDataOutWebFace(Hegr, Gh, sBotFilter, sHeadFilter)); //excel数据joson弹窗筛选
                            }
                        }
                        else
                        {
                            // Without qdjxdc nothing is added to sb, so the method returns an
                            // empty string after this message.
                            AldaRaFun.AldaRaOver("没有导出数据的权限！");
                        }
                        break;
                    }
                case "add":
                    {
                        // Entry and editing need cwszlr, cwszxg or khqdsk as checked by
                        // AdminIsDemoIsTrue. The same check is repeated for each field below to
                        // choose between an editable input and a hidden input shown as plain text.
                        if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false))
                        {
                            HdhStruct.AdminRightTop("", "");
                            hedCwxx.requestValue();
                            // Defaults for a bare request: type 1 and status 2. Type 1 is the case
                            // this code treats as incoming money: it gets the SR number prefix and
                            // the 预计回款 caption, while other types get ZC and 预计付款.
                            if (hedCwxx.CallalorSzlx == 0) { hedCwxx.CallalorSzlx = 1; }
                            if (hedCwxx.CallalorSzzt == 0) { hedCwxx.CallalorSzzt = 2; }
                            // A new record gets a generated number and today's date. The number is
                            // "SR" for type 1 or "ZC" for any other type, followed by
                            // AldaRaGetDateToString(3, 2).
                            if (hedCwxx.CallalorCwid == 0)
                            {
                                hedCwxx.CallalorSzdh = (hedCwxx.CallalorSzlx.Equals(1) ? "SR" : "ZC") + AldaRaFun.AldaRaGetDateToString(3, 2);
                                hedCwxx.CallalorSzrq = DateTime.Now.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                // An existing record is loaded from storage, replacing the type
                                // and status defaults set just above when the stored record has
                                // its own.
                                hedCwxx.setValue(Gh, hedCwxx.CallalorCwid);
                            }
                            // The contract, sign order and after-sales ids come from the request,
                            // so the form can be opened already linked to one of them.
                            hedHt.requestValue();
                            hedQd.requestValue();
                            hedSh.requestValue();
                            // Order matters here: each linked item rewrites the suggested name, so
                            // the last one present wins. A sign order that points at a contract
                            // loads that contract, which makes the next line run as well and
                            // replace the order-based name with the contract-based one. An
                            // after-sales link overrides both. Example: Qdid 5 whose contract is 9
                            // ends with the name built from contract 9, unless Shid is also given.
                            if (hedQd.CallalorQdid > 0) { hedQd.setValue(Gh, hedQd.CallalorQdid); hedCwxx.CallalorSzmc = hedQd.CallalorQdxm + hedQd.CallalorQdlsh + "收款"; if (hedQd.CallalorHtid > 0) { hedHt.setValue(Gh, hedQd.CallalorHtid); } }
                            if (hedHt.CallalorHtid > 0) { hedHt.setValue(Gh, hedHt.CallalorHtid); hedCwxx.CallalorSzmc = hedHt.CallalorHtmc + "合同" + hedHt.CallalorHtbh + "收款"; }
                            if (hedSh.CallalorShid > 0) { hedSh.setValue(Gh, hedSh.CallalorShid); hedCwxx.CallalorSzmc = "售后项目【" + hedSh.CallalorFgwt + "】的收款"; }
                            // The customer is taken only from the contract entity. Without a
                            // contract link hedKhxx is never loaded, and a new record shows its
                            // unloaded values.
                            if(hedHt.CallalorKhid > 0)
                            {
                                hedKhxx.setValue(Gh, hedHt.CallalorKhid);
                            }

                            // Enum.GetName returns null for a value that has no enum member, and
                            // concatenating null gives an empty prefix in the captions.
                            sGlbq = Enum.GetName(typeof(BeltedorCwszlx), hedCwxx.CallalorSzlx);
                            // For a new record with status 1, the expected date is set five days
                            // ahead and the actual date is cleared. The form then shows the
                            // expected-date row, because of the condition on its row.
                            if (hedCwxx.CallalorCwid <= 0)
                            {
                                if (hedCwxx.CallalorSzzt.Equals(1)) { hedCwxx.CallalorDclrq = DateTime.Now.AddDays(5).ToString("yyyy-MM-dd"); hedCwxx.CallalorSzrq = ""; }
                            }

                            // Contact select. The first option has an empty value, so leaving it
                            // unselected posts an empty CallalorKhlxr.
                            StringBuilder sbchoicelxr = new StringBuilder();
                            sbchoicelxr.Append("<select size=1 lay-search name='CallalorKhlxr' id='beltedorKhlxr'>");
                            sbchoicelxr.Append("<option value='' >请选择</option>");
                            // Contacts are listed only when the record already names a customer.
                            // Each option's value is the contact's CallalorYh, shown as name
                            // followed by mobile number in brackets. The option equal to
                            // CallalorKhlxr is preselected, using an exact case-sensitive
                            // comparison.
                            if (hedCwxx.CallalorKhid > 0)
                            {
                                string sSql = "select CallalorYh,CallalorXm,CallalorSj from " + AllVar.SjkQz() + "CallalorHysj where CallalorBdkhid=" + hedCwxx.CallalorKhid;
                                // The using block disposes the DataTable once the options have
                                // been written.
                                using (DataTable dtCmd = AldaRaData.GetDataTable(sSql))
                                {
                                    foreach (DataRow drItem in dtCmd.Rows)
                                    {
                                        string sUsername = AldaRaFun.AldaRaObjectToString(drItem["CallalorYh"]);
                                        string sPeoples = AldaRaFun.AldaRaObjectToString(drItem["CallalorXm"]);
                                        string sMobil = AldaRaFun.AldaRaObjectToString(drItem["CallalorSj"]);
                                        sbchoicelxr.Append("<option value='" + HttpUtility.HtmlEncode(sUsername) + "' " + (hedCwxx.CallalorKhlxr.Equals(sUsername) ? " selected " : "") + ">" + HttpUtility.HtmlEncode(sPeoples) + "(" + HttpUtility.HtmlEncode(sMobil) + ")</option>");
                                    }
                                }
                            }
                            sbchoicelxr.Append("</select>");

                            // Category select. An option is preselected only on an exact match
                            // with the stored category. If the stored value is no longer in the
                            // setting, no option is marked and the browser shows the first one.
                            sbSzlb.Append("<select size=1 name='CallalorSzlb' id='beltedorSzlb' required>");
                            if (sSzlb.Trim().Length > 0)
                            {
                                string[] Fields = sSzlb.Split('|');
                                for (int i = 0; i < Fields.Length; i++)
                                {
                                    string cKey = Fields[i];
                                    sbSzlb.Append("<option value='" + HttpUtility.HtmlEncode(cKey) + "' " + (hedCwxx.CallalorSzlb.Equals(cKey) ? " selected " : "") + ">" + HttpUtility.HtmlEncode(cKey) + "</option>");
                                }
                            }
                            sbSzlb.Append("</select>");

                            // Method select, built the same way from the CallalorSzfs setting and
                            // matched exactly against the stored method.
                            sbSzfs.Append("<select size=1 name='CallalorSzfs' id='beltedorSzfs' required>");
                            if (sSzfs.Trim().Length > 0)
                            {
                                string[] Fields = sSzfs.Split('|');
                                for (int i = 0; i < Fields.Length; i++)
                                {
                                    string cKey = Fields[i];
                                    sbSzfs.Append("<option value='" + HttpUtility.HtmlEncode(cKey) + "' " + (hedCwxx.CallalorSzfs.Equals(cKey) ? " selected " : "") + ">" + HttpUtility.HtmlEncode(cKey) + "</option>");
                                }
                            }
                            sbSzfs.Append("</select>");

                            // Without the cwszsh right, status travels as a hidden input holding
                            // the current value. With it, this is replaced by a table row
                            // containing a select under the same name.
                            string sSzzt = "<input type='hidden' name='CallalorSzzt' id='beltedorSzzt' value='" + hedCwxx.CallalorSzzt + "' />";
                            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszsh", false))
                            {
                                // Clearing makes sure the status builder holds only this select,
                                // even though it was created empty at the top of the method.
                                sbSzzt.Clear();
                                sbSzzt.Append("<select size=1 name='CallalorSzzt' id='beltedorSzzt' required>");
                                // This reads CallalorSzzt straight from the request, not from the
                                // record. If the request carries 1, the select offers only 已审核.
                                // Otherwise it lists every BeltedorCwszzt member except 已审核, with
                                // the current status preselected.
                                if (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSzzt", 0)) != 1)
                                {
                                    foreach (BeltedorCwszzt sSzzty in Enum.GetValues(typeof(BeltedorCwszzt)))
                                    {
                                        if (sSzzty != BeltedorCwszzt.已审核)
                                        {
                                            sbSzzt.Append("<option value='" + ((int)sSzzty).ToString() + "' " + (hedCwxx.CallalorSzzt.Equals((int)sSzzty) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorCwszzt), sSzzty) + "</option>");
                                        }
                                    }
                                }
                                else
                                {
                                    sbSzzt.Append("<option value='" + ((int)BeltedorCwszzt.已审核).ToString() + "'>" + Enum.GetName(typeof(BeltedorCwszzt), BeltedorCwszzt.已审核) + "</option>");
                                }
                                sbSzzt.Append("</select>");
                                sSzzt = @"
                              <tr > 
                              <td class='xhx'><span>a审核状态:*</span></td>
                              <td colspan = '2' >
                               " + sbSzzt.ToString() + @"
                              </td>
                              </tr>
                              ";
                            }


                            // Most rows follow one pattern: with the entry rights the field is an
                            // input, and without them a hidden input carries the value and the
                            // value is shown as text. The customer, contract, sign order,
                            // after-sales and follow-up ids travel in hidden inputs that the
                            // selection dialogs fill in.
                            sb.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                            // Existing records (CallalorCwid > 0) show their stored names, while
                            // new ones show the entities loaded above. For the customer id of an
                            // existing record, a positive ParaKhid from the request takes
                            // precedence over the stored one. The expected-date row shows when the
                            // record is new with status 1, or when CallalorDclrq is longer than
                            // five characters (&& binds before ||); otherwise the date goes in a
                            // hidden input. Clearing the customer also clears contract, sign order
                            // and after-sales.
                            sb.Append(@"
                            <tr>
                            <td class='xhx' width='120' ><span>客户名称:*</span></td>
                            <td id='beltedorKhmc'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorCwid > 0 ? hedCwxx.CallalorKhmc : hedKhxx.CallalorKhmc) + @"</td>
                            <td width='200'>
                            " + (heKhRequest.ParaKhid.Equals(0) && BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? @"
                            <input type='button' class='layui-btn' value='选择客户' onclick=""BeltedorOpenOrClose('hdhchoicekh')"" />
                            <input type='button' class='layui-btn layui-btn-danger ' value='清除客户' onclick=""beltedorChoice(',beltedorKhmc,html|0,beltedorKhid,value|,beltedorHtmc,html|0,beltedorHtid,value|,beltedorQdxm,html|0,beltedorQdid,value|,beltedorShxm,html|0,beltedorShid,value','','/')"" />
                            " : "") + @"
                            <input class='layui-input' type='hidden' name='CallalorKhid' required id='beltedorKhid' value='" + (hedCwxx.CallalorCwid > 0 ? (heKhRequest.ParaKhid > 0 ? heKhRequest.ParaKhid : hedCwxx.CallalorKhid) : hedKhxx.CallalorKhid) + @"' ></td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>客户联系人:*</span></td>
                            " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? @"
                            <td  colspan = '2' >" + sbchoicelxr.ToString() + @"</td>
                            " : @"
                            <td colspan = '2' ><input type='hidden' name='CallalorKhlxr' id='beltedorKhlxr'  value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorKhlxr) + @"'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorKhlxrxm) + @"</td>
                            ") + @"
                            </tr>
                            <tr > 
                            <td class='xhx'><span>收支单号:*</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? @"<input class='layui-input' type='text' name='CallalorSzdh' id='beltedorSzdh' required value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzdh) + @"'>" :
                                        @"<input type='hidden' name='CallalorSzdh' id='beltedorHtbh'  value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzdh) + @"'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzdh)
                                        ) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>" + sGlbq + @"名称:*</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? @"<input class='layui-input' type='text' name='CallalorSzmc' id='beltedorSzmc' required value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzmc) + @"'>" : @"<input type='hidden' name='CallalorSzdh' id='beltedorSzmc'  value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzmc) + @"'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzmc)) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>" + sGlbq + @"金额:*</span></td>
                            <td colspan = '2' >
                             " + (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? @"<input type='hidden' name='CallalorSzje' id='beltedorSzje'  value='" + hedCwxx.CallalorSzje.ToString() + @"'>" + hedCwxx.CallalorSzje.ToString() :
                                                                                                                @"<input class='layui-input' type='text' name='CallalorSzje' id='beltedorSzje' required value='" + hedCwxx.CallalorSzje.ToString() + @"'>"
                                                        ) + @"
                            </td>
                            </tr>
                            " + (hedCwxx.CallalorCwid == 0 && hedCwxx.CallalorSzzt == 1 || hedCwxx.CallalorDclrq.Trim().Length > 5 ? @"
                              <tr > 
                              <td class='xhx'><span>" + (hedCwxx.CallalorSzlx == 1 ? "预计回款" : "预计付款") + @":*</span></td>
                              <td colspan = '2' >
                               " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? @"<input class='layui-input' type='date' name='CallalorDclrq' id='beltedorDclrq' required value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorDclrq) + @"'>" : @"<input type='hidden' name='CallalorDclrq' id='beltedorDclrq'  value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorDclrq) + @"'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorDclrq)) + @"
                              </td>
                              </tr>
                              
                            " : $"<input type='hidden' name='CallalorDclrq' id='beltedorDclrq'  value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorDclrq) + @"'>") + @"

                              <tr > 
                              <td class='xhx'><span>" + sGlbq + @"日期:*</span></td>
                              <td colspan = '2' >
                               " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? @"<input class='layui-input' type='date' name='CallalorSzrq' id='beltedorSzrq' required value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzrq) + @"'>" :
                                        @"<input type='hidden' name='CallalorSxrq' id='beltedorSxrq'  value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzrq) + @"'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzrq)
                                        ) + @"
                              </td>
                              </tr>
                            <tr >
                            <td class='xhx'><span>" + sGlbq + @"类别:*</span></td>
                            <td colspan = '2' >
                            " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? sbSzlb.ToString() : "<input type='hidden' name='CallalorSzlb' id='beltedorSzlb'  value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzlb) + "'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzlb)) + @"
                            </td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>" + sGlbq + @"方式:*</span></td>
                            <td colspan = '2' >
                            " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? sbSzfs.ToString() : "<input type='hidden' name='CallalorSzfs' id='beltedorSzfs'  value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzfs) + "'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzfs)) + @"
                            </td>
                            </tr>
                             <tr>
                            <td class='xhx'><span>" + sGlbq + @"备注:</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? @"<textarea name='CallalorSzbj' id='beltedorSzbj' placeholder='请输入内容' class='layui-textarea'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzbj) + "</textarea>" : "<input type='hidden' name='CallalorSzbj' id='beltedorSzbj'  value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzbj) + "'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorSzbj)) + @"
                            </td>
                            </tr>
                            " + sSzzt + @"
                            <tr>
                            <td class='xhx' width='120' ><span>关联合同:</span></td>
                            <td id='beltedorHtmc'>" + HttpUtility.HtmlEncode(hedCwxx.CallalorCwid > 0 ? hedCwxx.CallalorHtmc : hedHt.CallalorHtmc) + @"</td>
                            <td width='200'>
                            " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khhtsk", false) ? @" 
                            <input type='button' class='layui-btn' value='选择合同' onclick=""BeltedorOpenOrClose('hdhcmshtxz')"" />
                            <input type='button' class='layui-btn layui-btn-danger ' value='清除合同' onclick=""beltedorChoice(',beltedorHtmc,html|0,beltedorHtid,value|,beltedorQdxm,html|0,beltedorQdid,value','','/')"" />
                            " : "") + @"
                            <input class='layui-input' type='hidden' name='CallalorHtid' required id='beltedorHtid' value='" + (hedCwxx.CallalorHtid > 0 ? hedCwxx.CallalorHtid : hedHt.CallalorHtid) + @"' ></td>
                            </tr>
                             <tr>
                            <td class='xhx' width='90' ><span>签单项目:</span></td>
                            <td id='beltedorQdxm'>" + HttpUtility.HtmlEncode(hedQd.CallalorQdid > 0 ? hedQd.CallalorQdxm : hedCwxx.CallalorQdxm) + @"</td>
                            <td width='280'>
                            " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? @" 
                            <input type='button' class='layui-btn' value='选择签单' onclick=""BeltedorOpenOrClose('hdhchoiceqd')"" />
                            <input type='button' class='layui-btn layui-btn-danger ' value='清除签单' onclick=""beltedorChoice(',beltedorQdxm,html|0,beltedorQdid,value','','/','')"" />
                            " : "") + @"
                            <input class='layui-input' type='hidden' name='CallalorQdid' id='beltedorQdid' value='" + ((hedQd.CallalorQdid > 0 ? hedQd.CallalorQdid : hedCwxx.CallalorQdid)) + @"' ></td>
                            </tr>
                             <tr>
                            <td class='xhx' width='90' ><span>售后项目:</span></td>
                            <td id='beltedorShxm'>" + HttpUtility.HtmlEncode(hedSh.CallalorShid > 0 ? hedSh.CallalorFgwt : hedCwxx.CallalorShfwxm) + @"</td>
                            <td width='280'> 
                            " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,shxmsk", false) ? @" 
                            <input type='button' class='layui-btn' value='选择售后' onclick=""BeltedorOpenOrClose('hdhchoicesh')"" />
                            <input type='button' class='layui-btn layui-btn-danger ' value='清除售后' onclick=""beltedorChoice(',beltedorShxm,html|0,beltedorShid,value','','/')"" />
                            " : "") + @"
                            <input class='layui-input' type='hidden' name='CallalorShid' id='beltedorShid' value='" + ((hedSh.CallalorShid > 0 ? hedSh.CallalorShid : hedCwxx.CallalorShid)) + @"' >
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>业务跟进人:*</span></td>
                            <td ><input type='text' name='CallalorGjrxm' id='beltedorGjrxm' value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorCwid > 0 ? hedCwxx.CallalorGjrxm : hedKhxx.CallalorGjrxm) + @"'></td>
                            <td width='200'>
                            " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? @" 
                            <input type = 'button' class='layui-btn' value='选择业务员' onclick=""BeltedorOpenOrClose('hdhchoicegjr')"" />
                            <input type='button' class='layui-btn layui-btn-danger ' value='清除业务' onclick=""beltedorChoice(',beltedorGjrxm,value|,beltedorGjr,value','','/')"" />
                            " : "") + @"
                            <input class='layui-input' type='hidden' name='CallalorGjr' id='beltedorGjr' value='" + HttpUtility.HtmlEncode(hedCwxx.CallalorCwid > 0 ? hedCwxx.CallalorGjr : hedKhxx.CallalorGjr) + @"' required>
                            </td>
                            </tr>

                           ");
                            // A second table holds the save button, whose click runs
                            // beltedorFinancesave defined in the script below.
                            sb.Append("</table>\n");
                            sb.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                            sb.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='beltedorFinancesave()' class='antjk'></td></tr>\n");
                            // The script posts whatever id is here, which is 0 for a new record
                            // and the stored id for an edit.
                            sb.Append("<input type='hidden' name='CallalorCwid' id='beltedorCwid' value='" + hedCwxx.CallalorCwid + "' />");
                            // The type has no visible field, so this hidden value is the type the
                            // script posts, after the defaults set above.
                            sb.Append("<input type='hidden' name='CallalorSzlx' id='beltedorSzlx' value='" + hedCwxx.CallalorSzlx + "' />");
                            sb.Append("</table>\n");
                            sb.Append("<div class='hdhmarginbottom50'></div>");
                            HdhStruct.AdminRightFot("divelse", "38px");

                            //添加窗口展示数据
                            sb.Append(
                                BeltedorOaOpenWin.BeltedorOaOpenWinChoiceCustomer(Gh, ",beltedorHtmc,html|0,beltedorHtid,value|,beltedorQdxm,html|0,beltedorQdid,value|,beltedorShxm,html|0,beltedorShid,value")
                                + BeltedorOaOpenWin.BeltedorOaOpenWinChoiceContract(Gh, "beltedorHtmc,html|beltedorHtid,value", "hdhcmshtxz", "beltedorKhid", ",beltedorQdxm,html|0,beltedorQdid,value")
                                  + BeltedorOaOpenWin.BeltedorOaOpenWinChoiceSignorder(Gh, "", "beltedorKhid")
                                  + BeltedorOaOpenWin.BeltedorOaOpenWinChoiceService(Gh, "", "beltedorKhid")
                                + BeltedorOaOpenWin.BeltedorOaOpenWinChoiceFollowUser(Gh, "beltedorGjr,value|beltedorGjrxm,value", "选择要跟进的业务员")
                            );

                            // Adds the selection dialogs for customer, contract, sign order,
                            // after-sales and follow-up person, then the save script. Choosing a
                            // customer clears the other links, and contract and sign order
                            // selection is scoped by beltedorKhid. The script reads each field by
                            // id and stops on a number shorter than two characters or an empty
                            // category or name. The amount check fires only when the value parses
                            // as a number, so 0 or -5 is stopped. It posts to
                            // webservice/adminfinance.asmx/HdhFinanceSave under CallalorSsMl,
                            // shows the reply text, and reloads the parent page when status is the
                            // string 'true'.
                            sb.Append(@"<script>
                    function beltedorFinancesave(){
                       beltedorCwid =$('#beltedorCwid').val(); //自动编号
                       beltedorKhid =$('#beltedorKhid').val(); //所属客户
                       beltedorHtid =$('#beltedorHtid').val(); //所属合同
                       beltedorQdid =$('#beltedorQdid').val(); //所属签单
                       beltedorShid =$('#beltedorShid').val(); //所属签单
                       beltedorKhlxr =$('#beltedorKhlxr').val(); //客户联系人
                       beltedorSzlx =$('#beltedorSzlx').val(); //收支类型
                       beltedorSzzt =$('#beltedorSzzt').val(); //收支状态
                       beltedorSzdh =$('#beltedorSzdh').val(); //收支单号
                       if(beltedorSzdh.length<2){layer.alert('收支单号必须录入！',function(index){$('#beltedorSzdh').focus();layer.close(index);});return false;}
                       beltedorSzrq =$('#beltedorSzrq').val(); //收支日期
                       beltedorDclrq =$('#beltedorDclrq').val(); //待处理日期
                       beltedorSzlb =$('#beltedorSzlb').val(); //收支类别
                       if(beltedorSzlb.length<1){layer.alert('收支类别必须录入！',function(index){$('#beltedorSzlb').focus();layer.close(index);});return false;}
                       beltedorSzmc =$('#beltedorSzmc').val(); //收支名称
                       if(beltedorSzmc.length<1){layer.alert('费用名称必须录入！',function(index){$('#beltedorSzmc').focus();layer.close(index);});return false;}
                       beltedorSzje =$('#beltedorSzje').val(); //收支金额
                       if(!isNaN(beltedorSzje) && parseFloat(beltedorSzje)<=0){layer.alert('收支金额必须录入，且必须大于0！',function(index){$('#beltedorSzje').focus();layer.close(index);});return false;};
                       beltedorSzfs =$('#beltedorSzfs').val(); //收支方式
                       beltedorSzbj =$('#beltedorSzbj').val(); //收支备注
                       beltedorGjr =$('#beltedorGjr').val(); //跟进人
                       beltedorGjrxm =$('#beltedorGjrxm').val(); //跟进人
                       beltedorLrr =$('#beltedorLrr').val(); //录入人ID
                       beltedorLrsj =$('#beltedorLrsj').val(); // 录入时间
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminfinance.asmx/HdhFinanceSave',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                          CallalorCwid:beltedorCwid //自动编号
                          ,CallalorKhid:beltedorKhid //所属客户
                          ,CallalorHtid:beltedorHtid //所属合同
                          ,CallalorQdid:beltedorQdid //所属签单
                          ,CallalorShid:beltedorShid //所属售后
                          ,CallalorKhlxr:beltedorKhlxr //客户联系人
                          ,CallalorSzlx:beltedorSzlx //收支类型
                          ,CallalorSzzt:beltedorSzzt //收支状态
                          ,CallalorSzdh:beltedorSzdh //收支单号
                          ,CallalorSzrq:beltedorSzrq //收支日期
                          ,CallalorDclrq:beltedorDclrq //待处理日期
                          ,CallalorSzlb:beltedorSzlb //收支类别
                          ,CallalorSzmc:beltedorSzmc //收支名称
                          ,CallalorSzje:beltedorSzje //收支金额
                          ,CallalorSzfs:beltedorSzfs //收支方式
                          ,CallalorSzbj:beltedorSzbj //收支备注
                          ,CallalorGjr:beltedorGjr //跟进人
                          ,CallalorGjrxm:beltedorGjrxm //跟进人姓名
                          ,CallalorLrr:beltedorLrr //录入人ID
                          ,CallalorLrsj:beltedorLrsj // 录入时间
                         },
                         success:function(result){
                          layer.alert(result.result,function(index){
                           if(result.status=='true'){
                            parent.location.reload();
                           }
                          layer.close(index);
                          });
                         }
                      })
                    }
                    </script>
                   ");
                        }
                        else
                        {
                            // Without the entry rights, sb stays empty and only this message is
                            // sent.
                            AldaRaFun.AldaRaOver("没有财务收支录入的权限！");
                        }
                        break;
                    }
                default:
                    {
                        // Holds the result of the same finance rights check used by the detail
                        // branch.
                        bool bDemoIsTrue = true;
                        if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,cwszsc,cwszck,cwszdc,cwszsh,cwshxg", true))
                        {
                            bDemoIsTrue = false;
                        }
                        if (bDemoIsTrue)
                        {
                            // Only option elements are built here, with no select wrapper. They
                            // replace the {[garlevex:SzlbOption]} and {[garlevex:SzfsOption]}
                            // placeholders in the template. The selection test uses hedCwxx, which
                            // holds only request values in this branch.
                            sbSzlb.Clear();
                            if (sSzlb.Trim().Length > 0)
                            {
                                string[] Fields = sSzlb.Split('|');
                                for (int i = 0; i < Fields.Length; i++)
                                {
                                    string cKey = Fields[i];
                                    sbSzlb.Append("<option value='" + HttpUtility.HtmlEncode(cKey) + "' " + (hedCwxx.CallalorSzlb.Equals(cKey) ? " selected " : "") + ">" + HttpUtility.HtmlEncode(cKey) + "</option>");
                                }
                            }

                            sbSzfs.Clear();
                            if (sSzfs.Trim().Length > 0)
                            {
                                string[] Fields = sSzfs.Split('|');
                                for (int i = 0; i < Fields.Length; i++)
                                {
                                    string cKey = Fields[i];
                                    sbSzfs.Append("<option value='" + HttpUtility.HtmlEncode(cKey) + "' " + (hedCwxx.CallalorSzfs.Equals(cKey) ? " selected " : "") + ">" + HttpUtility.HtmlEncode(cKey) + "</option>");
                                }
                            }

                            // The template path sits under the site root CallalorSsMl and is
                            // stored on Hegr before the template is read.
                            Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + "hdhview/hdhoa/finance/BeltedorFinanceMain.html";
                            // HdhGetFileContentReplaceLabel reads the template and fills its
                            // shared labels. The three page-specific placeholders are replaced on
                            // the next line.
                            string sHtml = HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh);
                            // ParaQdid receives the request's sign-order id as text, so a missing
                            // id becomes its default value. The page is sent through AldaRaOver
                            // rather than sb, so this branch returns an empty string.
                            AldaRaFun.AldaRaOver(sHtml.Replace("{[garlevex:ParaQdid]}", heKhRequest.ParaQdid.ToString()).Replace("{[garlevex:SzlbOption]}", sbSzlb.ToString()).Replace("{[garlevex:SzfsOption]}", sbSzfs.ToString())); ;
                        }
                        else
                        {
                            // A refused list request goes through AldaRaParentClosed with this
                            // message instead of AldaRaOver.
                            AldaRaVoid.AldaRaParentClosed(@"没有操作当前功能的权限！"); ;
                        }
                        break;
                    }
            }
            // Holds the markup of the detail or add page, or the export dialog. It is empty for
            // every other path.
            return sb.ToString();
        }

        /// <summary>
        /// 获取查询SQL
        /// </summary>
        public static string BeltedorFinanceMainGetSqlCondition(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Set to false when websafe.CheckData flags the search text. That drops only the text
            // search; all the other filters still apply.
            bool bEffective = true;
            StringBuilder sbMyWhere = new StringBuilder();
            // Starts the clause with CallalorCwid > 0, so every later filter can begin with " and
            // ".
            sbMyWhere.Append(" where CallalorCwid >0 ");
            // ParaKhid limits the list to one customer and is appended as a number only when
            // positive.
            if (heKhRequest.ParaKhid > 0)
            {
                sbMyWhere.Append(" and CallalorKhid=" + heKhRequest.ParaKhid);
            }
            // Date column lookup for beltedorGllx. The leading pipe makes index 0 empty, so codes
            // 1–3 pick CallalorLrsj, 4–6 CallalorDclrq, 7–9 CallalorShsj and 10–12 CallalorSzrq.
            // Within each group the code modulo 3 picks the period: 1 for the same day, 2 for the
            // case below, 0 for the same month. Example: code 5 gives CallalorDclrq with the
            // second period filter.
            string sShijian = "|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorDclrq|CallalorDclrq|CallalorDclrq|CallalorShsj|CallalorShsj|CallalorShsj|CallalorSzrq|CallalorSzrq|CallalorSzrq"; //日期筛选
            // Any code outside 1–12, including 0, adds no date filter.
            switch (heKhRequest.beltedorGllx)
            {
                case 1:
                case 4:
                case 7:
                case 10:
                    switch (Gh.AldaRaDataType)
                    {
                        // "3" selects the SQLite form. Comparing the first 10 characters matches
                        // the same calendar day as HdhGetDateString(Gh).
                        case "3":
                            sbMyWhere.Append(" and substr(" + sShijian.Split('|')[heKhRequest.beltedorGllx] + ",1,10) = substr(" + HdhSqlAcsFun.HdhGetDateString(Gh) + ",1,10)");
                            break;
                        default:
                            // Style 120 renders yyyy-mm-dd hh:mi:ss, so varchar(10) keeps just
                            // yyyy-mm-dd, and equal strings mean the same day.
                            sbMyWhere.Append(" and CONVERT(varchar(10)," + sShijian.Split('|')[heKhRequest.beltedorGllx] + ",120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) ");
                            break;
                    }
                    break;
                case 2:
                case 5:
                case 8:
                case 11:
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Keeps rows on or after the date from date('now','localtime','weekday
                            // 1','-7 day','start of day'). On a Wednesday, for example, that is
                            // the Monday two days earlier. It also requires the row's year to
                            // equal the year of the current month's start.
                            sbMyWhere.Append(" and (" + sShijian.Split('|')[heKhRequest.beltedorGllx] + ">=date('now', 'localtime', 'weekday 1', '-7 day', 'start of day')) and (strftime('%Y'," + sShijian.Split('|')[heKhRequest.beltedorGllx] + ")=strftime('%Y',(select datetime('now','start of month','0 month','-0 day'))))");
                            break;
                        default:
                            // Both comparisons test the year: datename against
                            // HdhGetDateString(Gh), and DATEPART against GETDATE(). Rows from the
                            // current year pass.
                            sbMyWhere.Append(" and datename(year," + sShijian.Split('|')[heKhRequest.beltedorGllx] + ")=datename(year," + HdhSqlAcsFun.HdhGetDateString(Gh) + ") and DATEPART(year," + sShijian.Split('|')[heKhRequest.beltedorGllx] + ")=YEAR(GETDATE()) ");
                            break;
                    }
                    break;
                case 3:
                case 6:
                case 9:
                case 12:
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // The first 7 characters are yyyy-mm, so this keeps rows in the same
                            // month and year as HdhGetDateString(Gh).
                            sbMyWhere.Append(" and substr(" + sShijian.Split('|')[heKhRequest.beltedorGllx] + ",1,7) = substr(" + HdhSqlAcsFun.HdhGetDateString(Gh) + ",1,7)");
                            break;
                        default:
                            // varchar(7) of style 120 is yyyy-mm, giving the same month test on
                            // SQL Server.
                            sbMyWhere.Append(" and CONVERT(varchar(7)," + sShijian.Split('|')[heKhRequest.beltedorGllx] + ",120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) ");
                            break;
                    }
                    break;
            }

            // Type and status apply only when positive and are appended as numbers. Category and
            // method apply only when non-empty, with single quotes doubled inside the quoted
            // literal.
            if (AldaRaFun.AldaRaGetNum(heKhRequest.beltedorSzlx) > 0) { sbMyWhere.Append(" and CallalorSzlx=" + heKhRequest.beltedorSzlx); } //收支类型
            if (heKhRequest.beltedorShzt > 0) { sbMyWhere.Append(" and CallalorSzzt=" + heKhRequest.beltedorShzt); } //审核状态
            if (heKhRequest.beltedorSzlb.Length > 0) { sbMyWhere.Append(" and CallalorSzlb='" + heKhRequest.beltedorSzlb.Replace("'", "''") + "'"); } //收支类别
            if (heKhRequest.beltedorSzfs.Length > 0) { sbMyWhere.Append(" and CallalorSzfs='" + heKhRequest.beltedorSzfs.Replace("'", "''") + "'"); } //收支方式
            if (websafe.CheckData(heKhRequest.beltedorSsz)) { bEffective = false; }
            // A blank search text adds no condition, even when a search field is chosen.
            if (bEffective && heKhRequest.beltedorSsz.Trim().Length > 0)
            {
                string sSsz = heKhRequest.beltedorSsz.Replace("'", "''");
                // Column lookup for beltedorSslx. Codes 0–7 are text columns searched with like
                // '%text%'. Codes 8–16 are CallalorLrsj, CallalorDclrq and CallalorShsj, three
                // codes each: the first of each three matches a year, the second a year-month, the
                // third a date range. Example: code 12 compares the first 7 characters of
                // CallalorDclrq with the text.
                string sZhongdian = "CallalorSzmc|CallalorSzdh|CallalorKhmc|CallalorHtmc|CallalorQdxm|CallalorLrrxm|CallalorShrxm|CallalorGjrxm|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorDclrq|CallalorDclrq|CallalorDclrq|CallalorShsj|CallalorShsj|CallalorShsj"; //筛选重点
                // A code outside 0–16 adds nothing.
                switch (heKhRequest.beltedorSslx)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        sbMyWhere.Append(" and " + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + " like '%" + sSsz + "%' ");
                        break;
                    case 8:
                    case 11:
                    case 14:
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // On SQLite the text must equal the first four characters of the
                                // column, so only a bare four-digit year matches.
                                sbMyWhere.Append(" and substr(" + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ", 1, 4) = '" + sSsz + "'");
                                break;
                            default:
                                // On SQL Server, year() of the column is compared with the quoted
                                // search text.
                                sbMyWhere.Append(" and year(" + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ") = '" + sSsz + "'");
                                break;
                        }
                        break;
                    case 9:
                    case 12:
                    case 15:
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // The text is compared with the first 7 characters, so it must be
                                // written as yyyy-mm.
                                sbMyWhere.Append(" and substr(" + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",1,7) = '" + sSsz + "'");
                                break;
                            default:
                                sbMyWhere.Append(" and CONVERT(varchar(7)," + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",120) = '" + sSsz + "'");
                                break;
                        }
                        break;
                    case 10:
                    case 13:
                    // The range text is split on " - ". "a - b" gives bounds a and b. A single
                    // date has one part, so [0] and Last() are the same value and the range covers
                    // that one day. Both bounds are inclusive.
                    case 16: //1个或2个时间进行区间判断
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                sbMyWhere.Append(" and substr(" + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",1,10)>='" + sSsz.Replace(" - ", "|").Split('|')[0] + "' and substr(" + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",1,10)<= '" + sSsz.Replace(" - ", "|").Split('|').Last() + "'");
                                break;
                            default:
                                // Style 120 with varchar(10) gives yyyy-mm-dd, so the bounds are
                                // compared as strings in that format.
                                sbMyWhere.Append(" and (CONVERT(varchar(10)," + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",120)> = '" + sSsz.Replace(" - ", "|").Split('|')[0] + "' and CONVERT(varchar(10)," + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",120)<= '" + sSsz.Replace(" - ", "|").Split('|').Last() + "')");
                                break;
                        }
                        break;
                }
            }
            // Users without syszgl see only rows whose follow-up person is their own admin key,
            // with its quotes doubled.
            if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "syszgl", false))
            {
                sbMyWhere.Append(" and CallalorGjr='" + Gh.GhCallalorBeltedor.Glcy.Admin.Replace("'", "''") + "'");
            } //业务员管理
            // The finished clause is passed to BeltedorEnCallalorCwsz.getSql, and its result is
            // wrapped as the derived table aldara.
            string sql = @"select * from (" + BeltedorEnCallalorCwsz.getSql(Gh, sbMyWhere.ToString()) + ")aldara";
            return sql;
        }

        /// <summary>
        /// 获取查询SQL
        /// </summary>
        public static string BeltedorFinanceMainGetSql(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Projects the filtered rows into the list and export columns. Display columns get
            // Chinese aliases, while id and the Callalor id and code columns keep their names.
            // SQLite cuts dates with substr. SQL Server uses style 120: varchar(10) for the two
            // day-only dates, and full varchar, including the time of day, for entry and audit
            // times.
            string sql = @"
            select 
             id
	         ,CallalorCwid --自动编号
	         ,CallalorKhid --所属客户
	         ,CallalorHtid --所属合同
	         ,CallalorQdid --所属签单
	         ,CallalorShid --所属售后
	         ,CallalorKhlxr --客户联系人
	         ,CallalorSzlx --收支类型
	         ,CallalorSzzt --收支状态
	         ,CallalorSzdh 收支单号
	         ," + (Gh.AldaRaDataType.Equals("3") ? "substr(CallalorSzrq,1,10)" : "convert(varchar(10),CallalorSzrq,120)") + @"  收支日期
	         ," + (Gh.AldaRaDataType.Equals("3") ? "substr(CallalorDclrq,1,10)" : "convert(varchar(10),CallalorDclrq,120)") + @" 待处理日期
	         ,CallalorSzlb 收支类别
	         ,CallalorSzmc 收支名称
	         ,CallalorSzje 收支金额
	         ,CallalorSzfs 收支方式
	         ,CallalorSzbj 收支备注
	         ,CallalorGjr --跟进人ID
	         ,CallalorGjrxm 跟进人
	         ,CallalorLrr --录入人ID
	         ,CallalorLrrxm 录入人员
	         ," + (Gh.AldaRaDataType.Equals("3") ? "substr(CallalorLrsj,1,10)" : "convert(varchar,CallalorLrsj,120)") + @" 录入时间
	         ,CallalorShr --审核人ID
	         ,CallalorShrxm 审核人
	         ," + (Gh.AldaRaDataType.Equals("3") ? "substr(CallalorShsj,1,10)" : "convert(varchar,CallalorShsj,120)") + @" 审核时间
             ,CallalorSzztm 收支状态
             ,CallalorSzlxm 收支类型
             ,CallalorShfwxm 售后服务项目
             ,CallalorKhmc 客户名称
             ,CallalorHtmc 合同名称
             ,CallalorHtbh 合同编号
             ,CallalorQdxm 签单项目
             ,CallalorQdlsh 签单流水号
             ,CallalorKhlxrxm 客户联系人
             ,MyRole
             ,MyAdmin
             from (" + BeltedorFinanceMainGetSqlCondition(heKhRequest, Gh) + ")AllData\r\n             ";

            // BeltedorFinanceMainGetSqlField and the export branch both wrap this query, so
            // renaming an alias here changes the columns they see.
            return sql;
        }
        /// <summary>
        /// 获取查询SQL
        /// </summary>
        public static string BeltedorFinanceMainGetSql_Old(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Builds the same projection as BeltedorFinanceMainGetSql, but with its own inline
            // where clause and SQL Server date formatting in the select list whatever the data
            // type. It adds no follow-up-person restriction and no outer aldara select.
            bool bEffective = true;
            StringBuilder sbMyWhere = new StringBuilder();
            sbMyWhere.Append(" where CallalorCwid >0 ");
            if (heKhRequest.ParaKhid > 0)
            {
                sbMyWhere.Append(" and CallalorKhid=" + heKhRequest.ParaKhid);
            }
            // Same date column lookup as in BeltedorFinanceMainGetSqlCondition: index 0 is empty,
            // and each column fills three codes.
            string sShijian = "|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorDclrq|CallalorDclrq|CallalorDclrq|CallalorShsj|CallalorShsj|CallalorShsj|CallalorSzrq|CallalorSzrq|CallalorSzrq"; //日期筛选
            switch (heKhRequest.beltedorGllx)
            {
                case 1:
                case 4:
                case 7:
                case 10:
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            sbMyWhere.Append(" and substr(" + sShijian.Split('|')[heKhRequest.beltedorGllx] + ",1,10) = substr(" + HdhSqlAcsFun.HdhGetDateString(Gh) + ",1,10)");
                            break;
                        default:
                            sbMyWhere.Append(" and CONVERT(varchar(10)," + sShijian.Split('|')[heKhRequest.beltedorGllx] + ",120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) ");
                            break;
                    }
                    break;
                case 2:
                case 5:
                case 8:
                case 11:
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Here codes 2, 5, 8 and 11 on SQLite use only the Monday-based lower
                            // bound from date('now','localtime','weekday 1','-7 day','start of
                            // day').
                            sbMyWhere.Append(" and " + sShijian.Split('|')[heKhRequest.beltedorGllx] + ">=date('now', 'localtime', 'weekday 1', '-7 day', 'start of day') ");
                            break;
                        default:
                            // On SQL Server the column's week number from datename(week, ...) is
                            // compared with the week number of HdhGetDateString(Gh).
                            sbMyWhere.Append(" and datename(week," + sShijian.Split('|')[heKhRequest.beltedorGllx] + ")=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + ") ");
                            break;
                    }
                    break;
                case 3:
                case 6:
                case 9:
                case 12:
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            sbMyWhere.Append(" and substr(" + sShijian.Split('|')[heKhRequest.beltedorGllx] + ",1,7) = substr(" + HdhSqlAcsFun.HdhGetDateString(Gh) + ",1,7)");
                            break;
                        default:
                            sbMyWhere.Append(" and CONVERT(varchar(7)," + sShijian.Split('|')[heKhRequest.beltedorGllx] + ",120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) ");
                            break;
                    }
                    break;
            }
            // The type, status, category and method filters follow the same rules as in
            // BeltedorFinanceMainGetSqlCondition.
            if (AldaRaFun.AldaRaGetNum(heKhRequest.beltedorSzlx) > 0) { sbMyWhere.Append(" and CallalorSzlx=" + heKhRequest.beltedorSzlx); } //收支类型
            if (heKhRequest.beltedorShzt > 0) { sbMyWhere.Append(" and CallalorSzzt=" + heKhRequest.beltedorShzt); } //审核状态
            if (heKhRequest.beltedorSzlb.Length > 0) { sbMyWhere.Append(" and CallalorSzlb='" + heKhRequest.beltedorSzlb.Replace("'", "''") + "'"); } //收支类别
            if (heKhRequest.beltedorSzfs.Length > 0) { sbMyWhere.Append(" and CallalorSzfs='" + heKhRequest.beltedorSzfs.Replace("'", "''") + "'"); } //收支方式
            if (websafe.CheckData(heKhRequest.beltedorSsz)) { bEffective = false; }
            if (bEffective && heKhRequest.beltedorSsz.Trim().Length > 0)
            {
                string sSsz = heKhRequest.beltedorSsz.Replace("'", "''");
                // Same search column lookup: codes 0–7 are like searches, and codes 8–16 are year,
                // year-month or range tests on the three date columns.
                string sZhongdian = "CallalorSzmc|CallalorSzdh|CallalorKhmc|CallalorHtmc|CallalorQdxm|CallalorLrrxm|CallalorShrxm|CallalorGjrxm|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorDclrq|CallalorDclrq|CallalorDclrq|CallalorShsj|CallalorShsj|CallalorShsj"; //筛选重点
                switch (heKhRequest.beltedorSslx)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        sbMyWhere.Append(" and " + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + " like '%" + sSsz + "%' ");
                        break;
                    case 8:
                    case 11:
                    case 14:
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                sbMyWhere.Append(" and substr(" + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",1,4) = '" + sSsz + "'");
                                break;
                            default:
                                sbMyWhere.Append(" and year(" + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ") = '" + sSsz + "'");
                                break;
                        }
                        break;
                    case 9:
                    case 12:
                    case 15:
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                sbMyWhere.Append(" and substr(" + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",1,7) = '" + sSsz + "'");
                                break;
                            default:
                                sbMyWhere.Append(" and CONVERT(varchar(7)," + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",120) = '" + sSsz + "'");
                                break;
                        }
                        break;
                    case 10:
                    case 13:
                    case 16: //1个或2个时间进行区间判断
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // The upper bound is read from index 1, so the range text needs
                                // both parts in "a - b" form.
                                sbMyWhere.Append(" and substr(" + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",1,10)>='" + sSsz.Replace(" - ", "|").Split('|')[0] + "' and substr(" + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",1,10)<= '" + sSsz.Replace(" - ", "|").Split('|')[1] + "'");
                                break;
                            default:
                                sbMyWhere.Append(" and (CONVERT(varchar(10)," + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",120)> = '" + sSsz.Replace(" - ", "|").Split('|')[0] + "' and CONVERT(varchar(10)," + sZhongdian.Split('|')[heKhRequest.beltedorSslx] + ",120)<= '" + sSsz.Replace(" - ", "|").Split('|')[1] + "')");
                                break;
                        }
                        break;
                }
            }

            // The select list always uses convert(...,120), the SQL Server formatting.
            string strSql = @"
            select 
             id
	         ,CallalorCwid --自动编号
	         ,CallalorKhid --所属客户
	         ,CallalorHtid --所属合同
	         ,CallalorQdid --所属签单
	         ,CallalorShid --所属售后
	         ,CallalorKhlxr --客户联系人
	         ,CallalorSzlx --收支类型
	         ,CallalorSzzt --收支状态
	         ,CallalorSzdh 收支单号
	         ,convert(varchar(10),CallalorSzrq,120) 收支日期
	         ,convert(varchar(10),CallalorDclrq,120) 待处理日期
	         ,CallalorSzlb 收支类别
	         ,CallalorSzmc 收支名称
	         ,CallalorSzje 收支金额
	         ,CallalorSzfs 收支方式
	         ,CallalorSzbj 收支备注
	         ,CallalorGjr --跟进人ID
	         ,CallalorGjrxm 跟进人
	         ,CallalorLrr --录入人ID
	         ,CallalorLrrxm 录入人员
	         ,convert(varchar,CallalorLrsj,120) 录入时间
	         ,CallalorShr --审核人ID
	         ,CallalorShrxm 审核人
	         ,convert(varchar,CallalorShsj,120) 审核时间
             ,CallalorSzztm 收支状态
             ,CallalorSzlxm 收支类型
             ,CallalorShfwxm 售后服务项目
             ,CallalorKhmc 客户名称
             ,CallalorHtmc 合同名称
             ,CallalorHtbh 合同编号
             ,CallalorQdxm 签单项目
             ,CallalorQdlsh 签单流水号
             ,CallalorKhlxrxm 客户联系人
             ,MyRole
             ,MyAdmin
             from (" + BeltedorEnCallalorCwsz.getSql(Gh, sbMyWhere.ToString()) + ")AllData\r\n             ";

            // Returns the projected query without the aldara wrapper that
            // BeltedorFinanceMainGetSqlCondition adds.
            return strSql;
        }
        /// <summary>
        /// 查询特定字段
        /// </summary>
        public static string BeltedorFinanceMainGetSqlField(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Wraps the list query and renames its Chinese aliases to the short lowercase keys
            // szdh, szje, gjr and so on. id and the Callalor id and code columns keep their names.
            // The paging query builds on this, so paged rows carry the short keys.
            string sqlfrom = BeltedorFinanceMainGetSql(heKhRequest, Gh);
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(@"
            select
             id
	         ,CallalorCwid --自动编号
	         ,CallalorKhid --所属客户
	         ,CallalorHtid --所属合同
	         ,CallalorQdid --所属签单
	         ,CallalorShid --所属售后
	         ,CallalorKhlxr --客户联系人
	         ,CallalorSzlx --收支类型
	         ,CallalorSzzt --收支状态
	         ,收支单号 szdh
	         ,收支日期 szrq
	         ,待处理日期 dclrq
	         ,收支类别 szlb
	         ,收支名称 szmc
	         ,收支金额 szje
	         ,收支方式 szfs
	         ,收支备注 szbj
	         ,CallalorGjr --跟进人ID
	         ,跟进人 gjr
	         ,CallalorLrr --录入人ID
	         ,录入人员 lrry
	         ,录入时间  lrsj
	         ,CallalorShr --审核人ID
	         ,审核人 shr
	         ,审核时间 shsj
             ,收支状态 szzt
             ,收支类型 szlx
             ,客户名称 khmc
             ,客户联系人 khlxr
             ,合同名称 htmc
             ,合同编号 htbh
             ,签单项目 qdxm
             ,售后服务项目 shfwxm
             ,签单流水号 qdlsh
             ,MyRole
             ,MyAdmin
           from(
            " + sqlfrom + @"
            )Pages 
            ");

            // The derived table is named Pages. BeltedorFinanceMainGetSqlPage nests it again under
            // AllRecord for the count and under Pages for the slice.
            return sbSql.ToString();
        }
        /// <summary>
        /// 分页查询sql
        /// </summary>
        public static string BeltedorFinanceMainGetSqlPage(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh, out int intRecordCount)
        {
            // A page or size below 1 falls back to 1 and 20. These corrections are written back
            // into heKhRequest, so the caller sees them too.
            if (heKhRequest.beltedorPage <= 0) { heKhRequest.beltedorPage = 1; }
            if (heKhRequest.beltedorSize <= 0) { heKhRequest.beltedorSize = 20; }
            // Rows are numbered from 1, and both ends are inclusive in the between below. For
            // example, page 3 with size 20 gives intBegin 41 and intEnd 60.
            int intBegin = (heKhRequest.beltedorPage - 1) * heKhRequest.beltedorSize + 1;
            int intEnd = heKhRequest.beltedorPage * heKhRequest.beltedorSize;
            string sAdmin = Gh.GhCallalorBeltedor.Glcy.Admin;
            string sqlfrom = BeltedorFinanceMainGetSqlField(heKhRequest, Gh);
            // The count runs over the full filtered query, not one page, and is returned through
            // the out parameter for the pager.
            intRecordCount = AldaRaData.CountCmd("select count(1) from(" + sqlfrom + ")AllRecord");
            StringBuilder sbSql = new StringBuilder();
            // Slices by the id column. Pages therefore line up only when id numbers the filtered
            // rows consecutively from 1 in display order.
            sbSql.Append(@"
            select * from (
            " + sqlfrom + @"
            )Pages where id between " + intBegin.ToString() + " and " + intEnd.ToString() + @"
            ");
            return sbSql.ToString();
        }

    }
}
