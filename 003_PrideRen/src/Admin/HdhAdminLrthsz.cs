/*
 * Builds the HTML for an admin page that manages text-replacement rules: a table where rules are
 * added, edited and deleted, and a panel that runs one rule's replacement over chosen database
 * fields. HdhMain picks the view from the request. hdhSet reads rows from the entity's strSql
 * query and emits one editable row per rule, and hdhChange loads a single rule by the CallalorId
 * in the request. Both views embed jQuery scripts that post to webservice/hdhcommondata.asmx, with
 * the URL prefix taken from Gh.GhCallalorBeltedor.CallalorSsMl. The replace button in each rule
 * row opens hdhChange in an iframe, and hdhNrthlxSelect supplies the type dropdowns for the rule
 * table.
 */
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using TalraRa.HdhPublic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;


namespace PrideRen.Admin
{
    /// <summary>
    /// Has no fields, so each call builds its markup afresh from the database and the request.
    /// </summary>
    public class HdhAdminLrthsz
    {
        /// <summary>
        /// Entry point for this admin page. Hegr.CallalorType picks the view: "set" renders the rule
        /// list plus the bottom bar, and "change" renders the replace panel for one rule. Any other
        /// value returns an empty string.
        /// </summary>
        public static string HdhMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // A new instance is created per call only to reach the instance renderers, which read
            // nothing from the object itself.
            HdhAdminLrthsz Hg = new HdhAdminLrthsz();
            StringBuilder Sb = new StringBuilder();
            switch (Hegr.CallalorType)
            {
                case "set":
                   

                    Sb.Append(Hg.hdhSet(Hegr, Gh));
                    // The bottom bar follows the rule list only in the set view. The change view,
                    // which hdhSet's replace button opens inside an iframe, gets none.
                    Sb.Append(TalraRa.HdhStruct.AdminRightFotBottom("38px"));
                    break;
                case "change":
                    Sb.Append(Hg.hdhChange(Hegr, Gh));
                    break;
            }
            return Sb.ToString();
        }
        /// <summary>
        /// Renders the rule table. The first row is a blank entry row with id 0, and every saved
        /// rule follows as an editable row. Each input's id ends in the rule's CallalorId, so
        /// lrszSave(id) and lrszDele(id) can find that row's fields by concatenating the id.
        /// </summary>
        string hdhSet(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // One entity object is reused for every row. getDataRow below overwrites its fields,
            // and its strSql supplies the query that lists the rules.
            TalraRa.PrivaNix.HdhSys.HdhEnCallalorLrthsz sp = new TalraRa.PrivaNix.HdhSys.HdhEnCallalorLrthsz();
            StringBuilder sb = new StringBuilder();
            // sbt collects the table rows, which are later spliced into the tbody of the page
            // markup built in sb, so the add row always comes first.
            StringBuilder sbt = new StringBuilder();

            // The id-0 row is the add row. Saving it sends CallalorId 0 to SaveLrthsz, and its start
            // number defaults to 0.
            sbt.Append(@"
                    <tr>
                        <td></td>
                        <td><textarea type='text' name='CallalorDthz0' id='CallalorDthz0' style='width:100%;'></textarea></td>
                        <td><textarea type='text' name='CallalorThhz0' id='CallalorThhz0' style='width:100%;'></textarea></td>
                        <td></td>
                        <td></td>
                        <td><input type='text' name='CallalorZjbh0' id='CallalorZjbh0' style='width:100%;'value='0' /></td>
                        <td><select name='CallalorThlx0' id='CallalorThlx0'>" + hdhNrthlxSelect() + @"</select></td>
                        <td><input type='button' name='add' class='layui-btn listbtn adddata' value='新增' onclick='lrszSave(0)'></td>
                    </tr>
                    ");

            // The entity's query is wrapped as a derived table aliased hdhsql, and the using block
            // disposes the DataTable once every row is rendered. With no rows, only the add row is
            // shown.
            using (DataTable dt = FennoNor.AldaRaData.GetDataTable("select * from (" + sp.strSql + ")hdhsql"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Refills sp from the current row, so the markup below reads this row's values
                    // rather than the previous row's.
                    sp.getDataRow(dr);

                    // Rule text goes through HtmlEncode because it sits inside textarea content.
                    // The replace button puts CallalorType=change in its query string, which is
                    // the value HdhMain routes to hdhChange. It also passes this row's CallalorId,
                    // which hdhChange reads back from the request.
                    sbt.Append(@"
                    <tr>
                        <td>" + sp.CallalorId + @"</td>
                        <td><textarea name='CallalorDthz" + sp.CallalorId + @"' id='CallalorDthz" + sp.CallalorId + @"' style='width:100%;' >" + HttpUtility.HtmlEncode(sp.CallalorDthz) + @"</textarea></td>
                        <td><textarea name='CallalorThhz" + sp.CallalorId + @"' id='CallalorThhz" + sp.CallalorId + @"' style='width:100%;' >" + HttpUtility.HtmlEncode(sp.CallalorThhz) + @"</textarea></td>
                        <td>" + sp.CallalorZjsj + @"</td>
                        <td>" + sp.CallalorZjth + @"</td>
                         <td><input type='text' name='CallalorZjbh" + sp.CallalorId + @"' id='CallalorZjbh" + sp.CallalorId + @"' style='width:100%;'value='" + sp.CallalorZjbh + @"' /></td>
                       <td><select name='CallalorThlx" + sp.CallalorId + @"' id='CallalorThlx" + sp.CallalorId + @"'>" + hdhNrthlxSelect(sp.CallalorThlx) + @"</select></td>
                        <td>
                        <input type='button' name='add' class='anblue' value='修改' onclick='lrszSave(" + sp.CallalorId + @")'>
                        <input type='button' name='del' class='anonered' value='删除' onclick='lrszDele(" + sp.CallalorId + @")'>
                        <input type='button' name='del' class='anblue' value='替换' onclick=""aldaRaOpenIframes('替换【编号为：" + sp.CallalorId + @"】的记录', '92%;', '?CallalorKenbest=thnrgl&CallalorType=change&CallalorId=" + sp.CallalorId + @"', 'modelLable', 'thnr" + sp.CallalorId + @"', 'hdhztl', 'hdhtckall')"">
                        </td>
                    </tr>
                    ");
                }
            }


            // The embedded lrszSave reads the four inputs whose ids end in the given id. It
            // refuses an empty or whitespace-only value to replace, and otherwise posts the inputs
            // to SaveLrthsz. lrszDele asks for confirmation and rejects ids below 1, so the add
            // row cannot be deleted. For both, a true status in the reply reloads the page, and
            // the reply's result text is alerted either way.
            sb.Append(@"
            <div class='detail'>
        <div class='layui-row info'>
            <table class='layui-table hdhtable98'>
                <colgroup>
                    <col style='width:60px;' align='center'>
                    <col width='20%' align='center'>
                    <col width='20%' align='center'>
                    <col style='width:90px;' align='center'>
                    <col style='width:90px;' align='center'>
                    <col style='width:90px;' align='center'>
                    <col style='width:110px;' align='center'>
                    <col align='center'>
                </colgroup>
                <thead>
                    <tr>
                        <th>编号</th>
                        <th>待替换值</th>
                        <th>待换后值</th>
                        <th>新增日期</th>
                        <th>最近替换</th>
                        <th>最近编号</th>
                        <th>替换类型</th>
                        <th>操作</th>
                    </tr>
                </thead>
                <tbody>
                    " + sbt.ToString() + @"
                </tbody>
            </table>
        </div>

            </div>
<script>
function lrszSave(id){
  var CallalorDthz=$('#CallalorDthz'+id).val(); //alert(CallalorDthz);return false;
  var CallalorThhz=$('#CallalorThhz'+id).val();
  var CallalorZjbh=$('#CallalorZjbh'+id).val();
  var CallalorThlx=$('#CallalorThlx'+id).val();
  if(CallalorDthz.trim().length<1){
   $('#CallalorDthz'+id).focus();
   alert('待替换值不能为空！');
  }else{
   $.ajax({
    type:'post',
    url: '" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/hdhcommondata.asmx/SaveLrthsz',
    dateType:'json',
    contentType: 'application/x-www-form-urlencoded; charset=utf-8',
    data:{
     CallalorId:id
     ,CallalorDthz:CallalorDthz
     ,CallalorThhz:CallalorThhz
     ,CallalorZjbh:CallalorZjbh
     ,CallalorZjbh:CallalorZjbh
     ,CallalorThlx:CallalorThlx
    },
    success:function(obj){
     if(obj.status){
      location.reload();
     }
     alert(obj.result);
    }
   })
  }
}
function lrszDele(id){
if(confirm('确定删除当前要替换的数据？')){
  if(id<1){
   alert('参数错误！');
  }else{
   $.ajax({
    type:'post',
    url: '" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/hdhcommondata.asmx/DeleLrthsz',
    dateType:'json',
    contentType: 'application/x-www-form-urlencoded; charset=utf-8',
    data:{
     CallalorId:id
    },
    success:function(obj){
     if(obj.status){
      location.reload();
     }
     alert(obj.result);
    }
   })
  }
}
}
</script>
            ");
            return sb.ToString();
        }
        /// <summary>
        /// 替换类型
        /// </summary>
        /// <param name="Nxid"></param>
        /// <returns></returns>
        string hdhNrthlxSelect(int Nxid = 0)
        {
            // Builds one option per member of BeltedorNrthlx, with the numeric value as the option
            // value and the member name as its text. The default Nxid of 0 preselects the member
            // whose value is 0, if there is one, which is what the add row gets. Passing a rule's
            // CallalorThlx preselects its saved type, so Nxid 1 marks only the option whose value
            // is 1.
            StringBuilder sb = new StringBuilder();
            foreach (int sp in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorNrthlx)))
            {
                sb.Append("<option value='" + sp + "' " + (Nxid.Equals(sp) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorNrthlx), sp) + "</option>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Renders the replace panel for the rule whose CallalorId comes from the request. Opening
        /// this panel also stamps the rule's last-replace time, before any replacement is actually
        /// run.
        /// </summary>
        string hdhChange(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            HdhDictionary Hd = new HdhDictionary();
            TalraRa.PrivaNix.HdhSys.HdhEnCallalorLrthsz sp = new TalraRa.PrivaNix.HdhSys.HdhEnCallalorLrthsz();

            // Fills sp from the request first, so the CallalorId below is the one passed in the
            // query string.
            sp.requestValue();

            // Called with the id taken from the request. The rule fields used below (both texts,
            // the start number and the type) are read from sp after this call.
            sp.setValue(sp.CallalorId);
            // The table name is built from the SjkQz prefix, and the time expression comes from
            // HdhGetDateString, which receives Gh. The where clause uses the request's id, so only
            // that rule's row is touched.
            FennoNor.AldaRaData.ExecuteCmd("update " + TalraRa.AllVar.SjkQz() + "CallalorLrthsz set CallalorZjth=" + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + " where CallalorId=" + sp.CallalorId);
            // AllField collects one checkbox per replaceable field listed in
            // HdhDictionary.HdhReplaceFieldValue.
            StringBuilder AllField = new StringBuilder();

            // Each entry's key is the label shown, and its value is split on commas with the
            // second part tested against ntext. For a type-0 rule every field is offered. For any
            // other type, only fields whose second part is ntext are offered and the rest are
            // dropped.
            foreach (KeyValuePair<string, string> kvp in HdhDictionary.HdhReplaceFieldValue)
            {
                if (sp.CallalorThlx.Equals(0))
                {
                    // The checkbox value is the entry's value followed by its key. For example, a
                    // value of Col,ntext with a key of Name becomes Col,ntext,Name, which ToChange
                    // splits into field Col, type ntext and display name Name.
                    AllField.Append("<label for='hdhKey" + kvp.Value + "'><input name='allField' type='checkbox' id='hdhKey" + kvp.Value + "' value='" + kvp.Value + "," + kvp.Key + "' name='ParaField'>" + kvp.Key + "</labe><br>");
                }
                else if (kvp.Value.Split(',')[1].Equals("ntext"))
                {
                    // This is the same markup as the type-0 case; the branch only narrows which
                    // fields appear.
                    AllField.Append("<label for='hdhKey" + kvp.Value + "'><input name='allField' type='checkbox' id='hdhKey" + kvp.Value + "' value='" + kvp.Value + "," + kvp.Key + "' name='ParaField'>" + kvp.Key + "</labe><br>");
                }
            }

            // sb holds the whole panel. The left side has the rule inputs and field list. The
            // right side has two hidden status areas, one for the single non-ntext request and one
            // that collects per-page ntext output.
            StringBuilder sb = new StringBuilder();
            // sbThlx holds one radio per replacement type.
            StringBuilder sbThlx = new StringBuilder();
            // Only the rule's own type is checked, and the rest are disabled, so the type cannot
            // be switched here. The server reads the hidden CallalorThlx input, not the radios.
            foreach (int sp1 in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorNrthlx)))
            {
                //选中样式
                sbThlx.Append("<label for='Thlx" + sp1 + "'><input type='radio' id='Thlx" + sp1 + "' name='CallalorThlxz' value='" + sp1 + "' " + (sp.CallalorThlx.Equals(sp1) ? " checked " : " disabled ") + " />" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorNrthlx), sp1) + "</label><br>");
            }
            // The start number is prefilled from the rule's CallalorZjbh, and the page size defaults
            // to 50 rows. Both are read again on every page request, so edits made between pages
            // take effect on the next request.
            sb.Append(@"

            <table class='layui-table hdhtable98 lb' height='98%'>
                <colgroup>
                    <col width='150' height='100%' align='center'>
                    <col height='100%' align='center'>
                </colgroup>
                <tbody>
                    <tr>
                        <td>
                        <h3>待替换内容</h3>
                        <textarea id='strBefore' style='height:40px;width:111px;'>" + HttpUtility.HtmlEncode(sp.CallalorDthz) + @"</textarea>
                        <h3>替换后内容</h3>
                        <textarea id='strAfter' style='height:40px;width:111px;'>" + HttpUtility.HtmlEncode(sp.CallalorThhz) + @"</textarea>
                        <h3>开始编号：<input type='text' name='strId' id='strId' value='" + sp.CallalorZjbh + @"' style='width:40px;'></h3>
                         <h3>单页条数：<input type='text' name='strCount' id='strCount' value='50' style='width:40px;'></h3>
                       <h3>替换类型</h3>
                        " + sbThlx.ToString() + @"<input type='hidden' name='CallalorThlx' id='CallalorThlx' value='" + sp.CallalorThlx + @"'>
                       <h3>待替换字段</h3>
                        " + AllField.ToString() + @"
                        <input type='button' value='替换数据' class='layui-btn listbtn adddata' onclick='ToChange()' >
                        <input type='hidden' value='" + sp.CallalorId + @"' name='CallalorId' id='strCallalorId'>
                        </td>
                        <td valign='top'>
                        <div style='display:none;float:left;width:100%;height:25px;' id='nvardiv'>
                        <span style='font-weight:600;color:#f00;'>当前替换的字段：</span><span id='nvarfield'></span>&nbsp;&nbsp;<span style='font-weight:600;color:#f00;'>替换状态：</span><span id='nvarstatus'></span>
                        </div>
                        <div style='display:none;float:left;width:100%;height:400px;overflow-y:auto;' id='ntxtdiv'>
                         <span style='font-weight:600;color:#f00;'>富文本替换字段：</span><span id='ntxtfield'></span>&nbsp;&nbsp;<span style='font-weight:600;color:#f00;'>替换状态：</span><span id='ntxttatus'></span>
                       </div>

                        </td>
                    </tr>
                </tbody>
            </table>
<script>
function ToChange(){
 var strId=$('#strId').val();
 var strCallalorId=$('#strCallalorId').val();
 var strCount=$('#strCount').val();
 var strBefore=$('#strBefore').val();
 var strAfter=$('#strAfter').val();
 var strCallalorThlx=$('input[name=CallalorThlx]').val()
 var objField=$('input[name=allField]');
 var nvarField='',ntxtField='',nvarName='',ntxtName='';
 for(var i=0;i<objField.length;i++){
  if(objField[i].checked){
   if(objField[i].value.split(',')[1]=='ntext'){
    ntxtField+=','+objField[i].value.split(',')[0];
    ntxtName+=','+objField[i].value.split(',')[2];
   }else{
    nvarField+=','+objField[i].value.split(',')[0];
    nvarName+=','+objField[i].value.split(',')[2];
   }
  }
 }
 if(ntxtField.length==0 && nvarField.length==0){
  alert('请选择要替换的字段！');
 }else{
  if(nvarField.length>0){
   $('#nvardiv').css('display','block');
   $('#nvarfield').html(nvarName);
   $('#nvarstatus').html('准备开始');
   $.ajax({
     type:'post',
     url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/hdhcommondata.asmx/ReplaceNvarLrth',
     dataType:'json',
     contentType:'application/x-www-form-urlencoded;charset=utf-8',
     data:{
     strId:strId,
     strCallalorId:strCallalorId,
     nvarField:nvarField,
     strBefore:strBefore,
     strAfter:strAfter,
     strCallalorThlx:strCallalorThlx,
     },
     success:function(obj){
      $('#nvarstatus').html(obj.result);
     }
    })
  }
  if(ntxtField.length>0){
   $('#ntxtdiv').css('display','block');
   $('#ntxtfield').html(ntxtName);
   $('#ntxtdiv').html('');
   ChangePages(ntxtField,1,0);
  }
 }
}
let aldaraTime;
var fwbJsq; //富文本计时器
//ntxtField 要替换的字段
//pageNum为页码
function ChangePages(ntxtField,pageNum,pageCount){
 if(pageNum>0){
  var strId=$('#strId').val();
  var strCallalorId=$('#strCallalorId').val();
  var strCount=$('#strCount').val();
  var strBefore=$('#strBefore').val();
  var strAfter=$('#strAfter').val();
  var strCallalorThlx=$('#CallalorThlx').val();

  $.ajax({
   type:'post',
   url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/hdhcommondata.asmx/ReplaceNtxtLrth',
   dataType:'json',
   contentType:'application/x-www-form-urlencoded;chartset=utf-8',
   data:{
    ntxtField:ntxtField,
    pageNum:pageNum,
    strId:strId,
    strCallalorId:strCallalorId,
    strCount:strCount,
    strBefore:strBefore,
    pageCount:pageCount,
    strAfter:strAfter,
    strCallalorThlx:strCallalorThlx,
    },
   success:function(obj){
     $('#ntxtdiv').append(obj.result);
    if(obj.status=='true'){
     var strResult=obj.data.nextMessage.m_StringValue;
     var allPageCount=obj.data.nextPageCount;
     var nextPage=obj.data.nextPageNum;

     //strResult=strResult.replace('$$$','<br>');
     $('#ntxtdiv').append(strResult);
     if(allPageCount>=nextPage){
      //ChangePages(ntxtField,nextPage,allPageCount);
      aldaraTime=setTimeout(ChangePages(ntxtField,nextPage,allPageCount), 100);
     }else{
      alert('全部替换完成');
     }
    }else{
      clearTimeout(aldaraTime);
      alert('全部替换完成');
    }
   } 
  })
 }else{
      clearTimeout(aldaraTime);
  alert('替换完成');
 }
}
</script>
            ");
            // The returned panel's ToChange sorts checked fields into a non-ntext list and an
            // ntext list, each a comma-prefixed string such as ,ColA,ColB. Non-ntext fields go to
            // ReplaceNvarLrth in one post. Ntext fields go page by page through ChangePages,
            // starting at page 1 with a page count of 0. While the reply status is the string true
            // and its nextPageCount is at least nextPageNum, it requests nextPageNum and appends
            // each reply's result and message to ntxtdiv; otherwise it stops with a completion
            // alert. A page number of 0 or less also ends the run.
            return sb.ToString();
        }
    }
}
