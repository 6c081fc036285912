using System;
using System.Data;
using System.Data.SqlClient;
using FennoNor;
using TalraRa;
using AldaRaSub;

namespace AldaRa.AppCode.AppSys
{
    /// <summary>
    /// Loads the one public-platform account in use, chosen from the platform types in
    /// CallalorXtsz.
    /// </summary>
    public class BrivaRa
    {
        /// <summary>
        /// 获得公众平台中文名称
        /// </summary>
        public string CallalorGzptMc { get; set; }
        /// <summary>
        /// 获得公众平台数据代号
        /// </summary>
        public string CallalorGzptDh { get; set; }

        /// <summary>
        /// 获得公众平台配置编号
        /// </summary>
        public string CallalorId { get; set; }
        /// <summary>
        /// 获得公众平台名称
        /// </summary>
        public string CallalorMc { get; set; }

        /// <summary>
        /// 获得公众平台类型
        /// </summary>
        public string CallalorSsPt { get; set; }
        /// <summary>
        /// 获得公众平台应用ID
        /// </summary>
        public string CallalorYsId { get; set; }

        /// <summary>
        /// 获得公众号号用代码
        /// </summary>
        public string CallalorGzh { get; set; }

        /// <summary>
        /// 获得令牌
        /// </summary>
        public string CallalorToken { get; set; }
        /// <summary>
        /// 获得邮箱
        /// </summary>
        public string CallalorYx { get; set; }
        /// <summary>
        /// 获得公众账户类型
        /// </summary>
        public string CallalorLx { get; set; }

        /// <summary>
        /// 获得公众账户网址
        /// </summary>
        public string CallalorGzwz { get; set; }
        /// <summary>
        /// 获得公众账户跳转的网址
        /// </summary>
        public string CallalorGjrz { get; set; }
        /// <summary>
        /// 获得公众账户原始ID
        /// </summary>
        public string CallalorYyId { get; set; }
        /// <summary>
        /// 获得公众账户应用描述
        /// </summary>
        public string CallalorYyms { get; set; }
        /// <summary>
        /// 获得公众账户应用秘钥
        /// </summary>
        public string CallalorJbjs { get; set; }
        /// <summary>
        /// 验证是否启用公众平台
        /// y启用,n禁用
        /// </summary>
        public string CallalorYn { get; set; }

        /// <summary>
        /// 微信公众平台授权调用凭据
        /// </summary>
        public string CallalorAccessToken { get; set; }

        /// <summary>
        /// 微信公众平台授权调用超时值（用时间比较）
        /// </summary>
        public string CallalorAccessTime { get; set; }

        /// <summary>
        /// 公众号图片,以头像为图片
        /// </summary>
        public string CallalorGzt { get; set; }


        /// <summary>
        /// 公众号二维码
        /// </summary>
        public string CallalorEwm { get; set; }

        /// <summary>
        /// 是否已认证启用“多客服”功能。
        /// 0否，1是
        /// </summary>
        public string CallalorKfYn { get; set; }
        /// <summary>
        /// 生成页面权限验证签名信息的JSAPI_TICKET票据
        /// </summary>
        public string CallalorJsApiTicket { get; set; }
        /// <summary>
        /// 生成页面权限验证签名信息的JSAPI_TICKET票据过期时间（比较时间）
        /// </summary>
        public string CallalorJsApiOver { get; set; }


        /// <summary>
        /// 设置公众平台数据
        /// </summary>
        /// <param name="BeltedorPtlx"></param>
        public void SetGzptValue( string BeltedorPtlx="")
        {
            //公众平台配置类型表编号
            string Bianhao = "";
            //sql语句
            string Strsql = "";

            // All properties are reset first, so a failed lookup leaves empty values and
            // CallalorId set to "0" instead of data from an earlier call.
            CallalorGzptMc = "";
            CallalorGzptDh = "";
            CallalorId = "0";
            CallalorMc = "";
            CallalorSsPt = "";
            CallalorYsId = "";
            CallalorGzh = "";
            CallalorToken = "";
            CallalorYx = "";
            CallalorLx = "";
            CallalorGzwz = "";
            CallalorGjrz = "";
            CallalorYyId = "";
            CallalorYyms = "";
            CallalorJbjs = "";
            CallalorYn = "";
            CallalorAccessToken = "";
            CallalorAccessTime = "";
            CallalorGzt = "";
            CallalorEwm = "";
            CallalorKfYn = "";
            CallalorJsApiTicket = "";
            CallalorJsApiOver = "";
            if (BeltedorPtlx.Trim().Length == 0)
            {
                // When no type is passed in, the "lx" request value is used instead.
                BeltedorPtlx = AldaRaFun.AldaRaRequest("lx");
            }
            // CallalorGzptDh keeps the type that was requested, even though BeltedorPtlx may be
            // replaced below.
            CallalorGzptDh = BeltedorPtlx;
            if (BeltedorPtlx.Trim().Length > 0)
            {
                Bianhao = AldaRaData.GetFieldValue("Select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + AllVar.BeltedorApiGzpt + "' And CallalorLb=0", "CallalorId");

                // Without the parent category record, nothing more is loaded and the properties
                // stay at their reset values.
                if (AldaRaFun.AldaRaGetNum(Bianhao) > 0)
                {
                    Strsql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + Bianhao + " And CallalorYn='y' and CallalorMrYn='y'";
                    if (AldaRaData.CountCmd(Strsql) > 0)
                    {
                        // The enabled default type with the lowest CallalorPl wins, and it
                        // overrides any type that was requested.
                        Strsql = "select top 1 CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + Bianhao + " And CallalorYn='y' and CallalorMrYn='y' Order By CallalorPl Asc";
                        //默认公众平台类型，选择排序第一个的类型为默认平台
                        BeltedorPtlx = AldaRaData.GetFieldValue(Strsql, "CallalorDh");

                    }
                    else
                    {
                        // When no type is enabled as the default, the code falls back to "wx".
                        BeltedorPtlx = "wx";
                    }

                    // The chosen type is stored in the session so later requests can read it.
                    AldaRaFun.AldaRaSetSesVal(AllVar.SysGzptType, BeltedorPtlx);

                    Strsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + Bianhao + " and CallalorDh='" + BeltedorPtlx.Replace("'", "''") + "' And CallalorYn='y' and CallalorMrYn='y' Order By CallalorPl Asc";
                    CallalorGzptMc = AldaRaData.GetFieldValue(Strsql, "CallalorMc");

                    Strsql = "select * from " + AllVar.SjkQz() + "CallalorGzjk where CallalorSsPt='" + BeltedorPtlx.Replace("'", "''") + "'";
                    using (DataTable Dt = AldaRaData.GetDataTable(Strsql))
                    {
                        // If more than one row matches, the last row read is the one whose values
                        // are kept.
                        foreach (DataRow Dr in Dt.Rows)
                        {
                            CallalorId = Dr["CallalorId"].ToString();
                            CallalorMc = Dr["CallalorMc"].ToString();
                            CallalorSsPt = Dr["CallalorSsPt"].ToString();
                            CallalorYsId = Dr["CallalorYsId"].ToString();
                            CallalorGzh = Dr["CallalorGzh"].ToString();
                            CallalorToken = Dr["CallalorToken"].ToString();
                            CallalorYx = Dr["CallalorYx"].ToString();
                            CallalorLx = Dr["CallalorLx"].ToString();
                            CallalorGzwz = Dr["CallalorGzwz"].ToString();
                            CallalorGjrz = Dr["CallalorGjrz"].ToString();
                            CallalorYyId = Dr["CallalorYyId"].ToString();
                            CallalorYyms = Dr["CallalorYyms"].ToString();
                            CallalorJbjs = Dr["CallalorJbjs"].ToString();
                            CallalorYn = Dr["CallalorYn"].ToString();
                            CallalorAccessToken = Dr["CallalorAccessToken"].ToString();
                            CallalorAccessTime = Dr["CallalorAccessTime"].ToString();
                            CallalorGzt = Dr["CallalorGzt"].ToString();
                            CallalorEwm = Dr["CallalorEwm"].ToString();
                            CallalorKfYn = Dr["CallalorKfYn"].ToString();
                            CallalorJsApiTicket = Dr["CallalorJsApiTicket"].ToString();
                            CallalorJsApiOver = Dr["CallalorJsApiOver"].ToString();
                        }
                    }
                }
            }
        }
    }
}
