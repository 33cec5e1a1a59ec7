/*
 * Deletes one calls access rule and loads the whole Roles table into a DataSet. Each method opens
 * its own connection from GetConnectionString(null), and any exception is logged under "DAL" and
 * rethrown.
 */
using System;
using System.Data;
using System.Data.Common;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
namespace MireRo.DAL
{
	// DAL to be used on MS SQL Server
	public partial class DALSqlServer : IDAL, IDisposable
	{
		public bool RemoveCallsAccessRule(int fenbeVoID, int callsAccessRuleID)
		{
			try
			{
				using (var cn = CreateConnection(GetConnectionString(null)))
				{
					cn.Open();
					// Matching on FenbeVoID as well means a rule ID stored under another FenbeVoID
					// deletes nothing.
					var cm = CreateCommand(
						"DELETE FROM CallsAccessRules " +
						"WHERE CallsAccessRuleID = @CallsAccessRuleID " +
						"AND FenbeVoID = @FenbeVoID",
						cn);
					cm.Parameters.AddWithValue("CallsAccessRuleID", callsAccessRuleID);
					cm.Parameters.AddWithValue("FenbeVoID", fenbeVoID);
					// The affected-row count becomes false for 0 (no match) and true for any
					// nonzero count.
					return Convert.ToBoolean(cm.ExecuteNonQuery());
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "DAL");
				throw;
			}
		}

		public System.Data.DataSet GetAllRoles()
		{
			try
			{
				using (var cn = CreateConnection(GetConnectionString(null)))
				{
					cn.Open();
					var cm = CreateCommand("SELECT FenbeVoID, RoleID, Name " +
						" FROM Roles ORDER BY Name", cn);
					var ret = new DataSet();
					// CloseConnection closes the connection when the reader closes, and the rows
					// load into a table named "Roles".
					ret.Load(cm.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "Roles");
					return ret;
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
