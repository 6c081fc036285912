/*
 * Builds the admin pages of the sample module as HTML strings: warehouse storage locations, sample
 * records, sample tests with file attachments, and sample borrow/return records. It also builds
 * the SQL text that lists, filters, pages and exports those records. BeltedorSampleIndex is the
 * single entry point: it checks a permission list, switches on Hegr.CallalorType and, in the test
 * and borrow sections, on Hegr.CallalorThree, then appends markup and inline jQuery scripts that
 * post edits to web service endpoints. The entity fields on the class are shared by the branches
 * and are filled by requestValue and setValue before the markup reads them. The static query
 * builders come in threes per record kind: a filtered base query, a field query that renames its
 * columns, and a page query that counts rows and selects an id range.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Text;
using System.Data;
using System.Collections.Generic;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.PrivaNix.HdhSys;
using TalraRa.BeltedorModel;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using FennoNor;
using AldaRaSub;
using PrideRen.Public;
using BrimeRix.HdhShare;
namespace BrimeRix.BeltedorAdmin
{
    /// <summary>
    /// 样品资料模块
    /// </summary>
    public class BeltedorSample
    {
        /// <summary>
        /// Keys passed to HdhEnCallalorXtflsz.getCallalorFlz to fetch the two option lists. The
        /// returned text is later split on '|' so that each piece becomes one select option.
        /// </summary>
        private const string sampleCzfl = "donforypdadonforczfl";
        private const string sampleJqfx = "donforypdadonforjqfx";
        /// <summary>
        /// Holds template page text in the ypsj branch and in the default branches of the test and
        /// borrow sections. It is filled from a template file, has its placeholders replaced, and
        /// is handed to AldaRaFun.AldaRaOver instead of being appended to rst.
        /// </summary>
        string beltedorBack;
        /// <summary>
        /// These run as field initializers, so every new BeltedorSample instance fetches both lists
        /// again. An empty result gives the list-page filters no options, and in the add form it
        /// gives a select with no options.
        /// </summary>
        private string strCzfl = HdhEnCallalorXtflsz.getCallalorFlz(sampleCzfl);
        private string strJqfx = HdhEnCallalorXtflsz.getCallalorFlz(sampleJqfx);

        /// <summary>
        /// Entity instances shared by the branches: heYpdasj holds the sample record, heYpcc a
        /// storage-location row, heYpcs a test, heYpcsfj a test attachment and heYpjh a
        /// borrow/return record. Branches fill them with requestValue and, when an id is positive,
        /// reload them with setValue. The location list loop reuses heYpcc for every row.
        /// </summary>
        BeltedorEnCallalorYpdasj heYpdasj = new BeltedorEnCallalorYpdasj();
        BeltedorEnCallalorYpdacc heYpcc = new BeltedorEnCallalorYpdacc();
        BeltedorEnCallalorYpdacs heYpcs = new BeltedorEnCallalorYpdacs();
        BeltedorEnCallalorYpdacsfj heYpcsfj = new BeltedorEnCallalorYpdacsfj();
        BeltedorEnCallalorYpdajh heYpjh = new BeltedorEnCallalorYpdajh();

        /// <summary>
        /// The constructor does no work; the field initializers above have already fetched both
        /// option lists by the time it runs.
        /// </summary>
        public BeltedorSample() { }

        #region  样品资料
        /// <summary>
        /// 样品资料    
        /// </summary>
        /// <param name="Hegr">全局变量</param>
        /// <param name="Gh">参数实体</param>
        public string BeltedorSampleIndex(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Returns the HTML for the requested sub-page. When a branch answers through
            // AldaRaFun.AldaRaOver, FunTsxx or FunHistoryBack instead, the result is an empty
            // string. sqlList collects the update statements that the attachment upload runs
            // together, and rst collects all markup. Both are locals, so each call starts fresh,
            // while the entity fields on the instance keep whatever earlier calls on the same
            // instance loaded.
            List<string> sqlList = new List<string>();
            StringBuilder rst = new StringBuilder();
            // The outer check is given the module's permission codes for locations, sample data,
            // tests and borrowing. Each branch below then checks its own narrower list, so passing
            // here does not on its own allow any action. Failing it returns only the plain
            // no-permission text.
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ckhjck,ckhjwh,ypsjck,ypsjzj,ypsjxg,ypsjsc,ypsjdc,ypjhck,ypjhcz,zzjhcz,jhsjdc,csjgck,csjglr,csjgxg,csjgsc,csjgdc", true))
            {
                //接收参数
                BeltedorEnCrmRequest hecrmRequest = new BeltedorEnCrmRequest();
                // Both holders are filled before the switch because several branches read them.
                // hecrmRequest supplies the filter, search and ParaYpid values used by the exports
                // and the borrow form, and heYpdasj supplies CallalorYpid for the add and detail
                // pages.
                hecrmRequest.requestValue();
                heYpdasj.requestValue();
                // dhref is the current admin link. The location buttons and the menu buttons
                // append CallalorType or CallalorThree parameters to it for the iframe each one
                // opens.
                string dhref = Hegr.AdminHref;
                string sql;
                // Dispatches on CallalorType: ckcw for storage locations, ypsj for the sample list
                // template, add and detail for one sample, out for sample export, ypcs for tests,
                // ypjh for borrow/return records, and any other value for the module menu.
                switch (Hegr.CallalorType)
                {
                    case "ckcw":
                        #region  仓库储位
                        // CallalorThree=add renders the create/edit form for one storage location;
                        // any other value renders the whole location list with its add and delete
                        // links.
                        if (Hegr.CallalorThree == "add")
                        {
                            // A fresh entity is used here instead of the shared heYpcc, so the
                            // form starts from what requestValue supplies and not from a row left
                            // over from an earlier list loop.
                            BeltedorEnCallalorYpdacc heckcw = new BeltedorEnCallalorYpdacc();
                            heckcw.requestValue();
                            // A positive CallalorCcId means an existing location is being edited,
                            // so setValue reloads that row by the CallalorCcId column and the
                            // inputs show the stored values. With 0, nothing is reloaded and the
                            // inputs keep what requestValue supplied.
                            if (heckcw.CallalorCcId > 0) { heckcw.setValue(heckcw.CallalorCcId.ToString(), "CallalorCcId"); }
                            var sbCclx = new StringBuilder();
                            sbCclx.Append("<select size='1' name='CallalorCclx' id='CallalorCclx' class='dsrk'>");
                            // Adds one option per BeltedorCclx value, with the member name as its
                            // text and the integer as its value. An option is marked selected when
                            // it equals the location's CallalorCclx; if no member matches, no
                            // option carries selected.
                            foreach (int key in Enum.GetValues(typeof(BeltedorCclx)))
                            {
                                sbCclx.Append("<option value='" + key.ToString() + "' " + (key.Equals(heckcw.CallalorCclx) ? " selected " : "  ") + ">" + System.Enum.GetName(typeof(BeltedorCclx), key) + "</option>");
                            }
                            sbCclx.Append("</select>");
                            rst.Append("<table border='0' class='lb' cellpadding='0' cellspacing='0' st yle='float:left;width:200px;margin:5px;'>\n");
                            // Stored text goes into value='...' through HtmlAttributeEncode, so
                            // quotes or angle brackets in a stored name or address cannot close
                            // the attribute early and break the form.
                            rst.Append(@"
                            <tr>
                            <td width='20'></td><td class='xhx' width='90' ><span style='color:#f00;'>名称编号*:</span></td><td width='200'><input type='text' name='CallalorMcbh' id='CallalorMcbh' value='" + HttpUtility.HtmlAttributeEncode(heckcw.CallalorMcbh) + @"' required class='dsrk'></td>
                            <td width='20'></td><td class='xhx' width='90' ><span>仓储类型:</span></td><td>" + sbCclx.ToString() + @"</td>
                            </tr>
                            <tr>
                            <td width='20'></td><td class='xhx' width='90' ><span>所在地址*:</span></td><td width='200'><input type='text' name='CallalorSzdz' id='CallalorSzdz' value='" + HttpUtility.HtmlAttributeEncode(heckcw.CallalorSzdz) + @"'  class='dsrk'></td>
                            <td width='20'></td><td class='xhx' width='90' ><span>储位前缀*:</span></td><td><input type='text' name='CallalorWzqz' id='CallalorWzqz' value='" + HttpUtility.HtmlAttributeEncode(heckcw.CallalorWzqz) + @"'  class='dsrk'></td>
                            </tr>
                            <tr>
                            <td width='20'></td><td class='xhx' width='90' ><span>负责人姓名:</span></td><td><input type='text' name='CallalorFzrxm' id='CallalorFzrxm' value='" + HttpUtility.HtmlAttributeEncode(heckcw.CallalorFzrxm) + @"'  class='dsrk'></td>
                            <td width='20'></td><td class='xhx' width='90' ><span>负责人电话:</span></td><td width='200'><input type='text' name='CallalorFzrdh' id='CallalorFzrdh' value='" + HttpUtility.HtmlAttributeEncode(heckcw.CallalorFzrdh) + @"' class='dsrk'></td>
                            </tr>
                            <tr>

                            ");
                            // The save row here and the script that defines hdhsampleccsave
                            // further down are both gated on the same maintain code. A user
                            // without it sees the form values but has no button and no save
                            // function.
                            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ckhjwh", false)) { rst.Append(@"<tr class='submithdhcmstr'><td width='20'></td><td></td><td colspan='4'><input type='button' value='保存' class='antjk' onclick='hdhsampleccsave()'></td></tr>
"); }
                            // The save script reads these two hidden fields by id. CallalorCcId is
                            // 0 for a new location and the row id when editing. CallalorSjbm
                            // carries the parent code that the list's add-child link puts on the
                            // query string.
                            rst.Append(HdhStruct.BtnSubHide("CallalorCcId", heckcw.CallalorCcId.ToString(), "CallalorCcId"));
                            rst.Append(HdhStruct.BtnSubHide("CallalorSjbm", HttpUtility.HtmlAttributeEncode(heckcw.CallalorSjbm), "CallalorSjbm"));
                            rst.Append("</table>\n");
                            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ckhjwh", false))
                            {
                                // The only client-side check is that the name code has at least
                                // two characters. Everything else is posted as is to
                                // BeltedorSampleCcSave under the CallalorSsMl path prefix. A reply
                                // with status 'true' reloads the parent page straight away; any
                                // other reply shows result.result and puts focus back on the name
                                // input.
                                rst.Append(@"
                     <script>
                    //保存数据
                    function hdhsampleccsave(){
                       var CallalorMcbh=$('#CallalorMcbh').val();
                       if(CallalorMcbh.length<2){layer.alert('名称编号不能少于2个字符',function(index){layer.close(index);});return false;}
                       CallalorCclx=$('#CallalorCclx').val(); //仓储类型
                       CallalorSzdz = $('#CallalorSzdz').val();  //所在地址
                       CallalorWzqz = $('#CallalorWzqz').val(); //位置前缀
                       CallalorFzrxm = $('#CallalorFzrxm').val(); //负责人姓名
                       CallalorFzrdh = $('#CallalorFzrdh').val(); //负责人电话
                       CallalorSjbm = $('#CallalorSjbm').val(); //上级编码
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminsample.asmx/BeltedorSampleCcSave',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                         CallalorCcId:$('#CallalorCcId').val(),
                         CallalorMcbh:CallalorMcbh,
                         CallalorCclx:CallalorCclx,
                         CallalorSzdz:CallalorSzdz,
                         CallalorWzqz:CallalorWzqz,
                         CallalorFzrxm:CallalorFzrxm,
                         CallalorFzrdh:CallalorFzrdh,
                         CallalorSjbm:CallalorSjbm,
                         },
                         success:function(result){
                           if(result.status=='true'){
                            //layer.alert(result.result,function(index){
                            // layer.close(index);
                             parent.location.reload();
                            //});
                           }else{
                            layer.alert(result.result,function(index){
                             layer.close(index);
                             $('#CallalorMcbh').focus();
                            });
                           }
                         }
                         })
                    }
                    </script>
                                    ");
                            }
                        }
                        else
                        {
                            // The list needs either the view or the maintain code, while the add
                            // button inside it needs the maintain code on its own.
                            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ckhjck,ckhjwh", true))
                            {
                                rst.Append(HdhStruct.AdminRightTop("", ""));
                                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ckhjwh", true))
                                {
                                    // Opens this same handler in an iframe with CallalorThree=add
                                    // and no CallalorCcId, which renders the empty new-location
                                    // form above.
                                    rst.Append("<button class='layui-btn listbtn' onclick='aldaRaOpenIframes(\"新增仓库储位\",\"98%;\",\"" + dhref + "&CallalorThree=add\",\"modelLable\",\"sampleckcw\",\"hdhztl\",\"hdhtckall\")'><i class='fa fa-align-justify'></i>新增</button>");
                                }
                                rst.Append(@"
                            <table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>
                            <tr class='bjsls'>
                            <td width='10'></td>
                            <td><b class='white'>名称</b></td>
                            <td width=80><b class='white'>属性</b></td>
                            <td width=100><b class='white'>储位前缀</b></td>
                            <td width=100><b class='white'>所在地址</b></td>
                            <td width=80><b class='white'>负责人</b></td>
                            <td width=80><b class='white'>联系电话</b></td>
                            <td width=150><b class='white'>操作</b></td>
                            <td width='10'></td>
                            </tr>
                            ");
                                // Rows are read in ascending CallalorXtbm order. The indentation
                                // below is worked out from each row's code length alone, so the
                                // nested look depends on this ordering placing each child code
                                // after the code it extends.
                                sql = "select * from " + AllVar.SjkQz() + "CallalorYpdacc order by CallalorXtbm asc";
                                using (DataTable rstCw = AldaRaData.GetDataTable(sql))
                                {
                                    foreach (DataRow dr in rstCw.Rows)
                                    {
                                        // getDataRow overwrites the shared heYpcc with this row
                                        // before any cell is built, so each table row shows only
                                        // its own values.
                                        heYpcc.getDataRow(dr);
                                        // Indentation depth is one step per three characters of
                                        // CallalorXtbm. A 3-character code gets no prefix, a
                                        // 6-character code gets 4 &nbsp; and then '|-', and a
                                        // 9-character code gets 6 &nbsp; and then '|-'. Because
                                        // the test is rcwtz > 1, no code shorter than 6 characters
                                        // is ever indented.
                                        int rcwtz = heYpcc.CallalorXtbm.Length / 3;
                                        string tzbz = "";
                                        if (rcwtz > 1)
                                        {
                                            // The string constructor can only repeat a single
                                            // character, so rcwtz*2 pipe characters are built
                                            // first and each one is then replaced by the &nbsp;
                                            // entity.
                                            tzbz = new string('|', (rcwtz * 2)).Replace("|", "&nbsp;") + "|-";
                                        }
                                        // Cell text goes through HtmlEncode because these values
                                        // become element content. The add-child link passes this
                                        // row's CallalorXtbm as CallalorSjbm, so the form opens
                                        // with that parent code. The delete link passes the row's
                                        // CallalorCcId to delCcData.
                                        rst.Append(@"
                                    <tr><td></td>
                                    <td>" + tzbz + HttpUtility.HtmlEncode(heYpcc.CallalorMcbh) + @"</td>
                                    <td>" + System.Enum.GetName(typeof(BeltedorCclx), heYpcc.CallalorCclx) + @"</td>
                                    <td>" + HttpUtility.HtmlEncode(heYpcc.CallalorWzqz) + @"</td>
                                    <td>" + HttpUtility.HtmlEncode(heYpcc.CallalorSzdz) + @"</td>
                                    <td>" + HttpUtility.HtmlEncode(heYpcc.CallalorFzrxm) + @"</td>
                                    <td>" + HttpUtility.HtmlEncode(heYpcc.CallalorFzrdh) + @"</td>
                                    <td>
                                    <a onclick='aldaRaOpenIframes(""新增仓库储位"",""98%;"",""" + dhref + @"&CallalorThree=add&CallalorSjbm=" + heYpcc.CallalorXtbm + @""",""modelLable"",""sampleckcw"",""hdhztl"",""hdhtckall"")' class='xan'>新增子项</a>
                                    <a onclick='delCcData(" + heYpcc.CallalorCcId + @")' class='xan'>删除</a>
                                    </td>
                                    <td></td ></tr>
                                    ");
                                    }
                                }
                                rst.Append("</table>");
                                rst.Append(HdhStruct.AdminRightFot("divelse", "38px"));

                                // delCcData asks the browser for confirmation, posts the id to
                                // BeltedorSampleCcDele and always shows result.result. It reloads
                                // the parent page only when the reply has status 'true' and that
                                // alert has been closed.
                                rst.Append(@"
                            <script>
                            function delCcData(id){
                              if(confirm('确定删除当前记录？')){
                              $.ajax({
                              type:'post',
                              url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminsample.asmx/BeltedorSampleCcDele',
                              dataType:'json',
                              contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                              data:{CallalorCcId:id},
                              success:function(result){
                                
                                 if(result.status=='true'){
                                  layer.alert(result.result,function(index){
                                   layer.close(index);
                                   parent.location.reload();
                                  });
                                 }else{
                                  layer.alert(result.result,function(index){
                                   layer.close(index);
                                  });
                                 }
                               }
                              });
                              }
                            }
                            </script>
                            ");

                            }
                            else
                            {
                                // Shown in place of the list when neither storage code passes;
                                // this text is then the whole page returned for the branch.
                                rst.Append("没有操作权限！");
                            }

                        }
                        #endregion
                        break;
                    case "ypsj":

                        #region  样品数据
                        // The sample list page is a static template. Its path is built from the
                        // CallalorSsMl prefix, HdhGetFileContentReplaceLabel replaces its label
                        // placeholders, and this branch then fills the two option placeholders
                        // itself.
                        Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + "hdhview/hdhoa/sample/BeltedorSampleMain.html";
                        beltedorBack = HdhShare.HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh);
                        var sbOption = new StringBuilder();
                        if (strCzfl.Trim().Length > 0)
                        {
                            // strCzfl is split on '|', so text like A|B|C produces three options
                            // whose value and text are the same piece. Whitespace-only or empty
                            // text skips the loop, and the placeholder is then replaced with an
                            // empty string.
                            string[] chazfl = strCzfl.Split('|');
                            for (int i = 0; i < chazfl.Length; i++)
                            {
                                sbOption.Append("<option value='" + chazfl[i] + "' >" + chazfl[i] + "</option>");

                            }
                        }
                        // The placeholder must match the template exactly. If the template lacks
                        // it, Replace changes nothing and the options are dropped without any
                        // error.
                        beltedorBack = beltedorBack.Replace("{[garlevex:YpdaczflOption]}", sbOption.ToString());
                        // The builder is cleared so that the intake-direction options below do not
                        // follow the material options already written.
                        sbOption.Clear();

                        // Uses the same split rule as above for strJqfx, filling the second filter
                        // select of the list template.
                        if (strJqfx.Trim().Length > 0)
                        {
                            string[] chazjqfx = strJqfx.Split('|');
                            for (int i = 0; i < chazjqfx.Length; i++)
                            {
                                sbOption.Append("<option value='" + chazjqfx[i] + "' >" + chazjqfx[i] + "</option>");


                            }
                        }
                        beltedorBack = beltedorBack.Replace("{[garlevex:YpdajqfxOption]}", sbOption.ToString());
                        sbOption.Clear();
                        // The finished page goes out through AldaRaOver and nothing is appended to
                        // rst, so the method itself returns an empty string for this type.
                        AldaRaFun.AldaRaOver(beltedorBack);
                        #endregion
                        break;
                    case "add":

                                #region  新增样品数据
                                // Permission depends on the sample id in the request: 0 means a
                                // new sample and needs the add code, and a positive id means an
                                // edit and needs the modify code. A negative id matches neither
                                // condition and goes on to the form.
                                if ((heYpdasj.CallalorYpid.Equals(0) && !BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj", false)) || (heYpdasj.CallalorYpid > 0 && !BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjxg", false)))
                                {
                                    AldaRaFun.AldaRaOver("您没有新增的权限！");
                                }
                                else
                                {
                                    // setValue is called with the request's id even when it is 0,
                                    // and every field written below reads from heYpdasj after this
                                    // call.
                                    heYpdasj.setValue(Gh, heYpdasj.CallalorYpid);
                                    // Normalises the entry date for the type='date' input, which
                                    // needs yyyy-MM-dd. A value longer than 8 characters is parsed
                                    // and reformatted. A value of 8 characters or fewer, including
                                    // an empty one, becomes today's date. A longer value that is
                                    // not a date makes Convert.ToDateTime throw.
                                    if (heYpdasj.CallalorRkrq.Trim().Length > 8)
                                    {
                                        heYpdasj.CallalorRkrq = System.Convert.ToDateTime(heYpdasj.CallalorRkrq).ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        heYpdasj.CallalorRkrq = System.DateTime.Now.ToString("yyyy-MM-dd");
                                    }
                                    //原样材质分类
                                    var sbCcw = new StringBuilder();
                                    // Builds the material-category select from strCzfl, one option
                                    // per '|' piece with the piece as both value and text. Here
                                    // the check is on untrimmed length, so whitespace-only text
                                    // still yields one option.
                                    sbCcw.Append("<select size='1' name='CallalorYyczfl' id='CallalorYyczfl'>");
                                    if (strCzfl.Length > 0)
                                    {
                                        string[] xmfl = strCzfl.Split('|');
                                        foreach (string cczt in xmfl)
                                        {
                                            sbCcw.Append("<option value='" + cczt + "' " + (heYpdasj.CallalorYyczfl.Equals(1) ? " selected " : "") + ">" + cczt + "</option>");
                                        }

                                    }
                                    sbCcw.Append("</select>");

                                    //原样进气方向
                                    var sbCcjqfx = new StringBuilder();
                                    sbCcjqfx.Append("<select size='1' name='CallalorYyjqfx' id='CallalorYyjqfx'>");
                                    if (strJqfx.Length > 0)
                                    {
                                        string[] czkcc = strJqfx.Split('|');
                                        foreach (string czkc in czkcc)
                                        {
                                            sbCcjqfx.Append("<option value='" + czkc + "' " + (heYpdasj.CallalorYyjqfx.Equals(1) ? " selected " : "") + ">" + czkc + "</option>");
                                        }
                                    }
                                    sbCcjqfx.Append("</select>");

                                    //所在储位
                                    var sbSzcw = new StringBuilder();
                                    // Builds the location select for the sample. Every location
                                    // becomes an option whose value is its CallalorXtbm. Codes
                                    // longer than 3 characters get '&nbsp;&nbsp;|-' and then one
                                    // dash per three characters, so a 6-character code shows
                                    // '|---' before its name and a 9-character code shows '|----'.
                                    sql = "select * from " + AllVar.SjkQz() + "CallalorYpdacc  order by CallalorXtbm asc";
                                    using (DataTable rstCcw = AldaRaData.GetDataTable(sql))
                                    {
                                        // The select is opened inside the using block and closed
                                        // at the end of it, so it is emitted, possibly with no
                                        // options, whenever the query returns a table.
                                        sbSzcw.Append("<select name='CallalorXtbm' id='CallalorXtbm' size=1>");
                                        foreach (DataRow drccw in rstCcw.Rows)
                                        {
                                            BeltedorEnCallalorYpdacc hecw = new BeltedorEnCallalorYpdacc();
                                            hecw.getDataRow(drccw);
                                            // A new entity is created for every row, so no value
                                            // carries over from one option to the next. The 'a'
                                            // characters are only placeholders that are turned
                                            // into dashes, one per three code characters.
                                            sbSzcw.Append("<option value='" + hecw.CallalorXtbm + "'>" + (hecw.CallalorXtbm.Trim().Length > 3 ? "&nbsp;&nbsp;|-" + new string('a', hecw.CallalorXtbm.Length / 3).Replace("a", "-") : "") + HttpUtility.HtmlEncode(hecw.CallalorMcbh) + "</option>");
                                        }
                                        sbSzcw.Append("</select>");
                                    }

                                    //是否在储位
                                    var sbZcw = new StringBuilder();
                                    // Builds the in-storage select from the BeltedorSfzcw enum:
                                    // each member name becomes the text, its integer becomes the
                                    // value, and the member equal to the sample's CallalorSfzcw is
                                    // preselected.
                                    sbZcw.Append("<select size='1' name='CallalorSfzcw' id='CallalorSfzcw'>");
                                    foreach (int key in Enum.GetValues(typeof(BeltedorSfzcw)))
                                    {
                                        sbZcw.Append("<option value='" + key.ToString() + "' " + (heYpdasj.CallalorSfzcw.Equals(key) ? " selected " : "") + ">" + System.Enum.GetName(typeof(BeltedorSfzcw), key) + "</option>");
                                    }
                                    sbZcw.Append("</select>");

                                    // Every row below follows one pattern. Users holding the add
                                    // or modify code get an editable input. Other users get a
                                    // hidden input with the same name and id, followed by the
                                    // plain value. Keeping the ids the same lets hdhfollowsave
                                    // read every field with the same selectors in both cases.
                                    rst.Append(HdhStruct.AdminRightTop("", ""));
                                    // For the main image, a stored path longer than 5 characters
                                    // is shown as an 80x80 thumbnail under the CallalorSsMl
                                    // prefix. Editors get a hidden file input that the
                                    // select-picture button opens; its change handler calls
                                    // AldaRaGetBase64 with the thumbnail container and the hidden
                                    // CallalorYpzt id. The delete-picture button appears only when
                                    // an image path exists.
                                    rst.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                                    //新增产品档案=begin
                                    rst.Append(@"
                            <tr >
                            <td class='xhx' width='90' ><span>所属储位:</span></td>
                            <td colspan = '2' >
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? sbSzcw.ToString() : "<input type='hidden' name='CallalorXtbm' id='CallalorXtbm'  value='" + heYpdasj.CallalorXtbm + "'>" + heYpdasj.CallalorYycw) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>样品主图:</span></td>
                            <td>
                            <div id='AldaRaTpId' style='float:left;width:auto;height:auto;margin-left:10px;'>" + (heYpdasj.CallalorYpzt.Trim().Length > 5 ? "<img width='80' height='80' class='tp' src='" + Gh.GhCallalorBeltedor.CallalorSsMl + heYpdasj.CallalorYpzt + "'>" : "") + @"</div>
                            </td><td width='100'>
                            " + ((!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                            < input type = 'hidden' value = '' name = 'CallalorYpzt' id = 'CallalorYpzt' >
                            " : @"
                            <input type=""file"" name=""AldaRaGetFileId"" id=""AldaRaGetFileId"" onchange=""AldaRaGetBase64('AldaRaGetFileId','AldaRaTpId', '80', '80', 'CallalorYpzt');"" style=""display:none"">
                            <input type='hidden' value='' name='CallalorYpzt' id='CallalorYpzt'>
                            <input type=""button"" value=""选择图片"" class=""aldaraPhotosadd"" onclick=""document.getElementById('AldaRaGetFileId').click()""  style='float:left;width:100px;height:auto;margin:0px 0 0 -10px;'>
                            " + (heYpdasj.CallalorYpzt.Trim().Length <= 5 ? "" : "<input type=\"button\" value=\"删除图片\" class=\"aldaraPhotosadd\" onclick=\"if(confirm('确定删除图片么？')){delBeltedorPic('" + heYpdasj.CallalorYpid + "');}\"  style='float:left;width:100px;height:auto;margin:0px 0 0 -10px;'>") + @"
                            ") + @"
                            </td >
                            </tr >

                            <tr >
                            <td class='xhx' width='90' ><span>样品名称:</span></td>
                            <td colspan = '2' >
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? "<input class='layui-input' type='text' name='CallalorYpmc' id='CallalorYpmc'  value='" + heYpdasj.CallalorYpmc + "'>" : "<input type = 'hidden' name='CallalorYpmc' id='CallalorYpmc'  value='" + heYpdasj.CallalorYpmc + "'>" + heYpdasj.CallalorYpmc) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>唯一编号:</span></td>
                            <td colspan = '2' >
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? "<input class='layui-input' type='text' name='CallalorWybh' id='CallalorWybh'  value='" + heYpdasj.CallalorWybh + "'>" : "<input type = 'hidden' name='CallalorWybh' id='CallalorWybh'  value='" + heYpdasj.CallalorWybh + "'>" + heYpdasj.CallalorWybh) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>样品类型:</span></td>
                            <td colspan = '2' >
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? "<input class='layui-input' type='text' name='CallalorYplx' id='CallalorYplx'  value='" + heYpdasj.CallalorYplx + "'>" : "<input type = 'hidden' name='CallalorYplx' id='CallalorYplx'  value='" + heYpdasj.CallalorYplx + "'>" + heYpdasj.CallalorYplx) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>品番型号:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorPfxh' id='CallalorPfxh'  value='" + heYpdasj.CallalorPfxh + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorPfxh' id='CallalorPfxh'  value='" + heYpdasj.CallalorPfxh + "'>" + heYpdasj.CallalorPfxh) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>原样应用品牌:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYypp' id='CallalorYypp'  value='" + heYpdasj.CallalorYypp + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYypp' id='CallalorYypp'  value='" + heYpdasj.CallalorYypp + "'>" + heYpdasj.CallalorYypp) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>原样应用设备:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYysb' id='CallalorYysb'  value='" + heYpdasj.CallalorYysb + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYysb' id='CallalorYysb'  value='" + heYpdasj.CallalorYysb + "'>" + heYpdasj.CallalorYysb) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>OE编号:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorOebh' id='CallalorOebh'  value='" + heYpdasj.CallalorOebh + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorOebh' id='CallalorOebh'  value='" + heYpdasj.CallalorOebh + "'>" + heYpdasj.CallalorOebh) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>产品开发尺寸:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorCpkfcc' id='CallalorCpkfcc'  value='" + heYpdasj.CallalorCpkfcc + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorCpkfcc' id='CallalorCpkfcc'  value='" + heYpdasj.CallalorCpkfcc + "'>" + heYpdasj.CallalorCpkfcc) + @"
                            </td>
                            </tr>


                            <tr > 
                            <td class='xhx' width='90' ><span>样品实际尺寸:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYpsjcc' id='CallalorYpsjcc'  value='" + heYpdasj.CallalorYpsjcc + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYpsjcc' id='CallalorYpsjcc'  value='" + heYpdasj.CallalorYpsjcc + "'>" + heYpdasj.CallalorYpsjcc) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>工艺分类:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorGyfl' id='CallalorGyfl'  value='" + heYpdasj.CallalorGyfl + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorGyfl' id='CallalorGyfl'  value='" + heYpdasj.CallalorGyfl + "'>" + heYpdasj.CallalorGyfl) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样工艺特性:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYygytx' id='CallalorYygytx'  value='" + heYpdasj.CallalorYygytx + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYygytx' id='CallalorYygytx'  value='" + heYpdasj.CallalorYygytx + "'>" + heYpdasj.CallalorYygytx) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样横板材质:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYyhbcz' id='CallalorYyhbcz'  value='" + heYpdasj.CallalorYyhbcz + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYyhbcz' id='CallalorYyhbcz'  value='" + heYpdasj.CallalorYyhbcz + "'>" + heYpdasj.CallalorYyhbcz) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样竖板材质:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYysbcz' id='CallalorYysbcz'  value='" + heYpdasj.CallalorYysbcz + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYysbcz' id='CallalorYysbcz'  value='" + heYpdasj.CallalorYysbcz + "'>" + heYpdasj.CallalorYysbcz) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样胶水使用:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYyjssy' id='CallalorYyjssy'  value='" + heYpdasj.CallalorYyjssy + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYyjssy' id='CallalorYyjssy'  value='" + heYpdasj.CallalorYyjssy + "'>" + heYpdasj.CallalorYyjssy) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>市场区域:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorScqy' id='CallalorScqy'  value='" + heYpdasj.CallalorScqy + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorScqy' id='CallalorScqy'  value='" + heYpdasj.CallalorScqy + "'>" + heYpdasj.CallalorScqy) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样原产地:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYyycd' id='CallalorYyycd'  value='" + heYpdasj.CallalorYyycd + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYyycd' id='CallalorYyycd'  value='" + heYpdasj.CallalorYyycd + "'>" + heYpdasj.CallalorYyycd) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样山数:</span></td>
                            <td colspan = '2' >
                              " + ((!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input type = 'hidden' name='CallalorYyss' id='CallalorYyss'  value='" + heYpdasj.CallalorYyss.ToString() + "'>" + heYpdasj.CallalorYyss.ToString() : @"
                              <input class='layui-input' type='text' name='CallalorYyss' id='CallalorYyss'  value='" + heYpdasj.CallalorYyss.ToString() + @"'>
                              ") + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样材质详情:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYyczxq' id='CallalorYyczxq'  value='" + heYpdasj.CallalorYyczxq + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYyczxq' id='CallalorYyczxq'  value='" + heYpdasj.CallalorYyczxq + "'>" + heYpdasj.CallalorYyczxq) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样材质分类:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? sbCcw.ToString() : @"
                              <input type = 'hidden' name='CallalorYyczfl' id='CallalorYyczfl'  value='" + heYpdasj.CallalorYyczfl + "'>" + heYpdasj.CallalorYyczfl) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样进气方向:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? sbCcjqfx.ToString() : @"
                              <input type = 'hidden' name='CallalorYyjqfx' id='CallalorYyjqfx'  value='" + heYpdasj.CallalorYyjqfx + "'>" + heYpdasj.CallalorYyjqfx) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样来源:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYyly' id='CallalorYyly'  value='" + heYpdasj.CallalorYyly + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYyly' id='CallalorYyly'  value='" + heYpdasj.CallalorYyly + "'>" + heYpdasj.CallalorYyly) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>入库日期:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='date' name='CallalorRkrq' id='CallalorRkrq'  value='" + heYpdasj.CallalorRkrq + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorRkrq' id='CallalorRkrq'  value='" + heYpdasj.CallalorRkrq + "'>" + heYpdasj.CallalorRkrq) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>是否在储位:</span></td>
                            <td colspan = '2' >
                              " + ((!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input type = 'hidden' name='CallalorSfzcw' id='CallalorSfzcw'  value='" + heYpdasj.CallalorSfzcw.ToString() + "'>" + heYpdasj.CallalorSfzcw.ToString() : sbZcw.ToString()) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>命名依据:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorMmyj' id='CallalorMmyj'  value='" + heYpdasj.CallalorMmyj + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorMmyj' id='CallalorMmyj'  value='" + heYpdasj.CallalorMmyj + "'>" + heYpdasj.CallalorMmyj) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>提供者:</span></td>
                            <td colspan = '2' >
                              " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"
                              <input class='layui-input' type='text' name='CallalorYytgz' id='CallalorYytgz'  value='" + heYpdasj.CallalorYytgz + @"'>
                              " : @"
                              <input type = 'hidden' name='CallalorYytgz' id='CallalorYytgz'  value='" + heYpdasj.CallalorYytgz + "'>" + heYpdasj.CallalorYytgz) + @"
                            </td>
                            </tr>


                             <tr>
                            <td class='xhx' width='90' ><span>备注描述:</span></td>
                            <td colspan = '2' >
                            " + ((BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg", false)) ? @"<textarea name = 'CallalorBjms' id='CallalorBjms' placeholder='请输入内容' class='layui-textarea'>" + heYpdasj.CallalorBjms + @"</textarea>" : @"<input type = 'hidden' name='CallalorBjms' id='CallalorBjms'  value='" + heYpdasj.CallalorBjms + "'>" + heYpdasj.CallalorBjms) + @"
                            </td>
                            </tr>
                           ");
                                    // Closes the field table. The submit controls go in a second
                                    // table so they sit apart from the field rows above.
                                    rst.Append("</table>\n");
                                    rst.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                                    // This submit row is emitted for every user who reached the
                                    // form, whether or not they hold the add or modify code that
                                    // decides whether fields are editable.
                                    rst.Append(@"<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='hdhfollowsave()' class='antjk'></td></tr>
");
                                    // hdhfollowsave reads this hidden id to tell
                                    // BeltedorSampleSave which sample the post belongs to.
                                    rst.Append(@"<input type='hidden' name='CallalorYpid' id='CallalorYpid' value='" + heYpdasj.CallalorYpid + @"' />");
                                    rst.Append("</table>\n");
                                    // hdhfollowsave collects every field by id, refuses to post
                                    // when the unique number is empty, and sends the rest to
                                    // BeltedorSampleSave. Whatever the reply, result.result is
                                    // shown, and closing that alert reloads the parent page only
                                    // when status is 'true'. delBeltedorPic posts the sample id to
                                    // the HdhGoodsDelPic endpoint of admingoods.asmx and handles
                                    // the reply the same way.
                                    rst.Append(@"
                     <script>
                     //保存产品档案数据
                     function hdhfollowsave(){
                       var CallalorYpid=$('#CallalorYpid').val(); //产品ID
                       var CallalorXtbm=$('#CallalorXtbm').val(); //系统编码
                       var CallalorYpzt=$('#CallalorYpzt').val(); //样品主图
                       var CallalorYpmc=$('#CallalorYpmc').val(); //样品名称
                       //if(CallalorYpmc.length<1){layer.alert('未录入样品名称',function(index){layer.close(index);});return false;}
                       var CallalorWybh=$('#CallalorWybh').val(); //唯一编号
                       if(CallalorWybh.length<1){layer.alert('未录入样品唯一编号',function(index){layer.close(index);});return false;}
                       var CallalorYplx=$('#CallalorYplx').val(); //样品类型
                       var CallalorPfxh=$('#CallalorPfxh').val(); //品番型号
                       var CallalorYypp=$('#CallalorYypp').val(); //原样应用品牌
                       var CallalorYysb=$('#CallalorYysb').val(); //原样应用设备
                       var CallalorOebh=$('#CallalorOebh').val(); //OE编号
                       var CallalorCpkfcc=$('#CallalorCpkfcc').val(); //产品开发尺寸

                       var CallalorYpsjcc=$('#CallalorYpsjcc').val(); //样品实际尺寸
                       var CallalorGyfl=$('#CallalorGyfl').val(); //工艺分类
                       var CallalorYygytx=$('#CallalorYygytx').val(); //原样工艺特性
                       var CallalorYyhbcz=$('#CallalorYyhbcz').val(); //原样横板材质
                       var CallalorYysbcz=$('#CallalorYysbcz').val(); //原样竖板材质
                       var CallalorYyjssy=$('#CallalorYyjssy').val(); //原样胶水使用
                       var CallalorScqy=$('#CallalorScqy').val(); //市场区域
                       var CallalorYyycd=$('#CallalorYyycd').val(); //原样原产地
                       var CallalorYyss=$('#CallalorYyss').val(); //原样山数
                       var CallalorYyczxq=$('#CallalorYyczxq').val(); //原样材质详情
                       var CallalorYyczfl=$('#CallalorYyczfl').val(); //原样材质分类
                       if(CallalorYyczfl=='undefined'){CallalorYyczfl='';}
                       var CallalorYyjqfx=$('#CallalorYyjqfx').val(); //原样进气方向
                       if(CallalorYyjqfx=='undefined'){CallalorYyjqfx='';}
                       var CallalorYyly=$('#CallalorYyly').val(); //原样来源
                       var CallalorRkrq=$('#CallalorRkrq').val(); //入库日期
                       var CallalorSfzcw=$('#CallalorSfzcw').val(); //是否在储位
                       var CallalorMmyj=$('#CallalorMmyj').val(); //命名依据
                       var CallalorYytgz=$('#CallalorYytgz').val(); //提供者
                       if(CallalorYytgz=='undefined'){CallalorYytgz='';}
                       var CallalorBjms=$('#CallalorBjms').val(); //备注描述
                       if(CallalorBjms=='undefined'){CallalorBjms='';}
                       //if(CallalorOebh<=0){layer.alert('未录入OE编号',function(index){layer.close(index);});return false;}
                       $.ajax({
                         type:'POST',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminsample.asmx/BeltedorSampleSave',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                           CallalorYpid:CallalorYpid,
                           CallalorXtbm:CallalorXtbm,
                           CallalorYpzt:CallalorYpzt,
                           CallalorYpmc:CallalorYpmc,
                           CallalorWybh:CallalorWybh,
                           CallalorYplx:CallalorYplx,
                           CallalorPfxh:CallalorPfxh,
                           CallalorYypp:CallalorYypp,
                           CallalorYysb:CallalorYysb,
                           CallalorOebh:CallalorOebh,
                           CallalorCpkfcc:CallalorCpkfcc,
                           CallalorYpsjcc:CallalorYpsjcc,
                           CallalorGyfl:CallalorGyfl,
                           CallalorYygytx:CallalorYygytx,
                           CallalorYyhbcz:CallalorYyhbcz,
                           CallalorYysbcz:CallalorYysbcz,
                           CallalorYyjssy:CallalorYyjssy,
                           CallalorScqy:CallalorScqy,
                           CallalorYyycd:CallalorYyycd,
                           CallalorYyss:CallalorYyss,
                           CallalorYyczxq:CallalorYyczxq,
                           CallalorYyczfl:CallalorYyczfl,
                           CallalorYyjqfx:CallalorYyjqfx,
                           CallalorYyly:CallalorYyly,
                           CallalorRkrq:CallalorRkrq,
                           CallalorSfzcw:CallalorSfzcw,
                           CallalorMmyj:CallalorMmyj,
                           CallalorYytgz:CallalorYytgz,
                           CallalorBjms:CallalorBjms,
                         },
                         success:function(result){
                          layer.alert(result.result,function(index){
                           if(result.status=='true'){
                            parent.location.reload();
                           }
                          layer.close(index);
                          });
                         }
                      });
                    }
                    //删除产品档案图片
                    function delBeltedorPic(Ypid){
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/admingoods.asmx/HdhGoodsDelPic',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                           CallalorYpid:Ypid,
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
                                    // A bottom spacer, so the last rows are not hidden behind the
                                    // footer that AdminRightFot adds next.
                                    rst.Append("<div class='hdhmarginbottom50'></div>");
                                    rst.Append(HdhStruct.AdminRightFot("no", "38px"));
                                }
                                #endregion
                                break;
                    case "out":
                                #region  样品数据导出
                                // Export needs the export code. CallalorThree=ok produces the file
                                // directly; any other value shows the export page built by
                                // HdhDataOutWebFace from the column list and the current filters.
                                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjdc", false))
                                {
                                    if (Hegr.CallalorThree == "ok")
                                    {
                                        // The export wraps the same unpaged filtered query the
                                        // list uses and puts id first under the alias 编号, so the
                                        // file holds every matching row and not just one page. The
                                        // file name carries today's date in yyyyMMdd form.
                                        sql = "select id 编号,* from (" + BeltedorSampleMainGetSql(hecrmRequest, Gh) + ")hdhcmsall";
                                        string filename = "样品品档案数据导出" + System.DateTime.Now.ToString("yyyyMMdd") + ".xls";
                                        HdhShare.HdhModePub.HdhDataOutHandle(Hegr, Gh, sql, filename);
                                    }
                                    else
                                    {
                                        // colname lists the display names offered for export.
                                        // Apart from 编号, each one matches a Chinese alias produced
                                        // by BeltedorSampleMainGetSql. CmsCs repeats the five
                                        // filter values as hidden inputs so that the export page
                                        // sends them again.
                                        string colname = "编号,样品名称,唯一编号,样品主图,样品类型,品番,原样储位,系统编码,是否被测试,原样应用品牌,原样应用设备,OE编号,产品开发尺寸,样品实际尺寸,工艺分类,原样工艺特性,原样横板材质,原样竖板材质,原样胶水使用,市场区域,原样原产地,原样山数,原样材质详情,原样材质分类,原样进气方向,原样来源,入库日期,是否在储位,命名依据,提供者,备注描述";
                                        string CmsCs = HdhStruct.BtnSubHide("beltedorGllx", hecrmRequest.beltedorGllx.ToString(), "") + HdhStruct.BtnSubHide("beltedorYyczfl", hecrmRequest.beltedorYyczfl.ToString(), "") + HdhStruct.BtnSubHide("beltedorYyjqfx", hecrmRequest.beltedorYyjqfx.ToString(), "") + HdhStruct.BtnSubHide("beltedorSslx", hecrmRequest.beltedorSslx.ToString(), "") + HdhStruct.BtnSubHide("beltedorSsz", hecrmRequest.beltedorSsz.ToString(), "");
                                        rst.Append(HdhShare.HdhModePub.HdhDataOutWebFace(Hegr, Gh, CmsCs, colname));
                                    }
                                }
                                else
                                {
                                    AldaRaFun.AldaRaOver("没有导出数据的权限！");
                                }
                                #endregion
                                break;
                    case "detail":
                                #region  详细数据
                                // The id is read again here. A positive CallalorYpid loads the
                                // sample and prints every field as plain text: the location comes
                                // from CallalorYycw and the in-storage state is shown by its
                                // BeltedorSfzcw member name.
                                heYpdasj.requestValue();
                                if (heYpdasj.CallalorYpid > 0)
                                {
                                    heYpdasj.setValue(Gh, heYpdasj.CallalorYpid);
                                    rst.Append(HdhStruct.AdminRightTop("", ""));
                                    rst.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>\n");
                                    rst.Append(@"
                            <tr >
                            <td class='xhx' width='90' ><span>所属储位:</span></td>
                            <td colspan = '2' >
                            " + heYpdasj.CallalorYycw + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>样品主图:</span></td>
                            <td>
                            <div id='AldaRaTpId' style='float:left;width:auto;height:auto;margin-left:10px;'>" + (heYpdasj.CallalorYpzt.Trim().Length > 5 ? "<img width='80' height='80' class='tp' src='" + Gh.GhCallalorBeltedor.CallalorSsMl + heYpdasj.CallalorYpzt + "'>" : "") + @"</div>
                            </td><td width='100'>
                            
                            </td >
                            </tr >

                            <tr >
                            <td class='xhx' width='90' ><span>样品名称:</span></td>
                            <td colspan = '2' >
                            " + heYpdasj.CallalorYpmc + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>唯一编号:</span></td>
                            <td colspan = '2' >
                            " + heYpdasj.CallalorWybh + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>样品类型:</span></td>
                            <td colspan = '2' >
                             " + heYpdasj.CallalorYplx + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>品番型号:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorPfxh + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>原样应用品牌:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYypp + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>原样应用设备:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYysb + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>OE编号:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorOebh + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx' width='90' ><span>产品开发尺寸:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorCpkfcc + @"
                            </td>
                            </tr>


                            <tr > 
                            <td class='xhx' width='90' ><span>样品实际尺寸:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYpsjcc + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>工艺分类:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorGyfl + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样工艺特性:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYygytx + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样横板材质:</span></td>
                            <td colspan = '2' >
                             " + heYpdasj.CallalorYyhbcz + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样竖板材质:</span></td>
                            <td colspan = '2' >
                             " + heYpdasj.CallalorYysbcz + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样胶水使用:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYyjssy + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>市场区域:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorScqy + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样原产地:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYyycd + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样山数:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYyss.ToString() + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样材质详情:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYyczxq + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样材质分类:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYyczfl + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样进气方向:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYyjqfx + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>原样来源:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYyly + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>入库日期:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorRkrq + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>是否在储位:</span></td>
                            <td colspan = '2' >
                              " + Enum.GetName(typeof(BeltedorSfzcw), heYpdasj.CallalorSfzcw) + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>命名依据:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorMmyj + @"
                            </td>
                            </tr>

                            <tr > 
                            <td class='xhx' width='90' ><span>提供者:</span></td>
                            <td colspan = '2' >
                              " + heYpdasj.CallalorYytgz + @"
                            </td>
                            </tr>
                             <tr>
                            <td class='xhx' width='90' ><span>备注描述:</span></td>
                            <td colspan = '2' >
                            " + heYpdasj.CallalorBjms + @"
                            </td>
                            </tr>
                           ");
                                    rst.Append("</table>\n");
                                    rst.Append("<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>\n");
                                    rst.Append(@"<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='hdhfollowsave()' class='antjk'></td></tr>
");
                                    // Repeats the hidden id and submit row of the edit form
                                    // layout, after the read-only rows.
                                    rst.Append(@"<input type='hidden' name='CallalorYpid' id='CallalorYpid' value='" + heYpdasj.CallalorYpid + @"' />");
                                    rst.Append("</table>\n");
                                    rst.Append("<div class='hdhmarginbottom50'></div>");
                                    rst.Append(HdhStruct.AdminRightFot("no", "38px"));
                                }
                                else
                                {
                                    // A missing or non-positive id ends through AldaRaOver with a
                                    // message that echoes the value received.
                                    AldaRaFun.AldaRaOver("没有找到对应的样品信息！【当前传值：" + heYpdasj.CallalorYpid.ToString() + "】");
                                }
                                #endregion
                                break;
                    case "ypcs":
                        #region  样品测试
                        // The test section first loads the test named by CallalorCsid and then
                        // that test's sample. Every sub-page below therefore starts with heYpcs
                        // and heYpdasj filled whenever the request names an existing test.
                        heYpcs.requestValue();
                        if (heYpcs.CallalorCsid > 0) { heYpcs.setValue(Gh, heYpcs.CallalorCsid.ToString(), "CallalorCsid"); }
                        if (heYpcs.CallalorYpid > 0) { heYpdasj.setValue(Gh, heYpcs.CallalorYpid); }
                        // Sub-pages by CallalorThree: add is the form, out the export page, delfj
                        // deletes an attachment, addannex and addannexok are the upload form and
                        // its post, detail is the read-only view with attachments, ok is the test
                        // export file, and any other value shows the test list template.
                        switch (Hegr.CallalorThree)
                        {
                            case "add":
                                #region  添加测试
                                // The add form repeats the loads so that an explicit CallalorYpid
                                // in the request takes priority over the test's own sample.
                                // heYpdasj is reloaded from its own id when that id is positive,
                                // and otherwise from the test's CallalorYpid.
                                heYpdasj.requestValue();
                                heYpcs.requestValue();
                                if (heYpcs.CallalorCsid > 0) { heYpcs.setValue(Gh, heYpcs.CallalorCsid.ToString(), "CallalorCsid"); }
                                // A stored test date is turned into yyyy-MM-ddTHH:mm, the text a
                                // datetime-local input accepts. An empty date stays empty, and
                                // text that DateTime.Parse cannot read throws.
                                if (AldaRaFun.AldaRaObjectToString(heYpcs.CallalorCsrq).Length > 0) { heYpcs.CallalorCsrq = DateTime.Parse(heYpcs.CallalorCsrq).ToString("yyyy-MM-ddTHH:mm"); }
                                if (heYpdasj.CallalorYpid > 0) { heYpdasj.setValue(Gh, heYpdasj.CallalorYpid); }
                                else if (heYpcs.CallalorYpid > 0) { heYpdasj.setValue(Gh, heYpcs.CallalorYpid); }

                                rst.Append(HdhStruct.AdminRightTop("", ""));
                                rst.Append("<table border='0' class='lb' cellpadding='0' cellspacing='0' st yle='float:left;width:200px;margin:5px;'>\n");
                                // The hidden sample id takes the test's CallalorYpid first, then
                                // the loaded sample's id, and otherwise 0. For a new test
                                // (CallalorCsid 0) the tester defaults to the current admin's name
                                // and id; for an existing test it shows the stored tester. The
                                // choose and clear buttons for sample and tester each have their
                                // own permission list.
                                rst.Append(@"
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span style='color:#f00;'>所属样品*:</span></td><td width='200'><input type='hidden' name='CallalorYpid' id='CallalorYpid' value='" + (heYpcs.CallalorYpid > 0 ? heYpcs.CallalorYpid : heYpdasj.CallalorYpid > 0 ? heYpdasj.CallalorYpid : 0) + @"'><span id='CallalorYpmc'>" + heYpdasj.CallalorYpmc + @"</span></td>
                                    <td width='20'></td><td class='xhx' width='90' ><span></span></td><td>
                                    " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "csjglr,csjgxg", false) ? " \r\n                                    <input type='button' class='layui-btn' value='选择样品' onclick=\"BeltedorOpenOrClose('hdhcmsypxz')\" />\r\n                                    <input type='button' class='layui-btn layui-btn-danger ' value='清除样品' onclick=\"beltedorChoice(',CallalorYpmc,html|0,CallalorYpid,value','','/')\" />\r\n                                    " : "") + @"
                                    </td>
                                    </tr>
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span>测试日期*:</span></td><td width='200'><input type='datetime-local' name='CallalorCsrq' id='CallalorCsrq' value='" + heYpcs.CallalorCsrq + @"'  class='dsrk'></td>
                                    <td width='20'></td><td class='xhx' width='90' ><span>附件数量*:</span></td><td><input type='text' name='CallalorFjsl' id='CallalorFjsl' value='" + heYpcs.CallalorFjsl + @"'  class='dsrk'></td>
                                    </tr>
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span>测试结果:</span></td><td></td>
                                    <td width='20'></td><td class='xhx' width='90' ><span></span></td><td width='200'></td>
                                    </tr>
                                    <tr><td colspan='6'><textarea name='CallalorCsjg' id='CallalorCsjg' class='dsrk'>" + heYpcs.CallalorCsjg + @"</textarea></td></tr>
                                    <tr>
                                    <td width='20'></td>
                                    <td class='xhx' width='90' ><span>测试人员:*</span></td>
                                    <td><span id='CallalorCsr'>" + (heYpcs.CallalorCsid > 0 ? heYpcs.CallalorCsr : Gh.GhCallalorBeltedor.Glcy.Admin_Xm) + @"</span><input type='hidden' name='CallalorCsrid' id='CallalorCsrid' value='" + (heYpcs.CallalorCsid > 0 ? heYpcs.CallalorCsrid : Gh.GhCallalorBeltedor.Glcy.Admin) + @"'></td>
                                    <td colspan='3'>
                                    " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,cwszxg,khqdsk", false) ? " \r\n                                    <input type = 'button' class='layui-btn' value='选择测试人' onclick=\"BeltedorOpenOrClose('hdhchoiceywy')\" />\r\n                                    <input type='button' class='layui-btn layui-btn-danger ' value='清除测试人' onclick=\"beltedorChoice(',CallalorCsrid,value|,CallalorCsr,html','','/')\" />\r\n                                    " : "") + @"
                                    </td>
                                    </tr>
                                    ");
                                // The save row and the save script further down are both gated by
                                // the test-result entry and modify codes.
                                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "csjglr,csjgxg", false)) { rst.Append(@"<tr class='submithdhcmstr'><td width='20'></td><td></td><td colspan='4'><input type='button' value='保存' class='antjk' onclick='hdhsamplecssave()'></td></tr>
"); }
                                // The hidden test id is 0 for a new test. The save script reads it
                                // with $('#CallalorCsid').
                                rst.Append(HdhStruct.BtnSubHide("CallalorCsid", heYpcs.CallalorCsid.ToString(), "CallalorCsid"));
                                rst.Append("</table>\n");
                                // The two popup pickers write back into elements rendered above.
                                // Each mapping string pairs a target id with value or html, so the
                                // employee picker fills CallalorCsrid's value and CallalorCsr's
                                // text, and the sample picker fills CallalorYpmc's text and
                                // CallalorYpid's value.
                                rst.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceEmployee(Gh, "hdhchoiceywy", "CallalorCsrid,value|CallalorCsr,html", "请选择要操作的员工："));
                                rst.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceSample(Gh, "CallalorYpmc,html|CallalorYpid,value", "hdhcmsypxz", ""));

                                //开启保存数据
                                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "csjglr,csjgxg", false))
                                {
                                    // hdhsamplecssave reads the tester name with .html() because
                                    // CallalorCsr is a span. It posts all seven fields to
                                    // BeltedorSampleCsSave, and on a 'true' status closing the
                                    // alert reloads the parent page.
                                    rst.Append(@"
                    <script>
                    //保存数据
                    function hdhsamplecssave(){
                       var CallalorCsid=$('#CallalorCsid').val(); //测试ID
                       var CallalorYpid=$('#CallalorYpid').val(); //所属样品
                       var CallalorCsrq=$('#CallalorCsrq').val(); //测试日期
                       var CallalorFjsl = $('#CallalorFjsl').val();  //附件数量
                       var CallalorCsjg = $('#CallalorCsjg').val(); //测试结果
                       var CallalorCsrid=$('#CallalorCsrid').val();//测试人ID
                        var CallalorCsr=$('#CallalorCsr').html();//测试人
                      $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminsample.asmx/BeltedorSampleCsSave',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                         CallalorCsid:CallalorCsid,
                         CallalorYpid:CallalorYpid,
                         CallalorCsrq:CallalorCsrq,
                         CallalorFjsl:CallalorFjsl,
                         CallalorCsjg:CallalorCsjg,
                         CallalorCsrid:CallalorCsrid,
                         CallalorCsr:CallalorCsr,
                         },
                         success:function(result){
                           if(result.status=='true'){
                            layer.alert(result.result,function(index){
                             //layer.close(index);
                             parent.location.reload();
                            });
                           }else{
                            layer.alert(result.result,function(index){
                             layer.close(index);
                             $('#CallalorMcbh').focus();
                            });
                           }
                         }
                         })
                    }
                    </script>
                                    ");
                                }
                                rst.Append(HdhStruct.AdminRightFot("no", "38px"));
                                #endregion
                                break;
                            case "out":
                                #region  数据导出
                                // The export page here is gated by the sample export code ypsjdc,
                                // while the file download under ok checks csjgdc. CmsCs also
                                // carries ParaYpid, so an export opened for one sample sends that
                                // sample id along with the filters.
                                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjdc", false))
                                {
                                    // Apart from 编号, each name in colname matches an alias
                                    // produced by BeltedorSampleMainGetSqlTest.
                                    string colname = "编号,测试人,测试日期,测试结果,附件数量,录入人,录入时间,样品名称,唯一编号,样品主图,品番,原样储位,OE编号,是否在储位";
                                    string CmsCs = HdhStruct.BtnSubHide("beltedorGllx", hecrmRequest.beltedorGllx.ToString(), "") + HdhStruct.BtnSubHide("beltedorSslx", hecrmRequest.beltedorSslx.ToString(), "") + HdhStruct.BtnSubHide("beltedorSsz", hecrmRequest.beltedorSsz.ToString(), "") + HdhStruct.BtnSubHide("ParaYpid", hecrmRequest.ParaYpid.ToString(), "");
                                    rst.Append(HdhShare.HdhModePub.HdhDataOutWebFace(Hegr, Gh, CmsCs, colname));
                                }
                                else
                                {
                                    AldaRaFun.AldaRaOver("没有导出数据的权限！");
                                }
                                #endregion
                                break;
                            case "delfj":
                                #region  删除测试附件
                                // Deletion uses a fresh entity. AdminIsDemo is called with the
                                // delete code first; then a positive CallalorFjid loads the row so
                                // that its file path and test id are known before the row is
                                // removed.
                                BeltedorEnCallalorYpdacsfj hecsfj = new BeltedorEnCallalorYpdacsfj();
                                hecsfj.requestValue();
                                BeltedorAdminMain.AdminIsDemo(Gh, "csjgsc");
                                if (hecsfj.CallalorFjid > 0)
                                {
                                    hecsfj.setValue(Gh, hecsfj.CallalorFjid);
                                    // The file is passed to AldaRaDeleteFile only after delValue
                                    // reports at least one row removed, and only when the stored
                                    // path is longer than 10 characters, so an empty or short path
                                    // is never passed on. If the row delete fails, the file is
                                    // left alone.
                                    if (hecsfj.delValue(hecsfj.CallalorFjid) > 0)
                                    {
                                        if (hecsfj.CallalorWjdz.Trim().Length > 10) { AldaRaFile.AldaRaDeleteFile(hecsfj.CallalorWjdz, "../"); }

                                        // FunTsxx shows the message and sends the browser to this
                                        // module's test detail page. The URL uses the test id read
                                        // before the row was deleted.
                                        AldaRaFun.FunTsxx("删除成功！", "?CallalorDalvobex=" + Hegr.CallalorDalvobex + "&CallalorType=" + Hegr.CallalorType + "&CallalorThree=detail&CallalorCsid=" + hecsfj.CallalorCsid.ToString());
                                    }
                                    else
                                    {
                                        AldaRaFun.FunHistoryBack("删除失败！");
                                    }
                                }
                                else
                                {
                                    // A non-positive id sends the browser back with a parameter
                                    // error and deletes nothing.
                                    AldaRaFun.FunHistoryBack("参数错误！");
                                }
                                #endregion
                                break;
                            case "addannex":
                                #region  添加附件
                                // The upload form loads an existing attachment when CallalorFjid
                                // is positive. It shows the sample name and test date that were
                                // already loaded from the test at the top of the section.
                                heYpcsfj.requestValue();
                                if (heYpcsfj.CallalorFjid > 0)
                                {
                                    heYpcsfj.setValue(Gh, heYpcsfj.CallalorFjid);
                                }
                                rst.Append(HdhStruct.AdminRightTop("", ""));
                                // This is a plain multipart form post, not an ajax call. The
                                // hidden fields added below route the submission back into this
                                // handler with CallalorType kept, CallalorThree set to addannexok
                                // and the test id attached, and CallalorWj is the file field the
                                // upload step reads.
                                rst.Append(@"<table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>
                            <form action='?action=ok' method='post' name='onkey' enctype='multipart/form-data' >
                            <tr class='bjsls'>
                            <td colspan='5' align='center'><b class='white'>测试附件结果上传</b></td>
                            </tr>
                            <tr><td width='10' height='30'  align='center'></td>
                            <td width='200' align='right'>所属样品</td><td width='10'align='center'></td>
                            <td align='left'>
                            " + heYpdasj.CallalorYpmc + @"
                            </td><td width='10'align='center'></td></tr>
                            <tr><td width='10' height='30'  align='center'></td>
                            <td width='200' align='right'>测试日期</td><td width='10'align='center'></td>
                            <td align='left'>
                            " + heYpcs.CallalorCsrq + @"
                            </td><td width='10'align='center'></td></tr>
                            <tr><td width='10' height='30'  align='center'></td>
                            <td width='200' align='right'>选择文件:</td><td width='10'align='center'></td>
                            <td align='left'>" + HdhStruct.BtnSubList("CallalorWj", "", "file", "", "") + @"</td><td width='10'align='center'></td></tr>
                            <tr><td width='10' height='30'  align='center'></td>
                            <td width='200' align='right'></td><td width='10'align='center'></td>
                            <td align='left'>
                            ");
                                rst.Append(HdhStruct.BtnSubHide("CallalorDalvobex", Hegr.CallalorDalvobex, ""));
                                rst.Append(HdhStruct.BtnSubHide("CallalorType", Hegr.CallalorType, ""));
                                // Switching CallalorThree to addannexok makes the post land in the
                                // upload branch below instead of reopening this form.
                                rst.Append(HdhStruct.BtnSubHide("CallalorThree", "addannexok", ""));
                                rst.Append(HdhStruct.BtnSubHide("CallalorCsid", heYpcs.CallalorCsid.ToString(), ""));
                                rst.Append(HdhStruct.BtnSubList("", BeltedorAllAn.An_Tj, "submit", "antjk", ""));
                                // CallalorFieldName carries CallalorWjdz, the same name as the
                                // attachment property that stores the uploaded file's path.
                                rst.Append(HdhStruct.BtnSubHide("CallalorFieldName", "CallalorWjdz", ""));
                                rst.Append("</td><td width='10'align='center'></td></tr>\r\n                            </form>\r\n                            </table>\r\n                            ");
                                rst.Append(HdhStruct.AdminRightFot("divelse", "38px"));
                                #endregion
                                break;
                            case "addannexok":
                                #region  附件上传操作
                                // AdminIsDemo runs with an empty code list before anything else. A
                                // positive CallalorFjid then reloads that attachment so its
                                // current file path is known.
                                heYpcsfj.requestValue();
                                BeltedorAdminMain.AdminIsDemo(Gh, "");
                                if (heYpcsfj.CallalorFjid > 0)
                                {
                                    heYpcsfj.setValue(Gh, heYpcsfj.CallalorFjid);
                                }
                                // When an attachment already has a path longer than 10 characters,
                                // that old file is passed to AldaRaDeleteFile before the new
                                // upload. For a new attachment the path is short or empty and
                                // nothing is deleted.
                                if (heYpcsfj.CallalorWjdz.Length > 10)
                                {
                                    AldaRaFile.AldaRaDeleteFile(heYpcsfj.CallalorWjdz, "../");
                                }
                                // The upload goes into the directory formed from UpWj_Djml plus
                                // UpWj_Fjml, with UpWj_Fjwj and UpWj_Fjdx as further settings.
                                // UpWj_Djml is then removed from the returned path, so
                                // CallalorWjdz holds a path that the detail page can prefix with
                                // CallalorSsMl to build the download link.
                                heYpcsfj.CallalorWjdz = AldaRaFile.AldaRaUpNewFile("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Fjml, BeltedorUpWj.UpWj_Fjwj, BeltedorUpWj.UpWj_Fjdx, Gh.GhCallalorBeltedor.CallalorSsMl, 0, "../").Replace(BeltedorUpWj.UpWj_Djml, "");
                                // The counters change only after a successful insert or update.
                                // The test's CallalorFjsl goes up by one and, when the test loaded
                                // at the top of this section has a sample, that sample's
                                // CallalorSfcs becomes 1. Both statements are handed to
                                // ExecuteMoreCmd as one list.
                                if (heYpcsfj.setInsertUpdate(heYpcsfj) > 0)
                                {
                                    sql = "update " + AllVar.SjkQz() + "CallalorYpdacs set CallalorFjsl=CallalorFjsl+1 where CallalorCsid=" + heYpcsfj.CallalorCsid;
                                    sqlList.Add(sql);
                                    if (heYpcs.CallalorYpid > 0)
                                    {
                                        sql = "update " + AllVar.SjkQz() + "CallalorYpdasj set CallalorSfcs=" + 1 + " where CallalorYpid=" + heYpcs.CallalorYpid;
                                        sqlList.Add(sql);
                                    }
                                    AldaRaData.ExecuteMoreCmd(sqlList);
                                    // The list is cleared after running so that the statements are
                                    // not left in sqlList.
                                    sqlList.Clear();
                                    // After a successful upload, the browser goes back to the
                                    // upload form for the same test.
                                    AldaRaFun.FunTsxx("附件上传成功！", "?CallalorDalvobex=" + Hegr.CallalorDalvobex + "&CallalorType=" + Hegr.CallalorType + "&CallalorThree=addannex&CallalorCsid=" + heYpcs.CallalorCsid);
                                }
                                else
                                {
                                    // If the attachment row is not saved, neither counter is
                                    // touched and the browser goes back with an error. A file that
                                    // was already uploaded stays on disk.
                                    AldaRaFun.FunHistoryBack("附件增加错误！");
                                }
                                #endregion
                                break;
                            case "detail":
                                #region  产品测试详情
                                // The detail view loads the test and its sample the same way as
                                // the add form, then prints the values as text instead of inputs.
                                heYpdasj.requestValue();
                                heYpcs.requestValue();
                                if (heYpcs.CallalorCsid > 0) { heYpcs.setValue(Gh, heYpcs.CallalorCsid.ToString(), "CallalorCsid"); }
                                if (AldaRaFun.AldaRaObjectToString(heYpcs.CallalorCsrq).Length > 0) { heYpcs.CallalorCsrq = DateTime.Parse(heYpcs.CallalorCsrq).ToString("yyyy-MM-ddTHH:mm"); }
                                if (heYpdasj.CallalorYpid > 0) { heYpdasj.setValue(Gh, heYpdasj.CallalorYpid); }
                                else if (heYpcs.CallalorYpid > 0) { heYpdasj.setValue(Gh, heYpcs.CallalorYpid); }

                                rst.Append(HdhStruct.AdminRightTop("", ""));
                                rst.Append("<table border='0' class='lb' cellpadding='0' cellspacing='0' st yle='float:left;width:200px;margin:5px;'>\n");
                                rst.Append(@"
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span style='color:#f00;'>所属样品*:</span></td><td width='200'>" + heYpdasj.CallalorYpmc + @"</td>
                                    <td width='20'></td><td class='xhx' width='90' ><span>唯一编号</span></td><td>" + heYpdasj.CallalorWybh + @"</td>
                                    </tr>
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span style='color:#f00;'>品番型号*:</span></td><td width='200'>" + heYpdasj.CallalorPfxh + @"</td>
                                    <td width='20'></td><td class='xhx' width='90' ><span>原样储位</span></td><td>" + heYpdasj.CallalorYycw + @"</td>
                                    </tr>
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span>测试日期*:</span></td><td width='200'>" + heYpcs.CallalorCsrq + @"</td>
                                    <td width='20'></td><td class='xhx' width='90' ><span>附件数量*:</span></td><td>" + heYpcs.CallalorFjsl + @"</td>
                                    </tr>
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span>测试结果:</span></td><td></td>
                                    <td width='20'></td><td class='xhx' width='90' ><span></span></td><td width='200'></td>
                                    </tr>
                                    <tr><td colspan='6'>" + heYpcs.CallalorCsjg + @"</td></tr>
                                    <tr>
                                    <td width='20'></td>
                                    <td class='xhx' width='90' ><span>测试人员:*</span></td>
                                    <td><span id='CallalorCsr'>" + heYpcs.CallalorCsr + @"</td>
                                    <td colspan='3'>
                                    </td>
                                    </tr>
                                    </table>
                                    ");
                                // Attachment rows come from BeltedorEnCallalorYpdacsfj.getSql
                                // restricted to this test's CallalorCsid, keeping only the six
                                // columns the table shows. With no rows, no attachment table is
                                // emitted at all.
                                sql = @"select CallalorFjid,CallalorFjlx,CallalorFjsm,CallalorWjdz,CallalorScrq,CallalorScr  from (" + BeltedorEnCallalorYpdacsfj.getSql(Gh, " where CallalorCsid=" + heYpcs.CallalorCsid) + @")abc";
                                using (DataTable rst3 = AldaRaData.GetDataTable(sql))
                                {
                                    if (rst3.Rows.Count > 0)
                                    {
                                        // One entity is reused for every row, each column read
                                        // through AldaRaGetNum or AldaRaObjectToString. The
                                        // download link puts CallalorSsMl in front of the stored
                                        // path, and the delete link sends CallalorFjid to the
                                        // delfj branch of this same page.
                                        var hecsfjb = new BeltedorEnCallalorYpdacsfj();
                                        rst.Append("<table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>");
                                        rst.Append(@"
                                        <tr class='bjsls'><td width='10'></td>
                                        <td width='80' align='center'><b class='white'>上传日期</b></td>
                                        <td align='center'><b class='white'>附件说明</b></td>
                                        <td width='60' align='center'><b class='white'>下载地址</b></td>
                                        <td width='60' align='center'><b class='white'>上传人</b></td>
                                        <td height='30' align='center'><b class='white'>管理</b></td>
                                        </tr>
                                        ");
                                        foreach (DataRow dr in rst3.Rows)
                                        {
                                            hecsfjb.CallalorFjid = AldaRaFun.AldaRaGetNum(dr["CallalorFjid"]);
                                            hecsfjb.CallalorFjlx = AldaRaFun.AldaRaGetNum(dr["CallalorFjlx"]);
                                            hecsfjb.CallalorFjsm = AldaRaFun.AldaRaObjectToString(dr["CallalorFjsm"]);
                                            hecsfjb.CallalorWjdz = AldaRaFun.AldaRaObjectToString(dr["CallalorWjdz"]);
                                            hecsfjb.CallalorScrq = AldaRaFun.AldaRaObjectToString(dr["CallalorScrq"]);
                                            hecsfjb.CallalorScr = AldaRaFun.AldaRaObjectToString(dr["CallalorScr"]);
                                            rst.Append(@"
                                            <tr class='bjsls'><td width='10'></td>
                                            <td align='center'><b class='white'>" + hecsfjb.CallalorScrq + @"</b></td>
                                            <td align='center'><b class='white'>" + hecsfjb.CallalorFjsm + @"</b></td>
                                            <td align='center'><b class='white'><a href='" + Gh.GhCallalorBeltedor.CallalorSsMl + hecsfjb.CallalorWjdz + @"'>下载</a></b></td>
                                            <td align='center'><b class='white'>" + hecsfjb.CallalorScr + @"</b></td>
                                            <td align='center'>
                                            <a href='?CallalorDalvobex=" + Hegr.CallalorDalvobex + "&CallalorType=" + Hegr.CallalorType + "&CallalorThree=delfj&CallalorFjid=" + hecsfjb.CallalorFjid + @"' class='white'>删除</a>
                                            <!--<a href='#' onclick=""if(checkclick('确定删除')){location.href='?CallalorDalvobex=" + Hegr.CallalorDalvobex + "&CallalorType=" + Hegr.CallalorType + "&CallalorThree=delfj&Donforfjid=" + hecsfjb.CallalorFjid + @"';}"" class='white'>删除</a>-->
                                            </td>
                                            </tr>
                                            ");
                                        }
                                        rst.Append("</table>");
                                    }
                                }
                                rst.Append(HdhStruct.AdminRightFot("no", "38px"));
                                #endregion
                                break;
                            case "ok":
                                #region  测试数据导出
                                // The test export file needs csjgdc and uses the unpaged test
                                // query with id shown as 编号. The file name carries today's date in
                                // yyyyMMdd form.
                                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "csjgdc", false))
                                {
                                    sql = "select id 编号,* from (" + BeltedorSampleMainGetSqlTest(hecrmRequest, Gh) + ")hdhcmsall";
                                    string filename = "样品测试数据导出" + System.DateTime.Now.ToString("yyyyMMdd") + ".xls";
                                    HdhShare.HdhModePub.HdhDataOutHandle(Hegr, Gh, sql, filename);
                                }
                                else
                                {
                                    AldaRaFun.AldaRaOver("没有导出数据的权限！");
                                }
                                #endregion
                                break;
                            default:
                                // Any other CallalorThree shows the test list template with the
                                // request's ParaYpid written into its placeholder. The page goes
                                // out through AldaRaOver, and nothing is added to rst.
                                Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + "hdhview/hdhoa/sample/BeltedorSampleTestMain.html";
                                beltedorBack = HdhShare.HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh);
                                beltedorBack = beltedorBack.Replace("{[garlevex:ParaYpid]}", hecrmRequest.ParaYpid.ToString());
                                AldaRaFun.AldaRaOver(beltedorBack);
                                AldaRaFun.AldaRaOver(beltedorBack);
                                break;
                        }
                        #endregion
                        break;
                    case "ypjh":

                        #region  样品借还
                        // The borrow section mirrors the test section: the record named by
                        // CallalorJhid is loaded first, and then the sample it belongs to.
                        heYpjh.requestValue();
                        if (heYpjh.CallalorJhid > 0) { heYpjh.setValue(Gh, heYpjh.CallalorJhid); }
                        if (heYpjh.CallalorYpid > 0) { heYpdasj.setValue(Gh, heYpjh.CallalorYpid); }
                        switch (Hegr.CallalorThree)
                        {
                            case "add":
                                #region  添加
                                // Adding or editing a borrow record needs either of the two borrow
                                // codes. Without them the page shows only the no-permission text,
                                // still wrapped by AdminRightFot.
                                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypjhcz,zzjhcz", true))
                                {
                                    heYpjh.requestValue();
                                    int jhzt;
                                    // When editing, the state comes from the stored record. For a
                                    // new record, the sample is taken from ParaYpid and the state
                                    // is that sample's CallalorSfzcw value. A sample with
                                    // CallalorSfzcw 1 gives jhzt 1, which
                                    // BeltedorSampleMainGetSqlBore labels 借用; 2 gives 归还, and any
                                    // other value is shown there as 异常.
                                    if (heYpjh.CallalorJhid > 0)
                                    {
                                        heYpjh.setValue(Gh, heYpjh.CallalorJhid);
                                        heYpdasj.setValue(Gh, heYpjh.CallalorYpid);
                                        jhzt = heYpjh.CallalorJhzt;
                                    }
                                    else
                                    {
                                        heYpdasj.setValue(Gh, hecrmRequest.ParaYpid);
                                        jhzt = heYpdasj.CallalorSfzcw;
                                    }
                                    // A stored time is reformatted for the datetime-local input. A
                                    // new record defaults to the current time in the same
                                    // yyyy-MM-ddTHH:mm form.
                                    if (AldaRaFun.AldaRaObjectToString(heYpjh.CallalorJhsj).Length > 0) { heYpjh.CallalorJhsj = DateTime.Parse(heYpjh.CallalorJhsj).ToString("yyyy-MM-ddTHH:mm"); }
                                    else { heYpjh.CallalorJhsj = DateTime.Now.ToString("yyyy-MM-ddTHH:mm"); }
                                    // jhztmc is the BeltedorYpjhzt member name for the state. It
                                    // is used both as the date label's prefix and as the read-only
                                    // state text. If jhzt is not a defined member, Enum.GetName
                                    // returns null and both places show nothing. The state reaches
                                    // the save script only through the hidden CallalorJhzt input.
                                    string jhztmc = Enum.GetName(typeof(BeltedorYpjhzt), jhzt);

                                    rst.Append(HdhStruct.AdminRightTop("", ""));
                                    rst.Append("<table border='0' class='lb' cellpadding='0' cellspacing='0' st yle='float:left;width:200px;margin:5px;'>\n");
                                    // The sample id takes the record's CallalorYpid first, then
                                    // the loaded sample's id, and otherwise 0. The borrower
                                    // defaults to the current admin for a new record and shows the
                                    // stored borrower when editing.
                                    rst.Append(@"
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span style='color:#f00;'>所属样品*:</span></td><td width='200'><input type='hidden' name='CallalorYpid' id='CallalorYpid' value='" + (heYpjh.CallalorYpid > 0 ? heYpjh.CallalorYpid : heYpdasj.CallalorYpid > 0 ? heYpdasj.CallalorYpid : 0) + @"'><span id='CallalorYpmc'>" + heYpdasj.CallalorYpmc + @"</span></td>
                                    <td width='20'></td><td class='xhx' width='90' ><span></span></td><td>
                                    " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "csjglr,csjgxg", false) ? " \r\n                                    <input type='button' class='layui-btn' value='选择样品' onclick=\"BeltedorOpenOrClose('hdhcmsypxz')\" />\r\n                                    <input type='button' class='layui-btn layui-btn-danger ' value='清除样品' onclick=\"beltedorChoice(',CallalorYpmc,html|0,CallalorYpid,value','','/')\" />\r\n                                    " : "") + @"
                                    </td>
                                    </tr>
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span>" + jhztmc + @"日期*:</span></td><td width='200'><input type='datetime-local' name='CallalorJhsj' id='CallalorJhsj' value='" + heYpjh.CallalorJhsj + @"'  class='dsrk'></td>
                                    <td width='20'></td><td class='xhx' width='90' ><span>借还状态:</span></td><td>  
                                    <span id='CallalorJhztmc'>" + jhztmc + @"</CallalorJhztmc><input type='hidden' name='CallalorJhzt' id='CallalorJhzt' value='" + jhzt + @"'>
                                    </td>
                                    </tr>
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span>备注说明:</span></td><td></td>
                                    <td width='20'></td><td class='xhx' width='90' ><span></span></td><td width='200'></td>
                                    </tr>
                                    <tr><td colspan='6'><textarea name='CallalorBjsm' id='CallalorBjsm' class='dsrk'>" + heYpjh.CallalorBjsm + @"</textarea></td></tr>
                                    <tr>
                                    <td width='20'></td>
                                    <td class='xhx' width='90' ><span>借还人员:*</span></td>
                                    <td><span id='CallalorJhr'>" + (heYpjh.CallalorJhid > 0 ? heYpjh.CallalorJhr : Gh.GhCallalorBeltedor.Glcy.Admin_Xm) + @"</span><input type='hidden' name='CallalorJhrid' id='CallalorJhrid' value='" + (heYpjh.CallalorJhid > 0 ? heYpjh.CallalorJhrid : Gh.GhCallalorBeltedor.Glcy.Admin) + @"'></td>
                                    <td colspan='3'>
                                    " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypjhcz", false) ? " \r\n                                    <input type = 'button' class='layui-btn' value='选择借还人' onclick=\"BeltedorOpenOrClose('hdhchoiceywy')\" />\r\n                                    <input type='button' class='layui-btn layui-btn-danger ' value='清除借还人' onclick=\"beltedorChoice(',CallalorJhrid,value|,CallalorJhr,html','','/')\" />\r\n                                    " : "") + @"
                                    </td>
                                    </tr>
                                    ");
                                    // The save row and the save script further down are both gated
                                    // by the test-result codes csjglr and csjgxg.
                                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "csjglr,csjgxg", false)) { rst.Append(@"<tr class='submithdhcmstr'><td width='20'></td><td></td><td colspan='4'><input type='button' value='保存' class='antjk' onclick='hdhsamplejhsave()'></td></tr>
"); }
                                    rst.Append(HdhStruct.BtnSubHide("CallalorJhid", heYpjh.CallalorJhid.ToString(), "CallalorJhid"));
                                    rst.Append("</table>\n");
                                    // The pickers use the same mapping format as the test form,
                                    // targeting CallalorJhrid and CallalorJhr for the person and
                                    // CallalorYpmc and CallalorYpid for the sample.
                                    rst.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceEmployee(Gh, "hdhchoiceywy", "CallalorJhrid,value|CallalorJhr,html", "请选择要操作的员工："));
                                    rst.Append(BeltedorOaOpenWin.BeltedorOaOpenWinChoiceSample(Gh, "CallalorYpmc,html|CallalorYpid,value", "hdhcmsypxz", ""));

                                    //开启保存数据
                                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "csjglr,csjgxg", false))
                                    {
                                        // hdhsamplejhsave posts the id, sample, note, state,
                                        // borrower id, borrower name (read from the span's html)
                                        // and time to BeltedorSampleJhSave. On a 'true' status,
                                        // closing the alert reloads the parent page.
                                        rst.Append(@"
                                    <script>
                                    //保存数据
                                    function hdhsamplejhsave(){
                                       var CallalorJhid=$('#CallalorJhid').val(); //借还ID
                                       var CallalorYpid=$('#CallalorYpid').val(); //所属样品
                                       var CallalorBjsm=$('#CallalorBjsm').val();//备注说明
                                       var CallalorJhzt=$('#CallalorJhzt').val();//借还状态
                                       var CallalorJhrid=$('#CallalorJhrid').val();//借还人ID
                                       var CallalorJhr=$('#CallalorJhr').html();//借还人
                                       var CallalorJhsj=$('#CallalorJhsj').val(); //借还时间
                                      $.ajax({
                                         type:'post',
                                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/adminsample.asmx/BeltedorSampleJhSave',
                                         dataType:'json',
                                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                                         data:{
                                         CallalorJhid:CallalorJhid,
                                         CallalorYpid:CallalorYpid,
                                         CallalorBjsm:CallalorBjsm,
                                         CallalorJhzt:CallalorJhzt,
                                         CallalorJhrid:CallalorJhrid,
                                         CallalorJhr:CallalorJhr,
                                         CallalorJhsj:CallalorJhsj
                                         },
                                         success:function(result){
                                           if(result.status=='true'){
                                            layer.alert(result.result,function(index){
                                             //layer.close(index);
                                             parent.location.reload();
                                            });
                                           }else{
                                            layer.alert(result.result,function(index){
                                             layer.close(index);
                                             $('#CallalorMcbh').focus();
                                            });
                                           }
                                         }
                                         })
                                    }
                                    </script>
                                    ");
                                    }
                                }
                                else
                                {
                                    rst.Append("没有操作权限！");
                                }
                                rst.Append(HdhStruct.AdminRightFot("no", "38px"));
                                #endregion
                                break;
                            case "out":
                                #region  样品借还导出
                                // The borrow export page carries the same filters plus ParaYpid.
                                // Apart from 编号, each name in colname matches an alias of
                                // BeltedorSampleMainGetSqlBore.
                                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjdc", false))
                                {
                                    string colname = "编号,样品名称,借还状态,借还人,借还时间,备注说明,操作人,操作时间,唯一编号,样品主图,品番,原样储位,OE编号,是否在储位";
                                    string CmsCs = HdhStruct.BtnSubHide("beltedorGllx", hecrmRequest.beltedorGllx.ToString(), "") + HdhStruct.BtnSubHide("beltedorSslx", hecrmRequest.beltedorSslx.ToString(), "") + HdhStruct.BtnSubHide("beltedorSsz", hecrmRequest.beltedorSsz.ToString(), "") + HdhStruct.BtnSubHide("ParaYpid", hecrmRequest.ParaYpid.ToString(), "");
                                    rst.Append(HdhShare.HdhModePub.HdhDataOutWebFace(Hegr, Gh, CmsCs, colname));
                                }
                                else
                                {
                                    AldaRaFun.AldaRaOver("没有导出数据的权限！");
                                }
                                #endregion
                                break;
                            case "ok":
                                #region  样品借还记录导出
                                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "jhsjdc", false))
                                {
                                    // The borrow export file needs jhsjdc. It wraps the unpaged
                                    // borrow query with id shown as 编号, and the file name carries
                                    // today's date.
                                    sql = "select id 编号,* from (" + BeltedorSampleMainGetSqlBore(hecrmRequest, Gh) + ")hdhcmsall";
                                    string filename = "样品借还记录导出" + System.DateTime.Now.ToString("yyyyMMdd") + ".xls";
                                    HdhShare.HdhModePub.HdhDataOutHandle(Hegr, Gh, sql, filename);
                                }
                                else
                                {
                                    AldaRaFun.AldaRaOver("没有导出数据的权限！");
                                }
                                #endregion
                                break;
                            case "detail":
                                #region  样品借还详情
                                // Loads the record and its sample, taking the request's
                                // CallalorYpid first and otherwise the record's. Both times are
                                // reformatted, and the borrower and date labels are prefixed with
                                // the state's BeltedorYpjhzt member name.
                                heYpdasj.requestValue();
                                heYpjh.requestValue();
                                if (heYpjh.CallalorJhid > 0)
                                {
                                    heYpjh.setValue(Gh, heYpjh.CallalorJhid);
                                }
                                if (AldaRaFun.AldaRaObjectToString(heYpjh.CallalorJhsj).Length > 0) { heYpjh.CallalorJhsj = DateTime.Parse(heYpjh.CallalorJhsj).ToString("yyyy-MM-ddTHH:mm"); }
                                if (AldaRaFun.AldaRaObjectToString(heYpjh.CallalorCzsj).Length > 0) { heYpjh.CallalorCzsj = DateTime.Parse(heYpjh.CallalorCzsj).ToString("yyyy-MM-ddTHH:mm"); }
                                if (heYpdasj.CallalorYpid > 0)
                                {
                                    heYpdasj.setValue(Gh, heYpdasj.CallalorYpid);
                                }
                                else if (heYpjh.CallalorYpid > 0)
                                {
                                    heYpdasj.setValue(Gh, heYpjh.CallalorYpid);
                                }
                                rst.Append(HdhStruct.AdminRightTop("", ""));
                                rst.Append("<table border='0' class='lb' cellpadding='0' cellspacing='0' st yle='float:left;width:200px;margin:5px;'>\n");
                                rst.Append(@"
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span style='color:#f00;'>所属样品:</span></td><td width='200'>" + heYpdasj.CallalorYpmc + @"</td>
                                    <td width='20'></td><td class='xhx' width='90' ><span>唯一编号</span></td><td>" + heYpdasj.CallalorWybh + @"</td>
                                    </tr>
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span style='color:#f00;'>品番型号:</span></td><td width='200'>" + heYpdasj.CallalorPfxh + @"</td>
                                    <td width='20'></td><td class='xhx' width='90' ><span>原样储位</span></td><td>" + heYpdasj.CallalorYycw + @"</td>
                                    </tr>
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span>" + Enum.GetName(typeof(BeltedorYpjhzt), heYpjh.CallalorJhzt) + @"人:</span></td><td width='200'>" + heYpjh.CallalorJhr + @"</td>
                                    <td width='20'></td><td class='xhx' width='90' ><span>" + Enum.GetName(typeof(BeltedorYpjhzt), heYpjh.CallalorJhzt) + @"日期:</span></td><td>" + heYpjh.CallalorJhsj + @"</td>
                                    </tr>
                                    <tr>
                                    <td width='20'></td><td class='xhx' width='90' ><span>备注说明:</span></td><td></td>
                                    <td width='20'></td><td class='xhx' width='90' ><span></span></td><td width='200'></td>
                                    </tr>
                                    <tr><td width='20'></td><td colspan='5'>" + heYpjh.CallalorBjsm + @"</td></tr>
                                    <tr>
                                    <td width='20'></td>
                                    <td class='xhx' width='90' ><span>操作人员:*</span></td>
                                    <td><span id='CallalorCsr'>" + heYpjh.CallalorCzr + @"</td>
                                    <td width='20'></td><td class='xhx' width='90' ><span>操作日期:</span></td><td>" + heYpjh.CallalorCzsj + @"</td>
                                    </tr>
                                    </table>
                                    ");
                                rst.Append(HdhStruct.AdminRightFot("no", "38px"));
                                #endregion
                                break;
                            default:
                                // Any other CallalorThree shows the borrow list template with the
                                // request's ParaYpid written into its placeholder, sent through
                                // AldaRaOver and not through rst.
                                Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + "hdhview/hdhoa/sample/BeltedorSampleBoreMain.html";
                                beltedorBack = HdhShare.HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh);
                                beltedorBack = beltedorBack.Replace("{[garlevex:ParaYpid]}", hecrmRequest.ParaYpid.ToString());
                                AldaRaFun.AldaRaOver(beltedorBack);
                                AldaRaFun.AldaRaOver(beltedorBack);
                                break;
                        }
                        #endregion
                        break;
                    default:
                        // The module menu. Each area's button appears only when the user holds one
                        // of that area's codes, and each one opens dhref with its CallalorType in
                        // an iframe.
                        rst.Append("<div class='layui-row' style='margin:10px;'>");
                        if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ckhjck,ckhjwh", true)) { rst.Append("<button class='layui-btn listbtn' onclick='aldaRaOpenIframes(\"仓库储位\",\"98%;\",\"" + dhref + "&CallalorType=ckcw\",\"modelLable\",\"sampleckcw\",\"hdhztl\",\"hdhtckall\",\"10\")'><i class='fa fa-align-justify'></i>仓库储位</button>"); }
                        if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjck,ypsjzj,ypsjxg,ypsjsc,ypsjdc", true)) { rst.Append("<button class='layui-btn listbtn' onclick='aldaRaOpenIframes(\"样品数据\",\"98%;\",\"" + dhref + "&CallalorType=ypsj\",\"modelLable\",\"sampleypsj\",\"hdhztl\",\"hdhtckall\",\"10\")'><i class='fa fa-align-justify'></i>样品数据</button>"); }
                        if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "csjgck,csjglr,csjgxg,csjgsc,csjgdc", true)) { rst.Append("<button class='layui-btn listbtn' onclick='aldaRaOpenIframes(\"样品测试\",\"98%;\",\"" + dhref + "&CallalorType=ypcs\",\"modelLable\",\"sampleypcs\",\"hdhztl\",\"hdhtckall\",\"10\")'><i class='fa fa-align-justify'></i>样品测试</button>"); }
                        if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypjhck,ypjhcz,zzjhcz,jhsjdc", true)) { rst.Append("<button class='layui-btn listbtn' onclick='aldaRaOpenIframes(\"样品借还\",\"98%;\",\"" + dhref + "&CallalorType=ypjh\",\"modelLable\",\"sampleypjh\",\"hdhztl\",\"hdhtckall\",\"10\")'><i class='fa fa-align-justify'></i>样品借还</button>"); }
                        rst.Append("</div>");
                        rst.Append(HdhStruct.AdminRightFot("divelse", "38px"));
                        break;
                }
            }
            else
            {
                rst.Append("没有操作权限");
            }
            return rst.ToString();
        }

        #region  样品资料数据
        /// <summary>
        /// 样品档案数据
        /// </summary>
        /// <param name="heKhRequest">接收参数</param>
        /// <param name="Gh">参数实体</param>
        public static string BeltedorSampleMainGetSql(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Builds the filtered sample query without paging. The WHERE text grows in steps: a
            // base condition, the optional customer id, a quick filter from beltedorGllx, exact
            // matches for intake direction and material category, and a keyword search chosen by
            // beltedorSslx. The result is wrapped so that every column gets a Chinese alias.
            bool boolCanIputBeltedorSql = true;
            StringBuilder sbWhere = new StringBuilder();
            // CallalorYpid>0 is always present, so every condition added later can start with '
            // and '.
            sbWhere.Append(" where CallalorYpid>0 ");
            // ParaKhid is an integer, so it is appended without quotes.
            if (heKhRequest.ParaKhid > 0) { sbWhere.Append(" and CallalorKhid=" + heKhRequest.ParaKhid); }
            // Codes 5, 6 and 7 filter on the in-storage state values 1, 2 and 9. Any other code
            // falls through to the date filters, where only 1 to 4 add a condition, so 0 or an
            // unknown code filters by neither date nor state.
            switch (heKhRequest.beltedorGllx)
            {
                case 5://在储位
                    sbWhere.Append(" and CallalorSfzcw=" + 1);
                    break;
                case 6://借出与转移
                    sbWhere.Append(" and CallalorSfzcw=" + 2);
                    break;
                case 7://遗失与丢失
                    sbWhere.Append(" and CallalorSfzcw=" + 9);
                    break;
                default:
                    //判断使用不同的数据库开始
                    if (Gh.AldaRaDataType == "3")
                    {
                        // When AldaRaDataType is "3", the conditions use SQLite functions. 4
                        // compares the first 4 characters of the local entry time with the current
                        // year, 3 compares the first 7 characters (yyyy-MM) with the current
                        // month, and 1 compares the whole day. 2 compares only the %W week number,
                        // with no year.
                        switch (heKhRequest.beltedorGllx)
                        {
                            case 4: sbWhere.Append(" and substr(datetime(CallalorRkrq,'localtime'),1,4) = '" + System.DateTime.Now.Year.ToString() + "'"); break;
                            case 3: sbWhere.Append(" and substr(datetime(CallalorRkrq,'localtime'),1,7) = '" + System.DateTime.Now.ToString("yyyy-MM-dd").Substring(0, 7) + "'"); break;
                            case 2: sbWhere.Append(" and strftime('%W', datetime('now')) = strftime('%W',CallalorRkrq) "); break;
                            case 1: sbWhere.Append(" and strftime('%Y-%m-%d', datetime('now')) = strftime('%Y-%m-%d',CallalorRkrq)"); break;
                        }
                    }
                    else
                    {
                        // Otherwise the conditions use SQL Server functions. CONVERT with style
                        // 120 gives yyyy-mm-dd hh:mi:ss, so varchar(4), (7) and (10) keep the
                        // year, the year-month and the date. The comparison date comes from
                        // HdhSqlAcsFun.HdhGetDateString, and the week test also requires
                        // YEAR(CallalorRkrq) to equal the web server's current year.
                        switch (heKhRequest.beltedorGllx)
                        {
                            case 4: sbWhere.Append(" and CONVERT(varchar(4),CallalorRkrq,120)=CONVERT(varchar(4)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) "); break;
                            case 3: sbWhere.Append(" and CONVERT(varchar(7),CallalorRkrq,120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) "); break;
                            case 2: sbWhere.Append(" and datename(week,CallalorRkrq)=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + ")  and  YEAR(CallalorRkrq)=" + System.DateTime.Now.Year.ToString() + "  "); break;
                            case 1: sbWhere.Append(" and CONVERT(varchar(10),CallalorRkrq,120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) "); break;

                        }
                    }
                    //判断使用不同的数据库开始
                    break;
            }
            //加入原样进气方向查询
            if (heKhRequest.beltedorYyjqfx.Length > 0)
            {
                // Single quotes are doubled before the value goes inside a SQL string literal, so
                // O'B becomes 'O''B'. An empty value adds no condition.
                sbWhere.Append(" and CallalorYyjqfx='" + heKhRequest.beltedorYyjqfx.Replace("'", "''") + "' ");
            }
            //加入原样材质分类查询
            if (heKhRequest.beltedorYyczfl.Length > 0)
            {
                sbWhere.Append(" and CallalorYyczfl='" + heKhRequest.beltedorYyczfl.Replace("'", "''") + "' ");
            }

            // When websafe.CheckData returns true for the search text, the keyword search is
            // skipped entirely while all the other filters still apply.
            if (websafe.CheckData(heKhRequest.beltedorSsz))
            {
                boolCanIputBeltedorSql = false;
            }
            if (boolCanIputBeltedorSql && heKhRequest.beltedorSsz.Trim().Length > 0)
            {
                // ypsjfieldname maps beltedorSslx to a column: 0 CallalorYpmc, 1 CallalorPfxh, 2
                // CallalorWybh, 3 CallalorOebh, 4 to 6 CallalorRkrq, 7 CallalorYypp, 8
                // CallalorYysb. A code outside 0 to 8 matches no case and adds nothing, so the
                // index lookup is never reached with such a value.
                string ypsjfieldname = "CallalorYpmc|CallalorPfxh|CallalorWybh|CallalorOebh|CallalorRkrq|CallalorRkrq|CallalorRkrq|CallalorYypp|CallalorYysb";
                string strSsz = heKhRequest.beltedorSsz.Replace("'", "''");
                switch (heKhRequest.beltedorSslx)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 7:
                    case 8:

                        // Text columns use a contains match, so the search text abc produces like
                        // '%abc%' on the chosen column.
                        sbWhere.Append(" and " + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + " like '%" + strSsz + "%' ");
                        break;
                    // Date searches: 4 compares the year, 5 the first 7 characters (year-month)
                    // and 6 the date. In the SQLite form the text is compared exactly as typed.
                    case 4:
                        if (Gh.AldaRaDataType == "3")
                        {
                            sbWhere.Append(" and substr(datetime(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,4) = '" + strSsz + "'");
                        }
                        else
                        {
                            sbWhere.Append(" and year(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ") = '" + strSsz + "'");
                        }
                        break;
                    case 5:
                        if (Gh.AldaRaDataType == "3")
                        {
                            sbWhere.Append(" and substr(datetime(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,7) = '" + strSsz + "'");
                        }
                        else
                        {
                            sbWhere.Append(" and CONVERT(varchar(7)," + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",120) = '" + strSsz + "'");
                        }
                        break;
                    case 6:
                        if (Gh.AldaRaDataType == "3")
                        {
                            sbWhere.Append(" and substr(datetime(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,10) = '" + strSsz + "'");
                        }
                        else
                        {
                            // In the SQL Server form, 6 accepts either one date or a range written
                            // as start - end. The text is split at ' - '; the first part is the
                            // lower bound, and the upper bound is the second part, or the first
                            // part again when there is no ' - '. A single date therefore matches
                            // only that day.
                            sbWhere.Append(" and (CONVERT(varchar(10)," + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",120)> = '" + strSsz.Replace(" - ", "|").Split('|')[0] + "' and CONVERT(varchar(10)," + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",120)<= '" + strSsz.Replace(" - ", "|").Split('|')[strSsz.Contains(" - ") ? 1 : 0] + "')");
                        }
                        break;
                }
            }

            // The outer select names every column it exposes, so id, 是否被测试, 是否在储位, MyRole and
            // MyAdmin have to come out of BeltedorEnCallalorYpdasj.getSql. The Chinese aliases are
            // the names exports show and the names the field query renames.
            return @"
            select 
               id
	          ,CallalorYpid  --自动编号
	          ,CallalorYpmc  样品名称
	          ,CallalorWybh  唯一编号
	          ,CallalorYpzt  样品主图
	          ,CallalorYplx  样品类型
	          ,CallalorPfxh  品番
	          ,CallalorYycw  原样储位
	          ,CallalorXtbm  系统编码
	          ,CallalorSfcs  --是否被测试
	          ,是否被测试
	          ,CallalorYypp  原样应用品牌
	          ,CallalorYysb  原样应用设备
	          ,CallalorOebh  OE编号
	          ,CallalorCpkfcc 产品开发尺寸
	          ,CallalorYpsjcc 样品实际尺寸
	          ,CallalorGyfl  工艺分类
	          ,CallalorYygytx  原样工艺特性
	          ,CallalorYyhbcz  原样横板材质
	          ,CallalorYysbcz  原样竖板材质
	          ,CallalorYyjssy  原样胶水使用
	          ,CallalorScqy  市场区域
	          ,CallalorYyycd  原样原产地
	          ,CallalorYyss  原样山数
	          ,CallalorYyczxq  原样材质详情
	          ,CallalorYyczfl  原样材质分类
	          ,CallalorYyjqfx  原样进气方向
	          ,CallalorYyly  原样来源
	          ,CallalorRkrq  入库日期
	          ,是否在储位
	          ,CallalorSfzcw --是否在储位 
	          ,CallalorMmyj  命名依据
	          ,CallalorYytgz  提供者
	          ,CallalorBjms  备注描述
               ,MyRole
               ,MyAdmin
               from (" + BeltedorEnCallalorYpdasj.getSql(Gh, sbWhere.ToString()) + @")AllData
               ";
        }

        /// <summary>
        /// 样品资料字段过滤
        /// </summary>
        public static string BeltedorSampleMainGetSqlField(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Wraps the sample query and renames each Chinese alias to a short Latin name, for
            // example 样品名称 to Ypmc, while keeping CallalorYpid, CallalorSfcs, CallalorSfzcw,
            // MyRole and MyAdmin. An alias changed in BeltedorSampleMainGetSql must be changed
            // here too, or this select names a column that does not exist.
            string sqlString = BeltedorSampleMainGetSql(heKhRequest, Gh);
            StringBuilder sb = new StringBuilder();
            sb.Append(@"
            select
               id
	          ,CallalorYpid  --自动编号
	          ,样品名称	Ypmc
	          ,样品主图	Ypzt
	          ,唯一编号	Wybh
	          ,样品类型	Yplx
	          ,品番	Pfxh
	          ,原样储位	Yycw
	          ,系统编码	Xtbm
	          ,CallalorSfcs  --是否被测试
	          ,是否被测试	Sfcs
	          ,原样应用品牌	Yypp
	          ,原样应用设备	Yysb
	          ,OE编号	Oebh
	          ,产品开发尺寸	Cpkfcc
	          ,样品实际尺寸	Ypsjcc
	          ,工艺分类	Gyfl
	          ,原样工艺特性	Yygytx
	          ,原样横板材质	Yyhbcz
	          ,原样竖板材质	Yysbcz
	          ,原样胶水使用	Yyjssy
	          ,市场区域	Scqy
	          ,原样原产地	Yyycd
	          ,原样山数	Yyss
	          ,原样材质详情	Yyczxq
	          ,原样材质分类	Yyczfl
	          ,原样进气方向	Yyjqfx
	          ,原样来源	Yyly
	          ,入库日期	Rkrq
	          ,CallalorSfzcw --是否在储位 
	          ,是否在储位	Sfzcw
	          ,命名依据	Mmyj
	          ,提供者	Yytgz
	          ,备注描述	Bjms
               ,MyRole
               ,MyAdmin
           from(
            " + sqlString + @"
            )Pages 
            ");
            return sb.ToString();
        }

        /// <summary>
        /// 样品资料分页
        /// </summary>
        public static string BeltedorSampleMainGetSqlPage(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh, out int intRecordCount)
        {
            // A page number of 0 or less becomes 1 and is written back into the request object.
            // The id range then runs from (page - 1) * size + 1 to page * size, so page 3 with
            // size 20 selects ids 41 to 60, and size 0 gives the empty range 1 to 0. The range
            // picks out a page only when id numbers the filtered rows from 1 upward.
            if (heKhRequest.beltedorPage <= 0) { heKhRequest.beltedorPage = 1; }
            int pagesIdStart = (heKhRequest.beltedorPage - 1) * heKhRequest.beltedorSize + 1;
            int pagesIdEnd = heKhRequest.beltedorPage * heKhRequest.beltedorSize;
            string sqlFieldResult = BeltedorSampleMainGetSqlField(heKhRequest, Gh);

            // The total is counted over the whole filtered field query before the page text is
            // built, so the caller receives the count through intRecordCount together with the
            // page query.
            intRecordCount = FennoNor.AldaRaData.CountCmd("select count(1) from(" + sqlFieldResult + ")AllRecord");
            StringBuilder sb = new StringBuilder();
            sb.Append(@"
            select * from (
            " + sqlFieldResult + @"
            )Pages where id between " + pagesIdStart + " and " + pagesIdEnd + @"
            ");
            return sb.ToString();
        }
        #endregion

        #region  样品测试数据
        /// <summary>
        /// 样品测试数据
        /// </summary>
        /// <param name="heKhRequest">接收参数</param>
        /// <param name="Gh">参数实体</param>
        public static string BeltedorSampleMainGetSqlTest(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Builds the test query with the same structure as the sample query, using
            // BeltedorEnCallalorYpdacs.getSql. It is restricted by ParaYpid instead of a customer
            // id, and the date filters apply to CallalorLrsj. It has no state or category filters,
            // and its SQL Server week filter has no year check.
            bool boolCanIputBeltedorSql = true;
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(" where CallalorCsid>0 ");
            var hedas = new BeltedorEnCallalorYpdasj();
            hedas.requestValue();
            // ParaYpid limits the list to one sample's tests; 0 or less leaves the tests of every
            // sample.
            if (heKhRequest.ParaYpid > 0) { sbWhere.Append(" and CallalorYpid=" + heKhRequest.ParaYpid); }
            //判断使用不同的数据库开始
            if (Gh.AldaRaDataType == "3")
            {
                switch (heKhRequest.beltedorGllx)
                {
                    case 4: sbWhere.Append(" and substr(datetime(CallalorLrsj,'localtime'),1,4) = '" + System.DateTime.Now.Year.ToString() + "'"); break;
                    case 3: sbWhere.Append(" and substr(datetime(CallalorLrsj,'localtime'),1,7) = '" + System.DateTime.Now.ToString("yyyy-MM-dd").Substring(0, 7) + "'"); break;
                    case 2: sbWhere.Append(" and strftime('%W', datetime('now')) = strftime('%W',CallalorLrsj) "); break;
                    case 1: sbWhere.Append(" and strftime('%Y-%m-%d', datetime('now')) = strftime('%Y-%m-%d',CallalorLrsj)"); break;
                }
            }
            else
            {
                switch (heKhRequest.beltedorGllx)
                {
                    case 4: sbWhere.Append(" and CONVERT(varchar(4),CallalorLrsj,120)=CONVERT(varchar(4)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) "); break;
                    case 3: sbWhere.Append(" and CONVERT(varchar(7),CallalorLrsj,120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) "); break;
                    case 2: sbWhere.Append(" and datename(week,CallalorLrsj)=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + ") "); break;
                    case 1: sbWhere.Append(" and CONVERT(varchar(10),CallalorLrsj,120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) "); break;
                }
            }
            //判断使用不同的数据库开始
            if (websafe.CheckData(heKhRequest.beltedorSsz))
            {
                boolCanIputBeltedorSql = false;
            }
            if (boolCanIputBeltedorSql && heKhRequest.beltedorSsz.Trim().Length > 0)
            {
                // Uses the same index map as the sample search, except that positions 4 to 6 point
                // at CallalorLrsj, so a date search here filters on that column.
                string ypsjfieldname = "CallalorYpmc|CallalorPfxh|CallalorWybh|CallalorOebh|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorYypp|CallalorYysb";
                string strSsz = heKhRequest.beltedorSsz.Replace("'", "''");
                switch (heKhRequest.beltedorSslx)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 7:
                    case 8:

                        sbWhere.Append(" and " + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + " like '%" + strSsz + "%' ");
                        break;
                    case 4:
                        if (Gh.AldaRaDataType == "3")
                        {
                            sbWhere.Append(" and substr(datetime(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,4) = '" + strSsz + "'");
                        }
                        else
                        {
                            sbWhere.Append(" and year(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ") = '" + strSsz + "'");
                        }
                        break;
                    case 5:
                        if (Gh.AldaRaDataType == "3")
                        {
                            sbWhere.Append(" and substr(datetime(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,7) = '" + strSsz + "'");
                        }
                        else
                        {
                            sbWhere.Append(" and CONVERT(varchar(7)," + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",120) = '" + strSsz + "'");
                        }
                        break;
                    case 6:
                        if (Gh.AldaRaDataType == "3")
                        {
                            sbWhere.Append(" and substr(datetime(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,10) = '" + strSsz + "'");
                        }
                        else
                        {
                            // Follows the same single-date-or-range rule as the sample search,
                            // split at ' - ', applied to CallalorLrsj.
                            sbWhere.Append(" and (CONVERT(varchar(10)," + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",120)> = '" + strSsz.Replace(" - ", "|").Split('|')[0] + "' and CONVERT(varchar(10)," + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",120)<= '" + strSsz.Replace(" - ", "|").Split('|')[strSsz.Contains(" - ") ? 1 : 0] + "')");
                        }
                        break;
                }
            }

            // Columns are aliased for display and export. Sample columns such as CallalorYpmc,
            // CallalorYycw and 是否在储位 have to come from BeltedorEnCallalorYpdacs.getSql, because
            // the outer select reads them by name.
            return @"
            select 
               id
            ,CallalorCsid --自动编号
            ,CallalorYpid --所属样品
            ,CallalorCsrid --测试人ID
            ,CallalorCsr 测试人
            ,CallalorCsrq 测试日期
            ,CallalorCsjg 测试结果
            ,CallalorFjsl 附件数量
            ,CallalorLrrid --录入人Id
            ,CallalorLrr 录入人
            ,CallalorLrsj 录入时间
            ,CallalorYpmc 样品名称
            ,CallalorWybh 唯一编号
            ,CallalorYpzt 样品主图
            ,CallalorPfxh 品番
            ,CallalorYycw 原样储位
            ,CallalorOebh OE编号
            ,CallalorSfzcw --是否在储位
            ,是否在储位
               ,MyRole
               ,MyAdmin
               from (" + BeltedorEnCallalorYpdacs.getSql(Gh, sbWhere.ToString()) + @")AllData
               ";
        }

        /// <summary>
        /// 样品测试字段过滤
        /// </summary>
        public static string BeltedorSampleMainGetSqlTestField(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Renames the test aliases to short names. Here 品番 becomes Pf, not Pfxh as in the
            // sample field query.
            string sqlString = BeltedorSampleMainGetSqlTest(heKhRequest, Gh);
            StringBuilder sb = new StringBuilder();
            sb.Append(@"
            select
               id
            ,CallalorCsid --自动编号
            ,CallalorYpid --所属样品
            ,CallalorCsrid --测试人ID
            ,测试人 Csr
            ,测试日期 Csrq
            ,测试结果 Csjg
            ,附件数量 Fjsl
            ,CallalorLrrid --录入人Id
            ,录入人 Lrr
            ,录入时间 Lrsj
            ,样品名称 Ypmc
            ,唯一编号 Wybh
            ,样品主图 Ypzt
            ,品番 Pf
            ,原样储位 Yycw
            ,OE编号 Oebh
            ,CallalorSfzcw --是否在储位
            ,是否在储位 Sfzcw
               ,MyRole
               ,MyAdmin
           from(
            " + sqlString + @"
            )Pages 
            ");
            return sb.ToString();
        }

        /// <summary>
        /// 样品测试分页
        /// </summary>
        public static string BeltedorSampleMainGetSqlTestPage(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh, out int intRecordCount)
        {
            // Uses the same paging rule as the sample page query, applied to the test field query:
            // page 2 with size 10 selects ids 11 to 20.
            if (heKhRequest.beltedorPage <= 0) { heKhRequest.beltedorPage = 1; }
            int pagesIdStart = (heKhRequest.beltedorPage - 1) * heKhRequest.beltedorSize + 1;
            int pagesIdEnd = heKhRequest.beltedorPage * heKhRequest.beltedorSize;
            string sqlFieldResult = BeltedorSampleMainGetSqlTestField(heKhRequest, Gh);

            intRecordCount = FennoNor.AldaRaData.CountCmd("select count(1) from(" + sqlFieldResult + ")AllRecord");
            StringBuilder sb = new StringBuilder();
            sb.Append(@"
            select * from (
            " + sqlFieldResult + @"
            )Pages where id between " + pagesIdStart + " and " + pagesIdEnd + @"
            ");
            return sb.ToString();
        }
        #endregion

        #region  样品借还数据
        /// <summary>
        /// 样品借还数据
        /// </summary>
        /// <param name="heKhRequest">接收参数</param>
        /// <param name="Gh">参数实体</param>
        public static string BeltedorSampleMainGetSqlBore(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Builds the borrow query with the same structure as the test query over
            // BeltedorEnCallalorYpdajh.getSql. ParaYpid restricts it to one sample, and the date
            // filters apply to CallalorLrsj.
            bool boolCanIputBeltedorSql = true;
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(" where CallalorJhid>0 ");
            var hedas = new BeltedorEnCallalorYpdasj();
            hedas.requestValue();
            if (heKhRequest.ParaYpid > 0) { sbWhere.Append(" and CallalorYpid=" + heKhRequest.ParaYpid); }
            //判断使用不同的数据库开始
            if (Gh.AldaRaDataType == "3")
            {
                switch (heKhRequest.beltedorGllx)
                {
                    case 4: sbWhere.Append(" and substr(datetime(CallalorLrsj,'localtime'),1,4) = '" + System.DateTime.Now.Year.ToString() + "'"); break;
                    case 3: sbWhere.Append(" and substr(datetime(CallalorLrsj,'localtime'),1,7) = '" + System.DateTime.Now.ToString("yyyy-MM-dd").Substring(0, 7) + "'"); break;
                    case 2: sbWhere.Append(" and strftime('%W', datetime('now')) = strftime('%W',CallalorLrsj) "); break;
                    case 1: sbWhere.Append(" and strftime('%Y-%m-%d', datetime('now')) = strftime('%Y-%m-%d',CallalorLrsj)"); break;
                }
            }
            else
            {
                switch (heKhRequest.beltedorGllx)
                {
                    case 4: sbWhere.Append(" and CONVERT(varchar(4),CallalorLrsj,120)=CONVERT(varchar(4)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) "); break;
                    case 3: sbWhere.Append(" and CONVERT(varchar(7),CallalorLrsj,120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) "); break;
                    case 2: sbWhere.Append(" and datename(week,CallalorLrsj)=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + ") "); break;
                    case 1: sbWhere.Append(" and CONVERT(varchar(10),CallalorLrsj,120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) "); break;
                }
            }
            //判断使用不同的数据库开始
            if (websafe.CheckData(heKhRequest.beltedorSsz))
            {
                boolCanIputBeltedorSql = false;
            }
            if (boolCanIputBeltedorSql && heKhRequest.beltedorSsz.Trim().Length > 0)
            {
                // Uses the same search index map as the test query, with positions 4 to 6 on
                // CallalorLrsj.
                string ypsjfieldname = "CallalorYpmc|CallalorPfxh|CallalorWybh|CallalorOebh|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorYypp|CallalorYysb";
                string strSsz = heKhRequest.beltedorSsz.Replace("'", "''");
                switch (heKhRequest.beltedorSslx)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 7:
                    case 8:

                        sbWhere.Append(" and " + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + " like '%" + strSsz + "%' ");
                        break;
                    case 4:
                        if (Gh.AldaRaDataType == "3")
                        {
                            sbWhere.Append(" and substr(datetime(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,4) = '" + strSsz + "'");
                        }
                        else
                        {
                            sbWhere.Append(" and year(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ") = '" + strSsz + "'");
                        }
                        break;
                    case 5:
                        if (Gh.AldaRaDataType == "3")
                        {
                            sbWhere.Append(" and substr(datetime(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,7) = '" + strSsz + "'");
                        }
                        else
                        {
                            sbWhere.Append(" and CONVERT(varchar(7)," + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",120) = '" + strSsz + "'");
                        }
                        break;
                    case 6:
                        if (Gh.AldaRaDataType == "3")
                        {
                            sbWhere.Append(" and substr(datetime(" + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,10) = '" + strSsz + "'");
                        }
                        else
                        {
                            // Follows the same single-date-or-range rule, split at ' - ', applied
                            // to CallalorLrsj.
                            sbWhere.Append(" and (CONVERT(varchar(10)," + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",120)> = '" + strSsz.Replace(" - ", "|").Split('|')[0] + "' and CONVERT(varchar(10)," + ypsjfieldname.Split('|')[heKhRequest.beltedorSslx] + ",120)<= '" + strSsz.Replace(" - ", "|").Split('|')[strSsz.Contains(" - ") ? 1 : 0] + "')");
                        }
                        break;
                }
            }

            // CallalorJhzt is exposed both as the raw number and as 借还状态 text through a CASE: 1 is
            // 借用, 2 is 归还, and every other value, including 0, is 异常.
            return @"
            select 
               id
	        ,CallalorJhid ---自动编号
	        ,CallalorYpid ---所属样品
	        ,CallalorBjsm 备注说明
	        ,CallalorJhzt---借还状态
            ,case when CallalorJhzt=1 then '借用' when CallalorJhzt=2 then '归还' else '异常' end 借还状态
	        ,CallalorJhrid---借还人ID
	        ,CallalorJhr 借还人
	        ,CallalorJhsj 借还时间
	        ,CallalorCzrid---操作人ID
	        ,CallalorCzr 操作人
	        ,CallalorCzsj 操作时间

            ,CallalorYpmc 样品名称
            ,CallalorWybh 唯一编号
            ,CallalorYpzt 样品主图
            ,CallalorPfxh 品番
            ,CallalorYycw 原样储位
            ,CallalorOebh OE编号
            ,CallalorSfzcw --是否在储位
            ,是否在储位
               ,MyRole
               ,MyAdmin
               from (" + BeltedorEnCallalorYpdajh.getSql(Gh, sbWhere.ToString()) + @")AllData
               ";
        }

        /// <summary>
        /// 样品借还字段过滤
        /// </summary>
        public static string BeltedorSampleMainGetSqlBoreField(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh)
        {
            // Renames the borrow aliases to short names and keeps the raw state CallalorJhzt
            // beside its text form Jhzt.
            string sqlString = BeltedorSampleMainGetSqlBore(heKhRequest, Gh);
            StringBuilder sb = new StringBuilder();
            sb.Append(@"
            select
             id
	        ,CallalorJhid ---自动编号
	        ,CallalorYpid ---所属样品
	        ,备注说明 Bjsm
	        ,CallalorJhzt---借还状态
            ,借还状态 Jhzt
	        ,CallalorJhrid---借还人ID
	        ,借还人 Jhr
	        ,借还时间 Jhsj
	        ,CallalorCzrid---操作人ID
	        ,操作人 Czr
	        ,操作时间 Czsj

            ,样品名称 Ypmc
            ,唯一编号 Wybh
            ,样品主图 Ypzt
            ,品番 Pf
            ,原样储位 Yycw
            ,OE编号 Oebh
            ,CallalorSfzcw --是否在储位
            ,是否在储位 Sfzcw
               ,MyRole
               ,MyAdmin
           from(
            " + sqlString + @"
            )Pages 
            ");
            return sb.ToString();
        }

        /// <summary>
        /// 样品借还分页
        /// </summary>
        public static string BeltedorSampleMainGetSqlBorePage(BeltedorEnCrmRequest heKhRequest, GetBeltedor Gh, out int intRecordCount)
        {
            // Uses the same paging and counting as the other two page queries, here over the
            // borrow field query: page 1 with size 15 selects ids 1 to 15.
            if (heKhRequest.beltedorPage <= 0) { heKhRequest.beltedorPage = 1; }
            int pagesIdStart = (heKhRequest.beltedorPage - 1) * heKhRequest.beltedorSize + 1;
            int pagesIdEnd = heKhRequest.beltedorPage * heKhRequest.beltedorSize;
            string sqlFieldResult = BeltedorSampleMainGetSqlBoreField(heKhRequest, Gh);

            intRecordCount = FennoNor.AldaRaData.CountCmd("select count(1) from(" + sqlFieldResult + ")AllRecord");
            StringBuilder sb = new StringBuilder();
            sb.Append(@"
            select * from (
            " + sqlFieldResult + @"
            )Pages where id between " + pagesIdStart + " and " + pagesIdEnd + @"
            ");
            return sb.ToString();
        }
        #endregion
        #endregion
    }
}
