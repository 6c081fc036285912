/*
 * Handles one moderation request for a content row. The action and type read from the request
 * decide the new CallalorYn value, and CallalorId names the CallalorWzLr row. A single
 * parameterised update then sets the value, and the page answers through FunHistoryBack with the
 * Tsxx_Czcg prompt.
 */
using System;
using AldaRaSub;
using FennoNor;
using TalraRa;
using AldaRa.AppCode;
using BeltedorAuditDm = TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorAuditDm;

/// <summary>
/// 审核（admin/Auditing.aspx）：内容列表中未审核信息的“审核”和“打回”链接。
/// CallalorKenbest=add 审核通过（CallalorYn 为 y）；CallalorKenbest=shen 把 CallalorYn 设为
/// CallalorType 送来的状态（BeltedorAuditDm：d 打回，t 退稿）。完成后提示并返回列表。
/// </summary>
public partial class Admin_Auditing : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        HdhGetSub.SubRunValue();
        GetBeltedor Gh = new GetBeltedor();
        Gh.AdminIsOk();
        string CallalorKenbest = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        string CallalorType = AldaRaFun.AldaRaRequest("CallalorType");
        int CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
        string CallalorYn = "";
        switch (CallalorKenbest)
        {
            case "add":
                CallalorYn = BeltedorAuditDm.y.ToString();
                break;
            case "shen":
                // Enum.IsDefined with a string compares it exactly against the member names of
                // BeltedorAuditDm, so only an exact member name passes; any other type leaves
                // CallalorYn empty.
                if (Enum.IsDefined(typeof(BeltedorAuditDm), CallalorType))
                {
                    CallalorYn = CallalorType;
                }
                break;
        }
        // An empty status (unknown action or rejected type) or an id of 0 leads to the error
        // prompt instead of the update.
        if (CallalorYn.Length == 0 || CallalorId == 0)
        {
            AldaRaFun.FunHistoryBack(new BeltedorAllCw().Error_Czcw);
        }
        HdhAdminMain.AdminIsDemo();
        AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorWzLr set CallalorYn=@p0 where CallalorId=@p1", CallalorYn, CallalorId);
        AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Czcg);
    }
}
