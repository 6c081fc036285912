/*
 * Runs parameterized SQL against whichever database SetDataBase selects, returning affected
 * counts, tables, scalars or new identity values. Every public method goes through ParamCommand.
 * ParamCommand picks the connection by AldaRaDataType, rewrites the SQL through
 * AldaRaSqlite.ToSqlite for type 3, binds the values in order and returns a command whose
 * connection is already open. Callers own that connection and release it with using
 * (cmd.Connection) next to the command. Failures never propagate: each method logs the statement
 * and exception through ParamError and returns a fixed fallback (-1, 0, an empty table or an empty
 * string).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Web;
using AldaRaSub;
namespace FennoNor
{
    /// <summary>
    /// 带参数的数据库访问：新写的 SQL 把值写成 @p0、@p1…，按顺序传入（OLE DB 按位置取值）。
    /// </summary>
    public partial class AldaRaData
    {
        /// <summary>
        /// A fresh AldaRaData has SetDataBase called on it so that AldaRaDataType is set before it
        /// is read. Type "3" uses SqliteConn, "2" uses AccessConn, and anything else uses
        /// SysConChar. Parameters are added before Open. The opened connection comes back only
        /// through cmd.Connection, so the caller must dispose it.
        /// </summary>
        private static DbCommand ParamCommand(string sql, object[] values)
        {
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string type = main.AldaRaDataType;
            DbConnection cn = type == "3" ? (DbConnection)SqliteConn() : type == "2" ? (DbConnection)AccessConn() : SysConChar();
            DbCommand cmd = cn.CreateCommand();
            cmd.CommandText = type == "3" ? AldaRaSqlite.ToSqlite(sql) : sql;
            AddParams(cmd, values);
            cn.Open();
            return cmd;
        }

        private static void AddParams(DbCommand cmd, object[] values)
        {
            // Names follow array position, so values[0] becomes @p0 and values[2] becomes @p2; an
            // empty array adds no parameters. A null element is stored as DBNull.Value, which
            // ADO.NET needs in order to send SQL NULL.
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = "@p" + i;
                p.Value = values[i] ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
        }

        /// <summary>
        /// Writes one text file under /upfiles/error/, named Data plus a timestamp and a random
        /// part from AldaRaGetRandomNum(4, "1"). The file holds the SQL, the exception text and,
        /// inside a web request, the request URL. Outside a request HttpContext.Current is null and
        /// the URL part is empty.
        /// </summary>
        private static void ParamError(string sql, Exception er)
        {
            BeltedorCreateTxtFile("/upfiles/error/Data" + DateTime.Now.ToString("yyyyMMddhhmmss") + AldaRaFun.AldaRaGetRandomNum(4, "1") + ".txt", sql + "\n\b" + er.ToString() + "\n\b" + (HttpContext.Current == null ? "" : HttpContext.Current.Request.Url.ToString()));
        }

        /// <summary>执行带参数的语句，返回影响的记录数，出错返回 -1</summary>
        public static int ExecuteCmd(string sql, params object[] values)
        {
            try
            {
                // The second using disposes the connection the command came with, closing it even
                // when ExecuteNonQuery throws.
                using (DbCommand cmd = ParamCommand(sql, values))
                using (cmd.Connection)
                {
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception er)
            {
                ParamError(sql, er);
                return -1;
            }
        }

        /// <summary>在一个事务中执行多条带参数的语句（每项：语句与它的值），返回执行的条数，出错回滚并返回 0</summary>
        public static int ExecuteMoreCmd(List<KeyValuePair<string, object[]>> cmds)
        {
            // main is used only for AldaRaDataType, so each statement in the loop is converted for
            // type 3 the same way ParamCommand converts a single one.
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            string sql = "";
            try
            {
                // An empty statement with no values serves only to get an open connection; the
                // loop then swaps each statement's text and parameters into this one command. If
                // any statement throws, the transaction is disposed without Commit, which rolls
                // back every statement already run.
                using (DbCommand cmd = ParamCommand("", new object[0]))
                using (cmd.Connection)
                using (DbTransaction tx = cmd.Connection.BeginTransaction())
                {
                    cmd.Transaction = tx;
                    foreach (KeyValuePair<string, object[]> c in cmds)
                    {
                        // sql lives outside the try so the error log names the statement that
                        // failed, not the first one.
                        sql = c.Key;
                        cmd.CommandText = main.AldaRaDataType == "3" ? AldaRaSqlite.ToSqlite(sql) : sql;
                        // The previous statement's parameters must be cleared, or they would be
                        // sent again with this one.
                        cmd.Parameters.Clear();
                        AddParams(cmd, c.Value);
                        cmd.ExecuteNonQuery();
                    }
                    tx.Commit();
                    // An empty list commits nothing and also returns 0, the same value a failure
                    // returns.
                    return cmds.Count;
                }
            }
            catch (Exception er)
            {
                ParamError(sql, er);
                return 0;
            }
        }

        /// <summary>执行带参数的插入语句，返回新记录的编号，出错返回 0</summary>
        public static int ExecuteInsertGetId(string sql, params object[] values)
        {
            AldaRaData main = new AldaRaData();
            main.SetDataBase();
            // Type 3 batches the insert with last_insert_rowid(), and other types except "2" batch
            // it with @@IDENTITY. For "2" nothing is appended and the identity is fetched by a
            // second statement below.
            string last = main.AldaRaDataType == "3" ? ";select last_insert_rowid();" : main.AldaRaDataType == "2" ? "" : ";select @@IDENTITY;";
            try
            {
                using (DbCommand cmd = ParamCommand(sql + last, values))
                using (cmd.Connection)
                {
                    // Two-step path: the insert runs alone, then the same open connection runs
                    // select @@IDENTITY, whose value belongs to that connection. The parameters
                    // are cleared because the second statement has none.
                    if (last.Length == 0)
                    {
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "select @@IDENTITY";
                        cmd.Parameters.Clear();
                    }
                    return AldaRaFun.AldaRaGetNum(cmd.ExecuteScalar());
                }
            }
            catch (Exception er)
            {
                ParamError(sql, er);
                return 0;
            }
        }

        /// <summary>带参数的查询，出错返回空表</summary>
        public static DataTable GetDataTable(string sql, params object[] values)
        {
            // The table is created before the try so the caller always gets one; callers cannot
            // tell a logged error from a query with no rows.
            DataTable dt = new DataTable();
            try
            {
                using (DbCommand cmd = ParamCommand(sql, values))
                using (cmd.Connection)
                using (DbDataReader rd = cmd.ExecuteReader())
                {
                    dt.Load(rd);
                }
            }
            catch (Exception er)
            {
                ParamError(sql, er);
            }
            return dt;
        }

        /// <summary>带参数的计数（第一行第一列），出错返回 0</summary>
        public static int CountCmd(string sql, params object[] values)
        {
            try
            {
                using (DbCommand cmd = ParamCommand(sql, values))
                using (cmd.Connection)
                {
                    return AldaRaFun.AldaRaGetNum(cmd.ExecuteScalar());
                }
            }
            catch (Exception er)
            {
                ParamError(sql, er);
                return 0;
            }
        }

        /// <summary>带参数取第一行某字段的值，没有记录返回空字符串</summary>
        public static string GetFieldValue(string sql, string fieldName, params object[] values)
        {
            // GetDataTable returns an empty table on failure, so an error yields an empty string
            // here, as does a column name missing from the result.
            DataTable dt = GetDataTable(sql, values);
            return dt.Rows.Count > 0 && dt.Columns.Contains(fieldName) ? AldaRaFun.AldaRaObjectToString(dt.Rows[0][fieldName]) : "";
        }
    }
}
