/*
 * Saves the name, number and enabled state of a channel back to its Channels row and returns the
 * count of rows changed. The row must match the entity's ChannelID, FenbeVoID and channel number
 * together, so 0 means no row had all three. Any exception is logged under DAL and rethrown.
 */
using System;
using System.Data.SqlClient;
using MireRo.RecUtils;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    //
    // Responsibility:
    // Provide the data access facilities for the SQL SERVER.


    public partial class DALSqlServer : IDAL, IDisposable
    {

        #region Public methods

        public int UpdateE1Channel(Channel channel)
        {
            try
            {
                using (var Conn = CreateConnection(GetConnectionString(null)))
                {
                    Conn.Open();
                    using (var cmd = CreateCommand(@"UPDATE Channels
                                               SET Name = @Name
                                                  ,Number = @Number
                                                  ,Enabled = @Enabled

                                               WHERE ChannelID = @ChannelID
                                                 AND FenbeVoID = @FenbeVoID
                                                 AND Channel = @Channel", Conn))
                    {
                        cmd.Parameters.AddWithValue("FenbeVoID", channel.FenbeVoID);
                        cmd.Parameters.AddWithValue("ChannelID", channel.ChannelID);
                        // The Channel column is compared against ChannelNumber; it only filters
                        // here and is never changed.
                        cmd.Parameters.AddWithValue("Channel", channel.ChannelNumber);
                        cmd.Parameters.AddWithValue("Name", channel.Name);
                        // A null Number is stored as an empty string.
                        cmd.Parameters.AddWithValue("Number", channel.Number ?? "");
                        cmd.Parameters.AddWithValue("Enabled", channel.Enabled);

                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        } // UpdateE1Channel
        #endregion
    }
}
