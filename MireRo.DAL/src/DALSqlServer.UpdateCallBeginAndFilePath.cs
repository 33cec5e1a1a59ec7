/*
 * Sets the begin time, recording file path and call direction on the most recent call of a
 * channel. A first query finds the highest CallID for the channel and the instance's FenbeVoID
 * through the shared _dr reader field. That reader is then closed, and the same command object is
 * rewritten into the UPDATE on the same connection. The method returns the rows updated, or -1
 * when the channel has no call at all, and the finally block closes the reader on every path.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using Enumeradores = MireRo.ServerUtil.Enumeradores;

namespace MireRo.DAL
{
    /// <summary>
    /// Class to access the SQL Server database
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Update Methods

        /// <summary>
        /// Update the last call of a channel with its begin date, file path and call type.
        /// </summary>
        /// <returns>The number of rows updated, or -1 if the channel has no call.</returns>
        public int UpdateCall(DateTime dtBegin, string filepath, int channelID, Enumeradores.CallType callType)
        {
            try
            {
                // The call with the highest CallID is treated as the channel's latest call.
                string instruction = "SELECT TOP 1 CallID " +
                                     "FROM Calls " +
                                     "WHERE ChannelID = @ChannelID " +
                                       "AND FenbeVoID = @FenbeVoID " +
                                     "ORDER BY CallID DESC";

                using (dynamic conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();
                    var cmd = CreateCommand(instruction, conn);
                    cmd.Parameters.AddWithValue("ChannelID", channelID);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    _dr = cmd.ExecuteReader();

                    if (_dr.Read())
                    {
                        var dbReturn = _dr["CallID"];
                        if (dbReturn != null)
                        {
                            int callID = Convert.ToInt32(_dr["CallID"]);
                            // The reader is closed before the command runs again on the same
                            // connection, so it no longer holds that connection.
                            CloseDataReader();
                            instruction = @"UPDATE calls SET DtBegin = @DtBegin, " +
                                          "    FilePath = @FilePath, " +
                                          "    Outgoing = @CallType" +
                                          " WHERE CallID = @CallID" +
                                          "   AND FenbeVoID = @FenbeVoID";
                            // The ChannelID and FenbeVoID parameters from the query stay on the
                            // command; the UPDATE reuses FenbeVoID and adds only its own four
                            // values.
                            cmd.CommandText = instruction;
                            cmd.Parameters.AddWithValue("CallID", callID);
                            cmd.Parameters.AddWithValue("DtBegin", dtBegin);
                            cmd.Parameters.AddWithValue("FilePath", filepath);
                            cmd.Parameters.AddWithValue("CallType", (int)callType);
                            
                            return cmd.ExecuteNonQuery();
                        }
                        throw new DataException("DbException: Couldn't take CallID in UpdateCall.");
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
            finally
            {
                CloseDataReader();
            }
        }
        #endregion
    }
}
