/*
 * Writes a CtiImport's Type to the database, updating the row when ID is positive and inserting
 * one otherwise, then reports whether any row was affected.
 */
#region

using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Text;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;

#endregion

namespace MireRo.DAL
{
	public partial class DALSqlServer : IDAL, IDisposable
	{
		public bool SaveCtiImport(CtiImport ctiImport)
		{
			using (var con = CreateConnection(GetConnectionString(null)))
			{
				con.Open();
				var sql = new StringBuilder();
				sql.AppendLine(ctiImport.ID > 0
					? "UPDATE CtiImport SET Type = @Type WHERE ID = @ImportID"
					: "INSERT INTO CtiImport (Type) VALUES (@Type)");
				var cmd = this.CreateCommand(sql.ToString(), con);
				cmd.Parameters.AddWithValue("Type", ctiImport.Type);
				// ImportID is bound only for the UPDATE, because the INSERT text has no such
				// parameter.
				if (ctiImport.ID > 0)
					cmd.Parameters.AddWithValue("ImportID", ctiImport.ID);
				var adds = (int)cmd.ExecuteNonQuery();

				// An UPDATE for an ID with no matching row affects 0 rows and returns false.
				return adds > 0;
			}
		}
	}
}
