/*
 * Renders an admin page for importing member records from an Excel sheet, choosing the step from
 * the "CallalorType" and "CallalorThr" request values. BeltedorImportMem builds the upload form
 * HTML. Its "outmemexcel" step streams a generated template workbook straight to the response. Its
 * "outmeming" step re-renders the form and runs MemExcelImport on the posted file. MemExcelImport
 * saves the upload to a temp folder, reads the first sheet by header text through Aspose.Cells,
 * builds one insert statement per new user name, executes them as one batch and then deletes the
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Web;
using FennoNor;
using TalraRa;
using AldaRaSub;

namespace AldaRa.AppCode.BeltedorAdmin
{
    /// <summary>
    /// 组件功能处理类
    /// </summary>
    public class BeltedorImport
    {
        #region 会员
        /// <summary>
        /// Only the type "mem" produces output; any other CallalorType value returns an empty
        /// string. Within it, an unknown or absent CallalorThr falls to the default branch, which
        /// shows the plain upload form.
        /// </summary>
        public static string BeltedorImportMem(string CallalorDalvobex)
        {
            string returnstr = "";
            string mgType = AldaRaFun.AldaRaRequest("CallalorType");
            String Mdondfr = AldaRaFun.AldaRaRequest("CallalorThr");
            string CallalorUrl = "";
            switch (mgType)
            {
                //会员模板导入
                case "mem":
                    // The URL carries CallalorDalvobex and the type, so the form post and the
                    // template link come back to this same handler; the step itself travels as a
                    // hidden field or a query parameter.
                    CallalorUrl = "Hdhadmin.aspx?CallalorDalvobex=" + CallalorDalvobex + "&CallalorType=" + mgType;
                    returnstr = HdhStruct.AdminRightTop("");
                    switch (Mdondfr)
                    {
                        default:
                            returnstr += HdhStruct.AdminRightL();
                            returnstr += "<form action='" + CallalorUrl + "' method='post' enctype='multipart/form-data'>";
                            returnstr += "<input type='file' name='ExcelFile' id='UpFile'>";
                            // The browser only checks that some path of at least 5 characters was
                            // chosen; the extension is checked on the server in MemExcelImport.
                            returnstr += "<input type='submit' value='导入文件' onclick=\"if(document.getElementById('UpFile').value.length<5){alert('请选择EXCEL文件');return false;}else{return true;}\">";
                            returnstr += "【仅限.XSL与XSLX格式】";                           
                            // Adding CallalorThr=outmemexcel routes the link to MemExecelDwomMode,
                            // which returns a file instead of a page.
                            returnstr += "<a href='" + CallalorUrl + "&CallalorThr=outmemexcel' >下载导出模板</a>";
                            returnstr += HdhStruct.BtnSubHide("CallalorDalvobex", CallalorDalvobex);
                            returnstr += HdhStruct.BtnSubHide("CallalorType", mgType);
                            // This hidden value sends every submit to the "outmeming" branch, so
                            // each post of the form triggers an import.
                            returnstr += HdhStruct.BtnSubHide("CallalorThr", "outmeming");
                            returnstr += "</form>";
                            returnstr += HdhStruct.AdminRightR();
                            break;
                        case "outmemexcel":
                            // MemExecelDwomMode ends the response after writing the workbook, so
                            // the HTML built so far in returnstr is never sent.
                            MemExecelDwomMode();
                            break;
                        case "outmeming":
                            returnstr += HdhStruct.AdminRightL();
                            returnstr += "<form action='" + CallalorUrl + "' method='post' enctype='multipart/form-data'>";
                            returnstr += "<input type='file' name='ExcelFile' id='UpFile'>";
                            returnstr += "<input type='submit' value='重新导入EXCEL' onclick=\"if(document.getElementById('UpFile').value.length<5){alert('请选择EXCEL文件');return false;}else{return true;}\">";
                            returnstr += "【仅限.XSL与XSLX格式】";
                            returnstr += "<a href='" + CallalorUrl + "&CallalorThr=outmemexcel' >下载导出模板</a>";
                            returnstr += HdhStruct.BtnSubHide("CallalorDalvobex", CallalorDalvobex);
                            returnstr += HdhStruct.BtnSubHide("CallalorType", mgType);
                            returnstr += HdhStruct.BtnSubHide("CallalorThr", "outmeming");
                            returnstr += "</form>";
                            // Runs the import for the file posted in field "ExcelFile" and appends
                            // its returned string after the re-rendered form.
                            returnstr += MemExcelImport();
                            returnstr += HdhStruct.AdminRightR();
                            returnstr += HdhStruct.AdminRightR();
                            break;
                    }
                    returnstr += HdhStruct.AdminRightFot();
                    break;
            }
            return returnstr;
        }

        /// <summary>
        /// 导出会员模板
        /// </summary>
        public static void MemExecelDwomMode()
        {
            // Builds the template entirely in memory; nothing is written to disk.
            var workbook = new Aspose.Cells.Workbook();
            // Clearing the default sheets makes the sheet added below the only one, so index 0
            // refers to it.
            workbook.Worksheets.Clear();
            Aspose.Cells.Style boldStyle = workbook.Styles[workbook.Styles.Add()];
            boldStyle.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
            boldStyle.Font.Name = "微软雅黑";
            boldStyle.Font.Size = 10;
            boldStyle.Font.IsBold = true;
            Aspose.Cells.Style normalStyle = workbook.Styles[workbook.Styles.Add()];
            normalStyle.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
            normalStyle.Font.Name = "微软雅黑";
            normalStyle.Font.Size = 10;
            normalStyle.Font.IsBold = false;
            workbook.Worksheets.Add("会员数据导入模板");
            Aspose.Cells.Worksheet worksheet = workbook.Worksheets[0];
            Aspose.Cells.Cells cells = worksheet.Cells;
            // rsgint counts rows written, starting at 1: after the two rows it is 3, so the note
            // is placed at zero-based row 5, leaving blank rows under the sample.
            int rsgint = 1;
            // Row 0 holds the header texts that MemExcelImport looks up by exact name, and row 1 a
            // sample record; the headers must stay identical to wangcontent row 0 there.
            string[,] returnrt = new string[2,8];
            returnrt[0, 0] = "用户名";
             returnrt[0, 1] = "密码";
                returnrt[0, 2] = "姓名";
                 returnrt[0, 3] = "性别";
                  returnrt[0, 4] = "身份证号码";
                   returnrt[0, 5] = "手机号码";
                    returnrt[0, 6] = "联系地址";
                     returnrt[0, 7] = "电子邮件"; 

                     returnrt[1, 0] = "zhangsan";
             returnrt[1, 1] = "123456";
                returnrt[1, 2] = "张三";
                 returnrt[1, 3] = "男";
                  returnrt[1, 4] = "110101199001011234";
                   returnrt[1, 5] = "13800000000";
                    returnrt[1, 6] = "某省某市";
                     returnrt[1, 7] = "user@mail.example";  
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    cells[i,j].PutValue(returnrt[i,j]);
                    // Both the header row and the sample row get the bold style; only the note
                    // uses normalStyle.
                    cells[i, j].SetStyle(boldStyle);
                }
                rsgint++;
            }
            cells[rsgint + 2, 0].PutValue("注意：");
            cells[rsgint + 2, 0].SetStyle(normalStyle);
            cells[rsgint + 2, 1].PutValue("填写完整的数据方可导入");
            cells[rsgint + 2, 1].SetStyle(normalStyle);
            worksheet.AutoFitColumns();
            MemoryStream ms = workbook.SaveToStream();
            // The position is reset before ToArray, although ToArray copies the whole buffer
            // regardless of position.
            ms.Position = 0;
            byte[] bytes = ms.ToArray();
            string filenameStr = "会员数据导入模板" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
            HttpContext.Current.Response.ContentType = "application/vnd.ms-excel";
            // The file name is URL-encoded as UTF-8 so the non-ASCII name survives in the header.
            HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(filenameStr, System.Text.Encoding.UTF8));
            HttpContext.Current.Response.BinaryWrite(bytes);
            HttpContext.Current.Response.Flush();
            // Ends the request here; the caller's remaining page-building code does not run.
            HttpContext.Current.Response.End();
        }
        
            /// <summary>
        /// Excel导入会员
        /// </summary>
        public static string MemExcelImport()
        {
            // Returns the saved temp file path, an empty string when no file was posted, or null
            // when the extension is rejected.
            string filenameStr = string.Empty;
            string oldfilenameStr = string.Empty;
            string errmemeStr = "<b>导入错误：</b><br>";
            string CallalorYh = "";        
            string tableRow = "";
            string tableEow = "";
            string tableRow1 = "";
            List<string> sqlStrList = new List<string>();
            var getinh = new GetBeltedor();
            getinh.SetValue("y");
            // The temp folder is resolved under CallalorSsMl, read after SetValue("y") has been
            // called on the GetBeltedor instance.
            string pathStr = HttpContext.Current.Server.MapPath(getinh.CallalorSsMl + "upfiles/TempFile/");
            string extStr = ".xls|.xlsx";
            string connectionString = string.Empty;
            string strExtName = string.Empty;
            string fileviewStr = string.Empty;
            DataTable dt = null;
            HttpPostedFile file = HttpContext.Current.Request.Files["ExcelFile"];
            // An empty upload skips all processing but still falls through to the summary,
            // reporting zero imported rows.
            if (file.ContentLength > 0)
            {
                //取得文件文件名
                oldfilenameStr = Path.GetFileName(file.FileName);
                //取得扩展名字
                string[] nameParts = oldfilenameStr.Split('.');
                // The extension is whatever follows the last dot; a name without a dot yields "."
                // plus the whole name.
                strExtName = "." + nameParts[nameParts.Length - 1];
                // This is a case-sensitive substring test on ".xls|.xlsx", so for example ".XLS"
                // is rejected and nothing is saved.
                if (extStr.IndexOf(strExtName) < 0)
                {
                    AldaRaFun.FunHistoryBack("文件类型不对！");

                    return null;
                }
                // The saved name is the current time to the second plus the original extension.
                filenameStr = System.DateTime.Now.ToString("yyyyMMddHHmmss") + strExtName;
                
                int ContentLength = file.ContentLength;
                fileviewStr = pathStr + filenameStr;
                file.SaveAs(fileviewStr);
                // Row 0 maps each sheet header to the database column in row 1 at the same index;
                // the insert relies on this pairing and on the fixed count of 8.
                string[,] wangcontent = new string[2, 8];
                wangcontent[0, 0] = "用户名";
                wangcontent[0, 1] = "密码";
                wangcontent[0, 2] = "姓名";
                wangcontent[0, 3] = "性别";
                wangcontent[0, 4] = "身份证号码";
                wangcontent[0, 5] = "手机号码";
                wangcontent[0, 6] = "联系地址";
                wangcontent[0, 7] = "电子邮件";

                wangcontent[1, 0] = "CallalorYh";
                wangcontent[1, 1] = "CallalorMm";
                wangcontent[1, 2] = "CallalorXm";
                wangcontent[1, 3] = "CallalorXb";
                wangcontent[1, 4] = "CallalorSfz";
                wangcontent[1, 5] = "CallalorSj";
                wangcontent[1, 6] = "CallalorLxdz";
                wangcontent[1, 7] = "CallalorDzyj";

                connectionString = "Provider=Microsoft.Ace.OleDb.12.0;Data Source=" + fileviewStr + ";Extended Properties='Excel 12.0; HDR=Yes; IMEX=1'";              
                // The sheet is read through Aspose.Cells (the Windows OLE DB Excel driver is not available here).
                {
                    try
                    {
                        var wb = new Aspose.Cells.Workbook(fileviewStr); var c = wb.Worksheets[0].Cells;
                       // The final true makes the first sheet row the DataTable column names,
                       // which is what lets dr["用户名"] and the other header lookups work; a missing
                       // header throws and lands in the outer catch.
                       dt = c.ExportDataTableAsString(0, 0, c.MaxDataRow + 1, c.MaxDataColumn + 1, true);
                       int jw = dt.Columns.Count;                       
                        foreach (DataRow dr in dt.Rows)
                        {
                            CallalorYh = dr[wangcontent[0,0]].ToString();
                            //判断用户名是否存在
                            string ichksql = "select count(*) from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + CallalorYh.Replace("'", "''") + "'";
                            // A row is inserted only if its user name is not already in
                            // CallalorHysj and is longer than one character after trimming; for
                            // example "a" or a name already stored goes to the error list instead.
                            if (AldaRaData.CountCmd(ichksql)==0 && CallalorYh.Trim().Length>1 )
                            {
                                //拼接SQL语句
                                //生成语句
                                 
                                    for (int i = 0; i < 8; i++)
                                    {
                                        // The first column starts both lists and prepends the
                                        // fixed column CallalorYn with the value 'y'; this relies
                                        // on tableRow being reset after each row.
                                        if (tableRow.Trim().Length == 0)
                                        {
                                            tableRow1 = wangcontent[1, i];
                                            tableRow = "(CallalorYn," + tableRow1;

                                            tableRow1 = dr[wangcontent[0, i]].ToString();
                                            tableEow = "('y','" + tableRow1.Replace("'", "''") + "'";

                                        }
                                        else
                                        {
                                            try
                                            {
                                                tableRow1 = wangcontent[1, i];
                                                tableRow = tableRow + "," + tableRow1;


                                                tableRow1 = wangcontent[0, i];
                                                // The password column is stored as the AldaRaGetMd5
                                                // result of the cell text, not the text itself;
                                                // every other value has single quotes doubled.
                                                if (tableRow1 == "密码")
                                                {
                                                    tableEow = tableEow + ",'" + AldaRaFun.AldaRaGetMd5(dr[tableRow1].ToString()) + "'";
                                                }
                                                else
                                                {
                                                    tableEow = tableEow + ",'" + dr[tableRow1].ToString().Replace("'", "''") + "'";
                                                }
                                               
                                               
                                            }
                                            catch (Exception EMaxPlu)
                                            {
                                               // A failure on one column is reported together with
                                               // its index i, and the loop then carries on with the
                                               // next column.
                                               AldaRaFun.AldaRaOver(EMaxPlu.ToString()+"<br><br>"+i.ToString());
                                            }
                                            
                                        }
                                    }
                                    // After the loop the column list reads
                                    // "(CallalorYn,CallalorYh,CallalorMm,…,CallalorDzyj)" and the
                                    // value list reads "('y','name','hash',…)", each with 9
                                    // entries.
                                    if (tableRow.Trim().Length > 1)
                                    {
                                        tableRow = tableRow + ")";
                                        tableEow = tableEow + ")";
                                    }
                                    
                                    ichksql = "insert into " + AllVar.SjkQz() + "CallalorHysj" + tableRow + "values" + tableEow;
                                    
                                  
                                sqlStrList.Add(ichksql);
                                // Clearing both lists here is what makes the next row take the
                                // "first column" branch again.
                                tableRow = "";
                                tableEow = "";
                               
                            }
                            else
                            {
                                // For a rejected row, its non-empty cells are joined with "-", and
                                // a line break is added after the eighth column.
                                for (int i = 0; i < 8; i++)
                                {
                                    if (dr[wangcontent[0, i]].ToString().Trim().Length > 0)
                                    {
                                        errmemeStr += dr[wangcontent[0, i]].ToString() + "-";
                                    }
                                    if (i == 7)
                                    {
                                        errmemeStr += "<br>";
                                    }
                                }
                            }
                            
                        }
                         
                    }
                    catch (Exception ErrEor)
                    {
                       // Any failure while reading rows stops reading, and reports how many
                       // statements were queued so far; those queued statements are still executed
                       // below.
                       AldaRaFun.AldaRaOver("<br>" + sqlStrList.Count.ToString() + "<br>" + ErrEor.ToString()); 
                    }
                    finally
                    {
                    }
                }
                // All inserts run together only after every row has been read, so nothing is
                // written while the sheet is being scanned.
                if(sqlStrList.Count>0)
                {
                    AldaRaData.ExecuteMoreCmd(sqlStrList);
                }                
                // The uploaded file is deleted once the import step ends, whether any rows were
                // inserted or not.
                HdhGetSub.DoDeleteFile(fileviewStr);
            }
            
             
            // The reported count is the number of insert statements built, followed by the list of
            // rejected rows.
            AldaRaFun.AldaRaOver("<br><br><b>成功导入【" + sqlStrList.Count.ToString() + "】条会员数据</b><br><br>" + errmemeStr);
            return fileviewStr;
        }
        #endregion
    }
}
