using System;
using System.Security.Cryptography;
using System.Web;
using TalraRa;
using FennoNor;
using System.Data.SqlClient;
using System.Data;
namespace Com.Alipay
{
    /// <summary>
    /// 类名：Config
    /// 功能：基础配置类
    /// 详细：设置账户有关信息及返回路径
    /// 版本：3.3
    /// 日期：2012-08-14
    /// 说明：
    /// 以下代码只是为了方便商户测试而提供的样例代码，商户可以根据自己网站的需要，按照技术文档编写,并非一定要使用该代码。
    /// 该代码仅供学习和研究支付宝接口使用，只是提供一个参考。
    /// 
    /// 如何获取安全校验码和合作身份者ID
    /// 1.用您的签约支付宝账号登录支付宝网站(www.alipay.com)
    /// 2.点击“商家服务”(https://b.alipay.com/order/myorder.htm)
    /// 3.点击“查询合作者身份(PID)”、“查询安全校验码(Key)”
    /// </summary>
    public class ConfigAliSet
    {
        //↓↓↓↓↓↓↓↓↓↓请在这里配置您的基本信息↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓

        #region 参数
        // 合作者身份者ID，以2088开头由16位纯数字组成的字符串
        private static string partner = "";//账务号

        // 卖家支付宝帐户
        private static string seller_email = "";//支付宝账务号

        // 交易安全检验码，由数字和字母组成的32位字符串
        private static string key = "";

        //字符编码格式 目前支持utf-8
        private static string input_charset = "";

        //签名方式 不需修改
        private static string sign_type = "";
        #endregion
        /// <summary>
        /// Runs once per AppDomain, on first use, so the values come from the session of whichever
        /// request touches this class first. A missing session value reads as empty (no row); the
        /// pay pages' AlipaySet sets the account through the setters before they sign or verify.
        /// </summary>
        static ConfigAliSet()
        {//支付宝配置
            partner = "";//账务号
            seller_email = "";//支付宝账务号
            key = "";
            input_charset = "utf-8";
            sign_type = "MD5";
            string sqlserverqz = AllVar.SjkQz();
            // Doubling single quotes keeps each session value inside its SQL string literal. Only
            // rows with CallalorYn 'y' matching both session values are read.
            string sqlqz1 = "select CallalorHzz,CallalorAqm,CallalorZfzh From " + sqlserverqz + "CallalorZfsz Where CallalorZfms='" + Convert.ToString(HttpContext.Current.Session[AllVar.CallalorZfms]).Replace("'", "''") + "' And CallalorYn='y' And CallalorZflx='" + Convert.ToString(HttpContext.Current.Session[AllVar.CallalorZflx]).Replace("'", "''") + "'";
            partner = AldaRaData.GetFieldValue(sqlqz1, "CallalorHzz");//支付宝配置
            seller_email = AldaRaData.GetFieldValue(sqlqz1, "CallalorZfzh");//支付宝配置
            key = AldaRaData.GetFieldValue(sqlqz1, "CallalorAqm");//支付宝配置
        }


        #region 属性
        public static string Partner
        {
            get { return partner; }
            // Setters let callers replace the loaded values; the change is static and seen by
            // every request.
            set { partner = value; }
        }

        public static string Seller_email
        {
            get { return seller_email; }
            set { seller_email = value; }
        }

        public static string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Charset and sign type are fixed in the static constructor and have no setters.
        /// </summary>
        public static string Input_charset
        {
            get { return input_charset; }
        }

        public static string Sign_type
        {
            get { return sign_type; }
        }
        #endregion


        //↑↑↑↑↑↑↑↑↑↑请在这里配置您的基本信息↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑
    }
}
