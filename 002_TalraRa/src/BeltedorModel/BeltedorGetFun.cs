/*
 * Shared helpers: admin login checks against the session, cookies and the CallalorGlcy table, a
 * pager bar, the static-page path for a content row, and a few fixed HTML snippets. Login state
 * lives in the SesAdmin session key. FunIsAdmin copies the session or cookie user into it whenever
 * the context's Glcy Id is positive. BeltedorGetSesAdmin fills it only after the cookie's
 * encrypted password decrypts and hashes to a stored Pwd, and FunAdminLoginTo sets it only on that
 * same match. FunTopQxOk builds its SQL from coded character lists through BeltedorGetCxChar, and
 * the overloads without a context argument get one from HdhStruct.GhNow() and forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using FennoNor;
using AldaRaSub;
using TalraRa.BeltedorEnum;
using System.Data;
namespace TalraRa.BeltedorModel
{
    /// <summary>
    /// 网站网站常用功能类
    /// </summary>
    public class BeltedorGetFun
    {
        /// <summary>
        /// 获取默认的文件
        /// </summary>
        public static string GetDefaultFile()
        {


            string BeltedorDefaultFile = AldaRaSub.AldaRaFun.AldaRaAppVarGet("BeltedorDefaultFile");
            // A configured name shorter than three characters after trimming, including an empty
            // one, falls back to default.aspx.
            if (BeltedorDefaultFile.Trim().Length < 3)
            {
                BeltedorDefaultFile = "default.aspx";
            }
            return BeltedorDefaultFile;
        }

        /// <summary>
        /// 检测后台是否登录---返回检测登录是否ok
        /// </summary>
        public static bool FunAdminLogin(PrivaNix.GetBeltedor Gh)
        {
            // Being logged in depends only on the context's Glcy record having a positive Id;
            // nothing is read from the session or cookies here.
            if (Gh.GhCallalorBeltedor.Glcy.Id > 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 检测后台验证--返回验证的值。如果验证通过则继续操作，如果验证不通过则返回错误值
        /// </summary>
        public static bool FunIsAdmin(PrivaNix.GetBeltedor Gh)
        {
            // The session name is read first, or the cookie user when the session is empty, but
            // only the Glcy Id decides the result. On success that name is written back to the
            // session; on failure FunTsxx shows the Tsxx_Qxbg message with login.aspx.
            string session = AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            if (session.Trim().Length < 1)
            {
                session = AldaRaSub.AldaRaFun.AldaRaCookiesGet(AllVar.CokAdminSet, AllVar.CokAdminUse);
            }

            if (Gh.GhCallalorBeltedor.Glcy.Id > 0)
            {
                AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.SesAdmin, session);
                return true;
            }

            AldaRaSub.AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Qxbg, "login.aspx");
            return false;
        }


        /// <summary>
        /// 检测后台登录--返回检测登录是否ok,在LOGIN登录页面检测。
        /// （通过COOKIE来验证）
        /// </summary>
        public static bool FunAdminLoginTo()
        {
            string BeltedorUseName = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaCookiesGet(AllVar.CokAdminSet, AllVar.CokAdminUse));
            string BeltedorPwd = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaCookiesGet(AllVar.CokAdminSet, AllVar.CokAdminPwd));
            // Only a cookie password longer than 20 characters is tried. It is decrypted with
            // BeltedorJmDecrypt, hashed with AldaRaGetMd5, and matched with the user name against
            // CallalorGlcy. Any such cookie returns true whether it matches or not; only a match
            // stores the session and passes AldaRaOver a script that sets top.location to
            // default.aspx. A shorter password gives false.
            if (BeltedorPwd.Trim().Length > 20)
            {
                BeltedorPwd = AldaRaSub.AldaRaFun.AldaRaGetMd5(AldaRaSub.AldaRaRsa.BeltedorJmDecrypt(BeltedorPwd, ""));
                string outsql = "select Count(admin) from " + AllVar.SjkQz() + "CallalorGlcy where admin='" + BeltedorUseName.Replace("'", "''") + "' and Pwd='" + BeltedorPwd + "'";
                if (AldaRaData.CountCmd(outsql) > 0)
                {
                    AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.SesAdmin, BeltedorUseName);
                    AldaRaSub.AldaRaFun.AldaRaOver("<script language=javascript>top.location.href='default.aspx';</script>");
                    return true;
                }
                else
                    return true;
            }
            else
            {
                return false;
            }
           
        }

        /// <summary>
        /// 获取详情
        /// </summary>
        public static string FunGetFennoNortact()
        {
            //返回基本数据
            string BeltedorBackstr = "";

            BeltedorBackstr = AldaRaFun.AldaRaAppVarGet("FennoNortact");
            // A value of the form address|text, checked case-insensitively for "http" and "|",
            // becomes a link opening in a new window. Any other value is returned as stored, and
            // an empty value gets the fixed link below.
            if (BeltedorBackstr.ToLower().Contains("http") && BeltedorBackstr.ToLower().Contains("|"))
            {
                BeltedorBackstr = "<a href='" + BeltedorBackstr.Split('|')[0] + "' target='_blank'>" + BeltedorBackstr.Split('|')[1] + "</a>";
            }

            if (BeltedorBackstr == "")
            {
                BeltedorBackstr = "<a href='http://www.cmsvendor.example/default.aspx/dyj2/dej60/' target='_blank'>HDHCMS官网免费授权</a>";
            }


            return BeltedorBackstr;
        }

        /// <summary>
        /// 判断新闻是否有投稿标签
        /// </summary>
        /// <param name="lx">网址</param>
        public static bool FunIsTouGao(string lx, string Tgyn = "y")
        {
            bool b = false;
            string Str = "";
            Str = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='" + (lx ?? "").Replace("'", "''") + "'";
            // Only the exact text "y" adds the CallalorTgYn='y' condition; any other Tgyn counts
            // all CallalorWzLm rows whose CallalorMs equals lx. A null lx is compared as an empty
            // string.
            if (Tgyn.Equals("y"))
            {
                Str += " and CallalorTgYn='y'";
            }

            if (AldaRaData.CountCmd(Str) > 0)
            {
                b = true;
            }
            return b;
        }

        /// <summary>
        /// 获取后台权限等级
        /// </summary>
        public static int FunGetAdminQx()
        {
            int BeltedorAdmin_Qx;
            PrivaNix.BeltedorEnCallalorGlcy BeltedorEglcy = new PrivaNix.BeltedorEnCallalorGlcy();
            // The returned level is the Admin_Qx that setValue leaves on a new entity when called
            // with an empty name and "Admin".
            BeltedorEglcy.setValue("", "Admin");
            BeltedorAdmin_Qx = BeltedorEglcy.Admin_Qx;
            return BeltedorAdmin_Qx;
        }


        /// <summary>
        /// 验证权限是否足够
        /// </summary>
        public static bool FunTopQxOk()
        {
            //设定权限一定要小于等于
            int DUp_GlcyQx = 1;
            string DUp_AdUserNow, BeltedorGetSql;
            DUp_AdUserNow = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            // The SQL keywords and the user column are built by BeltedorGetCxChar from
            // BeltedorNumVar code lists and lowercased. They are joined with AllVar.DVarSpace
            // around the table name and the session user name, whose quotes are doubled.
            BeltedorGetSql = BeltedorGetCxChar(BeltedorNumVar.DSqlSetCx).ToLower() + "  count(id) " + BeltedorGetCxChar(BeltedorNumVar.DSqlSetLz).ToLower() + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGlcy   " + BeltedorGetCxChar(BeltedorNumVar.DSqlSetTj).ToLower() + AllVar.DVarSpace + BeltedorGetCxChar(BeltedorNumVar.DefSetAdTwo).ToLower() + "='" + DUp_AdUserNow.Replace("'", "''") + "'";
            // When the session user has a row, the level is read from its admin_qx column;
            // otherwise it stays 1. The check passes when the level is at most DUpOverQx, so by
            // this test a smaller number means more rights.
            if (AldaRaData.CountCmd(BeltedorGetSql) > 0)
            {
                BeltedorGetSql = BeltedorGetCxChar(BeltedorNumVar.DSqlSetCx).ToLower() + "  admin_qx " + BeltedorGetCxChar(BeltedorNumVar.DSqlSetLz).ToLower() + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGlcy   " + BeltedorGetCxChar(BeltedorNumVar.DSqlSetTj).ToLower() + AllVar.DVarSpace + BeltedorGetCxChar(BeltedorNumVar.DefSetAdTwo).ToLower() + "='" + DUp_AdUserNow.Replace("'", "''") + "'";
                DUp_GlcyQx = Convert.ToInt32(AldaRaData.GetFieldValue(BeltedorGetSql, "admin_qx"));
            }

            if (DUp_GlcyQx <= BeltedorNumVar.DUpOverQx)
            {
                return true;
            }
            else
            {
                return false;
            }

        }


        /// <summary>
        /// 获取翻页栏
        /// 增加当前页的提示
        /// 增加设定翻页长度
        /// </summary>
        /// <param name="RecordAll">总记录数</param>
        /// <param name="PageSize">每页显示数量</param>
        /// <param name="PageNow">当前页码</param>
        /// <param name="PageHref">翻页超链接</param>
        public static string FunGetPage(PrivaNix.GetBeltedor Gh, int RecordAll, int PageSize, int PageNow, string PageHref)
        {
            string PageStr = "";
            //总页数
            int PageCount = 0;
            //当前要显示的总页数
            int PagerNum = AllVar.ListPages;
            // The page count rounds up: 45 records at 20 per page give 2 remainder 5, so 3 pages,
            // and 40 give exactly 2. 0 records give 0 pages, in which case no bar is built and an
            // empty string is returned.
            if (RecordAll % PageSize == 0)
            {
                PageCount = RecordAll / PageSize;
            }
            else
            {
                PageCount = RecordAll / PageSize + 1;
            }
            //大于0 页数显示
            if (PageCount > 0)
            {
                PageStr = "<div class=\"pagekj\">";
                PageStr += HdhStruct.FunAnBackHrefCss(Gh, "首页", AldaRaFun.FunAddLink(PageHref, "PageNow=1"), "", "auto", "");
                //判断上一页
                if (PageNow > 1)
                {
                    PageStr += HdhStruct.FunAnBackHrefCss(Gh, "上一页", AldaRaFun.FunAddLink(PageHref, "PageNow=" + (PageNow - 1).ToString()), "", "auto", "");
                }
                else
                {
                    PageStr += "<a>上一页</a>";
                }

                int i = 0;
                int EndArray = 0;//循环截至点
                int StartArray = 0;//循环起始点
                // While PageNow is below the window width, pages 1 up to the width (or up to
                // PageCount if smaller) are listed, and the current page gets the checked style.
                // Otherwise a window is centred on the current page: with a width of 10, half is
                // (10-1)/2 = 4, so page 12 lists 8 to 16, stopping early at PageCount. The centred
                // window does not mark the current page.
                if (PageNow < PagerNum)
                {
                    if (PagerNum > PageCount)
                    {
                        PagerNum = PageCount;
                    }
                    for (i = 1; i <= PagerNum; i++)
                    {

                        if (i == PageNow)
                        {
                            PageStr += HdhStruct.FunAnBackHrefCss(Gh, i.ToString(), AldaRaFun.FunAddLink(PageHref, "PageNow=" + i.ToString()), "checked", "auto", "");
                        }
                        else
                        {
                            PageStr += HdhStruct.FunAnBackHrefCss(Gh, i.ToString(), AldaRaFun.FunAddLink(PageHref, "&PageNow=" + i.ToString()), "", "auto", "");
                        }
                    }
                }
                else
                {
                    int MadePageEvar = (PagerNum - 1) / 2;
                    if (PageNow > MadePageEvar)
                    {
                        StartArray = PageNow - MadePageEvar;
                        EndArray = PageNow + MadePageEvar;
                    }
                    else
                    {
                        StartArray = 1;
                        EndArray = PagerNum;
                    }
                    for (i = StartArray; i <= EndArray; i++)
                    {
                        if (i <= PageCount)
                        {
                            PageStr += HdhStruct.FunAnBackHrefCss(Gh, i.ToString(), AldaRaFun.FunAddLink(PageHref, "&PageNow=" + i.ToString()), "", "auto", "");
                        }
                        else
                        {
                            break;
                        }
                    }

                }

                //判断下一页
                if (PageNow < PageCount)
                {
                    PageStr += HdhStruct.FunAnBackHrefCss(Gh, "下一页", AldaRaFun.FunAddLink(PageHref, "&PageNow=" + (PageNow + 1).ToString()), "", "auto", "");
                }
                else
                {
                    PageStr += "<a>下一页</a>";
                }
                // The bar ends with the last-page link and a summary such as 3/5[92], meaning page
                // 3 of 5 with 92 records in total.
                PageStr += HdhStruct.FunAnBackHrefCss(Gh, "尾页", AldaRaFun.FunAddLink(PageHref, "&PageNow=" + PageCount.ToString()), "", "auto", "");
                PageStr += "<a>" + PageNow + "/" + PageCount.ToString() + "[" + RecordAll + "]</a>";
                PageStr += "</div>";
            }
            return PageStr;
        }


        /// <summary>
        /// 显示可以多选的列表
        /// </summary>
        public static string AldaRaPhones()
        {
            string BeltedorBackStr = "";

            // Fixed markup for adding photos: the visible button clicks the hidden file input,
            // whose change handler passes the input's id to the script function
            // AldaRaPhonesSelectFile. BeltedorPhotosCount starts at 0, and BeltedorPhotosList
            // starts empty.
            BeltedorBackStr = @"
            <input type=""hidden"" value=""0"" name=""BeltedorPhotosCount"" id=""BeltedorPhotosCount"">
            <input type=""file"" name=""BeltedorPhotosAdd"" id=""BeltedorPhotosAdd"" onchange=""AldaRaPhonesSelectFile('BeltedorPhotosAdd');"" style=""display:none"">
            <input type=""button"" value=""新增一张"" class=""aldaraPhotosadd"" onclick=""document.getElementById('BeltedorPhotosAdd').click()"">
            <div id=""BeltedorPhotosList"">
            </div>
            ";
            return BeltedorBackStr;
        }

        /// <summary>
        /// 将逗号分隔的编号转换为对应字符
        /// </summary>
        public static string BeltedorGetCxChar(string DChar)
        {
            string DOut = "";
            int DConvertChar;
            // Each comma-separated number indexes AllVar.DimCharVar, and the entries are joined in
            // order, so "3,0" yields entry 3 followed by entry 0. Convert.ToInt32 throws on any
            // part that is not an integer, including the single empty part an empty input
            // produces, and the exception reaches the caller.
            string[] DArray = DChar.Split(',');
            for (int s = 0; s < DArray.Length; s++)
            {
                DConvertChar = Convert.ToInt32(DArray[s]);
                DOut += AllVar.DimCharVar[DConvertChar];
            }
            return DOut;
        }

        /// <summary>
        /// 获取静态页的文件名包含文件夹
        /// </summary>
        /// <param name="Id">资源名</param>
        /// <param name="Gh">系统字典</param>
        public static string BeltedorGetJtFileName(string Id, PrivaNix.GetBeltedor Gh)
        {
            string outs = "";
            string dirpathrun = Gh.GhCallalorBeltedor.CallalorSsMl;
            string Yearsr = "";
            string Monthsr = "";
            string Daysr = "";
            // The same row is queried twice, once for its time CallalorSj and once for its stored
            // file CallalorJtwj; the id is reduced to a number in the query.
            string BeltedorHtmlFileName = "select CallalorSj,CallalorJtwj from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + AldaRaFun.AldaRaGetNum(Id);
            string hdhsj = AldaRaData.GetFieldValue(BeltedorHtmlFileName, "CallalorSj");
            ////HtmlDir调用文档存放的位置
            dirpathrun = Gh.GhCallalorBeltedor.CallalorSsMl;
            dirpathrun = dirpathrun + AllVar.SysJtml + AllVar.BeltedorZfjFxg;
            string fileout = AldaRaData.GetFieldValue(BeltedorHtmlFileName, "CallalorJtwj");
            try
            {
                // CallalorJtml picks the folder layout under the static directory. "1" gives one
                // yyyyMMdd folder, "2" a yyyyMM folder with a day folder inside, and any other
                // value separate year, month and day folders. Month and day use ToString without
                // padding, so the fifth day becomes folder 5, not 05. Intermediate folders are
                // created here; the last one is created only in the branch that builds a new path.
                switch (Gh.GhCallalorBeltedor.CallalorJtml)
                {

                    case "1":
                        Yearsr = Convert.ToDateTime(hdhsj).ToString("yyyyMMdd");
                        dirpathrun = dirpathrun + Yearsr + AllVar.BeltedorWjtFgx;
                        break;
                    case "2":
                        Yearsr = Convert.ToDateTime(hdhsj).ToString("yyyyMM");
                        dirpathrun = dirpathrun + Yearsr + AllVar.BeltedorWjtFgx;
                        AldaRaFile.AldaRaCreateDir(dirpathrun);
                        Monthsr = Convert.ToDateTime(hdhsj).Day.ToString();
                        dirpathrun = dirpathrun + Monthsr + AllVar.BeltedorWjtFgx;
                        break;
                    default:
                        Yearsr = Convert.ToDateTime(hdhsj).Year.ToString();
                        dirpathrun = dirpathrun + Yearsr + AllVar.BeltedorWjtFgx;
                        AldaRaFile.AldaRaCreateDir(dirpathrun);
                        Monthsr = Convert.ToDateTime(hdhsj).Month.ToString();
                        dirpathrun = dirpathrun + Monthsr + AllVar.BeltedorWjtFgx;
                        AldaRaFile.AldaRaCreateDir(dirpathrun);
                        Daysr = Convert.ToDateTime(hdhsj).Day.ToString();
                        dirpathrun = dirpathrun + Daysr + AllVar.BeltedorWjtFgx;
                        break;
                }
                // A request value Dzj above 1 adds a suffix to the file name: id 12 with Dzj 3
                // gives 12_3 followed by BeltedorKzm, and otherwise the name is 12 followed by
                // BeltedorKzm.
                if (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Dzj")) > 1)
                {
                    outs = dirpathrun + Id + "_" + AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Dzj")).ToString() + AllVar.BeltedorKzm;
                }
                else
                {
                    outs = dirpathrun + Id + AllVar.BeltedorKzm;
                }
                // A stored file name containing .htm after its first character is used instead of
                // the computed path; the .htm test also matches .html. The first prefix check is
                // replaced by the lines after it: with Dzj above 1 the site prefix is put in
                // front, otherwise the stored value is used as is, and nothing is written to the
                // table.
                if (fileout.IndexOf(".html") > 0 || fileout.IndexOf(".htm") > 0)
                {
                    if (AldaRaFun.AldaRaGetString(fileout, 0, Gh.GhCallalorBeltedor.CallalorSsMl.Length).ToLower().Equals(Gh.GhCallalorBeltedor.CallalorSsMl.ToLower()))
                    { outs = fileout; }
                    if (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Dzj")) > 1)
                    {
                        outs = Gh.GhCallalorBeltedor.CallalorSsMl + fileout;
                    }
                    else
                    { outs = fileout; }
                }
                else
                {
                    // Without a stored name of that kind, the final folder is created. For a
                    // positive id, the computed path is saved to CallalorJtwj with the
                    // CallalorSsMl prefix cut off (compared case-insensitively), so the table
                    // holds a path relative to that directory.
                    AldaRaFile.AldaRaCreateDir(dirpathrun);
                    if (AldaRaFun.AldaRaGetNum(Id.Trim()) > 0)
                    {                       
                        if (outs.Length > Gh.GhCallalorBeltedor.CallalorSsMl.Length)
                        {
                            if (outs.Substring(0, Gh.GhCallalorBeltedor.CallalorSsMl.Length).ToLower() == Gh.GhCallalorBeltedor.CallalorSsMl.ToLower())
                            {
                                outs = outs.Remove(0, Gh.GhCallalorBeltedor.CallalorSsMl.Length);
                            }
                        }
                        BeltedorHtmlFileName = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr set CallalorJtwj='" + outs.Replace("'", "''") + "' where CallalorId=" + AldaRaFun.AldaRaGetNum(Id.Trim()) + "";
                        AldaRaData.ExecuteCmd(BeltedorHtmlFileName);
                    }
                }
            }
            catch
            {
                // Any exception, such as Convert.ToDateTime failing on the fetched time, yields an
                // empty path.
                outs = "";
            }
            //补全为站点目录下的路径
            if (outs.Trim().Length > 5)
            {
                if (!AldaRaFun.AldaRaGetString(outs, 0, Gh.GhCallalorBeltedor.CallalorSsMl.Length).ToLower().Equals(Gh.GhCallalorBeltedor.CallalorSsMl.ToLower()))
                {
                    outs = Gh.GhCallalorBeltedor.CallalorSsMl + outs;
                }
            }

            return outs;
        }

        /// <summary>
        /// 获取COOKIES值
        /// </summary>
        public static string BeltedorGetSesAdmin()
        {
            // The session is tried first. When it is empty, the cookie user name is accepted only
            // if it is longer than one character, names a record with Id above 0, and
            // BeltedorCookiePwdMatch confirms the cookie password. The session then gets the name
            // and AdminName gets the record's Admin_Xm, so later calls return straight from the
            // session; any failure returns an empty string.
            string session = AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            if (session.Trim().Length < 1)
            {
                session = AldaRaSub.AldaRaFun.AldaRaCookiesGet(AllVar.CokAdminSet, AllVar.CokAdminUse);
                PrivaNix.BeltedorEnCallalorGlcy BeltedorEglcy = new PrivaNix.BeltedorEnCallalorGlcy();
                if (session.Trim().Length > 1)
                {
                    BeltedorEglcy.setValue(session, "Admin");
                    if (BeltedorEglcy.Id > 0 && BeltedorCookiePwdMatch(session))
                    {
                        AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.SesAdmin, session);
                        AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.AdminName, BeltedorEglcy.Admin_Xm);                       
                    }
                    else
                    {
                        session = "";
                    }
                }
                else
                {
                    session = "";
                }
            }
            return session;
        }

        /// <summary>
        /// 核对COOKIE中的密码与帐号是否匹配
        /// </summary>
        private static bool BeltedorCookiePwdMatch(string BeltedorUseName)
        {
            string BeltedorPwd = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaCookiesGet(AllVar.CokAdminSet, AllVar.CokAdminPwd));
            // Passwords of 20 characters or fewer are rejected before decryption. A longer one is
            // decrypted, hashed with AldaRaGetMd5 and compared with Pwd for this admin name;
            // decryption or query errors give false instead of an exception.
            if (BeltedorPwd.Trim().Length <= 20)
            {
                return false;
            }
            try
            {
                BeltedorPwd = AldaRaSub.AldaRaFun.AldaRaGetMd5(AldaRaSub.AldaRaRsa.BeltedorJmDecrypt(BeltedorPwd, ""));
                string outsql = "select Count(admin) from " + AllVar.SjkQz() + "CallalorGlcy where admin='" + BeltedorUseName.Replace("'", "''") + "' and Pwd='" + BeltedorPwd.Replace("'", "''") + "'";
                return AldaRaData.CountCmd(outsql) > 0;
            }
            catch
            {
                return false;
            }
        }

        // Forms without the request context, as the web pages call them.
        public static bool FunAdminLogin()
        {
            return FunAdminLogin(HdhStruct.GhNow());
        }

        public static bool FunIsAdmin()
        {
            return FunIsAdmin(HdhStruct.GhNow());
        }

        public static string FunGetPage(int RecordAll, int PageSize, int PageNow, string PageHref)
        {
            return FunGetPage(HdhStruct.GhNow(), RecordAll, PageSize, PageNow, PageHref);
        }

        public static string BeltedorGetJtFileName(string Id)
        {
            return BeltedorGetJtFileName(Id, HdhStruct.GhNow());
        }

        /// <summary>
        /// The template column of this visit, CallalorPcMb or CallalorSjMb, kept in the session
        /// (SesGetPcSjDir). When the session has none yet, a "/m/" path picks the mobile column.
        /// </summary>
        public static string BeltedorSetPcSjMl()
        {
            if (string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir)))
            {
                // The scheme separator is removed and every slash becomes |, so a /m/ segment
                // appears as |m|. It must be found past index 5: "http" plus a four-character host
                // puts it at index 8. The choice is stored in the session and reused on later
                // calls.
                string nowUrl = HttpContext.Current.Request.Url.ToString().Replace("://", "").Replace("/", "|");
                AldaRaFun.AldaRaSetSesVal(AllVar.SesGetPcSjDir, nowUrl.IndexOf("|m|") > 5 ? AllVar.SysGetSjDir : AllVar.SysGetPcDir);
            }
            return AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir);
        }

        /// <summary>
        /// Stand-in: the visitor's province and city as JSON {"province":…,"city":…}. The
        /// place lookup was an outside service that this build does not have (the label list marks
        /// {garlevex:sheng}/{garlevex:shi} as removed), so both stay empty.
        /// </summary>
        public static string BeltedorGetCityInfo(string lx)
        {
            return "{\"province\":\"\",\"city\":\"\"}";
        }
    }
}
