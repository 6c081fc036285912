/*
 * Builds the admin pages for customer contracts and their renewals as HTML strings, and composes
 * the SQL used to list, page and export contracts. HdhContractMain fills the shared HeKhht
 * contract object from the request. It then switches on Hegr.CallalorType to produce one of these:
 * an export form or file, the renewal history, a renewal, receipt, detail, renewal-review or
 * add/edit form, or the main list template. The renewal, receipt, review and add forms embed a
 * script that posts to an admincontract.asmx web method under the site root and reloads the parent
 * page on success. HdhContractMainGetSql builds the filtered contract query,
 * HdhContractMainGetSqlField renames its columns to short aliases, and HdhContractMainGetSqlPage
 * cuts one page out of that and counts all rows. The constructor loads the contract category list
 * that the add form and the list template turn into options, so it must run before
 * HdhContractMain.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using BrimeRix.BeltedorAdmin;

namespace BrimeRix.HdhAdmin
{
    /// <summary>
    /// 合同管理
    /// </summary>
    public class HdhContract
    {
        /// <summary>
        /// Contract entity shared by every branch of HdhContractMain; requestValue fills it first,
        /// and setValue then loads the stored contract for CallalorHtid. Later defaults (number,
        /// reviewer, entry time) are written onto it before rendering, so the order of those
        /// assignments matters.
        /// </summary>
        TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhht  HeKhht = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhht();
        /// <summary>
        /// Key passed to getCallalorFlz in the constructor; changing it changes which category list
        /// ends up in strHtfl.
        /// </summary>
        public string contractHtfl = "donforkhhtdonforhtfl";
        /// <summary>
        /// Pipe-separated contract category list, filled once in the constructor. Both the add form
        /// and the list template split it on '|' into option tags. Left empty, neither builds any
        /// option.
        /// </summary>
        public string strHtfl = "";
        /// <summary>
        /// 构造函数
        /// </summary>
        public HdhContract()
        {
            // Runs once per instance, so every call to HdhContractMain on the same object reuses
            // the same category list.
            strHtfl = TalraRa.PrivaNix.HdhSys.HdhEnCallalorXtflsz.getCallalorFlz(contractHtfl);
        }
        /// <summary>
        /// 合同基础模块
        /// </summary>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string HdhContractMain(TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, TalraRa.PrivaNix.GetBeltedor Gh)
        {
            // Collects the HTML returned to the caller. Branches that hand their output to
            // AldaRaOver or a redirect helper add nothing here, so the returned string can be
            // empty.
            StringBuilder sreStr = new StringBuilder();
            // Must run before the switch, because the renewal, receipt, detail, review and add
            // branches all read HeKhht.CallalorHtid to decide what to load.
            HeKhht.requestValue();
            TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhxx Khxx = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhxx();//客户信息
            // heKhr supplies ParaKhid and the list filters (beltedorGllx, beltedorHtfl,
            // beltedorHtzt, beltedorSslx, beltedorSsz). The export form, the embedded scripts and
            // the default branch's permission check read them, so requestValue must run before any
            // of those reads.
            TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest heKhr = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest();
            heKhr.requestValue();//客户请求对象
            // Reviewer record, loaded by setValue from the contract's CallalorShry in every form
            // branch after that reviewer has been defaulted.
            TalraRa.PrivaNix.BeltedorEnCallalorGlcy rskjsz = new TalraRa.PrivaNix.BeltedorEnCallalorGlcy();//组织结构人员实体
            // Customer contact record, loaded from HeKhht.CallalorKhlxr using the CallalorYh
            // column.
            TalraRa.PrivaNix.BeltedorEnCallalorHysj hdhysj = new TalraRa.PrivaNix.BeltedorEnCallalorHysj();
            // Renewal entity. requestValue must run before setValue, because setValue is called
            // with the CallalorXqid the request supplied.
            TalraRa.PrivaNix.HdhCrm.HdhEnCallalorKhhtxq mkhqxq = new TalraRa.PrivaNix.HdhCrm.HdhEnCallalorKhhtxq(Gh);//客户合同续签
            mkhqxq.requestValue();//合同续签对象请求
            // Fallback reviewer taken from the logged-in admin. It is used whenever a contract's
            // stored CallalorShry is shorter than two characters.
            string strShry = Gh.GhCallalorBeltedor.Glcy.Admin;//默认审核人员
            string strSql = "";
            // Each branch is chosen by the request's CallalorType. Any unknown or missing value
            // falls through to the default branch, which renders the main list page.
            switch (Hegr.CallalorType)
            {
                case "out"://导出数据
                    // Export requires the khhtdc right. Without it the caller gets only the
                    // message and the branch breaks.
                    if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtdc", false))
                    {
                        AldaRaSub.AldaRaFun.AldaRaOver("没有导出数据的权限！"); break;
                    }
                    // Export runs in two steps. The first request renders the export form; when
                    // that form is submitted with CallalorThree set to ok, the file is produced.
                    if (Hegr.CallalorThree == "ok")
                    {
                        // Wraps the list query and repeats id under the column title 编号, so the
                        // exported sheet shows the same filtered rows as the list, with a numbered
                        // first column.
                        strSql = "select id 编号,* from ("
                            + HdhContractMainGetSql(heKhr, Gh) + ")hdhcmsall";
                        // The file name gets the current server date as eight digits (yyyyMMdd)
                        // plus an .xls extension.
                        string strFilename = "客户合同导出" + DateTime.Now.ToString("yyyyMMdd") + ".xls";
                        // Hands the query and file name to the shared export helper. Nothing is
                        // appended to sreStr on this path.
                        BrimeRix.HdhShare.HdhModePub.HdhDataOutHandle(Hegr, Gh, strSql, strFilename); break;
                    }
                    else
                    {
                        // Comma-separated column titles offered on the export form. They match the
                        // Chinese column aliases produced by HdhContractMainGetSql, which is how
                        // the two line up.
                        string heTitCl = "合同编号,合同名称,合同分类,签订日期,客户签订人,我方签订人,生效日期,到期日期,合同金额,已收金额,在欠金额,待审收款,合同附件,合同备注,合同状态,客户名称,客户联系人姓名,客户联系人手机,审核时间,审核人姓名,审核人电话,录入时间,录入人姓名,录入人电话";
                        // Hidden fields carry the current list filters into the export form, so
                        // its second step rebuilds the same query. The customer id comes from
                        // Khxx, which this branch never loads with setValue.
                        string strTll = TalraRa.HdhStruct.BtnSubHide("hdhGllx", heKhr.beltedorGllx.ToString(), "")
                            + TalraRa.HdhStruct.BtnSubHide("hdhHtfl", heKhr.beltedorHtfl.ToString(), "")
                            + TalraRa.HdhStruct.BtnSubHide("hdhHtzt", heKhr.beltedorHtzt.ToString(), "")
                            + TalraRa.HdhStruct.BtnSubHide("hdhSslx", heKhr.beltedorSslx.ToString(), "")
                            + TalraRa.HdhStruct.BtnSubHide("hdhSsz", heKhr.beltedorSsz.ToString(), "")
                            + TalraRa.HdhStruct.BtnSubHide("CallalorKhid", Khxx.CallalorKhid.ToString(), "");
                        // First export step: the shared helper renders the column picker together
                        // with the hidden filter fields.
                        sreStr.Append(BrimeRix.HdhShare.HdhModePub.HdhDataOutWebFace(Hegr, Gh, strTll, heTitCl)); break;
                    }
                case "renewals":
                    // Renders the renewal history table for the contract in the request (see
                    // RenewalsRecord).
                    sreStr.Append(RenewalsRecord(Gh));//续签记录
                    break;
                case "renewal"://续签合同
                    // A renewal needs an existing contract id and the khhtxq right; if either is
                    // missing, the branch stops with the message.
                    if (HeKhht.CallalorHtid.Equals(0) || !TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtxq", false))
                    { AldaRaSub.AldaRaFun.AldaRaOver("您没有续签客户合同的权限！");break; }
                    // Loads the stored contract first, then the renewal period, so that later
                    // defaults can fall back to contract values such as the contact name.
                    HeKhht.setValue(Gh, HeKhht.CallalorHtid);//合同对象赋值
                    mkhqxq.setValue(Gh, mkhqxq.CallalorXqid);//合同续签期数赋值
                    // CallalorXqid of 0 means a new renewal period is being added. Before that is
                    // allowed, the status of the contract's highest-numbered period is read. The
                    // code continues quietly only when that status equals 2.
                    if (mkhqxq.CallalorXqid.Equals(0))
                    {//首次续签根据当前/之前合同来判断
                        // Selects CallalorXqzt of the row whose CallalorSqqs equals the contract's
                        // largest CallalorSqqs. The inner max subquery finds that period number;
                        // the table prefix comes from SjkQz.
                        string strGytime = @"
                            select CallalorXqzt from  " + TalraRa.AllVar.SjkQz() + @"CallalorKhhtxq where CallalorHtid=" + HeKhht.CallalorHtid
                            + @" and CallalorSqqs in(
                            select max(CallalorSqqs) CallalorSqqs from " + TalraRa.AllVar.SjkQz() + @"CallalorKhhtxq where CallalorHtid=" + HeKhht.CallalorHtid
                            + @"
                            )
                            ";
                        // The status field is converted to a number before it is compared with 2.
                        int intLastXqzt = AldaRaSub.AldaRaFun.AldaRaGetNum(FennoNor.AldaRaData.GetFieldValue(strGytime, "CallalorXqzt"));
                        if (!intLastXqzt.Equals(2))
                        {
                            // The message names enum members 3 and 1 of BeltedorXqzt through their
                            // ToString text. The parent page is then pointed at the renewal
                            // history of this contract.
                            string strMsg = @"当前合同的最后一期续签为【" + ((TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorXqzt)3).ToString()
                                + @"】或【" + ((TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorXqzt)1).ToString()
                                + @"】状态，\r\n如果要新增续期，请先删除最后一期的续签！";
                            AldaRaSub.AldaRaVoid.AldaRaParentReload(strMsg, "hdhoa.aspx?CallalorKenbest=contract&CallalorType=renewals&ParaKhid=0&CallalorHtid=" + HeKhht.CallalorHtid.ToString(), "location");
                        }
                    }
                    // An empty "our signer" on the renewal defaults to the logged-in admin's name.
                    if (mkhqxq.CallalorWfqdr.Trim().Length.Equals(0))
                    { mkhqxq.CallalorWfqdr = Gh.GhCallalorBeltedor.Glcy.Admin_Xm; }//默认续签人
                    if (HeKhht.CallalorHtid.Equals(0))
                    {
                        // A contract id of 0 gets a generated number: "HT" followed by the string
                        // that AldaRaGetDateToString(3, 2) returns.
                        HeKhht.CallalorHtbh = "HT" + AldaRaSub.AldaRaFun.AldaRaGetDateToString(3, 2);//合同编号
                    }
                    // A stored reviewer of zero or one character after trimming is replaced by the
                    // logged-in admin.
                    if (HeKhht.CallalorShry.Trim().Length < 2)
                    { HeKhht.CallalorShry = strShry; }//默认合同负责人申请用于审核人员
                    rskjsz.setValue(HeKhht.CallalorShry, "Admin");//审核人员组织结构人员
                    hdhysj.setValue(HeKhht.CallalorKhlxr, "CallalorYh", "", false);//客户联系人异常可能导致合同丢失//绑定用户异常需要验证设置
                    // The form is drawn only for a contract linked to a customer. Otherwise
                    // control falls to the parameter-error message after the block.
                    if (HeKhht.CallalorKhid > 0)
                    {
                        Khxx.setValue(Gh, HeKhht.CallalorKhid);
                        // Stamps the contract's review time with the server clock in the current
                        // culture's default format.
                        HeKhht.CallalorShsj = DateTime.Now.ToString();//审核时间
                        if (mkhqxq.CallalorKhqdr.Trim().Length.Equals(0))
                        { mkhqxq.CallalorKhqdr = HeKhht.CallalorKhlxrxm; }//默认客户签订人
                        TalraRa.HdhStruct.AdminRightTop("", "");
                        #region 续签编辑评审
                        // The opening table uses an invisible first row to fix the column widths
                        // at 120, 200, 120 and the remainder; the rows below rely on that
                        // four-column grid.
                        sreStr.Append(@"<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>" + "\n");
                        // Which fields can be edited depends on rights and on whether the period
                        // is new. The new due date is a date input with khhtlr or khhtxg; its
                        // stored value goes through Convert.ToDateTime into yyyy-MM-dd, as a date
                        // input requires. Amount and received fields can be edited for a new
                        // period (Xqid 0) with khhtlr, khhtxq or khhtxg, or for an existing period
                        // with htjebg. In every other case a hidden input keeps the value posted
                        // and the value is shown as text. The onkeyup pattern keeps leading digits
                        // with up to two decimals, so typing 12.345a leaves 12.34.
                        sreStr.Append(@"
                            <tr style='height:1px;overflow:hidden;padding:0px;'>
                            <td width='120' style='padding:0px;height:1px;'></td><td width='200' style='padding:0px;height:1px;'></td>
                            <td width='120' style='padding:0px;height:1px;'></td><td style='padding:0px;height:1px;'></td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>合同编号:</span></td>
                            <td id='hdhKhmc' colspan = '3' >" + HeKhht.CallalorHtbh + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>开始日期:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorSxrq + @"</td>
                            <td class='xhx' ><span>到期日期:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorDqrq + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>合同总金额:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorHtje + @"</td>
                            <td class='xhx' ><span>合同已收款:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorYsje + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>新到期日期*:</span></td>
                            <td id='hdhKhmc' colspan = '3' >
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxg", false)
                                 ? "<input class='layui-input' type='date' name='CallalorXqjs' id='hdhXqjs' required value='" + (mkhqxq.CallalorXqjs.Length > 0 ? Convert.ToDateTime(mkhqxq.CallalorXqjs).ToString("yyyy-MM-dd") : "") + "'>"
                                 : "<input type='hidden' name='CallalorXqjs' id='hdhXqjs'  value='" + (mkhqxq.CallalorXqjs.Length > 0 ? Convert.ToDateTime(mkhqxq.CallalorXqjs).ToString("yyyy-MM-dd") : "") + "'>" + mkhqxq.CallalorXqjs)
                + @"
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>续签总金额*:</span></td>
                            <td id='hdhKhmc'>
                             " + (((TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxq,khhtxg", false) && mkhqxq.CallalorXqid.Equals(0))
                                   || (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "htjebg", false) && mkhqxq.CallalorXqid > 0))
                                ? "<input class='layui-input'  type='text' name='CallalorXqje' id='hdhXqje' value='" + mkhqxq.CallalorXqje.ToString() + "' onkeyup=\"value=value.replace(/^\\D*(\\d*(?:\\.\\d{0,2})?).*$/g,'$1')\"    >"
                                : ("<input type='hidden' name='CallalorXqje' id='hdhXqje'  value='" + mkhqxq.CallalorXqje.ToString() + "'>" + mkhqxq.CallalorXqje.ToString()))
                + @"
                             </td>
                            <td class='xhx' ><span>续签已收款*:</span></td>
                            <td id='hdhKhmc'>
                             " + (((TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxq,khhtxg", false) && mkhqxq.CallalorXqid.Equals(0))
                                   || (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "htjebg", false) && mkhqxq.CallalorXqid > 0))
                                ? "<input class='layui-input' type='text' name='CallalorXqsk' id='hdhXqsk' value='" + mkhqxq.CallalorXqsk.ToString() + "' onkeyup=\"value=value.replace(/^\\D*(\\d*(?:\\.\\d{0,2})?).*$/g,'$1')\" >"
                                : ("<input type='hidden' name='CallalorXqsk' id='hdhXqsk'  value='" + mkhqxq.CallalorXqsk.ToString() + "'>" + mkhqxq.CallalorXqsk.ToString()))
                + @"
                             </td>
                            </tr>
                             <tr>
                            <td class='xhx'><span>合同续签备注*:</span></td>
                            <td colspan = '3' >
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                "khhtlr,khhtxq,khhtxg", false)
                                ? "<textarea name='CallalorXqbj' id='hdhXqbj' placeholder='请输入内容' class='layui-textarea'>" + mkhqxq.CallalorXqbj + "</textarea>"
                                : ("<input type='hidden' name='CallalorHtbj' id='hdhHtbj'  value='" + HeKhht.CallalorHtbj + "'>" + HeKhht.CallalorHtbj))
                + @"
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>客户联系人*:</span></td>
                            <td id='hdhKhmc'>
                             <input class='layui-input' type='text' name='CallalorKhqdr' id='hdhKhqdr' required value='" + mkhqxq.CallalorKhqdr + @"'>
                             </td>
                            <td class='xhx' ><span>我司联系人*:</span></td>
                            <td id='hdhKhmc'>
                             <input class='layui-input' type='text' name='CallalorWfqdr' id='hdhWfqdr' required value='" + mkhqxq.CallalorWfqdr + @"'>
                             </td>
                            </tr>
                            ");
                        // Closes the details table; the submit controls follow in a separate
                        // table.
                        sreStr.Append("</table>\n");
                        sreStr.Append("<div class='hdhmarginbottom50'></div>");
                        sreStr.Append(@"<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>" + "\n");
                        // The button calls hdhrenewalsave, defined in the script added below; it
                        // reads the inputs by their id attributes.
                        sreStr.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='hdhrenewalsave()' class='antjk'></td></tr>\n");
                        // Hidden renewal keys read by the script. hdhHtid comes from the renewal
                        // object, so the posted contract id is the one the renewal holds.
                        sreStr.Append("<input type='hidden' name='hdhHtid' id='hdhHtid' value='" + mkhqxq.CallalorHtid.ToString() + "' />");
                        sreStr.Append("<input type='hidden' name='hdhXqid' id='hdhXqid' value='" + mkhqxq.CallalorXqid.ToString() + "' />");
                        // The reviewer and review time are written out as hidden fields, but the
                        // save script does not read them.
                        sreStr.Append("<input type='hidden' name='hdhShry' id='hdhShry' value='" + mkhqxq.CallalorShry + "' />");
                        sreStr.Append("<input type='hidden' name='hdhShsj' id='hdhShsj' value='" + mkhqxq.CallalorShsj + "' />");
                        sreStr.Append("</table>\n");
                        #endregion
                        #region 处理js
                        // Client-side save: rejects a negative contract id, a due date under four
                        // characters, or an empty signer name, and turns empty amounts into 0. It
                        // then posts the fields, with ParaKhid embedded at render time, to
                        // HdhRenewalSave. The alert shows result.result, and the parent page
                        // reloads only when result.status is the string 'true'.
                        sreStr.Append(@"
                     <script>
                    //保存续签合同数据
                    function hdhrenewalsave(){
                    var  hdhXqid = $('#hdhXqid').val();	//int  自动编号
                    var  hdhHtid = $('#hdhHtid').val();	//int  所属合同
                    if(hdhHtid<0){layer.alert('合同操作异常',function(index){layer.close(index);});return false;}
                    var  hdhXqjs = $('#hdhXqjs').val();	//date  续期结束
                    if(hdhXqjs.length<4){layer.alert('合同续签新到期日期未正确填写！',function(index){layer.close(index);});return false;}
                    var  hdhXqje = $('#hdhXqje').val();	//numeric  续期金额
                    if(hdhXqje.length==0){hdhXqje=0;}
                    var  hdhXqsk = $('#hdhXqsk').val();	//numeric  续期收款
                    if(hdhXqsk.length==0){hdhXqsk=0;}
                    var  hdhKhqdr = $('#hdhKhqdr').val();	//nvarchar  客户签订人
                    if(hdhKhqdr.length<1){layer.alert('请正确填写客户合同续签人的名字！',function(index){layer.close(index);});return false;}
                    var  hdhWfqdr = $('#hdhWfqdr').val();	//nvarchar  我方签订人
                    if(hdhWfqdr.length<1){layer.alert('请正确填写我司合同续签人的名字！',function(index){layer.close(index);});return false;}
                    var  hdhXqbj = $('#hdhXqbj').val();	////string  续签备注
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/admincontract.asmx/HdhRenewalSave',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                         ParaKhid:" + heKhr.ParaKhid.ToString() + @",
                         CallalorXqid :hdhXqid,	//int  自动编号
                         CallalorHtid :hdhHtid,	//int  所属合同
                         CallalorXqjs :hdhXqjs,	//date  续期结束
                         CallalorXqje :hdhXqje,	//numeric  续期金额
                         CallalorXqsk :hdhXqsk,	//numeric  续期收款
                         CallalorKhqdr :hdhKhqdr,	//nvarchar  客户签订人
                         CallalorWfqdr :hdhWfqdr,	//nvarchar  我方签订人
                         CallalorXqbj :hdhXqbj,	////string  续签备注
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
                        #endregion
                        break;
                    }
                    // Reached when the contract has no customer id greater than 0, so no form is
                    // drawn.
                    AldaRaSub.AldaRaFun.AldaRaOver("合同参数错误！");
                    break;
                case "receive"://合同到款
                    // Uses the same khhtxq right and message as the renewal branch. Unlike
                    // renewal, it does not require a contract id or check the last period's
                    // status.
                    if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtxq", false))
                    { AldaRaSub.AldaRaFun.AldaRaOver("您没有续签客户合同的权限！"); break; }
                    // Load order and defaults match the renewal branch: contract, then renewal
                    // period, then signer, number and reviewer fallbacks.
                    HeKhht.setValue(Gh, HeKhht.CallalorHtid);//合同对象赋值
                    mkhqxq.setValue(Gh, mkhqxq.CallalorXqid);//合同续签期数赋值
                    if (mkhqxq.CallalorWfqdr.Trim().Length.Equals(0))
                    { mkhqxq.CallalorWfqdr = Gh.GhCallalorBeltedor.Glcy.Admin_Xm; }//默认续签人
                    if (HeKhht.CallalorHtid.Equals(0))
                    {
                        HeKhht.CallalorHtbh = "HT" + AldaRaSub.AldaRaFun.AldaRaGetDateToString(3, 2);//合同编号
                    }
                    if (HeKhht.CallalorShry.Trim().Length < 2)
                    { HeKhht.CallalorShry = strShry; }//默认合同负责人申请用于审核人员
                    rskjsz.setValue(HeKhht.CallalorShry, "Admin");//审核人员组织结构人员
                    hdhysj.setValue(HeKhht.CallalorKhlxr, "CallalorYh", "", false);//客户联系人
                    // As in the renewal branch, the receipt form is drawn only for a contract
                    // linked to a customer.
                    if (HeKhht.CallalorKhid > 0)
                    {
                        Khxx.setValue(Gh, HeKhht.CallalorKhid);
                        HeKhht.CallalorShsj = DateTime.Now.ToString();//审核时间
                        if (mkhqxq.CallalorKhqdr.Trim().Length.Equals(0))
                        { mkhqxq.CallalorKhqdr = HeKhht.CallalorKhlxrxm; }//默认客户签订人
                        TalraRa.HdhStruct.AdminRightTop("", "");
                        #region 合同到款
                        sreStr.Append(@"<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>" + "\n");
                        // The receipt form shows the contract's number, dates and amounts
                        // read-only, followed by an amount input (hdhHtdk, starting at 0, limited
                        // to two decimals by the same keyup pattern) and a remark area.
                        sreStr.Append(@"
                            <tr style='height:1px;overflow:hidden;padding:0px;'>
                            <td width='120' style='padding:0px;height:1px;'></td><td width='200' style='padding:0px;height:1px;'></td>
                            <td width='120' style='padding:0px;height:1px;'></td><td style='padding:0px;height:1px;'></td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>合同编号:</span></td>
                            <td id='hdhKhmc' colspan = '3' >" + HeKhht.CallalorHtbh + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>开始日期:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorSxrq + @"</td>
                            <td class='xhx' ><span>到期日期:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorDqrq + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>合同总金额:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorHtje + @"</td>
                            <td class='xhx' ><span>合同已收款:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorYsje + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>新到合同款*:</span></td>
                            <td id='hdhKhmc' colspan = '3' >
                             <input class='layui-input'  type='text' id='hdhHtdk' value='0' onkeyup=""value=value.replace(/^\D*(\d*(?:\.\d{0,2})?).*$/g,'$1')""    >
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>备注:</span></td>
                            <td colspan = '3' >
                             <textarea name='CallalorXqbj' id='hdhXqbj' placeholder='请输入内容' class='layui-textarea'></textarea>
                            </td>
                            </tr>
                            ");
                        sreStr.Append("</table>\n");
                        sreStr.Append("<div class='hdhmarginbottom50'></div>");
                        sreStr.Append(@"<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>" + "\n");
                        // The button calls the hdhrenewalsave defined in the script below. Only
                        // hdhHtid is written as a hidden key here.
                        sreStr.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='hdhrenewalsave()' class='antjk'></td></tr>\n");
                        sreStr.Append("<input type='hidden' name='hdhHtid' id='hdhHtid' value='" + mkhqxq.CallalorHtid.ToString() + "' />");
                        sreStr.Append("</table>\n");
                        #endregion
                        #region 处理js
                        // The same script text as the renewal branch, posting to HdhRenewalSave.
                        // It reads elements by id, including ones that only the renewal form
                        // defines.
                        sreStr.Append(@"
                     <script>
                    //保存续签合同数据
                    function hdhrenewalsave(){
                    var  hdhXqid = $('#hdhXqid').val();	//int  自动编号
                    var  hdhHtid = $('#hdhHtid').val();	//int  所属合同
                    if(hdhHtid<0){layer.alert('合同操作异常',function(index){layer.close(index);});return false;}
                    var  hdhXqjs = $('#hdhXqjs').val();	//date  续期结束
                    if(hdhXqjs.length<4){layer.alert('合同续签新到期日期未正确填写！',function(index){layer.close(index);});return false;}
                    var  hdhXqje = $('#hdhXqje').val();	//numeric  续期金额
                    if(hdhXqje.length==0){hdhXqje=0;}
                    var  hdhXqsk = $('#hdhXqsk').val();	//numeric  续期收款
                    if(hdhXqsk.length==0){hdhXqsk=0;}
                    var  hdhKhqdr = $('#hdhKhqdr').val();	//nvarchar  客户签订人
                    if(hdhKhqdr.length<1){layer.alert('请正确填写客户合同续签人的名字！',function(index){layer.close(index);});return false;}
                    var  hdhWfqdr = $('#hdhWfqdr').val();	//nvarchar  我方签订人
                    if(hdhWfqdr.length<1){layer.alert('请正确填写我司合同续签人的名字！',function(index){layer.close(index);});return false;}
                    var  hdhXqbj = $('#hdhXqbj').val();	////string  续签备注
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/admincontract.asmx/HdhRenewalSave',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                         ParaKhid:" + heKhr.ParaKhid.ToString() + @",
                         CallalorXqid :hdhXqid,	//int  自动编号
                         CallalorHtid :hdhHtid,	//int  所属合同
                         CallalorXqjs :hdhXqjs,	//date  续期结束
                         CallalorXqje :hdhXqje,	//numeric  续期金额
                         CallalorXqsk :hdhXqsk,	//numeric  续期收款
                         CallalorKhqdr :hdhKhqdr,	//nvarchar  客户签订人
                         CallalorWfqdr :hdhWfqdr,	//nvarchar  我方签订人
                         CallalorXqbj :hdhXqbj,	////string  续签备注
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
                        #endregion
                        break;
                    }
                    // Reached when the contract has no customer id greater than 0.
                    AldaRaSub.AldaRaFun.AldaRaOver("合同参数错误！");
                    break;
                case "detail"://查看合同信息
                    // The detail view loads the contract and applies the same number and reviewer
                    // defaults before showing values as plain text.
                    HeKhht.setValue(Gh, HeKhht.CallalorHtid);
                    if (HeKhht.CallalorHtid.Equals(0))
                    {
                        HeKhht.CallalorHtbh = "HT" + AldaRaSub.AldaRaFun.AldaRaGetDateToString(3, 2);//合同编号
                    }
                    if (HeKhht.CallalorShry.Trim().Length < 2)
                    { HeKhht.CallalorShry = strShry; }//默认合同负责人申请用于审核人员
                    rskjsz.setValue(HeKhht.CallalorShry, "Admin");//审核人员组织结构人员
                    hdhysj.setValue(HeKhht.CallalorKhlxr, "CallalorYh", "", false);//客户联系人
                    // A contract without a linked customer falls back to the customer id passed in
                    // the request's ParaKhid.
                    if (HeKhht.CallalorKhid > 0)
                    { Khxx.setValue(Gh, HeKhht.CallalorKhid); }
                    else
                    { Khxx.setValue(Gh, heKhr.ParaKhid); }
                    // An entry time shorter than eight characters is treated as missing and
                    // replaced by now, formatted as yyyy-MM-ddTHH:mm.
                    if (HeKhht.CallalorLrsj.Trim().Length < 8)
                    { HeKhht.CallalorLrsj = DateTime.Now.ToString("yyyy-MM-ddTHH:mm"); }//录入时间
                    // An empty contact falls back to the customer's CallalorGjr value.
                    if (HeKhht.CallalorKhlxr.Trim().Length.Equals(0))
                    { HeKhht.CallalorKhlxr = Khxx.CallalorGjr; }//如果没有默认当前跟进人是客户联系人
                    {
                        TalraRa.HdhStruct.AdminRightTop("", "");
                        #region 合同编辑评审
                        sreStr.Append(@"<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>" + "\n");
                        // A read-only layout: every value is concatenated into the cells as text,
                        // with no inputs and no script, so nothing can be posted from this view.
                        sreStr.Append(@"
                            <tr>
                            <td class='xhx' width='120' ><span>客户名称:*</span></td>
                            <td id='hdhKhmc' colspan = '2' >" + Khxx.CallalorKhmc + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>客户联系人:*</span></td>
                            <td colspan = '2' >" + (HeKhht.CallalorKhlxrxm) + @"</td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>合同分类:*</span></td>
                            <td colspan = '2' >
                            " + HeKhht.CallalorHtfl + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>合同名称:*</span></td>
                            <td colspan = '2' >
                             " + HeKhht.CallalorHtmc + @"
                           </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>合同编号:*</span></td>
                            <td colspan = '2' >
                             " + HeKhht.CallalorHtbh + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>生效日期:*</span></td>
                            <td colspan = '2' >
                             " + HeKhht.CallalorSxrq + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>到期日期:*</span></td>
                            <td colspan = '2' >
                             " + HeKhht.CallalorDqrq + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>合同金额:*</span></td>
                            <td colspan = '2' >
                             " + HeKhht.CallalorHtje + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>客户签订人:*</span></td>
                            <td colspan = '2' >
                             " + HeKhht.CallalorKhqdr + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>我方签订人:*</span></td>
                            <td colspan = '2' >
                             " + HeKhht.CallalorWfqdr + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>合同签订日期:*</span></td>
                            <td colspan = '2' >
                             " + HeKhht.CallalorQdrq + @"
                            </td>
                            </tr>
                             <tr>
                            <td class='xhx'><span>合同备注:</span></td>
                            <td colspan = '2' >
                             " + HeKhht.CallalorHtbj + @"
                            </td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>审核状态:*</span></td>
                            <td colspan = '2' > " + HeKhht.CallalorHtztm + @" </td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>审核人员:*</span></td>
                            <td colspan = '2' > " + HeKhht.CallalorShrxm + @" </td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>审核时间:*</span></td>
                            <td colspan = '2' > " + HeKhht.CallalorShsj + @" </td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>录入人员:*</span></td>
                            <td colspan = '2' > " + HeKhht.CallalorLrrxm + @" </td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>录入时间:*</span></td>
                            <td colspan = '2' > " + HeKhht.CallalorLrsj + @" </td>
                            </tr>
                            ");
                        sreStr.Append("</table><div class='hdhmarginbottom50'></div>\n");
                        #endregion
                        break;
                    }
                case "renewalaudit"://续期合同审核
                    // Reviewing a renewal requires the khhtsh right.
                    if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtsh", false))
                    { AldaRaSub.AldaRaFun.AldaRaOver("您没有合同审核的权限！"); break; }
                    HeKhht.setValue(Gh, HeKhht.CallalorHtid);//合同对象赋值
                    mkhqxq.setValue(Gh, mkhqxq.CallalorXqid);//合同续签期数赋值
                    if (mkhqxq.CallalorWfqdr.Trim().Length.Equals(0))
                    { mkhqxq.CallalorWfqdr = Gh.GhCallalorBeltedor.Glcy.Admin_Xm; }//默认续签人
                    if (HeKhht.CallalorHtid.Equals(0))
                    {
                        HeKhht.CallalorHtbh = "HT" + AldaRaSub.AldaRaFun.AldaRaGetDateToString(3, 2);//合同编号
                    }
                    if (HeKhht.CallalorShry.Trim().Length < 2)
                    { HeKhht.CallalorShry = strShry; }//默认合同负责人申请用于审核人员
                    rskjsz.setValue(HeKhht.CallalorShry, "Admin");//审核人员组织结构人员
                    hdhysj.setValue(HeKhht.CallalorKhlxr, "CallalorYh", "", false);//客户联系人异常可能导致合同丢失//绑定用户异常需要验证设置
                    // The review form needs an existing renewal period (Xqid greater than 0);
                    // otherwise the review parameter-error message is shown.
                    if (mkhqxq.CallalorXqid > 0)
                    {
                        //审核状态
                        StringBuilder sreXqzt = new StringBuilder();
                        sreXqzt.Append("<select name='hdhXqzt' id='hdhXqzt' size=1>");
                        // Iterates the BeltedorXqzt values as int, which unboxes each one and so
                        // relies on that enum having int as its underlying type. The option that
                        // matches the stored status is marked selected.
                        foreach (int temp in Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorXqzt)))
                        {
                            sreXqzt.Append("<option value='" + temp.ToString() + "' " + (mkhqxq.CallalorXqzt.Equals(temp) ? " selected " : "") + " >"
                                + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorXqzt), temp) + "</option>");
                        }
                        sreXqzt.Append("</select>");
                        // Loads the customer linked to the contract; here it is not guarded by a
                        // customer-id check as in the renewal branch.
                        Khxx.setValue(Gh, HeKhht.CallalorKhid);
                        HeKhht.CallalorShsj = DateTime.Now.ToString();//审核时间
                        if (mkhqxq.CallalorKhqdr.Trim().Length.Equals(0))
                        { mkhqxq.CallalorKhqdr = HeKhht.CallalorKhlxrxm; }//默认客户签订人
                        TalraRa.HdhStruct.AdminRightTop("", "");
                        #region 续签审核评审
                        sreStr.Append(@"<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>" + "\n");
                        // The review layout shows renewal values as text. Only the status select
                        // can be changed. CallalorXqjs has " 0:00:00" removed, so a midnight
                        // timestamp displays as its date alone while any other time stays
                        // unchanged. The remark row shows the contract's remark, not the
                        // renewal's.
                        sreStr.Append(@"
                            <tr style='height:1px;overflow:hidden;padding:0px;'>
                            <td width='120' style='padding:0px;height:1px;'></td><td width='200' style='padding:0px;height:1px;'></td>
                            <td width='120' style='padding:0px;height:1px;'></td><td style='padding:0px;height:1px;'></td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>合同编号:</span></td>
                            <td id='hdhKhmc' colspan = '3' >" + HeKhht.CallalorHtbh + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>开始日期:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorSxrq + @"</td>
                            <td class='xhx' ><span>到期日期:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorDqrq + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>合同总金额:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorHtje + @"</td>
                            <td class='xhx' ><span>合同已收款:</span></td>
                            <td id='hdhKhmc'>" + HeKhht.CallalorYsje + @"</td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>续期合同审核:</span></td>
                            <td id='hdhKhmc' colspan = '3' >
                             " + sreXqzt.ToString() + @"
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>新到期日期:</span></td>
                            <td id='hdhKhmc' colspan = '3' >
                             " + mkhqxq.CallalorXqjs.Replace(" 0:00:00", "") + @"
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>续签总金额:</span></td>
                            <td id='hdhKhmc'>
                             " + mkhqxq.CallalorXqje + @"
                             </td>
                            <td class='xhx' ><span>续签已收款*:</span></td>
                            <td id='hdhKhmc'>
                             " + mkhqxq.CallalorXqsk + @"
                             </td>
                            </tr>
                             <tr>
                            <td class='xhx'><span>合同续签备注:</span></td>
                            <td colspan = '3' >
                             " + HeKhht.CallalorHtbj + @"
                            </td>
                            </tr>
                            <tr>
                            <td class='xhx' ><span>客户联系人*:</span></td>
                            <td id='hdhKhmc'>
                             " + mkhqxq.CallalorKhqdr + @"
                             </td>
                            <td class='xhx' ><span>我司联系人*:</span></td>
                            <td id='hdhKhmc'>
                             " + mkhqxq.CallalorWfqdr + @"
                             </td>
                            </tr>
                            ");
                        sreStr.Append("</table>\n");
                        sreStr.Append(@"<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>" + "\n");
                        sreStr.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='审核合同' onclick='hdhrenewalsave()' class='antjk'></td></tr>\n");
                        sreStr.Append("<input type='hidden' name='hdhHtid' id='hdhHtid' value='" + mkhqxq.CallalorHtid.ToString() + "' />");
                        sreStr.Append("<input type='hidden' name='hdhXqid' id='hdhXqid' value='" + mkhqxq.CallalorXqid.ToString() + "' />");
                        // Reviewer and review time are fixed at render time: the logged-in admin's
                        // name and the server clock. They are posted unchanged when the review is
                        // submitted.
                        sreStr.Append("<input type='hidden' name='hdhShry' id='hdhShry' value='" + Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "' />");
                        sreStr.Append("<input type='hidden' name='hdhShsj' id='hdhShsj' value='" + DateTime.Now.ToString() + "' />");
                        sreStr.Append("</table>\n");
                        sreStr.Append("<div class='hdhmarginbottom50'></div>");
                        #endregion
                        #region 处理js
                        // Posts the renewal id, contract id, selected status, reviewer and review
                        // time to HdhRenewalAudit. There is no client-side validation; the parent
                        // page reloads when result.status is 'true'.
                        sreStr.Append(@"
                     <script>
                    //保存续签合同数据
                    function hdhrenewalsave(){
                    var  hdhXqid = $('#hdhXqid').val();	//int  自动编号
                    var  hdhHtid = $('#hdhHtid').val();	//int  所属合同
                    if(hdhHtid<0){layer.alert('合同操作异常',function(index){layer.close(index);});return false;}
                    var  hdhXqzt = $('#hdhXqzt').val();	//int  合同状态
                    var  hdhShry = $('#hdhShry').val();  //nvarchar审核人员
                    var  hdhShsj = $('#hdhShsj').val();  //datetime审核时间
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/admincontract.asmx/HdhRenewalAudit',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                         CallalorXqid :hdhXqid,	//int  自动编号
                         CallalorHtid :hdhHtid,	//int  所属合同
                         CallalorXqzt :hdhXqzt,	//int  合同状态
                         CallalorShry :hdhShry,  //nvarchar审核人员
                         CallalorShsj :hdhShsj  //datetime审核时间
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
                        #endregion
                        break;
                    }
                    // Shown when the renewal id is not greater than 0.
                    AldaRaSub.AldaRaFun.AldaRaOver("续期合同审核参数错误！");
                    break;
                case "add"://新增或修改合同
                    // Adding a new contract (id 0) requires khhtlr. Editing an existing one is not
                    // gated here; its fields are later rendered editable only for khhtlr or
                    // khhtxg.
                    if (HeKhht.CallalorHtid.Equals(0) && !TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtlr", false))
                    { AldaRaSub.AldaRaFun.AldaRaOver("您没有新增客户合同的权限！"); }
                    // Loads the stored contract. The defaults below fill only the fields a new
                    // contract leaves empty.
                    HeKhht.setValue(Gh, HeKhht.CallalorHtid);//合同对象赋值
                    if (HeKhht.CallalorHtid.Equals(0))
                    {
                        HeKhht.CallalorHtbh = "HT" + AldaRaSub.AldaRaFun.AldaRaGetDateToString(3, 2);//合同编号
                    }
                    if (HeKhht.CallalorShry.Trim().Length < 2)
                    { HeKhht.CallalorShry = strShry; }//默认合同负责人申请用于审核人员
                    rskjsz.setValue(HeKhht.CallalorShry, "Admin");//审核人员组织结构人员
                    hdhysj.setValue(HeKhht.CallalorKhlxr, "CallalorYh", "", false);//客户联系人//绑定用户异常需要验证设置
                    // An existing contract keeps its own customer. A new one takes the customer id
                    // from ParaKhid, which is how a contract started from a customer page is
                    // pre-linked.
                    if (HeKhht.CallalorKhid > 0)
                    { Khxx.setValue(Gh, HeKhht.CallalorKhid); }
                    else
                    { Khxx.setValue(Gh, heKhr.ParaKhid); }
                    if (HeKhht.CallalorLrsj.Trim().Length < 8)
                    { HeKhht.CallalorLrsj = DateTime.Now.ToString("yyyy-MM-ddTHH:mm"); }//录入时间
                    // A missing signing date (fewer than eight characters) defaults to today as
                    // yyyy-MM-dd, the format a date input expects.
                    if (HeKhht.CallalorQdrq.Trim().Length < 8)
                    { HeKhht.CallalorQdrq = DateTime.Now.ToString("yyyy-MM-dd"); }//签订日期
                    // Unlike the other defaults, the review time is overwritten with now on every
                    // render of the form.
                    HeKhht.CallalorShsj = DateTime.Now.ToString();//审核时间
                    if (HeKhht.CallalorKhlxr.Trim().Length.Equals(0))
                    { HeKhht.CallalorKhlxr = Khxx.CallalorGjr; }//如果没有默认当前跟进人是客户联系人
                    // The contact select always starts with an empty "请选择" option. The save script
                    // rejects a contact value shorter than three characters, so that empty choice
                    // cannot be submitted.
                    StringBuilder sreJHY = new StringBuilder();
                    sreJHY.Append("<select size=1 name='CallalorKhlxr' id='hdhKhlxr'>");
                    sreJHY.Append("<option value='' >请选择</option>");
                    // Contact options are loaded only once a customer is known; with customer id 0
                    // the select holds just the placeholder.
                    if (Khxx.CallalorKhid > 0)
                    {
                        // Lists the users bound to the customer through CallalorBdkhid. Each
                        // option's value is CallalorYh, and its text is name(phone).
                        strSql = "select CallalorYh,CallalorXm,CallalorSj from " + TalraRa.AllVar.SjkQz() + "CallalorHysj where CallalorBdkhid=" + Khxx.CallalorKhid.ToString();
                        // The using block disposes the DataTable once the options are built.
                        using (DataTable dtJlxr = FennoNor.AldaRaData.GetDataTable(strSql))
                        {
                            foreach (DataRow hdhdr in dtJlxr.Rows)
                            {
                                string strCallalorYh = AldaRaSub.AldaRaFun.AldaRaObjectToString(hdhdr["CallalorYh"]);
                                string strCallalorXm = AldaRaSub.AldaRaFun.AldaRaObjectToString(hdhdr["CallalorXm"]);
                                string strCallalorSj = AldaRaSub.AldaRaFun.AldaRaObjectToString(hdhdr["CallalorSj"]);
                                // The option whose CallalorYh equals the contract's contact is
                                // marked selected, so an existing contract reopens with its
                                // contact chosen.
                                sreJHY.Append("<option value='" + strCallalorYh + "' " + (HeKhht.CallalorKhlxr.Equals(strCallalorYh) ? " selected " : "") + ">" + strCallalorXm + "(" + strCallalorSj + ")</option>");
                            }
                        }
                    }
                    sreJHY.Append("</select>");
                    StringBuilder sreHtfl = new StringBuilder();
                    // The category select is required. Its options come from splitting strHtfl on
                    // '|': "A|B" gives two options, and a doubled pipe gives an empty one.
                    sreHtfl.Append("<select size=1 name='CallalorHtfl' id='hdhHtfl' required>");

                    if (strHtfl.Trim().Length > 0)
                    {
                        string[] strarftfl = strHtfl.Split('|');
                        for (int hdhi = 0; hdhi < strarftfl.Length; hdhi++)
                        {
                            string hdhtrim = strarftfl[hdhi];
                            // The category stored on the contract is preselected when it matches
                            // one of the split values exactly.
                            sreHtfl.Append("<option value='" + hdhtrim + "' " + (HeKhht.CallalorHtfl.Equals(hdhtrim) ? " selected " : "") + ">" + hdhtrim + "</option>");
                        }
                    }

                    sreHtfl.Append("</select>");
                    if (HeKhht.CallalorHtid.Equals(0))
                    {
                        // New contracts start with status 2. Existing ones keep their stored
                        // status.
                        HeKhht.CallalorHtzt = 2;//合同状态
                    }

                    StringBuilder sreHtzt = new StringBuilder();
                    // Only holders of khhtsh can pick the status, from every BeltedorHtzt value.
                    // Others get a hidden input with id hdhHtzt and the enum name as text;
                    // Enum.GetName returns null for an undefined value, which the concatenation
                    // turns into nothing.
                    if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtsh", false))
                    {
                        //合同状态
                        sreHtzt.Append("<select size=1 name='CallalorHtzt' id='hdhHtzt' required>");
                        foreach (int temp in Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorHtzt)))
                        {
                            sreHtzt.Append("<option value='" + temp.ToString() + "' " + (HeKhht.CallalorHtzt.Equals(temp) ? " selected " : "") + ">"
                                + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorHtzt), temp) + "</option>");
                        }
                        sreHtzt.Append("</select>");
                    }
                    else
                    {
                        // The hidden input still carries id hdhHtzt, so the save script's status
                        // check passes for users without the review right.
                        sreHtzt.Append("<input type='hidden' name='hdhHtzt' id='hdhHtzt' value='" + HeKhht.CallalorHtzt.ToString() + "'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorHtzt), HeKhht.CallalorHtzt));
                    }
                    TalraRa.HdhStruct.AdminRightTop("", "");
                    #region 客户详情评审
                    sreStr.Append(@"<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>" + "\n");
                    // The customer row shows a "选择客户" button only when no customer came from the
                    // request and the user has khhtlr or khhtxg. The hidden hdhKhid prefers
                    // ParaKhid over the stored customer. Every other field follows the same rule:
                    // with khhtlr or khhtxg it is an input; otherwise it is a hidden input plus
                    // text, so the script can still read it by id. The amount is editable for a
                    // new contract with khhtlr, or for an existing one with htjebg.
                    sreStr.Append(@"
                            <tr>
                            <td class='xhx' width='120' ><span>客户名称:*</span></td>
                            <td id='hdhKhmc'>" + Khxx.CallalorKhmc + @"</td>
                            <td width='200'>" + (heKhr.ParaKhid.Equals(0)
                                                     && TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                                   "khhtlr,khhtxg", false)
                         ? " <input type='button' class='layui-btn' value='选择客户' onclick=\"HdhOpenOrClose(\'hdhchoicekh\')\" />"
                         : "")
                          + @"<input class='layui-input' type='hidden' name='CallalorKhid' required id='hdhKhid' value='" + (heKhr.ParaKhid > 0 ? heKhr.ParaKhid : HeKhht.CallalorKhid).ToString() + @"' ></td>
                            </tr>
                            <tr>
                            <td class='xhx'><span>客户联系人:*</span></td>
                            " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxg", false)
                            ? @"
                            <td >" + sreJHY.ToString() + @"</td>
                            <td width='200'><a onclick='$(""#hdhchoicekhlxr"").css(""display"",""block"");' class='layui-btn'>绑定新的联系人</a> </td>
                            "
                            : ("<td colspan = '2' ><input type='hidden' name='CallalorKhlxr' id='hdhKhlxr'  value='" + HeKhht.CallalorKhlxr + "'>" + (HeKhht.CallalorKhlxrxm) + "</td>")) + @"
                            </tr>
                            <tr >
                            <td class='xhx'><span>合同分类:*</span></td>
                            <td colspan = '2' >
                            " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxg", false) ? sreHtfl.ToString() : ("<input type='hidden' name='CallalorWtfl' id='hdhHtfl'  value='" + HeKhht.CallalorHtfl + "'>" + HeKhht.CallalorHtfl)) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>合同名称:*</span></td>
                            <td colspan = '2' >
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                      "khhtlr,khhtxg", false)
                                           ? "<input class='layui-input' type='text' name='CallalorHtmc' id='hdhHtmc' required  value='" + HeKhht.CallalorHtmc + "'>"
                                           : ("<input type='hidden' name='CallalorHtmc' id='hdhHtmc'  value='" + HeKhht.CallalorHtmc + "'>" + HeKhht.CallalorHtmc)) + @"
                           </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>合同编号:*</span></td>
                            <td colspan = '2' >
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxg", false)
                                       ? "<input class='layui-input' type='text' name='CallalorHtbh' id='hdhHtbh' required value='" + HeKhht.CallalorHtbh + "'>"
                                       : ("<input type='hidden' name='CallalorHtbh' id='hdhHtbh'  value='" + HeKhht.CallalorHtbh + "'>" + HeKhht.CallalorHtbh)) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>生效日期:*</span></td>
                            <td colspan = '2' >
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxg", false)
                                            ? "<input class='layui-input' type='date' name='CallalorSxrq' id='hdhSxrq' required value='" + HeKhht.CallalorSxrq + "'>"
                                            : ("<input type='hidden' name='CallalorSxrq' id='hdhSxrq'  value='" + HeKhht.CallalorSxrq + "'>" + HeKhht.CallalorSxrq)) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>到期日期:*</span></td>
                            <td colspan = '2' >
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxg", false)
                                             ? "<input class='layui-input' type='date' name='CallalorDqrq' id='hdhDqrq' required value='" + HeKhht.CallalorDqrq + "'>"
                                             : ("<input type='hidden' name='CallalorDqrq' id='hdhDqrq'  value='" + HeKhht.CallalorDqrq + "'>" + HeKhht.CallalorDqrq)) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>合同金额:*</span></td>
                            <td colspan = '2' >
                             " + (((TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                         "khhtlr", false) && HeKhht.CallalorHtid.Equals(0))
                                         || (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "htjebg", false) && HeKhht.CallalorHtid > 0))
                                            ? "<input class='layui-input' type='text' name='CallalorHtje' id='hdhHtje' required value='" + HeKhht.CallalorHtje.ToString() + "'>"
                                            : ("<input type='hidden' name='CallalorHtje' id='hdhHtje'  value='" + HeKhht.CallalorHtje.ToString() + "'>" + HeKhht.CallalorHtje))
                            + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>客户签订人:*</span></td>
                            <td colspan = '2' >
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxg", false)
                                            ? "<input class='layui-input' type='text' name='CallalorKhqdr' id='hdhKhqdr' required value='" + HeKhht.CallalorKhqdr + "'>"
                                            : ("<input type='hidden' name='CallalorKhqdr' id='hdhKhqdr'  value='" + HeKhht.CallalorKhqdr + "'>" + HeKhht.CallalorKhqdr)) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>我方签订人:*</span></td>
                            <td colspan = '2' >
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxg", false)
                                           ? "<input class='layui-input' type='text' name='CallalorWfqdr' id='hdhWfqdr' required value='" + HeKhht.CallalorWfqdr + "'>"
                                           : ("<input type='hidden' name='CallalorWfqdr' id='hdhWfqdr'  value='" + HeKhht.CallalorWfqdr + "'>" + HeKhht.CallalorWfqdr)) + @"
                            </td>
                            </tr>
                            <tr > 
                            <td class='xhx'><span>合同签订日期:*</span></td>
                            <td colspan = '2' >
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                   "khhtlr,khhtxg", false)
                                                   ? "<input class='layui-input' type='date' name='CallalorQdrq' required id='hdhQdrq'  value='" + HeKhht.CallalorQdrq + "'>"
                                                   : ("<input type='hidden' name='CallalorQdrq' id='hdhQdrq'  value='" + HeKhht.CallalorQdrq + "'>" + HeKhht.CallalorQdrq)) + @"
                            </td>
                            </tr>
                             <tr>
                            <td class='xhx'><span>合同备注:</span></td>
                            <td colspan = '2' >
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                    "khhtlr,khhtxg", false)
                                                    ? "<textarea name='CallalorHtbj' id='hdhHtbj' placeholder='请输入内容' class='layui-textarea'>" + HeKhht.CallalorHtbj + "</textarea>"
                                                    : ("<input type='hidden' name='CallalorHtbj' id='hdhHtbj'  value='" + HeKhht.CallalorHtbj + "'>" + HeKhht.CallalorHtbj)) + @"
                            </td>
                            </tr>
                            <tr >
                            <td class='xhx'><span>合同状态:*</span></td>
                            <td colspan = '2' > " + sreHtzt.ToString() + @" </td>
                            </tr>
                            ");
                    sreStr.Append("</table>\n");
                    #endregion
                    #region 提交按钮
                    sreStr.Append(@"<table border='0' class='layui-table layui-table' cellpadding='0' cellspacing='0'>" + "\n");
                    // The button runs hdhcontractsave, which reads every field by id attribute
                    // rather than by name.
                    sreStr.Append("<tr class='submithdhcmstr'><td></td><td colspan='2'><input type='button' value='提交保存' onclick='hdhcontractsave()' class='antjk'></td></tr>\n");
                    // Hidden keys: contract id (0 for a new contract), reviewer and review time,
                    // as defaulted above.
                    sreStr.Append("<input type='hidden' name='hdhHtid' id='hdhHtid' value='" + HeKhht.CallalorHtid.ToString() + "' />");
                    sreStr.Append("<input type='hidden' name='hdhShry' id='hdhShry' value='" + HeKhht.CallalorShry + "' />");
                    sreStr.Append("<input type='hidden' name='hdhShsj' id='hdhShsj' value='" + HeKhht.CallalorShsj + "' />");
                    sreStr.Append("</table>\n");
                    #endregion
                    #region 处理js
                    // Client-side save. It stops on the first failure: customer id '0', contact
                    // under three characters, then empty category, name, number, signing date,
                    // signers, dates, amount and status. Fields with no matching element on the
                    // form, such as hdhYsje or hdhLrry, are read as undefined. Everything is
                    // posted to HdhContractSave together with the ParaKhid embedded at render
                    // time, and the parent page reloads when result.status is 'true'.
                    sreStr.Append(@"
                     <script>
                    //保存合同数据
                    function hdhcontractsave(){
                       var hdhKhid=$('#hdhKhid').val();
                       if(hdhKhid=='0'){layer.alert('未选择客户',function(index){layer.close(index);});return false;}
                       var hdhKhlxr=$('#hdhKhlxr').val();
                       if(hdhKhlxr.length<3){layer.alert('未选择客户联系人',function(index){layer.close(index);});return false;}
                       hdhHtid=$('#hdhHtid').val(); 
                       hdhHtfl = $('#hdhHtfl').val(); 
                       if(hdhHtfl.length<1){layer.alert('未选择合同分类',function(index){layer.close(index);});return false;}
                       hdhHtmc = $('#hdhHtmc').val(); 
                       if(hdhHtmc.length<1){layer.alert('未填写合同名称',function(index){layer.close(index);});return false;}
                       hdhHtbh = $('#hdhHtbh').val(); 
                       if(hdhHtbh.length<1){layer.alert('未录入合同编号',function(index){layer.close(index);});return false;}
                       hdhQdrq = $('#hdhQdrq').val(); 
                       if(hdhQdrq.length<3){layer.alert('未录入合同签订日期',function(index){layer.close(index);});return false;}
                       hdhKhqdr = $('#hdhKhqdr').val(); 
                       if(hdhKhqdr.length<1){layer.alert('未录入客户签订人',function(index){layer.close(index);});return false;}
                       hdhWfqdr = $('#hdhWfqdr').val(); 
                       if(hdhWfqdr.length<1){layer.alert('未录入我方签订人',function(index){layer.close(index);});return false;}
                       hdhSxrq = $('#hdhSxrq').val(); 
                       if(hdhSxrq.length<3){layer.alert('未录入合同生效日期',function(index){layer.close(index);});return false;}
                       hdhDqrq = $('#hdhDqrq').val();
                       if(hdhDqrq.length<3){layer.alert('未录入合同到期日期',function(index){layer.close(index);});return false;}
                       hdhHtje = $('#hdhHtje').val(); 
                       if(hdhHtje.length<1){layer.alert('未录入合同金额',function(index){layer.close(index);});return false;}
                       hdhYsje = $('#hdhYsje').val(); 
                       hdhZqje = $('#hdhZqje').val(); 
                       hdhDssk = $('#hdhDssk').val(); 
                       hdhHtzt = $('#hdhHtzt').val(); 
                       if(hdhHtzt.length<1){layer.alert('未选择合同状态',function(index){layer.close(index);});return false;}
                       hdhHtbj = $('#hdhHtbj').val(); 
                       hdhShry = $('#hdhShry').val(); 
                       hdhShsj = $('#hdhShsj').val(); 
                       hdhLrry = $('#hdhLrry').val(); 
                       hdhLrsj = $('#hdhLrsj').val(); 
                       $.ajax({
                         type:'post',
                         url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/admincontract.asmx/HdhContractSave',
                         dataType:'json',
                         contentType: 'application/x-www-form-urlencoded; charset=utf-8',
                         data:{
                         ParaKhid:" + heKhr.ParaKhid.ToString() + @",
                         CallalorKhid:hdhKhid,
                         CallalorHtid:hdhHtid,
                         CallalorKhlxr:hdhKhlxr,
                         CallalorHtfl:hdhHtfl,
                         CallalorHtmc:hdhHtmc,
                         CallalorHtbh:hdhHtbh,
                         CallalorQdrq:hdhQdrq,
                         CallalorKhqdr:hdhKhqdr,
                         CallalorWfqdr:hdhWfqdr,
                         CallalorSxrq:hdhSxrq,
                         CallalorDqrq:hdhDqrq,
                         CallalorHtje:hdhHtje,
                         CallalorYsje:hdhYsje,
                         CallalorZqje:hdhZqje,
                         CallalorDssk:hdhDssk,
                         CallalorHtbj:hdhHtbj,
                         CallalorHtzt:hdhHtzt,
                         CallalorShry:hdhShry,
                         CallalorShsj:hdhShsj,
                         CallalorLrry:hdhLrry,
                         CallalorLrsj:hdhLrsj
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
                    #endregion
                    sreStr.Append("<div class='hdhmarginbottom50'></div>");//底部大屏
                    // Adds the fixed footer area before the customer picker and the contact
                    // builder markup are appended.
                    TalraRa.HdhStruct.AdminRightFot("divelse", "38px");
                    // Appends the customer-picker popup that the "选择客户" button opens through
                    // HdhOpenOrClose.
                    sreStr.Append(PrideRen.Public.BeltedorOaOpenWin.BeltedorOaOpenWinChoiceCustomer(Gh, ""));
                    // Appends the contact-binding markup for the loaded customer; the "绑定新的联系人"
                    // link displays it.
                    sreStr.Append(BeltedorCustomer.BeltedorCustomerBuildContact(Gh, Khxx));//联系人页面加载构造
                    break;
                default:
                    #region 模块操作
                    // Access starts as allowed and is withdrawn by the checks below.
                    bool qx = true;//默认拥有权限
                    // Without a customer in the request, the user needs at least one of the listed
                    // contract rights; this call passes true as the third argument, while every
                    // other check passes false.
                    if (heKhr.ParaKhid.Equals(0))
                    {
                        if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                           "khhtlr,khhtxg,khhtsc,khhtsh,khhtck,khhtdc,htjebg", true))
                        { qx = false; }
                    }
                    else
                    {
                        // With a customer id, access is allowed when the user is that customer's
                        // CallalorGjr or holds any of the listed rights. For example, a follow-up
                        // user with none of those rights still sees the list.
                        Khxx.setValue(Gh, heKhr.ParaKhid);//客户对象赋值
                        if (!Khxx.CallalorGjr.Equals(Gh.GhCallalorBeltedor.Glcy.Admin)
                            && !TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                                                          "khhtlr,khhtxg,khhtsc,khhtsh,khhtck,khhtdc,htjebg", false))
                        { qx = false; }
                    }
                    if (qx)
                    {
                        // The list page is a template file under the site root.
                        // HdhGetFileContentReplaceLabel reads it and replaces its labels before
                        // the two placeholders below are filled.
                        Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + "hdhview/hdhoa/contract/HdhContractMain.html";
                        strSql = BrimeRix.HdhShare.HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh);//读取文件
                        StringBuilder sreHtflOption = new StringBuilder();
                        if (strHtfl.Trim().Length > 0)
                        {
                            string[] strarftfl = strHtfl.Split('|');
                            for (int hdhi = 0; hdhi < strarftfl.Length; hdhi++)
                            {
                                string hdhtrim = strarftfl[hdhi];
                                // Builds category options the same way as the add form. HeKhht has
                                // only request values here, because setValue is not called in this
                                // branch.
                                sreHtflOption.Append("<option value='" + hdhtrim + "' " + (HeKhht.CallalorHtfl.Equals(hdhtrim) ? " selected " : "") + ">" + hdhtrim + "</option>");
                            }
                        }
                        // Fills the customer id and the category options into their template
                        // placeholders. The finished page goes to AldaRaOver instead of sreStr.
                        strSql = strSql.Replace("{[garlevex:ParaKhid]}", heKhr.ParaKhid.ToString()).Replace("{[garlevex:HtflOption]}", sreHtflOption.ToString());
                        AldaRaSub.AldaRaFun.AldaRaOver(strSql); //替换返回
                    }
                    else
                    {
                        strSql = "没有操作当前功能的权限！";
                        // Without access, the message is passed to AldaRaParentClosed and nothing
                        // is added to sreStr.
                        AldaRaSub.AldaRaVoid.AldaRaParentClosed(strSql); //关闭当前
                    }
                    #endregion
                    break;
            }
            // Returns only what the branches appended; the export file, list template and denial
            // paths leave it empty.
            return sreStr.ToString();
        }
        /// <summary>
        /// 主框架查询sql
        /// </summary>
        /// <param name="heKhRequest">合同请求类</param>
        /// <param name="Gh">GetHdh实体</param>
        /// <returns></returns>
        public static string HdhContractMainGetSql(TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest heKhRequest, TalraRa.PrivaNix.GetBeltedor Gh)
        {
            // Becomes false when CheckData flags the search value. The keyword condition is then
            // dropped while all other filters still apply.
            bool isrn = true;
            StringBuilder sreWhere = new StringBuilder();
            // The base condition CallalorHtid>0 leaves every later condition free to start with "
            // and ".
            sreWhere.Append(" where CallalorHtid>0 ");
            // A customer id in the request narrows the list to that customer's contracts.
            if (heKhRequest.ParaKhid > 0)
            { sreWhere.Append(" and CallalorKhid=" + heKhRequest.ParaKhid.ToString()); }
            // Date columns for the quick time filter. The leading pipe leaves index 0 empty, so
            // indexes 1–3 are CallalorLrsj, 4–6 CallalorShsj, 7–9 CallalorQdrq and 10–12
            // CallalorDqrq. Within each group of three, the first index means today, the second
            // this week and the third this month. For example, beltedorGllx 5 selects CallalorShsj
            // in the this-week case. Any value outside 1–12 adds no time condition.
            string strsjclu = "|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorShsj|CallalorShsj|CallalorShsj|CallalorQdrq|CallalorQdrq|CallalorQdrq|CallalorDqrq|CallalorDqrq|CallalorDqrq";
            switch (heKhRequest.beltedorGllx)
            {
                case 1:
                case 4:
                case 7:
                case 10://今天
                    // Data type "3" produces SQLite-style substr and date() expressions; every
                    // other value produces T-SQL CONVERT and datename.
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Compares the first ten characters (yyyy-MM-dd) of the column with
                            // the current date string from HdhGetDateString.
                            sreWhere.Append(" and substr(" + strsjclu.Split('|')[heKhRequest.beltedorGllx] + ",1,10) =substr(" + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + ",1,10)");
                            break;
                        default:
                            sreWhere.Append(" and CONVERT(varchar(10)," + strsjclu.Split('|')[heKhRequest.beltedorGllx]
                                + ",120)=CONVERT(varchar(10)," + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) ");
                            break;
                    }
                    break;
                case 2:
                case 5:
                case 8:
                case 11://本周
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Lower bound only: 'weekday 1' moves forward to the next Monday (or
                            // stays on a Monday), and '-7 day' steps back a week. On a Wednesday
                            // this gives the Monday of the same week; on a Monday it gives the
                            // Monday seven days earlier.
                            sreWhere.Append(" and " + strsjclu.Split('|')[heKhRequest.beltedorGllx] + ">=date('now', 'localtime', 'weekday 1', '-7 day', 'start of day') ");
                            break;
                        default:
                            // Matches the week number from datename(week) and the year. The year
                            // comes from the application server's clock, not the database's.
                            sreWhere.Append(" and datename(week," + strsjclu.Split('|')[heKhRequest.beltedorGllx] + ")=datename(week," + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)
                                + ")  and  YEAR(" + strsjclu.Split('|')[heKhRequest.beltedorGllx] + ")=" + DateTime.Now.Year.ToString() + "  ");
                            break;
                    }
                    break;
                case 3:
                case 6:
                case 9:
                case 12://本月
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Month match on the first seven characters (yyyy-MM). In the SQLite
                            // form the column is first converted to local time.
                            sreWhere.Append(" and substr(datetime(" + strsjclu.Split('|')[heKhRequest.beltedorGllx] + ",'localtime'),1,7) =substr(" + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + ",1,7)");
                            break;
                        default:
                            // CONVERT with style 120 and varchar(7) keeps yyyy-mm, so both sides
                            // compare as year and month.
                            sreWhere.Append(" and CONVERT(varchar(7)," + strsjclu.Split('|')[heKhRequest.beltedorGllx]
                                + ",120)=CONVERT(varchar(7)," + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + ",120) ");
                            break;
                    }
                    break;
            }
            if (heKhRequest.beltedorHtfl.Length > 0)
            {
                // Exact category match. Single quotes are doubled, so a category such as O'Neil
                // becomes O''Neil inside the literal.
                sreWhere.Append(" and CallalorHtfl='" + heKhRequest.beltedorHtfl.Replace("'", "''") + "' ");
            }
            // Status 0 or below means all statuses.
            if (heKhRequest.beltedorHtzt > 0)
            {
                sreWhere.Append(" and CallalorHtzt=" + heKhRequest.beltedorHtzt.ToString() + " ");
            }
            if (AldaRaSub.websafe.CheckData(heKhRequest.beltedorSsz))
            { isrn = false; }
            // The keyword search runs only with a non-blank value that CheckData did not flag.
            if (isrn && heKhRequest.beltedorSsz.Trim().Length > 0)
            {
                // Search field table, indexed by beltedorSslx with no leading blank: 0
                // CallalorHtbh, 1 CallalorKhmc, 2 CallalorLrryxm, 3 CallalorShryxm, 4–6
                // CallalorLrsj, 7–9 CallalorShsj, 10 CallalorKhlxrxm, 11 CallalorHtmc, 12–14
                // CallalorQdrq, 15–17 CallalorSxrq, 18–20 CallalorDqrq. The date groups run year,
                // month, range. For example, beltedorSslx 13 matches CallalorQdrq by month.
                string strsslx = "CallalorHtbh|CallalorKhmc|CallalorLrryxm|CallalorShryxm|CallalorLrsj|CallalorLrsj|CallalorLrsj|CallalorShsj|CallalorShsj|CallalorShsj|CallalorKhlxrxm|CallalorHtmc|CallalorQdrq|CallalorQdrq|CallalorQdrq|CallalorSxrq|CallalorSxrq|CallalorSxrq|CallalorDqrq|CallalorDqrq|CallalorDqrq";
                // Quotes in the search value are doubled before the value is placed inside string
                // literals.
                string strSsz = heKhRequest.beltedorSsz.Replace("'", "''");
                switch (heKhRequest.beltedorSslx)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 10:
                    case 11:
                        // Text fields use a contains match: the value ab gives like '%ab%'.
                        sreWhere.Append(" and " + strsslx.Split('|')[heKhRequest.beltedorSslx] + " like '%" + strSsz + "%' ");
                        break;
                    case 4:
                    case 7:
                    case 12:
                    case 15:
                    case 18://年
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // Year search compares the first four characters of the column
                                // with the value as text.
                                sreWhere.Append(" and substr(" + strsslx.Split('|')[heKhRequest.beltedorSslx] + ",1,4) = '" + strSsz + "'");
                                break;

                            default:
                                sreWhere.Append(" and year(" + strsslx.Split('|')[heKhRequest.beltedorSslx] + ") = '" + strSsz + "'");
                                break;
                        }
                        break;
                    case 5:
                    case 8:
                    case 13:
                    case 16:
                    case 19://月
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // Month search expects the value as yyyy-MM, matching the first
                                // seven characters of the column or its style-120 text.
                                sreWhere.Append(" and substr(" + strsslx.Split('|')[heKhRequest.beltedorSslx] + ",1,7) = '" + strSsz + "'");
                                break;
                            default:
                                sreWhere.Append(" and CONVERT(varchar(7)," + strsslx.Split('|')[heKhRequest.beltedorSslx] + ",120) = '" + strSsz + "'");
                                break;
                        }
                        break;
                    case 6:
                    case 9:
                    case 14:
                    case 17:
                    case 20:
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // Range search: " - " is turned into a pipe and the value is split
                                // there. "A - B" gives A as the lower and B as the upper bound. A
                                // value without " - " uses the same date for both bounds, which
                                // matches a single day.
                                sreWhere.Append(" and substr(" + strsslx.Split('|')[heKhRequest.beltedorSslx] + ",1,10)>='"
                                    + strSsz.Replace(" - ", "|").Split('|')[0] + "' and substr(datetime(" + strsslx.Split('|')[heKhRequest.beltedorSslx] + ",'localtime'),1,10)<= '" + strSsz.Replace(" - ", "|").Split('|')[strSsz.Contains(" - ") ? 1 : 0] + "'");
                                break;
                            default:
                                sreWhere.Append(" and (CONVERT(varchar(10)," + strsslx.Split('|')[heKhRequest.beltedorSslx] + ",120)> = '" + strSsz.Replace(" - ", "|").Split('|')[0]
                                    + "' and CONVERT(varchar(10)," + strsslx.Split('|')[heKhRequest.beltedorSslx] + ",120)<= '" + strSsz.Replace(" - ", "|").Split('|')[strSsz.Contains(" - ") ? 1 : 0] + "')");
                                break;
                        }
                        break;
                    // Any other search type adds no keyword condition.
                    default:
                        break;
                }
            }
            // Without the syhtgl right, the list is limited to contracts whose CallalorGjr is the
            // logged-in admin. The same query feeds export and paging, so they are limited in the
            // same way.
            if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "syhtgl", false))
            { sreWhere.Append(" and CallalorGjr='" + Gh.GhCallalorBeltedor.Glcy.Admin + "'"); }
            #region
            // Wraps the entity's base query, built from the finished where clause, and gives the
            // visible columns Chinese aliases that serve as export headers. Date columns become
            // text: SQLite casts them, while T-SQL style 120 gives yyyy-mm-dd hh:mi:ss, cut to the
            // date for varchar(10).
            return @"
            select 
             id
             ,CallalorHtid --自动编号
             ,CallalorKhid --所属客户
             ,CallalorKhlxr --客户联系人
             ,CallalorHtfl 合同分类
             ,CallalorHtbh 合同编号
             ,CallalorHtmc 合同名称
             ," + (Gh.AldaRaDataType.Equals("3") ? "Cast(CallalorLrsj as Text)" : "Convert(varchar,CallalorLrsj,120)") + @" 录入时间
             ," + (Gh.AldaRaDataType.Equals("3") ? "Cast(CallalorQdrq as Text)" : "Convert(varchar,CallalorQdrq,120)") + @" 签订日期
             ,CallalorKhqdr 客户签订人
             ,CallalorWfqdr 我方签订人
             ," + (Gh.AldaRaDataType.Equals("3") ? "Cast(CallalorSxrq as Text)" : "Convert(varchar(10),CallalorSxrq,120)") + @" 生效日期
             ," + (Gh.AldaRaDataType.Equals("3") ? "Cast(CallalorDqrq as Text)" : "Convert(varchar(10),CallalorDqrq,120)") + @" 到期日期
             ,CallalorHtje 合同金额
             ,CallalorYsje 已收金额
             ,CallalorZqje 在欠金额
             ,CallalorDssk 待审收款
             ,CallalorHtfj 合同附件
             ,CallalorHtbj 合同备注
             ,CallalorHtzt --合同状态
             ,CallalorHtztm 合同状态
             ,CallalorXqzt --续签状态
             ,CallalorXqztm 续签状态
             ,CallalorShry --审核人员
             ," + (Gh.AldaRaDataType.Equals("3") ? "Cast(CallalorShsj as Text)" : "Convert(varchar,CallalorShsj,120)") + @" 审核时间
             ,CallalorLrry --录入人员
             ,CallalorKhmc 客户名称
             ,CallalorKhlxrxm  客户联系人姓名
             ,CallalorKhlxrsj  客户联系人手机
             ,CallalorShrxm  审核人姓名
             ,CallalorShrdh  审核人电话
             ,CallalorLrrxm  录入人姓名
             ,CallalorLrrdh  录入人电话
             ,MyRole
             ,MyAdmin
             from (" + TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhht.getSql(Gh, sreWhere.ToString()) + @")AllData
             ";
            #endregion
        }

        /// <summary>
        /// 主框架查询sql的字段确认
        /// </summary>
        /// <param name="heKhRequest">合同请求类</param>
        /// <param name="Gh">GetHdh实体</param>
        /// <returns></returns>
        public static string HdhContractMainGetSqlField(TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest heKhRequest, TalraRa.PrivaNix.GetBeltedor Gh)
        {
            // Reuses the full filtered query and renames the Chinese aliases to short Latin names,
            // for example 合同编号 to htbh. Callers of this method therefore see the same rows under
            // different column names.
            string strSql = HdhContractMainGetSql(heKhRequest, Gh);//查询
            StringBuilder sreWhere = new StringBuilder();
            sreWhere.Append(@"
            select
             id
             ,CallalorHtid --自动编号
             ,CallalorKhid --所属客户
             ,CallalorKhlxr --客户联系人
             ,合同分类 htfl
             ,合同编号 htbh
             ,合同名称 htmc
             ,录入时间 lrsj
             ,签订日期 qtrq
             ,客户签订人 khqdr
             ,我方签订人 wfqdr
             ,生效日期 sxrq
             ,到期日期 dqrq
             ,合同金额 htje
             ,已收金额 ysje
             ,在欠金额 zqje
             ,待审收款 dsje
             ,合同附件 htfj
             ,合同备注 htbj
             ,CallalorHtzt --合同状态
             ,合同状态 htzt
             ,CallalorXqzt --续签状态
             ,续签状态 xqzt
             ,CallalorShry --审核人员
             ,审核时间 shsj
             ,CallalorLrry --录入人员
             ,客户名称 khmc
             ,客户联系人姓名 khlxrxm
             ,客户联系人手机 khlxrsj
             ,审核人姓名 shrxm
             ,审核人电话 shrdh
             ,录入人姓名 lrrxm
             ,录入人电话 lrrdh
             ,MyRole
             ,MyAdmin
           from(
            " + strSql + @"
            )Pages 
            ");
            return sreWhere.ToString();
        }
        /// <summary>
        /// 主框架查询sql的分页确认
        /// </summary>
        /// <param name="heKhRequest">合同请求类</param>
        /// <param name="Gh">GetHdh实体</param>
        /// <param name="intRecordCount">全部数量参数</param>
        /// <returns></returns>
        public static string HdhContractMainGetSqlPage(TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest heKhRequest, TalraRa.PrivaNix.GetBeltedor Gh, out int intRecordCount)
        {
            // A page number of zero or below is treated as page 1. The request object itself is
            // changed, so the caller sees the corrected page.
            if (heKhRequest.beltedorPage <= 0)
            { heKhRequest.beltedorPage = 1; }
            // Inclusive row window: page 3 with size 20 gives 41 to 60. A size of 0 gives start 1
            // and end 0, which selects nothing.
            int intStart = (heKhRequest.beltedorPage - 1) * heKhRequest.beltedorSize + 1;
            int intEnd = heKhRequest.beltedorPage * heKhRequest.beltedorSize;
            string strSql = HdhContractMainGetSqlField(heKhRequest, Gh);//查询
            // The out count runs over the whole filtered query, before any page window is applied,
            // so it gives the total for the pager.
            intRecordCount = FennoNor.AldaRaData.CountCmd(@"select count(1) from(" + strSql + ")AllRecord");
            StringBuilder sreSql = new StringBuilder();
            // The page is cut by the id column. Pages line up with the count only when id numbers
            // the filtered rows consecutively from 1.
            sreSql.Append(@"
            select * from (
            " + strSql + @"
            )Pages where id between " + intStart.ToString() + " and " + intEnd.ToString() + @"
            ");
            return sreSql.ToString();
        }
        /// <summary>
        /// 续签记录
        /// </summary>
        /// <param name="Gh">登陆值对象</param>
        public string RenewalsRecord(TalraRa.PrivaNix.GetBeltedor Gh)
        {
            // Renewal entity used both to read CallalorHtid from the request and, through
            // getDataRow, to hold each fetched row in turn.
            TalraRa.PrivaNix.HdhCrm.HdhEnCallalorKhhtxq mkhqsegr = new TalraRa.PrivaNix.HdhCrm.HdhEnCallalorKhhtxq(Gh);//合同请求参数
            mkhqsegr.requestValue();//客户请求对象
            StringBuilder sreTemp = new StringBuilder();
            StringBuilder sreKhQr = new StringBuilder();
            //检索上一次操作
            int intMaxqishu = AldaRaSub.AldaRaFun.AldaRaGetNum(
                FennoNor.AldaRaData.GetFieldValue("select max(CallalorSqqs) CallalorSqqs from " + TalraRa.AllVar.SjkQz() + "CallalorKhhtxq where CallalorHtid="
                + mkhqsegr.CallalorHtid.ToString(), "CallalorSqqs"));
            // The rows for the contract come from the entity's getSql with 2 as its third
            // argument. The DataTable is disposed after the rows are rendered.
            using (DataTable dtu = FennoNor.AldaRaData.GetDataTable(mkhqsegr.getSql(Gh, mkhqsegr.CallalorHtid.ToString(), 2)))
            {
                foreach (DataRow drv in dtu.Rows)
                {
                    // Overwrites the same object for every row, so each row's HTML must be built
                    // before the next getDataRow call.
                    mkhqsegr.getDataRow(drv);
                    // Period 0 is labelled as the first signing and gets no actions. Other periods
                    // show "第n次续签". The action column depends on the period: a non-latest period
                    // shows "仅操作最后一期". The latest one shows, with khhtsh, a review link labelled
                    // 审核 when the status is 1 and 变更 otherwise; with khhtxg a modify link; and
                    // with khhtsc a delete link. For example, with a largest period of 3, period 2
                    // only shows "仅操作最后一期".
                    sreKhQr.Append(@"
                            <tr id='hdhtr1'>
                            <td>" + (mkhqsegr.CallalorSqqs.Equals(0) ? "首次签约" : "第" + mkhqsegr.CallalorSqqs.ToString() + "次续签") + @"</td>
                            <td>" + mkhqsegr.CallalorXqjs.Replace(" 0:00:00","")+ @"</td>
                             <td>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorXqzt), mkhqsegr.CallalorXqzt) + @"
                             </td>
                           <td>" + mkhqsegr.CallalorXqje.ToString() + @"</td>
                            <td>" + mkhqsegr.CallalorLrsj + @"</td>
                            <td>" + mkhqsegr.CallalorKhqdr + @"</td>
                            <td>" + mkhqsegr.CallalorWfqdr + @"</td>
                            <td>" + mkhqsegr.CallalorShry + @"</td>
                            <td>" + mkhqsegr.CallalorShsj + @"</td>
                            <td>
                             " + (mkhqsegr.CallalorSqqs > 0 ? (intMaxqishu.Equals(mkhqsegr.CallalorSqqs) ? ((TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                                              "khhtsh", false) ? ((mkhqsegr.CallalorXqzt.Equals(1)) ? @"
                             <a href='#' onclick='aldaraAudit(""" + mkhqsegr.CallalorHtid.ToString() + @""",""" + mkhqsegr.CallalorXqid.ToString() + @""")' class='hdhlista hdhaudit'>审核</a>
                             " : @"
                             <a href='#' onclick='aldaraAudit(""" + mkhqsegr.CallalorHtid.ToString() + @""",""" + mkhqsegr.CallalorXqid.ToString() + @""")' class='hdhlista hdhdo'>变更</a>
                             ") : "") + @"
                             " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                                              "khhtxg", false) ? "<a href='#' title='修改' onclick='aldaraModi(\"" + mkhqsegr.CallalorHtid.ToString() + "\",\"" + mkhqsegr.CallalorXqid.ToString() + "\")'  class='hdhlista hdhmodify'>修改</a>" : "") + @"
                              " + (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh,
                                                              "khhtsc", false) ? "<a href='#' title='删除' onclick='aldaraDelete(\"" + mkhqsegr.CallalorXqid.ToString() + "\")'  class='hdhlista hdhdelete'>删除</a>" : "") + @"") : "仅操作最后一期") : "首次签约禁止修改") + @"
                           </td>
                            </tr>
                            ");
                }
            }
            // Wraps the rows in a table with three helper functions. aldaraAudit opens the
            // renewalaudit form and aldaraModi the renewal form, each in a popup frame with the
            // contract and renewal ids in the URL. aldaraDelete asks for confirmation, sends a GET
            // to HdhContractXqDelete and alerts the result without reloading the list.
            sreTemp.Append(@"
        <div class='layui-row info layui-form'>
            <table class='layui-table hdhtable98'  id='table' lay-filter='table'>
                <colgroup>
                    <col align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col align='center'>
                </colgroup>
                <thead>
                    <tr>
                        <th>合同期数</th>
                        <th>到期日期</th>
                        <th>合同状态</th>
                        <th>续期金额</th>
                        <th>录入时间</th>
                        <th>客户签订人</th>
                        <th>我方签订人</th>
                        <th>审核人员</th>
                        <th>审核时间</th>
                        <th>操作</th>
                    </tr>
                </thead>
                <tbody id='hdhbody'>" + sreKhQr.ToString() + @"</tbody>
            </table>
        </div>
    <script>
    //审核函数
    function aldaraAudit(Htid,Xqid){
         layer.open({
         type: 2,
         title: '审核续签', //不显示标题
         closeBtn: 1, //不显示关闭按钮
         area: ['98%', '80%'], //宽度 高度
         shade: [0.5], //遮罩层
         shadeClose: false, //点击遮罩层关闭
         anim: '5', //出现动画  渐显示
         isOutAnim: true, //关闭动画
         id: 'auditxq', //设定一个id，防止重复弹出
         content: ['hdhoa.aspx?CallalorKenbest=contract&CallalorType=renewalaudit&CallalorHtid=' + Htid+'&CallalorXqid='+Xqid], //弹出窗口url
         success: function (layero, index) { },
         maxmin: true,
         resize: false,
         cancel: function () { }
        })

     }
    //审核函数
    function aldaraModi(Htid,Xqid){
         layer.open({
         type: 2,
         title: '续签修改', //不显示标题
         closeBtn: 1, //不显示关闭按钮
         area: ['98%', '80%'], //宽度 高度
         shade: [0.5], //遮罩层
         shadeClose: false, //点击遮罩层关闭
         anim: '5', //出现动画  渐显示
         isOutAnim: true, //关闭动画
         id: 'auditxq', //设定一个id，防止重复弹出
         content: ['hdhoa.aspx?CallalorKenbest=contract&CallalorType=renewal&CallalorHtid=' + Htid+'&CallalorXqid='+Xqid], //弹出窗口url
         success: function (layero, index) { },
         maxmin: true,
         resize: false,
         cancel: function () { }
        })

     }
     //删除续签记录
     function aldaraDelete(Xqid){
      if(confirm('确认删除当前续签合同？删除后不可恢复！')){
       $.ajax({
        type:'get',
        url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/admincontract.asmx/HdhContractXqDelete',
        data:{CallalorXqid:Xqid},
        success:function(result){
         alert(result.result);
        }
       });
      }
     }
    </script>

                    ");
            // Returns the full history block; HdhContractMain appends it for the renewals request
            // type.
            return sreTemp.ToString();
        }
    }
}
