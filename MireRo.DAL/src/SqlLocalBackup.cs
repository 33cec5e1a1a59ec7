/*
 * Creates full SQL Server backups and restores them, or, when the compact engine is in use, copies
 * the database file directly. A constructor builds one shared connection, _conn, either from
 * explicit server details or from the configured DataBaseServer setting. The backup methods open
 * that connection as needed and close it when done. DoLocalBackup backs up into the server's
 * default backup directory, moves the file into localPath and raises Completed, while
 * DoLocalBackup2 backs up straight into localPath. Backup failures are logged and reported through
 * the Error event, but RestoreDatabase logs and rethrows instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using System.Linq;
using ErrorEventArgs = MireRo.RecUtils.ErrorEventArgs;
using ErrorEventHandler = MireRo.RecUtils.ErrorEventHandler;

namespace MireRo.DAL
{
  public class SqlLocalBackup
  {
    /// <summary>
    /// Decides whether the compact engine is used (_useDataBaseCompact) and builds connections and
    /// commands; every public method depends on it.
    /// </summary>
    private readonly DataAccess _dataAccess;
    /// <summary>
    /// Typed dynamic because DefineConnection can yield different connection types; the SQL Server
    /// paths cast it to SqlConnection, so they need the compact flag to be off.
    /// </summary>
    private readonly dynamic _conn;
    /// <summary>
    /// Used in BACKUP and in default file names; set by the four-argument constructor and replaced
    /// by any non-blank dataBaseName passed to a backup method.
    /// </summary>
    private string _dbname;
    /// <summary>
    /// string.Format fills these slots by position: {0} address, {1} password, {2} catalog, {3}
    /// user.
    /// </summary>
    private readonly string _sqlServerConnectionString = "Data Source={0};Password={1};Initial Catalog={2};User Id={3};";
    /// <summary>
    /// Only the file path and password are used here; the extra Format arguments are simply
    /// ignored.
    /// </summary>
    private readonly string _sqlServerCEConnectionString = "Data Source={0};Password={1}";
    public event CompletedEventHandler Completed;
    public event ErrorEventHandler Error;


    /// <summary>
    /// Constructor for "Backup on Demand" purpose ...
    /// </summary>
    /// <param name="address"></param>
    /// <param name="user"></param>
    /// <param name="pass"></param>
    /// <param name="databasename"></param>
    public SqlLocalBackup(string address, string user, string pass, string databasename)
    {
      try
      {
        _dataAccess = new DataAccess();
        // In compact mode catalog and user are passed as null and have no slot anyway, so address
        // must be the database file path.
        string conString = string.Format(_dataAccess._useDataBaseCompact ? _sqlServerCEConnectionString : _sqlServerConnectionString, address, pass, _dataAccess._useDataBaseCompact ? null : databasename, _dataAccess._useDataBaseCompact ? null : user);
        _conn = _dataAccess.DefineConnection(conString);
        _dbname = databasename;
      }
      catch (Exception ex)
      {
        // If DefineConnection threw, _conn stays null, which makes the SQL Server backup paths
        // return early.
        var ev = new ErrorEventArgs(ex, "DoBackup");
        if (Error != null) Error(this, ev);
        Logger.Error(ex, "DAL.SqlLocalBkp");
      }
    }

    public SqlLocalBackup()
    {
      try
      {
        _dataAccess = new DataAccess();
        // _dbname is not set here, so a backup made after this constructor needs a non-blank
        // dataBaseName.
        _conn = _dataAccess.DefineConnection(_dataAccess.GetConnectionStringForUpdate(ServerApplicationSettings.DataBaseServer));
      }
      catch (Exception ex)
      {
        var ev = new ErrorEventArgs(ex, "DoBackup");
        if (Error != null) Error(this, ev);
        Logger.Error(ex, "DAL.SqlLocalBkp");
      }
    }

    #region PRIVATE METHODS ...

    /// <summary>
    /// Reads the %temp% folder of the SQL Server service account by temporarily enabling
    /// xp_cmdshell, echoing the variable, then switching the options back off. Returns null after
    /// an error.
    /// </summary>
    private string GetSqlServerUserTempFolder()
    {
      try
      {
        var sqlCmd = new SqlCommand { Connection = (SqlConnection)_conn };

        sqlCmd.CommandText = "EXEC sp_configure 'show advanced options', 1";
        sqlCmd.ExecuteNonQuery();

        // Each sp_configure change only takes effect after RECONFIGURE, and xp_cmdshell can only
        // be set once advanced options are shown.
        sqlCmd.CommandText = "RECONFIGURE WITH OVERRIDE";
        sqlCmd.ExecuteNonQuery();

        sqlCmd.CommandText = "EXEC sp_configure 'xp_cmdshell', 1";
        sqlCmd.ExecuteNonQuery();

        sqlCmd.CommandText = "RECONFIGURE WITH OVERRIDE";
        sqlCmd.ExecuteNonQuery();

        sqlCmd.CommandText = "EXEC xp_cmdshell 'echo %temp%'";

        // ExecuteScalar yields the first output row of xp_cmdshell, which is the echoed path.
        string result = sqlCmd.ExecuteScalar().ToString();

        // Both options are turned off in one batch and applied by the RECONFIGURE that follows.
        string comando = @"EXEC sp_configure 'xp_cmdshell', 0" + Environment.NewLine;
        comando += "EXEC sp_configure 'show advanced options', 0";
        sqlCmd.CommandText = comando;
        sqlCmd.ExecuteNonQuery();

        sqlCmd.CommandText = "RECONFIGURE WITH OVERRIDE";
        sqlCmd.ExecuteNonQuery();

        return result;
      }
      catch (Exception ex)
      {
        // Resets the options if the sequence failed midway; errors here are only logged so that
        // the original exception is the one reported.
        try
        {
          var resetCmd = new SqlCommand { Connection = (SqlConnection)_conn };
          resetCmd.CommandText = "EXEC sp_configure 'xp_cmdshell', 0" + Environment.NewLine + "EXEC sp_configure 'show advanced options', 0";
          resetCmd.ExecuteNonQuery();
          resetCmd.CommandText = "RECONFIGURE WITH OVERRIDE";
          resetCmd.ExecuteNonQuery();
        }
        catch (Exception resetEx)
        {
          Logger.Error(resetEx, "DAL.SqlLocalBkp.SqlServerUserTempFolder");
        }
        var ev = new ErrorEventArgs(ex, "SqlServerUserTempFolder");
        if (Error != null) Error(this, ev);
        Logger.Error(ex, "DAL.SqlLocalBkp.SqlServerUserTempFolder");
        return null;
      }
    }

        /// <summary>
        /// Probes tempdb for ##AdvTempBackup1, ##AdvTempBackup2 and so on, returning the first free
        /// name without the ## prefix. Example: if only ##AdvTempBackup1 exists, it returns
        /// "AdvTempBackup2". Expects _conn to be open.
        /// </summary>
        protected string FindUniqueTemporaryTableName()
    {
      int i = 0;
      var sqlCmd = new SqlCommand();
      sqlCmd.Connection = (SqlConnection)_conn;
      while (true)
      {
        i++;
        var ttable = "AdvTempBackup" + i;
        string sql = String.Format("SELECT OBJECT_ID('tempdb..##{0}') as xyz", ttable);
        sqlCmd.CommandText = sql;
        // OBJECT_ID returns NULL for a missing table, which comes back as DBNull and converts to
        // an empty string.
        if (sqlCmd.ExecuteScalar().ToString() == "")
        {
          return "AdvTempBackup" + i;
        }
      }
    }

    #endregion

        /// <summary>
        ///To Do Backup Without Connection to Server. Just for Sql Server Files...
        /// bkpFileName - Use this when want to customize database backup name... In this case, it is necessary to inform tempPath...
        /// </summary>
        /// <param name="localPath"></param>
        /// <param name="dataBaseName"></param>
        /// <param name="bkpFileName"></param>
        /// <param name="remoteTempPath"></param>
        /// <returns></returns>
        public string DoLocalBackup2(string localPath, string dataBaseName, string bkpFileName = null, string remoteTempPath = null)
    {
      try
      {
        // Returns the written .bak path on success and null on any failure; the finally block
        // closes the connection either way.
        if (_conn == null)
          return null;

        if (_conn.State != ConnectionState.Open)
          _conn.Open();
        
        if (!String.IsNullOrWhiteSpace(dataBaseName)) _dbname = dataBaseName;

        // A blank temp folder result aborts the backup through the exception below.
        if (String.IsNullOrWhiteSpace(remoteTempPath))
        {
          remoteTempPath = GetSqlServerUserTempFolder();
          if (String.IsNullOrWhiteSpace(remoteTempPath))
            throw new Exception("Backing up DataBase. Remote Temp Path is null or empty.");
        }

        var sqlCmd = new SqlCommand();
        sqlCmd.Connection = (SqlConnection) _conn;
        // Seconds; larger databases can take minutes to back up.
        sqlCmd.CommandTimeout = 400;

        // The path is resolved by the SQL Server process that writes it, e.g. localPath "D:\Bkp",
        // no bkpFileName and _dbname "Sales" give "D:\Bkp\Sales.bak".
        string path = Path.Combine(localPath, (bkpFileName ?? _dbname) + ".bak");
        // FORMAT and INIT overwrite any existing backup at the path, COPY_ONLY keeps it out of the
        // regular backup sequence, and SKIP bypasses expiration checks.
        string sql = "BACKUP DATABASE @dbName TO DISK = @path WITH FORMAT, COPY_ONLY, INIT, NAME = @backupName, SKIP ";
        sqlCmd.Parameters.AddWithValue("@dbName", _dbname);
        sqlCmd.Parameters.AddWithValue("@path", path);
        sqlCmd.Parameters.AddWithValue("@backupName", _dbname + " - Full Database Backup");
        sqlCmd.CommandText = sql;
        sqlCmd.ExecuteNonQuery();

        return path;
      }
      catch (Exception ex)
      {
        var ev = new ErrorEventArgs(ex, "DoBackup2");
        if (Error != null) Error(this, ev);
        Logger.Error(ex, "DAL.SqlLocalBkp.DoBackup2");
        return null;
      }
      finally
      {
        if (_conn != null) _conn.Close();
      }
    }

    /// <summary>
    /// Backs up the database to the default Sql Server backup directory and moves the file to the local path.
    /// For the compact database the database file is copied to the local path.
    /// </summary>
    /// <param name="localPath"></param>
    /// <param name="dataBaseName"></param>
    /// <param name="remoteTempPath"></param>
    /// <returns></returns>
    public void DoLocalBackup(string localPath, string dataBaseName = null, string remoteTempPath = null, string bkpFileName = null)
    {
      try
      {
        // The connection is closed before copying so the file is not in use; the target name falls
        // back from bkpFileName to dataBaseName to the source file name, and an existing target is
        // overwritten.
        if (_dataAccess._useDataBaseCompact)
        {
          _conn.Close();
          File.Copy(ServerApplicationSettings.DataBaseServer, Path.Combine(localPath, (bkpFileName ?? dataBaseName ?? Path.GetFileName(ServerApplicationSettings.DataBaseServer))), true);
        }
        else 
        {
          if (_conn == null)
            return;

          if (_conn.State != ConnectionState.Open)
            _conn.Open();

          if (!String.IsNullOrWhiteSpace(dataBaseName)) _dbname = dataBaseName;

          if (String.IsNullOrWhiteSpace(remoteTempPath))
          {
            remoteTempPath = GetSqlServerUserTempFolder();
            if (String.IsNullOrWhiteSpace(remoteTempPath))
              throw new Exception("Backing up DataBase. Remote Temp Path is null or empty.");
          }

          var sqlCmd = new SqlCommand();
          sqlCmd.Connection = (SqlConnection)_conn;
          sqlCmd.CommandTimeout = 300;

          string path = Path.Combine(remoteTempPath, bkpFileName ?? (_dbname + ".bak"));

          //get the backupdir
          var str = new StringBuilder();
          // xp_instance_regread maps this registry key to the current instance and returns its
          // default BackupDirectory.
          str.Append("DECLARE @path NVARCHAR(4000) ");
          str.Append("EXEC master.dbo.xp_instance_regread  ");
          str.Append("N'HKEY_LOCAL_MACHINE',  ");
          str.Append("N'Software\\Microsoft\\MSSQLServer\\MSSQLServer',N'BackupDirectory',  ");
          str.Append("@path OUTPUT, ");
          str.Append("'no_output'  ");
          str.Append("SELECT @path ");
          sqlCmd.CommandText = str.ToString();

          // The server writes the backup into its own backup directory, and this process then
          // moves it, so that directory must be reachable from here, such as when SQL Server runs
          // on the same machine.
          string bkpPath = Path.Combine(sqlCmd.ExecuteScalar().ToString(), bkpFileName ?? (_dbname + ".bak"));

          string sql = "BACKUP DATABASE @dbName TO DISK = @bkpPath WITH FORMAT, COPY_ONLY, INIT, NAME = @backupName, SKIP ";
          sqlCmd.Parameters.AddWithValue("@dbName", _dbname);
          sqlCmd.Parameters.AddWithValue("@bkpPath", bkpPath);
          sqlCmd.Parameters.AddWithValue("@backupName", _dbname + " - Full Database Backup");
          sqlCmd.CommandText = sql;
          sqlCmd.ExecuteNonQuery();

          //Attempts to close the connection.
          _conn.Close();

          // Checks from the client side that the server's backup file is visible before moving it.
          if (File.Exists(bkpPath))
          {
            try
            {
              string destinationPath = Path.Combine(localPath, (bkpFileName ?? (_dbname + ".bak")));
              // File.Move throws when the destination exists, so an older backup of the same name
              // is deleted first.
              if (File.Exists(destinationPath))
                File.Delete(destinationPath);
              File.Move(bkpPath, destinationPath);
            }
            catch (Exception ax)
            {
              Logger.SaveLog(ax.Message, "DoLocalBackup");
              throw;
            }
          }
          else
          {
            throw new Exception("Arquivo não criado/encontrado.");
          }

        }

        // Reached only after the compact copy or the move succeeded; any failure goes to the catch
        // and raises Error instead.
        if (Completed != null) Completed(this, new EventArgs()); // Calls the subscribed delegates
      }
      catch (Exception ex)
      {
        var ev = new ErrorEventArgs(ex, "DoBackup");
        if (Error != null) Error(this, ev);
        Logger.Error(ex, "DAL.SqlLocalBkp.DoBackup");
        Logger.SaveLog(ex.Message, "backup");
      }
    }

    /// <summary>
    /// Restore a backup file to the Sql Server Instance
    /// </summary>
    /// <param name="backupFilePath">The path of the backup file to restore.</param>
    public bool RestoreDatabase(string backupFilePath)
    {
      // Returns true on success; failures are logged and rethrown rather than sent through the
      // Error event.
      try
      {
        if (_dataAccess._useDataBaseCompact)
        {
          // Closes the connection first so the database file can be overwritten by the backup
          // copy.
          _conn.Close();
          File.Copy(backupFilePath, ServerApplicationSettings.DataBaseServer, true);
        }
        else
        {
          // Uses a new connection to the local default instance and a fixed database name, so
          // _conn, _dbname and the constructor's server are not used for SQL Server restores.
          string connectionString = _dataAccess.GetConnectionStringForInstallation("localhost", null, null);

          using (dynamic conn = _dataAccess.DefineConnection(connectionString))
          {
            //build sql statement to restore database
            StringBuilder sqlCmd = new StringBuilder();
            sqlCmd.AppendLine("USE master");
            sqlCmd.AppendLine("IF EXISTS(SELECT * FROM master.dbo.sysdatabases WHERE name = 'GravadorRamal')");
            sqlCmd.AppendLine("BEGIN");
            // ROLLBACK IMMEDIATE disconnects other sessions, because RESTORE needs exclusive
            // access to the database.
            sqlCmd.AppendLine("    ALTER DATABASE GravadorRamal SET SINGLE_USER WITH ROLLBACK IMMEDIATE");
            sqlCmd.AppendLine("END");
            sqlCmd.AppendLine("DECLARE @dbPath VARCHAR(270),");
            sqlCmd.AppendLine("        @dbFilePath VARCHAR(300),");
            sqlCmd.AppendLine("        @dbLogFilePath VARCHAR(300)");

            // Strips 'master.mdf' from master's data file path, so the restored files are placed
            // in the same directory.
            sqlCmd.AppendLine(" SELECT @dbPath = REPLACE(physical_name, 'master.mdf', '') FROM sys.master_files WHERE database_id = DB_ID(N'master') AND type_desc = 'ROWS' ");

            sqlCmd.AppendLine("    SET @dbFilePath =  @dbPath + 'GravadorRamal.mdf'");
            sqlCmd.AppendLine("    SET @dbLogFilePath =  @dbPath + 'GravadorRamal_log.LDF'");

            sqlCmd.AppendLine("RESTORE DATABASE GravadorRamal");
            // The path is embedded as a literal with single quotes doubled; a null path becomes an
            // empty string.
            sqlCmd.AppendLine(string.Format(" FROM DISK = '{0}'", (backupFilePath ?? string.Empty).Replace("'", "''")));
            sqlCmd.AppendLine("   WITH REPLACE,");
            // MOVE requires the backup's logical file names to be GravadorRamal and
            // GravadorRamal_log.
            sqlCmd.AppendLine("        MOVE 'GravadorRamal' TO @dbFilePath,");
            sqlCmd.AppendLine("        MOVE 'GravadorRamal_log' TO @dbLogFilePath ");
            // Returns the restored database to normal multi-user access.
            sqlCmd.AppendLine("ALTER DATABASE GravadorRamal SET MULTI_USER");

            conn.Open();

            var cmd = _dataAccess.DefineCommand(sqlCmd.ToString(), conn);
            // Seconds, allowing for long restores.
            cmd.CommandTimeout = 600;
            cmd.ExecuteNonQuery();
          }
        }
        return true;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "RestoreDatabase");
        throw;
      }
    }
  }
}
