/*
 * Holds the per-request site environment. The constructor selects the PC template field and reads
 * the database type. The site configuration loads lazily on the first GhCallalorBeltedor access
 * through SetValue, which also reloads every feature flag from CallalorXtcs. Language codes are
 * read once per instance from the session or the database and then cached in private fields. Role
 * checks read the admin record attached to the configuration, so the pass-through properties at
 * the end can trigger that first load.
 */
using System;
using System.Data;
using AldaRaSub;
using FennoNor;
using TalraRa.BeltedorModel;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 当前请求的站点环境（传给各方法的 Gh）：站点配置、数据库类型、语言、模板目录和功能开关。
    /// </summary>
    public class GetBeltedor
    {
        /// <summary>
        /// Stays null until the first read or an explicit assignment.
        /// </summary>
        private BeltedorEnCallalorBeltedor _ghCallalorBeltedor;

        /// <summary>站点配置（CallalorBeltedor 表的一行），第一次使用时读取</summary>
        public BeltedorEnCallalorBeltedor GhCallalorBeltedor
        {
            // The first read loads the configuration with the current template field and the
            // default WxUser. Assigning null through the setter makes the next read load again.
            get { if (_ghCallalorBeltedor == null) SetValue(BeltedorGetPcSjDir); return _ghCallalorBeltedor; }
            set { _ghCallalorBeltedor = value; }
        }

        /// <summary>数据库类型：1 SQL Server，2 Access，3 SQLite</summary>
        public string AldaRaDataType { get; set; }

        /// <summary>当前模板字段：AllVar.SysGetPcDir 或 AllVar.SysGetSjDir</summary>
        public string BeltedorGetPcSjDir { get; set; }

        /// <summary>栏目排除列表（逗号分隔的编号，空为不排除）</summary>
        public string BeltedorPcYjlmMenu = "", BeltedorPcEjlmMenu = "", BeltedorPcSjlmMenu = "", BeltedorSjYjlmMenu = "", BeltedorSjEjlmMenu = "", BeltedorSjSjlmMenu = "";

        /// <summary>功能开关，取自 CallalorXtcs（CallalorBl=donforXxx，CallalorZhi='y' 为开）</summary>
        public bool _boolDonforsitehtml, _boolDonforonlinepay, _boolDonformemberartic, _boolDonformemberyn, _boolDonformobilesite, _boolDonforhdhzlmgl,
            _boolDonforhdhkqyjgn, _boolDonforhdhzdshysh, _boolDonforhdhkqhysm, _boolDonfororderadmin, _boolDonfortestonline, _boolDonforwebsitewjt,
            _boolDonforyjlmmenugl, _boolDonforhdhkqxcxjr, _boolDonforhdhwhykgl, _boolDonforejlmmenugl, _boolDonforhdhxzzhfw, _boolDonforhdhzxzkgl,
            _boolDonforpublicopen, _boolDonforhdhtagsssjl, _boolDonforhdhcpgggl, _boolDonforjzfwwzxt, _boolDonforhdhkqglyjc, _boolDonforkqymrzgn;

        public GetBeltedor()
        {
            // Starts on the PC template; SetValue with AllVar.SysGetSjDir switches to mobile.
            BeltedorGetPcSjDir = AllVar.SysGetPcDir;
            SetDataBase();
        }

        /// <summary>读取数据库类型</summary>
        public void SetDataBase()
        {
            // The type comes from a fresh AldaRaData after its SetDataBase call. Query builders
            // branch on this value, for example "3" for SQLite.
            AldaRaData data = new AldaRaData();
            data.SetDataBase();
            AldaRaDataType = data.AldaRaDataType;
        }

        /// <summary>
        /// 读取站点配置。第一个参数是模板字段（AllVar.SysGetPcDir/SysGetSjDir）时设为当前模板目录，
        /// 否则当作配置行的 CallalorWxUser（旧写法 SetValue("y")）。
        /// </summary>
        public void SetValue(string strValue, string WxUser = AllVar.WxUser)
        {
            // Only the two template-field constants count as directories. Any other non-empty
            // value replaces WxUser, and null or "" keeps the default parameter. Example:
            // SetValue("y") keeps the current directory and loads the row for WxUser "y".
            if (strValue == AllVar.SysGetPcDir || strValue == AllVar.SysGetSjDir)
            {
                BeltedorGetPcSjDir = strValue;
            }
            else if (!string.IsNullOrEmpty(strValue))
            {
                WxUser = strValue;
            }
            BeltedorEnCallalorBeltedor fdh = new BeltedorEnCallalorBeltedor();
            fdh.setCallalorBeltedorValue(WxUser, "n");
            // Assigns the backing field directly, so the getter's lazy check does not run again.
            // The flags are refreshed after every configuration load.
            _ghCallalorBeltedor = fdh;
            SetBoolWebSiteFunction();
        }

        /// <summary>从 CallalorXtcs 读取全部功能开关</summary>
        public void SetBoolWebSiteFunction(int IsWrite = 1)
        {
            // Setting names are trimmed and lowercased before matching, while the value must be
            // exactly "y" after trimming. Unknown names are ignored. A flag with no row keeps its
            // previous value, which is false on a new instance.
            using (DataTable dt = AldaRaData.GetDataTable("select CallalorBl,CallalorZhi from " + AllVar.SjkQz() + "CallalorXtcs"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    bool Zhi = AldaRaFun.AldaRaObjectToString(dr["CallalorZhi"]).Trim() == "y";
                    switch (AldaRaFun.AldaRaObjectToString(dr["CallalorBl"]).Trim().ToLower())
                    {
                        case "donforsitehtml":
                            _boolDonforsitehtml = Zhi;
                            break;
                        case "donforonlinepay":
                            _boolDonforonlinepay = Zhi;
                            break;
                        case "donformemberartic":
                            _boolDonformemberartic = Zhi;
                            break;
                        case "donformemberyn":
                            _boolDonformemberyn = Zhi;
                            break;
                        case "donformobilesite":
                            _boolDonformobilesite = Zhi;
                            break;
                        case "donforhdhzlmgl":
                            _boolDonforhdhzlmgl = Zhi;
                            break;
                        case "donforhdhkqyjgn":
                            _boolDonforhdhkqyjgn = Zhi;
                            break;
                        case "donforhdhzdshysh":
                            _boolDonforhdhzdshysh = Zhi;
                            break;
                        case "donforhdhkqhysm":
                            _boolDonforhdhkqhysm = Zhi;
                            break;
                        case "donfororderadmin":
                            _boolDonfororderadmin = Zhi;
                            break;
                        case "donfortestonline":
                            _boolDonfortestonline = Zhi;
                            break;
                        case "donforwebsitewjt":
                            _boolDonforwebsitewjt = Zhi;
                            break;
                        case "donforyjlmmenugl":
                            _boolDonforyjlmmenugl = Zhi;
                            break;
                        case "donforhdhkqxcxjr":
                            _boolDonforhdhkqxcxjr = Zhi;
                            break;
                        case "donforhdhwhykgl":
                            _boolDonforhdhwhykgl = Zhi;
                            break;
                        case "donforejlmmenugl":
                            _boolDonforejlmmenugl = Zhi;
                            break;
                        case "donforhdhxzzhfw":
                            _boolDonforhdhxzzhfw = Zhi;
                            break;
                        case "donforhdhzxzkgl":
                            _boolDonforhdhzxzkgl = Zhi;
                            break;
                        case "donforpublicopen":
                            _boolDonforpublicopen = Zhi;
                            break;
                        case "donforhdhtagsssjl":
                            _boolDonforhdhtagsssjl = Zhi;
                            break;
                        case "donforhdhcpgggl":
                            _boolDonforhdhcpgggl = Zhi;
                            break;
                        case "donforjzfwwzxt":
                            _boolDonforjzfwwzxt = Zhi;
                            break;
                        case "donforhdhkqglyjc":
                            _boolDonforhdhkqglyjc = Zhi;
                            break;
                        case "donforkqymrzgn":
                            _boolDonforkqymrzgn = Zhi;
                            break;
                    }
                }
            }
        }

        /// <summary>后台登录检测，未登录转到登录页</summary>
        public void AdminIsOk()
        {
            BeltedorGetFun.FunIsAdmin(this);
        }

        /// <summary>当前管理员的权限代号（逗号分隔）</summary>
        public string BeltedorGetAdminRole
        {
            get { return GhCallalorBeltedor.BeltedorGetAdminRole; }
        }

        /// <summary>管理员是否有 codes（逗号分隔）中任一权限；TopOk 时超级管理员（权限 0、1）全部通过</summary>
        public bool BeltedorGetAdminRoleIsOk(GetBeltedor Gh, string codes, bool TopOk = true)
        {
            BeltedorEnCallalorGlcy glcy = Gh.GhCallalorBeltedor.Glcy;
            // Reads the admin from the Gh argument, not from this instance; with no logged-in
            // admin the result is false.
            if (glcy.Id <= 0) return false;
            // Admin_Qx of 0 or 1 passes every check when TopOk is true.
            if (TopOk && glcy.Admin_Qx <= 1) return true;
            // Example: role "3,5" and codes "2, 5" give the trimmed code "5", which is found, so
            // the result is true. Empty entries in codes are skipped, and null role or codes
            // become "" through the concatenation.
            string[] role = ("" + Gh.GhCallalorBeltedor.BeltedorGetAdminRole).Split(',');
            foreach (string code in ("" + codes).Split(','))
            {
                if (code.Trim().Length > 0 && Array.IndexOf(role, code.Trim()) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>管理员的标签权限（bqyn）</summary>
        public bool AdminBqYn
        {
            get { return GhCallalorBeltedor.Glcy.Bqyn == 1; }
        }

        private string _nowLanguageCode, _adminLanguageCode;

        /// <summary>前台当前语言：?Change= 切换后存入会话，否则取默认语言</summary>
        public string BeltedorNowLanguageCode
        {
            get
            {
                // Resolved on the first access only; later reads on the same instance reuse the
                // cached code even if the session changes.
                if (_nowLanguageCode == null)
                {
                    string change = AldaRaFun.AldaRaRequest("Change", 0);
                    // The Change code is stored only if it matches an enabled language, so an
                    // unknown code leaves the session value as it was.
                    if (change.Length > 0 && AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorYysz where CallalorSfqy=1 and CallalorYydh=@p0", change) > 0)
                    {
                        AldaRaFun.AldaRaSetSesVal("BeltedorNowLanguageCode", change);
                    }
                    string code = AldaRaFun.FunGetSesVal("BeltedorNowLanguageCode");
                    // Without a session value, the front end falls back to the admin default
                    // language.
                    _nowLanguageCode = code.Length > 0 ? code : BeltedorAdminLanguageCode;
                }
                return _nowLanguageCode;
            }
        }

        /// <summary>后台语言：会话中的值，否则默认语言（CallalorYysz.CallalorSfmr=1）</summary>
        public string BeltedorAdminLanguageCode
        {
            get
            {
                if (_adminLanguageCode == null)
                {
                    string code = AldaRaFun.FunGetSesVal("BeltedorAdminLanguageCode");
                    // Takes the first enabled default language in CallalorPlxx order.
                    _adminLanguageCode = code.Length > 0 ? code : AldaRaData.GetFieldValue("select CallalorYydh from " + AllVar.SjkQz() + "CallalorYysz where CallalorSfmr=1 and CallalorSfqy=1 order by CallalorPlxx asc", "CallalorYydh");
                }
                return _adminLanguageCode;
            }
        }

        /// <summary>会员组、会员类别在 CallalorXtsz 中的分类编号</summary>
        public int CallalorXtszGetCallalorIddonforhyzb
        {
            get { return CallalorXtszGetCallalorId(AllVar.HdhMemberZbMc); }
        }
        public int CallalorXtszGetCallalorIddonforhylb
        {
            get { return CallalorXtszGetCallalorId(AllVar.HdhMemberLbMc); }
        }

        private static int CallalorXtszGetCallalorId(string dh)
        {
            // Searches only rows with CallalorLb=0. The result passes through AldaRaGetNum, so a
            // missing or non-numeric value becomes a number rather than text.
            return AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue("select CallalorId from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh=@p0 and CallalorLb=0", "CallalorId", dh));
        }

        /// <summary>CRM 客户总数</summary>
        public int AldaRaCostomerCount
        {
            // Runs a count query on every read.
            get { return AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorKhxx"); }
        }

        #region 站点配置的常用字段
        public string CallalorSsMl
        {
            // Each of these reads from the configuration row, so the first one used triggers the
            // lazy load.
            get { return GhCallalorBeltedor.CallalorSsMl; }
        }
        public string CallalorGs
        {
            get { return GhCallalorBeltedor.CallalorGs; }
        }
        public string CallalorJym
        {
            get { return GhCallalorBeltedor.CallalorJym; }
        }
        public string CallalorLogo
        {
            get { return GhCallalorBeltedor.CallalorLogo; }
        }
        public string CallalorCss
        {
            get { return GhCallalorBeltedor.CallalorCss; }
        }
        public string CallalorHyJc
        {
            get { return GhCallalorBeltedor.CallalorHyJc; }
        }
        public string CallalorHyDl
        {
            get { return GhCallalorBeltedor.CallalorHyDl; }
        }
        public string EmailAddr
        {
            get { return GhCallalorBeltedor.EmailAddr; }
        }
        public string EmailUser
        {
            get { return GhCallalorBeltedor.EmailUser; }
        }
        public string EmailPwd
        {
            get { return GhCallalorBeltedor.EmailPwd; }
        }
        #endregion
    }
}
