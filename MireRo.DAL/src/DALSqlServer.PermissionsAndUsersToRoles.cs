/*
 * Reads permission and user-role data from SQL Server into new DataSets for the caller. Each
 * method opens its own connection from the default connection string, runs one parameterised or
 * fixed query, and loads the result into a single named table. No state is shared between calls.
 * Any failure is logged under the "DAL" tag and rethrown unchanged.
 */
using Db = System.Data.SqlClient;

using MireRo.RecUtils;
using MireRo.Driver.DataAccess;

using System.Data;
using System.Data.SqlServerCe;
using System;
using MireRo.ServerUtil;
using MireRo.Entities;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Public methods

        /// <summary>
        /// Returns one row per permission and control pair for the given fenbeVoID, limited to
        /// controls whose Application is 'S' or 'W'. A permission linked to two such controls
        /// appears twice, and one with no such control is left out. Rows are sorted by Application,
        /// then parent controls first, then permission name.
        /// </summary>
        public DataSet GetPermissions(int fenbeVoID)
        {
            try
            {
                // The using block disposes the connection even when the query throws.
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();

                    var cmd = CreateCommand(@"SELECT p.PermissionID, p.Name, c.IsParent, c.[Application] " +
                                                 " FROM Permissions p" +
                                                 "\t\t INNER JOIN ControlsToPermissions cp ON p.PermissionID = cp.PermissionID AND p.FenbeVoID = cp.FenbeVoID" +
                                                 "\t\t INNER JOIN Controls c ON cp.ControlID = c.ControlID AND c.FenbeVoID = cp.FenbeVoID" +
                                                 " WHERE p.FenbeVoID = @FenbeVoID AND (c.[Application] = 'S' OR c.[Application] = 'W')" + 
                                                 " ORDER BY c.[Application], c.IsParent DESC, p.Name", cn);
                    cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID);

                    var ds = new DataSet();
                    // CloseConnection makes the connection close as soon as the reader is closed,
                    // so nothing waits for the using block to end.
                    ds.Load(cmd.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "Permissions");

                    return ds;
                }

            }
            catch (Exception x)
            {
                // The exception is logged here, and the bare throw passes it on with its original
                // stack trace.
                Logger.Error(x, "DAL");
                throw;
            }
        }

        public DataSet GetUsersToRoles()
        {
            try
            {
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();

                    // The inner joins leave out users who have no role, and a user with three
                    // roles yields three rows. Rows are sorted by role name, then user name.
                    var cmd = CreateCommand(@"SELECT u.UserID, u.Name, u.UserName, r.RoleID, r.Name AS [RoleName] " +
                                                " FROM Users u" +
                                                "        INNER JOIN UsersToRoles ur ON u.UserID = ur.UserID" +
                                                "        INNER JOIN Roles r ON ur.RoleID = r.RoleID" +
                                                " ORDER BY r.Name, u.UserName", cn);

                    var ds = new DataSet();
                    ds.Load(cmd.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "UsersToRoles");

                    return ds;
                }

            }
            catch (Exception x)
            {
                Logger.Error(x, "DAL");
                throw;
            }
        }

        public DataSet GetUsersToRoles(int userID)
        {
            try
            {
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();

                    var cmd = CreateCommand(@"SELECT u.UserID, u.Name, u.UserName, r.RoleID, r.Name AS [RoleName] " +
                                                " FROM Users u" +
                                                "        INNER JOIN UsersToRoles ur ON u.UserID = ur.UserID" +
                                                "        INNER JOIN Roles r ON ur.RoleID = r.RoleID" +
                                                " WHERE ur.UserID = @UserID" +
                                                " ORDER BY r.Name, u.UserName", cn);
                    // Only rows for this user are returned. An unknown ID gives a "UsersToRoles"
                    // table with no rows rather than an exception.
                    cmd.Parameters.AddWithValue("UserID", userID);

                    var ds = new DataSet();
                    ds.Load(cmd.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "UsersToRoles");

                    return ds;
                }

            }
            catch (Exception x)
            {
                Logger.Error(x, "DAL");
                throw;
            }
        }

        #endregion

    }
}
