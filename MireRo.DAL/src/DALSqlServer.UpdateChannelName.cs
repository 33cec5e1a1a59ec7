/*
 * Renames one channel row matched by channel number and audio provider, limited to this instance's
 * FenbeVoID. It returns how many rows the UPDATE changed, and logs and rethrows any failure.
 */
#region Using Directives

using System;

using MireRo.Driver.DataAccess;
using MireRo.RecUtils;

#endregion

namespace MireRo.DAL
{
	public partial class DALSqlServer : IDAL, IDisposable
	{
        /// <summary>
        /// Returns 0 when no row matches all three keys.
        /// </summary>
        public int UpdateChannelName(int channel, int audioProviderID, string name)
        {
            try
            {
                using (var c = CreateConnection(GetConnectionString(null)))
                {
                    c.Open();
                    CloseDataReader();
                    using (var cmd = CreateCommand(
                        @"UPDATE channels 
                        SET Name = @Name
                        WHERE Channel = @Channel 
                            AND ProviderID = @audioProviderID 
                            AND FenbeVoID = @FenbeVoID", c))
                    {
                        cmd.Parameters.AddWithValue("Channel", channel);
                        cmd.Parameters.AddWithValue("Name", name);
                        cmd.Parameters.AddWithValue("audioProviderID", audioProviderID);
                        // FenbeVoID comes from instance state, not a parameter, so the same
                        // channel and provider under another FenbeVoID stays unchanged.
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
    }
}
