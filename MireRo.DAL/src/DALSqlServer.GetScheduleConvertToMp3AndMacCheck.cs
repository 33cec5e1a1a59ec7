/*
 * Reads the DtSchedConvertToMp3 value from AppConfig and counts the Macs rows that match a given
 * MAC for this instance's FenbeVoID. Each method uses a new connection, and exceptions are logged
 * under the DAL category and rethrown.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

#pragma warning disable 1591

namespace MireRo.DAL {
  public partial class DALSqlServer : IDAL, IDisposable {
    public string GetScheduleConvertToMp3() {
      try {
        using (dynamic connection = CreateConnection(GetConnectionString(null))) {
          connection.Open();
          using (dynamic cmd = CreateCommand("SELECT DtSchedConvertToMp3 FROM AppConfig WHERE FenbeVoID = @FenbeVoID", connection)) {
            cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
            // ExecuteScalar returns the first column of the first row. Convert.ToString gives an
            // empty string both when no row exists (null) and when the value is NULL.
            object o = cmd.ExecuteScalar();
            return Convert.ToString(o);
          }
        }
      }
      catch (Exception x) {
        Logger.Error(x, "DAL");
        throw;
      }
    }

    public bool IsMacDuplicated(string mac) {
      try {
        using (dynamic connection = CreateConnection(GetConnectionString(null))) {
          connection.Open();
          CloseDataReader();
          // Because the match uses LIKE, a % or _ in mac acts as a wildcard and can count several
          // different stored MACs.
          var cmd = CreateCommand("SELECT COUNT(MacID)  FROM Macs WHERE Mac LIKE @Mac   AND FenbeVoID = @FenbeVoID", connection);
          cmd.Parameters.AddWithValue("Mac", mac);
          cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
          object o = cmd.ExecuteScalar();

          // True only when the count exceeds 1: 0 or 1 matching rows give false, 2 give true.
          return 1 < Convert.ToInt32(o);
        }
      }
      catch (Exception x) {
        Logger.Error(x, "DAL");
        throw;
      }
    }
  }
}
