/*
 * Writes three cleanup dates, and optionally a day count, into the AppConfig row whose FenbeVoID
 * matches this instance, and returns the number of rows changed. The SQL text and the parameter
 * list are built in step, so that the OlderThanToCleanup column and its parameter appear together
 * only when olderThanInDays is zero or more. Any error is logged under "DAL" and then rethrown.
 */
using MireRo.Driver.DataAccess;
using System;
using System.Security.Cryptography;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL
    {
        public int UpdateScheduleCallFilesCleanup(string dateFiles, string dateRecords, string dateBackUps,
            int olderThanInDays = -1)
        {
            var strQuery = @"UPDATE AppConfig SET DtCallFilesCleanup = @DtCallFilesCleanup,     DtCallRecordsCleanup = @DtCallRecordsCleanup,     DtBackUpDataBaseFilesCleanup = @DtBackUpDataBaseFilesCleanup";

            // With the default of -1, the stored day count is left as it is, while 0 is written as
            // 0.
            if(olderThanInDays > -1) strQuery += @"   , OlderThanToCleanup = @OlderThanToCleanup";

            strQuery += @" WHERE FenbeVoID = @FenbeVoID";
            
            try
            {
                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    CloseDataReader();
                    using (var command = CreateCommand(strQuery, connection))
                    {
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                        // A null date is sent as DBNull so that the column becomes SQL NULL; a
                        // plain null value would leave the parameter without a value.
                        if (dateFiles == null)
                            command.Parameters.AddWithValue("DtCallFilesCleanup", DBNull.Value);
                        else
                           command.Parameters.AddWithValue("DtCallFilesCleanup",dateFiles);

                        if (dateRecords == null)
                            command.Parameters.AddWithValue("DtCallRecordsCleanup", DBNull.Value);
                        else
                            command.Parameters.AddWithValue("DtCallRecordsCleanup", dateRecords);

                        if (dateBackUps == null)
                            command.Parameters.AddWithValue("DtBackUpDataBaseFilesCleanup", DBNull.Value);
                        else
                            command.Parameters.AddWithValue("DtBackUpDataBaseFilesCleanup", dateBackUps);

                        // This must match the condition that added @OlderThanToCleanup to the
                        // query, otherwise the placeholder would have no parameter.
                        if (olderThanInDays > -1)
                            command.Parameters.AddWithValue("OlderThanToCleanup",olderThanInDays);
                            
                        // This returns 0 when no AppConfig row has this FenbeVoID.
                        return command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
    }
}
