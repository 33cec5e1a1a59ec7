/*
 * Inserts one channel row for a card, turning the card number into a provider ID inside the same
 * INSERT, and returns the affected row count.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Dodaje kanal
        /// </summary>
        public int InsertChannel(short cardNumber, short channel, string name, bool enabled, string channelType)
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();
                    CloseDataReader();

                    // The subquery takes the highest ProviderID among active providers whose
                    // Provider equals the card number for this FenbeVoID; if none match it yields
                    // NULL, so ProviderID is written as NULL.
                    using (var cmd = CreateCommand("INSERT INTO Channels (FenbeVoID, ProviderID, Channel, Name, Enabled, ChannelType) " +
                                                   "VALUES (@FenbeVoID, (select top 1 ProviderID from Providers where Provider = @CardNumber " +
                                                   "                      and FenbeVoID = @FenbeVoID and Active = 1 order by ProviderID desc), " +
                                                   "        @Channel, @Name, @Enabled, @ChannelType)", conn))
                    {
                        // One parameter serves both the inserted FenbeVoID and the subquery
                        // filter, so the provider is always looked up for the same FenbeVoID that
                        // the channel is stored under.
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        cmd.Parameters.AddWithValue("CardNumber", cardNumber);
                        cmd.Parameters.AddWithValue("Channel", channel);
                        cmd.Parameters.AddWithValue("Name", name);
                        cmd.Parameters.AddWithValue("Enabled", enabled);
                        cmd.Parameters.AddWithValue("ChannelType", channelType);
                        // A successful insert returns 1.
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, then rethrown with its original stack trace, so callers
                // still see the failure.
                Logger.Error(ex, "DAL");
                throw;
            }
        }
    }
}
