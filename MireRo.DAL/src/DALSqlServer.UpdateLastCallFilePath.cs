/*
 * Overwrites the file path, begin time and call type of the newest call row for one channel,
 * scoped to the instance's FenbeVoID, and returns how many rows the UPDATE changed. The connection
 * and command are created through CreateConnection and CreateCommand and disposed by their using
 * blocks, and any failure is logged under "DAL" and rethrown.
 */
#region Using Directives
using System;
using System.Data.SqlClient;

using Microsoft.CSharp.RuntimeBinder;

using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;
#endregion

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public int UpdateCall(int channelID, string audioFilepath, DateTime dtBegin, short callType)
        {
            try
            {
                using (dynamic sqlConn = CreateConnection(GetConnectionString(null)))
                {
                    sqlConn.Open();

                    // The subquery picks the highest CallID for this channel and FenbeVoID, and
                    // the outer WHERE repeats the FenbeVoID check, so a channel with no call rows
                    // updates nothing and the method returns 0.
                    using (dynamic cmd = CreateCommand("UPDATE Calls SET FilePath = @FilePath, DtBegin = @DtBegin, Outgoing = @CallType WHERE CallID = (select top 1 CallID from Calls where ChannelID = @ChannelID        and FenbeVoID = @FenbeVoID order by CallID desc) AND FenbeVoID = @FenbeVoID", sqlConn))
                    {
                    cmd.Parameters.AddWithValue("ChannelID", channelID);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    // The short call type is widened to int before it is bound, so the parameter
                    // is sent as an int value.
                    cmd.Parameters.AddWithValue("CallType", (int)callType);
                    cmd.Parameters.AddWithValue("FilePath", audioFilepath);
                    // DateTime.MinValue is used as the "no begin time" marker, so DtBegin is
                    // written as NULL and not as a year-1 date.
                    if (dtBegin == DateTime.MinValue)
                    {
                        cmd.Parameters.AddWithValue("DtBegin", DBNull.Value);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("DtBegin", dtBegin);
                    }
                    return cmd.ExecuteNonQuery();
                    }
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
