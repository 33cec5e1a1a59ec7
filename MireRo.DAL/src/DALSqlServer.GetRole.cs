/*
 * Looks up one role in the Roles table by RoleID and FenbeVoID, taken either from two integers or
 * from the keys of an existing Role object. Both overloads run the same TOP 1 query on a new
 * connection. They return a newly built Role, or null when no row matches, and log and rethrow
 * failures under the DAL category.
 */
using System;
using System.Data;
using MireRo.Entities;
using DataAccess = MireRo.Driver.DataAccess;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : DataAccess.IDAL, IDisposable
    {
        #region Servers

        public Role GetRole(int roleID, int fenbeVoID)
        {
            try
            {
                using (var connection = CreateConnection(this.GetConnectionString(null)))
                {
                    connection.Open();
                    // CloseDataReader is called here even though this method reads through its own
                    // local reader, not _dr.
                    CloseDataReader();

                    // RoleID and FenbeVoID are both fixed by the WHERE clause, so TOP 1 with ORDER
                    // BY RoleID DESC only decides the result when that pair appears in more than
                    // one row.
                    var command = CreateCommand(
                        "SELECT TOP 1 FenbeVoID, RoleID, Name " +
                        " FROM Roles " +
                        " WHERE RoleID = @RoleID" +
                        "   AND FenbeVoID = @FenbeVoID " +
                        "ORDER BY RoleID DESC", connection);

                    command.Parameters.AddWithValue("RoleID", roleID);
                    command.Parameters.AddWithValue("FenbeVoID", fenbeVoID);

                    IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);

                    var role = (Role)null;
                    // When no row matches, role stays null.
                    if (reader.Read())
                        role = new Role
                        {
                            FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                            RoleID = Convert.ToInt32(reader["RoleID"]),
                            Name = reader["Name"].ToString()
                        };

                    return role;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        /// <summary>
        /// Only role.RoleID and role.FenbeVoID are used as keys; the argument is left unchanged and
        /// a new Role is returned. A null role throws NullReferenceException inside the try, where
        /// it is logged and rethrown.
        /// </summary>
        public Role GetRole(Role role)
        {
            try
            {
                using (var connection = CreateConnection(this.GetConnectionString(null)))
                {
                    connection.Open();
                    CloseDataReader();

                    var command = CreateCommand(
                        "SELECT TOP 1 FenbeVoID, RoleID, Name " +
                        " FROM Roles " +
                        " WHERE RoleID = @RoleID" +
                        "   AND FenbeVoID = @FenbeVoID " +
                        "ORDER BY RoleID DESC", connection);

                    command.Parameters.AddWithValue("RoleID", role.RoleID);
                    command.Parameters.AddWithValue("FenbeVoID", role.FenbeVoID);

                    IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);

                    var role2 = (Role)null;
                    if (reader.Read())
                        role2 = new Role
                        {
                            FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                            RoleID = Convert.ToInt32(reader["RoleID"]),
                            Name = reader["Name"].ToString()
                        };

                    // Returns null when the keys match nothing, even though a Role was passed in.
                    return role2;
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
