/*
 * Stands in for System.Data.SqlServerCe.SqlCeCommand (Microsoft SQL Server Compact): a statement on
 * a SqlCeConnection, run by SQLite after SqlCeSyntax has rewritten the SQL Server syntax SQLite lacks.
 * Its parameters are SQLite's (AddWithValue, Add, Clear, ...; names with or without '@'), its readers
 * SQLite's; SQLite's errors come out as SqlCeException.
 */
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqliteCommand _parameters = new SqliteCommand();
        private SqlCeConnection _connection;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            _connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbTransaction DbTransaction { get; set; }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (SqlCeConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection => _parameters.Parameters;

        /// <summary>SQLite's parameter collection, typed dynamic so that callers need no Mono.Data.Sqlite reference.</summary>
        public new dynamic Parameters => _parameters.Parameters;

        protected override DbParameter CreateDbParameter() => _parameters.CreateParameter();

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            using (var command = ToSqlite()) return Run(command.ExecuteNonQuery);
        }

        public override object ExecuteScalar()
        {
            using (var command = ToSqlite()) return Run(command.ExecuteScalar);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // Disposed at once: Mono.Data.Sqlite keeps it until the reader is closed.
            using (var command = ToSqlite()) return Run(() => command.ExecuteReader(behavior));
        }

        private SqliteCommand ToSqlite()
        {
            var command = new SqliteCommand(SqlCeSyntax.ToSqlite(CommandText), _connection?.Sqlite) { CommandTimeout = CommandTimeout };
            foreach (SqliteParameter parameter in _parameters.Parameters) command.Parameters.Add(parameter);
            return command;
        }

        private static T Run<T>(Func<T> execute)
        {
            try { return execute(); }
            catch (SqliteException e) { throw new SqlCeException(e.Message, e); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _parameters.Dispose();
            base.Dispose(disposing);
        }
    }
}
