using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Xml;

namespace AldaRaSub
{
    /// <summary>
    /// 文件操作：读写、目录、删除、上传、Base64 图片。
    /// Paths are site paths ("~/x", "/x", "../x", "x") mapped through the request, or physical
    /// paths under the site's folder, which are used as they are.
    /// </summary>
    public static class AldaRaFile
    {
        /// <summary>
        /// The physical path of a site path; a physical path (drive letter, or under the
        /// application folder) is returned unchanged.
        /// </summary>
        internal static string AldaRaMapPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            string appRoot = HostingEnvironment.ApplicationPhysicalPath;
            if (string.IsNullOrEmpty(appRoot))
            {
                appRoot = AppDomain.CurrentDomain.BaseDirectory;
            }
            if (path.IndexOf(':') > -1 || (Path.IsPathRooted(path) && path.StartsWith(appRoot.TrimEnd('/', '\\'), StringComparison.Ordinal)))
            {
                return path;
            }
            HttpContext ctx = HttpContext.Current;
            if (ctx != null)
            {
                return ctx.Server.MapPath(path);
            }
            if (path.StartsWith("~/") || path.StartsWith("/"))
            {
                return Path.Combine(appRoot, path.TrimStart('~', '/'));
            }
            return Path.GetFullPath(Path.Combine(appRoot, path));
        }

        public static bool AldaRaFileIsExists(string path)
        {
            return File.Exists(AldaRaMapPath(path));
        }

        /// <summary>
        /// The text of the file (UTF-8); "" when it does not exist.
        /// </summary>
        public static string AldaRaGetFileContent(string path)
        {
            string file = AldaRaMapPath(path);
            return File.Exists(file) ? File.ReadAllText(file, Encoding.UTF8) : "";
        }

        public static void AldaRaCreateDir(string path)
        {
            string dir = AldaRaMapPath(path);
            if (dir.Length > 0 && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Writes the text to the file in the named encoding (UTF-8 by default), creating its folder.
        /// </summary>
        public static void AldaRaCreateTxtFile(string path, string content, string encoding = "UTF-8")
        {
            string file = AldaRaMapPath(path);
            string dir = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllText(file, content ?? "", Encoding.GetEncoding(string.IsNullOrEmpty(encoding) ? "UTF-8" : encoding));
        }

        /// <summary>
        /// Deletes a stored file. A stored path is relative to the site root, so rootPrefix (the
        /// way from the calling page to the root, e.g. "../") is put in front of it; a physical
        /// path is deleted as it is. Nothing happens for an empty path, a URL or a missing file.
        /// </summary>
        public static void AldaRaDeleteFile(string path, string rootPrefix)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOf("://") > -1)
            {
                return;
            }
            string file = AldaRaMapPath(path);
            if (file != path && !path.StartsWith("/") && !path.StartsWith("~"))
            {
                file = AldaRaMapPath((rootPrefix ?? "") + path);
            }
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Saves the posted file of the form field into saveDir (e.g. "../upfiles/image/") under
        /// a new name and returns saveDir + name; "" when no file was sent. The extension must be
        /// one of exts ("jpg|png"), the size at most maxSize KB, otherwise the request ends with a
        /// message. saveDir is a folder under siteRoot, with or without rootPrefix in front
        /// ("../upfiles/image/" and "upfiles/image/" are both siteRoot + "upfiles/image/").
        /// required = 1 makes the file obligatory.
        /// </summary>
        public static string AldaRaUpNewFile(string field, string saveDir, string exts, float maxSize, string siteRoot, int required, string rootPrefix)
        {
            HttpContext ctx = HttpContext.Current;
            HttpPostedFile posted = ctx == null ? null : ctx.Request.Files[field];
            if (posted == null || posted.ContentLength == 0 || string.IsNullOrEmpty(posted.FileName))
            {
                if (required == 1)
                {
                    AldaRaFun.FunHistoryBack("请选择要上传的文件！");
                }
                return "";
            }
            string ext = Path.GetExtension(posted.FileName).TrimStart('.').ToLowerInvariant();
            if (ext.Length == 0 || Array.IndexOf(("|" + (exts ?? "").ToLowerInvariant() + "|").Split('|', ',', ';'), ext) < 1)
            {
                AldaRaFun.FunHistoryBack("上传文件的类型只能是：" + exts);
                return "";
            }
            if (maxSize > 0 && posted.ContentLength > maxSize * 1024)
            {
                AldaRaFun.FunHistoryBack("上传文件不能大于" + maxSize.ToString() + "KB！");
                return "";
            }
            string name = AldaRaFun.AldaRaGetDateToString(5, 3) + "." + ext;
            posted.SaveAs(Path.Combine(SaveFolder(saveDir, siteRoot, rootPrefix), name));
            return saveDir + name;
        }

        /// <summary>
        /// Saves base64 image data (optionally a "data:image/…;base64," URL) into saveDir as
        /// fileName.ext (a new name when fileName is empty) and returns saveDir + name. A value
        /// that is no base64 data (an already stored path) is returned unchanged.
        /// </summary>
        public static string AldaRaBase64ToImage(string data, string saveDir, string fileName, string ext, string rootPrefix)
        {
            if (string.IsNullOrEmpty(data))
            {
                return "";
            }
            Match m = Regex.Match(data, @"^data:[\w/+.-]+;base64,(.*)$", RegexOptions.Singleline);
            string body = m.Success ? m.Groups[1].Value : data;
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(body.Trim());
            }
            catch (FormatException)
            {
                return data;
            }
            string name = (string.IsNullOrEmpty(fileName) ? AldaRaFun.AldaRaGetDateToString(5, 3) : fileName) + "." + (string.IsNullOrEmpty(ext) ? "jpg" : ext.TrimStart('.'));
            File.WriteAllBytes(Path.Combine(SaveFolder(saveDir, "/", rootPrefix), name), bytes);
            return saveDir + name;
        }

        private static string SaveFolder(string saveDir, string siteRoot, string rootPrefix)
        {
            string dir = saveDir ?? "";
            if (!string.IsNullOrEmpty(rootPrefix) && dir.StartsWith(rootPrefix))
            {
                dir = dir.Substring(rootPrefix.Length);
            }
            if (!Path.IsPathRooted(dir) && !dir.StartsWith("~") && dir.IndexOf(':') < 0)
            {
                dir = (string.IsNullOrEmpty(siteRoot) ? "/" : siteRoot) + dir;
            }
            string folder = AldaRaMapPath(dir);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }

        /// <summary>
        /// Writes the table as XML: &lt;root&gt;&lt;row&gt;&lt;column&gt;value&lt;/column&gt;…&lt;/row&gt;…&lt;/root&gt;.
        /// </summary>
        public static void HdhDataTableToCreateXml(string path, DataTable dt, string rootName, string rowName)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(AldaRaMapPath(path), settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(rootName);
                if (dt != null)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        writer.WriteStartElement(rowName);
                        foreach (DataColumn column in dt.Columns)
                        {
                            writer.WriteElementString(column.ColumnName, AldaRaFun.AldaRaObjectToString(row[column]));
                        }
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }
}
