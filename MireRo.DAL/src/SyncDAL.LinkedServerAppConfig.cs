/*
 * Reads the configuration row for one FenbeVoID from the AppConfig table on the linked server and
 * copies it, column by column, into an AppConfig object. CreateLinkedServer is called before the
 * query is built, and the query then goes through the connection and command returned by
 * CreateConnection and CreateCommand. The result is null when no row matches and also when any
 * step inside the try block throws; in that case the exception is logged.
 */
using System;
using System.Data.SqlClient;
using MireRo.Entities;
using MireRo.RecUtils;
using System.Data;
using System.Data.SqlServerCe;

namespace MireRo.DAL
{
    /// <summary>
    /// Data acess layer for the Sync method
    /// Checks for updates in configuration of servers installations and gravador instance
    /// </summary>
    internal partial class SyncDAL : IDisposable
    {
        public AppConfig GetAppConfigFromLinkedServer(int fenbeVoID)
        {
            // This call sits outside the try block, so an exception it raises reaches the caller
            // instead of being logged and turned into null.
            CreateLinkedServer();
            try
            {
                // The connection, command and reader are dynamic, so Open, Parameters.AddWithValue
                // and ExecuteReader are resolved at run time against whatever objects
                // CreateConnection and CreateCommand return.
                using (dynamic cn = CreateConnection(GetConnectionString()))
                {
                    cn.Open();

                    // The linked server name is written into the SQL text with string.Format,
                    // while FenbeVoID is passed as a parameter; TOP 1 without ORDER BY means only
                    // one matching row is read, and which one is not fixed.
                    dynamic cmd = CreateCommand(string.Format("SELECT TOP 1 * FROM {0}.GravadorRamal.dbo.AppConfig WHERE FenbeVoID = @FenbeVoID", MG_LINKED_SERVER_NAME), cn);
                    cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID);

                    AppConfig appConfig = new AppConfig();
                    // CloseConnection makes disposing the reader close the connection as well; the
                    // outer using also disposes it.
                    using (dynamic reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        if (reader.Read())
                        {
                            // Columns read without a DBNull check go straight to Convert, which
                            // throws on DBNull, so a NULL here lands in the catch and the method
                            // returns null. String columns read with ToString become an empty
                            // string when NULL.
                            appConfig.FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]);
                            appConfig.AppConfigID = Convert.ToInt32(reader["AppConfigID"]);
                            appConfig.TimeTriesReconnect = Convert.ToInt16(reader["TimeTriesReconnect"]);
                            appConfig.StartRecordingWhenAppOpens = Convert.ToBoolean(reader["StartRecordingWhenAppOpens"]);
                            appConfig.KeepRecordingWhenAppClosed = Convert.ToBoolean(reader["KeepRecordingWhenAppClosed"]);
                            appConfig.StartWithWindows = Convert.ToBoolean(reader["StartWithWindows"]);
                            appConfig.HideSystrayIcon = Convert.ToBoolean(reader["HideSystrayIcon"]);
                            appConfig.AudioFilesBasePath = reader["AudioFilesBasePath"].ToString();
                            appConfig.MinimumTimePerRecord = Convert.ToInt16(reader["MinimumTimePerRecord"]);
                            appConfig.MinimumTimePerRecordForSI = Convert.ToInt16(reader["MinimumTimePerRecordForSI"]);
                            appConfig.TypeAudiosDirectoryTree = reader["TypeAudiosDirectoryTree"].ToString();
                            appConfig.FileType = reader["FileType"].ToString();
                            // Nullable columns fall back to defaults before conversion: 0 for
                            // numbers, false for flags and DateTime.MinValue for dates.
                            appConfig.SpaceAlert = Convert.ToInt32((reader["SpaceAlert"] is DBNull) ? 0 : reader["SpaceAlert"]);
                            appConfig.NotifySpace = Convert.ToBoolean((reader["NotifySpace"] is DBNull) ? false : reader["NotifySpace"]);
                            appConfig.DtSchedConvertToMp3 = Convert.ToDateTime((reader["DtSchedConvertToMp3"] is DBNull) ? DateTime.MinValue : reader["DtSchedConvertToMp3"]);
                            // Unlike the other numeric columns, a NULL here defaults to 30 rather
                            // than 0.
                            appConfig.OlderThanToCleanup = Convert.ToDecimal((reader["OlderThanToCleanup"] is DBNull) ? 30 : reader["OlderThanToCleanup"]);
                            appConfig.DtCallRecordsCleanup = Convert.ToDateTime(reader["DtCallRecordsCleanup"] is DBNull ? DateTime.MinValue : reader["DtCallRecordsCleanup"]);
                            appConfig.DtCallFilesCleanup = Convert.ToDateTime(reader["DtCallFilesCleanup"] is DBNull ? DateTime.MinValue : reader["DtCallFilesCleanup"]);
                            appConfig.Email = reader["Email"].ToString();
                            appConfig.EmailPassword = reader["EmailPassword"].ToString();
                            appConfig.SmtpServer = reader["SmtpServer"].ToString();
                            appConfig.SmtpPort = Convert.ToInt32((reader["SmtpPort"] is DBNull) ? 0 : reader["SmtpPort"]);
                            appConfig.Ssl = Convert.ToBoolean((reader["Ssl"] is DBNull) ? false : reader["Ssl"]);
                            appConfig.BackupPath = reader["BackupPath"].ToString();
                            appConfig.BkpDataOptions = reader["BkpDataOptions"].ToString();
                            appConfig.BkpSchedOption = reader["BkpSchedOption"].ToString();
                            appConfig.DtBkpSchedule = Convert.ToDateTime((reader["DtBkpSchedule"] is DBNull) ? DateTime.MinValue : reader["DtBkpSchedule"]);
                            appConfig.SyncTypeServer = reader["SyncTypeServer"].ToString();
                            // Convert.ToByte throws OverflowException for values outside 0–255,
                            // for example 300, which also ends in the catch and a null result.
                            appConfig.BinaStartByte = Convert.ToByte((reader["BinaStartByte"] is DBNull) ? 0 : reader["BinaStartByte"]);
                            appConfig.BinaEndByte = Convert.ToByte((reader["BinaEndByte"] is DBNull) ? 0 : reader["BinaEndByte"]);
                            appConfig.BinaInitialPosition = Convert.ToByte((reader["BinaInitialPosition"] is DBNull) ? 0 : reader["BinaInitialPosition"]);
                            appConfig.BinaMin = Convert.ToInt32((reader["BinaMin"] is DBNull) ? 0 : reader["BinaMin"]);
                            appConfig.IgnoreRule = Convert.ToBoolean((reader["IgnoreRule"] is DBNull) ? false : reader["IgnoreRule"]);
                            appConfig.AudioFilesDestinationPath = reader["AudioFilesDestinationPath"].ToString();
                            appConfig.AudioFilesOrigin = reader["AudioFilesOrigin"].ToString();
                            // DtTransfer is kept as text, whereas TimeTransfer is converted to a
                            // DateTime.
                            appConfig.DtTransfer = reader["DtTransfer"].ToString();
                            appConfig.TimeTransfer = Convert.ToDateTime((reader["TimeTransfer"] is DBNull) ? DateTime.MinValue : reader["TimeTransfer"]);
                            appConfig.TransferFiles = Convert.ToBoolean((reader["TransferFiles"] is DBNull) ? false : reader["TransferFiles"]);
                            appConfig.TransferRecords = Convert.ToBoolean((reader["TransferRecords"] is DBNull) ? false : reader["TransferRecords"]);
                            appConfig.SelectTransfer = Convert.ToBoolean((reader["SelectTransfer"] is DBNull) ? false : reader["SelectTransfer"]);
                        }
                        else
                        {
                            // With no matching row the result is null, the same value returned on
                            // failure, so callers cannot tell the two cases apart.
                            appConfig = null;
                        }
                    }
                    return appConfig;
                }
            }
            catch (Exception e)
            {
                // The exception is logged under the "SyncDAL" tag and not rethrown.
                Logger.Error(e, "SyncDAL");
                return null;
            }

        }



    }
}
