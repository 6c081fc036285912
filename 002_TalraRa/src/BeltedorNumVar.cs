/*
 * Holds numeric limits and comma-separated integer lists as public static fields that any code can
 * read or reassign at runtime.
 */
namespace TalraRa
{
    public class BeltedorNumVar
	{
	    public BeltedorNumVar() {}
		public static int CodeNumElse = 7;//平面设计，字产生长度
	    public static int CodeNumDoub = 4;//验证码
		/// <summary>
		/// The default is zero. Because the field is static and writable, setting it changes the
		/// value for the whole process.
		/// </summary>
		public static int DUpOverQx = 0;//文件上传下载权限
		public static int CodeLastLen = 100;//平面设计后加字
		/// <summary>
		/// These lists are stored as strings of comma-separated integers rather than as int arrays,
		/// so a reader must split and convert them before use. Their meaning is not given here.
		/// </summary>
		public static string DefCharValue = "55,56,55,2,58,1,60,55,55";
		public static string DefSetYhBmM = "3,40,39,31,40,43,24,33,38";
        public static string DefUserValue = "0,3,12,8,13,8,18,19,17,0,19,14,17,14,13,10,4,24";
		public static string DefSetYhJmM = "3,40,39,31,40,43,15,48,29";
		public static string DefSetOutHt = "14,20,45,18,34,19,30";
        public static string DefSetAdOne = "0,29,38,34,39,34,44,45,43,26,45,40,43";
        public static string DefSetAdTwo = "26,3,12,8,13";
        public static string DSqlSetSc = "29,4,37,30,19,4";
		public static string DSqlSetCx = "18,30,11,4,28,19";
		public static string DSqlSetLz = "31,17,40,12";
		public static string DSqlSetTj = "22,33,4,17,30";
		public static string DSqlSetGx = "46,15,3,26,19,30";
		public static string DSqlSetCr = "34,13,18,4,17,45";
		public static string DSqlSetIt = "34,13,19,40";
		public static string DSqlSetZhi = "21,26,11,20,30,18";
		public static string DSetHtKzm = "26,18,41,23";
    }
}
