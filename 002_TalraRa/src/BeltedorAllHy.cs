namespace TalraRa {
    /// <summary>AldaRa_要使用看到的核心字段</summary>
    public class BeltedorAllHy {
        /// <summary>会员字段名</summary>
        public static string Hyzb = "Hyzb";
        /// <summary>会员字段名</summary>
        public static string Hyzk = "Hyzk";
        /// <summary>协议的HTTP</summary>
        public static string Http = "http://";
        /// <summary>网址前缀www.</summary>
        public static string Swdian = "www.";
        /// <summary>会员字段名</summary>
        public static string HyXm = "HyXm", HyJf = "HyJf", HyJe = "HyJe", HyKh = "HyKh", QdSj = "QdSj";
    }
}
