/*
 * Synchronizes this SQL Server database with a parent server. It registers the parent as a linked
 * server under MG_LINKED_SERVER_NAME, then runs a fixed series of usp_ stored procedures over the
 * local connection. The parent address comes from ParentFenbeVoAddress when it is set; otherwise
 * it is read from the FenbeVos row flagged IsOwn and cached in that property. SyncServers drives
 * the flow: create the linked server, probe it, run each procedure with the FenbeVoID parameter,
 * repeat call sync until the sync log says to stop, then drop the linked server. Each database
 * step opens its own connection through DataAccess.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using MireRo.Entities;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    internal partial class SyncDAL : IDisposable
    {
        private const string MG_LINKED_SERVER_NAME = "linkedServer";
        private readonly DataAccess _dataAccess;
        private readonly string _connectionString;

        /// <summary>
        /// The value -1 means the ID has not been loaded yet, so the FenbeVoID getter queries the
        /// database on first read.
        /// </summary>
        private int _fenbeVoID = -1;
        private string _fenbeVoName, _parentFenbeVoAddress;
        /// <summary>
        /// Becomes true only when sp_addlinkedserver reports a nonzero count. It is cleared by
        /// RemoveLinkedServer, or when the probe query fails with error 7202.
        /// </summary>
        private bool _isLinkedServerUp;

        public int FenbeVoID
        {
            get
            {
                // Lazy load: GetFenbeVoID runs on the first read and its result is reused
                // afterwards. If it throws, the field stays -1, so a later read tries again.
                if (_fenbeVoID == -1)
                    _fenbeVoID = GetFenbeVoID();

                return _fenbeVoID;
            }
            private set { _fenbeVoID = value; }
        }

        public string FenbeVoName
        {
            get { return _fenbeVoName; }
            set { _fenbeVoName = value; }
        }

        public string ParentFenbeVoAddress
        {
            get { return _parentFenbeVoAddress; }
            set { _parentFenbeVoAddress = value; }
        }

        private string GetConnectionString()
        {
            return _connectionString;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The result is dynamic so callers can bind it to IDisposable or SqlConnection in a using
        /// statement. If DataAccess returns any other type, that conversion fails at run time.
        /// </summary>
        private dynamic CreateConnection(string connectionString)
        {
            return _dataAccess.DefineConnection(connectionString);
        }

        private dynamic CreateCommand(string query, System.Data.Common.DbConnection conn)
        {
            return _dataAccess.DefineCommand(query, conn);
        }

        /// <summary>
        /// Picks the highest FenbeVoID among rows flagged IsOwn. Errors are logged and rethrown to
        /// the caller of the property.
        /// </summary>
        private int GetFenbeVoID()
        {
            try
            {
                dynamic conn = CreateConnection(GetConnectionString());
                using (IDisposable connection = conn)
                {
                    conn.Open();
                    dynamic command = CreateCommand("SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1 ORDER BY FenbeVoID DESC", conn);
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, GetType().Name);
                throw;
            }
        }

        private string GetMgLinkedServerAddress()
        {
            // A cached or explicitly set address skips the database lookup entirely.
            if (ParentFenbeVoAddress != null) return ParentFenbeVoAddress;

            try
            {
                dynamic conn = CreateConnection(GetConnectionString());
                using (SqlConnection connection = conn)
                {
                    connection.Open();
                    // Builds "address,port" in SQL, for example "srv,1433". LTRIM strips the left
                    // padding that STR adds to the numeric port.
                    dynamic command = CreateCommand("USE GravadorRamal SELECT TOP 1 Address + ',' + LTRIM(STR(DatabasePort)) FROM FenbeVos WHERE IsOwn = 1", connection);
                    string addressPortSeparatedByComma = command.ExecuteScalar().ToString();

                    // Removes every space, so "srv , 1433" becomes "srv,1433" before the split.
                    addressPortSeparatedByComma = addressPortSeparatedByComma.Replace(" ", "");

                    var addressPortSeparatedByCommaAsArray = addressPortSeparatedByComma.Split(',');
                    if (string.IsNullOrWhiteSpace(addressPortSeparatedByCommaAsArray[0]))
                        throw new Exception("NullOrEmptyIpException: Endereço IP do servidor Pai vazio ou inválido.");
                    if (string.IsNullOrWhiteSpace(addressPortSeparatedByCommaAsArray[1]))
                        throw new Exception("NullOrEmptyPortException: Porta do servidor Pai vazia ou inválida.");
                    int port = Convert.ToInt32(addressPortSeparatedByCommaAsArray[1]);
                    // The port must lie in 1..65535. Non-numeric text makes Convert.ToInt32 throw
                    // a FormatException before this check is reached.
                    if (port < 1 || port > 65535)
                        throw new Exception("InvalidPortException: Porta do servidor Pai é inválida. Valor deve ser entre 1 e 65535.");

                    // The validated, space-free string is cached here and later passed as
                    // @datasrc.
                    ParentFenbeVoAddress = addressPortSeparatedByComma;

                    return ParentFenbeVoAddress;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, GetType().Name);
                throw;
            }
        }

        /// <summary>
        /// Drops the existing linked server before the address changes, so the next
        /// CreateLinkedServer registers the new target. Setting the property also bypasses the
        /// database lookup.
        /// </summary>
        public void SetMgLinkedServerAddress(string linkedServerAddress)
        {
            RemoveLinkedServer();
            ParentFenbeVoAddress = linkedServerAddress;
        }

        public SyncDAL(DataAccess dataAccess, string connectionString)
        {
            _dataAccess = dataAccess;
            _connectionString = connectionString;
            _isLinkedServerUp = false;
        }

        public void SyncServers()
        {
            // The procedures run in list order. Each name is "usp_" plus the enum member's name.
            var procedures = new List<string>
                {
                    GetStoredProcedureName(Procedures.SyncControls),
                    GetStoredProcedureName(Procedures.SyncPermissions),
                    GetStoredProcedureName(Procedures.SyncControlsToPermissions),
                    GetStoredProcedureName(Procedures.SyncPermissionsToRoles),
                    GetStoredProcedureName(Procedures.SyncRoles), 
                    GetStoredProcedureName(Procedures.SyncUsers),
                    GetStoredProcedureName(Procedures.SyncContacts),
                    GetStoredProcedureName(Procedures.SyncUsersToRoles),
                    GetStoredProcedureName(Procedures.SyncProviders),
                    GetStoredProcedureName(Procedures.SyncChannels),
                    GetStoredProcedureName(Procedures.SyncMacs),
                    GetStoredProcedureName(Procedures.SyncCallsAccessRules),
                    GetStoredProcedureName(Procedures.SyncCalls),
                    GetStoredProcedureName(Procedures.SyncAppConfig),
                    GetStoredProcedureName(Procedures.SyncIndexCounters),
                };

            try
            {
                CreateLinkedServer();
                // An unreachable parent ends the run after logging. The linked server is not
                // dropped here, so it stays registered for the next call.
                if(!TestLinkedServer())
                {
                    Logger.Info("Não foi possível acessar o servidor Principal.", "SyncServers.TestLinkedServer");
                    return;
                }
              
                dynamic conn = CreateConnection(GetConnectionString());
                using (SqlConnection connection = conn)
                {
                    connection.Open();
                    dynamic command = CreateCommand("", connection);
                    // One command is reused for every procedure. It has a one-hour timeout, the
                    // stored-procedure type, and a single FenbeVoID parameter added once and
                    // shared by all calls.
                    command.CommandTimeout = 3600;
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    foreach (var procedure in procedures)
                    {
                        command.CommandText = procedure;
                        command.ExecuteNonQuery();
                    }

                    // Re-runs call sync until the two newest "Calls" log entries show it has
                    // caught up. It stops when there is no log, when the newest description is "NO
                    // NEW RECORDS", or when LAST follows FIRST with IDs less than 500 apart. For
                    // example, IDs 1300 and 1000 differ by 300, so the loop stops.
                    while (true)
                    {
                        var list = GetLastSyncLogs(2, "Calls");
                        if (list.Count < 1) break;
                        if (list[0].Description == "NO NEW RECORDS") break;
                        if (list[0].Action == "LAST" && list[1].Action == "FIRST" &&
                            list[0].ID - list[1].ID < 500) break;

                        command.CommandText = GetStoredProcedureName(Procedures.SyncCalls);
                        command.ExecuteNonQuery();
                    }
                }

                // Reached only when every step succeeds. Any exception skips the drop.
                RemoveLinkedServer();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SyncServers");
                throw;
            }
        }

        internal bool CreateLinkedServer()
        {
            // The flag makes repeated calls on the same instance cheap once registration has
            // succeeded.
            if (_isLinkedServerUp) return true;

            ParentFenbeVoAddress = GetMgLinkedServerAddress();

            var query = new StringBuilder();
            query.AppendLine("EXEC sp_addlinkedserver ");
            query.AppendLine("    @server = @MgLinkedServer, ");
            query.AppendLine("    @srvproduct = N'', ");
            query.AppendLine("    @provider = N'SQLNCLI', ");
            query.AppendLine("    @datasrc = @FenbeVoAddress; ");

            try
            {
                dynamic conn = CreateConnection(GetConnectionString());
                using (SqlConnection connection = conn)
                {
                    connection.Open();
                    dynamic command = CreateCommand(query.ToString(), connection);
                    command.Parameters.AddWithValue("MgLinkedServer", MG_LINKED_SERVER_NAME);
                    command.Parameters.AddWithValue("FenbeVoAddress", ParentFenbeVoAddress);
                    // The affected-row count is converted to a boolean. Any nonzero value marks
                    // the server as up; zero leaves the flag false and the method returns false.
                    _isLinkedServerUp = Convert.ToBoolean(command.ExecuteNonQuery());
                    return _isLinkedServerUp;
                }
            }
            catch (SqlException ex)
            {
                // Error 15028 means the server name is already registered, for example by an
                // earlier run that did not clean up. The old entry is dropped and creation is
                // retried recursively.
                if (ex.Number == 15028)
                {
                    RemoveLinkedServer();
                    return CreateLinkedServer();
                }
                throw;
            }
            catch { throw; }
        }

        internal void RemoveLinkedServer()
        {
            try
            {
                dynamic conn = CreateConnection(GetConnectionString());
                using (SqlConnection connection = conn)
                {
                    connection.Open();
                    dynamic command = CreateCommand("EXEC sp_dropserver @MgLinkedServer", connection);
                    command.Parameters.AddWithValue("MgLinkedServer", MG_LINKED_SERVER_NAME);
                    command.ExecuteNonQuery();
                    _isLinkedServerUp = false;
                }
            }
            catch (SqlException ex)
            {
                // Error 15015 means no such server exists. That counts as already removed, so the
                // flag is cleared without raising an error.
                if (ex.Number == 15015)
                {
                    _isLinkedServerUp = false;
                    return;
                }
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, GetType().Name);
                throw;
            }
        }

        private bool TestLinkedServer()
        {
            // COUNT(1) + 1 is always at least 1, so any successful query converts to true. A
            // failure shows up as an exception instead.
            var query = string.Format("SELECT COUNT(1) + 1 FROM {0}.GravadorRamal.dbo.AppConfig", MG_LINKED_SERVER_NAME);
            try
            {
                dynamic conn = CreateConnection(GetConnectionString());
                using (SqlConnection connection = conn)
                {
                    connection.Open();
                    dynamic command = CreateCommand(query, connection);
                    return Convert.ToBoolean(command.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                if (ex is SqlException)
                {
                    // Error 7202 means the linked server name is not registered, so the flag is
                    // reset and the next CreateLinkedServer registers it again. Any SqlException
                    // yields false; other exceptions are rethrown.
                    if ((ex as SqlException).Number == 7202)
                        _isLinkedServerUp = false;
                    Logger.Error(ex, GetType().Name);
                    return false;
                }
                Logger.Error(ex, GetType().Name);
                throw;
            }
        }

        /// <summary>
        /// For example, Procedures.SyncCalls becomes "usp_SyncCalls".
        /// </summary>
        private static string GetStoredProcedureName(Procedures procedure)
        {
            return string.Format("usp_{0}", procedure);
        }
    }
}
