/*
 * Runs SQL text against either SQL Server or an OleDb (Access) database, chosen on every call by
 * reading the AldaRaDataType setting into a fresh instance through SetDataBase; the value "2"
 * selects OleDb and anything else selects SQL Server. The SQL Server connection string comes from
 * the FennoNornStr setting. When it carries placeholders, SysConChar fills them from a
 * DatabaseConnClass and first runs CreateDatabase, which creates the database on the server if it
 * is missing. The execute, query, count and sum helpers open their own connection and release it
 * before returning, but the two reader methods hand an open connection to the caller. Failures are
 * written by BeltedorCreateTxtFile to a text file under /upfiles/error and mostly turned into a
 * default return value; some failures in GetDataSet, GetDataTable and GetDataReader are rethrown
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Web;
using FennoNor.Entity;
using AldaRaSub;
namespace FennoNor
{
    /// <summary>
    /// 数据基本操作类
    /// </summary>
    public class AldaRaData
    {

        #region 属性

        /// <summary>
        /// 数据库的类型：1、mssql;2、access
        /// </summary>
        public string AldaRaDataType { get; set; }
        /// <summary>
        /// 操作Access数据库的绝对路径
        /// </summary>
        public string AldaRaAccessName { get; set; }

        #endregion


        #region SetDataBase()初始化数据库配置
        /// <summary>
        /// 初始化数据库配置
        /// </summary>
        public void SetDataBase()
        {
            // Both settings are read again on every call, because each static method below builds
            // a new instance and calls this first. AldaRaDataType is only ever compared with "2"
            // (OleDb), so any other value means SQL Server.
            AldaRaDataType = AldaRaFun.AldaRaAppVarGet("AldaRaDataType");
            AldaRaAccessName = AldaRaFun.AldaRaAppVarGet("AldaRaAccessName");
            // An empty or whitespace-only setting falls back to "1", which takes the SQL Server
            // path. AldaRaAccessName has no fallback and is used by AccessConn as given.
            if (AldaRaDataType.Trim().Length == 0)
            {
                AldaRaDataType = "1";
            }

        }

        #endregion

        #region 连接类型转化或创建

        /// <summary>
        /// 建立Sql Server的连接
        /// 请注意，这里的连接字符创以配置文件中的为准
        /// </summary>
        public static SqlConnection SysConChar()
        {
            // The string from the FennoNornStr setting is used unchanged unless it contains the
            // placeholder text checked below.
            string conStr = AldaRaFun.AldaRaAppVarGet("FennoNornStr");
            DatabaseConnClass DatabaseConnClass = new DatabaseConnClass();
            // The check looks for the single-bracketed token, which is also found inside the
            // double-bracketed placeholders that the Replace calls target. For example,
            // "Server=[[BeltedorConIp]];User ID=[[BeltedorConUser]];..." triggers CreateDatabase
            // and has both tokens replaced by the BeltedorConIp and BeltedorConUser settings.
            if (conStr.Contains("[BeltedorConUser]"))
            {
                // This runs on each SysConChar call, before the string is built. Every SQL Server
                // operation that uses placeholders therefore first checks sys.databases through
                // master and creates the database if it is missing; errors from that check
                // propagate out of SysConChar.
                CreateDatabase(DatabaseConnClass);
                // A setting that is empty or only whitespace leaves its placeholder in the string
                // as it was.
                if (DatabaseConnClass.BeltedorConUser.Trim().Length > 0)
                {
                    conStr = conStr.Replace("[[BeltedorConUser]]", DatabaseConnClass.BeltedorConUser);
                }
                if (DatabaseConnClass.BeltedorConPassword.Trim().Length > 0)
                {
                    conStr = conStr.Replace("[[BeltedorConPassword]]", DatabaseConnClass.BeltedorConPassword);
                }
                if (DatabaseConnClass.BeltedorConDatabase.Trim().Length > 0)
                {
                    conStr = conStr.Replace("[[BeltedorConDatabase]]", DatabaseConnClass.BeltedorConDatabase);
                }
                if (DatabaseConnClass.BeltedorConIp.Trim().Length > 0)
                {
                    conStr = conStr.Replace("[[BeltedorConIp]]", DatabaseConnClass.BeltedorConIp);
                }
            }
            // The connection is returned unopened; callers open it and are responsible for
            // disposing it.
            SqlConnection SysCon = new SqlConnection(conStr);
            return SysCon;
        }

        /// <summary>
        /// 如果数据库不存在，建立数据库
        /// </summary>
        public static void CreateDatabase(DatabaseConnClass DatabaseConnClass)
        {
            // Only the folder is created from this path; the .MDF and .LDF paths come from
            // DatabaseConnClass, whose constructor builds them from MapPath("/Database").
            string ServerPath = HttpContext.Current.Server.MapPath("/") + "Database";
            //数据库文件
            string DatabaseName = DatabaseConnClass.DatabaseName;
            string DatabaseFileName = DatabaseConnClass.DatabaseFileName;
            string DatabaseFileSize = DatabaseConnClass.DatabaseFileSize;
            string DatabaseFileGrowth = DatabaseConnClass.DatabaseFileGrowth;
            //数据日志
            string DatabaseLogName = DatabaseConnClass.DatabaseLogName;
            string DatabaseLogFileName = DatabaseConnClass.DatabaseLogFileName;
            string DatabaseLogFileSizde = DatabaseConnClass.DatabaseLogFileSizde;
            string DatabaseLogFileGrowth = DatabaseConnClass.DatabaseLogFileGrowth;

            // The connection targets master with the configured server, user and password, since
            // the application database may not exist yet. The same object serves the existence
            // check and the CREATE statement, and it is closed and reopened between them.
            SqlConnection SysCon = new SqlConnection();

            //连接数据库的服务器
            SysCon.ConnectionString = "SERVER = " + DatabaseConnClass.BeltedorConIp + "; DATABASE = master; User ID = " + DatabaseConnClass.BeltedorConUser + "; Pwd = " + DatabaseConnClass.BeltedorConPassword;
            string SqlStr;

            // The database name is passed as a parameter; a null BeltedorConDatabase becomes an
            // empty name, which matches no row.
            string dbSqlStr = "SELECT database_id from sys.databases WHERE Name  = @DatabaseName";
            using (SqlCommand SqlCom = new SqlCommand(dbSqlStr, SysCon))
            {
                SqlCom.Parameters.AddWithValue("@DatabaseName", DatabaseConnClass.BeltedorConDatabase ?? string.Empty);
                try
                {
                    SysCon.Open();
                    // ExecuteScalar yields the database_id of the matching row, or null when there
                    // is none. intCount therefore stays 0 for a missing database and becomes a
                    // positive id otherwise.
                    object dbCount = SqlCom.ExecuteScalar();
                    int intCount = 0;
                    if (dbCount != null)
                    {
                        int.TryParse(dbCount.ToString(), out intCount);
                    }
                    // The connection is closed here so that the CREATE branch can open it again.
                    SysCon.Close();
                    if (intCount < 1)
                    {
                        // The folder must exist before CREATE DATABASE runs, because the data and
                        // log file paths point into it.
                        AldaRaFile.AldaRaCreateDir(ServerPath);
                        //如果数据库不存在，建立数据库
                        SqlStr = " CREATE DATABASE " + SqlQuoteName(DatabaseConnClass.BeltedorConDatabase) + " ON PRIMARY " +
                              " (NAME = " + SqlQuoteName(DatabaseName) + ", " +
                              " FILENAME = '" + SqlQuoteValue(DatabaseFileName) + "', " +
                              " SIZE = " + DatabaseFileSize + ", " +
                              "FILEGROWTH =" + DatabaseFileGrowth + ") " +
                              " LOG ON (NAME =" + SqlQuoteName(DatabaseLogName) + ", " +
                              " FILENAME = '" + SqlQuoteValue(DatabaseLogFileName) + "', " +
                              " SIZE = " + DatabaseLogFileSizde + ", " +
                              " FILEGROWTH =" + DatabaseLogFileGrowth + ") ";
                        // Names pass through SqlQuoteName and file paths through SqlQuoteValue,
                        // but the size and growth values are inserted as written, so they must
                        // already be valid size literals such as "5MB" or "20%". With database
                        // "Shop", the text begins CREATE DATABASE [Shop] ON PRIMARY (NAME =
                        // [Shop], ...
                        using (SqlCommand sqlCom = new SqlCommand(SqlStr, SysCon))
                        {
                            try
                            {
                                SysCon.Open();
                                sqlCom.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                // A failed CREATE does not throw; the message is passed to
                                // AldaRaOver with setup steps for the dbcreator role or for a
                                // database created by hand.
                                AldaRaFun.AldaRaOver(e.ToString() + "<br><br>\r\n" +
                                        "当前网站的数据库没有建立，由于数据库操作用户【" + DatabaseConnClass.BeltedorConUser + "】没有建数据的权限所有本系统无法创建新数据库【" + DatabaseName + "】！<br>\r\n" +
                                        "如确定要让系统直接建立数据库，并初始化新库的数据，需要当前操作用户【" + DatabaseConnClass.BeltedorConUser + "】有“dbcreator”权限。<br>\r\n" +
                                        "你可以选择以下的两种方式创建连接数据库【" + DatabaseName + "】<br>\r\n" +
                                        "<b>第一种：</b>直接建立空库的方式<br>\r\n" +
                                        "1、直接在数据库中建立一个空库并建立操作该数据库的用户<br>\r\n" +
                                        "2、然后在“hdhapp.config”中根据对应键上的描述配置好HdhConUser、BeltedorConPassword、BeltedorConDatabase、BeltedorConIp参数<br>\r\n" +
                                        "3、如果没看到上面的“BeltedorConUser、BeltedorConPassword、BeltedorConDatabase、BeltedorConIp”则只需要在“hdhapp.config”中配置好FennoNornStr的值即可。<br>\r\n" +
                                        "3、当上面的参数配置好后，就可以直接刷新当前页面即可<br>\r\n" +
                                        "<br><br>\r\n" +
                                        "<b>第二种：</b>设置SQL操作用户【" + DatabaseConnClass.BeltedorConUser + "】的权限，让系统自动建立数据库<br>\r\n" +
                                        "1、打开SQL Server Management Studio，用主管理员登录登录并连接要操作的数据库服务器<br>\r\n" +
                                        "2、依次点击“安全性-登录名-双击你的用户-服务器角色-要操作的用户”，然后给该用户授予“dbcreator”权限<br>\r\n" +
                                        "3、然后在“hdhapp.config”中根据对应键上的描述配置好HdhConUser、BeltedorConPassword、BeltedorConDatabase、BeltedorConIp参数<br>\r\n" +
                                        "4、再刷新当前页面即可以新建数据库<br>\r\n" +
                                        "5、所建数据库的文件保存在“网站所在目录/database/”目录下，会生成“.MDF”与“.LDF”两个文件\r\n");
                            }
                            finally
                            {
                                // This runs whether or not CREATE succeeded, so the connection is
                                // closed before the method returns.
                                SysCon.Close();
                            }
                        }
                    }
                }
                finally
                {
                    // This finally has no catch, so an error from opening master or from the
                    // existence query leaves CreateDatabase, and with it SysConChar, once the
                    // command is disposed.
                    if (SqlCom != null)
                        ((IDisposable)SqlCom).Dispose();
                }
            }


        }

        /// <summary>
        /// 把名称写成SQL Server的标识符
        /// </summary>
        private static string SqlQuoteName(string name)
        {
            // Wraps a name in square brackets and doubles each closing bracket inside it; for
            // example a]b becomes [a]]b], and null becomes [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 把值写成SQL字符串中的内容
        /// </summary>
        private static string SqlQuoteValue(string value)
        {
            // Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. it's
            // becomes it''s. The caller adds the surrounding quotes, and null becomes an empty
            // string.
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// 建立Microsoft Access的连接
        /// </summary>
        public static OleDbConnection AccessConn()
        {
            // The instance is only used to read AldaRaAccessName from the settings.
            AldaRaData thisAldaRaData = new AldaRaData();
            thisAldaRaData.SetDataBase();
            string hdhcmsdatabasename = thisAldaRaData.AldaRaAccessName;
            string conStr = "aaa";
            // The AccessConnect value in ~/Self.config is a template whose [hdhcmsdatabasename]
            // token is replaced by the physical path MapPath gives for AldaRaAccessName. That
            // setting must therefore be a site-relative path, and a current HTTP request is
            // needed.
            conStr = AldaRaFun.AldaRaXmlSelfVarGet("AccessConnect", "configuration", "~/Self.config").Replace("[hdhcmsdatabasename]", HttpContext.Current.Server.MapPath(hdhcmsdatabasename));
            // Returned unopened; the caller opens and disposes it.
            OleDbConnection AccessCon = new OleDbConnection(conStr);
            return AccessCon;
        }
        #endregion


        #region  执行SQL语句，返回影响的记录数
        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="Sql">SQL语句</param>
        public static int ExecuteCmd(string Sql)
        {
            // -1 is both the starting value and the result on failure.
            int Val = -1;

            AldaRaData thisAldaRaData = new AldaRaData();
            thisAldaRaData.SetDataBase();
            if (thisAldaRaData.AldaRaDataType == "2")
            {
                using (OleDbConnection AccessCon = AccessConn())
                {
                    // Open sits outside the try, so a connection failure throws to the caller
                    // instead of being logged.
                    AccessCon.Open();
                    try
                    {

                        OleDbCommand AccessCom = new OleDbCommand(Sql, AccessCon);
                        AccessCom.ExecuteNonQuery();
                        // The OleDb branch reports 1 for any successful statement rather than the
                        // row count from ExecuteNonQuery; only the SQL Server branch returns rows
                        // affected.
                        Val = 1;
                    }
                    catch (Exception e)
                    {
                        Val = -1;
                        // The log file name is /upfiles/error/Data, then the time in
                        // yyyyMMddhhmmss form (hh being the 12-hour clock), then the result of
                        // AldaRaGetRandomNum(4, "1"), then .txt. Every logging call in this class
                        // uses this name pattern. The file holds the SQL, "\n\b" and the full
                        // exception text.
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", Sql + "\n\b" + e.ToString());
                    }
                    AccessCon.Close();
                }
            }
            else
            {
                using (SqlConnection SysCon = SysConChar())
                {
                    // As in the OleDb branch, Open is outside the try, so connection failures
                    // propagate unlogged.
                    SysCon.Open();
                    try
                    {
                        using (SqlCommand SysCom = SysCon.CreateCommand())
                        {
                            SysCom.CommandType = CommandType.Text;
                            SysCom.CommandText = Sql;
                            // Four minutes instead of SqlCommand's default of 30 seconds, for
                            // long-running statements.
                            SysCom.CommandTimeout = 240;
                            SysCom.Connection = SysCon;//添加时也可加上连接对象 
                            // ExecuteNonQuery reports -1 for statements other than INSERT, UPDATE
                            // and DELETE, which is the same value this method uses for failure.
                            Val = SysCom.ExecuteNonQuery();
                            SysCom.Dispose();
                        }
                        SysCon.Close();
                    }
                    catch (Exception e)
                    {
                        Val = -1;
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", Sql + "\n\b" + e.ToString());
                    }
                    finally
                    {
                        // This finally and the enclosing using both close and dispose the same
                        // connection; repeating these calls on a SqlConnection does nothing
                        // further.
                        SysCon.Close();
                        SysCon.Dispose();
                    }
                }
            }
            return Val;
        }



        #endregion


        #region 执行多条SQL语句，实现数据库事务。
        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        /// </summary>
        /// <param name="SQLStringList">多条SQL语句</param>		
        public static int ExecuteMoreCmd(List<string> SQLStringList)
        {
            // count tracks the statements that ran, and sysql holds the current statement so the
            // catch can log the one that failed.
            int count = 0;
            string sysql = "";
            AldaRaData thisAldaRaData = new AldaRaData();
            thisAldaRaData.SetDataBase();
            if (thisAldaRaData.AldaRaDataType == "2")
            {
                using (OleDbConnection AccessCon = AccessConn())
                {
                    AccessCon.Open();
                    OleDbCommand AccessCom = new OleDbCommand();
                    AccessCom.Connection = AccessCon;
                    // All statements share one command and one transaction, so they take effect
                    // together or not at all. Open and BeginTransaction happen before the try, so
                    // failures there reach the caller unlogged.
                    OleDbTransaction AccessForTrans = AccessCon.BeginTransaction();
                    AccessCom.Transaction = AccessForTrans;
                    try
                    {
                        for (int n = 0; n < SQLStringList.Count; n++)
                        {
                            sysql = SQLStringList[n];
                            // Entries that are empty or one character long after trimming are
                            // skipped and not counted. For example, ["INSERT ...", " ", "UPDATE
                            // ..."] runs two statements and returns 2.
                            if (sysql.Trim().Length > 1)
                            {
                                AccessCom.CommandText = sysql;
                                AccessCom.ExecuteNonQuery();
                                count += 1;
                            }
                        }
                        AccessForTrans.Commit();
                    }
                    catch (Exception e)
                    {
                        // Any failure rolls back every earlier statement in the list and sets
                        // count to 0, including a null entry or a null list. A result of 0
                        // therefore means either nothing was committed or the list held no
                        // runnable statements.
                        AccessForTrans.Rollback();
                        count = 0;
                        // sysql is the statement that failed, or the last one assigned when the
                        // error did not come from a statement.
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sysql + "\n\b" + e.ToString());
                    }
                    finally
                    {
                        AccessCom.Dispose();
                        AccessCon.Close();
                    }
                }
            }
            else
            {
                using (SqlConnection SysCon = SysConChar())
                {
                    // As in the OleDb branch, opening and starting the transaction happen outside
                    // the try, so those failures reach the caller without rollback or log.
                    SysCon.Open();
                    SqlCommand SysCom = new SqlCommand();
                    SysCom.Connection = SysCon;
                    SqlTransaction SysForTrans = SysCon.BeginTransaction();
                    SysCom.Transaction = SysForTrans;
                    try
                    {
                        for (int n = 0; n < SQLStringList.Count; n++)
                        {
                            sysql = SQLStringList[n];
                            // The same rules as the OleDb branch apply: short entries are skipped,
                            // the commit is all-or-nothing, and failure returns 0.
                            if (sysql.Trim().Length > 1)
                            {
                                SysCom.CommandText = sysql;
                                SysCom.ExecuteNonQuery();
                                count += 1;
                            }
                        }
                        SysForTrans.Commit();
                    }
                    catch (Exception e)
                    {
                        SysForTrans.Rollback();
                        count = 0;
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sysql + "\n\b" + e.ToString());
                    }
                    finally
                    {
                        SysCom.Dispose();
                        SysCon.Close();
                    }
                }
            }
            return count;
        }



        #endregion



        /// <summary>
        /// 执行SQL语句，返回最新插入的自动编号
        /// </summary>
        /// <param name="sql">SQL语句</param>
        public static int ExecuteInsertGetId(string sql)
        {
            // 0 is returned both on failure and when no id comes back.
            int Val = 0;

            AldaRaData thisAldaRaData = new AldaRaData();
            thisAldaRaData.SetDataBase();
            if (thisAldaRaData.AldaRaDataType == "2")
            {
                using (OleDbConnection AccessCon = AccessConn())
                {
                    AccessCon.Open();
                    OleDbCommand AccessCom = new OleDbCommand(sql);
                    AccessCom.Connection = AccessCon;
                    try
                    {
                        // On OleDb the SQL runs as given, and ExecuteScalar returns the first
                        // column of its first row. For a plain INSERT that is null, which
                        // Convert.ToInt32 turns into 0, so the SQL itself must select the new id
                        // for one to be returned.
                        Val = Convert.ToInt32(AccessCom.ExecuteScalar());
                    }
                    catch (Exception e)
                    {
                        Val = 0;
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                    }
                }
            }
            else
            {
                using (SqlConnection SysCon = SysConChar())
                {
                    SysCon.Open();
                    // Appending ";select @@IDENTITY" makes the batch return the last identity
                    // value created in this session. That value can come from a trigger's insert
                    // into another table as well as from the caller's INSERT.
                    SqlCommand SysCom = new SqlCommand(sql + ";select @@IDENTITY");
                    SysCom.Connection = SysCon;
                    try
                    {
                        // When the batch created no identity value, @@IDENTITY is NULL, and
                        // Convert.ToInt32 of DBNull throws; the catch then logs it and Val becomes
                        // 0.
                        Val = Convert.ToInt32(SysCom.ExecuteScalar());
                    }
                    catch (Exception e)
                    {
                        Val = 0;
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                    }
                }
            }
            return Val;
        }


        #region  执行查询语句，返回DataSet
        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="sql">查询语句</param>		
        public static DataSet GetDataSet(string sql)
        {
            // Each result set the SQL produces becomes its own table in the DataSet, named Table,
            // Table1 and so on.
            AldaRaData thisAldaRaData = new AldaRaData();
            thisAldaRaData.SetDataBase();
            if (thisAldaRaData.AldaRaDataType == "2")
            {
                using (OleDbConnection AccessCon = AccessConn())
                {
                    AccessCon.Open();
                    try
                    {
                        using (OleDbDataAdapter oda = new OleDbDataAdapter(sql, AccessCon))
                        {
                            DataSet ds = new DataSet();
                            oda.Fill(ds);
                            oda.Dispose();
                            // Returning from inside the using and try still runs the finally, so
                            // the connection is closed after the DataSet is filled.
                            return ds;
                        }
                    }
                    catch (Exception e)
                    {
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                        // The error is logged, then rethrown as a new Exception with the same
                        // message and the original as InnerException, so callers must catch it.
                        throw new Exception(e.Message, e);
                    }
                    finally
                    {
                        AccessCon.Close();
                        AccessCon.Dispose();
                    }
                }
            }
            else
            {
                using (SqlConnection SysCon = SysConChar())
                {
                    // Open is outside the try here, so a connection failure propagates without a
                    // log file.
                    SysCon.Open();
                    try
                    {
                        using (SqlDataAdapter oda = new SqlDataAdapter(sql, SysCon))
                        {
                            DataSet ds = new DataSet();
                            oda.Fill(ds);
                            oda.Dispose();
                            return ds;
                        }
                    }
                    catch (Exception e)
                    {
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                        throw new Exception(e.Message, e);
                    }
                    finally
                    {
                        SysCon.Close();
                        SysCon.Dispose();
                    }
                }
            }
        }


        #endregion

        #region  执行查询语句，返回DataTable
        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        /// <param name="sql">查询语句</param>		
        public static DataTable GetDataTable(string sql)
        {
            AldaRaData thisAldaRaData = new AldaRaData();
            thisAldaRaData.SetDataBase();
            if (thisAldaRaData.AldaRaDataType == "2")
            {
                using (OleDbConnection AccessCon = AccessConn())
                {
                    try
                    {

                        // Unlike GetDataSet, Open is inside the outer try, so connection failures
                        // are logged and rethrown.
                        AccessCon.Open();
                        using (OleDbDataAdapter oda = new OleDbDataAdapter(sql, AccessCon))
                        {
                            DataTable dt = new DataTable();
                            try
                            {
                                // Fill errors are caught on their own and logged but not rethrown.
                                // A query that fails returns the table as Fill left it, which is
                                // empty when the failure happens at once.
                                oda.Fill(dt);
                            }
                            catch (Exception e)
                            {
                                BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                            }
                            oda.Dispose();
                            return dt;
                        }
                    }
                    catch (Exception e)
                    {
                        // Only failures outside Fill reach this catch, such as opening the
                        // connection or building the adapter.
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                        throw new Exception(e.Message, e);
                    }
                    finally
                    {
                        AccessCon.Close();
                        AccessCon.Dispose();
                    }
                }
            }
            else
            {
                using (SqlConnection SysCon = SysConChar())
                {
                    try
                    {
                        SysCon.Open();
                        using (SqlDataAdapter oda = new SqlDataAdapter(sql, SysCon))
                        {
                            DataTable dt = new DataTable();
                            try
                            {
                                // The same split as in the OleDb branch: Fill errors yield the
                                // table, and other failures are rethrown.
                                oda.Fill(dt);
                            }
                            catch (Exception e)
                            {
                                BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                            }
                            oda.Dispose();
                            return dt;
                        }
                    }
                    catch (Exception e)
                    {
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                        throw new Exception(e.Message, e);
                    }
                    finally
                    {
                        SysCon.Close();
                        SysCon.Dispose();
                    }
                }
            }
        }

        #endregion


        #region  执行查询语句，返回OleDbDataReader
        /// <summary>
        /// 执行查询语句，返回OleDbDataReader(Access)
        /// </summary>
        /// <param name="sql">查询语句</param>		
        /// <returns>OleDbDataReader</returns>
        public static OleDbDataReader GetAccessReader(string sql)
        {
            // The connection is left open for the reader; closing the reader closes it.
            OleDbConnection AccessCon = AccessConn();
            // Nothing here catches exceptions, so open or query failures throw to the caller
            // without a log file.
            AccessCon.Open();
            OleDbCommand AccessCom = new OleDbCommand();
            AccessCom.CommandText = sql;
            AccessCom.CommandType = CommandType.Text;
            AccessCom.Connection = AccessCon;
            // CommandBehavior.CloseConnection is given, so closing the reader also closes the
            // connection.
            OleDbDataReader Dr = AccessCom.ExecuteReader(CommandBehavior.CloseConnection);
            AccessCom.Parameters.Clear();
            return Dr;
        }
        #endregion

        #region  执行查询语句，返回SqlDataReader
        /// <summary>
        /// 执行查询语句，返回SqlDataReader(Sql Server)
        /// </summary>
        /// <param name="sql">查询语句</param>		
        /// <returns>SqlDataReader</returns>
        public static SqlDataReader GetDataReader(string sql)
        {
            try
            {

                // As with GetAccessReader, the connection stays open after return and closes with
                // the reader.
                SqlConnection SysCon = SysConChar();
                // Errors from building or opening the connection or from ExecuteReader are logged
                // by the catch below and rethrown with the original as InnerException.
                SysCon.Open();
                SqlCommand SysCom = new SqlCommand();
                SysCom.CommandText = sql;
                SysCom.CommandType = CommandType.Text;
                SysCom.Connection = SysCon;
                SqlDataReader Dr = SysCom.ExecuteReader(CommandBehavior.CloseConnection);
                SysCom.Parameters.Clear();
                return Dr;
            }
            catch (Exception e)
            {
                BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                throw new Exception(e.Message, e);
            }
            finally
            {
            }

        }
        #endregion


        #region  执行查询语句，返回记录数
        /// <summary>
        /// 执行查询语句，返回记录数
        /// </summary>
        /// <param name="sql">查询语句</param>		
        public static int CountCmd(string sql)
        {
            int Val = 0;
            // Dv starts as the string "0", so after a failed query AldaRaGetNum receives "0". The
            // Val = 0 assignments in the catches are replaced by the conversion below either way.
            object Dv = "0";

            AldaRaData thisAldaRaData = new AldaRaData();
            thisAldaRaData.SetDataBase();
            if (thisAldaRaData.AldaRaDataType == "2")
            {
                using (OleDbConnection AccessCon = AccessConn())
                {
                    try
                    {
                        // Open is inside the try, so a connection failure is logged and leaves Dv
                        // at "0" instead of throwing.
                        AccessCon.Open();
                        OleDbCommand AccessCom = new OleDbCommand();
                        AccessCom.CommandType = CommandType.Text;
                        AccessCom.Connection = AccessCon;
                        AccessCom.CommandText = sql;
                        AccessCom.CommandTimeout = 240;
                        // ExecuteScalar returns null when no rows come back; conversion is left to
                        // AldaRaGetNum.
                        Dv = AccessCom.ExecuteScalar();
                        // This cleanup is skipped when the query throws; the using block still
                        // disposes the connection.
                        AccessCom.Cancel();
                        AccessCom.Dispose();
                        AccessCon.Close();
                        AccessCon.Dispose();
                    }
                    catch (Exception e)
                    {
                        Val = 0;
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                    }
                }
            }
            else
            {

                using (SqlConnection SysCon = SysConChar())
                {
                    try
                    {
                        SysCon.Open();
                        SqlCommand SysCom = new SqlCommand();
                        SysCom.CommandType = CommandType.Text;
                        SysCom.Connection = SysCon;
                        SysCom.CommandText = sql;
                        SysCom.CommandTimeout = 240;
                        // ExecuteScalar gives the first column of the first row, or null when no
                        // row comes back.
                        Dv = SysCom.ExecuteScalar();
                        SysCom.Cancel();
                        SysCom.Dispose();
                        SysCon.Close();
                        SysCon.Dispose();
                    }
                    catch (Exception e)
                    {
                        Val = 0;
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                    }

                }
            }
            try
            {
                // The conversion runs after both branches, for failed queries as well as
                // successful ones.
                Val = AldaRaFun.AldaRaGetNum(Dv);
            }
            catch (Exception e)
            {
                // A conversion failure goes to AldaRaOver with the SQL text and leaves Val at
                // 0.
                AldaRaFun.AldaRaOver(sql + "<br>=========================<br>" + e.ToString());
            }
            return Val;
        }
        #endregion


        #region  执行求和语句，返回合计值字符串
        /// <summary>
        /// 执行查询语句，返回合计值
        /// </summary>
        /// <param name="sql">查询语句</param>		
        public static string SumCmd(string sql)
        {
            // The sum is kept as text from ToString, formatted under the current culture, with "0"
            // as the fallback.
            string Val = "0";
            try
            {
                AldaRaData thisAldaRaData = new AldaRaData();
                thisAldaRaData.SetDataBase();
                if (thisAldaRaData.AldaRaDataType == "2")
                {
                    using (OleDbConnection AccessCon = AccessConn())
                    {
                        // Open is outside the inner try, so a failure there is caught by the outer
                        // empty catch and returns "0" with no log file.
                        AccessCon.Open();
                        OleDbCommand AccessCom = new OleDbCommand();
                        AccessCom.CommandType = CommandType.Text;
                        AccessCom.Connection = AccessCon;
                        AccessCom.CommandText = sql;
                        AccessCom.CommandTimeout = 240;
                        try
                        {
                            // A SQL NULL result, such as SUM over no rows, comes back as DBNull,
                            // whose ToString is "", so the method returns an empty string rather
                            // than "0". A null result (no row at all) throws on ToString and is
                            // caught, giving "0".
                            Val = AccessCom.ExecuteScalar().ToString();
                        }
                        catch (Exception e)
                        {
                            Val = "0";
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                        }
                        AccessCom.Cancel();
                        AccessCom.Dispose();
                        AccessCon.Close();
                        AccessCon.Dispose();
                    }
                }
                else
                {
                    using (SqlConnection SysCon = SysConChar())
                    {
                        try
                        {
                            SysCon.Open();
                            SqlCommand SysCom = new SqlCommand();
                            SysCom.CommandType = CommandType.Text;
                            SysCom.Connection = SysCon;
                            SysCom.CommandText = sql;
                            SysCom.CommandTimeout = 240;
                            // The same DBNull and null cases as in the OleDb branch apply here.
                            Val = SysCom.ExecuteScalar().ToString();
                            SysCom.Cancel();
                            SysCom.Dispose();
                            SysCon.Close();
                            SysCon.Dispose();
                        }
                        catch (Exception e)
                        {
                            Val = "0";
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + e.ToString());
                        }

                    }
                }
            }
            catch
            {
            }
            return Val;
        }
        #endregion

        #region  执行查询语句，返回某字段的值
        /// <summary>
        /// 执行查询语句，返回某字段的值
        /// </summary>
        /// <param name="Sql">查询语句</param>	
        /// <param name="FieldName">字段名称</param>	
        /// <returns>string</returns>
        public static string GetFieldValue(string Sql, string FieldName)
        {
            // "" is returned when the query gives no rows, fails, lacks the named column, or holds
            // NULL in it, since DBNull formats as an empty string.
            string temp = "";
            try
            {

                // GetDataTable logs query errors and returns an empty table, and the catch below
                // takes any error it rethrows, so no exception leaves this method.
                using (DataTable dtFields = GetDataTable(Sql))
                {

                    if (dtFields.Rows.Count > 0)
                    {
                        // Only the first row is read; a FieldName that matches no column throws,
                        // and the catch turns that into "".
                        temp = dtFields.Rows[0][FieldName].ToString();
                    }
                    dtFields.Clear();
                    dtFields.Dispose();
                    // Every occurrence of the text "System.Data.DataRow|" is removed from the
                    // value before it is returned.
                    temp = temp.Replace("System.Data.DataRow|", "");
                }
            }
            catch
            {
                temp = "";
            }
            return temp;

        }
        #endregion

        #region 数据表是否存在

        /// <summary>
        /// 数据表是否存在
        /// </summary>
        public static bool TableIsExists(string TableName)
        {
            bool IsExists = false;
            AldaRaData thisAldaRaData = new AldaRaData();
            thisAldaRaData.SetDataBase();
            try
            {
                if (thisAldaRaData.AldaRaDataType == "2")
                {

                    // 获取Access数据库结构
                    OleDbConnection AccessCon = AccessConn();
                    AccessCon.Open();
                    int ExistsCount = 0;
                    // The restriction array filters the schema rows to TABLE_TYPE "TABLE", so
                    // views and other object types are not listed.
                    DataTable dtable = AccessCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    if (dtable != null)
                    {
                        for (int i = 0; i < dtable.Rows.Count; i++)
                        {
                            string tabname = dtable.Rows[i]["TABLE_NAME"].ToString();
                            // The comparison is exact and case-sensitive, so "news" does not match
                            // a table stored as "News".
                            if (tabname == TableName)
                            {
                                ExistsCount += 1;
                            }
                        }
                    }

                    AccessCon.Close();
                    AccessCon.Dispose();

                    // Any count above 0 gives true.
                    if (ExistsCount == 0)
                    {
                        IsExists = false;
                    }
                    else
                    {
                        IsExists = true;
                    }
                }
                else
                {
                    // sysobjects lists every kind of object, so a view, procedure or constraint
                    // with this name also counts as existing.
                    string TableSql = "select count(name) from sysobjects where name='" + SqlQuoteValue(TableName) + "'";
                    // CountCmd catches its own query failures, so those never reach the catch
                    // below.
                    int ExistsCount = CountCmd(TableSql);
                    if (ExistsCount > 0)
                    {
                        IsExists = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Connection failures are reported through AldaRaOver with the database type,
                // and false is returned.
                AldaRaFun.AldaRaOver(thisAldaRaData.AldaRaDataType + "数据库连接问题！" + e.Message);
                IsExists = false;
            }
            return IsExists;
        }

        #endregion

        #region 判断字段是否离存在

        /// <summary>
        /// 判断字段是否离存在
        /// </summary>
        public static bool FieldIsExists(string FieldName, string TableName)
        {
            bool IsExists = false;
            string Sql = string.Empty;
            AldaRaData thisAldaRaData = new AldaRaData();
            thisAldaRaData.SetDataBase();
            int ExistsCount = 0;
            // Nothing in this method catches exceptions, so on the OleDb path a missing table or
            // failed connection throws to the caller.
            if (thisAldaRaData.AldaRaDataType == "2")
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    // 获取Access数据库结构
                    OleDbConnection AccessCon = AccessConn();
                    AccessCon.Open();

                    // The query runs only for its column list; the reader's field names are
                    // available even when the table has no rows.
                    cmd.CommandText = "SELECT TOP 1 * FROM [" + TableName + "]";
                    cmd.Connection = AccessCon;
                    OleDbDataReader DataRS = cmd.ExecuteReader();
                    for (int i = 0; i < DataRS.FieldCount; i++)
                    {
                        // Each column name is compared exactly, including case.
                        if (DataRS.GetName(i) == FieldName)
                        {
                            ExistsCount++;
                        }
                    }

                    AccessCon.Close();
                    AccessCon.Dispose();
                }

                if (ExistsCount > 0)
                {
                    IsExists = true;
                }
            }
            else
            {
                // object_id returns NULL for an unknown table, so the count is 0 and the result is
                // false rather than an error.
                Sql = "select count(name) from syscolumns where id=object_id('" + SqlQuoteValue(TableName) + "') and name='" + SqlQuoteValue(FieldName) + "'";
                int ValCount = CountCmd(Sql);
                if (ValCount > 0)
                {
                    IsExists = true;
                }
            }
            return IsExists;

        }

        #endregion

        /// <summary>
        /// 创建文本文件
        /// </summary>
        /// <param name="TxtName"></param>
        /// <param name="TxtCont"></param>
        public static void BeltedorCreateTxtFile(string TxtName, string TxtCont)
        {
            // TxtName is a virtual path mapped through HttpContext.Current, so a current HTTP
            // request is required.
            string BeltedorTxtFile = HttpContext.Current.Server.MapPath(TxtName);
            string ErrorDir = BeltedorTxtFile.Substring(0, BeltedorTxtFile.LastIndexOf('\\'));
            try
            {
                // WriteAllText replaces any existing file. Any failure, not only a missing folder,
                // leads to creating the folder and writing once more, and a second failure
                // propagates to the caller.
                File.WriteAllText(BeltedorTxtFile, TxtCont, Encoding.UTF8);
            }
            catch
            {
                Directory.CreateDirectory(ErrorDir);
                File.WriteAllText(BeltedorTxtFile, TxtCont, Encoding.UTF8);
            }
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="DirName"></param>
        public static void BeltedorCreateDir(string DirName)
        {
            // One trailing "/" is removed, then one trailing "\", so "logs/" and "logs\" both
            // become "logs". An empty DirName, or one that is just "/", throws
            // ArgumentOutOfRangeException from Substring.
            if (DirName.Substring(DirName.Length - 1, 1) == "/")
            {
                DirName = DirName.Substring(0, DirName.Length - 1);
            }
            if (DirName.Substring(DirName.Length - 1, 1) == "\\")
            {
                DirName = DirName.Substring(0, DirName.Length - 1);
            }
            // A name without a colon is treated as site-relative and mapped to a physical path;
            // "C:\site\files" is used as it is.
            if (DirName.IndexOf(':') < 0)
            {
                DirName = HttpContext.Current.Server.MapPath(DirName);
            }
            if (!Directory.Exists(DirName))
            {
                try
                {
                    // Creation errors are logged and not rethrown, so a caller cannot tell from
                    // this method whether the folder now exists.
                    Directory.CreateDirectory(DirName);
                }
                catch (Exception e)
                {
                    BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", DirName + "\n\b" + e.ToString());
                }
            }
        }
    }



}
