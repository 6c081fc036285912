/*
 * Builds the admin pages and the SQL for customer follow-up records. HdhFollowMain dispatches on
 * the request's CallalorType: it renders a read-only detail table, an export page or export
 * download, an editable form with its own save script, or a permission-checked list template. The
 * three SQL methods build on one another. HdhFollowMainGetSql builds a filtered select over
 * HdhEnCallalorKhgd.getSql, HdhFollowMainGetSqlField wraps that select with short column aliases,
 * and HdhFollowMainGetSqlPage wraps it again with a record count and an id window. Every SQL
 * fragment branches on Gh.AldaRaDataType: "3" gets SQLite-style substr/datetime, and any other
 * value gets SQL Server-style CONVERT/datename.
 */
namespace BrimeRix.HdhAdmin
{
    using FennoNor;
    using TalraRa;
    using TalraRa.BeltedorEnum;
    using TalraRa.PrivaNix;
    using TalraRa.PrivaNix.HdhCrm;
    using TalraRa.PrivaNix.BeltedorCrm;
    using TalraRa.BeltedorModel;
    using PrideRen.Public;
    using BrimeRix.HdhShare;
    using BrimeRix.BeltedorAdmin;
    using AldaRaSub;
    using System;
    using System.Data;
    using System.Net;
    using System.Text;
    using BeltedorGdfs = TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorGdfs;
    using BeltedorGdjd = TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorGdjd;
    using BeltedorGjzt = TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorGjzt;

    /// <summary>
    /// Holds only static methods and keeps no state between calls; all context comes in through the
    /// request objects and Gh.
    /// </summary>
    public class HdhFollow
    {
        /// <summary>
        /// Returns the HTML built in builder. The list branch and the export branch without
        /// permission append nothing to builder, so they return an empty string and send their
        /// output through AldaRaFun.AldaRaOver or AldaRaVoid.AldaRaParentClosed instead.
        /// </summary>
        public static string HdhFollowMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            StringBuilder builder = new StringBuilder();
            HdhEnCallalorKhgd _khgdall = new HdhEnCallalorKhgd();
            BeltedorEnCallalorKhxx _khxxhdh = new BeltedorEnCallalorKhxx();
            BeltedorEnCallalorGlcy _glcyhdh = new BeltedorEnCallalorGlcy();
            BeltedorEnCallalorHysj _lxrhdh = new BeltedorEnCallalorHysj();
            BeltedorEnCrmRequest Herequest = new BeltedorEnCrmRequest();
            // Both request objects get requestValue called once, before the dispatch. Every branch
            // below reads their fields (ParaKhid, CallalorGdid, CallalorScId, the beltedor
            // filters), so these calls must stay ahead of the type checks.
            Herequest.requestValue();
            // The current login's Admin value. It is the fallback salesman when a record has none,
            // and it is what the list branch compares against a customer's CallalorGjr.
            string CallalorAdmin = Gh.GhCallalorBeltedor.Glcy.Admin;
            _khgdall.requestValue();
            if (Hegr.CallalorType == "detail")
            {
                // Loads the follow-up record whose id came in as CallalorGdid.
                _khgdall.setValue(Gh, _khgdall.CallalorGdid);
                // A trimmed salesman value shorter than two characters, such as "" or "a", counts
                // as unassigned and is replaced by the current admin. Admin_Xm below then shows
                // that admin's name.
                if (_khgdall.CallalorYwgjr.Trim().Length < 2)
                {
                    _khgdall.CallalorYwgjr = @"" + CallalorAdmin + "";
                }
                // Loads the staff record for the salesman so its Admin_Xm can be shown in the
                // salesman row.
                _glcyhdh.setValue(_khgdall.CallalorYwgjr, "Admin");
                _lxrhdh.setValue(_khgdall.CallalorKhlxr, "CallalorYh", "", false);
                // The record's own customer id wins when it is positive; otherwise ParaKhid from
                // the request is used. For example, CallalorKhid 0 with ParaKhid 17 loads customer
                // 17.
                if (_khgdall.CallalorKhid > 0)
                {
                    _khxxhdh.setValue(Gh, (int)_khgdall.CallalorKhid);
                }
                else
                {
                    _khxxhdh.setValue(Gh, (int)_khgdall.ParaKhid);
                }
                // A value longer than eight characters is treated as a stored date and re-rendered
                // as yyyy-MM-ddTHH:mm, the shape a datetime-local input accepts.
                // Convert.ToDateTime throws if such a value does not parse. Shorter or empty
                // values become the current time plus one day.
                if (_khgdall.CallalorXcgjsj.Trim().Length > 8)
                {
                    _khgdall.CallalorXcgjsj = Convert.ToDateTime(_khgdall.CallalorXcgjsj).ToString("yyyy-MM-ddTHH:mm");
                }
                else
                {
                    _khgdall.CallalorXcgjsj = DateTime.Now.AddDays(1).ToString("yyyy-MM-ddTHH:mm");
                }
                // AdminRightTop is called before the table is appended and AdminRightFot after it;
                // the detail and add branches both keep that order.
                TalraRa.HdhStruct.AdminRightTop("", "");
                builder.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                // Values taken from the record are passed through HtmlEncode. The two enum cells
                // come from Enum.GetName, which gives null for an undefined value, so such a cell
                // renders empty. The date cell was produced by DateTime formatting above.
                builder.Append(@"
                            <tr>
                            <td class='xhx' width='90' ><span>客户名称:</span></td>
                            <td id='hdhKhmc'>" + WebUtility.HtmlEncode(_khxxhdh.CallalorKhmc) + @"</td>
                            <td width='200'></td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>客户联系人:</span></td>
                            <td >" + WebUtility.HtmlEncode(_khgdall.CallalorKhlxr) + @"</td>
                            <td width='200'> </td>
                            </tr>
                            <tr >
                            <td class='xhx' width='90' ><span>跟单方式:</span></td>
                            <td colspan = '2' > " + Enum.GetName(typeof(BeltedorGdfs), _khgdall.CallalorGdfs) + @" </td>
                            </tr>
                            <tr >
                            <td class='xhx' width='90' ><span>跟单进度:</span></td>
                            <td colspan = '2' > " + Enum.GetName(typeof(BeltedorGdjd), _khgdall.CallalorGdjd) + @" </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>下次联系:</span></td>
                            <td colspan = '2' >" + _khgdall.CallalorXcgjsj + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>备注:</span></td>
                            <td colspan = '2' >" + WebUtility.HtmlEncode(_khgdall.CallalorBjsm) + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>业务员:</span></td>
                            <td id = 'hdhYwgjrmc' >" + WebUtility.HtmlEncode(_glcyhdh.Admin_Xm) + @"</td>
                            <td width='200'></td>
                            </tr>
                            ");

                builder.Append("</table>\n");
                TalraRa.HdhStruct.AdminRightFot("divelse", "38px");
            }
            else if (Hegr.CallalorType == "out")
            {
                // Export needs the "khgddc" right. Both the export page and the download are gated
                // by this one check.
                if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khgddc", false))
                {
                    // "ok" in CallalorThree selects the download step; any other value renders the
                    // export option page.
                    if (Hegr.CallalorThree == "ok")
                    {
                        // Wraps the list SQL and adds id again under the 编号 header ahead of all
                        // columns. The hdhcmsall alias is required because the inner select is a
                        // derived table.
                        string sql = "select id 编号,* from (" + HdhFollowMainGetSql(Herequest, Gh) + ")hdhcmsall";
                        // The file name carries the current date in yyyyMMdd form and an .xls
                        // extension.
                        string fileName = "客户跟单导出" + DateTime.Now.ToString("yyyyMMdd") + ".xls";
                        HdhModePub.HdhDataOutHandle(Hegr, Gh, sql, fileName);
                    }
                    else
                    {
                        // Header names offered for export. Each one matches an alias produced by
                        // HdhFollowMainGetSql, or the 编号 column added in the download step, so
                        // renaming an alias there means changing it here too.
                        string strField = "编号,客户名称,联系人姓名,联系人手机,跟单方式,跟单进度,跟进状态,下次跟进时间,提前通知时间,备注说明,业务员姓名,业务员电话";
                        string shdhmb = "";
                        // Carries the current filter values into the export page as hidden inputs
                        // built by BtnSubHide. _khxxhdh is never loaded by setValue in this
                        // branch, so its CallalorKhid is whatever the constructor leaves.
                        string[] strHtmlSub = new string[]{
                                        TalraRa.HdhStruct.BtnSubHide("hdhGllx",Herequest.beltedorGllx.ToString(),"")
                                        ,TalraRa.HdhStruct.BtnSubHide("hdhGdjd",Herequest.beltedorGdjd.ToString (),"")
                                        ,TalraRa.HdhStruct.BtnSubHide("hdhGdfs",Herequest.beltedorGdfs.ToString(),"")
                                        ,TalraRa.HdhStruct.BtnSubHide("hdhSslx",Herequest.beltedorSslx.ToString(),"")
                                        ,TalraRa.HdhStruct.BtnSubHide("hdhSsz",Herequest.beltedorSsz.ToString(),"")
                                        ,TalraRa.HdhStruct.BtnSubHide("CallalorKhid",_khxxhdh.CallalorKhid.ToString(),"")
                        };
                        shdhmb = string.Concat(strHtmlSub);
                        builder.Append(BrimeRix.HdhShare.HdhModePub.HdhDataOutWebFace(Hegr, Gh, shdhmb, strField));
                    }
                }
                else
                {
                    // Without the export right only this message is output, and the method returns
                    // an empty string.
                    AldaRaFun.AldaRaOver("没有导出数据的权限！");
                }
            }
            else if (Hegr.CallalorType == "add")
            {
                // A positive CallalorScId makes the form a copy of that record. The record is
                // loaded as a template, then CallalorGdid is reset to 0 so the hidden hdhGdid
                // posts 0 rather than the template's id. The next-contact date and the remark are
                // cleared. For example, ScId 42 fills the form from record 42, with an empty
                // remark and a next date of tomorrow.
                int intScid = _khgdall.CallalorScId;
                if (intScid > 0)
                {
                    _khgdall.setValue(Gh, intScid);
                    _khgdall.CallalorGdid = 0;
                    _khgdall.CallalorXcgjsj = "";
                    _khgdall.CallalorBjsm = "";
                }
                else
                {
                    // Without a copy source, the record named by CallalorGdid is loaded, as in the
                    // detail branch.
                    _khgdall.setValue(Gh, _khgdall.CallalorGdid);
                }
                if (_khgdall.CallalorYwgjr.Trim().Length < 2)
                {
                    _khgdall.CallalorYwgjr = @"" + CallalorAdmin + "";
                }
                _glcyhdh.setValue(_khgdall.CallalorYwgjr, "Admin");
                _lxrhdh.setValue(_khgdall.CallalorKhlxr, "CallalorYh", "", false);
                if (_khgdall.CallalorKhid > 0)
                {
                    _khxxhdh.setValue(Gh, (int)_khgdall.CallalorKhid);
                }
                else
                {
                    _khxxhdh.setValue(Gh, (int)_khgdall.ParaKhid);
                }
                // In the copy path the date was cleared above, so this always falls to the current
                // time plus one day.
                if (_khgdall.CallalorXcgjsj.Trim().Length > 8)
                {
                    _khgdall.CallalorXcgjsj = Convert.ToDateTime(_khgdall.CallalorXcgjsj).ToString("yyyy-MM-ddTHH:mm");
                }
                else
                {
                    _khgdall.CallalorXcgjsj = DateTime.Now.AddDays(1).ToString("yyyy-MM-ddTHH:mm");
                }
                // Contact dropdown. With no known customer it holds only the placeholder option,
                // whose empty value fails the script's length check of fewer than three
                // characters.
                StringBuilder sb_khlxr = new StringBuilder();
                sb_khlxr.Append("<select size=1 name='CallalorKhlxr' id='hdhKhlxr'>");
                sb_khlxr.Append("<option value='' >请选择</option>");
                if (_khxxhdh.CallalorKhid > 0)
                {
                    // Lists the contacts bound to the loaded customer, in the table named with the
                    // AllVar.SjkQz() prefix. The customer id is an int, so only digits enter the
                    // statement.
                    string strSql = "select CallalorYh,CallalorXm,CallalorSj from " + AllVar.SjkQz() + "CallalorHysj where CallalorBdkhid=" + _khxxhdh.CallalorKhid.ToString();
                    // The using block disposes the DataTable once the options are written.
                    using (DataTable dt = FennoNor.AldaRaData.GetDataTable(strSql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            string yh_hr = AldaRaSub.AldaRaFun.AldaRaObjectToString(dr["CallalorYh"]);
                            string xm_hr = AldaRaSub.AldaRaFun.AldaRaObjectToString(dr["CallalorXm"]);
                            string sj_hr = AldaRaSub.AldaRaFun.AldaRaObjectToString(dr["CallalorSj"]);
                            // Each option's value is CallalorYh and its label is name(phone). An
                            // option is marked selected when its value equals the record's
                            // CallalorKhlxr exactly, case included.
                            sb_khlxr.Append("<option value='" + WebUtility.HtmlEncode(yh_hr) + "' " + (_khgdall.CallalorKhlxr.Equals(yh_hr) ? " selected " : "") + ">" + WebUtility.HtmlEncode(xm_hr) + "(" + WebUtility.HtmlEncode(sj_hr) + ")</option>");
                        }
                    }
                }
                sb_khlxr.Append("</select>");
                StringBuilder sb_hdhGdfs = new StringBuilder();
                sb_hdhGdfs.Append("<select size=1 name='CallalorGdfs' id='hdhGdfs'>");
                // One option per defined enum value, with the numeric value as the posted value
                // and the enum name as the label. The current value is preselected.
                foreach (int i in Enum.GetValues(typeof(BeltedorGdfs)))
                {
                    sb_hdhGdfs.Append("<option value='" + i.ToString() + "' " + (_khgdall.CallalorGdfs.Equals(i) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorGdfs), i) + "</option>");
                }
                sb_hdhGdfs.Append("</select>");
                StringBuilder sb_hdhGdjd = new StringBuilder();
                sb_hdhGdjd.Append("<select size=1 name='CallalorGdjd' id='hdhGdjd'>");
                foreach (int i in Enum.GetValues(typeof(BeltedorGdjd)))
                {
                    sb_hdhGdjd.Append("<option value='" + i.ToString() + "' " + (_khgdall.CallalorGdjd.Equals(i) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorGdjd), i) + "</option>");
                }
                sb_hdhGdjd.Append("</select>");
                TalraRa.HdhStruct.AdminRightTop("", "");
                builder.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                // The customer picker button appears only when neither ParaKhid nor a copy source
                // was given. The hidden CallalorKhid prefers ParaKhid over the record's customer
                // id, the reverse of the order used to load _khxxhdh above. The end-follow switch
                // is checked when CallalorGjzt is 1, and hdhGjzt holds the value actually posted.
                // The bind-contact link fills CallalorBdkhid from hdhKhid and reveals
                // hdhchoicekhlxr, so those ids must exist in the contact markup appended at the
                // end.
                builder.Append(@"
                            <tr>
                            <td class='xhx' width='90' ><span>客户名称:</span></td>
                            <td id='hdhKhmc'>" + WebUtility.HtmlEncode(_khxxhdh.CallalorKhmc) + @"</td>
                            <td width='200'>" + ((_khgdall.ParaKhid.Equals(0) && intScid.Equals(0)) ? " <input type='button' class='layui-btn' value='选择客户' onclick=\"HdhOpenOrClose('hdhchoicekh')\" />" : "") + "<input class='layui-input' type='hidden' name='CallalorKhid' id='hdhKhid' value='" + (_khgdall.ParaKhid > 0 ? _khgdall.ParaKhid : _khgdall.CallalorKhid).ToString() + @"' ></td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>客户联系人:</span></td>
                            <td >" + sb_khlxr.ToString() + @"</td>
                            <td width='200'>【<a onclick='$(""#hdhchoicekhlxr"").css(""display"",""block"");$(""#CallalorBdkhid"").val($(""#hdhKhid"").val())'>绑定新的联系人</a>】 </td>
                            </tr>
                            <tr >
                            <td class='xhx' width='90' ><span>跟单方式:</span></td>
                            <td colspan = '2' > " + sb_hdhGdfs.ToString() + @" </td>
                            </tr>
                            <tr >
                            <td class='xhx' width='90' ><span>跟单进度:</span></td>
                            <td colspan = '2' > " + sb_hdhGdjd.ToString() + @" </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>结束跟单:</span></td>
                            <td colspan = '2' >
                            <input type='checkbox'" + (_khgdall.CallalorGjzt.Equals(1) ? " checked " : " ") + @" name='strGjzt' lay-skin='switch' lay-filter='switchTest' lay-text='继续跟进|结束跟进'>
                            <input type='hidden' id='hdhGjzt' value='" + _khgdall.CallalorGjzt.ToString() + @"'>
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>下次联系:</span></td>
                            <td colspan = '2' ><input class='layui-input' type='datetime-local' name='CallalorXcgjsj' id='hdhXcgjsj'  value='" + _khgdall.CallalorXcgjsj + @"'></td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>备注:</span></td>
                            <td colspan = '2' ><textarea name='CallalorBjsm' id='hdhBjsm' placeholder='请输入内容' class='layui-textarea'>" + WebUtility.HtmlEncode(_khgdall.CallalorBjsm) + @"</textarea></td>
                            </tr>
                            <tr>
                            <td class='xhx' width='90' ><span>业务员:</span></td>
                            <td id = 'hdhYwgjrmc' >" + WebUtility.HtmlEncode(_glcyhdh.Admin_Xm) + @"</td>
                            <td width='200'><input type = 'button' class='layui-btn' value='选择业务员' onclick=""HdhOpenOrClose('hdhchoicegjr')"" /><input class='layui-input' type='hidden' name='CallalorYwgjr' id='hdhYwgjr' value='" + WebUtility.HtmlEncode(_khgdall.CallalorYwgjr) + @"' required></td>
                            </tr>
                            ");
                builder.Append("</table>\n");
                builder.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                // Hidden copy-source id. The script reads it through the hdhScid id, so the third
                // argument must stay in step with that selector.
                builder.Append(TalraRa.HdhStruct.BtnSubHide("CallalorScid", intScid.ToString(), "hdhScid"));
                builder.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='hdhfollowsave()' class='antjk'></td></tr>\n");
                // The record id the script posts. It is 0 for a copy, as set above.
                builder.Append("<input type='hidden' name='CallalorGdid' id='hdhGdid' value='" + _khgdall.CallalorGdid.ToString() + "' />");
                builder.Append("</table>\n");
                builder.Append("<div class='hdhmarginbottom50'></div>");
                TalraRa.HdhStruct.AdminRightFot("divelse", "38px");
                // The follow-user picker writes the chosen value into hdhYwgjr's value and the
                // name into hdhYwgjrmc's html, following the "id,property|id,property" target
                // list.
                builder.Append(PrideRen.Public.BeltedorOaOpenWin.BeltedorOaOpenWinChoiceFollowUser(Gh, "hdhYwgjr,value|hdhYwgjrmc,html", "选择要跟进的业务员"));
                builder.Append(PrideRen.Public.BeltedorOaOpenWin.BeltedorOaOpenWinChoiceCustomer(Gh, ""));
                // The save script checks, in order: the customer id is not '0', and the contact
                // and salesman values have at least three characters. It posts every field to the
                // HdhFollowSave web service under CallalorSsMl, with ParaKhid written in as a
                // number on the server. It reloads the parent only when status is 'true'. The
                // switch handler sets hdhGjzt to 1 when checked and to 3 when unchecked; left
                // untouched, hdhGjzt keeps the record's stored status.
                builder.Append(@"<script>
function hdhfollowsave(){
   var hdhKhid=$('#hdhKhid').val();
   if(hdhKhid=='0'){layer.alert('未选择客户',function(index){layer.close(index);});return false;}
   var hdhKhlxr=$('#hdhKhlxr').val();
   if(hdhKhlxr.length<3){layer.alert('未选择客户联系人',function(index){layer.close(index);});return false;}
   var hdhGdfs=$('#hdhGdfs').val();
   var hdhGdjd=$('#hdhGdjd').val();
   var hdhXcgjsj=$('#hdhXcgjsj').val();
   var hdhBjsm=$('#hdhBjsm').val();
   var hdhYwgjr=$('#hdhYwgjr').val();
   var hdhGdid=$('#hdhGdid').val();
   var hdhScid=$('#hdhScid').val();
   var hdhGjzt=$('#hdhGjzt').val();
   if(hdhYwgjr.length<3){layer.alert('未选择业务跟进人',function(index){layer.close(index);});return false;}
   $.ajax({
     type:'post',
     url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminfollow.asmx/HdhFollowSave',
     dataType:'json',
     contentType: 'application/x-www-form-urlencoded; charset=utf-8',
     data:{ParaKhid:" + _khgdall.ParaKhid.ToString() + @",CallalorKhid:hdhKhid,CallalorKhlxr:hdhKhlxr,CallalorGdfs:hdhGdfs,CallalorGdjd:hdhGdjd,CallalorXcgjsj:hdhXcgjsj,CallalorBjsm:hdhBjsm,CallalorYwgjr:hdhYwgjr,CallalorGdid:hdhGdid,CallalorScid:hdhScid,CallalorGjzt:hdhGjzt},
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

<script>
layui.use(['form', 'util', 'laydate'], function(){
  var form = layui.form;
  var layer = layui.layer;
  var util = layui.util;
  var laydate = layui.laydate;
  //指定开关事件
  form.on('switch(switchTest)', function(data){
    //layer.msg('开关checked：'+ (this.checked ? 'true' : 'false'), {
    //  offset: '6px'
    //});
    if(this.checked){
      $('#hdhGjzt').val(1);
    }else{
      $('#hdhGjzt').val(3);
    }
    //layer.tips('温馨提示：请注意开关状态的文字可以随意定义，而不仅仅是ON|OFF', data.othis)
  });
});
</script>


                            ");
                // Appends the contact-binding markup built from the loaded customer, which the
                // bind-contact link above opens.
                builder.Append(BeltedorCustomer.BeltedorCustomerBuildContact(Gh, _khxxhdh));
            }
            else
            {
                // List access. Without a customer id, any one of the listed follow-up rights is
                // needed. With a customer id, the customer is loaded first; the login whose Admin
                // equals that customer's CallalorGjr passes with no right check, and anyone else
                // needs one of the same rights, checked with the false flag.
                bool adminpower;
                adminpower = true;
                if (_khgdall.ParaKhid.Equals(0))
                {
                    if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khgdlr,khgdxg,khgdsc,khgdck,khgddc", true))
                    {
                        adminpower = false;
                    }
                }
                else
                {
                    _khxxhdh.setValue(Gh, _khgdall.ParaKhid);
                    if (!_khxxhdh.CallalorGjr.Equals(Gh.GhCallalorBeltedor.Glcy.Admin))
                    {
                        if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khgdlr,khgdxg,khgdsc,khgdck,khgddc", false))
                        {
                            adminpower = false;
                        }
                    }
                }
                if (adminpower)
                {
                    // The list page is a template file under CallalorSsMl. Its labels are replaced
                    // by HdhGetFileContentReplaceLabel, then the ParaKhid placeholder is filled
                    // from Herequest rather than from _khgdall.
                    Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + "hdhview/hdhoa/follow/HdhFollowMain.html";
                    string tmpHtml = HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh);
                    tmpHtml = tmpHtml.Replace("{[garlevex:ParaKhid]}", Herequest.ParaKhid.ToString());
                    AldaRaFun.AldaRaOver(tmpHtml);
                }
                else
                {
                    // A refused list request only gets this message, closed through the parent.
                    AldaRaVoid.AldaRaParentClosed("没有操作当前功能的权限！");
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// Builds the follow-up select used by the export and by HdhFollowMainGetSqlField. The
        /// WHERE clause starts with CallalorGdid&gt;0, so every later filter can be appended
        /// unconditionally as " and ...".
        /// </summary>
        public static string HdhFollowMainGetSql(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {

            bool adminok = true;
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(" where CallalorGdid>0 ");
            if (heKhRequest.ParaKhid > 0)
            {
                sbWhere.Append(" and CallalorKhid=" + heKhRequest.ParaKhid + "");
            }
            // Splitting on '|' gives index 0 empty, indexes 1 to 3 CallalorGjsj, and 4 to 6
            // CallalorXcgjsj. beltedorGllx picks both the column and the period: 1 and 4 mean the
            // same day, 2 and 5 the same week, 3 and 6 the same month. For example, 5 filters
            // CallalorXcgjsj by the current week. Any other value matches no case and adds no date
            // filter.
            string strgllxString = "|CallalorGjsj|CallalorGjsj|CallalorGjsj|CallalorXcgjsj|CallalorXcgjsj|CallalorXcgjsj";
            switch (heKhRequest.beltedorGllx)
            {
                case 1:
                case 4:
                    {
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                {
                                    // Compares the first ten characters (yyyy-mm-dd) of both local
                                    // datetimes, which gives a same-day match against the date
                                    // from HdhGetDateString.
                                    sbWhere.Append(" and substr(datetime(" + strgllxString.Split('|')[heKhRequest.beltedorGllx] + ",'localtime'),1,10)=substr(datetime(" + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + ",'localtime'),1,10) ");
                                    break;
                                }
                            case "2":
                            default:
                                {
                                    // CONVERT style 120 truncated to varchar(10) yields
                                    // yyyy-mm-dd, so equality means the same calendar day.
                                    sbWhere.Append(" and CONVERT(varchar(10)," + strgllxString.Split('|')[heKhRequest.beltedorGllx] + ",120)=CONVERT(varchar(10)," + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) ");
                                    break;
                                }
                        }
                        break;
                    }
                case 2:
                case 5:
                    {
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                {
                                    // SQLite's 'weekday 0' moves to the coming Sunday, or stays on
                                    // today if it is Sunday. For example, on a Wednesday the range
                                    // runs from six days before that Sunday (this Monday) to one
                                    // day after it (next Monday), at the current time of day.
                                    sbWhere.Append(" and " + strgllxString.Split('|')[heKhRequest.beltedorGllx] + "  between datetime('now','weekday 0','-6 days') and datetime('now','weekday 0','+1 days') ");
                                    break;
                                }
                            case "2":
                            default:
                                {
                                    // Matches the week name from datename(week) and also requires
                                    // the year to equal DateTime.Now.Year. That year comes from
                                    // the application server's clock, not from HdhGetDateString.
                                    sbWhere.Append(" and datename(week," + strgllxString.Split('|')[heKhRequest.beltedorGllx] + ")=datename(week," + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + ") and  YEAR(" + strgllxString.Split('|')[heKhRequest.beltedorGllx] + ")=" + DateTime.Now.Year + " ");
                                    break;
                                }
                        }
                        break;
                    }
                case 3:
                case 6:
                    {
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                {
                                    // The first seven characters (yyyy-mm) give a same-month
                                    // match.
                                    sbWhere.Append(" and substr(datetime(" + strgllxString.Split('|')[heKhRequest.beltedorGllx] + ",'localtime'),1,7)=substr(datetime(" + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + ",'localtime'),1,7) ");
                                    break;
                                }
                            case "2":
                            default:
                                {
                                    sbWhere.Append(" and CONVERT(varchar(7)," + strgllxString.Split('|')[heKhRequest.beltedorGllx] + ",120)=CONVERT(varchar(7)," + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) ");
                                    break;
                                }
                        }
                        break;
                    }
            }
            // 0 or less means no filter; positive ints are appended directly as numeric
            // comparisons.
            if (heKhRequest.beltedorGdjd > 0)
            {
                sbWhere.Append(" and CallalorGdjd=" + heKhRequest.beltedorGdjd + "");
            }
            if (heKhRequest.beltedorGdfs > 0)
            {
                sbWhere.Append(" and CallalorGdfs=" + heKhRequest.beltedorGdfs + "");
            }
            // When websafe.CheckData flags the search text, the whole text or date search below is
            // skipped. The other filters still apply.
            if (AldaRaSub.websafe.CheckData(heKhRequest.beltedorSsz))
            {
                adminok = false;
            }
            if (adminok)
            {
                if (heKhRequest.beltedorSsz.Trim().Length > 0)
                {
                    // Doubling single quotes keeps the value inside the quoted SQL literal.
                    string strSsz = heKhRequest.beltedorSsz.Replace("'", "''");
                    // beltedorSslx indexes this list. Values 0 to 3 do a like '%value%' match on a
                    // text column. Values 4 to 6 use CallalorGjsj and 7 to 9 use CallalorXcgjsj,
                    // as year (4 and 7), year-month (5 and 8) or date range (6 and 9). Values
                    // outside 0 to 9 add nothing.
                    string strSsLx = "CallalorKhmc|CallalorLxrsj|CallalorLxrxm|CallalorYwyxm|CallalorGjsj|CallalorGjsj|CallalorGjsj|CallalorXcgjsj|CallalorXcgjsj|CallalorXcgjsj";
                    switch (heKhRequest.beltedorSslx)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                            {
                                sbWhere.Append(" and " + strSsLx.Split('|')[heKhRequest.beltedorSslx] + " like '%" + strSsz + "%' ");

                                break;
                            }
                        case 4:
                        case 7:
                            {
                                switch (Gh.AldaRaDataType)
                                {
                                    case "3":
                                        {
                                            // SQLite compares the first four characters of the
                                            // stored text; the other branch compares year() with
                                            // the quoted text.
                                            sbWhere.Append(" and substr(" + strSsLx.Split('|')[heKhRequest.beltedorSslx] + ",1,4) = '" + strSsz + "'");
                                            break;
                                        }
                                    case "2":
                                    default:
                                        {
                                            sbWhere.Append(" and year(" + strSsLx.Split('|')[heKhRequest.beltedorSslx] + ") = '" + strSsz + "'");
                                            break;
                                        }
                                }
                                break;
                            }
                        case 5:
                        case 8:
                            {
                                switch (Gh.AldaRaDataType)
                                {
                                    case "3":
                                        {
                                            // A year-month search is compared as seven characters,
                                            // so the search text is expected in yyyy-mm form.
                                            sbWhere.Append(" and substr(" + strSsLx.Split('|')[heKhRequest.beltedorSslx] + ",1,7) = '" + strSsz + "'");
                                            break;
                                        }
                                    case "2":
                                    default:
                                        {
                                            sbWhere.Append(" and CONVERT(varchar(7)," + strSsLx.Split('|')[heKhRequest.beltedorSslx] + ",120) = '" + strSsz + "'");
                                            break;
                                        }
                                }
                                break;
                            }
                        case 6:
                        case 9:
                            {
                                // A range is written as "start - end", with spaces around the
                                // dash. A single value has no separator, so it becomes "value -
                                // value", a one-day range. If there are more than two parts, only
                                // the first two are used.
                                if (strSsz.Replace(" - ", "|").Split('|').Length < 2)
                                {
                                    strSsz = strSsz + " - " + strSsz;
                                }
                                switch (Gh.AldaRaDataType)
                                {
                                    case "3":
                                        {
                                            // Both ends are inclusive, and the comparison runs on
                                            // the first ten characters of the column as text.
                                            sbWhere.Append(" and substr(" + strSsLx.Split('|')[heKhRequest.beltedorSslx] + ",1,10)>='" + strSsz.Replace(" - ", "|").Split('|')[0] + "' and substr(" + strSsLx.Split('|')[heKhRequest.beltedorSslx] + ",1,10)<= '" + strSsz.Replace(" - ", "|").Split('|')[1] + "'");
                                            break;
                                        }
                                    case "2":
                                    default:
                                        {
                                            sbWhere.Append(" and (CONVERT(varchar(10)," + strSsLx.Split('|')[heKhRequest.beltedorSslx] + ",120)> = '" + strSsz.Replace(" - ", "|").Split('|')[0] + "' and CONVERT(varchar(10)," + strSsLx.Split('|')[heKhRequest.beltedorSslx] + ",120)<= '" + strSsz.Replace(" - ", "|").Split('|')[1] + "')");
                                            break;
                                        }
                                }
                                break;
                            }
                    }
                }
            }
            // Builds a CASE that maps each BeltedorGjzt value to its enum name. There is no ELSE,
            // so an undefined status yields NULL. The leading comma is there because the CASE is
            // spliced in as the next select column, just before its alias.
            StringBuilder sb_hdhGjzt = new StringBuilder("");
            sb_hdhGjzt.Append(",case ");
            foreach (int i in Enum.GetValues(typeof(BeltedorGjzt)))
            {
                sb_hdhGjzt.Append(" when CallalorGjzt=" + i.ToString() + " then '" + Enum.GetName(typeof(BeltedorGjzt), i) + "' ");
            }
            sb_hdhGjzt.Append("end");
            // Without the "sygdgl" right, only records whose CallalorYwgjr equals the current
            // admin are returned. This is added after all the search filters, so no search can
            // widen it.
            if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "sygdgl", false))
            {
                sbWhere.Append(" and CallalorYwgjr='" + Gh.GhCallalorBeltedor.Glcy.Admin + "'");
            }
            // Selects from the rows HdhEnCallalorKhgd.getSql produces for the WHERE clause. getSql
            // must therefore return every column named here, MyRole and MyAdmin included. For data
            // type "3" the three datetime columns are cast to text. The Chinese aliases are what
            // the export header list and HdhFollowMainGetSqlField refer to.
            string hdhSql = @"
                     select
                     id
                     ,CallalorGdid
                     ,CallalorKhid
                     ,CallalorKhmc 客户名称
                     ,CallalorLxrxm 联系人姓名
                     ,CallalorLxrsj 联系人手机
                     ,CallalorGdfs 
                     ,CallalorGdjd
                     ," + (Gh.AldaRaDataType.Equals("3") ? "cast(CallalorGjsj as text)" : "CallalorGjsj") + @" 录入时间
                     ," + (Gh.AldaRaDataType.Equals("3") ? "cast(CallalorXcgjsj as text)" : "CallalorXcgjsj") + @" 下次跟进时间
                     ," + (Gh.AldaRaDataType.Equals("3") ? "cast(CallalorTqtssj as text)" : "CallalorTqtssj") + @" 提前通知时间
                     ,CallalorBjsm 备注说明
                     ,CallalorYwgjr
                     ,CallalorGdfsm 跟单方式
                     ,CallalorGdjdm 跟单进度
                     ,CallalorGjzt
                     " + sb_hdhGjzt.ToString() + @" 跟进状态
                     ,CallalorYwyxm 业务员姓名
                     ,CallalorYwydh 业务员电话
                     ,MyRole --登录用户权限
                     ,MyAdmin --登录用户ID 
                     from
                     (" + HdhEnCallalorKhgd.getSql(Gh, sbWhere.ToString()) + @")hdhall
                     ";
            return hdhSql;
        }
        /// <summary>
        /// Wraps the follow-up select and renames its Chinese aliases to short ASCII ones such as
        /// khmc and gdfs, keeping the raw id and code columns. Every name listed here must exist as
        /// an alias in HdhFollowMainGetSql.
        /// </summary>
        public static string HdhFollowMainGetSqlField(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            string sb = HdhFollowMainGetSql(heKhRequest, Gh);
            StringBuilder sball = new StringBuilder();
            sball.Append(@"
            select
            id,CallalorGdid,CallalorKhid
             ,客户名称 khmc
             ,联系人姓名 lxrxm,联系人手机 lxrsj
             ,CallalorGdfs,跟单方式 gdfs
             ,CallalorGdjd,跟单进度 gdjd
             ,录入时间 lrsj,下次跟进时间 xcgjsj,提前通知时间 tqtzsj,备注说明 bjsm
             ,CallalorYwgjr,业务员姓名 ywyxm,业务员电话 ywydh
             ,MyRole --登录用户权限
             ,MyAdmin --登录用户ID 
             ,CallalorGjzt,跟进状态 gjzt
            from(
            " + sb + @"
            )Pages 
            ");
            return sball.ToString();
        }
        /// <summary>
        /// Writes page 1 back into the request when the page is zero or negative, so the caller
        /// sees the corrected page. The window runs from (page-1)*size+1 to page*size; for example,
        /// page 3 with size 20 covers 41 to 60. A size of 0 gives an end of 0, which is raised to
        /// 1, and a start of 1.
        /// </summary>
        public static string HdhFollowMainGetSqlPage(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh, out int intRecordCount)
        {
            if (heKhRequest.beltedorPage <= 0)
            {
                heKhRequest.beltedorPage = 1;
            }
            int intBegin;
            int intEnd;
            intBegin = (heKhRequest.beltedorPage - 1) * heKhRequest.beltedorSize + 1;
            intEnd = heKhRequest.beltedorPage * heKhRequest.beltedorSize;
            if (intEnd.Equals(0))
            {
                intEnd = 1;
            }
            string hdhSql = HdhFollowMainGetSqlField(heKhRequest, Gh);
            // Runs the count at once against the unpaged field query, so intRecordCount is the
            // total number of matching rows. The returned paged string is left for the caller to
            // run.
            intRecordCount = AldaRaData.CountCmd("select count(1) from(" + hdhSql + ")AllRecord");
            StringBuilder Sb = new StringBuilder();
            // The page window is applied to the id column, so which rows a page holds depends on
            // the id values that getSql returns.
            Sb.Append(@"
            select * from (
            " + hdhSql + @"
            )Pages where id between " + intBegin + " and " + intEnd + @"
            ");
            return Sb.ToString();
        }
    }
}
