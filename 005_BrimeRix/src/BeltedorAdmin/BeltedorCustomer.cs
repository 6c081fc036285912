/*
 * Renders the customer screens chosen by Hegr.CallalorType and builds the SQL behind the customer
 * list. "out" either runs the export (when CallalorThree is "ok") or shows the export form
 * carrying the current filters. "add" draws the entry and edit form and, for a saved customer, the
 * contact-binding window. Any other value serves the list template with the customer-level options
 * filled in. The list SQL is layered: BeltedorCustomerMainGetSql builds the filtered base query,
 * BeltedorCustomerMainGetSqlField wraps it with display columns and a row number, and
 * BeltedorCustomerMainGetSqlPage counts it and cuts out one page.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.BeltedorModel;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using PrideRen.Public;
using BrimeRix.HdhShare;
using AldaRaSub;
using System;
using System.Data;
using System.Text;
using System.Web;
//====================================================================
namespace BrimeRix.BeltedorAdmin
{
    /// <summary>
    /// 客户管理：客户资料的录入修改、联系人绑定窗口和客户列表的查询语句。
    /// The list page is the view hdhview/hdhoa/customer/BeltedorCustomerMain.html, which loads its rows from
    /// webservice/admincustomer.asmx/HdhCustomerMain (BeltedorCustomerMainGetSqlPage); the forms post to the
    /// HdhCustomerSave / HdhCustomerContact* methods of the same service.
    /// </summary>
    public class BeltedorCustomer
    {
        /// <summary>
        /// 客户管理
        /// </summary>
        /// <param name="Hegr">Hegr带参数的对象</param>
        /// <param name="Gh">Gh带登陆者信息的对象</param>
        public string BeltedorCustomerMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            StringBuilder bodyContent = new StringBuilder();
            // Both request objects are filled by their requestValue calls before any branch reads
            // them: Hekhxx holds the edited customer and heKhRequest the list filters.
            BeltedorEnCallalorKhxx Hekhxx = new BeltedorEnCallalorKhxx();
            Hekhxx.requestValue();
            BeltedorEnCrmRequest heKhRequest = new BeltedorEnCrmRequest();
            heKhRequest.requestValue();
            switch (Hegr.CallalorType)
            {
                case "out":
                    // Export requires the khxxdc permission; a failed check is reported through
                    // AldaRaOver.
                    if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khxxdc"))
                    {
                        AldaRaFun.AldaRaOver("没有导出数据的权限！");
                    }
                    if (Hegr.CallalorThree == "ok")
                    {
                        // The export wraps the same field query the list uses, so exported rows
                        // follow the same filters and the same follower restriction. The file name
                        // carries today's date as yyyyMMdd.
                        HdhModePub.HdhDataOutHandle(Hegr, Gh, "select * from (" + BeltedorCustomerMainGetSqlField(heKhRequest, Gh) + ")hdhcmsall", "客户信息导出" + DateTime.Now.ToString("yyyyMMdd") + ".xls");
                    }
                    else
                    {
                        // The four filter values travel as hidden fields so the confirming export
                        // request rebuilds the same query. The column list matches the Chinese
                        // aliases in BeltedorCustomerMainGetSqlField.
                        bodyContent.Append(HdhModePub.HdhDataOutWebFace(Hegr, Gh, HdhStruct.BtnSubHide("beltedorKhlx", heKhRequest.beltedorKhlx.ToString()) + HdhStruct.BtnSubHide("beltedorKhjb", heKhRequest.beltedorKhjb.ToString())
                            + HdhStruct.BtnSubHide("beltedorSslx", heKhRequest.beltedorSslx.ToString()) + HdhStruct.BtnSubHide("beltedorSsz", heKhRequest.beltedorSsz), "编号,客户名称,营业执照,联系人,手机,电话,所在地区,详细地址,电子邮箱,客户级别,客户属性,客户类型,跟进人,录入时间"));
                    }
                    break;
                case "add":
                    // A Khid of 0 means a new customer, which needs khxxlr; an existing one is
                    // checked against khxxxg,khxxlr.
                    if (Hekhxx.CallalorKhid.Equals(0) ? !BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khxxlr") : !BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khxxxg,khxxlr"))
                    {
                        AldaRaFun.AldaRaOver("您没有录入或修改客户信息的权限！");
                    }
                    Hekhxx.setValue(Gh, Hekhxx.CallalorKhid);
                    StringBuilder khjbOption = new StringBuilder();
                    // Each option takes the enum's integer as value and its name as text, and the
                    // customer's current level is marked selected.
                    foreach (int item in Enum.GetValues(typeof(BeltedorKhjb)))
                    {
                        khjbOption.Append("<option value='" + item + "'" + (Hekhxx.CallalorKhjb.Equals(item) ? " selected" : "") + ">" + Enum.GetName(typeof(BeltedorKhjb), item) + "</option>");
                    }
                    HdhStruct.AdminRightTop("", "");
                    bodyContent.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                    // Each row's input gets name Callalor+Field and id beltedor+Field.
                    // beltedorCustomersave reads the values back by those ids, so a new field must
                    // be added both here and to the script's field list.
                    bodyContent.Append(BeltedorCustomerRow("客户名称:*", "Khmc", Hekhxx.CallalorKhmc) + BeltedorCustomerRow("营业执照号:", "Yyzzh", Hekhxx.CallalorYyzzh) + BeltedorCustomerRow("联系人:*", "Lxr", Hekhxx.CallalorLxr)
                        + BeltedorCustomerRow("手机号:", "Sjh", Hekhxx.CallalorSjh) + BeltedorCustomerRow("联系电话:", "Lxdh", Hekhxx.CallalorLxdh) + BeltedorCustomerRow("所在地区:", "Ssdq", Hekhxx.CallalorSsdq)
                        + BeltedorCustomerRow("详细地址:", "Xxdz", Hekhxx.CallalorXxdz) + BeltedorCustomerRow("电子邮箱:", "Dzyj", Hekhxx.CallalorDzyj) + BeltedorCustomerRow("客户属性:", "Khsx", Hekhxx.CallalorKhsx)
                        + "<tr><td class='xhx' width='120'><span>客户级别:</span></td><td><select name='CallalorKhjb' id='beltedorKhjb'>" + khjbOption + "</select></td></tr>\n"
                        + "<tr><td class='xhx'><span>客户备注:</span></td><td><textarea name='CallalorKhbj' id='beltedorKhbj' class='layui-textarea'>" + HttpUtility.HtmlEncode(Hekhxx.CallalorKhbj) + "</textarea></td></tr>\n");
                    bodyContent.Append("<tr class='submithdhcmstr'><td></td><td><input type='button' value='提交保存' onclick='beltedorCustomersave()' class='antjk'></td></tr>\n");
                    bodyContent.Append("</table>\n");
                    // The id, Jgid and follower go out as hidden inputs so the save posts them
                    // together with the visible fields.
                    bodyContent.Append("<input type='hidden' name='CallalorKhid' id='beltedorKhid' value='" + Hekhxx.CallalorKhid + "' />");
                    bodyContent.Append("<input type='hidden' name='CallalorJgid' id='beltedorJgid' value='" + Hekhxx.CallalorJgid + "' />");
                    // An existing customer keeps its stored follower, while a new one defaults to
                    // the logged-in administrator's account.
                    bodyContent.Append("<input type='hidden' name='CallalorGjr' id='beltedorGjr' value='" + HttpUtility.HtmlAttributeEncode(Hekhxx.CallalorKhid > 0 ? Hekhxx.CallalorGjr : Gh.GhCallalorBeltedor.Glcy.Admin) + "' />");
                    // The script gathers the fields by the ids above into Callalor-prefixed keys.
                    // It rejects a name shorter than 2 characters or an empty contact, and reloads
                    // the parent page after a reply whose status is 'true'.
                    bodyContent.Append(@"
                     <script>
                     function beltedorCustomersave(){
                       var data={};
                       $.each(['Khid','Khmc','Yyzzh','Lxr','Sjh','Lxdh','Ssdq','Xxdz','Dzyj','Khsx','Khjb','Khbj','Jgid','Gjr'],function(i,f){data['Callalor'+f]=$('#beltedor'+f).val();});
                       if(data.CallalorKhmc.length<2){layer.alert('客户名称必须录入！',function(index){$('#beltedorKhmc').focus();layer.close(index);});return false;}
                       if(data.CallalorLxr.length<1){layer.alert('联系人必须录入！',function(index){$('#beltedorLxr').focus();layer.close(index);});return false;}
                       $.ajax({type:'post',url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/admincustomer.asmx/HdhCustomerSave',dataType:'json',data:data,
                         success:function(result){layer.alert(result.result,function(index){if(result.status=='true'){parent.location.reload();}layer.close(index);});}
                       });
                     }
                     </script>");
                    bodyContent.Append("<div class='hdhmarginbottom50'></div>");
                    HdhStruct.AdminRightFot("divelse", "38px");
                    // The binding window needs a customer id, so it is added only once the
                    // customer exists.
                    if (Hekhxx.CallalorKhid > 0)
                    {
                        bodyContent.Append(BeltedorCustomerBuildContact(Gh, Hekhxx));
                    }
                    break;
                default:
                    // The list page opens for users who pass the check against this list of
                    // customer permissions.
                    if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khxxlr,khxxxg,khxxsc,khxxdc,sykhgl", true))
                    {
                        AldaRaVoid.AldaRaParentClosed("没有操作当前功能的权限！");
                    }
                    Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + "hdhview/hdhoa/customer/BeltedorCustomerMain.html";
                    StringBuilder jbOption = new StringBuilder();
                    foreach (int item in Enum.GetValues(typeof(BeltedorKhjb)))
                    {
                        jbOption.Append("<option value='" + item + "'>" + Enum.GetName(typeof(BeltedorKhjb), item) + "</option>");
                    }
                    // The template's labels are replaced first, then {[garlevex:KhjbOption]} with
                    // the level options. This branch sends its page through AldaRaOver and leaves
                    // bodyContent empty.
                    AldaRaFun.AldaRaOver(HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh).Replace("{[garlevex:KhjbOption]}", jbOption.ToString()));
                    break;
            }
            return bodyContent.ToString();
        }

        /// <summary>
        /// Only Value is attribute-encoded; Title and Field go into the markup as given, so callers
        /// pass fixed text.
        /// </summary>
        private static string BeltedorCustomerRow(string Title, string Field, string Value)
        {
            return "<tr><td class='xhx' width='120'><span>" + Title + "</span></td><td><input class='layui-input' type='text' name='Callalor" + Field + "' id='beltedor" + Field + "' value='" + HttpUtility.HtmlAttributeEncode(Value) + "'></td></tr>\n";
        }

        /// <summary>
        /// 客户列表的查询语句：客户类型（默认正式客户）、客户级别、搜索；没有 sykhgl 权限时只列自己跟进的客户。
        /// 调用者原样执行返回的语句，所以语句里只放整数：搜索值先带参数查出客户编号，跟进人用管理员编号取。
        /// </summary>
        public static string BeltedorCustomerMainGetSql(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            StringBuilder whereSql = new StringBuilder();
            // The customer type falls back to 正式客户 when beltedorKhlx is 0 or less, so each list
            // shows exactly one type.
            whereSql.Append(" where CallalorKhlx=" + (heKhRequest.beltedorKhlx > 0 ? heKhRequest.beltedorKhlx : (int)BeltedorKhlx.正式客户));
            if (heKhRequest.beltedorKhjb > 0)
            {
                whereSql.Append(" and CallalorKhjb=" + heKhRequest.beltedorKhjb);
            }
            // A search runs only for a non-blank value for which websafe.CheckData returns false.
            if (heKhRequest.beltedorSsz.Trim().Length > 0 && !websafe.CheckData(heKhRequest.beltedorSsz))
            {
                // beltedorSslx picks the searched column by index 0–3, and any other value falls
                // back to index 0, CallalorKhmc. For example, beltedorSslx=2 with value 138
                // searches CallalorSjh like '%138%'. Only the column name, taken from this fixed
                // list, enters the SQL text; the value travels as @p0.
                string ssfiled = "CallalorKhmc|CallalorLxr|CallalorSjh|CallalorGjrxm";
                // Seeding the list with 0 keeps the IN clause valid: no matches give in (0), and
                // matches 5 and 9 give in (0,5,9).
                StringBuilder ids = new StringBuilder("0");
                using (DataTable dt = AldaRaData.GetDataTable("select CallalorKhid from (" + BeltedorEnCallalorKhxx.getSql(Gh) + ")Ss where " + ssfiled.Split('|')[heKhRequest.beltedorSslx >= 0 && heKhRequest.beltedorSslx < 4 ? heKhRequest.beltedorSslx : 0] + " like @p0", "%" + heKhRequest.beltedorSsz + "%"))
                {
                    // Each matched id is passed through AldaRaGetNum before it is appended.
                    foreach (DataRow dr in dt.Rows) { ids.Append("," + AldaRaFun.AldaRaGetNum(dr[0])); }
                }
                whereSql.Append(" and CallalorKhid in (" + ids + ") ");
            }
            // Outside the 公海客户 type, users without sykhgl see only customers whose CallalorGjr
            // equals their own account, looked up by their numeric Glcy id.
            if (heKhRequest.beltedorKhlx != (int)BeltedorKhlx.公海客户 && !BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "sykhgl"))
            {
                whereSql.Append(" and CallalorGjr=(select admin from " + AllVar.SjkQz() + "CallalorGlcy where id=" + Gh.GhCallalorBeltedor.Glcy.Id + ") ");
            }
            return BeltedorEnCallalorKhxx.getSql(Gh, whereSql.ToString());
        }

        /// <summary>
        /// 客户列表的字段（导出用中文列名），按客户编号倒序编号 id
        /// </summary>
        public static string BeltedorCustomerMainGetSqlField(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // row_number numbers the filtered rows from 1 in descending CallalorKhid order, so the
            // newest customer gets id 1, and the paging query slices on this id. The
            // Chinese-aliased columns serve the export, while the plain columns after them serve
            // the list page.
            return @"
            select row_number() over(order by CallalorKhid desc) id
               ,CallalorKhid 编号,CallalorKhmc 客户名称,CallalorYyzzh 营业执照,CallalorLxr 联系人,CallalorSjh 手机,CallalorLxdh 电话
               ,CallalorSsdq 所在地区,CallalorXxdz 详细地址,CallalorDzyj 电子邮箱," + BeltedorEnumCase("CallalorKhjb", typeof(BeltedorKhjb)) + @" 客户级别
               ,CallalorKhsx 客户属性,CallalorKhlxmc 客户类型,CallalorGjrxm 跟进人,CallalorLrsj 录入时间
               ,CallalorKhid,CallalorKhmc,CallalorLxr,CallalorSjh,CallalorKhjb,CallalorKhlx,CallalorGjr,CallalorGjrxm,CallalorLxrzs,CallalorLrsj,MyRole,MyAdmin
            from (" + BeltedorCustomerMainGetSql(heKhRequest, Gh) + ")AllData";
        }

        /// <summary>
        /// Builds a SQL CASE that turns the stored integer into its enum name. For an enum with
        /// values 1 and 2 named A and B, it yields case when F=1 then 'A' when F=2 then 'B' else ''
        /// end. Any other stored value shows as an empty string.
        /// </summary>
        private static string BeltedorEnumCase(string Field, Type EnumType)
        {
            StringBuilder sb = new StringBuilder("case");
            foreach (int item in Enum.GetValues(EnumType))
            {
                sb.Append(" when " + Field + "=" + item + " then '" + Enum.GetName(EnumType, item) + "'");
            }
            return sb.Append(" else '' end").ToString();
        }

        /// <summary>
        /// 客户列表分页查询
        /// </summary>
        /// <param name="intRecordCount">总记录数</param>
        /// <param name="DisplayPage">beltedorPage 未给出时显示的页</param>
        public static string BeltedorCustomerMainGetSqlPage(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh, out int intRecordCount, int DisplayPage)
        {
            // Page and size are written back into heKhRequest, so the caller sees the values
            // actually used.
            if (heKhRequest.beltedorPage <= 0)
            {
                heKhRequest.beltedorPage = DisplayPage > 0 ? DisplayPage : 1;
            }
            if (heKhRequest.beltedorSize <= 0)
            {
                heKhRequest.beltedorSize = 20;
            }
            // With page 3 and size 20, pageTop is 41 and pageEnd is 60, matching the row_number id
            // from BeltedorCustomerMainGetSqlField.
            int pageTop = (heKhRequest.beltedorPage - 1) * heKhRequest.beltedorSize + 1;
            int pageEnd = heKhRequest.beltedorPage * heKhRequest.beltedorSize;
            string strSql = BeltedorCustomerMainGetSqlField(heKhRequest, Gh);
            // The count runs over the whole field query before slicing, so intRecordCount is the
            // total across all pages.
            intRecordCount = AldaRaData.CountCmd("select count(1) from(" + strSql + ")AllRecord");
            return "select * from (" + strSql + ")Pages where id between " + pageTop + " and " + pageEnd;
        }

        /// <summary>
        /// 绑定客户联系人窗口（id hdhchoicekhlxr）：先按手机号查找未绑定的联系人并选择，查不到时新建。
        /// 客户编号在 CallalorBdkhid 中；页面上选择客户后按所选客户重新载入联系人下拉（hdhKhlxr/beltedorKhlxr）。
        /// </summary>
        public static string BeltedorCustomerBuildContact(GetBeltedor Gh, BeltedorEnCallalorKhxx Khxx)
        {
            // Position options use the enum name as both value and text, so a position is posted
            // as its name, unlike the integer customer level.
            StringBuilder zwOption = new StringBuilder();
            foreach (int item in Enum.GetValues(typeof(BeltedorLxrzw)))
            {
                zwOption.Append("<option value='" + Enum.GetName(typeof(BeltedorLxrzw), item) + "'>" + Enum.GetName(typeof(BeltedorLxrzw), item) + "</option>");
            }
            string service = Gh.GhCallalorBeltedor.CallalorSsMl + "webservice/admincustomer.asmx/";
            StringBuilder sb = new StringBuilder();
            // The window starts hidden. The close button hides it again, and so does a successful
            // bind on a page that has a contact select.
            sb.Append("<div id='hdhchoicekhlxr' style='display:none;position:fixed;left:10%;top:5%;width:80%;max-height:90%;overflow:auto;z-index:9999;background:#fff;border:1px solid #ccc;padding:10px;'>");
            // The hidden CallalorBdkhid holds the customer being bound. Every request from the
            // script sends it, and beltedorContactLoad rewrites it when another customer is
            // picked.
            sb.Append("<div>绑定“<span id='beltedorLxrKhmc'>" + HttpUtility.HtmlEncode(Khxx.CallalorKhmc) + "</span>”的联系人 <input type='button' class='layui-btn layui-btn-danger' value='关闭' onclick=\"$('#hdhchoicekhlxr').hide();\" /><input type='hidden' id='CallalorBdkhid' value='" + Khxx.CallalorKhid + "' /></div>");
            sb.Append("<table class='layui-table'>");
            // 查找 needs at least 3 characters and lists the matching contacts, each with its own
            // bind button. 新建并绑定 needs a name and a phone of at least 3 characters.
            sb.Append("<tr><td width='120'>手机号:*</td><td><input class='layui-input' type='text' id='beltedorLxrSj' /></td><td><input type='button' class='layui-btn' value='查找' onclick='beltedorContactFind()' /></td></tr>");
            sb.Append("<tr><td>姓名:*</td><td colspan='2'><input class='layui-input' type='text' id='beltedorLxrXm' /></td></tr>");
            sb.Append("<tr><td>性别:</td><td colspan='2'><select id='beltedorLxrXb'><option value='男'>男</option><option value='女'>女</option></select></td></tr>");
            sb.Append("<tr><td>职位:</td><td colspan='2'><select id='beltedorLxrZw'>" + zwOption + "</select></td></tr>");
            sb.Append("<tr><td>电话:</td><td colspan='2'><input class='layui-input' type='text' id='beltedorLxrDh' /></td></tr>");
            sb.Append("<tr><td>电子邮箱:</td><td colspan='2'><input class='layui-input' type='text' id='beltedorLxrDzyj' /></td></tr>");
            sb.Append("<tr><td>微信号:</td><td colspan='2'><input class='layui-input' type='text' id='beltedorLxrWxh' /></td></tr>");
            sb.Append("<tr><td>所在部门:</td><td colspan='2'><input class='layui-input' type='text' id='beltedorLxrBmmc' /></td></tr>");
            sb.Append("<tr><td></td><td colspan='2'><input type='button' class='layui-btn' value='新建并绑定' onclick='beltedorContactSave()' /></td></tr>");
            sb.Append("</table><table class='layui-table' id='beltedorLxrFound'></table></div>");
            // beltedorContactPost adds the customer id, position and department to every request.
            // After a successful bind or save, beltedorContactDone refills select#hdhKhlxr or
            // select#beltedorKhlxr with the entered phone preselected and hides the window;
            // without such a select it reloads the page. beltedorContactLoad keeps the select's
            // first option, refills the rest from HdhFollowKhlxr and re-renders layui. An existing
            // beltedorOaPick is wrapped so that picking a row inside #hdhchoicekh also reloads the
            // contacts.
            sb.Append(@"<script>
 function beltedorContactDone(result){layer.alert(result.result,function(index){if(result.status=='true'){
  if($('select#hdhKhlxr,select#beltedorKhlxr').length>0){beltedorContactLoad($('#CallalorBdkhid').val(),$('#beltedorLxrSj').val());$('#hdhchoicekhlxr').hide();}else{location.reload();}}layer.close(index);});}
 function beltedorContactPost(method,data,done){data.CallalorBdkhid=$('#CallalorBdkhid').val();data.CallalorBdkhzw=$('#beltedorLxrZw').val();data.CallalorBmmc=$('#beltedorLxrBmmc').val();
  $.ajax({type:'post',url:'" + service + @"'+method,dataType:'json',data:data,success:done});}
 function beltedorContactLoad(khid,sj){
  $('#CallalorBdkhid').val(khid);$('#beltedorLxrKhmc').text($('#hdhKhmc,#beltedorKhmc').first().text());
  var s=$('select#hdhKhlxr,select#beltedorKhlxr');if(s.length<1){return;}
  $.ajax({type:'post',url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminfollow.asmx/HdhFollowKhlxr',dataType:'json',data:{CallalorKhid:khid},success:function(result){
   s.find('option:gt(0)').remove();
   $.each(result.data||[],function(i,r){var o=$('<option></option>').val(r.CallalorYh).text(r.CallalorXm+'('+r.CallalorSj+')');if(sj&&r.CallalorSj==sj){o.prop('selected',true);}s.append(o);});
   if(window.layui&&layui.form){layui.form.render('select');}
  }});
 }
 if(window.beltedorOaPick){var beltedorOaPickKh=window.beltedorOaPick;
  window.beltedorOaPick=function(tr){beltedorOaPickKh(tr);if($(tr).closest('.hdhoaopenwin').attr('id')=='hdhchoicekh'){beltedorContactLoad($('#hdhKhid,#beltedorKhid').first().val(),'');}};}
 function beltedorContactFind(){
  var sj=$('#beltedorLxrSj').val();if(sj.length<3){layer.alert('请输入手机号！');return false;}
  beltedorContactPost('HdhCustomerContact',{CallalorSj:sj},function(result){
   var t=$('#beltedorLxrFound').empty();
   if(result.status!='true'||!result.data){layer.alert(result.result);return;}
   $.each(result.data,function(i,r){var tr=$('<tr><td></td><td></td><td><input type=""button"" class=""layui-btn"" value=""绑定"" /></td></tr>');
    tr.find('td').eq(0).text(r.CallalorXm);tr.find('td').eq(1).text(r.CallalorSj);
    tr.find('input').click(function(){beltedorContactPost('HdhCustomerContactChoice',{CallalorId:r.CallalorId,CallalorXm:r.CallalorXm},beltedorContactDone);});t.append(tr);});
  });
 }
 function beltedorContactSave(){
  var d={CallalorYh:'',CallalorSj:$('#beltedorLxrSj').val(),CallalorXm:$('#beltedorLxrXm').val(),CallalorXb:$('#beltedorLxrXb').val(),CallalorDh:$('#beltedorLxrDh').val(),CallalorDzyj:$('#beltedorLxrDzyj').val(),CallalorWxh:$('#beltedorLxrWxh').val()};
  if(d.CallalorXm.length<1||d.CallalorSj.length<3){layer.alert('姓名和手机号必须录入！');return false;}
  beltedorContactPost('HdhCustomerContactSave',d,beltedorContactDone);
 }
</script>");
            return sb.ToString();
        }
    }
}
