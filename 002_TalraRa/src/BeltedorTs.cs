/*
 * Holds shared remark and confirmation texts as public static strings.
 */
namespace TalraRa
{
	/// <summary>
	/// 共用的备注信息。
	/// </summary>
	public class BeltedorTs
	{
	    public BeltedorTs() {}
		public static string Zzxzeszf = "作者或联系人限制在20个字符以内！";
		public static string Qdshtg = "确定审核通过？";
		public static string Brtgt = "比如：套、个、台";
		public static string Dqglmk = "当前管理模块";
		public static string Yxxxyglytx = "以下信息由管理员在管理过程中填写";
		public static string Rgwjhdjytgftp = "如果视频很大，建议通过FTP上传文件到网站的指定目录，然后再在此处填网站目录下的路径";
		/// <summary>
		/// The \\n becomes a line break only inside a JavaScript string literal.
		/// </summary>
		public static string Ghjrgzh = "更换接入公众号？\\n确认OK后接入将初始化，原有接入失效。";
	}
}
