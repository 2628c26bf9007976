// Stand-in for SQL Server (which cannot be had here): a DbProviderFactory whose commands rewrite the
// T-SQL forms that the site's SQL uses and MariaDB lacks, then hand on to MySqlConnector.
// MariaDB runs with --sql-mode=MSSQL, which already takes [names], N'..' and @@IDENTITY.
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();
        public override DbConnection CreateConnection() { return new StandInConnection(); }
        public override DbCommand CreateCommand() { return new StandInCommand(); }
        /// <summary>
        /// Parameters are MySqlParameter objects in this stub, unlike SqlClientFactory, which
        /// creates SqlParameter.
        /// </summary>
        public override DbParameter CreateParameter() { return new MySqlParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new StandInDataAdapter(); }
    }

    public static class TSql
    {
        static readonly Regex Top = new Regex(@"\bselect(\s+distinct)?\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
        static readonly Regex DeleteWithoutFrom = new Regex(@"\bdelete\s+(?!from\b)([\w\[\]]+)\s+where\b", RegexOptions.IgnoreCase);
        static readonly Regex Dbo = new Regex(@"(\[dbo\]|\bdbo)\.", RegexOptions.IgnoreCase);
        static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);
        static readonly Regex GetDate = new Regex(@"\bgetdate\s*\(\s*\)", RegexOptions.IgnoreCase);
        static readonly Regex DateDiffDays = new Regex(@"\bdatediff\s*\(\s*(dd|day)\s*,", RegexOptions.IgnoreCase);

        /// <summary>Rewrites the T-SQL forms that MariaDB lacks into MariaDB's own.</summary>
        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            sql = Dbo.Replace(sql, "");
            sql = DeleteWithoutFrom.Replace(sql, "DELETE FROM $1 WHERE");
            sql = IsNull.Replace(sql, "IFNULL(");
            sql = GetDate.Replace(sql, "NOW()");
            Match m;
            while ((m = DateDiffDays.Match(sql)).Success)
            {
                // DATEDIFF(dd, a, b) counts b - a; MariaDB's DATEDIFF(x, y) counts x - y.
                int close = ScopeEnd(sql, m.Index + m.Length);
                string[] args = SplitTopLevel(sql.Substring(m.Index + m.Length, close - m.Index - m.Length));
                sql = sql.Substring(0, m.Index) + "DATEDIFF(" + args[1].Trim() + "," + args[0].Trim() + sql.Substring(close);
            }
            MatchCollection tops;
            // Only TOP followed by a plain number is matched and moved to LIMIT; SQL Server also
            // accepts TOP (n), which this pattern does not match.
            while ((tops = Top.Matches(sql)).Count > 0)
            {
                // Innermost/last first: its LIMIT goes where its own SELECT ends.
                Match t = tops[tops.Count - 1];
                int end = ScopeEnd(sql, t.Index + t.Length);
                sql = sql.Substring(0, end) + " LIMIT " + t.Groups[2].Value + " " + sql.Substring(end);
                sql = sql.Substring(0, t.Index) + "SELECT" + t.Groups[1].Value + " " + sql.Substring(t.Index + t.Length);
            }
            return sql;
        }

        /// <summary>Index of the ')' closing the current level, or of ';' or the text's end.</summary>
        static int ScopeEnd(string sql, int from)
        {
            int depth = 0;
            for (int i = from; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    i = sql.IndexOf('\'', i + 1);
                    if (i < 0) return sql.Length;
                }
                else if (c == '(') depth++;
                else if (c == ')') { if (depth == 0) return i; depth--; }
                else if (c == ';' && depth == 0) return i;
            }
            return sql.Length;
        }

        static string[] SplitTopLevel(string args)
        {
            int depth = 0;
            for (int i = 0; i < args.Length; i++)
            {
                char c = args[i];
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == '\'') i = Math.Max(i, args.IndexOf('\'', i + 1));
                else if (c == ',' && depth == 0) return new[] { args.Substring(0, i), args.Substring(i + 1) };
            }
            return new[] { args, "" };
        }
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly MySqlConnection Inner = new MySqlConnection();
        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Close() { Inner.Close(); }
        public override void Open() { Inner.Open(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new StandInCommand { Connection = this }; }
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class StandInCommand : DbCommand
    {
        readonly MySqlCommand inner = new MySqlCommand();
        StandInConnection connection;
        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (StandInConnection)value; inner.Connection = connection == null ? null : connection.Inner; }
        }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (MySqlTransaction)value; } }
        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Prepare does nothing in this stub, unlike SqlCommand.Prepare, which creates a prepared
        /// version of the command on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

        void Ready()
        {
            inner.CommandText = CommandType == CommandType.Text ? TSql.Rewrite(CommandText)
                // a procedure named with a space (`delete fill`) is quoted, as SQL Server takes it bare
                : CommandText.IndexOf(' ') > 0 && CommandText[0] != '`' ? "`" + CommandText + "`" : CommandText;
        }
        public override int ExecuteNonQuery() { Ready(); return inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { Ready(); return inner.ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { Ready(); return inner.ExecuteReader(behavior); }
        protected override void Dispose(bool disposing) { if (disposing) inner.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>
    /// No members are added, so this adapter has only DbDataAdapter's behavior, unlike
    /// SqlDataAdapter, which adds typed SqlCommand properties and row-updating events.
    /// </summary>
    public sealed class StandInDataAdapter : DbDataAdapter
    {
    }
}
