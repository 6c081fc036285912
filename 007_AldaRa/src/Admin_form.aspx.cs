/*
 * Renders the admin page for a section's custom forms and the entries stored against them in
 * CallalorZjLr, all inside Page_Load. Setup creates the permission and session helpers, reduces
 * the section, form and category values from the request to numbers, and builds a menu of category
 * and action links. A switch on CallalorKenbest then runs one branch: bulk deletion, generation of
 * copyable front-end form markup, editing of form fields and their options, adding content, the
 * section list, or by default single-entry deletion, status updates, entry detail and a paged
 * entry list. Every branch appends HTML to HdhListStr and runs SQL through AldaRaData, and scratch
 * fields are reused between steps, so the order of assignments matters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Text.RegularExpressions;
using FennoNor;
using TalraRa;
using AldaRa.AppCode;
using AldaRaSub;
using AldaRa.AppCode.HdhFile;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.HdhContent;
using AldaRa.AppCode.AppHdh;


public partial class Admin_form : System.Web.UI.Page
{
    private string CallalorHref = "";             //当前页面    
    private string HdhHref = "";    //保存当前链接
    private string CallalorType;  //操作类型
    /// <summary>
    /// Section id from the request. After the reduction in Page_Load it is the decimal text of an
    /// int, and it is written unquoted into SQL and into every link and hidden field, so each later
    /// request comes back to the same section.
    /// </summary>
    private string CallalorAllCs; //操作地址
    /// <summary>
    /// Chooses the branch of the main switch in Page_Load. Lists and forms write it back as a
    /// hidden value or link parameter, so a submission returns to the branch that produced it.
    /// </summary>
    private string CallalorKenbest;  //操作地址
    /// <summary>
    /// Name of the parent field. The set view fills it and shows it in place of the type selector
    /// while it lists the options of one field rather than the top-level fields.
    /// </summary>
    private string CallalorFather = "";   //选项父级
    

    //Web显示变量
    private string Ymc;     //域名称+数据栏
    private string Sql;   //获取数据库表名

    private string CallalorShr=string.Empty;
    //流程操作

    //0为表单，1为图文，2为投票
    private string CallalorZlb;


    //临时变量1
    private string DtempOne;

    //临时变量2
    private string DtempTwo;

    //临时变量3
    private string DtempThree;

    //Id
    private int CallalorId;

    //排序
    private int CallalorPl;

    //作者
    private string CallalorWzId;

    //表单列表id 用于存储表单格式列表id
    private string CallalorFormSelectId;

    //选项子菜单名称
    private string CallalorTm;

    //选项子菜单标记
    private string CallalorIdh;

    //选项名称
    private string CallalorMc;

    //选项属性
    private string CallalorSx;

    //选项id
    private string CallalorXxId;

    //类别归属id;不指定项目复选框类别，复选框可以包含其他类别
    private string CallalorLbId;

    /// <summary>
    /// Holds the whole HTML body this page produces. Page_Load resets it, then the menu and the
    /// chosen branch append to it in turn, so markup has to be added in the order it should appear.
    /// </summary>
    public string HdhListStr = "";   //管理列表
    /// <summary>
    /// Runs setup, menu building and then one case of the CallalorKenbest switch per request.
    /// Handlers that change data finish by calling FunTsxx or FunHistoryBack with a message and
    /// return address, while view cases only append markup. The section, form and category values
    /// read early are shared by every branch below.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
        {
            //实例化内容处理类
            AldaRa.AppCode.HdhContent.hdhNews hdhNews = new AldaRa.AppCode.HdhContent.hdhNews();

            //保存Bd参数值
            string CallalorBd = "";

            // Number of numbered entries written into generated markup. The code view sets it to
            // the top-level field count and the entry list to the number of rows shown, and both
            // write it to a hidden CallalorCount field.
            int CallalorCount = 0;

            //读取后台中英文JS
            HdhGetSub.SubRunValue();
            //实例化权限判断类
            new HdhAdminPub();
            //实例化管理员信息提交类
            GetGlyInfo AdminInfo = new GetGlyInfo();
            //实例化内容页管理权限类
            GetBeltedor Qx = new GetBeltedor();
            // AdminIsOk runs before the permission flags on Qx, such as AdminBqYn and
            // _boolDonforhdhzlmgl, are read further down.
            Qx.AdminIsOk();
            Qx.SetValue("y");
            Qx.SetBoolWebSiteFunction();
            //提交AmdinInfo静态信息   
            AdminInfo.SetValue("");
            //功能权限=1应用大类权限
            int AdminFgl_Qx = BeltedorGetFun.FunGetAdminQx();
            //频道操作权限变量
            bool AdminBqYn = Qx.AdminBqYn;
            //表单类列表管理是否启用(Y/N)
            HdhDataGet.GetCsYn(CallalorVarName.CsDonforhdhzdshysh);
            //内容发布提交员资格审核(Y/N)
            HdhDataGet.GetCsYn(CallalorVarName.CsDonformemberartic);
            //只允许处理自己负责的工单（Y/N）
            HdhDataGet.GetCsYn(CallalorVarName.CsDonforhdhxzzhfw);

            //强制退出验证
            AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            //实例化文章栏目绑定
            new HdhAdminMain();
            //实例化文字信息类
            BeltedorSetXm AdminXm = new BeltedorSetXm();
            //实例化错误信息类
            BeltedorAllCw AdminCw = new BeltedorAllCw();
            //实例化表标签解除绑定层文档
            new BeltedorToLabel();
            //实例化管理后台主要程序类
            HdhAdminMain AdminMain = new HdhAdminMain();


            //初始化值
            HdhGetSub.SubRunValue();
            //栏目列表大项目
            HdhListStr = "";

            //页面链接缓存
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");



            //初始化变量
            CallalorAllCs = AldaRaFun.AldaRaRequest("CallalorAllCs");
            websafe.OutFeiFa(CallalorAllCs);    //字符安全过滤


            // The branch selector is read under the key named by AllVar.HdhVarZblm. The set view
            // and the entry detail form write the same key back as a hidden field, so their
            // submissions return to this branch.
            CallalorKenbest = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
            websafe.OutFeiFa(CallalorKenbest); //字符安全过滤

            // CallalorAllCs, CallalorWzId and CallalorZlb are replaced by the text of the ints
            // that AldaRaGetNum returns, so from here on they hold only number text, and the SQL
            // below places them without quotes. For example, a request with CallalorZlb=3 leaves
            // CallalorZlb as "3".
            CallalorAllCs = (AldaRaFun.AldaRaGetNum(CallalorAllCs)).ToString();
            CallalorWzId = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorWzId"))).ToString();
            CallalorZlb = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"))).ToString();

            // The session value AdminHref becomes the base address for every link on this page,
            // and each menu entry and action link appends its own parameters. CallalorHref is read
            // back from it and is the default return address after an operation.
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, "?CallalorAllCs=" + CallalorAllCs);
            CallalorHref = AldaRaFun.FunGetSesVal(AllVar.AdminHref);
            // DoDirExists runs for the section before GetDirData returns Ymc, the name used in the
            // page heading and in the category 0 menu link.
            HdhGetSub.DoDirExists(CallalorAllCs);
            Ymc = HdhDataGet.GetDirData(CallalorAllCs);//域名称+数据栏
            HdhListStr = HdhStruct.AdminRightTop(Ymc + AdminXm.Glzx);

            //管理菜单
            HdhListStr += HdhStruct.AdminRightL();
            // The section list link (CallalorKenbest=lb) is offered only when the function
            // permission level is below 1 or the Qx flag _boolDonforhdhzlmgl is set.
            if ((AdminFgl_Qx < 1) || (Qx._boolDonforhdhzlmgl))//如果是高级管理员和二级管理员
            {
                HdhListStr += HdhStruct.FunAnBackHrefCss(AdminXm.Zlm, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=lb", "xan", "auto", "icon-file");
            }

            Sql = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=" + CallalorZlb + " And CallalorDlb=" + CallalorAllCs;

            // When category 0 already has a record, its id is used for the links below. Otherwise
            // the links carry the CallalorWzId taken from the request.
            if (AldaRaData.CountCmd(Sql) > 0 && CallalorZlb == "0")
            {

                // GetFieldValue yields a single CallalorId. It replaces CallalorWzId, so every
                // link collected into CallalorBd below carries that form id.
                Sql = "select CallalorId From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=" + CallalorZlb + " And CallalorDlb=" + CallalorAllCs;

                CallalorWzId = AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorId);
               
                // Category 0's entry gets the xan_red class here because it is the category being
                // shown. The else branch draws the same link with the plain xan class.
                HdhListStr += HdhStruct.FunAnBackHrefCss(Ymc + AdminXm.Bd, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorZlb=0", "xan_red", "auto", "icon-file");
               
                 // CallalorBd collects the second menu group: field settings (set), form code
                 // (code), the entry list, and one list link per status constant VarYnN, VarYnD,
                 // VarYnY and VarYnJ. It is appended to HdhListStr only after the category loop,
                 // in its own menu block.
                 CallalorBd += HdhStruct.FunAnBackHrefCss(AdminXm.Zdsz, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=set&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId, "xan", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(AdminXm.Scbddm, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=code&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId, "xan", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(AdminXm.Sjjg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId, "xan", "auto", "icon-file");
                // These four links set CallalorYn. The default list branch turns that value into a
                // status condition on the entry query.
                CallalorBd += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Dcl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId + "&CallalorYn=" + HdhVarYn.VarYnN, "xan_red", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Clz, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId + "&CallalorYn=" + HdhVarYn.VarYnD, "xan_red", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Ycl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId + "&CallalorYn=" + HdhVarYn.VarYnY, "xan_red", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Ycjs, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId + "&CallalorYn=" + HdhVarYn.VarYnJ, "xan_red", "auto", "icon-file");
            }
            else
            {
                // When category 0 has no record, or another category was requested, the links
                // carry the CallalorWzId from the request. Apart from the first link, they carry
                // no CallalorZlb.
                HdhListStr += HdhStruct.FunAnBackHrefCss(Ymc + AdminXm.Bd, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorZlb=0", "xan", "auto", "icon-file");               
                CallalorBd += HdhStruct.FunAnBackHrefCss(AdminXm.Zdsz, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=set&CallalorWzId=" + CallalorWzId, "xan", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(AdminXm.Scbddm, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=code&CallalorWzId=" + CallalorWzId, "xan", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(AdminXm.Sjjg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorWzId=" + CallalorWzId, "xan", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Dcl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorWzId=" + CallalorWzId + "&CallalorYn=" + HdhVarYn.VarYnN, "xan_red", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Clz, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorWzId=" + CallalorWzId + "&CallalorYn=" + HdhVarYn.VarYnD, "xan_red", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Ycl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorWzId=" + CallalorWzId + "&CallalorYn=" + HdhVarYn.VarYnY, "xan_red", "auto", "icon-file");
                CallalorBd += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Ycjs, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorWzId=" + CallalorWzId + "&CallalorYn=" + HdhVarYn.VarYnJ, "xan_red", "auto", "icon-file");
            }
          
            // Only categories without a code (CallalorDh empty or null) get menu entries.
            Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where  (CallalorDh is null or CallalorDh = '') and CallalorDlb=" + CallalorAllCs + "  Order By CallalorPl Asc";
            // Each returned category becomes one menu link, in CallalorPl order. The loop writes
            // the id into DtempOne and the name into DtempTwo, which are shared scratch fields
            // that later branches overwrite.
            DataTable CallalorTable = AldaRaData.GetDataTable(Sql);
            foreach (DataRow CallalorDtRow in CallalorTable.Rows)
            {
                DtempOne = CallalorDtRow[0].ToString();
                DtempTwo = CallalorDtRow[1].ToString();
                // The requested category is read again and compared as number text. Only the
                // requested category is drawn with xan_red, and if it already has a form record in
                // CallalorWzLr, its link carries that record's id.
                if ((AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"))).ToString() == DtempOne)
                {
                    Sql = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=" + DtempOne + " And CallalorDlb=" + CallalorAllCs;
                    if (AldaRaData.CountCmd(Sql) > 0)
                    {
                        Sql = "select CallalorId From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=" + DtempOne + " And CallalorDlb=" + CallalorAllCs;
                        // Overwrites CallalorWzId for the rest of the request, so the code and set
                        // branches below work on the form record found for this category rather
                        // than the id from the request. The CallalorBd links above were already
                        // built with the earlier value.
                        CallalorWzId = AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorId);
                        if (DtempOne == CallalorZlb)
                        {
                            HdhListStr += HdhStruct.FunAnBackHrefCss(DtempTwo + AdminXm.Bd, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorZlb=" + DtempOne + "&CallalorWzId=" + CallalorWzId, "xan_red", "auto", "icon-file");
                        }
                        else
                        {
                            HdhListStr += HdhStruct.FunAnBackHrefCss(DtempTwo + AdminXm.Bd, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorZlb=" + DtempOne + "&CallalorWzId=" + CallalorWzId, "xan", "auto", "icon-file");
                        }
                    }
                    else if (DtempOne == CallalorZlb)
                    {
                        HdhListStr += HdhStruct.FunAnBackHrefCss(DtempTwo + AdminXm.Bd, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorZlb=" + DtempOne, "xan_red", "auto", "icon-file");
                    }
                    else
                    {
                        HdhListStr += HdhStruct.FunAnBackHrefCss(DtempTwo + AdminXm.Bd, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorZlb=" + DtempOne, "xan", "auto", "icon-file");
                    }
                }
                else
                {
                    // Every category other than the requested one gets a plain link with no form
                    // id.
                    HdhListStr += HdhStruct.FunAnBackHrefCss(DtempTwo + AdminXm.Bd, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorZlb=" + DtempOne, "xan", "auto", "icon-file");
                }

            }
            CallalorTable.Dispose();


            // The second menu block is added only when CallalorBd holds links. It is closed by
            // AdminRightR and opened again with AdminRightL, so it shows as a separate group.
            if (CallalorBd != "")
            {
                HdhListStr += HdhStruct.AdminRightR();
                HdhListStr += HdhStruct.AdminRightL();
                HdhListStr += CallalorBd;
            }

            // Closes the last open menu block and the header area started by AdminRightTop. The
            // branch output follows after it.
            HdhListStr += HdhStruct.AdminRightR();
            HdhListStr += HdhStruct.AdminRightFot();



            //-----------------------------------Web显示变量管理
            //执行指定操作-----------------------------------

            HdhHref = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=" + CallalorKenbest;

            // One case runs per request. Cases that change data end with a FunTsxx or
            // FunHistoryBack call, while view cases only add markup to HdhListStr.
            switch (CallalorKenbest)
            {
                //-----------------------------------增删改操作
                #region 增删改操作
                case HdhVarMain.HdhVarDoAllChoice:
                    HdhAdminMain.AdminIsDemo(); //检查是否属于演示风格如果属于则跳转到默认页
                    string CallalorDoCount = AldaRaFun.AldaRaRequest("CallalorCount");

                    //操作类型
                    string CallalorDoChoice = AldaRaFun.AldaRaRequest("DoChoice");
                    // From here on CallalorZlb is the posted value as sent.
                    CallalorZlb = AldaRaFun.AldaRaRequest("CallalorZlb");



                    // Only the DoChoice value delerecord changes anything. Any other value goes
                    // straight to the success message below without deleting.
                    switch (CallalorDoChoice)
                    {
                        //删除选中记录
                        case "delerecord":
                            // The counter runs from 1 to the posted CallalorCount and matches the
                            // CallalorDoRecord1..N checkbox names the list writes. Convert.ToInt16
                            // throws if the count is empty, non-numeric, or larger than 32767.
                            for (int I = 1; I <= Convert.ToInt16(CallalorDoCount); I++)
                            {
                                // Each numbered checkbox value is reduced to a number. A result of
                                // 0 is skipped, and any other value is deleted by id from
                                // CallalorZjLr. Example: with a count of 3 and only the second box
                                // ticked, only the id posted as CallalorDoRecord2 is deleted.
                                DtempOne = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + I))).ToString();
                                if (DtempOne != "0")
                                {
                                    Sql = "delete from " + AllVar.SjkQz() + "CallalorZjLr where CallalorId=" + DtempOne;
                                    AldaRaData.ExecuteCmd(Sql);
                                }
                            }
                            break;
                    }

                    //提交成功提示信息
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorHref);
                    // The success message returns to CallalorHref, the base address built from
                    // AdminHref at the start.
                    break;


                // Builds a complete front-end form as plain text inside a textarea, so it can be
                // copied into a page. The form posts to the default file with action=ok and uses
                // the fields of form CallalorWzId, which the category loop above may already have
                // replaced.
                case HdhVarMain.HdhVarCode:
                    HdhListStr += "<div style='float:left;width:100%'>";
                    string CallalorXmId = "CallalorXmId";
                    string CallalorXmSx = "CallalorXmSx"; string CallalorXmBt = "CallalorXmBt";
                    // Running number that pairs each field's hidden id, hidden type and value
                    // input. It starts at 0 and is increased before first use, so the first field
                    // is numbered 1.
                    int DtempSelect = 0;


                    Sql = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorZjLb Where CallalorWz=" + CallalorWzId + " And CallalorZj=0";
                    // Counts only top-level fields (CallalorZj 0). The count is emitted as the
                    // hidden CallalorCount value so the submit handler knows how many numbered field
                    // groups to read.
                    CallalorCount = AldaRaData.CountCmd(Sql);
                    HdhListStr += "<strong>"+AdminXm.Zdybdhtmldm + "：</strong><br><textarea style='width:100%;height:300px'>";
                    // The generated form loads js/date.js, which supplies the DJsInputDate
                    // function that the date fields further down call.
                    HdhListStr += "<Form Action=" + BeltedorGetFun.GetDefaultFile() + "?action=ok Method=Post ><script src='js/date.js'></script><br>\n";
                    // Name, phone and address inputs come first, with the fixed names CallalorXm,
                    // CallalorDh and CallalorDz and length limits of 20, 15 and 50. They do not
                    // depend on the configured fields.
                    HdhListStr += "<b>" + AdminXm.Ndxm + "：</b><input type=\"text\" maxlength=\"20\" name=\"CallalorXm\"  /><br>\n";
                    HdhListStr += "<b>" + AdminXm.Nddh + "：</b><input type=\"text\" maxlength=\"15\" name=\"CallalorDh\"  /><br>\n";
                    HdhListStr += "<b>" + AdminXm.Lxdz + "：</b><input type=\"text\" maxlength=\"50\" name=\"CallalorDz\"  /><br>\n";

                    //选项层
                    Sql = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorZjLb Where CallalorWz=" + CallalorWzId + " And CallalorZj=0";
                    // Top-level fields are the rows with CallalorZj 0. Their options are the rows
                    // whose CallalorZj is the field's id, read separately for radio, select and
                    // checkbox fields.
                    if (AldaRaData.CountCmd(Sql) > 0)
                    {
                        Sql = "select CallalorId,CallalorTm,CallalorSx From " + AllVar.SjkQz() + "CallalorZjLb Where CallalorWz=" + CallalorWzId + " And CallalorZj=0" + " Order By CallalorPl Asc";
                        DataTable CallalorChoice = AldaRaData.GetDataTable(Sql);
                        foreach (DataRow CallalorRow in CallalorChoice.Rows)
                        {
                            // Fields are numbered from 1 in sort order. The hidden CallalorXmId and
                            // CallalorXmSx fields and the CallalorXmBt value field for one field share
                            // that number, so a submission can pair each value with its field id
                            // and type.
                            DtempSelect = DtempSelect + 1;
                            CallalorIdh = CallalorRow[0].ToString();
                            CallalorTm = CallalorRow[1].ToString();
                            CallalorSx = CallalorRow[2].ToString();
                            HdhListStr += "<b>" + CallalorTm +  "：</b>\n";
                            HdhListStr += ("<input type=Hidden Value=\"" + CallalorIdh + "\" name=\"" + CallalorXmId + DtempSelect + "\">\n");
                            HdhListStr += ("<input type=Hidden Value=\"" + CallalorSx + "\" name=\"" + CallalorXmSx + DtempSelect + "\">\n");

                            
                            // The field type stored in CallalorSx picks the input markup. A type
                            // that matches none of the cases gets only its label and the two
                            // hidden inputs, with no value input.
                            switch (CallalorSx)
                            {
                                //单选项
                                case HdhVarFormZd.CallalorRadio:
                                    Sql = "Select CallalorId,CallalorTm From " + AllVar.SjkQz() + "CallalorZjLb Where CallalorWz=" + CallalorWzId + " And CallalorZj=" + CallalorIdh;
                                    DataTable CallalorDt = AldaRaData.GetDataTable(Sql);
                                    foreach (DataRow CallalorDrTmp in CallalorDt.Rows)
                                    {
                                        // Each option becomes a radio button whose value is the
                                        // option text, not its id, so a submission carries the
                                        // chosen label. All buttons of one field share the name
                                        // CallalorXmBt plus the field number.
                                        HdhListStr += ("<Input type=\"" + CallalorSx + "\" Name=\"" + CallalorXmBt + DtempSelect + "\" Value=\"" + CallalorDrTmp[1].ToString() + "\">" + CallalorDrTmp[1].ToString() + "<br>\n");
                                    }
                                    CallalorDt.Dispose();
                                    break;

                                //下拉选项                                
                                case HdhVarFormZd.CallalorSelect:
                                    // A single-line select holds one option per child row, and
                                    // each option is valued by its text, as with the radio
                                    // buttons.
                                    HdhListStr += ("<select name=\"" + CallalorXmBt + DtempSelect + "\" size=1>\n");
                                    Sql = "Select CallalorId,CallalorTm From " + AllVar.SjkQz() + "CallalorZjLb Where CallalorWz=" + CallalorWzId + " And CallalorZj=" + CallalorIdh;
                                    DataTable CallalorDtSelect = AldaRaData.GetDataTable(Sql);
                                    foreach (DataRow CallalorDrTmp in CallalorDtSelect.Rows)
                                    {
                                        HdhListStr += ("<option Value=\"" + CallalorDrTmp[1].ToString() + "\">" + CallalorDrTmp[1].ToString() + "</option>\n");
                                    }
                                    CallalorDtSelect.Dispose();
                                    HdhListStr += ("</select><br>\n");
                                    break;

                                //编辑框
                                case HdhVarFormZd.CallalorTextArea:
                                    HdhListStr += Server.HtmlEncode("<br><TextArea Name=\"" + CallalorXmBt + DtempSelect + "\"></textarea><br>\n");
                                    break;

                                //时间框
                                case HdhVarFormZd.CallalorDate:
                                    // The date input is read-only and opened by DJsInputDate on
                                    // click, so typing is blocked and the value comes from the
                                    // picker script.
                                    HdhListStr += ("<input type=\"" + CallalorSx + "\" Name=\"" + CallalorXmBt + DtempSelect + "\" onclick=\"DJsInputDate(event,this,this)\" onfocus=\"this.select()\" readonly=\"readonly\"><br>\n");
                                    break;

                                //文本框
                                case HdhVarFormZd.CallalorText:
                                    HdhListStr += ("<input type=\"" + CallalorSx + "\" Name=\"" + CallalorXmBt + DtempSelect + "\" ><br>\n");
                                    break;

                                //复选框
                                case HdhVarFormZd.CallalorCheckbox:
                                    Sql = "Select CallalorId,CallalorTm From " + AllVar.SjkQz() + "CallalorZjLb Where CallalorWz=" + CallalorWzId + " And CallalorZj=" + CallalorIdh;
                                    DataTable CallalorDtSelectC = AldaRaData.GetDataTable(Sql);
                                    foreach (DataRow CallalorDrTmp in CallalorDtSelectC.Rows)
                                    {
                                        // Checkboxes of one field share a name, so a submission
                                        // may carry several checked option texts under that one
                                        // name.
                                        HdhListStr += ("<Input type=\"" + CallalorSx + "\" Name=\"" + CallalorXmBt + DtempSelect + "\" Value=\"" + CallalorDrTmp[1].ToString() + "\">" + CallalorDrTmp[1].ToString() + "<br>\n");
                                    }
                                    CallalorDtSelectC.Dispose();
                                    break;




                            }


                        }
                        CallalorChoice.Dispose();
                    }



                    HdhListStr += "<br>\n";
                    HdhListStr += ("<input type=Hidden Value=\"" + CallalorCount + "\" name=CallalorCount>\n");
                    //绑定表头信息类型变量
                    HdhListStr += ("<input type=Hidden Value=\"" + AldaRaData.GetFieldValue("Select CallalorLb From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CallalorAllCs, CallalorVarChildText.CallalorLb) + "\" name=DYj>\n");
                    HdhListStr += ("<input type=Hidden Value=\"" + CallalorAllCs + "\" name=DEj>\n");
                    HdhListStr += ("<input type=Hidden Value=\"" + CallalorZlb + "\" name=DSj>\n");
                    HdhListStr += ("<input type=Hidden Value=\"" + CallalorWzId + "\" name=DId>\n");

                    //提交表单所做操作
                    HdhListStr += "<input type=Hidden Value=\"formok\" name=CallalorDo>\n";
                    HdhListStr += "<input type=Hidden Value=\"\" name=HdhDoHref><!---操作完成后要跳转的地址，如果值为空则跳转到当前栏目--->\n";
                    HdhListStr += "<input type=Hidden Value=\"这是提交成功后的提示信息。\" name=HdhSuccessMsg>\n";
                    HdhListStr += "<input type=Hidden Value=\"1\" name=HdhSeachYesNo><!---值为1提示订单号，值为0不提示订单号--->\n";
                    HdhListStr += "<input type=Hidden Value=\"1\" name=Get>\n";

                    //生成验证码
                    if (TalraRa.HdhDataGet.GetCsbData("donforwebsiteyzm") == HdhVarYn.VarYnY)
                    {
                        HdhListStr += "<br><b>" + AdminXm.Yzm + "：</b><input type=text value=\"\" name=CallalorYzm>";
                        HdhListStr += "<img src=\"yzm.aspx\" onclick=\"this.src=\"yzm.aspx\"\" ><br>\n";
                    }

                    //提交操作
                    HdhListStr += "<br><input type=submit value=\"" + BeltedorSetAn.An_Tj + "\" class=\"cz\" /><br>\n";
                    HdhListStr += "<br /><br /></div ><br>\n";
                    HdhListStr += "</Form><br>\n";
                    // Closes the textarea, so everything written since it opened is shown as text
                    // rather than rendered. The outer div then ends the code view.
                    HdhListStr += "</textarea><br>\n";

                    HdhListStr += "</div>";
                    break;

                #endregion
                //-----------------------------------表单类项目操作
                #region 表单类项目操作
                case CallalorVarHz.VarSet:

                    //获得当前选项类型
                    CallalorType = AldaRaFun.AldaRaRequest("CallalorType");
                    CallalorLbId = "0";
                    // CallalorLbId chooses the level being edited: 0 for top-level fields,
                    // otherwise the id of the field whose options are listed. Every redirect in
                    // this branch appends it, so the page returns to the same level.
                    CallalorLbId = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLbId"))).ToString();
                    //管理菜单
                    CallalorHref = HdhHref + "&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId;
                    // CallalorType selects add, delete, move up or move down. An empty value or
                    // any other value shows the editing table in the default case.
                    switch (CallalorType)
                    {

                        //添加选项
                        case CallalorVarType.CallalorTypeAdd:

                            HdhAdminMain.AdminIsDemo(); //检查是否属于演示风格如果属于则跳转到默认页
                            // CallalorXxId is 0 for the new-item row and the item's own id for an
                            // existing row, as written by the hidden fields of the editing table
                            // below.
                            CallalorXxId = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorXxId"))).ToString();



                            //共有变量
                            CallalorMc = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 150);
                            // The name is cut to 150 characters by AldaRaRequestSubStr. Option
                            // rows post no CallalorSx, and CallalorSqlText turns a null value into
                            // an empty string, so options are stored with an empty type.
                            CallalorSx = AldaRaFun.AldaRaRequest("CallalorSx");
                            websafe.OutFeiFa(CallalorMc);     //字符安全过滤
                            websafe.OutFeiFa(CallalorSx);     //字符安全过滤
                            // A top-level field (CallalorLbId 0) needs both a name and a type. A
                            // child option takes its meaning from its parent and needs only a
                            // name.
                            if (CallalorLbId == "0")
                            {
                                if (CallalorMc == null || CallalorSx == null)
                                {
                                    AldaRaFun.FunHistoryBack(AdminCw.Error_Syjlbxtx);
                                }
                            }
                            else
                            {
                                if (CallalorMc == null)
                                {
                                    AldaRaFun.FunHistoryBack(AdminCw.Error_Syjlbxtx);
                                }
                            }

                            // Counts the rows that already have the posted id. Together with the
                            // id being 0, this decides between insert and update.
                            Sql = "select count(CallalorTm) From " + AllVar.SjkQz() + "CallalorZjlb Where CallalorId=" + CallalorXxId;
                            // A new row is inserted only when the posted option id is 0 and no row
                            // has that id. Any other id updates the existing row, and the parent
                            // (CallalorZj) may be reassigned by that update.
                            if (AldaRaData.CountCmd(Sql) == 0 && CallalorXxId == "0")
                            {
                                // Before an insert, the name is checked against its siblings with
                                // the same form and parent. If one matches, FunHistoryBack is
                                // called with the already-exists message.
                                Sql = "select count(CallalorTm) From " + AllVar.SjkQz() + "CallalorZjlb Where CallalorTm='" + CallalorSqlText(CallalorMc) + "' And CallalorWz=" + CallalorWzId + " And CallalorZj=" + CallalorLbId;
                                if (AldaRaData.CountCmd(Sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                // A new item goes after its siblings, at one more than the largest
                                // CallalorPl, or at 0 when it is the first. Example: siblings at
                                // 0, 1 and 4 give the new item 5.
                                Sql = "select Count(CallalorPl) From " + AllVar.SjkQz() + "CallalorZjlb Where CallalorWz=" + CallalorWzId + " And CallalorZj=" + CallalorLbId;
                                if (AldaRaData.CountCmd(Sql) > 0)
                                {
                                    Sql = "select Top 1 CallalorPl From " + AllVar.SjkQz() + "CallalorZjlb Where CallalorWz=" + CallalorWzId + " And CallalorZj=" + CallalorLbId + " Order By CallalorPl Desc";
                                    // Convert.ToInt16 throws if the largest stored order is above
                                    // 32767.
                                    CallalorPl = Convert.ToInt16(AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorPl)) + 1;
                                }
                                else
                                {
                                    CallalorPl = 0;
                                }
                                Sql = "insert into " + AllVar.SjkQz() + "CallalorZjlb(CallalorWz,CallalorZj,CallalorTm,CallalorSx,CallalorPl) values(" + CallalorWzId + "," + CallalorLbId + ",'" + CallalorSqlText(CallalorMc) + "','" + CallalorSqlText(CallalorSx) + "'," + CallalorPl + ")";
                            }
                            else
                            {
                                // The update rewrites the form, parent, name and type but leaves
                                // CallalorPl unchanged, so an edited item keeps its position.
                                Sql = "update " + AllVar.SjkQz() + "CallalorZjlb Set CallalorWz=" + CallalorWzId + ",CallalorZj=" + CallalorLbId + ",CallalorTm='" + CallalorSqlText(CallalorMc) + "',CallalorSx='" + CallalorSqlText(CallalorSx) + "' Where CallalorId=" + CallalorXxId;
                            }
                            AldaRaData.ExecuteCmd(Sql);
                            // Returning with CallalorLbId keeps the editor on the same level after
                            // the add or update.
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorHref + "&CallalorLbId=" + CallalorLbId);
                            break;

                        //删除选项
                        case CallalorVarType.CallalorTypeDel:
                            HdhAdminMain.AdminIsDemo(); //检查是否属于演示风格如果属于则跳转到默认页
                            CallalorXxId = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorXxId"))).ToString();
                            // Only at the top level is the field checked for options. If any row
                            // has this id as its parent, FunHistoryBack is called with a message
                            // asking for the options to be removed first.
                            if (CallalorLbId == "0")
                            {
                                //验证是否最顶层
                                Sql = "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorZjLb Where CallalorZj=" + CallalorXxId;
                                if (AldaRaData.CountCmd(Sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack("请先删除子选项！");
                                }
                            }
                            // The row is deleted by id alone. Options are removed one at a time
                            // from the options level of their field.
                            Sql = "delete from " + AllVar.SjkQz() + "CallalorZjLb Where CallalorId=" + CallalorXxId;
                            AldaRaData.ExecuteCmd(Sql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Cgscjl, CallalorHref + "&CallalorLbId=" + CallalorLbId);
                            break;

                        //向上移动
                        case CallalorVarType.CallalorTypeUp:
                            HdhAdminMain.AdminIsDemo(); //检查是否属于演示风格如果属于则跳转到默认页
                            DtempOne = AldaRaFun.AldaRaRequest("CallalorXxId");
                            websafe.OutFeiFa(DtempOne);    //字符安全过滤
                            // The id is reduced to a number before it goes into SQL. The item must
                            // exist under the current parent CallalorLbId, otherwise
                            // FunHistoryBack is called with the operation error.
                            CallalorId = AldaRaFun.AldaRaGetNum(DtempOne);
                            Sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjLb where CallalorId=" + CallalorId + " And CallalorZj=" + CallalorLbId;
                            if (AldaRaData.CountCmd(Sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(AdminCw.Error_Czcw);
                            }
                            Sql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjLb where CallalorId=" + CallalorId + " And CallalorZj=" + CallalorLbId;
                            DtempOne = AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorPl);
                            // Moving up swaps CallalorPl with the nearest sibling of the same form
                            // and parent that has a smaller order. Example: an item at 5, with
                            // siblings at 3 and 1, takes 3, and the sibling at 3 takes 5. The item
                            // with the smallest order has no such sibling, so nothing changes.
                            Sql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjLb where CallalorPl<" + DtempOne + " And CallalorZj=" + CallalorLbId + " And CallalorWz=" + CallalorWzId;
                            if (AldaRaData.CountCmd(Sql) > 0)
                            {

                                Sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjLb where CallalorPl<" + DtempOne + " And CallalorZj=" + CallalorLbId + " And CallalorWz=" + CallalorWzId + "  order by CallalorPl desc";

                                // GetFieldValue runs twice on the same query, once to read the
                                // neighbour's id and once to read its order.
                                DtempTwo = AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorId);
                                DtempThree = AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorPl);

                                // The item takes the neighbour's order first. The neighbour then
                                // takes the item's old order, which is still held in DtempOne.
                                Sql = "update " + AllVar.SjkQz() + "CallalorZjLb Set CallalorPl=" + DtempThree + " Where CallalorId=" + CallalorId + " And CallalorZj=" + CallalorLbId;
                                AldaRaData.ExecuteCmd(Sql);
                                Sql = "update " + AllVar.SjkQz() + "CallalorZjLb Set CallalorPl=" + DtempOne + " Where CallalorId=" + DtempTwo + " And CallalorZj=" + CallalorLbId;
                                AldaRaData.ExecuteCmd(Sql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorHref + "&CallalorLbId=" + CallalorLbId);
                            break;
                        // Works like move up, but swaps with the nearest sibling whose CallalorPl
                        // is larger, taken in ascending order. Example: an item at 2, with
                        // siblings at 4 and 7, takes 4, and the sibling at 4 takes 2. The last
                        // item stays where it is.
                        case CallalorVarType.CallalorTypeDown:
                            HdhAdminMain.AdminIsDemo(); //检查是否属于演示风格如果属于则跳转到默认页
                            DtempOne = AldaRaFun.AldaRaRequest("CallalorXxId");
                            websafe.OutFeiFa(DtempOne);    //字符安全过滤
                            CallalorId = AldaRaFun.AldaRaGetNum(DtempOne);
                            Sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjLb where CallalorId=" + CallalorId + " And CallalorZj=" + CallalorLbId;
                            if (AldaRaData.CountCmd(Sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(AdminCw.Error_Czcw);
                            }
                            Sql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjLb where CallalorId=" + CallalorId + " And CallalorZj=" + CallalorLbId;
                            DtempOne = AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorPl);
                            Sql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjLb where CallalorPl>" + DtempOne + " And CallalorZj=" + CallalorLbId + " And CallalorWz=" + CallalorWzId;
                            if (AldaRaData.CountCmd(Sql) > 0)
                            {
                                Sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorZjLb where CallalorPl>" + DtempOne + " And CallalorZj=" + CallalorLbId + " And CallalorWz=" + CallalorWzId + "  order by CallalorPl Asc";
                                DtempTwo = AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorId);
                                DtempThree = AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorPl);
                                Sql = "update " + AllVar.SjkQz() + "CallalorZjLb Set CallalorPl=" + DtempThree + " Where CallalorId=" + CallalorId + " And CallalorZj=" + CallalorLbId;
                                AldaRaData.ExecuteCmd(Sql);
                                Sql = "update " + AllVar.SjkQz() + "CallalorZjLb Set CallalorPl=" + DtempOne + " Where CallalorId=" + DtempTwo + " And CallalorZj=" + CallalorLbId;
                                AldaRaData.ExecuteCmd(Sql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorHref + "&CallalorLbId=" + CallalorLbId);
                            break;
                        //-----------------------------------选项管理
                        default:
                            //字段Text录入设置
                            Sql = "select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + AllVar.SysFormSelectVar + "' And CallalorLb=0";
                            // Finds the level-0 CallalorXtsz row whose CallalorDh is
                            // AllVar.SysFormSelectVar. Its children, read below, supply the names
                            // and codes offered as field types.
                            CallalorFormSelectId = AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorId);

                            HdhListStr += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                            HdhListStr += "<tr class='bjsls'>\n";
                            // CallalorLbId 0 means the page is editing top-level fields. Any other
                            // value means it is editing the options of the field with that id,
                            // whose name is shown as the parent.
                            if (CallalorLbId == "0")
                            {
                                HdhListStr += "<td width=\"300\" align='center'><b class='white'>" + AdminXm.Mc + "</b></td>\n";
                                HdhListStr += "<td width=\"200\" align='center'><b class='white'>" + AdminXm.Sx + "</b></td>\n";
                                HdhListStr += "<td height=\"30\" align='center'><b class='white'>" + AdminXm.Gl + "</b></td>\n";
                            }
                            else
                            {
                                HdhListStr += "<td width=\"300\" align='center'><b class='white'>" + AdminXm.Xxm + "</b></td>\n";
                                HdhListStr += "<td width=\"200\" align='center'><b class='white'>" + AdminXm.Ssfx + "</b></td>\n";
                                HdhListStr += "<td height=\"30\" align='center'><b class='white'>" + AdminXm.Gl + "</b></td>\n";
                                CallalorFather = AldaRaData.GetFieldValue("select CallalorTm from " + AllVar.SjkQz() + "CallalorZjLb Where CallalorId=" + CallalorLbId, CallalorVarChildText.CallalorTm);
                            }
                            HdhListStr += "</tr>\n";
                            //添加选项
                            HdhListStr += "<form name=checkboxform method=\"post\" Name=CallalorDoAll Action=?acton=ok>\n";
                            HdhListStr += "<tr>\n";


                            //选项标题
                            HdhListStr += "<td align='left'>" + HdhStruct.BtnSubList(CallalorVarChildText.CallalorMc, " ", "text", " ", "") + "</td>\n";




                            //选项属性
                            HdhListStr += "<td align='center' style='word-break: break-all; overflow:hidden;'>";
                            // Top-level rows get a type selector filled from the CallalorXtsz
                            // children, with each code as the value and each name as the visible
                            // text. Option rows show the parent field name instead and post no
                            // type.
                            if (CallalorLbId == "0")
                            {
                                Sql = "Select CallalorMc,CallalorDh From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorFormSelectId;
                                DataTable CallalorDt = AldaRaData.GetDataTable(Sql);
                                HdhListStr += "<select name=\"CallalorSx\" size=1>";
                                foreach (DataRow CallalorDr in CallalorDt.Rows)
                                {
                                    CallalorMc = CallalorDr[0].ToString();
                                    CallalorSx = CallalorDr[1].ToString();
                                    HdhListStr += ("<option value=\"" + CallalorSx + "\">" + CallalorMc + "</option>");
                                }
                                CallalorDt.Dispose();
                                HdhListStr += ("</select>");
                            }
                            else
                            {
                                HdhListStr += ("<b>" + CallalorFather + "</b>");
                            }
                            HdhListStr += "</td>\n";




                            HdhListStr += "<td height=\"30\" align='left'>\n";
                            if (CallalorLbId == "0")
                            {
                                HdhListStr += HdhStruct.BtnSubList("dj", BeltedorSetAn.An_Zjbdx, "submit", "anblue", "");
                            }
                            else
                            {
                                HdhListStr += HdhStruct.BtnSubList("dj", BeltedorSetAn.An_Zjxxz, "submit", "anblue", "");
                            }
                            // The hidden fields carry the id (0 here), the level, the branch
                            // selector, the section, the category and the form id, with
                            // CallalorType set to add, so the submission reaches the add handler
                            // above.
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorXxId, "0");  //页面显示
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorLbId, CallalorLbId);  //页面显示
                            HdhListStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest); //页面显示
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorAllCs, CallalorAllCs); //页面显示
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorZlb, CallalorZlb);  //页面显示
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorWzId, CallalorWzId);  //页面显示
                            //操作类型
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorType, CallalorVarType.CallalorTypeAdd);


                            HdhListStr += "</td>\n";
                            HdhListStr += "</tr>\n";
                            HdhListStr += "</form>\n";

                            //开始列出子选项

                            Sql = "Select CallalorId,CallalorTm,CallalorSx From " + AllVar.SjkQz() + "CallalorZjLb Where CallalorZj=" + CallalorLbId + " And CallalorWz=" + CallalorWzId + " Order By CallalorPl Asc";
                            // Lists every item at the current level for this form in CallalorPl
                            // order. The same query serves top-level fields (parent 0) and the
                            // options of a single field.
                            DataTable CallalorTableOne = AldaRaData.GetDataTable(Sql);
                            foreach (DataRow CallalorOneRow in CallalorTableOne.Rows)
                            {
                                DtempOne = CallalorOneRow[0].ToString();
                                DtempTwo = CallalorOneRow[1].ToString();
                                DtempThree = CallalorOneRow[2].ToString();
                                HdhListStr += "<form name=checkboxform method=\"post\" Name=CallalorDoAll Action=?acton=ok>\n";
                                HdhListStr += "<tr>\n";

                                //选项标题
                                HdhListStr += "<td align='left'>" + HdhStruct.BtnSubList(CallalorVarChildText.CallalorMc, DtempTwo, "text", "", "") + "</td>\n";

                                //选项属性
                                HdhListStr += "<td align='center' style='word-break: break-all; overflow:hidden;'>";
                                if (CallalorLbId == "0")
                                {
                                    Sql = "Select CallalorMc,CallalorDh From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorFormSelectId;
                                    DataTable CallalorDt = AldaRaData.GetDataTable(Sql);
                                    HdhListStr += "<select name=\"CallalorSx\" size=1>";
                                    foreach (DataRow CallalorDr in CallalorDt.Rows)
                                    {
                                        CallalorMc = CallalorDr[0].ToString();
                                        CallalorSx = CallalorDr[1].ToString();
                                        // The selector preselects the type stored for this row,
                                        // matched by code, so submitting the row without changes
                                        // keeps its type.
                                        if (DtempThree == CallalorSx)
                                        {
                                            HdhListStr += ("<option value=\"" + CallalorSx + "\" selected>" + CallalorMc + "</option>");
                                        }
                                        else
                                        {
                                            HdhListStr += ("<option value=\"" + CallalorSx + "\">" + CallalorMc + "</option>");
                                        }
                                    }
                                    CallalorDt.Dispose();
                                    HdhListStr += ("</select>");
                                }
                                else
                                {
                                    HdhListStr += ("<b>" + CallalorFather + "</b>");
                                }
                                HdhListStr += "</td>\n";




                                //菜单操作连接
                                #region 菜单操作连接
                                HdhListStr += "<td height=\"30\" align='left'>\n";
                                if (CallalorLbId == "0")
                                {
                                    HdhListStr += HdhStruct.BtnSubList("dj", BeltedorSetAn.An_Xgbdx, "submit", "anblue", "");
                                }
                                else
                                {
                                    HdhListStr += HdhStruct.BtnSubList("dj", BeltedorSetAn.An_Xgxxz, "submit", "anonered", "");
                                }
                                // The row's own id goes into CallalorXxId, so submitting this row
                                // takes the update path of the add handler instead of inserting.
                                HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorXxId, DtempOne);  //页面显示
                                HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorLbId, CallalorLbId);  //页面显示
                                HdhListStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest); //页面显示
                                HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorAllCs, CallalorAllCs); //页面显示
                                HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorZlb, CallalorZlb);  //页面显示
                                HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorWzId, CallalorWzId);  //页面显示
                                //操作类型
                                HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorType, CallalorVarType.CallalorTypeAdd);




                                //开始非Text录入设置
                                if (DtempThree == "radio" || DtempThree == "checkbox" || DtempThree == "select")
                                {
                                    HdhListStr += (HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Zxxgl, CallalorHref + "&CallalorLbId=" + DtempOne, "anonered", "auto", ""));
                                }

                                // The delete, up and down links carry CallalorType, the current
                                // level and the item id to the handlers above. Each one passes a
                                // prompt message to FunAnBackHrefCssTsxx.
                                HdhListStr += HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, CallalorHref + "&CallalorType=" + CallalorVarType.CallalorTypeDel + "&CallalorLbId=" + CallalorLbId + "&CallalorXxId=" + DtempOne, "anblue", BeltedorSetTs.Tsxx_Qdsccjl);
                                HdhListStr += HdhStruct.FunAnBackHrefCssTsxx("∧", CallalorHref + "&CallalorType=" + CallalorVarType.CallalorTypeUp + "&CallalorLbId=" + CallalorLbId + "&CallalorXxId=" + DtempOne, "anblue", BeltedorSetTs.Tsxx_Xqyyw);
                                HdhListStr += HdhStruct.FunAnBackHrefCssTsxx("∨", CallalorHref + "&CallalorType=" + CallalorVarType.CallalorTypeDown + "&CallalorLbId=" + CallalorLbId + "&CallalorXxId=" + DtempOne, "anblue", BeltedorSetTs.Tsxx_Xhyyw);


                                HdhListStr += "</td>\n";
                                #endregion



                                HdhListStr += "</tr>\n";
                                HdhListStr += "</form>\n";

                            }
                            CallalorTableOne.Dispose();


                            HdhListStr += "</table>\n";
                            break;
                    } break;

                #endregion

                //-----------------------------------增删改操作结束

                //添加内容
                case "add":
                    // Adding content is handled by NewsPicAddModi on the content object created at
                    // the start, with the section and branch selector passed in.
                    HdhListStr += hdhNews.NewsPicAddModi(CallalorAllCs, CallalorKenbest);
                    break;

                //栏目列表
                case "lb":
                    // The section list comes from BeltedorSjlm on the main admin object.
                    HdhListStr += AdminMain.BeltedorSjlm(CallalorAllCs, CallalorKenbest);
                    break;


                //-----------------------------------留言管理
                default:


                    //获得当前操作类型
                    CallalorType = AldaRaFun.AldaRaRequest("CallalorType");
                    //选择不同的操作类型
                    switch (CallalorType)
                    {
                        // Deletes one entry from CallalorZjLr by its id, then returns to the list
                        // for category 0 of the current form.
                        case "scbd":
                            HdhAdminMain.AdminIsDemo(); //检查是否属于演示风格如果属于则跳转到默认页

                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
                            DtempOne = CallalorId.ToString();
                            AldaRaData.ExecuteCmd("delete from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorId=" + DtempOne);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Cgscjl, CallalorHref + "&CallalorZlb=0&CallalorWzId=" + CallalorWzId);
                            break;

                        // Saves the result from the entry detail form, after checking that the
                        // entry belongs to form CallalorWzId. The chosen status goes into
                        // CallalorYn and the note into CallalorMs, and the return link filters the
                        // list by the new status.
                        case CallalorVarType.CallalorTypeClok:
                            HdhAdminMain.AdminIsDemo(); //检查是否属于演示风格如果属于则跳转到默认页
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
                            DtempOne = CallalorId.ToString();
                            Sql = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + CallalorWzId + " And CallalorId=" + DtempOne;
                            if (AldaRaData.CountCmd(Sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(AdminCw.Error_Jlbcz);
                            }
                            // The status and note are taken as posted. CallalorSqlText doubles
                            // their single quotes before they are written.
                            DtempOne = AldaRaFun.AldaRaRequest("CallalorClcz");
                            DtempTwo = AldaRaFun.AldaRaRequest("CallalorClsm");

                            Sql = "update " + AllVar.SjkQz() + "CallalorZjLr Set CallalorYn='" + CallalorSqlText(DtempOne) + "',CallalorMs='" + CallalorSqlText(DtempTwo) + "' Where CallalorWz=" + CallalorWzId + " And CallalorId=" + CallalorId;
                            AldaRaData.ExecuteCmd(Sql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, HdhHref + "&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId + "&CallalorYn=" + DtempOne);
                            break;

                        //一条记录信息的处理
                        case CallalorVarType.CallalorTypeClbd:

                            // Shows one entry with its fixed contact rows, its stored field
                            // values, and a form to set its status and note. The count below
                            // checks that the entry belongs to form CallalorWzId.
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
                            string CallalorRecordId = CallalorId.ToString();
                            Sql = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + CallalorWzId + " And CallalorId=" + CallalorRecordId;
                            if (AldaRaData.CountCmd(Sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(AdminCw.Error_Jlbcz);
                            }
                            //首先读取留言表的内容.
                            Sql = "select CallalorZz,CallalorPcmb,CallalorSjmb,CallalorBt,CallalorMs,CallalorLr,CallalorSj,CallalorYn From " + AllVar.SjkQz() + "CallalorZjLr Where "+
                                " CallalorWz=" + CallalorWzId + " And CallalorId=" + CallalorRecordId;
                            // Row 0 is read by position into the local variables used below.
                            // CallalorLr goes into CallalorDyz, which holds the packed field
                            // values, and CallalorYn goes into CallalorCh, the status that
                            // preselects a radio button.
                            DataTable CallalorRecordTable = AldaRaData.GetDataTable(Sql);
                            string CallalorDdh = CallalorRecordTable.Rows[0][0].ToString();
                            string CallalorLxr = CallalorRecordTable.Rows[0][1].ToString();
                            string CallalorLxdh = CallalorRecordTable.Rows[0][2].ToString();
                            string CallalorLxdz = CallalorRecordTable.Rows[0][3].ToString();
                            string CallalorClsm = CallalorRecordTable.Rows[0][4].ToString();
                            string CallalorDyz = CallalorRecordTable.Rows[0][5].ToString();
                            string CallalorSj = CallalorRecordTable.Rows[0][6].ToString();
                            string CallalorCh = CallalorRecordTable.Rows[0][7].ToString();
                            CallalorRecordTable.Dispose();



                            // This form has no method attribute, so the browser submits it with
                            // GET. Its hidden CallalorType sends it to the status update handler.
                            HdhListStr += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                            HdhListStr += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                            HdhListStr += "<tr class='bjsls'>\n";
                            HdhListStr += "<td width=\"10\" align='center'></td>\n";
                            //订单项
                            HdhListStr += "<td width=\"300\" align='center'><b class='white'>" + AdminXm.Xmm + "</b></td>\n";
                            HdhListStr += "<td width=\"10\" align='center'></td>\n";
                            HdhListStr += "<td width=\"400\" align='center'><b class='white'>" + AdminXm.Xmz + "</b></td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "</tr>\n";

                            HdhListStr += "<tr>\n";
                            HdhListStr += "<td ></td>\n";
                            HdhListStr += "<td align='right'><b>" + AdminXm.Ddh + "：</b></td>\n";
                            HdhListStr += "<td align='center'></td>\n";
                            HdhListStr += "<td align='left'>" + CallalorDdh + "</td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "</tr>\n";


                            HdhListStr += "<tr>\n";
                            HdhListStr += "<td ></td>\n";
                            HdhListStr += "<td align='right'><b>" + AdminXm.Tjsj + "：</b></td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "<td align='left'>" + CallalorSj + "</td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "</tr>\n";

                            HdhListStr += "<tr>\n";
                            HdhListStr += "<td ></td>\n";
                            HdhListStr += "<td align='right'><b>" + AdminXm.Lxr + "：</b></td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "<td align='left'>" + HttpUtility.HtmlEncode(CallalorLxr) + "</td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "</tr>\n";

                            HdhListStr += "<tr>\n";
                            HdhListStr += "<td ></td>\n";
                            HdhListStr += "<td align='right'><b>" + AdminXm.Lxdh + "：</b></td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "<td align='left'>" + HttpUtility.HtmlEncode(CallalorLxdh) + "</td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "</tr>\n";


                            // The address row is shown only when the stored value contains text
                            // other than spaces.
                            if (CallalorLxdz.Trim().Length > 0)
                            {
                                HdhListStr += "<tr>\n";
                                HdhListStr += "<td ></td>\n";
                                HdhListStr += "<td align='right'><b>" + AdminXm.Lxdz + "：</b></td>\n";
                                HdhListStr += "<td  align='center'></td>\n";
                                HdhListStr += "<td align='left'>" + HttpUtility.HtmlEncode(CallalorLxdz) + "</td>\n";
                                HdhListStr += "<td  align='center'></td>\n";
                                HdhListStr += "</tr>\n";
                            }

                            //表单内容
                            //复杂式项目内容列表
                            string[] CallalorBoardSplit = Regex.Split(CallalorDyz, AllVar.SysFormFglDxm);
                            // The packed values are split into items with AllVar.SysFormFglDxm,
                            // and each item into parts with AllVar.SysFormFglXxm, both used as
                            // regular expressions. Parts alternate label then value, and the
                            // counter resets after each value, so an item with three parts starts
                            // a new row with its third part.
                            foreach (string CallalorS_I in CallalorBoardSplit)
                            {
                                //这是简单但目录
                                string[] CallalorS_J = Regex.Split(CallalorS_I, AllVar.SysFormFglXxm);
                                CallalorId = 0;
                                foreach (string CallalorS_K in CallalorS_J)
                                {
                                    CallalorId = CallalorId + 1;
                                    if (CallalorId == 1)
                                    {
                                        int CallalorItemId;
                                        // A numeric first part is looked up as a field id in
                                        // CallalorZjLb and replaced by that field's name. If the
                                        // part is not numeric or no name is found, the part itself
                                        // is shown, HTML-encoded. Example: an item split into 12
                                        // and a value shows the name of field 12 beside that
                                        // value.
                                        if (int.TryParse(CallalorS_K, out CallalorItemId))
                                        {
                                            Sql = "select CallalorTm From " + AllVar.SjkQz() + "CallalorZjLb Where CallalorId=" + CallalorItemId;
                                            DtempOne = AldaRaData.GetFieldValue(Sql, CallalorVarChildText.CallalorTm);
                                        }
                                        else
                                        {
                                            DtempOne = "";
                                        }
                                        if (DtempOne == "" || DtempOne == null)
                                        {
                                            DtempOne = HttpUtility.HtmlEncode(CallalorS_K);
                                        }
                                        HdhListStr += "<tr>\n";
                                        HdhListStr += "<td ></td>\n";
                                        HdhListStr += "<td align='right'><b>" + DtempOne + "：</b></td>\n";
                                        HdhListStr += "<td  align='center'></td>\n";
                                    }
                                    else
                                    {
                                        // The value cell closes the row. Resetting the counter
                                        // makes the next part a label again.
                                        HdhListStr += "<td align='left'>" + HttpUtility.HtmlEncode(CallalorS_K) + "</td>\n";
                                        HdhListStr += "<td  align='center'></td>\n";
                                        HdhListStr += "</tr>\n";
                                        CallalorId = 0;
                                    }
                                }
                            }



                            //处理表单
                            HdhListStr += "<tr>\n";
                            HdhListStr += "<td ></td>\n";
                            HdhListStr += "<td colspan=\"3\" align=\"center\" class=\"red\"><b>" + TalraRa.BeltedorTs.Yxxxyglytx + "</b></td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "</tr>\n";
                            //处理设置

                            HdhListStr += "<tr>\n";
                            HdhListStr += "<td ></td>\n";
                            HdhListStr += "<td align='right'><b>" + AdminXm.Clcz + "：</b></td>\n";
                            HdhListStr += "<td  align='center'></td>\n";


                            HdhListStr += "<td align='left'>";
                            // One radio button is drawn per status, and the one matching the
                            // stored status gets a checked attribute carried inside the type
                            // argument. A stored status that matches none of the four constants
                            // gets no radio buttons at all.
                            switch (CallalorCh)
                            {
                                case HdhVarYn.VarYnN:
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnN, "radio\" checked \" ", "", "") + BeltedorSetAn.An_Dcl;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnD, "radio", "", "") + BeltedorSetAn.An_Clz;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnY, "radio", "", "") +BeltedorSetAn.An_Ycl;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnJ, "radio", "", "") + BeltedorSetAn.An_Ycjs;
                                    break;

                                case HdhVarYn.VarYnD:
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnN, "radio", "", "") + BeltedorSetAn.An_Dcl;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnD, "radio\" checked \" ", "", "") + BeltedorSetAn.An_Clz;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnY, "radio", "", "") +BeltedorSetAn.An_Ycl;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnJ, "radio", "", "") + BeltedorSetAn.An_Ycjs;
                                    break;

                                case HdhVarYn.VarYnY:
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnN, "radio", "", "") + BeltedorSetAn.An_Dcl;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnD, "radio", "", "") + BeltedorSetAn.An_Clz;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnY, "radio\" checked \" ", "", "") +BeltedorSetAn.An_Ycl;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnJ, "radio", "", "") + BeltedorSetAn.An_Ycjs;
                                    break;

                                case HdhVarYn.VarYnJ:
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnN, "radio", "", "") + BeltedorSetAn.An_Dcl;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnD, "radio", "", "") + BeltedorSetAn.An_Clz;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnY, "radio", "", "") +BeltedorSetAn.An_Ycl;
                                    HdhListStr += HdhStruct.BtnSubList(CallalorVarChildText.CallalorClcz, HdhVarYn.VarYnJ, "radio\" checked \" ", "", "") + BeltedorSetAn.An_Ycjs;
                                    break;
                            }
                            HdhListStr += "</td>\n";


                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "</tr>\n";

                            HdhListStr += "<tr>\n";
                            HdhListStr += "<td ></td>\n";
                            HdhListStr += "<td align='right' valign='top'><b>" + AdminXm.Smbj + "：</b></td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "<td align='left'>";
                            // The note box is filled with the stored note, so saving without
                            // editing keeps it.
                            HdhListStr += "<textarea name=\"CallalorClsm\" class=\"dsrk\" style=\"height:100px;\">" + CallalorClsm + "</textarea>";
                            HdhListStr += "</td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "</tr>\n";
                            HdhListStr += "<tr>\n";
                            HdhListStr += "<td ></td>\n";
                            HdhListStr += "<td colspan=2></td><td>" + HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "an_red", "") + "</td>\n";
                            HdhListStr += "<td  align='center'></td>\n";
                            HdhListStr += "</tr>\n";
                            HdhListStr += "</table>\n";
                            //隐藏操作变量信息
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorAllCs, CallalorAllCs);  //页面显示
                            // These hidden values send the submission back to the current branch,
                            // with CallalorType set to the update handler and with the entry id.
                            HdhListStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest); //页面显示
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorType, CallalorVarType.CallalorTypeClok); //操作款
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorZlb, CallalorZlb);  //页面显示
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorWzId, CallalorWzId);  //页面显示
                            HdhListStr += HdhStruct.BtnSubHide(CallalorVarChildText.CallalorId, CallalorRecordId);  //页面显示
                            HdhListStr += "</form>";
                            break;
                        
                        default:
                            // DtempOne takes the category from the menu stage and becomes the
                            // list's category condition.
                            DtempOne = CallalorZlb;
                            // CallalorYn is the status filter set by the menu links. Further down
                            // it also decides whether rows show the completed marker.
                            string CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
                            //列表类型
                            CallalorWzId = (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorWzId"))).ToString();
                            //分页用的页面地址
                            HttpContext.Current.Session[AllVar.PageHref] = HdhHref + "&CallalorLb=" + DtempOne + "&CallalorYn=" + CallalorYn;   //设置分页Session为当前页面
                            // CallalorWzId has just been read again from the request, so an id
                            // found for a category in the menu stage does not carry into this
                            // list. Twenty rows are shown per page.
                            int QPageSize = 20;                             //设置分页数量
                            int CallalorPageNow = 0;                          //分页页码                            
                            int TotalRecords = 1;                           //总记录数，默认设置为1
                            QPageSize = 20;
                            // A missing or zero page number becomes page 1.
                            CallalorPageNow = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest(CallalorVarCPageName.PageNow));
                            if (CallalorPageNow == 0)
                            {
                                //分页需要的数值=1为非参数化形式
                                CallalorPageNow = 1;
                            }
                            // The WHERE clause starts with the section and gains one condition per
                            // active filter: status, category, form and, for restricted admins,
                            // the handler.
                            string CallalorWhere = AllVar.DVarSpace + "where CallalorDlb=" + CallalorAllCs;//默认SQL值
                            if (CallalorYn != null && CallalorYn.Length > 0)
                            {
                                CallalorWhere = CallalorWhere + " And CallalorYn='" + CallalorSqlText(CallalorYn) + "'";
                            }
                            // DtempOne carries the CallalorZlb category filter. An empty value lists
                            // every category.
                            if (DtempOne != null && DtempOne.Length > 0)
                            {
                                CallalorWhere = CallalorWhere + " And CallalorLb=" + DtempOne;
                            }
                            //按文章条件查询列表信息
                            if (CallalorWzId != "0")
                            {
                                // CallalorWzId has already been reduced to a number, so it can be
                                // quoted here without escaping. A value of 0 means no form filter
                                // is applied.
                                CallalorWhere = CallalorWhere + " And CallalorWz='" + CallalorWzId + "'";
                            }
                            //限制只查看自己负责的工单
                            if (AdminFgl_Qx > 1 && HdhDataGet.GetCsYn(CallalorVarName.CsDonforhdhxzzhfw))
                            {
                                // With a permission level above 1 and the restriction setting on,
                                // the list shows only entries whose CallalorShr equals the admin
                                // name held in the session.
                                CallalorWhere = CallalorWhere + " and CallalorShr='" + CallalorSqlText(AldaRaFun.FunGetSesVal(AllVar.SesAdmin)) + "' ";
                            }
                            Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorZjLr" + CallalorWhere;
                            TotalRecords = AldaRaData.CountCmd(Sql);
                            // The page count rounds up through integer division. Example: 45
                            // entries give (44 / 20) + 1 = 3 pages, and 0 entries give (-1 / 20) +
                            // 1 = 1 page, because C# division truncates toward zero. A requested
                            // page past the last one is clamped to it.
                            int QPageCount = ((TotalRecords - 1) / QPageSize) + 1;  //得到要分下的页数
                            if (CallalorPageNow > QPageCount)
                            {
                                CallalorPageNow = QPageCount;
                            }
                            if (CallalorPageNow < 2)
                            {

                                Sql = "select top " + QPageSize + " CallalorId,CallalorZz,CallalorPcmb,CallalorSjMb,CallalorBt,CallalorYn,CallalorSj from " + AllVar.SjkQz() + "CallalorZjLr" + CallalorWhere + " order by  CallalorSj Desc";
                            }
                            else
                            {
                                // Later pages use NOT IN to skip the first (page - 1) * 20 ids in
                                // the same newest-first order, then take the next 20. Example:
                                // page 3 skips the first 40 and shows entries 41 to 60.
                                Sql = "select top " + QPageSize + " CallalorId,CallalorZz,CallalorPcmb,CallalorSjMb,CallalorBt,CallalorYn,CallalorSj from " + AllVar.SjkQz() + "CallalorZjLr" + CallalorWhere + " And CallalorId Not In(select top " + (CallalorPageNow - 1) * QPageSize + " CallalorId from " + AllVar.SjkQz() + "CallalorZjLr " + CallalorWhere + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                            }
                            //表单选项
                            HdhListStr += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                            HdhListStr += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                            HdhListStr += "<tr class='bjsls'><td width=\"10\"></td>\n";
                            HdhListStr += "<td width=\"220\" align='center'><b class='white'>" + AdminXm.Ddh + "</b></td>\n";
                            HdhListStr += "<td width=\"150\" align='center'><b class='white'>" + AdminXm.Xm + "/" + AdminXm.Dh + "</b></td>\n";
                            HdhListStr += "<td width=\"350\" align='center'><b class='white'>" + AdminXm.Dz + "/" + AdminXm.Sj + "</b></td>\n";
                            HdhListStr += "<td height=\"30\" align='center'><b class='white'>" + AdminXm.Gl + "</b></td>\n";
                            HdhListStr += "</tr>\n";
                          
                            // Rows are numbered from 1. Each checkbox is named CallalorDoRecord plus
                            // its number, and the final count goes into the hidden CallalorCount
                            // field. The bulk delete loop reads both, so the numbering and the
                            // count must stay in step.
                            CallalorCount = 0;
                            DataTable CallalorTableTwo = AldaRaData.GetDataTable(Sql);
                            foreach (DataRow CallalorDrTwo in CallalorTableTwo.Rows)
                            {
                                CallalorCount = CallalorCount + 1;
                                // Convert.ToInt32 throws if a stored id is not an integer.
                                CallalorId = Convert.ToInt32(CallalorDrTwo[0].ToString());
                                CallalorDdh = CallalorDrTwo[1].ToString();
                                CallalorLxr = CallalorDrTwo[2].ToString();
                                CallalorLxdh = CallalorDrTwo[3].ToString();
                                CallalorLxdz = CallalorDrTwo[4].ToString();
                                CallalorCh = CallalorDrTwo[5].ToString();
                                CallalorSj = CallalorDrTwo[6].ToString();
                                HdhListStr += "<tr><td width=\"10\"></td>\n";
                                HdhListStr += "<td align='left'><input type=checkbox name='CallalorDoRecord" + CallalorCount + "' value='" + CallalorId + "' style='Border:0px;'>";
                                // The first cell shows CallalorDdh as a link to the detail branch
                                // (clbd) for this entry, with the current category and form.
                                HdhListStr += HdhStruct.FunAnBackHrefCss(CallalorDdh, HdhHref + "&CallalorType=clbd&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId + "&CallalorId=" + CallalorId, "", "auto", "");
                                HdhListStr += "</td>\n";
                                HdhListStr += "<td style='word-break: break-all; overflow:hidden;'>" + HttpUtility.HtmlEncode(CallalorLxr) + "<br>" + HttpUtility.HtmlEncode(CallalorLxdh) + "</td>\n";
                                HdhListStr += "<td align='center' style='word-break: break-all; overflow:hidden;'>" + HttpUtility.HtmlEncode(CallalorLxdz) + "<br>" + CallalorSj + "</td>\n";
                                HdhListStr += "<td height=\"30\" align='center'>\n";
                                // Shows the label for the row's status. A status outside the four
                                // constants shows no label.
                                switch (CallalorCh)
                                {
                                    case HdhVarYn.VarYnN:
                                        HdhListStr += "<span class=\"red\">" + BeltedorSetAn.An_Dcl + "</span>";
                                        break;
                                    case HdhVarYn.VarYnD:
                                        HdhListStr += "<span class=\"red\">" + BeltedorSetAn.An_Clz + "</span>";
                                        break;
                                    case HdhVarYn.VarYnY:
                                        HdhListStr += "<span class=\"red\">" + BeltedorSetAn.An_Ycl + "</span>";
                                        break;
                                    case HdhVarYn.VarYnJ:
                                        HdhListStr += "<span class=\"red\">" + BeltedorSetAn.An_Ycjs + "</span>";
                                        break;
                                }
                                HdhListStr += HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, HdhHref + "&CallalorType=scbd&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId + "&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdsccjl);
                                // The completed marker depends on the list's CallalorYn filter, not
                                // on each row's own status. Every row on a list filtered to the Y
                                // status shows the marker instead of a process link.
                                if (CallalorYn == HdhVarYn.VarYnY){
                                    HdhListStr += "<span  class=\"anonered\">" + BeltedorSetAn.An_Ywc + "</span>";
                                }else{
                                    HdhListStr += (HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Cl, HdhHref + "&CallalorType=clbd&CallalorZlb=" + CallalorZlb + "&CallalorWzId=" + CallalorWzId + "&CallalorId=" + CallalorId, "anblue", "auto", ""));
                                }
                                HdhListStr += "</td>\n";
                                HdhListStr += "</tr>\n";
                            }
                            CallalorTableTwo.Dispose();
                            HdhListStr += "</table>\n";
                            Sql = "";
                            HdhListStr += "<div class='CallalorNoBorder'>\n";
                            // The select-all, unselect-all and invert buttons receive the row
                            // count, which their scripts need to reach CallalorDoRecord1 through
                            // CallalorDoRecordN.
                            HdhListStr += "<input type=button value='" + AdminXm.Qbxz + "' onClick='CallalorCheckDoAll(" + CallalorCount + ")' class=\"antjk\">";
                            HdhListStr += "<input type=button value='" + BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + CallalorCount + ")' class=\"antjk\">";
                            HdhListStr += "<input type=button value='" + BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + CallalorCount + ")' class=\"antjk\">\n";
                            HdhListStr += "<input type=hidden name=CallalorZlb value='" + CallalorZlb + "'>";
                            HdhListStr += "<input type=hidden name=CallalorAllCs value='" + CallalorAllCs + "'>\n";
                            HdhListStr += "<input type=hidden name=CallalorCount value='" + CallalorCount + "'>";
                            HdhListStr += "<b style='color:#ff0000;'>" + BeltedorSetTs.Tsxx_Xzndcz + "：</b>\n";
                            // The only bulk choice offered is delerecord, which is the only value
                            // the bulk branch acts on.
                            HdhListStr += "<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorSetAn.An_Sc;

                            // This hidden value names the bulk operation for the submission. It is
                            // sent together with DoChoice, CallalorCount and the numbered
                            // checkboxes.
                            HdhListStr += "<input type=hidden name=CallalorKenbest value='donfordoallchoice'>\n";
                            // The submit button calls checkclick with a confirmation prompt before
                            // the form is sent.
                            HdhListStr += "<input type=submit value='" + BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + BeltedorSetTs.Tsxx_Qdczcl + "');\">\n";

                            HdhListStr += "</div>\n";
                            HdhListStr += "</form>\n";

                            // FunGetPage builds the paging links from the total, the page size and
                            // the current page. The links start from the PageHref address stored
                            // at the start of this branch, which includes the CallalorYn value.
                            HdhListStr += BeltedorGetFun.FunGetPage(TotalRecords, QPageSize, CallalorPageNow, AldaRaFun.FunGetSesVal(AllVar.PageHref));
                            break;




                    } break;




                //-----------------------------------留言管理结束
            }

            //结束执行

            HdhGetSub.EndRunValue();
        }

    //SQL文本值转义
    private static string CallalorSqlText(string value)
    {
        // A null value becomes an empty string, and each single quote is doubled so the value fits
        // inside a quoted SQL literal. For example, it's becomes it''s. Nothing else in the value
        // is changed.
        return value == null ? "" : value.Replace("'", "''");
    }
}
