/*
 * Writes the edited settings of one channel back to the channels table and returns how many rows
 * changed. UpdateChannel builds a parameterized UPDATE limited to the given channel ID and this
 * object's FenbeVoID, and runs it on a fresh connection. For the compact database it first calls
 * tr_ChannelsStatusOnChannelsUpdate. Any failure is logged and rethrown.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;

using MireRo.RecUtils;
using MireRo.Driver.DataAccess;
using MireRo.Entities;

namespace MireRo.DAL
{
    public partial class DALSqlServer: IDAL, IDisposable
    {
        public int UpdateChannel(int channelID, string name, string number,
                                  int secsBetweenCalls, bool enabled, bool showNameOrNumber,
                                  string binaMode, int timeSilence, int levelIdentify, decimal rxGainLevel)
        {
            StringBuilder sqlQuery = new StringBuilder("UPDATE channels");
            // The constructor text ends without a line break, so these leading spaces are what
            // separate "channels" from SET.
            sqlQuery.AppendLine("   SET Name = @Name,");
            sqlQuery.AppendLine("       Number = @Number,");
            sqlQuery.AppendLine("       SecsBetweenCalls = @SecsBetweenCalls,");
            sqlQuery.AppendLine("       Enabled = @Enabled,");
            sqlQuery.AppendLine("       ShowNameOrNumber = @ShowNameOrNumber,");
            sqlQuery.AppendLine("       BinaMode = @BinaMode,");
            sqlQuery.AppendLine("       TimeSilence = @TimeSilence,");
            // This column is filled from the levelIdentify argument.
            sqlQuery.AppendLine("       NoiseIdentify = @NoiseIdentify,");
            sqlQuery.AppendLine("       RxGainLevel = @RxGainLevel");
            sqlQuery.AppendLine(" WHERE ChannelID = @ChannelID");
            // Matching FenbeVoID as well means a channel ID stored under another FenbeVoID is left
            // unchanged.
            sqlQuery.AppendLine("   AND FenbeVoID = @FenbeVoID");

            try
            {
                using (var _connection = CreateConnection(GetConnectionString(null)))
                {
                    _connection.Open();
                    CloseDataReader();

                    using (var cmd = CreateCommand(sqlQuery.ToString(), _connection))
                    {
                        cmd.Parameters.AddWithValue("ChannelID", channelID);
                        cmd.Parameters.AddWithValue("Name", name);
                        cmd.Parameters.AddWithValue("Number", number);
                        cmd.Parameters.AddWithValue("SecsBetweenCalls", secsBetweenCalls);
                        cmd.Parameters.AddWithValue("Enabled", enabled);
                        cmd.Parameters.AddWithValue("ShowNameOrNumber", showNameOrNumber);
                        cmd.Parameters.AddWithValue("BinaMode", binaMode);
                        cmd.Parameters.AddWithValue("TimeSilence", timeSilence);
                        cmd.Parameters.AddWithValue("NoiseIdentify", levelIdentify);
                        cmd.Parameters.AddWithValue("RxGainLevel", rxGainLevel);
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                        // This call runs before the UPDATE executes, so it happens even when no
                        // row ends up matching.
                        if (_useDataBaseCompact)
                            tr_ChannelsStatusOnChannelsUpdate(FenbeVoID, channelID);

                        // This is the number of rows affected, which is 0 when no row has this
                        // channel ID and FenbeVoID.
                        return (int)cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw rethrows the same exception with its stack trace, so the caller
                // still sees the failure after it is logged.
                throw;
            }
        }
    }
}
