/*
 * Reads user-to-role membership from SQL Server. One method lists the users in a role and the
 * other checks whether a user holds any role. Each call opens its own connection, runs one
 * parameterised query, and disposes the connection on return. Any failure is logged under the
 * "DAL" category and then rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using MireRo.Driver.DataAccess;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL
    {
        /// <summary>
        /// Returns collection of users in a RoleID given.
        /// </summary>
        /// <param name="roleID">int</param>
        /// <returns>DataSet</returns>
        public DataSet GetUsersInRole(int roleID)
        {
            // Errors are logged here and rethrown with a bare throw, so callers still receive the
            // original exception and stack trace.
            try
            {
                using (var conn = CreateConnection((GetConnectionString(null))))
                {
                    conn.Open();
                    // Users table
                    var cmd = CreateCommand(
                        "SELECT u.UserID, u.Name, u.UserName, r.RoleID, r.Name AS [RoleName] " +
                        " FROM Users u " +
                        "       INNER JOIN UsersToRoles ur ON u.UserID = ur.UserID " +
                        "       INNER JOIN Roles r ON ur.RoleID = r.RoleID" +
                        " WHERE ur.RoleID = @RoleID" +
                        " ORDER BY r.Name", conn); 

                    cmd.Parameters.AddWithValue("RoleID", roleID); 

                    DataSet ds = new DataSet(); 
                    // The reader closes the connection when it finishes. The rows are loaded into
                    // a DataTable named "UsersToRoles", holding one row per user that has this
                    // role.
                    ds.Load(cmd.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "UsersToRoles"); 
                    return ds;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }


        /// <summary>
        /// Verifies if a UserID given in parameter exists in the DB table UsersToRoles
        /// </summary>
        /// <param name="userID">int</param>
        /// <returns>bool</returns>
        public bool UsersToRolesExists(int userID)
        {
            try
            {
                using (var conn = CreateConnection((GetConnectionString(null))))
                {
                    conn.Open();
                    var cmd = CreateCommand(
                        "SELECT 1 FROM UsersToRoles WHERE UserID = @UserID", conn);

                    cmd.Parameters.AddWithValue("UserID", userID);

                    // ExecuteScalar returns 1 from the first row when any row matches, even if
                    // several do, and null when none match. Convert.ToBoolean maps these to true
                    // and false.
                    return Convert.ToBoolean(cmd.ExecuteScalar());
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
