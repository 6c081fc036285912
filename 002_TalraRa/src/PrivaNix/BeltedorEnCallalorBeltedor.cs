/*
 * Loads one site-settings row, plus the file names of its two linked templates and the current
 * admin's role, and keeps the result in the session so later requests copy it instead of querying
 * again. setCallalorBeltedorValue first checks the session copy. It then either rebuilds that copy
 * from the database or refreshes only its admin part, stores it back, and copies every field onto
 * the calling instance. The constructor gives every field a non-null default, so an object is
 * usable even when no row is found. getSql builds a similar query narrowed to one site language,
 * resolving the language through a parameterized lookup first so only an integer and a fixed
 * letter reach the returned text.
 */
using System;
using System.Data;
using System.Web;
using AldaRaSub;
using FennoNor;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 网站配置(站点信息取配置信息，用的地方太多了，所以暂且简便处理)
    /// </summary>
    public partial class BeltedorEnCallalorBeltedor
    {
        /// <summary>
        /// Loads the site settings for the given CallalorWxUser, at most once per session, and copies
        /// them onto this instance. Passing anything other than "n" as ClearSession drops the
        /// session copy first, so the database is read again.
        /// </summary>
        public void setCallalorBeltedorValue(string WxUser = "y",string ClearSession="n")
        {
            // The comparison is ordinal and case-sensitive, so any value except the exact string
            // "n" clears the cached copy, including null and "N".
            if (ClearSession != "n")
            {
                // Clearing the entry before the read below is what forces the database query;
                // doing it after the read would leave the old copy in use for this call.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesAdminBeltedorEnCallalorBeltedor, null);
            }
            // The session key has no WxUser part. A copy cached for one WxUser is therefore
            // returned on later calls that pass another WxUser, until the entry is cleared.
            var BeltedorEnCallalorBeltedor = AldaRaFun.AldaRaGetSesValObject<BeltedorEnCallalorBeltedor>(AllVar.SesAdminBeltedorEnCallalorBeltedor);
            // Three cases force work: no cached copy, a copy whose Glcy has Id 0, or a copy whose
            // admin role is blank. Only the first reads the settings row; the other two refresh
            // the admin part in the else branch. The null test must stay first in the || chain so
            // the member reads never run on a null copy. Trim also needs a non-null role, which
            // the constructor's "" default gives.
            if (BeltedorEnCallalorBeltedor == null || BeltedorEnCallalorBeltedor.Glcy.Id.Equals(0) || BeltedorEnCallalorBeltedor.BeltedorGetAdminRole.Trim().Length.Equals(0))
            {
                //获取缓存为空，重写获取
                if (BeltedorEnCallalorBeltedor == null)
                {
                    // A new object starts with the constructor defaults, and those remain on every
                    // field the row does not overwrite.
                    BeltedorEnCallalorBeltedor = new BeltedorEnCallalorBeltedor();

                    #region 管理平台配置
                    // setValue runs on this instance's Glcy, not on the new object's. It must come
                    // before the role is read on the next line. The constructor creates Glcy, so a
                    // newly built instance has one to call it on.
                    Glcy.setValue("", "Admin");
                    // The role is copied before the query, so the cached object carries the admin
                    // role whether or not a settings row exists.
                    BeltedorEnCallalorBeltedor.BeltedorGetAdminRole = Glcy.BeltedorGetAdminRole;

                    // Null becomes empty and each single quote is doubled. For example, a'b is
                    // placed in the SQL text as 'a''b' and stays one literal.
                    string strWxUser = (WxUser ?? "").Replace("'", "''");
                    string strSql = "select * from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + strWxUser + "'";
                    // The two left joins on CallalorXtmb, aliased pcb and sjb, add the CallalorWj
                    // file name of the CallalorPcMb template and of the CallalorSjMb template as
                    // CallalorPcMbbm and CallalorSjMbbm. Because they are left joins, a settings
                    // row with no matching template still comes back, with those two columns null.
                    // No language filter is applied here, unlike getSql.
                    strSql = @"
                    select zpz.*
                    ,pcb.CallalorWj as  CallalorPcMbbm
                    ,sjb.CallalorWj as CallalorSjMbbm
                    from
                    (
                     " + AllVar.SjkQz() + @"CallalorBeltedor zpz
                     left join " + AllVar.SjkQz() + @"CallalorXtmb pcb on zpz.CallalorPcMb=pcb.CallalorId
                    )
                    left join " + AllVar.SjkQz() + @"CallalorXtmb sjb on zpz.CallalorSjMb=sjb.CallalorId
                    where CallalorWxUser='" + strWxUser + @"'
                    ";

                    // The using block disposes the DataTable once the fields are copied out; the
                    // copied strings do not depend on it.
                    using (System.Data.DataTable dtBeltedor = FennoNor.AldaRaData.GetDataTable(strSql))
                    {
                        // With no matching row, the field copies and the Glcy assignment below are
                        // skipped, yet the object is still stored in the session at the end of the
                        // branch. It then keeps CallalorId "0", CallalorCss "1" and its
                        // constructor Glcy, while its role was already copied above.
                        if (dtBeltedor.Rows.Count > 0)
                        {
                            System.Data.DataRow ddrBeltedor;
                            // Only the first row is used if several rows share the same
                            // CallalorWxUser.
                            ddrBeltedor = dtBeltedor.Rows[0];
                            // Each column is read by name through the DataRow indexer, which
                            // throws for a name the result lacks. Renaming a column in
                            // CallalorBeltedor or in the select list therefore breaks the matching
                            // line here.
                            BeltedorEnCallalorBeltedor.CallalorId = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorId"]);
                            BeltedorEnCallalorBeltedor.CallalorGs = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorGs"]);
                            BeltedorEnCallalorBeltedor.CallalorBt = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorBt"]);
                            BeltedorEnCallalorBeltedor.CallalorGjc = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorGjc"]);
                            BeltedorEnCallalorBeltedor.CallalorMs = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorMs"]);
                            BeltedorEnCallalorBeltedor.CallalorJym = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorJym"]);

                            BeltedorEnCallalorBeltedor.CallalorLogo = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorLogo"]);
                            BeltedorEnCallalorBeltedor.CallalorDemo = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorDemo"]);
                            BeltedorEnCallalorBeltedor.CallalorSjLogo = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorSjLogo"]);
                            BeltedorEnCallalorBeltedor.CallalorSjMb = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorSjMb"]);

                            BeltedorEnCallalorBeltedor.CallalorWxAbout = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorWxAbout"]);
                            BeltedorEnCallalorBeltedor.CallalorWxUser = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorWxUser"]);
                            BeltedorEnCallalorBeltedor.CallalorPcMb = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorPcMb"]);
                            BeltedorEnCallalorBeltedor.CallalorSsMl = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorSsMl"]);
                            BeltedorEnCallalorBeltedor.CallalorMusic = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorMusic"]);

                            BeltedorEnCallalorBeltedor.CallalorMainSite = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorMainSite"]);

                            BeltedorEnCallalorBeltedor.CallalorPcJt = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorPcJt"]);
                            BeltedorEnCallalorBeltedor.CallalorQdjf = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorQdjf"]);
                            BeltedorEnCallalorBeltedor.CallalorSjHyTbj = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorSjHyTbj"]);
                            BeltedorEnCallalorBeltedor.CallalorSjHybjt = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorSjHybjt"]);
                            BeltedorEnCallalorBeltedor.CallalorSjHdbjt = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorSjHdbjt"]);
                            BeltedorEnCallalorBeltedor.CallalorMgc = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorMgc"]);

                            BeltedorEnCallalorBeltedor.Warrant = AldaRaFun.AldaRaObjectToString(ddrBeltedor["Warrant"]);
                            BeltedorEnCallalorBeltedor.EmailAddr = AldaRaFun.AldaRaObjectToString(ddrBeltedor["EmailAddr"]);
                            BeltedorEnCallalorBeltedor.EmailUser = AldaRaFun.AldaRaObjectToString(ddrBeltedor["EmailUser"]);
                            BeltedorEnCallalorBeltedor.EmailPwd = AldaRaFun.AldaRaObjectToString(ddrBeltedor["EmailPwd"]);
                            BeltedorEnCallalorBeltedor.EmailSmtp = AldaRaFun.AldaRaObjectToString(ddrBeltedor["EmailSmtp"]);
                            BeltedorEnCallalorBeltedor.EmailSender = AldaRaFun.AldaRaObjectToString(ddrBeltedor["EmailSender"]);
                            BeltedorEnCallalorBeltedor.CallalorFjzs = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorFjzs"]);
                            BeltedorEnCallalorBeltedor.EmailReceive = AldaRaFun.AldaRaObjectToString(ddrBeltedor["EmailReceive"]);
                            BeltedorEnCallalorBeltedor.CallalorJtml = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorJtml"]);


                            BeltedorEnCallalorBeltedor.CallalorGlyJc = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorGlyJc"]);
                            BeltedorEnCallalorBeltedor.CallalorGlyDl = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorGlyDl"]);
                            BeltedorEnCallalorBeltedor.CallalorCss = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorCss"]);


                            BeltedorEnCallalorBeltedor.CallalorHyJc = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorHyJc"]);
                            BeltedorEnCallalorBeltedor.CallalorHyDl = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorHyDl"]);
                            BeltedorEnCallalorBeltedor.CallalorHcml = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorHcml"]);
                            // CallalorHcsj is the only numeric field. The column value is turned
                            // into a string and then into a number, so null and empty values take
                            // whatever AldaRaGetNum returns for them.
                            BeltedorEnCallalorBeltedor.CallalorHcsj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorHcsj"]));
                            BeltedorEnCallalorBeltedor.CallalorYymk = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorYymk"]);
                            BeltedorEnCallalorBeltedor.CallalorSj = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorSj"]);

                            // These two values come from the join aliases, not from the
                            // CallalorBeltedor table, and hold the CallalorWj of the linked
                            // template rows.
                            BeltedorEnCallalorBeltedor.CallalorPcMbbm = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorPcMbbm"]);
                            BeltedorEnCallalorBeltedor.CallalorSjMbbm = AldaRaFun.AldaRaObjectToString(ddrBeltedor["CallalorSjMbbm"]);


                            #endregion

                            // The session copy takes this instance's Glcy, which setValue filled
                            // above.
                            BeltedorEnCallalorBeltedor.Glcy = Glcy;
                        }
                    }
                }
                else
                {
                    #region 管理平台配置
                    // As above, setValue runs before the role is read, so the role copied here is
                    // the logged-in admin's.
                    Glcy.setValue("", "Admin");
                    // Only the admin part is refreshed here. The site fields cached earlier are
                    // kept, so a changed settings row is not picked up until ClearSession is used.
                    BeltedorEnCallalorBeltedor.BeltedorGetAdminRole = Glcy.BeltedorGetAdminRole;
                    BeltedorEnCallalorBeltedor.Glcy = Glcy;
                    #endregion
                }

                // The copy is saved back on both paths of the branch, including the no-row case.
                // The next call then finds a copy and skips the query unless its Glcy or role test
                // fails.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesAdminBeltedorEnCallalorBeltedor, BeltedorEnCallalorBeltedor);
            }


            // Reached on both the cached and the freshly loaded path. Each field of the session
            // copy is copied onto this instance, so callers read the settings from the object they
            // called.
            CallalorId = BeltedorEnCallalorBeltedor.CallalorId;
            CallalorGs = BeltedorEnCallalorBeltedor.CallalorGs;
            CallalorBt = BeltedorEnCallalorBeltedor.CallalorBt;
            CallalorGjc = BeltedorEnCallalorBeltedor.CallalorGjc;
            CallalorMs = BeltedorEnCallalorBeltedor.CallalorMs;
            CallalorJym = BeltedorEnCallalorBeltedor.CallalorJym;
            CallalorLogo = BeltedorEnCallalorBeltedor.CallalorLogo;
            CallalorDemo = BeltedorEnCallalorBeltedor.CallalorDemo;
            CallalorSjLogo = BeltedorEnCallalorBeltedor.CallalorSjLogo;
            CallalorSjMb = BeltedorEnCallalorBeltedor.CallalorSjMb;
            CallalorWxAbout = BeltedorEnCallalorBeltedor.CallalorWxAbout;
            CallalorWxUser = BeltedorEnCallalorBeltedor.CallalorWxUser;
            CallalorPcMb = BeltedorEnCallalorBeltedor.CallalorPcMb;
            CallalorSsMl = BeltedorEnCallalorBeltedor.CallalorSsMl;
            CallalorMusic = BeltedorEnCallalorBeltedor.CallalorMusic;
            CallalorMainSite = BeltedorEnCallalorBeltedor.CallalorMainSite;
            CallalorPcJt = BeltedorEnCallalorBeltedor.CallalorPcJt;
            CallalorQdjf = BeltedorEnCallalorBeltedor.CallalorQdjf;
            CallalorSjHyTbj = BeltedorEnCallalorBeltedor.CallalorSjHyTbj;
            CallalorSjHybjt = BeltedorEnCallalorBeltedor.CallalorSjHybjt;
            CallalorSjHdbjt = BeltedorEnCallalorBeltedor.CallalorSjHdbjt;
            CallalorMgc = BeltedorEnCallalorBeltedor.CallalorMgc;
            Warrant = BeltedorEnCallalorBeltedor.Warrant;
            EmailAddr = BeltedorEnCallalorBeltedor.EmailAddr;
            EmailUser = BeltedorEnCallalorBeltedor.EmailUser;
            EmailPwd = BeltedorEnCallalorBeltedor.EmailPwd;
            EmailSmtp = BeltedorEnCallalorBeltedor.EmailSmtp;
            EmailSender = BeltedorEnCallalorBeltedor.EmailSender;
            CallalorFjzs = BeltedorEnCallalorBeltedor.CallalorFjzs;
            EmailReceive = BeltedorEnCallalorBeltedor.EmailReceive;
            CallalorJtml = BeltedorEnCallalorBeltedor.CallalorJtml;
            CallalorGlyJc = BeltedorEnCallalorBeltedor.CallalorGlyJc;
            CallalorGlyDl = BeltedorEnCallalorBeltedor.CallalorGlyDl;
            CallalorCss = BeltedorEnCallalorBeltedor.CallalorCss;
            CallalorHyJc = BeltedorEnCallalorBeltedor.CallalorHyJc;
            CallalorHyDl = BeltedorEnCallalorBeltedor.CallalorHyDl;
            CallalorHcml = BeltedorEnCallalorBeltedor.CallalorHcml;
            // The value is passed through AldaRaGetNum again on the way out of the session
            // copy.
            CallalorHcsj = AldaRaFun.AldaRaGetNum(BeltedorEnCallalorBeltedor.CallalorHcsj);
            CallalorYymk = BeltedorEnCallalorBeltedor.CallalorYymk;
            CallalorSj = BeltedorEnCallalorBeltedor.CallalorSj;
            BeltedorGetAdminRole = BeltedorEnCallalorBeltedor.BeltedorGetAdminRole;
            CallalorPcMbbm = BeltedorEnCallalorBeltedor.CallalorPcMbbm;
            CallalorSjMbbm = BeltedorEnCallalorBeltedor.CallalorSjMbbm;
            // Glcy is taken from the session copy, so this instance ends with that Glcy even on
            // the cached path, where setValue was not called.
            Glcy = BeltedorEnCallalorBeltedor.Glcy;
        }

        //网站配置文件

        //供`CallalorId`
        public string CallalorId { get; set; }
        //供`CallalorGs`
        public string CallalorGs { get; set; }
        //供`CallalorBt`
        public string CallalorBt { get; set; }
        //供`CallalorGjc`
        public string CallalorGjc { get; set; }
        //供`CallalorMs`
        public string CallalorMs { get; set; }
        //供`CallalorJym`
        public string CallalorJym { get; set; }
        //供`CallalorLogo`
        public string CallalorLogo { get; set; }
        //供`CallalorDemo`
        public string CallalorDemo { get; set; }
        //供`CallalorSjLogo`
        public string CallalorSjLogo { get; set; }
        //供`CallalorSjMb`
        public string CallalorSjMb { get; set; }
        //供`CallalorWxAbout`
        public string CallalorWxAbout { get; set; }
        //供`CallalorWxUser`
        public string CallalorWxUser { get; set; }
        //供`CallalorPcMb`
        public string CallalorPcMb { get; set; }
        //供`CallalorSsMl`
        public string CallalorSsMl { get; set; }
        //供`CallalorMusic`
        public string CallalorMusic { get; set; }

        //供`CallalorMainSite`
        public string CallalorMainSite { get; set; }
        //供`CallalorPcJt`
        public string CallalorPcJt { get; set; }
        //供`CallalorQdjf`
        public string CallalorQdjf { get; set; }
        //供`CallalorSjHyTbj`
        public string CallalorSjHyTbj { get; set; }
        //供`CallalorSjHybjt`
        public string CallalorSjHybjt { get; set; }

        //供`CallalorSjHdbjt`
        public string CallalorSjHdbjt { get; set; }
        //供`CallalorMgc`
        public string CallalorMgc { get; set; }



        //供`Warrant`
        public string Warrant { get; set; }
        //供`EmailAddr`
        public string EmailAddr { get; set; }
        //供`EmailUser`
        public string EmailUser { get; set; }
        //供`EmailPwd`
        public string EmailPwd { get; set; }
        //供`EmailSmtp`
        public string EmailSmtp { get; set; }
        //供`EmailSender`
        public string EmailSender { get; set; }

        //供`CallalorFjzs`
        public string CallalorFjzs { get; set; }
        //供`EmailReceive`
        public string EmailReceive { get; set; }
        //供`CallalorJtml`
        public string CallalorJtml { get; set; }
        //供`CallalorGlyJc`
        public string CallalorGlyJc { get; set; }

        //供`CallalorGlyDl`
        public string CallalorGlyDl { get; set; }
        //供`CallalorCss`
        public string CallalorCss { get; set; }


        //供`CallalorHyJc`
        public string CallalorHyJc { get; set; }
        //供`CallalorHyDl`
        public string CallalorHyDl { get; set; }
        //供`CallalorHcml`
        public string CallalorHcml { get; set; }

        //供`CallalorHcsj`
        public int CallalorHcsj { get; set; }
        //供`CallalorYymk`
        public string CallalorYymk { get; set; }
        //供`CallalorSj`（站点配置行的发布时间）
        public string CallalorSj { get; set; }

        //供`BeltedorGetAdminRole`
        public string BeltedorGetAdminRole { get; set; }

        //供`CallalorPcMbbm`
        public string CallalorPcMbbm { get; set; }
        //供`CallalorSjMbbm`
        public string CallalorSjMbbm { get; set; }

        /// <summary>
        /// Holds the Id and BeltedorGetAdminRole that the cache test in setCallalorBeltedorValue
        /// checks; setValue("", "Admin") fills it there.
        /// </summary>
        public BeltedorEnCallalorGlcy Glcy { get; set; }

        /// <summary>
        /// Every string starts non-null, so callers can trim or compare without null checks.
        /// CallalorId "0" and CallalorCss "1" are the only non-empty defaults.
        /// </summary>
        public BeltedorEnCallalorBeltedor()
        {
            //网站配置文件
            CallalorId = "0";
            CallalorGs = "";
            CallalorBt = "";
            CallalorGjc = "";
            CallalorMs = "";
            CallalorJym = "";
            CallalorLogo = "";
            CallalorDemo = "";
            CallalorSjLogo = "";
            CallalorSjMb = "";
            CallalorWxAbout = "";
            CallalorWxUser = "";
            CallalorPcMb = "";
            CallalorSsMl = "";
            CallalorMusic = "";
            CallalorMainSite = "";
            CallalorPcJt = "";
            CallalorQdjf = "";
            CallalorSjHyTbj = "";
            CallalorSjHybjt = "";
            CallalorSjHdbjt = "";
            CallalorMgc = "";
            Warrant = "";
            EmailAddr = "";
            EmailUser = "";
            EmailPwd = "";
            EmailSmtp = "";
            EmailSender = "";
            CallalorFjzs = "";
            EmailReceive = "";
            CallalorJtml = "";
            CallalorGlyJc = "";
            CallalorGlyDl = "";
            CallalorCss = "1";
            CallalorHyJc = "";
            CallalorHyDl = "";
            CallalorHcml = "";
            CallalorHcsj = 0;
            CallalorYymk = "";
            CallalorSj = "";
            BeltedorGetAdminRole = "";
            CallalorPcMbbm = "";
            CallalorSjMbbm = "";
            // Created here so setCallalorBeltedorValue can call Glcy.setValue and read Glcy.Id on
            // a new instance without a null test.
            Glcy = new BeltedorEnCallalorGlcy();
        }

        /// <summary>
        /// The settings row of one site language (CallalorYydh) and CallalorWxUser, with the
        /// template file names joined as setCallalorBeltedorValue reads them. The caller runs the text
        /// as it is, so it holds no value: the language is named by its CallalorYysz row number and
        /// WxUser is one of the fixed values "y"/"n".
        /// </summary>
        public static string getSql(string CallalorYydh, string WxUser = "y")
        {
            // The language code is bound as parameter @p0 (null is passed as empty), and only its
            // CallalorYyid number comes back, turned into an int by AldaRaGetNum. The text below
            // embeds that int, not the caller's string.
            int yyid = AldaRaFun.AldaRaGetNum(FennoNor.AldaRaData.GetFieldValue("select CallalorYyid from " + AllVar.SjkQz() + "CallalorYysz where CallalorYydh=@p0", "CallalorYyid", CallalorYydh ?? ""));
            // WxUser is narrowed to a fixed literal: "n" stays 'n', and any other value, null
            // included, becomes 'y'. The subquery turns yyid back into a CallalorYydh code. If no
            // CallalorYysz row has that id, the subquery gives no value, the equality is never
            // true, and the query returns no rows. The joins and alias columns match the query in
            // setCallalorBeltedorValue, so the rows carry the same column names.
            return @"select zpz.*,pcb.CallalorWj as CallalorPcMbbm,sjb.CallalorWj as CallalorSjMbbm from (" + AllVar.SjkQz() + @"CallalorBeltedor zpz
                left join " + AllVar.SjkQz() + @"CallalorXtmb pcb on zpz.CallalorPcMb=pcb.CallalorId)
                left join " + AllVar.SjkQz() + @"CallalorXtmb sjb on zpz.CallalorSjMb=sjb.CallalorId
                where zpz.CallalorWxUser='" + (WxUser == "n" ? "n" : "y") + "' and zpz.CallalorYydh=(select CallalorYydh from " + AllVar.SjkQz() + "CallalorYysz where CallalorYyid=" + yyid + ")";
        }
    }
}
