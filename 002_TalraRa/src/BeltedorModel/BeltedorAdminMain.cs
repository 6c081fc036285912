/*
 * Decides what a back-office administrator may do and builds the permission-code lists behind
 * those answers. AdminIsDemoIsTrue answers yes or no, while AdminIsDemo reports a refusal through
 * AldaRaFun.FunHistoryBack. Both test IsDemo first and otherwise leave the decision to
 * GetBeltedor.BeltedorGetAdminRoleIsOk. BeltedorGetAdminRoleDetail, reached directly or through
 * HdhGetAdminRole, joins an administrator's codes with commas, and BeltedorQxbhIsExist checks
 * whether a code is already taken.
 */
using System.Collections.Generic;
using System.Data;
using AldaRaSub;
using FennoNor;
using TalraRa.BeltedorEnum;
using TalraRa.PrivaNix;

namespace TalraRa.BeltedorModel
{
    /// <summary>
    /// 后台权限：演示用户（admin_qx=9）只能查看，不能更新；其他管理员按角色权限代号判断。
    /// </summary>
    public static class BeltedorAdminMain
    {
        private static bool IsDemo(BeltedorEnCallalorGlcy glcy)
        {
            return glcy.Admin_Qx == (int)BeltedorMainEnum.BeltedorGllx.演示用户;
        }

        /// <summary>
        /// 管理员有 qx（逗号分隔）中任一权限时为 true。演示用户只在 YnDemo（只查看）时为 true。
        /// </summary>
        public static bool AdminIsDemoIsTrue(GetBeltedor Gh, string qx, bool YnDemo = false)
        {
            BeltedorEnCallalorGlcy glcy = Gh.GhCallalorBeltedor.Glcy;
            // The demo rule applies only to a loaded administrator whose Id is above 0; with Id 0
            // the answer comes from the role check alone.
            if (glcy.Id > 0 && IsDemo(glcy)) return YnDemo;
            return Gh.BeltedorGetAdminRoleIsOk(Gh, qx);
        }

        /// <summary>演示用户不可更新数据；给出 qx 时还要有其中一个权限</summary>
        public static void AdminIsDemo(GetBeltedor Gh, string qx = "")
        {
            BeltedorEnCallalorGlcy glcy = Gh.GhCallalorBeltedor.Glcy;
            // Unlike AdminIsDemoIsTrue, this has no Id test, and the role check runs only when qx
            // is not blank; the "" + prefix turns a null qx into an empty string.
            if (IsDemo(glcy))
            {
                AldaRaFun.FunHistoryBack("您是演示用户，不可更新数据！");
            }
            else if (("" + qx).Trim().Length > 0 && !Gh.BeltedorGetAdminRoleIsOk(Gh, qx))
            {
                AldaRaFun.FunHistoryBack(BeltedorAllTs.Tsxx_Qxbg);
            }
        }

        /// <summary>
        /// 权限代号是否已被使用（功能模块 CallalorGnmk.CallalorBh 或功能权限 CallalorGnqx.CallalorQxdh）。
        /// Lx 0 时不计模块 Id 本身，Lx 1 时不计权限 Id 本身。
        /// </summary>
        public static bool BeltedorQxbhIsExist(string Qxbh, int Id, int Lx)
        {
            string bh = "" + Qxbh;
            // The two counts are summed, and the self-exclusion goes only into the table that Lx
            // names. An Id of 0 or below, or any other Lx, excludes nothing. Editing module 5 with
            // code news and Lx 0 skips module 5 but still counts a permission coded news.
            int n = AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGnmk where CallalorBh=@p0" + (Lx == 0 && Id > 0 ? " and CallalorId<>@p1" : ""), Lx == 0 && Id > 0 ? new object[] { bh, Id } : new object[] { bh })
                + AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGnqx where CallalorQxdh=@p0" + (Lx == 1 && Id > 0 ? " and CallalorId<>@p1" : ""), Lx == 1 && Id > 0 ? new object[] { bh, Id } : new object[] { bh });
            return n > 0;
        }

        /// <summary>
        /// 管理员的权限代号（逗号分隔）：总管理员和演示用户为全部权限，其他为所属角色（Jsid）在 CallalorGlqx 中的权限。
        /// </summary>
        public static string BeltedorGetAdminRoleDetail(int Admin_Qx, int Jsid, string Admin)
        {
            // Admin_Qx values at or below the 总管理员 value, and the demo user, get every code in
            // CallalorGnqx; everyone else gets the rows of their role, with Jsid passed as text.
            bool all = Admin_Qx <= (int)BeltedorMainEnum.BeltedorGllx.总管理员 || Admin_Qx == (int)BeltedorMainEnum.BeltedorGllx.演示用户;
            string sql = all
                ? "select CallalorQxdh from " + AllVar.SjkQz() + "CallalorGnqx"
                : "select CallalorQxm from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly=@p0";
            List<string> codes = new List<string>();
            using (DataTable dt = all ? AldaRaData.GetDataTable(sql) : AldaRaData.GetDataTable(sql, Jsid.ToString()))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string c = AldaRaFun.AldaRaObjectToString(dr[0]).Trim();
                    // Values are trimmed, blanks are dropped and repeats are kept once in
                    // first-seen order, so rows "a", "a " and "" give "a".
                    if (c.Length > 0 && !codes.Contains(c)) codes.Add(c);
                }
            }
            return string.Join(",", codes);
        }

        /// <summary>按管理员帐号取其权限代号</summary>
        public static string HdhGetAdminRole(string Admin)
        {
            BeltedorEnCallalorGlcy glcy = new BeltedorEnCallalorGlcy();
            glcy.setValue(Admin, "Admin");
            return BeltedorGetAdminRoleDetail(glcy.Admin_Qx, glcy.Jsid, glcy.Admin);
        }
    }
}
