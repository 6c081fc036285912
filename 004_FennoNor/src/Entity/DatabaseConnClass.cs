/*
 * Gathers the SQL Server login, the database name and the file layout from application settings,
 * for CreateDatabase and for filling the placeholders in SysConChar. The constructor makes sure
 * the Database folder under the site root exists, derives the data and log file names from the
 * database name, and supplies defaults for empty size and growth settings.
 */
using System.Web;
namespace FennoNor.Entity {
    public class DatabaseConnClass {
        /// <summary>
        /// These four values fill the [[...]] placeholders in the FennoNornStr connection string
        /// and form the master login used by CreateDatabase.
        /// </summary>
        public string BeltedorConUser { get; set; }
        public string BeltedorConPassword { get; set; }
        public string BeltedorConDatabase { get; set; }
        public string BeltedorConIp { get; set; }
        /// <summary>
        /// 数据库名称
        /// </summary>
        public string DatabaseName { get; set; }
        /// <summary>
        /// 数据库物理存放位置
        /// </summary>
        public string DatabaseFileName { get; set; }
        /// <summary>
        /// 数据库大小
        /// </summary>
        public string DatabaseFileSize { get; set; }
        /// <summary>
        /// 数据库增长比例
        /// </summary>
        public string DatabaseFileGrowth { get; set; }
        /// <summary>
        /// 数据日志名称
        /// </summary>
        public string DatabaseLogName { get; set; }
        /// <summary>
        /// 数据日志物理存放位置
        /// </summary>
        public string DatabaseLogFileName { get; set; }
        /// <summary>
        /// 数据日志大小
        /// </summary>
        public string DatabaseLogFileSizde { get; set; }
        /// <summary>
        /// 数据日志增长比例
        /// </summary>
        public string DatabaseLogFileGrowth { get; set; }
        /// <summary>
        /// 数据自动建立类
        /// </summary>
        public DatabaseConnClass() {
            // This folder is mapped and created on every construction, which happens on each
            // SysConChar call whose string has placeholders, so a current HTTP request is
            // required.
            string ServerPath = HttpContext.Current.Server.MapPath("/Database");
            AldaRaSub.AldaRaFile.AldaRaCreateDir(ServerPath);
            BeltedorConUser = AldaRaSub.AldaRaFun.AldaRaAppVarGet("BeltedorConUser");
            BeltedorConPassword = AldaRaSub.AldaRaFun.AldaRaAppVarGet("BeltedorConPassword");
            BeltedorConDatabase = AldaRaSub.AldaRaFun.AldaRaAppVarGet("BeltedorConDatabase");
            BeltedorConIp = AldaRaSub.AldaRaFun.AldaRaAppVarGet("BeltedorConIp");

            // The logical data name equals the database name, and the file names follow from it.
            // With BeltedorConDatabase "Shop", the files are Database\Shop.MDF and
            // Database\Shop_Log.LDF under the site root, and the logical log name is Shop_Log.
            DatabaseName = BeltedorConDatabase;
            DatabaseFileName = ServerPath + "\\" + DatabaseName + ".MDF";
            DatabaseFileSize = AldaRaSub.AldaRaFun.AldaRaAppVarGet("DatabaseFileSize");
            // Size and growth strings go into the CREATE DATABASE text unchanged, so they must be
            // valid size literals. Empty or whitespace settings become "5MB" and "20%", the same
            // defaults the log settings use below.
            if (DatabaseFileSize.Trim().Length.Equals(0)) {
                DatabaseFileSize = "5MB";
            }
            DatabaseFileGrowth = AldaRaSub.AldaRaFun.AldaRaAppVarGet("DatabaseFileGrowth");
            if (DatabaseFileGrowth.Trim().Length.Equals(0)) {
                DatabaseFileGrowth = "20%";
            }

            DatabaseLogName = DatabaseName + "_Log";
            DatabaseLogFileName = ServerPath + "\\" + DatabaseLogName + ".LDF";
            DatabaseLogFileSizde = AldaRaSub.AldaRaFun.AldaRaAppVarGet("DatabaseLogFileSizde");
            if (DatabaseLogFileSizde.Trim().Length.Equals(0)) {
                DatabaseLogFileSizde = "5MB";
            }
            DatabaseLogFileGrowth = AldaRaSub.AldaRaFun.AldaRaAppVarGet("DatabaseLogFileGrowth");
            if (DatabaseLogFileGrowth.Trim().Length.Equals(0)) {
                DatabaseLogFileGrowth = "20%";
            }

        }
    }
}
