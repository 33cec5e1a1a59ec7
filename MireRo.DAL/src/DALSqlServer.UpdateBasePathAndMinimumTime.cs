/*
 * Each of the two methods writes one setting into the AppConfig table, changing only rows whose
 * FenbeVoID equals this instance's FenbeVoID. Each opens its own connection, runs one
 * parameterized UPDATE, returns the affected-row count, and logs any exception under "DAL" before
 * rethrowing it.
 */
using System;
using MireRo.Entities;
using MireRo.Driver.DataAccess;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public int UpdateAudioFilesBasePath(string path)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();

                    var sql = "UPDATE AppConfig " +
                              "  SET AudioFilesBasePath = @AudioFilesBasePath " +
                              "WHERE FenbeVoID = @FenbeVoID";

                    var command = CreateCommand(sql, connection);

                    using (command)
                    {
                        // The path goes in as a parameter rather than being concatenated into the
                        // SQL, so quotes in it are stored as given.
                        command.Parameters.AddWithValue("AudioFilesBasePath", path);
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                        // Returns the number of updated rows; 0 means no AppConfig row carried
                        // this FenbeVoID.
                        return command.ExecuteNonQuery();               
                    }
                }
            }
            catch (Exception ex)
            {
                MireRo.RecUtils.Logger.Error(ex, "DAL");

                // A bare throw keeps the original stack trace, so callers still see the failure
                // after logging.
                throw;
            }
        }


      
        public int UpdateMinimumTimePerRecord(short seconds)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();

                    var sql = "UPDATE AppConfig " +
                              "  SET MinimumTimePerRecord = @MinimumTimePerRecord " +
                              "WHERE FenbeVoID = @FenbeVoID";

                    var command = CreateCommand(sql, connection);

                    using (command)
                    {
                        // The value is a short, so the caller can only pass seconds from -32768 to
                        // 32767.
                        command.Parameters.AddWithValue("MinimumTimePerRecord", seconds);
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                        return command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                MireRo.RecUtils.Logger.Error(ex, "DAL");

                throw;
            }
        }
    }
}
