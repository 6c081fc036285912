/*
 * Builds the admin screens and query text for after-sales records. BeltedorServiceMain reads the
 * request type and chooses one of four screens: an export, a read-only detail view, an editable
 * form with its save script, or the list page rendered from a template. The static helpers are
 * layered. BeltedorServiceMainGetSql builds the filtered base query,
 * BeltedorServiceMainGetSqlField renames its Chinese column aliases to short names, and
 * BeltedorServiceMainGetSqlPage wraps that result with a row count and an id-range window. Each
 * instance holds the record object HeKhsh and the pipe-separated issue-category list strWtfl,
 * which the constructor loads once and every screen that builds category options reuses.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.PrivaNix.HdhSys;
using TalraRa.BeltedorEnum;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using TalraRa.BeltedorModel;
using PrideRen.Public;
using BrimeRix.HdhShare;
using AldaRaSub;
using System;
using System.Data;
using System.Text;
//====================================================================
namespace BrimeRix.BeltedorAdmin
{
    /// <summary>
    /// One instance serves one call to BeltedorServiceMain, because HeKhsh and the loaded category
    /// list are instance state that the entry method overwrites as it renders.
    /// </summary>
    public class BeltedorService
    {
        /// <summary>
        /// The after-sales record for the current request. BeltedorServiceMain calls requestValue
        /// on it first, and the detail and add branches then read its CallalorShid and reload it
        /// through setValue.
        /// </summary>
        private BeltedorEnCallalorKhsh HeKhsh = new BeltedorEnCallalorKhsh();
        /// <summary>
        /// Key handed to HdhEnCallalorXtflsz.getCallalorFlz in the constructor. Changing this
        /// public field after construction does not reload strWtfl.
        /// </summary>
        public string serviceWtfl = "donforkhshdonforwtfl";
        /// <summary>
        /// Pipe-separated category values that become option elements. If it stays empty or
        /// whitespace, every category select is built with no options.
        /// </summary>
        public string strWtfl = "";
        public BeltedorService()
        {
            // Runs once per instance, so every branch of BeltedorServiceMain sees the same
            // category list.
            strWtfl = HdhEnCallalorXtflsz.getCallalorFlz(serviceWtfl);
        }
        /// <summary>
        /// 售后信息登记
        /// </summary>
        /// <param name="Hegr">Hegr带参数的对象</param>
        /// <param name="Gh">Gh带登陆者信息的对象</param>
        /// <returns></returns>
        public string BeltedorServiceMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Only the export-form, detail and add branches write here. The default branch sends
            // its output through AldaRaOver or AldaRaParentClosed and leaves this builder empty.
            StringBuilder bodyContent = new StringBuilder();
            // Must run before the switch, because the detail and add branches test
            // HeKhsh.CallalorShid before they load the record.
            HeKhsh.requestValue();
            BeltedorEnCallalorKhxx Hekhxx = new BeltedorEnCallalorKhxx();
            BeltedorEnCrmRequest heKhRequest = new BeltedorEnCrmRequest();
            // heKhRequest supplies the customer id ParaKhid and the list filters. The add form and
            // the list template embed its ParaKhid directly.
            heKhRequest.requestValue();
            BeltedorEnCallalorGlcy Hegly = new BeltedorEnCallalorGlcy();
            BeltedorEnCallalorHysj Hehykh = new BeltedorEnCallalorHysj();
            // Becomes the default handler in the detail and add branches whenever the stored
            // handler value is missing or too short.
            string loginAdmin = Gh.GhCallalorBeltedor.Glcy.Admin;
            string BeltedorContentStr = "";
            string strSql;
            // The branch is chosen by CallalorType: "out" exports, "detail" shows a read-only
            // view, "add" shows the editable form, and any other value renders the list page.
            switch (Hegr.CallalorType)
            {
                case "out":
                    // Only holders of the "shxxdc" permission code may export. Everyone else gets
                    // the refusal message below.
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxdc"))
                    {
                        // When CallalorThree is "ok", the export file is produced. Any other value
                        // renders the export options form instead.
                        if (Hegr.CallalorThree == "ok")
                        {
                            // Wraps the full filtered list query and prepends its id as the 编号
                            // column, which matches the first heading in strReplace.
                            strSql = "select id 编号,* from (" + BeltedorServiceMainGetSql(heKhRequest, Gh) + ")hdhcmsall";
                            // The file name is the export title plus today's date in yyyyMMdd
                            // form, with an .xls extension.
                            string BeltedorOutFileName = "售后信息导出" + DateTime.Now.ToString("yyyyMMdd") + ".xls";
                            HdhModePub.HdhDataOutHandle(Hegr, Gh, strSql, BeltedorOutFileName);
                        }
                        else
                        {
                            // Comma-separated headings for the export. Apart from 编号, each one
                            // matches a Chinese alias in the SELECT built by
                            // BeltedorServiceMainGetSql.
                            String strReplace = "编号,产品型号,问题分类,反馈问题,问题描述,售后报价,已收金额,反馈时间,处理状态,处理时间,处理结果,录入时间,客户名称,客户联系人,处理人员,业务员,录入人员";
                            // Carries the current list filters as hidden fields on the export
                            // form. Hekhxx has not been loaded by setValue in this branch, so
                            // CallalorKhid holds whatever value the fresh object has.
                            String strBtn = HdhStruct.BtnSubHide("beltedorGllx", heKhRequest.beltedorGllx.ToString())
                                  + HdhStruct.BtnSubHide("beltedorWtfl", heKhRequest.beltedorWtfl.ToString())
                                  + HdhStruct.BtnSubHide("beltedorClzt", heKhRequest.beltedorClzt.ToString())
                                  + HdhStruct.BtnSubHide("beltedorSslx", heKhRequest.beltedorSslx.ToString())
                                  + HdhStruct.BtnSubHide("beltedorSsz", heKhRequest.beltedorSsz.ToString())
                                  + HdhStruct.BtnSubHide("CallalorKhid", Hekhxx.CallalorKhid.ToString());
                            bodyContent.Append(HdhModePub.HdhDataOutWebFace(Hegr, Gh, strBtn, strReplace));
                        }
                    }
                    else
                    {
                        AldaRaFun.AldaRaOver("没有导出数据的权限！");
                    }
                    break;
                case "detail":
                    // Only a new record (CallalorShid equal to 0) needs the "shxxlr" permission.
                    // An existing record passes this check regardless of permissions.
                    if (HeKhsh.CallalorShid.Equals(0) && !BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr"))
                    {
                        AldaRaFun.AldaRaOver("您没有新增售后信息的权限！");
                    }
                    // Reloads the record by its id, replacing the values requestValue put into
                    // HeKhsh.
                    HeKhsh.setValue(Gh, HeKhsh.CallalorShid);
                    // A trimmed handler shorter than 2 characters counts as unassigned. For
                    // example, "" or "a" is replaced by the logged-in Admin value.
                    if (HeKhsh.CallalorClry.Trim().Length < 2)
                    {
                        HeKhsh.CallalorClry = loginAdmin;
                    }
                    // Resolves the handler so Admin_Xm can be shown in the 处理人员 row.
                    Hegly.setValue(HeKhsh.CallalorClry, "Admin");
                    Hehykh.setValue(HeKhsh.CallalorKhlxr, "CallalorYh");
                    // The record's own customer id wins when it is positive. Otherwise the
                    // customer comes from the request's ParaKhid.
                    if (HeKhsh.CallalorKhid > 0)
                    {
                        Hekhxx.setValue(Gh, HeKhsh.CallalorKhid);
                    }
                    else
                    {
                        Hekhxx.setValue(Gh, heKhRequest.ParaKhid);
                    }
                    // Feedback-time text of 8 characters or fewer counts as absent. In this
                    // read-only view an absent value defaults to now plus one day. Longer text
                    // that Convert.ToDateTime cannot parse throws a FormatException.
                    if (HeKhsh.CallalorFgsj.Trim().Length > 8)
                    {
                        // The yyyy-MM-ddTHH:mm pattern is the value format that HTML
                        // datetime-local inputs read and write.
                        HeKhsh.CallalorFgsj = Convert.ToDateTime(HeKhsh.CallalorFgsj).ToString("yyyy-MM-ddTHH:mm");
                    }
                    else
                    {
                        HeKhsh.CallalorFgsj = DateTime.Now.AddDays(1).ToString("yyyy-MM-ddTHH:mm");
                    }
                    // The same 8-character rule applies to the processing time. A missing
                    // processing time is shown as an empty cell.
                    if (HeKhsh.CallalorClsj.Trim().Length > 8)
                    {
                        HeKhsh.CallalorClsj = Convert.ToDateTime(HeKhsh.CallalorClsj).ToString("yyyy-MM-ddTHH:mm");
                    }
                    else
                    {
                        HeKhsh.CallalorClsj = "";
                    }
                    // The salesperson always comes from the loaded customer's CallalorGjr, not
                    // from the stored record. This value later decides whether the processing
                    // fields are editable in the add branch.
                    HeKhsh.CallalorYwy = Hekhxx.CallalorGjr;
                    HdhStruct.AdminRightTop("", "");
                    // Read-only layout. Free-text fields pass through WebUtility.HtmlEncode, while
                    // the amounts, formatted times and status name are inserted as they are.
                    bodyContent.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                    bodyContent.Append(@"
                            <tr>
                            <td class='xhx' width='90' ><span>客户名称:</span></td>
                            <td id='beltedorKhmc'>" + System.Net.WebUtility.HtmlEncode(Hekhxx.CallalorKhmc) + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>客户联系人:</span></td>
                            <td >" + System.Net.WebUtility.HtmlEncode(HeKhsh.CallalorKhlxrxm) + @"</td>

                            </tr>
                            <tr >
                            <td class='xhx' width='90' ><span>问题分类:</span></td>
                            <td >
                            " + System.Net.WebUtility.HtmlEncode(HeKhsh.CallalorWtfl) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>反馈问题:</span></td>
                            <td >
                            " + System.Net.WebUtility.HtmlEncode(HeKhsh.CallalorFgwt) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>售后报价:</span></td>
                            <td >
                            " + HeKhsh.CallalorShbj + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>已收金额:</span></td>
                            <td >
                            " + HeKhsh.CallalorYsje + @"
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>问题描述:</span></td>
                            <td >
                            " + System.Net.WebUtility.HtmlEncode(HeKhsh.CallalorWtms) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>反馈时间:</span></td>
                            <td >
                            " + HeKhsh.CallalorFgsj + @"
                            </td>
                            </tr>
                            <tr >
                            <td class='xhx' width='90' ><span>处理状态:</span></td>
                            <td > " + HeKhsh.CallalorClztm + @" </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>处理时间:</span></td>
                            <td >" + HeKhsh.CallalorClsj + @"</td>
                            </tr>
                             <tr>
                            <td class='xhx' width='90' ><span>处理结果:</span></td>
                            <td >" + System.Net.WebUtility.HtmlEncode(HeKhsh.CallalorCljg) + @"</td>
                            </tr>
                           <tr>
                            <td class='xhx' width='90' ><span>处理人员:</span></td>
                            <td id = 'beltedorClrymc' >" + System.Net.WebUtility.HtmlEncode(Hegly.Admin_Xm) + @"</td>
                            </tr>
                            ");
                    bodyContent.Append("</table>\n");//处理标签完成
                    bodyContent.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                    bodyContent.Append("</table>\n");//处理标签完成
                    break;
                // Loads and normalises the record exactly as the detail branch does. The one
                // difference is that a missing feedback time defaults to now rather than tomorrow.
                case "add":
                    if (HeKhsh.CallalorShid.Equals(0) && !BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr"))
                    {
                        AldaRaFun.AldaRaOver("您没有新增售后信息的权限！");
                    }
                    HeKhsh.setValue(Gh, HeKhsh.CallalorShid);
                    if (HeKhsh.CallalorClry.Trim().Length < 2)
                    {
                        HeKhsh.CallalorClry = loginAdmin;
                    }
                    Hegly.setValue(HeKhsh.CallalorClry, "Admin");
                    Hehykh.setValue(HeKhsh.CallalorKhlxr,"CallalorYh");
                    if (HeKhsh.CallalorKhid > 0)
                    {
                        Hekhxx.setValue(Gh, HeKhsh.CallalorKhid);
                    }
                    else
                    {
                        Hekhxx.setValue(Gh, heKhRequest.ParaKhid);
                    }
                    if (HeKhsh.CallalorFgsj.Trim().Length > 8)
                    {
                        HeKhsh.CallalorFgsj = Convert.ToDateTime(HeKhsh.CallalorFgsj).ToString("yyyy-MM-ddTHH:mm");
                    }
                    else
                    {
                        // An absent feedback time gets the current moment so that the
                        // datetime-local input starts filled in.
                        HeKhsh.CallalorFgsj = DateTime.Now.ToString("yyyy-MM-ddTHH:mm");
                    }
                    if (HeKhsh.CallalorClsj.Trim().Length > 8)
                    {
                        HeKhsh.CallalorClsj = Convert.ToDateTime(HeKhsh.CallalorClsj).ToString("yyyy-MM-ddTHH:mm");
                    }
                    else
                    {
                        HeKhsh.CallalorClsj = "";
                    }
                    // The comparison with the logged-in Admin value further down reads this value
                    // to decide whether the processing rows are editable or hidden.
                    HeKhsh.CallalorYwy = Hekhxx.CallalorGjr;
                    //绑定联系人
                    StringBuilder khlxrOption = new StringBuilder();
                    // The empty "请选择" option has value '', which the save script rejects because
                    // it requires at least 3 characters.
                    khlxrOption.Append("<select size=1 name='CallalorKhlxr' id='beltedorKhlxr'>");
                    khlxrOption.Append("<option value='' >请选择</option>");
                    // Contacts are queried only when a customer with a positive id was loaded.
                    // Otherwise the select offers only the placeholder.
                    if (Hekhxx.CallalorKhid > 0)
                    {
                        // The table name gets the AllVar.SjkQz() prefix. The customer id is an
                        // integer concatenated directly into the WHERE clause.
                        strSql = "select CallalorYh,CallalorXm,CallalorSj from " + AllVar.SjkQz() + "CallalorHysj where CallalorBdkhid=" + Hekhxx.CallalorKhid;
                        // The using block disposes the DataTable once the options are built.
                        using (DataTable dt = AldaRaData.GetDataTable(strSql))
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                string hysj_yh = AldaRaSub.AldaRaFun.AldaRaObjectToString(dr["CallalorYh"]);
                                string hysj_xm = AldaRaSub.AldaRaFun.AldaRaObjectToString(dr["CallalorXm"]);
                                string hysj_sj = AldaRaSub.AldaRaFun.AldaRaObjectToString(dr["CallalorSj"]);
                                // Each option's value is CallalorYh and its label is
                                // "CallalorXm(CallalorSj)". The option matching the record's
                                // stored contact is pre-selected.
                                khlxrOption.Append("<option value='" + hysj_yh + "' " + ((HeKhsh.CallalorKhlxr.Equals(hysj_yh)) ? " selected " : "") + ">" + hysj_xm + "(" + hysj_sj + ")</option>");
                            }
                        }
                    }
                    khlxrOption.Append("</select>");

                    StringBuilder wtflOption = new StringBuilder();
                    wtflOption.Append("<select size=1 name='CallalorWtfl' id='beltedorWtfl'>");
                    if (strWtfl.Trim().Length > 0)
                    {
                        // Each pipe-separated item becomes both the value and the text of an
                        // option. For example, "A|B" yields two options, and B is selected when
                        // the record's CallalorWtfl equals "B".
                        foreach (string item in strWtfl.Split('|'))
                        {
                            wtflOption.Append("<option value='" + item + "' " + ((HeKhsh.CallalorWtfl.Equals(item)) ? " selected " : "") + ">" + item + "</option>");
                        }
                    }
                    wtflOption.Append("</select>");

                    StringBuilder clztOption = new StringBuilder();
                    clztOption.Append("<select size=1 name='CallalorClzt' id='beltedorClzt'>");
                    // Iterates the numeric values of BeltedorClzt. Each option's value is the
                    // number and its text is the enum member name from Enum.GetName.
                    foreach (int item in Enum.GetValues(typeof(BeltedorClzt)))
                    {
                        clztOption.Append("<option value='" + item + "' " + ((HeKhsh.CallalorClzt.Equals(item)) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorClzt), item) + "</option>");
                    }
                    clztOption.Append("</select>");
                    HdhStruct.AdminRightTop("", "");
                    // Every input row depends on the "shxxlr,shxxxg" permission. With it the row
                    // shows an editable control; without it the row shows a hidden input plus
                    // plain text, so the save script still finds the same ids. The customer
                    // chooser button appears only when no ParaKhid was given. The hidden customer
                    // id prefers ParaKhid when it is positive and falls back to the record's
                    // value.
                    bodyContent.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                    bodyContent.Append(@"
                            <tr>
                            <td class='xhx' width='90' ><span>客户名称:</span></td>
                            <td id='beltedorKhmc'>" + Hekhxx.CallalorKhmc + @"</td>
                            <td width='200'>" + (((heKhRequest.ParaKhid.Equals(0)) && BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr,shxxxg")) ? " <input type='button' class='layui-btn' value='选择客户' onclick=\"BeltedorOpenOrClose('hdhchoicekh')\" />" : "") + @"<input class='layui-input' type='hidden' name='CallalorKhid' id='beltedorKhid' value='" + ((heKhRequest.ParaKhid > 0) ? heKhRequest.ParaKhid : HeKhsh.CallalorKhid) + @"' ></td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>客户联系人:</span></td>
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr,shxxxg")) ? @"
                            <td >" + khlxrOption.ToString() + @"</td>
                            <td width='200'><a onclick='$(""#hdhchoicekhlxr"").css(""display"",""block"");' class='layui-btn'>绑定新的联系人</a> </td>
                            " : @"
                            <td colspan = '2' ><input type='hidden' name='CallalorKhlxr' id='beltedorKhlxr'  value='" + HeKhsh.CallalorKhlxr + "'>" + HeKhsh.CallalorKhlxrxm + @"</td>
                            ") + @"
                            </tr>
                            <tr >
                            <td class='xhx' width='90' ><span>问题分类:</span></td>
                            <td colspan = '2' >
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr,shxxxg")) ? wtflOption.ToString() : "<input type='hidden' name='CallalorWtfl' id='beltedorWtfl'  value='" + HeKhsh.CallalorWtfl + "'>" + HeKhsh.CallalorWtfl) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>反馈问题:</span></td>
                            <td colspan = '2' >
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr,shxxxg")) ? "<input class='layui-input' type='text' name='CallalorFgwt' id='beltedorFgwt'  value='" + HeKhsh.CallalorFgwt + "'>" : "<input type='hidden' name='CallalorFgwt' id='beltedorFgwt'  value='" + HeKhsh.CallalorFgwt + "'>" + HeKhsh.CallalorFgwt) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>服务价格:</span></td>
                            <td>
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr,shxxxg")) ? "<input class='layui-input' type='text' name='CallalorShbj' id='beltedorShbj'  value='" + HeKhsh.CallalorShbj + "'>" : "<input type='hidden' name='CallalorShbj' id='beltedorShbj'  value='" + HeKhsh.CallalorShbj + "'>" + HeKhsh.CallalorShbj) + @"
                            </td>
                            <td width='200'>(元)值为0时表示免费服务 </td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>问题描述:</span></td>
                            <td colspan = '2' >
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr,shxxxg")) ? "<textarea name='CallalorWtms' id='beltedorWtms' placeholder='请输入内容' class='layui-textarea'>" + HeKhsh.CallalorWtms + "</textarea>" : "<input type='hidden' name='CallalorWtms' id='beltedorWtms'  value='" + HeKhsh.CallalorWtms + "'>" + HeKhsh.CallalorWtms) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>反馈时间:</span></td>
                            <td colspan = '2' >
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr,shxxxg")) ? "<input class='layui-input' type='datetime-local' name='CallalorFgsj' id='beltedorFgsj'  value='" + HeKhsh.CallalorFgsj + "'> " : "<input type='hidden' name='CallalorFgsj' id='beltedorFgsj'  value='" + HeKhsh.CallalorFgsj + "'>" + HeKhsh.CallalorFgsj) + @"
                            </td>
                            </tr>
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxcl") || Gh.GhCallalorBeltedor.Glcy.Admin.Equals(HeKhsh.CallalorYwy)) ? @"
                            <tr >
                            <td class='xhx' width='90' ><span>处理状态:</span></td>
                            <td colspan = '2' > " + clztOption.ToString() + @" </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>处理时间:</span></td>
                            <td colspan = '2' ><input class='layui-input' type='datetime-local' name='CallalorClsj' id='beltedorClsj'  value='" + HeKhsh.CallalorClsj + @"'></td>
                            </tr>
                             <tr>
                            <td class='xhx' width='90' ><span>处理结果:</span></td>
                            <td colspan = '2' ><textarea name='CallalorCljg' id='beltedorCljg' placeholder='请输入内容' class='layui-textarea'>" + HeKhsh.CallalorCljg + @"</textarea></td>
                            </tr>
                            " : @"
                            <input type='hidden' name='CallalorChzt' id='beltedorClzt' value='"+ HeKhsh.CallalorClzt+ @"'>
                            <input type='hidden' name='CallalorClsj' id='beltedorClsj' value='" + HeKhsh.CallalorClsj + @"'>
                            <input type='hidden' name='CallalorCljg' id='beltedorCljg' value='" + HeKhsh.CallalorCljg + @"'>
                            ") + @"
                           <tr>
                            <td class='xhx' width='90' ><span>处理人员:</span></td>
                            <td id = 'beltedorClrymc' >" + Hegly.Admin_Xm + @"</td>
                            <td width='200'><input type = 'button' class='layui-btn' value='选择售后处理人' onclick=""BeltedorOpenOrClose('hdhchoiceclry')"" /><input class='layui-input' type='hidden' name='CallalorYwgjr' id='beltedorClry' value='" + HeKhsh.CallalorClry + @"' required></td>
                           </tr>
                           ");
                    bodyContent.Append("</table>\n");//处理标签完成
                    bodyContent.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                    // The button calls hdhfollowsave, which is defined in the script appended
                    // below, instead of submitting a form.
                    bodyContent.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='hdhfollowsave()' class='antjk'></td></tr>\n");
                    // The save script reads this hidden record id. A value of 0 means a new
                    // record.
                    bodyContent.Append("<input type='hidden' name='beltedorShid' id='beltedorShid' value='" + HeKhsh.CallalorShid + "' />");
                    bodyContent.Append("<input type='hidden' name='beltedorYwy' id='beltedorYwy' value='" + HeKhsh.CallalorYwy + "' />");
                    bodyContent.Append("</table>\n");//表格end
                    // hdhfollowsave blocks the save when the customer id is '0', when the contact
                    // is shorter than 3 characters, or when the handler is shorter than 3
                    // characters. Otherwise it posts the fields to HdhServiceSave under
                    // CallalorSsMl, with ParaKhid written into the script as a literal. It reloads
                    // the parent page only when the JSON reply's status is the string 'true'.
                    bodyContent.Append(@"
                     <script>
                     //保存售后数据
                     function hdhfollowsave(){
                       var beltedorKhid=$('#beltedorKhid').val();
                       if(beltedorKhid=='0'){layer.alert('未选择客户',function(index){layer.close(index);});return false;}
                       var beltedorKhlxr=$('#beltedorKhlxr').val();
                       if(beltedorKhlxr.length<3){layer.alert('未选择客户联系人',function(index){layer.close(index);});return false;}
                       var beltedorWtfl=$('#beltedorWtfl').val(); //问题分类
                       var beltedorFgwt=$('#beltedorFgwt').val(); //反馈问题
                       var beltedorShbj=$('#beltedorShbj').val(); //反馈问题
                       var beltedorWtms=$('#beltedorWtms').val(); //问题描述
                       var beltedorFgsj=$('#beltedorFgsj').val(); //反馈时间
                       var beltedorClzt=$('#beltedorClzt').val(); //处理状态
                       var beltedorClsj=$('#beltedorClsj').val(); //处理时间
                       var beltedorCljg=$('#beltedorCljg').val(); //处理结果
                       var beltedorClry=$('#beltedorClry').val(); //处理人员
                       var beltedorShid=$('#beltedorShid').val(); //售后ID
                       var beltedorYwy=$('#beltedorYwy').val(); //业务员ID
                       if(beltedorClry.length<3){layer.alert('未选择处理人员',function(index){layer.close(index);});return false;}
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminservice.asmx/HdhServiceSave',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                         ParaKhid:" + heKhRequest.ParaKhid.ToString() + @"
                         ,CallalorKhid:beltedorKhid
                         ,CallalorKhlxr:beltedorKhlxr
                         ,CallalorWtfl:beltedorWtfl
                         ,CallalorFgwt:beltedorFgwt
                         ,CallalorShbj:beltedorShbj
                         ,CallalorWtms:beltedorWtms
                         ,CallalorFgsj:beltedorFgsj
                         ,CallalorClzt:beltedorClzt
                         ,CallalorClsj:beltedorClsj
                         ,CallalorCljg:beltedorCljg
                         ,CallalorClry:beltedorClry
                         ,CallalorShid:beltedorShid
                         ,CallalorYwy:beltedorYwy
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
                    ");//页面动态表单end
                    bodyContent.Append("<div class='hdhmarginbottom50'></div>");
                    HdhStruct.AdminRightFot("divelse", "38px");
                    //绑定选择责任人弹窗
                    bodyContent.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceEmployee(Gh, "hdhchoiceclry", "beltedorClry,value|beltedorClrymc,html", "请选择要操作的员工："));
                    // Appends the customer chooser that the 选择客户 button opens, and the contact
                    // builder for the loaded customer that the 绑定新的联系人 link relies on.
                    bodyContent.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceCustomer(Gh, ""));
                    bodyContent.Append(BeltedorCustomer.BeltedorCustomerBuildContact(Gh, Hekhxx));
                    break;
                default:
                    //先通过客户ID进行锁定
                    bool IsTrue = true;
                    if (!heKhRequest.ParaKhid.Equals(0))
                    {
                        Hekhxx.setValue(Gh, heKhRequest.ParaKhid);
                        if (!Hekhxx.CallalorGjr.Equals(Gh.GhCallalorBeltedor.Glcy.Admin))
                        {
                            if (!(BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr,shxxxg,shxxsc,shxxcl,shxxck,shxxdc")))
                            {
                                IsTrue = false;
                            }
                        }
                    }
                    else if (!(BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr,shxxxg,shxxsc,shxxcl,shxxck,shxxdc", true)))
                    {
                        IsTrue = false;
                    }
                    if (IsTrue)
                    {
                        // Template path under CallalorSsMl. Labels in the template are replaced by
                        // HdhGetFileContentReplaceLabel before the two local placeholders below.
                        Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + "hdhview/hdhoa/service/BeltedorServiceMain.html";
                        BeltedorContentStr = HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh);
                        // All switch sections share one declaration space, so the variable
                        // declared in the add section is in scope here but unassigned, and it must
                        // be given a new builder. Only option elements are produced, because the
                        // template supplies the surrounding select.
                        wtflOption = new StringBuilder();
                        if (strWtfl.Trim().Length > 0)
                        {
                            foreach (string item in strWtfl.Split('|'))
                            {
                                wtflOption.Append("<option value='" + item + "' " + ((HeKhsh.CallalorWtfl.Equals(item)) ? " selected " : "") + ">" + item + "</option>");
                            }
                        }
                        // Fills the two placeholders specific to this page: the numeric customer
                        // id and the category options.
                        BeltedorContentStr = BeltedorContentStr.Replace("{[garlevex:ParaKhid]}", heKhRequest.ParaKhid.ToString()).
                        Replace("{[garlevex:WtflOption]}", wtflOption.ToString());
                        AldaRaFun.AldaRaOver(BeltedorContentStr);
                    }
                    else
                    {
                        BeltedorContentStr = "没有操作当前功能的权限！";
                        AldaRaVoid.AldaRaParentClosed(BeltedorContentStr);
                    }
                    break;
            }
            return bodyContent.ToString();
        }

        /// <summary>
        /// 售后信息登记获取数据的sql查询语句
        /// </summary>
        /// <param name="heKhRequest">heKh带参数的对象</param>
        /// <param name="Gh">Gh带登陆者信息的对象</param>
        /// <returns></returns>
        public static string BeltedorServiceMainGetSql(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Stays true unless websafe.CheckData flags the search text. When it is false, the
            // whole keyword and date search block is skipped, while the other filters still apply.
            bool bonobo = true;
            StringBuilder whereSql = new StringBuilder();
            // Every later clause begins with " and ", so this base condition must always be
            // present.
            whereSql.Append(" where CallalorShid>0 ");
            if (heKhRequest.ParaKhid > 0)
            {
                // A positive ParaKhid limits the list to one customer. Zero or a negative value
                // means all customers.
                whereSql.Append(" and CallalorKhid=" + heKhRequest.ParaKhid);
            }
            // The leading '|' makes index 0 an empty string, so beltedorGllx maps as follows: 1–3
            // use CallalorLrsj and 4–6 use CallalorClsj. Within each group the cases select day,
            // week and month. Any other value adds no date filter.
            string dateField = "|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorClsj|CallalorClsj|CallalorClsj";
            switch (heKhRequest.beltedorGllx)
            {
                case 1:
                case 4: //上下月 当天
                    // AldaRaDataType "3" takes the SQLite datetime/substr branch. Any other type
                    // uses CONVERT with style 120 (yyyy-mm-dd hh:mi:ss). Truncating that to
                    // varchar(10) compares whole dates, and varchar(7) compares year-month.
                    switch (Gh.AldaRaDataType)
                    {
                        case "3": whereSql.Append(" and substr(datetime(" + dateField.Split('|')[heKhRequest.beltedorGllx] + @",'localtime'),1,10)=substr(datetime(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @",'localtime'),1,10) "); break;
                        default: whereSql.Append(" and CONVERT(varchar(10)," + dateField.Split('|')[heKhRequest.beltedorGllx] + @",120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) "); break;
                    }
                    break;
                case 2:
                case 5: //周
                    switch (Gh.AldaRaDataType)
                    {
                        // 'weekday 0' moves 'now' forward to the coming Sunday, or keeps it if
                        // today is Sunday. The BETWEEN bounds then run from 6 days before that
                        // Sunday to 1 day after it.
                        case "3": whereSql.Append(" and " + dateField.Split('|')[heKhRequest.beltedorGllx] + @"  between datetime('now','weekday 0','-6 days') and datetime('now','weekday 0','+1 days') "); break;
                        // Matches the week number from datename(week) and also requires the year
                        // to equal DateTime.Now.Year on the application server.
                        default: whereSql.Append(" and datename(week," + dateField.Split('|')[heKhRequest.beltedorGllx] + @")=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + @")  and  YEAR(" + dateField.Split('|')[heKhRequest.beltedorGllx] + ")=" + DateTime.Now.Year + @"  "); break;
                    }
                    break;
                case 3:
                case 6: //月
                    switch (Gh.AldaRaDataType)
                    {
                        case "3": whereSql.Append(" and substr(datetime(" + dateField.Split('|')[heKhRequest.beltedorGllx] + @",'localtime'),1,7)=substr(datetime(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @",'localtime'),1,7) "); break;
                        default: whereSql.Append(" and CONVERT(varchar(7)," + dateField.Split('|')[heKhRequest.beltedorGllx] + @",120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) "); break;
                    }
                    break;
            }
            if (heKhRequest.beltedorWtfl.Length > 0)
            {
                // Single quotes in the category are doubled so the value stays inside the SQL
                // string literal.
                whereSql.Append(" and CallalorWtfl='" + heKhRequest.beltedorWtfl.Replace("'", "''") + @"' ");
            }
            // A status of 0 or less means no status filter.
            if (heKhRequest.beltedorClzt > 0)
            {
                whereSql.Append(" and CallalorClzt=" + heKhRequest.beltedorClzt + @"");
            }

            if (websafe.CheckData(heKhRequest.beltedorSsz))
            {
                bonobo = false;
            }
            if (bonobo)
            {
                if (heKhRequest.beltedorSsz.Trim().Length > 0)
                {
                    // Index map for beltedorSslx. 0–3 run a LIKE search on feedback issue,
                    // customer name, entry-person name and handler name. 4–6 filter CallalorLrsj
                    // and 7–9 filter CallalorClsj, each group by year, year-month or date range.
                    // Any other value adds nothing.
                    string ssfiled = "CallalorFgwt|CallalorKhmc|CallalorLrryxm|CallalorClryxm|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorClsj|CallalorClsj|CallalorClsj";
                    string sszValue = heKhRequest.beltedorSsz.Replace("'", "''");
                    switch (heKhRequest.beltedorSslx)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        whereSql.Append(" and " + ssfiled.Split('|')[heKhRequest.beltedorSslx] + " like '%" + sszValue + @"%' "); break;
                        case 4:
                        case 7:
                            switch (Gh.AldaRaDataType)
                            {
                                // Compares the first four characters of the local datetime, the
                                // year, with the search text.
                                case "3": whereSql.Append(" and substr(datetime(" + ssfiled.Split('|')[heKhRequest.beltedorSslx] + @",'localtime'),1,4) = '" + sszValue + "'"); break;
                                default: whereSql.Append(" and year(" + ssfiled.Split('|')[heKhRequest.beltedorSslx] + @") = '" + sszValue + "'"); break;
                            }                           
                            break;
                        case 5:
                        case 8:
                            switch (Gh.AldaRaDataType)
                            {
                                // Compares the "yyyy-MM" prefix with the search text, so the text
                                // must use that exact shape to match.
                                case "3": whereSql.Append(" and substr(datetime(" + ssfiled.Split('|')[heKhRequest.beltedorSslx] + @",'localtime'),1,7) = '" + sszValue + "'"); break;
                                default: whereSql.Append(" and CONVERT(varchar(7)," + ssfiled.Split('|')[heKhRequest.beltedorSslx] + @",120) = '" + sszValue + "'"); break;
                            }
                            break;
                        case 6:
                        case 9: //beltedorSsz2017-01-07 - 2017-04-07
                            // " - " becomes '|' before splitting, and the first and last pieces
                            // are the bounds. Text without the separator yields one piece, so
                            // index 0 and index Length-1 are the same and the range covers a
                            // single day.
                            string[] sszRange = sszValue.Replace(" - ", "|").Split('|');
                            switch (Gh.AldaRaDataType)
                            {
                                case "3": whereSql.Append(" and substr(datetime(" + ssfiled.Split('|')[heKhRequest.beltedorSslx] + @",'localtime'),1,10)>='" + sszRange[0] + "' and substr(datetime(" + ssfiled.Split('|')[heKhRequest.beltedorSslx] + @",'localtime'),1,10)<= '" + sszRange[sszRange.Length - 1] + "'"); break;
                                default: whereSql.Append(" and (CONVERT(varchar(10)," + ssfiled.Split('|')[heKhRequest.beltedorSslx] + @",120)> = '" + sszRange[0] + "' and CONVERT(varchar(10)," + ssfiled.Split('|')[heKhRequest.beltedorSslx] + @",120)<= '" + sszRange[sszRange.Length - 1] + "')"); break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // Without the "syqdgl" code, a user sees only rows where the logged-in Admin value is
            // the handler (CallalorClry) or the salesperson (CallalorYwy).
            if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "syqdgl"))//如果没有权限的话
            {
                whereSql.Append(" and (CallalorClry='" + Gh.GhCallalorBeltedor.Glcy.Admin + "' or CallalorYwy='" + Gh.GhCallalorBeltedor.Glcy.Admin + "') ");
            }
            //问题分类,处理状态,关联字段
            string sql = @"
            select 
               id
               ,CallalorShid
               ,CallalorKhid
               ,CallalorCpxh  产品型号
               ,CallalorKhlxr
               ,CallalorWtfl 问题分类 
               ,CallalorFgwt 反馈问题
               ,CallalorShbj 售后报价
               ,CallalorYsje 已收金额
               ,CallalorWtms 问题描述
               ,CallalorFgsj  反馈时间
               ,CallalorClzt
               ,CallalorClztm 处理状态
               ,CallalorClsj  处理时间
               ,CallalorCljg  处理结果
               ,CallalorClry
               ,CallalorYwy 
               ,CallalorLrry
               ,CallalorLrsj 录入时间
               ,CallalorLrlx --录入类型
               ,CallalorLrlxm 录入类型
               ,CallalorKhmc 客户名称
               ,CallalorKhlxrxm 客户联系人
               ,CallalorClryxm 处理人员
               ,CallalorYwyxm  业务员
               ,CallalorLrryxm  录入人员
               ,MyRole
               ,MyAdmin
               from (" + BeltedorEnCallalorKhsh.getSql(Gh, whereSql.ToString()) + @")AllData
               ";
            // The Chinese aliases in this SELECT serve as the export headings and as the names
            // BeltedorServiceMainGetSqlField renames. The assembled WHERE text is passed into
            // BeltedorEnCallalorKhsh.getSql, and its result is wrapped as AllData.
            return sql;

        }
        /// <summary>
        /// 售后信息登记获取字段获取数据的sql查询语句
        /// </summary>
        /// <param name="heKhRequest">heKh带参数的对象</param>
        /// <param name="Gh">Gh带登陆者信息的对象</param>
        /// <returns></returns>
        public static string BeltedorServiceMainGetSqlField(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Builds on the complete filtered query, so every filter, including the permission
            // restriction, carries into the paged list.
            string strSql = BeltedorServiceMainGetSql(heKhRequest, Gh);
            //问题分类,处理状态,关联字段
            StringBuilder strField = new StringBuilder();
            // Each Chinese alias is mapped to a short ASCII name. id is kept unchanged because
            // BeltedorServiceMainGetSqlPage pages on it.
            strField.Append(@"
            select
               id
               ,CallalorShid
               ,CallalorKhid
               ,产品型号 cpxh
               ,CallalorKhlxr
               ,问题分类 wtfl
               ,反馈问题 fgwt
               ,售后报价 shbj
               ,已收金额 ysje
               ,问题描述 wtms
               ,反馈时间 fgsj
               ,CallalorClzt
               ,处理状态 clzt
               ,处理时间 Clsj
               ,处理结果 cljg
               ,CallalorClry
               ,CallalorYwy 
               ,CallalorLrry
               ,录入时间 lrsj
               ,CallalorLrlx --录入类型
               ,录入类型 lrlx
               ,客户名称 khmc
               ,客户联系人 khlxr
               ,处理人员 clry
               ,业务员 ywy
               ,录入人员 lrry
               ,MyRole
               ,MyAdmin
           from(
            " + strSql + @"
            )Pages 
            ");
            return strField.ToString();

        }
        /// <summary>
        /// 售后信息登记分页查询
        /// </summary>
        /// <param name="heKhRequest">heKh带参数的对象</param>
        /// <param name="Gh">Gh带登陆者信息的对象</param>
        /// <param name="intRecordCount">intRecordCount总记录数</param>
        /// <returns></returns>
        public static string BeltedorServiceMainGetSqlPage(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh, out int intRecordCount)
        {
            // A page number of 0 or below is treated as page 1. The correction is written back
            // into the caller's request object.
            if (heKhRequest.beltedorPage <= 0)
            {
                heKhRequest.beltedorPage = 1;
            }
            // The row window is inclusive. For example, page 3 with size 20 gives pageTop 41 and
            // pageEnd 60. A size of 0 gives pageTop 1 and pageEnd 0, so no rows match.
            int pageTop = (heKhRequest.beltedorPage - 1) * heKhRequest.beltedorSize + 1;
            int pageEnd = heKhRequest.beltedorPage * heKhRequest.beltedorSize;
            string strSql = BeltedorServiceMainGetSqlField(heKhRequest, Gh);
            // The total counts the full filtered result before paging. This out value is set
            // before the page query text is built.
            intRecordCount = AldaRaData.CountCmd("select count(1) from(" + strSql + ")AllRecord");
            StringBuilder strPage = new StringBuilder();
            // The window filters on id, so a page holds the expected rows only when id numbers the
            // result consecutively from 1 in display order.
            strPage.Append(@"
            select * from (
            " + strSql + @"
            )Pages where id between " + pageTop + " and " + pageEnd + @"
            ");
            return strPage.ToString();
        }

    }
}
