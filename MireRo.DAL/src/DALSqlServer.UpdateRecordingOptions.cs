/*
 * Each method opens its own connection from GetConnectionString(null), binds one flag plus the
 * instance's FenbeVoID to a single UPDATE on AppConfig, and returns ExecuteNonQuery's count. The
 * two share no state beyond FenbeVoID and need no call order.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Public methods
        /// <summary>
        /// Returns 0 when AppConfig has no row for FenbeVoID, because the statement only updates
        /// and never inserts.
        /// </summary>
        public int UpdateStartRecordingWhenAppOpens(bool startRecording)
        {
            try
            {
                // The using blocks dispose the command and the connection before the catch runs,
                // even when the UPDATE throws.
                using (var con = CreateConnection(GetConnectionString(null)))
                {
                    con.Open();
                    using (var command = CreateCommand("UPDATE AppConfig   SET StartRecordingWhenAppOpens = @StartRecordingWhenAppOpens WHERE FenbeVoID = @FenbeVoID", con))
                    {
                        command.Parameters.AddWithValue("StartRecordingWhenAppOpens", startRecording);
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                        return command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace for the caller after logging.
                throw;
            }
        }
        /// <summary>
        /// Follows the same steps and failure handling as UpdateStartRecordingWhenAppOpens.
        /// </summary>
        public int UpdateKeepRecordingWhenAppClosed(bool keepRecording)
        {
            try
            {
                using (var con = CreateConnection(GetConnectionString(null)))
                {
                    con.Open();
                    using (var command = CreateCommand("UPDATE AppConfig   SET KeepRecordingWhenAppClosed = @KeepRecordingWhenAppClosed WHERE FenbeVoID = @FenbeVoID", con))
                    {
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        command.Parameters.AddWithValue("KeepRecordingWhenAppClosed", keepRecording);

                        return command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }
        #endregion
    }
}
