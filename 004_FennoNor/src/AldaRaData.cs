/*
 * Serves as the data layer: every static method reads the AldaRaDataType setting and runs raw SQL
 * text on one of three backends. "3" selects SQLite, "2" selects an OLE DB connection, and any
 * other value selects SQL Server, including the "1" that SetDataBase substitutes for a blank
 * setting. Each call builds a new AldaRaData, calls SetDataBase to reread the settings, then opens
 * and closes its own connection, so no connection or state is shared between calls. In the SQLite
 * branch the text first passes through AldaRaSqlite.ToSqlite, so callers can send one SQL text for
 * all three backends. Errors are logged by BeltedorCreateTxtFile to a timestamped file under
 * /upfiles/error. Depending on the method, the error is then swallowed with a fallback result or
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Data.SqlClient;
using AldaRaSub;
using System.Web;
using FennoNor.Entity;
using System.Text;
using System.IO;
namespace FennoNor
{
    /*------------------BELTEDOR_CMS数据层--------------------
     * 程序中所有连接数据库访问数据库的方法
     */
    /// <summary>
    /// AldaRaData 的摘要说明
    /// </summary>
    public partial class AldaRaData
    {
        /// <summary>
        /// ***********************连接数据库的方法 start***********************
        /// </summary>
        /// <returns></returns>
        public string AldaRaDataType { get; set; }
        /// <summary>
        /// App-relative path of the database file used by the SQLite and OLE DB backends. It is
        /// only meaningful after SetDataBase has filled it.
        /// </summary>
        public string AldaRaAccessName { get; set; }
        /// <summary>
        /// Loads both settings through AldaRaFun.AldaRaAppVarGet and applies defaults. It also
        /// makes sure the folder of the database file exists. Every data method calls it on a new
        /// instance before reading AldaRaDataType, so a changed setting takes effect on the next
        /// call.
        /// </summary>
        public void SetDataBase()
        {
            AldaRaDataType = AldaRaFun.AldaRaAppVarGet("AldaRaDataType");
            AldaRaAccessName = AldaRaFun.AldaRaAppVarGet("AldaRaAccessName");
            if (string.IsNullOrWhiteSpace(AldaRaAccessName))
            {
                // Fallback location when no file name is configured, so the file-based backends
                // always have a path to map.
                AldaRaAccessName = "~/Database/aldara.db";
            }
            // When the file is missing, only its folder is created here. The file itself is left
            // for the database engine to create.
            if (!AldaRaFile.AldaRaFileIsExists(AldaRaAccessName)) {
                string[] arr = AldaRaAccessName.Split('/');
                if (arr.Length > 0)
                {
                    StringBuilder DbDirMyDirX = new StringBuilder();
                    // Removes the last path segment to leave the folder. For example,
                    // "~/Database/aldara.db" splits into ["~", "Database", "aldara.db"], and
                    // removing "aldara.db" leaves "~/Database/".
                    DbDirMyDirX.Append(AldaRaAccessName.Replace(arr[(arr.Length - 1)], ""));
                    AldaRaFile.AldaRaCreateDir(DbDirMyDirX.ToString());
                }
            }
            // A blank type becomes "1". No switch in this class has a "1" case, so it falls to the
            // default SQL Server branch.
            if (AldaRaDataType.Trim().Length == 0)
            {
                AldaRaDataType = "1";
            }
        }
        /// <summary>
        /// Builds an unopened SQL Server connection from the FennoNornStr setting. Placeholders in
        /// the setting are filled from a DatabaseConnClass instance, and the caller opens and
        /// disposes the connection.
        /// </summary>
        public static SqlConnection SysConChar()
        {
            string conn = AldaRaFun.AldaRaAppVarGet("FennoNornStr");
            DatabaseConnClass dc = new DatabaseConnClass();
            // The check also matches a string holding "[[BeltedorConUser]]", because that token
            // contains "[BeltedorConUser]". A plain connection string without tokens is used
            // unchanged and skips CreateDatabase.
            if (conn.Contains("[BeltedorConUser]"))
            {
                // Runs before the tokens are substituted. Every templated SQL Server connection
                // therefore first asks the server whether the database exists and creates it if
                // not.
                CreateDatabase(dc);
                // Each token is replaced only when its value is non-blank. A blank value leaves
                // the double-bracketed token in the connection string as is.
                if (dc.BeltedorConUser.Trim().Length > 0)
                {
                    conn = conn.Replace("[[BeltedorConUser]]", dc.BeltedorConUser);
                }
                if (dc.BeltedorConPassword.Trim().Length > 0)
                {
                    conn = conn.Replace("[[BeltedorConPassword]]", dc.BeltedorConPassword);
                }
                if (dc.BeltedorConDatabase.Trim().Length > 0)
                {
                    conn = conn.Replace("[[BeltedorConDatabase]]", dc.BeltedorConDatabase);
                }
                if (dc.BeltedorConIp.Trim().Length > 0)
                {
                    conn = conn.Replace("[[BeltedorConIp]]", dc.BeltedorConIp);
                }
            }
            // Only constructed, not opened. Each data method opens it inside its own using block.
            SqlConnection sc = new SqlConnection(conn);
            return sc;
        }
        /// <summary>
        /// Makes sure the database named by BeltedorConDatabase exists on the server at
        /// BeltedorConIp. It creates the database with the file names, sizes and growth values
        /// carried in DatabaseConnClass.
        /// </summary>
        public static void CreateDatabase(DatabaseConnClass DatabaseConnClass)
        {
            string DatabaseDirPath = HttpContext.Current.Server.MapPath("/") + "Database"; //数据库文件的物理位置（绝对路径）
            AldaRaFile.AldaRaCreateDir("/Database");
            string DatabaseName = DatabaseConnClass.DatabaseName;     //数据库名称
            string DatabaseFileName = DatabaseConnClass.DatabaseFileName;//数据库数据文件的物理位置  
            string DatabaseFileSize = DatabaseConnClass.DatabaseFileSize;        // 数据库数据文件初始化大小
            string DatabaseFileGrowth = DatabaseConnClass.DatabaseFileGrowth;       //数据库数据文件的增长

            string DatabaseLogName = DatabaseConnClass.DatabaseLogName;    //数据库日志文件名称       
            string DatabaseLogFileName = DatabaseConnClass.DatabaseLogFileName;//数据库日志文件的物理位置   
            string DatabaseLogFileSizde = DatabaseConnClass.DatabaseLogFileSizde;        // 日志数据库文件的初始化大小
            string DatabaseLogFileGrowth = DatabaseConnClass.DatabaseLogFileGrowth;       //数据库日志文件的增长
            SqlConnection MyConnection = new SqlConnection();
            // Connects to the master database. The target database may not exist yet, so the check
            // and the creation must run from a database that always does.
            MyConnection.ConnectionString = "SERVER = " + DatabaseConnClass.BeltedorConIp + "; DATABASE = master; User ID = " + DatabaseConnClass.BeltedorConUser + "; Pwd = " + DatabaseConnClass.BeltedorConPassword;
            // A parameterized lookup by name, so the database name is not spliced into this query.
            // A null name is sent as an empty string.
            string Str_Conn = @" SELECT database_id from sys.databases WHERE Name  = @DatabaseName";
            using (SqlCommand CheckCommand = new SqlCommand(Str_Conn, MyConnection))
            {
                CheckCommand.Parameters.AddWithValue("@DatabaseName", DatabaseConnClass.BeltedorConDatabase ?? "");
                MyConnection.Open();

                // ExecuteScalar returns null when sys.databases has no matching row. databaseID
                // then stays 0, which marks the database as missing.
                object obj = CheckCommand.ExecuteScalar();
                int databaseID = 0;
                if (obj != null)
                {
                    // TryParse leaves databaseID at 0 if the value cannot be parsed. That case is
                    // treated the same as a missing database.
                    int.TryParse(obj.ToString(), out databaseID);
                }
                MyConnection.Close();

                // Database IDs are positive, so any value below 1 means the database was not
                // found.
                if (databaseID < 1)
                {
                    AldaRaFile.AldaRaCreateDir(DatabaseDirPath);
                    // The database name comes from BeltedorConDatabase, while DatabaseName is used
                    // as the logical name of the data file. The two can differ, and the message
                    // below reports DatabaseName.
                    SqlCommand MyCommand = new SqlCommand(" CREATE DATABASE " + DatabaseConnClass.BeltedorConDatabase + " ON PRIMARY " +
                " (NAME = " + DatabaseName + ", " +
                " FILENAME = '" + DatabaseFileName + "', " +
                " SIZE = " + DatabaseFileSize + "," +
                " FILEGROWTH =" + DatabaseFileGrowth + ") " +
                " LOG ON (NAME =" + DatabaseLogName + ", " +
                " FILENAME = '" + DatabaseLogFileName + "', " +
                " SIZE = " + DatabaseLogFileSizde + ", " +
                " FILEGROWTH =" + DatabaseLogFileGrowth + ") ", MyConnection);
                    // Creation failures, typically a login without the server role needed to
                    // create databases, are handed to AldaRaFun.AldaRaOver with the exception and
                    // request URL. They are not rethrown from here.
                    try
                    {
                        MyConnection.Open();
                        MyCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // The message embeds the login name and describes two remedies: creating
                        // an empty database by hand and filling in the connection settings, or
                        // granting the login the dbcreator role so the next page load creates it.
                        AldaRaFun.AldaRaOver(ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString() + "<br><br>\r\n" +
                    "当前网站的数据库没有建立，由于数据库操作用户【" + DatabaseConnClass.BeltedorConUser + "】没有建数据的权限所有本系统无法创建新数据库【" + DatabaseName + "】！<br>\r\n" +
                    "如确定要让系统直接建立数据库，并初始化新库的数据，需要当前操作用户【" + DatabaseConnClass.BeltedorConUser + "】有“dbcreator”权限。<br>\r\n" +
                    "你可以选择以下的两种方式创建连接数据库【" + DatabaseName + "】<br>\r\n" +
                    "<b>第一种：</b>直接建立空库的方式<br>\r\n" +
                    "1、直接在数据库中建立一个空库并建立操作该数据库的用户<br>\r\n" +
                    "2、然后在“hdhapp.config”中根据对应键上的描述配置好HdhConUser、BeltedorConPassword、BeltedorConDatabase、BeltedorConIp参数<br>\r\n" +
                    "3、如果没看到上面的“BeltedorConUser、BeltedorConPassword、BeltedorConDatabase、BeltedorConIp”则只需要在“hdhapp.config”中配置好FennoNornStr的值即可。<br>\r\n" +
                    "3、当上面的参数配置好后，就可以直接刷新当前页面即可<br>\r\n" +
                    "<br><br>\r\n<b>第二种：</b>设置SQL操作用户【" + DatabaseConnClass.BeltedorConUser + "】的权限，让系统自动建立数据库<br>\r\n" +
                    "1、打开SQL Server Management Studio，用主管理员登录登录并连接要操作的数据库服务器<br>\r\n" +
                    "2、依次点击“安全性-登录名-双击你的用户-服务器角色-要操作的用户”，然后给该用户授予“dbcreator”权限<br>\r\n" +
                    "3、然后在“hdhapp.config”中根据对应键上的描述配置好HdhConUser、BeltedorConPassword、BeltedorConDatabase、BeltedorConIp参数<br>\r\n" +
                    "4、再刷新当前页面即可以新建数据库<br>\r\n" +
                    "5、所建数据库的文件保存在“网站所在目录/database/”目录下，会生成“.MDF”与“.LDF”两个文件\r\n");
                    }
                    finally
                    {
                        // Runs whether or not the CREATE succeeded, so the master connection is
                        // always closed before SysConChar continues.
                        MyConnection.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Returns an unopened OLE DB connection. Its string comes from the AccessConnect entry of
        /// ~/Self.config, with the [hdhcmsdatabasename] token replaced by the physical path of
        /// AldaRaAccessName.
        /// </summary>
        public static OleDbConnection AccessConn()
        {
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string adbsname = main.AldaRaAccessName;
            return new OleDbConnection(AldaRaFun.AldaRaXmlSelfVarGet("AccessConnect", "configuration", "~/Self.config").Replace("[hdhcmsdatabasename]", HttpContext.Current.Server.MapPath(adbsname)));
        }
        /// <summary>
        /// Builds the SQLite connection from the same AccessConnect template and file path as
        /// AccessConn. Both file backends share one configuration entry and differ only in the
        /// provider class.
        /// </summary>
        public static SQLiteConnection SqliteConn()
        {
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string adbsname = main.AldaRaAccessName;
            // Runs AldaRaSqlite.Register before the connection object is created.
            AldaRaSqlite.Register();
            return new SQLiteConnection(AldaRaFun.AldaRaXmlSelfVarGet("AccessConnect", "configuration", "~/Self.config").Replace("[hdhcmsdatabasename]", HttpContext.Current.Server.MapPath(adbsname)));
        }
        /// <summary>
        /// 执行查询语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        /// 
        public static int ExecuteCmd(string Sql)
        {
            // Returns the affected-row count for SQLite and SQL Server, 1 for any successful OLE
            // DB statement, and -1 after a logged failure. A failure in Open is outside the try
            // blocks and reaches the caller as an exception.
            int result = -1;
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string DataType = main.AldaRaDataType;
            switch (DataType)
            {
                case "3":
                    // Rewritten for SQLite before execution. The other branches run the caller's
                    // text unchanged.
                    Sql = AldaRaSqlite.ToSqlite(Sql);
                    using (SQLiteConnection objConn = SqliteConn())
                    {
                        objConn.Open();
                        try
                        {
                            using (SQLiteCommand cmd = objConn.CreateCommand())
                            {
                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = Sql;
                                // Long statements get 240 seconds before the command times out.
                                cmd.CommandTimeout = 240;
                                cmd.Connection = objConn;
                                result = cmd.ExecuteNonQuery();
                                cmd.Dispose();
                            }
                        }
                        catch (Exception er)
                        {
                            result = -1;
                            // The log file name is a yyyyMMddhhmmss timestamp plus the value of
                            // AldaRaGetRandomNum(4, "1"). The file holds the SQL, the exception
                            // and the request URL. BeltedorCreateTxtFile resolves the path and
                            // creates the folder if needed.
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", Sql + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                        finally
                        {
                            objConn.Close();
                            objConn.Dispose();
                        }
                    }
                    return result;
                case "2":
                    using (OleDbConnection objConn = AccessConn())
                    {
                        objConn.Open();
                        try
                        {
                            OleDbCommand cmd = new OleDbCommand(Sql, objConn);
                            cmd.ExecuteNonQuery();
                            // The OLE DB branch ignores ExecuteNonQuery's count, so callers cannot
                            // tell from this value how many rows changed on that backend.
                            result = 1;
                            cmd.Dispose();
                        }
                        catch (Exception er)
                        {
                            result = -1;
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", Sql + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                        objConn.Close();
                    }
                        return result;
                default:
                    using (SqlConnection objConn = SysConChar())
                    {
                        objConn.Open();
                        try
                        {
                            using (SqlCommand cmd = objConn.CreateCommand())
                            {
                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = Sql;
                                cmd.CommandTimeout = 240;
                                cmd.Connection = objConn;
                                // The SQL Server branch returns the provider's count. For example,
                                // an UPDATE touching 3 rows returns 3.
                                result = cmd.ExecuteNonQuery();
                                cmd.Dispose();
                            }
                            objConn.Close();
                        }
                        catch (Exception er)
                        {
                            result = -1;
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", Sql + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                        finally
                        {
                            objConn.Close();
                            objConn.Dispose();
                        }
                    }
                        return result;
            }
        }
        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        /// </summary>
        /// <param name="SQLStringList">多条SQL语句</param>     
        public static int ExecuteMoreCmd(List<string> SQLStringList)
        {
            // Runs the list inside one transaction. It returns the number of statements executed
            // when all succeed, and 0 when any fails and the whole batch is rolled back. An empty
            // list also returns 0, the same as a failure.
            int result = 0;
            // Kept outside the loop so the catch block can log the statement that was running when
            // the error occurred.
            string strsql = "";
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string DataType = main.AldaRaDataType;
            switch (DataType)
            {
                case "3":
                    using (SQLiteConnection conn = SqliteConn())
                    {
                        conn.Open();
                        SQLiteCommand cmd = new SQLiteCommand();
                        cmd.Connection = conn;
                        // The transaction is started before the try, so Commit and Rollback always
                        // have a live transaction to act on.
                        SQLiteTransaction tx = conn.BeginTransaction();
                        cmd.Transaction = tx;
                        try
                        {
                            for (int n = 0; n < SQLStringList.Count; n++)
                            {
                                strsql = SQLStringList[n];
                                // Each SQLite statement is converted before the length check, so
                                // the check sees the converted text.
                                strsql = AldaRaSqlite.ToSqlite(strsql);
                                // Entries whose trimmed length is 0 or 1, such as "" or ";", are
                                // skipped without counting. For example, ["INSERT ...", "",
                                // "UPDATE ..."] returns 2.
                                if (strsql.Trim().Length > 1)
                                {
                                    cmd.CommandText = strsql;
                                    cmd.ExecuteNonQuery();
                                    result++;
                                }
                            }
                            // Commit runs only after every statement has succeeded. Until then no
                            // change is visible outside the transaction.
                            tx.Commit();
                        }
                        catch (Exception er)
                        {
                            // Rollback undoes the statements already run. result is reset to 0, so
                            // a partly applied count is never returned.
                            tx.Rollback();
                            result = 0;
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", strsql + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                        finally
                        {
                            cmd.Dispose();
                            conn.Close();
                            conn.Dispose();
                        }
                    }
                    return result;
                case "2":
                    using (OleDbConnection conn = AccessConn())
                    {
                        conn.Open();
                        OleDbCommand cmd = new OleDbCommand();
                        cmd.Connection = conn;
                        OleDbTransaction tx = conn.BeginTransaction();
                        cmd.Transaction = tx;
                        try
                        {
                            for (int n = 0; n < SQLStringList.Count; n++)
                            {
                                strsql = SQLStringList[n];
                                // The OLE DB and SQL Server branches apply the same skip rule but
                                // send the text unconverted.
                                if (strsql.Trim().Length > 1)
                                {
                                    cmd.CommandText = strsql;
                                    cmd.ExecuteNonQuery();
                                    result++;
                                }
                            }
                            tx.Commit();
                        }
                        catch (Exception er)
                        {
                            tx.Rollback();
                            result = 0;
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", strsql + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                        finally
                        {
                            cmd.Dispose();
                            conn.Close();
                        }
                    }
                    return result;
                default:
                    using (SqlConnection conn = SysConChar())
                    {
                        conn.Open();
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = conn;
                        SqlTransaction tx = conn.BeginTransaction();
                        cmd.Transaction = tx;
                        try
                        {
                            for (int n = 0; n < SQLStringList.Count; n++)
                            {
                                strsql = SQLStringList[n];
                                if (strsql.Trim().Length > 1)
                                {
                                    cmd.CommandText = strsql;
                                    cmd.ExecuteNonQuery();
                                    result++;
                                }
                            }
                            tx.Commit();
                        }
                        catch (Exception er)
                        {
                            tx.Rollback();
                            result = 0;
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", strsql + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                        finally
                        {
                            cmd.Dispose();
                            conn.Close();
                        }
                    }
                    return result;
            }
        }
        /// <summary>
        /// 插入数据库并获取记录的自增ID
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int ExecuteInsertGetId(string sql)
        {
            // Runs an insert and returns the new row's key, or 0 after a logged failure. Each
            // backend gets the key in its own way, described below.
            int result = 0;
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string DataType = main.AldaRaDataType;
            switch (DataType)
            {
                case "3":
                    sql = AldaRaSqlite.ToSqlite(sql);
                    using (SQLiteConnection cn = SqliteConn())
                    {
                        cn.Open();
                        // Appends last_insert_rowid to the same command. The INSERT returns no
                        // rows, so ExecuteScalar returns that rowid from the same connection.
                        SQLiteCommand cmd = new SQLiteCommand(sql + ";select last_insert_rowid();");
                        cmd.Connection = cn;
                        try
                        {
                            result = Convert.ToInt32(cmd.ExecuteScalar());
                        }
                        catch (Exception er)
                        {
                            result = 0;
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                        finally
                        {
                            cmd.Dispose();
                            cn.Close();
                            cn.Dispose();
                        }
                    }
                    return result;
                case "2":
                    using (OleDbConnection cn = AccessConn())
                    {
                        cn.Open();
                        OleDbCommand cmd = new OleDbCommand(sql);
                        cmd.Connection = cn;
                        try
                        {
                            // No identity query is appended here. The result is whatever first
                            // value the caller's own statement returns, converted to int.
                            result = Convert.ToInt32(cmd.ExecuteScalar());
                        }
                        catch (Exception er)
                        {
                            result = 0;
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                    }
                    break;
                default:
                    using (SqlConnection cn = SysConChar())
                    {
                        cn.Open();
                        // Appends SELECT @@IDENTITY in the same batch, so ExecuteScalar returns
                        // the last identity value generated on this connection.
                        SqlCommand cmd = new SqlCommand(sql + ";select @@IDENTITY");
                        cmd.Connection = cn;
                        try
                        {
                            // Convert.ToInt32 turns a decimal identity such as 42.0 into 42. A
                            // value it cannot convert lands in the catch and yields 0.
                            result = Convert.ToInt32(cmd.ExecuteScalar());
                        }
                        catch (Exception er)
                        {
                            result = 0;
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                        finally {
                            cmd.Dispose();
                            cn.Dispose();
                            cn.Close();
                        }
                    }
                    break;
            }
            return result;
        }
        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        public static DataSet GetDataSet(string sql)
        {
            // Fills a DataSet with every result set the query returns. Failures are logged and
            // rethrown as a new Exception with the same message and the original as inner
            // exception, so callers never receive a partial result.
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string DataType = main.AldaRaDataType;
            switch (DataType)
            {
                case "3":
                    sql = AldaRaSqlite.ToSqlite(sql);
                    using (SQLiteConnection cn = SqliteConn())
                    {
                        cn.Open();
                        try
                        {
                            using (SQLiteDataAdapter da = new SQLiteDataAdapter(sql, cn))
                            {
                                DataSet ds = new DataSet();
                                // The DataSet is disconnected once filled, so it stays usable
                                // after the finally block closes the connection.
                                da.Fill(ds);
                                da.Dispose();
                                cn.Close();
                                return ds;
                            }
                        }
                        catch (Exception Ex)
                        {
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                            // Rethrown after logging, unlike ExecuteCmd, so read failures surface
                            // to the page instead of returning a default.
                            throw new Exception(Ex.Message, Ex);
                        }
                        finally
                        {
                            cn.Close();
                            cn.Dispose();
                        }
                    }
                case "2":
                    using (OleDbConnection cn = AccessConn())
                    {
                        cn.Open();
                        try
                        {
                            using (OleDbDataAdapter da = new OleDbDataAdapter(sql, cn))
                            {
                                DataSet ds = new DataSet();
                                da.Fill(ds);
                                da.Dispose();
                                return ds;
                            }
                        }
                        catch (Exception Ex)
                        {
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                            throw new Exception(Ex.Message, Ex);
                        }
                        finally
                        {
                            cn.Close();
                            cn.Dispose();
                        }
                    }
                default:
                    using (SqlConnection cn = SysConChar())
                    {
                        cn.Open();
                        try
                        {
                            using (SqlDataAdapter da = new SqlDataAdapter(sql, cn))
                            {
                                DataSet ds = new DataSet();
                                da.Fill(ds);
                                da.Dispose();
                                return ds;
                            }
                        }
                        catch (Exception Ex)
                        {
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                            throw new Exception(Ex.Message, Ex);
                        }
                        finally
                        {
                            cn.Close();
                            cn.Dispose();
                        }
                    }
            }
        }

        /// <summary>
        /// 执行查询SQL语句，返回DataTable
        /// </summary>
        /// <param name="sql">查询SQL语句</param>
        /// <returns>DataTable</returns>
        /// 
        public static DataTable GetDataTable(string sql)
        {
            // Returns the first result set as a DataTable. Errors from Fill are logged and
            // swallowed, while errors opening the connection or building the adapter are logged
            // and rethrown.
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string DataType = main.AldaRaDataType;
            switch (DataType)
            {
                case "3":
                    sql = AldaRaSqlite.ToSqlite(sql);
                    using (SQLiteConnection cn = SqliteConn())
                    {
                        try
                        {
                            cn.Open();
                            using (SQLiteDataAdapter da = new SQLiteDataAdapter(sql, cn))
                            {
                                DataTable ds = new DataTable();
                                // This inner catch means an invalid query comes back as an empty
                                // table instead of an exception. Callers see no rows, not an
                                // error.
                                try
                                {
                                    da.Fill(ds);
                                }
                                catch (Exception ex)
                                {
                                    BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + ex.ToString() + HttpContext.Current.Request.Url.ToString());
                                }
                                da.Dispose();
                                return ds;
                            }
                        }
                        catch (Exception Ex)
                        {
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                            // Reached only for failures outside Fill, such as a connection that
                            // cannot be opened. Those are rethrown wrapped with the original as
                            // inner exception.
                            throw new Exception(Ex.Message, Ex);
                        }
                        finally
                        {
                            cn.Close();
                            cn.Dispose();
                        }
                    }
                case "2":
                    using (OleDbConnection cn = AccessConn())
                    {
                        try
                        {
                            cn.Open();
                            using (OleDbDataAdapter da = new OleDbDataAdapter(sql, cn))
                            {
                                DataTable ds = new DataTable();
                                try
                                {
                                    da.Fill(ds);
                                }
                                catch (Exception ex)
                                {
                                    BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + ex.ToString() + HttpContext.Current.Request.Url.ToString());
                                }
                                da.Dispose();
                                return ds;
                            }
                        }
                        catch (Exception Ex)
                        {
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                            throw new Exception(Ex.Message, Ex);
                        }
                        finally
                        {
                            cn.Close();
                            cn.Dispose();
                        }
                    }
                default:
                    using (SqlConnection cn = SysConChar())
                    {
                        try
                        {
                            cn.Open();
                            using (SqlDataAdapter da = new SqlDataAdapter(sql, cn))
                            {
                                DataTable ds = new DataTable();
                                try
                                {
                                    da.Fill(ds);
                                }
                                catch (Exception ex)
                                {
                                    BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                                }
                                da.Dispose();
                                return ds;
                            }
                        }
                        catch (Exception Ex)
                        {
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + HttpContext.Current.Request.Url.ToString());
                            throw new Exception(Ex.Message, Ex);
                        }
                        finally
                        {
                            cn.Close();
                            cn.Dispose();
                        }
                    }
            }
        }

        /// <summary>
        /// 执行查询语句，返回OleDbDataReader
        /// 补充：这种方法不要使用（目前在内容函数里面有用到）
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>OleDbDataReader</returns>
        public static OleDbDataReader GetAccessReader(string sql)
        {
            // Always uses the OLE DB connection, whatever AldaRaDataType says. The caller owns the
            // returned reader and must close it to release the connection.
            OleDbConnection cn = AccessConn();
            cn.Open();
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;
            cmd.Connection = cn;
            OleDbDataReader dr = null;
            // CommandBehavior.CloseConnection ties the connection's lifetime to the reader, so
            // closing the reader also closes the connection opened here.
            dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            cmd.Parameters.Clear();
            return dr;
        }

        /// <summary>
        /// 执行查询语句，返回SqlDataReader
        /// 补充：这种方法不要使用（目前在内容函数里面有用到）
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>SqlDataReader</returns>
        public static SqlDataReader GetDataReader(string sql)
        {
            try
            {
                // Always uses the SQL Server connection from SysConChar, whatever AldaRaDataType
                // says. As in GetAccessReader, closing the returned reader closes the connection.
                SqlConnection cn = SysConChar();
                cn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;
                cmd.Connection = cn;
                SqlDataReader dr = null;
                dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return dr;
            }
            catch (Exception Ex)
            {
                BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + HttpContext.Current.Request.Url.ToString());
                throw new Exception(Ex.Message, Ex);
            }
        }
        /// <summary>
        /// 执行COUNT语句，返回记录的数量
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int CountCmd(string sql)
        {
            // Runs a scalar query, usually COUNT, and converts the first value to int through
            // AldaRaFun.AldaRaGetNum.
            int i = 0;
            object ret = "0";
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string DataType = main.AldaRaDataType;
            switch (DataType)
            {
                case "3":
                    sql = AldaRaSqlite.ToSqlite(sql);
                    using (SQLiteConnection cn = SqliteConn())
                    {
                        try
                        {
                            cn.Open();
                            SQLiteCommand cmd = new SQLiteCommand();
                            cmd.CommandType = CommandType.Text;
                            cmd.Connection = cn;
                            cmd.CommandText = sql;
                            cmd.CommandTimeout = 240;
                            // ExecuteScalar returns the first column of the first row. For "select
                            // count(*) from t" on a table of 5 rows, that is 5.
                            ret = cmd.ExecuteScalar();
                            cmd.Cancel();
                            cmd.Dispose();
                        }
                        catch (Exception Ex)
                        {
                            i = 0;
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                        finally
                        {
                            cn.Close();
                            cn.Dispose();
                        }
                    }
                    break;
                case "2":
                    OleDbConnection cn2 = AccessConn();
                    try
                    {
                        cn2.Open();
                        OleDbCommand cmd2 = new OleDbCommand();
                        cmd2.CommandType = CommandType.Text;
                        cmd2.Connection = cn2;
                        cmd2.CommandText = sql;
                        cmd2.CommandTimeout = 240;
                        ret = cmd2.ExecuteScalar();
                        cmd2.Cancel();
                        cmd2.Dispose();
                        cn2.Close();
                        cn2.Dispose();
                    }
                    catch (Exception Ex)
                    {
                        i = 0;
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                    }
                    finally
                    {
                        cn2.Close();
                        cn2.Dispose();
                    }
                    break;
                default:
                    using (SqlConnection cn = SysConChar())
                    {
                        try
                        {
                            cn.Open();
                            SqlCommand cmd = new SqlCommand();
                            cmd.CommandType = CommandType.Text;
                            cmd.Connection = cn;
                            cmd.CommandText = sql;
                            cmd.CommandTimeout = 240;
                            ret = cmd.ExecuteScalar();
                            cmd.Cancel();
                            cmd.Dispose();
                            cn.Close();
                            cn.Dispose();
                        }
                        catch (Exception Ex)
                        {
                            i = 0;
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                    }
                    break;
            }
            try
            {
                // Conversion happens after the switch for every backend, so all three share one
                // conversion path.
                i = AldaRaFun.AldaRaGetNum(ret);
            }
            catch (Exception Ex)
            {
                // If the value cannot be converted, the SQL and exception go to
                // AldaRaFun.AldaRaOver and the method returns 0.
                AldaRaFun.AldaRaOver(sql + "<br>=========================<br>" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
            }
            return i;
        }
        /// <summary>
        /// 执行SUM语句，返回数量
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static string SumCmd(string sql)
        {
            string i = "0";
            // The outer try, paired with an empty catch, swallows any failure not caught inside a
            // branch. An example is an Open failure in the SQLite or OLE DB branch, and the method
            // then returns "0".
            try
            {
                AldaRaData main = new AldaRaData();
                main.SetDataBase();
                string DataType = main.AldaRaDataType;
                switch (DataType)
                {
                    case "3":
                        sql = AldaRaSqlite.ToSqlite(sql);
                        using (SQLiteConnection cn = SqliteConn())
                        {
                            cn.Open();
                            SQLiteCommand cmd = new SQLiteCommand();
                            cmd.CommandType = CommandType.Text;
                            cmd.Connection = cn;
                            cmd.CommandText = sql;
                            cmd.CommandTimeout = 240;
                            try
                            {
                                // A query that returns no row makes ExecuteScalar return null.
                                // ToString then throws, and the catch turns that into "0". A SUM
                                // over no matching rows returns DBNull, whose ToString is an empty
                                // string, so the caller receives "" in that case.
                                i = cmd.ExecuteScalar().ToString();
                            }
                            catch (Exception Ex)
                            {
                                i = "0";
                                BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                            }
                            cmd.Cancel();
                            cmd.Dispose();
                            cn.Close();
                            cn.Dispose();
                        }
                        break;
                    case "2":
                        // The OLE DB branch has try and finally but no catch of its own, so an
                        // Open failure here falls through to the outer empty catch.
                        OleDbConnection cn2 = AccessConn();
                        try
                        {
                            cn2.Open();
                            OleDbCommand cmd2 = new OleDbCommand();
                            cmd2.CommandType = CommandType.Text;
                            cmd2.Connection = cn2;
                            cmd2.CommandText = sql;
                            cmd2.CommandTimeout = 240;
                            try
                            {
                                i = cmd2.ExecuteScalar().ToString();
                            }
                            catch (Exception Ex)
                            {
                                i = "0";
                                BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                            }
                            cmd2.Cancel();
                            cmd2.Dispose();
                            cn2.Close();
                            cn2.Dispose();
                        }
                        finally
                        {
                            cn2.Close();
                            cn2.Dispose();
                        }
                        break;
                    default:
                        using (SqlConnection cn = SysConChar())
                        {
                            try
                            {
                                cn.Open();
                                SqlCommand cmd = new SqlCommand();
                                cmd.CommandType = CommandType.Text;
                                cmd.Connection = cn;
                                cmd.CommandText = sql;
                                cmd.CommandTimeout = 240;
                                // In the SQL Server branch, open, execute and conversion share one
                                // try. Any of them failing gives "0" and a log entry.
                                i = cmd.ExecuteScalar().ToString();
                                cmd.Cancel();
                                cmd.Dispose();
                                cn.Close();
                                cn.Dispose();
                            }
                            catch (Exception Ex)
                            {
                                i = "0";
                                BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                            }
                        }
                        break;
                }
            }
            catch { }
            return i;
        }
        /// <summary>
        /// 根据SQL获取指定一个字段的值
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public static string GetFieldValue(string Sql, string FieldName)
        {
            // Returns the named column of the first row as a string. It returns "" when the query
            // finds no rows, and also, after logging, when the column name is not in the result.
            string sReturnValue = "";
            try
            {
                // Goes through GetDataTable, so it follows the same backend choice and SQL
                // conversion, and an invalid query simply yields no rows here.
                using (DataTable JnDt = GetDataTable(Sql))
                {
                    if (JnDt.Rows.Count > 0)
                    {
                        // A DBNull value becomes an empty string through ToString.
                        sReturnValue = JnDt.Rows[0][FieldName].ToString();
                    }
                    JnDt.Clear();
                    JnDt.Dispose();
                    // Removes every occurrence of the literal text "System.Data.DataRow|" from the
                    // value before returning it.
                    sReturnValue = sReturnValue.Replace("System.Data.DataRow|", "");
                }
            }
            catch (Exception Ex)
            {
                // Exceptions rethrown by GetDataTable, or from a missing column, end here. The
                // method never throws to the caller.
                sReturnValue = "";
                BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", FieldName + "\n\b" + Sql + "\n\b" + Ex.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
            }
            return sReturnValue;
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static string SqlText(string Value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal. For
            // example, O'Neil becomes O''Neil, and null becomes an empty string.
            return (Value ?? "").Replace("'", "''");
        }
        /// <summary>
        /// 检查表是否存在
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static bool TableIsExists(string TableName)
        {
            // Reports whether a table exists, using the catalog of the active backend. Any
            // exception is handed to AldaRaFun.AldaRaOver and the method returns false.
            bool HEXISTS = false;
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            try
            {
                string DataType = main.AldaRaDataType;
                switch (DataType)
                {
                    case "3":
                        // The SQLite catalog lists tables in sqlite_master with type 'table'. A
                        // count above 0 means the name exists.
                        if (CountCmd(@"select count(*) from sqlite_master where type='table' AND name='" + SqlText(TableName) + "'") > 0)
                        {
                            HEXISTS = true;
                        }
                        break;
                    case "2":
                        using (OleDbConnection CN = AccessConn())
                        {
                            CN.Open();

                            int TableNum = 0;
                            System.Data.DataTable dt;
                            // Asks the OLE DB provider for its table schema, restricted to objects
                            // of type TABLE, and then matches the name in code.
                            dt = CN.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                            if (dt != null)
                            {
                                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                                {
                                    // Plain string equality, so in this branch the match is
                                    // case-sensitive. "Users" does not match a table listed as
                                    // "users".
                                    if (dt.Rows[i]["TABLE_NAME"].ToString() == TableName)
                                    {
                                        TableNum += 1;
                                    }
                                }
                            }
                            CN.Close();
                            CN.Dispose();
                            if (TableNum == 0)
                            {
                                HEXISTS = false;
                            }
                            else
                            {
                                HEXISTS = true;
                            }
                        }
                        break;
                    default:
                        // On SQL Server, sysobjects is queried by name only, with no filter on the
                        // object type.
                        if (CountCmd(@"select count(name) from sysobjects where name='" + SqlText(TableName) + "'") > 0)
                        {
                            HEXISTS = true;
                        }
                        break;
                }
            }
            catch (Exception er)
            {
                // CountCmd swallows its own errors, so this catch mainly receives failures from
                // the OLE DB schema lookup.
                AldaRaFun.AldaRaOver(main.AldaRaDataType + "数据库连接问题！" + er.Message);
                HEXISTS = false;
            }
            return HEXISTS;
        }

        /// <summary>
        /// 检查表中某个字段是否存在
        /// </summary>
        /// <param name="FieldName">字段名</param>
        /// <param name="TableName">表名</param>
        /// <returns></returns>
        public static bool FieldIsExists(string FieldName, string TableName)
        {
            // Reports whether a column exists in a table. The test differs by backend, and only
            // the OLE DB branch can throw to the caller.
            bool HEXISTS = false;
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            int TableNum = 0;
            string DataType = main.AldaRaDataType;
            switch (DataType)
            {
                case "3":
                    // The SQLite test is textual. The table name is matched with LIKE, and the
                    // result is true whenever the stored CREATE statement contains FieldName
                    // anywhere in its text.
                    if (CountCmd(@"select count(*) from sqlite_master where name like '" + SqlText(TableName) + @"' and sql like '%" + SqlText(FieldName) + "%'") > 0)
                    {
                        HEXISTS = true;
                    }
                    break;
                case "2":
                    using (OleDbCommand Conkj = new OleDbCommand())
                    {
                        OleDbConnection Cnkj = AccessConn();
                        Cnkj.Open();
                        // Selects from the table in brackets only to read the column names from
                        // the reader. No rows are read.
                        Conkj.CommandText = "SELECT * FROM [" + TableName + "]";
                        Conkj.Connection = Cnkj;
                        OleDbDataReader Dakj = Conkj.ExecuteReader();

                        for (int i = 0; i < Dakj.FieldCount; i++)
                        {
                            // GetName returns each column's name in order, and a case-sensitive
                            // exact match counts as found.
                            if (Dakj.GetName(i) == FieldName)
                            {
                                TableNum += 1;
                            }
                        }
                        Cnkj.Close();
                        Cnkj.Dispose();
                    }
                    if (TableNum > 0)
                    {
                        HEXISTS = true;
                    }
                    break;
                default:
                    // On SQL Server, syscolumns is joined to the table through object_id, so both
                    // the table and the column must match by name.
                    if (CountCmd(@"select count(name) from syscolumns where id=object_id('" + SqlText(TableName) + @"') and name='" + SqlText(FieldName) + "'") > 0)
                    {
                        HEXISTS = true;
                    }
                    break;
            }
            return HEXISTS;
        }
        /// <summary>
        /// 获取数据库字段的最大长度
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static int GetTableFieldLength(string FieldName, string TableName)
        {
            // Returns the ColumnSize the provider reports for one column, or 0 when the column is
            // not found or the lookup fails. Failures are logged.
            int HCOLUMNSIZE = 0;
            // WHERE 1=0 returns no rows but still returns the full column schema. The lookup
            // therefore costs no data reads whatever the table size.
            string SQL = "SELECT * FROM " + TableName + " WHERE 1=0";
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string DataType = main.AldaRaDataType;
            switch (DataType)
            {
                case "3":
                    using (SQLiteConnection SqlConn = SqliteConn())
                    {
                        try
                        {
                            SqlConn.Open();
                            SQLiteCommand SqlCmd = new SQLiteCommand(SQL, SqlConn);
                            SQLiteDataReader SqlReader = SqlCmd.ExecuteReader();
                            // GetSchemaTable returns one row per result column, each describing
                            // the column with fields such as ColumnName and ColumnSize.
                            foreach (DataRow row in SqlReader.GetSchemaTable().Rows)
                            {
                                // Names are compared after ToLower, so "Title" and "title" match
                                // the same column. Only the first match is used.
                                if (row["ColumnName"].ToString().ToLower() == FieldName.ToLower())
                                {
                                    HCOLUMNSIZE = Convert.ToInt32(row["ColumnSize"]);
                                    break;
                                }
                            }
                            SqlReader.Close();
                            SqlCmd.Dispose();
                            SqlConn.Close();
                            SqlConn.Dispose();
                        }
                        catch (Exception er)
                        {
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", SQL + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                        finally
                        {
                            SqlConn.Close();
                            SqlConn.Dispose();
                        }
                    }
                    break;
                case "2":
                    OleDbConnection SqlConn2 = AccessConn();
                    try
                    {
                        SqlConn2.Open();
                        OleDbCommand SqlCmd = new OleDbCommand(SQL, SqlConn2);
                        OleDbDataReader SqlReader = SqlCmd.ExecuteReader();
                        foreach (DataRow row in SqlReader.GetSchemaTable().Rows)
                        {
                            if (row["ColumnName"].ToString().ToLower() == FieldName.ToLower())
                            {
                                HCOLUMNSIZE = Convert.ToInt32(row["ColumnSize"]);
                                break;
                            }
                        }
                        SqlReader.Close();
                        SqlCmd.Dispose();
                        SqlConn2.Close();
                        SqlConn2.Dispose();
                    }
                    catch (Exception er)
                    {
                        BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", SQL + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                    }
                    finally
                    {
                        SqlConn2.Close();
                        SqlConn2.Dispose();
                    }
                    break;
                default:
                    using (SqlConnection SqlConn = SysConChar())
                    {
                        try
                        {
                            SqlConn.Open();
                            SqlCommand SqlCmd = new SqlCommand(SQL, SqlConn);
                            SqlDataReader SqlReader = SqlCmd.ExecuteReader();
                            foreach (DataRow row in SqlReader.GetSchemaTable().Rows)
                            {
                                if (row["ColumnName"].ToString().ToLower() == FieldName.ToLower())
                                {
                                    HCOLUMNSIZE = Convert.ToInt32(row["ColumnSize"]);
                                    break;
                                }
                            }
                            SqlReader.Close();
                            SqlCmd.Dispose();
                            SqlConn.Close();
                            SqlConn.Dispose();
                        }
                        catch (Exception er)
                        {
                            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", SQL + "\n\b" + er.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                        }
                    }
                    break;
            }
            return HCOLUMNSIZE;
        }

        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="TxtName">TxtName</param>
        /// <param name="TxtCont">TxtCont</param>
        public static void BeltedorCreateTxtFile(string TxtName, string TxtCont)
        {
            string vTextFile;
            // A path starting with "/" is made app-relative before mapping. For example,
            // "/upfiles/error/Data.txt" is mapped as "~/upfiles/error/Data.txt" under the
            // application root.
            vTextFile = HttpContext.Current.Server.MapPath(TxtName.StartsWith("/") ? "~" + TxtName : TxtName);
            string jffile;
            jffile = Path.GetDirectoryName(vTextFile);
            try
            {
                // Writes the whole text as UTF-8, replacing any existing file with the same name.
                System.IO.File.WriteAllText(vTextFile, TxtCont, Encoding.UTF8);
            }
            catch
            {
                // The first failure is taken to mean a missing folder. The folder is created and
                // the write retried once, and a second failure propagates to the caller.
                Directory.CreateDirectory(jffile);
                System.IO.File.WriteAllText(vTextFile, TxtCont, Encoding.UTF8);
            }
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="DirName"></param>
        public static void BeltedorCreateDir(string DirName)
        {
            // Removes one trailing "/" and then one trailing "\". "/upfiles/x/" becomes
            // "/upfiles/x". An empty DirName throws here, because Substring is asked to start at
            // index -1.
            if (DirName.Substring(DirName.Length - 1, 1) == "/")
            {
                DirName = DirName.Substring(0, DirName.Length - 1);
            }
            if (DirName.Substring(DirName.Length - 1, 1) == "\\")
            {
                DirName = DirName.Substring(0, DirName.Length - 1);
            }
            // A path without a drive colon is treated as virtual and mapped. A path such as
            // C:\data\x is used as given.
            if (DirName.IndexOf(':') < 0)
            {
                DirName = HttpContext.Current.Server.MapPath(DirName);
            }
            // Creation is attempted only when the folder is missing, so repeated calls are
            // harmless.
            if (!Directory.Exists(DirName))
            {
                try
                {
                    Directory.CreateDirectory(DirName);
                }
                catch (Exception e)
                {
                    // A creation failure is logged and the method returns quietly. Callers learn
                    // of it only from the error file.
                    BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", DirName + "\n\b" + e.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                    return;
                }
            }
        }
        /// <summary>
        /// ***********************数据类型结束***********************
        /// </summary>
    }
}
