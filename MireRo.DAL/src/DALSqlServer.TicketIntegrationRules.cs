/*
 * Reads ticket integration rule flags for one import and, per channel, the highest call ID that
 * also appears in CtiCalls. Each method opens its own connection, runs one parameterized query and
 * returns plain results; the using block disposes the connection when the method returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.Resources;
using MireRo.RecUtils;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Collections;

namespace MireRo.DAL
{
	/// <summary>Concrete implementation of provider-independent DAL using SQL Server as the data-holding mechanism.</summary>
	public partial class DALSqlServer : IDAL, IDisposable
	{
		public CtiTicketIntegrationRules GetTicketIntegrationRules(int importID)
		{
			var sql = new System.Text.StringBuilder();
			sql.AppendLine("SELECT * FROM CtiTicketIntegrationRules");
			sql.AppendLine(" WHERE ImportID = @ImportID");
			using (var conn = CreateConnection(GetConnectionString(null)))
			{
				conn.Open();
				var cmd = CreateCommand(sql.ToString(), conn);
				cmd.Parameters.AddWithValue("ImportID", importID);
				// The rule set starts with only the import ID; each returned row sets one named
				// flag, so an import with no rows gets no SetRule calls.
				var rules = new CtiTicketIntegrationRules(importID);
				var reader = (IDataReader)cmd.ExecuteReader(CommandBehavior.CloseConnection);
				while (reader.Read())
				{
					rules.SetRule(reader["Name"].ToString(), Convert.ToBoolean(reader["Value"]));
				}
				return rules;
			}
		}

		public bool HasAllTicketIntegrationRules(int importID)
		{
			var sql = new System.Text.StringBuilder();
			sql.AppendLine("SELECT count(*) FROM CtiTicketIntegrationRules");
			sql.AppendLine(" WHERE ImportID = @ImportID");
			using (var conn = CreateConnection(GetConnectionString(null)))
			{
				conn.Open();
				var cmd = CreateCommand(sql.ToString(), conn);
				cmd.Parameters.AddWithValue("ImportID", importID);
				var rules = cmd.ExecuteScalar();
				// True only when the stored row count equals the static rule count exactly, so
				// missing rows or duplicate extra rows both give false; for example, with Count 5,
				// four rows return false.
				var count = CtiTicketIntegrationRules.Count;
				return (count == Convert.ToInt32(rules));
			}
		}

		public IDictionary<int, int> GetLastIntegratedCallIDsByChannel()
		{
			var sql = new System.Text.StringBuilder();
			sql.AppendLine("SELECT MAX(cc.CallID) AS [Last CallID], c.ChannelID");
			sql.AppendLine("  FROM Calls c INNER JOIN CtiCalls cc ON c.CallID = cc.CallID ");
			sql.AppendLine("         AND c.FenbeVoID = cc.FenbeVoID");
			sql.AppendLine(" WHERE c.FenbeVoID = @FenbeVoID");
			sql.AppendLine(" GROUP BY c.ChannelID ORDER BY c.ChannelID");
			using (var conn = CreateConnection(GetConnectionString(null)))
			{
				conn.Open();
				var cmd = CreateCommand(sql.ToString(), conn);
				cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
				// Because the query groups by ChannelID, each channel appears once, so Add never
				// meets a duplicate key; a channel with no matching CtiCalls rows has no entry.
				var hash = new Dictionary<int, int>();
				var reader = (IDataReader)cmd.ExecuteReader(CommandBehavior.CloseConnection);
				while (reader.Read()) hash.Add(Convert.ToInt32(reader["ChannelID"]), Convert.ToInt32(reader["Last CallID"]));
				return hash;
			}
		}
	}
}
