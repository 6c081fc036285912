/*
 * Helpers called around page handling. SubRunValue starts a request by screening input and copying
 * the site configuration into session. The Sub* checks send the user back with a message when a
 * value fails, and EndRunValue flushes output. File helpers map virtual paths to disk through
 * MapFile before touching files. The last region seeds system parameters and menus only when they
 * are missing, so repeated calls add nothing.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;

namespace TalraRa
{
    /// <summary>
    /// 页面过程与文件操作：页面开始与结束、输入检查、输出、文件和系统参数
    /// </summary>
    public static class HdhGetSub
    {
        #region 页面开始与结束
        /// <summary>页面开始：检查请求数据，把站点配置写入会话（站点目录、域名、名称、Logo 等）</summary>
        public static void SubRunValue()
        {
            // Input screening runs before any configuration or request data is read.
            websafe.CheckAllGetData();
            GetBeltedor Gh = new GetBeltedor();
            BeltedorEnCallalorBeltedor Fdh = Gh.GhCallalorBeltedor;
            AldaRaFun.AldaRaSetSesVal(AllVar.SysDirSave, Fdh.CallalorSsMl);
            AldaRaFun.AldaRaSetSesVal(AllVar.SysGetWebSiteJym, Fdh.CallalorJym);
            AldaRaFun.AldaRaSetSesVal(AllVar.SysWebSite, Fdh.CallalorGs);
            AldaRaFun.AldaRaSetSesVal(AllVar.SysPcLogo, Fdh.CallalorLogo);
            AldaRaFun.AldaRaSetSesVal(AllVar.SysSjLogo, Fdh.CallalorSjLogo);
            AldaRaFun.AldaRaSetSesVal(AllVar.SysDirHtml, Fdh.CallalorPcJt);
            AldaRaFun.AldaRaSetSesVal(AllVar.SysMemQdjf, Fdh.CallalorQdjf);
            AldaRaFun.AldaRaSetSesVal(AllVar.SysGetUserIp, AldaRaFun.AldaRaGetIp());
            // The PC template is set only when the session holds no choice yet, so a mobile choice
            // made earlier survives later page starts.
            if (AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir).Length == 0)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.SesGetPcSjDir, AllVar.SysGetPcDir);
            }
        }

        /// <summary>页面最后一步：送出已缓冲的输出</summary>
        public static void EndRunValue()
        {
            HttpContext.Current?.Response.Flush();
        }
        #endregion

        #region 检查
        /// <summary>值为空时提示并返回</summary>
        public static void SubEmptyBack(string value, string msg)
        {
            if (string.IsNullOrWhiteSpace(value)) AldaRaFun.FunHistoryBack(msg);
        }

        /// <summary>值不是数字时提示并返回</summary>
        public static void SubIsNumeric(string value, string msg)
        {
            // Trims, then uses double.TryParse with the current culture: " 12.5 " passes, while an
            // empty or null value fails.
            if (!double.TryParse((value ?? "").Trim(), out double d)) AldaRaFun.FunHistoryBack(msg);
        }

        /// <summary>值超过 len 个字符时提示并返回</summary>
        public static void SubCharOutLen(string value, int len, string msg)
        {
            // Counts UTF-16 chars, and null counts as length 0.
            if ((value ?? "").Length > len) AldaRaFun.FunHistoryBack(msg);
        }

        /// <summary>只允许权限级别不大于 qx 的管理员操作</summary>
        public static void SubDoIt(int qx)
        {
            // Passes when the admin's level is at most qx: with qx = 1, levels 0 and 1 pass and
            // level 2 is sent back.
            if (BeltedorGetFun.FunGetAdminQx() > qx) AldaRaFun.FunHistoryBack(BeltedorAllTs.Tsxx_Qxbg);
        }

        /// <summary>栏目不存在时提示并返回</summary>
        public static void DoDirExists(string CallalorId)
        {
            HdhDataGet.DoDirExists(CallalorId);
        }

        /// <summary>退出后检测：已没有登录的管理员时提示退出成功并转到登录页</summary>
        public static void HdhToTestAdNow()
        {
            if (AldaRaFun.FunGetSesVal(AllVar.SesAdmin).Trim().Length == 0)
            {
                AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Cgtcht, "login.aspx");
            }
        }
        #endregion

        #region 输出
        public static void CallalorEnd()
        {
            // Response.End stops the page by throwing ThreadAbortException, so code after the call
            // does not run.
            HttpContext.Current.Response.End();
        }
        #endregion

        #region 文件
        private static string MapFile(string path)
        {
            // A colon after the first character marks a physical path such as a drive path, and
            // outside a request every path is used unchanged. Anything else goes through
            // Server.MapPath.
            return path.IndexOf(':') > 0 || HttpContext.Current == null ? path : HttpContext.Current.Server.MapPath(path);
        }

        public static void DoDeleteFile(string path)
        {
            // Blank paths and missing files are ignored rather than raising errors.
            if ((path ?? "").Trim().Length == 0) return;
            string f = MapFile(path);
            if (File.Exists(f)) File.Delete(f);
        }

        public static void DoCreateDir(string path)
        {
            Directory.CreateDirectory(MapFile(path));
        }

        public static void DoCreateTxtFile(string path, string text)
        {
            string f = MapFile(path);
            // The parent folder is created first so the write works on a new path. An existing
            // file is overwritten, and Encoding.UTF8 writes a byte order mark.
            Directory.CreateDirectory(Path.GetDirectoryName(f));
            File.WriteAllText(f, text ?? "", Encoding.UTF8);
        }

        /// <summary>读取文本文件的全部内容，没有文件为空串</summary>
        public static string DReadLine(string path)
        {
            string f = MapFile(path);
            // Reads the whole file, not one line.
            return File.Exists(f) ? File.ReadAllText(f, Encoding.UTF8) : "";
        }

        /// <summary>删除站点缓存目录中的页面缓存（Fdlr 信息，Fdh 站点配置）</summary>
        public static void HdhCacheFileDelete(dynamic Fdlr, dynamic Fdh)
        {
            string hcml = "" + Fdh.CallalorHcml;
            // Nothing is deleted unless the info has an id above zero and a cache path is set.
            if (AldaRaFun.AldaRaGetNum("" + Fdlr.CallalorId) <= 0 || hcml.Trim().Length == 0) return;
            // A value containing '.' is taken as a file path and cut after its last '/':
            // "cache/p.html" gives "cache/", and a bare "p.html" gives the site folder itself. A
            // value without '.' is used whole. The result is appended to CallalorSsMl.
            string dir = MapFile(Fdh.CallalorSsMl + (hcml.IndexOf('.') > -1 ? hcml.Substring(0, hcml.LastIndexOf('/') + 1) : hcml));
            if (!Directory.Exists(dir)) return;
            // Deletes every .html file in that folder, not only this page's, and leaves subfolders
            // alone.
            foreach (string f in Directory.GetFiles(dir, "*.html")) File.Delete(f);
        }
        #endregion

        #region 系统参数与菜单
        /// <summary>没有这个开关时增加一行系统参数（CallalorXtcs：编号、标记、值、还原值）</summary>
        public static void HdhSetCsz(string CallalorId, string CallalorBl, string CallalorZhi, string CallalorHy)
        {
            string bl = CallalorBl;
            // Rows are matched on CallalorBl, so a second call with the same flag adds nothing.
            // The flag also fills CallalorMc, and the numeric id fills both CallalorId and
            // CallalorPl.
            if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtcs where CallalorBl=@p0", bl) == 0)
            {
                AldaRaData.ExecuteCmd("insert into " + AllVar.SjkQz() + "CallalorXtcs(CallalorId,CallalorBl,CallalorMc,CallalorZhi,CallalorPl,CallalorHy) values(@p0,@p1,@p2,@p3,@p4,@p5)",
                    AldaRaFun.AldaRaGetNum(CallalorId), bl, bl, CallalorZhi, AldaRaFun.AldaRaGetNum(CallalorId), CallalorHy);
            }
        }

        /// <summary>没有这个菜单（"代号|名称"，如 BeltedorSetMk.Hyjcxy）时建立其分类和一条内容</summary>
        public static void DoCreateMk(string MkString)
        {
            string dh = MkString.Split('|')[0];
            // The code is the first '|' part and the name the last: "abc|Name" gives abc and Name,
            // and a string with no '|' uses itself for both.
            string mc = MkString.Split('|')[MkString.Split('|').Length - 1];
            // Only rows with CallalorHy 'y' count, which are the rows this method inserts.
            if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorHy='y' and CallalorDh=@p0", dh) == 0)
            {
                // The new category id links the content row inserted next, which starts with an
                // empty body.
                int lb = AldaRaData.ExecuteInsertGetId("insert into " + AllVar.SjkQz() + "CallalorWzLb(CallalorMc,CallalorDh,CallalorHy) values(@p0,@p1,'y')", mc, dh);
                AldaRaData.ExecuteCmd("insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorMc,CallalorLb,CallalorLr) values(@p0,@p1,'')", mc, lb);
            }
        }
        #endregion
    }
}
