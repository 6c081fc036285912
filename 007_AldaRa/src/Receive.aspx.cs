/*
 * Handles the browser's return from the pcwyzx online-banking payment. The merchant key is read
 * from the enabled pcwyzx settings row. The returned fields are checked by recomputing an MD5
 * signature over order id, status, amount, currency and key. A matching, paid return shows a
 * success message that leads to the member order list or, for zxcz orders, to the account balance
 * page.
 */
using System;
using System.Data;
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

//网银在线支付返回页面

public partial class Receive : System.Web.UI.Page
{
    protected string v_oid;
    protected string v_pstatus;
    protected string v_pstring;
    protected string v_pmode;
    protected string v_amount;
    protected string v_moneytype;
    protected string remark1;
    protected string remark2;
    protected string v_md5str;
    protected string status_msg;
    protected string str;

    /// <summary>
    /// Its SetDefDir call runs first in Page_Load, before any database query.
    /// </summary>
    private BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();

    protected void Page_Load(object sender, EventArgs e)
    {
        BeltedorToLabel.SetDefDir();
        string key = "";
        string nextUrl = "";
        string strSql = "";
        string dbw = "";
        string pcwyzx = "pcwyzx";

        strSql = "select CallalorHzz,CallalorAqm,CallalorZfzh from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorYn='y' And CallalorZflx='" + pcwyzx + "'";
        DataTable dtSet = AldaRaData.GetDataTable(strSql);
        try
        {
            if (dtSet.Rows.Count > 0)
            {
                // Column 1 of the first row is CallalorAqm, used as the signing key; when no row
                // matches, key keeps its initial value.
                key = dtSet.Rows[0][1].ToString();
            }
        }
        finally
        {
            if (dtSet != null)
            {
                ((IDisposable)dtSet).Dispose();
            }
        }

        v_oid = Request["v_oid"];
        v_pstatus = Request["v_pstatus"];
        v_pstring = Request["v_pstring"];
        v_pmode = Request["v_pmode"];
        v_md5str = Request["v_md5str"];
        v_amount = Request["v_amount"];
        v_moneytype = Request["v_moneytype"];
        remark1 = Request["remark1"];
        remark2 = Request["remark2"];

        nextUrl = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "member/?" + AllVar.HdhVarZblm + "=ddgl&CallalorType=list&CallalorDdh=" + v_oid;

        //校验签名
        string md5str = v_oid + v_pstatus + v_amount + v_moneytype + key;
        // The hash is the upper-case hex MD5 of the values joined with no separator. For example,
        // oid A1, status 20, amount 10.00 and currency CNY give A12010.00CNY followed by the key.
        // The comparison with v_md5str is case-sensitive.
        md5str = FormsAuthentication.HashPasswordForStoringInConfigFile(md5str, "md5").ToUpper();
        if (md5str == v_md5str)
        {
            //20表示支付成功
            if (v_pstatus.Equals("20"))
            {
                strSql = "select CallalorSsbk From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + SqlText(v_oid) + "'";
                dbw = AldaRaData.GetFieldValue(strSql, "CallalorSsbk");
                // Only zxcz changes the target; any other value keeps the order-list link built
                // above.
                switch (dbw)
                {
                    case "zxcz": nextUrl = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "member/?" + AllVar.HdhVarZblm + "=zhye"; break;
                }
                AldaRaFun.FunTsxx("支付成功", nextUrl);
            }
        }
        else
        {
            // status_msg is set only on a signature mismatch; a good signature with a status other
            // than 20 sets no message and no redirect.
            status_msg = "校验失败，数据可疑";
        }
    }

    //转义SQL字符串中的单引号
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
}
