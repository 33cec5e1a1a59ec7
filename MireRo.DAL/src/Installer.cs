/*
 * Creates, rebuilds and upgrades the GravadorRamal SQL Server database, and also changes the sa
 * password, lists enabled server logins and drops them. Install switches to master, forces the
 * database into single-user mode, drops it, recreates it and runs the table scripts and then the
 * index script. Update instead reads the stored DbVersion and runs the pending update queries on
 * the existing database. Both leave the shared _connection open; InstallFunctions,
 * InstallTriggers, InstallStoredProcedures and InstallViews reuse it, reopen it when it is closed,
 * and first issue USE GravadorRamal, because USE only affects the session it runs on. Table DDL
 * and seed data are built here as strings keyed by the private Tables enum, while functions,
 * triggers, procedures, views, indexes and version updates come from other classes. A static
 * counter, passwordTest, carries the retry state of the sa password change across recursive calls
 * and across instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CryptProviderClass;
using MireRo.Resources;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using Utils = MireRo.Resources.Utils;

namespace MireRo.DAL
{
    /// <summary>
    /// Holds one DataAccess helper and one connection for its whole lifetime. Most private helpers
    /// build a command from a script string on _connection and execute it, so they run against
    /// whichever database the last USE statement selected on that session.
    /// </summary>
    public class Installer
    {
        #region Embedded Classes

        /// <summary>
        /// Keys for GetDropTableScript and GetCreateTableScript. The member order here is not the
        /// order of creation or dropping; the lists in CreateTables and DropTables fix those
        /// orders.
        /// </summary>
        private enum Tables
        {
            Calls,
            Channels,
            Providers,
            AppConfig,
            Config,
            Macs,
            Contacts,
            UserEvents,
            UserEventsOptions,
            Controls,
            Permissions,
            ControlsToPermissions,
            Roles,
            PermissionsToRoles,
            Users,
            UsersToRoles,
            CallsAccessRules,
            FenbeVos,
            AudioFilesStack,
            IndexCounters,
            SyncLogs,
            ChannelsStatus,

            // Cti
            CtiCalls,
            CtiImport,
            CtiImportSettings,
            CtiImportTrunksToChannels,
            CtiTelephoneExchanges,
            CtiTicketFields,
            CtiTickets,
            CtiTicketIntegrationRules,
            Activation,
            /// <summary>
            /// Not a table. GetCreateTableScript returns the foreign keys for this entry, and
            /// GetDropTableScript returns the statements that remove constraints by name.
            /// </summary>
            Constraints,
            /// <summary>
            /// Not a table. GetCreateTableScript returns default constraints and seed rows split
            /// into batches by "GO;" markers, and GetDropTableScript returns an empty string for
            /// it.
            /// </summary>
            NeededData
        }

        #endregion

        /// <summary>
        /// Supplies connection strings, connections and commands. It is created once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly DataAccess _dataAccess;
        /// <summary>
        /// Shared by most methods. Install, InstallSyncStoredProcedures, IsFilialFenbeVo and the sa
        /// login methods assign a new connection to it. CreateConnection keeps it when it is
        /// already open, and the remaining Install* methods use whatever it holds.
        /// </summary>
        private SqlConnection _connection;
        /// <summary>
        /// Passed to CreateCommand together with _connection for each script run in this class.
        /// </summary>
        private SqlTransaction _transaction;

        /// <summary>
        /// Selects which old sa password ChangePasswordIfStandard tries: 0 is the default literal,
        /// 1 is the new password itself and 2 is the alternate literal. Being static, it is shared
        /// by all Installer instances. The method resets it to 0 after a success or after the third
        /// failure.
        /// </summary>
        public static int passwordTest = 0;

        /// <summary>
        /// Only the data-access helper is created here; no connection exists until a public method
        /// opens one.
        /// </summary>
        public Installer()
        {
            _dataAccess = new DataAccess();
        }

        /// <summary>
        /// In compact mode, creates the database file named by the settings from CompactSchema.sql
        /// when it does not exist yet. Returns whether it was created.
        /// </summary>
        public bool InstallCompact()
        {
            // In compact mode the DataBaseServer setting is used as the path of the database file.
            var file = ServerApplicationSettings.DataBaseServer;
            // Returns false without touching anything when compact mode is off or the file already
            // exists, so an existing file is never overwritten.
            if (!_dataAccess._useDataBaseCompact || File.Exists(file)) return false;

            string script;
            // The schema comes from the embedded resource, whose name must match the assembly's
            // resource name exactly. If the resource is absent, GetManifestResourceStream yields
            // null and the StreamReader constructor throws.
            using (var reader = new StreamReader(typeof(Installer).Assembly.GetManifestResourceStream("MireRo.DAL.CompactSchema.sql")))
                script = reader.ReadToEnd();

            // dynamic lets Open, Parameters and ExecuteNonQuery bind at run time to whatever
            // connection and command types DefineConnection and DefineCommand return. The using
            // block disposes the connection once the script has run.
            using (dynamic conn = _dataAccess.DefineConnection(_dataAccess.GetConnectionStringForUpdate(file)))
            {
                conn.Open();
                dynamic cmd = _dataAccess.DefineCommand(script, conn);
                // The default server and web titles are passed as named parameters that the script
                // can reference, rather than being pasted into its text.
                cmd.Parameters.AddWithValue("ServerTitle", Utils.GetDefaultServerTitle());
                cmd.Parameters.AddWithValue("WebTitle", Utils.GetDefaultTitle());
                // The whole script runs as a single command. Any failure propagates to the caller,
                // and the method then does not reach its true return.
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Tenta alterar a senha caso o login seja 'sa' e a senha seja a padrão.
        /// </summary>
        /// <param name="ip">IP da máquina.</param>
        public string ChangePasswordIfStandard(string ip)
        {
            // Descriptografa a senha para poder alterar no SQL.
            var c = new Crypt(CryptProvider.TripleDES) { Key = "<CRYPT_KEY>" };
            // The stored password setting is decrypted with TripleDES and the key set above; the
            // resulting plain text becomes the new sa password.
            var newPass = c.Decrypt(ServerApplicationSettings.DataBasePassword);
            // A null result ends the method before any connection is made, and passwordTest keeps
            // its current value.
            if (newPass == null) return null;
            // Single quotes are doubled so the value can sit inside the N'...' literals below; for
            // example, ab'c becomes ab''c.
            var escapedPass = newPass == null ? null : newPass.Replace("'", "''");
            // Stays empty when passwordTest holds any value other than 0, 1 or 2.
            var query = "";

            // First attempt: assume sa still uses the default password.
            if (passwordTest == 0)
            {
                // Alterar caso a senha seja a padrão.
                query = @"ALTER LOGIN [sa] WITH PASSWORD = N'" + escapedPass + @"' OLD_PASSWORD = '<SA_DEFAULT_PASSWORD>'";
            }
            else if (passwordTest == 1) // Caso o PC esteja na troca de senha.
            {
                // Alterar também casso a senha já tenha sido alterada.
                // Neste caso já deveria-se ter feito a troca da senha
                // Usando a mesma senha nova como senha antiag e alterá-la só a partir daí..
                query = @"ALTER LOGIN [sa] WITH PASSWORD = N'" + escapedPass + @"' OLD_PASSWORD = '" + escapedPass + @"'";
            }
            else if (passwordTest == 2) // Alterar caso a senha seja a padrão alternativa.
            {
                // Third attempt: assume sa uses the alternate password.
                query = @"ALTER LOGIN [sa] WITH PASSWORD = N'" + escapedPass + @"' OLD_PASSWORD = '<SA_ALTERNATE_PASSWORD>'";
            }

            try
            {
                // The login password matches the OLD_PASSWORD of the chosen query, so a successful
                // Open already confirms the guess. Attempt 1 logs in with newPass, attempt 2 with
                // the alternate literal and attempt 0 with the default literal.
                var loginPass = passwordTest == 1 ? newPass : passwordTest == 2 ? "<SA_ALTERNATE_PASSWORD>" : "<SA_DEFAULT_PASSWORD>";
                var connString = _dataAccess.GetConnectionStringForInstallation(ip, "sa", loginPass);
                // Replaces _connection; the finally block closes this instance.
                _connection = _dataAccess.CreateConnection(connString);
                _connection.Open();
                // Password policy checking is switched off for sa before the change, so the
                // Windows password policy enforced by CHECK_POLICY does not reject the new
                // password.
                var sqlCommand = _dataAccess.CreateCommand("ALTER LOGIN [sa] WITH CHECK_POLICY = OFF", _connection, _transaction);
                sqlCommand.ExecuteNonQuery();
                sqlCommand = _dataAccess.CreateCommand(query, _connection, _transaction);
                // ExecuteNonQuery returns -1 for a statement such as ALTER LOGIN, and
                // Convert.ToBoolean maps any nonzero value to true. So changed is true whenever
                // the statement runs without error; only a return of 0 makes it false.
                var changed = Convert.ToBoolean(sqlCommand.ExecuteNonQuery());

                // Attempts 1 and 2 report the alternate literal when changed is false, and attempt
                // 0 reports the default literal. In every success branch the counter goes back to
                // 0 for the next call.
                if (passwordTest > 0)
                {
                    passwordTest = 0;
                    return changed ? newPass : "<SA_ALTERNATE_PASSWORD>";
                }
                
                // Reached only on attempt 0.
                passwordTest = 0;
                return changed ? newPass : "<SA_DEFAULT_PASSWORD>";
            }
            catch (Exception ex)
            {
                // Any failure, such as a rejected login or a wrong old password, moves on to the
                // next candidate. Trace: a failure at 0 gives 1 and a retry, a failure at 1 gives
                // 2 and a retry, and a failure at 2 gives 3 and stops below.
                passwordTest++;

                // After three failed attempts the exception is logged at Info level, the counter
                // is reset, and null tells the caller that nothing was changed.
                if (passwordTest > 2)
                {
                    Logger.Info(ex.ToString(), "DbChangePassword");
                    passwordTest = 0;
                    return null;
                }

                // The connection is closed before recursing, because the recursive call assigns a
                // new connection to _connection.
                if (_connection != null) _connection.Close();
                // The recursive call's result is returned unchanged. This frame's finally then
                // runs and closes _connection, which by then refers to the inner call's
                // connection.
                return ChangePasswordIfStandard(ip);
            }
            finally
            {
                // Runs on every exit, including after the recursive return, and closes whatever
                // _connection refers to at that moment.
                _connection.Close();
            }
        }

        /// <summary>
        /// Connects as sa to the server at ip with the fixed script password and returns the names
        /// of the enabled logins that pass the filter below.
        /// </summary>
        public List<string> GetSQLUsers(string ip)
        {
            try
            {
                var connString = _dataAccess.GetConnectionStringForInstallation(ip, "sa", "<SA_SCRIPT_PASSWORD>");
                _connection = _dataAccess.CreateConnection(connString);
                _connection.Open();
                // Keeps logins of types U, G, S, C and K (Windows users and groups, SQL logins,
                // and certificate- or asymmetric-key-mapped logins) that are enabled. It skips
                // principal ids 101 to 255 and the agent signing certificate login.
                var sqlCommand = _dataAccess.CreateCommand(@"SELECT log.name FROM sys.server_principals AS log 
                                    WHERE 
                                    (
                                      log.type in ('U', 'G', 'S', 'C', 'K') 
                                       AND log.principal_id not between 101 and 255 
                                       AND log.name <> N'##MS_AgentSigningCertificate##'
                                      AND log.is_disabled = 0
                                    ) ", _connection, _transaction);
                var users = new List<string>();
                sqlCommand.ExecuteNonQuery();

                // Each row adds its name in the order the server returns rows. When no login
                // matches, the result is an empty list, not null.
                using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                {
                    while (sqlDataReader.Read())
                    {
                        users.Add(sqlDataReader["name"].ToString());
                    }
                }

                return users;
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown unchanged, so the caller receives the original
                // exception; the finally block still closes the connection.
                Logger.Error(ex, "Get usuarios SQL");
                throw;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Drops the server logins named in listUsers, using the same fixed sa credentials as
        /// GetSQLUsers, whose result has the matching shape.
        /// </summary>
        public void DropUsersSQL(List<string> listUsers, string ip)
        {
            try
            {
                var connString = _dataAccess.GetConnectionStringForInstallation(ip, "sa", "<SA_SCRIPT_PASSWORD>");
                _connection = _dataAccess.CreateConnection(connString);
                _connection.Open();
                // This text is only a template; CommandText is replaced for each login before
                // anything runs.
                var sqlCommand = _dataAccess.CreateCommand(@"DROP LOGIN [{0}] ", _connection);

                // Logins are dropped one at a time in list order. A failure stops the loop, leaves
                // the remaining names untouched and keeps the drops already done.
                foreach (var item in listUsers)
                {
                    // A name containing "sa" anywhere, compared case-sensitively, is skipped, as
                    // is a name ending in "$MGSQL". For example, "sa" and "usa_admin" are kept,
                    // while "SA_admin" is dropped.
                    if (!item.Contains("sa") && !item.EndsWith("$MGSQL"))
                    {
                        // Closing brackets are doubled so the whole name stays inside one
                        // bracketed identifier; for example, a]b becomes [a]]b].
                        sqlCommand.CommandText = string.Format(@"DROP LOGIN [{0}] ", item.Replace("\\", "\\").Replace("]", "]]"));
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Drop usuarios SQL");
                throw;
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Returns 1 when GravadorRamal exists and 0 when it does not. A SqlException is logged and
        /// rethrown, while any other error is logged and turned into -1. On success _connection
        /// stays open for the Install* methods that follow.
        /// </summary>
        public int DatabaseExists(string testIp = null, string user = null, string password = null)
        {
            try
            {
                var connString = _dataAccess.GetConnectionStringForInstallation(testIp, user, password);
                // An already open _connection is reused as is, even when the arguments name
                // another server or login.
                CreateConnection(connString);
                // The bool from CheckIfDatabaseExists becomes 1 for true or 0 for false.
                return Convert.ToInt32(CheckIfDatabaseExists());
            }
            catch (SqlException ex)
            {
                Logger.Error(ex, "DbInstaller.IsDbCreated");
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DbInstaller.IsDbCreated");
                return -1;
            }
        }

        /// <summary>
        /// Rebuilds the database from scratch, dropping any existing GravadorRamal along with all
        /// its data. If any step fails, it shows and logs the error and returns false.
        /// </summary>
        public bool Install(string testIp = null, string user = null, string password = null)
        {
            // Computed outside the try, so an exception while building the connection string
            // reaches the caller instead of producing false.
            var connString = _dataAccess.GetConnectionStringForInstallation(testIp, user, password);

            try
            {
                // A new connection is created here every time, replacing whatever _connection
                // held, even an open one.
                _connection = _dataAccess.CreateConnection(connString);
                _connection.Open();
                // The session moves to master first, because SQL Server cannot drop a database
                // that the session itself is using.
                UseDataBaseMaster();
                // SINGLE_USER WITH ROLLBACK IMMEDIATE disconnects other sessions and rolls back
                // their work, so open connections do not block the drop that follows. The
                // statement is skipped when the database does not exist.
                SetDbGravadorRamalToSingleUser();
                DropDataBaseGravadorRamal();
                CreateDataBaseGravadorRamal();
                // USE is needed again because the freshly created database is not the session's
                // current one, and every later step relies on it.
                UseDataBaseGravadorRamal();
                SetDatabaseLanguageToUsEnglish();
                // Tables, foreign keys and seed data are created before the index script, which
                // works on those tables.
                CreateTables();
                CreateIndexes();
            }
            catch (Exception ex)
            {
                // Steps finished before the failure are not undone. A failure after the drop
                // therefore leaves the database missing or only partly built.
                Utils.GetMessageBox(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(ex.Message, "DbInstaller.Install");
                return false;
            }

            // The connection stays open on success for InstallFunctions, InstallTriggers,
            // InstallStoredProcedures and InstallViews.
            return true;
        }

        /// <summary>
        /// Upgrades an existing database in place according to its stored DbVersion. Errors are
        /// only logged and reported as false; no message box is shown.
        /// </summary>
        public bool Update(string testIp = null, string user = null, string password = null)
        {
            try
            {
                var connString = _dataAccess.GetConnectionStringForUpdate(testIp, user, password);
                // Reuses _connection when it is already open, for example after DatabaseExists.
                CreateConnection(connString);
                UseDataBaseGravadorRamal();
                // Updates run before the language settings, so an update failure skips
                // SetDatabaseLanguageToUsEnglish.
                UpdateDataBaseTables();
                // Errors inside this call are logged and swallowed there, so they never turn
                // Update's result into false.
                SetDatabaseLanguageToUsEnglish();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DbInstaller.Update");
                return false;
            }

            return true;    
        }

        /// <summary>
        /// Opens _connection from connString unless an open connection is already there.
        /// </summary>
        private void CreateConnection(string connString)
        {
            // An open connection is kept whatever server or login connString names.
            if (_connection != null && _connection.State == ConnectionState.Open) return;

            // An empty string is only logged and shown in a message box. _connection keeps its
            // previous value and no exception is raised here.
            if (string.IsNullOrEmpty(connString))
            {
                Logger.Error("Connection String não encontrada.", "Installer");
                Utils.GetMessageBox("Connection String não encontrada.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                _connection = _dataAccess.CreateConnection(connString);
                _connection.Open();
            }
        }

        /// <summary>
        /// Needs a _connection created by an earlier call; a closed one is reopened. If no
        /// connection was ever created, reading State throws inside the try and the method returns
        /// false.
        /// </summary>
        public bool InstallFunctions()
        {
            try
            {
                if (_connection.State != ConnectionState.Open)
                    _connection.Open();
                // A reopened connection starts in the database named by its connection string, not
                // the one chosen by an earlier USE, so USE runs here first.
                UseDataBaseGravadorRamal();
                // The InstallerFunctions drop scripts all run before any create script.
                DropFunctions();
                CreateFunctions();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, "DbInstaller.InstallFunctions");
                return false;
            }

            // Unlike InstallStoredProcedures and InstallViews, this method leaves the connection
            // open.
            return true;
        }

        /// <summary>
        /// Drops and recreates the triggers on the shared connection; isUpdating adds the
        /// NeededData trigger to the set that is created.
        /// </summary>
        public bool InstallTriggers(bool isUpdating = false)
        {
            try
            {
                // Same reopen-then-USE sequence as InstallFunctions, so the triggers land in
                // GravadorRamal even after another method closed the connection.
                if (_connection.State != ConnectionState.Open) _connection.Open();
                UseDataBaseGravadorRamal();
                DropTriggers();
                CreateTriggers(isUpdating);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, "DbInstaller.InstallTriggers");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Drops and recreates the general stored procedures on the shared connection, then closes
        /// it on success and failure alike. Any later call relies on the reopen step at the start
        /// of the Install* methods.
        /// </summary>
        public bool InstallStoredProcedures(string testIp = null, string user = null, string password = null)
        {
            try
            {
                if (_connection.State != ConnectionState.Open) _connection.Open();
                UseDataBaseGravadorRamal();
                DropStoredProcedures();
                CreateStoredProcedures();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, "DbInstaller.InstallViews");
                return false;
            }
            finally
            {
                // Closed in every case, so the connection no longer holds the USE GravadorRamal
                // choice afterwards.
                _connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Same flow as InstallStoredProcedures, applied to views, and it also closes the
        /// connection at the end.
        /// </summary>
        public bool InstallViews(string testIp = null, string user = null, string password = null)
        {
            try
            {
                if (_connection.State != ConnectionState.Open) _connection.Open();
                UseDataBaseGravadorRamal();
                DropViews();
                CreateViews();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, "DbInstaller.InstallViews");
                return false;
            }
            finally
            {
                _connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Opens its own connection with the update connection string, registers the linked server
        /// through SyncDAL, and drops and recreates the sync stored procedures. The linked server
        /// is removed again whatever happens.
        /// </summary>
        public bool InstallSyncStoredProcedures()
        {
            SyncDAL dalSync = null;
            try
            {
                var connString = _dataAccess.GetConnectionStringForUpdate(null, null, null);
                // Replaces _connection, so the connection left by Install or Update is no longer
                // referenced after this call.
                _connection = _dataAccess.CreateConnection(connString);
                // SyncDAL receives the connection string, not this connection object.
                dalSync = new SyncDAL(_dataAccess, _connection.ConnectionString);
                _connection.Open();

                // The linked server exists from here until the finally block; the sync procedures
                // are dropped and created while it is in place.
                dalSync.CreateLinkedServer();
                
                UseDataBaseGravadorRamal();
                DropSyncStoredProcedures();
                CreateSyncStoredProcedures();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, "DbInstaller.InstallSyncSPs");
                return false;
            }
            finally
            {
                // dalSync is null only when the failure happened before it was built. Otherwise
                // the linked server is removed and SyncDAL disposed, even after a failure.
                if (dalSync != null)
                {
                    dalSync.RemoveLinkedServer();
                    dalSync.Dispose();
                }
                _connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Reports whether this server is set up as a branch. It returns true only when AppConfig
        /// can be read, its SyncTypeServer equals "FILIAL" and SyncDAL can create the linked
        /// server. The finally block removes the linked server again, so the check leaves no link
        /// behind.
        /// </summary>
        public bool IsFilialFenbeVo()
        {
            SyncDAL dalSync = null;
            try
            {
                var connString = _dataAccess.GetConnectionStringForUpdate(null, null, null);
                _connection = _dataAccess.CreateConnection(connString);
                dalSync = new SyncDAL(_dataAccess, _connection.ConnectionString);

                // AppConfig is read through a separate DALSqlServer built from the same connection
                // string; _connection itself is never opened in this method.
                IDAL dal = new DALSqlServer(_connection.ConnectionString);
                AppConfig appConfig = dal.GetAppConfig(true);
                if (appConfig == null)
                {
                    // A null AppConfig counts as not a branch.
                    return false;
                }

                // The comparison is ordinal and case-sensitive, so "Filial" would not match.
                if (appConfig.SyncTypeServer == "FILIAL")
                {
                    if (dalSync.CreateLinkedServer())
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error, including one raised while reading AppConfig, is logged and yields
                // false.
                Logger.Error(ex.Message, "DbInstaller.InstallSyncSPs");
                return false;
            }
            finally
            {
                if (dalSync != null)
                {
                    dalSync.RemoveLinkedServer();
                    dalSync.Dispose();
                }
                // Calling Close on a SqlConnection that was never opened raises no error.
                _connection.Close();
            }
            // Reached when the type is not FILIAL or when creating the linked server returns
            // false.
            return false;
        }

        /// <summary>
        /// Forwards to SyncDAL.RemoveLinkedServer without any error handling of its own.
        /// </summary>
        private void RemoveLinkedServer(SyncDAL syncDal)
        {
            syncDal.RemoveLinkedServer();
        }

        /// <summary>
        /// Deleta o Banco GravadorRamal, caso exista.
        /// </summary>
        private void DropDataBaseGravadorRamal()
        {
            // The DB_ID guard in the script makes this a no-op when the database is absent, so a
            // first install does not fail here.
            var script = GetDropDataBaseScript();
            var cmd = _dataAccess.CreateCommand(script, _connection, _transaction);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Cria o Banco GravadorRamal com as configurações de preenchimento padrão, caso não exista.
        /// </summary>
        private void CreateDataBaseGravadorRamal()
        {
            // After DropDataBaseGravadorRamal the database is absent, and CREATE runs with server
            // defaults. On its own, the guard leaves an existing database untouched.
            var script = GetCreateDataBaseScript();
            var cmd = _dataAccess.CreateCommand(script, _connection, _transaction);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// USE changes the current database of this session only. Every later command on the same
        /// connection runs against GravadorRamal until another USE or a reopen.
        /// </summary>
        private void UseDataBaseGravadorRamal()
        {
            var script = GetUseGravadorRamalScript();
            var cmd = _dataAccess.CreateCommand(script, _connection, _transaction);
            cmd.ExecuteNonQuery();
        }
         /// <summary>
         /// Called by Install before the drop, since the session must not be inside the database it
         /// drops.
         /// </summary>
         private void UseDataBaseMaster()
        {
            var script = GetUseMasterScript();
            var cmd = _dataAccess.CreateCommand(script, _connection, _transaction);
            cmd.ExecuteNonQuery();
        }

        private void SetDbGravadorRamalToSingleUser()
        {
            // Guarded by DB_ID, so nothing happens when the database is missing.
            var cmd = _dataAccess.CreateCommand(@"IF (DB_ID('GravadorRamal') IS NOT NULL) ALTER DATABASE GravadorRamal SET SINGLE_USER WITH ROLLBACK IMMEDIATE", _connection, _transaction);
            cmd.ExecuteNonQuery();
        }

        #region Tables

        /// <summary>
        /// Removes the named constraints first, then drops the tables one statement at a time in
        /// the listed order. Each table script checks OBJECT_ID, so a missing table is skipped.
        /// </summary>
        private void DropTables()
        {
            // Constraints comes first so that no foreign key blocks dropping a table it
            // references.
            var tablesToDrop = new List<string>
                                   {
                                       GetDropTableScript(Tables.Constraints),
                                       GetDropTableScript(Tables.ChannelsStatus),
                                       GetDropTableScript(Tables.Calls),
                                       GetDropTableScript(Tables.Channels),
                                       GetDropTableScript(Tables.Providers),
                                       GetDropTableScript(Tables.AppConfig),
                                       GetDropTableScript(Tables.Config),
                                       GetDropTableScript(Tables.Macs),
                                       GetDropTableScript(Tables.Contacts),
                                       GetDropTableScript(Tables.Controls),
                                       GetDropTableScript(Tables.Permissions),
                                       GetDropTableScript(Tables.ControlsToPermissions),
                                       GetDropTableScript(Tables.Roles),
                                       GetDropTableScript(Tables.PermissionsToRoles),
                                       GetDropTableScript(Tables.Users),
                                       GetDropTableScript(Tables.UsersToRoles),
                                       GetDropTableScript(Tables.CallsAccessRules),
                                       GetDropTableScript(Tables.UserEvents),
                                       GetDropTableScript(Tables.UserEventsOptions),
                                       GetDropTableScript(Tables.CtiCalls),
                                       GetDropTableScript(Tables.CtiImport),
                                       GetDropTableScript(Tables.CtiImportSettings),
                                       GetDropTableScript(Tables.CtiImportTrunksToChannels),
                                       GetDropTableScript(Tables.CtiTelephoneExchanges),
                                       GetDropTableScript(Tables.CtiTickets),
                                       GetDropTableScript(Tables.CtiTicketFields),
                                       GetDropTableScript(Tables.CtiTicketIntegrationRules),
                                       GetDropTableScript(Tables.Activation),
                                       GetDropTableScript(Tables.FenbeVos),
                                       GetDropTableScript(Tables.AudioFilesStack),
                                       GetDropTableScript(Tables.IndexCounters),
                                       GetDropTableScript(Tables.SyncLogs)
                                   };

            // Os comandos abaixo foram separados para que as tabelas pudessem ser deletadas uma por vez.
            // Separar fez com que o processo de criação da base de dados ficasse mais lento, porém mais
            // confiável pois com o antigo processo as tabelas não eram deletadas corretamente.

            var cmd = _dataAccess.CreateCommand(GetUseGravadorRamalScript(), _connection, _transaction);
            // Makes the drops target GravadorRamal rather than whatever database the session was
            // in.
            cmd.ExecuteNonQuery();

            foreach (var item in tablesToDrop)
            {
                cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates the tables in GravadorRamal, then the foreign keys, then the default constraints
        /// and seed data. No CREATE TABLE script declares a foreign key, so order matters only for
        /// the two trailing entries.
        /// </summary>
        private void CreateTables()
        {
            // Constraints must follow every table it links. NeededData must be last, because it
            // inserts into Roles, Users, Controls, Permissions and other tables and relies on the
            // FenbeVoID defaults it adds in its first batch.
            var tablesToCreate = new List<string>
                                     {
                                         GetCreateTableScript(Tables.Controls),
                                         GetCreateTableScript(Tables.Contacts),
                                         GetCreateTableScript(Tables.Users),
                                         GetCreateTableScript(Tables.Roles),
                                         GetCreateTableScript(Tables.Providers),
                                         GetCreateTableScript(Tables.Permissions),
                                         GetCreateTableScript(Tables.AppConfig),
                                         GetCreateTableScript(Tables.Config),
                                         GetCreateTableScript(Tables.UsersToRoles),
                                         GetCreateTableScript(Tables.Macs),
                                         GetCreateTableScript(Tables.ControlsToPermissions),
                                         GetCreateTableScript(Tables.PermissionsToRoles),
                                         GetCreateTableScript(Tables.Channels),
                                         GetCreateTableScript(Tables.ChannelsStatus),
                                         GetCreateTableScript(Tables.CallsAccessRules),
                                         GetCreateTableScript(Tables.Calls),
                                         GetCreateTableScript(Tables.FenbeVos),
                                         GetCreateTableScript(Tables.AudioFilesStack),
                                         GetCreateTableScript(Tables.IndexCounters),
                                         GetCreateTableScript(Tables.SyncLogs),
                                         GetCreateTableScript(Tables.UserEvents),
                                         GetCreateTableScript(Tables.UserEventsOptions),
                                         GetCreateTableScript(Tables.CtiCalls),
                                         GetCreateTableScript(Tables.CtiImport),
                                         GetCreateTableScript(Tables.CtiImportSettings),
                                         GetCreateTableScript(Tables.CtiImportTrunksToChannels),
                                         GetCreateTableScript(Tables.CtiTelephoneExchanges),
                                         GetCreateTableScript(Tables.CtiTickets),
                                         GetCreateTableScript(Tables.CtiTicketFields),
                                         GetCreateTableScript(Tables.CtiTicketIntegrationRules),
                                         GetCreateTableScript(Tables.Activation),
                                         GetCreateTableScript(Tables.Constraints),
                                         GetCreateTableScript(Tables.NeededData)
                                     };

            // USE runs once before the loop; every table script then relies on the session staying
            // in GravadorRamal.
            var cmd = _dataAccess.CreateCommand(GetUseGravadorRamalScript(), _connection, _transaction);
            cmd.ExecuteNonQuery();

            // Os comandos abaixo foram separados para que as tabelas pudessem ser criadas uma por vez.
            // Separar permitiu que a criação de todas as tabelas fosse bem-sucedida, com o antigo processo
            // a tentativa de criação das primeiras tabelas falhava ocasionalmente.

            foreach (var item in tablesToCreate)
            {
                // A script without the marker runs as one batch.
                if (item.Contains("GO;") == false)
                {
                    cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                    cmd.ExecuteNonQuery();
                }
                else
                {
                    // "GO;" is a marker used by this code, not a T-SQL statement; the server does
                    // not accept GO inside a command. The script is split on it, and empty or
                    // whitespace-only pieces are dropped. For example, NeededData yields three
                    // batches.
                    var commandsToExecute = new List<string>();
                    commandsToExecute.AddRange(item.Split(new string[] { "GO;" }, StringSplitOptions.RemoveEmptyEntries)
                                               .Where(x => !string.IsNullOrWhiteSpace(x)));
                    // Pieces run in order, each as a separate batch. A variable such as @FenbeVoID
                    // must therefore be declared again in each piece, as NeededData does.
                    foreach (var command in commandsToExecute)
                    {
                        cmd = _dataAccess.CreateCommand(command, _connection, _transaction);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// The index script comes from InstallerIndexes and runs as a single batch.
        /// </summary>
        private void CreateIndexes()
        {
            var indexes = InstallerIndexes.GetCreateIndexesScript();

            // USE GravadorRamal is prefixed onto the same batch text, so the indexes are created
            // in that database even if the session was elsewhere.
            var cmd = _dataAccess.CreateCommand(GetUseGravadorRamalScript() + " " + indexes, _connection, _transaction);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Works from any current database, since DB_ID looks the name up in the server catalog.
        /// </summary>
        private bool CheckIfDatabaseExists()
        {
            var script = GetIsDataBaseCreatedScript();
            var cmd = _dataAccess.CreateCommand(script, _connection, _transaction);
            // The script selects 1 or 0, so the result is true only for 1.
            return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }

        /// <summary>
        /// Reads the stored schema version and runs, in order on the current session, each update
        /// query that DatabaseUpdates returns for that version.
        /// </summary>
        private void UpdateDataBaseTables()
        {
            // Building this script has a side effect: GetDbVersionScript first adds the DbVersion
            // column when it is missing.
            var verScript = GetDbVersionScript();
            var cmd = _dataAccess.CreateCommand(verScript, _connection, _transaction);
            // The version text is converted to an int; for example, "37" becomes 37. Text that is
            // not a number throws FormatException, which Update logs and turns into false.
            var currentVersion = Convert.ToInt32(cmd.ExecuteScalar());
            var updateScript = DatabaseUpdates.GetUpdates(currentVersion);

            // Queries run one by one. The first failure stops the loop, keeps the queries already
            // run and makes Update return false.
            foreach (var query in updateScript)
            {
                // "{0}" is filled with a plain Replace rather than string.Format, so other braces
                // in the query are left alone. The value is the current default of
                // Calls.FenbeVoID, read again for each such query; for example, a default of 0
                // turns "{0}" into "0".
                if (query.Contains("{0}"))
                {
                    var newCommand = query.Replace("{0}", GetFenbeVoIdDefaultConstraintValue().ToString());
                    var cmdToExecute = _dataAccess.CreateCommand(newCommand, _connection, _transaction);
                    cmdToExecute.ExecuteNonQuery();
                }
                else
                {
                    var cmdToExecute = _dataAccess.CreateCommand(query, _connection, _transaction);
                    // Only queries without the token get the 300-second timeout; the others keep
                    // whatever timeout CreateCommand sets.
                    cmdToExecute.CommandTimeout = 300;
                    cmdToExecute.ExecuteNonQuery();
                }
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Deleta as funções do Banco GravadorRamal, caso existam.
        /// </summary>
        private void DropFunctions()
        {
            // Drop scripts for both functions, run before CreateFunctions.
            var itensToExecute = new List<string>() 
            {
                InstallerFunctions.DropFunction(InstallerFunctions.Functions.CallAccessRules),
                InstallerFunctions.DropFunction(InstallerFunctions.Functions.AdjustTextValues)
            };

            foreach (var item in itensToExecute)
            {
                var cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Cria as funções com as regras e customizações do sistema MireRo Web.
        /// </summary>
        private void CreateFunctions()
        {
            // CREATE FUNCTION must be the only statement in its batch, so each definition is sent
            // as a separate command.
            var itensToExecute = new List<string>() 
            {
                InstallerFunctions.CallAccessRules,
                InstallerFunctions.AdjustTextValues
            };

            foreach (var item in itensToExecute)
            {
                var cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

        #region Triggers

        /// <summary>
        /// Drop scripts for the insert triggers and the two ChannelsStatus update triggers.
        /// </summary>
        private void DropTriggers()
        {
            var itensToExecute = new List<string>() 
            {
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.Contacts),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.Users),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.Roles),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.Controls),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.Permissions),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.CallsAccessRules),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.Providers),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.Channels),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.Macs),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.AppConfig),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.Config),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.UserEvents),
                InstallerTriggers.DropTrigger(InstallerTriggers.InsertTriggers.UserEventsOptions),
                InstallerTriggers.DropTrigger(InstallerTriggers.SuportTriggers.ChannelsStatusOnChannelsUpdate),
                InstallerTriggers.DropTrigger(InstallerTriggers.SuportTriggers.ChannelsStatusOnProvidersUpdate),
            };

            // A failing drop stops the loop, and InstallTriggers returns false before any trigger
            // is created.
            foreach (var item in itensToExecute)
            {
                var cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// CREATE TRIGGER has to start its own batch, so each definition is sent as a separate
        /// command.
        /// </summary>
        private void CreateTriggers(bool isUpdating)
        {
            var itensToExecute = new List<string>() 
            {
                InstallerTriggers.ContactsInsert,
                InstallerTriggers.UsersInsert,
                InstallerTriggers.RolesInsert,
                InstallerTriggers.ControlsInsert, 
                InstallerTriggers.PermissionsInsert, 
                InstallerTriggers.CallsAccessRulesInsert, 
                InstallerTriggers.ProvidersInsert,
                InstallerTriggers.ChannelsInsert,
                InstallerTriggers.MacsInsert,
                InstallerTriggers.AppConfigInsert, 
                InstallerTriggers.ConfigInsert,
                InstallerTriggers.UserEvents,
                InstallerTriggers.UserEventsOptions,
                InstallerTriggers.ChannelsStatusOnChannelsUpdate,
                InstallerTriggers.ChannelsStatusOnProvidersUpdate,
            };

            // The NeededData trigger is created only when isUpdating is true, and it comes after
            // all the others.
            if (isUpdating)
                itensToExecute.Add(InstallerTriggers.NeededData);

            foreach (var item in itensToExecute)
            {
                var cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

        #region Stored Procedures

        /// <summary>
        /// CREATE PROCEDURE must be the first statement of its batch, so each of these definitions
        /// is a separate command.
        /// </summary>
        private void CreateStoredProcedures()
        {
            var itensToExecute = new List<string>() 
            {
                InstallerStoredProcedures.SaveConfig,
                InstallerStoredProcedures.CallAccessRules,
                InstallerStoredProcedures.GetCallsDS, 
                InstallerStoredProcedures.AddUserAcessoDados
            };

            foreach (var item in itensToExecute)
            {
                var cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Drops the same procedures that CreateStoredProcedures then recreates.
        /// </summary>
        private void DropStoredProcedures()
        {
            var itensToExecute = new List<string>() 
            {
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SaveConfig),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.CallAccessRules),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.GetCallsDS),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.AddUserAcessoDados)
            };

            foreach (var item in itensToExecute)
            {
                var cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Drops the sync procedures before CreateSyncStoredProcedures recreates them, while the
        /// linked server from InstallSyncStoredProcedures exists.
        /// </summary>
        private void DropSyncStoredProcedures()
        {
            var itensToExecute = new List<string>() 
            {
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncAppConfig),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncCalls),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncCallsAccessRules),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncChannels),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncContacts),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncControls),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncControlsToPermissions),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncIndexCounters),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncMacs),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncPermissions),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncPermissionsToRoles),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncProviders),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncRoles),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncUsers),
                InstallerStoredProcedures.DropStoredProcedure(InstallerStoredProcedures.Procedures.SyncUsersToRoles)
            };

            foreach (var item in itensToExecute)
            {
                var cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each sync procedure definition is sent as its own batch, in the order listed, while the
        /// linked server is in place.
        /// </summary>
        private void CreateSyncStoredProcedures()
        {
            var itensToExecute = new List<string>() 
            {
                InstallerStoredProcedures.SyncAppConfig,
                InstallerStoredProcedures.SyncCalls,
                InstallerStoredProcedures.SyncCallsAccessRules,
                InstallerStoredProcedures.SyncControls,
                InstallerStoredProcedures.SyncControlsToPermissions,
                InstallerStoredProcedures.SyncIndexCounters,
                InstallerStoredProcedures.SyncMacs,
                InstallerStoredProcedures.SyncPermissions,
                InstallerStoredProcedures.SyncPermissionsToRoles,
                InstallerStoredProcedures.SyncProviders,
                InstallerStoredProcedures.SyncChannels,
                InstallerStoredProcedures.SyncRoles,
                InstallerStoredProcedures.SyncUsers,
                InstallerStoredProcedures.SyncUsersToRoles,
                InstallerStoredProcedures.SyncContacts
            };

            foreach (var item in itensToExecute)
            {
                var cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region Views

        /// <summary>
        /// The view definition is sent on its own, since CREATE VIEW must start its batch.
        /// </summary>
        private void CreateViews()
        {
            var itensToExecute = new List<string>() 
            {
                InstallerViews.RelatorioLigacoes
            };

            foreach (var item in itensToExecute)
            {
                var cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Drop script for the view, run before CreateViews.
        /// </summary>
        private void DropViews()
        {
            var itensToExecute = new List<string>() 
            {
                InstallerViews.DropViews(InstallerViews.Views.Relatorio_Ligacoes)
            };

            foreach (var item in itensToExecute)
            {
                var cmd = _dataAccess.CreateCommand(item, _connection, _transaction);
                cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region Scripts

        /// <summary>
        /// Retorna o script de deleção de banco de dados.
        /// </summary>
        /// <returns></returns>
        private static string GetDropDataBaseScript()
        {
            // DB_ID returns NULL for an unknown name, so the drop is skipped when the database is
            // absent.
            return @"IF (DB_ID('GravadorRamal') IS NOT NULL) DROP DATABASE GravadorRamal";
        }

        /// <summary>
        /// Retorna o script de criação de banco de dados.
        /// </summary>
        /// <returns></returns>
        private static string GetCreateDataBaseScript()
        {
            // Creates the database with server defaults only when it is missing.
            return @"IF DB_ID('GravadorRamal') IS NULL CREATE DATABASE GravadorRamal";
        }

        private static string GetUseGravadorRamalScript()
        {
            return @"USE GravadorRamal";
        }

        private static string GetUseMasterScript()
        {
            return @"USE Master";
        }

        /// <summary>
        /// Returns a drop statement guarded by OBJECT_ID for each table. NeededData, and any member
        /// without a case below, gives an empty string.
        /// </summary>
        private static string GetDropTableScript(Tables tables)
        {
            switch (tables)
            {
                case Tables.Constraints:

                    // Removes the two unique constraints and every foreign key by name, each
                    // guarded by OBJECT_ID so that a missing constraint is skipped. AppendLine
                    // keeps each statement on its own line within one batch.
                    var constraint = new StringBuilder();
                    constraint.AppendLine(
                        "IF (OBJECT_ID('un_users_userName') IS NOT NULL) ALTER TABLE Users DROP CONSTRAINT un_users_userName");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('un_roles_name') IS NOT NULL) ALTER TABLE Roles DROP CONSTRAINT un_roles_name");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_macs_providers_pid') IS NOT NULL) ALTER TABLE Macs DROP CONSTRAINT fk_macs_providers_pid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_channels_providers_pid') IS NOT NULL) ALTER TABLE Channels DROP CONSTRAINT fk_channels_providers_pid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_channelsStatus_channels_cid') IS NOT NULL) ALTER TABLE ChannelsStatus DROP CONSTRAINT fk_channelsStatus_channels_cid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_calls_channels_chid') IS NOT NULL) ALTER TABLE Calls DROP CONSTRAINT fk_calls_channels_chid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_controlsToPermissions_controls_cid') IS NOT NULL) ALTER TABLE ControlsToPermissions DROP CONSTRAINT fk_controlsToPermissions_controls_cid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_controlsToPermissions_permissions_pid') IS NOT NULL) ALTER TABLE ControlsToPermissions DROP CONSTRAINT fk_controlsToPermissions_permissions_pid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_permissionsToRoles_permissions_pid') IS NOT NULL) ALTER TABLE PermissionsToRoles DROP CONSTRAINT fk_permissionsToRoles_permissions_pid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_permissionsToRoles_roles_rid') IS NOT NULL) ALTER TABLE PermissionsToRoles DROP CONSTRAINT fk_permissionsToRoles_roles_rid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_usersToRoles_users_uid') IS NOT NULL) ALTER TABLE UsersToRoles DROP CONSTRAINT fk_usersToRoles_users_uid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_usersToRoles_roles_rid') IS NOT NULL) ALTER TABLE UsersToRoles DROP CONSTRAINT fk_usersToRoles_roles_rid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_callsAccessRules_channels_cid') IS NOT NULL) ALTER TABLE CallsAccessRules DROP CONSTRAINT fk_callsAccessRules_channels_cid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_callsAccessRules_users_uid') IS NOT NULL) ALTER TABLE CallsAccessRules DROP CONSTRAINT fk_callsAccessRules_users_uid");
                    constraint.AppendLine(
                        "IF (OBJECT_ID('fk_audioFilesStack_calls_cid') IS NOT NULL) ALTER TABLE AudioFilesStack DROP CONSTRAINT fk_audioFilesStack_calls_cid");

                    return constraint.ToString();

                case Tables.ChannelsStatus:
 
                    return @"IF OBJECT_ID('ChannelsStatus') IS NOT NULL DROP TABLE ChannelsStatus";

                case Tables.Calls:

                    return @"IF OBJECT_ID('Calls') IS NOT NULL DROP TABLE Calls";

                case Tables.Channels : 

                    return @"IF OBJECT_ID('Channels') IS NOT NULL DROP TABLE Channels";

                case Tables.Providers:

                    return @"IF OBJECT_ID('Providers') IS NOT NULL DROP TABLE Providers";

                case Tables.AppConfig:

                    return @"IF OBJECT_ID('Appconfig') IS NOT NULL DROP TABLE AppConfig";

                case Tables.Config:

                    return @"IF OBJECT_ID('Config') IS NOT NULL DROP TABLE Config";

                case Tables.Macs:

                    return @"IF OBJECT_ID('Macs') IS NOT NULL DROP TABLE Macs";

                case Tables.UserEvents:

                    return @"IF OBJECT_ID('UserEvents') IS NOT NULL DROP TABLE UserEvents";

                case Tables.UserEventsOptions:

                    return @"IF OBJECT_ID('UserEventsOptions') IS NOT NULL DROP TABLE UserEventsOptions";

                case Tables.Contacts:

                    return @"IF OBJECT_ID('Contacts') IS NOT NULL DROP TABLE Contacts";

                case Tables.Controls:

                    return @"IF OBJECT_ID('Controls') IS NOT NULL DROP TABLE Controls";

                case Tables.Permissions:
 
                    return @"IF OBJECT_ID('Permissions') IS NOT NULL DROP TABLE Permissions";

                case Tables.ControlsToPermissions:

                    return @"IF OBJECT_ID('ControlsToPermissions') IS NOT NULL DROP TABLE ControlsToPermissions";

                case Tables.Roles:

                    return @"IF OBJECT_ID('Roles') IS NOT NULL DROP TABLE Roles";

                case Tables.PermissionsToRoles:

                    return @"IF OBJECT_ID('PermissionsToRoles') IS NOT NULL DROP TABLE PermissionsToRoles";

                case Tables.Users:

                    return @"IF OBJECT_ID('Users') IS NOT NULL DROP TABLE Users";

                case Tables.UsersToRoles:

                    return @"IF OBJECT_ID('UsersToRoles') IS NOT NULL DROP TABLE UsersToRoles";

                case Tables.CallsAccessRules:

                    return @"IF OBJECT_ID('CallsAccessRules') IS NOT NULL DROP TABLE CallsAccessRules";

                case Tables.FenbeVos:
                    return @"IF OBJECT_ID('FenbeVos') IS NOT NULL DROP TABLE FenbeVos";

                case Tables.AudioFilesStack:
                    return @"IF OBJECT_ID('AudioFilesStack') IS NOT NULL DROP TABLE AudioFilesStack";

                case Tables.IndexCounters:
                    return @"IF OBJECT_ID('IndexCounters') IS NOT NULL DROP TABLE IndexCounters";

                case Tables.SyncLogs:
                    return @"IF OBJECT_ID('SyncLogs') IS NOT NULL DROP TABLE SyncLogs";
                    
                case Tables.CtiCalls:
                    return @"IF OBJECT_ID('CtiCalls') IS NOT NULL DROP TABLE CtiCalls";
                    
                case Tables.NeededData:
                    return @"";
                    
                default : return "";
            }
        }

        /// <summary>
        /// Builds a CREATE TABLE statement by appending the table name and column fragments to the
        /// "CREATE TABLE " prefix. Constraints and NeededData clear that prefix and return other
        /// statements instead.
        /// </summary>
        private static string GetCreateTableScript(Tables tables)
        {
            var command = new StringBuilder();
            // Fragments are appended without line breaks, so each must end with its own comma and
            // start with spaces to keep the columns apart; a new column needs both.
            command.Append("CREATE TABLE ");

            switch (tables)
            {
                case Tables.Calls:

                    command.Append("Calls ( ");
                    command.Append("    FenbeVoID   INT NOT NULL,");
                    // Most tables use FenbeVoID plus a row id as a composite primary key, and the
                    // foreign keys in the Constraints script pair the same two columns. Here
                    // CallID is also an identity starting at 1 and stepping by 1.
                    command.Append("    CallID       INT IDENTITY(1,1) CONSTRAINT pk_calls_cid PRIMARY KEY(FenbeVoID, CallID),");
                    command.Append("    FilialCallID INT NULL,"); // Id da ligação no filial.
                    command.Append("    ChannelID    INT NOT NULL,");
                    command.Append("    ProviderName NVARCHAR(50) NOT NULL DEFAULT '',");
                    command.Append("    ChannelName  NVARCHAR(35) NOT NULL DEFAULT '',");
                    command.Append("    Note         NVARCHAR(100) DEFAULT NULL,");
                    command.Append("    Dtmf         NVARCHAR(1000) DEFAULT NULL,");
                    command.Append("    Outgoing     SMALLINT NULL,");
                    command.Append("    DtBegin      DATETIME NULL,");
                    command.Append("    DtEnd        DATETIME NULL,");
                    command.Append("    FilePath     VARCHAR(200) NULL,");
                    command.Append("    DtDtmf       DATETIME NULL,");
                    command.Append("    Completed    TINYINT NOT NULL DEFAULT 0,");
                    command.Append("    BinaBruto    NVARCHAR(2000) NULL,");
                    command.Append("    DtmfBruto    NVARCHAR(4000) NULL,");
                    command.Append("    Normalized   TINYINT NOT NULL DEFAULT 0");
                    command.Append(") ");

                    break;

                case Tables.Channels:

                    command.Append("Channels (");
                    command.Append("    FenbeVoID       INT NOT NULL,");
                    command.Append("    ChannelID        INT NOT NULL CONSTRAINT pk_channels_cid PRIMARY KEY(FenbeVoID, ChannelID),");
                    command.Append("    ProviderID       INT NOT NULL,");
                    command.Append("    Channel          TINYINT NOT NULL,");
                    command.Append("    ChannelType      NVARCHAR(3) NULL,");
                    command.Append("    Name             NVARCHAR(35) NULL,");
                    command.Append("    Number           NVARCHAR(30) NULL,");
                    command.Append("    SecsBetweenCalls INT NULL DEFAULT 0,");
                    command.Append("    Enabled          TINYINT DEFAULT 1,");
                    command.Append("    ShowNameOrNumber TINYINT DEFAULT 0,");
                    command.Append("    BinaMode         NVARCHAR(20) NULL,");
                    command.Append("    TimeSilence      INT NULL,");
                    command.Append("    NoiseIdentify    INT NULL,");
                    command.Append("    RxGainLevel      TINYINT DEFAULT (0)");
                    command.Append(") ");

                    break;
                    
                case Tables.ChannelsStatus:
                    
                    command.Append("ChannelsStatus (");
                    command.Append("    FenbeVoID       INT NOT NULL,");
                    // ChannelsStatus uses the same key columns as Channels, one row per channel,
                    // and fk_channelsStatus_channels_cid in the Constraints script ties the two
                    // tables together.
                    command.Append("    ChannelID        INT NOT NULL CONSTRAINT pk_channelsStatus_cid PRIMARY KEY(FenbeVoID, ChannelID),");
                    command.Append("    Name             NVARCHAR(35) NULL,");
                    command.Append("    ChannelName      NVARCHAR(35) NULL,");
                    command.Append("    Identifier       NVARCHAR(30) NULL CONSTRAINT df_channelsStatus_identifier DEFAULT '',");
                    command.Append("    ContactName      NVARCHAR(35) NULL,");
                    command.Append("    DtBegin\t\t\t DATETIME NULL,");
                    command.Append("    Channel          SMALLINT NOT NULL,");
                    command.Append("    ChannelType      NVARCHAR(3) NULL,");
                    command.Append("    CallStatus\t\t NVARCHAR(15) NULL,");
                    command.Append("    RecordStatus\t TINYINT NULL");
                    command.Append(")");
                    
                    break;

                case Tables.Providers:

                    command.Append("Providers (");
                    command.Append("    FenbeVoID INT NOT NULL,");
                    command.Append("    ProviderID INT NOT NULL CONSTRAINT pk_providers_pid PRIMARY KEY(FenbeVoID, ProviderID),");
                    command.Append("    Provider   TINYINT NULL,");
                    command.Append("    Name       NVARCHAR(50) NULL,");
                    command.Append("    Model      NVARCHAR(20) NULL,");
                    command.Append("    Protocol   NVARCHAR(8) NULL,");
                    command.Append("    IP         NVARCHAR(15) NULL,");
                    command.Append("    Port       INT CONSTRAINT df_providers_port DEFAULT 10000,");
                    command.Append("    Active     TINYINT NOT NULL DEFAULT 1,");
                    command.Append("    Date       DATETIME NULL,");
                    command.Append("    Mask       NVARCHAR(15) NULL,");
                    command.Append("    Gateway    NVARCHAR(15) NULL,");
                    command.Append("    Mac        NVARCHAR(30) NULL");
                    command.Append(") ");

                    break;

                case Tables.AppConfig:

                    command.Append("AppConfig (");
                    command.Append("    FenbeVoID                 INT NOT NULL,");
                    command.Append("    AppConfigID                INT NOT NULL CONSTRAINT pk_appconfig_aid PRIMARY KEY(FenbeVoID, AppConfigID),");
                    command.Append("    AudioFilesBasePath         VARCHAR(200) NOT NULL,");
                    command.Append("    MinimumTimePerRecord       SMALLINT NOT NULL,");
                    command.Append("    MinimumTimePerRecordForSI  SMALLINT NOT NULL DEFAULT(15),");
                    command.Append("    StartRecordingWhenAppOpens TINYINT DEFAULT NULL,");
                    command.Append("    KeepRecordingWhenAppClosed TINYINT DEFAULT NULL,");
                    command.Append("    TimeTriesReconnect         SMALLINT DEFAULT 10,");
                    command.Append("    StartWithWindows           TINYINT NULL DEFAULT 0,");
                    command.Append("    FileType                   NVARCHAR(3) NULL DEFAULT 'wav',");
                    command.Append("    AppFolder                  NVARCHAR(150) DEFAULT NULL,");
                    command.Append("    DtCallFilesCleanup         SMALLDATETIME DEFAULT NULL,");
                    command.Append("    DtCallRecordsCleanup       SMALLDATETIME DEFAULT NULL,");
                    command.Append("    OlderThanToCleanup         INT NULL DEFAULT 30,");
                    // A fresh install starts at version 37 through this column default.
                    // GetDbVersionScript falls back to this default when no row holds a value; for
                    // example, "('37')" is stripped to "37".
                    command.Append("    DbVersion                  NVARCHAR(5) NULL CONSTRAINT df_appConfig_dbVersion DEFAULT '37',");
                    command.Append("    ConvertToMp3AfterCall      TINYINT NOT NULL DEFAULT 0,");
                    command.Append("    DtSchedConvertToMp3        SMALLDATETIME NULL,");
                    command.Append("    TypeAudiosDirectoryTree    NVARCHAR(70) NULL DEFAULT 'Ano, Mes, Dia, IP Gravador, Canal',");
                    command.Append("    SmtpServer                 NVARCHAR(100) NULL,");
                    command.Append("    SmtpPort                   INT NULL,");
                    command.Append("    Email                      NVARCHAR(100) NULL,");
                    command.Append("    EmailPassword              NVARCHAR(75) NULL DEFAULT '',");
                    command.Append("    Ssl                        TINYINT NULL,");
                    command.Append("    BackupPath                 NVARCHAR(200) NULL,");
                    command.Append("    BkpSchedOption             NVARCHAR(20) NULL DEFAULT 'Nao Executar',");
                    command.Append("    DtBkpSchedule              SMALLDATETIME NULL,");
                    command.Append("    BkpDataOptions             NVARCHAR(20) NULL,");
                    command.Append("    HideSystrayIcon            TINYINT NULL,");
                    command.Append("    SyncTypeServer             NVARCHAR(15) NULL,");
                    command.Append("    BinaInitialPosition        TINYINT NULL,");
                    command.Append("    BinaStartByte              TINYINT NULL,");
                    command.Append("    BinaEndByte                TINYINT NULL,");
                    command.Append("    BinaMin                    INT NULL,");
                    command.Append("    IgnoreRule                 TINYINT NULL,");
                    command.Append("    DtUpdated                  SMALLDATETIME NULL,");
                    command.Append("    AudioFilesDestinationPath  NVARCHAR(250) NULL,");
                    command.Append("    AudioFilesOrigin           NVARCHAR(250) NULL,");
                    command.Append("    DtTransfer                 NVARCHAR(20) NULL,");
                    command.Append("    TimeTransfer               SMALLDATETIME NULL,");
                    command.Append("    TransferFiles              TINYINT NULL,");
                    command.Append("    TransferRecords            TINYINT NULL,");
                    command.Append("    SelectTransfer             TINYINT NULL,");
                    command.Append("    SpaceAlert                 INT NULL,");
                    command.Append("    NotifySpace                TINYINT NULL,");
                    command.Append("    BinaValidateStartPosition  TINYINT NOT NULL DEFAULT(1),");
                    command.Append("    BinaValidateEndPosition    TINYINT NOT NULL DEFAULT(1),");
                    command.Append("    BinaShowSpecialDigits      TINYINT NOT NULL DEFAULT(0),");
                    command.Append("    BinaIgnoreQtdFinalPosition TINYINT NULL,");
                    command.Append("    BinaBruto                  NVARCHAR(100) NULL,");
                    command.Append("    DtmfBruto                  NVARCHAR(100) NULL,");
                    command.Append("    DtBackUpDataBaseFilesCleanup    smalldatetime NULL,");
                    command.Append("    [UserViewName] [nvarchar](50) NULL,");
                    command.Append("    [UserViewPassword] [nvarchar](500) NULL,");
                    command.Append("    [UserViewEnabled] [bit] NULL,");
                    command.Append("    [BinaShowOnlyBinaDigits] [tinyint] NOT NULL DEFAULT(0),");
                    command.Append("    [NormalizeAudioOnFinalize] [tinyint] NULL DEFAULT(0),");
                    command.Append("     LineDebounce INT DEFAULT(100),"); 
                    command.Append("     DefaultHeaderAudios NVARCHAR(50) NULL,");
                    command.Append(") ");
                    break;

                case Tables.Config:

                    command.Append("Config (");
                    command.Append("\tFenbeVoID  INT NOT NULL,");
                    command.Append("\tConfigID    INT NOT NULL,");
                    command.Append("\tName        NVARCHAR(50) NULL,");
                    command.Append("\tValue\t\tNVARCHAR(500) NULL,");
                    command.Append("\tValueType\tNVARCHAR(30) NULL,");
                    command.Append("\tDescription NVARCHAR(200) NULL");
                    command.Append("\tCONSTRAINT pk_config_cid PRIMARY KEY(FenbeVoID, ConfigID)");
                    command.Append(")");

                    break;

                case Tables.Macs:

                    command.Append("Macs (");
                    command.Append("    FenbeVoID INT NOT NULL,");
                    command.Append("    MacID      INT NOT NULL,");
                    command.Append("    ProviderID INT DEFAULT NULL,");
                    command.Append("    Mac        VARCHAR(17) NOT NULL");
                    command.Append("    CONSTRAINT pk_macs_mid PRIMARY KEY(FenbeVoID, MacID)");
                    command.Append(") ");

                    break;

                case Tables.Contacts: 

                    command.Append("Contacts (");
                    command.Append("    FenbeVoID INT NOT NULL,");
                    command.Append("    ContactID  INT NOT NULL,");
                    command.Append("    Name       NVARCHAR(20) DEFAULT NULL,");
                    command.Append("    Number     NVARCHAR(20) DEFAULT NULL");
                    command.Append("    CONSTRAINT pk_contacts_cid PRIMARY KEY(FenbeVoID, ContactID)");
                    command.Append(") ");

                    break;

                case Tables.UserEvents:
                    command.Append("UserEvents (");
                    command.Append("    FenbeVoID INT NOT NULL, ");
                    command.Append("    UserEventID INT NOT NULL CONSTRAINT pk_UserEvents_uid PRIMARY KEY (FenbeVoID, UserEventID),");
                    command.Append("    Name          VARCHAR(100) NULL");
                    command.Append(")");
                    break;
                case  Tables.UserEventsOptions :
                    command.Append("UserEventsOptions (");
                    command.Append("    FenbeVoID      INT NOT NULL ,");
                    command.Append("    UserEventID     INT NOT NULL, ");
                    command.Append("    ID              INT NOT NULL CONSTRAINT pk_UserEventsOptions_uid PRIMARY KEY (FenbeVoID, UserEventID, ID),");
                    command.Append("    Name            VARCHAR(100) NULL,");
                    command.Append("    ControlName     VARCHAR(100) NULL,");
                    command.Append("    Active          TINYINT NULL");
                    command.Append(")");
                    break;
                case Tables.Controls:

                    command.Append("Controls (");
                    command.Append("    FenbeVoID    INT NOT NULL,");
                    command.Append("    ControlID     INT NOT NULL,");
                    command.Append("    Name          NVARCHAR(50) NOT NULL,");
                    command.Append("    [Description] NVARCHAR(75) NULL,");
                    command.Append("    Form          NVARCHAR(50) NULL,");
                    command.Append("    [Application] CHAR(1) NULL,");
                    command.Append("    IsParent      BIT NULL");
                    command.Append("    CONSTRAINT pk_controls_cid PRIMARY KEY(FenbeVoID, ControlID)");
                    command.Append(") ");

                    break;

                case Tables.Permissions:

                    command.Append("Permissions (");
                    command.Append("    FenbeVoID   INT NOT NULL,");
                    command.Append("    PermissionID INT NOT NULL,");
                    command.Append("    Name         NVARCHAR(100) NOT NULL");
                    command.Append("    CONSTRAINT pk_permissions_pid PRIMARY KEY(FenbeVoID, PermissionID)");
                    command.Append(")");

                    break;

                case Tables.ControlsToPermissions:

                    command.Append("ControlsToPermissions (");
                    command.Append("    FenbeVoID   INT NOT NULL,");
                    command.Append("    ControlID    INT NOT NULL,");
                    command.Append("    PermissionID INT NOT NULL");
                    command.Append("    CONSTRAINT pk_controlsToPermissions_cpid PRIMARY KEY(FenbeVoID, ControlID, PermissionID)");
                    command.Append(") ");

                    break;

                case Tables.Roles:

                    command.Append("Roles (");
                    command.Append("    FenbeVoID INT NOT NULL,");
                    command.Append("    RoleID     INT NOT NULL CONSTRAINT pk_roles_rid PRIMARY KEY(FenbeVoID, RoleID),");
                    // un_roles_name is dropped again at the end of the Constraints script, so
                    // after install Roles.Name no longer has to be unique.
                    command.Append("    Name       NVARCHAR(50) CONSTRAINT un_roles_name UNIQUE NONCLUSTERED NOT NULL");
                    command.Append(") ");

                    break;

                case Tables.PermissionsToRoles:

                    command.Append("PermissionsToRoles (");
                    command.Append("    FenbeVoID   INT NOT NULL,");
                    command.Append("    PermissionID INT NOT NULL,");
                    command.Append("    RoleID       INT NOT NULL,");
                    command.Append("    [Type]       CHAR(1) NULL");
                    command.Append("    CONSTRAINT pk_permissionsToRoles_prid PRIMARY KEY(FenbeVoID, PermissionID, RoleID)");
                    command.Append(") ");

                    break;

                case Tables.Users:

                    command.Append("Users (");
                    command.Append("    FenbeVoID INT NOT NULL,");
                    command.Append("    UserID     INT NOT NULL CONSTRAINT pk_users_uid PRIMARY KEY(FenbeVoID, UserID),");
                    command.Append("    Name       NVARCHAR(75) NOT NULL,");
                    // Like un_roles_name, un_users_userName is dropped by the Constraints script.
                    // The empty-string password default matches the Admin row seeded by
                    // NeededData.
                    command.Append("    UserName   NVARCHAR(30) CONSTRAINT un_users_userName UNIQUE NONCLUSTERED NOT NULL,");
                    command.Append("    [Password] NVARCHAR(20) NOT NULL CONSTRAINT df_users_password DEFAULT '',");
                    command.Append("    [Email] [nvarchar](100) NULL,");
                    command.Append("    [ReceberEmailNotificacao] [tinyint] NULL");
                    command.Append(")");

                    break;

                case Tables.UsersToRoles:

                    command.Append("UsersToRoles (");
                    command.Append("    FenbeVoID INT NOT NULL,");
                    command.Append("    UserID     INT NOT NULL,");
                    command.Append("    RoleID     INT NOT NULL");
                    command.Append("    CONSTRAINT pk_usersToRoles_urid PRIMARY KEY(FenbeVoID, UserID, RoleID)");
                    command.Append(") ");

                    break;

                case Tables.CallsAccessRules:

                    command.Append("CallsAccessRules (");
                    command.Append("    FenbeVoID         INT NOT NULL,");
                    command.Append("    CallsAccessRuleID  INT NOT NULL,");
                    command.Append("    UserID             INT NULL,");
                    command.Append("    RoleID             INT NULL,");
                    command.Append("    ChannelID          INT NOT NULL,");
                    command.Append("    TargetFenbeVoID   INT NULL,");
                    command.Append("    DtCallsPeriodBegin DATETIME NULL,");
                    command.Append("    DtCallsPeriodEnd   DATETIME NULL");
                    command.Append("    CONSTRAINT pk_callsAccessRules_cid PRIMARY KEY(FenbeVoID, CallsAccessRuleID)");
                    command.Append(")");

                    break;

                case Tables.FenbeVos:

                    command.Append("FenbeVos (");
                    // FenbeVos has a single-column key with no identity. NeededData seeds row 0,
                    // named 'Principal', marked as both own and parent.
                    command.Append("    FenbeVoID    INT NOT NULL CONSTRAINT pk_fenbeVos_mid PRIMARY KEY, ");
                    command.Append("    Name          VARCHAR(50) NOT NULL,");
                    command.Append("    Password      VARCHAR(50) NULL,");
                    command.Append("    Address       VARCHAR(250) NULL,");
                    command.Append("    DatabasePort  INT NULL,");
                    command.Append("    MgServicePort INT NULL,");
                    command.Append("    IsParent      TINYINT NULL,");
                    command.Append("    IsOwn         TINYINT NULL,");
                    command.Append("    ScheduleType  VARCHAR(20) NULL,");
                    command.Append("    ScheduleValue SMALLINT NULL,");
                    command.Append("    DtRunSync     SMALLDATETIME NULL,");
                    // DtCreated is filled with the insert time when the caller omits it.
                    command.Append("    DtCreated     SMALLDATETIME NOT NULL CONSTRAINT df_fenbeVo_dtCreated DEFAULT CURRENT_TIMESTAMP");
                    command.Append(")");

                    break;

                case Tables.AudioFilesStack:

                    command.Append("AudioFilesStack (");
                    command.Append("    FenbeVoID        INT NOT NULL,");
                    // AudioFilesStack rows get their id from the identity and are linked to Calls
                    // by FenbeVoID and CallID in the Constraints script.
                    command.Append("    AudioFilesStackID INT NOT NULL IDENTITY(1,1) CONSTRAINT pk_audioFilesStack_mid PRIMARY KEY CLUSTERED (FenbeVoID, AudioFilesStackID),");
                    command.Append("    CallID            INT NOT NULL,");
                    command.Append("    FilePath          NVARCHAR(250) NOT NULL,");
                    command.Append("    TargetFilePath    NVARCHAR(250) NULL,");
                    command.Append("    DtCreated         SMALLDATETIME NOT NULL CONSTRAINT df_audioFilesStack_dtCreated DEFAULT CURRENT_TIMESTAMP");
                    command.Append(")");

                    break;

                case Tables.IndexCounters:

                    command.Append("IndexCounters (");
                    // ID is an identity, so the IndexCounters rows inserted by NeededData name
                    // only the table and value.
                    command.Append("    ID         INT NOT NULL IDENTITY(1,1) CONSTRAINT pk_indexCounters_icid PRIMARY KEY CLUSTERED (FenbeVoID, ID),");
                    command.Append("    FenbeVoID INT NOT NULL,");
                    command.Append("    TableName  VARCHAR(50) NOT NULL,");
                    command.Append("    Value      INT NOT NULL,");
                    command.Append("    DtUpdated  SMALLDATETIME NOT NULL CONSTRAINT df_indexCounters_dtUpdated DEFAULT CURRENT_TIMESTAMP");
                    command.Append(")");

                    break;

                case Tables.SyncLogs:

                    command.Append("SyncLogs (");
                    // Unlike most tables, SyncLogs is keyed by SyncLogID alone.
                    command.Append("    SyncLogID   INT IDENTITY(1,1) CONSTRAINT pk_syncLog PRIMARY KEY,");
                    command.Append("    FenbeVoID  INT NOT NULL,");
                    command.Append("    TableSource VARCHAR(50) NULL,");
                    command.Append("    ID          INT NULL,");
                    command.Append("    Action      VARCHAR(30) NULL,");
                    command.Append("    Description NVARCHAR(MAX) NULL,");
                    command.Append("    Date        SMALLDATETIME NOT NULL CONSTRAINT df_syncLogs_Date DEFAULT CURRENT_TIMESTAMP");
                    command.Append(")");

                    break;
                    
                case Tables.CtiCalls:

                    command.Append("CtiCalls (");
                    command.Append("\tFenbeVoID INT NOT NULL,");
                    // CtiCalls rows get an identity id and are tied to Calls by a foreign key with
                    // cascading delete in the Constraints script.
                    command.Append("\tID INT NOT NULL CONSTRAINT pk_ctiCalls_id PRIMARY KEY(FenbeVoID, ID) IDENTITY,");
                    command.Append("\tCallID INT NULL,");
                    command.Append("\tTicketID INT NULL,");
                    command.Append("\tExtension NVARCHAR(20) NULL,");
                    command.Append("\tName NVARCHAR(50) NULL,");
                    command.Append("\tDialledNumber NVARCHAR(35) NULL,");
                    command.Append("\tCallDateTime DATETIME NULL,");
                    command.Append("\tDuration TIME(0) NULL,");
                    command.Append("\tCallType SMALLINT NULL,");
                    command.Append("\tNote NVARCHAR(100) NULL");
                    command.Append(")");

                    break;

                case Tables.CtiImport:

                    command.Append("CtiImport (");
                    // The CTI tables use a single identity ID, and the Constraints script links
                    // the import-related ones to CtiImport through ImportID.
                    command.Append("    ID INT NOT NULL CONSTRAINT pk_ctiImport_id PRIMARY KEY(ID) IDENTITY,");
                    command.Append("    Type NVARCHAR(20) NULL");
                    command.Append(")");

                    break;
                case Tables.CtiImportSettings:

                    command.Append("CtiImportSettings (");
                    command.Append("\tID INT NOT NULL CONSTRAINT pk_ctiImportSettings_id PRIMARY KEY(ID) IDENTITY,");
                    command.Append("\tTelephoneExchangeID INT NOT NULL,");
                    command.Append("\tImportID INT NOT NULL,");
                    command.Append("\tPeriodicity DATETIME NULL,");
                    command.Append("\tConnectionString NVARCHAR(300) NULL,");
                    command.Append("\tAuxiliaryPath NVARCHAR(300) NOT NULL CONSTRAINT df_ctiImportSettings_auxiliaryPath DEFAULT '',");
                    command.Append("\tPrefix NVARCHAR(20) NULL,");
                    command.Append("\tCommandSafeRenameFile NVARCHAR(300) NOT NULL DEFAULT '',");
                    command.Append("\t[Select] NVARCHAR(4000) NULL,");
                    command.Append("\tCurrentFile NVARCHAR(300) NULL,");
                    command.Append("\tCurrentTicket NVARCHAR(30) NULL,");
                    command.Append("\tPreservFor INT NULL,");
                    command.Append("\t[User] NVARCHAR(20) NULL,");
                    command.Append("\t[Password] NVARCHAR(20) NULL,");
                    command.Append("\tActive BIT NOT NULL DEFAULT(0),");
                    command.Append("\tOrderFilesBy VARCHAR(100) NULL");
                    command.Append(")");

                    break;

                case Tables.CtiImportTrunksToChannels :
                    
                    command.Append("CtiImportTrunksToChannels (");
                    command.Append("    ID INT NOT NULL CONSTRAINT pk_ctiImportTrunksToChannels_id PRIMARY KEY(ID) IDENTITY,");
                    command.Append("    ImportID INT NOT NULL,");
                    command.Append("    ChannelID INT NOT NULL,");
                    command.Append("    TrunkID NCHAR(7) NOT NULL,");
                    command.Append("    TrunkType NCHAR(30) NULL,");
                    command.Append("    TrunkName NCHAR(50) NULL");
                    command.Append(")");

                    break;

                case Tables.CtiTelephoneExchanges:

                    command.Append("CtiTelephoneExchanges (");
                    command.Append("\tID INT NOT NULL CONSTRAINT pk_ctiTelephoneExchanges_id PRIMARY KEY(ID) IDENTITY,");
                    command.Append("\tName NVARCHAR(75) NULL,");
                    command.Append("\tManufacturer NVARCHAR(75) NULL,");
                    command.Append("\tModel NVARCHAR(75) NULL,");
                    command.Append("\t[MaxTicketDurationMargin] SMALLINT NOT NULL DEFAULT(30),");
                    command.Append("\t[TicketDurationRate] TINYINT NOT NULL DEFAULT(15)");
                    command.Append(")");

                    break;

                case Tables.CtiTicketFields:

                    command.Append("CtiTicketFields (");
                    command.Append("\tID INT NOT NULL CONSTRAINT pk_ctiTicketFields_id PRIMARY KEY(ID) IDENTITY,");
                    command.Append("\tImportID INT NOT NULL,");
                    command.Append("\tDescription NVARCHAR(200) NULL,");
                    command.Append("\tIdentifier NVARCHAR(50) NULL,");
                    command.Append("\t[Type] NVARCHAR(50) NULL,");
                    command.Append("\tComputedField NVARCHAR(125) NULL,");
                    command.Append("\t[Name] [nvarchar](50) NULL,");
                    command.Append("\t[Csv] [nchar](1) NULL,");
                    command.Append("\t[Position] [int] NULL,");
                    command.Append("\t[Length] [int] NULL,");
                    command.Append("\t[FieldOrder] [int] NULL,");
                    command.Append("\tXmlNode NVARCHAR(800) NULL");
                    command.Append(")");

                    break;

                case Tables.CtiTickets:

                    command.Append("CtiTickets (");
                    command.Append("\tID INT NOT NULL CONSTRAINT pk_tickets_id PRIMARY KEY(ID) IDENTITY,");
                    command.Append("\tExtension NVARCHAR(20) NULL,");
                    command.Append("\tCallerID NVARCHAR(80) NULL,");
                    command.Append("\tCallDateTime DATETIME NULL,");
                    command.Append("\tCallType NVARCHAR(25) NULL,");
                    command.Append("\tDuration TIME(0) NULL,");
                    command.Append("\tTrunkID NVARCHAR(30) NULL,");
                    command.Append("\tTrunkType NVARCHAR(10) NULL,");
                    command.Append("\tTicketSourceFile VARCHAR(100) NULL,");
                    command.Append("\tNewNameTicketFile VARCHAR(100) NULL,");
                    command.Append("\tDtImported DATETIME NULL");
                    command.Append(")");

                    break;

                case Tables.CtiTicketIntegrationRules:

                    command.Append("CtiTicketIntegrationRules (");
                    command.Append("\tID INT NOT NULL CONSTRAINT pk_ctiTicketIntegrationRules_id PRIMARY KEY(ID) IDENTITY,");
                    command.Append("\tImportID INT NOT NULL,");
                    command.Append("\t[Name] NVARCHAR(150) NOT NULL,");
                    command.Append("\t[Value] NVARCHAR(25) NULL");
                    command.Append(")");

                    break;
                    
                case Tables.Activation:

                    command.Append("[Activation] (");
                    command.Append("\t\tID INT NOT NULL CONSTRAINT pk_activation_id PRIMARY KEY (ID) IDENTITY,");
                    command.Append("\t\t[ActivationKey] NVARCHAR(72) NOT NULL,");
                    command.Append("\t\t[Date] DATETIME CONSTRAINT df_activation_date DEFAULT GETDATE()");
                    command.Append(")");
                    
                    break;
                    
                case Tables.Constraints:
                    
                    // Clears "CREATE TABLE ", because this entry holds only ALTER TABLE
                    // statements.
                    command.Clear();
                    
                    // calls
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_calls_channels_chid]') IS NULL) ");
                    // Each foreign key is added only when OBJECT_ID finds no constraint of that
                    // name, so the script can run on a database that already has some of them.
                    // WITH CHECK validates the rows already present.
                    command.AppendLine("\tALTER TABLE [dbo].[Calls] WITH CHECK ADD CONSTRAINT [fk_calls_channels_chid] FOREIGN KEY([FenbeVoID], [ChannelID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Channels] ([FenbeVoID], [ChannelID]) ");
                    
                    // callssAccessRules
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_callsAccessRules_channels_cid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[CallsAccessRules] WITH CHECK ADD CONSTRAINT [fk_callsAccessRules_channels_cid] FOREIGN KEY([FenbeVoID], [ChannelID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Channels] ([FenbeVoID], [ChannelID]) ");
                    
                    // channelsStatus
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_channelsStatus_channels_cid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[ChannelsStatus] WITH CHECK ADD CONSTRAINT [fk_channelsStatus_channels_cid] FOREIGN KEY([FenbeVoID], [ChannelID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Channels] ([FenbeVoID], [ChannelID]) ");
                    
                    // channels
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_channels_providers_pid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[Channels] WITH CHECK ADD CONSTRAINT [fk_channels_providers_pid] FOREIGN KEY([FenbeVoID], [ProviderID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Providers] ([FenbeVoID], [ProviderID]) ");
                    
                    // controlsToPermissions
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_controlsToPermissions_controls_cid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[ControlsToPermissions] WITH CHECK ADD CONSTRAINT [fk_controlsToPermissions_controls_cid] FOREIGN KEY([FenbeVoID], [ControlID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Controls] ([FenbeVoID], [ControlID]) ");
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_controlsToPermissions_permissions_pid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[ControlsToPermissions] WITH CHECK ADD CONSTRAINT [fk_controlsToPermissions_permissions_pid] FOREIGN KEY([FenbeVoID], [PermissionID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Permissions] ([FenbeVoID], [PermissionID]) ");
                    
                    // macs
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_macs_providers_pid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[Macs] WITH CHECK ADD CONSTRAINT [fk_macs_providers_pid] FOREIGN KEY([FenbeVoID], [ProviderID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Providers] ([FenbeVoID], [ProviderID]) ");
                    
                    // permissionsToRoles
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_permissionsToRoles_permissions_pid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[PermissionsToRoles] WITH CHECK ADD CONSTRAINT [fk_permissionsToRoles_permissions_pid] FOREIGN KEY([FenbeVoID], [PermissionID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Permissions] ([FenbeVoID], [PermissionID]) ");
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_permissionsToRoles_roles_rid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[PermissionsToRoles] WITH CHECK ADD CONSTRAINT [fk_permissionsToRoles_roles_rid] FOREIGN KEY([FenbeVoID], [RoleID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Roles] ([FenbeVoID], [RoleID]) ");
                    
                    // usersToRoles
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_usersToRoles_roles_rid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[UsersToRoles] WITH CHECK ADD CONSTRAINT [fk_usersToRoles_roles_rid] FOREIGN KEY([FenbeVoID], [RoleID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Roles] ([FenbeVoID], [RoleID]) ");
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_usersToRoles_users_uid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[UsersToRoles] WITH CHECK ADD CONSTRAINT [fk_usersToRoles_users_uid] FOREIGN KEY([FenbeVoID], [UserID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Users] ([FenbeVoID], [UserID]) ");
                    
                    // audioFilesStack
                    command.AppendLine("IF (OBJECT_ID(N'[dbo].[fk_audioFilesStack_calls_cid]') IS NULL) ");
                    command.AppendLine("\tALTER TABLE [dbo].[AudioFilesStack] WITH CHECK ADD CONSTRAINT [fk_audioFilesStack_calls_cid] FOREIGN KEY([FenbeVoID], [CallID]) ");
                    command.AppendLine("\tREFERENCES [dbo].[Calls] ([FenbeVoID], [CallID]) ");
                    
                    // CtiCalls
                    command.AppendLine("IF (OBJECT_ID(N'dbo.fk_ctiCalls_calls_id') IS NULL)");
                    command.AppendLine("\tALTER TABLE dbo.CtiCalls WITH CHECK ADD CONSTRAINT [fk_ctiCalls_calls_id] FOREIGN KEY(FenbeVoID, CallID)");
                    // ON DELETE CASCADE means deleting a Calls row also deletes the CtiCalls rows
                    // that reference it; the other foreign keys here have no delete action.
                    command.AppendLine("\tREFERENCES dbo.Calls (FenbeVoID, CallID) ON DELETE CASCADE");
                    
                    // ctiImportSettings
                    command.AppendLine("IF (OBJECT_ID(N'dbo.fk_ctiImportSettings_ctiImport_id') IS NULL)");
                    command.AppendLine("\tALTER TABLE dbo.CtiImportSettings WITH CHECK ADD CONSTRAINT [fk_ctiImportSettings_ctiImport_id] FOREIGN KEY([ImportID])");
                    command.AppendLine("\tREFERENCES dbo.CtiImport ([ID])");
                    
                    // ctiImportTrunksToChannels
                    command.AppendLine("IF (OBJECT_ID(N'dbo.fk_ctiImportTrunksToChannels_ctiImport_id') IS NULL)");
                    command.AppendLine("\tALTER TABLE dbo.CtiImportTrunksToChannels WITH CHECK ADD CONSTRAINT [fk_ctiImportTrunksToChannels_ctiImport_id] FOREIGN KEY([ImportID])");
                    command.AppendLine("\tREFERENCES dbo.CtiImport ([ID])");
                    
                    command.AppendLine("IF (OBJECT_ID(N'dbo.fk_ctiImportSettings_ctiTelephoneExchanges_id') IS NULL)");
                    command.AppendLine("\tALTER TABLE dbo.CtiImportSettings WITH CHECK ADD CONSTRAINT [fk_ctiImportSettings_ctiTelephoneExchanges_id] FOREIGN KEY([TelephoneExchangeID]) ");
                    // CtiImportSettings gets two foreign keys, one to CtiImport and one to
                    // CtiTelephoneExchanges.
                    command.AppendLine("\tREFERENCES dbo.CtiTelephoneExchanges ([ID])");
                    
                    // ctiTicketFields
                    command.AppendLine("IF (OBJECT_ID(N'dbo.fk_ctiTicketFields_ctiImport_id') IS NULL)");
                    command.AppendLine("\tALTER TABLE dbo.CtiTicketFields WITH CHECK ADD CONSTRAINT [fk_ctiTicketFields_ctiImport_id] FOREIGN KEY([ImportID]) ");
                    command.AppendLine("\tREFERENCES dbo.CtiImport ([ID]) ");
                    
                    // ctiTicketIntegrationRules
                    command.AppendLine("IF (OBJECT_ID(N'dbo.fk_ctiTicketIntegrationRules_ctiImport_id') IS NULL)");
                    command.AppendLine("   \tALTER TABLE CtiTicketIntegrationRules WITH CHECK");
                    command.AppendLine("   \tADD CONSTRAINT [fk_ctiTicketIntegrationRules_ctiImport_id] FOREIGN KEY([ImportID])");
                    command.AppendLine("   \tREFERENCES dbo.CtiImport ([ID])");
                    // After the foreign keys, the script drops the unique constraints created with
                    // Users and Roles, leaving user names and role names without a uniqueness
                    // rule.
                    command.AppendLine("");
                    
                    // users
                    command.AppendLine("IF (OBJECT_ID('un_users_userName') IS NOT NULL) ALTER TABLE Users DROP CONSTRAINT un_users_userName ");
                    
                    // roles
                    command.AppendLine("IF (OBJECT_ID('un_roles_name') IS NOT NULL) ALTER TABLE Roles DROP CONSTRAINT un_roles_name ");
                    
                    break;
                // Three batches separated by "GO;", run piece by piece in CreateTables. The first
                // adds a default of 0 to FenbeVoID on the listed tables, so later inserts that
                // omit the column, such as the IndexCounters rows, receive 0.
                case Tables.NeededData :
                    
                    command.Clear();
                    command.AppendLine("ALTER TABLE Users ADD CONSTRAINT df_users_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE UsersToRoles ADD CONSTRAINT df_usersToRoles_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE Roles ADD CONSTRAINT df_roles_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE PermissionsToRoles ADD CONSTRAINT df_permissionsToRoles_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE Permissions ADD CONSTRAINT df_permissions_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE ControlsToPermissions ADD CONSTRAINT df_controlsToPermissions_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE Controls ADD CONSTRAINT df_controls_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE Contacts ADD CONSTRAINT df_contacts_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE Macs ADD CONSTRAINT df_macs_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE Providers ADD CONSTRAINT df_providers_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE Channels ADD CONSTRAINT df_channels_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE ChannelsStatus ADD CONSTRAINT df_channelsStatus_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE CallsAccessRules ADD CONSTRAINT df_callsAccessRules_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE Calls ADD CONSTRAINT df_calls_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE Config ADD CONSTRAINT df_config_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE SyncLogs ADD CONSTRAINT df_syncLogs_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE IndexCounters ADD CONSTRAINT df_indexCounters_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE UserEvents ADD CONSTRAINT df_userEvents_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    command.AppendLine("ALTER TABLE UserEventsOptions ADD CONSTRAINT df_userEventsOptions_fenbeVoID DEFAULT (0) FOR FenbeVoID");
                    
                    // Ends the first batch; the defaults must exist before the inserts below that
                    // omit FenbeVoID.
                    command.AppendLine("GO;");
                    
                    // @FenbeVoID is the largest FenbeVoID among rows with IsOwn = 1, or 0 when
                    // there are none. On a fresh install FenbeVos is still empty here, because its
                    // row is added in the third batch, so MAX yields NULL and the value is 0.
                    command.AppendLine("DECLARE @FenbeVoID INT = (select ISNULL(MAX(FenbeVoID), 0) from FenbeVos where IsOwn = 1) ");
                    // Role 1, 'Administradores', is added only when it is missing for this
                    // FenbeVoID.
                    command.AppendLine("IF NOT EXISTS (SELECT 1 FROM Roles WHERE RoleID = 1 AND Name = 'Administradores' AND FenbeVoID = @FenbeVoID) ");
                    command.AppendLine("    INSERT INTO Roles ( FenbeVoID, RoleID, Name) VALUES ( @FenbeVoID, 1, 'Administradores') ");
                    
                    // A new batch starts here, so @FenbeVoID is declared again below.
                    command.AppendLine("GO;");
                    
                    command.AppendLine("DECLARE @FenbeVoID INT = (select ISNULL(MAX(FenbeVoID), 0) from FenbeVos where IsOwn = 1) ");
                    // The Admin user gets UserID 1 and an empty password and is linked to role 1.
                    // Both inserts are skipped when an Admin user already exists for this
                    // FenbeVoID.
                    command.AppendLine("IF NOT EXISTS (SELECT 1 FROM Users WHERE UserName = 'Admin' AND FenbeVoID = @FenbeVoID) ");
                    command.AppendLine("BEGIN ");
                    command.AppendLine("    INSERT INTO Users ( FenbeVoID, UserID, Name, UserName, [Password] ) ");
                    command.AppendLine("    VALUES ( @FenbeVoID, 1, 'Admin', 'Admin', '' ) ");
                    command.AppendLine("    INSERT INTO UsersToRoles ( FenbeVoID, UserID, RoleID ) ");
                    // UserID is looked up by name, which yields the 1 just inserted.
                    command.AppendLine("    VALUES ( @FenbeVoID, (select UserID from Users where UserName = 'Admin' and FenbeVoID = @FenbeVoID), 1 ) ");
                    command.AppendLine("END");
                    
                    // Controls 1, 2 and 30 are the parent entries for the server form, the client
                    // form and the web application, with IsParent set to 1.
                    command.AppendLine("INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application], IsParent ) ");
                    command.AppendLine("\t\t  SELECT @FenbeVoID, 1, 'FrmServerMain', 'Acesso ao MireRo Server', 'FrmServerMain', 'S', 1 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 2, 'FrmClientMain', 'Acesso ao MireRo Web', 'FrmClientMain', 'C', 1 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 30, 'MireRoWeb', 'MireRo Web', 'Web', 'W', 1 ");
                    
                    // These rows omit IsParent, leaving it NULL; their Application code (S, C or
                    // W) matches one of the parents above.
                    command.AppendLine("INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) ");
                    command.AppendLine("\t\t  SELECT @FenbeVoID, 3, 'gbTabFilter', 'Aba de filtros', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 4, 'gbTabStatus', 'Aba de status', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 5, 'gbByDate', 'Filtro por data', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 6, 'gbByTime', 'Filtro por hora', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 7, 'gbByCallType', 'Filtro por tipo de ligação', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 8, 'gbByProvider', 'Filtro por gravador', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 9, 'gbByChannelName', 'Filtro por nome do canal', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 10, 'gbByNumber', 'Filtro por número', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 11, 'gbByNote', 'Filtro por observação', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 12, 'gbByContact', 'Filtro por contato', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 13, 'btnSearch', 'Botão de filtro', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 14, 'gbPlayer', 'Player de áudio', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 15, 'btnReports', 'Botão de relatório', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 16, 'btnAgenda', 'Botão da agenda de contatos', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 17, 'btnDownload', 'Botão de download de áudios', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 18, 'btnSendEmail', 'Botão de envio de e-mail', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 19, 'btnClientConfig', 'Botão de configuração', 'FrmClientMain', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 20, 'gbAppConfig', 'Configurações do programa', 'FrmClientConfig', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 21, 'btnSave', 'Botão para salvar alterações', 'FrmClientConfig', 'C' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 22, 'MenuGravador', 'Consultas e filtros', 'Web', 'W' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 23, 'StatusDeCanais', 'Status dos canais', 'Web', 'W' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 24, 'AudioPlayer', 'Player de áudio', 'Web', 'W' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 25, 'Agenda', 'Agenda de contatos', 'Web', 'W' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 26, 'AudioDownload', 'Download de áudios', 'Web', 'W' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 27, 'AudioEmail', 'Envio de e-mail', 'Web', 'W' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 28, 'Configuracoes', 'Configurações', 'Web', 'W' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 29, 'Relatorios', 'Geração de PDF', 'Web', 'W' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 31, 'RecordDelete', 'Exclusão de gravação', 'Web', 'W' ");
                    
                    // Permissions 1 and 2 take their names from the default server and web titles
                    // at the moment this script is built; the others have fixed names.
                    command.AppendLine("INSERT INTO Permissions ( FenbeVoID, PermissionID, Name ) ");
                    command.AppendLine("\t\t  SELECT @FenbeVoID, 1, '" + Utils.GetDefaultServerTitle(null) + "' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 2, '" + Utils.GetDefaultTitle(null) + " Web' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 3, 'Consultas e filtros' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 4, 'Status dos canais' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 5, 'Player de áudio' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 6, 'Relatórios' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 7, 'Agenda de contatos' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 8, 'Download de áudios' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 9, 'Envio de e-mail' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 10, 'Configurações' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 11, 'Exclusão de gravação' ");
                    
                    // Links permissions to controls by looking up each ControlID by Name and Form,
                    // so it depends on the Controls rows inserted earlier in this batch.
                    // Permissions 3 to 10 each cover one client control and one web control; for
                    // example, 5 maps to gbPlayer and AudioPlayer. Permission 1 maps to
                    // FrmServerMain, 2 to FrmClientMain and MireRoWeb, and 11 only to
                    // RecordDelete. Controls 5 to 13, 20 and 21 get no permission row.
                    command.AppendLine("INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                    command.AppendLine("\t\t  SELECT @FenbeVoID, 1, (SELECT ControlID FROM Controls WHERE Name = 'FrmServerMain' AND Form = 'FrmServerMain') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 2, (SELECT ControlID FROM Controls WHERE Name = 'FrmClientMain' AND Form = 'FrmClientMain') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 3, (SELECT ControlID FROM Controls WHERE Name = 'gbTabFilter' AND Form = 'FrmClientMain') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 4, (SELECT ControlID FROM Controls WHERE Name = 'gbTabStatus' AND Form = 'FrmClientMain') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 5, (SELECT ControlID FROM Controls WHERE Name = 'gbPlayer' AND Form = 'FrmClientMain') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 6, (SELECT ControlID FROM Controls WHERE Name = 'btnReports' AND Form = 'FrmClientMain') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 7, (SELECT ControlID FROM Controls WHERE Name = 'btnAgenda' AND Form = 'FrmClientMain') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 8, (SELECT ControlID FROM Controls WHERE Name = 'btnDownload' AND Form = 'FrmClientMain') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 9, (SELECT ControlID FROM Controls WHERE Name = 'btnSendEmail' AND Form = 'FrmClientMain') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 10, (SELECT ControlID FROM Controls WHERE Name = 'btnClientConfig' AND Form = 'FrmClientMain') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 3, (SELECT ControlID FROM Controls WHERE Name = 'MenuGravador' AND Form = 'Web') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 4, (SELECT ControlID FROM Controls WHERE Name = 'StatusDeCanais' AND Form = 'Web') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 5, (SELECT ControlID FROM Controls WHERE Name = 'AudioPlayer' AND Form = 'Web') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 6, (SELECT ControlID FROM Controls WHERE Name = 'Relatorios' AND Form = 'Web') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 7, (SELECT ControlID FROM Controls WHERE Name = 'Agenda' AND Form = 'Web') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 8, (SELECT ControlID FROM Controls WHERE Name = 'AudioDownload' AND Form = 'Web') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 9, (SELECT ControlID FROM Controls WHERE Name = 'AudioEmail' AND Form = 'Web') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 10, (SELECT ControlID FROM Controls WHERE Name = 'Configuracoes' AND Form = 'Web') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 2, (SELECT ControlID FROM Controls WHERE Name = 'MireRoWeb' AND Form = 'Web') ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 11, (SELECT ControlID FROM Controls WHERE Name = 'RecordDelete' AND Form = 'Web') ");
                    
                    // Five user events, with ids 1 to 5.
                    command.AppendLine("INSERT INTO UserEvents ( FenbeVoID, UserEventID, Name ) ");
                    command.AppendLine("          SELECT @FenbeVoID, 1, 'Gravação Inicializada' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 2, 'Gravação Finalizada' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 3, 'Reconexão Gravador' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 4, 'Perda de Conexão Gravador' ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 5, 'Falha de Conexão Gravador' ");
                    
                    // Each event gets two options: Enabled with Active 0 and Disabled with Active
                    // 1, so every event starts disabled. Option ids run from 1 to 10 across all
                    // events; for example, event 3 owns options 5 and 6.
                    command.AppendLine("INSERT INTO UserEventsOptions ( FenbeVoID, UserEventID, ID, Name, ControlName, Active ) ");
                    command.AppendLine("          SELECT @FenbeVoID, 1, 1,  'Habilitado', 'rbRecOnEnabled', 0 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 1, 2,  'Desabilitado', 'rbRecOnDisabled', 1 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 2, 3,  'Habilitado', 'rbRecOffEnabled', 0 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 2, 4,  'Desabilitado', 'rbRecOffDisabled', 1 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 3, 5,  'Habilitado', 'rbReconnectEnabled', 0 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 3, 6,  'Desabilitado', 'rbReconnectDisabled', 1 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 4, 7,  'Habilitado', 'rbLostConnectEnabled', 0 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 4, 8,  'Desabilitado', 'rbLostConnectDisabled', 1 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 5, 9,  'Habilitado', 'rbCantConnectEnabled', 0 ");
                    command.AppendLine("UNION ALL SELECT @FenbeVoID, 5, 10, 'Desabilitado', 'rbCantConnectDisabled', 1 ");
                    
                    // IsCtiEnabled starts as '0' with ConfigID 1 and is added only when it is not
                    // already present for this FenbeVoID.
                    command.AppendLine("IF NOT EXISTS (SELECT 1 FROM Config WHERE Name = 'IsCtiEnabled' AND FenbeVoID = @FenbeVoID) ");
                    command.AppendLine("    INSERT INTO Config ( FenbeVoID, ConfigID, Name, Value, ValueType, Description)");
                    command.AppendLine("    VALUES ( @FenbeVoID, 1, 'IsCtiEnabled', '0', 'Boolean', 'Indica se a Integração com PBX está habilitada') ");
                    
                    // Each counter starts at the current highest id of its table; after the
                    // seeding above, Controls gets 31 and Users 1. Roles falls back to 1 instead
                    // of 0 when empty. FenbeVoID is omitted and receives the default 0 from the
                    // first batch.
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('Users', (select ISNULL(MAX(UserID), 0) from Users))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('Roles', (select ISNULL(MAX(RoleID), 1) from Roles))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('Contacts', (select ISNULL(MAX(ContactID), 0) from Contacts))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('Permissions', (select ISNULL(MAX(PermissionID), 0) from Permissions))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('Controls', (select ISNULL(MAX(ControlID), 0) from Controls))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('Macs', (select ISNULL(MAX(MacID), 0) from Macs))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('Providers', (select ISNULL(MAX(ProviderID), 0) from Providers))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('Channels', (select ISNULL(MAX(ChannelID), 0) from Channels))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('CallsAccessRules', (select ISNULL(MAX(CallsAccessRuleID), 0) from CallsAccessRules))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('AppConfig', (select ISNULL(MAX(AppConfigID), 0) from AppConfig))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('Config', (select ISNULL(MAX(ConfigID), 0) from Config))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('UserEvents', (select ISNULL(MAX(UserEventID),0) from UserEvents))");
                    command.AppendLine("INSERT INTO IndexCounters (TableName, Value) VALUES('UserEventsOptions', (select ISNULL(MAX(ID),0) from UserEventsOptions))");
                    
                    // The own, parent row 0 'Principal' is added only when FenbeVos is empty.
                    command.AppendLine("IF NOT EXISTS(SELECT 1 FROM FenbeVos)");
                    command.AppendLine("\tINSERT INTO FenbeVos (FenbeVoID, Name, Password, Address, DatabasePort, MgServicePort, IsParent, IsOwn, ScheduleValue, DtRunSync)");
                    command.AppendLine("\tVALUES(0, 'Principal', '', '', 1433, 7778, 1, 1, 0, NULL)");
                    
                    // Each of these three settings is added only if no row already has that name
                    // after trimming spaces. Its ConfigID is one past the current highest, so with
                    // IsCtiEnabled at 1 they get 2, 3 and 4 in turn. FenbeVoID comes from the own
                    // FenbeVos row, which the statement above creates on a fresh install.
                    command.AppendLine("IF NOT EXISTS(SELECT ConfigID FROM Config WHERE LTRIM(RTRIM(Name)) = 'SAVELOG_DELETE_AFTER_MANY_DAYS') ");
                    command.AppendLine("    INSERT INTO Config(FenbeVoID, Name, Value, Description, ConfigID) ");
                    command.AppendLine(" \tVALUES ((SELECT ISNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'SAVELOG_DELETE_AFTER_MANY_DAYS', '90', 'Valor em dias. Zero para desabilitar esta função.', (SELECT ISNULL(MAX(ConfigID), 0) + 1 FROM Config)) ");
                    command.AppendLine("IF NOT EXISTS(SELECT ConfigID FROM Config WHERE LTRIM(RTRIM(Name)) = 'SOCKET_KEEPALIVE_INTERVAL') ");
                    command.AppendLine("    INSERT INTO Config(FenbeVoID, Name, Value, Description, ConfigID) ");
                    command.AppendLine(" \tVALUES ((SELECT ISNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'SOCKET_KEEPALIVE_INTERVAL', '1000', 'Valor em miliseconds', (SELECT ISNULL(MAX(ConfigID), 0) + 1 FROM Config)) ");
                    command.AppendLine("IF NOT EXISTS(SELECT ConfigID FROM Config WHERE LTRIM(RTRIM(Name)) = 'SOCKET_RETRY_INTERVAL') ");
                    command.AppendLine("    INSERT INTO Config(FenbeVoID, Name, Value, Description, ConfigID) ");
                    command.AppendLine(" \tVALUES ((SELECT ISNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'SOCKET_RETRY_INTERVAL', '1000', 'Valor em miliseconds', (SELECT ISNULL(MAX(ConfigID), 0) + 1 FROM Config)) ");
                    break;
            }

            return command.ToString();
        }

        private static string GetIsDataBaseCreatedScript()
        {
            // Returns a single 1 or 0 from whatever database the session is in.
            return "IF DB_ID('GravadorRamal') IS NOT NULL SELECT 1 ELSE SELECT 0";
        }

        /// <summary>
        /// Has a side effect before returning: it runs an ALTER that adds AppConfig.DbVersion with
        /// default '1' when the column is missing, so such a database is read as version 1. The
        /// returned query yields the version as text.
        /// </summary>
        private string GetDbVersionScript()
        {
            var script = new StringBuilder();
            script.AppendLine(" IF NOT EXISTS ( ");
            script.AppendLine("        SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
            script.AppendLine("        WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'DbVersion') ");
            script.AppendLine(" BEGIN ");
            script.AppendLine("     ALTER TABLE AppConfig ADD DbVersion NVARCHAR(5) NULL CONSTRAINT df_appConfig_dbVersion DEFAULT '1' ");
            script.AppendLine(" END ");

            // Executed here on the shared connection, before the caller runs the returned query.
            var cmd = _dataAccess.CreateCommand(script.ToString(), _connection, _transaction);
            cmd.ExecuteNonQuery();

            script.Clear();
            // When AppConfig has no row, or the first row returned has a NULL DbVersion, the
            // column default is returned instead. For example, "('37')" with its parentheses and
            // quotes stripped gives "37".
            script.AppendLine("IF ((SELECT TOP 1 DbVersion FROM AppConfig) IS NULL) ");
            script.AppendLine("BEGIN");
            script.AppendLine("   (select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')");
            script.AppendLine("      from INFORMATION_SCHEMA.Columns");
            script.AppendLine("     where column_name = 'DbVersion' and table_name = 'AppConfig') ");
            script.AppendLine("END");
            script.AppendLine("ELSE");
            // Otherwise the stored DbVersion of the first row returned is used.
            script.AppendLine("   (SELECT TOP 1 DbVersion FROM AppConfig)");

            return script.ToString();
        }

        /// <summary>
        /// Reads the default of Calls.FenbeVoID from INFORMATION_SCHEMA and strips parentheses and
        /// quotes, so "((0))" becomes 0. When the column has no default, the CASE yields 0.
        /// </summary>
        private int GetFenbeVoIdDefaultConstraintValue()
        {
            var script = new StringBuilder();
            script.AppendLine("DECLARE @ID INT;");
            // Assigning the stripped text to the INT variable converts it implicitly, so a
            // non-numeric default raises an error.
            script.AppendLine("SET @ID = (select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')");
            script.AppendLine("\t\t     from INFORMATION_SCHEMA.Columns");
            script.AppendLine("\t\t\twhere column_name = 'FenbeVoID' and table_name = 'Calls');");
            script.AppendLine("SELECT CASE WHEN @ID IS NOT NULL THEN @ID ");
            script.AppendLine("            WHEN @ID IS NULL THEN 0 END;");

            var cmd = _dataAccess.CreateCommand(script.ToString(), _connection, _transaction);
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Pode ser que haja algum usuário com o idioma padrão sendo configurado com italiano.
        /// Esse método serve para evitar esse comportamento e configurá-lo com US_ENGLISH que é o nosso padrão.
        /// </summary>
        public void SetDatabaseLanguageToUsEnglish()
        {
            // The three statements run in order inside one try. The first failure skips the rest
            // and is logged and swallowed, so Install and Update carry on regardless.
            try
            {
                // sp_configure sets the server-wide default language to id 0, which is us_english;
                // sp_defaultlanguage sets the sa login's own default to us_english; and
                // RECONFIGURE applies the sp_configure change.
                var scripts = new List<string>() 
                { 
                    "EXEC sp_configure 'default language', 0",
                    "EXEC sp_defaultlanguage 'sa', 'us_english'",
                    "reconfigure"
                };

                SqlCommand cmd;
                foreach (var script in scripts)
                {
                    cmd = _dataAccess.CreateCommand(script, _connection, _transaction);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SetDbLanguage");
            }
        }

        #endregion
    }
}
