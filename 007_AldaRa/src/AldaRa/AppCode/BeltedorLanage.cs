/*
 * Builds the HTML of an admin page that manages site languages and their text entries, and carries
 * out the change that the request asks for before returning the markup. Two tables work together:
 * CallalorYylb has one row per language (display name, column name in CallalorBl, length in
 * CallalorCd, default flag in CallalorYn, order in CallalorPl), and CallalorYylr has one row per
 * text entry with a code in CallalorDh and one column per language. The language rows are read
 * first, joined with SysFormFglDxm and split into index-aligned arrays, and both the content save
 * and the content list use those arrays. CallalorType "bbwh" leads to language maintenance, where
 * DMbSj picks add or edit, delete, move, default, import, export or the language list. Other
 * CallalorType values act on text entries or show them in pages. Adding a language adds a column
 * to CallalorYylr and deleting one drops that column, so the two tables have to change together.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Data;

/// <summary>1.语言管理模块</summary>
namespace AldaRa.AppCode
{
    /// <summary>
    /// Has no fields, so each call to langmain rebuilds its state from the request and the
    /// database.
    /// </summary>
    public class BeltedorLanage
    {
       /// <summary>
       /// Returns the whole page as one string, made of a header, a search panel and a second panel
       /// whose content depends on the branch. The action branches report through FunTsxx or
       /// FunHistoryBack, and the frame markup is still added and returned after the switch.
       /// </summary>
       public string langmain()
       {
            // All branches share these locals, and langstrsql is overwritten before each query.
            // langstrname, langstrbl, langstrcd and langstrcanshu hold form defaults in the list
            // branches and row values inside the loops.
            string langstr = "", langstrsql, langmaxid, langstrname, langstrid = "", langmaxpaixu, langstrcanshu, langstrzd, langstrbl, langstrcd, langzdabc, langzdtxt, langzdcd, langstrswf, langdaochuid, langdbsj, langsxpx, languiseID, languisepx, langy1, langy2, langy3, langwhere, langstrgeo;
            // langzdnums counts language rows and decides single-language or multi-language
            // handling; langrcrows and langsyym hold the total entry count and the page count for
            // the list.
            int langzdnums, langcount, langcountadd, RequestUrl, langpagesize, pagenow, langrcrows, langsyym;
            // langclass is used only for the message texts Error_Czcw and Error_Wjbcz.
            BeltedorAllCw langclass = new BeltedorAllCw();

            // These start empty so the blank add row in the language list shows empty inputs.
            // langzdcd starts as "0" and is replaced by the first language row, so it stays "0"
            // only when no language exists.
            langstrname = ""; langstrzd = ""; langstrbl = ""; langstrcd = ""; langmaxid = "0"; langstrcanshu = ""; langzdabc = ""; langzdtxt = ""; langzdcd = "0";
            langzdnums = 0;

            //页面中变量
            string RequestDB = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorType");
            string theaction = AldaRaSub.AldaRaFun.AldaRaRequest("DMbSj");
            // hdhvarurl is written back as a hidden field in every form, so each post carries the
            // same HdhVarZblm value it arrived with.
            string hdhvarurl = AldaRaSub.AldaRaFun.AldaRaRequest(TalraRa.AllVar.HdhVarZblm);

            //实例化变量
            langstrsql = "select CallalorMc,CallalorBl,CallalorCd from " + TalraRa.AllVar.SjkQz() + "CallalorYylb  Order By CallalorPl Asc";
            using (System.Data.DataTable dbrc = (FennoNor.AldaRaData.GetDataTable(langstrsql)))
            {
                foreach (System.Data.DataRow dr in dbrc.Rows)
                {
                    // langzdnums ends equal to the number of language rows, and it is the only
                    // count the later loops trust.
                    langzdnums = langzdnums + 1;
                    // The first row is stored without a separator and each later row is appended
                    // after SysFormFglDxm. With two languages whose columns are chinese and
                    // english, langzdtxt becomes "chinese", the separator, then "english".
                    if (langzdabc == "")
                    {
                        // Column 0 is the display name CallalorMc, column 1 the column name
                        // CallalorBl and column 2 the length CallalorCd.
                        langzdabc = dr[0].ToString();
                        langzdtxt = dr[1].ToString();
                        langzdcd = dr[2].ToString();
                    }
                    else
                    {
                        langzdabc = langzdabc + TalraRa.AllVar.SysFormFglDxm + dr[0].ToString();
                        langzdtxt = langzdtxt + TalraRa.AllVar.SysFormFglDxm + dr[1].ToString();
                        langzdcd = langzdcd + TalraRa.AllVar.SysFormFglDxm + dr[2].ToString();
                    }
                }
            }
            // The array names are crossed: langzdtxtdayu holds the display names (split from
            // langzdabc) and langzdabct holds the column names (split from langzdtxt). Regex.Split
            // treats SysFormFglDxm as a regular expression pattern. Splitting an empty string
            // gives one empty element, which is why the code checks langzdnums and never the array
            // length.
            string[] langzdtxtdayu = Regex.Split(langzdabc, TalraRa.AllVar.SysFormFglDxm);
            string[] langzdabct = Regex.Split(langzdtxt, TalraRa.AllVar.SysFormFglDxm);
            // langzdcdt[i] is the length limit of the language whose column is langzdabct[i], and
            // the save loop relies on that shared index.
            string[] langzdcdt = Regex.Split(langzdcd, TalraRa.AllVar.SysFormFglDxm);

            //主体部分
            langstr = langstr + TalraRa.HdhStruct.AdminRightTop("语言管理中心");
            langstr = langstr + TalraRa.HdhStruct.AdminRightL();
            langstr = langstr + TalraRa.HdhStruct.FunAnBackHref("语言版本维护", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=bbwh", "auto");
            langstr = langstr + TalraRa.HdhStruct.FunAnBackHref("语言内容维护", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref), "auto");

            // The search form posts the keyword as CallalorGjc. It is HTML-encoded when echoed
            // back into the input, and the content list reads it to filter by name or code.
            langstr = langstr + "<div class='lsfixed'>";
            langstr = langstr + "<form action=\"?action=ok\" method=\"post\">";
            langstr = langstr + "<b>关键词：</b><input type=\"text\" name=\"CallalorGjc\" value=\"" + HttpUtility.HtmlEncode(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorGjc")) + "\" />";
            // The hint shows that templates look entries up by their code through
            // GetSqlData.GetLanguage.
            langstr = langstr + "<input type=\"submit\" value=\"搜索\" /><br>调用：GetSqlData.GetLanguage(\"代号\")";
            langstr = langstr + TalraRa.HdhStruct.BtnSubHide(TalraRa.AllVar.HdhVarZblm, hdhvarurl);
            langstr = langstr + "</form>";
            langstr = langstr + "</div>";

            // Closes the search panel and opens the panel that the selected branch fills.
            langstr = langstr + TalraRa.HdhStruct.AdminRightR();
            langstr = langstr + TalraRa.HdhStruct.AdminRightL();

            switch (RequestDB)
            {
                // Language maintenance. Each action case ends with FunTsxx pointing back to the
                // same bbwh view, and the default case renders the list of languages.
                case "bbwh":
                    //语言版本维护
                    switch (theaction)
                    {
                        // Saves one language row. A positive CallalorId means edit; zero means
                        // add, which creates the column in CallalorYylr as well.
                        case "addok":
                            //接收参数
                            HdhAdminMain.AdminIsDemo();
                            AldaRaSub.websafe.OutFeiFa(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId"));
                            // AldaRaGetNum yields an int, so langstrid holds the decimal text of a
                            // number and can be placed directly into the SQL.
                            langstrid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            langstrname = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorMc");
                            AldaRaSub.websafe.OutFeiFa(langstrname);
                            langstrbl = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorBl");
                            AldaRaSub.websafe.OutFeiFa(langstrbl);
                            langstrcd = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorCd");
                            // Convert.ToInt16 throws FormatException on empty or non-numeric text
                            // and OverflowException beyond 32767. Values from 256 up are reported
                            // through FunHistoryBack.
                            if (Convert.ToInt16(langstrcd) > 255)
                            {
                                AldaRaSub.AldaRaFun.FunHistoryBack("字段最大长度不能超过255");
                            }
                            AldaRaSub.websafe.OutFeiFa(langstrcd);
                            langstrzd = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorYn");

                            //添加与修改
                            if (Convert.ToInt16(langstrid) > 0)
                            {
                                // On edit the row must exist, and only CallalorMc and CallalorCd
                                // are rewritten. The column name in CallalorBl stays as it was
                                // created, which matches the disabled input in the list.
                                langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where CallalorId=" + langstrid;
                                if (FennoNor.AldaRaData.CountCmd(langstrsql) == 0)
                                {
                                    AldaRaSub.AldaRaFun.FunHistoryBack(langclass.Error_Czcw);
                                }
                                langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylb Set CallalorMc='" + langstrname.Replace("'", "''") + "',CallalorCd=" + langstrcd + "  where CallalorId=" + langstrid;
                            }
                            else
                            {
                                // A new column name must contain word characters only, because it
                                // is placed unquoted into ALTER TABLE and into later column lists.
                                // \z anchors at the very end, so a trailing newline fails the
                                // match.
                                if (!Regex.IsMatch(langstrbl, @"^\w+\z"))
                                {
                                    AldaRaSub.AldaRaFun.FunHistoryBack(langclass.Error_Czcw);
                                }
                                // A name that already exists as any column of CallalorYylr is
                                // refused, fixed columns such as CallalorMc and CallalorDh
                                // included.
                                if (FennoNor.AldaRaData.FieldIsExists(langstrbl, TalraRa.AllVar.SjkQz() + "CallalorYylr") == true)
                                {
                                    AldaRaSub.AldaRaFun.FunHistoryBack(TalraRa.BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                // A name already recorded by another language row is refused too.
                                langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where CallalorBl='" + langstrbl + "'";
                                if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                                {
                                    AldaRaSub.AldaRaFun.FunHistoryBack(TalraRa.BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where CallalorBl='" + langstrbl + "'";
                                if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                                {
                                    AldaRaSub.AldaRaFun.FunHistoryBack(TalraRa.BeltedorSetTs.Tsxx_Sjyjcz);
                                }

                                //最大排序
                                langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorYylb where CallalorPl>=0";
                                if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                                {
                                    langstrsql = "select top 1 CallalorPl from " + TalraRa.AllVar.SjkQz() + "CallalorYylb Where CallalorPl>=0  order by CallalorPl Desc";
                                    langmaxpaixu = Convert.ToString(Convert.ToInt16(FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl")) + 1);
                                }
                                else
                                {
                                    langmaxpaixu = "0";
                                }
                                // The column is added before the row is inserted, with a width
                                // taken from the length field: "english" with 100 becomes
                                // varchar(100).
                                langstrsql = "alter table " + TalraRa.AllVar.SjkQz() + "CallalorYylr Add " + langstrbl + " varchar(" + langstrcd + ")";
                                FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                                // A new language is inserted with CallalorYn 'n', so it never
                                // becomes the default by being added.
                                langstrsql = "insert into " + TalraRa.AllVar.SjkQz() + "CallalorYylb(CallalorMc,CallalorYn,CallalorPl,CallalorBl,CallalorCd) values('" + langstrname.Replace("'", "''") + "','n'," + langmaxpaixu + ",'" + langstrbl + "'," + langstrcd + ")";
                            }
                            // Runs whichever statement the branch left in langstrsql, the update
                            // or the insert, and then reports success with a link back to the bbwh
                            // list.
                            FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                            AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB);
                            break;

                        // Deletes a language: it reads the column name, removes that column from
                        // CallalorYylr together with every text stored in it, and then deletes the
                        // language row.
                        case "del":
                            //删除
                            HdhAdminMain.AdminIsDemo();
                            langstrid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            langstrsql = "select CallalorBl From " + TalraRa.AllVar.SjkQz() + "CallalorYylb Where CallalorId=" + langstrid;
                            using (System.Data.DataTable dbrc = (FennoNor.AldaRaData.GetDataTable(langstrsql)))
                            {
                                // If no row matches the id, no column is dropped, and the delete
                                // below matches nothing.
                                if (dbrc.Rows.Count > 0)
                                {
                                    langstrbl = dbrc.Rows[0][0].ToString();
                                    // The column named "chinese" is protected by its literal name.
                                    if (langstrbl == "chinese")
                                    {
                                        AldaRaSub.AldaRaFun.FunHistoryBack("中文版不能删除！");
                                    }
                                    langstrsql = "alter table " + TalraRa.AllVar.SjkQz() + "CallalorYylr Drop Column " + langstrbl;
                                    FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                                }
                            }
                            // The row delete comes after the column drop, so the column name can
                            // still be read from the row while it is needed.
                            langstrsql = "delete from " + TalraRa.AllVar.SjkQz() + "CallalorYylb where CallalorId=" + langstrid;
                            FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                            AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB);
                            break;

                        // Moves a language up by swapping its CallalorPl with the nearest smaller
                        // value. With orders 2, 4 and 5, moving the row at 5 picks the row at 4,
                        // sets itself to 4 and the other row to 5.
                        case "upp":
                            HdhAdminMain.AdminIsDemo();
                            langstrid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            AldaRaSub.websafe.OutFeiFa(langstrid);

                            langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where  CallalorId=" + langstrid;
                            // The id must exist before its order is read; the order value is then
                            // placed unquoted into the next queries.
                            if (FennoNor.AldaRaData.CountCmd(langstrsql) == 0)
                            {
                                AldaRaSub.AldaRaFun.FunHistoryBack(langclass.Error_Czcw);
                            }
                            langstrsql = "select CallalorPl from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where  CallalorId=" + langstrid;
                            langsxpx = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl");

                            langstrsql = "select count(CallalorPl) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where  CallalorPl<" + langsxpx;
                            // When no smaller order exists, the row is already first and nothing
                            // changes. Rows that share the same order are not counted as
                            // neighbours, because the test is strict.
                            if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                            {
                                langstrsql = "select Top 1 CallalorId,CallalorPl from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where  CallalorPl<" + langsxpx + "  order by CallalorPl desc";
                                languiseID = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorId");
                                languisepx = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl");
                                // The two updates swap the values, using the neighbour id and
                                // order that were read first, so the read has to come before both
                                // writes.
                                langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylb Set CallalorPl=" + languisepx + " Where  CallalorId=" + langstrid;
                                FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                                langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylb Set CallalorPl=" + langsxpx + " Where  CallalorId=" + languiseID;
                                FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                            }
                            AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB);
                            break;

                        // Moves a language down, the mirror of the upp case: it takes the nearest
                        // larger CallalorPl in ascending order and swaps the two values.
                        case "dnn":
                            HdhAdminMain.AdminIsDemo();
                            langstrid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            AldaRaSub.websafe.OutFeiFa(langstrid);
                            langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where  CallalorId=" + langstrid;
                            if (FennoNor.AldaRaData.CountCmd(langstrsql) == 0)
                            {
                                AldaRaSub.AldaRaFun.FunHistoryBack(langclass.Error_Czcw);
                            }
                            langstrsql = "select CallalorPl from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where  CallalorId=" + langstrid;
                            langsxpx = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl");
                            langstrsql = "select count(CallalorPl) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where CallalorPl>" + langsxpx;
                            if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                            {
                                langstrsql = "select Top 1 CallalorId,CallalorPl from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylb where  CallalorPl>" + langsxpx + "  order by CallalorPl Asc";
                                languiseID = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorId");
                                languisepx = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl");
                                langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylb Set CallalorPl=" + languisepx + " Where  CallalorId=" + langstrid;
                                FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                                langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylb Set CallalorPl=" + langsxpx + " Where  CallalorId=" + languiseID;
                                FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                            }
                            AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB);
                            break;

                        // Makes one language the default. After the id check, all rows set to
                        // something other than 'n' are cleared and then the chosen row gets 'y',
                        // so at most one row holds 'y' after both statements run.
                        case "def":
                            HdhAdminMain.AdminIsDemo();
                            langstrid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            // COUNT over CallalorYn skips nulls, so a row whose flag is null also
                            // counts as not found.
                            langstrsql = "Select Count(CallalorYn) From " + TalraRa.AllVar.SjkQz() + "CallalorYylb Where CallalorId=" + langstrid;
                            if (FennoNor.AldaRaData.CountCmd(langstrsql) == 0)
                            {
                                AldaRaSub.AldaRaFun.FunHistoryBack(langclass.Error_Czcw);
                            }
                            FennoNor.AldaRaData.ExecuteCmd("update " + TalraRa.AllVar.SjkQz() + "CallalorYylb Set CallalorYn='n' Where CallalorYn<>'n'");
                            FennoNor.AldaRaData.ExecuteCmd("update " + TalraRa.AllVar.SjkQz() + "CallalorYylb Set CallalorYn='y' Where CallalorId=" + langstrid);
                            AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB);
                            break;

                        // Imports the texts of one language from the file Lanage<column>.txt in
                        // SysBakFileDir. The file holds records separated by '$', each with the
                        // fields name|code|text, which is the format the dcbb case writes.
                        case "drbb":
                            HdhAdminMain.AdminIsDemo();
                            langcount = 0;
                            langcountadd = 0;
                            langstrname = "";
                            RequestUrl = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDoId"));
                            langdaochuid = RequestUrl.ToString();
                            // The backup folder is created if needed before the file is read, so
                            // the read targets an existing path.
                            HdhGetSub.DoCreateDir(TalraRa.AllVar.SysBakFileDir);
                            langstrsql = "select CallalorBl from " + TalraRa.AllVar.SjkQz() + "CallalorYylb Where CallalorId=" + langdaochuid;
                            // The language column name comes from the row chosen by CallalorDoId.
                            // It names both the file and the column that is updated.
                            langdbsj = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorBl");
                            langstrswf = TalraRa.AllVar.SysBakFileDir + "/Lanage" + langdbsj + ".txt";
                            langstrname = HdhGetSub.DReadLine(langstrswf);
                            // An empty read is reported with Error_Wjbcz.
                            if (langstrname.Length == 0)
                            {
                                AldaRaSub.AldaRaFun.FunHistoryBack(langclass.Error_Wjbcz);
                            }
                            string[] langylb = langstrname.Split('$');

                            // New entries get order values after the current maximum of
                            // CallalorYylr. If the largest is 37, inserts receive 38, 39 and so
                            // on.
                            langstrsql = "select Top 1 CallalorPl From " + TalraRa.AllVar.SjkQz() + "CallalorYylr Where CallalorId>0 Order By CallalorPl Desc";
                            RequestUrl = AldaRaSub.AldaRaFun.AldaRaGetNum(FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl")) + 1;
                            langmaxid = RequestUrl.ToString();
                            // Every record needs at least three '|' fields; a shorter record
                            // throws IndexOutOfRangeException when field 1 or 2 is read.
                            for (int j = 0; j < langylb.Length; j++)
                            {
                                // A code that already exists is updated, and a code that does not
                                // exist is inserted.
                                langstrsql = "select count(CallalorDh) from " + TalraRa.AllVar.SjkQz() + "CallalorYylr Where CallalorDh='" + langylb[j].Split('|')[1].Replace("'", "''") + "'";
                                if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                                {
                                    // For an existing code, the language column is rewritten only
                                    // when its stored text differs from the file text.
                                    langstrsql = "select count(" + langdbsj + ") from " + TalraRa.AllVar.SjkQz() + "CallalorYylr Where CallalorDh='" + langylb[j].Split('|')[1].Replace("'", "''") + "' and " + langdbsj + "='" + langylb[j].Split('|')[2].Replace("'", "''") + "'";
                                    if (FennoNor.AldaRaData.CountCmd(langstrsql) == 0)
                                    {
                                        langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylr set " + langdbsj + "='" + langylb[j].Split('|')[2].Replace("'", "''") + "' where CallalorDh='" + langylb[j].Split('|')[1].Replace("'", "''") + "'";
                                        langcount = langcount + 1;
                                    }
                                    else
                                    {
                                        // "0" marks a record that needs no statement; the check at
                                        // the end of the loop skips execution for it.
                                        langstrsql = "0";//跳过
                                    }
                                }
                                else
                                {
                                    // Only the name, the code, this language's column and the
                                    // order are written. The other language columns of the new
                                    // entry keep their table defaults.
                                    langstrsql = "insert into " + TalraRa.AllVar.SjkQz() + "CallalorYylr(CallalorMc,CallalorDh," + langdbsj + ",CallalorPl) values" +
                                        "('" + langylb[j].Split('|')[0].Replace("'", "''") + "','" + langylb[j].Split('|')[1].Replace("'", "''") + "','" + langylb[j].Split('|')[2].Replace("'", "''") + "'," + langmaxid + ")";
                                    langcountadd = langcountadd + 1;
                                    // langmaxid is raised after each insert, so entries added in
                                    // one import get consecutive orders in file order.
                                    langmaxid = (AldaRaSub.AldaRaFun.AldaRaGetNum(langmaxid) + 1).ToString();
                                }
                                if (langstrsql != "0")
                                {
                                    FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                                }
                            }
                            // The message reports the counts of added and changed entries. \\n is
                            // escaped so the message text itself contains the two characters
                            // backslash and n.
                            AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg + "\\n新增记录：" + langcountadd + "条\\n修改记录：" + langcount + "条", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB);
                            break;

                        // Exports one language to Lanage<column>.txt in the same format the import
                        // reads. Two entries give, for example, "Home|home|首页$About|about|关于".
                        case "dcbb":
                            langstrname = "";
                            langcount = 0;
                            RequestUrl = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDoId"));
                            langdaochuid = RequestUrl.ToString();
                            HdhGetSub.DoCreateDir(TalraRa.AllVar.SysBakFileDir);
                            langstrsql = "select CallalorBl from " + TalraRa.AllVar.SjkQz() + "CallalorYylb Where CallalorId=" + langdaochuid;
                            langdbsj = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorBl");
                            langstrswf = TalraRa.AllVar.SysBakFileDir + "/Lanage" + langdbsj + ".txt";
                            // Only entries whose language column is non-empty are exported, in
                            // CallalorPl order. Under standard SQL comparison, NULL <> '' is not
                            // true, so null values are left out as well.
                            langstrsql = "select CallalorMc,CallalorDh," + langdbsj + " from " + TalraRa.AllVar.SjkQz() + "CallalorYylr Where CallalorId>0 and " + langdbsj + "<>'' order By CallalorPl asc";
                            using (System.Data.DataTable dbrc1 = (FennoNor.AldaRaData.GetDataTable(langstrsql)))
                            {
                                foreach (System.Data.DataRow dr1 in dbrc1.Rows)
                                {
                                    // The first record is written without a leading '$', and each
                                    // later one is prefixed with it. A text containing '|' or '$'
                                    // would split wrongly on import, and the multi-language
                                    // content save refuses those characters.
                                    if (langstrname == "")
                                    {
                                        langstrname = langstrname + dr1[0].ToString() + "|" + dr1[1].ToString() + "|" + dr1[2].ToString();
                                    }
                                    else
                                    {
                                        langstrname = langstrname + "$" + dr1[0].ToString() + "|" + dr1[1].ToString() + "|" + dr1[2].ToString();
                                    }
                                    langcount = langcount + 1;
                                }
                            }
                            // With nothing to export, the message is shown instead of writing an
                            // empty file.
                            if (langstrname == "")
                            {
                                AldaRaSub.AldaRaFun.FunHistoryBack("没有资料无法导出！");
                            }
                            HdhGetSub.DoCreateTxtFile(langstrswf, langstrname);
                            AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg + "\\n共导出记录：" + langcount + "条", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB);
                            break;

                        // Lists languages: a blank add row first, then one separate form per
                        // language. Each form posts DMbSj=addok, and the edit forms also post
                        // CallalorId.
                        default:
                            langstr = langstr + "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                            langstr = langstr + "<tr class='bjsls'>\n";
                            langstr = langstr + "<td width=\"120\" align='center'><b class='white'>版本名称</b></td>\n";
                            langstr = langstr + "<td width=\"60\" align='center'><b class='white'>字段变量</b></td>\n";
                            langstr = langstr + "<td width=\"90\" align='center'><b class='white'>字段长度 </b></td>\n";
                            langstr = langstr + "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                            langstr = langstr + "</tr>\n";
                            langstr = langstr + "<form action=\"?action=ok\" method=\"post\">";
                            langstr = langstr + "<tr>\n";
                            // langstrname, langstrbl and langstrcd still hold their empty starting
                            // values here, so the add row starts blank.
                            langstr = langstr + "<td align='center'><input type='text' value='" + langstrname + "' name='CallalorMc' /></td>\n";
                            langstr = langstr + "<td align='center'><input type='text' value='" + langstrbl + "' name='CallalorBl' /></td>\n";
                            langstr = langstr + "<td align='center'><input type='text' value='" + langstrcd + "' name='CallalorCd' /></td>\n";
                            langstr = langstr + "<td height=\"30\" align='center'>\n";
                            langstr = langstr + "<input type='submit' value='增 加' class='xan' />";
                            langstr = langstr + TalraRa.HdhStruct.BtnSubHide(TalraRa.AllVar.HdhVarZblm, hdhvarurl);
                            langstr = langstr + TalraRa.HdhStruct.BtnSubHide("CallalorType", RequestDB);
                            langstr = langstr + TalraRa.HdhStruct.BtnSubHide("DMbSj", "addok");
                            langstr = langstr + "</td>\n";
                            langstr = langstr + "</tr>\n";
                            langstr = langstr + "</form>";
                            // Rows appear in CallalorPl order, the same order that the upp and dnn
                            // moves change.
                            langstrsql = "select CallalorId,CallalorMc,CallalorBl,CallalorCd,CallalorYn from " + TalraRa.AllVar.SjkQz() + "CallalorYylb Order By CallalorPl Asc";
                            using (System.Data.DataTable dbrc = (FennoNor.AldaRaData.GetDataTable(langstrsql)))
                            {
                                foreach (System.Data.DataRow dr in dbrc.Rows)
                                {
                                    langstrid = dr[0].ToString();
                                    langstrname = dr[1].ToString();
                                    langstrbl = dr[2].ToString();
                                    langstrcd = dr[3].ToString();
                                    langstrzd = dr[4].ToString();
                                    langstr = langstr + "<form action=\"?action=ok\" method=\"post\">";
                                    langstr = langstr + "<tr>\n";
                                    langstr = langstr + "<td align='center'><input type='text' value='" + langstrname + "' name='CallalorMc' /></td>\n";
                                    // The column name input is disabled, so browsers do not submit
                                    // it. Editing a language never changes its column name.
                                    langstr = langstr + "<td align='center'><input type='text' value='" + langstrbl + "' name='CallalorBl' disabled /></td>\n";
                                    langstr = langstr + "<td align='center'><input type='text' value='" + langstrcd + "' name='CallalorCd' /></td>\n";
                                    langstr = langstr + "<td height=\"30\" align='center'>\n";
                                    langstr = langstr + "<input type='submit' value='修 改' class=\"anonered\" />";
                                    langstr = langstr + TalraRa.HdhStruct.BtnSubHide(TalraRa.AllVar.HdhVarZblm, hdhvarurl);
                                    langstr = langstr + TalraRa.HdhStruct.BtnSubHide("CallalorType", RequestDB);
                                    langstr = langstr + TalraRa.HdhStruct.BtnSubHide("DMbSj", "addok");
                                    langstr = langstr + TalraRa.HdhStruct.BtnSubHide("CallalorId", langstrid);
                                    // The delete confirmation warns that every field under the
                                    // version is cleared, matching the column drop in the del
                                    // case.
                                    langstr = langstr + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB + "&DMbSj=del&CallalorId=" + langstrid, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdsccjl + "\\n\\n对应版本下的字段全部清除。");
                                    langstr = langstr + TalraRa.HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB + "&DMbSj=upp&CallalorId=" + langstrid, "anblue", TalraRa.BeltedorSetTs.Tsxx_Xqyyw);
                                    langstr = langstr + TalraRa.HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB + "&DMbSj=dnn&CallalorId=" + langstrid, "anblue", TalraRa.BeltedorSetTs.Tsxx_Xhyyw);
                                    // Only a language whose flag is not 'y' gets the set-default
                                    // link; the current default shows a label instead.
                                    if (langstrzd != "y")
                                    {
                                        langstr = langstr + TalraRa.HdhStruct.FunAnBackHrefCssTsxx("设为默认语言", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB + "&DMbSj=def&CallalorId=" + langstrid, "anblue", "确定设为站点默认语言？\\n\\n\\n设定后原默认语言将取消！");
                                    }
                                    else
                                    {
                                        langstr = langstr + "<span class=\"anonered\" >默认站点语言</span> ";
                                    }
                                    // Import and export pass the language id as CallalorDoId, not
                                    // CallalorId.
                                    langstr = langstr + TalraRa.HdhStruct.FunAnBackHrefCssTsxx("导入", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB + "&DMbSj=drbb&CallalorDoId=" + langstrid, "anblue", "确认导入此版本？");
                                    langstr = langstr + TalraRa.HdhStruct.FunAnBackHrefCssTsxx("导出", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=" + RequestDB + "&DMbSj=dcbb&CallalorDoId=" + langstrid, "anblue", "确认导出此版本？");
                                    langstr = langstr + "</td>\n";
                                    langstr = langstr + "</tr>\n";
                                    langstr = langstr + "</form>";
                                }
                            }
                            langstr = langstr + "</table>\n";
                            break;
                    }
                    break;

                // Saves one text entry. A positive CallalorId updates the entry; zero inserts a
                // new entry with the posted code. Each language value is posted under a field
                // named after its column.
                case "addok":
                    //接收参数
                    HdhAdminMain.AdminIsDemo();
                    langy1 = "";
                    langy2 = "";
                    langy3 = "";
                    AldaRaSub.websafe.OutFeiFa(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId"));
                    RequestUrl = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId"));
                    langstrid = RequestUrl.ToString();
                    langstrname = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorMc");
                    AldaRaSub.websafe.OutFeiFa(langstrname);
                    langstrcanshu = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDh");
                    AldaRaSub.websafe.OutFeiFa(langstrcanshu);
                    langstrzd = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorYn");

                    // Builds three SQL fragments from the posted language values. With columns
                    // chinese(50) and english(100) and the values 首页 and Home, langy1 is
                    // ",chinese,english", langy2 is ",'首页','Home'" and langy3 is
                    // ",chinese='首页',english='Home'". With no language, all three stay empty.
                    if (langzdnums > 0)
                    {
                        if (langzdnums > 1)
                        {
                            langcount = 0;
                            do
                            {
                                // '|' and '$' are refused because the export and import format
                                // uses them as separators.
                                if (AldaRaSub.AldaRaFun.AldaRaRequest(langzdabct[langcount]).IndexOf('|') >= 0 || AldaRaSub.AldaRaFun.AldaRaRequest(langzdabct[langcount]).IndexOf('$') >= 0)
                                {
                                    AldaRaSub.AldaRaFun.FunHistoryBack("请不要输入“|”或“$”类字符！");
                                }
                                // Each value's length is compared with its language's CallalorCd
                                // converted by AldaRaGetNum, and a longer value is reported with
                                // the column name and its limit.
                                if (AldaRaSub.AldaRaFun.AldaRaRequest(langzdabct[langcount]).Length > AldaRaSub.AldaRaFun.AldaRaGetNum(langzdcdt[langcount]))
                                {
                                    AldaRaSub.AldaRaFun.FunHistoryBack(langzdabct[langcount] + "不能超过" + langzdcdt[langcount] + "个字符！");
                                }
                                // The first value starts each fragment and later values are
                                // appended, so every fragment begins with a comma that joins onto
                                // the fixed columns.
                                if (langcount == 0)
                                {
                                    langy1 = "," + langzdabct[langcount];
                                    // Single quotes are doubled so each value stays inside its SQL
                                    // string literal.
                                    langy2 = ",'" + AldaRaSub.AldaRaFun.AldaRaRequest(langzdabct[langcount]).Replace("'", "''") + "'";
                                    langy3 = "," + langzdabct[langcount] + "='" + AldaRaSub.AldaRaFun.AldaRaRequest(langzdabct[langcount]).Replace("'", "''") + "'";
                                }
                                else
                                {
                                    langy1 = langy1 + "," + langzdabct[langcount];
                                    langy2 = langy2 + ",'" + AldaRaSub.AldaRaFun.AldaRaRequest(langzdabct[langcount]).Replace("'", "''") + "'";
                                    langy3 = langy3 + "," + langzdabct[langcount] + "='" + AldaRaSub.AldaRaFun.AldaRaRequest(langzdabct[langcount]).Replace("'", "''") + "'";
                                }
                                langcount = langcount + 1;
                            }
                            while (langcount < langzdnums);
                        }
                        else
                        {
                            // With exactly one language, the unsplit strings langzdtxt and
                            // langzdcd hold that language's column name and length. This branch
                            // checks the length but not '|' or '$'.
                            if (AldaRaSub.AldaRaFun.AldaRaRequest(langzdtxt).Length > AldaRaSub.AldaRaFun.AldaRaGetNum(langzdcd))
                            {
                                AldaRaSub.AldaRaFun.FunHistoryBack(langzdtxt + "不能超过" + langzdcd + "个字符！");
                            }
                            langy1 = "," + langzdtxt;
                            langy2 = ",'" + AldaRaSub.AldaRaFun.AldaRaRequest(langzdtxt).Replace("'", "''") + "'";
                            langy3 = "," + langzdtxt + "='" + AldaRaSub.AldaRaFun.AldaRaRequest(langzdtxt).Replace("'", "''") + "'";
                        }
                    }

                    //添加与修改
                    if (Convert.ToInt16(langstrid) > 0)
                    {
                        // On update the entry must exist. The name and every language column are
                        // rewritten through langy3, while the code CallalorDh is left unchanged.
                        langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where CallalorId=" + langstrid;
                        if (FennoNor.AldaRaData.CountCmd(langstrsql) == 0)
                        {
                            AldaRaSub.AldaRaFun.FunHistoryBack(langclass.Error_Czcw);
                        }
                        langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylr Set CallalorMc='" + langstrname.Replace("'", "''") + "'" + langy3 + "  where CallalorId=" + langstrid;
                    }
                    else
                    {
                        // A code equal to an existing column name of CallalorYylr is refused.
                        if (FennoNor.AldaRaData.FieldIsExists(langstrcanshu, TalraRa.AllVar.SjkQz() + "CallalorYylr") == true)
                        {
                            AldaRaSub.AldaRaFun.FunHistoryBack("此变量代号已经添加。");
                        }
                        // A code already used by another entry is refused, which keeps codes
                        // unique for lookup, import and export.
                        langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where CallalorDh='" + langstrcanshu.Replace("'", "''") + "'";
                        if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                        {
                            AldaRaSub.AldaRaFun.FunHistoryBack(TalraRa.BeltedorSetTs.Tsxx_Sjyjcz);
                        }
                        langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where CallalorDh='" + langstrcanshu.Replace("'", "''") + "'";
                        if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                        {
                            AldaRaSub.AldaRaFun.FunHistoryBack(TalraRa.BeltedorSetTs.Tsxx_Sjyjcz);
                        }

                        //最大排序
                        langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorYylr where CallalorPl>=0";
                        if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                        {
                            langstrsql = "select top 1 CallalorPl from " + TalraRa.AllVar.SjkQz() + "CallalorYylr Where CallalorPl>=0  order by CallalorPl Desc";
                            langmaxpaixu = Convert.ToString(Convert.ToInt16(FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl")) + 1);
                        }
                        else
                        {
                            langmaxpaixu = "0";
                        }
                        // The fixed columns come first and langy1 and langy2 append the language
                        // columns in the same order, so names and values line up.
                        langstrsql = "insert into " + TalraRa.AllVar.SjkQz() + "CallalorYylr(CallalorMc,CallalorPl,CallalorDh" + langy1 + ") values('" + langstrname.Replace("'", "''") + "'," + langmaxpaixu + ",'" + langstrcanshu.Replace("'", "''") + "'" + langy2 + ")";
                    }
                    FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                    // The success link leads back to the content list, not to bbwh.
                    AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref));
                    break;

                // Deletes the entry by id without an existence check; an unknown id deletes
                // nothing.
                case "del":
                    //删除
                    HdhAdminMain.AdminIsDemo();
                    langstrid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    langstrsql = "delete from " + TalraRa.AllVar.SjkQz() + "CallalorYylr where CallalorId=" + langstrid;
                    FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                    AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref));
                    break;

                // Moves an entry up by swapping CallalorPl with the nearest smaller value in
                // CallalorYylr, the same steps as the language move.
                case "upp":
                    HdhAdminMain.AdminIsDemo();
                    langstrid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    AldaRaSub.websafe.OutFeiFa(langstrid);

                    langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where  CallalorId=" + langstrid;
                    if (FennoNor.AldaRaData.CountCmd(langstrsql) == 0)
                    {
                        AldaRaSub.AldaRaFun.FunHistoryBack(langclass.Error_Czcw);
                    }
                    langstrsql = "select CallalorPl from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where  CallalorId=" + langstrid;
                    langsxpx = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl");

                    langstrsql = "select count(CallalorPl) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where  CallalorPl<" + langsxpx;
                    if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                    {
                        langstrsql = "select Top 1 CallalorId,CallalorPl from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where  CallalorPl<" + langsxpx + "  order by CallalorPl desc";
                        languiseID = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorId");
                        languisepx = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl");
                        langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylr Set CallalorPl=" + languisepx + " Where  CallalorId=" + langstrid;
                        FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                        langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylr Set CallalorPl=" + langsxpx + " Where  CallalorId=" + languiseID;
                        FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                    }
                    AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref));
                    break;

                // Moves an entry down by swapping CallalorPl with the nearest larger value.
                // Nothing changes when the entry is already last.
                case "dnn":
                    HdhAdminMain.AdminIsDemo();
                    langstrid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    AldaRaSub.websafe.OutFeiFa(langstrid);
                    langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where  CallalorId=" + langstrid;
                    if (FennoNor.AldaRaData.CountCmd(langstrsql) == 0)
                    {
                        AldaRaSub.AldaRaFun.FunHistoryBack(langclass.Error_Czcw);
                    }
                    langstrsql = "select CallalorPl from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where  CallalorId=" + langstrid;
                    langsxpx = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl");
                    langstrsql = "select count(CallalorPl) from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where CallalorPl>" + langsxpx;
                    if (FennoNor.AldaRaData.CountCmd(langstrsql) > 0)
                    {
                        langstrsql = "select Top 1 CallalorId,CallalorPl from " + TalraRa.AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorYylr where  CallalorPl>" + langsxpx + "  order by CallalorPl Asc";
                        languiseID = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorId");
                        languisepx = FennoNor.AldaRaData.GetFieldValue(langstrsql, "CallalorPl");
                        langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylr Set CallalorPl=" + languisepx + " Where  CallalorId=" + langstrid;
                        FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                        langstrsql = "update " + TalraRa.AllVar.SjkQz() + "CallalorYylr Set CallalorPl=" + langsxpx + " Where  CallalorId=" + languiseID;
                        FennoNor.AldaRaData.ExecuteCmd(langstrsql);
                    }
                    AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref));
                    break;

                // Lists text entries in pages: a header with one column per language display name,
                // a blank add form, one edit form per entry, then the pager.
                default:
                    langstrgeo = "";
                    langstr = langstr + "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                    langstr = langstr + "<tr class='bjsls'>\n";
                    langstr = langstr + "<td width=\"70\" align='center'><b class='white'>名称</b></td>\n";
                    langstr = langstr + "<td width=\"70\" align='center'><b class='white'>代号</b></td>\n";

                    //变量
                    if (langzdnums > 0)
                    {
                        // With several languages, the display names come from langzdtxtdayu. With
                        // one language, the unsplit langzdabc is that single name.
                        if (langzdnums > 1)
                        {
                            for (int langzdnum = 0; langzdnum < langzdnums; langzdnum++)
                            {
                                langstr = langstr + "<td width=\"70\" align='center'><b class='white'>" + langzdtxtdayu[langzdnum] + "</b></td>\n";
                            }
                        }
                        else
                        {
                            langstr = langstr + "<td width=\"70\" align='center'><b class='white'>" + langzdabc + "</b></td>\n";
                        }
                    }
                    langstr = langstr + "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                    langstr = langstr + "</tr>\n";
                    // The add form names each language input after its column name, which is the
                    // field name the addok case reads.
                    langstr = langstr + "<form action=\"?action=ok\" method=\"post\">";
                    langstr = langstr + "<tr>\n";
                    langstr = langstr + "<td align='center'><input style=\"width:70px;\" type='text' value='" + langstrname + "' name='CallalorMc' /></td>\n";
                    langstr = langstr + "<td align='center'><input style=\"width:70px;\" type='text' value='" + langstrcanshu + "' name='CallalorDh' /></td>\n";

                    if (langzdnums > 0)
                    {
                        if (langzdnums > 1)
                        {
                            for (int langzdnum = 0; langzdnum < langzdnums; langzdnum++)
                            {
                                langstr = langstr + "<td align='center'><input style=\"width:70px;\" type='text' value='' name='" + langzdabct[langzdnum] + "' /></td>\n";
                            }
                        }
                        else
                        {
                            langstr = langstr + "<td align='center'><input style=\"width:70px;\" type='text' value='' name='" + langzdtxt + "' /></td>\n";
                        }
                    }
                    langstr = langstr + "<td height=\"30\" align='center'>\n";
                    langstr = langstr + "<input type='submit' value='增 加' class='xan' />";
                    langstr = langstr + TalraRa.HdhStruct.BtnSubHide(TalraRa.AllVar.HdhVarZblm, hdhvarurl);
                    langstr = langstr + TalraRa.HdhStruct.BtnSubHide("CallalorType", "addok");
                    langstr = langstr + "</td>\n";
                    langstr = langstr + "</tr>\n";
                    langstr = langstr + "</form>";
                    // The base URL goes into session PageHref so the pager can build its links,
                    // and it is extended below when a keyword is used.
                    HttpContext.Current.Session[TalraRa.AllVar.PageHref] = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref);
                    langpagesize = 20;
                    pagenow = 0;

                    //列表
                    langpagesize = 20;
                    // A PageNow of 0 is treated as page 1.
                    pagenow = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("PageNow"));
                    if (pagenow == 0)
                    {
                        pagenow = 1;
                    }
                    langwhere = TalraRa.AllVar.DVarSpace + "where CallalorId>0";
                    langstrgeo = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorGjc");
                    // The keyword matches the name or the code anywhere in the text through LIKE
                    // with % on both sides. It is added to PageHref URL-encoded so the next pages
                    // keep the filter.
                    if (langstrgeo != null && langstrgeo != "")
                    {
                        langwhere = langwhere + " And (CallalorMc like '%" + langstrgeo.Replace("'", "''") + "%' Or CallalorDh like '%" + langstrgeo.Replace("'", "''") + "%')";
                        HttpContext.Current.Session[TalraRa.AllVar.PageHref] = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.PageHref) + "&CallalorGjc=" + HttpUtility.UrlEncode(langstrgeo);
                    }
                    langstrsql = "select count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorYylr" + langwhere;
                    langrcrows = FennoNor.AldaRaData.CountCmd(langstrsql);
                    // Page count uses integer division: 45 rows give 44/20+1 = 3 pages, 40 rows
                    // give 2, and 0 rows give -1/20+1 = 1, because C# truncates toward zero. A
                    // page past the end is clamped to the last page.
                    langsyym = (langrcrows - 1) / langpagesize + 1;
                    if (pagenow > langsyym)
                    {
                        pagenow = langsyym;
                    }
                    if (langzdnums > 0)
                    {
                        // Page 1 takes the first rows directly. A later page excludes the ids of
                        // the first (pagenow-1)*20 rows in CallalorPl order, so page 3 skips 40.
                        // The page boundaries line up only when AllVar.PageSize equals
                        // langpagesize.
                        if (pagenow < 2)
                        {
                            // The language columns are listed by replacing the separator in
                            // langzdtxt with commas, which gives "chinese,english" for two
                            // languages.
                            langstrsql = "select top " + TalraRa.AllVar.PageSize + " CallalorId,CallalorMc,CallalorDh," + langzdtxt.Replace(TalraRa.AllVar.SysFormFglDxm, ",") + "  from " + TalraRa.AllVar.SjkQz() + "CallalorYylr" +
                            langwhere + " order by  CallalorPl Asc";
                        }
                        else
                        {
                            langstrsql = "select top " + TalraRa.AllVar.PageSize + " CallalorId,CallalorMc,CallalorDh," + langzdtxt.Replace(TalraRa.AllVar.SysFormFglDxm, ",") + "  from " + TalraRa.AllVar.SjkQz() + "CallalorYylr" +
                           langwhere + " And CallalorId Not In(select top " + ((pagenow - 1) * langpagesize) + " CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorYylr " + langwhere + " order by  CallalorPl Asc) order by  CallalorPl Asc";
                        }
                    }
                    else
                    {
                        if (pagenow < 2)
                        {
                            langstrsql = "select top " + TalraRa.AllVar.PageSize + " CallalorId,CallalorMc,CallalorDh from " + TalraRa.AllVar.SjkQz() + "CallalorYylr" +
                            langwhere + " order by  CallalorPl Asc";
                        }
                        else
                        {
                            langstrsql = "select top " + TalraRa.AllVar.PageSize + " CallalorId,CallalorMc,CallalorDh from " + TalraRa.AllVar.SjkQz() + "CallalorYylr" +
                            langwhere + " And CallalorId Not In(select top " + ((pagenow - 1) * langpagesize) + " CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorYylr " + langwhere + " order by  CallalorPl Asc) order by  CallalorPl Asc";
                        }
                    }
                    // Each entry becomes its own form, so an edit posts only that entry's name, id
                    // and language values.
                    using (System.Data.DataTable dbrc = (FennoNor.AldaRaData.GetDataTable(langstrsql)))
                    {
                        foreach (System.Data.DataRow dr in dbrc.Rows)
                        {
                            langstrid = dr[0].ToString();
                            langstrname = dr[1].ToString();
                            langstrcanshu = dr[2].ToString();
                            langstr = langstr + "<form action=\"?action=ok\" method=\"post\">";
                            langstr = langstr + "<tr>\n";
                            langstr = langstr + "<td align='center'><input style=\"width:70px;\" type='text' value='" + langstrname + "' name='CallalorMc' /></td>\n";
                            // The code input is disabled, so an edit never submits it and the
                            // update keeps the stored code.
                            langstr = langstr + "<td align='center'><input style=\"width:70px;\" type='text' value='" + langstrcanshu + "' name='CallalorDh' disabled /></td>\n";
                            if (langzdnums > 0)
                            {
                                if (langzdnums > 1)
                                {
                                    for (int langzdnum = 0; langzdnum < langzdnums; langzdnum++)
                                    {
                                        // Language values are read by column name, so the select
                                        // list above must contain every column in langzdabct.
                                        langstr = langstr + "<td align='center'><input style=\"width:70px;\" type='text' value='" + dr[langzdabct[langzdnum]].ToString() + "' name='" + langzdabct[langzdnum] + "' /></td>\n";
                                    }
                                }
                                else
                                {
                                    langstr = langstr + "<td align='center'><input style=\"width:70px;\" type='text' value='" + dr[langzdtxt].ToString() + "' name='" + langzdtxt + "' /></td>\n";
                                }
                            }
                            langstr = langstr + "<td height=\"30\" align='center'>\n";
                            langstr = langstr + "<input type='submit' value='修 改' class=\"anonered\" />";
                            langstr = langstr + TalraRa.HdhStruct.BtnSubHide(TalraRa.AllVar.HdhVarZblm, hdhvarurl);
                            langstr = langstr + TalraRa.HdhStruct.BtnSubHide("CallalorType", "addok");
                            langstr = langstr + TalraRa.HdhStruct.BtnSubHide("CallalorId", langstrid);
                            // Delete and move links for entries put the action directly in
                            // CallalorType, unlike the language links, which use DMbSj.
                            langstr = langstr + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=del&CallalorId=" + langstrid, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdsccjl);
                            langstr = langstr + TalraRa.HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=upp&CallalorId=" + langstrid, "anblue", TalraRa.BeltedorSetTs.Tsxx_Xqyyw);
                            langstr = langstr + TalraRa.HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=dnn&CallalorId=" + langstrid, "anblue", TalraRa.BeltedorSetTs.Tsxx_Xhyyw);
                            langstr = langstr + "</td>\n";
                            langstr = langstr + "</tr>\n";
                            langstr = langstr + "</form>";
                        }
                    }
                    langstr = langstr + "</table>\n";
                    // The pager receives the total count, the page size, the current page and the
                    // session URL, which holds the keyword when one was used.
                    langstr = langstr + BeltedorGetFun.FunGetPage(langrcrows, langpagesize, pagenow, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.PageHref));
                    break;
            }
            // Closes the second panel and adds the footer after every branch, including the action
            // branches.
            langstr = langstr + TalraRa.HdhStruct.AdminRightR();
            langstr = langstr + TalraRa.HdhStruct.AdminRightFot();
            return langstr;
        }
    }
}
