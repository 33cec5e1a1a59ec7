/*
 * Deletes roles and checks whether a role name exists, each scoped by FenbeVoID. RemoveRole runs
 * three deletes in sequence on one connection, and RoleExists runs a single lookup. Both log and
 * rethrow any exception.
 */
namespace MireRo.DAL
{
    using System;
    using System.Data.Sql;
    using System.Data.SqlServerCe;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    using MireRo.Driver.DataAccess;
    using MireRo.Entities;
    using MireRo.ServerUtil;
    using MireRo.RecUtils;

    public partial class DALSqlServer : MireRo.Driver.DataAccess.IDAL, IDisposable
    {
        #region Methods

        /// <summary>
        /// Uses role.FenbeVoID rather than the instance's FenbeVoID. Returns true once all three
        /// deletes have run and never returns false; failures throw.
        /// </summary>
        public bool RemoveRole(Role role)
        {
            const string sqlDeletePermissionsToRoles = @"DELETE FROM PermissionsToRoles WHERE RoleID = @RoleID AND FenbeVoID = @FenbeVoID ";
            const string sqlDeleteUsersToRoles = @"DELETE FROM UsersToRoles WHERE RoleID = @RoleID AND FenbeVoID = @FenbeVoID ";
            const string sqlDeleteRoles = @"DELETE FROM Roles WHERE RoleID = @RoleID AND FenbeVoID = @FenbeVoID ";

            try
            {

                using (var cn = CreateConnection(GetConnectionString()))
                {
                    cn.Open();

                    // Link rows in PermissionsToRoles and UsersToRoles are deleted before the
                    // Roles row they refer to. No transaction is used, so if a later delete
                    // throws, the earlier ones stay applied.
                    var sqlStm = new[] { sqlDeletePermissionsToRoles, sqlDeleteUsersToRoles, sqlDeleteRoles };

                    foreach (var sql in sqlStm)
                    {
                        var cmd = CreateCommand(sql, cn);

                        cmd.Parameters.AddWithValue("RoleID", role.RoleID);
                        cmd.Parameters.AddWithValue("FenbeVoID", role.FenbeVoID);

                        cmd.ExecuteNonQuery();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");

                throw;
            }
        }

        public bool RoleExists(string roleName)
        {
            try
            {
                using (var cn = CreateConnection(GetConnectionString()))
                {
                    cn.Open();

                    var cmd = CreateCommand("SELECT 1 FROM Roles WHERE Name = @Name AND FenbeVoID = @FenbeVoID", cn);

                    cmd.Parameters.AddWithValue("@Name", roleName);
                    cmd.Parameters.AddWithValue("@FenbeVoID", FenbeVoID);

                    // SELECT 1 makes ExecuteScalar return 1 when the name exists, even if several
                    // rows match, and null when it does not. Convert.ToBoolean maps null to false.
                    return Convert.ToBoolean(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");

                throw;
            }
        }

        #endregion
    }
}
