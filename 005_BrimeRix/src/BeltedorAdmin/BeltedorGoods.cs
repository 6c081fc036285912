/*
 * Builds the admin pages and SQL for the product archive: a list page, a read-only detail view, an
 * add/edit form, a category manager and a spreadsheet export. BeltedorGoodsMain fills a request
 * object and a product record from the incoming request, then switches on the call type. Each
 * branch either appends HTML to one StringBuilder or hands finished output to
 * AldaRaFun/AldaRaVoid. The export path and the paged and field-renamed queries all reuse
 * BeltedorGoodsMainGetSql. That method turns the request's filter fields into one WHERE clause, so
 * every consumer sees the same filtering. BeltedorGoodsMainGetSqlField and
 * BeltedorGoodsMainGetSqlPage each wrap the previous query in one more outer select.
 */
using System;
using System.Data;
using System.Text;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.PrivaNix.HdhCrm;
using BrimeRix.HdhShare;
using FennoNor;
using AldaRaSub;
namespace BrimeRix.BeltedorAdmin
{
    public class BeltedorGoods
    {
        /// <summary>
        /// 进销存管理/产品档案——产品档案列表
        /// </summary>
        public static string BeltedorGoodsMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // HegCp is the product record used by the detail and add branches; the default branch
            // reads only its CallalorFlid to pick the selected category option.
            HdhEnCallalorCpdasj HegCp = new HdhEnCallalorCpdasj(); //产品档案序列
            // HegFl is created once and refilled by getDataRow for every category row in the
            // default branch, so it holds only the last row after the loop.
            BeltedorEnCallalorCpdafl HegFl = new BeltedorEnCallalorCpdafl(); //产品分类序列
            StringBuilder strBld = new StringBuilder();
            // HeKhRequest carries the list filters (period, stock state, category, search type and
            // text, page, page size) that BeltedorGoodsMainGetSql reads.
            BeltedorEnCrmRequest HeKhRequest = new BeltedorEnCrmRequest();
            // Both requestValue calls run before the switch, so every branch sees the filter
            // values and the product id taken from the current request.
            HeKhRequest.requestValue();
            HegCp.requestValue();
            // Unrecognised call types, including an empty one, fall to the default list page.
            switch (Hegr.CallalorType)
            {
                case "out": //数据导出
                    // The "cpdadc" right gates both steps of the export: showing the form and
                    // producing the file.
                    if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdadc", false) == true)
                    {
                        // Export is a two-step exchange: the first request renders the export
                        // form, and the resubmitted form comes back with CallalorThree set to
                        // "ok".
                        if (Hegr.CallalorThree == "ok")
                        {
                            // Wraps the shared product query and exposes id once more under the
                            // heading 编号, next to all the Chinese-aliased columns, so the export's
                            // headers match the list.
                            string beltedorOutSql = "select id 编号,* from (" + BeltedorGoodsMainGetSql(HeKhRequest, Gh) + ")hdhcmsall";
                            // The file name carries the current server date as yyyyMMdd plus an
                            // .xls extension, so exports from different days get distinct names.
                            string beltedorFileName = "产品档案数据导出" + System.DateTime.Now.ToString("yyyyMMdd") + ".xls";
                            HdhModePub.HdhDataOutHandle(Hegr, Gh, beltedorOutSql, beltedorFileName);
                        }
                        else
                        {
                            // Display headings offered on the export form, in column order; they
                            // match the aliases produced by BeltedorGoodsMainGetSql.
                            string beltedorFieldName = "编号,产品名称,产品图片,产品型号,产品规格,产品单位,库存数量,库存预警,成本价格,销售价格,备注说明,录入时间,录入人员,产品分类";
                            // Carries the current list filters as hidden inputs. When the form is
                            // posted back with "ok", requestValue rebuilds the same WHERE clause
                            // and the file holds exactly the rows the user was viewing.
                            string beltedorFieldCode = HdhStruct.BtnSubHide("beltedorGllx", HeKhRequest.beltedorGllx.ToString(), "") + HdhStruct.BtnSubHide("beltedorFlid", HeKhRequest.beltedorFlid.ToString(), "") + 
                                         HdhStruct.BtnSubHide("beltedorKclx", HeKhRequest.beltedorKclx.ToString(), "") + HdhStruct.BtnSubHide("beltedorSslx", HeKhRequest.beltedorSslx.ToString(), "") +
                                         HdhStruct.BtnSubHide("beltedorSsz", HeKhRequest.beltedorSsz.ToString(), "");
                            strBld.Append(HdhModePub.HdhDataOutWebFace(Hegr, Gh, beltedorFieldCode, beltedorFieldName));
                        }
                    }
                    else
                    {
                        // Without the export right, the request ends with a message and no export
                        // output.
                        AldaRaFun.AldaRaOver("没有导出数据的权限！");
                    }
                    break;
                case "detail":   //详情页面
                    // Loads the stored product for the id read by requestValue; the fields below
                    // come from that record.
                    HegCp.setValue(Gh, HegCp.CallalorCpid);
                    // A recorder name shorter than two characters, including an empty one, is
                    // replaced by the logged-in admin's name.
                    if (HegCp.CallalorLrrxm.Trim().Length < 2)
                    {
                        HegCp.CallalorLrrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                    }
                    HdhStruct.AdminRightTop("", ""); //后台右侧最上面的表格
                    strBld.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                    // Name, model and notes pass through HtmlEncode. The image appears only when
                    // its stored path is longer than five characters, and it is served from the
                    // site root CallalorSsMl plus that path.
                    strBld.Append(@"
                            <tr >
                            <td class='xhx' width='90' ><span>产品分类:</span></td>
                            <td colspan = '2' >
                            " + HegCp.CallalorFlmc + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>产品图片:</span></td>
                            <td>
                            <div id='AldaRaTpId' style='float:left;width:auto;height:auto;margin-left:10px;'>" + (HegCp.CallalorCptp.Trim().Length > 5 ? "<img width='80' height='80' class='tp' src='" + Gh.GhCallalorBeltedor.CallalorSsMl + HegCp.CallalorCptp + "'>" : "") + @"</div>
                            </td><td width='100'>
                            </td >
                            </tr >
                            <tr >
                            <td class='xhx' width='90' ><span>产品名称:</span></td>
                            <td colspan = '2' >
                            " + System.Net.WebUtility.HtmlEncode(HegCp.CallalorCpmc) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>产品型号:</span></td>
                            <td colspan = '2' >
                            " + System.Net.WebUtility.HtmlEncode(HegCp.CallalorCpxh) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>产品规格:</span></td>
                            <td colspan = '2' >
                            " + HegCp.CallalorCpgg + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>产品单位:</span></td>
                            <td colspan = '2' >
                              " + HegCp.CallalorCpdw + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>库存数量:</span></td>
                            <td colspan = '2' >
                              " + HegCp.CallalorKcsl + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>库存预警:</span></td>
                            <td colspan = '2' >
                              " + HegCp.CallalorKcyj + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>成本价格:</span></td>
                            <td colspan = '2' >
                              " + HegCp.CallalorCbjg + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>销售价格:</span></td>
                            <td colspan = '2' >
                              " + HegCp.CallalorXsjg + @"
                            </td>
                            </tr>
                             <tr>
                            <td class='xhx' width='90' ><span>备注说明:</span></td>
                            <td colspan = '2' >
                            " + System.Net.WebUtility.HtmlEncode(HegCp.CallalorBjsm) + @"
                            </td>
                            </tr>
                           ");

                    strBld.Append("</table>\n");
                    strBld.Append("<div class='hdhmarginbottom50'></div>");
                    HdhStruct.AdminRightFot("divelse", "38px"); //后台右侧最下面的表格
                    break;
                case "category": //产品分类管理
                    // Layout order matters: top bar, left pane, the category manager output,
                    // spacer, right pane, footer; each piece opens or closes markup for the next.
                    strBld.Append(HdhStruct.AdminRightTop("", "")); //后台右侧最上面的表格
                    strBld.Append(HdhStruct.AdminRightL());
                    strBld.Append(PrideRen.Admin.HdhAdminGoods.HdhGoodsCatagory(Hegr, Gh)); //产品分类管理
                    strBld.Append("<div class='hdhmarginbottom50'></div>");
                    strBld.Append(HdhStruct.AdminRightR());
                    strBld.Append(HdhStruct.AdminRightFot("divelse", "38px")); //后台右侧最下面的表格
                    break;

                case "add":    //新建与编辑页面
                    // Id 0 means a new product, and only creation is gated by "cpdalr" here.
                    // Editing an existing id passes this point; each field below then chooses
                    // between input and read-only text using "cpdalr,cpdaxg".
                    if (HegCp.CallalorCpid.Equals(0))
                    {
                        if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr", false) == false)
                        {
                            AldaRaFun.AldaRaOver("您没有新增产品档案的权限！");
                        }
                    }
                    // Loads the existing record for editing. For id 0 the record supplies whatever
                    // setValue leaves for a missing product.
                    HegCp.setValue(Gh, HegCp.CallalorCpid);
                    if (HegCp.CallalorLrrxm.Trim().Length < 2)
                    {
                        HegCp.CallalorLrrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                    }
                    // A stored time longer than eight characters is parsed and reformatted as
                    // yyyy-MM-ddTHH:mm, the layout datetime-local inputs expect. Anything shorter,
                    // including empty, becomes the current time. A stored value that is not a
                    // valid date makes Convert.ToDateTime throw.
                    if (HegCp.CallalorLrsj.Trim().Length > 8)
                    {
                        HegCp.CallalorLrsj = Convert.ToDateTime(HegCp.CallalorLrsj).ToString("yyyy-MM-ddTHH:mm");
                    }
                    else
                    {
                        HegCp.CallalorLrsj = System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm");
                    }
                    StringBuilder strBldHl = new StringBuilder(); //产品分类
                    // Categories are sorted by CallalorFlbm, so children follow their parents in
                    // the dropdown and the indent below reads as a tree.
                    string beltedorSql = "select * from " + AllVar.SjkQz() + "CallalorCpdafl  order by CallalorFlbm asc";
                    using (DataTable dtbData = AldaRaData.GetDataTable(beltedorSql))
                    {
                        // The select has id beltedorFlid, which the save script reads. Its name is
                        // AldaraFlbm, while the read-only branch uses a hidden input named
                        // CallalorFlid with the same id.
                        strBldHl.Append("<select name='AldaraFlbm' id='beltedorFlid' size=1>");
                        foreach (DataRow dTrow in dtbData.Rows)
                        {
                            BeltedorEnCallalorCpdafl hedoGl = new BeltedorEnCallalorCpdafl();
                            hedoGl.getDataRow(dTrow);
                            // Indent depth comes from the category code length: a code of three
                            // characters or fewer gets no prefix. A six-character code gets
                            // "&nbsp;&nbsp;|-" plus 6/3 = 2 dashes, and a nine-character code gets
                            // three dashes. The option matching the product's current category is
                            // marked selected.
                            strBldHl.Append("<option value='" + hedoGl.CallalorFlid + "'" + (HegCp.CallalorFlid.Equals(hedoGl.CallalorFlid) ? " selected " : "") + ">" + (hedoGl.CallalorFlbm.Trim().Length > 3 ? "&nbsp;&nbsp;|-" + new string('a', hedoGl.CallalorFlbm.Length / 3).Replace("a", "-") : "") + hedoGl.CallalorFlmc + "</option>");
                        }
                        strBldHl.Append("</select>");
                    }
                    HdhStruct.AdminRightTop("", ""); //后台右侧最上面的表格
                    strBld.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                    // Every field repeats the same pattern. With the "cpdalr,cpdaxg" right it
                    // renders an editable input. Without it, it renders a hidden input with the
                    // same id plus the plain value, so the save script always finds a value to
                    // post. The notes field's hidden input is named CallalorWtms but keeps id
                    // beltedorBjsm; the script reads by id, so the name plays no part in saving.
                    strBld.Append(@"
                            <tr >
                            <td class='xhx' width='90' ><span>产品分类:</span></td>
                            <td colspan = '2' >
                            " + (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? "<input type='hidden' name='CallalorFlid' id='beltedorFlid'  value='" + HegCp.CallalorFlid + "'>" + HegCp.CallalorFlmc : strBldHl.ToString()) + @"
                            </td>
                            </tr>


                            <tr > 
                            <td class='xhx' width='90' ><span>产品图片:</span></td>
                            <td>
                            <div id='AldaRaTpId' style='float:left;width:auto;height:auto;margin-left:10px;'>" + (HegCp.CallalorCptp.Trim().Length > 5 ? "<img width='80' height='80' class='tp' src='" + Gh.GhCallalorBeltedor.CallalorSsMl + HegCp.CallalorCptp + "'>" : "") + @"</div>
                            </td><td width='100'>
                            " + (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? @"
                            <input type='hidden' value='' name='CallalorCptp' id='beltedorCptp'>
                            " : @"
                            <input type=""file"" name=""AldaRaGetFileId"" id=""AldaRaGetFileId"" onchange=""AldaRaGetBase64('AldaRaGetFileId','AldaRaTpId', '80', '80', 'beltedorCptp');"" style=""display:none"">
                            <input type='hidden' value='' name='CallalorCptp' id='beltedorCptp'>
                            <input type=""button"" value=""选择图片"" class=""aldaraPhotosadd"" onclick=""document.getElementById('AldaRaGetFileId').click()""  style='float:left;width:100px;height:auto;margin:0px 0 0 -10px;'>
                            " + (HegCp.CallalorCptp.Trim().Length > 5 ? ("<input type=\"button\" value=\"删除图片\" class=\"aldaraPhotosadd\" onclick=\"if(confirm('确定删除图片么？')){delBeltedorPic('" + HegCp.CallalorCpid + "');}\"  style='float:left;width:100px;height:auto;margin:0px 0 0 -10px;'>") : "") + @"
                            ") + @"
                            </td >
                            </tr >




                            <tr >
                            <td class='xhx' width='90' ><span>产品名称:</span></td>
                            <td colspan = '2' >
                            " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? "<input class='layui-input' type='text' name='CallalorCpmc' id='beltedorCpmc'  value='" + System.Net.WebUtility.HtmlEncode(HegCp.CallalorCpmc) + "'>" : "<input type = 'hidden' name='CallalorCpmc' id='beltedorCpmc'  value='" + System.Net.WebUtility.HtmlEncode(HegCp.CallalorCpmc) + "'>" + System.Net.WebUtility.HtmlEncode(HegCp.CallalorCpmc)) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>产品型号:</span></td>
                            <td colspan = '2' >
                            " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? "<input class='layui-input' type='text' name='CallalorCpxh' id='beltedorCpxh'  value='" + System.Net.WebUtility.HtmlEncode(HegCp.CallalorCpxh) + "'>" : "<input type = 'hidden' name='CallalorCpxh' id='beltedorCpxh'  value='" + System.Net.WebUtility.HtmlEncode(HegCp.CallalorCpxh) + "'>" + System.Net.WebUtility.HtmlEncode(HegCp.CallalorCpxh)) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>产品规格:</span></td>
                            <td colspan = '2' >
                            " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? "<input class='layui-input' type='text' name='CallalorCpgg' id='beltedorCpgg'  value='" + HegCp.CallalorCpgg + "'>" : "<input type = 'hidden' name='CallalorCpgg' id='beltedorCpgg'  value='" + HegCp.CallalorCpgg + "'>" + HegCp.CallalorCpgg) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>产品单位:</span></td>
                            <td colspan = '2' >
                              " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? @"
                              <input class='layui-input' type='text' name='CallalorCpdw' id='beltedorCpdw'  value='" + HegCp.CallalorCpdw + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorCpdw' id='beltedorCpdw'  value='" + HegCp.CallalorCpdw + "'>" + HegCp.CallalorCpdw) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>库存数量:</span></td>
                            <td colspan = '2' >
                              " + (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? @"
                              <input type = 'hidden' name='CallalorKcsl' id='beltedorKcsl'  value='" + HegCp.CallalorKcsl + @"'>" + HegCp.CallalorKcsl : @"
                              <input class='layui-input' type='text' name='CallalorKcsl' id='beltedorKcsl'  value='" + HegCp.CallalorKcsl + @"'>
                              ") + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>库存预警:</span></td>
                            <td colspan = '2' >
                              " + (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? @"
                              <input type = 'hidden' name='CallalorKcyj' id='beltedorKcyj'  value='" + HegCp.CallalorKcyj + @"'>" + HegCp.CallalorKcyj : @"
                              <input class='layui-input' type='text' name='CallalorKcyj' id='beltedorKcyj'  value='" + HegCp.CallalorKcyj + @"'>
                              ") + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>成本价格:</span></td>
                            <td colspan = '2' >
                              " + (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? @"
                              <input type = 'hidden' name='CallalorCbjg' id='beltedorCbjg'  value='" + HegCp.CallalorCbjg + @"'>" + HegCp.CallalorCbjg : @"
                              <input class='layui-input' type='text' name='CallalorCbjg' id='beltedorCbjg'  value='" + HegCp.CallalorCbjg + @"'>
                              ") + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>销售价格:</span></td>
                            <td colspan = '2' >
                              " + (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? @"
                              <input type = 'hidden' name='CallalorXsjg' id='beltedorXsjg'  value='" + HegCp.CallalorXsjg + @"'>" + HegCp.CallalorXsjg : @"
                              <input class='layui-input' type='text' name='CallalorXsjg' id='beltedorXsjg'  value='" + HegCp.CallalorXsjg + @"'>
                              ") + @"
                            </td>
                            </tr>
                             <tr>
                            <td class='xhx' width='90' ><span>备注说明:</span></td>
                            <td colspan = '2' >
                            " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg", false) ? @"<textarea name = 'CallalorBjsm' id='beltedorBjsm' placeholder='请输入内容' class='layui-textarea'>" + System.Net.WebUtility.HtmlEncode(HegCp.CallalorBjsm) + "</textarea>" : @"<input type = 'hidden' name='CallalorWtms' id='beltedorBjsm'  value='" + System.Net.WebUtility.HtmlEncode(HegCp.CallalorBjsm) + @"'>" + System.Net.WebUtility.HtmlEncode(HegCp.CallalorBjsm)) + @"
                            </td>
                            </tr>
                           ");

                    // The submit row lives in a second table. The product id is emitted as a
                    // hidden input with id beltedorCpid, which the script sends back so the
                    // service can tell a new record (0) from an edit.
                    strBld.Append("</table>\n");
                    strBld.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                    strBld.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='hdhfollowsave()' class='antjk'></td></tr>\n");
                    strBld.Append("<input type='hidden' name='beltedorCpid' id='beltedorCpid' value='" + HegCp.CallalorCpid + "' />");
                    strBld.Append("</table>\n");
                    // The client script checks that name and model are non-empty and that cost is
                    // above zero, then posts every field by id to the HdhGoodsSave web service.
                    // The image field CallalorCptp starts empty and is filled only by
                    // AldaRaGetBase64 when a new picture is chosen, so a save without a new
                    // picture sends an empty image value. On a result status of 'true' the parent
                    // page reloads after the alert closes. delBeltedorPic posts only the product
                    // id to HdhGoodsDelPic, and its button is rendered only when an image path
                    // longer than five characters exists.
                    strBld.Append(@"
                     <script>
                     //保存产品档案数据
                     function hdhfollowsave(){
                       var beltedorCpid=$('#beltedorCpid').val(); //产品ID
                       var beltedorFlid=$('#beltedorFlid').val(); //产品分类
                       var beltedorCptp=$('#beltedorCptp').val(); //产品图片
                       var beltedorCpmc=$('#beltedorCpmc').val(); //产品名称
                       if(beltedorCpmc.length<1){layer.alert('未录入产品名称',function(index){layer.close(index);});return false;}
                       var beltedorCpxh=$('#beltedorCpxh').val(); //产品型号
                       if(beltedorCpxh.length<1){layer.alert('未录入产品型号',function(index){layer.close(index);});return false;}
                       var beltedorCpgg=$('#beltedorCpgg').val(); //产品规格
                       var beltedorCpdw=$('#beltedorCpdw').val(); //产品单位
                       var beltedorKcsl=$('#beltedorKcsl').val(); //库存数量
                       var beltedorKcyj=$('#beltedorKcyj').val(); //库存预警
                       var beltedorCbjg=$('#beltedorCbjg').val(); //成本价格
                       var beltedorXsjg=$('#beltedorXsjg').val(); //销售价格
                       var beltedorBjsm=$('#beltedorBjsm').val(); //备注说明
                       if(beltedorCbjg<=0){layer.alert('未录入成本价格',function(index){layer.close(index);});return false;}
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/admingoods.asmx/HdhGoodsSave',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                           CallalorCpid:beltedorCpid,
                           CallalorFlid:beltedorFlid,
                           CallalorCptp:beltedorCptp,
                           CallalorCpmc:beltedorCpmc,
                           CallalorCpxh:beltedorCpxh,
                           CallalorCpgg:beltedorCpgg,
                           CallalorCpdw:beltedorCpdw,
                           CallalorKcsl:beltedorKcsl,
                           CallalorKcyj:beltedorKcyj,
                           CallalorCbjg:beltedorCbjg,
                           CallalorXsjg:beltedorXsjg,
                           CallalorBjsm:beltedorBjsm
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
                    //删除产品档案图片
                    function delBeltedorPic(cpid){
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/admingoods.asmx/HdhGoodsDelPic',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                           CallalorCpid:cpid,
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


                    strBld.Append("<div class='hdhmarginbottom50'></div>");
                    HdhStruct.AdminRightFot("divelse", "38px"); //后台右侧最下面的表格
                    break;

                default: //默认列表展示
                    // The list page opens if the user holds any one of the product rights passed
                    // here. The true argument differs from the other checks, which pass false.
                    bool beltedorHalf = true;
                    if (
                        TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr,cpdaxg,cpdasc,cpflgl,cpdadc,cpdack", true) == false)
                    {
                        beltedorHalf = false;
                    }

                    if (beltedorHalf)
                    {
                        // The list page is an HTML template under the site root.
                        // HdhGetFileContentReplaceLabel fills its labels from the request and site
                        // context before the category options are injected.
                        Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + "hdhview/hdhoa/goods/BeltedorGoodsMain.html";
                        string beltedorHalfText = HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh);
                        StringBuilder strBldHl2 = new StringBuilder(); //产品分类
                        // Same category query as the add form, but options are flat, with no
                        // indent. The one selected is the category id from the request.
                        string beltedorSql2 = "select * from " + AllVar.SjkQz() + "CallalorCpdafl order by CallalorFlbm asc";
                        using (DataTable dtbData2 = AldaRaData.GetDataTable(beltedorSql2))
                        {
                            foreach (DataRow dTrow2 in dtbData2.Rows)
                            {
                                HegFl.getDataRow(dTrow2);
                                strBldHl2.Append("<option value='" + HegFl.CallalorFlid + "' " + (HegCp.CallalorFlid.Equals(HegFl.CallalorFlid) ? " selected " : "") + ">" + HegFl.CallalorFlmc + "</option>");
                            }
                        }
                        // The template must contain the literal {[garlevex:CpflOption]} for the
                        // category filter to be filled; if it is absent, the text is returned
                        // unchanged.
                        beltedorHalfText = beltedorHalfText.Replace("{[garlevex:CpflOption]}", strBldHl2.ToString());
                        // The finished template goes straight to AldaRaOver, not into strBld.
                        AldaRaFun.AldaRaOver(beltedorHalfText);
                    }
                    else
                    {
                        string beltedorErrInfo = "没有操作当前功能的权限！";
                        // Without any product right, the error text is passed to
                        // AldaRaParentClosed.
                        AldaRaVoid.AldaRaParentClosed(beltedorErrInfo);
                    }
                    break;
            }
            // Only the detail, category and add branches, and the export form, add to strBld. The
            // other branches send their output through the calls above.
            return strBld.ToString();
        }

        /// <summary>
        /// 获取产品数据
        /// </summary>
        public static string BeltedorGoodsMainGetSql(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Cleared when websafe.CheckData flags the search text, and then no search condition
            // is added at all.
            bool beltedorHalf = true;
            StringBuilder strWhere = new StringBuilder();
            // CallalorCpid>0 gives a base condition, so every later filter can start with " and "
            // whatever combination is active.
            strWhere.Append(" where CallalorCpid>0 ");


            // A positive ParaKhid limits rows to that CallalorKhid; zero or negative adds no
            // limit.
            if (heKhRequest.ParaKhid > 0)
            {
                strWhere.Append(" and CallalorKhid=" + heKhRequest.ParaKhid);
            }
            // Period filter on the entry time: 1 = same day, 2 = same week name plus the current
            // year, 3 = same year-month, 4 = stock below its warning level. Any other value,
            // including 0, adds nothing. Cases 1 to 3 compare against the expression
            // HdhGetDateString returns for this site.
            switch (heKhRequest.beltedorGllx)
            {
                case 4:
                    strWhere.Append(" and CallalorKcsl<CallalorKcyj ");
                    break;
                case 3:
                    strWhere.Append(" and CONVERT(varchar(7),CallalorLrsj,120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) ");
                    break;
                case 2:
                    // The week comparison uses datename(week, …), and the year is taken from the
                    // application server's clock, not the database's.
                    strWhere.Append(" and datename(week,CallalorLrsj)=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + ")" +
                                    "   and  YEAR(CallalorLrsj)=" + System.DateTime.Now.Year.ToString() + " ");
                    break;
                case 1:
                    strWhere.Append(" and CONVERT(varchar(10),CallalorLrsj,120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) ");
                    break;
            }

            // Stock filter: 4 = negative, 3 = exactly zero, 2 = above zero and at or below the
            // warning level, 1 = above the warning level. For stock 5 with warning 10, only case 2
            // matches. Stock 10 with warning 10 also matches case 2, because the upper bound is
            // inclusive.
            switch (heKhRequest.beltedorKclx) //库存类型
            {
                case 4:
                    strWhere.Append(" and CallalorKcsl<0 ");
                    break;
                case 3:
                    strWhere.Append(" and CallalorKcsl=0 ");
                    break;
                case 2:
                    strWhere.Append(" and CallalorKcsl<=CallalorKcyj and CallalorKcsl>0 ");//库存预警
                    break;
                case 1:
                    strWhere.Append(" and CallalorKcsl>CallalorKcyj");
                    break;
            }

            // Category ids are compared as quoted text, with single quotes doubled so the value
            // stays inside the literal.
            if (heKhRequest.beltedorFlid.Length > 0)
            {
                strWhere.Append(" and CallalorFlid='" + heKhRequest.beltedorFlid.Replace("'", "''") + "' ");
            }


            if (websafe.CheckData(heKhRequest.beltedorSsz))
            {
                beltedorHalf = false;
            }
            if (beltedorHalf)
            {
                if (heKhRequest.beltedorSsz.Trim().Length > 0)
                {

                    // The search type indexes this list: 0 name, 1 model, 2 recorder, 3 spec, 7
                    // unit. Indexes 4, 5 and 6 all point at the entry time, and cases 4 to 6
                    // compare different lengths of it. A type outside 0–7 matches no case and adds
                    // nothing.
                    string beltedorField = "CallalorCpmc|CallalorCpxh|CallalorLrrxm|CallalorCpgg|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorCpdw";
                    // Single quotes in the search text are doubled before it is placed inside the
                    // quoted literals below.
                    string beltedorSszSql = heKhRequest.beltedorSsz.Replace("'", "''");
                    switch (heKhRequest.beltedorSslx)
                    {
                        case 0: //产品名称
                        case 1: //产品型号
                        case 2: //录入人员
                        case 3: //产品规格
                        case 7: //产品单位
                            // Text types use a contains match, so "abc" becomes like '%abc%'.
                            strWhere.Append(" and " + beltedorField.Split('|')[heKhRequest.beltedorSslx] + " like '%" + beltedorSszSql + "%' ");
                            break;
                        case 4: //创建时间(年)
                            // AldaRaDataType "3" selects SQLite-style functions (substr over
                            // datetime(…, 'localtime')). Every other value uses SQL Server
                            // functions, so each time search has two forms to keep in step.
                            switch (Gh.AldaRaDataType)
                            {
                                case "3": //本地数据库
                                    // The first four characters of the local datetime are the
                                    // year; the search text must be exactly that, e.g. four
                                    // digits.
                                    strWhere.Append(" and substr(datetime(" + beltedorField.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,4) = '" + beltedorSszSql + "'");
                                    break;
                                default: //云端数据库
                                    strWhere.Append(" and year(" + beltedorField.Split('|')[heKhRequest.beltedorSslx] + ") = '" + beltedorSszSql + "'");
                                    break;
                            }
                            break;
                        case 5: //创建时间(年月)
                            switch (Gh.AldaRaDataType)
                            {
                                case "3": //本地数据库
                                    // Seven characters cover the yyyy-MM prefix, so the search
                                    // text must use that form with the dash.
                                    strWhere.Append(" and substr(datetime(" + beltedorField.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,7) = '" + beltedorSszSql + "'");
                                    break;
                                default: //云端数据库
                                    strWhere.Append(" and CONVERT(varchar(7)," + beltedorField.Split('|')[heKhRequest.beltedorSslx] + ",120) = '" + beltedorSszSql + "'");
                                    break;
                            }
                            break;
                        case 6:   //创建时间(年月日)
                            switch (Gh.AldaRaDataType)
                            {
                                case "3": //本地数据库
                                    strWhere.Append(" and substr(datetime(" + beltedorField.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,10) = '" + beltedorSszSql + "'");
                                    break;
                                default: //云端数据库
                                    // The text is split on " - " into a start and an end day,
                                    // compared against the yyyy-MM-dd form. Input "A - B" gives
                                    // bounds A and B. Input "A" with no separator uses A for both
                                    // bounds, which matches that single day. The SQLite branch
                                    // above has no range handling and compares the whole text to
                                    // the day.
                                    strWhere.Append(" and (CONVERT(varchar(10)," + beltedorField.Split('|')[heKhRequest.beltedorSslx] + ",120)> = '" + beltedorSszSql.Replace(" - ", "|").Split('|')[0] + "' and CONVERT(varchar(10)," + beltedorField.Split('|')[heKhRequest.beltedorSslx] + ",120)<= '" + beltedorSszSql.Replace(" - ", "|").Split('|')[beltedorSszSql.Contains(" - ") ? 1 : 0] + "')");
                                    break;
                            }
                            break;
                    }
                }
            }
            // Renames the inner columns to the Chinese headings that the export and
            // BeltedorGoodsMainGetSqlField depend on; renaming one here means changing the field
            // list there too. The inner query comes from HdhEnCallalorCpdasj.getSql with the built
            // WHERE clause and must supply every column listed, including id, MyRole and MyAdmin.
            return

 @"
            select 
               id
               ,CallalorCpid  --自动编号
               ,CallalorFlid  --所属分类
               ,CallalorCpmc 产品名称
               ,CallalorCptp 产品图片
               ,CallalorCpxh 产品型号
               ,CallalorCpgg 产品规格
               ,CallalorCpdw 产品单位
               ,CallalorKcsl 库存数量
               ,CallalorKcyj 库存预警
               ,CallalorCbjg 成本价格
               ,CallalorXsjg 销售价格
               ,CallalorBjsm 备注说明
               ,CallalorLrsj 录入时间
               ,CallalorLrrxm 录入人员 
               ,CallalorFlbm  --分类编码
               ,CallalorFlmc 产品分类
               ,MyRole
               ,MyAdmin
               from (" + HdhEnCallalorCpdasj.getSql(Gh, strWhere.ToString()) + @")AllData
               ";
        }

        /// <summary>
        /// 获取产品数据（字段已格式化）
        /// </summary>
        public static string BeltedorGoodsMainGetSqlField(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Starts from the fully filtered query, so this method adds no filters of its own.
            string beltedorSql = BeltedorGoodsMainGetSql(heKhRequest, Gh);
            StringBuilder strField = new StringBuilder();
            // Maps each Chinese heading back to a short lowercase name (for example 产品名称 to cpmc),
            // so callers can read columns by ASCII names. Any heading change in
            // BeltedorGoodsMainGetSql must be mirrored here.
            strField.Append(@"
            select
               id
               ,CallalorCpid  --自动编号
               ,CallalorFlid  --所属分类
               ,产品名称 cpmc
               ,产品图片 cptp
               ,产品型号 cpxh
               ,产品规格 cpgg
               ,产品单位 cpdw
               ,库存数量 kcsl
               ,库存预警 kcyj
               ,成本价格 cbjg
               ,销售价格 xsjg
               ,备注说明 bjsm
               ,录入时间 lrsj
               ,录入人员 lrry 
               ,CallalorFlbm  --分类编码
               ,产品分类 cpfl
               ,MyRole
               ,MyAdmin
           from(
            " + beltedorSql + @"
            )Pages 
            ");
            return strField.ToString();
        }

        /// <summary>
        /// 获取产品数据（带分页处理）
        /// </summary>
        public static string BeltedorGoodsMainGetSqlPage(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh, out int intRecordCount)
        {
            // A page of zero or below is treated as page 1, and the request object itself is
            // updated.
            if (heKhRequest.beltedorPage <= 0)
            {
                heKhRequest.beltedorPage = 1;
            }
            // Row bounds are 1-based and inclusive: page 3 with size 20 gives rows 41 to 60. A
            // page size of zero gives an upper bound below the lower one, so no rows come back.
            int intMixRow = (heKhRequest.beltedorPage - 1) * heKhRequest.beltedorSize + 1;
            int intMaxRow = heKhRequest.beltedorPage * heKhRequest.beltedorSize;

            string beltedorSql = BeltedorGoodsMainGetSqlField(heKhRequest, Gh);

            // The count runs over the full filtered query before paging, so intRecordCount is the
            // total across all pages. This costs a separate database round trip before the page
            // query is even returned.
            intRecordCount = AldaRaData.CountCmd("select count(1) from(" + beltedorSql + ")AllRecord");
            StringBuilder strField = new StringBuilder();
            // Paging filters on the id column, so pages line up only when id numbers the filtered
            // rows 1, 2, 3… in display order.
            strField.Append(@"
            select * from (
            " + beltedorSql + @"
            )Pages where id between " + intMixRow + " and " + intMaxRow + @"
            ");
            return strField.ToString();
        }

    }
}
