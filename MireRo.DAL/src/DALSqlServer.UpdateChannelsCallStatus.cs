/*
 * Sets CallStatus on the ChannelsStatus rows matching a channel and this instance's FenbeVoID, and
 * returns how many rows the update changed. Any exception is logged under "DAL" and rethrown.
 */
#region Using Directives

using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.Resources;

#endregion

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public int UpdateChannelsStatus(int channelID, short callStatus)
        {
            try
            {
                using (var sqlConnection = CreateConnection(GetConnectionString(null)))
                {
                    sqlConnection.Open();

                    // Rows match on both ChannelID and FenbeVoID, so the same channel under
                    // another FenbeVoID is left alone. No match returns 0 rather than throwing.
                    var sqlCommand = CreateCommand(
                        "UPDATE ChannelsStatus " +
                        "SET CallStatus = @CallStatus " +
                        "WHERE ChannelID = @ChannelID AND FenbeVoID = @FenbeVoID",
                        sqlConnection);

                    sqlCommand.Parameters.AddWithValue("ChannelID", channelID);
                    sqlCommand.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    sqlCommand.Parameters.AddWithValue("CallStatus", callStatus);

                    return Convert.ToInt32(sqlCommand.ExecuteNonQuery());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace for callers after logging.
                throw;
            }
        }
    }
}
