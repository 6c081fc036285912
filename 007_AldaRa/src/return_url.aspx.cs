/*
 * Handles the browser's return from Alipay. The query string is gathered into a sorted dictionary
 * and checked with Com.Alipay.Notify.Verify. A verified return always shows a success message that
 * leads to the member's order list, or to the balance page for zxcz orders. No database row is
 * changed. SetAccount and MemberDhy are virtual, so a derived page can choose another account and
 * another member-centre prefix.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FennoNor;
using AldaRaSub;
using TalraRa;
using AldaRa.AppCode;

/* *
 * 功能：支付宝页面跳转同步通知页面
 */

public partial class return_urlPczfbjsdz : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();

        // SetAccount runs before the query string is read and verified.
        SetAccount();

        SortedDictionary<string, string> sArray = GetRequestGet();

        
        string strSql = "";
        string dbw = "";
        string nextURL = "";

        

        // An empty query string writes 无返回参数.
        if (sArray.Count > 0)//判断是否有带返回参数
        {
            Com.Alipay.Notify aliNotify = new Com.Alipay.Notify();
            bool verifyResult = aliNotify.Verify(sArray, Request.QueryString["notify_id"], Request.QueryString["sign"]);

            if (verifyResult)//验证成功
            {
                //商户订单号
                string out_trade_no = Request.QueryString["out_trade_no"];

                //支付宝交易号
                string trade_no = Request.QueryString["trade_no"];

                string trade_status = Request.QueryString["trade_status"];
                // Success statuses pass through silently; any other status is written out, and the
                // success path below still runs for it.
                if (Request.QueryString["trade_status"] == "TRADE_FINISHED" || Request.QueryString["trade_status"] == "TRADE_SUCCESS")
                {

                }
                else
                {
                    Response.Write("trade_status=" + Request.QueryString["trade_status"]);
                }
                //用户没到关闭交易的时候 都是支付成功

                #region 支付成功

                    
                    BeltedorToLabel.SetDefDir();
                    // MemberDhy goes right after member/?. Empty here, it gives
                    // member/?<HdhVarZblm>=ddgl...; a derived page returning Dhy=m& gives
                    // member/?Dhy=m&<HdhVarZblm>=ddgl....
                    nextURL = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "member/?" + MemberDhy + AllVar.HdhVarZblm + "=ddgl&CallalorType=list&CallalorDdh=" + out_trade_no + "";
                    // Only the redirect target depends on CallalorSsbk; the value zxcz switches it
                    // to the balance page.
                    strSql = "select CallalorSsbk From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + SqlText(out_trade_no) + "'";
                    dbw = AldaRaData.GetFieldValue(strSql, "CallalorSsbk");
                    switch (dbw)
                    {
                        case "zxcz": nextURL = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "member/?" + MemberDhy + AllVar.HdhVarZblm + "=zhye"; break;
                    }
                    AldaRaFun.FunTsxx("支付成功", nextURL);

                Response.Write("验证成功<br />");

                #endregion
            }
            else
            {
                //验证失败
                Response.Write("验证失败");
            }
        }
        else
        {
            Response.Write("无返回参数");
        }
    }

    /// <summary>The account that checks the return: the PC Alipay row.</summary>
    protected virtual void SetAccount()
    {
        // Override this in a derived page to apply a different AlipaySet choice.
        AlipaySet.SetDbzf();
    }

    /// <summary>The member centre's own query before the order link (the mobile one: "Dhy=m&amp;").</summary>
    protected virtual string MemberDhy => "";

    /// <summary>
    /// 获取支付宝GET过来反馈信息
    /// </summary>
    /// <returns></returns>
    public SortedDictionary<string, string> GetRequestGet()
    {
        // Copies every query-string field, sign included, into a key-sorted dictionary for Verify.
        int i = 0;
        SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
        System.Collections.Specialized.NameValueCollection coll;
        //获取GET过来的反馈信息
        coll = Request.QueryString;

        // Get names of all forms into a string array.
        String[] requestItem = coll.AllKeys;

       
        
        for (i = 0; i < requestItem.Length; i++)
        {
            
            sArray.Add(requestItem[i], Request.QueryString[requestItem[i]]);
        }

        return sArray;
    }

    //转义SQL字符串中的单引号
    private static string SqlText(string value)
    {
        // Doubles single quotes and maps null to an empty string.
        return value == null ? "" : value.Replace("'", "''");
    }
}
