/*
 * Stands in for System.Data.SqlServerCe.SqlCeConnection (Microsoft SQL Server Compact, a Windows-only
 * engine): a connection to the compact database file, handed on to SQLite through Mono.Data.Sqlite.
 * Of the SQL Server Compact connection string (Data Source=<file.sdf>;Password=...;...) only the file
 * name is kept; the password and the other SQL Server Compact keys have no SQLite counterpart.
 */
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string _connectionString;

        internal SqliteConnection Sqlite { get; } = new SqliteConnection();

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                var compact = new DbConnectionStringBuilder { ConnectionString = value ?? "" };
                object file;
                compact.TryGetValue("Data Source", out file);
                // WAL: a reader the caller leaves open does not hold back the writes of other connections.
                Sqlite.ConnectionString = new DbConnectionStringBuilder { { "Data Source", file ?? "" }, { "Journal Mode", "WAL" } }.ConnectionString;
            }
        }

        public override string Database => Sqlite.Database;
        public override string DataSource => Sqlite.DataSource;
        public override string ServerVersion => Sqlite.ServerVersion;
        public override ConnectionState State => Sqlite.State;

        public override void Open()
        {
            try { Sqlite.Open(); }
            catch (SqliteException e) { throw new SqlCeException(e.Message, e); }
        }

        public override void Close() => Sqlite.Close();

        public override void ChangeDatabase(string databaseName) => Sqlite.ChangeDatabase(databaseName);

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Sqlite.BeginTransaction(isolationLevel);

        protected override DbCommand CreateDbCommand() => new SqlCeCommand(null, this);

        protected override void Dispose(bool disposing)
        {
            if (disposing) Sqlite.Dispose();
            base.Dispose(disposing);
        }
    }
}
