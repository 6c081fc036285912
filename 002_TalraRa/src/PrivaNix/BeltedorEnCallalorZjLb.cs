/*
 * Holds one CallalorZjLb record as typed properties and fills them from one of two sources:
 * setValue selects the record by CallalorId from the prefixed table and passes its first row to
 * getDataRow, while requestValue reads the same fields by name from the current request. Both
 * paths write the same 22 properties, with the five int fields converted through AldaRaGetNum. The
 * constructor gives every property 0 or an empty string. Those defaults stay in place whenever
 * setValue finds no row, so the object can be used without a successful load.
 */
using FennoNor;
using AldaRaSub;
using System.Data;
using System.Linq;
using System.Web;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 栏目类型
    /// </summary>
    public class BeltedorEnCallalorZjLb
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int CallalorId { get; set; }
        /// <summary>
        /// 网站
        /// </summary>
        public int CallalorWz { get; set; }
        /// <summary>
        /// 专辑
        /// </summary>
        public int CallalorZj { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string CallalorTm { get; set; }
        /// <summary>
        /// 属性
        /// </summary>
        public string CallalorSx { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int CallalorPl { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string CallalorTp { get; set; }
        /// <summary>
        /// 栏目seoBt
        /// </summary>
        public string CallalorSeoBt { get; set; }
        /// <summary>
        /// 栏目seoGjc
        /// </summary>
        public string CallalorSeoGjc { get; set; }
        /// <summary>
        /// 栏目seoMs
        /// </summary>
        public string CallalorSeoMs { get; set; }
        /// <summary>
        /// 名录模
        /// </summary>
        public string CallalorMlm { get; set; }
        /// <summary>
        /// 审阅
        /// </summary>
        public int CallalorSl { get; set; }
        /// <summary>
        /// 外联
        /// </summary>
        public string CallalorWzzb { get; set; }
        /// <summary>
        /// 链接
        /// </summary>
        public string CallalorXxdz { get; set; }
        /// <summary>
        /// 预留一
        /// </summary>
        public string CallalorOne { get; set; }
        /// <summary>
        /// 预留二
        /// </summary>
        public string CallalorTwo { get; set; }
        /// <summary>
        /// 预留三
        /// </summary>
        public string CallalorThr { get; set; }
        /// <summary>
        /// 预留四
        /// </summary>
        public string CallalorFor { get; set; }
        /// <summary>
        /// 预留五
        /// </summary>
        public string CallalorFiv { get; set; }
        /// <summary>
        /// 预留六
        /// </summary>
        public string CallalorSix { get; set; }
        /// <summary>
        /// 预留sev
        /// </summary>
        public string CallalorSev { get; set; }
        /// <summary>
        /// 预留eig
        /// </summary>
        public string CallalorEig { get; set; }


        /// <summary>
        /// 构造
        /// </summary>
        public BeltedorEnCallalorZjLb()
        {
            // These defaults matter beyond construction: setValue assigns nothing when its query
            // returns no row, so a caller that loads an unknown Id still sees CallalorId 0 and
            // empty strings here.
            CallalorId = 0; CallalorWz = 0; CallalorZj = 0; CallalorTm = ""; CallalorSx = ""; CallalorPl = 0; CallalorTp = ""; CallalorSeoBt = ""; CallalorSeoGjc = ""; CallalorSeoMs = ""; CallalorMlm = ""; CallalorSl = 0; CallalorWzzb = ""; CallalorXxdz = "";
            CallalorOne = ""; CallalorTwo = ""; CallalorThr = ""; CallalorFor = ""; CallalorFiv = ""; CallalorSix = ""; CallalorSev = ""; CallalorEig = "";
        }

        /// <summary>
        /// 把值赋到变量中
        /// </summary>
        /// <param name="Zjid"></param>
        public void setValue(int Zjid)
        {

            // The table name is AllVar.SjkQz() followed by CallalorZjLb, and Zjid is appended as
            // plain digits. The select list names exactly the columns getDataRow reads, so a new
            // field needs an edit in both places, or the DataRow indexer throws for the missing
            // column.
            using (DataTable DtLb = AldaRaData.GetDataTable(@"select 
            CallalorId,CallalorWz,CallalorZj,CallalorTm,CallalorSx,CallalorPl,CallalorTp,CallalorSeoBt,CallalorSeoGjc,CallalorSeoMs,CallalorMlm,CallalorSl,CallalorWzzb,CallalorXxdz
            ,CallalorOne,CallalorTwo,CallalorThr,CallalorFor,CallalorFiv,CallalorSix,CallalorSev,CallalorEig
            from " + AllVar.SjkQz() + @"CallalorZjLb where CallalorId=" + Zjid.ToString()))
            {
                // With no matching row the properties keep whatever they held before the call. For
                // example, setValue(0) on a fresh object runs the query and, if no record has
                // CallalorId 0, leaves every field at its constructor default.
                if (DtLb.Rows.Count > 0)
                {
                    // Only the first row is used even if several rows share the Id.
                    DataRow Dr = DtLb.Rows[0];
                    // getDataRow overwrites all properties, including CallalorId, which here comes
                    // from the row rather than from Zjid.
                    getDataRow(Dr);
                }
            }

        }
        /// <summary>
        /// 从datarow中读取
        /// </summary>

        public void getDataRow(DataRow Dr)
        {
            // getDataRow can be given rows from other queries. Each row must carry all 22 columns
            // named below. Numeric columns pass through AldaRaObjectToString first and then
            // through AldaRaGetNum.
            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorId"]));
            // CallalorWz and CallalorZj hold numeric keys as ints. Their column text goes through
            // AldaRaGetNum just like CallalorId.
            CallalorWz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorWz"]));
            CallalorZj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorZj"]));
            CallalorTm = AldaRaFun.AldaRaObjectToString(Dr["CallalorTm"]);
            CallalorSx = AldaRaFun.AldaRaObjectToString(Dr["CallalorSx"]);
            // CallalorPl is the third int field in this block and is converted the same way. The
            // text fields between it and CallalorSl are stored as AldaRaObjectToString returns
            // them, with no HTML handling on read.
            CallalorPl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorPl"]));
            CallalorTp = AldaRaFun.AldaRaObjectToString(Dr["CallalorTp"]);
            CallalorSeoBt = AldaRaFun.AldaRaObjectToString(Dr["CallalorSeoBt"]);
            CallalorSeoGjc = AldaRaFun.AldaRaObjectToString(Dr["CallalorSeoGjc"]);
            CallalorSeoMs = AldaRaFun.AldaRaObjectToString(Dr["CallalorSeoMs"]);
            CallalorMlm = AldaRaFun.AldaRaObjectToString(Dr["CallalorMlm"]);
            // CallalorSl is the last int field. Every property below it is text.
            CallalorSl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(Dr["CallalorSl"]));
            CallalorWzzb = AldaRaFun.AldaRaObjectToString(Dr["CallalorWzzb"]);
            CallalorXxdz = AldaRaFun.AldaRaObjectToString(Dr["CallalorXxdz"]);
            CallalorOne = AldaRaFun.AldaRaObjectToString(Dr["CallalorOne"]);
            CallalorTwo = AldaRaFun.AldaRaObjectToString(Dr["CallalorTwo"]);
            CallalorThr = AldaRaFun.AldaRaObjectToString(Dr["CallalorThr"]);
            CallalorFor = AldaRaFun.AldaRaObjectToString(Dr["CallalorFor"]);
            CallalorFiv = AldaRaFun.AldaRaObjectToString(Dr["CallalorFiv"]);
            CallalorSix = AldaRaFun.AldaRaObjectToString(Dr["CallalorSix"]);
            CallalorSev = AldaRaFun.AldaRaObjectToString(Dr["CallalorSev"]);
            // After this line every one of the 22 properties reflects the given row. Nothing is
            // saved, and no other object is touched.
            CallalorEig = AldaRaFun.AldaRaObjectToString(Dr["CallalorEig"]);
        }

        /// <summary>
        /// 从页面中读取
        /// </summary>
        public void requestValue()
        {
            // Each value is fetched by its property name through AldaRaRequest(name, 0). Unlike
            // getDataRow, the numeric fields go straight from the request text into AldaRaGetNum
            // without AldaRaObjectToString. CallalorId is also taken from the request, so the
            // object's Id is whatever the form supplies.
            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0));
            CallalorWz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorWz", 0));
            CallalorZj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZj", 0));
            // CallalorTm is stored as AldaRaRequest returns it, without the
            // AldaRaReplaceHtml pass that the other text fields get.
            CallalorTm = AldaRaFun.AldaRaRequest("CallalorTm", 0);
            // From here on, most text fields pass through AldaRaReplaceHtml with 0 before they are
            // stored.
            CallalorSx = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorSx", 0), 0);
            // CallalorPl is converted to an int the same way as the three Id-like fields above.
            CallalorPl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorPl", 0));
            // CallalorTp is also taken without AldaRaReplaceHtml.
            CallalorTp = AldaRaFun.AldaRaRequest("CallalorTp", 0);
            // The three SEO fields each get the same AldaRaReplaceHtml treatment, with no length
            // limit, unlike the reserve fields below.
            CallalorSeoBt = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorSeoBt", 0), 0);
            CallalorSeoGjc = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorSeoGjc", 0), 0);
            CallalorSeoMs = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorSeoMs", 0), 0);
            CallalorMlm = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorMlm", 0), 0);
            // CallalorSl is the last int read from the request.
            CallalorSl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSl", 0));
            // CallalorWzzb and CallalorXxdz are filtered like the other text fields, even though
            // CallalorXxdz is described as a link.
            CallalorWzzb = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorWzzb", 0), 0);
            CallalorXxdz = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequest("CallalorXxdz", 0), 0);
            // The eight reserve fields are read through AldaRaRequestSubStr with 200. That
            // limit bounds the text handed to AldaRaReplaceHtml, not necessarily what that
            // call returns.
            CallalorOne = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorOne", 200, 0), 0);
            CallalorTwo = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorTwo", 200, 0), 0);
            CallalorThr = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorThr", 200, 0), 0);
            CallalorFor = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorFor", 200, 0), 0);
            CallalorFiv = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorFiv", 200, 0), 0);
            CallalorSix = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorSix", 200, 0), 0);
            CallalorSev = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorSev", 200, 0), 0);
            // requestValue only fills properties. Storing them is left to the caller, and any
            // property can be overwritten afterwards by a later setValue or getDataRow call.
            CallalorEig = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorEig", 200, 0), 0);
        }



    }
}
