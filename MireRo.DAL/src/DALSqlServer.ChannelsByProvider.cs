/*
 * Fetches the channels of one provider in ChannelID order, either as a live reader kept in the
 * shared _dr field or as a list of Channel entities. GetProvidersAndItsChannels uses the list
 * overload to fill each provider's channels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL {
	public partial class DALSqlServer : IDAL, IDisposable {
		/// <summary>
		/// Obtiene una lista de los canales de un proveedor
		/// </summary>
		public IDataReader GetChannelsByProvider(int providerID) {
			// The caller owns the returned reader and must close it, which also closes the
			// connection because of CommandBehavior.CloseConnection; the same reader is stored in
			// _dr.
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("SELECT * FROM Channels");
			sb.AppendLine(" WHERE ProviderID = @ProviderID AND FenbeVoID = @FenbeVoID");
			sb.AppendLine(" ORDER BY ChannelID");

			// Declared outside try so the catch can dispose a connection that was created but
			// failed to open or to run the query.
			dynamic conn = null;
			try {
				conn = CreateConnection(GetConnectionString(null));
				conn.Open();

				CloseDataReader();
				// Calls on the dynamic command are bound at run time, so AddWithValue resolves
				// against whatever type CreateCommand returns.
				dynamic comando;
				comando = CreateCommand(sb.ToString(), conn);
				comando.Parameters.AddWithValue("ProviderID", providerID);
				comando.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
				_dr = comando.ExecuteReader(CommandBehavior.CloseConnection);

				return _dr;
			}
			catch (Exception x) {
				// Only the failure path frees the connection here; on success it lives until the
				// returned reader is closed.
				if (conn != null) conn.Dispose();
				Logger.Error(x, "DAL");
				throw;
			}
		}

		/// <summary>
		/// Obtiene una lista de los canales de un proveedor
		/// </summary>
		public List<Channel> GetChannelsByProvider(int fenbeVoID, int providerID) {
			var sb = new StringBuilder();
			sb.AppendLine("SELECT * FROM Channels");
			sb.AppendLine(" WHERE ProviderID = @ProviderID AND FenbeVoID = @FenbeVoID");
			sb.AppendLine(" ORDER BY ChannelID");

			try {
				using (dynamic conn = CreateConnection(GetConnectionString(null))) {
					conn.Open();

					dynamic comando;
					comando = CreateCommand(sb.ToString(), conn);
					comando.Parameters.AddWithValue("ProviderID", providerID);
					// A fenbeVoID below 1 falls back to this instance's FenbeVoID; e.g.
					// GetChannelsByProvider(0, 3) reads provider 3 of the current server.
					comando.Parameters.AddWithValue("FenbeVoID", fenbeVoID < 1 ? FenbeVoID : fenbeVoID);
					var lst = new List<Channel>();
					IDataReader dr = comando.ExecuteReader();
					while (dr.Read()) {
						// The mapping matches GetChannelsStatus: NULL TimeSilence or NoiseIdentify
						// becomes -1, and BinaMode goes through SetBinaMode.
						var item = new Channel {
													FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]),
													ChannelID = Convert.ToInt32(dr["ChannelID"]),
													ProviderID = Convert.ToInt32(dr["ProviderID"]),
													Name = Convert.ToString(dr["Name"]),
													ChannelNumber = Convert.ToInt32(dr["Channel"]),
													Number = Convert.ToString(dr["Number"]),
													SecsBetweenCalls = Convert.ToInt16(dr["SecsBetweenCalls"]),
													ShowNameOrNumber = Convert.ToBoolean(dr["ShowNameOrNumber"]),
													Enabled = Convert.ToBoolean(dr["Enabled"]),
													TimeSilence = Convert.ToInt32(dr["TimeSilence"] is DBNull ? -1 : dr["TimeSilence"]),
													LevelIdentify = Convert.ToInt32(dr["NoiseIdentify"] is DBNull ? -1 : dr["NoiseIdentify"]),
													ChannelType = Convert.ToString(dr["ChannelType"]),
													RxGainLevel = Convert.ToDecimal(dr["RxGainLevel"])
						                        };
						item.SetBinaMode(dr["BinaMode"].ToString());
						lst.Add(item);
					}

					return lst;
				}
			} catch (Exception ex) {
				Logger.Error(ex, "DAL");
				throw;
			}
		}
	}
}
