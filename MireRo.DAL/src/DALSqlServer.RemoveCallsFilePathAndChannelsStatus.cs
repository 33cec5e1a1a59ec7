/*
 * Two data-access methods that each open a new connection and run one UPDATE limited to the
 * instance's FenbeVoID. One clears FilePath for a comma-separated list of call IDs, splicing only
 * entries that parse as long into the SQL text. The other sets record and call status for one
 * channel through parameters. On failure the first logs and returns -1, while the second logs and
 * rethrows.
 */
#region Namespaces and Imports

using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;

#endregion

namespace MireRo.DAL
{
  public partial class DALSqlServer : IDAL, IDisposable
  {
    #region Public Methods

    public int RemoveCallsFilePath(string callIds)
    {
      var callsId = callIds;
      callsId = callsId.Replace("'", "");
      callsId = callsId.Replace("\\", "");

      var ids = new List<string>();
      foreach (var id in callsId.Split(','))
      {
        long value;
        // Entries that fail to parse are dropped, so "12, x,7" becomes "12,7"; leading spaces are
        // accepted by TryParse.
        if (long.TryParse(id, out value)) ids.Add(value.ToString(CultureInfo.InvariantCulture));
      }
      callsId = string.Join(",", ids);

      // Because of the FilePath <> '' condition, rows already cleared are not counted again, so
      // the result counts only rows actually changed.
      var command = "UPDATE Calls SET FilePath = '' WHERE CallID IN ( "
                  + callsId + ") AND FenbeVoID = @FenbeVoID AND FilePath <> ''";
      try
      {
        using (var connection = CreateConnection(GetConnectionString(null)))
        {
          connection.Open();
          using (var com = CreateCommand(command, connection))
          {
            com.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
            return com.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "DAL");
        // Returning -1 keeps failure distinct from zero updated rows.
        return -1;
      }
    }
    public int UpdateChannelsStatus(int channelID, short recordStatus, short callStatus)
    {
      try
      {
        using (var connection = CreateConnection(GetConnectionString(null)))
        {
          connection.Open();
          using (var com = CreateCommand("UPDATE ChannelsStatus SET RecordStatus = @RecordStatus, CallStatus = @CallStatus WHERE ChannelID = @ChannelID AND FenbeVoID = @FenbeVoID", connection))
          {
            com.Parameters.AddWithValue("ChannelID", channelID);
            com.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
            com.Parameters.AddWithValue("RecordStatus", recordStatus);
            com.Parameters.AddWithValue("CallStatus", callStatus);
            return Convert.ToInt32(com.ExecuteNonQuery());
          }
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
