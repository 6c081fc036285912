/*
 * Picks the active platform configuration and loads its row from the CallalorGzjk table. setValue
 * takes a platform code from its argument or from the request value "lx". It finds the category ID
 * for AllVar.BeltedorApiGzpt in CallalorXtsz and replaces the code with that category's first
 * enabled default child, or with "wx" when there is none. It stores the chosen code in the
 * session, reads its display name, and copies the matching CallalorGzjk row into the properties.
 * The constructor prepares getBeltedor, whose AldaRaDataType decides whether date and time columns
 * are cast to text in the query. requestValue instead fills the properties from form fields.
 */
using FennoNor;
using TalraRa.BeltedorEnum;
using AldaRaSub;
using System;
using System.Data;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 类文件名：BeltedorEnCallalor
    /// 功能描述：Callalor 字段设置 类文件备注：Callalor 的字段设置代码
    /// </summary>
    public class BeltedorEnCallalorGzjk
    {
        /// <summary>
        /// BeltedorEnCallalorGzjk
        /// </summary>
        public string CallalorGzptMc { set; get; }
        /// <summary>
        /// Holds the platform code exactly as setValue received it, or as read from "lx", before it
        /// is replaced by the configured default.
        /// </summary>
        public string CallalorGzptDh { set; get; }

        /// <summary>
        /// 字段   CallalorId  属性 int 
        /// </summary>
        public string CallalorId { set; get; }

        /// <summary>
        /// 字段   CallalorMc  属性 nvarchar(50) 名称 
        /// </summary>
        public string CallalorMc { set; get; }

        /// <summary>
        /// 字段   CallalorSsPt  属性 nvarchar(20) 所属平台 
        /// </summary>
        public string CallalorSsPt { set; get; }

        /// <summary>
        /// 字段   CallalorYsId  属性 nvarchar(200) 原始ID 
        /// </summary>
        public string CallalorYsId { set; get; }

        /// <summary>
        /// 字段   CallalorGzh  属性 nvarchar(50) 公众号 
        /// </summary>
        public string CallalorGzh { set; get; }

        /// <summary>
        /// 字段   CallalorToken  属性 nvarchar(150) 口令 
        /// </summary>
        public string CallalorToken { set; get; }

        /// <summary>
        /// 字段   CallalorYx  属性 nvarchar(50) 邮箱 
        /// </summary>
        public string CallalorYx { set; get; }

        /// <summary>
        /// 字段   CallalorLx  属性 int 类型 
        /// </summary>
        public string CallalorLx { set; get; }

        /// <summary>
        /// 字段   CallalorGzwz  属性 nvarchar(50)
        /// </summary>
        public string CallalorGzwz { set; get; }

        /// <summary>
        /// 字段   CallalorGjrz  属性 nvarchar(50)
        /// </summary>
        public string CallalorGjrz { set; get; }

        /// <summary>
        /// 字段   CallalorYyId  属性 nvarchar(50) 应用ID 
        /// </summary>
        public string CallalorYyId { set; get; }

        /// <summary>
        /// 字段   CallalorYyms  属性 nvarchar(50) 应用密钥 
        /// </summary>
        public string CallalorYyms { set; get; }

        /// <summary>
        /// 字段   CallalorJbjs  属性 nvarchar(50)
        /// </summary>
        public string CallalorJbjs { set; get; }

        /// <summary>
        /// 字段   CallalorYn  属性 nvarchar(3)
        /// </summary>
        public string CallalorYn { set; get; }

        /// <summary>
        /// 字段   CallalorAccessToken  属性 nvarchar(200) 访问令牌 
        /// </summary>
        public string CallalorAccessToken { set; get; }

        /// <summary>
        /// 字段   CallalorAccessTime  属性 datetime 访问时间 
        /// </summary>
        public string CallalorAccessTime { set; get; }

        /// <summary>
        /// 字段   CallalorGzt  属性 nvarchar(150)
        /// </summary>
        public string CallalorGzt { set; get; }

        /// <summary>
        /// 字段   CallalorEwm  属性 nvarchar(200) 二维码 
        /// </summary>
        public string CallalorEwm { set; get; }

        /// <summary>
        /// 字段   CallalorKfYn  属性 int
        /// </summary>
        public string CallalorKfYn { set; get; }

        /// <summary>
        /// 字段   CallalorJsApiTicket  属性 nvarchar(200)
        /// </summary>
        public string CallalorJsApiTicket { set; get; }

        /// <summary>
        /// 字段   CallalorJsApiOver  属性 datetime
        /// </summary>
        public string CallalorJsApiOver { set; get; }

        /// <summary>
        /// 字段   CallalorKfgjc  属性 nvarchar(20) 客服关键词 
        /// </summary>
        public string CallalorKfgjc { set; get; }

        /// <summary>
        /// 字段   CallalorSxbts  属性 int
        /// </summary>
        public BeltedorMainEnum.YesNo CallalorSxbts { set; get; }

        /// <summary>
        /// 运行时间开始
        /// </summary>
        public string CallalorSbsj
        {
            set; get;
        }
        /// <summary>
        /// 运行时间结束
        /// </summary>
        public string CallalorXbsj
        {
            set; get;
        }

        /// <summary>
        /// CallalorTslr is filled from the request and from the CallalorGzjk row in the same way as
        /// the other text fields.
        /// </summary>
        public string CallalorTslr
        {
            set; get;
        }

        /// <summary>
        /// Each instance has its own GetBeltedor. setValue reads its AldaRaDataType to choose how
        /// the CallalorGzjk columns are written in the SQL.
        /// </summary>
        GetBeltedor getBeltedor = new GetBeltedor();
        /// <summary>
        /// 构造
        /// </summary>
        public BeltedorEnCallalorGzjk()
        {
            // SetDataBase is called in the constructor, before any setValue call can read
            // getBeltedor.AldaRaDataType.
            getBeltedor.SetDataBase();
            CallalorGzptMc = "";
            CallalorGzptDh = "";
            // The defaults differ from plain empty strings: CallalorId starts at "0", CallalorYn
            // at "n" and CallalorSxbts at 否. A platform with no CallalorGzjk row keeps these
            // values.
            CallalorId = "0"; CallalorMc = ""; CallalorSsPt = ""; CallalorYsId = ""; CallalorGzh = ""; CallalorToken = ""; CallalorYx = ""; CallalorLx = ""; CallalorGzwz = ""; CallalorGjrz = ""; CallalorYyId = ""; CallalorYyms = ""; CallalorJbjs = ""; CallalorYn = "n"; CallalorAccessToken = ""; CallalorAccessTime = ""; CallalorGzt = ""; CallalorEwm = ""; CallalorKfYn = ""; CallalorJsApiTicket = ""; CallalorJsApiOver = ""; CallalorKfgjc = ""; CallalorSxbts = BeltedorMainEnum.YesNo.否; CallalorSbsj = ""; CallalorXbsj = "";CallalorTslr = "";
        }

        /// <summary>
        /// requestValue
        /// </summary>
        public void requestValue()
        {
            CallalorGzptMc = AldaRaFun.AldaRaRequest("CallalorGzptMc");
            CallalorGzptDh = AldaRaFun.AldaRaRequest("CallalorGzptDh");
            // The request must carry a name or numeric value of BeltedorMainEnum.YesNo under
            // CallalorSxbts, because Enum.Parse throws on empty or unknown text.
            CallalorId = AldaRaFun.AldaRaRequest("CallalorId"); CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc"); CallalorSsPt = AldaRaFun.AldaRaRequest("CallalorSsPt"); CallalorYsId = AldaRaFun.AldaRaRequest("CallalorYsId"); CallalorGzh = AldaRaFun.AldaRaRequest("CallalorGzh"); CallalorToken = AldaRaFun.AldaRaRequest("CallalorToken"); CallalorYx = AldaRaFun.AldaRaRequest("CallalorYx"); CallalorLx = AldaRaFun.AldaRaRequest("CallalorLx"); CallalorGzwz = AldaRaFun.AldaRaRequest("CallalorGzwz"); CallalorGjrz = AldaRaFun.AldaRaRequest("CallalorGjrz"); CallalorYyId = AldaRaFun.AldaRaRequest("CallalorYyId"); CallalorYyms = AldaRaFun.AldaRaRequest("CallalorYyms"); CallalorJbjs = AldaRaFun.AldaRaRequest("CallalorJbjs"); CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn"); CallalorAccessToken = AldaRaFun.AldaRaRequest("CallalorAccessToken"); CallalorAccessTime = AldaRaFun.AldaRaRequest("CallalorAccessTime"); CallalorGzt = AldaRaFun.AldaRaRequest("CallalorGzt"); CallalorEwm = AldaRaFun.AldaRaRequest("CallalorEwm"); CallalorKfYn = AldaRaFun.AldaRaRequest("CallalorKfYn"); CallalorJsApiTicket = AldaRaFun.AldaRaRequest("CallalorJsApiTicket"); CallalorJsApiOver = AldaRaFun.AldaRaRequest("CallalorJsApiOver"); CallalorKfgjc = AldaRaFun.AldaRaRequest("CallalorKfgjc"); CallalorSxbts = (BeltedorMainEnum.YesNo)Enum.Parse(typeof(BeltedorMainEnum.YesNo), AldaRaFun.AldaRaRequest("CallalorSxbts")); CallalorSbsj = AldaRaFun.AldaRaRequest("CallalorSbsj"); CallalorXbsj = AldaRaFun.AldaRaRequest("CallalorXbsj");CallalorTslr = AldaRaFun.AldaRaRequest("CallalorTslr");
        }
        
        /// <summary>
        /// An empty BeltedorPtlx makes the method fall back to the request value "lx". If both are
        /// empty, only CallalorGzptDh is set, and it is set to that empty value.
        /// </summary>
        public void setValue(string BeltedorPtlx="")
        {
            string StrPtlxId = "";
            string Sql = "";
            if (BeltedorPtlx.Trim().Length == 0)
                BeltedorPtlx = AldaRaFun.AldaRaRequest("lx");

            // The requested code is saved here before the default lookup below can replace
            // BeltedorPtlx.
            CallalorGzptDh = BeltedorPtlx;
            if (BeltedorPtlx.Trim().Length > 0)
            {
                // The parent entry is the CallalorXtsz row whose CallalorDh equals
                // AllVar.BeltedorApiGzpt and whose CallalorLb is 0. Its CallalorId becomes the
                // CallalorLb value of the platform rows below it.
                StrPtlxId = AldaRaData.GetFieldValue("Select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='"+AllVar.BeltedorApiGzpt+"' And CallalorLb=0", "CallalorId");
                // If no parent entry exists, so its ID is not above zero, nothing further is
                // loaded and the session is left unchanged.
                if (AldaRaFun.AldaRaGetNum(StrPtlxId) > 0)
                {
                    // The count checks whether any child row is enabled with CallalorYn='y' and
                    // marked default with CallalorMrYn='y'.
                    Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + StrPtlxId + " And CallalorYn='y' and CallalorMrYn='y'";
                    if (AldaRaData.CountCmd(Sql) > 0)
                    {
                        // When defaults exist, the lowest CallalorPl among them supplies the code.
                        // It replaces the requested code even if that code differs, so a request
                        // for "ab" still loads the first default platform.
                        Sql = "select CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + StrPtlxId + " And CallalorYn='y' and CallalorMrYn='y' Order By CallalorPl Asc";
                        BeltedorPtlx = AldaRaData.GetFieldValue(Sql, "CallalorDh");
                    }
                    else
                    {
                        // With no enabled default child, the code becomes "wx".
                        BeltedorPtlx = "wx";
                    }

                    // The chosen code, not the requested one, is stored in the session under
                    // AllVar.SysGzptType.
                    AldaRaFun.AldaRaSetSesVal(AllVar.SysGzptType, BeltedorPtlx);
                    // The display name is read under the same enabled-and-default filter, so the
                    // "wx" fallback finds no row here when it was reached because no default
                    // exists.
                    Sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + StrPtlxId + " and CallalorDh='" + BeltedorPtlx+"' And CallalorYn='y' and CallalorMrYn='y' Order By CallalorPl Asc";
                    CallalorGzptMc = AldaRaData.GetFieldValue(Sql, "CallalorMc");

                    // When AldaRaDataType is "3", the datetime and time columns are cast to text
                    // and aliased back to their own names, so the row reader sees the same column
                    // names either way.
                    Sql = @"select 
                    CallalorId      --int
                    ,CallalorMc      --nvarchar
                    ,CallalorSsPt      --nvarchar
                    ,CallalorYsId      --nvarchar
                    ,CallalorGzh      --nvarchar
                    ,CallalorToken      --nvarchar
                    ,CallalorYx      --nvarchar
                    ,CallalorLx      --int
                    ,CallalorGzwz      --nvarchar
                    ,CallalorGjrz      --nvarchar
                    ,CallalorYyId      --nvarchar
                    ,CallalorYyms      --nvarchar
                    ,CallalorJbjs      --nvarchar
                    ,CallalorYn      --nvarchar
                    ,CallalorAccessToken      --nvarchar

                    ," + (getBeltedor.AldaRaDataType.Equals("3") ? "cast(CallalorAccessTime as text) " : " CallalorAccessTime ") + @" CallalorAccessTime     --datetime

                    ,CallalorGzt      --nvarchar
                    ,CallalorEwm      --nvarchar
                    ,CallalorKfYn      --int
                    ,CallalorJsApiTicket      --nvarchar
                    ," + (getBeltedor.AldaRaDataType.Equals("3") ? "cast(CallalorJsApiOver as text) " : " CallalorJsApiOver ") + @" CallalorJsApiOver     --datetime
                    ,CallalorKfgjc      --nvarchar
                    ,CallalorSxbts      --int
                    ," + (getBeltedor.AldaRaDataType.Equals("3") ? "cast(CallalorSbsj as text) " : " CallalorSbsj ") + @" CallalorSbsj     --time
                    --,CallalorSbsj      --time
                    ," + (getBeltedor.AldaRaDataType.Equals("3") ? "cast(CallalorXbsj as text) " : " CallalorXbsj ") + @" CallalorXbsj     --time
                    --,CallalorXbsj      --time
                    ,CallalorTslr      --nvarchar
                    from " + AllVar.SjkQz() + @"CallalorGzjk where CallalorSsPt='" + BeltedorPtlx + "'";
                    // The platform row is matched on CallalorSsPt equal to the code chosen above.
                    using (DataTable dt = AldaRaData.GetDataTable(Sql))
                    {
                        // If there is no CallalorGzjk row for that code, the properties keep their
                        // constructor values, while CallalorGzptMc and the session still reflect
                        // the chosen code.
                        if (dt.Rows.Count > 0)
                        {
                            // Only the first row is copied. CallalorSxbts must hold a YesNo name
                            // or number, or Enum.Parse throws. The time columns pass through
                            // AldaRaObjectToString.
                            DataRow dr = dt.Rows[0]; CallalorId = dr["CallalorId"].ToString(); CallalorMc = dr["CallalorMc"].ToString(); CallalorSsPt = dr["CallalorSsPt"].ToString(); CallalorYsId = dr["CallalorYsId"].ToString(); CallalorGzh = dr["CallalorGzh"].ToString(); CallalorToken = dr["CallalorToken"].ToString(); CallalorYx = dr["CallalorYx"].ToString(); CallalorLx = dr["CallalorLx"].ToString(); CallalorGzwz = dr["CallalorGzwz"].ToString(); CallalorGjrz = dr["CallalorGjrz"].ToString(); CallalorYyId = dr["CallalorYyId"].ToString(); CallalorYyms = dr["CallalorYyms"].ToString(); CallalorJbjs = dr["CallalorJbjs"].ToString(); CallalorYn = dr["CallalorYn"].ToString(); CallalorAccessToken = dr["CallalorAccessToken"].ToString(); CallalorAccessTime =dr["CallalorAccessTime"].ToString(); CallalorGzt = dr["CallalorGzt"].ToString(); CallalorEwm = dr["CallalorEwm"].ToString(); CallalorKfYn = dr["CallalorKfYn"].ToString(); CallalorJsApiTicket = dr["CallalorJsApiTicket"].ToString(); CallalorJsApiOver =dr["CallalorJsApiOver"].ToString(); CallalorSxbts = (BeltedorMainEnum.YesNo)Enum.Parse(typeof(BeltedorMainEnum.YesNo), AldaRaFun.AldaRaObjectToString(dr["CallalorSxbts"])); CallalorSbsj = AldaRaFun.AldaRaObjectToString(dr["CallalorSbsj"]); CallalorXbsj = AldaRaFun.AldaRaObjectToString(dr["CallalorXbsj"]);CallalorTslr = AldaRaFun.AldaRaObjectToString(dr["CallalorTslr"]);
                        }
                    }
                }
            }
        }
    }
}
