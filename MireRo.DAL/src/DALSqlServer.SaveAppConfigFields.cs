/*
 * Writes the application's whole configuration row in AppConfig for the current FenbeVoID. It
 * first counts the rows that already carry that ID, then runs an UPDATE if any exist and an INSERT
 * otherwise. One command object serves both steps: it is created for the count query, its text is
 * then swapped for the UPDATE or INSERT, and the remaining values are added as parameters before
 * it runs. Any exception is logged under "DAL" and turned into a return value of 0, so 0 covers
 * both a failure and a write that matched no row.
 */
#region using directives
using System;
using System.Data.SqlClient;

using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using System.Runtime.CompilerServices;
#endregion

namespace MireRo.DAL
{
	/// <summary>
	/// Implementation of IDAL interface to use SQL Server as the provider of the data access methods
	/// </summary>
	public partial class DALSqlServer: IDAL, IDisposable
	{

        /// <summary>
        /// Creates  a command to insert or update application configuration data
        /// </summary>
        /// <param name="path">Refers to AudioFilesBasePath in db</param>
        /// <param name="timePerRecord">Refers to Minimum Time per record</param>
        /// <param name="startRecording">Refers to Start Recording on app start</param>
        /// <param name="keepRecording">Refers to Keep Recording af app close</param>
        /// <param name="timeTriesReconnect">Refers to Time tries to reconnects</param>
        /// <returns>The number of affected rows or zero in case of error</returns>
		[Obsolete]
		public int SaveAppConfig(
			string path,
			short timePerRecord,
            short timeTriesReconnect,
			bool startRecording,
			bool keepRecording,
            bool startWithWindows,
			string fileType,
			string dtSchedConvertToMp3,
			string typeAudiosDirectoryTree,
			string smtpServer,
			int smtpPort,
			string email,
			string emailPassword,
			bool ssl,
			string bkpPath,
			string bkpSchedOption,
            string dtBkpSchedule,
            string bkpDataOptions,
			bool hideSystrayIcon,
			string audioFilesDestinationPath,
			string audioFilesOrigin,
			DateTime dtTransfer,
			DateTime timeTransfer,
			bool transferFiles,
			bool transferRecords,
            bool selectTransfer,
			bool notifySpace,
			int spaceAlert
			)

		{
			// Exceptions from opening, counting or writing all land in the catch below, which logs
			// them and returns 0 instead of rethrowing.
			try
			{
				// The connection is disposed when the using block ends, including on the return
				// from inside it. Because it is declared dynamic, calls on it are bound at run
				// time.
				using (dynamic conn = CreateConnection(GetConnectionString()))
				{
					conn.Open();
					// The count is scoped to this instance's FenbeVoID, so each FenbeVoID is
					// expected to hold at most one AppConfig row.
					dynamic cmd = CreateCommand("SELECT COUNT(AppConfigID) FROM AppConfig WHERE FenbeVoID = @FenbeVoID", conn);
					// This parameter is added once and stays on cmd when its text is replaced.
					// That is how the UPDATE's WHERE and the INSERT's FenbeVoID value receive it
					// later.
					cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID); // FENBEVO ID
 
					// Any count above zero picks the UPDATE path; if two rows shared the
					// FenbeVoID, the UPDATE would change both.
					int c = Convert.ToInt32(cmd.ExecuteScalar()); // 0 | 1                  
					string q;

					if (c > 0)
					{//UPDATE
						q = @"UPDATE AppConfig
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
                                        Email = @Email,
                                        Ssl = @Ssl,
                                        EmailPassword = @EmailPassword,
                                        BackupPath = @BackupPath,
                                        BkpSchedOption = @BkpSchedOption,
                                        DtBkpSchedule = @DtBkpSchedule,
                                        BkpDataOptions = @BkpDataOptions,
                                        HideSystrayIcon = @HideSystrayIcon,
                                        AudioFilesDestinationPath = @AudioFilesDestinationPath,
                                        AudioFilesOrigin = @AudioFilesOrigin,
                                        DtTransfer = @DtTransfer,
                                        TimeTransfer = @TimeTransfer,
                                        TransferFiles = @TransferFiles,
                                        TransferRecords = @TransferRecords,
                                        SelectTransfer = @SelectTransfer,
                                        SpaceAlert = @SpaceAlert,
                                        NotifySpace = @NotifySpace
                                    WHERE FenbeVoID = @FenbeVoID";
					}//if (c > 0)
					else
					{//INSERT
						// FenbeVoID is written explicitly while AppConfigID is not supplied, so
						// that key's value comes from the table's own definition.
						q = @"INSERT INTO AppConfig
                                       (FenbeVoID, AudioFilesBasePath, MinimumTimePerRecord, StartRecordingWhenAppOpens, KeepRecordingWhenAppClosed, TimeTriesReconnect
                                       ,StartWithWindows, FileType, DtSchedConvertToMp3, TypeAudiosDirectoryTree, SmtpServer, SmtpPort, Email, EmailPassword, Ssl
                                       ,BackupPath, BkpSchedOption, DtBkpSchedule, BkpDataOptions, HideSystrayIcon,AudioFilesDestinationPath, AudioFilesOrigin, DtTransfer, TimeTransfer
                                       ,TransferFiles, TransferRecords, SelectTransfer, NotifySpace, SpaceAlert)
                                VALUES
                                       (@FenbeVoID, @AudioFilesBasePath, @MinimumTimePerRecord, @StartRecordingWhenAppOpens, @KeepRecordingWhenAppClosed, @TimeTriesReconnect
                                       ,@StartWithWindows, @FileType, @DtSchedConvertToMp3, @TypeAudiosDirectoryTree, @SmtpServer, @SmtpPort, @Email, @EmailPassword, @Ssl
                                       ,@BackupPath, @BkpSchedOption, @DtBkpSchedule, @BkpDataOptions, @HideSystrayIcon, @AudioFilesDestinationPath, @AudioFilesOrigin, @DtTransfer, @TimeTransfer
                                       ,@TransferFiles, @TransferRecords, @SelectTransfer, @NotifySpace, @SpaceAlert)";
					}//else
					
					// Only the text changes: the FenbeVoID parameter already on cmd is kept and
					// the values below are added to it, so both statements see the same set of
					// names.
					cmd.CommandText = q;

					// Parameters are matched by name, not by order, so these additions can come in
					// any order as long as every @-name used by either statement is supplied.
					cmd.Parameters.AddWithValue("AudioFilesBasePath", path);

					cmd.Parameters.AddWithValue("MinimumTimePerRecord", timePerRecord);
					cmd.Parameters.AddWithValue("StartRecordingWhenAppOpens", startRecording);
					cmd.Parameters.AddWithValue("KeepRecordingWhenAppClosed", keepRecording);
                    cmd.Parameters.AddWithValue("TimeTriesReconnect", timeTriesReconnect);
                    cmd.Parameters.AddWithValue("StartWithWindows", startWithWindows);

					cmd.Parameters.AddWithValue("FileType", fileType);
					cmd.Parameters.AddWithValue("TypeAudiosDirectoryTree", typeAudiosDirectoryTree);

					cmd.Parameters.AddWithValue("SmtpServer", smtpServer);
					cmd.Parameters.AddWithValue("SmtpPort", smtpPort);
					cmd.Parameters.AddWithValue("Email", email);
					cmd.Parameters.AddWithValue("EmailPassword", emailPassword);
					cmd.Parameters.AddWithValue("Ssl", ssl);

					cmd.Parameters.AddWithValue("BackupPath", bkpPath);
					cmd.Parameters.AddWithValue("BkpSchedOption", bkpSchedOption);
                    // In this group only bkpDataOptions is mapped from null to DBNull.Value, so a
                    // null here stores NULL in BkpDataOptions.
                    cmd.Parameters.AddWithValue("BkpDataOptions", (object)bkpDataOptions ?? DBNull.Value);
					cmd.Parameters.AddWithValue("HideSystrayIcon", hideSystrayIcon);

					/**** Transfer Module ********/
					cmd.Parameters.AddWithValue("AudioFilesDestinationPath", audioFilesDestinationPath);
					cmd.Parameters.AddWithValue("AudioFilesOrigin", audioFilesOrigin);
					// Both DateTime values are passed as given, DateTime.MinValue included, with
					// no substitution in this method.
					cmd.Parameters.AddWithValue("DtTransfer", dtTransfer);
					cmd.Parameters.AddWithValue("TimeTransfer", timeTransfer);
					cmd.Parameters.AddWithValue("TransferFiles", transferFiles);
					cmd.Parameters.AddWithValue("TransferRecords", transferRecords);
                    cmd.Parameters.AddWithValue("SelectTransfer", selectTransfer);
					cmd.Parameters.AddWithValue("NotifySpace", notifySpace);
					cmd.Parameters.AddWithValue("SpaceAlert", spaceAlert);


                    // Both schedule strings turn null into DBNull.Value, so the column is written
                    // as NULL instead of the command receiving a null parameter value.
                    cmd.Parameters.AddWithValue("DtSchedConvertToMp3", dtSchedConvertToMp3 == null ? DBNull.Value : (object)dtSchedConvertToMp3);
                    cmd.Parameters.AddWithValue("DtBkpSchedule", dtBkpSchedule == null ? DBNull.Value : (object)dtBkpSchedule);

					// The result is the row count of the single UPDATE or INSERT: normally 1, and
					// more only when several rows share the FenbeVoID on the UPDATE path.
					return cmd.ExecuteNonQuery(); // 0 | 1

				}
			}
			catch (Exception ex)
			{
				// Unlike SaveMAC, SaveScheduleBackup and SaveTransferFiles, which log and rethrow,
				// this method swallows the exception after logging it and reports 0.
				Logger.Error(ex, "DAL"); return 0;
			}
		}

	}//class DALSqlServer
}//namespace MireRo.DAL
