/*
 * Represents one row of the CallalorWzlr table and loads it by id. The constructor gives every
 * field a default, takes CallalorHtml from the request, and reads the AldaRaDataType application
 * value into dataType. setFieldCallalorWzlr uses dataType to decide how date columns are selected,
 * runs an explicit column list through AldaRaData.GetDataTable, and passes the first row to
 * getDataRow. getDataRow copies each column into the matching property through
 * AldaRaObjectToString. Because dataType is read only in the constructor, a later change to that
 * application value affects only objects built afterwards.
 */
using System;
using System.Linq;
using System.Data;
using FennoNor;
using AldaRaSub;
namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorWzlr
    {
        public String CallalorId { get; set; }
        public String CallalorLb { get; set; }
        public String CallalorDlb { get; set; }
        public  String CallalorMc { get; set; }
        public String CallalorTp { get; set; }
        public String CallalorGjc { get; set; }
        public String CallalorZy { get; set; }
        public String CallalorZz { get; set; }
        public String CallalorSphh { get; set; }
        public String CallalorKcsl { get; set; }
        public String CallalorYh { get; set; }
        public String CallalorSj { get; set; }
        public String CallalorYn { get; set; }
        public String CallalorLy { get; set; }
        public String CallalorShr { get; set; }
        public String CallalorWz { get; set; }
        public String CallalorYbj { get; set; }
        public String CallalorYhj { get; set; }
        public String CallalorBjdw { get; set; }
        public String CallalorGd { get; set; }
        public String CallalorTj { get; set; }
        public String CallalorXbt { get; set; }
        public String CallalorLr { get; set; }
        public String CallalorXzdz { get; set; }
        public String CallalorSp { get; set; }
        public String CallalorPcmb { get; set; }
        public String CallalorSjmb { get; set; }
        public String CallalorDjs { get; set; }
        public String CallalorPlsl { get; set; }
        public String CallalorTt { get; set; }
        public String CallalorStr { get; set; }
        public String CallalorEnd { get; set; }
        public String CallalorLmh { get; set; }
        public String CallalorDz { get; set; }
        public String CallalorJtwj { get; set; }
        public String CallalorZro { get; set; }
        public String CallalorOne { get; set; }
        public String CallalorTwo { get; set; }
        public String CallalorThr { get; set; }
        public String CallalorFor { get; set; }
        public String CallalorFiv { get; set; }
        public String CallalorSix { get; set; }
        public String CallalorSev { get; set; }
        public String CallalorEig { get; set; }
        public String CallalorNin { get; set; }
        public String CallalorTen { get; set; }
        public String CallalorHtml { get; set; }
        public String CallalorVoteYn { get; set; }
        public String CallalorSl { get; set; }
        public String CallalorJssj { get; set; }
        public String CallalorGk { get; set; }
        public String CallalorDp { get; set; }
        public String CallalorPl { get; set; }
        public String CallalorHjxx { get; set; }
        public String CallalorFjSh { get; set; }
        public String CallalorShry { get; set; }
        public String Callalor1000 { get; set; }
        public String CallalorJf { get; set; }
        public String CallalorSeoBt { get; set; }
        public String CallalorXzhYn { get; set; }
        public String CallalorUrl { get; set; }
        public String CallalorCsrq { get; set; }
        public String CallalorYswz { get; set; }
        public String CallalorLxr { get; set; }
        public String CallalorLxdh { get; set; }
        /// <summary>
        /// When this holds the text "3", setFieldCallalorWzlr wraps date columns in strftime
        /// formatting. Any other value selects them unchanged.
        /// </summary>
        private String dataType;
        
        /// <summary>
        /// Every string field starts empty except CallalorSj, CallalorStr, CallalorEnd and
        /// CallalorHtml, which get generated or request values. An object that is never loaded
        /// still carries those four values.
        /// </summary>
        public BeltedorEnCallalorWzlr()
        {
            this.CallalorId = "";
            this.CallalorLb = ""; //栏目
            this.CallalorDlb = "";//地区栏目
            this.CallalorMc = "";//名称
            this.CallalorTp = "";//图片
            this.CallalorGjc = "";//关键词
            this.CallalorZy ="";//摘要
            this.CallalorZz = "";
            this.CallalorSphh = "";
            this.CallalorKcsl = "";//库存数量
            this.CallalorYh = "";
            // The time comes from the local clock and is formatted by DateTime.ToString() with the
            // current culture, so its text layout depends on culture settings. A loaded row
            // replaces it.
            this.CallalorSj = System.DateTime.Now.ToString(); //时间
            this.CallalorYn = "";//有效
            this.CallalorLy ="";//来源
            this.CallalorShr = "";//审核人
            this.CallalorWz = "";//文字
            this.CallalorYbj = "";
            this.CallalorYhj = ""; //优惠价
            this.CallalorBjdw ="";
            this.CallalorGd = "";//更多简介
            this.CallalorTj = "";//推荐
            this.CallalorXbt = "";//小标题
            this.CallalorLr = "";//录入名
            this.CallalorXzdz = ""; //下载地址
            this.CallalorSp = ""; //视频
            this.CallalorPcmb = ""; //PC模板
            this.CallalorSjmb = ""; //手机模板
            this.CallalorDjs = ""; //点击数
            this.CallalorPlsl = ""; //评论数量
            this.CallalorTt = ""; //主贴
            // Start is today and end is two days later, both in the fixed yyyy-MM-dd format.
            // AddDays carries across month and year boundaries, so the end is always two calendar
            // days after the start.
            this.CallalorStr = System.DateTime.Now.ToString("yyyy-MM-dd"); //开始时间
            this.CallalorEnd = System.DateTime.Now.AddDays(2).ToString("yyyy-MM-dd"); //结束时间
            this.CallalorLmh = ""; //栏目号
            this.CallalorDz = ""; //点赞数量
            this.CallalorJtwj = ""; //集图文件
            this.CallalorZro=""; //字段0
            this.CallalorOne = "";//字段1
            this.CallalorTwo="";//字段2
            this.CallalorThr =""; //字段3
            this.CallalorFor = "";//字段4
            this.CallalorFiv ="";//字段5
            this.CallalorSix = "";//字段6
            this.CallalorSev = "";//字段7
            this.CallalorEig = "";//字段8
            this.CallalorNin = ""; //9
            this.CallalorTen = ""; //10
            // The value comes from the request parameter named CallalorHtml. If it is empty or
            // only whitespace, the check below stores "1" instead.
            this.CallalorHtml=AldaRaFun.AldaRaRequest("CallalorHtml", 0);//生成静态
            if (this.CallalorHtml.Trim().Length.Equals(0)) this.CallalorHtml = "1";
            this.CallalorVoteYn = ""; //投票有效
            this.CallalorSl = "";
            this.CallalorJssj = ""; //截止时间
            this.CallalorGk = "";
            this.CallalorDp = "";
            this.CallalorPl = "";
            this.CallalorHjxx = "";
            this.CallalorFjSh = "";
            this.CallalorShry = "";
            this.Callalor1000 = "";
            this.CallalorJf = "";
            this.CallalorSeoBt = "";
            this.CallalorXzhYn = "";
            this.CallalorUrl = "";
            this.CallalorCsrq = "";
            this.CallalorYswz = "";
            this.CallalorLxr = "";
            this.CallalorLxdh = "";
            // This is the constructor's last step, and setFieldCallalorWzlr calls dataType.Equals,
            // so it depends on this value having been set here.
            dataType = AldaRaFun.AldaRaAppVarGet("AldaRaDataType");
        }
        /// <summary>
        /// The id enters the query as the number AldaRaGetNum returns for it. Unlike the other
        /// loaders there is no positive-id check, so a query runs for any id; when no row matches,
        /// the fields keep their constructor defaults.
        /// </summary>
        public void setFieldCallalorWzlr(String id = "0")
        {
            // Lines starting with -- are SQL line comments that switch off a plain column. Each
            // one ends with \r\n so the comment stops there, and dropping one of those line breaks
            // would comment out the query up to the next break. When dataType is "3", date columns
            // are wrapped in strftime, a SQLite function, so they come back as text in a fixed
            // layout; the time columns include hours, minutes and seconds, and the start and end
            // columns are date only. The alias after each expression keeps the column name that
            // getDataRow reads.
            using (DataTable dt = AldaRaData.GetDataTable("select " + "\r\n"
               + "CallalorId,CallalorLb,CallalorDlb,CallalorMc,CallalorTp ,CallalorGjc,CallalorZy,CallalorZz "
               + ",CallalorSphh,CallalorKcsl,CallalorYh" + "\r\n"
               + "--,CallalorSj"+"\r\n"
               + ","+(dataType.Equals("3")?"strftime('%Y-%m-%d %H:%M:%S', CallalorSj)":"CallalorSj")+" CallalorSj"+"\r\n"
               + ",CallalorYn,CallalorLy,CallalorShr,CallalorWz,CallalorYbj "
               + ",CallalorYhj,CallalorBjdw" + "\r\n"
               + ",CallalorGd,CallalorTj,CallalorXbt,CallalorLr,CallalorXzdz,CallalorSp,CallalorPcmb,CallalorSjmb,CallalorDjs,CallalorPlsl,CallalorTt"+"\r\n"
               + "--,CallalorStr"+"\r\n"
               + ","+(dataType.Equals("3")?"strftime('%Y-%m-%d', CallalorStr)":"CallalorStr")+" CallalorStr"+"\r\n"
               + "--,CallalorEnd"+"\r\n"
               + ","+(dataType.Equals("3")?"strftime('%Y-%m-%d', CallalorEnd)":"CallalorEnd")+" CallalorEnd"+"\r\n"
               + ",CallalorLmh,CallalorDz,CallalorJtwj"+"\r\n"
               + ",CallalorZro,CallalorOne,CallalorTwo,CallalorThr "
               + ",CallalorFor,CallalorFiv,CallalorSix,CallalorSev,CallalorEig,CallalorNin,CallalorTen,CallalorHtml,CallalorVoteYn"
               + ",CallalorSl"+"\r\n"
               + ",CallalorJssj"+"\r\n"
               + ","+(dataType.Equals("3")?"strftime('%Y-%m-%d %H:%M:%S', CallalorJssj)":"CallalorJssj")+" CallalorJssj"+"\r\n"
               + ",CallalorGk,CallalorDp,CallalorPl,CallalorHjxx,CallalorFjSh,CallalorShry,Callalor1000,CallalorJf,CallalorSeoBt,CallalorXzhYn,CallalorUrl"+"\r\n"
               + ",CallalorCsrq"+"\r\n"
               + ","+(dataType.Equals("3")?"strftime('%Y-%m-%d', CallalorCsrq)":"CallalorCsrq")+" CallalorCsrq"+"\r\n"
               + ",CallalorYswz,CallalorLxr,CallalorLxdh"+"\r\n"
               + "from " + AllVar.SjkQz() + "CallalorWzlr where CallalorId=" + AldaRaFun.AldaRaGetNum(id)
               ))
            {
                // Only the first row is used. An id matching no row leaves every field at its
                // constructor value, including the current time in CallalorSj and the generated
                // start and end dates.
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    this.getDataRow(dr);
                }

            }
        }
        /// <summary>
        /// Every column named here must be present in the row, or the DataRow indexer throws. The
        /// query in setFieldCallalorWzlr supplies all of them, and a row from any other query works
        /// only if it carries the same column names.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            CallalorId = AldaRaFun.AldaRaObjectToString(Dr["CallalorId"]);
            CallalorLb = AldaRaFun.AldaRaObjectToString(Dr["CallalorLb"]);
            CallalorDlb = AldaRaFun.AldaRaObjectToString(Dr["CallalorDlb"]);
            CallalorMc = AldaRaFun.AldaRaObjectToString(Dr["CallalorMc"]);
            CallalorTp = AldaRaFun.AldaRaObjectToString(Dr["CallalorTp"]);
            CallalorGjc = AldaRaFun.AldaRaObjectToString(Dr["CallalorGjc"]);
            CallalorZy = AldaRaFun.AldaRaObjectToString(Dr["CallalorZy"]);
            CallalorZz= AldaRaFun.AldaRaObjectToString(Dr["CallalorZz"]);
            CallalorSphh = AldaRaFun.AldaRaObjectToString(Dr["CallalorSphh"]);
            CallalorKcsl = AldaRaFun.AldaRaObjectToString(Dr["CallalorKcsl"]);
            CallalorYh = AldaRaFun.AldaRaObjectToString(Dr["CallalorYh"]);
            // When dataType is "3", this value and the start and end dates below arrive as
            // strftime text. Otherwise they hold whatever text AldaRaObjectToString makes of the
            // database value.
            CallalorSj = AldaRaFun.AldaRaObjectToString(Dr["CallalorSj"]);
            CallalorYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorYn"]);
            CallalorLy = AldaRaFun.AldaRaObjectToString(Dr["CallalorLy"]);
            CallalorShr = AldaRaFun.AldaRaObjectToString(Dr["CallalorShr"]);
            CallalorWz = AldaRaFun.AldaRaObjectToString(Dr["CallalorWz"]);
            CallalorYbj = AldaRaFun.AldaRaObjectToString(Dr["CallalorYbj"]);
            CallalorYhj = AldaRaFun.AldaRaObjectToString(Dr["CallalorYhj"]);
            CallalorBjdw = AldaRaFun.AldaRaObjectToString(Dr["CallalorBjdw"]);
            CallalorGd = AldaRaFun.AldaRaObjectToString(Dr["CallalorGd"]);
            CallalorTj = AldaRaFun.AldaRaObjectToString(Dr["CallalorTj"]);
            CallalorXbt = AldaRaFun.AldaRaObjectToString(Dr["CallalorXbt"]);
            CallalorLr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLr"]);
            CallalorXzdz = AldaRaFun.AldaRaObjectToString(Dr["CallalorXzdz"]);
            CallalorSp = AldaRaFun.AldaRaObjectToString(Dr["CallalorSp"]);
            CallalorPcmb = AldaRaFun.AldaRaObjectToString(Dr["CallalorPcmb"]);
            CallalorSjmb = AldaRaFun.AldaRaObjectToString(Dr["CallalorSjmb"]);
            CallalorDjs = AldaRaFun.AldaRaObjectToString(Dr["CallalorDjs"]);
            CallalorPlsl = AldaRaFun.AldaRaObjectToString(Dr["CallalorPlsl"]);
            CallalorTt = AldaRaFun.AldaRaObjectToString(Dr["CallalorTt"]);
            // These two replace the constructor's generated dates, but only when a row was found.
            CallalorStr = AldaRaFun.AldaRaObjectToString(Dr["CallalorStr"]);
            CallalorEnd = AldaRaFun.AldaRaObjectToString(Dr["CallalorEnd"]);
            CallalorLmh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLmh"]);
            CallalorDz = AldaRaFun.AldaRaObjectToString(Dr["CallalorDz"]);
            CallalorJtwj = AldaRaFun.AldaRaObjectToString(Dr["CallalorJtwj"]);
            CallalorZro = AldaRaFun.AldaRaObjectToString(Dr["CallalorZro"]); 
            CallalorOne = AldaRaFun.AldaRaObjectToString(Dr["CallalorOne"]);
            CallalorTwo = AldaRaFun.AldaRaObjectToString(Dr["CallalorTwo"]);
            CallalorThr = AldaRaFun.AldaRaObjectToString(Dr["CallalorThr"]);
            CallalorFor = AldaRaFun.AldaRaObjectToString(Dr["CallalorFor"]);
            CallalorFiv = AldaRaFun.AldaRaObjectToString(Dr["CallalorFiv"]);
            CallalorSix = AldaRaFun.AldaRaObjectToString(Dr["CallalorSix"]);
            CallalorSev = AldaRaFun.AldaRaObjectToString(Dr["CallalorSev"]);
            CallalorEig = AldaRaFun.AldaRaObjectToString(Dr["CallalorEig"]);
            CallalorNin = AldaRaFun.AldaRaObjectToString(Dr["CallalorNin"]);
            CallalorTen = AldaRaFun.AldaRaObjectToString(Dr["CallalorTen"]);
            // This overwrites the request-derived CallalorHtml from the constructor with the
            // stored value, so after a load the request parameter no longer shows in this field.
            CallalorHtml = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtml"]);
            CallalorVoteYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorVoteYn"]);
            CallalorSl = AldaRaFun.AldaRaObjectToString(Dr["CallalorSl"]);
            CallalorJssj = AldaRaFun.AldaRaObjectToString(Dr["CallalorJssj"]);
            CallalorGk = AldaRaFun.AldaRaObjectToString(Dr["CallalorGk"]);
            CallalorDp = AldaRaFun.AldaRaObjectToString(Dr["CallalorDp"]);
            CallalorPl = AldaRaFun.AldaRaObjectToString(Dr["CallalorPl"]);
            CallalorHjxx = AldaRaFun.AldaRaObjectToString(Dr["CallalorHjxx"]);
            CallalorFjSh = AldaRaFun.AldaRaObjectToString(Dr["CallalorFjSh"]);
            CallalorShry = AldaRaFun.AldaRaObjectToString(Dr["CallalorShry"]);
            Callalor1000 = AldaRaFun.AldaRaObjectToString(Dr["Callalor1000"]);
            CallalorJf = AldaRaFun.AldaRaObjectToString(Dr["CallalorJf"]);
            CallalorSeoBt = AldaRaFun.AldaRaObjectToString(Dr["CallalorSeoBt"]);
            CallalorXzhYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorXzhYn"]);
            CallalorUrl = AldaRaFun.AldaRaObjectToString(Dr["CallalorUrl"]);
            CallalorCsrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorCsrq"]);
            CallalorYswz = AldaRaFun.AldaRaObjectToString(Dr["CallalorYswz"]);
            CallalorLxr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxr"]);
            CallalorLxdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxdh"]);
        }
    }
}
