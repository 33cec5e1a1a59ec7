/*
 * Reads channel settings for the server given by FenbeVoID: the Enabled flag of one channel, or
 * every channel mapped to a Channel entity in ChannelID order. GetChannelEnabledOption goes
 * through the shared _dr field and CloseDataReader. GetChannelsStatus keeps its reader local and
 * disposes its connection with using. Both methods log errors and rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;

using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    /// <summary>
    /// DAL para o driver SqlServer
    /// </summary>
    public partial class DALSqlServer : IDAL
    {
        /// <summary>
        /// Retorna a indicação se um canal está habilitado ou não
        /// </summary>
        public bool GetChannelEnabledOption(int channelId)
        {
            // A missing channel and a disabled one both yield false; a NULL Enabled value makes
            // Convert.ToBoolean throw, which is logged and rethrown.
            try
            {
                var cn = CreateConnection(GetConnectionString());
                cn.Open();
                // Runs before _dr is reassigned, so a reader the instance still holds is dealt
                // with first.
                CloseDataReader();
                var cmd = CreateCommand("SELECT Enabled " +
                                        " FROM Channels" +
                                        " WHERE ChannelID = @ChannelID" +
                                        "   AND FenbeVoID = @FenbeVoID", cn);
                cmd.Parameters.AddWithValue("ChannelID", channelId);
                cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                // The connection is not in a using block; CloseConnection makes the closing of _dr
                // in finally also close the connection.
                _dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                if (_dr.Read())
                {
                    if (Convert.ToBoolean(_dr[0]))
                        return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
            finally
            {
                // Runs on every exit path, including the returns inside try.
                CloseDataReader();
            }
        }

        /// <summary>
        /// Retorna a lista de canais
        /// </summary>
        public List<Entities.Channel> GetChannelsStatus()
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT *");
            query.AppendLine("  FROM Channels");
            // Only channels of this instance's FenbeVoID are returned.
            query.AppendLine(" WHERE FenbeVoID = @FenbeVoID");
            query.AppendLine(" ORDER BY ChannelID");

            try
            {
                using (var cn = CreateConnection(GetConnectionString()))
                {
                    cn.Open();
                    var cmd = CreateCommand(query.ToString(), cn);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    var lChannel = new List<Entities.Channel>();

                    IDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        // NULL TimeSilence or NoiseIdentify becomes -1; the NoiseIdentify column
                        // feeds LevelIdentify and the Channel column feeds ChannelNumber. A NULL
                        // in the other numeric or boolean columns makes the conversion throw,
                        // which is logged and rethrown.
                        var oChannel = new Entities.Channel
                                           {
                                               FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]),
                                               ChannelID = Convert.ToInt32(dr["ChannelID"]),
                                               ProviderID = Convert.ToInt32(dr["ProviderID"]),
                                               Name = Convert.ToString(dr["Name"]),
                                               ChannelNumber = Convert.ToInt32(dr["Channel"]),
                                               Number = Convert.ToString(dr["Number"]),
                                               SecsBetweenCalls = Convert.ToInt16(dr["SecsBetweenCalls"]),
                                               ShowNameOrNumber = Convert.ToBoolean(dr["ShowNameOrNumber"]),
                                               Enabled = Convert.ToBoolean(dr["Enabled"]),
                                               TimeSilence =
                                                   Convert.ToInt32(dr["TimeSilence"] is DBNull ? -1 : dr["TimeSilence"]),
                                               LevelIdentify =
                                                   Convert.ToInt32(dr["NoiseIdentify"] is DBNull
                                                                       ? -1
                                                                       : dr["NoiseIdentify"]),
                                               ChannelType = Convert.ToString(dr["ChannelType"]),
                                               RxGainLevel = Convert.ToDecimal(dr["RxGainLevel"])
                                           };

                        // BinaMode is passed as text through SetBinaMode after the initializer; a
                        // NULL column arrives as an empty string.
                        oChannel.SetBinaMode(dr["BinaMode"].ToString());

                        lChannel.Add(oChannel);
                    }

                    return lChannel;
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
