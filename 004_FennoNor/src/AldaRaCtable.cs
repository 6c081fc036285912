using System;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using FennoNor;
namespace AldaRaSub
{
    /// <summary>
    /// Builds the site database at installation. HdhDoDef.AldaRaStart calls CreateMainSetFileData
    /// when the settings table is missing, and HdhDoDef.DoDefNow calls DoSql and CreateDefaultDate
    /// at that first request and again on every ?HdhInstall=aldara, so both skip what exists.
    /// The tables are the statements of the embedded AldaRaCtable.sql (SQLite form).
    /// </summary>
    public class AldaRaCtable
    {
        /// <summary>
        /// Makes the store the tables go into: the database folder and, for SQLite, the database
        /// file (AldaRaAccessName), and the folder the data layer writes its error files to.
        /// </summary>
        public static void CreateMainSetFileData()
        {
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            if (main.AldaRaDataType == "3")
            {
                string file = HttpContext.Current.Server.MapPath(main.AldaRaAccessName);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                if (!File.Exists(file)) SQLiteConnection.CreateFile(file);
            }
            Directory.CreateDirectory(HttpContext.Current.Server.MapPath("~/upfiles/error/"));
        }

        /// <summary>
        /// Creates every table of AldaRaCtable.sql that does not exist yet, named with the given
        /// prefix, in the key and date forms of the database type (HdhSqlAcsFun: 3 SQLite,
        /// 2 Access, otherwise SQL Server).
        /// </summary>
        public static void DoSql(string prefix, string dataType)
        {
            string sqlText;
            using (Stream s = typeof(AldaRaCtable).Assembly.GetManifestResourceStream("AldaRaCtable.sql"))
            using (StreamReader r = new StreamReader(s))
            {
                sqlText = Regex.Replace(r.ReadToEnd(), @"--[^\n]*", "");
            }
            foreach (string statement in sqlText.Split(';'))
            {
                Match name = Regex.Match(statement, @"create table (\S+)");
                if (!name.Success || AldaRaData.TableIsExists(name.Groups[1].Value.Replace("{prefix}", prefix)))
                {
                    continue;
                }
                string sql = statement.Trim().Replace("{prefix}", prefix);
                switch (AldaRaGetDataType(dataType))
                {
                    case "3":
                        break;
                    case "2":
                        sql = sql.Replace("integer primary key", " int identity(1,1) Primary key ").Replace("(datetime('now','localtime'))", "now()");
                        break;
                    default:
                        sql = sql.Replace("integer primary key", " int identity(1,1) Primary key ").Replace("(datetime('now','localtime'))", "getdate()");
                        sql = Regex.Replace(sql, @"\btext\b", "nvarchar(max)");
                        break;
                }
                AldaRaData.ExecuteCmd(sql);
            }
        }

        /// <summary>
        /// Adds the rows the site needs to start, each only while its table is empty: the settings
        /// row (its site address taken from the installing request), the desktop and mobile template
        /// sets, one language, the default administrator admin / 123456 (the password stored as
        /// AldaRaFun.AldaRaGetMd5 gives it, which is what the login compares) with its member row,
        /// the news module, a first column with one sub-column for the menus, the root of the
        /// organisation and the payment accounts. At the first install it also turns on the member
        /// switches that HdhDoDef.HdhInstall writes off.
        /// </summary>
        public static void CreateDefaultDate(string prefix, string dataType)
        {
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            const string lang = "cn";
            if (AldaRaTableIsEmpty(prefix + "CallalorBeltedor"))
            {
                // The site address without a trailing slash: its readers join it with CallalorSsMl ("/").
                AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorBeltedor (CallalorWxUser,CallalorSsMl,CallalorJym,CallalorBt,CallalorGs,CallalorGjc,CallalorMs,CallalorPcMb,CallalorSjMb,CallalorSj,CallalorHcsj,CallalorHcml,CallalorYydh) values (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)",
                    "y", "/", AldaRaWeb.BeltedorGetMainDomain(), "我的网站", "我的网站", "网站,首页", "我的网站", "1", "2", now, 0, "cache/", lang);
                // The member centre, its cart and orders, and member contributions.
                AldaRaData.ExecuteCmd("update " + prefix + "CallalorXtcs set CallalorZhi='y' where CallalorBl in (@p0,@p1,@p2)", "donformemberyn", "donfororderadmin", "donformemberartic");
            }
            if (AldaRaTableIsEmpty(prefix + "CallalorXtmb"))
            {
                string set = "insert into " + prefix + "CallalorXtmb (CallalorLb,CallalorYn,CallalorWj,CallalorSm,CallalorComment,CallalorSearch,CallalorSpace,CallalorMbm,CallalorPl) values (0,@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
                AldaRaData.ExecuteCmd(set, 1, "templates/pc/", "index.html", "comment.html", "search.html", "space.html", "电脑模板", 1);
                AldaRaData.ExecuteCmd(set, 0, "templates/m/", "index.html", "comment.html", "search.html", "space.html", "手机模板", 2);
                string file = "insert into " + prefix + "CallalorXtmb (CallalorLb,CallalorYn,CallalorWj,CallalorMbm,CallalorPl) values (@p0,0,@p1,@p2,@p3)";
                foreach (int setId in new[] { 1, 2 })
                {
                    AldaRaData.ExecuteCmd(file, setId, "index.html", "首页", 1);
                    AldaRaData.ExecuteCmd(file, setId, "list.html", "列表页", 2);
                    AldaRaData.ExecuteCmd(file, setId, "content.html", "内容页", 3);
                }
            }
            if (AldaRaTableIsEmpty(prefix + "CallalorYysz"))
            {
                AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorYysz (CallalorYydh,CallalorYymc,CallalorSfmr,CallalorSfqy,CallalorPlxx,CallalorBdym) values (@p0,@p1,1,1,@p2,@p3)", lang, "中文", "1", "");
            }
            if (AldaRaTableIsEmpty(prefix + "CallalorGlcy"))
            {
                string pwd = AldaRaFun.AldaRaGetMd5("123456");
                AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorGlcy (admin,adminuser,Pwd,admin_qx,admin_sm,admin_xm,QyYn,JcYn,Glfw,GlyZt,Sspm,Jsid,Xb,Rzzt,Xl,Htqdcs) values (@p0,@p1,@p2,1,@p3,@p4,1,1,1,0,0,0,1,1,1,1)",
                    "admin", "admin", pwd, "总管理员", "管理员");
                if (AldaRaTableIsEmpty(prefix + "CallalorHysj"))
                {
                    AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorHysj (CallalorYh,CallalorUser,CallalorMm,CallalorXm,CallalorXb,CallalorYn) values (@p0,@p1,@p2,@p3,1,@p4)", "admin", "admin", pwd, "管理员", "y");
                }
            }
            if (AldaRaTableIsEmpty(prefix + "CallalorGnmk"))
            {
                AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorGnmk (CallalorGl,CallalorBh,CallalorSm,CallalorWx,CallalorPl,CallalorXcxYn,CallalorMxlx,CallalorDz) values (@p0,@p1,@p2,0,0,0,1,@p3)", "文章", "news", "文章列表与内容", "");
                // The other column models that have an admin page (<code>.aspx), offered by the column editor.
                string[] models = { "page", "单页", "product", "产品", "form", "表单", "vote", "投票", "download", "下载", "anli", "案例", "cert", "证书", "activity", "活动", "donation", "捐款", "donate", "捐物", "recruit", "招聘" };
                for (int i = 0; i < models.Length; i += 2)
                {
                    AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorGnmk (CallalorGl,CallalorBh,CallalorSm,CallalorWx,CallalorPl,CallalorXcxYn,CallalorMxlx,CallalorDz) values (@p0,@p1,@p2,0,@p3,0,1,@p4)", models[i + 1], models[i], models[i + 1], i / 2 + 1, "");
                }
                // The OA modules (CallalorMxlx=2): one for each section of hdhoa.aspx, named as its log type.
                string[] oaModels = { "customer", "客户管理", "publicseas", "公海客户", "follow", "客户跟单", "contract", "客户合同", "signorder", "客户签单", "signbill", "签单明细", "finance", "财务收支", "service", "客户售后", "goods", "产品档案", "sample", "样品数据" };
                for (int i = 0; i < oaModels.Length; i += 2)
                {
                    AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorGnmk (CallalorGl,CallalorBh,CallalorSm,CallalorWx,CallalorPl,CallalorXcxYn,CallalorMxlx,CallalorDz) values (@p0,@p1,@p2,0,@p3,0,2,@p4)", oaModels[i + 1], oaModels[i], oaModels[i + 1], i / 2 + 1, "");
                }
            }

            if (AldaRaTableIsEmpty(prefix + "CallalorWzlm"))
            {
                string column = "insert into " + prefix + "CallalorWzlm (CallalorLb,CallalorMc,CallalorYn,CallalorYymx,CallalorYydh,CallalorPl,CallalorMs,CallalorPcMb,CallalorPcLr,CallalorSjMb,CallalorSjLr,CallalorSj,CallalorMlm) ";
                // Folder names (CallalorMlm) as the column editor spells them from the name.
                AldaRaData.ExecuteCmd(column + "values (0,@p0,@p1,1,@p2,1,@p3,@p4,@p5,@p6,@p7,@p8,@p9)", "首页", "y", lang, "news", "list.html", "content.html", "list.html", "content.html", "y", AldaRaSpell.ChsString2Spell("首页"));
                AldaRaData.ExecuteCmd(column + "select max(CallalorId),@p0,@p1,1,@p2,1,@p3,@p4,@p5,@p6,@p7,@p8,@p9 from " + prefix + "CallalorWzlm", "新闻动态", "y", lang, "news", "list.html", "content.html", "list.html", "content.html", "y", AldaRaSpell.ChsString2Spell("新闻动态"));
            }
            // Messaging platforms: the group row AllVar.BeltedorApiGzpt ("donforgzpt") that the
            // public-account admin and BeltedorEnCallalorGzjk look up, and its default platform "wx".
            if (AldaRaData.CountCmd("select count(*) from " + prefix + "CallalorXtsz where CallalorDh=@p0 and CallalorLb=0", "donforgzpt") == 0)
            {
                int group = AldaRaData.ExecuteInsertGetId("insert into " + prefix + "CallalorXtsz (CallalorMc,CallalorDh,CallalorLb,CallalorYn,CallalorPl) values (@p0,@p1,0,@p2,0)", "公众平台", "donforgzpt", "y");
                AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorXtsz (CallalorMc,CallalorDh,CallalorLb,CallalorYn,CallalorMrYn,CallalorPl) values (@p0,@p1,@p2,@p3,@p4,0)", "微信公众号", "wx", group, "y", "y");
            }
            // Custom-form field types: the group row AllVar.SysFormSelectVar ("donforbdxx") whose
            // children (name, HdhVarFormZd code) fill the form admin's field-type select.
            if (AldaRaData.CountCmd("select count(*) from " + prefix + "CallalorXtsz where CallalorDh=@p0 and CallalorLb=0", "donforbdxx") == 0)
            {
                int group = AldaRaData.ExecuteInsertGetId("insert into " + prefix + "CallalorXtsz (CallalorMc,CallalorDh,CallalorLb,CallalorYn,CallalorPl) values (@p0,@p1,0,@p2,0)", "表单项目", "donforbdxx", "y");
                string[] types = { "单行文本", "text", "多行文本", "textarea", "单选", "radio", "多选", "checkbox", "下拉选择", "select", "日期", "date" };
                for (int i = 0; i < types.Length; i += 2)
                {
                    AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorXtsz (CallalorMc,CallalorDh,CallalorLb,CallalorYn,CallalorPl) values (@p0,@p1,@p2,@p3,@p4)", types[i], types[i + 1], group, "y", i / 2 + 1);
                }
            }
            // Member groups (AllVar.HdhMemberLbMc, HdhMemberZbMc, HdhMemberQyMc) whose children the member
            // admin adds, and third-party login (AllVar.HdhConectDsfdl) with its QQ row
            // (BeltedorSetMk.QqDlbl), whose keys the login screen saves and member/connect.aspx reads.
            string[] memberGroups = { "donforhylb", "会员类别", "donforhyzb", "会员级别", "donforhyqy", "会员区域", "donfordsfdl", "第三方登录" };
            for (int i = 0; i < memberGroups.Length; i += 2)
            {
                if (AldaRaData.CountCmd("select count(*) from " + prefix + "CallalorXtsz where CallalorDh=@p0 and CallalorLb=0", memberGroups[i]) == 0)
                {
                    int group = AldaRaData.ExecuteInsertGetId("insert into " + prefix + "CallalorXtsz (CallalorMc,CallalorDh,CallalorLb,CallalorYn,CallalorPl) values (@p0,@p1,0,@p2,0)", memberGroups[i + 1], memberGroups[i], "y");
                    if (memberGroups[i] == "donfordsfdl")
                    {
                        AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorXtsz (CallalorMc,CallalorDh,CallalorLb,CallalorYn,CallalorPl) values (@p0,@p1,@p2,@p3,0)", "QQ登录", "CallalorQqLogin", group, "y");
                    }
                }
            }
            // The root of the organisation: BeltedorEnCallalorZzjg.insertValue numbers a new top-level
            // unit after the largest three-character code.
            if (AldaRaTableIsEmpty(prefix + "CallalorZzjg"))
            {
                AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorZzjg (CallalorJgbm,CallalorJgmc,CallalorJgsx) values (@p0,@p1,1)", "100", "总公司");
            }
            // Payment accounts read by the pay pages (CallalorZflx = their folder under ok/copay or
            // ok/mopay, CallalorZfms p desktop, s mobile); the keys are filled in later.
            if (AldaRaTableIsEmpty(prefix + "CallalorZfsz"))
            {
                string[] payments = { "支付宝", "pczfbjsdz", "p", "手机支付宝", "zfbsjwzzf", "s", "微信支付", "wechat", "s", "财付通", "sjcft", "s", "网银在线", "pcwyzx", "p" };
                for (int i = 0; i < payments.Length; i += 3)
                {
                    AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorZfsz (CallalorZfm,CallalorZflx,CallalorZfms,CallalorYn) values (@p0,@p1,@p2,@p3)", payments[i], payments[i + 1], payments[i + 2], "y");
                }
            }
            // Category parameters (TyflTypeAdmin / SaveTypeValue): label "donfor<table>donfor<field>",
            // '|'-separated values, and the table and column that hold them (a value in use is not removed).
            if (AldaRaTableIsEmpty(prefix + "CallalorXtflsz"))
            {
                string[] kinds = { "donforcwszdonforszlb", "收支类别", "收入|支出", "CallalorCwsz", "CallalorSzlb", "donforcwszdonforszfs", "收支方式", "现金|转账", "CallalorCwsz", "CallalorSzfs",
                    "donforypdadonforczfl", "材质分类", "纸张|布料", "CallalorYpdasj", "CallalorYyczfl", "donforypdadonforjqfx", "机器方向", "横向|纵向", "CallalorYpdasj", "CallalorYyjqfx",
                    "donforkhshdonforwtfl", "问题分类", "咨询|维修", "CallalorKhsh", "CallalorWtfl", "donforkhhtdonforhtfl", "合同分类", "销售|服务", "CallalorKhht", "CallalorHtfl" };
                for (int i = 0; i < kinds.Length; i += 5)
                {
                    AldaRaData.ExecuteCmd("insert into " + prefix + "CallalorXtflsz (CallalorFlbl,CallalorFlmc,CallalorFlz,CallalorSsb,CallalorSszd,CallalorDyfs) values (@p0,@p1,@p2,@p3,@p4,1)", kinds[i], kinds[i + 1], kinds[i + 2], kinds[i + 3], kinds[i + 4]);
                }
            }

        }

        private static string AldaRaGetDataType(string dataType)
        {
            return string.IsNullOrWhiteSpace(dataType) ? "1" : dataType.Trim();
        }

        private static bool AldaRaTableIsEmpty(string table)
        {
            return AldaRaData.CountCmd("select count(*) from " + table) == 0;
        }
    }
}
