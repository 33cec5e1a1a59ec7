/*
 * Sets one column of the AppConfig row picked by this instance's FenbeVoID, one method per column.
 * Each call opens its own connection, runs a parameterized UPDATE and returns the number of rows
 * affected. Errors are logged under the "DAL" tag and rethrown.
 */
using System;
using MireRo.RecUtils;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {

        public int UpdateStartWithWindows(bool startWithWindows)
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();
                    // Only rows whose FenbeVoID matches this instance's value change, so a result
                    // of 0 means no config row exists for it.
                    var cmd = CreateCommand("UPDATE AppConfig   SET StartWithWindows = @StartWithWindows WHERE FenbeVoID = @FenbeVoID", conn);
                    using (cmd)
                    {
                        cmd.Parameters.AddWithValue("StartWithWindows", startWithWindows);
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        public int UpdateFileType(string fileType)
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();
                    // Same pattern as UpdateStartWithWindows, differing only in the column being
                    // set.
                    var cmd = CreateCommand("UPDATE AppConfig   SET FileType = @FileType WHERE FenbeVoID = @FenbeVoID", conn);
                    using (cmd)
                    {
                        cmd.Parameters.AddWithValue("FileType", fileType);
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }
    }
}
