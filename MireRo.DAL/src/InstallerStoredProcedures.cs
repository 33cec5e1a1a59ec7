/*
 * Holds the T-SQL scripts an installer can run to create stored procedures. Each static property
 * builds one CREATE PROCEDURE script with a StringBuilder and returns it, and no code here opens a
 * connection. DropStoredProcedure builds the matching conditional DROP from a Procedures member,
 * so a caller can drop and recreate a procedure by pairing an enum value with the property of the
 * same name. Most Sync* scripts copy one FenbeVoID's rows from local tables to the same tables on
 * linkedServer.GravadorRamal: they update rows that match by key, insert missing ones, and write
 * FIRST/LAST or NO NEW RECORDS rows into the remote SyncLogs. Every Sync* procedure catches its
 * own errors and logs a formatted message to both the local and the remote SyncLogs. The other
 * scripts save a config value, page through calls and create a restricted database login.
 */
using System;
using System.Linq;
using System.Text;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using System.Data.SqlClient;

namespace MireRo.DAL
{
    /// <summary>
    /// The class has no fields. Every getter creates its own StringBuilder and returns that
    /// builder's text, so reading a property twice gives two equal strings, and the properties can
    /// be read in any order with no state carried between reads.
    /// </summary>
    public static class InstallerStoredProcedures
    {
        /// <summary>
        /// String.Format calls ToString on the enum value, so the member name is inserted twice.
        /// For example, Procedures.SyncCalls yields IF OBJECT_ID ('usp_SyncCalls') IS NOT NULL DROP
        /// PROCEDURE usp_SyncCalls. The OBJECT_ID guard turns the statement into a no-op when the
        /// procedure does not exist, so it can run before every CREATE. Renaming an enum member
        /// changes the name that gets dropped, so members have to keep matching the usp_ names used
        /// by the CREATE scripts below.
        /// </summary>
        public static String DropStoredProcedure(Procedures procedures)
        {
            return String.Format("IF OBJECT_ID ('usp_{0}') IS NOT NULL DROP PROCEDURE usp_{0}", procedures);
        }

        #region "SaveConfig"
        /// <summary>
        /// Returns the script for usp_SaveConfig, an upsert of one Config row keyed by FenbeVoID
        /// plus Name. When that pair exists, Value is updated; otherwise a new row is inserted.
        /// Errors raised inside the TRY block are caught and written to the local SyncLogs with
        /// TableSource Config, and they are not raised again, so the caller receives no exception
        /// for them.
        /// </summary>
        public static String SaveConfig
        {
            get
            {
                // AppendLine ends each fragment with Environment.NewLine, which keeps the
                // generated procedure multi-line. The T-SQL -- comments used in later scripts rely
                // on those line ends to stop before the next appended fragment.
                StringBuilder saveConfig = new StringBuilder();
                
                // T-SQL requires CREATE PROCEDURE to be the first statement of its batch, so this
                // text must run as a command of its own, separately from the DROP produced by
                // DropStoredProcedure.
                saveConfig.AppendLine("CREATE PROCEDURE usp_SaveConfig ");
                // When a caller passes a value longer than a declared length (50 for @ConfigName,
                // 500 for @Value), SQL Server cuts it to that length before the existence test
                // runs and before the value is stored.
                saveConfig.AppendLine("\t\t\t\t@FenbeVoID int, ");
                saveConfig.AppendLine("\t\t\t\t@ConfigName nvarchar(50), ");
                saveConfig.AppendLine("\t\t\t\t@Value nvarchar(500)");
                saveConfig.AppendLine("AS BEGIN TRY");
                // SET NOCOUNT ON stops the UPDATE or INSERT from sending row-count messages back.
                // This is the only statement outside the branches that does real work before the
                // dynamic SQL runs.
                saveConfig.AppendLine("\tSET NOCOUNT ON;");
                // @sql holds one of two fixed statements, both far shorter than the 1000
                // characters declared. Only the choice between them depends on the data.
                saveConfig.AppendLine("\tDECLARE @sql NVARCHAR(1000);");
                // The existence check picks the statement text and nothing else. In both branches
                // the values stay as parameter names inside the text, so @Value reaches the table
                // unchanged through sp_executesql, including any quotes it contains.
                saveConfig.AppendLine("\tIF EXISTS(select 1 from Config where FenbeVoID = @FenbeVoID and Name = @ConfigName)");
                saveConfig.AppendLine("\tBEGIN");
                // Each literal starts or ends with a space so the keywords stay separated once
                // concatenated. The result is 'UPDATE Config    SET Value = @Value WHERE Name =
                // @ConfigName AND FenbeVoID = @FenbeVoID'. If a leading space is removed, words
                // such as @ValueWHERE run together.
                saveConfig.AppendLine("\t\tselect @sql = N'UPDATE Config '");
                saveConfig.AppendLine("\t\t\t\t\t+ N'   SET Value = @Value'");
                saveConfig.AppendLine("\t\t\t\t\t+ N' WHERE Name = @ConfigName'");
                saveConfig.AppendLine("\t\t\t\t\t+ N' AND FenbeVoID = @FenbeVoID';");
                saveConfig.AppendLine("\tEND");
                saveConfig.AppendLine("\tELSE");
                saveConfig.AppendLine("\tBEGIN");
                // The insert branch supplies all three columns. Name gets the value of
                // @ConfigName, so after this runs, a second call with the same FenbeVoID and name
                // takes the UPDATE branch.
                saveConfig.AppendLine("\t\tselect @sql = N'INSERT INTO Config (FenbeVoID, Name, Value) '");
                saveConfig.AppendLine("\t\t\t\t\t+ N'VALUES (@FenbeVoID, @ConfigName, @Value)'");
                saveConfig.AppendLine("\tEND");
                // sp_executesql binds the procedure's own parameters to the names used in @sql.
                // The definition string must declare each name with a type compatible with the
                // outer parameter, and every name referenced in either branch must be declared
                // there.
                saveConfig.AppendLine("\tEXEC sp_executesql @sql, N'@FenbeVoID int, @ConfigName nvarchar(50), @Value nvarchar(500)', @FenbeVoID = @FenbeVoID, @ConfigName = @ConfigName, @Value = @Value; ");
                saveConfig.AppendLine("END TRY");
                saveConfig.AppendLine("BEGIN CATCH\t");
                // The message is built from the ERROR_* functions. STR right-aligns a number in
                // ten characters, and LTRIM removes the padding, so error 2627 becomes '2627'
                // rather than '      2627' inside 'ErrorNumber: 2627 - ErrorSeverity: 14 - ...'.
                saveConfig.AppendLine("\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                saveConfig.AppendLine("\tSELECT @xstate = XACT_STATE()");
                saveConfig.AppendLine("\t\t   ,@ErrorMessage = ('ErrorNumber: ' + RTRIM(LTRIM(STR(ERROR_NUMBER())))");
                saveConfig.AppendLine("\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                saveConfig.AppendLine("\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                // ERROR_PROCEDURE() can return NULL. Under the default CONCAT_NULL_YIELDS_NULL
                // setting, concatenating a NULL would turn the whole message NULL, so ISNULL puts
                // an empty string in its place.
                saveConfig.AppendLine("\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ISNULL(ERROR_PROCEDURE(), '')");
                saveConfig.AppendLine("\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                saveConfig.AppendLine("\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                // This log row goes to the local SyncLogs only. Action is SaveConfig, and
                // Description carries the text built above, up to 4000 characters.
                saveConfig.AppendLine("\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                saveConfig.AppendLine("\tVALUES (@FenbeVoID, N'Config', N'SaveConfig', @ErrorMessage)");
                saveConfig.AppendLine("END CATCH");

                return saveConfig.ToString();
            }
        }
        #endregion

        #region "SyncAppConfig"
        /// <summary>
        /// Returns the script for dbo.usp_SyncAppConfig, which pushes one FenbeVoID's AppConfig
        /// rows to the remote AppConfig. Rows that match on FenbeVoID and AppConfigID are first
        /// overwritten column by column. Local rows with no remote match are then inserted, with a
        /// FIRST log row before the insert and a LAST log row after it, carrying the lowest and
        /// highest missing AppConfigID.
        /// </summary>
        public static String SyncAppConfig
        {
            get
            {
                StringBuilder syncAppConfig = new StringBuilder();

                syncAppConfig.AppendLine("CREATE PROCEDURE dbo.usp_SyncAppConfig");
                syncAppConfig.AppendLine("\t\t\t\t @FenbeVoID INT");
                syncAppConfig.AppendLine(" AS ");
                syncAppConfig.AppendLine("\tBEGIN TRY ");
                
                // @FirstID and @LastID are set only by the MIN/MAX query further down. A NULL
                // @FirstID is how the procedure detects that there is nothing to insert.
                syncAppConfig.AppendLine("\t\tDECLARE @FirstID int,");
                syncAppConfig.AppendLine("\t\t\t\t@LastID int ");
                
                // To add a column to AppConfig, put it in three places: this SET list, the INSERT
                // column list and the SELECT list. The last two pair up by position, so their
                // order must match.
                syncAppConfig.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.AppConfig ");
                // la is the remote AppConfig row and a is the local one, both as joined in the
                // FROM clause further down. Every assignment copies local to remote.
                syncAppConfig.AppendLine("\t\tSET la.FenbeVoID                = a.FenbeVoID");
                syncAppConfig.AppendLine("\t\t\t  ,la.AppConfigID                = a.AppConfigID");
                syncAppConfig.AppendLine("\t\t\t  ,la.AudioFilesBasePath         = a.AudioFilesBasePath");
                syncAppConfig.AppendLine("\t\t\t  ,la.MinimumTimePerRecord       = a.MinimumTimePerRecord");
                syncAppConfig.AppendLine("\t\t\t  ,la.MinimumTimePerRecordForSI  = a.MinimumTimePerRecordForSI");
                syncAppConfig.AppendLine("\t\t\t  ,la.StartRecordingWhenAppOpens = a.StartRecordingWhenAppOpens");
                syncAppConfig.AppendLine("\t\t\t  ,la.KeepRecordingWhenAppClosed = a.KeepRecordingWhenAppClosed");
                syncAppConfig.AppendLine("\t\t\t  ,la.TimeTriesReconnect         = a.TimeTriesReconnect");
                syncAppConfig.AppendLine("\t\t\t  ,la.StartWithWindows           = a.StartWithWindows");
                syncAppConfig.AppendLine("\t\t\t  ,la.FileType                   = a.FileType");
                syncAppConfig.AppendLine("\t\t\t  ,la.AppFolder                  = a.AppFolder");
                syncAppConfig.AppendLine("\t\t\t  ,la.DtCallFilesCleanup         = a.DtCallFilesCleanup");
                syncAppConfig.AppendLine("\t\t\t  ,la.DtCallRecordsCleanup       = a.DtCallRecordsCleanup");
                syncAppConfig.AppendLine("\t\t\t  ,la.OlderThanToCleanup         = a.OlderThanToCleanup");
                syncAppConfig.AppendLine("\t\t\t  ,la.DbVersion                  = a.DbVersion");
                syncAppConfig.AppendLine("\t\t\t  ,la.ConvertToMp3AfterCall      = a.ConvertToMp3AfterCall");
                syncAppConfig.AppendLine("\t\t\t  ,la.DtSchedConvertToMp3        = a.DtSchedConvertToMp3");
                syncAppConfig.AppendLine("\t\t\t  ,la.TypeAudiosDirectoryTree    = a.TypeAudiosDirectoryTree");
                syncAppConfig.AppendLine("\t\t\t  ,la.SmtpServer                 = a.SmtpServer");
                syncAppConfig.AppendLine("\t\t\t  ,la.SmtpPort                   = a.SmtpPort");
                syncAppConfig.AppendLine("\t\t\t  ,la.Email                      = a.Email");
                syncAppConfig.AppendLine("\t\t\t  ,la.EmailPassword              = a.EmailPassword");
                syncAppConfig.AppendLine("\t\t\t  ,la.Ssl                        = a.Ssl");
                syncAppConfig.AppendLine("\t\t\t  ,la.BackupPath                 = a.BackupPath");
                syncAppConfig.AppendLine("\t\t\t  ,la.BkpSchedOption             = a.BkpSchedOption");
                syncAppConfig.AppendLine("\t\t\t  ,la.DtBkpSchedule              = a.DtBkpSchedule");
                syncAppConfig.AppendLine("\t\t\t  ,la.BkpDataOptions             = a.BkpDataOptions");
                syncAppConfig.AppendLine("\t\t\t  ,la.HideSystrayIcon            = a.HideSystrayIcon ");
                syncAppConfig.AppendLine("\t\t\t  ,la.SyncTypeServer\t\t\t = a.SyncTypeServer");
                syncAppConfig.AppendLine("\t\t\t  ,la.BinaInitialPosition\t\t = a.BinaInitialPosition");
                syncAppConfig.AppendLine("\t\t\t  ,la.BinaStartByte\t\t\t     = a.BinaStartByte");
                syncAppConfig.AppendLine("\t\t\t  ,la.BinaEndByte\t\t\t     = a.BinaEndByte");
                syncAppConfig.AppendLine("\t\t\t  ,la.BinaMin\t\t\t         = a.BinaMin");
                syncAppConfig.AppendLine("\t\t\t  ,la.IgnoreRule\t\t\t     = a.IgnoreRule");
                // DtUpdated is copied only on update. The INSERT column list below does not
                // include it.
                syncAppConfig.AppendLine("\t\t\t  ,la.DtUpdated                  = a.DtUpdated");
                syncAppConfig.AppendLine("\t\t\t  ,la.AudioFilesDestinationPath  = a.AudioFilesDestinationPath");

                // The leading spaces here, in place of tabs, only shape the text of the stored
                // procedure. Whitespace does not change the SQL.
                syncAppConfig.AppendLine("              ,la.AudioFilesOrigin           = a.AudioFilesOrigin");
                syncAppConfig.AppendLine("\t\t\t  ,la.DtTransfer                 = a.DtTransfer");
                syncAppConfig.AppendLine("\t\t\t  ,la.TimeTransfer               = a.TimeTransfer");
                syncAppConfig.AppendLine("\t\t\t  ,la.TransferFiles              = a.TransferFiles");
                syncAppConfig.AppendLine("\t\t\t  ,la.TransferRecords            = a.TransferRecords");
                syncAppConfig.AppendLine("\t\t\t  ,la.SelectTransfer             = a.SelectTransfer ");

                syncAppConfig.AppendLine("              ,la.SpaceAlert                 = a.SpaceAlert");
                syncAppConfig.AppendLine("              ,la.NotifySpace                = a.NotifySpace");
                
                // The INNER JOIN restricts the update to local rows that already have a remote
                // counterpart with the same FenbeVoID and AppConfigID. The WHERE clause limits it
                // to the requested FenbeVoID.
                syncAppConfig.AppendLine("\t\tFROM AppConfig a ");
                syncAppConfig.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.AppConfig la ");
                syncAppConfig.AppendLine("\t\t\t\t\tON a.FenbeVoID = la.FenbeVoID ");
                syncAppConfig.AppendLine("\t\t\t\t\tAND a.AppConfigID = la.AppConfigID ");
                syncAppConfig.AppendLine("\t\t WHERE a.FenbeVoID = @FenbeVoID ");
                // Every row from an INNER JOIN already has a remote match, so this IS NOT NULL
                // test removes no further rows.
                syncAppConfig.AppendLine("\t\t   AND ( la.AppConfigID IS NOT NULL )");

                // An aggregate with no GROUP BY returns one row even when no row qualifies, and
                // then both variables are NULL. Example: local AppConfigIDs 1, 2 and 3 with only 1
                // present remotely give @FirstID = 2 and @LastID = 3.
                syncAppConfig.AppendLine("\t\tSELECT @FirstID = MIN(a.AppConfigID), @LastID = MAX(a.AppConfigID)");
                syncAppConfig.AppendLine("\t\t  FROM AppConfig a ");
                // LEFT JOIN combined with la.AppConfigID IS NULL keeps only local rows that have
                // no remote match. The same anti-join is repeated for the INSERT below.
                syncAppConfig.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.AppConfig la ");
                syncAppConfig.AppendLine("\t\t\t\t\tON a.FenbeVoID = la.FenbeVoID ");
                syncAppConfig.AppendLine("\t\t\t\t\tAND a.AppConfigID = la.AppConfigID ");
                syncAppConfig.AppendLine("\t\t WHERE ( la.AppConfigID IS NULL )");
                syncAppConfig.AppendLine("\t\t   AND a.FenbeVoID = @FenbeVoID ");

                syncAppConfig.AppendLine("\t\tIF @FirstID IS NOT NULL ");
                syncAppConfig.AppendLine("\t\tBEGIN ");
                // No transaction is opened. If the INSERT that follows fails, this FIRST row stays
                // in the remote SyncLogs, followed by the ERROR SYNC rows from CATCH instead of a
                // LAST row.
                syncAppConfig.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncAppConfig.AppendLine("\t\t\tVALUES (@FenbeVoID, N'AppConfig', @FirstID, N'INSERT', 'FIRST')");

                // The column list is positional. Its N-th name receives the N-th expression of the
                // SELECT below.
                syncAppConfig.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.AppConfig");
                syncAppConfig.AppendLine("\t\t\t\t\t(FenbeVoID");
                syncAppConfig.AppendLine("\t\t\t\t\t,AppConfigID");
                syncAppConfig.AppendLine("\t\t\t\t\t,AudioFilesBasePath");
                syncAppConfig.AppendLine("\t\t\t\t\t,MinimumTimePerRecord");
                syncAppConfig.AppendLine("\t\t\t\t\t,MinimumTimePerRecordForSI");
                syncAppConfig.AppendLine("\t\t\t\t\t,StartRecordingWhenAppOpens");
                syncAppConfig.AppendLine("\t\t\t\t\t,KeepRecordingWhenAppClosed");
                syncAppConfig.AppendLine("\t\t\t\t\t,TimeTriesReconnect");
                syncAppConfig.AppendLine("\t\t\t\t\t,StartWithWindows");
                syncAppConfig.AppendLine("\t\t\t\t\t,FileType");
                syncAppConfig.AppendLine("\t\t\t\t\t,AppFolder");
                syncAppConfig.AppendLine("\t\t\t\t\t,DtCallFilesCleanup");
                syncAppConfig.AppendLine("\t\t\t\t\t,DtCallRecordsCleanup");
                syncAppConfig.AppendLine("\t\t\t\t\t,OlderThanToCleanup");
                syncAppConfig.AppendLine("\t\t\t\t\t,DbVersion");
                syncAppConfig.AppendLine("\t\t\t\t\t,ConvertToMp3AfterCall");
                syncAppConfig.AppendLine("\t\t\t\t\t,DtSchedConvertToMp3");
                syncAppConfig.AppendLine("\t\t\t\t\t,TypeAudiosDirectoryTree");
                syncAppConfig.AppendLine("\t\t\t\t\t,SmtpServer");
                syncAppConfig.AppendLine("\t\t\t\t\t,SmtpPort");
                syncAppConfig.AppendLine("\t\t\t\t\t,Email");
                syncAppConfig.AppendLine("\t\t\t\t\t,EmailPassword");
                syncAppConfig.AppendLine("\t\t\t\t\t,Ssl");
                syncAppConfig.AppendLine("\t\t\t\t\t,BackupPath");
                syncAppConfig.AppendLine("\t\t\t\t\t,BkpSchedOption");
                syncAppConfig.AppendLine("\t\t\t\t\t,DtBkpSchedule");
                syncAppConfig.AppendLine("\t\t\t\t\t,BkpDataOptions");
                syncAppConfig.AppendLine("\t\t\t\t\t,HideSystrayIcon");
                syncAppConfig.AppendLine("\t\t\t\t\t,SyncTypeServer");
                syncAppConfig.AppendLine("\t\t\t\t\t,BinaInitialPosition");
                syncAppConfig.AppendLine("\t\t\t\t\t,BinaStartByte");
                syncAppConfig.AppendLine("\t\t\t\t\t,BinaEndByte");
                syncAppConfig.AppendLine("\t\t\t\t\t,BinaMin");
                syncAppConfig.AppendLine("\t\t\t\t\t,IgnoreRule");
                syncAppConfig.AppendLine("\t\t\t\t\t,AudioFilesDestinationPath ");
                
                syncAppConfig.AppendLine("                    ,AudioFilesOrigin ");
                syncAppConfig.AppendLine("\t\t\t\t\t,DtTransfer ");
                syncAppConfig.AppendLine("\t\t\t\t\t,TimeTransfer ");
                syncAppConfig.AppendLine("\t\t\t\t\t,TransferFiles ");
                syncAppConfig.AppendLine("\t\t\t\t\t,TransferRecords ");
                syncAppConfig.AppendLine("\t\t\t\t\t,SelectTransfer ");

                syncAppConfig.AppendLine("                    ,SpaceAlert ");
                syncAppConfig.AppendLine("                    ,NotifySpace ) ");

                // The SELECT list has to keep the same count and order as the INSERT column list
                // above. A column added to one list and not the other makes the insert fail or
                // shifts values into the wrong columns.
                syncAppConfig.AppendLine("\t\t\tSELECT a.FenbeVoID");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.AppConfigID");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.AudioFilesBasePath");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.MinimumTimePerRecord");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.MinimumTimePerRecordForSI");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.StartRecordingWhenAppOpens");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.KeepRecordingWhenAppClosed");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.TimeTriesReconnect");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.StartWithWindows");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.FileType");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.AppFolder");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.DtCallFilesCleanup");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.DtCallRecordsCleanup");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.OlderThanToCleanup");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.DbVersion");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.ConvertToMp3AfterCall");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.DtSchedConvertToMp3");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.TypeAudiosDirectoryTree");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.SmtpServer");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.SmtpPort");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.Email");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.EmailPassword");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.Ssl");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.BackupPath");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.BkpSchedOption");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.DtBkpSchedule");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.BkpDataOptions");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.HideSystrayIcon");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.SyncTypeServer");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.BinaInitialPosition");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.BinaStartByte");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.BinaEndByte");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.BinaMin");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.IgnoreRule");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.AudioFilesDestinationPath");

                syncAppConfig.AppendLine("                  ,a.AudioFilesOrigin");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.DtTransfer");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.TimeTransfer");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.TransferFiles");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.TransferRecords");
                syncAppConfig.AppendLine("\t\t\t\t  ,a.SelectTransfer");

                syncAppConfig.AppendLine("                  ,a.SpaceAlert ");
                syncAppConfig.AppendLine("                  ,a.NotifySpace ");
                
                // This repeats the anti-join used for @FirstID and @LastID. When the tables do not
                // change between the two reads, the logged IDs are the lowest and highest
                // AppConfigID inserted.
                syncAppConfig.AppendLine("\t\t\t  FROM AppConfig a ");
                syncAppConfig.AppendLine("\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.AppConfig la ");
                syncAppConfig.AppendLine("\t\t\t\t\t\tON a.FenbeVoID = la.FenbeVoID ");
                syncAppConfig.AppendLine("\t\t\t\t\t\tAND a.AppConfigID = la.AppConfigID");
                syncAppConfig.AppendLine("\t\t\t WHERE ( la.AppConfigID IS NULL )");
                syncAppConfig.AppendLine("\t\t\t   AND a.FenbeVoID = @FenbeVoID ");

                // The LAST row records @LastID, the highest AppConfigID that was missing remotely
                // before the insert.
                syncAppConfig.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncAppConfig.AppendLine("\t\t\tVALUES (@FenbeVoID, N'AppConfig', @LastID, N'INSERT', 'LAST') ");
                syncAppConfig.AppendLine("\t\tEND ");
                syncAppConfig.AppendLine("\t\tELSE ");
                syncAppConfig.AppendLine("\t\tBEGIN ");
                // This log row leaves out the ID column, because there is no ID to record when
                // nothing is missing.
                syncAppConfig.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncAppConfig.AppendLine("\t\t\tVALUES (@FenbeVoID, N'AppConfig', N'INSERT', 'NO NEW RECORDS')");
                syncAppConfig.AppendLine("\t\tEND ");
                syncAppConfig.AppendLine("\tEND TRY ");

                // CATCH builds the same style of message as SaveConfig, but writes it with Action
                // ERROR SYNC to both SyncLogs tables.
                syncAppConfig.AppendLine("\tBEGIN CATCH ");
                syncAppConfig.AppendLine("\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncAppConfig.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncAppConfig.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncAppConfig.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncAppConfig.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncAppConfig.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ERROR_PROCEDURE()");
                syncAppConfig.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncAppConfig.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                // The local row is written first. An error raised inside CATCH is not caught
                // again, so if the linked server is what failed, the remote log insert raises to
                // the caller after the local row already exists.
                syncAppConfig.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncAppConfig.AppendLine("\t\tVALUES (@FenbeVoID, N'AppConfig', N'ERROR SYNC', @ErrorMessage)");
                syncAppConfig.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncAppConfig.AppendLine("\t\tVALUES (@FenbeVoID, N'AppConfig', N'ERROR SYNC', @ErrorMessage)");
                syncAppConfig.AppendLine("\tEND CATCH");
                
                return syncAppConfig.ToString();
            }
        }
        #endregion

        #region "SyncCalls"
        /// <summary>
        /// Returns the script for dbo.usp_SyncCalls, an incremental copy of completed or Outgoing =
        /// 2 calls to the remote Calls table, at most 500 rows per run. The starting point comes
        /// from the highest LAST marker already in the remote SyncLogs. Audio files are queued in
        /// the local AudioFilesStack with a computed remote path, remote Calls rows get
        /// FilialCallID set to the local CallID, and a new LAST marker is logged for the next run.
        /// </summary>
        public static String SyncCalls
        {
            get
            {
                StringBuilder syncCalls = new StringBuilder();

                syncCalls.AppendLine("CREATE PROCEDURE dbo.usp_SyncCalls");
                syncCalls.AppendLine("\t\t\t\t @FenbeVoID INT");
                syncCalls.AppendLine("AS");
                syncCalls.AppendLine("BEGIN TRY");
                syncCalls.AppendLine("");
                // The path variables are VARCHAR(300), and the name variable is VARCHAR(50). A
                // longer value assigned to them is cut to that length, which would change the
                // paths built below.
                syncCalls.AppendLine("\tDECLARE @FirstID int,");
                syncCalls.AppendLine("\t\t\t@LastID int,");
                syncCalls.AppendLine("\t\t\t@SourceAudiosBasePath VARCHAR(300),");
                syncCalls.AppendLine("\t\t\t@TargetAudiosBasePath VARCHAR(300),");
                syncCalls.AppendLine("\t\t\t@FenbeVoName VARCHAR(50)");
                syncCalls.AppendLine("\t");
                syncCalls.AppendLine("\t-- Pega o primeiro CallID a ser replicado");
                // @FirstID is the lowest local CallID for this FenbeVoID that has no remote row
                // with the same FilialCallID and lies above the watermark. Example: remote LAST
                // rows with IDs 120 and 340, and unsynced local calls 341 to 900, give @FirstID =
                // 341.
                syncCalls.AppendLine("\tSET @FirstID = (SELECT MIN(c.CallID)");
                syncCalls.AppendLine("\t\t\t\t\t  FROM Calls c ");
                syncCalls.AppendLine("\t\t\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Calls lc ");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\tAND c.CallID = lc.FilialCallID");
                syncCalls.AppendLine("\t\t\t\t\t WHERE lc.FilialCallID IS NULL ");
                syncCalls.AppendLine("\t\t\t\t\t   AND c.FenbeVoID = @FenbeVoID");
                // ISNULL(MAX(ID), 0) sets the watermark to 0 when no LAST row exists yet for
                // Calls, so the first run considers every CallID above 0. MAX takes the highest ID
                // among the LAST rows, not the most recently written one.
                syncCalls.AppendLine("\t\t\t\t\t   AND c.CallID > (SELECT ISNULL(MAX(ID),0)");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t\t FROM linkedServer.GravadorRamal.dbo.SyncLogs ");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t\tWHERE FenbeVoID = @FenbeVoID");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t\t  AND TableSource = 'Calls'");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t\t  AND Action = 'INSERT'");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t\t  AND Description = 'LAST')");
                // This filter (Completed = 1 or Outgoing = 2) is the same one the Calls INSERT
                // uses further down, so @FirstID is computed over the same set of rows that the
                // insert draws from.
                syncCalls.AppendLine("\t\t\t\t\t   AND (c.Completed = 1 OR c.Outgoing = 2))");
                syncCalls.AppendLine("\t");
                // A NULL @FirstID means no call qualifies. In that case the ELSE branch logs NO
                // NEW RECORDS, and neither the queue nor the remote Calls table is written.
                syncCalls.AppendLine("\tIF @FirstID IS NOT NULL");
                syncCalls.AppendLine("\tBEGIN");
                syncCalls.AppendLine("\t");
                syncCalls.AppendLine("\t\t-- Pega pasta base dos arquivos de áudio local");
                // Reads this FenbeVoID's local base folder. The folder is used both to filter
                // which files are queued and to cut the local prefix from each FilePath.
                syncCalls.AppendLine("\t\tSET @SourceAudiosBasePath = (SELECT TOP 1 AudioFilesBasePath ");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t   FROM AppConfig ");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t  WHERE FenbeVoID = @FenbeVoID)");
                syncCalls.AppendLine("");
                syncCalls.AppendLine("\t\t-- Pega pasta base dos arquivos de áudio no Parent Server");
                syncCalls.AppendLine("\t\t-- para formatar o FilePath de destino dos áudios");
                // The remote base folder comes from the remote AppConfig row whose FenbeVos entry
                // has IsParent = 1. It becomes the start of every TargetFilePath.
                syncCalls.AppendLine("\t\tSET @TargetAudiosBasePath = (SELECT TOP 1 AudioFilesBasePath ");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t   FROM linkedServer.GravadorRamal.dbo.AppConfig a ");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.FenbeVos m ");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t\t\t\t\t\tON a.FenbeVoID = m.FenbeVoID");
                syncCalls.AppendLine("\t\t\t\t\t\t\t\t\t  WHERE m.IsParent = 1)");
                syncCalls.AppendLine("");
                // The FenbeVos name is inserted between the remote base folder and the rest of the
                // path, so each FenbeVoID's files land under their own folder segment.
                syncCalls.AppendLine("\t\tSET @FenbeVoName = (SELECT Name FROM FenbeVos WHERE FenbeVoID = @FenbeVoID)");
                syncCalls.AppendLine("");
                syncCalls.AppendLine("\t\t/* Armazena os registros dos áudios que serão enviados para o Parent Server */");
                syncCalls.AppendLine("\t\t-- TargetFilePath é formatado dinamicamente com o caminho correto");
                syncCalls.AppendLine("\t\t-- que a aplicação usará para enviar o arquivo de áudio");
                // Example of the TargetFilePath built here: with target base 'D:\Audios\', name
                // 'Branch1', source base 'C:\Rec' and FilePath 'C:\Rec\ch1\a.wav', REPLACE leaves
                // '\ch1\a.wav', and the result is 'D:\Audios\Branch1\ch1\a.wav'. The separators
                // come only from the stored values.
                syncCalls.AppendLine("\t\tINSERT INTO AudioFilesStack");
                syncCalls.AppendLine("\t\t\t\t\t(FenbeVoID");
                syncCalls.AppendLine("\t\t\t\t\t,CallID");
                syncCalls.AppendLine("\t\t\t\t\t,FilePath");
                syncCalls.AppendLine("\t\t\t\t\t,TargetFilePath");
                syncCalls.AppendLine("\t\t\t\t\t,DtCreated)");
                // The queue takes the 500 lowest qualifying CallIDs from @FirstID upward. Its
                // filter is stricter than the Calls insert: Completed must be 1, and FilePath must
                // be non-empty and lie under the source base, so Outgoing = 2 calls without such a
                // file get no queue row.
                syncCalls.AppendLine("\t\tSELECT TOP 500 c.FenbeVoID");
                syncCalls.AppendLine("\t\t\t   ,c.CallID");
                syncCalls.AppendLine("\t\t\t   ,c.FilePath");
                // If any of the three values is NULL, the concatenation is NULL and TargetFilePath
                // is NULL for that row. REPLACE with a NULL pattern also returns NULL.
                syncCalls.AppendLine("\t\t\t   ,(@TargetAudiosBasePath + '' + @FenbeVoName + REPLACE(c.FilePath, @SourceAudiosBasePath, ''))");
                syncCalls.AppendLine("\t\t\t   ,GETDATE()");
                syncCalls.AppendLine("\t\t  FROM Calls c ");
                syncCalls.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Calls lc ");
                syncCalls.AppendLine("\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncCalls.AppendLine("\t\t\t\t\tAND c.CallID = lc.FilialCallID");
                syncCalls.AppendLine("\t\t WHERE lc.FilialCallID IS NULL ");
                syncCalls.AppendLine("\t\t   AND c.FenbeVoID = @FenbeVoID");
                syncCalls.AppendLine("\t\t   AND c.CallID >= @FirstID");
                syncCalls.AppendLine("\t\t   AND c.Completed = 1");
                syncCalls.AppendLine("\t\t   AND c.FilePath <> ''");
                syncCalls.AppendLine("\t\t   AND c.FilePath IS NOT NULL");
                // The LIKE test keeps only paths that begin with the source base, so REPLACE has a
                // prefix to remove. REPLACE removes every occurrence of the base, not just the
                // prefix, and any '%' or '_' in the base acts as a LIKE wildcard.
                syncCalls.AppendLine("\t\t   and c.FilePath LIKE @SourceAudiosBasePath + '%' -- IMPORTANTE");
                // ORDER BY with TOP 500 makes the batch the 500 lowest CallIDs rather than an
                // arbitrary 500.
                syncCalls.AppendLine("\t\t ORDER BY c.CallID");
                syncCalls.AppendLine("");
                syncCalls.AppendLine("\t\t-- Log do primeiro registro adicionado no Parent Server");
                // The FIRST row logs @FirstID before any rows are written. If the insert then
                // fails, the run leaves a FIRST row without a LAST row.
                syncCalls.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncCalls.AppendLine("\t\tVALUES (@FenbeVoID, N'Calls', @FirstID, N'INSERT', 'FIRST')");
                syncCalls.AppendLine("\t\t\t\t\t");
                syncCalls.AppendLine("\t\t/* Insere os registros que não existem no Parent Server */");
                // FilialCallID receives the local CallID. It is the key that every anti-join in
                // this procedure checks with lc.FilialCallID IS NULL, which is how a call already
                // copied is recognized and skipped.
                syncCalls.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.Calls");
                syncCalls.AppendLine("\t\t\t\t(FenbeVoID");
                syncCalls.AppendLine("\t\t\t\t,FilialCallID --!!");
                syncCalls.AppendLine("\t\t\t\t,ChannelID");
                syncCalls.AppendLine("\t\t\t\t,ProviderName");
                syncCalls.AppendLine("\t\t\t\t,ChannelName");
                syncCalls.AppendLine("\t\t\t\t,Note");
                syncCalls.AppendLine("\t\t\t\t,Dtmf");
                syncCalls.AppendLine("\t\t\t\t,Outgoing");
                syncCalls.AppendLine("\t\t\t\t,DtBegin");
                syncCalls.AppendLine("\t\t\t\t,DtEnd");
                syncCalls.AppendLine("\t\t\t\t,FilePath");
                syncCalls.AppendLine("\t\t\t\t,DtDtmf");
                syncCalls.AppendLine("\t\t\t\t,Completed)");
                // This batch and the queue batch both start at @FirstID, but their filters differ,
                // so their 500-row windows can end at different CallIDs. Example: if CallIDs 341
                // to 900 all qualify here but only even ones have a file, Calls receives 341 to
                // 840 while the queue receives the 280 even IDs from 342 to 900.
                syncCalls.AppendLine("\t\tSELECT TOP 500 c.FenbeVoID");
                syncCalls.AppendLine("\t\t\t  ,c.CallID --!!");
                syncCalls.AppendLine("\t\t\t  ,c.ChannelID   ");
                syncCalls.AppendLine("\t\t\t  ,c.ProviderName");
                syncCalls.AppendLine("\t\t\t  ,c.ChannelName ");
                syncCalls.AppendLine("\t\t\t  ,c.Note        ");
                syncCalls.AppendLine("\t\t\t  ,c.Dtmf        ");
                syncCalls.AppendLine("\t\t\t  ,c.Outgoing    ");
                syncCalls.AppendLine("\t\t\t  ,c.DtBegin     ");
                syncCalls.AppendLine("\t\t\t  ,c.DtEnd       ");
                // Remote rows get a NULL FilePath. The remote location of a call's audio is held
                // only in AudioFilesStack.TargetFilePath.
                syncCalls.AppendLine("\t\t\t  ,NULL --c.FilePath");
                syncCalls.AppendLine("\t\t\t  ,c.DtDtmf      ");
                syncCalls.AppendLine("\t\t\t  ,c.Completed");
                syncCalls.AppendLine("\t\t  FROM Calls c ");
                syncCalls.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Calls lc ");
                syncCalls.AppendLine("\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncCalls.AppendLine("\t\t\t\t\tAND c.CallID = lc.FilialCallID");
                syncCalls.AppendLine("\t\t WHERE ( lc.FilialCallID IS NULL )");
                syncCalls.AppendLine("\t\t   AND c.FenbeVoID = @FenbeVoID");
                syncCalls.AppendLine("\t\t   AND c.CallID >= @FirstID");
                syncCalls.AppendLine("\t\t   AND (c.Completed = 1 OR c.Outgoing = 2)/* Para capturar as ligações não atendidas também */");
                syncCalls.AppendLine("\t\t ORDER BY c.CallID");
                syncCalls.AppendLine("");
                syncCalls.AppendLine("\t\t-- Pega o último CallID local que foi replicado para o Parent Server");
                // @LastID is the highest FilialCallID now stored remotely for this FenbeVoID, so
                // it also covers rows synced in earlier runs. ISNULL turns an empty result into 0.
                syncCalls.AppendLine("\t\tSET @LastID = (SELECT ISNULL(MAX(FilialCallID),0)");
                syncCalls.AppendLine("\t\t\t\t\t\t FROM linkedServer.GravadorRamal.dbo.Calls ");
                syncCalls.AppendLine("\t\t\t\t\t\tWHERE FenbeVoID = @FenbeVoID)");
                syncCalls.AppendLine("\t\t");
                syncCalls.AppendLine("\t\t-- Log da última ligação replicada no Parent Server");
                syncCalls.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                // This LAST row is what the @FirstID query reads on the next run. Deleting or
                // changing Calls LAST rows in the remote SyncLogs moves the starting point of
                // later runs.
                syncCalls.AppendLine("\t\tVALUES (@FenbeVoID, N'Calls', @LastID, N'INSERT', N'LAST')");
                syncCalls.AppendLine("\tEND");
                syncCalls.AppendLine("\tELSE");
                syncCalls.AppendLine("\tBEGIN");
                syncCalls.AppendLine("\t\t-- Log");
                // This branch logs with no ID, so it never moves the watermark.
                syncCalls.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncCalls.AppendLine("\t\tVALUES (@FenbeVoID, N'Calls', N'INSERT', 'NO NEW RECORDS')");
                syncCalls.AppendLine("\tEND");
                syncCalls.AppendLine("");
                syncCalls.AppendLine("END TRY");
                // Unlike the other Sync procedures, this CATCH logs with Action SYNC rather than
                // ERROR SYNC, so a reader filtering on ERROR SYNC does not see Calls errors.
                syncCalls.AppendLine("BEGIN CATCH\t");
                syncCalls.AppendLine("\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncCalls.AppendLine("");
                syncCalls.AppendLine("\tSELECT @xstate = XACT_STATE()");
                syncCalls.AppendLine("\t\t   ,@ErrorMessage = ('ErrorNumber: ' + RTRIM(LTRIM(STR(ERROR_NUMBER())))");
                syncCalls.AppendLine("\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncCalls.AppendLine("\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncCalls.AppendLine("\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ERROR_PROCEDURE()");
                syncCalls.AppendLine("\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncCalls.AppendLine("\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncCalls.AppendLine("");
                syncCalls.AppendLine("\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncCalls.AppendLine("\tVALUES (@FenbeVoID, N'Calls', N'SYNC', @ErrorMessage)");
                syncCalls.AppendLine("\t");
                syncCalls.AppendLine("\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncCalls.AppendLine("\tVALUES (@FenbeVoID, N'Calls',N'SYNC', @ErrorMessage)");
                syncCalls.AppendLine("END CATCH");

                return syncCalls.ToString();
            }
        }
        #endregion

        #region "SyncCallsAccessRules"
        /// <summary>
        /// Returns the script for dbo.usp_SyncCallsAccessRules. It runs four steps in order: copy
        /// remote-only rules for this FenbeVoID into the local table, run a DELETE against the
        /// remote table, update matching remote rules from the local ones, and insert local rules
        /// that are missing remotely with FIRST/LAST logging. Rules match on FenbeVoID,
        /// CallsAccessRuleID and ChannelID.
        /// </summary>
        public static String SyncCallsAccessRules
        {
            get
            {
                StringBuilder syncCallsAccessRules = new StringBuilder();

                syncCallsAccessRules.AppendLine("CREATE PROCEDURE dbo.usp_SyncCallsAccessRules");
                syncCallsAccessRules.AppendLine("\t\t\t\t @FenbeVoID INT");
                syncCallsAccessRules.AppendLine("AS");
                syncCallsAccessRules.AppendLine("\tBEGIN TRY");
                syncCallsAccessRules.AppendLine("\t\tDECLARE @FirstID int,");
                syncCallsAccessRules.AppendLine("\t\t\t\t@LastID int");
                // The local insert runs before the remote DELETE, so rows that exist only remotely
                // are copied into the local table first. CallsAccessRuleID is not in the column
                // list, so the rule ID is not copied.
                syncCallsAccessRules.AppendLine("\tINSERT INTO CallsaccessRules (FenbeVoID, TargetFenbeVoID, UserID, RoleID, ChannelID, DtCallsPeriodBegin, DtCallsPeriodEnd)");
                syncCallsAccessRules.AppendLine("\tSELECT lar.FenbeVoID, lar.TargetFenbeVoID, lar.UserID, lar.RoleID, lar.ChannelID, lar.DtCallsPeriodBegin, lar.DtCallsPeriodEnd");
                syncCallsAccessRules.AppendLine("\t  FROM CallsAccessRules ar ");
                // The RIGHT OUTER JOIN keeps every remote row and pairs it with a local row where
                // one exists. With ar.CallsAccessRuleID IS NULL, only remote rows with no local
                // match remain. A NULL ChannelID never satisfies the equality, so such a row
                // always counts as unmatched.
                syncCallsAccessRules.AppendLine("\t\t\tRIGHT OUTER JOIN linkedServer.GravadorRamal.dbo.CallsAccessRules lar ");
                syncCallsAccessRules.AppendLine("\t\t\t\tON ar.FenbeVoID = lar.FenbeVoID ");
                syncCallsAccessRules.AppendLine("\t\t\t\tAND ar.CallsAccessRuleID = lar.CallsAccessRuleID");
                syncCallsAccessRules.AppendLine("\t\t\t\tAND ar.ChannelID = lar.ChannelID");
                syncCallsAccessRules.AppendLine("\t WHERE lar.FenbeVoID = @FenbeVoID");
                syncCallsAccessRules.AppendLine("\t   AND ( ar.CallsAccessRuleID IS NULL )");
                // The DELETE uses the same join but does not test ar, and it runs before the
                // UPDATE and the INSERT that write local rules to the remote side.
                syncCallsAccessRules.AppendLine("\tDELETE linkedServer.GravadorRamal.dbo.CallsAccessRules");
                syncCallsAccessRules.AppendLine("\t  FROM CallsAccessRules ar ");
                syncCallsAccessRules.AppendLine("\t\t\tRIGHT OUTER JOIN linkedServer.GravadorRamal.dbo.CallsAccessRules lar ");
                syncCallsAccessRules.AppendLine("\t\t\t\tON ar.FenbeVoID = lar.FenbeVoID ");
                syncCallsAccessRules.AppendLine("\t\t\t\tAND ar.CallsAccessRuleID = lar.CallsAccessRuleID");
                syncCallsAccessRules.AppendLine("\t\t\t\tAND ar.ChannelID = lar.ChannelID");
                syncCallsAccessRules.AppendLine("\t WHERE lar.FenbeVoID = @FenbeVoID");
                // ChannelID is both a join key and an assigned column, so that assignment writes
                // back the value it already has. The other five columns carry the local values.
                syncCallsAccessRules.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.CallsAccessRules");
                syncCallsAccessRules.AppendLine("\t\t   SET lar.ChannelID \t\t   = ar.ChannelID");
                syncCallsAccessRules.AppendLine("\t\t\t  ,lar.TargetFenbeVoID\t   = ar.TargetFenbeVoID");
                syncCallsAccessRules.AppendLine("\t\t\t  ,lar.RoleID\t\t\t   = ar.RoleID");
                syncCallsAccessRules.AppendLine("\t\t\t  ,lar.UserID              = ar.UserID");
                syncCallsAccessRules.AppendLine("\t\t\t  ,lar.DtCallsPeriodBegin  = ar.DtCallsPeriodBegin");
                syncCallsAccessRules.AppendLine("\t\t\t  ,lar.DtCallsPeriodEnd\t   = ar.DtCallsPeriodEnd");
                syncCallsAccessRules.AppendLine("\t\t  FROM CallsAccessRules ar ");
                syncCallsAccessRules.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.CallsAccessRules lar ");
                syncCallsAccessRules.AppendLine("\t\t\t\t\tON ar.FenbeVoID = lar.FenbeVoID ");
                syncCallsAccessRules.AppendLine("\t\t\t\t\tAND ar.CallsAccessRuleID = lar.CallsAccessRuleID");
                syncCallsAccessRules.AppendLine("\t\t\t\t\tAND ar.ChannelID = lar.ChannelID");
                syncCallsAccessRules.AppendLine("\t\t WHERE ar.FenbeVoID = @FenbeVoID");
                // The MIN/MAX over local rules with no remote match decides between the FIRST/LAST
                // branch and NO NEW RECORDS, as in the other Sync procedures.
                syncCallsAccessRules.AppendLine("\t\tSELECT @FirstID = MIN(ar.CallsAccessRuleID), @LastID = MAX(ar.CallsAccessRuleID)");
                syncCallsAccessRules.AppendLine("\t\t  FROM CallsAccessRules ar ");
                syncCallsAccessRules.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.CallsAccessRules lar ");
                syncCallsAccessRules.AppendLine("\t\t\t\t\tON ar.FenbeVoID = lar.FenbeVoID ");
                syncCallsAccessRules.AppendLine("\t\t\t\t\tAND ar.CallsAccessRuleID = lar.CallsAccessRuleID");
                syncCallsAccessRules.AppendLine("\t\t\t\t\tAND ar.ChannelID = lar.ChannelID");
                syncCallsAccessRules.AppendLine("\t\t WHERE ar.FenbeVoID = @FenbeVoID");
                syncCallsAccessRules.AppendLine("\t\t   AND ( lar.CallsAccessRuleID IS NULL )");
                syncCallsAccessRules.AppendLine("\t\tIF @FirstID IS NOT NULL");
                syncCallsAccessRules.AppendLine("\t\tBEGIN");
                syncCallsAccessRules.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncCallsAccessRules.AppendLine("\t\t\tVALUES (@FenbeVoID, N'CallsAccessRules', @FirstID, N'INSERT', 'FIRST')");
                // Unlike the local insert above, this insert includes CallsAccessRuleID, so remote
                // rows keep the local rule IDs that the join keys compare.
                syncCallsAccessRules.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.CallsAccessRules");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t(FenbeVoID");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t,CallsAccessRuleID");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t,ChannelID");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t,TargetFenbeVoID");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t,RoleID");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t,UserID");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t,DtCallsPeriodBegin");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t,DtCallsPeriodEnd)");
                syncCallsAccessRules.AppendLine("\t\t\tSELECT ar.FenbeVoID");
                syncCallsAccessRules.AppendLine("\t\t\t\t  ,ar.CallsAccessRuleID");
                syncCallsAccessRules.AppendLine("\t\t\t\t  ,ar.ChannelID");
                syncCallsAccessRules.AppendLine("\t\t\t\t  ,ar.TargetFenbeVoID");
                syncCallsAccessRules.AppendLine("\t\t\t\t  ,ar.RoleID");
                syncCallsAccessRules.AppendLine("\t\t\t\t  ,ar.UserID");
                syncCallsAccessRules.AppendLine("\t\t\t\t  ,ar.DtCallsPeriodBegin");
                syncCallsAccessRules.AppendLine("\t\t\t\t  ,ar.DtCallsPeriodEnd");
                syncCallsAccessRules.AppendLine("\t\t\t  FROM CallsAccessRules ar ");
                syncCallsAccessRules.AppendLine("\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.CallsAccessRules lar ");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t\tON ar.FenbeVoID = lar.FenbeVoID ");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t\tAND ar.CallsAccessRuleID = lar.CallsAccessRuleID");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t\tAND ar.ChannelID = lar.ChannelID");
                syncCallsAccessRules.AppendLine("\t\t\t WHERE ar.FenbeVoID = @FenbeVoID");
                syncCallsAccessRules.AppendLine("\t\t\t   AND ( lar.CallsAccessRuleID IS NULL ) ");
                syncCallsAccessRules.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncCallsAccessRules.AppendLine("\t\t\tVALUES (@FenbeVoID, N'CallsAccessRules', @LastID, N'INSERT', 'LAST')");
                syncCallsAccessRules.AppendLine("\t\tEND");
                syncCallsAccessRules.AppendLine("\t\tELSE");
                syncCallsAccessRules.AppendLine("\t\tBEGIN");
                syncCallsAccessRules.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncCallsAccessRules.AppendLine("\t\t\tVALUES (@FenbeVoID, N'CallsAccessRules', N'INSERT', 'NO NEW RECORDS')");
                syncCallsAccessRules.AppendLine("\t\tEND");
                syncCallsAccessRules.AppendLine("\tEND TRY");
                syncCallsAccessRules.AppendLine("\tBEGIN CATCH\t");
                // CATCH writes ERROR SYNC with TableSource CallsAccessRules to both logs. There is
                // no transaction, so steps that completed before the error stay applied.
                syncCallsAccessRules.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncCallsAccessRules.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncCallsAccessRules.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ERROR_PROCEDURE()");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncCallsAccessRules.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncCallsAccessRules.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncCallsAccessRules.AppendLine("\t\tVALUES (@FenbeVoID, N'CallsAccessRules', N'ERROR SYNC', @ErrorMessage)");
                syncCallsAccessRules.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncCallsAccessRules.AppendLine("\t\tVALUES (@FenbeVoID, N'CallsAccessRules', N'ERROR SYNC', @ErrorMessage)");
                syncCallsAccessRules.AppendLine("\tEND CATCH");
                
                return syncCallsAccessRules.ToString();
            }
        }
        #endregion

        #region "SyncChannels"
        /// <summary>
        /// Returns the script for dbo.usp_SyncChannels. It updates remote channels that match on
        /// FenbeVoID, ProviderID and ChannelID, then inserts the unmatched local ones with
        /// FIRST/LAST logging. No remote channel is deleted.
        /// </summary>
        public static String SyncChannels
        {
            get
            {
                StringBuilder syncChannels = new StringBuilder();

                syncChannels.AppendLine("CREATE PROCEDURE dbo.usp_SyncChannels");
                syncChannels.AppendLine("\t\t\t\t @FenbeVoID INT ");
                syncChannels.AppendLine("AS");
                syncChannels.AppendLine("\tBEGIN TRY");
                syncChannels.AppendLine("\t\tDECLARE @FirstID int,");
                syncChannels.AppendLine("\t\t\t\t@LastID int");
                syncChannels.AppendLine("\t\t");
                syncChannels.AppendLine("\t\t/* Atualiza os campos necessários */");
                // The key includes ProviderID. A local channel whose ProviderID differs from the
                // remote row with the same ChannelID is not updated here; it counts as missing and
                // is inserted as a new remote row.
                syncChannels.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.Channels");
                syncChannels.AppendLine("\t\t   SET lc.ProviderID       = c.ProviderID");
                syncChannels.AppendLine("\t\t\t  ,lc.Channel\t\t   = c.Channel");
                syncChannels.AppendLine("\t\t\t  ,lc.ChannelType      = c.ChannelType");
                syncChannels.AppendLine("\t\t\t  ,lc.Name \t  \t\t   = c.Name");
                syncChannels.AppendLine("\t\t\t  ,lc.Number           = c.Number");
                syncChannels.AppendLine("\t\t\t  ,lc.SecsBetweenCalls = c.SecsBetweenCalls");
                syncChannels.AppendLine("\t\t\t  ,lc.Enabled     \t   = c.Enabled");
                syncChannels.AppendLine("\t\t\t  ,lc.ShowNameOrNumber = c.ShowNameOrNumber");
                syncChannels.AppendLine("\t\t\t  ,lc.BinaMode         = c.BinaMode");
                syncChannels.AppendLine("\t\t\t  ,lc.TimeSilence      = c.TimeSilence");
                syncChannels.AppendLine("\t\t\t  ,lc.NoiseIdentify    = c.NoiseIdentify");
                syncChannels.AppendLine("\t\t\t  ,lc.RxGainLevel      = c.RxGainLevel");
                syncChannels.AppendLine("\t\t  FROM Channels c ");
                syncChannels.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.Channels lc ");
                syncChannels.AppendLine("\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncChannels.AppendLine("\t\t\t\t\tAND c.ProviderID = lc.ProviderID");
                syncChannels.AppendLine("\t\t\t\t\tAND c.ChannelID = lc.ChannelID");
                syncChannels.AppendLine("\t\t WHERE c.FenbeVoID = @FenbeVoID");
                syncChannels.AppendLine("\t\t   AND ( lc.ChannelID IS NOT NULL )");
                syncChannels.AppendLine("\t\t   ");
                syncChannels.AppendLine("\t\t-- Pega o primeiro e último IDs a serem replicados");
                // MIN and MAX range over ChannelID only, across all providers. Two missing
                // channels with the same ChannelID under different providers produce one logged
                // value.
                syncChannels.AppendLine("\t\tSELECT @FirstID = MIN(c.ChannelID), @LastID = MAX(c.ChannelID)");
                syncChannels.AppendLine("\t\t  FROM Channels c");
                syncChannels.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Channels lc ");
                syncChannels.AppendLine("\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncChannels.AppendLine("\t\t\t\t\tAND c.ProviderID = lc.ProviderID");
                syncChannels.AppendLine("\t\t\t\t\tAND c.ChannelID = lc.ChannelID");
                syncChannels.AppendLine("\t\t WHERE c.FenbeVoID = @FenbeVoID");
                syncChannels.AppendLine("\t\t   AND ( lc.ChannelID IS NULL )");
                syncChannels.AppendLine("\t\t");
                syncChannels.AppendLine("\t\tIF @FirstID IS NOT NULL");
                syncChannels.AppendLine("\t\tBEGIN");
                syncChannels.AppendLine("\t\t\t-- Log");
                syncChannels.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncChannels.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Channels', @FirstID, N'INSERT', 'FIRST')");
                syncChannels.AppendLine("\t\t\t");
                syncChannels.AppendLine("\t\t\t/* Insere os registros que não existem no Parent Server */");
                // The INSERT column list and the SELECT list pair up by position, and both lists
                // carry the same fourteen columns, in the same order, as the UPDATE above.
                syncChannels.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.Channels");
                syncChannels.AppendLine("\t\t\t\t\t(FenbeVoID");
                syncChannels.AppendLine("\t\t\t\t\t,ChannelID");
                syncChannels.AppendLine("\t\t\t\t\t,ProviderID");
                syncChannels.AppendLine("\t\t\t\t\t,Channel");
                syncChannels.AppendLine("\t\t\t\t\t,ChannelType");
                syncChannels.AppendLine("\t\t\t\t\t,Name");
                syncChannels.AppendLine("\t\t\t\t\t,Number");
                syncChannels.AppendLine("\t\t\t\t\t,SecsBetweenCalls");
                syncChannels.AppendLine("\t\t\t\t\t,Enabled");
                syncChannels.AppendLine("\t\t\t\t\t,ShowNameOrNumber");
                syncChannels.AppendLine("\t\t\t\t\t,BinaMode");
                syncChannels.AppendLine("\t\t\t\t\t,TimeSilence");
                syncChannels.AppendLine("\t\t\t\t\t,NoiseIdentify");
                syncChannels.AppendLine("\t\t\t\t\t,RxGainLevel)");
                syncChannels.AppendLine("\t\t\tSELECT c.FenbeVoID");
                syncChannels.AppendLine("\t\t\t\t  ,c.ChannelID");
                syncChannels.AppendLine("\t\t\t\t  ,c.ProviderID");
                syncChannels.AppendLine("\t\t\t\t  ,c.Channel");
                syncChannels.AppendLine("\t\t\t\t  ,c.ChannelType");
                syncChannels.AppendLine("\t\t\t\t  ,c.Name");
                syncChannels.AppendLine("\t\t\t\t  ,c.Number");
                syncChannels.AppendLine("\t\t\t\t  ,c.SecsBetweenCalls");
                syncChannels.AppendLine("\t\t\t\t  ,c.Enabled");
                syncChannels.AppendLine("\t\t\t\t  ,c.ShowNameOrNumber");
                syncChannels.AppendLine("\t\t\t\t  ,c.BinaMode");
                syncChannels.AppendLine("\t\t\t\t  ,c.TimeSilence");
                syncChannels.AppendLine("\t\t\t\t  ,c.NoiseIdentify");
                syncChannels.AppendLine("\t\t\t\t  ,c.RxGainLevel");
                syncChannels.AppendLine("\t\t\t  FROM Channels c");
                syncChannels.AppendLine("\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Channels lc ");
                syncChannels.AppendLine("\t\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncChannels.AppendLine("\t\t\t\t\t\tAND c.ProviderID = lc.ProviderID");
                syncChannels.AppendLine("\t\t\t\t\t\tAND c.ChannelID = lc.ChannelID");
                syncChannels.AppendLine("\t\t\t WHERE c.FenbeVoID = @FenbeVoID");
                // The -- comment stops at the newline that AppendLine adds, so the next appended
                // line still runs. Switching these calls to Append would comment out the rest of
                // the script.
                syncChannels.AppendLine("\t\t\t   AND ( lc.ChannelID IS NULL ) --OR lc.ProviderID IS NULL)");
                syncChannels.AppendLine("\t\t\t");
                syncChannels.AppendLine("\t\t\t-- Log");
                syncChannels.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncChannels.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Channels', @LastID, N'INSERT', 'LAST')");
                syncChannels.AppendLine("\t\tEND");
                syncChannels.AppendLine("\t\tELSE");
                syncChannels.AppendLine("\t\tBEGIN");
                syncChannels.AppendLine("\t\t\t-- Log");
                syncChannels.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncChannels.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Channels', N'INSERT', 'NO NEW RECORDS')");
                syncChannels.AppendLine("\t\tEND");
                syncChannels.AppendLine("\tEND TRY");
                syncChannels.AppendLine("\tBEGIN CATCH\t");
                syncChannels.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncChannels.AppendLine("\t\t\t\t");
                syncChannels.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncChannels.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncChannels.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncChannels.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncChannels.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ERROR_PROCEDURE()");
                syncChannels.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncChannels.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncChannels.AppendLine("\t");
                syncChannels.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncChannels.AppendLine("\t\tVALUES (@FenbeVoID, N'Channels', N'ERROR SYNC', @ErrorMessage)");
                syncChannels.AppendLine("\t\t");
                syncChannels.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncChannels.AppendLine("\t\tVALUES (@FenbeVoID, N'Channels', N'ERROR SYNC', @ErrorMessage)");
                syncChannels.AppendLine("\tEND CATCH");

                return syncChannels.ToString();
            }
        }
        #endregion

        #region "SyncContacts"
        /// <summary>
        /// Returns the script for dbo.usp_SyncContacts. It deletes remote contacts for this
        /// FenbeVoID that no longer exist locally, updates Name and Number on the remaining
        /// matches, and inserts local contacts missing remotely with FIRST/LAST logging. Contacts
        /// match on FenbeVoID and ContactID.
        /// </summary>
        public static String SyncContacts
        {
            get
            {
                StringBuilder syncContacts = new StringBuilder();

                syncContacts.AppendLine("CREATE PROCEDURE dbo.usp_SyncContacts");
                syncContacts.AppendLine("\t\t\t\t @FenbeVoID INT ");
                syncContacts.AppendLine("AS");
                syncContacts.AppendLine("");
                syncContacts.AppendLine("\tBEGIN TRY");
                syncContacts.AppendLine("\t\tDECLARE @FirstID int,");
                syncContacts.AppendLine("\t\t\t\t@LastID int");
                syncContacts.AppendLine("\t\t\t\t");
                syncContacts.AppendLine("\t\t/* Remove registros do Parent Server que não estão mais na Filial */");
                // The DELETE is held as text in an NVARCHAR(500) and run through sp_executeSQL
                // with @FenbeVoID passed as a parameter. The concatenated text has to stay within
                // 500 characters, because a longer assignment is cut off.
                syncContacts.AppendLine("\t\tDECLARE @SqlUsers NVARCHAR(500) =");
                syncContacts.AppendLine("\t\t\tN'DELETE FROM linkedServer.GravadorRamal.dbo.Contacts'");
                syncContacts.AppendLine("\t\t\t+'  FROM linkedServer.GravadorRamal.dbo.Contacts lc'");
                // The LEFT JOIN from remote to local, with c.ContactID IS NULL, selects remote
                // rows with no local match. Example: remote IDs 1, 2, 3 and local IDs 1, 3 for the
                // same FenbeVoID delete only contact 2.
                syncContacts.AppendLine("\t\t\t+'\t\tLEFT JOIN Contacts c ON'");
                syncContacts.AppendLine("\t\t\t+'\t\t\t\tc.FenbeVoID = lc.FenbeVoID'");
                syncContacts.AppendLine("\t\t\t+'\t\t\tAND c.ContactID = lc.ContactID'");
                syncContacts.AppendLine("\t\t\t+' WHERE lc.FenbeVoID = @FenbeVoID'");
                syncContacts.AppendLine("\t\t\t+'   AND ( c.ContactID IS NULL )'");
                // Inside the dynamic text, the unqualified Contacts resolves in the current
                // database of the session, the same database the procedure's static statements
                // use.
                syncContacts.AppendLine("\t\tEXECUTE sp_executeSQL @SqlUsers, N'@FenbeVoID int', @FenbeVoID = @FenbeVoID;");
                syncContacts.AppendLine("");
                syncContacts.AppendLine("\t\t/* Update */");
                // Only Name and Number are copied. Because the delete has already run, every
                // remote row still present for this FenbeVoID has a local match.
                syncContacts.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.Contacts");
                syncContacts.AppendLine("\t\t   SET lc.Name\t = c.Name");
                syncContacts.AppendLine("\t\t\t  ,lc.Number = c.Number");
                syncContacts.AppendLine("\t\t  FROM Contacts c ");
                syncContacts.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.Contacts lc ");
                syncContacts.AppendLine("\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncContacts.AppendLine("\t\t\t\t\tAND c.ContactID = lc.ContactID");
                syncContacts.AppendLine("\t\t WHERE c.FenbeVoID = @FenbeVoID");
                syncContacts.AppendLine("\t\t   AND ( lc.ContactID IS NOT NULL )");
                syncContacts.AppendLine("");
                syncContacts.AppendLine("\t\t-- Pega o primeiro e último IDs a serem replicados");
                // The MIN/MAX range over contacts missing remotely decides whether the insert
                // branch runs. An empty result leaves both variables NULL.
                syncContacts.AppendLine("\t\tSELECT @FirstID = MIN(c.ContactID), @LastID = MAX(c.ContactID)");
                syncContacts.AppendLine("\t\t  FROM Contacts c ");
                syncContacts.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Contacts lc ");
                syncContacts.AppendLine("\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncContacts.AppendLine("\t\t\t\t\tAND c.ContactID = lc.ContactID");
                syncContacts.AppendLine("\t\t WHERE c.FenbeVoID = @FenbeVoID");
                syncContacts.AppendLine("\t\t   AND ( lc.ContactID IS NULL )\t\t   ");
                syncContacts.AppendLine("");
                syncContacts.AppendLine("\t\tIF @FirstID IS NOT NULL");
                syncContacts.AppendLine("\t\tBEGIN");
                syncContacts.AppendLine("\t\t\t-- Log");
                syncContacts.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncContacts.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Contacts', @FirstID, N'INSERT', 'FIRST')");
                syncContacts.AppendLine("\t\t\t\t\t");
                syncContacts.AppendLine("\t\t\t/* Insere os registros que não existem no Parent Server */");
                // New remote contacts keep the local ContactID, which the delete, update and
                // anti-join in this procedure all compare against.
                syncContacts.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.Contacts");
                syncContacts.AppendLine("\t\t\t\t\t(FenbeVoID");
                syncContacts.AppendLine("\t\t\t\t\t,ContactID");
                syncContacts.AppendLine("\t\t\t\t\t,Name");
                syncContacts.AppendLine("\t\t\t\t\t,Number)");
                syncContacts.AppendLine("\t\t\tSELECT c.FenbeVoID");
                syncContacts.AppendLine("\t\t\t\t  ,c.ContactID");
                syncContacts.AppendLine("\t\t\t\t  ,c.Name");
                syncContacts.AppendLine("\t\t\t\t  ,c.Number");
                syncContacts.AppendLine("\t\t\t  FROM Contacts c ");
                syncContacts.AppendLine("\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Contacts lc ");
                syncContacts.AppendLine("\t\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncContacts.AppendLine("\t\t\t\t\t\tAND c.ContactID = lc.ContactID");
                syncContacts.AppendLine("\t\t\t WHERE c.FenbeVoID = @FenbeVoID");
                syncContacts.AppendLine("\t\t\t   AND ( lc.ContactID IS NULL )");
                syncContacts.AppendLine("");
                syncContacts.AppendLine("\t\t\t-- Log");
                syncContacts.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncContacts.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Contacts', @LastID, N'INSERT', 'LAST')");
                syncContacts.AppendLine("\t\tEND");
                syncContacts.AppendLine("\t\tELSE");
                syncContacts.AppendLine("\t\tBEGIN");
                syncContacts.AppendLine("\t\t\t-- Log");
                syncContacts.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncContacts.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Contacts', N'INSERT', 'NO NEW RECORDS')");
                syncContacts.AppendLine("\t\tEND");
                syncContacts.AppendLine("\tEND TRY");
                syncContacts.AppendLine("\tBEGIN CATCH\t");
                syncContacts.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncContacts.AppendLine("\t\t\t\t");
                syncContacts.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncContacts.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncContacts.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncContacts.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                // ISNULL keeps the message from turning NULL when ERROR_PROCEDURE() returns NULL.
                syncContacts.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ISNULL(ERROR_PROCEDURE(), '')");
                syncContacts.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncContacts.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncContacts.AppendLine("\t");
                syncContacts.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncContacts.AppendLine("\t\tVALUES (@FenbeVoID, N'Contacts', N'ERROR SYNC', @ErrorMessage)");
                syncContacts.AppendLine("\t\t");
                syncContacts.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncContacts.AppendLine("\t\tVALUES (@FenbeVoID, N'Contacts', N'ERROR SYNC', @ErrorMessage)");
                syncContacts.AppendLine("\tEND CATCH");
                
                return syncContacts.ToString();
            }
        }
        #endregion

        #region "SyncControls"
        /// <summary>
        /// Returns the script for dbo.usp_SyncControls. It updates remote controls that match on
        /// FenbeVoID and ControlID, then inserts local controls missing remotely with FIRST/LAST
        /// logging. It has no delete step.
        /// </summary>
        public static String SyncControls
        {
            get
            {
                StringBuilder syncControls = new StringBuilder();

                syncControls.AppendLine("CREATE PROCEDURE dbo.usp_SyncControls");
                syncControls.AppendLine("\t\t\t\t @FenbeVoID INT");
                syncControls.AppendLine("AS");
                syncControls.AppendLine("\tBEGIN TRY");
                syncControls.AppendLine("\t\tDECLARE @FirstID int,");
                syncControls.AppendLine("\t\t\t\t@LastID int\t\t");
                syncControls.AppendLine("\t\t");
                syncControls.AppendLine("\t\t/* Atualiza campos necessários */");
                // Five descriptive columns are copied. The key columns are only read, so a control
                // whose ControlID changes locally appears as a new row rather than an update.
                syncControls.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.Controls");
                syncControls.AppendLine("\t\t   SET lc.Name        = c.Name");
                syncControls.AppendLine("\t\t\t  ,lc.Description = c.Description");
                syncControls.AppendLine("\t\t\t  ,lc.Form        = c.Form");
                syncControls.AppendLine("\t\t\t  ,lc.Application = c.Application");
                syncControls.AppendLine("\t\t\t  ,lc.IsParent    = c.IsParent");
                syncControls.AppendLine("\t\t  FROM Controls c ");
                syncControls.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.Controls lc ");
                syncControls.AppendLine("\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncControls.AppendLine("\t\t\t\t\tAND c.ControlID = lc.ControlID");
                syncControls.AppendLine("\t\t WHERE c.FenbeVoID = @FenbeVoID");
                syncControls.AppendLine("\t\t   AND ( lc.ControlID IS NOT NULL )");
                syncControls.AppendLine("\t\t ");
                syncControls.AppendLine("\t\t-- Pega o primeiro e último IDs a serem replicados");
                // With @FirstID NULL, the ELSE branch logs NO NEW RECORDS, and the insert below is
                // skipped.
                syncControls.AppendLine("\t\tSELECT @FirstID = MIN(c.ControlID), @LastID = MAX(c.ControlID)");
                syncControls.AppendLine("\t\t  FROM Controls c ");
                syncControls.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Controls lc ");
                syncControls.AppendLine("\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncControls.AppendLine("\t\t\t\t\tAND c.ControlID = lc.ControlID");
                syncControls.AppendLine("\t\t WHERE c.FenbeVoID = @FenbeVoID");
                syncControls.AppendLine("\t\t   AND ( lc.ControlID IS NULL )");
                syncControls.AppendLine("");
                syncControls.AppendLine("\t\tIF @FirstID IS NOT NULL");
                syncControls.AppendLine("\t\tBEGIN");
                syncControls.AppendLine("\t\t\t-- Log");
                syncControls.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncControls.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Controls', @FirstID, N'INSERT', 'FIRST')");
                syncControls.AppendLine("");
                syncControls.AppendLine("\t\t\t/* Insere os registros que não existem no Parent Server */");
                // The INSERT column list and the SELECT list pair up by position, and both use the
                // same seven columns.
                syncControls.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.Controls");
                syncControls.AppendLine("\t\t\t\t\t(FenbeVoID");
                syncControls.AppendLine("\t\t  \t\t\t,ControlID");
                syncControls.AppendLine("\t\t  \t\t\t,Name");
                syncControls.AppendLine("\t\t  \t\t\t,Description");
                syncControls.AppendLine("\t\t  \t\t\t,Form");
                syncControls.AppendLine("\t\t  \t\t\t,Application");
                syncControls.AppendLine("\t\t  \t\t\t,IsParent)");
                syncControls.AppendLine("\t\t\tSELECT c.FenbeVoID");
                syncControls.AppendLine("\t\t\t\t  ,c.ControlID");
                syncControls.AppendLine("\t\t\t\t  ,c.Name");
                syncControls.AppendLine("\t\t\t\t  ,c.Description");
                syncControls.AppendLine("\t\t\t\t  ,c.Form");
                syncControls.AppendLine("\t\t\t\t  ,c.Application");
                syncControls.AppendLine("\t\t\t\t  ,c.IsParent");
                syncControls.AppendLine("\t\t\t  FROM Controls c ");
                syncControls.AppendLine("\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Controls lc ");
                syncControls.AppendLine("\t\t\t\t\t\tON c.FenbeVoID = lc.FenbeVoID ");
                syncControls.AppendLine("\t\t\t\t\t\tAND c.ControlID = lc.ControlID");
                syncControls.AppendLine("\t\t\t WHERE c.FenbeVoID = @FenbeVoID");
                syncControls.AppendLine("\t\t\t   AND ( lc.ControlID IS NULL )");
                syncControls.AppendLine("");
                syncControls.AppendLine("\t\t\t-- Log");
                syncControls.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncControls.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Controls', @LastID, N'INSERT', 'LAST')");
                syncControls.AppendLine("\t\tEND");
                syncControls.AppendLine("\t\tELSE");
                syncControls.AppendLine("\t\tBEGIN");
                syncControls.AppendLine("\t\t\t-- Log");
                syncControls.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncControls.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Controls', N'INSERT', 'NO NEW RECORDS')");
                syncControls.AppendLine("\t\tEND");
                syncControls.AppendLine("\tEND TRY");
                syncControls.AppendLine("\tBEGIN CATCH\t");
                syncControls.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncControls.AppendLine("\t\t\t\t");
                syncControls.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncControls.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncControls.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncControls.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncControls.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ERROR_PROCEDURE()");
                syncControls.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncControls.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncControls.AppendLine("\t");
                syncControls.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncControls.AppendLine("\t\tVALUES (@FenbeVoID, N'Controls', N'ERROR SYNC', @ErrorMessage)");
                syncControls.AppendLine("\t\t");
                syncControls.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncControls.AppendLine("\t\tVALUES (@FenbeVoID, N'Controls', N'ERROR SYNC', @ErrorMessage)");
                syncControls.AppendLine("\tEND CATCH");

                return syncControls.ToString();
            }
        }
        #endregion

        #region "SyncControlsToPermissions"
        /// <summary>
        /// Returns the script for dbo.usp_SyncControlsToPermissions. It logs BEGIN DELETE, removes
        /// remote ControlID/PermissionID pairs for this FenbeVoID that are absent locally, logs
        /// INSERT BEGIN, copies missing pairs to the remote table, and logs INSERT END. There is no
        /// update step, because a row holds only its three key columns.
        /// </summary>
        public static String SyncControlsToPermissions
        {
            get
            {
                StringBuilder syncControlsToPermissions = new StringBuilder();
                
                syncControlsToPermissions.AppendLine("CREATE PROCEDURE dbo.usp_SyncControlsToPermissions");
                syncControlsToPermissions.AppendLine("\t\t\t\t @FenbeVoID INT");
                syncControlsToPermissions.AppendLine("AS");
                syncControlsToPermissions.AppendLine("\tBEGIN TRY");
                syncControlsToPermissions.AppendLine("\t\t");
                syncControlsToPermissions.AppendLine("\t\t-- Log");
                // This row is written before the delete. The Description text is stored as written
                // and is not interpreted by the procedure.
                syncControlsToPermissions.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncControlsToPermissions.AppendLine("\t\tVALUES (@FenbeVoID, N'ControlsToPermissions', N'BEGIN DELETE', 'Remover do Parent registros não existentes mais no Filial.')");
                syncControlsToPermissions.AppendLine("\t\t");
                // As in the other delete steps, the text is run by sp_executeSQL with @FenbeVoID
                // as a parameter, and it must fit within the 500 characters declared.
                syncControlsToPermissions.AppendLine("\t\tDECLARE @SqlControlsToPermissions NVARCHAR(500) =");
                syncControlsToPermissions.AppendLine("\t\t\tN'DELETE FROM linkedServer.GravadorRamal.dbo.ControlsToPermissions'");
                syncControlsToPermissions.AppendLine("\t\t\t+'  FROM linkedServer.GravadorRamal.dbo.ControlsToPermissions lcp'");
                syncControlsToPermissions.AppendLine("\t\t\t+'\t\tLEFT JOIN ControlsToPermissions cp ON'");
                syncControlsToPermissions.AppendLine("\t\t\t+'\t\t\t\tcp.FenbeVoID = lcp.FenbeVoID'");
                syncControlsToPermissions.AppendLine("\t\t\t+'\t\t\tAND cp.PermissionID = lcp.PermissionID'");
                syncControlsToPermissions.AppendLine("\t\t\t+'\t\t\tAND cp.ControlID = lcp.ControlID'");
                syncControlsToPermissions.AppendLine("\t\t\t+' WHERE lcp.FenbeVoID = @FenbeVoID'");
                // When the LEFT JOIN finds no local match, every cp column is NULL, so testing
                // both keys selects the same rows that testing one would.
                syncControlsToPermissions.AppendLine("\t\t\t+'   AND ( cp.ControlID IS NULL AND cp.PermissionID IS NULL )'");
                syncControlsToPermissions.AppendLine("\t\tEXECUTE sp_executeSQL @SqlControlsToPermissions, N'@FenbeVoID int', @FenbeVoID = @FenbeVoID;");
                syncControlsToPermissions.AppendLine("");
                syncControlsToPermissions.AppendLine("\t\t-- Log");
                syncControlsToPermissions.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncControlsToPermissions.AppendLine("\t\tVALUES (@FenbeVoID, N'ControlsToPermissions', N'INSERT', 'BEGIN')");
                syncControlsToPermissions.AppendLine("\t\t");
                syncControlsToPermissions.AppendLine("\t\t/* Insere o registros que não existem no Parent Server */");
                // This INSERT has no FenbeVoID filter, so it considers every local
                // ControlsToPermissions row, not only the rows for @FenbeVoID.
                syncControlsToPermissions.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.ControlsToPermissions");
                syncControlsToPermissions.AppendLine("\t\t\t\t(FenbeVoID");
                syncControlsToPermissions.AppendLine("\t\t\t\t,ControlID");
                syncControlsToPermissions.AppendLine("\t\t\t\t,PermissionID)");
                syncControlsToPermissions.AppendLine("\t\tSELECT cp.FenbeVoID");
                syncControlsToPermissions.AppendLine("\t\t\t  ,cp.ControlID");
                syncControlsToPermissions.AppendLine("\t\t\t  ,cp.PermissionID");
                syncControlsToPermissions.AppendLine("\t\t  FROM ControlsToPermissions cp ");
                syncControlsToPermissions.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.ControlsToPermissions lcp ");
                syncControlsToPermissions.AppendLine("\t\t\t\t\tON cp.FenbeVoID = lcp.FenbeVoID ");
                syncControlsToPermissions.AppendLine("\t\t\t\t\tAND cp.PermissionID = lcp.PermissionID ");
                syncControlsToPermissions.AppendLine("\t\t\t\t\tAND cp.ControlID = lcp.ControlID");
                syncControlsToPermissions.AppendLine("\t\t WHERE ( lcp.ControlID IS NULL AND lcp.PermissionID IS NULL )");
                syncControlsToPermissions.AppendLine("");
                syncControlsToPermissions.AppendLine("\t\t-- Log");
                syncControlsToPermissions.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                // The BEGIN and END log rows carry no counts or IDs. They mark only that the step
                // started and that it got past the insert.
                syncControlsToPermissions.AppendLine("\t\tVALUES (@FenbeVoID, N'ControlsToPermissions', N'INSERT', 'END')");
                syncControlsToPermissions.AppendLine("\tEND TRY");
                syncControlsToPermissions.AppendLine("\tBEGIN CATCH\t");
                syncControlsToPermissions.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncControlsToPermissions.AppendLine("\t\t\t\t");
                syncControlsToPermissions.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncControlsToPermissions.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncControlsToPermissions.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncControlsToPermissions.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncControlsToPermissions.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ISNULL(ERROR_PROCEDURE(), '')");
                syncControlsToPermissions.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncControlsToPermissions.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncControlsToPermissions.AppendLine("\t");
                syncControlsToPermissions.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncControlsToPermissions.AppendLine("\t\tVALUES (@FenbeVoID, N'ControlsToPermissions', N'ERROR SYNC', @ErrorMessage)");
                syncControlsToPermissions.AppendLine("\t\t");
                syncControlsToPermissions.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncControlsToPermissions.AppendLine("\t\tVALUES (@FenbeVoID, N'ControlsToPermissions', N'ERROR SYNC', @ErrorMessage)");
                syncControlsToPermissions.AppendLine("\tEND CATCH");

                return syncControlsToPermissions.ToString();
            }
        }
        #endregion

        #region "SyncIndexCounters"
        /// <summary>
        /// Returns the script for dbo.usp_SyncIndexCounters. It logs START SYNC, copies Value and
        /// DtUpdated onto remote counters that match on FenbeVoID and TableName, and inserts
        /// counters missing remotely. It writes no FIRST/LAST or end log.
        /// </summary>
        public static String SyncIndexCounters
        {
            get
            {
                StringBuilder syncIndexCounters = new StringBuilder();

                syncIndexCounters.AppendLine("CREATE PROCEDURE dbo.usp_SyncIndexCounters");
                syncIndexCounters.AppendLine("\t\t\t\t @FenbeVoID INT");
                syncIndexCounters.AppendLine("AS");
                syncIndexCounters.AppendLine("\tBEGIN TRY");
                syncIndexCounters.AppendLine("\t\t");
                // Description is not in the column list, so this START SYNC row has no description
                // text.
                syncIndexCounters.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action)");
                syncIndexCounters.AppendLine("\t\tVALUES (@FenbeVoID, N'IndexCounters', N'START SYNC')");
                syncIndexCounters.AppendLine("\t\t");
                syncIndexCounters.AppendLine("\t\t/* Update */");
                // TableName, together with FenbeVoID, is the whole key. Each local counter
                // overwrites the remote counter for the same table name, whatever value the remote
                // one holds.
                syncIndexCounters.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.IndexCounters");
                syncIndexCounters.AppendLine("\t\t   SET li.Value     = i.Value");
                syncIndexCounters.AppendLine("\t\t\t  ,li.DtUpdated = i.DtUpdated");
                syncIndexCounters.AppendLine("\t\t  FROM IndexCounters i ");
                syncIndexCounters.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.IndexCounters li ");
                syncIndexCounters.AppendLine("\t\t\t\t\tON i.FenbeVoID = li.FenbeVoID ");
                syncIndexCounters.AppendLine("\t\t\t\t\tAND i.TableName = li.TableName");
                syncIndexCounters.AppendLine("\t\t WHERE i.FenbeVoID = @FenbeVoID");
                syncIndexCounters.AppendLine("");
                syncIndexCounters.AppendLine("\t\t");
                syncIndexCounters.AppendLine("\t\t/* Insere os registros que não existem no Parent Server */");
                // The LEFT JOIN with li.TableName IS NULL limits the insert to counters that have
                // no remote row for this FenbeVoID and table name.
                syncIndexCounters.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.IndexCounters");
                syncIndexCounters.AppendLine("\t\t\t\t(FenbeVoID");
                syncIndexCounters.AppendLine("\t\t  \t\t,TableName");
                syncIndexCounters.AppendLine("\t\t  \t\t,Value");
                syncIndexCounters.AppendLine("\t\t  \t\t,DtUpdated)");
                syncIndexCounters.AppendLine("\t\tSELECT i.FenbeVoID");
                syncIndexCounters.AppendLine("\t\t\t  ,i.TableName");
                syncIndexCounters.AppendLine("\t\t\t  ,i.Value");
                syncIndexCounters.AppendLine("\t\t\t  ,i.DtUpdated");
                syncIndexCounters.AppendLine("\t\t  FROM IndexCounters i ");
                syncIndexCounters.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.IndexCounters li ");
                syncIndexCounters.AppendLine("\t\t\t\t\tON i.FenbeVoID = li.FenbeVoID ");
                syncIndexCounters.AppendLine("\t\t\t\t\tAND i.TableName = li.TableName");
                syncIndexCounters.AppendLine("\t\t WHERE i.FenbeVoID = @FenbeVoID");
                syncIndexCounters.AppendLine("\t\t   AND ( li.TableName IS NULL )");
                syncIndexCounters.AppendLine("\t\t\t\t\t");
                syncIndexCounters.AppendLine("\tEND TRY");
                syncIndexCounters.AppendLine("\tBEGIN CATCH\t");
                syncIndexCounters.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncIndexCounters.AppendLine("\t\t\t\t");
                syncIndexCounters.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncIndexCounters.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncIndexCounters.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncIndexCounters.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncIndexCounters.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ERROR_PROCEDURE()");
                syncIndexCounters.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncIndexCounters.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncIndexCounters.AppendLine("\t");
                syncIndexCounters.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncIndexCounters.AppendLine("\t\tVALUES (@FenbeVoID, N'IndexCounters', N'ERROR SYNC', @ErrorMessage)");
                syncIndexCounters.AppendLine("\t\t");
                syncIndexCounters.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncIndexCounters.AppendLine("\t\tVALUES (@FenbeVoID, N'IndexCounters', N'ERROR SYNC', @ErrorMessage)");
                syncIndexCounters.AppendLine("\tEND CATCH");

                return syncIndexCounters.ToString();
            }
        }
        #endregion

        #region "SyncMacs"
        /// <summary>
        /// Returns the script for dbo.usp_SyncMacs. It updates remote Macs rows that match on
        /// FenbeVoID, ProviderID and MacID, then inserts the unmatched local ones with FIRST/LAST
        /// logging. It has no delete step.
        /// </summary>
        public static String SyncMacs
        {
            get
            {
                StringBuilder procedure = new StringBuilder();
                
                procedure.AppendLine("CREATE PROCEDURE dbo.usp_SyncMacs");
                procedure.AppendLine("\t\t\t\t @FenbeVoID INT");
                procedure.AppendLine("AS");
                procedure.AppendLine("\tBEGIN TRY");                 
                procedure.AppendLine("\t\tDECLARE @FirstID int,");
                procedure.AppendLine("\t\t\t\t@LastID int");
                procedure.AppendLine("\t");                 
                procedure.AppendLine("\t\t/* Update */");                 
                // ProviderID is part of the join, so assigning it writes back the same value, and
                // Mac is the only column whose value this update can change. The WHERE clause
                // filters on the remote FenbeVoID, which the join makes equal to the local one.
                procedure.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.Macs");
                procedure.AppendLine("\t\t   SET lm.Mac = m.Mac");
                procedure.AppendLine("\t\t\t  ,lm.ProviderID = m.ProviderID");
                procedure.AppendLine("\t\t  FROM Macs m ");
                procedure.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.Macs lm ");
                procedure.AppendLine("\t\t\t\t\tON m.FenbeVoID = lm.FenbeVoID ");
                procedure.AppendLine("\t\t\t\t\tAND m.ProviderID = lm.ProviderID");
                procedure.AppendLine("\t\t\t\t\tAND m.MacID = lm.MacID");
                procedure.AppendLine("\t\t WHERE lm.FenbeVoID = @FenbeVoID");
                procedure.AppendLine("\t\t   AND ( lm.MacID IS NOT NULL )");
                procedure.AppendLine("\t\t");
                procedure.AppendLine("\t\t-- Pega o primeiro e último IDs a serem replicados");
                // A local row whose ProviderID differs from that of the remote row with the same
                // MacID counts as missing, and its MacID enters the MIN/MAX range.
                procedure.AppendLine("\t\tSELECT @FirstID = MIN(m.MacID), @LastID = MAX(m.MacID)");
                procedure.AppendLine("\t\t  FROM Macs m ");
                procedure.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Macs lm ");
                procedure.AppendLine("\t\t\t\t\tON m.FenbeVoID = lm.FenbeVoID ");
                procedure.AppendLine("\t\t\t\t\tAND m.ProviderID = lm.ProviderID");
                procedure.AppendLine("\t\t\t\t\tAND m.MacID = lm.MacID");
                procedure.AppendLine("\t\t WHERE ( lm.MacID IS NULL ) --OR lm.ProviderID IS NULL)");
                procedure.AppendLine("\t\t   AND m.FenbeVoID = @FenbeVoID");
                procedure.AppendLine("");
                procedure.AppendLine("\t\tIF @FirstID IS NOT NULL");
                procedure.AppendLine("\t\tBEGIN");
                procedure.AppendLine("\t\t\t-- Log");
                procedure.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                procedure.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Macs', @FirstID, N'INSERT', 'FIRST')");
                procedure.AppendLine("\t\t\t");
                procedure.AppendLine("\t\t\t/* Insere os registros que não existem no Parent Server */");
                // Inserted rows keep FenbeVoID, MacID and ProviderID, so the next run matches them
                // in the update step instead of inserting them again.
                procedure.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.Macs");
                procedure.AppendLine("\t\t\t\t\t(FenbeVoID");
                procedure.AppendLine("\t\t\t\t\t,MacID");
                procedure.AppendLine("\t\t\t\t\t,ProviderID");
                procedure.AppendLine("\t\t\t\t\t,Mac)");
                procedure.AppendLine("\t\t\tSELECT m.FenbeVoID");
                procedure.AppendLine("\t\t\t\t  ,m.MacID");
                procedure.AppendLine("\t\t\t\t  ,m.ProviderID");
                procedure.AppendLine("\t\t\t\t  ,m.Mac");
                procedure.AppendLine("\t\t\t  FROM Macs m ");
                procedure.AppendLine("\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Macs lm ");
                procedure.AppendLine("\t\t\t\t\t\tON m.FenbeVoID = lm.FenbeVoID ");
                procedure.AppendLine("\t\t\t\t\t\tAND m.ProviderID = lm.ProviderID");
                procedure.AppendLine("\t\t\t\t\t\tAND m.MacID = lm.MacID");
                procedure.AppendLine("\t\t\t WHERE ( lm.MacID IS NULL ) --OR lm.ProviderID IS NULL)");
                procedure.AppendLine("\t\t\t   AND m.FenbeVoID = @FenbeVoID");
                procedure.AppendLine("");
                procedure.AppendLine("\t\t\t-- Log");
                procedure.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                procedure.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Macs', @LastID, N'INSERT', 'LAST')");
                procedure.AppendLine("\t\tEND");
                procedure.AppendLine("\t\tELSE");
                procedure.AppendLine("\t\tBEGIN");
                procedure.AppendLine("\t\t\t-- Log");
                procedure.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                procedure.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Macs', N'INSERT', 'NO NEW RECORDS')");
                procedure.AppendLine("\t\tEND");
                procedure.AppendLine("\tEND TRY");
                procedure.AppendLine("\tBEGIN CATCH\t");
                procedure.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                procedure.AppendLine("\t\t\t\t");
                procedure.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                procedure.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                procedure.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                procedure.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                procedure.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ERROR_PROCEDURE()");
                procedure.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                procedure.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                procedure.AppendLine("");
                procedure.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                procedure.AppendLine("\t\tVALUES (@FenbeVoID, N'Macs', N'ERROR SYNC', @ErrorMessage)");
                procedure.AppendLine("\t\t");
                procedure.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                procedure.AppendLine("\t\tVALUES (@FenbeVoID, N'Macs', N'ERROR SYNC', @ErrorMessage)");
                procedure.AppendLine("\tEND CATCH");

                return procedure.ToString();
            }
        }
        #endregion

        #region "SyncPermissions"
        /// <summary>
        /// Returns the script for dbo.usp_SyncPermissions. It deletes remote permissions for this
        /// FenbeVoID that are gone locally, updates Name on the matches, and inserts missing ones
        /// with FIRST/LAST logging. Rows match on FenbeVoID and PermissionID.
        /// </summary>
        public static String SyncPermissions
        {
            get
            {
                StringBuilder syncPermissions = new StringBuilder();
                
                syncPermissions.AppendLine("CREATE PROCEDURE dbo.usp_SyncPermissions");
                syncPermissions.AppendLine("\t\t\t\t @FenbeVoID INT");
                syncPermissions.AppendLine("AS");
                syncPermissions.AppendLine("\tBEGIN TRY");
                syncPermissions.AppendLine("\t\tDECLARE @FirstID int,");
                syncPermissions.AppendLine("\t\t\t\t@LastID int");
                syncPermissions.AppendLine("\t\t\t");
                syncPermissions.AppendLine("\t\t/* Remove registros do Parent Server que não estão mais na Filial */");
                // The delete runs first, so the update and the insert that follow see only remote
                // rows that still have a local counterpart.
                syncPermissions.AppendLine("\t\tDECLARE @SqlPermissions NVARCHAR(500) =");
                syncPermissions.AppendLine("\t\t\tN'DELETE FROM linkedServer.GravadorRamal.dbo.Permissions'");
                syncPermissions.AppendLine("\t\t\t+'  FROM linkedServer.GravadorRamal.dbo.Permissions lp'");
                syncPermissions.AppendLine("\t\t\t+'\t\tLEFT JOIN Permissions p ON'");
                syncPermissions.AppendLine("\t\t\t+'\t\t\t\tp.FenbeVoID = lp.FenbeVoID'");
                syncPermissions.AppendLine("\t\t\t+'\t\t\tAND p.PermissionID = lp.PermissionID'");
                syncPermissions.AppendLine("\t\t\t+' WHERE lp.FenbeVoID = @FenbeVoID'");
                syncPermissions.AppendLine("\t\t\t+'   AND ( p.PermissionID IS NULL )'");
                syncPermissions.AppendLine("\t\tEXECUTE sp_executeSQL @SqlPermissions, N'@FenbeVoID int', @FenbeVoID = @FenbeVoID;");
                syncPermissions.AppendLine("\t\t\t\t");
                syncPermissions.AppendLine("\t\t/* Atualiza os campos necessários */");
                // Name is the only non-key column copied for a permission.
                syncPermissions.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.Permissions");
                syncPermissions.AppendLine("\t\t   SET lp.Name = p.Name");
                syncPermissions.AppendLine("\t\t  FROM Permissions p ");
                syncPermissions.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.Permissions lp ");
                syncPermissions.AppendLine("\t\t\t\t\tON p.FenbeVoID = lp.FenbeVoID ");
                syncPermissions.AppendLine("\t\t\t\t\tAND p.PermissionID = lp.PermissionID");
                syncPermissions.AppendLine("\t\t WHERE p.FenbeVoID = @FenbeVoID");
                syncPermissions.AppendLine("\t\t   AND ( lp.PermissionID IS NOT NULL )");
                syncPermissions.AppendLine("");
                syncPermissions.AppendLine("\t\t-- Pega o primeiro e último IDs a serem replicados");
                syncPermissions.AppendLine("\t\tSELECT @FirstID = MIN(p.PermissionID), @LastID = MAX(p.PermissionID)");
                syncPermissions.AppendLine("\t\t  FROM Permissions p ");
                syncPermissions.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Permissions lp ");
                syncPermissions.AppendLine("\t\t\t\t\tON p.FenbeVoID = lp.FenbeVoID ");
                syncPermissions.AppendLine("\t\t\t\t\tAND p.PermissionID = lp.PermissionID");
                syncPermissions.AppendLine("\t\t WHERE p.FenbeVoID = @FenbeVoID");
                syncPermissions.AppendLine("\t\t   AND ( lp.PermissionID IS NULL )");
                syncPermissions.AppendLine("");
                syncPermissions.AppendLine("\t\tIF @FirstID IS NOT NULL");
                syncPermissions.AppendLine("\t\tBEGIN");
                syncPermissions.AppendLine("\t\t\t-- Log");
                syncPermissions.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncPermissions.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Permissions', @FirstID, N'INSERT', 'FIRST')\t\t");
                syncPermissions.AppendLine("\t\t\t");
                syncPermissions.AppendLine("\t\t\t/* Insere os registros que não existem no Parent Server */");
                // New remote permissions keep the local PermissionID, which both the delete and
                // the anti-join compare against.
                syncPermissions.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.Permissions");
                syncPermissions.AppendLine("\t\t\t\t\t(FenbeVoID");
                syncPermissions.AppendLine("\t\t\t\t\t,PermissionID");
                syncPermissions.AppendLine("\t\t\t\t\t,Name)");
                syncPermissions.AppendLine("\t\t\tSELECT p.FenbeVoID");
                syncPermissions.AppendLine("\t\t\t\t  ,p.PermissionID");
                syncPermissions.AppendLine("\t\t\t\t  ,p.Name");
                syncPermissions.AppendLine("\t\t\t  FROM Permissions p ");
                syncPermissions.AppendLine("\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Permissions lp ");
                syncPermissions.AppendLine("\t\t\t\t\t\tON p.FenbeVoID = lp.FenbeVoID ");
                syncPermissions.AppendLine("\t\t\t\t\t\tAND p.PermissionID = lp.PermissionID");
                syncPermissions.AppendLine("\t\t\t WHERE p.FenbeVoID = @FenbeVoID");
                syncPermissions.AppendLine("\t\t\t   AND ( lp.PermissionID IS NULL )");
                syncPermissions.AppendLine("");
                syncPermissions.AppendLine("\t\t\t-- Log");
                syncPermissions.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncPermissions.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Permissions', @LastID, N'INSERT', 'LAST')");
                syncPermissions.AppendLine("\t\tEND");
                syncPermissions.AppendLine("\t\tELSE");
                syncPermissions.AppendLine("\t\tBEGIN");
                syncPermissions.AppendLine("\t\t\t-- Log");
                syncPermissions.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncPermissions.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Permissions', N'INSERT', 'NO NEW RECORDS')");
                syncPermissions.AppendLine("\t\tEND");
                syncPermissions.AppendLine("\tEND TRY");
                syncPermissions.AppendLine("\tBEGIN CATCH\t");
                syncPermissions.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncPermissions.AppendLine("");
                syncPermissions.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncPermissions.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncPermissions.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncPermissions.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncPermissions.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ISNULL(ERROR_PROCEDURE(), '')");
                syncPermissions.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncPermissions.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncPermissions.AppendLine("\t");
                syncPermissions.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncPermissions.AppendLine("\t\tVALUES (@FenbeVoID, N'Permissions', N'ERROR SYNC', @ErrorMessage)");
                syncPermissions.AppendLine("\t\t");
                syncPermissions.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncPermissions.AppendLine("\t\tVALUES (@FenbeVoID, N'Permissions', N'ERROR SYNC', @ErrorMessage)");
                syncPermissions.AppendLine("\tEND CATCH");

                return syncPermissions.ToString();
            }
        }
        #endregion

        #region "SyncPermissionsToRoles"
        /// <summary>
        /// Returns the script for dbo.usp_SyncPermissionsToRoles. It logs BEGIN DELETE, deletes
        /// remote pairs for this FenbeVoID that are absent locally, updates Type on the matching
        /// pairs, and inserts missing pairs between INSERT BEGIN and END log rows.
        /// </summary>
        public static String SyncPermissionsToRoles
        {
            get
            {
                StringBuilder syncPermissionsToRoles = new StringBuilder();
                
                syncPermissionsToRoles.AppendLine("CREATE PROCEDURE dbo.usp_SyncPermissionsToRoles");
                syncPermissionsToRoles.AppendLine("\t\t\t\t @FenbeVoID INT ");
                syncPermissionsToRoles.AppendLine("AS");
                syncPermissionsToRoles.AppendLine("\tBEGIN TRY");
                syncPermissionsToRoles.AppendLine("\t\t\t");
                syncPermissionsToRoles.AppendLine("\t\t-- Log");
                syncPermissionsToRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncPermissionsToRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'PermissionsToRoles', N'BEGIN DELETE', 'Remover do Parent registros não existentes mais no Filial.')");
                syncPermissionsToRoles.AppendLine("\t\t");
                syncPermissionsToRoles.AppendLine("\t\tDECLARE @SqlPermissionsToRoles NVARCHAR(500) =");
                syncPermissionsToRoles.AppendLine("\t\t\tN'DELETE FROM linkedServer.GravadorRamal.dbo.PermissionsToRoles'");
                syncPermissionsToRoles.AppendLine("\t\t\t+'  FROM linkedServer.GravadorRamal.dbo.PermissionsToRoles lpr'");
                syncPermissionsToRoles.AppendLine("\t\t\t+'\t\tLEFT JOIN PermissionsToRoles pr ON'");
                syncPermissionsToRoles.AppendLine("\t\t\t+'\t\t\t\tpr.FenbeVoID = lpr.FenbeVoID'");
                syncPermissionsToRoles.AppendLine("\t\t\t+'\t\t\tAND pr.PermissionID = lpr.PermissionID'");
                syncPermissionsToRoles.AppendLine("\t\t\t+'\t\t\tAND pr.RoleID = lpr.RoleID'");
                syncPermissionsToRoles.AppendLine("\t\t\t+' WHERE lpr.FenbeVoID = @FenbeVoID'");
                // When the join finds no local row, both key columns are NULL. Either test alone
                // would therefore select the same remote rows.
                syncPermissionsToRoles.AppendLine("\t\t\t+'   AND ( pr.RoleID IS NULL OR pr.PermissionID IS NULL )'");
                syncPermissionsToRoles.AppendLine("\t\t");
                syncPermissionsToRoles.AppendLine("\t\tEXECUTE sp_executeSQL @SqlPermissionsToRoles, N'@FenbeVoID int', @FenbeVoID = @FenbeVoID;");
                syncPermissionsToRoles.AppendLine("");
                syncPermissionsToRoles.AppendLine("\t\t/* Update */");
                // This UPDATE has no FenbeVoID filter, so it rewrites Type on every matched pair
                // for every FenbeVoID in the local table.
                syncPermissionsToRoles.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.PermissionsToRoles");
                syncPermissionsToRoles.AppendLine("\t\t   SET lpr.Type = pr.Type");
                syncPermissionsToRoles.AppendLine("\t\t  FROM PermissionsToRoles pr ");
                syncPermissionsToRoles.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.PermissionsToRoles lpr ");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\tON pr.FenbeVoID = lpr.FenbeVoID ");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\tAND pr.PermissionID = lpr.PermissionID ");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\tAND pr.RoleID = lpr.RoleID");
                syncPermissionsToRoles.AppendLine("\t\t");
                syncPermissionsToRoles.AppendLine("\t\t-- Log");
                syncPermissionsToRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncPermissionsToRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'PermissionsToRoles', N'INSERT', 'BEGIN')");
                syncPermissionsToRoles.AppendLine("\t\t");
                syncPermissionsToRoles.AppendLine("\t\t/* Insere os registros que não existem no Parent Server*/");
                // The insert also has no FenbeVoID filter. Any local pair missing remotely is
                // copied, whatever its FenbeVoID.
                syncPermissionsToRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.PermissionsToRoles");
                syncPermissionsToRoles.AppendLine("\t\t\t\t(FenbeVoID");
                syncPermissionsToRoles.AppendLine("\t\t\t\t,PermissionID");
                syncPermissionsToRoles.AppendLine("\t\t\t\t,RoleID");
                syncPermissionsToRoles.AppendLine("\t\t\t\t,Type)");
                syncPermissionsToRoles.AppendLine("\t\tSELECT pr.FenbeVoID");
                syncPermissionsToRoles.AppendLine("\t\t\t  ,pr.PermissionID");
                syncPermissionsToRoles.AppendLine("\t\t\t  ,pr.RoleID");
                syncPermissionsToRoles.AppendLine("\t\t\t  ,pr.Type");
                syncPermissionsToRoles.AppendLine("\t\t  FROM PermissionsToRoles pr ");
                syncPermissionsToRoles.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.PermissionsToRoles lpr ");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\tON pr.FenbeVoID = lpr.FenbeVoID ");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\tAND pr.PermissionID = lpr.PermissionID ");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\tAND pr.RoleID = lpr.RoleID");
                syncPermissionsToRoles.AppendLine("\t\t WHERE ( lpr.RoleID IS NULL OR lpr.PermissionID IS NULL )");
                syncPermissionsToRoles.AppendLine("");
                syncPermissionsToRoles.AppendLine("\t\t-- Log");
                syncPermissionsToRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncPermissionsToRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'PermissionsToRoles', N'INSERT', 'END')");
                syncPermissionsToRoles.AppendLine("\tEND TRY");
                syncPermissionsToRoles.AppendLine("\tBEGIN CATCH\t");
                syncPermissionsToRoles.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncPermissionsToRoles.AppendLine("\t\t\t\t");
                syncPermissionsToRoles.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncPermissionsToRoles.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ISNULL(ERROR_PROCEDURE(), '')");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncPermissionsToRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncPermissionsToRoles.AppendLine("\t");
                syncPermissionsToRoles.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncPermissionsToRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'PermissionsToRoles', N'ERROR SYNC', @ErrorMessage)");
                syncPermissionsToRoles.AppendLine("\t\t");
                syncPermissionsToRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncPermissionsToRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'PermissionsToRoles', N'ERROR SYNC', @ErrorMessage)");
                syncPermissionsToRoles.AppendLine("\tEND CATCH");

                return syncPermissionsToRoles.ToString();
            }
        }
        #endregion

        #region "SyncProviders"
        /// <summary>
        /// Returns the script for dbo.usp_SyncProviders. It updates remote providers that match on
        /// FenbeVoID and ProviderID, then inserts unmatched local ones with FIRST/LAST logging. It
        /// has no delete step.
        /// </summary>
        public static String SyncProviders
        {
            get
            {
                StringBuilder syncProviders = new StringBuilder();

                syncProviders.AppendLine("CREATE PROCEDURE dbo.usp_SyncProviders");
                syncProviders.AppendLine("\t\t\t\t @FenbeVoID INT");
                syncProviders.AppendLine("AS");
                syncProviders.AppendLine("\tBEGIN TRY");
                syncProviders.AppendLine("\t\tDECLARE @FirstID int,");
                syncProviders.AppendLine("\t\t\t\t@LastID int");
                syncProviders.AppendLine("\t");
                syncProviders.AppendLine("\t\t/* Atualiza campos necessários */");
                // Ten columns are copied, and they have to stay in step with the INSERT column
                // list and the SELECT list below, which use the same columns after the two keys.
                syncProviders.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.Providers");
                syncProviders.AppendLine("\t\t   SET lp.Provider  = p.Provider");
                syncProviders.AppendLine("\t\t\t  ,lp.Name   \t= p.Name");
                syncProviders.AppendLine("\t\t\t  ,lp.Model \t= p.Model");
                syncProviders.AppendLine("\t\t\t  ,lp.IP        = p.IP");
                syncProviders.AppendLine("\t\t\t  ,lp.Port \t    = p.Port");
                syncProviders.AppendLine("\t\t\t  ,lp.Active    = p.Active");
                syncProviders.AppendLine("\t\t\t  ,lp.Mask\t\t= p.Mask");
                syncProviders.AppendLine("\t\t\t  ,lp.Gateway \t= p.Gateway");
                syncProviders.AppendLine("\t\t\t  ,lp.Mac \t\t= p.Mac");
                syncProviders.AppendLine("\t\t\t  ,lp.Protocol  = p.Protocol");
                syncProviders.AppendLine("\t\t  FROM Providers p ");
                syncProviders.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.Providers lp ");
                syncProviders.AppendLine("\t\t\t\t\tON p.FenbeVoID = lp.FenbeVoID ");
                syncProviders.AppendLine("\t\t\t\t\tAND p.ProviderID = lp.ProviderID");
                syncProviders.AppendLine("\t\t WHERE p.FenbeVoID = @FenbeVoID");
                syncProviders.AppendLine("\t\t   AND ( lp.ProviderID IS NOT NULL )");
                syncProviders.AppendLine("");
                syncProviders.AppendLine("\t\t-- Pega o primeiro e último IDs a serem replicados");
                // Example: local ProviderIDs 4, 7 and 9 with only 4 present remotely give @FirstID
                // = 7 and @LastID = 9, and those two values are logged around the insert.
                syncProviders.AppendLine("\t\tSELECT @FirstID = MIN(p.ProviderID), @LastID = MAX(p.ProviderID)");
                syncProviders.AppendLine("\t\t  FROM Providers p ");
                syncProviders.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Providers lp ");
                syncProviders.AppendLine("\t\t\t\t\tON p.FenbeVoID = lp.FenbeVoID ");
                syncProviders.AppendLine("\t\t\t\t\tAND p.ProviderID = lp.ProviderID");
                syncProviders.AppendLine("\t\t WHERE ( lp.ProviderID IS NULL )");
                syncProviders.AppendLine("\t\t   AND p.FenbeVoID = @FenbeVoID");
                syncProviders.AppendLine("");
                syncProviders.AppendLine("\t\tIF @FirstID IS NOT NULL");
                syncProviders.AppendLine("\t\tBEGIN");
                syncProviders.AppendLine("\t\t\t-- Log");
                syncProviders.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncProviders.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Providers', @FirstID, N'INSERT', 'FIRST')");
                syncProviders.AppendLine("\t\t\t\t\t\t");
                syncProviders.AppendLine("\t\t\t/* Insere os registros que não existem no Parent Server */");
                // Providers are inserted with their local ProviderID. Channels and Macs use that
                // ID in their own join keys, so it has to match on both sides.
                syncProviders.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.Providers");
                syncProviders.AppendLine("\t\t\t\t\t(FenbeVoID");
                syncProviders.AppendLine("\t\t\t\t\t,ProviderID");
                syncProviders.AppendLine("\t\t\t\t\t,Provider");
                syncProviders.AppendLine("\t\t\t\t\t,Name");
                syncProviders.AppendLine("\t\t\t\t\t,Model");
                syncProviders.AppendLine("\t\t\t\t\t,IP");
                syncProviders.AppendLine("\t\t\t\t\t,Port");
                syncProviders.AppendLine("\t\t\t\t\t,Active");
                syncProviders.AppendLine("\t\t\t\t\t,Mask");
                syncProviders.AppendLine("\t\t\t\t\t,Gateway");
                syncProviders.AppendLine("\t\t\t\t\t,Mac");
                syncProviders.AppendLine("\t\t\t\t\t,Protocol)");
                syncProviders.AppendLine("\t\t\tSELECT p.FenbeVoID");
                syncProviders.AppendLine("\t\t\t\t  ,p.ProviderID");
                syncProviders.AppendLine("\t\t\t\t  ,p.Provider");
                syncProviders.AppendLine("\t\t\t\t  ,p.Name");
                syncProviders.AppendLine("\t\t\t\t  ,p.Model");
                syncProviders.AppendLine("\t\t\t\t  ,p.IP");
                syncProviders.AppendLine("\t\t\t\t  ,p.Port");
                syncProviders.AppendLine("\t\t\t\t  ,p.Active");
                syncProviders.AppendLine("\t\t\t\t  ,p.Mask");
                syncProviders.AppendLine("\t\t\t\t  ,p.Gateway");
                syncProviders.AppendLine("\t\t\t\t  ,p.Mac");
                syncProviders.AppendLine("\t\t\t\t  ,p.Protocol");
                syncProviders.AppendLine("\t\t\t  FROM Providers p ");
                syncProviders.AppendLine("\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Providers lp ");
                syncProviders.AppendLine("\t\t\t\t\t\tON p.FenbeVoID = lp.FenbeVoID ");
                syncProviders.AppendLine("\t\t\t\t\t\tAND p.ProviderID = lp.ProviderID");
                syncProviders.AppendLine("\t\t\t WHERE ( lp.ProviderID IS NULL )");
                syncProviders.AppendLine("\t\t\t   AND p.FenbeVoID = @FenbeVoID");
                syncProviders.AppendLine("");
                syncProviders.AppendLine("\t\t\t-- Log");
                syncProviders.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncProviders.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Providers', @LastID, N'INSERT', 'LAST')");
                syncProviders.AppendLine("\t\tEND");
                syncProviders.AppendLine("\t\tELSE");
                syncProviders.AppendLine("\t\tBEGIN");
                syncProviders.AppendLine("\t\t\t-- Log");
                syncProviders.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncProviders.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Providers', N'INSERT', 'NO NEW RECORDS')");
                syncProviders.AppendLine("\t\tEND");
                syncProviders.AppendLine("\tEND TRY");
                syncProviders.AppendLine("\tBEGIN CATCH\t");
                syncProviders.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncProviders.AppendLine("");
                syncProviders.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncProviders.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncProviders.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncProviders.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncProviders.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ERROR_PROCEDURE()");
                syncProviders.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncProviders.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncProviders.AppendLine("");
                syncProviders.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncProviders.AppendLine("\t\tVALUES (@FenbeVoID, N'Providers', N'ERROR SYNC', @ErrorMessage)");
                syncProviders.AppendLine("\t\t");
                syncProviders.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncProviders.AppendLine("\t\tVALUES (@FenbeVoID, N'Providers', N'ERROR SYNC', @ErrorMessage)");
                syncProviders.AppendLine("\tEND CATCH");

                return syncProviders.ToString();
            }
        }
        #endregion

        #region "SyncRoles"
        /// <summary>
        /// Returns the script for dbo.usp_SyncRoles. It deletes remote roles for this FenbeVoID
        /// that are gone locally, updates Name on the matches, and inserts missing roles with
        /// FIRST/LAST logging. Rows match on FenbeVoID and RoleID.
        /// </summary>
        public static String SyncRoles
        {
            get
            {
                StringBuilder syncRoles = new StringBuilder();
                
                syncRoles.AppendLine("CREATE PROCEDURE dbo.usp_SyncRoles");
                syncRoles.AppendLine("\t\t\t\t @FenbeVoID INT");
                syncRoles.AppendLine("AS");
                syncRoles.AppendLine("\tBEGIN TRY");
                syncRoles.AppendLine("\t\tDECLARE @FirstID int,");
                syncRoles.AppendLine("\t\t\t\t@LastID int");
                syncRoles.AppendLine("\t");
                syncRoles.AppendLine("\t\t/* Remove registros do Parent Server que não estão mais na Filial */");
                // The delete is built as text and run through sp_executeSQL with @FenbeVoID bound
                // as a parameter, and it runs before the update and the insert.
                syncRoles.AppendLine("\t\tDECLARE @SqlRoles NVARCHAR(500) =");
                syncRoles.AppendLine("\t\t\tN'DELETE FROM linkedServer.GravadorRamal.dbo.Roles'");
                syncRoles.AppendLine("\t\t\t+'  FROM linkedServer.GravadorRamal.dbo.Roles lr'");
                syncRoles.AppendLine("\t\t\t+'\t\tLEFT JOIN Roles r ON'");
                syncRoles.AppendLine("\t\t\t+'\t\t\t\tr.FenbeVoID = lr.FenbeVoID'");
                syncRoles.AppendLine("\t\t\t+'\t\t\tAND r.RoleID = lr.RoleID'");
                syncRoles.AppendLine("\t\t\t+' WHERE lr.FenbeVoID = @FenbeVoID'");
                syncRoles.AppendLine("\t\t\t+'   AND ( r.RoleID IS NULL )' -- TESTAR");
                syncRoles.AppendLine("\t\tEXECUTE sp_executeSQL @SqlRoles, N'@FenbeVoID int', @FenbeVoID = @FenbeVoID;");
                syncRoles.AppendLine("");
                syncRoles.AppendLine("\t\t/* Update */");
                // Name is the only column copied. The key columns are compared, never assigned.
                syncRoles.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.Roles");
                syncRoles.AppendLine("\t\t   SET lr.Name = r.Name");
                syncRoles.AppendLine("\t\t  FROM Roles r ");
                syncRoles.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.Roles lr ");
                syncRoles.AppendLine("\t\t\t\t\tON r.FenbeVoID = lr.FenbeVoID ");
                syncRoles.AppendLine("\t\t\t\t\tAND r.RoleID = lr.RoleID");
                syncRoles.AppendLine("\t\t WHERE r.FenbeVoID = @FenbeVoID");
                syncRoles.AppendLine("\t\t   AND ( lr.RoleID IS NOT NULL )");
                syncRoles.AppendLine("\t\t\t\t");
                syncRoles.AppendLine("\t\t-- Pega o primeiro e último IDs a serem replicados");
                syncRoles.AppendLine("\t\tSELECT @FirstID = MIN(r.RoleID), @LastID = MAX(r.RoleID)");
                syncRoles.AppendLine("\t\t  FROM Roles r ");
                syncRoles.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Roles lr ");
                syncRoles.AppendLine("\t\t\t\t\tON r.FenbeVoID = lr.FenbeVoID ");
                syncRoles.AppendLine("\t\t\t\t\tAND r.RoleID = lr.RoleID");
                syncRoles.AppendLine("\t\t WHERE ( lr.RoleID IS NULL )");
                syncRoles.AppendLine("\t\t   AND r.FenbeVoID = @FenbeVoID");
                syncRoles.AppendLine("");
                syncRoles.AppendLine("\t\tIF @FirstID IS NOT NULL");
                syncRoles.AppendLine("\t\tBEGIN");
                syncRoles.AppendLine("\t\t\t-- Log");
                syncRoles.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncRoles.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Roles', @FirstID, N'INSERT', 'FIRST')");
                syncRoles.AppendLine("\t\t\t\t\t");
                syncRoles.AppendLine("\t\t\t/* Insere os registros que não existem no Parent Server */");
                // The insert takes only roles that the same anti-join still finds missing after
                // the delete and the update.
                syncRoles.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.Roles");
                syncRoles.AppendLine("\t\t\t\t\t(FenbeVoID");
                syncRoles.AppendLine("\t\t\t\t\t,RoleID");
                syncRoles.AppendLine("\t\t\t\t\t,Name)");
                syncRoles.AppendLine("\t\t\tSELECT r.FenbeVoID");
                syncRoles.AppendLine("\t\t\t\t  ,r.RoleID");
                syncRoles.AppendLine("\t\t\t\t  ,r.Name");
                syncRoles.AppendLine("\t\t\t  FROM Roles r ");
                syncRoles.AppendLine("\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Roles lr ");
                syncRoles.AppendLine("\t\t\t\t\t\tON r.FenbeVoID = lr.FenbeVoID ");
                syncRoles.AppendLine("\t\t\t\t\t\tAND r.RoleID = lr.RoleID");
                syncRoles.AppendLine("\t\t\t WHERE ( lr.RoleID IS NULL )");
                syncRoles.AppendLine("\t\t\t   AND r.FenbeVoID = @FenbeVoID");
                syncRoles.AppendLine("");
                syncRoles.AppendLine("\t\t\t-- Log");
                syncRoles.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncRoles.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Roles', @LastID, N'INSERT', 'LAST')");
                syncRoles.AppendLine("\t\tEND");
                syncRoles.AppendLine("\t\tELSE");
                syncRoles.AppendLine("\t\tBEGIN");
                syncRoles.AppendLine("\t\t\t-- Log");
                syncRoles.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncRoles.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Roles', N'INSERT', 'NO NEW RECORDS')");
                syncRoles.AppendLine("\t\tEND");
                syncRoles.AppendLine("\tEND TRY");
                syncRoles.AppendLine("\tBEGIN CATCH");
                syncRoles.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncRoles.AppendLine("\t\t\t\t");
                syncRoles.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncRoles.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ISNULL(ERROR_PROCEDURE(), '')");
                syncRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncRoles.AppendLine("\t");
                syncRoles.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'Roles', N'ERROR SYNC', @ErrorMessage)");
                syncRoles.AppendLine("\t\t");
                syncRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'Roles', N'ERROR SYNC', @ErrorMessage)\t\t");
                syncRoles.AppendLine("\tEND CATCH");

                return syncRoles.ToString();
            }
        }
        #endregion

        #region "SyncUsers"
        /// <summary>
        /// Returns the script for dbo.usp_SyncUsers. It deletes remote users for this FenbeVoID
        /// that are gone locally, updates Name, UserName and Password on the matches, and inserts
        /// missing users with FIRST/LAST logging. Rows match on FenbeVoID and UserID.
        /// </summary>
        public static String SyncUsers
        {
            get
            {
                StringBuilder syncUsers = new StringBuilder();

                syncUsers.AppendLine("CREATE PROCEDURE dbo.usp_SyncUsers");
                syncUsers.AppendLine("\t\t\t\t @FenbeVoID INT");
                syncUsers.AppendLine("AS");
                syncUsers.AppendLine("\tBEGIN TRY");
                syncUsers.AppendLine("\t\tDECLARE @FirstID int,");
                syncUsers.AppendLine("\t\t\t\t@LastID int");
                syncUsers.AppendLine("\t");
                syncUsers.AppendLine("\t\t/* Remove registros do Parent Server que não estão mais na Filial */");
                // Deleting remote users runs before UsersToRoles is synced. The delete in that
                // procedure removes remote user-role pairs that no longer exist locally.
                syncUsers.AppendLine("\t\tDECLARE @SqlUsers NVARCHAR(500) =");
                syncUsers.AppendLine("\t\t\tN'DELETE FROM linkedServer.GravadorRamal.dbo.Users'");
                syncUsers.AppendLine("\t\t\t+'  FROM linkedServer.GravadorRamal.dbo.Users lu'");
                syncUsers.AppendLine("\t\t\t+'\t\tLEFT JOIN Users u ON'");
                syncUsers.AppendLine("\t\t\t+'\t\t\t\tu.FenbeVoID = lu.FenbeVoID'");
                syncUsers.AppendLine("\t\t\t+'\t\t\tAND u.UserID = lu.UserID'");
                syncUsers.AppendLine("\t\t\t+' WHERE lu.FenbeVoID = @FenbeVoID'");
                syncUsers.AppendLine("\t\t\t+'   AND ( u.UserID IS NULL )'");
                syncUsers.AppendLine("\t\tEXECUTE sp_executeSQL @SqlUsers, N'@FenbeVoID int', @FenbeVoID = @FenbeVoID;");
                syncUsers.AppendLine("\t\t");
                syncUsers.AppendLine("\t\t/* Update */");
                // Password is copied exactly as stored in the local table; the script applies no
                // transformation to it.
                syncUsers.AppendLine("\t\tUPDATE linkedServer.GravadorRamal.dbo.Users");
                syncUsers.AppendLine("\t\t   SET lu.Name\t   = u.Name");
                syncUsers.AppendLine("\t\t\t  ,lu.UserName = u.UserName");
                syncUsers.AppendLine("\t\t\t  ,lu.Password = u.Password");
                syncUsers.AppendLine("\t\t  FROM Users u ");
                syncUsers.AppendLine("\t\t\t\tINNER JOIN linkedServer.GravadorRamal.dbo.Users lu ");
                syncUsers.AppendLine("\t\t\t\t\tON u.FenbeVoID = lu.FenbeVoID ");
                syncUsers.AppendLine("\t\t\t\t\tAND u.UserID = lu.UserID");
                syncUsers.AppendLine("\t\t WHERE u.FenbeVoID = @FenbeVoID");
                syncUsers.AppendLine("\t\t   AND ( lu.UserID IS NOT NULL )");
                syncUsers.AppendLine("\t\t");
                syncUsers.AppendLine("\t\t-- Pega o primeiro e último IDs a serem replicados");
                syncUsers.AppendLine("\t\tSELECT @FirstID = MIN(u.UserID), @LastID = MAX(u.UserID)");
                syncUsers.AppendLine("\t\t  FROM Users u ");
                syncUsers.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Users lu ");
                syncUsers.AppendLine("\t\t\t\t\tON u.FenbeVoID = lu.FenbeVoID ");
                syncUsers.AppendLine("\t\t\t\t\tAND u.UserID = lu.UserID");
                syncUsers.AppendLine("\t\t WHERE ( lu.UserID IS NULL )");
                syncUsers.AppendLine("\t\t   AND u.FenbeVoID = @FenbeVoID");
                syncUsers.AppendLine("");
                syncUsers.AppendLine("\t\tIF @FirstID IS NOT NULL");
                syncUsers.AppendLine("\t\tBEGIN");
                syncUsers.AppendLine("\t\t\t-- Log");
                syncUsers.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncUsers.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Users', @FirstID, N'INSERT', 'FIRST')");
                syncUsers.AppendLine("\t\t\t");
                syncUsers.AppendLine("\t\t\t/* Insere os registros que não existem no Parent Server */");
                // New remote users keep the local UserID, which later runs use to match them in
                // the delete and update steps.
                syncUsers.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.Users");
                syncUsers.AppendLine("\t\t\t\t\t(FenbeVoID");
                syncUsers.AppendLine("\t\t\t\t\t,UserID");
                syncUsers.AppendLine("\t\t\t\t\t,Name");
                syncUsers.AppendLine("\t\t\t\t\t,UserName");
                syncUsers.AppendLine("\t\t\t\t\t,Password)");
                syncUsers.AppendLine("\t\t\tSELECT u.FenbeVoID");
                syncUsers.AppendLine("\t\t\t\t  ,u.UserID");
                syncUsers.AppendLine("\t\t\t\t  ,u.Name");
                syncUsers.AppendLine("\t\t\t\t  ,u.UserName");
                syncUsers.AppendLine("\t\t\t\t  ,u.Password");
                syncUsers.AppendLine("\t\t\t  FROM Users u ");
                syncUsers.AppendLine("\t\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.Users lu ");
                syncUsers.AppendLine("\t\t\t\t\t\tON u.FenbeVoID = lu.FenbeVoID ");
                syncUsers.AppendLine("\t\t\t\t\t\tAND u.UserID = lu.UserID");
                syncUsers.AppendLine("\t\t\t WHERE ( lu.UserID IS NULL )");
                syncUsers.AppendLine("\t\t\t   AND u.FenbeVoID = @FenbeVoID");
                syncUsers.AppendLine("");
                syncUsers.AppendLine("\t\t\t-- Log");
                syncUsers.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, ID, Action, Description)");
                syncUsers.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Users', @LastID, N'INSERT', 'LAST')");
                syncUsers.AppendLine("\t\tEND");
                syncUsers.AppendLine("\t\tELSE");
                syncUsers.AppendLine("\t\tBEGIN");
                syncUsers.AppendLine("\t\t\t-- Log");
                syncUsers.AppendLine("\t\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncUsers.AppendLine("\t\t\tVALUES (@FenbeVoID, N'Users', N'INSERT', 'NO NEW RECORDS')");
                syncUsers.AppendLine("\t\tEND");
                syncUsers.AppendLine("\tEND TRY");
                syncUsers.AppendLine("\tBEGIN CATCH\t");
                syncUsers.AppendLine("\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT;");
                syncUsers.AppendLine("\t\t\t\t");
                syncUsers.AppendLine("\t\tSELECT @xstate = XACT_STATE()");
                syncUsers.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER()))");
                syncUsers.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY()))");
                syncUsers.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE()))");
                syncUsers.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ISNULL(ERROR_PROCEDURE(), '')");
                syncUsers.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE()))");
                syncUsers.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE());");
                syncUsers.AppendLine("");
                syncUsers.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncUsers.AppendLine("\t\tVALUES (@FenbeVoID, N'Users', N'ERROR SYNC', @ErrorMessage)");
                syncUsers.AppendLine("\t\t");
                syncUsers.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description)");
                syncUsers.AppendLine("\t\tVALUES (@FenbeVoID, N'Users', N'ERROR SYNC', @ErrorMessage)");
                syncUsers.AppendLine("\tEND CATCH");

                return syncUsers.ToString();
            }
        }
        #endregion

        #region "SyncUsersToRoles"
        /// <summary>
        /// Returns the script for dbo.usp_SyncUsersToRoles. It logs BEGIN DELETE, deletes remote
        /// user-role pairs for this FenbeVoID that are absent locally, then inserts missing pairs
        /// between INSERT BEGIN and END log rows. There is no update step, because a row holds only
        /// its key columns.
        /// </summary>
        public static String SyncUsersToRoles
        {
            get
            {
                StringBuilder syncUsersToRoles = new StringBuilder();

                syncUsersToRoles.AppendLine("CREATE PROCEDURE dbo.usp_SyncUsersToRoles ");
                syncUsersToRoles.AppendLine("\t\t\t\t @FenbeVoID INT ");
                syncUsersToRoles.AppendLine("AS ");
                syncUsersToRoles.AppendLine("\tBEGIN TRY ");
                syncUsersToRoles.AppendLine("\t ");
                syncUsersToRoles.AppendLine("\t\t-- Log ");
                syncUsersToRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description) ");
                syncUsersToRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'UsersToRoles', N'BEGIN DELETE', 'Remover do Parent registros não existentes mais no Filial.') ");
                syncUsersToRoles.AppendLine("\t\t ");
                // The delete keeps the same shape as the other delete steps: the text is held in a
                // 500-character NVARCHAR and run with @FenbeVoID as a parameter.
                syncUsersToRoles.AppendLine("\t\tDECLARE @SqlUsersToRoles NVARCHAR(500) = ");
                syncUsersToRoles.AppendLine("\t\t\tN'DELETE FROM linkedServer.GravadorRamal.dbo.UsersToRoles' ");
                syncUsersToRoles.AppendLine("\t\t\t+'  FROM linkedServer.GravadorRamal.dbo.UsersToRoles lur' ");
                syncUsersToRoles.AppendLine("\t\t\t+'\t\tLEFT JOIN UsersToRoles ur ON' ");
                syncUsersToRoles.AppendLine("\t\t\t+'\t\t\t\tur.FenbeVoID = lur.FenbeVoID' ");
                syncUsersToRoles.AppendLine("\t\t\t+'\t\t\tAND ur.UserID = lur.UserID' ");
                syncUsersToRoles.AppendLine("\t\t\t+'\t\t\tAND ur.RoleID = lur.RoleID' ");
                syncUsersToRoles.AppendLine("\t\t\t+' WHERE lur.FenbeVoID = @FenbeVoID' ");
                syncUsersToRoles.AppendLine("\t\t\t+'   AND ( ur.RoleID IS NULL OR ur.UserID IS NULL )' ");
                syncUsersToRoles.AppendLine("\t\t\t ");
                syncUsersToRoles.AppendLine("\t\tEXECUTE sp_executeSQL @SqlUsersToRoles, N'@FenbeVoID int', @FenbeVoID = @FenbeVoID; ");
                syncUsersToRoles.AppendLine("\t\t ");
                syncUsersToRoles.AppendLine("\t\t-- Log ");
                syncUsersToRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description) ");
                syncUsersToRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'UsersToRoles', N'INSERT', 'BEGIN') ");
                syncUsersToRoles.AppendLine("\t\t ");
                syncUsersToRoles.AppendLine("\t\t/* Insere os registros que não existem no Parent Server */ ");
                // The insert has no FenbeVoID filter, so missing pairs of every local FenbeVoID
                // are copied.
                syncUsersToRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.UsersToRoles ");
                syncUsersToRoles.AppendLine("\t\t\t\t(FenbeVoID ");
                syncUsersToRoles.AppendLine("\t\t\t\t,UserID ");
                syncUsersToRoles.AppendLine("\t\t\t\t,RoleID) ");
                syncUsersToRoles.AppendLine("\t\tSELECT ur.FenbeVoID ");
                syncUsersToRoles.AppendLine("\t\t\t  ,ur.UserID ");
                syncUsersToRoles.AppendLine("\t\t\t  ,ur.RoleID ");
                syncUsersToRoles.AppendLine("\t\t  FROM UsersToRoles ur  ");
                syncUsersToRoles.AppendLine("\t\t\t\tLEFT JOIN linkedServer.GravadorRamal.dbo.UsersToRoles lur  ");
                syncUsersToRoles.AppendLine("\t\t\t\t\tON ur.FenbeVoID = lur.FenbeVoID  ");
                syncUsersToRoles.AppendLine("\t\t\t\t\tAND ur.UserID = lur.UserID  ");
                syncUsersToRoles.AppendLine("\t\t\t\t\tAND ur.RoleID = lur.RoleID ");
                // When the LEFT JOIN finds no remote match, both lur keys are NULL. The AND test
                // therefore selects exactly the unmatched local pairs.
                syncUsersToRoles.AppendLine("\t\t WHERE ( lur.RoleID IS NULL AND lur.UserID IS NULL ) ");
                syncUsersToRoles.AppendLine(" ");
                syncUsersToRoles.AppendLine("\t\t-- Log ");
                syncUsersToRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description) ");
                syncUsersToRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'UsersToRoles', N'INSERT', 'END') ");
                syncUsersToRoles.AppendLine("\tEND TRY ");
                syncUsersToRoles.AppendLine("\tBEGIN CATCH ");
                syncUsersToRoles.AppendLine("\t\tDECLARE @ErrorMessage VARCHAR(4000), @xstate INT; ");
                syncUsersToRoles.AppendLine(" ");
                syncUsersToRoles.AppendLine("\t\tSELECT @xstate = XACT_STATE() ");
                syncUsersToRoles.AppendLine("\t\t\t   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) ");
                syncUsersToRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) ");
                syncUsersToRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) ");
                syncUsersToRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorProcedure: ' + ISNULL(ERROR_PROCEDURE(), '') ");
                syncUsersToRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) ");
                syncUsersToRoles.AppendLine("\t\t\t\t\t\t\t\t+ ' - ErrorMessage: ' + ERROR_MESSAGE()); ");
                syncUsersToRoles.AppendLine("\t ");
                syncUsersToRoles.AppendLine("\t\tINSERT INTO SyncLogs(FenbeVoID, TableSource, Action, Description) ");
                syncUsersToRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'UsersToRoles', N'ERROR SYNC', @ErrorMessage) ");
                syncUsersToRoles.AppendLine("\t\t ");
                syncUsersToRoles.AppendLine("\t\tINSERT INTO linkedServer.GravadorRamal.dbo.SyncLogs(FenbeVoID, TableSource, Action, Description) ");
                syncUsersToRoles.AppendLine("\t\tVALUES (@FenbeVoID, N'UsersToRoles', N'ERROR SYNC', @ErrorMessage) ");
                syncUsersToRoles.AppendLine("\tEND CATCH ");

                return syncUsersToRoles.ToString();
            }
        }
        #endregion

        #region "usp_CallAccessRules"
        /// <summary>
        /// Returns the script for usp_CallAccessRules. The procedure passes its four parameters,
        /// plus the literal 'A', to ufn_CallAccessRules and returns part of that function's rows.
        /// </summary>
        public static String CallAccessRules
        {
            get
            {
                StringBuilder callAccess = new StringBuilder();

                callAccess.AppendLine("CREATE PROCEDURE usp_CallAccessRules (@UserFenbeVoID INT, @UserID INT, @DtBegin DATETIME, @DtEnd DATETIME)");
                callAccess.AppendLine("AS BEGIN");
                callAccess.AppendLine("SET NOCOUNT ON;");
                // TOP 21 with ORDER BY CallID DESC returns at most 21 rows, taken from the highest
                // CallIDs downward.
                callAccess.AppendLine("SELECT TOP 21 * FROM ufn_CallAccessRules (@UserFenbeVoID, @UserID, @DtBegin, @DtEnd, 'A') ORDER BY CallID DESC");
                callAccess.AppendLine("END ");

                return callAccess.ToString();
            }
        }
        #endregion

        #region "usp_GetCallsDS"
        public static String GetCallsDS
        {
            get
            {
                StringBuilder getCalls = new StringBuilder();

                // The dates arrive as NVARCHAR(20) text and are passed unchanged to
                // ufn_CallAccessRules inside the dynamic batch, so their format is whatever that
                // function accepts.
                getCalls.AppendLine(" CREATE PROCEDURE usp_GetCallsDS ( @fenbeVoID int, @userID int, @userFenbeVoID int, @dateBegin NVARCHAR(20), @dateEnd NVARCHAR(20),  ");
                getCalls.AppendLine("                                   @note nvarchar(100), @outgoing int, @providerName nvarchar(50), @number nvarchar(50), @channelName nvarchar(35), ");
                getCalls.AppendLine("                                   @contact int, @minDuration int, @maxDuration int, @startID int, @finalID int, @pageNumber int, @rowsPerPaginate int, @orderby nvarchar(25), @tipoDeCentral nvarchar(1) ) ");
                getCalls.AppendLine("  AS BEGIN ");
                getCalls.AppendLine("  \tSET NOCOUNT ON; ");
                getCalls.AppendLine("  \tDECLARE @sql nvarchar(4000) ");
                getCalls.AppendLine("      DECLARE @vProviderName nvarchar(50), ");
                getCalls.AppendLine("              @vNumber nvarchar(50), ");
                getCalls.AppendLine("              @vChannelName nvarchar(35), ");
                getCalls.AppendLine("              @vNote nvarchar(100) ");
                // The text filters go through dbo.ufn_AdjustTextValues, and only the adjusted
                // values decide whether a filter is added and what it matches.
                getCalls.AppendLine("      select @vProviderName = dbo.ufn_AdjustTextValues ( @providerName ) ");
                getCalls.AppendLine("      select @vNumber = dbo.ufn_AdjustTextValues ( @number ) ");
                getCalls.AppendLine("      select @vChannelName = dbo.ufn_AdjustTextValues ( @channelName ) ");
                getCalls.AppendLine("      select @vNote = dbo.ufn_AdjustTextValues ( @note ) ");
                // @orderby is concatenated into the SQL text twice, so any character other than
                // letters, digits, underscore, space, comma or dot raises error severity 16 and
                // returns before anything runs. 'DtBegin DESC' passes; 'CallID)' is rejected.
                getCalls.AppendLine("      IF ( @orderby LIKE '%[^a-zA-Z0-9_ ,.]%' ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("          RAISERROR('Invalid @orderby.', 16, 1) ");
                getCalls.AppendLine("          RETURN ");
                getCalls.AppendLine("      END ");
                // The batch is assembled as text. CHAR(13) only separates lines of the generated
                // SQL, while the semicolons and keywords carry its meaning.
                getCalls.AppendLine("      SET @sql = ' ' ");
                getCalls.AppendLine("      SET @sql = @sql + 'DECLARE @rowsPerPage INT, ' + CHAR(13) ");
                getCalls.AppendLine("      SET @sql = @sql + '        @pageNum INT, ' + CHAR(13) ");
                getCalls.AppendLine("      SET @sql = @sql + '        @total INT ' + CHAR(13) ");
                // The page size and page number are written into the text as literals through
                // CONVERT(NVARCHAR(5)), so they must fit in five characters, that is, be at most
                // 99999.
                getCalls.AppendLine("      SET @sql = @sql + 'SET @rowsPerPage = ' + CONVERT(NVARCHAR(5), @rowsPerPaginate ) + ';' + CHAR(13) ");
                getCalls.AppendLine("      SET @sql = @sql + 'SET @pageNum = ' + CONVERT(NVARCHAR(5), @pageNumber ) + ';' + CHAR(13) ");
                // @UserFenbeVoID and @UserID are embedded as text, while @dateBegin, @dateEnd and
                // @tipoDeCentral stay parameter names that the final sp_executesql call supplies.
                getCalls.AppendLine("      SET @sql = @sql + 'SELECT @total = COUNT(1) FROM ufn_CallAccessRules(' + CONVERT( NVARCHAR(30), @UserFenbeVoID ) + ', ' + CONVERT( NVARCHAR(30), @UserID ) + ', @dateBegin, @dateEnd, @tipoDeCentral) ' + CHAR(13) ");
                // WHERE 1 = 1 lets each optional filter below start with AND, whichever filters
                // end up present.
                getCalls.AppendLine("      SET @sql = @sql + ' WHERE 1 = 1 ' ");
                // -1 or lower means no FenbeVoID filter. Any value from 0 up adds an exact
                // FenbeVoID match.
                getCalls.AppendLine("      IF ( @FenbeVoID > -1 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t    AND FenbeVoID = ' + CONVERT( NVARCHAR, @FenbeVoID ) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( LEN(@vProviderName) > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                // ProviderName and ChannelName get no '%' added, so they match the adjusted value
                // as a whole pattern. Dtmf and Note, below, are wrapped in '%' and match anywhere
                // in the text.
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND ProviderName LIKE @vProviderName ' + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( LEN(@vNumber) > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                // The doubled quotes become single quotes in the generated SQL, giving AND Dtmf
                // LIKE '%' + @vNumber + '%'. The number itself stays a parameter.
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND Dtmf LIKE ''%'' + @vNumber + ''%'' ' + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( LEN(@vChannelName) > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND ChannelName LIKE CONVERT(NVARCHAR, @vChannelName ) ' + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( LEN(@vNote) > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND Note LIKE ''%'' + @vNote + ''%'' ' + CHAR(13) ");
                getCalls.AppendLine("      END ");
                // Only 0, 1 and 2 add a CallType filter. Example: -1 or 3 adds no filter, and 1
                // adds AND CallType = 1.
                getCalls.AppendLine("  \tIF ( @outgoing > -1 AND @outgoing < 3 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND CallType = ' + CONVERT(NVARCHAR, @outgoing) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( @contact > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                // The contact's Number is looked up by ContactID inside the generated SQL. If no
                // contact has that ID, the subquery yields NULL, the LIKE pattern is NULL, and no
                // row matches.
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND Dtmf LIKE ''%'' + (SELECT Number FROM Contacts WHERE ContactID = ' + CONVERT(NVARCHAR, @contact ) + ') + ''%'' ' + CHAR(13) ");
                getCalls.AppendLine("      END ");
                // Durations are seconds between DtBegin and DtEnd, and 0 or less means no bound.
                // Example: 30 and 120 keep calls lasting from 30 to 120 seconds inclusive.
                getCalls.AppendLine("      IF ( @MinDuration > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND DATEDIFF(S, DtBegin, DtEnd) >= ' + CONVERT(VARCHAR(15), @MinDuration ) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( @MaxDuration > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND DATEDIFF(S, DtBegin, DtEnd) <= ' + CONVERT(VARCHAR(15), @MaxDuration ) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                // With both IDs -1, no CallID filter is added. With only @startID set, CallID must
                // equal it. With both set, the range is inclusive. A @finalID given alone is
                // ignored.
                getCalls.AppendLine("      IF ( @startID <> -1 AND @finalID = -1) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND CallID = ' + CONVERT(VARCHAR(15), @startID ) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine(" \t ELSE IF ( @startID <> -1 AND @finalID <> -1) ");
                getCalls.AppendLine(" \t BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND CallID >= ' + CONVERT(VARCHAR(15), @startID ) + 'AND CallID <='+ CONVERT(VARCHAR(15), @finalID) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                // A CTE must follow a statement ended by a semicolon, so this '; ' has to close
                // the COUNT query before WITH.
                getCalls.AppendLine("      SET @sql = @sql + '; ' ");
                getCalls.AppendLine("      SET @sql = @sql + 'WITH SQLPaging AS (' + CHAR(13) ");
                // ROW_NUMBER numbers the rows by @orderby, and TOP keeps only the first
                // @rowsPerPage * @pageNum of them, which is enough to reach the end of the
                // requested page.
                getCalls.AppendLine("  \tSET @sql = @sql + '\tSELECT Top(@rowsPerPage * @PageNum) ResultNum = ROW_NUMBER() OVER (ORDER BY ' + @orderby + '), * ' + CHAR(13) ");
                // This block repeats every filter of the COUNT query. A new filter has to be added
                // to both blocks, or Total will not match the rows being paged.
                getCalls.AppendLine("      SET @sql = @sql + '      FROM ufn_CallAccessRules(' + CONVERT( NVARCHAR(30), @UserFenbeVoID ) + ', ' + CONVERT( NVARCHAR(30), @UserID ) + ', @dateBegin, @dateEnd, @tipoDeCentral) ' + CHAR(13) ");
                getCalls.AppendLine("      SET @sql = @sql + ' WHERE 1 = 1 ' ");
                getCalls.AppendLine("      IF ( @FenbeVoID > -1 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t    AND FenbeVoID = ' + CONVERT( NVARCHAR, @FenbeVoID ) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( LEN(@vProviderName) > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND ProviderName LIKE @vProviderName ' + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( LEN(@vNumber) > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND Dtmf LIKE ''%'' + @vNumber + ''%'' ' + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( LEN(@vChannelName) > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND ChannelName LIKE CONVERT(NVARCHAR, @vChannelName ) ' + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( LEN(@vNote) > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND Note LIKE ''%'' + @vNote + ''%'' ' + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("  \tIF ( @outgoing > -1 AND @outgoing < 3 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND CallType = ' + CONVERT(NVARCHAR, @outgoing ) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( @contact > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND Dtmf LIKE ''%'' + (SELECT Number FROM Contacts WHERE ContactID = ' + CONVERT(NVARCHAR, @contact) + ') + ''%'' ' + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( @MinDuration > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND DATEDIFF(S, DtBegin, DtEnd) >= ' + CONVERT(VARCHAR(15), @MinDuration ) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine("      IF ( @MaxDuration > 0 ) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND DATEDIFF(S, DtBegin, DtEnd) <= ' + CONVERT(VARCHAR(15), @MaxDuration ) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine(" IF ( @startID <> -1 AND @finalID = -1) ");
                getCalls.AppendLine("      BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND CallID = ' + CONVERT(VARCHAR(15), @startID ) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                getCalls.AppendLine(" \t ELSE IF ( @startID <> -1 AND @finalID <> -1) ");
                getCalls.AppendLine(" \t BEGIN ");
                getCalls.AppendLine("  \t    SET @sql = @sql + '\t\tAND CallID >= ' + CONVERT(VARCHAR(15), @startID ) + 'AND CallID <='+ CONVERT(VARCHAR(15), @finalID) + CHAR(13) ");
                getCalls.AppendLine("      END ");
                // ORDER BY inside a CTE is allowed here because the SELECT uses TOP. It makes TOP
                // keep the first rows by @orderby, matching the ROW_NUMBER order.
                getCalls.AppendLine("      SET @sql = @sql + '    ORDER BY ' + @orderby + CHAR(13) ");
                getCalls.AppendLine("  \tSET @sql = @sql + ') ' ");
                // Rows numbered above (@PageNum - 1) * @rowsPerPage are returned. With page 1,
                // that bound is 0, so the first @rowsPerPage rows come back, each carrying @total.
                getCalls.AppendLine("      SET @sql = @sql  + CHAR(13) + 'SELECT @total AS Total, CallId, Channelname, Dtmf as Number, Date, Duration, Time, Note, ProviderName, CallType, FilePath, IsCallData, CtiID FROM SQLPaging WHERE ResultNum > ((@PageNum - 1) * @rowsPerPage)' + CHAR(13) ");
                // The values after the definition string are bound by position to the seven names
                // declared in it, so the two lists have to keep the same order.
                getCalls.AppendLine("      EXEC sp_executesql @sql, N'@dateBegin nvarchar(20), @dateEnd nvarchar(20), @tipoDeCentral nvarchar(1), @vProviderName nvarchar(50), @vNumber nvarchar(50), @vChannelName nvarchar(35), @vNote nvarchar(100)', ");
                getCalls.AppendLine("           @dateBegin, @dateEnd, @tipoDeCentral, @vProviderName, @vNumber, @vChannelName, @vNote ");
                getCalls.AppendLine("  END ");

                return getCalls.ToString();
            }
        }
        #endregion

        #region "usp_AddUserAcessoDados"
        /// <summary>
        /// Returns the script for usp_AddUserAcessoDados. Given a non-blank name and password, it
        /// recreates a SQL login and a database user with that name, enables or disables the login,
        /// adds the user to db_datareader and db_denydatawriter, then denies SELECT, INSERT, UPDATE
        /// and DELETE on each table listed in sys.tables.
        /// </summary>
        public static String AddUserAcessoDados
        {
            get
            {
                StringBuilder addUser = new StringBuilder();

                addUser.AppendLine("CREATE PROCEDURE usp_AddUserAcessoDados ");
                // With the defaults (NULL name, empty password), the guard below is false, and the
                // procedure returns without doing anything.
                addUser.AppendLine("    @UserName\t\tsysname = NULL, ");
                addUser.AppendLine("    @UserPassword\tnvarchar(500) = '', ");
                addUser.AppendLine("    @IsUserEnabled\tnvarchar(10) = 'FALSE' ");
                addUser.AppendLine(" AS ");
                addUser.AppendLine(" BEGIN ");
                addUser.AppendLine("    DECLARE @TableName AS VARCHAR(MAX) ");
                addUser.AppendLine("    DECLARE @SQL AS VARCHAR(MAX) ");
                addUser.AppendLine("    SET NOCOUNT ON; ");
                addUser.AppendLine(" ");
                // LEN of a NULL is NULL, which the IF treats as false. A NULL, empty or all-space
                // name or password therefore skips the whole body.
                addUser.AppendLine("    IF LEN(LTRIM(RTRIM(@UserName))) > 0 AND LEN(LTRIM(RTRIM(@UserPassword))) > 0 ");
                addUser.AppendLine("    BEGIN ");
                addUser.AppendLine(" ");
                addUser.AppendLine("        --CRIA O LOGIN. ");
                // An existing SQL login (type 'S') whose trimmed name matches case-insensitively
                // is dropped first, so the CREATE LOGIN that follows does not collide with it.
                addUser.AppendLine("        IF EXISTS(SELECT NULL FROM sys.server_principals WHERE TYPE = 'S' AND UPPER(LTRIM(RTRIM(name))) = UPPER(LTRIM(RTRIM(@UserName)))) ");
                addUser.AppendLine("        BEGIN ");
                addUser.AppendLine("            EXEC sp_droplogin @UserName ");
                addUser.AppendLine("        END ");
                // QUOTENAME brackets the login name, and REPLACE doubles each quote in the
                // password, so O'k becomes 'O''k' in the statement. CHECK_POLICY=ON applies the
                // Windows password policy, so a password that fails it makes CREATE LOGIN raise an
                // error.
                addUser.AppendLine("        SET @SQL = 'CREATE LOGIN ' + QUOTENAME(@UserName) + ' WITH PASSWORD=N''' + REPLACE(@UserPassword, '''', '''''') + ''', DEFAULT_DATABASE=[GravadorRamal], CHECK_EXPIRATION=OFF, CHECK_POLICY=ON' ");
                addUser.AppendLine("        EXEC (@SQL) ");
                addUser.AppendLine(" ");
                addUser.AppendLine("        --CRIA O USER ");
                // Any database user with a matching name is dropped, then recreated and mapped to
                // the new login, so the user always points at the login created just above.
                addUser.AppendLine("        IF EXISTS(SELECT NULL FROM sysusers WHERE UPPER(LTRIM(RTRIM(name))) = UPPER(LTRIM(RTRIM(@UserName)))) ");
                addUser.AppendLine("        BEGIN ");
                addUser.AppendLine("            EXEC sp_dropuser @UserName ");
                addUser.AppendLine("        END ");
                addUser.AppendLine("        SET @SQL = 'CREATE USER ' + QUOTENAME(@UserName) + ' FOR LOGIN ' + QUOTENAME(@UserName) ");
                addUser.AppendLine("        EXEC (@SQL) ");
                addUser.AppendLine(" ");
                addUser.AppendLine("        --HABILITA OU DESABILITA O ACESSO AO LOGIN/USER SENDO CRIADO. ");
                // Only 'TRUE', compared after trimming and upper-casing, enables the login.
                // Example: ' true ' enables it, while 'yes' or the default 'FALSE' disables it.
                addUser.AppendLine("        SET @SQL = 'ALTER LOGIN ' + QUOTENAME(@UserName) + ' ' ");
                addUser.AppendLine("        IF UPPER(LTRIM(RTRIM(@IsUserEnabled))) = 'TRUE' ");
                addUser.AppendLine(" \t        SET @SQL = @SQL + 'ENABLE' ");
                addUser.AppendLine("        ELSE ");
                addUser.AppendLine(" \t        SET @SQL = @SQL + 'DISABLE' ");
                addUser.AppendLine("        EXEC (@SQL) ");
                addUser.AppendLine(" ");
                addUser.AppendLine("        --ADICIONA O LOGIN/USER COMO SOMENTE LEITURA ");
                // Membership in db_datareader grants read access, and membership in
                // db_denydatawriter denies writes, across the database.
                addUser.AppendLine("        EXEC sp_addrolemember db_datareader, @UserName ");
                addUser.AppendLine(" ");
                addUser.AppendLine("        --ADICIONA O LOGIN/USER SEM PERMISSÕES DE ESCREVER DADOS(INSERT, UPDATE, etc). ");
                addUser.AppendLine("        EXEC sp_addrolemember db_denydatawriter, @UserName\t\t ");
                addUser.AppendLine(" ");
                addUser.AppendLine("        --SETA PERMISSÃO APENAS PARA EXECUTAR A VIEW. ");
                addUser.AppendLine("        SET @SQL = 'GRANT SELECT ON OBJECT:: dbo.Relatorio_Ligacoes TO ' + @UserName ");
                addUser.AppendLine(" ");
                addUser.AppendLine("        --PERCORRE TODAS AS TABELAS DA BASE E SETA COMO 'DENY' ASSIM NÃO LISTA AS TABELAS. ");
                // The cursor walks every name in sys.tables and builds one DENY per table on
                // dbo.<name>. Because DENY takes precedence over the grant from db_datareader, the
                // user cannot read these tables directly.
                addUser.AppendLine("        DECLARE _cTables CURSOR FOR ");
                addUser.AppendLine(" \t    SELECT  ");
                addUser.AppendLine(" \t\t    name  ");
                addUser.AppendLine(" \t    FROM sys.tables ");
                addUser.AppendLine(" ");
                addUser.AppendLine("        OPEN _cTables ");
                addUser.AppendLine("        FETCH NEXT FROM _cTables INTO @TableName ");
                addUser.AppendLine("        WHILE @@FETCH_STATUS = 0 ");
                addUser.AppendLine("        BEGIN ");
                addUser.AppendLine(" \t        SET @SQL = N'DENY SELECT, INSERT, UPDATE, DELETE ON OBJECT:: dbo.' + QUOTENAME(@TableName) +  ' TO ' + QUOTENAME(@UserName) ");
                addUser.AppendLine(" \t        EXEC (@SQL) ");
                addUser.AppendLine(" \t    FETCH NEXT FROM _cTables INTO @TableName ");
                addUser.AppendLine("        END ");
                addUser.AppendLine(" ");
                // Closing and deallocating frees the cursor name. Otherwise, when cursors default
                // to global scope, it would stay declared on the connection, and the next call on
                // that connection would fail at DECLARE.
                addUser.AppendLine("        CLOSE _cTables ");
                addUser.AppendLine("        DEALLOCATE _cTables ");
                addUser.AppendLine(" ");
                addUser.AppendLine("    END ");
                addUser.AppendLine(" END ");
                
                return addUser.ToString();
            }
        }
        #endregion

        /// <summary>
        /// The member names double as the suffixes DropStoredProcedure appends to usp_, and they
        /// match the property names above. The first region holds SaveConfig and the fifteen Sync
        /// procedures. Numeric values follow declaration order, so inserting a member shifts the
        /// values of all later ones.
        /// </summary>
        public enum Procedures{

            #region AtualizarFilial
            SaveConfig,
            SyncAppConfig,
            SyncCalls,
            SyncCallsAccessRules,
            SyncChannels,
            SyncContacts,
            SyncControls,
            SyncControlsToPermissions,
            SyncIndexCounters,
            SyncMacs,
            SyncPermissions,
            SyncPermissionsToRoles,
            SyncProviders,
            SyncRoles,
            SyncUsers,
            SyncUsersToRoles,
            #endregion
            /// <summary>
            /// These three are not sync procedures, but DropStoredProcedure still prefixes usp_,
            /// which matches the names usp_CallAccessRules, usp_GetCallsDS and
            /// usp_AddUserAcessoDados in their CREATE scripts.
            /// </summary>
            CallAccessRules,
            GetCallsDS,
            AddUserAcessoDados,
        }
    }
}
