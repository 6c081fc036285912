using System.Web;
using System.Web.UI;
using AldaRaSub;

namespace TalraRa
{
    /// <summary>
    /// 上传文件信息收集类
    /// </summary>
    public class BeltedorUpWj
    {
        /// <summary>
        /// Static initializers run once, when the type is first used. Settings changed after that
        /// are not seen until the application domain restarts. They run in textual order, so the
        /// upload root must stay above the three paths built from it; otherwise they would
        /// concatenate a null and lose the prefix. No separator is inserted between the parts: a
        /// root of "up/" and a picture folder of "img/" give "up/img/". The settings therefore have
        /// to carry their own slashes. If any initializer throws, every later access to this type
        /// fails with a TypeInitializationException.
        /// </summary>
        public BeltedorUpWj() { }
        /// <summary>
        /// 目录
        /// </summary>
        public static string UpWj_Djml = AldaRaFun.AldaRaAppVarGet("UpWj_Djml");
        /// <summary>
        /// 上传总目录
        /// </summary>
        public static string UpWj_Sczml = AldaRaFun.AldaRaAppVarGet("UpWj_Sczml");
        /// <summary>
        /// 视频目录
        /// </summary>
        public static string UpWj_Spml = UpWj_Sczml + AldaRaFun.AldaRaAppVarGet("UpWj_Spml");
        /// <summary>
        /// 视频上传文件类型
        /// </summary>
        public static string UpWj_Spwj = AldaRaFun.AldaRaAppVarGet("UpWj_Spwj");
        /// <summary>
        /// 视频上传大小限制
        /// </summary>
        public static float UpWj_Spdx = AldaRaFun.FunGetFloat(AldaRaFun.AldaRaAppVarGet("UpWj_Spdx"));
        /// <summary>
        /// 图片目录
        /// </summary>
        public static string UpWj_Tpml = UpWj_Sczml + AldaRaFun.AldaRaAppVarGet("UpWj_Tpml");
        /// <summary>
        /// 图片上传限制类型
        /// </summary>
        public static string UpWj_Tpwj = AldaRaFun.AldaRaAppVarGet("UpWj_Tpwj");
        /// <summary>
        /// 图片上传大小限制
        /// </summary>
        public static float UpWj_Tpdx = AldaRaFun.FunGetFloat(AldaRaFun.AldaRaAppVarGet("UpWj_Tpdx"));
        /// <summary>
        /// 附件目录
        /// </summary>
        public static string UpWj_Fjml = UpWj_Sczml + AldaRaFun.AldaRaAppVarGet("UpWj_Fjml");
        /// <summary>
        /// 附件上传文件类型
        /// </summary>
        public static string UpWj_Fjwj = AldaRaFun.AldaRaAppVarGet("UpWj_Fjwj");
        /// <summary>
        /// 附件上传大小限制
        /// </summary>
        public static float UpWj_Fjdx = AldaRaFun.FunGetFloat(AldaRaFun.AldaRaAppVarGet("UpWj_Fjdx"));
    }
}
