/*
 * Opens a fresh connection for each call, runs one command on it and disposes it before returning,
 * except ExecuteReader, whose reader keeps the connection until it is closed. Each executor goes
 * Open, then Prepare to build the command, then the provider call, then CopyBack for non-input
 * parameters. The provider and connection string are looked up from configuration on every use, so
 * nothing is cached between calls.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace OKXR.Common
{
    /// <summary>
    /// Plain ADO.NET data access over the provider that web.config's connection string "ConnectionString"
    /// names. Callers build SqlParameter; their name, value and direction are copied onto the provider's
    /// parameters, and output values are copied back.
    /// </summary>
    public static class Database
    {
        static ConnectionStringSettings Settings
        {
            get { return ConfigurationManager.ConnectionStrings["ConnectionString"]; }
        }

        static DbProviderFactory Factory
        {
            // Throws a NullReferenceException when the ConnectionString entry is absent, because
            // Settings is then null.
            get { return DbProviderFactories.GetFactory(Settings.ProviderName); }
        }

        static DbConnection Open()
        {
            DbConnection conn = Factory.CreateConnection();
            conn.ConnectionString = Settings.ConnectionString;
            conn.Open();
            return conn;
        }

        static DbCommand Prepare(DbConnection conn, CommandType cmdType, string cmdText, SqlParameter[] parms)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandType = cmdType;
            cmd.CommandText = cmdText;
            if (parms != null)
            {
                foreach (SqlParameter p in parms)
                {
                    // Null entries in the array are skipped, so callers may leave optional
                    // parameters null.
                    if (p == null) continue;
                    DbParameter dp = cmd.CreateParameter();
                    // Only the trimmed name, direction and value are carried over; the SqlDbType
                    // and size set in MakeParam do not reach the provider's parameter.
                    dp.ParameterName = p.ParameterName.Trim();
                    dp.Direction = p.Direction;
                    // A null value becomes DBNull so the provider sends SQL NULL.
                    dp.Value = p.Value ?? DBNull.Value;
                    cmd.Parameters.Add(dp);
                }
            }
            return cmd;
        }

        static void CopyBack(DbCommand cmd, SqlParameter[] parms)
        {
            if (parms == null) return;
            foreach (SqlParameter p in parms)
            {
                // Output, InputOutput and ReturnValue parameters get the provider's value back,
                // found by the same trimmed name used in Prepare.
                if (p != null && p.Direction != ParameterDirection.Input)
                    p.Value = cmd.Parameters[p.ParameterName.Trim()].Value;
            }
        }

        public static SqlParameter MakeInParam(string paramName, SqlDbType dbType, int size, object value)
        {
            return MakeParam(paramName, dbType, size, ParameterDirection.Input, value);
        }

        public static SqlParameter MakeOutParam(string paramName, SqlDbType dbType, int size)
        {
            return MakeParam(paramName, dbType, size, ParameterDirection.Output, null);
        }

        public static SqlParameter MakeParam(string paramName, SqlDbType dbType, int size, ParameterDirection direction, object value)
        {
            // A size of 0 or less selects the constructor without a length, as the NText and Text
            // parameters in the factories use.
            SqlParameter param = size > 0 ? new SqlParameter(paramName, dbType, size) : new SqlParameter(paramName, dbType);
            param.Direction = direction;
            // An output parameter made with no value keeps Value unset; any other null becomes
            // DBNull.
            if (!(direction == ParameterDirection.Output && value == null))
                param.Value = value ?? DBNull.Value;
            return param;
        }

        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            using (DbConnection conn = Open())
            using (DbCommand cmd = Prepare(conn, cmdType, cmdText, commandParameters))
            {
                int n = cmd.ExecuteNonQuery();
                // Output values are copied only after execution, once the provider has filled
                // them.
                CopyBack(cmd, commandParameters);
                return n;
            }
        }

        public static object ExecuteScalar(CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            using (DbConnection conn = Open())
            using (DbCommand cmd = Prepare(conn, cmdType, cmdText, commandParameters))
            {
                // ADO.NET returns null when there is no row and DBNull when the first cell is
                // NULL.
                object o = cmd.ExecuteScalar();
                CopyBack(cmd, commandParameters);
                return o;
            }
        }

        /// <summary>The first column of the first row as text; "" when there is none.</summary>
        public static string ExecuteScalarToStr(CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            object o = ExecuteScalar(cmdType, cmdText, commandParameters);
            return o == null || o == DBNull.Value ? "" : o.ToString();
        }

        /// <summary>A reader whose connection closes with it.</summary>
        public static DbDataReader ExecuteReader(CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            DbConnection conn = Open();
            try
            {
                DbCommand cmd = Prepare(conn, cmdType, cmdText, commandParameters);
                // CloseConnection hands the connection to the reader; the caller must close the
                // reader to release it.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // The connection is closed here only on failure, since no reader then exists to
                // own it.
                conn.Close();
                throw;
            }
        }

        public static DataSet ExecuteDataset(CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            using (DbConnection conn = Open())
            using (DbCommand cmd = Prepare(conn, cmdType, cmdText, commandParameters))
            using (DbDataAdapter da = Factory.CreateDataAdapter())
            {
                da.SelectCommand = cmd;
                DataSet ds = new DataSet();
                da.Fill(ds);
                CopyBack(cmd, commandParameters);
                // Marks every filled row unchanged, so the tables read as freshly loaded.
                ds.AcceptChanges();
                return ds;
            }
        }
    }
}
