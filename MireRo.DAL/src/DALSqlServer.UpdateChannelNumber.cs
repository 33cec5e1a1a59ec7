/*
 * Sets the Number of channel rows matching a channel, provider and this instance's FenbeVoID on a
 * fresh connection, returning how many rows changed and logging then rethrowing any failure.
 */
using System;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {

        public int UpdateChannelNumber(int channel, int audioProviderID, string number)
        {
            try
            {
                using (var cnn = CreateConnection(GetConnectionString(null)))
                {
                    cnn.Open();
                    CloseDataReader();
                    string sql = @"UPDATE channels
  SET Number = @Number
WHERE Channel = @Channel
  AND ProviderID = @audioProviderID
  AND FenbeVoID = @FenbeVoID";
                    using (var cmd = CreateCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("Channel", channel);
                        cmd.Parameters.AddWithValue("Number", number);
                        cmd.Parameters.AddWithValue("audioProviderID", audioProviderID);
                        // FenbeVoID comes from instance state rather than the caller, so updates
                        // only touch rows belonging to it.
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        // Row count is 0 when nothing matches, and may exceed 1 if several rows
                        // share these keys.
                        int result = (int)cmd.ExecuteNonQuery();
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // Bare throw keeps the original stack trace after logging.
                throw;
            }
        }
    }
}
