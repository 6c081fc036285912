/*
 * Serves a mini-program client from one ASMX method, index, which takes a single string and always
 * answers with a hand-built JSON object. The string either names a mode ("allmenu" or "add", which
 * reads posted form fields) or is itself a JSON request. A JSON request carries token, type, id
 * and style. It is checked against the configured token and then dispatched on type to one of four
 * views: a child list of a CallalorWzLm row, a paged column or list view, a single CallalorWzLr
 * item, or the home page built from a template row. Every branch appends comma-prefixed fragments
 * to one StringBuilder, which is finally wrapped after a token member and passed to
 * AldaRaFun.AldaRaOver. SqlText doubles single quotes for text spliced into SQL, and numeric ids
 * pass through AldaRaGetNum first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using TalraRa;
using FennoNor;
using AldaRaSub;
using AldaRa.AppCode;
using AldaRa.AppCode.AppSys;
using Newtonsoft.Json.Linq;

namespace AldaRa.webservice
{
    /// <summary>
    /// getcontent 的摘要说明
    /// </summary>
    [WebService(Namespace = "cms.example")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [SoapDocumentService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    [ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class getcontent : System.Web.Services.WebService
    {

        /// <summary>
        /// Fixed greeting with no input and no database access; unlike index, it returns its text
        /// through the ordinary web-method return value.
        /// </summary>
        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }

        /// <summary>
        /// Entry point for every content request. A null or empty strAldaRa gives error 10000,
        /// "allmenu" returns only the logo and name members, and "add" stores a message from posted
        /// fields. Any other value is parsed as a JSON request. All of this is skipped with error
        /// 10001 when the CallalorYesNo switch is not "1". The method returns nothing; the finished
        /// JSON goes to AldaRaFun.AldaRaOver at the end.
        /// </summary>
        [WebMethod]
        public void index(string strAldaRa)
        {
            //------------------------------تعريف متغيرات
            string jsonhuishou = ""; string gp_xcll_lm = "0"; string gp_xcll_dej = "0"; string gp_xcll_nr = "0";
            string sqlzfc = ""; string gp_xcll_where = "";
            // Collects the body of the JSON object. Every fragment appended here starts with a
            // comma, because the final text opens the object with a token member before this
            // builder's content. A new fragment must keep that leading comma or the output stops
            // being valid JSON.
            StringBuilder mystrnr = new StringBuilder();
            string gp_xcll_gztoken = ""; string gp_xcll_style = ""; string gp_xcll_tagname = ""; string gp_xcll_tagvalue = "";
            string gp_xcll_tagtype = ""; string gp_xcll_tagnum = "";
            string gp_xcll_tagtext = string.Empty; string gp_xcll_tagbackhtml = string.Empty; string gp_xcll_sluganame = string.Empty;
            string gp_xcll_tagaction = string.Empty;
            // Previous and next page numbers for the paged views; both start at "0" and are always
            // recomputed before they are written.
            string gp_xcll_prevpage = "0"; string gp_xcll_nextpage = "0";
            string gp_xcll_type = ""; string gp_xcll_lmx = "0";
            // Paging state: gp_xcll_bintop is the page size with 10 as its fallback,
            // gp_xcll_pagenow is the requested page, and BeltedorPageCount is the computed page
            // count. The list branches overwrite all three before using them.
            string gp_xcll_bintop = "10"; string gp_xcll_pagenow = "10"; string BeltedorPageCount = "10";
            // gp_xcll_skip holds how many newest rows to leave out when a page after the first is
            // requested; it stays "0" on page 1.
            string gp_xcll_recordcount = "0"; string gp_xcll_skip = "0";
            string gp_xcll_apilogo = "";
            //------------------------------前期验证
            GetBeltedor gethdh = new GetBeltedor(); gethdh.SetValue("y");
            // donforurl joins two GetBeltedor properties, read only after SetValue has run on the
            // instance. It is the prefix that turns stored relative paths into absolute ones: the
            // settings logo, list images and videos, item images, and upfiles links inside bodies.
            string donforurl = gethdh.CallalorJym + gethdh.CallalorSsMl;
            // hdhxcxset supplies every setting used below: CallalorLogo, CallalorMc, the
            // CallalorYesNo switch, the expected token CallalorJhlp and the template key
            // CallalorMbdh. SetValue runs before any of them is read.
            BeltedorXcxSet hdhxcxset = new BeltedorXcxSet(); hdhxcxset.SetValue();
            //------------------------------验证小程序图标
            if (hdhxcxset.CallalorLogo.Trim().Length > 10)
            {
                // Only a logo value longer than 10 characters after trimming is made absolute.
                // Anything shorter leaves xcxlogo as an empty string.
                gp_xcll_apilogo = donforurl + hdhxcxset.CallalorLogo.Trim();
            }
            // xcxlogo and xcxname are appended before any check, so they appear in every response,
            // including the error responses.
            mystrnr.Append(",\"xcxlogo\":\"" + gp_xcll_apilogo + "\"");
            mystrnr.Append(",\"xcxname\":\"" + hdhxcxset.CallalorMc + "\"");

            //------------------------------验证小程序总开关
            if (hdhxcxset.CallalorYesNo == "1")
            {
                // Reached only when CallalorYesNo equals "1". A null or empty argument skips every
                // mode and produces error 10000.
                if (!string.IsNullOrEmpty(strAldaRa))
                {
                    // The match is exact and case-sensitive. Only the literal strings "allmenu"
                    // and "add" are modes; everything else, including malformed text, goes to the
                    // JSON branch.
                    switch (strAldaRa)
                    {
                        // allmenu appends nothing further, so its response holds just token,
                        // xcxlogo and xcxname, with no success member.
                        case "allmenu":
                            break;
                        case "add":
                            #region 添加数据
                            // The add mode ignores strAldaRa's content and reads its inputs
                            // through AldaRaRequest. BeltedorType picks the kind of record. The id
                            // value goes through AldaRaGetNum, so only its numeric form reaches
                            // the SQL below.
                            gp_xcll_type = AldaRaSub.AldaRaFun.AldaRaRequest("BeltedorType");
                            gp_xcll_gztoken = AldaRaSub.AldaRaFun.AldaRaRequest("token");
                            gp_xcll_tagname = AldaRaSub.AldaRaFun.AldaRaRequest("type");
                            gp_xcll_tagvalue = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("id")).ToString();
                            gp_xcll_style = AldaRaSub.AldaRaFun.AldaRaRequest("style");
                            // type echoes the posted type field. id is written from gp_xcll_lm,
                            // which is still "0" at this point, not from the parsed id.
                            mystrnr.Append(",\"type\":\"" + gp_xcll_tagname + "\"");
                            mystrnr.Append(",\"id\":\"" + gp_xcll_lm + "\"");
                            // Only "message" is handled. Any other BeltedorType falls to default,
                            // and the response then carries no success member.
                            switch (gp_xcll_type)
                            {
                                case "message":
                                    // One local per posted message field. gp_xcll_ip and
                                    // gp_xcll_sj are filled on the server, from AldaRaGetIp and
                                    // the current local time.
                                    string gp_xcll_mc = ""; string gp_xcll_gjc = ""; string gp_xcll_zz = ""; string gp_xcll_shr = "";
                                    string gp_xcll_ly = ""; string gp_xcll_lr = ""; string gp_xcll_ip = "";
                                    string gp_xcll_sj = "";
                                    gp_xcll_mc = AldaRaSub.AldaRaFun.AldaRaRequest("BeltedorMc");
                                    gp_xcll_gjc = AldaRaSub.AldaRaFun.AldaRaRequest("BeltedorGjc");
                                    gp_xcll_zz = AldaRaSub.AldaRaFun.AldaRaRequest("BeltedorZz");
                                    gp_xcll_shr = AldaRaSub.AldaRaFun.AldaRaRequest("BeltedorShr");
                                    AldaRaSub.AldaRaFun.AldaRaRequest("BeltedorXzdz");
                                    gp_xcll_ly = AldaRaSub.AldaRaFun.AldaRaRequest("BeltedorLy");
                                    gp_xcll_lr = AldaRaSub.AldaRaFun.AldaRaRequest("BeltedorLr");
                                    gp_xcll_ip = AldaRaSub.AldaRaFun.AldaRaGetIp();
                                    // The timestamp uses the server's local time in the current
                                    // culture's default text format. It is inserted as a quoted
                                    // literal without passing through SqlText.
                                    gp_xcll_sj = System.DateTime.Now.ToString();
                                    // The insert runs only when websafe.PostData() returns false.
                                    // A true result leaves the table untouched and answers success
                                    // false with an error message.
                                    if (!websafe.PostData())
                                    {
                                        // Looks up the CallalorLb of the target CallalorWzLm row
                                        // by the numeric id; that value is needed for the insert
                                        // that follows.
                                        sqlzfc = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + gp_xcll_tagvalue;
                                        gp_xcll_lmx = AldaRaData.GetFieldValue(sqlzfc, "CallalorLb");
                                        // An empty or whitespace-only CallalorLb stops the message
                                        // with success false before any insert is tried.
                                        if (gp_xcll_lmx.Trim().Length == 0) { mystrnr.Append(",\"success\":\"false\""); mystrnr.Append(",\"errormsg\":\"无法获取指定的频道数据\""); }
                                        else
                                        {
                                            // Text fields go through SqlText so embedded single
                                            // quotes are doubled; for example, it's becomes it''s.
                                            // The row is stored with CallalorLb fixed at '0',
                                            // CallalorDlb set to the requested id, and CallalorLmh
                                            // set to the CallalorLb just looked up, which is
                                            // spliced without quotes.
                                            sqlzfc = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorMc,CallalorGjc,CallalorZz,CallalorShr,CallalorLy,CallalorLr,CallalorWz,CallalorSj,CallalorLb,CallalorDlb,CallalorXzdz,CallalorLmh) values('" + SqlText(gp_xcll_mc) + "','" + SqlText(gp_xcll_gjc) + "','" + SqlText(gp_xcll_zz) + "','" + SqlText(gp_xcll_shr) + "','" + SqlText(gp_xcll_ly) + "','" + SqlText(gp_xcll_lr) + "','" + SqlText(gp_xcll_ip) + "','" + gp_xcll_sj + "','0','" + gp_xcll_tagvalue + "','" + SqlText(gp_xcll_ly) + "'," + gp_xcll_lmx + ")";
                                            // The add case lies outside the try block of the JSON
                                            // branch, so an exception from this call is not caught
                                            // anywhere in this method.
                                            AldaRaData.ExecuteCmd(sqlzfc);
                                            // success true is appended whenever ExecuteCmd
                                            // returns; its result is not inspected.
                                            mystrnr.Append(",\"success\":\"true\""); mystrnr.Append(",\"errormsg\":\"留言成功！\"");
                                        }
                                    }
                                    else
                                    {
                                        // The error text and success false are written together,
                                        // and no table is touched.
                                        mystrnr.Append(",\"success\":\"false\""); mystrnr.Append(",\"errormsg\":\"请不要非法注入\"");
                                    }
                                    break;
                                default:
                                    break;
                            }
                            #endregion
                            break;
                        // Any other argument is handled as a JSON request. The whole branch sits
                        // in one try block, so a parse failure, a missing key, a failed query or a
                        // too-short pipe-separated setting all end in the same error 10001
                        // fragment, added after whatever was already appended.
                        default:
                            #region 数据请求
                            try
                            {
                                // JObject.Parse throws on text that is not a JSON object, and the
                                // catch turns that into error 10001.
                                JObject hdhrequest = JObject.Parse(strAldaRa);
                                // token, type, id and style must all be present. The JObject
                                // indexer yields null for a missing key, and ToString on it
                                // throws, so a missing member also ends in the catch. The id is
                                // reduced to a number with AldaRaGetNum before any SQL uses it.
                                gp_xcll_gztoken = hdhrequest["token"].ToString();
                                gp_xcll_tagname = hdhrequest["type"].ToString();
                                gp_xcll_tagvalue = AldaRaSub.AldaRaFun.AldaRaGetNum(hdhrequest["id"].ToString()).ToString();
                                gp_xcll_style = hdhrequest["style"].ToString();
                                // Exact string comparison with the configured CallalorJhlp. A
                                // mismatch skips all content and answers error 10002.
                                if ((gp_xcll_gztoken == hdhxcxset.CallalorJhlp))
                                {
                                    // Reset the three level ids; each case below fills only the
                                    // one it needs.
                                    gp_xcll_lm = "0"; gp_xcll_dej = "0"; gp_xcll_nr = "0";
                                    // type chooses the view. dyj lists the child rows of one
                                    // CallalorWzLm entry, and dej and dsj build a paged view for a
                                    // column or list entry. did returns one CallalorWzLr row, and
                                    // any other value, including an empty one, builds the home
                                    // page.
                                    switch (gp_xcll_tagname)
                                    {
                                        case "dyj":
                                            // For dyj the id is taken as a CallalorWzLm row id,
                                            // and its children are the rows that point back to it
                                            // through CallalorLb.
                                            gp_xcll_lm = gp_xcll_tagvalue;
                                            //进一步检测指定的TagValue（单页Value）是否存在与栏目，存在则返回数据，否则返回单页错误
                                            sqlzfc = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + gp_xcll_lm + " and CallalorYn='y' and CallalorXcxYn=1";
                                            // pagetitle is read from the requested row itself,
                                            // under the same CallalorYn 'y' and CallalorXcxYn 1
                                            // conditions as the child list.
                                            gp_xcll_sluganame = AldaRaData.GetFieldValue(sqlzfc, "CallalorMc");
                                            // A child qualifies when its CallalorLb equals the
                                            // requested id, both flags are set, and its module row
                                            // in CallalorGnmk (matched by CallalorBh to the
                                            // child's CallalorMs) has CallalorXcxYn 1. The
                                            // correlated subquery is scalar, so more than one
                                            // matching module row makes the query fail, and the
                                            // catch answers error 10001.
                                            sqlzfc = "select CallalorId,CallalorMc,CallalorSeoMs,CallalorMs from " + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=" + gp_xcll_lm + " and CallalorYn='y' and CallalorXcxYn=1 and (select CallalorXcxYn from " + AllVar.SjkQz() + "CallalorGnmk where CallalorBh=CallalorMs)=1";
                                            using (DataTable BeltedorDataTable = AldaRaData.GetDataTable(sqlzfc))
                                            {
                                                // type, id and pagetitle are written before the
                                                // result is checked, so they are present even when
                                                // success is false.
                                                mystrnr.Append(",\"type\":\"dyj\"");
                                                mystrnr.Append(",\"id\":\"" + gp_xcll_lm + "\"");
                                                mystrnr.Append(",\"pagetitle\":\"" + gp_xcll_sluganame + "\"");

                                                if (BeltedorDataTable.Rows.Count > 0)
                                                {
                                                    // Each child becomes an object followed by a comma;
                                                    // the trailing comma before the closing bracket is
                                                    // removed afterwards.
                                                    mystrnr.Append(",\"success\":\"true\"");
                                                    mystrnr.Append(",\"data\":[");
                                                    foreach (DataRow rowdata in BeltedorDataTable.Rows)
                                                    {
                                                        mystrnr.Append("{");
                                                        mystrnr.Append("\"id\":\"" + rowdata["CallalorId"].ToString().Trim() + "\"");
                                                        mystrnr.Append(",\"title\":\"" + rowdata["CallalorMc"].ToString().Trim() + "\"");
                                                        mystrnr.Append(",\"describe\":\"" + rowdata["CallalorSeoMs"].ToString().Trim() + "\"");
                                                        // model carries the child's raw CallalorMs, the same
                                                        // column that the dej and dsj views lower-case and
                                                        // switch on.
                                                        mystrnr.Append(",\"model\":\"" + rowdata["CallalorMs"].ToString().Trim() + "\"");
                                                        mystrnr.Append("},");
                                                    }
                                                    mystrnr.Append("]");
                                                    // Replace works on the whole builder, not just this
                                                    // array, so every "},]" already in it is rewritten.
                                                    // For two children the text ends in ...},{...},] and
                                                    // becomes ...},{...}].
                                                    mystrnr = mystrnr.Replace("},]", "}]");
                                                }
                                                else
                                                {
                                                    // With no qualifying children the answer is success
                                                    // false, and no data member is written.
                                                    mystrnr.Append(",\"success\":\"false\"");
                                                }
                                            }
                                            break;
                                        // dsj and dej share this branch. They differ only in how
                                        // the parent column, the title and the row filter are
                                        // found.
                                        case "dsj":
                                        case "dej":
                                            //------------------------------验证和处理栏目数据
                                            if (gp_xcll_tagname == "dej")
                                            {
                                                // For dej the id is a CallalorWzLm row. Its
                                                // CallalorMs, trimmed and lower-cased, becomes the
                                                // model that picks the layout below, and its
                                                // CallalorMc becomes the page title. Items are the
                                                // rows with CallalorLb 0 directly under that column,
                                                // that is, CallalorDlb equal to the id.
                                                gp_xcll_dej = gp_xcll_tagvalue;
                                                sqlzfc = "select CallalorMs,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + gp_xcll_dej;
                                                gp_xcll_tagbackhtml = AldaRaData.GetFieldValue(sqlzfc, "CallalorMs").Trim().ToLower();
                                                gp_xcll_tagtext = AldaRaData.GetFieldValue(sqlzfc, "CallalorMc");
                                                gp_xcll_where = " and CallalorLb=0 and CallalorDlb=" + gp_xcll_tagvalue + " ";
                                            }
                                            else
                                            {
                                                // For dsj the id is a CallalorWzLb row. Its
                                                // CallalorDlb gives the parent column, which is
                                                // stored in gp_xcll_dej and whose CallalorMs sets
                                                // the model. Items are the rows with CallalorLb
                                                // equal to the requested id. Example: list entry 12
                                                // under column 3 gives gp_xcll_dej 3 and the filter
                                                // CallalorLb=12.
                                                gp_xcll_nr = gp_xcll_tagvalue;
                                                sqlzfc = "select CallalorSeoMs,CallalorMc,CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + gp_xcll_nr;
                                                gp_xcll_tagtext = AldaRaData.GetFieldValue(sqlzfc, "CallalorMc");
                                                gp_xcll_dej = AldaRaData.GetFieldValue(sqlzfc, "CallalorDlb");
                                                sqlzfc = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzLm where CallalorId=" + gp_xcll_dej;
                                                gp_xcll_tagbackhtml = AldaRaData.GetFieldValue(sqlzfc, "CallalorMs").Trim().ToLower();
                                                gp_xcll_where = " and CallalorLb=" + gp_xcll_tagvalue + " ";
                                            }
                                            // These four members go out before the model switch.
                                            // So even the form, recruit and mailbox models, which
                                            // add nothing else, still report type, id, pagetitle
                                            // and model.
                                            mystrnr.Append(",\"type\":\"" + gp_xcll_tagname + "\"");
                                            mystrnr.Append(",\"id\":\"" + gp_xcll_tagvalue + "\"");
                                            mystrnr.Append(",\"pagetitle\":\"" + gp_xcll_tagtext + "\"");
                                            mystrnr.Append(",\"model\":\"" + gp_xcll_tagbackhtml + "\"");
                                            // Compared against the lower-cased model text, so
                                            // stored values that differ only in case are treated
                                            // alike. form, recruit and mailbox emit no success
                                            // member and no records.
                                            switch (gp_xcll_tagbackhtml)
                                            {
                                                case "form":
                                                    break;
                                                //初步创建，人才招聘单元
                                                case "recruit":
                                                    break;
                                                //电子信箱
                                                case "mailbox":
                                                    break;
                                                //单页
                                                case "page":
                                                    // page returns one body of text: the CallalorLr that
                                                    // GetFieldValue picks from the rows under the column
                                                    // or list filter. success true is written before the
                                                    // lookup, whatever it finds.
                                                    mystrnr.Append(",\"success\":\"true\"");
                                                    sqlzfc = "select CallalorLr from " + AllVar.SjkQz() + "CallalorWzLr where 1=1 " + gp_xcll_where;
                                                    gp_xcll_tagtext = AldaRaData.GetFieldValue(sqlzfc, "CallalorLr");
                                                    // BeltedorReplaceZbf runs first. Then relative
                                                    // upfiles links that follow a double quote are made
                                                    // absolute with donforurl, so "../upfiles/a.jpg
                                                    // becomes donforurl followed by /upfiles/a.jpg. This
                                                    // rewrite has to come before quotes are converted,
                                                    // because it matches on the double quote.
                                                    gp_xcll_tagtext = AldaRaSub.AldaRaFun.BeltedorReplaceZbf(gp_xcll_tagtext);
                                                    gp_xcll_tagtext = gp_xcll_tagtext.Replace("\"../upfiles/", "\"" + donforurl + "/upfiles/");
                                                    // The body is placed inside a JSON string by
                                                    // concatenation. Double quotes become single quotes,
                                                    // line feeds become <br> and carriage returns are
                                                    // dropped; other characters are written as they are.
                                                    mystrnr.Append(",\"content\":\"" + gp_xcll_tagtext.Replace("\"", "'").Replace(Convert.ToChar(10).ToString(), "<br>").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                    break;
                                                case "message":
                                                    // Message views list only rows with CallalorGk 1, in
                                                    // addition to the column or list filter.
                                                    gp_xcll_where += " and CallalorGk=1 ";
                                                    // pagesize must be present in the request JSON; if
                                                    // it is missing, ToString on null throws and the
                                                    // request ends in error 10001.
                                                    gp_xcll_bintop = AldaRaSub.AldaRaFun.AldaRaGetNum(hdhrequest["pagesize"].ToString()).ToString();
                                                    // A page size that reduces to 0, including text with
                                                    // no number in it, falls back to 10.
                                                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_bintop).Equals(0)) { gp_xcll_bintop = "10"; }
                                                    // pagenow is required in the same way as pagesize.
                                                    // Its value is reduced to a number here and
                                                    // corrected further down.
                                                    gp_xcll_pagenow = AldaRaSub.AldaRaFun.AldaRaGetNum(hdhrequest["pagenow"].ToString()).ToString();
                                                    // The total counts every row under column
                                                    // gp_xcll_dej, without the CallalorGk or CallalorLb
                                                    // conditions used for the list itself. So
                                                    // recordcount and pagecount follow the column total,
                                                    // not the filtered list.
                                                    sqlzfc = "select count(*) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + gp_xcll_dej;
                                                    gp_xcll_recordcount = AldaRaData.CountCmd(sqlzfc).ToString();
                                                    // The page count is the record count divided by the
                                                    // page size, plus one. With whole-number division,
                                                    // 25 records at size 10 give 3 pages, and 20 records
                                                    // also give 3.
                                                    BeltedorPageCount = (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_recordcount) / AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_bintop) + 1).ToString();
                                                    // prev and next are derived from the requested page
                                                    // before it is clamped. Page 0 or 1 gives prev 1 and
                                                    // next 2; page 4 gives prev 3 and next 5.
                                                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_pagenow) < 2)
                                                    {
                                                        gp_xcll_prevpage = "1"; gp_xcll_nextpage = "2";
                                                    }
                                                    else
                                                    {
                                                        gp_xcll_prevpage = (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_pagenow) - 1).ToString();
                                                        gp_xcll_nextpage = (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_pagenow) + 1).ToString();
                                                    }
                                                    // When next would pass the last page, both values
                                                    // are pulled back. With 3 pages and a request for
                                                    // page 9, prev becomes 2 and next becomes 3. With a
                                                    // single page, prev becomes 0 and next becomes 1.
                                                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_nextpage) > AldaRaSub.AldaRaFun.AldaRaGetNum(BeltedorPageCount))
                                                    {
                                                        gp_xcll_prevpage = (AldaRaSub.AldaRaFun.AldaRaGetNum(BeltedorPageCount) - 1).ToString(); gp_xcll_nextpage = BeltedorPageCount;
                                                    }
                                                    // Page 0 is served as page 1. This runs after prev
                                                    // and next were computed, so it changes only
                                                    // pagenow.
                                                    if (gp_xcll_pagenow.Equals("0")) { gp_xcll_pagenow = "1"; }
                                                    // A page beyond the count is clamped to the last
                                                    // page, so a request for page 9 of 3 yields pagenow
                                                    // 3 and the rows of page 3.
                                                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_pagenow) > AldaRaSub.AldaRaFun.AldaRaGetNum(BeltedorPageCount))
                                                    {
                                                        gp_xcll_pagenow = BeltedorPageCount;
                                                    }
                                                    // Page 1 uses a plain top-N query, newest first by
                                                    // CallalorSj.
                                                    if (gp_xcll_pagenow.Trim().Equals("1"))
                                                    {
                                                        sqlzfc = @"select top " + gp_xcll_bintop + @" CallalorId,CallalorMc,CallalorGjc,CallalorZz,CallalorShr,CallalorLy,CallalorLr,CallalorWz,CallalorZy,CallalorSj,CallalorJssj,CallalorYh from " + AllVar.SjkQz() + @"CallalorWzlr where  1=1 " + gp_xcll_where + @"  order by CallalorSj desc";
                                                    }
                                                    else
                                                    {
                                                        // Later pages skip the rows of earlier pages with a
                                                        // NOT IN over the newest (page - 1) * size ids under
                                                        // the same filter. Example: page 3 at size 10 gives
                                                        // skip 20, so the query takes the 10 newest rows
                                                        // whose ids are not among the 20 newest.
                                                        gp_xcll_skip = ((AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_pagenow) - 1) * AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_bintop)).ToString();
                                                        // The same gp_xcll_where is repeated inside the NOT
                                                        // IN subquery, so the skipped rows and the returned
                                                        // rows come from one filtered set.
                                                        sqlzfc = "select top " + gp_xcll_bintop + " CallalorId,CallalorMc,CallalorGjc,CallalorZz,CallalorShr,CallalorLy,CallalorLr,CallalorWz,CallalorZy,CallalorSj,CallalorJssj,CallalorYh from " + AllVar.SjkQz() + "CallalorWzlr where  1=1 " + gp_xcll_where + " and ";
                                                        sqlzfc = sqlzfc + " CallalorId not in(select top " + gp_xcll_skip + " CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where  1=1 " + gp_xcll_where + " order by CallalorSj desc) order by CallalorSj desc";
                                                    }
                                                    // The paging members are written only when the page
                                                    // has rows; an empty page answers just success
                                                    // false.
                                                    using (DataTable mytable = AldaRaData.GetDataTable(sqlzfc))
                                                    {
                                                        if (mytable.Rows.Count > 0)
                                                        {
                                                            mystrnr.Append(",\"pagesize\": \"" + gp_xcll_bintop + "\"");
                                                            mystrnr.Append(",\"success\":\"true\"");
                                                            mystrnr.Append(",\"recordcount\": \"" + gp_xcll_recordcount + "\"");
                                                            mystrnr.Append(",\"pagecount\": \"" + BeltedorPageCount + "\"");
                                                            mystrnr.Append(",\"pagenow\": \"" + gp_xcll_pagenow + "\"");
                                                            mystrnr.Append(",\"prevpage\": \"" + gp_xcll_prevpage + "\"");
                                                            mystrnr.Append(",\"nextpage\": \"" + gp_xcll_nextpage + "\"");
                                                            mystrnr.Append(",\"message\":[");
                                                            // Each row maps table columns to the msg* member
                                                            // names the client reads. CallalorMc and CallalorZy
                                                            // lose line breaks and CallalorLr loses tabs; the
                                                            // other fields are only trimmed.
                                                            foreach (DataRow rowdata in mytable.Rows)
                                                            {
                                                                mystrnr.Append("{");
                                                                mystrnr.Append("\"id\":\"" + rowdata["CallalorId"].ToString().Trim() + "\"");
                                                                mystrnr.Append(",\"msglyzt\":\"" + rowdata["CallalorMc"].ToString().Trim().Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                                mystrnr.Append(",\"msggsmc\":\"" + rowdata["CallalorGjc"].ToString().Trim() + "\"");
                                                                mystrnr.Append(",\"msglxr\":\"" + rowdata["CallalorZz"].ToString().Trim() + "\"");
                                                                mystrnr.Append(",\"msglxdh\":\"" + rowdata["CallalorShr"].ToString().Trim() + "\"");
                                                                mystrnr.Append(",\"msgdzyj\":\"" + rowdata["CallalorLy"].ToString().Trim() + "\"");
                                                                // Only tab characters are removed from the message
                                                                // body here; line breaks inside it are kept as they
                                                                // are.
                                                                mystrnr.Append(",\"msglynr\":\"" + rowdata["CallalorLr"].ToString().Trim().Replace("\t", "") + "\"");
                                                                mystrnr.Append(",\"msgipdz\":\"" + rowdata["CallalorWz"].ToString().Trim() + "\"");
                                                                mystrnr.Append(",\"msghfnr\":\"" + rowdata["CallalorZy"].ToString().Trim().Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                                mystrnr.Append(",\"msglysj\":\"" + rowdata["CallalorSj"].ToString().Trim() + "\"");
                                                                mystrnr.Append(",\"msghfsj\":\"" + rowdata["CallalorJssj"].ToString().Trim() + "\"");
                                                                mystrnr.Append(",\"msglyr\":\"" + rowdata["CallalorYh"].ToString().Trim() + "\"");
                                                                // Each object ends with a comma, which the replace
                                                                // after the loop removes from the last one.
                                                                mystrnr.Append("},");
                                                            }
                                                            mystrnr.Append("]");
                                                            // Closes the message array with the same
                                                            // whole-builder replacement used for the child list.
                                                            mystrnr = mystrnr.Replace("},]", "}]");
                                                        }
                                                        else
                                                        {
                                                            // No rows on the selected page: only success false,
                                                            // with none of the paging members.
                                                            mystrnr.Append(",\"success\":\"false\"");
                                                        }
                                                    }
                                                    break;
                                                default:
                                                    // Any other model is handled as a news-style list of
                                                    // enabled rows (CallalorYn 'y'), with the same
                                                    // paging rules as the message model.
                                                    gp_xcll_where += " and CallalorYn='y' ";
                                                    // The paging steps repeat the message model's: size
                                                    // defaults to 10, the count is taken over column
                                                    // gp_xcll_dej, and prev, next and pagenow are
                                                    // derived and clamped in the same order.
                                                    gp_xcll_bintop = AldaRaSub.AldaRaFun.AldaRaGetNum(hdhrequest["pagesize"].ToString()).ToString();
                                                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_bintop).Equals(0)) { gp_xcll_bintop = "10"; }
                                                    gp_xcll_pagenow = AldaRaSub.AldaRaFun.AldaRaGetNum(hdhrequest["pagenow"].ToString()).ToString();
                                                    sqlzfc = "select count(*) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + gp_xcll_dej;
                                                    gp_xcll_recordcount = AldaRaData.CountCmd(sqlzfc).ToString();
                                                    // Same page-count formula: with whole-number
                                                    // division, 7 rows at size 5 give 7/5+1, which is 2
                                                    // pages.
                                                    BeltedorPageCount = (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_recordcount) / AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_bintop) + 1).ToString();
                                                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_pagenow) < 2)
                                                    {
                                                        gp_xcll_prevpage = "1"; gp_xcll_nextpage = "2";
                                                    }
                                                    else
                                                    {
                                                        gp_xcll_prevpage = (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_pagenow) - 1).ToString();
                                                        gp_xcll_nextpage = (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_pagenow) + 1).ToString();
                                                    }
                                                    // The same pull-back as in the message model: next
                                                    // beyond the last page sets next to the page count
                                                    // and prev to one less.
                                                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_nextpage) > AldaRaSub.AldaRaFun.AldaRaGetNum(BeltedorPageCount))
                                                    {
                                                        gp_xcll_prevpage = (AldaRaSub.AldaRaFun.AldaRaGetNum(BeltedorPageCount) - 1).ToString(); gp_xcll_nextpage = BeltedorPageCount;
                                                    }
                                                    if (gp_xcll_pagenow.Equals("0")) { gp_xcll_pagenow = "1"; }
                                                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_pagenow) > AldaRaSub.AldaRaFun.AldaRaGetNum(BeltedorPageCount))
                                                    {
                                                        gp_xcll_pagenow = BeltedorPageCount;
                                                    }
                                                    // Page 1 reads the newest rows directly; the column
                                                    // list here is shorter than the message view's and
                                                    // adds CallalorTp and CallalorSp for media.
                                                    if (gp_xcll_pagenow.Trim().Equals("1"))
                                                    {
                                                        sqlzfc = @"select top " + gp_xcll_bintop + @" CallalorId,CallalorMc,CallalorZy,CallalorTp,CallalorSp,CallalorSj from " + AllVar.SjkQz() + @"CallalorWzlr where  1=1 " + gp_xcll_where + @"  order by CallalorSj desc";
                                                    }
                                                    else
                                                    {
                                                        // The same skip scheme as messages: page 2 at size 5
                                                        // skips the 5 newest ids and returns the next 5.
                                                        gp_xcll_skip = ((AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_pagenow) - 1) * AldaRaSub.AldaRaFun.AldaRaGetNum(gp_xcll_bintop)).ToString();
                                                        sqlzfc = "select top " + gp_xcll_bintop + " CallalorId,CallalorMc,CallalorZy,CallalorTp,CallalorSp,CallalorSj from " + AllVar.SjkQz() + "CallalorWzlr where  1=1 " + gp_xcll_where + " and ";
                                                        sqlzfc = sqlzfc + " CallalorId not in(select top " + gp_xcll_skip + " CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where  1=1 " + gp_xcll_where + " order by CallalorSj desc) order by CallalorSj desc";
                                                    }
                                                    using (DataTable tablenews = AldaRaData.GetDataTable(sqlzfc))
                                                    {
                                                        if (tablenews.Rows.Count > 0)
                                                        {
                                                            // success is written before pagesize here, the
                                                            // reverse of the message model; the members
                                                            // themselves are the same.
                                                            mystrnr.Append(",\"success\":\"true\"");
                                                            mystrnr.Append(",\"pagesize\": \"" + gp_xcll_bintop + "\"");
                                                            mystrnr.Append(",\"recordcount\": \"" + gp_xcll_recordcount + "\"");
                                                            mystrnr.Append(",\"pagecount\": \"" + BeltedorPageCount + "\"");
                                                            mystrnr.Append(",\"pagenow\": \"" + gp_xcll_pagenow + "\"");
                                                            mystrnr.Append(",\"prevpage\": \"" + gp_xcll_prevpage + "\"");
                                                            mystrnr.Append(",\"nextpage\": \"" + gp_xcll_nextpage + "\"");
                                                            mystrnr.Append(",\"newslist\":[");
                                                            foreach (DataRow rowdata in tablenews.Rows)
                                                            {
                                                                mystrnr.Append("{");
                                                                mystrnr.Append("\"id\":\"" + rowdata["CallalorId"].ToString().Trim() + "\"");
                                                                // title and describe lose line feeds and carriage
                                                                // returns, so each stays on one line inside its JSON
                                                                // string.
                                                                mystrnr.Append(",\"title\":\"" + rowdata["CallalorMc"].ToString().Trim().Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                                mystrnr.Append(",\"describe\":\"" + rowdata["CallalorZy"].ToString().Trim().Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                                // image and video always get the donforurl prefix.
                                                                // When the stored path is empty, the value is
                                                                // donforurl alone.
                                                                mystrnr.Append(",\"image\":\"" + donforurl + rowdata["CallalorTp"].ToString().Trim() + "\"");
                                                                mystrnr.Append(",\"video\":\"" + donforurl + rowdata["CallalorSp"].ToString().Trim() + "\"");
                                                                mystrnr.Append(",\"sendtime\":\"" + rowdata["CallalorSj"].ToString().Trim() + "\"");
                                                                mystrnr.Append("},");
                                                            }
                                                            mystrnr.Append("]");
                                                            // Closes newslist with the same whole-builder
                                                            // replacement of "},]".
                                                            mystrnr = mystrnr.Replace("},]", "}]");
                                                        }
                                                        else
                                                        {
                                                            mystrnr.Append(",\"success\":\"false\"");
                                                        }
                                                    }
                                                    break;
                                            }
                                            //------------------------------一级导航和二级导航
                                            sqlzfc = "select CallalorId,CallalorMc,CallalorSeoMs from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + gp_xcll_dej + " and CallalorYn=1 order by CallalorPl asc";
                                            using (DataTable tableType = AldaRaData.GetDataTable(sqlzfc))
                                            {
                                                if (tableType.Rows.Count > 0)
                                                {
                                                    mystrnr.Append(",\"columns\":\"1\"");
                                                    mystrnr.Append(",\"data\":[");
                                                    foreach (DataRow rowdata in tableType.Rows)
                                                    {
                                                        mystrnr.Append("{");
                                                        mystrnr.Append("\"id\":\"" + rowdata["CallalorId"].ToString().Trim() + "\"");
                                                        mystrnr.Append(",\"title\":\"" + rowdata["CallalorMc"].ToString().Trim().Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                        mystrnr.Append(",\"describe\":\"" + rowdata["CallalorSeoMs"].ToString().Trim().Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                        mystrnr.Append("},");
                                                    }
                                                    mystrnr.Append("]");
                                                    mystrnr = mystrnr.Replace("},]", "}]");
                                                }
                                                else
                                                {
                                                    // No entries: columns is 0 and no data member is
                                                    // written.
                                                    mystrnr.Append(",\"columns\":\"0\"");
                                                }
                                            }
                                            break;
                                        // did treats the id as a CallalorWzLr row. The click
                                        // counter is raised before the row is read, so clicks in
                                        // the response already includes this request. The update
                                        // has no CallalorYn condition, so it also runs for
                                        // disabled ids.
                                        case "did":
                                            sqlzfc = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorDjs=CallalorDjs+1 where CallalorId=" + gp_xcll_tagvalue;
                                            AldaRaData.ExecuteCmd(sqlzfc);
                                            // The left join adds the parent column's CallalorMs as
                                            // the model. A row whose column no longer exists still
                                            // returns, and DBNull's ToString gives an empty model.
                                            // Only rows with CallalorYn 'y' are returned.
                                            sqlzfc = @" select
                                 a.CallalorDlb,a.CallalorMc,a.CallalorSj,a.CallalorDjs,a.CallalorTp,a.CallalorSp,a.CallalorZz,a.CallalorLr,b.CallalorMs 
                                from " + AllVar.SjkQz() + @"CallalorWzLr a
                                left join " + AllVar.SjkQz() + @"CallalorWzLm b on a.CallalorDlb=b.CallalorId
                                where a.CallalorId=" + gp_xcll_tagvalue + @"  and a.CallalorYn='y' ";
                                            // type and id are echoed before the lookup, as in the
                                            // other branches.
                                            mystrnr.Append(",\"type\":\"" + gp_xcll_tagname + "\"");
                                            mystrnr.Append(",\"id\":\"" + gp_xcll_tagvalue + "\"");
                                            using (DataTable tablenr = AldaRaData.GetDataTable(sqlzfc))
                                            {
                                                if (tablenr.Rows.Count > 0)
                                                {
                                                    mystrnr.Append(",\"success\":\"true\"");
                                                    // Only the first row is used; CallalorId picks a
                                                    // single item.
                                                    DataRow rowdata = tablenr.Rows[0];
                                                    // A stored image path longer than 10 characters
                                                    // after trimming is made absolute with donforurl.
                                                    // Anything shorter is reported as the literal text
                                                    // noimages.
                                                    gp_xcll_apilogo = rowdata["CallalorTp"].ToString();
                                                    if (gp_xcll_apilogo.Trim().Length > 10)
                                                    {
                                                        gp_xcll_apilogo = donforurl + gp_xcll_apilogo;
                                                    }
                                                    else
                                                    {
                                                        gp_xcll_apilogo = "noimages";
                                                    }
                                                    // pagetitle and title carry the same CallalorMc,
                                                    // HtmlEncode'd and with line breaks removed.
                                                    // HtmlEncode turns double quotes into &quot;, so
                                                    // they cannot end the JSON string.
                                                    mystrnr.Append(",\"pagetitle\":\"" + Server.HtmlEncode(rowdata["CallalorMc"].ToString()).Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                    // model is the joined column's CallalorMs, encoded
                                                    // the same way; it is empty when the join found no
                                                    // column.
                                                    mystrnr.Append(",\"model\":\"" + Server.HtmlEncode(rowdata["CallalorMs"].ToString()).Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                    mystrnr.Append(",\"title\":\"" + Server.HtmlEncode(rowdata["CallalorMc"].ToString()).Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                    mystrnr.Append(",\"sendtime\":\"" + rowdata["CallalorSj"].ToString().Trim() + "\"");
                                                    // clicks reflects the counter after the increment
                                                    // above.
                                                    mystrnr.Append(",\"clicks\":\"" + rowdata["CallalorDjs"].ToString().Trim() + "\"");
                                                    mystrnr.Append(",\"images\":\"" + gp_xcll_apilogo + "\"");
                                                    // video is the raw stored path, without the
                                                    // donforurl prefix used in the list view.
                                                    mystrnr.Append(",\"video\":\"" + rowdata["CallalorSp"].ToString().Trim() + "\"");
                                                    // author is trimmed and loses line breaks but,
                                                    // unlike the title, is not HtmlEncode'd.
                                                    mystrnr.Append(",\"author\":\"" + rowdata["CallalorZz"].ToString().Trim().Replace(Convert.ToChar(10).ToString(), "").Replace(Convert.ToChar(13).ToString(), "") + "\"");
                                                    // The body goes through a fixed chain whose order
                                                    // matters. Tabs are removed, and relative upfiles
                                                    // links are rewritten while they still follow a
                                                    // double quote. Double quotes then become single
                                                    // quotes, backslashes are doubled to form JSON
                                                    // escapes, and style= text is stripped. Line feeds
                                                    // become <br>, carriage returns are dropped, and
                                                    // finally BeltedorReplaceZbf is applied to the
                                                    // result.
                                                    mystrnr.Append(",\"content\":\"" + AldaRaSub.AldaRaFun.BeltedorReplaceZbf(rowdata["CallalorLr"].ToString().Replace("\t", "").Replace("\"../upfiles/", "\"" + donforurl + "/upfiles/").Replace("\"", "'").Replace("\\", "\\\\").Replace("style=\"\"", "").Replace("style=", "").Replace(Convert.ToChar(10).ToString(), "<br>").Replace(Convert.ToChar(13).ToString(), "")) + "\"");
                                                }
                                                else
                                                {
                                                    // No enabled row with that id gives only success
                                                    // false; the click update has already run.
                                                    mystrnr.Append(",\"success\":\"false\"");
                                                }
                                            }
                                            break;
                                        // Any other type builds the home page from the menu, the
                                        // template row and up to five CallalorGgLr image groups.
                                        // The pipe-separated template settings are indexed
                                        // directly, so each needs at least three parts. A missing
                                        // template row or a shorter value throws at the first
                                        // Split, and the request ends in error 10001 after the
                                        // fragments already written.
                                        default:
                                            //------------------首页
                                            string Donforbnt = ""; string Donforaddms = ""; string Donforgywm = ""; string Donforjybb = ""; string Donforfwbz = ""; string Donforaddwz = ""; string Donforzsbs = ""; string Donforlxwm = ""; string Donfortjcp = ""; string sybuttons = ""; string Donfortjcpt = ""; string Donforsyant = "";
                                            gp_xcll_apilogo = "";//logo，图片新闻，关于我们，联系我们，服务保证，推荐产品，首页按钮
                                            // gp_xcll_tagname is borrowed here for the page title,
                                            // read from the CallalorBeltedor row flagged
                                            // CallalorWxUser 'y'. It is later reused as scratch
                                            // text for each image array.
                                            sqlzfc = "select CallalorBt from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='y'";
                                            gp_xcll_tagname = AldaRaData.GetFieldValue(sqlzfc, "CallalorBt");
                                            // The menu is every top-level CallalorWzLm row
                                            // (CallalorLb 0) that is enabled and has CallalorXcxYn
                                            // 1. type, pagetitle, id and success true are written
                                            // only if at least one such row exists; with none,
                                            // this step adds nothing.
                                            sqlzfc = "select CallalorId,CallalorMc,CallalorSeoMs,CallalorMs from " + AllVar.SjkQz() + "CallalorWzLm where CallalorLb=0 and CallalorYn='y' and CallalorXcxYn=1";
                                            using (DataTable tableMenu = AldaRaData.GetDataTable(sqlzfc))
                                            {
                                                if (tableMenu.Rows.Count > 0)
                                                {
                                                    mystrnr.Append(",\"type\":\"index\"");
                                                    mystrnr.Append(",\"pagetitle\":\"" + gp_xcll_tagname + "\"");
                                                    // The home page always reports the fixed id 0|0|0|0.
                                                    mystrnr.Append(",\"id\":\"0|0|0|0\"");
                                                    mystrnr.Append(",\"success\":\"true\"");
                                                    mystrnr.Append(",\"data\":[");
                                                    foreach (DataRow rowdata in tableMenu.Rows)
                                                    {
                                                        mystrnr.Append("{");
                                                        mystrnr.Append("\"id\":\"" + rowdata["CallalorId"].ToString().Trim() + "\"");
                                                        mystrnr.Append(",\"title\":\"" + rowdata["CallalorMc"].ToString().Trim() + "\"");
                                                        mystrnr.Append(",\"describe\":\"" + rowdata["CallalorSeoMs"].ToString().Trim() + "\"");
                                                        mystrnr.Append(",\"model\":\"" + rowdata["CallalorMs"].ToString().Trim() + "\"");
                                                        mystrnr.Append("},");
                                                    }
                                                    mystrnr.Append("]");
                                                    mystrnr = mystrnr.Replace("},]", "}]");
                                                }
                                            }
                                            // The template row is chosen by CallalorMbdh from the
                                            // mini-program settings, passed through SqlText
                                            // because it sits in quotes.
                                            sqlzfc = "select CallalorLogo,CallalorBnt,CallalorJsbttz,CallalorSyjs,CallalorGsjjt,CallalorLxbttz,CallalorSylx,CallalorYjbh,CallalorZsbttz,CallalorZzzst,CallalorTjbttz,CallalorTjcpt,CallalorSyant from " + AllVar.SjkQz() + "CallalorXcxmb where CallalorMbdh='" + SqlText(hdhxcxset.CallalorMbdh) + "'";
                                            using (DataTable tablesy = AldaRaData.GetDataTable(sqlzfc))
                                            {
                                                // Without a template row, every holder stays empty
                                                // and the first Split indexing below throws.
                                                if (tablesy.Rows.Count > 0)
                                                {
                                                    DataRow rowdata = tablesy.Rows[0];
                                                    // Each field is read by column name and copied
                                                    // as-is, except CallalorSyjs and CallalorSylx, whose
                                                    // line breaks are stripped because they are written
                                                    // straight into JSON strings. The select list above
                                                    // and this line must name the same columns.
                                                    gp_xcll_apilogo = rowdata["CallalorLogo"].ToString(); Donforbnt = rowdata["CallalorBnt"].ToString(); Donforaddms = rowdata["CallalorJsbttz"].ToString(); Donforgywm = rowdata["CallalorSyjs"].ToString().Replace("\n", "").Replace("\r", ""); Donforjybb = rowdata["CallalorGsjjt"].ToString(); Donforfwbz = rowdata["CallalorLxbttz"].ToString(); Donforaddwz = rowdata["CallalorSylx"].ToString().Replace("\n", "").Replace("\r", ""); Donforzsbs = rowdata["CallalorYjbh"].ToString(); Donforlxwm = rowdata["CallalorZsbttz"].ToString(); Donfortjcp = rowdata["CallalorZzzst"].ToString(); sybuttons = rowdata["CallalorTjbttz"].ToString(); Donfortjcpt = rowdata["CallalorTjcpt"].ToString(); Donforsyant = rowdata["CallalorSyant"].ToString();
                                                }
                                            }
                                            // logo is written as stored, without the donforurl
                                            // prefix used for xcxlogo.
                                            mystrnr.Append(",\"logo\":\"" + gp_xcll_apilogo + "\"");
                                            // phonenumber is taken from Donforzsbs, which holds
                                            // CallalorYjbh.
                                            mystrnr.Append(",\"phonenumber\":\"" + Donforzsbs + "\"");
                                            // For an image-group setting such as Donforbnt, part 2
                                            // of the pipe-separated value is the reported count
                                            // and part 1 is the CallalorDh code of the
                                            // CallalorGgLb group whose CallalorGgLr rows are
                                            // listed. For example, x|abc|4 reports count 4 and
                                            // lists the rows of group abc.
                                            mystrnr.Append(",\"bannercount\":\"" + Donforbnt.Split('|')[2] + "\"");
                                            // The subquery must match at most one CallalorGgLb
                                            // row. If it matches none, the outer comparison is
                                            // with null and returns no rows.
                                            sqlzfc = "select CallalorMc,CallalorWz,CallalorWj,CallalorSm from " + AllVar.SjkQz() + "CallalorGgLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorGgLb where CallalorDh='" + SqlText(Donforbnt.Split('|')[1]) + "')";
                                            using (DataTable tablebnt = AldaRaData.GetDataTable(sqlzfc))
                                            {
                                                if (tablebnt.Rows.Count > 0)
                                                {
                                                    // Banner items are built in gp_xcll_tagname, each
                                                    // starting with ",{", and the first item's leading
                                                    // comma is cut off afterwards. When the group has no
                                                    // rows, nothing is written, not even an empty array.
                                                    mystrnr.Append(",\"bannerimages\":[");
                                                    gp_xcll_tagname = "";
                                                    foreach (DataRow rowdata in tablebnt.Rows)
                                                    {
                                                        gp_xcll_tagname += ",{";
                                                        gp_xcll_tagname += "\"name\": \"" + rowdata["CallalorMc"].ToString().Trim() + "\",";
                                                        gp_xcll_tagname += "\"image\": \"" + rowdata["CallalorWj"].ToString().Trim() + "\",";
                                                        gp_xcll_tagname += "\"describe\": \"" + rowdata["CallalorSm"].ToString().Trim() + "\",";
                                                        // CallalorWz holds the link target as type|number;
                                                        // for example, did|42 gives tag type did and number
                                                        // 42.
                                                        gp_xcll_sluganame = rowdata["CallalorWz"].ToString();
                                                        // This loop has no else branch that clears the tag
                                                        // type and number. They are used only when a pipe is
                                                        // present, and in that case they were just set.
                                                        if (gp_xcll_sluganame.IndexOf("|") > -1)
                                                        {
                                                            gp_xcll_tagtype = gp_xcll_sluganame.Split('|')[0];
                                                            gp_xcll_tagnum = gp_xcll_sluganame.Split('|')[1];
                                                        }
                                                        if (gp_xcll_sluganame.IndexOf('|') > -1)
                                                        {
                                                            // Links are built only for the wxxcx style, by
                                                            // mapping the tag type to a client page path with
                                                            // the number as id. An unknown type goes to
                                                            // /pages/index/index. For any other style,
                                                            // gp_xcll_tagaction keeps its previous value, which
                                                            // starts out empty, so the link repeats it.
                                                            switch (gp_xcll_style)
                                                            {
                                                                case "wxxcx":
                                                                    switch (gp_xcll_tagtype)
                                                                    {
                                                                        case "dyj":
                                                                            // dyj targets open the channel page with the number
                                                                            // as id; dej, dsj and did map to column, list and
                                                                            // content pages in the same way.
                                                                            gp_xcll_tagaction = "/pages/channel/channel?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "dej":
                                                                            gp_xcll_tagaction = "/pages/column/column?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "dsj":
                                                                            gp_xcll_tagaction = "/pages/list/list?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "did":
                                                                            gp_xcll_tagaction = "/pages/content/content?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        default:
                                                                            gp_xcll_tagaction = "/pages/index/index";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A target without a pipe always links to the home
                                                            // page, whatever the style.
                                                            gp_xcll_tagaction = "/pages/index/index";
                                                        }
                                                        // link is the last member, so it has no trailing
                                                        // comma before the closing brace.
                                                        gp_xcll_tagname = gp_xcll_tagname + "\"link\":\"" + gp_xcll_tagaction + "\"";
                                                        gp_xcll_tagname += "}";
                                                    }
                                                    // Drops the first item's leading comma. This runs
                                                    // only when at least one row was added, so the
                                                    // string is never empty here.
                                                    gp_xcll_tagname = gp_xcll_tagname.Remove(0, 1);
                                                    // The closing bracket is added here; the opening one
                                                    // was appended before the loop.
                                                    mystrnr.Append(gp_xcll_tagname + "]");
                                                }
                                            }
                                            // Buttons follow the banner pattern: part 2 of
                                            // Donforsyant is the reported count and part 1 is the
                                            // group code.
                                            mystrnr.Append(",\"buttoncount\":\"" + Donforsyant.Split('|')[2] + "\"");
                                            sqlzfc = "select CallalorMc,CallalorWz,CallalorWj,CallalorSm from " + AllVar.SjkQz() + "CallalorGgLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorGgLb where CallalorDh='" + SqlText(Donforsyant.Split('|')[1]) + "')";
                                            using (DataTable tablebutton = AldaRaData.GetDataTable(sqlzfc))
                                            {
                                                if (tablebutton.Rows.Count > 0)
                                                {
                                                    // gp_xcll_tagname is cleared first so the banner
                                                    // text built above does not leak into this array.
                                                    mystrnr.Append(",\"buttonimages\":[");
                                                    gp_xcll_tagname = "";
                                                    foreach (DataRow rowdata in tablebutton.Rows)
                                                    {
                                                        gp_xcll_tagname += ",{";
                                                        gp_xcll_tagname += "\"name\": \"" + rowdata["CallalorMc"].ToString().Trim() + "\",";
                                                        gp_xcll_tagname += "\"image\": \"" + rowdata["CallalorWj"].ToString().Trim() + "\",";
                                                        gp_xcll_tagname += "\"describe\": \"" + rowdata["CallalorSm"].ToString().Trim() + "\",";
                                                        gp_xcll_sluganame = rowdata["CallalorWz"].ToString();
                                                        // Here the tag type and number are cleared when the
                                                        // target has no pipe.
                                                        if (gp_xcll_sluganame.IndexOf("|") > -1)
                                                        {
                                                            gp_xcll_tagtype = gp_xcll_sluganame.Split('|')[0];
                                                            gp_xcll_tagnum = gp_xcll_sluganame.Split('|')[1];
                                                        }
                                                        else
                                                        {
                                                            gp_xcll_tagtype = "";
                                                            gp_xcll_tagnum = "";
                                                        }
                                                        if (gp_xcll_sluganame.IndexOf('|') > -1)
                                                        {
                                                            // Same wxxcx-only mapping as the banners; other
                                                            // styles keep the last gp_xcll_tagaction.
                                                            switch (gp_xcll_style)
                                                            {
                                                                case "wxxcx":
                                                                    switch (gp_xcll_tagtype)
                                                                    {
                                                                        case "dyj":
                                                                            gp_xcll_tagaction = "/pages/channel/channel?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "dej":
                                                                            gp_xcll_tagaction = "/pages/column/column?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "dsj":
                                                                            gp_xcll_tagaction = "/pages/list/list?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "did":
                                                                            gp_xcll_tagaction = "/pages/content/content?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        default:
                                                                            gp_xcll_tagaction = "/pages/index/index";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            gp_xcll_tagaction = "/pages/index/index";
                                                        }
                                                        gp_xcll_tagname = gp_xcll_tagname + "\"link\":\"" + gp_xcll_tagaction + "\"";
                                                        gp_xcll_tagname += "}";
                                                    }
                                                    // Same leading-comma removal as the banners, safe
                                                    // from an empty string only because the loop ran at
                                                    // least once.
                                                    gp_xcll_tagname = gp_xcll_tagname.Remove(0, 1);
                                                    mystrnr.Append(gp_xcll_tagname + "]");
                                                }
                                            }
                                            // The about block reads three parts of Donforaddms as
                                            // title, attr and id. Its link is then built from
                                            // parts 0 and 1, read as tag type and number, so
                                            // aboutid and the number in aboutlink come from
                                            // different parts.
                                            mystrnr.Append(",\"abouttitle\":\"" + Donforaddms.Split('|')[0] + "\"");
                                            mystrnr.Append(",\"aboutattr\":\"" + Donforaddms.Split('|')[1] + "\"");
                                            mystrnr.Append(",\"aboutid\":\"" + Donforaddms.Split('|')[2] + "\"");
                                            gp_xcll_sluganame = Donforaddms;
                                            if (gp_xcll_sluganame.IndexOf("|") > -1)
                                            {
                                                gp_xcll_tagtype = gp_xcll_sluganame.Split('|')[0];
                                                gp_xcll_tagnum = gp_xcll_sluganame.Split('|')[1];
                                            }
                                            else
                                            {
                                                gp_xcll_tagtype = "";
                                                gp_xcll_tagnum = "";
                                            }

                                            // This switch has no pipe check of its own. A value
                                            // without a pipe leaves an empty tag type, which maps
                                            // to /pages/index/index under wxxcx. For other styles,
                                            // gp_xcll_tagaction keeps whatever the last image loop
                                            // left in it.
                                            switch (gp_xcll_style)
                                            {
                                                case "wxxcx":
                                                    switch (gp_xcll_tagtype)
                                                    {
                                                        case "dyj":
                                                            gp_xcll_tagaction = "/pages/channel/channel?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "dej":
                                                            gp_xcll_tagaction = "/pages/column/column?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "dsj":
                                                            gp_xcll_tagaction = "/pages/list/list?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "did":
                                                            gp_xcll_tagaction = "/pages/content/content?id=" + gp_xcll_tagnum;
                                                            break;
                                                        default:
                                                            gp_xcll_tagaction = "/pages/index/index";
                                                            break;
                                                    }
                                                    break;
                                            }

                                            mystrnr.Append(",\"aboutlink\":\"" + gp_xcll_tagaction + "\"");
                                            // aboutcontent is Donforgywm, the CallalorSyjs text
                                            // with its line breaks already stripped.
                                            mystrnr.Append(",\"aboutcontent\":\"" + Donforgywm + "\"");
                                            // About pictures use the banner scheme: part 2 of
                                            // Donforjybb is the count, part 1 is the group code,
                                            // and the rows are listed with the same link rules.
                                            mystrnr.Append(",\"aboutpicnum\":\"" + Donforjybb.Split('|')[2] + "\"");
                                            sqlzfc = "select CallalorMc,CallalorWz,CallalorWj,CallalorSm from " + AllVar.SjkQz() + "CallalorGgLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorGgLb where CallalorDh='" + SqlText(Donforjybb.Split('|')[1]) + "')";
                                            using (DataTable tableabout = AldaRaData.GetDataTable(sqlzfc))
                                            {
                                                if (tableabout.Rows.Count > 0)
                                                {
                                                    mystrnr.Append(",\"aboutimages\":[");
                                                    gp_xcll_tagname = "";
                                                    foreach (DataRow rowdata in tableabout.Rows)
                                                    {
                                                        gp_xcll_tagname += ",{";
                                                        gp_xcll_tagname += "\"name\": \"" + rowdata["CallalorMc"].ToString().Trim() + "\",";
                                                        gp_xcll_tagname += "\"image\": \"" + rowdata["CallalorWj"].ToString().Trim() + "\",";
                                                        gp_xcll_tagname += "\"describe\": \"" + rowdata["CallalorSm"].ToString().Trim() + "\",";
                                                        // Each picture's own CallalorWz overrides the tag
                                                        // type and number left by the about link above.
                                                        gp_xcll_sluganame = rowdata["CallalorWz"].ToString();
                                                        if (gp_xcll_sluganame.IndexOf("|") > -1)
                                                        {
                                                            gp_xcll_tagtype = gp_xcll_sluganame.Split('|')[0];
                                                            gp_xcll_tagnum = gp_xcll_sluganame.Split('|')[1];
                                                        }
                                                        else
                                                        {
                                                            gp_xcll_tagtype = "";
                                                            gp_xcll_tagnum = "";
                                                        }
                                                        if (gp_xcll_sluganame.IndexOf('|') > -1)
                                                        {
                                                            switch (gp_xcll_style)
                                                            {
                                                                case "wxxcx":
                                                                    switch (gp_xcll_tagtype)
                                                                    {
                                                                        case "dyj":
                                                                            gp_xcll_tagaction = "/pages/channel/channel?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "dej":
                                                                            gp_xcll_tagaction = "/pages/column/column?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "dsj":
                                                                            gp_xcll_tagaction = "/pages/list/list?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "did":
                                                                            gp_xcll_tagaction = "/pages/content/content?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        default:
                                                                            gp_xcll_tagaction = "/pages/index/index";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            gp_xcll_tagaction = "/pages/index/index";
                                                        }
                                                        gp_xcll_tagname = gp_xcll_tagname + "\"link\":\"" + gp_xcll_tagaction + "\"";
                                                        gp_xcll_tagname += "}";
                                                    }
                                                    // Leading-comma removal for the about pictures; the
                                                    // array exists only when the group returned rows.
                                                    gp_xcll_tagname = gp_xcll_tagname.Remove(0, 1);
                                                    mystrnr.Append(gp_xcll_tagname + "]");
                                                }
                                            }
                                            // The contact block repeats the about pattern on
                                            // Donforfwbz: parts 0 to 2 are title, attr and id, and
                                            // the link is built from parts 0 and 1.
                                            mystrnr.Append(",\"contacttitle\":\"" + Donforfwbz.Split('|')[0] + "\"");
                                            mystrnr.Append(",\"contactattr\":\"" + Donforfwbz.Split('|')[1] + "\"");
                                            mystrnr.Append(",\"contactid\":\"" + Donforfwbz.Split('|')[2] + "\"");
                                            gp_xcll_sluganame = Donforfwbz;
                                            if (gp_xcll_sluganame.IndexOf("|") > -1)
                                            {
                                                gp_xcll_tagtype = gp_xcll_sluganame.Split('|')[0];
                                                gp_xcll_tagnum = gp_xcll_sluganame.Split('|')[1];
                                            }
                                            else
                                            {
                                                gp_xcll_tagtype = "";
                                                gp_xcll_tagnum = "";
                                            }
                                            // Contact link mapping; as with the about block,
                                            // non-wxxcx styles reuse the previous
                                            // gp_xcll_tagaction.
                                            switch (gp_xcll_style)
                                            {
                                                case "wxxcx":
                                                    switch (gp_xcll_tagtype)
                                                    {
                                                        case "dyj":
                                                            gp_xcll_tagaction = "/pages/channel/channel?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "dej":
                                                            gp_xcll_tagaction = "/pages/column/column?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "dsj":
                                                            gp_xcll_tagaction = "/pages/list/list?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "did":
                                                            gp_xcll_tagaction = "/pages/content/content?id=" + gp_xcll_tagnum;
                                                            break;
                                                        default:
                                                            gp_xcll_tagaction = "/pages/index/index";
                                                            break;
                                                    }
                                                    break;
                                            }

                                            mystrnr.Append(",\"contactlink\":\"" + gp_xcll_tagaction + "\"");
                                            // contactcontent is Donforaddwz, the CallalorSylx text
                                            // with line breaks stripped.
                                            mystrnr.Append(",\"contactcontent\":\"" + Donforaddwz + "\"");
                                            // The cert block applies the same pattern to
                                            // Donforlxwm, which holds CallalorZsbttz.
                                            mystrnr.Append(",\"certtitle\":\"" + Donforlxwm.Split('|')[0] + "\"");
                                            mystrnr.Append(",\"certattr\":\"" + Donforlxwm.Split('|')[1] + "\"");
                                            mystrnr.Append(",\"certid\":\"" + Donforlxwm.Split('|')[2] + "\"");
                                            gp_xcll_sluganame = Donforlxwm;
                                            if (gp_xcll_sluganame.IndexOf("|") > -1)
                                            {
                                                gp_xcll_tagtype = gp_xcll_sluganame.Split('|')[0];
                                                gp_xcll_tagnum = gp_xcll_sluganame.Split('|')[1];
                                            }
                                            else
                                            {
                                                gp_xcll_tagtype = "";
                                                gp_xcll_tagnum = "";
                                            }
                                            switch (gp_xcll_style)
                                            {
                                                case "wxxcx":
                                                    switch (gp_xcll_tagtype)
                                                    {
                                                        case "dyj":
                                                            gp_xcll_tagaction = "/pages/channel/channel?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "dej":
                                                            gp_xcll_tagaction = "/pages/column/column?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "dsj":
                                                            gp_xcll_tagaction = "/pages/list/list?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "did":
                                                            gp_xcll_tagaction = "/pages/content/content?id=" + gp_xcll_tagnum;
                                                            break;
                                                        default:
                                                            gp_xcll_tagaction = "/pages/index/index";
                                                            break;
                                                    }
                                                    break;
                                            }

                                            // certlink is the value produced by the switch just
                                            // above, or the earlier value for styles other than
                                            // wxxcx.
                                            mystrnr.Append(",\"certlink\":\"" + gp_xcll_tagaction + "\"");

                                            // Cert pictures come from Donfortjcp, the
                                            // CallalorZzzst value: count from part 2, group code
                                            // from part 1.
                                            mystrnr.Append(",\"certpicnum\":\"" + Donfortjcp.Split('|')[2] + "\"");
                                            sqlzfc = "select CallalorMc,CallalorWz,CallalorWj,CallalorSm from " + AllVar.SjkQz() + "CallalorGgLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorGgLb where CallalorDh='" + SqlText(Donfortjcp.Split('|')[1]) + "')";
                                            using (DataTable tablecert = AldaRaData.GetDataTable(sqlzfc))
                                            {
                                                if (tablecert.Rows.Count > 0)
                                                {
                                                    // gp_xcll_tagname is reset before the cert items are
                                                    // built, as for every image group.
                                                    mystrnr.Append(",\"certimages\":[");
                                                    gp_xcll_tagname = "";
                                                    foreach (DataRow rowdata in tablecert.Rows)
                                                    {
                                                        gp_xcll_tagname += ",{";
                                                        gp_xcll_tagname += "\"name\": \"" + rowdata["CallalorMc"].ToString().Trim() + "\",";
                                                        gp_xcll_tagname += "\"image\": \"" + rowdata["CallalorWj"].ToString().Trim() + "\",";
                                                        gp_xcll_tagname += "\"describe\": \"" + rowdata["CallalorSm"].ToString().Trim() + "\",";
                                                        // Per-picture targets are parsed the same way as in
                                                        // the other image loops.
                                                        gp_xcll_sluganame = rowdata["CallalorWz"].ToString();
                                                        if (gp_xcll_sluganame.IndexOf("|") > -1)
                                                        {
                                                            gp_xcll_tagtype = gp_xcll_sluganame.Split('|')[0];
                                                            gp_xcll_tagnum = gp_xcll_sluganame.Split('|')[1];
                                                        }
                                                        else
                                                        {
                                                            gp_xcll_tagtype = "";
                                                            gp_xcll_tagnum = "";
                                                        }
                                                        if (gp_xcll_sluganame.IndexOf('|') > -1)
                                                        {
                                                            switch (gp_xcll_style)
                                                            {
                                                                case "wxxcx":
                                                                    switch (gp_xcll_tagtype)
                                                                    {
                                                                        case "dyj":
                                                                            gp_xcll_tagaction = "/pages/channel/channel?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "dej":
                                                                            gp_xcll_tagaction = "/pages/column/column?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "dsj":
                                                                            gp_xcll_tagaction = "/pages/list/list?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "did":
                                                                            gp_xcll_tagaction = "/pages/content/content?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        default:
                                                                            gp_xcll_tagaction = "/pages/index/index";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            gp_xcll_tagaction = "/pages/index/index";
                                                        }
                                                        gp_xcll_tagname = gp_xcll_tagname + "\"link\":\"" + gp_xcll_tagaction + "\"";
                                                        gp_xcll_tagname += "}";
                                                    }
                                                    // Removes the first cert item's leading comma before
                                                    // the array is closed.
                                                    gp_xcll_tagname = gp_xcll_tagname.Remove(0, 1);
                                                    mystrnr.Append(gp_xcll_tagname + "]");
                                                }
                                            }
                                            // The recommend block uses sybuttons, which holds
                                            // CallalorTjbttz, in the same title, attr, id and link
                                            // pattern.
                                            mystrnr.Append(",\"recommendtitle\":\"" + sybuttons.Split('|')[0] + "\"");
                                            mystrnr.Append(",\"recommendattr\":\"" + sybuttons.Split('|')[1] + "\"");
                                            mystrnr.Append(",\"recommendid\":\"" + sybuttons.Split('|')[2] + "\"");
                                            gp_xcll_sluganame = sybuttons;
                                            if (gp_xcll_sluganame.IndexOf("|") > -1)
                                            {
                                                gp_xcll_tagtype = gp_xcll_sluganame.Split('|')[0];
                                                gp_xcll_tagnum = gp_xcll_sluganame.Split('|')[1];
                                            }
                                            else
                                            {
                                                gp_xcll_tagtype = "";
                                                gp_xcll_tagnum = "";
                                            }
                                            // Recommend link mapping, with the same wxxcx-only
                                            // rule.
                                            switch (gp_xcll_style)
                                            {
                                                case "wxxcx":
                                                    switch (gp_xcll_tagtype)
                                                    {
                                                        case "dyj":
                                                            gp_xcll_tagaction = "/pages/channel/channel?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "dej":
                                                            gp_xcll_tagaction = "/pages/column/column?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "dsj":
                                                            gp_xcll_tagaction = "/pages/list/list?id=" + gp_xcll_tagnum;
                                                            break;
                                                        case "did":
                                                            gp_xcll_tagaction = "/pages/content/content?id=" + gp_xcll_tagnum;
                                                            break;
                                                        default:
                                                            gp_xcll_tagaction = "/pages/index/index";
                                                            break;
                                                    }
                                                    break;
                                            }

                                            // The link is sent under the key recommenlink.
                                            mystrnr.Append(",\"recommenlink\":\"" + gp_xcll_tagaction + "\"");

                                            // Recommend pictures: Donfortjcpt, from CallalorTjcpt,
                                            // supplies the count in part 2 and the group code in
                                            // part 1.
                                            mystrnr.Append(",\"recommendpicnum\":\"" + Donfortjcpt.Split('|')[2] + "\"");
                                            sqlzfc = "select CallalorMc,CallalorWz,CallalorWj,CallalorSm from " + AllVar.SjkQz() + "CallalorGgLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorGgLb where CallalorDh='" + SqlText(Donfortjcpt.Split('|')[1]) + "')";
                                            using (DataTable tablerecommend = AldaRaData.GetDataTable(sqlzfc))
                                            {
                                                if (tablerecommend.Rows.Count > 0)
                                                {
                                                    mystrnr.Append(",\"recommendimages\":[");
                                                    gp_xcll_tagname = "";
                                                    foreach (DataRow rowdata in tablerecommend.Rows)
                                                    {
                                                        gp_xcll_tagname += ",{";
                                                        gp_xcll_tagname += "\"name\": \"" + rowdata["CallalorMc"].ToString().Trim() + "\",";
                                                        gp_xcll_tagname += "\"image\": \"" + rowdata["CallalorWj"].ToString().Trim() + "\",";
                                                        gp_xcll_tagname += "\"describe\": \"" + rowdata["CallalorSm"].ToString().Trim() + "\",";
                                                        // Same type|number parsing for the recommend
                                                        // pictures' link targets.
                                                        gp_xcll_sluganame = rowdata["CallalorWz"].ToString();
                                                        if (gp_xcll_sluganame.IndexOf("|") > -1)
                                                        {
                                                            gp_xcll_tagtype = gp_xcll_sluganame.Split('|')[0];
                                                            gp_xcll_tagnum = gp_xcll_sluganame.Split('|')[1];
                                                        }
                                                        else
                                                        {
                                                            gp_xcll_tagtype = "";
                                                            gp_xcll_tagnum = "";
                                                        }
                                                        if (gp_xcll_sluganame.IndexOf('|') > -1)
                                                        {
                                                            switch (gp_xcll_style)
                                                            {
                                                                case "wxxcx":
                                                                    switch (gp_xcll_tagtype)
                                                                    {
                                                                        case "dyj":
                                                                            gp_xcll_tagaction = "/pages/channel/channel?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "dej":
                                                                            gp_xcll_tagaction = "/pages/column/column?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "dsj":
                                                                            gp_xcll_tagaction = "/pages/list/list?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        case "did":
                                                                            gp_xcll_tagaction = "/pages/content/content?id=" + gp_xcll_tagnum;
                                                                            break;
                                                                        default:
                                                                            gp_xcll_tagaction = "/pages/index/index";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            gp_xcll_tagaction = "/pages/index/index";
                                                        }
                                                        gp_xcll_tagname = gp_xcll_tagname + "\"link\":\"" + gp_xcll_tagaction + "\"";
                                                        gp_xcll_tagname += "}";
                                                    }
                                                    // Last image group: its leading comma is removed,
                                                    // and the bracket closes the array.
                                                    gp_xcll_tagname = gp_xcll_tagname.Remove(0, 1);
                                                    mystrnr.Append(gp_xcll_tagname + "]");
                                                }
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    // On a token mismatch, success and errormsg are written in one
                                    // fragment and no content is read.
                                    mystrnr.Append(",\"success\":\"false\",\"errormsg\":\"错误：10002，传入JSON值的token名称非法。\"");
                                }
                            }
                            catch
                            {
                                // Catches every exception raised in the JSON branch. Members
                                // appended before the failure stay in the builder, so the object
                                // can hold partial content, and sometimes a second success member,
                                // ahead of this error.
                                mystrnr.Append(",\"success\":\"false\",\"errormsg\":\"错误：10001，JSON值错误。\"");
                            }
                            #endregion
                            break;
                    }
                }
                else
                {
                    // Empty argument with the switch on; no mode runs.
                    mystrnr.Append(",\"success\":\"false\",\"errormsg\":\"错误：10000，传入的值为空。\"");
                }
            }
            else
            {
                // With the switch off, no mode runs, but token, xcxlogo and xcxname are still
                // returned. The code 10001 is the same one the JSON branch uses for its errors.
                mystrnr.Append(",\"success\":\"false\",\"errormsg\":\"错误：10001，小程序功能未开启。\"");
            }
            // The object always opens with the configured CallalorJhlp under token, whatever
            // branch ran. The builder text follows it directly, each of its fragments starting
            // with a comma.
            jsonhuishou = "{\"token\":\"" + hdhxcxset.CallalorJhlp + "\"";
            jsonhuishou = jsonhuishou + mystrnr.ToString();
            // The single closing brace matches the opening one written with the token member.
            jsonhuishou += "}";
            // index is void, so this call is the only way the JSON leaves the method.
            AldaRaFun.AldaRaOver(jsonhuishou);
        }

        /// <summary>
        /// Doubles each single quote so text can sit inside a quoted SQL literal; for example, it's
        /// becomes it''s. A null becomes an empty string. It changes nothing else, and the callers
        /// here use it only for values placed between single quotes.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
    }
}
