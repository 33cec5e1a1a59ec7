/*
 * Writes or clears the scheduled MP3-conversion date on the AppConfig row whose FenbeVoID matches
 * this instance's FenbeVoID, and returns the affected row count.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public int SaveScheduleConvertToMp3(string scheduleDate = null)
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString(null)))
                {
                    // Open the Connection
                    conn.Open();
                    CloseDataReader();

                    // Declared dynamic so AddWithValue and ExecuteNonQuery bind at runtime to
                    // whatever command type CreateCommand returns.
                    dynamic sqlCmd = CreateCommand("UPDATE AppConfig   SET DtSchedConvertToMp3 = @DtSchedConvertToMp3 WHERE FenbeVoID = @FenbeVoID", conn);

                    using (sqlCmd)
                    {
                        sqlCmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        // A null value must become DBNull.Value, because ADO.NET treats a null
                        // parameter value as not supplied.
                        if (scheduleDate == null)
                        {
                            sqlCmd.Parameters.AddWithValue("DtSchedConvertToMp3", DBNull.Value);
                        }
                        else
                        {
                            sqlCmd.Parameters.AddWithValue("DtSchedConvertToMp3", scheduleDate);
                        }

                        // Returns 0 when no AppConfig row matches FenbeVoID.
                        return sqlCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // Rethrows after logging, keeping the original stack trace.
                throw;
            }
        }
    }
}
