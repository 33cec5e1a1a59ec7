/*
 * Finds finished .wav recordings in the Calls table that are not yet normalized and whose end time
 * is more than a given number of seconds in the past. One method returns up to 250 of their IDs
 * and file paths, highest ID first. The other counts every matching row. Each method opens and
 * disposes its own connection. Both log any exception and return a fallback instead: an empty
 * dictionary or -1.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    /// <summary>
    /// Camada de acesso a dados, para SQL Server
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Retorna a lista de chamadas que precisam ser normalizadas
        /// </summary>
        /// <param name="seconds">Tempo em segundos para normalizar chamadas</param>
        /// <param name="qtOfResults">Não utilizado</param>
        /// <returns>Dictionary com o CallID e FilePath</returns>
        public IDictionary<int, string> GetCallsToNormalize(int seconds = 60, int qtOfResults = -1)
        {
            try
            {
                Dictionary<int, string> calls = new Dictionary<int, string>();
                using (dynamic connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    // DATEADD(ss, @Seconds, 0) is that many seconds after the zero datetime, so
                    // subtracting it from GETDATE() moves now back by the span; with 60, only
                    // calls that ended over a minute ago qualify. TOP 250 caps the batch, and
                    // qtOfResults plays no part.
                    dynamic command = CreateCommand("SELECT DISTINCT TOP 250 CallID, FilePath FROM Calls " +
                                                    "WHERE FilePath LIKE '%.wav' " +
                                                    "AND DtEnd < (GETDATE() - DATEADD(ss, @Seconds, 0))   " +
                                                    "AND Completed = 1 " +
                                                    "AND Normalized=0 " +
                                                    "ORDER BY CallID DESC", connection);

                    command.Parameters.AddWithValue("Seconds", seconds);
                    using (dynamic result = command.ExecuteReader())
                    {
                        // CallID is the dictionary key, so a CallID returned twice with different
                        // paths makes Add throw, and the catch then drops every row already read.
                        while (result.Read())
                            calls.Add(
                                Convert.ToInt32(result["CallID"]), result["FilePath"].ToString());
                    }
                }
                return calls;
            }
            catch (Exception x)
            {
                Logger.Error(x, "DAL");
                // On failure the caller gets the same empty result as when no calls are pending.
                return new Dictionary<int, string>();
            }
        }

        /// <summary>
        /// Retorna o total de chamadas nao normalizadas
        /// </summary>
        /// <param name="seconds">tempo minimo para buscar</param>
        /// <returns>INT total de arquivos</returns>
        public int GetTotalCallsWithoutNormalization(int seconds = 60)
        {
            try
            {
                using (dynamic connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    dynamic command = CreateCommand("SELECT COUNT(CallID) FROM Calls " + 
                                                    "WHERE Normalized=0   " + 
                                                    "AND DtEnd < (GETDATE() - DATEADD(ss, @Seconds, 0))   " + 
                                                    "AND Completed = 1 " + 
                                                    "AND FilePath LIKE '%.wav'", connection);
                    command.Parameters.AddWithValue("Seconds", seconds);
                    // COUNT yields exactly one row, so ExecuteScalar returns 0 rather than null
                    // when nothing matches.
                    dynamic total = Convert.ToInt32(command.ExecuteScalar());
                    return total;
                }
            }
            catch (Exception x)
            {
                Logger.Error(x, "DAL");
                // -1 marks failure, since a real count is never negative.
                return -1;
            }
        }
    }
}
