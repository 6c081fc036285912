/*
 * Reads DSpId from the request as a number; a nonzero value sends the NewsPlayVideo result for
 * that id to AldaRaOver, otherwise DoDefNow and SubRunValue run first and the GetDefault result
 * goes to AldaRaOver.
 */
using System;
using AldaRa.AppCode;
using AldaRa.AppCode.BeltedorContent;

public partial class admin_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The test below compares the text of the number, so any input that AldaRaGetNum maps to 0
        // takes the else branch.
        string DSpId = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("DSpId")).ToString();
        //视频文件播放
        if (DSpId != "0")
        {
            AldaRa.AppCode.HdhContent.hdhNews bcnewsV = new AldaRa.AppCode.HdhContent.hdhNews();
            string bcvideobg = bcnewsV.NewsPlayVideo(DSpId);
            AldaRaSub.AldaRaFun.AldaRaOver(bcvideobg);
        }
        else
        {
            HdhDoDef.DoDefNow();
            ////获取前台运行数据
            HdhGetSub.SubRunValue();
            //////执行指定任务
            AldaRaSub.AldaRaFun.AldaRaOver(HdhAdminMain.GetDefault());
        }
    }
}
