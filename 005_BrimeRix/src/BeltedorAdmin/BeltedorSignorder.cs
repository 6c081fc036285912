/*
 * Builds the admin pages for customer sign orders (签单) and the SQL behind their list, export and
 * paging. BeltedorSignorderMain reads the request into entity objects, switches on the request
 * type, and returns an HTML fragment: a product-line table, an export form or file, a read-only
 * detail view, or edit, audit and shipping forms that post through inline jQuery to web-service
 * methods. BeltedorSignorderMainGetSql turns the request's filter, keyword and rights values into
 * one SELECT with Chinese column aliases. BeltedorSignorderMainGetSqlField wraps it with short
 * aliases, and BeltedorSignorderMainGetSqlPage wraps that again to count rows and cut one page by
 * id. All members are static and share no state.
 */
using System;
using System.Linq;
using System.Text;
using TalraRa;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;
using FennoNor;
using System.Data;
using TalraRa.PrivaNix.BeltedorCrm;
using AldaRaSub;
using BrimeRix.HdhShare;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using PrideRen.Public;
namespace BrimeRix.BeltedorAdmin
{
    /// <summary>
    /// Stateless holder of static methods. The three SQL builders are layered: GetSqlPage calls
    /// GetSqlField, which calls GetSql. A change to a column alias in one layer must therefore be
    /// matched in the layer that wraps it, and in the export field list of the main method.
    /// </summary>
    public class BeltedorSignorder
    {
        /// <summary>
        /// 客户签单管理
        /// </summary>
        public static string BeltedorSignorderMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            //最终实体，请求实体集，请求实体->Value实体
            BeltedorEnCallalorKhqd CallalorKhqd = new BeltedorEnCallalorKhqd();
            // Every branch appends its fragment here, and the method returns it at the end.
            // Branches that stop with AldaRaOver (no rights, or the list page in the default case)
            // append nothing, so the caller then gets an empty string.
            System.Text.StringBuilder RenderH5 = new System.Text.StringBuilder();
            // These requestValue calls must run before the switch. Every branch reads
            // CallalorKhqd.CallalorQdid or HddfRequest fields (ParaKhid, the filter values) that
            // are only set after these calls.
            CallalorKhqd.requestValue();
            BeltedorEnCallalorKhxx CallalorKhxx = new BeltedorEnCallalorKhxx();
            BeltedorEnCrmRequest HddfRequest = new BeltedorEnCrmRequest();
            HddfRequest.requestValue();
            BeltedorEnCallalorGlcy CallalorGlcy = new BeltedorEnCallalorGlcy();//承办人
            BeltedorEnCallalorHysj CallalorHysj = new BeltedorEnCallalorHysj();//客户联系人
            // Current staff id. It becomes the default reviewer (CallalorShry) whenever a loaded
            // record has none.
            string Admin = Gh.GhCallalorBeltedor.Glcy.Admin;//员工ID
            // Only the product branch sets this, to the number of detail lines read.
            int beltedorRow = 0;
            // Dispatches on the request's CallalorType. Any value not listed, including an empty
            // one, falls to the default branch, which serves the list page template.
            switch (Hegr.CallalorType)
            {
                case "product"://出库产品
                    BeltedorEnCallalorQdmx CallalorQdmx = new BeltedorEnCallalorQdmx();
                    System.Text.StringBuilder RenderAddGoodsHtml = new System.Text.StringBuilder();
                    // Selects the detail lines of the current sign order. CallalorQdid is numeric,
                    // so it is concatenated straight into the WHERE clause without quoting.
                    string beltedorSqlCallalorQdmx = BeltedorEnCallalorQdmx.getSql(Gh, " where CallalorQdid=" + CallalorKhqd.CallalorQdid);
                    using (DataTable dt = AldaRaData.GetDataTable(beltedorSqlCallalorQdmx))
                    {
                        beltedorRow = dt.Rows.Count;
                        if (beltedorRow > 0) {
                            // Writes the line count back into the header table's CallalorQdmxx, so
                            // showing this table also updates stored data. With zero lines the
                            // update is skipped, and a count stored earlier is left unchanged.
                            beltedorSqlCallalorQdmx = "update " + AllVar.SjkQz() + "CallalorKhqd set CallalorQdmxx=" + beltedorRow + " where CallalorQdid=" + CallalorKhqd.CallalorQdid;
                            AldaRaData.ExecuteCmd(beltedorSqlCallalorQdmx);
                        }
                        // A single CallalorQdmx object serves all rows: getDataRow overwrites its
                        // fields on each pass. The row HTML is therefore appended within the same
                        // iteration, before the next row replaces the values.
                        foreach (DataRow item in dt.Rows)
                        {
                            CallalorQdmx.getDataRow(item);
                            // Each cell goes through BeltedorHtmlText, so a null field renders as
                            // an empty cell and markup characters in names show as text.
                            RenderAddGoodsHtml.Append(@"
                            <tr id='hdhtr1'>
                            <td>" + BeltedorHtmlText(CallalorQdmx.CallalorMxmc) + @"</td>
                            <td>" + BeltedorHtmlText(CallalorQdmx.CallalorMxdj) + @"</td>
                            <td>" + BeltedorHtmlText(CallalorQdmx.CallalorMxdw) + @"</td>
                            <td>" + BeltedorHtmlText(CallalorQdmx.CallalorMxgg) + @"</td>
                            <td>" + BeltedorHtmlText(CallalorQdmx.CallalorMxxh) + @"</td>
                            <td>" + BeltedorHtmlText(CallalorQdmx.CallalorGmsl) + @"</td>
                            <td>" + BeltedorHtmlText(CallalorQdmx.CallalorZje) + @"</td>
                            </tr>
                            ");
                        }
                    }
                    // The seven header cells are in the same order as the seven cells built per
                    // row above. Adding or moving a column means editing both places.
                    RenderH5.Append(@"
        <div class='layui-row info'>
<!--
            <p class='title'>
            <a>导入产品</a>
            <a>新录其它</a>
            </p>
-->
            <table class='layui-table hdhtable98'>
                <colgroup>
                    <col align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col width='10%'  align='center'>
                </colgroup>
                <thead>
                    <tr>
                        <th>项目</th>
                        <th>单价</th>
                        <th>单位</th>
                        <th>规格</th>
                        <th>型号</th>
                        <th>数量</th>
                        <th>总金额</th>
                    </tr>
                </thead>
                <tbody id='hdhbody'>" + RenderAddGoodsHtml.ToString() + @"</tbody>
            </table>
        </div>
<script>

</script>

                    ");
                    break;
                case "out":
                    // Exporting needs the "khhtdc" right. Without it, only the refusal message is
                    // produced.
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtdc", false))
                    {
                        // Export takes two requests. The first renders a form through
                        // HdhDataOutWebFace; the second, with CallalorThree set to "ok", builds
                        // the file from the same filters.
                        if (Hegr.CallalorThree == "ok")
                        {
                            // Wraps the list SQL and repeats its id as a leading 编号 column. The
                            // file name gets today's date in yyyyMMdd form and an .xls extension.
                            string beltedorSql = "select id 编号,* from (" + BeltedorSignorderMainGetSql(HddfRequest, Gh) + ")hdhcmsall";
                            string beltedorPageName = "客户签单导出" + DateTime.Now.ToString("yyyyMMdd") + ".xls";
                            HdhModePub.HdhDataOutHandle(Hegr, Gh, beltedorSql, beltedorPageName);
                        }
                        else
                        {
                            // These names are the Chinese column aliases produced by
                            // BeltedorSignorderMainGetSql (签单项目, 业务姓名, 审核时间 and so on). Renaming
                            // an alias there without changing it here drops that column from the
                            // export form.
                            string beltedorPageField = "签单项目,签单流水号,下单日期,交单日期,签单金额,已收金额,在欠金额,支出金额,预计赢利,收款截止日期,录入时间,审核状态,客户名称,业务姓名,业务电话,录入人姓名,录入人电话,合同编号,客户联系人姓名,客户联系人手机,客户联系人电话,审核人姓名,审核人电话,审核时间,备注说明";
                            // Hidden fields carry the current filter values and the sign-order id
                            // into the export form. The follow-up "ok" request can then rebuild
                            // the same WHERE clause through HddfRequest.
                            string beltedorTreeHide = HdhStruct.BtnSubHide("beltedorGllx", HddfRequest.beltedorGllx.ToString(), "")
                             + HdhStruct.BtnSubHide("beltedorShzt", HddfRequest.beltedorShzt.ToString(), "")
                             + HdhStruct.BtnSubHide("beltedorSslx", HddfRequest.beltedorSslx.ToString(), "")
                             + HdhStruct.BtnSubHide("beltedorSsz", HddfRequest.beltedorSsz.ToString(), "")
                              + HdhStruct.BtnSubHide("CallalorQdid", CallalorKhqd.CallalorQdid.ToString(), "");
                            RenderH5.Append(HdhModePub.HdhDataOutWebFace(Hegr, Gh, beltedorTreeHide, beltedorPageField));
                        }

                    }
                    else
                    {
                        AldaRaFun.AldaRaOver("没有导出数据的权限！");
                    }
                    break;
                case "detail"://详细信息
                    // Loads the stored record for the requested id. With id 0 the entity keeps its
                    // defaults, and the lines below fill in new-record values.
                    CallalorKhqd.setValue(Gh, CallalorKhqd.CallalorQdid);
                    if (CallalorKhqd.CallalorQdid.Equals(0))
                    {
                        // A new record gets a serial made of the prefix "QD" plus a date string
                        // from AldaRaGetDateToString(3, 2).
                        CallalorKhqd.CallalorQdlsh = "QD" + AldaRaFun.AldaRaGetDateToString(3, 2);
                    }
                    // A reviewer id that is empty or a single character, after trimming, is
                    // treated as missing and replaced by the current staff id.
                    if (CallalorKhqd.CallalorShry.Trim().Length < 2)
                    {
                        CallalorKhqd.CallalorShry = Admin;
                    }
                    // Both lookups run before the contact fallback further down. CallalorHysj is
                    // therefore loaded with the contact id as stored, which may be empty, not with
                    // the customer's CallalorGjr.
                    CallalorGlcy.setValue(CallalorKhqd.CallalorShry.ToString(), "Admin");
                    CallalorHysj.setValue(CallalorKhqd.CallalorKhlxr.ToString(), "CallalorYh");
                    // The customer comes from the record when it has one (CallalorKhid > 0).
                    // Otherwise it comes from the ParaKhid request value, as for a new sign order
                    // opened from a customer page.
                    if (CallalorKhqd.CallalorKhid > 0)
                    {
                        CallalorKhxx.setValue(Gh, CallalorKhqd.CallalorKhid);
                    }
                    else
                    {
                        CallalorKhxx.setValue(Gh, HddfRequest.ParaKhid);
                    }
                    // An entry time shorter than 8 characters is replaced by the current time in
                    // "yyyy-MM-ddTHH:mm" form, the shape used by HTML datetime-local inputs.
                    if (CallalorKhqd.CallalorLrsj.Trim().Length < 8)
                    {
                        CallalorKhqd.CallalorLrsj = DateTime.Now.ToString("yyyy-MM-ddTHH:mm");
                    }
                    // The review time is overwritten with the current time on every request,
                    // whatever was loaded.
                    CallalorKhqd.CallalorShsj = DateTime.Now.ToString();
                    // When the sign order has no contact, the customer's CallalorGjr value is used
                    // instead.
                    if (CallalorKhqd.CallalorKhlxr.Trim().Length == 0)
                    {
                        CallalorKhqd.CallalorKhlxr = CallalorKhxx.CallalorGjr;
                    }
                    HdhStruct.AdminRightTop("", "");
                    // Read-only view: every value is encoded text and there are no inputs or
                    // submit button. The detail branch therefore needs no rights check of its own.
                    RenderH5.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                    RenderH5.Append(@"
                            <tr>
                            <td class='xhx' width='120' ><span>签单项目:*</span></td>
                            <td >" + BeltedorHtmlText(CallalorKhqd.CallalorQdxm) + @"</td>
                            </tr>
                             <tr>
                            <td class='xhx' width='120' ><span>客户名称:*</span></td>
                            <td >" + BeltedorHtmlText(CallalorKhxx.CallalorKhmc) + @"</td>
                            </tr>
                           <tr>
                            <td class='xhx'><span>客户联系人:*</span></td>
                             <td >" + BeltedorHtmlText(CallalorKhqd.CallalorKhlxrxm) + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' width='120' ><span>关联合同:*</span></td>
                            <td  id='beltedorHtmc'>" + BeltedorHtmlText(CallalorKhqd.CallalorHtmc) + @"</td>
                            </tr>
                             <tr>
                            <td class='xhx' width='120' ><span>跟进业务:*</span></td>
                            <td  id='beltedorGjywxm'>" + BeltedorHtmlText(CallalorKhqd.CallalorGjywxm) + @"</td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>签单流水号:*</span></td>
                            <td >
                             " + BeltedorHtmlText(CallalorKhqd.CallalorQdlsh) + @"
                           </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>下单日期:*</span></td>
                            <td >
                             " + BeltedorHtmlText(CallalorKhqd.CallalorXdrq) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>交单日期:*</span></td>
                            <td >
                             " + BeltedorHtmlText(CallalorKhqd.CallalorJdrq) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx'><span>签单金额:*</span></td>
                            <td >
                             " + BeltedorHtmlText(CallalorKhqd.CallalorQdje) + @"
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>备注说明:</span></td>
                            <td >
                             " + BeltedorHtmlText(CallalorKhqd.CallalorBjsm) + @"
                            </td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>审核状态:*</span></td>
                            <td > " + BeltedorHtmlText(CallalorKhqd.CallalorShztm) + @" </td>
                            </tr>
                            ");
                    RenderH5.Append("</table>\n");
                    RenderH5.Append("<div class='hdhmarginbottom50'></div>");
                    break;
                case "add"://添加，编辑
                    // The rights check here applies only when the id is 0 (new record) and the
                    // user lacks "khqdlr". For an existing id, the form is built without this
                    // check, and field-level rights below decide what is editable.
                    if (CallalorKhqd.CallalorQdid.Equals(0) && !BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr", false))
                    {
                        AldaRaFun.AldaRaOver("您没有新增客户签单的权限！");
                        break;
                    }
                    // Loads the stored record. For a new one the lines below set a serial, today
                    // as order date, and seven days later as hand-over date; for example, an order
                    // dated on the 3rd gets the 10th.
                    CallalorKhqd.setValue(Gh, CallalorKhqd.CallalorQdid);
                    if (CallalorKhqd.CallalorQdid.Equals(0))
                    {
                        CallalorKhqd.CallalorQdlsh = "QD" + AldaRaFun.AldaRaGetDateToString(3, 2);
                        CallalorKhqd.CallalorXdrq = DateTime.Now.ToString("yyyy-MM-dd");
                        CallalorKhqd.CallalorJdrq = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd");
                    }
                    if (CallalorKhqd.CallalorShry.Trim().Length < 2)
                    {
                        CallalorKhqd.CallalorShry = Admin;
                    }
                    CallalorGlcy.setValue(CallalorKhqd.CallalorShry.ToString(), "Admin");
                    CallalorHysj.setValue(CallalorKhqd.CallalorKhlxr.ToString(), "CallalorYh");
                    if (CallalorKhqd.CallalorKhid > 0)
                    {
                        CallalorKhxx.setValue(Gh, CallalorKhqd.CallalorKhid);
                    }
                    else
                    {
                        CallalorKhxx.setValue(Gh, HddfRequest.ParaKhid);
                    }
                    if (CallalorKhqd.CallalorLrsj.Trim().Length < 8)
                    {
                        CallalorKhqd.CallalorLrsj = DateTime.Now.ToString("yyyy-MM-ddTHH:mm");
                    }
                    CallalorKhqd.CallalorShsj = DateTime.Now.ToString();
                    if (CallalorKhqd.CallalorKhlxr.Trim().Length == 0)
                    {
                        CallalorKhqd.CallalorKhlxr = CallalorKhxx.CallalorGjr;
                    }
                    // Builds the contact drop-down. It always starts with an empty "请选择" option,
                    // so a record with no contact submits an empty value.
                    System.Text.StringBuilder RenderContact = new System.Text.StringBuilder();
                    RenderContact.Append("<select size=1 name='CallalorKhlxr' id='beltedorKhlxr'>");
                    RenderContact.Append("<option value='' >请选择</option>");
                    // Contacts are listed only when a customer is known. With CallalorKhid 0 the
                    // drop-down holds just the empty option.
                    if (CallalorKhxx.CallalorKhid > 0)
                    {
                        // Lists contacts bound to this customer through CallalorBdkhid. The
                        // customer id is numeric and concatenated directly.
                        string hdhsqlContact = "select CallalorYh,CallalorXm,CallalorSj from " + AllVar.SjkQz() + "CallalorHysj where CallalorBdkhid=" + CallalorKhxx.CallalorKhid;
                        using (DataTable dt = AldaRaData.GetDataTable(hdhsqlContact))
                        {
                            foreach (DataRow item in dt.Rows)
                            {
                                string beltedorCallalorYh = AldaRaFun.AldaRaObjectToString(item["CallalorYh"]);
                                string beltedorCallalorXm = AldaRaFun.AldaRaObjectToString(item["CallalorXm"]);
                                string beltedorCallalorSj = AldaRaFun.AldaRaObjectToString(item["CallalorSj"]);
                                // An option is marked selected when its CallalorYh equals the
                                // record's contact id exactly; string Equals is ordinal and
                                // case-sensitive. All three shown values are HTML-encoded,
                                // including the one placed in the single-quoted value attribute.
                                RenderContact.Append("<option value='" + BeltedorHtmlText(beltedorCallalorYh) + "' " + (CallalorKhqd.CallalorKhlxr.Equals(beltedorCallalorYh) ? " selected " : "") + ">" + BeltedorHtmlText(beltedorCallalorXm) + "(" + BeltedorHtmlText(beltedorCallalorSj) + ")</option>");
                            }
                        }
                    }
                    RenderContact.Append("</select>");
                    //默认值赋值
                    if (CallalorKhqd.CallalorQdid.Equals(0))
                    {
                        // New records start with status 待审. This form does not show the status,
                        // but the value is set before any later use.
                        CallalorKhqd.CallalorShzt = (int)BeltedorQdzt.待审;
                    }

                    HdhStruct.AdminRightTop("", "");
                    RenderH5.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                    // Each field checks the rights "khqdlr,khqdxg"; amount and due date also
                    // accept "qdjebg". With a right the field is an input; without one it is a
                    // hidden input plus plain text with the same id, so the script below still
                    // reads a value. The customer id field prefers ParaKhid from the request over
                    // the record's CallalorKhid when ParaKhid is positive.
                    RenderH5.Append(@"
                            <tr>
                            <td class='xhx' width='120' ><span>客户名称:*</span></td>
                            <td id='beltedorKhmc'>" + BeltedorHtmlText(CallalorKhxx.CallalorKhmc) + @"</td>
                            <td width='200'>" + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg", false) ? " <input type='button' class='layui-btn' value='选择客户' onclick=\"BeltedorOpenOrClose('hdhchoicekh')\" />" : "") + @"<input class='layui-input' type='hidden' name='CallalorKhid' required id='beltedorKhid' value='" + (HddfRequest.ParaKhid > 0 ? HddfRequest.ParaKhid : CallalorKhqd.CallalorKhid) + @"' ></td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>客户联系人:*</span></td>
                            " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg", false) ? @"
                            <td >" + RenderContact.ToString() + @"</td>
                            <td width='200'><a onclick='$(""#hdhchoicekhlxr"").css(""display"",""block"");' class='layui-btn'>绑定新的联系人</a> </td>
                            " : @"
                            <td colspan = '2' ><input type='hidden' name='CallalorKhlxr' id='beltedorKhlxr'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorKhlxr) + @"'>" + BeltedorHtmlText(CallalorKhqd.CallalorKhlxrxm) + @"</td>
                            ") + @"
                            </tr>
                            <tr>
                            <td class='xhx' width='120' ><span>关联合同:*</span></td>
                            <td id='beltedorHtmc'>" + BeltedorHtmlText(CallalorKhqd.CallalorHtmc) + @"</td>
                            <td width='200'>" + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg", false) ? " <input type='button' class='layui-btn' value='选择合同' onclick=\"BeltedorOpenOrClose('hdhcmshtxz')\" />" : "") + @"<input class='layui-input' type='hidden' name='CallalorHtid' required id='beltedorHtid' value='" + CallalorKhqd.CallalorHtid + @"' ></td>
                            </tr>
                             <tr>
                            <td class='xhx' width='120' ><span>跟进业务:*</span></td>
                            <td id='beltedorGjywxm'>" + BeltedorHtmlText(CallalorKhqd.CallalorGjywxm) + @"</td>
                            <td width='200'>" + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg", false) ? " <input type = 'button' class='layui-btn' value='选择业务员' onclick=\"BeltedorOpenOrClose('hdhchoiceywy')\" />" : "") + @"<input class='layui-input' type='hidden' name='CallalorGjyw' id='beltedorGjyw' value='" + BeltedorHtmlText(CallalorKhqd.CallalorGjyw) + @"' required></td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>签单项目:*</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg", false) ? "<input class='layui-input' type='text' name='CallalorQdxm' id='beltedorQdxm' required  value='" + BeltedorHtmlText(CallalorKhqd.CallalorQdxm) + "'>" : "<input type='hidden' name='CallalorQdxm' id='beltedorQdxm'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorQdxm) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorQdxm)) + @"
                           </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>签单流水号:*</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg", false) ? "<input class='layui-input' type='text' name='CallalorQdlsh' id='beltedorQdlsh' required  value='" + BeltedorHtmlText(CallalorKhqd.CallalorQdlsh) + "'>" : "<input type='hidden' name='CallalorQdlsh' id='beltedorQdlsh'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorQdlsh) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorQdlsh)) + @"
                           </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>下单日期:*</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg", false) ? "<input class='layui-input' type='date' name='CallalorXdrq' id='beltedorXdrq' required value='" + BeltedorHtmlText(CallalorKhqd.CallalorXdrq) + "'>" : "<input type='hidden' name='CallalorSxrq' id='beltedorXdrq'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorXdrq) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorXdrq)) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>交单日期:*</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg", false) ? "<input class='layui-input' type='date' name='CallalorJdrq' id='beltedorJdrq' required value='" + BeltedorHtmlText(CallalorKhqd.CallalorJdrq) + "'>" : "<input type='hidden' name='CallalorJdrq' id='beltedorJdrq'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorJdrq) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorJdrq)) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx'><span>签单金额:*</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg,qdjebg", false) ? "<input class='layui-input' type='text' name='CallalorQdje' id='beltedorQdje' required value='" + BeltedorHtmlText(CallalorKhqd.CallalorQdje) + "'>" : "<input type='hidden' name='CallalorQdje' id='beltedorQdje'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorQdje) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorQdje)) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx'><span>收款截止日期:*</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg,qdjebg", false) ? "<input class='layui-input' type='date' name='CallalorSkjzrq' id='beltedorSkjzrq' required value='" + BeltedorHtmlText(CallalorKhqd.CallalorSkjzrq) + "'>" : "<input type='hidden' name='CallalorSkjzrq' id='beltedorSkjzrq'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorSkjzrq) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorSkjzrq)) + @"
                            </td>
                            </tr>

                             <tr>
                            <td class='xhx'><span>备注说明:</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr,khqdxg", false) ? @"<textarea name='CallalorBjsm' id='beltedorBjsm' placeholder='请输入内容' class='layui-textarea'>" + BeltedorHtmlText(CallalorKhqd.CallalorBjsm) + @"</textarea>" : "<input type='hidden' name='CallalorBjsm' id='beltedorBjsm'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorBjsm) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorBjsm)) + @"
                            </td>
                            </tr>

                            ");
                    RenderH5.Append("</table>\n");
                    RenderH5.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                    // The save button calls hdhsignordersave, which is defined in the script
                    // appended below.
                    RenderH5.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='hdhsignordersave()' class='antjk'></td></tr>\n");
                    // The id, reviewer and review time travel as hidden inputs so the save handler
                    // gets them. The id is an int and is written unencoded.
                    RenderH5.Append("<input type='hidden' name='beltedorQdid ' id='beltedorQdid' value='" + CallalorKhqd.CallalorQdid + "' />");
                    RenderH5.Append("<input type='hidden' name='beltedorShry' id='beltedorShry' value='" + BeltedorHtmlText(CallalorKhqd.CallalorShry) + "' />");
                    RenderH5.Append("<input type='hidden' name='beltedorShsj' id='beltedorShsj' value='" + BeltedorHtmlText(CallalorKhqd.CallalorShsj) + "' />");
                    RenderH5.Append("</table>\n");
                    // The script collects field values by element id and posts them to
                    // HdhSignorderSave under CallalorSsMl. ParaKhid is written into the script as
                    // a number at render time. On reply it shows result.result and reloads the
                    // parent page only when status is the string 'true'.
                    RenderH5.Append(@"
                     <script>

                    //保存合同数据
                    function hdhsignordersave(){
                       var beltedorQdid=$('#beltedorQdid').val();  //自动编号
                       var beltedorKhid=$('#beltedorKhid').val();  //所属客户
                       var beltedorKhlxr=$('#beltedorKhlxr').val();  //客户联系人
                       var beltedorHtid=$('#beltedorHtid').val();  //关联合同
                       var beltedorGjyw=$('#beltedorGjyw').val();  //跟进业务
                       var beltedorQdxm=$('#beltedorQdxm').val();  //签单项目
                       var beltedorQdlsh=$('#beltedorQdlsh').val();  //签单流水号
                       var beltedorXdrq=$('#beltedorXdrq').val();  //下单日期
                       var beltedorJdrq=$('#beltedorJdrq').val();  //交单日期
                       var beltedorQdje=$('#beltedorQdje').val();  //签单金额
                       var beltedorSkjzrq=$('#beltedorSkjzrq').val();  //收款截止日期
                       var beltedorBjsm=$('#beltedorBjsm').val();  //备注说明
                       var beltedorLrsj=$('#beltedorLrsj').val();  //录入时间

                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminsignorder.asmx/HdhSignorderSave',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                         ParaKhid:" + HddfRequest.ParaKhid + @",
                         CallalorQdid:beltedorQdid,  //自动编号
                         CallalorKhid:beltedorKhid,  //所属客户
                         CallalorKhlxr:beltedorKhlxr,  //客户联系人
                         CallalorHtid:beltedorHtid,  //关联合同
                         CallalorGjyw:beltedorGjyw,  //跟进业务
                         CallalorQdxm:beltedorQdxm,  //签单项目
                         CallalorQdlsh:beltedorQdlsh,  //签单流水号
                         CallalorXdrq:beltedorXdrq,  //下单日期
                         CallalorJdrq:beltedorJdrq,  //交单日期
                         CallalorQdje:beltedorQdje,  //签单金额
                         CallalorSkjzrq:beltedorSkjzrq,  //收款截止日期
                         CallalorBjsm:beltedorBjsm,  //备注说明
                         CallalorLrsj:beltedorLrsj,  //录入时间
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
                    RenderH5.Append("<div class='hdhmarginbottom50'></div>");
                    HdhStruct.AdminRightFot("divelse", "38px");
                    // Appends the pop-up pickers used by the buttons above. The mapping strings
                    // name the form element ids the pickers fill (beltedorGjyw/beltedorGjywxm,
                    // beltedorHtmc/beltedorHtid), and the picker ids match the BeltedorOpenOrClose
                    // arguments. Renaming an element id means changing these strings too.
                    RenderH5.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceCustomer(Gh));
                    RenderH5.Append(BeltedorCustomer.BeltedorCustomerBuildContact(Gh, CallalorKhxx));
                    RenderH5.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceEmployee(Gh, "hdhchoiceywy", "beltedorGjyw,value|beltedorGjywxm,html", "请选择要操作的员工："));
                    RenderH5.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceContract(Gh, "beltedorHtmc,html|beltedorHtid,value", "hdhcmshtxz"));
                    break;
                case "audit"://审核
                    // As in the add branch, the rights check applies only to id 0. An existing
                    // record reaches the audit form, where the status field itself depends on
                    // "khqdsh".
                    if (CallalorKhqd.CallalorQdid.Equals(0) && !BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdsh", false))
                    {
                        AldaRaFun.AldaRaOver("您没有审核客户签单的权限！");
                        break;
                    }
                    CallalorKhqd.setValue(Gh, CallalorKhqd.CallalorQdid);
                    if (CallalorKhqd.CallalorShry.Trim().Length < 2)
                    {
                        CallalorKhqd.CallalorShry = Admin;
                    }
                    CallalorGlcy.setValue(CallalorKhqd.CallalorShry.ToString(), "Admin");
                    CallalorHysj.setValue(CallalorKhqd.CallalorKhlxr.ToString(), "CallalorYh");
                    if (CallalorKhqd.CallalorKhid > 0)
                    {
                        CallalorKhxx.setValue(Gh, CallalorKhqd.CallalorKhid);
                    }
                    else
                    {
                        CallalorKhxx.setValue(Gh, HddfRequest.ParaKhid);
                    }
                    if (CallalorKhqd.CallalorLrsj.Trim().Length < 8)
                    {
                        CallalorKhqd.CallalorLrsj = DateTime.Now.ToString("yyyy-MM-ddTHH:mm");
                    }
                    CallalorKhqd.CallalorShsj = DateTime.Now.ToString();
                    if (CallalorKhqd.CallalorKhlxr.Trim().Length == 0)
                    {
                        CallalorKhqd.CallalorKhlxr = CallalorKhxx.CallalorGjr;
                    }
                    //默认值赋值
                    if (CallalorKhqd.CallalorQdid.Equals(0))
                    {
                        CallalorKhqd.CallalorShzt = (int)BeltedorQdzt.待审;
                    }
                    // Builds the audit-status control.
                    System.Text.StringBuilder RenderOptions = new System.Text.StringBuilder();
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdsh", false))
                    {
                        RenderOptions.Append("<select size=1 name='CallalorShzt' id='beltedorShzt' required>");
                        // Lists every BeltedorQdzt value as an option: the numeric value is
                        // submitted and the enum name is shown. The current status is preselected.
                        foreach (int param in Enum.GetValues(typeof(BeltedorQdzt)))
                        {
                            RenderOptions.Append(@"<option value='" + param + @"' " + (CallalorKhqd.CallalorShzt.Equals(param) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorQdzt), param) + @"</option>");
                        }
                        RenderOptions.Append("</select>");
                    }
                    else
                    {
                        // Without the audit right, the status is a hidden input with the same id
                        // beltedorShzt, so the audit script still sends it. Enum.GetName returns
                        // null for a number not defined in BeltedorQdzt, and the visible text is
                        // then empty.
                        RenderOptions.Append("<input type='hidden' name='beltedorShzt' id='beltedorShzt' value='" + CallalorKhqd.CallalorShzt + "'>" + Enum.GetName(typeof(BeltedorQdzt), CallalorKhqd.CallalorShzt));
                    }

                    HdhStruct.AdminRightTop("", "");
                    RenderH5.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                    // Only the remark and the status can be changed here. The other fields are
                    // encoded read-only text taken from the loaded record.
                    RenderH5.Append(@"
                            <tr > 
                            <td class='xhx'><span>签单项目:*</span></td>
                            <td>
                             " + BeltedorHtmlText(CallalorKhqd.CallalorQdxm) + @"
                           </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>签单流水号:*</span></td>
                            <td>
                             " + BeltedorHtmlText(CallalorKhqd.CallalorQdlsh) + @"
                           </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>下单日期:*</span></td>
                            <td>
                             " + BeltedorHtmlText(CallalorKhqd.CallalorXdrq) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>交单日期:*</span></td>
                            <td>
                             " + BeltedorHtmlText(CallalorKhqd.CallalorJdrq) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx'><span>签单金额:*</span></td>
                            <td>
                             " + BeltedorHtmlText(CallalorKhqd.CallalorQdje) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx'><span>收款截止日期:*</span></td>
                            <td>
                             " + BeltedorHtmlText(CallalorKhqd.CallalorSkjzrq) + @"
                            </td>
                            </tr>

                             <tr>
                            <td class='xhx'><span>备注说明:</span></td>
                            <td>
                             <textarea name='CallalorBjsm' id='beltedorBjsm' class='layui-textarea'>" + BeltedorHtmlText(CallalorKhqd.CallalorBjsm) + @"</textarea>
                            </td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>审核状态:*</span></td>
                            <td> " + RenderOptions.ToString() + @" </td>
                            </tr>

                            ");
                    RenderH5.Append("</table>\n");
                    RenderH5.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                    RenderH5.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='审核处理' onclick='hdhsignorderaudit()' class='antjk'></td></tr>\n");
                    RenderH5.Append("<input type='hidden' name='beltedorQdid ' id='beltedorQdid' value='" + CallalorKhqd.CallalorQdid + "' />");
                    RenderH5.Append("</table>\n");
                    // The audit script posts just the id, the remark and the status to
                    // HdhSignorderAudit, along with the ParaKhid written in at render time. Its
                    // reply handling is the same as the save script's.
                    RenderH5.Append(@"
                     <script>

                    //审核签单数据
                    function hdhsignorderaudit(){
                       var beltedorQdid=$('#beltedorQdid').val();  //自动编号
                       var beltedorBjsm=$('#beltedorBjsm').val();  //备注说明
                       var beltedorShzt=$('#beltedorShzt').val();  //审核状态

                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminsignorder.asmx/HdhSignorderAudit',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                         ParaKhid:" + HddfRequest.ParaKhid + @",
                         CallalorQdid:beltedorQdid,  //自动编号
                         CallalorBjsm:beltedorBjsm,  //备注说明
                         CallalorShzt:beltedorShzt,  //审核状态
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
                    RenderH5.Append("<div class='hdhmarginbottom50'></div>");
                    HdhStruct.AdminRightFot("divelse", "38px");
                    // Appends the same picker pop-ups as the add branch, keyed to the same element
                    // ids.
                    RenderH5.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceCustomer(Gh));
                    RenderH5.Append(BeltedorCustomer.BeltedorCustomerBuildContact(Gh, CallalorKhxx));
                    RenderH5.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceEmployee(Gh, "hdhchoiceywy", "beltedorGjyw,value|beltedorGjywxm,html", "请选择要操作的员工："));
                    RenderH5.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceContract(Gh, "beltedorHtmc,html|beltedorHtid,value", "hdhcmshtxz"));
                    break;
                case "sendgoods": //发货
                    // The shipping form follows the same rule: the "khqdfh" check blocks only a
                    // new record, and the same right decides below whether the shipping fields are
                    // editable.
                    if (CallalorKhqd.CallalorQdid.Equals(0) && !BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdfh", false))
                    {
                        AldaRaFun.AldaRaOver("您没有客户签单发货的权限！");
                        break;
                    }
                    CallalorKhqd.setValue(Gh, CallalorKhqd.CallalorQdid);
                    if (CallalorKhqd.CallalorQdid.Equals(0))
                    {
                        CallalorKhqd.CallalorQdlsh = "QD" + AldaRaFun.AldaRaGetDateToString(3, 2);
                        CallalorKhqd.CallalorXdrq = DateTime.Now.ToString("yyyy-MM-dd");
                        CallalorKhqd.CallalorJdrq = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd");
                    }
                    if (CallalorKhqd.CallalorShry.Trim().Length < 2)
                    {
                        CallalorKhqd.CallalorShry = Admin;
                    }
                    CallalorGlcy.setValue(CallalorKhqd.CallalorShry.ToString(), "Admin");
                    CallalorHysj.setValue(CallalorKhqd.CallalorKhlxr.ToString(), "CallalorYh");
                    if (CallalorKhqd.CallalorKhid > 0)
                    {
                        CallalorKhxx.setValue(Gh, CallalorKhqd.CallalorKhid);
                    }
                    else
                    {
                        CallalorKhxx.setValue(Gh, HddfRequest.ParaKhid);
                    }
                    if (CallalorKhqd.CallalorLrsj.Trim().Length < 8)
                    {
                        CallalorKhqd.CallalorLrsj = DateTime.Now.ToString("yyyy-MM-ddTHH:mm");
                    }
                    CallalorKhqd.CallalorShsj = DateTime.Now.ToString();
                    if (CallalorKhqd.CallalorKhlxr.Trim().Length == 0)
                    {
                        CallalorKhqd.CallalorKhlxr = CallalorKhxx.CallalorGjr;
                    }
                    //默认值赋值
                    if (CallalorKhqd.CallalorQdid.Equals(0))
                    {
                        // A new record defaults to 未发货. That value also hides the shipping-detail
                        // rows rendered below.
                        CallalorKhqd.CallalorFhzt = (int)BeltedorFhzt.未发货;
                    }
                    System.Text.StringBuilder RenderOptions2 = new System.Text.StringBuilder();
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdfh", false))
                    {
                        // The lay-filter value 'beltedorFhzt' is what the script's
                        // form.on('select(beltedorFhzt)') listens to. Both must change together,
                        // or the detail rows stop showing and hiding.
                        RenderOptions2.Append("<select size=1 name='CallalorFhzt' lay-filter='beltedorFhzt' id='beltedorFhzt' required onchange='alert(1);'>");
                        foreach (int param in Enum.GetValues(typeof(BeltedorFhzt)))
                        {
                            RenderOptions2.Append(@"<option value='" + param + @"' " + (CallalorKhqd.CallalorFhzt.Equals(param) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorFhzt), param) + @"</option>");
                        }
                        RenderOptions2.Append("</select>");
                    }
                    else
                    {
                        // Without the shipping right, the status becomes a hidden input keeping
                        // the id beltedorFhzt. The save script then resends the stored status, and
                        // an undefined value shows as empty text.
                        RenderOptions2.Append("<input type='hidden' name='beltedorFhzt' id='beltedorFhzt' value='" + CallalorKhqd.CallalorFhzt + "'>" + Enum.GetName(typeof(BeltedorFhzt), CallalorKhqd.CallalorFhzt));
                    }

                    HdhStruct.AdminRightTop("", "");
                    RenderH5.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                    // The rows for shipping time, courier, tracking number and note start hidden
                    // (display:none) when the status is 未发货. Otherwise they start visible, so the
                    // page opens in the same state the select script would produce.
                    RenderH5.Append(@"
                            <tr>
                            <td class='xhx' width='120' ><span>客户名称:*</span></td>
                            <td id='beltedorKhmc' colspan='2'>" + BeltedorHtmlText(CallalorKhxx.CallalorKhmc) + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>客户联系人:*</span></td>
                            <td colspan = '2' ><input type='hidden' name='CallalorKhlxr' id='beltedorKhlxr'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorKhlxr) + @"'>" + BeltedorHtmlText(CallalorKhqd.CallalorKhlxrxm) + @"</td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>发货状态:*</span></td>
                            <td colspan = '2' > " + RenderOptions2.ToString() + @" </td>
                            </tr>
                            <tr id='divFhsj' style='display:" + (CallalorKhqd.CallalorFhzt.Equals((int)BeltedorFhzt.未发货) ? "none" : "") + @";'> 
                            <td class='xhx'><span>发货时间:*</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdfh", false) ? "<input class='layui-input' type='date' name='CallalorFhsj' id='beltedorFhsj' required value='" + BeltedorHtmlText(CallalorKhqd.CallalorFhsj) + "'>" : "<input type='hidden' name='CallalorFhsj' id='beltedorFhsj'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorFhsj) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorFhsj)) + @"
                            </td>
                            </tr>

                            <tr id='divKtgs' style='display:" + (CallalorKhqd.CallalorFhzt.Equals((int)BeltedorFhzt.未发货) ? "none" : "") + @";'> 
                            <td class='xhx'><span>快递公司:</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdfh", false) ? "<input class='layui-input' type='text' name='CallalorKtgs' id='beltedorKtgs' required value='" + BeltedorHtmlText(CallalorKhqd.CallalorKtgs) + "'>" : "<input type='hidden' name='CallalorKtgs' id='beltedorKtgs'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorKtgs) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorKtgs)) + @"
                            </td>
                            </tr>

                            <tr id='divKtdh' style='display:" + (CallalorKhqd.CallalorFhzt.Equals((int)BeltedorFhzt.未发货) ? "none" : "") + @";'> 
                            <td class='xhx'><span>快递单号:</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdfh", false) ? "<input class='layui-input' type='text' name='CallalorKtdh' id='beltedorKtdh' required value='" + BeltedorHtmlText(CallalorKhqd.CallalorKtdh) + "'>" : "<input type='hidden' name='CallalorKtdh' id='beltedorKtdh'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorKtdh) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorKtdh)) + @"
                            </td>
                            </tr>

                            <tr id='divFhsm' style='display:" + (CallalorKhqd.CallalorFhzt.Equals((int)BeltedorFhzt.未发货) ? "none" : "") + @";'>
                            <td class='xhx'><span>发货说明:</span></td>
                            <td colspan = '2' >
                             " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdfh", false) ? @"<textarea name='CallalorFhsm' id='beltedorFhsm' placeholder='请输入内容' class='layui-textarea'>" + BeltedorHtmlText(CallalorKhqd.CallalorFhsm) + @"</textarea>" : "<input type='hidden' name='CallalorBjsm' id='beltedorBjsm'  value='" + BeltedorHtmlText(CallalorKhqd.CallalorBjsm) + "'>" + BeltedorHtmlText(CallalorKhqd.CallalorBjsm)) + @"
                            </td>
                            </tr>

                            ");
                    RenderH5.Append("</table>\n");
                    RenderH5.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                    RenderH5.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='hdhsendgoodssave()' class='antjk'></td></tr>\n");
                    RenderH5.Append("<input type='hidden' name='beltedorQdid ' id='beltedorQdid' value='" + CallalorKhqd.CallalorQdid + "' />");
                    RenderH5.Append("</table>\n");
                    // The enum values 未发货 and 已发货 are written into the script as numbers at render
                    // time. Choosing 未发货 hides the four detail rows, and any other value shows
                    // them. On save, status 已发货 with a shipping time shorter than 5 characters
                    // stops with an alert before anything is posted.
                    RenderH5.Append(@"
                     <script>


                    layui.use(['form'], function() {
                      form=layui.form;
                      form.on('select(beltedorFhzt)', function(data){   
                        //var beltedorFhzt=data.value;
                        //console.info(val);
                        var beltedorFhzt=$('#beltedorFhzt').val();  //发货状态
                        if(beltedorFhzt==" + (int)BeltedorFhzt.未发货 + @"){
                          $('#divFhsj').css('display','none');
                          $('#divKtgs').css('display','none');
                          $('#divKtdh').css('display','none');
                          $('#divFhsm').css('display','none');
                         }else{
                          $('#divFhsj').css('display','');
                           $('#divKtgs').css('display','');
                          $('#divKtdh').css('display','');
                          $('#divFhsm').css('display','');
                        }
                        form.render('select');
                       });
                    });
                    //保存数据
                    function hdhsendgoodssave(){
                       var beltedorQdid=$('#beltedorQdid').val();  //自动编号
                       var beltedorFhzt=$('#beltedorFhzt').val();  //发货状态
                       var beltedorFhsj=$('#beltedorFhsj').val();  //发货时间
                       var beltedorKtgs=$('#beltedorKtgs').val();  //快递公司
                       var beltedorKtdh=$('#beltedorKtdh').val();  //快递单号
                       var beltedorFhsm=$('#beltedorFhsm').val();  //发货说明
                       if(beltedorFhzt==" + (int)BeltedorFhzt.已发货 + @"){
                        if(beltedorFhsj.length<5){
                         alert('发货时间必须填写！');
                         $('#beltedorFhsj').focus();
                         return false;
                        }
                       }
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminsignorder.asmx/HdhSendGoods',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                         CallalorQdid:beltedorQdid,  //自动编号
                         CallalorFhzt:beltedorFhzt,  //发货状态
                         CallalorFhsj:beltedorFhsj,  //发货时间
                         CallalorKtgs:beltedorKtgs,  //快递公司
                         CallalorKtdh:beltedorKtdh,  //快递单号
                         CallalorFhsm:beltedorFhsm,  //发货说明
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
                    RenderH5.Append("<div class='hdhmarginbottom50'></div>");
                    HdhStruct.AdminRightFot("divelse", "38px");
                    RenderH5.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceCustomer(Gh));
                    RenderH5.Append(BeltedorCustomer.BeltedorCustomerBuildContact(Gh, CallalorKhxx));
                    RenderH5.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceEmployee(Gh, "hdhchoiceywy", "beltedorGjyw,value|beltedorGjywxm,html", "请选择要操作的员工："));
                    RenderH5.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceContract(Gh, "beltedorHtmc,html|beltedorHtid,value", "hdhcmshtxz"));
                    break;
                default:
                    // List page: loads the customer from ParaKhid and reads the HTML template
                    // under CallalorSsMl.
                    CallalorKhxx.setValue(Gh, HddfRequest.ParaKhid);
                    Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + @"hdhview/hdhoa/signorder/BeltedorSignorderMain.html";
                    // After label replacement, the template's {[garlevex:ParaKhid]} placeholder is
                    // swapped for the request's customer id. The text then goes to AldaRaOver, and
                    // RenderH5 stays empty on this path.
                    AldaRaFun.AldaRaOver(HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh).Replace("{[garlevex:ParaKhid]}", HddfRequest.ParaKhid.ToString()));
                    break;
            }
            // Returns whatever the chosen branch appended. It is empty for the default branch and
            // for refusals.
            return RenderH5.ToString();
        }
        /// <summary>
        /// 根据查询条件获取列表操作基本sql语句
        /// </summary>
        /// <param name="heKhRequest">请求实体</param>
        public static string BeltedorSignorderMainGetSql(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Cleared when websafe.CheckData flags the keyword. Keyword search is then skipped,
            // but all other filters still apply.
            bool issqllike = true;
            System.Text.StringBuilder strValueSearch = new StringBuilder();
            // The clause starts with an always-present condition, so every later filter can simply
            // begin with " and ".
            strValueSearch.Append(" where CallalorQdid >0 ");
            
            // When a customer id is given, the list is limited to that customer's sign orders.
            // With 0 or less, all customers are included.
            if (heKhRequest.ParaKhid > 0)
            {
                strValueSearch.Append(" and CallalorKhid=" + heKhRequest.ParaKhid);
            }
            // The leading '|' makes index 0 empty. Indexes 1–3 are entry time, 4–6 review time,
            // 7–9 order date, 10–12 hand-over date, and 13 the payment due date. Within each group
            // of three, the offsets are day, week and month, as the cases below show.
            string beltedorClmnGllx = @"|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorShsj|CallalorShsj|CallalorShsj|CallalorXdrq|CallalorXdrq|CallalorXdrq|CallalorJdrq|CallalorJdrq|CallalorJdrq|CallalorSkjzrq";
            // Only beltedorGllx values 1 to 13 add a condition. Any other value, such as 0, leaves
            // the date filter off.
            switch (heKhRequest.beltedorGllx)
            {
                case 1:
                case 4:
                case 7:
                case 10:
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // When AldaRaDataType is "3", the column is cast to text and its first
                            // 10 characters are compared with the date expression from
                            // HdhGetDateString, so a match means the same calendar day.
                            strValueSearch.Append(@" and substr(cast(" + beltedorClmnGllx.Split('|')[heKhRequest.beltedorGllx] + @" as text),1,10) = " + HdhSqlAcsFun.HdhGetDateString(Gh));
                            break;
                        default:
                            // In the other case, CONVERT style 120 gives 'yyyy-mm-dd hh:mi:ss'.
                            // Cutting it to varchar(10) keeps only the date part on both sides.
                            strValueSearch.Append(" and CONVERT(varchar(10)," + beltedorClmnGllx.Split('|')[heKhRequest.beltedorGllx] + @",120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) ");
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
                            // For type "3", the week is a range from six days before the coming
                            // Sunday (per 'weekday 0') to one day after it.
                            strValueSearch.Append(@" and " + beltedorClmnGllx.Split('|')[heKhRequest.beltedorGllx] + @"  between datetime('now','weekday 0','-6 days') and datetime('now','weekday 0','+1 days') ");
                            break;
                        default:
                            // In the other case, the week number from datename must match the
                            // reference date, and the year must equal DateTime.Now.Year. That year
                            // comes from the application server's clock, not from
                            // HdhGetDateString.
                            strValueSearch.Append(" and datename(week," + beltedorClmnGllx.Split('|')[heKhRequest.beltedorGllx] + @")=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + @")  and  YEAR(" + beltedorClmnGllx.Split('|')[heKhRequest.beltedorGllx] + @")=" + DateTime.Now.Year + @"  ");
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
                            // Month filter: the first 7 characters ('yyyy-mm') of the column and
                            // of the reference date must be equal.
                            strValueSearch.Append(" and substr(cast(" + beltedorClmnGllx.Split('|')[heKhRequest.beltedorGllx] + @" as text),1,7) = substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,7)");
                            break;
                        default:
                            strValueSearch.Append(" and CONVERT(varchar(7)," + beltedorClmnGllx.Split('|')[heKhRequest.beltedorGllx] + @",120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) ");
                            break;
                    }
                    break;
                case 13:
                    // Overdue filter: the due date is before the reference date, an amount is
                    // still owed (CallalorZqje > 0), and the status is not 无效.
                    strValueSearch.Append(" and " + beltedorClmnGllx.Split('|')[heKhRequest.beltedorGllx] + "<" + HdhSqlAcsFun.HdhGetDateString(Gh) + " and  CallalorZqje>0 and CallalorShzt <> " + (int)BeltedorQdzt.无效 + "");
                    break;
            }
            // Status and shipping filters apply only for positive values, so 0 means "any".
            if (heKhRequest.beltedorShzt > 0)
            {
                strValueSearch.Append(" and CallalorShzt=" + heKhRequest.beltedorShzt);
            }
            if (heKhRequest.beltedorFhzt > 0)
            {
                strValueSearch.Append(" and CallalorFhzt=" + heKhRequest.beltedorFhzt);
            }
            // When CheckData returns true for the keyword, issqllike is cleared and the keyword
            // block below is skipped.
            if (websafe.CheckData(heKhRequest.beltedorSsz))
                issqllike = false;
            //如果有搜索条件，根据关键词搜索
            if (issqllike && heKhRequest.beltedorSsz.Trim().Length > 0)
            {
                // Single quotes are doubled so the keyword stays inside the quoted SQL literal;
                // for example, a'b becomes a''b.
                string beltedorSsz = heKhRequest.beltedorSsz.Replace("'", "''");
                // Index 0 is the serial, 1 the customer name, 2 the entry-person name, 3 the
                // reviewer name, 10 the contact name and 11 the contract name. 4–6, 7–9 and 12–14
                // are date columns in year, month and range groups. Entries 15–20 have no case
                // below, so those search types add no condition.
                string beltedorClmnSslx = @"CallalorQdlsh|CallalorKhmc|CallalorLrrxm|CallalorShrxm|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorShsj|CallalorShsj|CallalorShsj|CallalorKhlxrxm|CallalorHtmc|CallalorXdrq|CallalorXdrq|CallalorXdrq|CallalorSxrq|CallalorSxrq|CallalorSxrq|CallalorDqrq|CallalorDqrq|CallalorDqrq";
                switch (heKhRequest.beltedorSslx)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 10:
                    case 11:
                        // Text search types use a contains match, with % on both sides of the
                        // keyword.
                        strValueSearch.Append(" and " + beltedorClmnSslx.Split('|')[heKhRequest.beltedorSslx] + " like '%" + beltedorSsz + "%' ");
                        break;
                    case 4:
                    case 7:
                    case 12:
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // Year search compares the first four characters of the date with
                                // the keyword, so the keyword is expected to be a four-digit year.
                                strValueSearch.Append(" and substr(cast(" + beltedorClmnSslx.Split('|')[heKhRequest.beltedorSslx] + " as text),1,4) = '" + beltedorSsz + "'");
                                break;
                            default:
                                strValueSearch.Append(" and year(" + beltedorClmnSslx.Split('|')[heKhRequest.beltedorSslx] + ") = '" + beltedorSsz + "'");
                                break;
                        }
                        break;
                    case 5:
                    case 8:
                    case 13:
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // Month search compares the 'yyyy-mm' prefix of the column with
                                // the keyword.
                                strValueSearch.Append(" and substr(cast(" + beltedorClmnSslx.Split('|')[heKhRequest.beltedorSslx] + " as text),1,7) = '" + beltedorSsz + "'");
                                break;
                            default:
                                strValueSearch.Append(" and CONVERT(varchar(7)," + beltedorClmnSslx.Split('|')[heKhRequest.beltedorSslx] + ",120) = '" + beltedorSsz + "'");
                                break;
                        }
                        break;
                    case 6:
                    case 9:
                    case 14:
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // Range search replaces " - " with '|' and splits. For "A - B", A
                                // is the lower bound and B the upper; without " - ", both bounds
                                // are the whole keyword, which matches that single day. Both
                                // bounds are inclusive.
                                strValueSearch.Append(" and substr(cast(" + beltedorClmnSslx.Split('|')[heKhRequest.beltedorSslx] + " as text),1,10)>='" + beltedorSsz.Replace(" - ", "|").Split('|')[0] + "' and substr(cast(" + beltedorClmnSslx.Split('|')[heKhRequest.beltedorSslx] + " as text),1,10)<= '" + beltedorSsz.Replace(" - ", "|").Split('|')[beltedorSsz.Contains(" - ") ? 1 : 0] + "'");
                                break;
                            default:
                                strValueSearch.Append(" and (CONVERT(varchar(10)," + beltedorClmnSslx.Split('|')[heKhRequest.beltedorSslx] + ",120)> = '" + beltedorSsz.Replace(" - ", "|").Split('|')[0] + "' and CONVERT(varchar(10)," + beltedorClmnSslx.Split('|')[heKhRequest.beltedorSslx] + ",120)<= '" + beltedorSsz.Replace(" - ", "|").Split('|')[beltedorSsz.Contains(" - ") ? 1 : 0] + "')");
                                break;
                        }
                        break;
                }
            }
            //数据权限
            if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "syqdgl", false))
            {
                // Without the "syqdgl" right, only sign orders whose follow-up staff
                // (CallalorGjyw) is the current user are returned. This condition is added last,
                // after all user filters.
                strValueSearch.Append(" and CallalorGjyw='" + Gh.GhCallalorBeltedor.Glcy.Admin + "'");
            }
            // Wraps the filtered rows from BeltedorEnCallalorKhqd.getSql and gives display columns
            // Chinese aliases. Dates are cut to 10 characters, using substr/datetime for type "3"
            // and CONVERT otherwise. A negative outstanding amount is shown as 0. The raw id
            // columns stay under their own names for the editors.
            return @"
            select 
             id
             ,CallalorQdid  --自动编号
             ,CallalorKhid  --所属客户
             ,CallalorKhlxr  --客户联系人
             ,CallalorQdxm 签单项目
             ,CallalorQdlsh  签单流水号
             ," + (Gh.AldaRaDataType.Equals("3") ? " substr(cast(datetime(CallalorXdrq,'localtime') as text),1,10) " : "convert(varchar(10),CallalorXdrq,120)") + @"  下单日期
             ," + (Gh.AldaRaDataType.Equals("3") ? " substr(cast(datetime(CallalorJdrq,'localtime') as text),1,10) " : "convert(varchar(10),CallalorJdrq,120)") + @"   交单日期
             ,CallalorQdje  签单金额
             ,CallalorShzt  --审核状态
             ,CallalorYsje  已收金额
             ,case when CallalorZqje<0 then 0 else CallalorZqje end  在欠金额
             ,CallalorGjyw  --跟进业务
             ," + (Gh.AldaRaDataType.Equals("3") ? " substr(cast(datetime(CallalorSkjzrq,'localtime') as text),1,10) " : "convert(varchar(10),CallalorSkjzrq,120)") + @"  收款截止日期
             ,CallalorHtid  --关联合同
             ,CallalorLrry  --录入人员
             ," + (Gh.AldaRaDataType.Equals("3") ? " substr(cast(datetime(CallalorLrsj,'localtime') as text),1,10) " : "convert(varchar,CallalorLrsj,120)") + @"  录入时间
             ,CallalorBjsm  备注说明
             ,CallalorQdmxx 签单明细项
             ,CallalorMxxje 明细项金额
             ,CallalorZcje 支出金额
             ,CallalorYjyl 预计赢利
             ,CallalorShztm 审核状态
             ,CallalorKhmc 客户名称
             ,CallalorGjywxm 业务姓名
             ,CallalorGjywdh 业务电话
             ,CallalorLrrxm 录入人姓名
             ,CallalorLrrdh 录入人电话
             ,CallalorHtbh 合同编号
             ,CallalorKhlxrxm  客户联系人姓名
             ,CallalorKhlxrsj  客户联系人手机
             ,CallalorKhlxrdh  客户联系人电话
             ,CallalorShrxm  审核人姓名
             ,CallalorShrdh 审核人电话
             ,发货状态
             ," + (Gh.AldaRaDataType.Equals("3") ? " substr(cast(datetime(CallalorFhsj,'localtime') as text),1,10) " : "convert(varchar,CallalorFhsj,120)") + @" 发货时间
             ,CallalorKtgs 快递公司
             ,CallalorKtdh 快递单号
             ,CallalorFhsm 发货说明
            ," + (Gh.AldaRaDataType.Equals("3") ? " substr(cast(datetime(CallalorShsj,'localtime') as text),1,10) " : "convert(varchar,CallalorShsj,120)") + @" 审核时间
             ,MyRole
             ,MyAdmin
             from (" + BeltedorEnCallalorKhqd.getSql(Gh, strValueSearch.ToString()) + @")AllData
             ";
        }
        /// <summary>
        /// 获取指定字段检索sql
        /// </summary>
        /// <param name="heKhRequest">请求实体</param>
        public static string BeltedorSignorderMainGetSqlField(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Reuses the full filter logic unchanged. This method only renames columns.
            string beltedorSql = BeltedorSignorderMainGetSql(heKhRequest, Gh);
            StringBuilder SqlHtml = new StringBuilder();
            // Maps each Chinese alias from the inner query to a short ASCII alias. id must stay in
            // this list because GetSqlPage pages on it.
            SqlHtml.Append(@"
            select
             id
             ,CallalorQdid  --自动编号
             ,CallalorKhid  --所属客户
             ,CallalorKhlxr  --客户联系人
             ,签单项目 qdxm
             ,签单流水号 qdlsh
             ,下单日期 xdrq
             ,交单日期 jdrq
             ,签单金额 qdje
             ,CallalorShzt  --审核状态
             ,已收金额 ysje
             ,在欠金额 zqje
             ,CallalorGjyw  --跟进业务
             ,收款截止日期 skjzrq
             ,CallalorHtid  --关联合同
             ,CallalorLrry  --录入人员
             ,录入时间 lrsj
             ,审核状态 shzt
             ,客户名称 khmc
             ,业务姓名 ywxm
             ,业务电话 ywdh
             ,录入人姓名 lrwxm
             ,录入人电话 lrwdh
             ,合同编号 htbh
             ,客户联系人姓名 khlxrxm
             ,客户联系人手机 khlxrsj
             ,客户联系人电话 khlxrdh
             ,审核人姓名 shrxm
             ,审核人电话 shrdh
             ,审核时间 shsj
             ,备注说明 bjsm
             ,签单明细项 qdmxx
             ,明细项金额 mxxje
             ,支出金额 zcje
             ,预计赢利 yjyl
             ,发货状态 fhzt
             ,发货时间 fhsj
             ,快递公司 ktgs
             ,快递单号 ktdh
             ,发货说明 fhsm
            ,MyRole
             ,MyAdmin
           from(
            " + beltedorSql + @"
            )Pages 
            ");
            return SqlHtml.ToString();
        }
        /// <summary>
        /// 获取分页数据
        /// </summary>
        /// <param name="heKhRequest">请求实体集</param>
        /// <param name="Gh">公共值实体</param>
        /// <param name="intRecordCount">总条数</param>
        public static string BeltedorSignorderMainGetSqlPage(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh, out int intRecordCount)
        {
            // A page number of 0 or below is treated as page 1. The stored request value is
            // changed as well.
            if (heKhRequest.beltedorPage <= 0)
            {
                heKhRequest.beltedorPage = 1;
            }
            // Page 3 with size 20 gives ids 41 to 60. A size of 0 gives a begin of 1 and an end of
            // 0, an empty range.
            int intPicBegin = (heKhRequest.beltedorPage - 1) * heKhRequest.beltedorSize + 1;
            int intPicEnd = heKhRequest.beltedorPage * heKhRequest.beltedorSize;
            string beltedorSql = BeltedorSignorderMainGetSqlField(heKhRequest, Gh);
            // The total is counted over the whole filtered query, before the id window is applied,
            // so it reflects every matching record.
            intRecordCount = FennoNor.AldaRaData.CountCmd(@"select count(1) from(" + beltedorSql + @")AllRecord");
            System.Text.StringBuilder SqlHtml = new System.Text.StringBuilder();
            // Keeps rows whose id falls in the page window, both ends inclusive.
            SqlHtml.Append(@"
            select * from (
            " + beltedorSql + @"
            )Pages where id between " + intPicBegin + " and " + intPicEnd + @"
            ");
            return SqlHtml.ToString();
        }

        /// <summary>
        /// Turns any value into text for the page: Convert.ToString maps null to an empty string,
        /// and HttpUtility.HtmlEncode escapes markup characters. All record values placed in page
        /// text or attribute values above go through this helper.
        /// </summary>
        private static string BeltedorHtmlText(object value)
        {
            return System.Web.HttpUtility.HtmlEncode(Convert.ToString(value));
        }

    }
}
