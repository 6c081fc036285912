using FennoNor;
using AldaRaSub;
using System.Data;
using System.Linq;
using System.Web;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 变量类
    /// </summary>
    public class BeltedorEnCallalorZjlr
    {
        /// <summary>
        /// 构造
        /// </summary>
        public BeltedorEnCallalorZjlr()
        {
            // Numbers start at zero and strings start empty, so no property is null before a fill
            // method runs.
            CallalorId = 0;
            CallalorBt = "";
            CallalorZz = "";
            CallalorDlb = 0;
            CallalorLb = 0;
            CallalorWz = 0;
            CallalorZj = 0;
            CallalorPl = 0;
            CallalorSj = "";
            CallalorMs = "";
            CallalorLr = "";
            CallalorPcMb = "";
            CallalorSjMb = "";
            CallalorYn = "";
            CallalorGjc = "";
            CallalorSl = 0;
            CallalorShr = "";
            CallalorWzzb = "";
            CallalorXxdz = "";
        }

        /// <summary>
        /// Id
        /// </summary>
        public int CallalorId { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string CallalorBt { get; set; }
        /// <summary>
        /// 主角
        /// </summary>
        public string CallalorZz { get; set; }
        /// <summary>
        /// 大类栏目
        /// </summary>
        public int CallalorDlb { get; set; }
        /// <summary>
        /// 栏目
        /// </summary>
        public int CallalorLb { get; set; }
        /// <summary>
        /// 网站
        /// </summary>
        public int CallalorWz { get; set; }
        /// <summary>
        /// 专辑
        /// </summary>
        public int CallalorZj { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int CallalorPl { get; set; }
        /// <summary>
        /// 上架时间
        /// </summary>
        public string CallalorSj { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string CallalorMs { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string CallalorLr { get; set; }
        /// <summary>
        /// 电脑模板
        /// </summary>
        public string CallalorPcMb { get; set; }
        /// <summary>
        /// 手机模板
        /// </summary>
        public string CallalorSjMb { get; set; }
        /// <summary>
        /// Edit
        /// </summary>
        public string CallalorYn { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public string CallalorGjc { get; set; }
        /// <summary>
        /// Edit
        /// </summary>
        public int CallalorSl { get; set; }
        /// <summary>
        /// Edit
        /// </summary>
        public string CallalorShr { get; set; }
        /// <summary>
        /// Edit
        /// </summary>
        public string CallalorWzzb { get; set; }
        /// <summary>
        /// Edit
        /// </summary>
        public string CallalorXxdz { get; set; }


        /// <summary>
        /// 把值赋到变量中
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="ZjlrId"></param>
        public void setValue(GetBeltedor Gh, int ZjlrId = 0)
        {
            // When Gh.AldaRaDataType equals "3", CallalorSj is cast to text in the query.
            // Otherwise the raw column is selected. Either way it is aliased as CallalorSj, so
            // getDataRow finds it under one name. The default ZjlrId of 0 still runs the query.
            using (DataTable DtLb = AldaRaData.GetDataTable(@"select 
            CallalorId,CallalorBt,CallalorZz,CallalorDlb,CallalorLb,CallalorWz,CallalorZj,CallalorPl
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(CallalorSj as text)" : " CallalorSj") + @" as CallalorSj,CallalorMs,CallalorLr,CallalorPcMb
            ,CallalorSjMb,CallalorYn,CallalorGjc,CallalorSl,CallalorShr,CallalorWzzb,CallalorXxdz 
            from " + AllVar.SjkQz() + @"CallalorZjlr where CallalorId=" + ZjlrId.ToString()))
            {
                // If no row matches, all properties keep their current values.
                if (DtLb.Rows.Count > 0)
                {
                    DataRow Dr = DtLb.Rows[0];
                    getDataRow(Dr);
                }
            }
        }
        /// <summary>
        /// 从datarow中读取
        /// </summary>

        public void getDataRow(DataRow Dr)
        {
            // The row must carry all 19 columns read here, whatever query produced it. A missing
            // name makes the DataRow indexer throw ArgumentException.
            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorId"]));
            CallalorBt = AldaRaFun.AldaRaObjectToString(Dr["CallalorBt"]);
            CallalorZz = AldaRaFun.AldaRaObjectToString(Dr["CallalorZz"]);
            CallalorDlb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorDlb"]));
            CallalorLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorLb"]));
            CallalorWz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorWz"]));
            CallalorZj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorZj"]));
            CallalorPl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorPl"]));
            // CallalorSj stays a string in whatever form the query returns it. No date parsing
            // happens here.
            CallalorSj = AldaRaFun.AldaRaObjectToString(Dr["CallalorSj"]);
            CallalorMs = AldaRaFun.AldaRaObjectToString(Dr["CallalorMs"]);
            CallalorLr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLr"]);
            CallalorPcMb = AldaRaFun.AldaRaObjectToString(Dr["CallalorPcMb"]);
            CallalorSjMb = AldaRaFun.AldaRaObjectToString(Dr["CallalorSjMb"]);
            CallalorYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorYn"]);
            CallalorGjc = AldaRaFun.AldaRaObjectToString(Dr["CallalorGjc"]);
            CallalorSl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorSl"]));
            CallalorShr = AldaRaFun.AldaRaObjectToString(Dr["CallalorShr"]);
            CallalorWzzb = AldaRaFun.AldaRaObjectToString(Dr["CallalorWzzb"]);
            CallalorXxdz = AldaRaFun.AldaRaObjectToString(Dr["CallalorXxdz"]);
        }

        /// <summary>
        /// 从页面中读取
        /// </summary>
        public void requestValue()
        {
            // Each form value passes through AldaRaObjectToString. No AldaRaReplaceHtml
            // call and no length limit apply here, so the text is what AldaRaRequest returns.
            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorId", 0)));
            CallalorBt = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBt", 0));
            CallalorZz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorZz", 0));
            CallalorDlb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDlb", 0)));
            CallalorLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLb", 0)));
            CallalorWz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWz", 0)));
            CallalorZj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorZj", 0)));
            CallalorPl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorPl", 0)));
            // The date arrives from the form as plain text and is kept as it is.
            CallalorSj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSj", 0));
            CallalorMs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMs", 0));
            CallalorLr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLr", 0));
            CallalorPcMb = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorPcMb", 0));
            CallalorSjMb = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSjMb", 0));
            CallalorYn = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYn", 0));
            CallalorGjc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGjc", 0));
            CallalorSl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSl", 0)));
            CallalorShr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShr", 0));
            CallalorWzzb = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWzzb", 0));
            CallalorXxdz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXxdz", 0));
        }
    }
}
