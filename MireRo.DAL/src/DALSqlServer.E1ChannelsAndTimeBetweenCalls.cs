/*
 * Reads E1 channel settings. GetE1Channels lists the E1 channels whose provider is active, and
 * GetChannelTimeBetweenCalls returns the seconds between calls for one channel of the instance's
 * FenbeVoID. The connection and command are held as dynamic, so their members are bound at run
 * time against whatever types CreateConnection and CreateCommand return. Errors are logged and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using MireRo.Entities;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.Resources;

namespace MireRo.DAL
{
    /// <summary>
    /// DAL layer for MsSql Compact 3.5+ and MsSql Server 2005+
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {

        #region Base Methods
        /// <summary>
        /// The join matches both ProviderID and FenbeVoID, so a channel is kept only when the
        /// provider of its own FenbeVo has Active = 1. No filter on the instance's FenbeVoID
        /// applies, so channels of every FenbeVo are returned.
        /// </summary>
        public IList<Channel> GetE1Channels()
        {
            try
            {
                using (dynamic  cmd = CreateConnection(GetConnectionString()))
                {
                    cmd.Open();
                    dynamic p = CreateCommand(@"SELECT c.FenbeVoID, c.ChannelID, c.ProviderID, c.Channel, c.Name, c.Number,
		 c.SecsBetweenCalls, c.Enabled, c.ShowNameOrNumber, c.ChannelType  FROM Channels c INNER JOIN Providers p 
					ON c.ProviderID = p.ProviderID AND c.FenbeVoID = p.FenbeVoID  WHERE c.ChannelType = 'E1'   AND p.Active = 1", cmd);

                    IList<Channel> returnValue = new List<Channel>();

                    IDataReader reader = p.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        // Channel and SecsBetweenCalls are narrowed to short, so values outside
                        // -32768..32767 throw OverflowException. A NULL in any mapped numeric or
                        // flag column throws InvalidCastException, while a NULL Name or Number
                        // becomes "".
                        returnValue.Add(new Channel()
                        {
                            ProviderID = Convert.ToInt32(reader["ProviderID"]),
                            FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                            ChannelID = Convert.ToInt32(reader["ChannelID"]),
                            ChannelNumber = Convert.ToInt16(reader["Channel"]),
                            Name = Convert.ToString(reader["Name"]),
                            Number = Convert.ToString(reader["Number"]),
                            ShowNameOrNumber = Convert.ToBoolean(reader["ShowNameOrNumber"]),
                            SecsBetweenCalls = Convert.ToInt16(reader["SecsBetweenCalls"]),
                            Enabled = Convert.ToBoolean(reader["Enabled"])
                        });
                    }
                    return returnValue;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        /// <summary>
        /// The connection is not in a using block. It is left to the reader, which is opened with
        /// CloseConnection into _dr, and CloseDataReader runs on _dr in finally. Returns -1 when
        /// the channel is not found for this FenbeVoID.
        /// </summary>
        public short GetChannelTimeBetweenCalls(int channelId)
        {
            try
            {
                dynamic cmd = CreateConnection(GetConnectionString());
                cmd.Open();
                CloseDataReader();

                dynamic p = CreateCommand(
                       @"SELECT SecsBetweenCalls  FROM Channels WHERE ChannelID = @ChannelID 
                        AND FenbeVoID = @FenbeVoID", cmd);

                p.Parameters.AddWithValue("ChannelID", channelId);
                p.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);

                _dr = p.ExecuteReader(CommandBehavior.CloseConnection);

                if (_dr.Read())
                {
                   return Convert.ToInt16(_dr[0]);
                }
                else
                {
                   return -1;
                }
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
