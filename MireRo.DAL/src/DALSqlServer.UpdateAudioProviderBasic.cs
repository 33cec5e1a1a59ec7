/*
 * Updates one provider row's name, model, IP, port and timestamp for the current FenbeVoID,
 * returning how many rows changed.
 */
#region usings
using System;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.ServerUtil;
using MireRo.RecUtils;

#endregion
namespace MireRo.DAL {
	public partial class DALSqlServer : IDAL, IDisposable {

		public int UpdateAudioProvider(int providerID, string name, string model, string ip, int port) {
			// Because the WHERE also matches FenbeVoID, a providerID under another FenbeVoID
			// changes nothing and the method returns 0 instead of failing.
			const string sqlCmd = @"UPDATE providers
   SET Name = @Name
      ,Model = @Model
      ,IP = @IP
      ,Port = @Port
      ,Date = @Date
 WHERE ProviderID = @ProviderID
   AND FenbeVoID = @FenbeVoID";
			try {
				using (dynamic conn = CreateConnection(GetConnectionString(null))) {
					conn.Open();
					CloseDataReader();
					using (dynamic cmd = CreateCommand(sqlCmd, conn)) {
						cmd.Parameters.AddWithValue("Name", name);
						cmd.Parameters.AddWithValue("Model", model);
						cmd.Parameters.AddWithValue("IP", ip);
						cmd.Parameters.AddWithValue("Port", port);
						cmd.Parameters.AddWithValue("Date", DateTime.Now);
						cmd.Parameters.AddWithValue("ProviderID", providerID);
						cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
						return (int)cmd.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex) {
				Logger.Error(ex,"DAL");
				// Logs the failure under "DAL", then rethrows with its original stack trace so
				// callers still receive it.
				throw;
			}
		}

	}
}
