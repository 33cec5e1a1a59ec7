/*
 * Saves the application configuration for the current FenbeVoID as an upsert: a COUNT decides
 * between updating the existing AppConfig row and inserting a new one. One command object is
 * reused for both steps, so the FenbeVoID parameter bound for the COUNT is also what the UPDATE's
 * WHERE clause and the INSERT's first value read. Every other column is bound from the AppConfig
 * entity, with some empty values mapped to NULL or to empty strings. The method returns the
 * affected-row count, or logs and rethrows.
 */
using System;
using System.Windows.Forms;
using MireRo.Entities;
using MireRo.Driver.DataAccess;
using MireRo.ServerUtil;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region [ -------- AppConfig -------- ]

            #region [ -------- Save AppConfig -------- ]

        /// <summary>
        /// Returns ExecuteNonQuery's count: 1 after an insert, and after an update the number of
        /// AppConfig rows sharing this FenbeVoID.
        /// </summary>
        public int SaveAppConfig(AppConfig appConfig)
        {
            try
            {
                //verify if a record exists with FenbeVoID

                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();

                    // Keyed only on this instance's FenbeVoID; nothing in appConfig selects which
                    // row is written.
                    var cmd = CreateCommand("SELECT COUNT(AppConfigID) FROM AppConfig WHERE FenbeVoID = @FenbeVoID", connection);
                    // Added before CommandText changes and never removed, so the later UPDATE or
                    // INSERT reuses this same @FenbeVoID value. Clearing Parameters before the
                    // write would leave it unbound.
                    cmd.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);
                    // COUNT returns 0, not NULL, when no row exists, which sends the code to the
                    // INSERT branch.
                    int result = Convert.ToInt32(cmd.ExecuteScalar());
                    var sql = "";

                    // Any count above zero takes this branch; with two rows for the same
                    // FenbeVoID, the UPDATE rewrites both and returns 2.
                    if (result > 0) //UPDTATE
                    {
                        // The column list must stay in step with the INSERT below and with the
                        // parameter list. A column added only here would be saved on updates but
                        // left out of first-time inserts.
                        sql = @"UPDATE AppConfig
                                  SET AudioFilesBasePath = @AudioFilesBasePath,
                                      MinimumTimePerRecord = @MinimumTimePerRecord,
                                      StartRecordingWhenAppOpens = @StartRecordingWhenAppOpens,
                                      KeepRecordingWhenAppClosed = @KeepRecordingWhenAppClosed,
                                      TimeTriesReconnect = @TimeTriesReconnect,
                                      StartWithWindows = @StartWithWindows,
                                      FileType = @FileType,
                                      DtSchedConvertToMp3 = @DtSchedConvertToMp3,
                                      TypeAudiosDirectoryTree = @TypeAudiosDirectoryTree,
                                      SmtpServer = @SmtpServer,
                                      SmtpPort = @SmtpPort,
                                      Ssl = @Ssl,
                                      Email = @Email,
                                      EmailPassword = @EmailPassword,
                                      BackupPath = @BackupPath,
                                      BkpSchedOption = @BkpSchedOption,
                                      DtBkpSchedule = @DtBkpSchedule,
                                      BkpDataOptions = @BkpDataOptions,
                                      HideSystrayIcon = @HideSystrayIcon,
                                      SyncTypeServer = @SyncTypeServer,
                                      BinaInitialPosition = @BinaInitialPosition,
                                      BinaStartByte = @BinaStartByte,
                                      BinaEndByte = @BinaEndByte,
                                      BinaMin = @BinaMin,
                                      IgnoreRule = @IgnoreRule,
                                      AudioFilesDestinationPath = @AudioFilesDestinationPath,
                                      AudioFilesOrigin = @AudioFilesOrigin,
                                      DtTransfer = @DtTransfer,
                                      TimeTransfer = @TimeTransfer,
                                      TransferFiles = @TransferFiles,
                                      TransferRecords = @TransferRecords,
                                      SelectTransfer = @SelectTransfer,
                                      SpaceAlert = @SpaceAlert,
                                      NotifySpace = @NotifySpace,
                                      MinimumTimePerRecordForSI = @MinimumTimePerRecordForSI,
                                      BinaValidateStartPosition = @BinaValidateStartPosition,
                                      BinaValidateEndPosition = @BinaValidateEndPosition,
                                      BinaShowSpecialDigits = @BinaShowSpecialDigits,
                                      BinaIgnoreQtdFinalPosition = @BinaIgnoreQtdFinalPosition,
                                      UserViewName = @UserViewName,
                                      UserViewPassword = @UserViewPassword,
                                      UserViewEnabled = @UserViewEnabled,
                                      BinaShowOnlyBinaDigits = @BinaShowOnlyBinaDigits,
                                      LineDebounce = @LineDebounce,
                                      NormalizeAudioOnFinalize = @NormalizeAudioOnFinalize,
                                      DefaultHeaderAudios = @DefaultHeaderAudios
                                 WHERE FenbeVoID = @FenbeVoID";
                    }
                    else //INSERT INTO
                    {
                        // Lists the same columns as the UPDATE plus FenbeVoID. Column order here
                        // must match the VALUES list position by position, while the parameters
                        // themselves bind by name.
                        sql = @"INSERT INTO AppConfig 
                                       (FenbeVoID, AudioFilesBasePath, MinimumTimePerRecord, StartRecordingWhenAppOpens, KeepRecordingWhenAppClosed, TimeTriesReconnect
                                       ,StartWithWindows, FileType, DtSchedConvertToMp3, TypeAudiosDirectoryTree, SmtpServer, SmtpPort, Email, EmailPassword, Ssl
                                       ,BackupPath, BkpSchedOption, DtBkpSchedule, BkpDataOptions, HideSystrayIcon, SyncTypeServer, BinaInitialPosition, BinaStartByte
                                       ,BinaEndByte, BinaMin, IgnoreRule, AudioFilesDestinationPath, AudioFilesOrigin, DtTransfer, TimeTransfer, TransferFiles, TransferRecords
                                      , SelectTransfer, SpaceAlert, NotifySpace, MinimumTimePerRecordForSI, BinaValidateStartPosition, BinaValidateEndPosition, BinaShowSpecialDigits, BinaIgnoreQtdFinalPosition, UserViewName, UserViewPassword, UserViewEnabled, BinaShowOnlyBinaDigits, LineDebounce
                                      , NormalizeAudioOnFinalize, DefaultHeaderAudios
                                      )
                                VALUES
                                       (@FenbeVoID, @AudioFilesBasePath, @MinimumTimePerRecord, @StartRecordingWhenAppOpens, @KeepRecordingWhenAppClosed, @TimeTriesReconnect
                                       ,@StartWithWindows, @FileType, @DtSchedConvertToMp3, @TypeAudiosDirectoryTree, @SmtpServer, @SmtpPort, @Email, @EmailPassword, @Ssl
                                       ,@BackupPath, @BkpSchedOption, @DtBkpSchedule, @BkpDataOptions, @HideSystrayIcon, @SyncTypeServer, @BinaInitialPosition, @BinaStartByte
                                       ,@BinaEndByte, @BinaMin, @IgnoreRule, @AudioFilesDestinationPath, @AudioFilesOrigin, @DtTransfer, @TimeTransfer, @TransferFiles, @TransferRecords
                                      ,@SelectTransfer, @SpaceAlert, @NotifySpace, @MinimumTimePerRecordForSI, @BinaValidateStartPosition, @BinaValidateEndPosition, @BinaShowSpecialDigits, @BinaIgnoreQtdFinalPosition, @UserViewName, @UserViewPassword, @UserViewEnabled, @BinaShowOnlyBinaDigits, @LineDebounce
                                      , @NormalizeAudioOnFinalize, @DefaultHeaderAudios
                                      )";
                    }

                    // Replacing the text on the same command keeps the existing parameter
                    // collection, including @FenbeVoID.
                    cmd.CommandText = sql;

                    #region [ -------- Parameters -------- ]

                    // Parameters are matched to placeholders by name, so their order here can
                    // differ from the column order in the SQL.
                    cmd.Parameters.AddWithValue("AudioFilesBasePath", appConfig.AudioFilesBasePath);
                    cmd.Parameters.AddWithValue("MinimumTimePerRecord", appConfig.MinimumTimePerRecord);
                    cmd.Parameters.AddWithValue("MinimumTimePerRecordForSI", appConfig.MinimumTimePerRecordForSI);
                    cmd.Parameters.AddWithValue("StartRecordingWhenAppOpens", appConfig.StartRecordingWhenAppOpens);
                    cmd.Parameters.AddWithValue("KeepRecordingWhenAppClosed", appConfig.KeepRecordingWhenAppClosed);
                    cmd.Parameters.AddWithValue("TimeTriesReconnect", appConfig.TimeTriesReconnect);

                    cmd.Parameters.AddWithValue("StartWithWindows", appConfig.StartWithWindows);
                    cmd.Parameters.AddWithValue("FileType", appConfig.FileType);
                    cmd.Parameters.AddWithValue("TypeAudiosDirectoryTree", appConfig.TypeAudiosDirectoryTree);

                    cmd.Parameters.AddWithValue("SmtpServer", appConfig.SmtpServer);
                    cmd.Parameters.AddWithValue("SmtpPort", appConfig.SmtpPort);
                    cmd.Parameters.AddWithValue("Email", appConfig.Email);
                    cmd.Parameters.AddWithValue("EmailPassword", appConfig.EmailPassword);
                    cmd.Parameters.AddWithValue("Ssl", appConfig.Ssl);

                    cmd.Parameters.AddWithValue("BackupPath", appConfig.BackupPath);
                    cmd.Parameters.AddWithValue("BkpSchedOption", appConfig.BkpSchedOption);
                    // A null BkpDataOptions is stored as NULL. The cast to object lets ?? choose
                    // between the value and DBNull.Value.
                    cmd.Parameters.AddWithValue("BkpDataOptions", (object)appConfig.BkpDataOptions ?? DBNull.Value);

                    cmd.Parameters.AddWithValue("HideSystrayIcon", appConfig.HideSystrayIcon);
                    cmd.Parameters.AddWithValue("SyncTypeServer", appConfig.SyncTypeServer);
                    cmd.Parameters.AddWithValue("BinaInitialPosition", appConfig.BinaInitialPosition);
                    cmd.Parameters.AddWithValue("BinaStartByte", appConfig.BinaStartByte);
                    cmd.Parameters.AddWithValue("BinaEndByte", appConfig.BinaEndByte);
                    cmd.Parameters.AddWithValue("BinaMin", appConfig.BinaMin);
                    cmd.Parameters.AddWithValue("IgnoreRule", appConfig.IgnoreRule);
                    cmd.Parameters.AddWithValue("AudioFilesDestinationPath", appConfig.AudioFilesDestinationPath);
                    cmd.Parameters.AddWithValue("AudioFilesOrigin", appConfig.AudioFilesOrigin);
                    // DtTransfer is bound as it is, without the MinValue-to-NULL mapping applied
                    // to the three dates below.
                    cmd.Parameters.AddWithValue("DtTransfer", appConfig.DtTransfer);

                    cmd.Parameters.AddWithValue("TransferFiles", appConfig.TransferFiles);
                    cmd.Parameters.AddWithValue("TransferRecords", appConfig.TransferRecords);
                    cmd.Parameters.AddWithValue("SelectTransfer", appConfig.SelectTransfer);

                    cmd.Parameters.AddWithValue("SpaceAlert", appConfig.SpaceAlert);
                    cmd.Parameters.AddWithValue("NotifySpace", appConfig.NotifySpace);
                    cmd.Parameters.AddWithValue("BinaValidateStartPosition", appConfig.BinaValidateStartPosition);
                    cmd.Parameters.AddWithValue("BinaValidateEndPosition", appConfig.BinaValidateEndPosition);
                    cmd.Parameters.AddWithValue("BinaShowSpecialDigits", appConfig.BinaShowSpecialDigits);
                    cmd.Parameters.AddWithValue("BinaShowOnlyBinaDigits", appConfig.BinaShowOnlyBinaDigits);
                    cmd.Parameters.AddWithValue("BinaIgnoreQtdFinalPosition", appConfig.BinaIgnoreQtdFinalPosition);
                    // UserViewName and UserViewPassword are stored in whatever form the entity
                    // holds them; no transformation happens here.
                    cmd.Parameters.AddWithValue("UserViewName", appConfig.UserViewName);
                    cmd.Parameters.AddWithValue("UserViewPassword", appConfig.UserViewPassword);
                    cmd.Parameters.AddWithValue("UserViewEnabled", appConfig.UserViewEnabled);
                    cmd.Parameters.AddWithValue("LineDebounce", appConfig.LineDebounce);
                    // A null DefaultHeaderAudios is saved as an empty string, not NULL.
                    cmd.Parameters.AddWithValue("DefaultHeaderAudios", appConfig.DefaultHeaderAudios ?? "");
                    cmd.Parameters.AddWithValue("NormalizeAudioOnFinalize", appConfig.NormalizeAudioOnFinalize);

                    // DateTime.MinValue marks an unset date and is stored as NULL. An AppConfig
                    // whose DtSchedConvertToMp3 was never assigned keeps default(DateTime), which
                    // equals MinValue, so the column becomes NULL.
                    if (appConfig.DtSchedConvertToMp3 == DateTime.MinValue)
                        cmd.Parameters.AddWithValue("DtSchedConvertToMp3", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("DtSchedConvertToMp3", appConfig.DtSchedConvertToMp3);
                    // The backup schedule date follows the same unset-date rule.
                    if (appConfig.DtBkpSchedule == DateTime.MinValue)
                        cmd.Parameters.AddWithValue("DtBkpSchedule", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("DtBkpSchedule", appConfig.DtBkpSchedule);
                    // TimeTransfer follows the same rule: MinValue is written as NULL.
                    if (appConfig.TimeTransfer == DateTime.MinValue)
                        cmd.Parameters.AddWithValue("TimeTransfer", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("TimeTransfer", appConfig.TimeTransfer);

                    #endregion

                    // ExecuteNonQuery already returns an int, so the Convert call leaves the value
                    // unchanged.
                    return Convert.ToInt32(cmd.ExecuteNonQuery());
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under 'DAL' and rethrown, so callers always see the
                // failure rather than a count.
                Logger.Error(ex, "DAL");
                throw;
            }
        }

            #endregion

        #endregion
    }
}
