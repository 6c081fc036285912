#if WXTMP
// TEMPORARY (issue-9 helper's local exploration only; removed before hand-off)
public partial class Admin_Hdhadmin { protected void Page_Load(object s, System.EventArgs e) { string sel = AldaRaSub.AldaRaFun.AldaRaRequest(TalraRa.AllVar.HdhVarZblm); if (!HdhContentAdmin(sel)) HdhWechatAdmin(sel); } }
#endif
