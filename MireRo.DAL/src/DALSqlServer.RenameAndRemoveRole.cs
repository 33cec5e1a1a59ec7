/*
 * Renames a role and removes a role along with its links to permissions and users, with each SQL
 * statement also restricted to a FenbeVoID value. Each method opens its own connection and binds
 * values as parameters; any failure is logged under "DAL" and rethrown.
 */
using System;
using System.Data.SqlClient;

using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// UpdateRole uses this instance value as its FenbeVoID, while RemoveRole takes the value
        /// as an argument instead.
        /// </summary>
        public int FenbeVoID
        {
            get { return _fenbeVoID; }
        }

        [Obsolete]
        public bool UpdateRole(int roleID, string name)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    var command = CreateCommand(
"UPDATE Roles" +
"    SET Name = @Name" +
" WHERE RoleID = @RoleID" +
"   AND FenbeVoID = @FenbeVoID", connection);

                    command.Parameters.AddWithValue("Name", name);
                    command.Parameters.AddWithValue("RoleID", roleID);
                    command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    // ExecuteNonQuery returns the affected row count, so no matching role in this
                    // FenbeVoID gives 0 and false.
                    return Convert.ToBoolean(command.ExecuteNonQuery());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        public bool RemoveRole(int fenbeVoID, int roleID)
        {
            // The Roles row is deleted last, after the rows in PermissionsToRoles and UsersToRoles
            // that carry its RoleID.
            string[] sqlRemoveRoles = new string[] {
"DELETE FROM PermissionsToRoles" +
" WHERE RoleID = @RoleID" +
" AND FenbeVoID = @FenbeVoID ",
"DELETE FROM UsersToRoles" +
" WHERE RoleID = @RoleID" +
" AND FenbeVoID = @FenbeVoID ",
"DELETE FROM Roles" +
" WHERE RoleID = @RoleID" +
" AND FenbeVoID = @FenbeVoID "
            };

            try
            {
                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    // No transaction wraps these statements, so an exception partway leaves the
                    // earlier deletes applied.
                    foreach (var sqlRemoveRole in sqlRemoveRoles)
                    {
                        // A fresh command per statement keeps each parameter name added only once.
                        var command = CreateCommand(sqlRemoveRole, connection);

                        command.Parameters.AddWithValue("RoleID", roleID);
                        command.Parameters.AddWithValue("FenbeVoID", fenbeVoID);

                        command.ExecuteNonQuery();
                    }

                    // This is true whenever no exception occurs, even if nothing matched.
                    return true;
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
