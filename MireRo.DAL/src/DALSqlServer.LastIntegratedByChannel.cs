/*
 * Reads call records for the current FenbeVoID from a SQL database. One query gives, per channel,
 * the highest TicketID among calls that have a matching CtiCalls row. The other loads the Calls
 * rows on one channel whose CallID is above a given value and maps them to Call objects. Each
 * method opens its own connection, runs a parameterized command and reads with
 * CommandBehavior.CloseConnection, so closing the reader also closes the connection.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using MireRo.Driver.DataAccess;
using System.Data;
using System.Data.SqlServerCe;
using MireRo.Entities;
using System.Text;
using MireRo.RecUtils;
namespace MireRo.DAL
{
    /// <summary>
    /// Acesso a Base SqlServer.
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Maps each ChannelID to its highest TicketID as a string; for example, channel 3 with
        /// TicketIDs 10 and 12 yields the entry 3 → "12". Channels whose calls have no CtiCalls row
        /// do not appear, because the join is an inner join.
        /// </summary>
        public IDictionary<int, string> GetLastIntegratedTrunkIDsByChannel()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("SELECT c.ChannelID, MAX(cc.TicketID) AS [Last TicketID]");
            builder.AppendLine("  FROM Calls c INNER JOIN CtiCalls cc ON c.CallID = cc.CallID");
            // Matching on FenbeVoID as well as CallID means a call is paired only with CTI rows
            // from the same FenbeVoID.
            builder.AppendLine("         AND c.FenbeVoID = cc.FenbeVoID");
            builder.AppendLine(" WHERE c.FenbeVoID = @FenbeVoID");
            builder.AppendLine(" GROUP BY c.ChannelID ORDER BY c.ChannelID");
            //------------------------------
            using (var connection = this.CreateConnection(this.GetConnectionString()))
            {
                connection.Open();
                var cmd = CreateCommand(builder.ToString(), connection);
                cmd.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);
                var tmpDict = new Dictionary<int, string>();
                IDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                // GROUP BY makes each ChannelID appear once, so Add never meets a duplicate key.
                while (dr.Read())
                    tmpDict.Add(Convert.ToInt32(dr["ChannelID"]),
                        Convert.ToString(dr["Last TicketID"]));
                return tmpDict;
            }
        }

        /// <summary>
        /// Returns the calls on channelID whose CallID is strictly greater than callID; passing 100
        /// yields 101 and above. The query has no ORDER BY, so the order is whatever the database
        /// returns.
        /// </summary>
        public IList<Call> GetCallsFromChannelIdAndGreaterThanCallID(Int32 channelID, int callID)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("SELECT * FROM Calls WHERE CallID > @CallID");
            builder.AppendLine("   AND ChannelID = @ChannelID AND FenbeVoID = @FenbeVoID");
            //---------------------
            using (var connection = this.CreateConnection(this.GetConnectionString()))
            {
                connection.Open();
                var cmd = CreateCommand(builder.ToString(), connection);
                cmd.Parameters.AddWithValue("ChannelID", channelID);
                cmd.Parameters.AddWithValue("CallID", callID);
                cmd.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);
                var records = new List<Call>();
                IDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    // Failures are caught per row, so a row that fails conversion is logged and
                    // skipped while the remaining rows still load.
                    try
                    {
                        // Nullable columns get fallbacks. Null dates become DateTime.Now at read
                        // time, a null Note becomes "", a null FilialCallID becomes -1 and a null
                        // Normalized becomes false. ChannelNumber is always -1.
                        records.Add(new Call
                        {
                            CallID = Convert.ToInt32(dr["CallID"]),
                            ChannelID = Convert.ToInt32(dr["ChannelID"]),
                            ChannelName = Convert.ToString(dr["ChannelName"]),
                            ProviderName = Convert.ToString(dr["ProviderName"]),
                            ChannelNumber = -1, // falta coluna
                            BeginDate = Convert.ToDateTime(dr["DtBegin"] is DBNull ? DateTime.Now : dr["DtBegin"]),
                            EndDate = Convert.ToDateTime(dr["DtEnd"] is DBNull ? DateTime.Now : dr["DtEnd"]),
                            DtmfDate = Convert.ToDateTime(dr["DtDtmf"] is DBNull ? DateTime.Now : dr["DtDtmf"]),
                            CallType = Convert.ToString(dr["Outgoing"]),
                            Identifier = Convert.ToString(dr["Dtmf"]),
                            Note = Convert.ToString(dr["Note"] is DBNull ? "" : dr["Note"]),
                            FilePath = Convert.ToString(dr["FilePath"]),
                            Completed = Convert.ToBoolean(dr["Completed"]),
                            FilialCallID = Convert.ToInt32(dr["FilialCallID"] is DBNull ? -1 : dr["FilialCallID"]),
                            FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]),
                            Normalized = Convert.ToBoolean(dr["Normalized"] is DBNull? false : dr["Normalized"])
                        });
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "GetCallsFromChannelIdAndGreaterThanCallId2");
                    }
                }

                // Holds only the rows that converted without error, and is empty when nothing
                // matches.
                return records;
            }
        }
    }
}
