/*
 * Builds the admin pages for the line items of a signed order, and the SQL that lists and exports
 * them. BeltedorSignbillMain reads the request into hekr (filters) and hemx (the line item), then
 * branches on Hegr.CallalorType. "detail" renders one item read-only. "out" renders an export form
 * or runs the export. "add" renders an edit form with embedded script that posts to a web service.
 * Any other value loads an HTML template. The three SQL builders form a chain: GetSql makes the
 * filtered query, GetSqlField renames its columns, and GetSqlPage counts the rows and cuts out one
 * page.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using AldaRaSub;
using PrideRen.Public;
using TalraRa.BeltedorModel;
using BrimeRix.HdhShare;
using static BrimeRix.HdhShare.HdhModePub;
using static TalraRa.HdhStruct;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.PrivaNix.BeltedorEnCrm;
using BeltedorModel = TalraRa.BeltedorModel;

namespace BrimeRix.BeltedorAdmin
{
/// <summary>
/// Static helpers only. The page output is returned as a string or written through the AldaRa
/// calls, depending on the branch.
/// </summary>
public class BeltedorSignbill
{
    //正常流程
    public static string BeltedorSignbillMain(BeltedorEnGlobalRequset Hegr,GetBeltedor Gh)
    {
        // Collects the HTML for the branches that return markup. It stays empty in the default
        // branch and in the export-run branch, which write their output elsewhere.
        StringBuilder sbstr = new StringBuilder();
        BeltedorEnCallalorKhqd heqd = new BeltedorEnCallalorKhqd();
        BeltedorEnCallalorQdmx hemx = new BeltedorEnCallalorQdmx();
        BeltedorEnCrmRequest hekr = new BeltedorEnCrmRequest();
        // Filled before the switch because ParaQdid and the filter fields are read by several
        // branches and by the SQL builders.
        hekr.requestValue();
        // Login id of the current admin. It is compared with the order's CallalorGjyw to let the
        // order's own handler in without extra rights.
        string MyAdmin = Gh.GhCallalorBeltedor.Glcy.Admin;
        // This first fill makes CallalorMxid available to the permission test in "add", which runs
        // before that branch fills hemx again.
        hemx.requestValue();
        switch (Hegr.CallalorType)
        {
            case "detail":
                AdminRightTop("", "");
                hemx.requestValue();
                // The item is loaded first because the order id used on the next line comes from
                // the loaded item, not from the request.
                hemx.setValue(Gh, hemx.CallalorMxid);
                heqd.setValue(Gh, hemx.CallalorQdid);
                // Access is granted if the current admin is the order's CallalorGjyw, or if the
                // rights check with this right list and flag passes.
                if (!heqd.CallalorGjyw.Equals(MyAdmin) && !BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdmxlr,qdmxxg,qdmxsc,qdmxck,qdjxdc", true))
                {
                    AldaRaVoid.AldaRaParentClosed("没有操作当前功能的权限！");
                }
                // Text fields are HTML-encoded before output. Numeric fields are written with
                // ToString.
                sbstr.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                sbstr.Append($@"
                            <tr>
                            <td class='xhx' width='90' ><span>签单项目:</span></td>
                            <td id='beltedorQdxm'>{HttpUtility.HtmlEncode(hemx.CallalorQdxm)}</td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>明细项目:</span></td>
                            <td>{HttpUtility.HtmlEncode(hemx.CallalorMxmc)}</td>
                            </tr>
                            <tr > 
                            <td ><span>交付日期:</span></td>
                            <td>{HttpUtility.HtmlEncode(hemx.CallalorJfrq)}</td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>明细型号:</span></td>
                            <td >{HttpUtility.HtmlEncode(hemx.CallalorMxxh)}</td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>明细规格:</span></td>
                            <td >{HttpUtility.HtmlEncode(hemx.CallalorMxgg)}</td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>明细单位:</span></td>
                            <td>{HttpUtility.HtmlEncode(hemx.CallalorMxdw)}</td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>明细单价:</span></td>
                            <td>{hemx.CallalorMxdj.ToString()}</td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>购买数量:</span></td>
                            <td>{hemx.CallalorGmsl.ToString()}</td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>购买折扣:</span></td>
                            <td >{hemx.CallalorGmzk.ToString()}</td>
                           </tr>
                            <tr > 
                            <td class='xhx'><span>总金额:</span></td>
                            <td>{hemx.CallalorZje.ToString()}</td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>备注说明:</span></td>
                            <td>{HttpUtility.HtmlEncode(hemx.CallalorBjsm)}</td>
                            </tr>
                            ");
                sbstr.Append("</table>\n");
                sbstr.Append("<div class='hdhmarginbottom50'></div>");
                AdminRightFot("divelse", "38px");
                break;
            case "out":
                // Both export steps need the "qdjxdc" right.
                if (BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdjxdc", false))
                {
                    // "ok" marks the second request, which runs the export. Any other value shows
                    // the column-selection form first.
                    if(Hegr.CallalorThree=="ok"){
                       // Wraps the same filtered query used for listing, and adds id again under
                       // the caption 编号 so it appears as an export column.
                       string sql= "select id 编号,* from ("+BeltedorSignbillMainGetSql(hekr,Gh)+")hdhcmsall";
                       // The file name is the fixed caption plus today's date as eight digits
                       // (yyyyMMdd), with an .xls extension.
                       string Myfilename= $"客户跟单导出{DateTime.Now.ToString("yyyyMMdd")}.xls";
					   HdhModePub.HdhDataOutHandle(Hegr, Gh,sql,Myfilename);
					}else{
                        // Comma-separated column captions offered on the export form. They match
                        // the Chinese aliases produced by BeltedorSignbillMainGetSql.
                        string chkadd=@"编号,签单项目,签单流水号,下单日期,交单日期,明细名称,明细型号,明细规格,明细单位,明细单价,购买数量,购买折扣,总金额,备注说明,录入时间,录入人姓名,交付时间,明细类型名,客户名称,联系电话";
                        // Carries the current filters (Gllx, Flid, Sslx, Ssz, ParaQdid) as hidden
                        // fields, so the confirming request rebuilds the same WHERE clause.
                        string hidden = BtnSubHide("beltedorGllx", hekr.beltedorGllx.ToString(), "") + BtnSubHide("beltedorFlid", hekr.beltedorFlid.ToString(), "") + BtnSubHide("beltedorSslx", hekr.beltedorSslx.ToString(), "") + BtnSubHide("beltedorSsz", hekr.beltedorSsz.ToString(), "") + BtnSubHide("ParaQdid", hekr.ParaQdid.ToString(), "");
					    sbstr.Append( HdhModePub.HdhDataOutWebFace(Hegr, Gh, hidden, chkadd));
                    }
                }
                else
                {
                    AldaRaSub.AldaRaFun.AldaRaOver("没有导出数据的权限！");
                }
                break;
            case "add":
                // && binds tighter than ||. A new item (CallalorMxid 0) therefore needs "qdmxlr",
                // and an existing item needs "qdmxxg".
                if (hemx.CallalorMxid.Equals(0) && BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdmxlr", false) || !hemx.CallalorMxid.Equals(0) && BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdmxxg", false))
                {
                    AdminRightTop("", "");
                    hemx.requestValue();
                    // Defaults for a new item: type 1, unit 项, price 0, discount 10 and delivery
                    // date today. Per the form's hint, a discount of 10 means the original price.
                    if (hemx.CallalorMxid.Equals(0))
                    {
                        hemx.CallalorMxlx = 1;
                        hemx.CallalorSsid = 0;
                        hemx.CallalorMxmc = "";
                        hemx.CallalorMxgg = "";
                        hemx.CallalorMxdw = "项";
                        hemx.CallalorMxdj = 0;
                        hemx.CallalorGmzk = 10;
                        hemx.CallalorJfrq = DateTime.Now.ToString("yyyy-MM-dd");
                        // When the page was opened for a particular order, that order is loaded so
                        // the form shows its item name and id.
                        if (hekr.ParaQdid > 0) heqd.setValue(Gh, hekr.ParaQdid);
                    }
                    else hemx.setValue(Gh, hemx.CallalorMxid);
                    sbstr.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                    // The order name and hidden order id come from the item when editing, and from
                    // heqd when creating.
                    sbstr.Append($@"
                            <tr>
                            <td class='xhx' width='90' ><span>签单项目:</span></td>
                            <td id='beltedorQdxm'>{HttpUtility.HtmlEncode(hemx.CallalorMxid > 0 ? hemx.CallalorQdxm : heqd.CallalorQdxm)}</td>
                            <td width='280'>
                            <input type='button' class='layui-btn' value='选择签单' onclick=""BeltedorOpenOrClose('hdhchoiceqd')"" />
                            <input class='layui-input' type='hidden' name='CallalorQdid' id='beltedorQdid' value='{(hemx.CallalorMxid > 0 ? hemx.CallalorQdid : heqd.CallalorQdid)}' >
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>明细项目:</span></td>
                            <td><input class='layui-input' type='text' name='CallalorMxmc' id='beltedorMxmc' placeholder=''  value='{HttpUtility.HtmlEncode(hemx.CallalorMxmc)}'></td>
                            <td> <input type='button' class='layui-btn' value='选择产品' onclick=""BeltedorOpenOrClose('hdhchoicecp')"" /></td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>交付日期:</span></td>
                            <td colspan = '2' ><input class='layui-input' type='date' name='CallalorJfrq' id='beltedorJfrq'  value='{HttpUtility.HtmlEncode(hemx.CallalorJfrq)}'></td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>明细型号:</span></td>
                            <td colspan = '2' ><input class='layui-input' type='text' placeholder='请输入该设备或服务的型号' name='CallalorMxxh' id='beltedorMxxh'  value='{HttpUtility.HtmlEncode(hemx.CallalorMxxh)}'></td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>明细规格:</span></td>
                            <td colspan = '2' ><input class='layui-input' type='text' placeholder='请输入该设备或服务的规格' name='CallalorMxgg' id='beltedorMxgg'  value='{HttpUtility.HtmlEncode(hemx.CallalorMxgg)}'></td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>明细单位:</span></td>
                            <td colspan = '2' ><input class='layui-input' type='text' placeholder='请输入该设备或服务的单位' name='CallalorMxdw' id='beltedorMxdw'  value='{HttpUtility.HtmlEncode(hemx.CallalorMxdw)}'></td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>明细单价:</span></td>
                            <td colspan = '2' ><input class='layui-input' type='text' onmouseout='beltedorCalculation()' placeholder='请输入该设备或服务的单价' name='CallalorMxdj' id='beltedorMxdj'  value='{hemx.CallalorMxdj.ToString()}'></td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>购买数量:</span></td>
                            <td colspan = '2' ><input class='layui-input' type='number' onmouseout='beltedorCalculation()' placeholder='请输入该设备或服务的购买数量' placeholder='只能输入数字' name='CallalorGmsl'  id='beltedorGmsl'  value='{hemx.CallalorGmsl.ToString()}'></td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>购买折扣:</span></td>
                            <td ><input class='layui-input' type='text' onmouseout='beltedorCalculation()' placeholder='请输入该设备或服务的购买折扣' name='CallalorGmzk' id='beltedorGmzk'  value='{hemx.CallalorGmzk.ToString()}'></td>
                             <td> 1-10折，10折即原价</td>
                           </tr>
                            <tr > 
                            <td class='xhx'><span>总金额:</span></td>
                            <td colspan = '2' ><input class='layui-input' type='text' onfocus='beltedorCalculation()' name='CallalorZje' id='beltedorZje'  value='{hemx.CallalorZje.ToString()}'></td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>备注说明:</span></td>
                            <td colspan = '2' ><textarea name='CallalorBjsm' id='beltedorBjsm' placeholder='请输入内容' class='layui-textarea'>{HttpUtility.HtmlEncode(hemx.CallalorBjsm)}</textarea></td>
                            </tr>
                            ");
                    sbstr.Append("</table>\n");
                    sbstr.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                    sbstr.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='beltedorSignbillsave()' class='antjk'></td></tr>\n");
                    // Id, type and owner id go back to the save script as hidden inputs, since the
                    // form does not show them.
                    sbstr.Append("<input type='hidden' name='CallalorMxid' id='beltedorMxid' value='"+hemx.CallalorMxid+"' />");
                    sbstr.Append("<input type='hidden' name='CallalorMxlx' id='beltedorMxlx' value='"+hemx.CallalorMxlx+"' />");
                    sbstr.Append("<input type='hidden' name='CallalorSsid' id='beltedorSsid' value='"+hemx.CallalorSsid+"' />");
                    sbstr.Append("</table>\n");
                    sbstr.Append("<div class='hdhmarginbottom50'></div>");
                    AdminRightFot("divelse", "38px");
                    // The choice windows for orders and goods are appended after the footer,
                    // outside the form table.
                    sbstr.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceSignorder(Gh, "", "0"));
                    sbstr.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceGoods(Gh, ""));
                    // beltedorCalculation sets total = price × quantity × discount×10/100. For
                    // example, price 50, quantity 3 and discount 8 give 150 × 0.8 = 120. A
                    // discount that is empty, non-numeric, decimal, ≤0 or >10 is treated as 10.
                    // beltedorSignbillsave applies the same rules, but blocks the save with an
                    // alert instead of defaulting. It recomputes the total from the inputs,
                    // ignoring the total field, and posts to HdhSignbillSave under CallalorSsMl.
                    // ParaQdid is fixed into the script when the page is rendered. When the result
                    // status is 'true', the parent page reloads.
                    sbstr.Append(@"<script>
function beltedorCalculation(){
 	var beltedorMxdj =$('#beltedorMxdj').val(); //明细单价
    if(isNaN(beltedorMxdj) || beltedorMxdj.length==0)
    {
     beltedorMxdj=0;
    }else if(beltedorMxdj<=0){
     beltedorMxdj=0;
    }
	var beltedorGmsl =$('#beltedorGmsl').val(); //购买数量
    if(isNaN(beltedorGmsl) || beltedorGmsl.length==0){
     beltedorMxdj=0;
    }else{
      if(beltedorGmsl.indexOf('.')>-1){
       beltedorMxdj=0;
      }else if(beltedorGmsl<1){
       beltedorMxdj=0;
      }
    }
	var beltedorGmzk =$('#beltedorGmzk').val(); //购买折扣
	if(isNaN(beltedorGmzk) || beltedorGmzk.length==0){
     beltedorGmzk=10;
	}else{
  	 if(beltedorGmzk.indexOf('.')>-1){
       beltedorGmzk=10;
  	 }else{
   	  if(beltedorGmzk<=0 || beltedorGmzk>10){
        beltedorGmzk=10;
  	  }
  	 }
	}
  var beltedorZje=(parseFloat(beltedorMxdj) * parseFloat(beltedorGmsl))*((parseFloat(beltedorGmzk)*10)/100);
  $('#beltedorZje').val(beltedorZje);
}
function beltedorSignbillsave(){
	var beltedorMxid =$('#beltedorMxid').val(); //所属签单
	var beltedorMxmc =$('#beltedorMxmc').val(); //明细名称
	var beltedorQdid =$('#beltedorQdid').val(); //所属签单
	if(beltedorQdid=='0'){layer.alert('未选择签单项目',function(index){layer.close(index);});return false;}
	var beltedorMxlx =$('#beltedorMxlx').val(); //明细类型
	var beltedorSsid =$('#beltedorSsid').val(); //所属ID
	var beltedorMxxh =$('#beltedorMxxh').val(); //明细型号
	var beltedorMxgg =$('#beltedorMxgg').val(); //明细规格
	var beltedorMxdw =$('#beltedorMxdw').val(); //明细单位
	var beltedorMxdj =$('#beltedorMxdj').val(); //明细单价
    if(isNaN(beltedorMxdj) || beltedorMxdj.length==0)
    {
     alert('明细单价必须要录入，值要大于0，且仅能为数字+小数点');$('#beltedorMxdj').focus();return false;
    }else if(beltedorMxdj<=0){
     alert('明细单价必须要录入，值要大于0，且仅能为数字+小数点');$('#beltedorMxdj').focus();return false;
    }
	var beltedorGmsl =$('#beltedorGmsl').val(); //购买数量
    if(isNaN(beltedorGmsl) || beltedorGmsl.length==0){
     alert('购买数量必须要录入，且仅能为整数，值要大于0');$('#beltedorGmsl').focus(); return false;
    }else{
      if(beltedorGmsl.indexOf('.')>-1){
       alert('购买数量必须要录入，且仅能为整数，值要大于0');$('#beltedorGmsl').focus();return false;
      }else if(beltedorGmsl<1){
        alert('购买数量必须要录入，且仅能为整数，值要大于0');$('#beltedorGmsl').focus();return false;
      }
    }
	var beltedorGmzk =$('#beltedorGmzk').val(); //购买折扣
	if(isNaN(beltedorGmzk) || beltedorGmzk.length==0){
 	  alert('购买折扣必须要录入，且仅能为整数大于0小于等于10');$('#beltedorGmzk').focus();return false;
	}else{
  	 if(beltedorGmzk.indexOf('.')>-1){
    	alert('购买折扣必须要录入，且仅能为整数大于0小于等于10');$('#beltedorGmzk').focus();return false;
  	 }else{
   	  if(beltedorGmzk<=0 || beltedorGmzk>10){
	    alert('购买折扣必须要录入，且仅能为整数大于0小于等于10');$('#beltedorGmzk').focus();return false;
  	  }
  	 }
	}
	var beltedorZje =$('#beltedorZje').val(); //总金额
    beltedorZje=(parseFloat(beltedorMxdj) * parseFloat(beltedorGmsl))*((parseFloat(beltedorGmzk)*10)/100);
	var beltedorBjsm =$('#beltedorBjsm').val(); //备注说明
	var beltedorJfrq =$('#beltedorJfrq').val(); //交付时间   
   $.ajax({
     type:'post',
     url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminsignbill.asmx/HdhSignbillSave',
     dataType:'json',
     contentType: 'application/x-www-form-urlencoded; charset=utf-8',
     data:{
     ParaQdid:" + hekr.ParaQdid + @"
	 ,CallalorMxid:beltedorMxid //明细ID
	 ,CallalorMxmc:beltedorMxmc //明细名称
	 ,CallalorQdid:beltedorQdid //所属签单
	 ,CallalorMxlx:beltedorMxlx //明细类型
	 ,CallalorSsid:beltedorSsid //所属ID
	 ,CallalorMxxh:beltedorMxxh //明细型号
	 ,CallalorMxgg:beltedorMxgg //明细规格
	 ,CallalorMxdw:beltedorMxdw //明细单位
	 ,CallalorMxdj:beltedorMxdj //明细单价
	 ,CallalorGmsl:beltedorGmsl //购买数量
	 ,CallalorGmzk:beltedorGmzk //购买折扣
	 ,CallalorZje:beltedorZje //总金额
	 ,CallalorBjsm:beltedorBjsm //备注说明
	 ,CallalorJfrq:beltedorJfrq //交付时间   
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
                    AldaRaSub.AldaRaFun.AldaRaOver("没有签单明细新增或修改的权限！");
                }
                break;
            default:
                // Starts as allowed and is cleared by the checks below.
                bool myRight = true;
				// Without an order id, the listing needs the rights check. With one, the order's
				// own handler passes without it.
				if (hekr.ParaQdid.Equals(0))
                {
                    if (!BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdmxlr,qdmxxg,qdmxsc,qdmxck,qdjxdc", true))
                    {
                        myRight = false;
                    }
                }
                else
                {
                    heqd.setValue(Gh, hekr.ParaQdid);
                    if(!heqd.CallalorGjyw.Equals(MyAdmin)){
                        if (!BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdmxlr,qdmxxg,qdmxsc,qdmxck,qdjxdc", true))
						{
							myRight = false;
						}
					}
				}

                if (myRight)
                {
                    // Template path relative to the site root held in CallalorSsMl.
                    Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + $"hdhview/hdhoa/signbill/BeltedorSignbillMain.html";
                    // Template labels are replaced first. The {[garlevex:ParaQdid]} placeholder
                    // then receives the order id, so the template can scope its list to one order
                    // (0 when none).
                    AldaRaSub.AldaRaFun.AldaRaOver(HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh).Replace("{[garlevex:ParaQdid]}", hekr.ParaQdid.ToString()));
                }
                else
                {
                    AldaRaVoid.AldaRaParentClosed("没有操作当前功能的权限！");
                }
                break;
        }
        // Holds markup only for the detail, add and export-form paths.
        return sbstr.ToString();
    }
    //组织查询SQL
    public static string BeltedorSignbillMainGetSql(BeltedorEnCrmRequest heKhRequest,GetBeltedor Gh)
    {
        // Set to false when the search text is flagged. This skips the whole keyword filter below.
        bool myRupdh = true;
        StringBuilder sbstr= new StringBuilder();
        // Always-present first condition, so every later clause can begin with " and ".
        sbstr.Append(" where CallalorMxid >0 ");
        // Scopes the list to one order when ParaQdid is positive.
        if (heKhRequest.ParaQdid > 0) sbstr.Append(" and CallalorQdid=" + heKhRequest.ParaQdid);
        // Indexed by beltedorGllx. Index 0 is empty, and indexes 1 to 3 all select the entry time
        // CallalorLrsj.
        string Uselr = "|CallalorLrsj|CallalorLrsj|CallalorLrsj";
        // Time shortcut: 1 is today, 2 is this week, 3 is this month. Any other value adds no time
        // filter.
        switch (heKhRequest.beltedorGllx)
        {
            case 1:
                // AldaRaDataType "3" uses datetime/substr syntax. Any other value, including "2",
                // uses the CONVERT/datename syntax.
                switch (Gh.AldaRaDataType)
                {
                    case "3":
                        // substr(...,1,10) keeps the yyyy-MM-dd part of the local timestamp, so
                        // only same-day entries match.
                        sbstr.Append($" and substr(datetime({Uselr.Split('|')[heKhRequest.beltedorGllx]},'localtime'),1,10)=substr(datetime({HdhSqlAcsFun.HdhGetDateString(Gh)},'localtime'),1,10) ");
                        break;
                    case "2":
                    default:
                        sbstr.Append($" and CONVERT(varchar(10),{Uselr.Split('|')[heKhRequest.beltedorGllx]},120)=CONVERT(varchar(10),{HdhSqlAcsFun.HdhGetDateString(Gh)},120) ");
                        break;
                }
                break;
            case 2:
                switch (Gh.AldaRaDataType)
                {
                    case "3":
                        // 'weekday 0' moves to the coming Sunday (or today if Sunday), and -6 days
                        // gives that week's Monday. The upper bound is the following Monday, so
                        // the range covers Monday through Sunday.
                        sbstr.Append($" and {Uselr.Split('|')[heKhRequest.beltedorGllx]}  between datetime('now','weekday 0','-6 days') and datetime('now','weekday 0','+1 days') ");
                        break;
                    case "2":
                    default:
                        // The week name is compared together with the year. The year comes from
                        // the application clock (DateTime.Now), not from the database.
                        sbstr.Append($" and datename(week,{Uselr.Split('|')[heKhRequest.beltedorGllx]})=datename(week,{HdhSqlAcsFun.HdhGetDateString(Gh)})  and  YEAR({Uselr.Split('|')[heKhRequest.beltedorGllx]})={DateTime.Now.Year.ToString()}  ");
                        break;
                }
                break;
            case 3:
                switch (Gh.AldaRaDataType)
                {
                    case "3":
                        // The first 7 characters, yyyy-MM, select the current month.
                        // CONVERT(varchar(7),...,120) on the other path gives the same format.
                        sbstr.Append($" and substr(datetime({Uselr.Split('|')[heKhRequest.beltedorGllx]},'localtime'),1,7)=substr(datetime({HdhSqlAcsFun.HdhGetDateString(Gh)},'localtime'),1,7) ");
                        break;
                    case "2":
                    default:
                        sbstr.Append($" and CONVERT(varchar(7),{Uselr.Split('|')[heKhRequest.beltedorGllx]},120)=CONVERT(varchar(7),{HdhSqlAcsFun.HdhGetDateString(Gh)},120) ");
                        break;
                }
                break;
            default:
                break;
        }
        // The category id passes through AldaRaGetNum, and only a positive result adds the type
        // filter.
        if (AldaRaSub.AldaRaFun.AldaRaGetNum(heKhRequest.beltedorFlid) > 0) sbstr.Append(" and CallalorMxlx=" + AldaRaSub.AldaRaFun.AldaRaGetNum(heKhRequest.beltedorFlid));
        if (heKhRequest.beltedorShzt > 0) sbstr.Append(" and CallalorShzt=" + heKhRequest.beltedorShzt);
        if (websafe.CheckData(heKhRequest.beltedorSsz)) myRupdh = false;
        if (myRupdh && heKhRequest.beltedorSsz.Trim().Length > 0)
        {
            // Single quotes are doubled because the value is placed inside a quoted SQL literal.
            string beltedorSsz = heKhRequest.beltedorSsz.Replace("'", "''");
            // Indexed by beltedorSslx. 0 to 3 are LIKE searches on name, model, spec and order
            // item. 4 to 6 all use the entry time.
            string strType = "CallalorMxmc|CallalorMxxh|CallalorMxgg|CallalorQdxm|CallalorLrsj|CallalorLrsj|CallalorLrsj";
            switch (heKhRequest.beltedorSslx)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    // Substring match: the value is wrapped in % on both sides.
                    sbstr.Append(" and " + strType.Split('|')[heKhRequest.beltedorSslx] + " like '%" + beltedorSsz + "%' ");
                    break;
                case 4:
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Year search: the value is compared with the first four characters of
                            // the local entry time.
                            sbstr.Append(" and substr(datetime(" + strType.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,4) = '" + beltedorSsz + "'");
                            break;
                        case "2":
                        default:
                            sbstr.Append(" and year(" + strType.Split('|')[heKhRequest.beltedorSslx] + ") = '" + beltedorSsz + "'");
                            break;
                    }
                    break;
                case 5:
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            sbstr.Append(" and substr(datetime(" + strType.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,7) = '" + beltedorSsz + "'");
                            break;
                        case "2":
                        default:
                            // Month search expects the value in yyyy-MM form to match the
                            // 7-character conversion.
                            sbstr.Append(" and CONVERT(varchar(7)," + strType.Split('|')[heKhRequest.beltedorSslx] + ",120) = '" + beltedorSsz + "'");
                            break;
                    }
                    break;
                case 6:
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // A range written as "A - B" is split at " - ": A becomes the lower
                            // bound and B the upper. Text without " - " uses the same value for
                            // both bounds, which matches that single day.
                            sbstr.Append(" and substr(datetime(" + strType.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,10)>='" + beltedorSsz.Replace(" - ","|").Split('|')[0] + "' and substr(datetime(" + strType.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,10)<= '" + beltedorSsz.Replace(" - ", "|").Split('|')[beltedorSsz.Contains(" - ") ? 1 : 0] + "'");
                            break;
                        case "2":
                        default:
                            sbstr.Append(" and (CONVERT(varchar(10)," + strType.Split('|')[heKhRequest.beltedorSslx] + ",120)> = '" + beltedorSsz.Replace(" - ", "|").Split('|')[0] + "' and CONVERT(varchar(10)," + strType.Split('|')[heKhRequest.beltedorSslx] + ",120)<= '" + beltedorSsz.Replace(" - ", "|").Split('|')[beltedorSsz.Contains(" - ") ? 1 : 0] + "')");
                            break;
                    }
                    break;
                default:break;
            }
        }

        // Wraps the item query built with the WHERE clause and gives columns their Chinese
        // captions. Columns followed by -- keep their own names, because -- turns the rest of that
        // line into an SQL comment; this depends on the line breaks in the verbatim string.
        return $@"
            select 
             id
	         ,CallalorMxid -- 自动编号
	         ,CallalorMxmc 明细名称
	         ,CallalorQdid -- 所属签单
	         ,CallalorMxlx -- 明细类型
	         ,CallalorSsid -- 所属ID
	         ,CallalorMxxh  明细型号
	         ,CallalorMxgg  明细规格
	         ,CallalorMxdw  明细单位
	         ,CallalorMxdj  明细单价
	         ,CallalorGmsl  购买数量
	         ,CallalorGmzk  购买折扣
	         ,CallalorZje  总金额
	         ,CallalorBjsm  备注说明
	         ,CallalorLrr -- 录入人
	         ,CallalorLrsj  录入时间
	         ,CallalorJfrq  交付时间
             ,CallalorMxlxm 明细类型名
             ,CallalorQdxm  签单项目
             ,CallalorQdlsh 签单流水号
             ,CallalorXdrq  下单日期
             ,CallalorJdrq  交单日期
             ,CallalorKhmc  客户名称
             ,CallalorLxdh  联系电话
             ,CallalorLrrxm 录入人姓名
             ,MyRole
             ,MyAdmin
             from ({BeltedorEnCallalorQdmx.getSql(Gh,sbstr.ToString())})AllData
             ";
    }
    //字段输出
    public static string BeltedorSignbillMainGetSqlField(BeltedorEnCrmRequest heKhRequest,GetBeltedor Gh)
    {
        // Takes the captioned query and renames the captions to short lowercase names for the page
        // listing. The export uses the captions directly instead.
        string beltedorResult = BeltedorSignbillMainGetSql(heKhRequest,Gh);
        StringBuilder beltedorSbstr=new StringBuilder();
        // 交付时间 is renamed to zfsh. The other captions become their own abbreviations.
        beltedorSbstr.Append($@"
            select
             id
	         ,CallalorMxid -- 自动编号
	         ,CallalorQdid -- 所属签单
	         ,CallalorMxlx -- 明细类型
	         ,CallalorSsid -- 所属ID
	         ,CallalorLrr -- 录入人
	         ,明细名称 mxmc
	         ,明细型号 mxxh
	         ,明细规格 mxgg
	         ,明细单位 mxdw
	         ,明细单价 mxdj
	         ,购买数量 gmsl
	         ,购买折扣 gmzk
	         ,总金额 zje
	         ,备注说明 bjsm
	         ,录入时间 lrsj
	         ,交付时间 zfsh
             ,明细类型名 mxlxm
             ,签单项目 qdxm
             ,签单流水号 qdlsh
             ,下单日期 xdrq
             ,交单日期 jdrq
             ,客户名称 khmc
             ,联系电话 lxdh
             ,录入人姓名 lrrxm
            ,MyRole
             ,MyAdmin
           from(
            {beltedorResult}
            )Pages 
            ");
        return beltedorSbstr.ToString();
    }
    //分页输出
    public static string BeltedorSignbillMainGetSqlPage(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh, out int intRecordCount)
    {
        // A page number of zero or below is treated as page 1.
        if (heKhRequest.beltedorPage <=0){heKhRequest.beltedorPage=1;}
        // With page 3 and size 20, the window is ids 41 to 60. A size of 0 gives 1 to 0, which
        // selects no rows.
        int beltedorPageStart=(heKhRequest.beltedorPage-1)*heKhRequest.beltedorSize +1;
		int beltedorPageEnd=(heKhRequest.beltedorPage) * heKhRequest.beltedorSize;
        string loginAdmin=Gh.GhCallalorBeltedor.Glcy.Admin;
		string beltedorResult=BeltedorSignbillMainGetSqlField(heKhRequest,Gh);
		// The count runs over the full filtered query without the window, so intRecordCount is the
		// total for all pages.
		intRecordCount = Convert.ToInt32(FennoNor.AldaRaData.CountCmd($"select count(1) from({beltedorResult})AllRecord"));
        StringBuilder beltedorSbstr=new StringBuilder();
        // The window filters on the id column of the renamed query, using the bounds computed
        // above.
        beltedorSbstr.Append($@"
            select * from (
            {beltedorResult}
            )Pages where id between {beltedorPageStart.ToString()} and {beltedorPageEnd.ToString()}
            ");
        return beltedorSbstr.ToString();
    }
}
}
