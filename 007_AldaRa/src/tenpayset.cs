using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using tenpayLib;
using FennoNor;
using TalraRa;

/// <summary>
///tenpayset 的摘要说明
/// </summary>
public class tenpayset//财付通
{
    /// <summary>
    /// Keeps "n" until tenpayvalue finds a row; shared by all requests.
    /// </summary>
    public static string tenuse = "n";//商户号
    public static string tenpwd = "n";//密钥
	public tenpayset()
	{
	}
    /// <summary>
    /// 取出客户设置中财付通信息
    /// </summary>
    public static void tenpayvalue()
    {
        //财付通配置
        string pyfsms = "pccft";
        string sqlserverqz = AllVar.SjkQz();
        string sqlqz1 = "";

      
            // The payment type is fixed here rather than taken from the session.
            sqlqz1 = "select CallalorHzz,CallalorAqm,CallalorZfzh from " + sqlserverqz + "CallalorZfsz Where CallalorYn='y' And CallalorZflx='" + pyfsms + "'";
            System.Data.DataTable datable = AldaRaData.GetDataTable(sqlqz1);
            try
            {
                
                if (datable.Rows.Count > 0)
                {
                    // Only the first matching row is used. The index depends on the select order:
                    // column 0 is CallalorHzz and column 1 is CallalorAqm.
                    tenuse = datable.Rows[0][0].ToString();
                    tenpwd = datable.Rows[0][1].ToString();
                }
                datable.Dispose();
            }
            finally
            {
                // The finally block disposes the table even when reading a row throws.
                if (datable != null)
                {
                    ((IDisposable)datable).Dispose();
                }
            }
    }
    /// <summary>
    /// 设置订单付款成功
    /// </summary>
    /// <param name="sp_billno">订单号</param>
    /// <param name="product_name">订单产品描述</param>
    /// <param name="order_price">金额</param>
    public static void PayOk(string sp_billno, string product_name, string order_price,string remarkexplain)
    {
        // A null price yields 0, and non-numeric text throws FormatException under the current
        // culture.
        double jsyesort = Convert.ToDouble(order_price);
    }
}
