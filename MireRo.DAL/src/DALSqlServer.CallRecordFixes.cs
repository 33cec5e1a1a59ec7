/*
 * Maintenance routines over the Calls table. They merge broken call records into the following
 * completed call, zero the duration of calls with Outgoing = 2, and write one call's field values
 * to the log. A call access query wraps ufn_CallAccessRules. Each database routine opens its own
 * connection, runs one command and lets the using block close the connection. The two fix routines
 * log the error message and rethrow, while DeleteCallLog only logs.
 */
namespace MireRo.DAL 
{
    using MireRo.Driver.DataAccess;
    using System;
    using MireRo.Entities;
    using MireRo.RecUtils;
    using MireRo.ServerUtil;

    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Linq;
    using System.Text;
    using System.Data.OleDb;
    using MireRo.Resources;
    using System.Windows.Forms;

    #region DALSQLiteCE

    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Executa o processo 
        /// </summary>
        public void FixBrokenCallRecords()
        {
            try
            {
                StringBuilder strSql = new StringBuilder();

                strSql.AppendLine("DECLARE @CallID INT ");
                strSql.AppendLine("DECLARE @ProviderName VARCHAR(MAX) ");
                strSql.AppendLine("DECLARE @DtBegin DATETIME ");
                strSql.AppendLine("DECLARE @DtEnd DATETIME ");
                strSql.AppendLine("DECLARE @Outgoing SMALLINT ");
                strSql.AppendLine("DECLARE @FilePath VARCHAR(MAX) ");
                strSql.AppendLine("DECLARE @Dtmf VARCHAR(MAX) ");
                strSql.AppendLine("DECLARE @BinaBruto VARCHAR(MAX) ");
                strSql.AppendLine("DECLARE @DtmfBruto VARCHAR(MAX) ");
                strSql.AppendLine("DECLARE @ChannelName VARCHAR(MAX) ");
                strSql.AppendLine("DECLARE @Note VARCHAR(MAX) ");
                strSql.AppendLine("DECLARE @Completed TINYINT ");
                strSql.AppendLine("DECLARE @ChannelID INT ");
                strSql.AppendLine("DECLARE @DtDtmf DATETIME ");
                strSql.AppendLine("DECLARE @msgLog VARCHAR(MAX) ");
	            // The cursor selects calls with zero duration, a recorded FilePath, Outgoing 0 or
	            // 1 and Completed = 0; these are the rows the loop tries to fold into a neighbour.
	            strSql.AppendLine("DECLARE _cursor CURSOR FOR ");
	            strSql.AppendLine(" ");
	            strSql.AppendLine("SELECT ");
	            strSql.AppendLine("     CallID, ProviderName, Outgoing, FilePath, DtBegin, DtEnd, Dtmf, BinaBruto, DtmfBruto, ChannelName, Note, Completed, ChannelID, DtDtmf ");
                strSql.AppendLine("FROM ");
			    strSql.AppendLine("     Calls WITH (NOLOCK) ");
        	    strSql.AppendLine("WHERE");
                strSql.AppendLine("     DtEnd - DtBegin = 0 ");
                strSql.AppendLine("     AND FilePath IS NOT NULL ");
                strSql.AppendLine("     AND Outgoing IN (0,1) ");
                strSql.AppendLine("     AND Completed = 0 ");
        	    strSql.AppendLine(""); 
	            strSql.AppendLine("OPEN _cursor ");
	            strSql.AppendLine("FETCH NEXT FROM _cursor INTO @CallID, @ProviderName, @Outgoing, @FilePath, @DtBegin, @DtEnd, @Dtmf, @BinaBruto, @DtmfBruto, @ChannelName, @Note, @Completed, @ChannelID, @DtDtmf ");
                strSql.AppendLine("WHILE @@FETCH_STATUS = 0 ");
                strSql.AppendLine("BEGIN ");
                // @CallID2 is reset to NULL on each pass because SELECT @var = ... leaves the
                // variable unchanged when no row matches. Without the reset, a previous match
                // would carry into this iteration.
                strSql.AppendLine("     DECLARE @CallID2 AS INT ");
                strSql.AppendLine("     SET @CallID2 = NULL ");
                // The partner must be exactly the next CallID. It must have the same Outgoing, the
                // same provider and channel names compared trimmed and case-insensitively, a
                // non-blank Dtmf, a positive duration and Completed = 1.
                strSql.AppendLine("     SELECT @CallID2 = CallID FROM Calls WITH (NOLOCK) WHERE CallID = @CallID + 1 AND Outgoing = @Outgoing AND UPPER(LTRIM(RTRIM(ProviderName))) = UPPER(@ProviderName) AND UPPER(LTRIM(RTRIM(ChannelName))) = UPPER(@ChannelName) AND LEN(LTRIM(RTRIM(Dtmf))) > 0 AND DtEnd - DtBegin > 0 AND Completed = 1 ");    
                strSql.AppendLine("     IF (@CallID2 > 0) "); 
                strSql.AppendLine("     BEGIN "); 
	            // The broken row's fields are joined into one log line; nullable columns go
	            // through COALESCE because a NULL inside + concatenation makes the whole string
	            // NULL.
	            strSql.AppendLine("         SET @msgLog = 'FixBrokenCallRecords - Deletado Ligação: CallID: ' + CAST(@CallID AS VARCHAR) + ' | ProviderName: ' + @ProviderName + ' | ChannelID: ' + CAST(@ChannelID AS VARCHAR) + ' | ChannelName: ' + @ChannelName + ' | DtBegin: ' + COALESCE(CONVERT(VARCHAR, @DtBegin, 121), '') + ' | DtEnd: ' + COALESCE(CONVERT(VARCHAR, @DtEnd, 121), '')  + ' | DtDtmf: ' + COALESCE(CONVERT(VARCHAR, @DtDtmf, 121), '') + ' | Dtmf' + COALESCE(@Dtmf, '') + ' | BinaBruto: ' + COALESCE(@BinaBruto, '') + ' | DtmfBruto: ' + COALESCE(@DtmfBruto, '') + ' | Completed: ' + COALESCE(CAST(@Completed AS VARCHAR), '') + ' | FilePath: ' + COALESCE(@FilePath, '') + ' | Note: ' + COALESCE(@Note, '') ");
                strSql.AppendLine("         INSERT INTO SyncLogs(TableSource, Action, Description) VALUES ('FIXBROKENCALLS', 'SaveLog', @msgLog) "); 
                // Example: broken call 500 begins at 10:00:00 with file X, and call 501 matches
                // and begins at 10:00:05. Call 501 takes file X and begin 10:00:00, which
                // lengthens its duration, and then 500 is deleted.
                strSql.AppendLine("         UPDATE Calls SET FilePath = @FilePath, DtBegin = @DtBegin WHERE CallID = @CallID2 "); 
                strSql.AppendLine("         DELETE FROM Calls WHERE CallID = @CallID "); 
	            strSql.AppendLine("     END");
	            strSql.AppendLine("     FETCH NEXT FROM _cursor INTO @CallID, @ProviderName, @Outgoing, @FilePath, @DtBegin, @DtEnd, @Dtmf, @BinaBruto, @DtmfBruto, @ChannelName, @Note, @Completed, @ChannelID, @DtDtmf ");                 
                strSql.AppendLine("END "); 
                strSql.AppendLine("CLOSE _cursor "); 
                strSql.AppendLine("DEALLOCATE _cursor "); 


                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();

                    var cmd = CreateCommand(strSql.ToString(), connection);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.SaveLog(ex.Message, "DAL");

                throw;
            }
        }

        /// <summary>
        /// Executa o processo 
        /// </summary>
        public void FixNotAnsweredCallRecordsWithDuration()
        {
            try
            {
                StringBuilder strSql = new StringBuilder();

                // Every row with Outgoing = 2 whose end is after its begin gets DtEnd set to
                // DtBegin, making its duration zero; rows already at zero are not touched.
                strSql.AppendLine("UPDATE Calls SET DtEnd = DtBegin WHERE Outgoing = 2 AND DtEnd > DtBegin");


                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();

                    var cmd = CreateCommand(strSql.ToString(), connection);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.SaveLog(ex.Message, "DAL");

                throw;
            }
        }

        /// <summary>
        /// Registra log dos dados da ligação por Id Call
        /// </summary>
        public void DeleteCallLog(int callId)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Builds the same pipe-separated field text as FixBrokenCallRecords, but only
                // reads and logs it; no row is deleted here.
                strSql.AppendLine(" SELECT 'Deletado Ligação: CallID: ' + CAST(CallID AS VARCHAR) + ' | ProviderName: ' + ProviderName + ' | ChannelID: ' + CAST(ChannelID AS VARCHAR) + ' | ChannelName: ' + ChannelName + ' | DtBegin: ' + COALESCE(CONVERT(VARCHAR, DtBegin, 121), '') + ' | DtEnd: ' + COALESCE(CONVERT(VARCHAR, DtEnd, 121), '')  + ' | DtDtmf: ' + COALESCE(CONVERT(VARCHAR, DtDtmf, 121), '') + ' | Dtmf' + COALESCE(Dtmf, '') + ' | BinaBruto: ' + COALESCE(BinaBruto, '') + ' | DtmfBruto: ' + COALESCE(DtmfBruto, '') + ' | Completed: ' + COALESCE(CAST(Completed AS VARCHAR), '') + ' | FilePath: ' + COALESCE(FilePath, '') + ' | Note: ' + COALESCE(Note, '') ");
                strSql.AppendLine(" FROM Calls ");
                strSql.AppendLine(" WHERE CallID =  " + callId);

                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();

                    var cmd = CreateCommand(strSql.ToString(), connection);
                    // When no call has this id, ExecuteScalar returns null and ToString throws.
                    // That error, like any other here, is only logged with the callId and not
                    // rethrown.
                    var res = cmd.ExecuteScalar();

                    // registra log
                    Logger.SaveLog(res.ToString(), "DELETECALLLOG");
                }
            }
            catch (Exception ex)
            {
                Logger.SaveLog(ex.Message, "DAL - DeleteCallLog: callID = " + callId);
            }
        }

        /// <summary>
        /// CALL ACCESS RULES
        /// </summary> 
        public List<CallAcessRulesVM> usp_CallAccessRules(int userFenbeVoID, 
                                                            int userID,
                                                            DateTime dtBegin,
                                                            DateTime dtEnd)
        {
            // ufn_CallAccessRules is called with the fixed arguments "A" and "". The first 21
            // items it returns are taken, and only those 21 are then sorted by CallId descending.
            return ufn_CallAccessRules(userFenbeVoID,
                userID, dtBegin, dtEnd, "A", "")
                .Take(21)
                .OrderByDescending(E => E.CallId).ToList();
        }
    }
    #endregion
}
