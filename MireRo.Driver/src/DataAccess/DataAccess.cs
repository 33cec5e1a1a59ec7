/*
 * Builds ADO.NET connections and commands for either SQL Server or SQL Server Compact, choosing
 * the provider once per instance from ServerApplicationSettings in the constructor.
 * GetConnectionString returns only a format template; GetConnectionStringForUpdate fills it with
 * explicit values or configured ones. DefineConnection and DefineCommand then produce the matching
 * provider types. DefineCommand casts the connection to that instance's provider type, so it
 * expects a connection made by DefineConnection in the same mode.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using CryptProviderClass;
using MireRo.ServerUtil;

namespace MireRo.Driver.DataAccess
{
    /// <summary>
    /// Makes the connections and commands of the DAL: SQL Server, or SQL Server Compact when the
    /// settings ask for the compact database.
    /// </summary>
    public class DataAccess
    {
        private const string DataBaseName = "GravadorRamal";

        /// <summary>
        /// Fixed at construction, so a later settings change does not affect an existing instance.
        /// </summary>
        public readonly bool _useDataBaseCompact;

        public DataAccess()
        {
            _useDataBaseCompact = ServerApplicationSettings.UseDataBaseCompact;
        }

        /// <summary>
        /// {0} server or database file, {1} user (compact: password), {2} password, {3} extra options.
        /// </summary>
        public string GetConnectionString()
        {
            // The template is returned unformatted, so callers must pass it to string.Format with
            // the slot count for the mode: two for compact, four for SQL Server.
            return _useDataBaseCompact
                ? "Data Source={0};Password={1}"
                : "Data Source={0};User Id={1};Password={2};Initial Catalog=" + DataBaseName + "{3}";
        }

        public string GetConnectionStringForInstallation(string server, string user, string password)
        {
            // Always SQL Server syntax, whatever the mode, and it sets no Initial Catalog.
            return string.Format("Data Source={0};User Id={1};Password={2}", server, user, password);
        }

        public string GetConnectionStringForUpdate(string server, string user = null, string password = null)
        {
            var crypt = new Crypt(CryptProvider.Rijndael) { Key = "CRYPT_KEY_PLACEHOLDER" };
            // Each argument left null falls back to settings; the stored user name and password
            // are decrypted first.
            server = server ?? ServerApplicationSettings.DataBaseServer;
            user = user ?? crypt.Decrypt(ServerApplicationSettings.DataBaseUserName);
            password = password ?? crypt.Decrypt(ServerApplicationSettings.DataBasePassword);
            // Compact puts password in slot {1} and ignores user. Otherwise null in {3} formats as
            // empty: server "srv", user "u", password "p" gives "Data Source=srv;User
            // Id=u;Password=p;Initial Catalog=GravadorRamal".
            return _useDataBaseCompact
                ? string.Format(GetConnectionString(), server, password)
                : string.Format(GetConnectionString(), server, user, password, null);
        }

        public DbConnection DefineConnection(string connectionString)
        {
            if (_useDataBaseCompact) return new SqlCeConnection(connectionString);
            return CreateConnection(connectionString);
        }

        public DbCommand DefineCommand(string query, DbConnection conn)
        {
            // The cast throws InvalidCastException if conn is of the other provider's type.
            if (_useDataBaseCompact) return new SqlCeCommand(query, (SqlCeConnection)conn);
            return CreateCommand(query, (SqlConnection)conn);
        }

        public SqlConnection CreateConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A null transaction leaves the command without a transaction.
        /// </summary>
        public SqlCommand CreateCommand(string query, SqlConnection conn, SqlTransaction transaction = null)
        {
            return new SqlCommand(query, conn, transaction);
        }
    }
}
