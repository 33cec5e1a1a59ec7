/*
 * Renames a role row in SQL Server, matching it on both RoleID and FenbeVoID, and reports whether
 * any row changed; failures are logged and rethrown.
 */
using System;
using System.Data.SqlClient;
using MireRo.RecUtils;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.Driver.DataAccess;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public bool UpdateRole(Role role)
        {
            try
            {
                using (var myConnection = CreateConnection(GetConnectionString(null)))
                {
                    myConnection.Open();
                    const string sql = "UPDATE Roles    SET Name = @Name WHERE RoleID = @RoleID   AND FenbeVoID = @FenbeVoID";
                    var myCommand = CreateCommand(sql, myConnection);
                    myCommand.Parameters.AddWithValue("Name", role.Name);
                    myCommand.Parameters.AddWithValue("RoleID", role.RoleID);
                    myCommand.Parameters.AddWithValue("FenbeVoID", role.FenbeVoID);

                    // ExecuteNonQuery returns the affected row count, so 0 (no row matched both
                    // keys) gives false and any nonzero count gives true.
                    return Convert.ToBoolean(myCommand.ExecuteNonQuery());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original exception and stack trace for callers after
                // logging.
                throw;
            }
        }
    }
}
