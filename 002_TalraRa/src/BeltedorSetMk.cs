namespace TalraRa {
    /// <summary>AldaRa_要设置的菜单</summary>
    public class BeltedorSetMk {
        /// <summary>会员注册协议、二维码规则</summary>
        public static string Hyjcxy = "memberhyjcxy|会员注册协议", Hyewmgz = "memberhyewmgz|二维码规则";
        /// <summary>数据传入类型_后台管理中心</summary>
        public static string Htglzx = "后台管理中心";
        /// <summary>数据传入类型_QQ登录</summary>
        public static string QqDlbl = "CallalorQqLogin";
    }
}
