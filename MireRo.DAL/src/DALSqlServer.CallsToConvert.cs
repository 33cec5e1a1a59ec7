/*
 * Lists and counts calls whose recording is still a .wav file, that are marked completed and that
 * ended more than a given number of seconds ago, optionally only normalized ones. Both methods
 * share the same filter. They log failures instead of throwing, returning an empty dictionary or
 * -1.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using System.Collections;
using MireRo.Entities;
using MireRo.ServerUtil;
using System.Security.Cryptography;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Returns up to qtOfResults CallID/FilePath pairs, highest CallID first; a negative
        /// qtOfResults means 250, and zero returns nothing.
        /// </summary>
        public System.Collections.Generic.IDictionary<int, string> GetCallsToConvert(int seconds = 60, bool normalize = false, int qtOfResults = -1)
        {
            try
            {
                // DATEADD(ss, @Seconds, 0) is a datetime @Seconds past the base date, so
                // subtracting it from GETDATE() gives the current time minus that many seconds.
                // With seconds = 60, only calls that ended over a minute ago qualify. The LIKE
                // pattern is a suffix match on the path.
                string consult = string.Format("SELECT DISTINCT TOP {1} CallID, FilePath FROM Calls WHERE FilePath LIKE '%.wav' AND DtEnd < (GETDATE() - DATEADD(ss, @Seconds, 0))   AND Completed = 1 {0} ORDER BY CallID DESC", normalize ? "AND Normalized=1" : "", qtOfResults < 0 ? 250 : qtOfResults);
                var dic = new Dictionary<int, string>();
                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    var command = CreateCommand(consult, connection);
                    command.Parameters.AddWithValue("Seconds", seconds);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Dictionary.Add throws on a repeated CallID, and the catch below
                            // turns that into an empty result.
                            dic.Add(System.Convert.ToInt32(reader["CallID"]), reader["FilePath"].ToString());
                        }
                    }
                }

                return dic;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return new Dictionary<int, string>();
             }
        }



        /// <summary>
        /// Uses the same filter as GetCallsToConvert but without its row limit, so the count can
        /// exceed the number of pairs that method returns; -1 signals a failure.
        /// </summary>
        public int GetTotalCallsInWaveFormat(int seconds = 60, bool normalize = false)
        {
            try
            {
                string consult = string.Format("SELECT COUNT(CallID) FROM Calls WHERE FilePath LIKE '%.wav'   AND DtEnd < (GETDATE() - DATEADD(ss, @Seconds, 0))   AND Completed = 1 {0}", normalize ? "AND Normalized=1" : "");

                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    var command = CreateCommand(consult, connection);
                    command.Parameters.AddWithValue("Seconds", seconds);
                    return Convert.ToInt32(command.ExecuteScalar());
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return -1;
            }
        }

    }
}
