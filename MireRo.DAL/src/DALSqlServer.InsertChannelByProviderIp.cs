/*
 * Inserts a channel row linked to the provider registered under a given IP address for the current
 * FenbeVoID, and returns the insert's affected-row count. On SQL Server the ProviderID comes from
 * a subquery inside the INSERT and ChannelID is not supplied. In compact mode both ids are
 * computed beforehand with MAX queries and passed as parameters, and
 * tr_ChannelsStatusOnChannelsUpdate is called with the new ChannelID after the insert. Errors are
 * logged and rethrown.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using MireRo.Driver.DataAccess;
using MireRo.ServerUtil;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
        public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Channel
        /// <summary>
        /// levelIdentify is stored in the NoiseIdentify column; the other arguments map to columns
        /// with matching names.
        /// </summary>
        public int InsertChannel(int channel, string name, string audioProviderIp, string number,
                                int secsBetweenCalls, bool enabled, bool showNameOrNumber, string binaMode, int timeSilence, int levelIdentify, decimal rxGainLevel)
        {
            // Holds -1 only until ExecuteNonQuery assigns it; the only return passes through that
            // assignment.
            int result = -1;
            int IDProvider = 0;
            int ChannelID = 0;

            // Compact mode only: takes the highest ProviderId for this IP and FenbeVoID, so when
            // an IP has several providers the highest-numbered one is used, as in the SQL Server
            // subquery.
            string stSqlMaxProvider = "SELECT MAX(ProviderId) FROM Providers WHERE IP = @audioProviderIp AND FenbeVoID = @FenbeVoID";
            // Compact mode only: the next ChannelID is taken across the whole Channels table, not
            // per FenbeVoID. With existing ids 1 to 7 it yields 8.
            string stSqlMaxChannel = "SELECT MAX(ChannelID) + 1 FROM Channels";
            
            System.Text.StringBuilder stSQL = new
                System.Text.StringBuilder("INSERT INTO Channels");
            stSQL.AppendLine(" (FenbeVoID, ProviderID, Channel, Name, Number, SecsBetweenCalls, Enabled, ShowNameOrNumber, ");
            stSQL.AppendLine("     BinaMode, TimeSilence, NoiseIdentify, RxGainLevel)"); 
            stSQL.AppendLine(" VALUES (@FenbeVoID");
            // TOP 1 with ORDER BY ProviderID DESC picks the same provider that MAX does. If no
            // provider has that IP, ProviderID is given NULL.
            stSQL.AppendLine("          ,(SELECT TOP 1 ProviderID FROM Providers ");
            stSQL.AppendLine("             WHERE IP = @audioProviderIp AND FenbeVoID = @FenbeVoID ");
            stSQL.AppendLine("             ORDER BY ProviderID DESC)");
            stSQL.AppendLine("      ,@Channel, @Name, @Number, @SecsBetweenCalls, @Enabled, @ShowNameOrNumber, @BinaMode");
            stSQL.AppendLine("      ,@TimeSilence, @NoiseIdentify, @RxGainLevel)");

            // Compact mode rebuilds the statement with explicit @ProviderID and @ChannelID values
            // in place of the subquery.
            if (_useDataBaseCompact)
            {
                stSQL.Clear();
                stSQL.AppendLine("INSERT INTO Channels");
                stSQL.AppendLine(" (FenbeVoID, ProviderID, Channel, Name, Number, SecsBetweenCalls, Enabled, ShowNameOrNumber, BinaMode, TimeSilence, NoiseIdentify, ChannelID, RxGainLevel)");
                stSQL.AppendLine(" VALUES (@FenbeVoID, @ProviderID, @Channel, @Name, @Number, @SecsBetweenCalls, @Enabled, @ShowNameOrNumber, @BinaMode, @TimeSilence, @NoiseIdentify, @ChannelID, @RxGainLevel)");
            }

            try
            {

                using (var conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();
                    CloseDataReader();

                    if (_useDataBaseCompact)
                    {
                        var cmdProvider = CreateCommand(stSqlMaxProvider, conn);
                        cmdProvider.Parameters.AddWithValue("audioProviderIp", audioProviderIp);
                        cmdProvider.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        object idMax = cmdProvider.ExecuteScalar();
                        // MAX over no matching rows returns DBNull, so a missing provider falls
                        // back to ProviderID 1.
                        IDProvider = Convert.ToInt32((idMax is DBNull) ? 1 : idMax);

                        object result_maxchannel = CreateCommand(stSqlMaxChannel, conn).ExecuteScalar();
                        // An empty Channels table makes MAX(ChannelID) + 1 NULL, so the first
                        // channel gets id 1.
                        ChannelID = Convert.ToInt32((result_maxchannel is DBNull) ? 1 : result_maxchannel);
                    }
                    using (var cmd = CreateCommand(stSQL.ToString(), conn))
                    {
                        cmd.Parameters.AddWithValue("Channel", channel);
                        cmd.Parameters.AddWithValue("Name", name);
                        // Added in both modes, although only the SQL Server statement refers to
                        // @audioProviderIp.
                        cmd.Parameters.AddWithValue("audioProviderIp", audioProviderIp);
                        cmd.Parameters.AddWithValue("Number", number);
                        cmd.Parameters.AddWithValue("SecsBetweenCalls", secsBetweenCalls);
                        cmd.Parameters.AddWithValue("Enabled", enabled);
                        cmd.Parameters.AddWithValue("ShowNameOrNumber", showNameOrNumber);
                        cmd.Parameters.AddWithValue("BinaMode", binaMode);
                        cmd.Parameters.AddWithValue("TimeSilence", timeSilence);
                        cmd.Parameters.AddWithValue("NoiseIdentify", levelIdentify);
                        cmd.Parameters.AddWithValue("RxGainLevel", rxGainLevel);
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        // Only the compact statement has these two placeholders.
                        if (_useDataBaseCompact)
                        {
                            cmd.Parameters.AddWithValue("ProviderID", IDProvider);
                            cmd.Parameters.AddWithValue("ChannelID", ChannelID);
                        }
                        result = cmd.ExecuteNonQuery();
                        // Called only in compact mode, after the insert has run, with the
                        // ChannelID computed above.
                        if(_useDataBaseCompact)tr_ChannelsStatusOnChannelsUpdate(FenbeVoID, ChannelID);
                    }
                    return result;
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
