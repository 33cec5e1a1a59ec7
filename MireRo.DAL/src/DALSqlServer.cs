/*
 * Core of a data access class that talks to either SQL Server or SQL Server Compact. It resolves a
 * connection string from encrypted settings and caches it. It wraps DataAccess so that connections
 * and commands come back as dynamic objects whose members are bound at run time. It also retries
 * connection tests, appends queries to a size-capped log file, and returns a reader over active
 * providers. Each constructor builds DataAccess first, copies its compact flag, then hands the
 * resolved string to SyncDAL; the FenbeVoID property later reads from SyncDAL on demand.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using CryptProviderClass;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region //Properties

        /// <summary>
        /// Every connection and command this class creates comes from this DataAccess instance,
        /// which also supplies the connection string template.
        /// </summary>
        private readonly DataAccess _dataAccess;
        /// <summary>
        /// -1 means "not loaded yet". The FenbeVoID property fills it from SyncDataAccess on first
        /// read and then keeps that value.
        /// </summary>
        private int _fenbeVoID = -1;
        /// <summary>
        /// Cached connection string. The string constructor presets it; otherwise the first
        /// GetConnectionString call without testIp fills it.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// The reader handed out by GetAudioProviders is kept here so that CloseDataReader, which
        /// runs before each new query, can act on it.
        /// </summary>
        private IDataReader _dr;
        /// <summary>
        /// When true, connection strings are built for the compact engine. The decrypted password
        /// takes the second format slot, the third slot is null, and no encryption suffix is added.
        /// </summary>
        private readonly bool _useDataBaseCompact;

        private readonly string _eventsIdNotToList = "1,2,3,4";

        public int FenbeVoID
        {
            get { if (_fenbeVoID == -1) _fenbeVoID = SyncDataAccess.FenbeVoID; return _fenbeVoID; }
        }

        private SyncDAL SyncDataAccess { get; set; }

        #endregion //Properties

        #region //Private Methods

        /// <summary>
        /// With a testIp, a fresh string for that host is built on every call and is never cached.
        /// Without one, the cached string is returned and is rebuilt from settings only while it is
        /// blank. Both paths return an empty string when the host or the decrypted username is
        /// blank. The template from DataAccess is filled with the host, then username or password,
        /// then password or null, then an optional suffix.
        /// </summary>
        public string GetConnectionString(string testIp = null)
        {
            var _crypt = new Crypt(CryptProvider.Rijndael) { Key = "CRYPT_KEY_PLACEHOLDER" };

            // The test path passes null as the fourth format argument, so test connections never
            // get the TrustServerCertificate and Encrypt options.
            if (testIp != null)
            {
                string fullConnectionStringTest = _dataAccess.GetConnectionString();
                string _serverUsernameTest = _crypt.Decrypt(ServerApplicationSettings.DataBaseUserName);
                string _serverPasswordTest = _crypt.Decrypt(ServerApplicationSettings.DataBasePassword);
                return string.IsNullOrWhiteSpace(testIp) ||
                string.IsNullOrWhiteSpace(_serverUsernameTest) ? string.Empty :
                string.Format(fullConnectionStringTest, testIp,
                        _useDataBaseCompact ? _serverPasswordTest : _serverUsernameTest,
                        _useDataBaseCompact ? null : _serverPasswordTest,
                        null);
            }
            else if (string.IsNullOrWhiteSpace(_connectionString))
            {
                string fullConnectionString = _dataAccess.GetConnectionString();
                string _serverName = ServerApplicationSettings.DataBaseServer;
                string _serverUsername = _crypt.Decrypt(ServerApplicationSettings.DataBaseUserName);
                string _serverPassword = _crypt.Decrypt(ServerApplicationSettings.DataBasePassword);
                // An empty result is cached as well. Because the IsNullOrWhiteSpace check reruns
                // on every call, a blank cache is simply rebuilt next time, for example once
                // DataBaseServer has been set.
                _connectionString = string.IsNullOrWhiteSpace(_serverName) ||
                    string.IsNullOrWhiteSpace(_serverUsername) ? string.Empty :
                    string.Format(fullConnectionString, _serverName,
                        _useDataBaseCompact ? _serverPassword : _serverUsername,
                        _useDataBaseCompact ? null : _serverPassword,
                        _useDataBaseCompact ? null : ";TrustServerCertificate=true;Encrypt=true");
            }

            return _connectionString;
        }

        /// <summary>
        /// Returning dynamic lets callers use provider-specific members, such as
        /// Parameters.AddWithValue, on either engine's connection and command types without
        /// casting.
        /// </summary>
        private dynamic CreateConnection(string connectionString)
        {
            return _dataAccess.DefineConnection(connectionString);
        }

        private dynamic CreateCommand(string query, DbConnection conn)
        {
            return _dataAccess.DefineCommand(query, conn);
        }

        /// <summary>
        /// Appends the query and a dd/MM/yyyy HH:mm:ss timestamp to SQL_LOG.txt in the application
        /// base directory. Any I/O error is caught and ignored, so a logging failure never reaches
        /// the caller.
        /// </summary>
        private void LogQuery(string query)
        {
            try
            {
                var logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQL_LOG.txt");

                if (File.Exists(logPath))
                {
                    var fi = new FileInfo(logPath);
                    //If log size is over 10 MB, archive and recreate
                    if (fi.Length > 10485760)
                    {
                        // The full log is renamed to the first free name among SQL_LOG.txt0 to
                        // SQL_LOG.txt9999. Example: if SQL_LOG.txt0 and SQL_LOG.txt1 already
                        // exist, it becomes SQL_LOG.txt2.
                        for (var i = 0; i < 10000; i++)
                        {
                            if (File.Exists(logPath + i)) continue;
                            File.Move(logPath, logPath + i);
                            break;
                        }
                        // The file can only still exist here if all 10000 archive names were
                        // taken. In that case it is deleted and logging starts over.
                        if (File.Exists(logPath))
                        {
                            File.Delete(logPath);
                        }
                    }
                }

                using (var logStream = new StreamWriter(logPath, true))
                {
                    // StreamWriter was opened in append mode, so each call adds one line to the
                    // file rather than replacing it.
                    logStream.WriteLine(
                        $"SQL:          {query}         Data/Hora:           {DateTime.Now:dd/MM/yyyy HH:mm:ss}");
                    logStream.Close();
                }
            }
            catch (Exception)
            {
                //ignore
            }

        }

        #endregion //Private Methods

        #region //Public Methods

        public DALSqlServer()
        {
            _dataAccess = new DataAccess();
            _useDataBaseCompact = _dataAccess._useDataBaseCompact;
            // GetConnectionString reads _useDataBaseCompact, so it must run after that flag is
            // copied. SyncDAL receives the string as it was resolved at construction time.
            SyncDataAccess = new SyncDAL(_dataAccess, GetConnectionString());
        }

        public DALSqlServer(string connectionString)
        {
            _dataAccess = new DataAccess();
            // Presetting _connectionString makes the later GetConnectionString call return it
            // unchanged, unless it is blank, in which case it is built from settings.
            _connectionString = connectionString;
            _useDataBaseCompact = _dataAccess._useDataBaseCompact;
            SyncDataAccess = new SyncDAL(_dataAccess, GetConnectionString());
        }

        /// <summary>
        /// Retries opening a connection until secondsToTry have passed. It sleeps 50 ms after a SQL
        /// Server or Compact error and retries at once after InvalidOperationException. Any other
        /// exception escapes. The do-while body always runs once, so secondsToTry 0 still makes one
        /// attempt. If no connection string can be built, it returns false without retrying.
        /// </summary>
        public bool TestConnection(int secondsToTry = 60, string testIp = null)
        {
            var untilTime = DateTime.Now.AddSeconds(secondsToTry);

            do
            {
                try
                {
                    string connectionString = GetConnectionString(testIp);
                    if (string.IsNullOrWhiteSpace(connectionString)) return false;
                    dynamic conn = CreateConnection(connectionString);
                    conn.Open();

                    if (conn.State == ConnectionState.Open)
                    {
                        return true;
                    }
                }
                catch (SqlException)
                {
                    System.Threading.Thread.Sleep(50);
                }
                catch (SqlCeException)
                {
                    System.Threading.Thread.Sleep(50);
                }
                catch (InvalidOperationException)
                {
                    //do nothing
                }
            } while (untilTime > DateTime.Now);
            return false;
        }

        //Collection
        public IDataReader GetAudioProviders()
        {
            try
            {
                dynamic conn = CreateConnection(GetConnectionString());
                conn.Open();
                CloseDataReader();
                dynamic query = CreateCommand(
                    "SELECT FenbeVoID, ProviderID, Name, Model, IP, Port, Active, Date, Mask, Gateway, Mac" +
                    "   FROM Providers WHERE Active = 1 AND Model <> 'E1'" +
                   "   AND FenbeVoID = @FenbeVoID", conn);
                query.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                // CommandBehavior.CloseConnection ties the connection's lifetime to the reader:
                // closing the returned reader closes the connection. The reader is also kept in
                // _dr.
                return _dr = query.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                // The error is logged under the "DAL" category and then rethrown with throw;,
                // which keeps the original stack trace.
                Logger.Error(ex, "DAL");
                throw;
            }
        }
        #endregion //Public Methods
    }
}
