/*
 * Saves the Type of one permission for a role under a FenbeVoID. It looks for a matching
 * PermissionsToRoles row, then updates its Type if found or inserts a new row. Both steps run on
 * one opened connection through one reused command, and errors are logged and rethrown.
 */
namespace MireRo.DAL
{
    using MireRo.Driver.DataAccess;
    using MireRo.Entities;
    using System;
    using System.Data.SqlClient;
    using MireRo.ServerUtil;
    using System.Data.OleDb;
    using MireRo.RecUtils;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using MireRo.Resources;
    using MireRo.Entities.SqlServerCe40;
    using MireRo.DAL.Entities;

    public partial class DALSqlServer : IDAL, IDisposable
    {
        public bool SavePermissionToRole(int fenbeVoID, int permissionID, int roleID, char type)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    dynamic command = CreateCommand("SELECT 1 " +
                                                    "FROM PermissionsToRoles " +
                                                    " WHERE PermissionID = @PermissionID " +
                                                    "  AND RoleID = @RoleID " +
                                                    "  AND FenbeVoID = @FenbeVoID", connection);
                    command.Parameters.AddWithValue("PermissionID", permissionID);
                    command.Parameters.AddWithValue("RoleID", roleID);
                    // Type is unused by the SELECT, but it stays in the parameter collection so
                    // the later UPDATE or INSERT can use it after only CommandText changes.
                    command.Parameters.AddWithValue("Type", type);
                    command.Parameters.AddWithValue("FenbeVoID", fenbeVoID);
                    // ExecuteScalar returns 1 when a row matches and null when none does;
                    // Convert.ToBoolean turns null into false, which chooses INSERT.
                    bool exists = Convert.ToBoolean(command.ExecuteScalar());
                    command.CommandText =
                        exists ? "UPDATE PermissionsToRoles " +
                                  "  SET Type = @Type " +
                                  "WHERE PermissionID = @PermissionID " +
                                  "  AND RoleID = @RoleID " +
                                  "  AND FenbeVoID = @FenbeVoID"
                               : "INSERT INTO PermissionsToRoles " +
                                  "( FenbeVoID, PermissionID, RoleID, Type ) VALUES " +
                                  "( @FenbeVoID, @PermissionID, @RoleID, @Type )";
                    // The rows-affected count becomes the result, so 1 gives true and 0 gives
                    // false.
                    return Convert.ToBoolean(command.ExecuteNonQuery());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw rethrows the original exception with its stack trace after logging.
                throw;
            }
        }
    }
}
