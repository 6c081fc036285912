/*
 * Every export resolves its columns with Columns, then renders either an NPOI workbook (SendXls)
 * or an HTML string. It hands the bytes to Send, which replaces the response with an attachment
 * named *.xls. With no current HttpContext, Send writes nothing and returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace AldaRaSub
{
    /// <summary>
    /// 数据导出: a DataTable sent to the browser as an Excel download, either a real .xls
    /// workbook (NPOI) or an HTML table that Excel opens. Each method ends the response.
    /// </summary>
    public static class AldaRaDataOut
    {
        /// <summary>
        /// All columns of the table as an .xls workbook named fileName.
        /// </summary>
        public static void HdhOutDataTableNpoiToExcel(DataTable dt, string fileName)
        {
            // An empty fields string makes Columns take every column in table order.
            SendXls(dt, Columns(dt, ""), fileName);
        }

        /// <summary>
        /// The columns named in fields ("a,b,c", in that order) as an HTML table; captions, when
        /// given, are the header texts in the same order (else the column names).
        /// </summary>
        public static void HdhOutDataTableHtmlToExcel(DataTable dt, string fields, string captions, string fileName)
        {
            List<DataColumn> columns = Columns(dt, fields);
            // Captions map to columns by position: with fields "a,b,c" and captions "A,B" the
            // headers are A, B, c. Extra captions are ignored.
            string[] heads = string.IsNullOrEmpty(captions) ? new string[0] : captions.Split(',');
            StringBuilder sb = new StringBuilder();
            sb.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /></head><body><table border=\"1\"><tr>");
            for (int i = 0; i < columns.Count; i++)
            {
                sb.Append("<th>" + HttpUtility.HtmlEncode(i < heads.Length ? heads[i] : columns[i].ColumnName) + "</th>");
            }
            sb.Append("</tr>");
            // A null table gets no columns from Columns, so the output is an empty table.
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    sb.Append("<tr>");
                    foreach (DataColumn column in columns)
                    {
                        // The mso-number-format '\@' style tells Excel to keep the cell as text,
                        // so values such as codes with leading zeros are not turned into numbers.
                        sb.Append("<td style=\"mso-number-format:'\\@';\">" + HttpUtility.HtmlEncode(AldaRaFun.AldaRaObjectToString(row[column])) + "</td>");
                    }
                    sb.Append("</tr>");
                }
            }
            sb.Append("</table></body></html>");
            Send(Encoding.UTF8.GetBytes(sb.ToString()), "application/vnd.ms-excel", fileName);
        }

        /// <summary>
        /// The columns named in fields ("a,b,c", in that order) as an .xls workbook.
        /// </summary>
        public static void ToOutExcelFile(DataTable dt, string fields)
        {
            // The file name is the current time as yyyyMMddHHmmss; Send adds ".xls".
            SendXls(dt, Columns(dt, fields), DateTime.Now.ToString("yyyyMMddHHmmss"));
        }

        private static List<DataColumn> Columns(DataTable dt, string fields)
        {
            List<DataColumn> columns = new List<DataColumn>();
            if (dt == null)
            {
                return columns;
            }
            if (string.IsNullOrEmpty(fields))
            {
                foreach (DataColumn column in dt.Columns)
                {
                    columns.Add(column);
                }
                return columns;
            }
            // Names are trimmed and matched against the table. Unknown names are skipped silently,
            // and a repeated name adds the same column again, in the order listed.
            foreach (string field in fields.Split(','))
            {
                if (dt.Columns.Contains(field.Trim()))
                {
                    columns.Add(dt.Columns[field.Trim()]);
                }
            }
            return columns;
        }

        private static void SendXls(DataTable dt, List<DataColumn> columns, string fileName)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            // Row 0 holds the column names, since this path takes no captions. Data starts at row
            // 1, and every value is written as a string.
            IRow head = sheet.CreateRow(0);
            for (int i = 0; i < columns.Count; i++)
            {
                head.CreateCell(i).SetCellValue(columns[i].ColumnName);
            }
            if (dt != null)
            {
                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    IRow row = sheet.CreateRow(r + 1);
                    for (int i = 0; i < columns.Count; i++)
                    {
                        row.CreateCell(i).SetCellValue(AldaRaFun.AldaRaObjectToString(dt.Rows[r][columns[i]]));
                    }
                }
            }
            using (MemoryStream ms = new MemoryStream())
            {
                book.Write(ms);
                // ToArray copies the bytes out before the stream is disposed.
                Send(ms.ToArray(), "application/vnd.ms-excel", fileName);
            }
        }

        private static void Send(byte[] bytes, string contentType, string fileName)
        {
            HttpContext ctx = HttpContext.Current;
            if (ctx == null)
            {
                return;
            }
            // A null or empty name becomes the timestamp. ".xls" is added unless the name already
            // ends with it in any case, so "report" becomes "report.xls" and "A.XLS" stays as it
            // is.
            string name = string.IsNullOrEmpty(fileName) ? DateTime.Now.ToString("yyyyMMddHHmmss") : fileName;
            if (!name.EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
            {
                name += ".xls";
            }
            // Clear discards any page output already buffered, so it is not mixed into the file.
            ctx.Response.Clear();
            ctx.Response.ContentType = contentType;
            // The name is URL-encoded as UTF-8 so non-ASCII characters survive in the header.
            ctx.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(name, Encoding.UTF8));
            ctx.Response.BinaryWrite(bytes);
            // End stops the page here, so code after an export call does not run.
            ctx.Response.End();
        }
    }
}
