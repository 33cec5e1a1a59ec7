/*
 * Stands in for System.Data.SqlServerCe.SqlCeException (Microsoft SQL Server Compact): the error the
 * compact database reports; here SQLite's, kept as the inner exception.
 */
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
