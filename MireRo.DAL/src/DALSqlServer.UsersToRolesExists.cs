/*
 * Checks whether a user is already linked to a role in UsersToRoles and returns true when such a
 * row exists; failures are logged under "DAL" and rethrown.
 */
using System;
using System.Data.SqlClient;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.Resources;
using MireRo.DAL;
using MireRo.RecUtils;
using System.Security;
using MireRo.Driver.DataAccess;
using System.Transactions;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public bool UsersToRolesExists(int userID, int roleID)
        {
            try
            {
                // The variable cmd holds the connection, and the command below is built on it.
                using (dynamic cmd = CreateConnection(GetConnectionString(null)))
                {
                    cmd.Open();

                    // Building the Query
                    dynamic selectCmd = CreateCommand("SELECT 1 FROM UsersToRoles WHERE UserID = @UserID AND RoleID = @RoleID", cmd);

                    // Parameters
                    selectCmd.Parameters.AddWithValue("UserID", userID);
                    // The lookup filters only by UserID and RoleID, with no FenbeVoID condition,
                    // so a link under any FenbeVoID counts.
                    selectCmd.Parameters.AddWithValue("RoleID", roleID);
                    // A match yields 1, which converts to true; no row yields null, which
                    // Convert.ToBoolean turns into false.
                    return System.Convert.ToBoolean(selectCmd.ExecuteScalar());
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
