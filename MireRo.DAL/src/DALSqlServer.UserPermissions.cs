/*
 * Loads every permission a user holds across all applications and forms. It follows the joins from
 * Users through UsersToRoles, Roles, PermissionsToRoles, Permissions and ControlsToPermissions to
 * Controls, and makes one UserPermissions object per row. Each join also matches FenbeVoID, so one
 * row never mixes records with different FenbeVoID values; the username filter itself is not
 * limited to one FenbeVoID. Errors are logged under "DAL" and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;

using MireRo.Driver.DataAccess;
using MireRo.Entities.DAO;
using MireRo.ServerUtil;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region User Permissions

        public List<UserPermissions> GetUserPermissions(string username)
        {
            try
            {
                using (dynamic conn = CreateConnection(GetConnectionString(null)))
                {

                conn.Open();
                // CloseDataReader is called after Open and before the new reader is created; the
                // form-filtered overload uses the same order.
                CloseDataReader();

                // The username is compared with plain "=", without LOWER, so case handling follows
                // the column collation, unlike HasUserAppAccess. Rows are sorted by application,
                // then parent controls first, then permission name, then Type descending.
                dynamic query = CreateCommand("SELECT u.FenbeVoID" 
                                                    + "		 ,u.UserID"
                                                    + "		 ,u.Username"
                                                    + "		 ,pr.PermissionID"
                                                    + "		 ,pr.[Type]"
                                                    + "		 ,p.Name AS PermissionName"

                                                    + "		 ,c.[Application]"
                                                    + "		 ,c.IsParent"
                                                    + "       ,c.Name AS ControlName"
                                                    + "       ,c.Form"
                                                    + "  FROM Users u "
                                                    + "		  INNER JOIN UsersToRoles ur ON u.UserID = ur.UserID AND u.FenbeVoID = ur.FenbeVoID"
                                                    + "		  INNER JOIN Roles r ON ur.RoleID = r.RoleID AND ur.FenbeVoID = r.FenbeVoID"
                                                    + "		  INNER JOIN PermissionsToRoles pr ON r.RoleID = pr.RoleID AND r.FenbeVoID = pr.FenbeVoID"
                                                    + "		  INNER JOIN Permissions p ON pr.PermissionID = p.PermissionID AND pr.FenbeVoID = p.FenbeVoID"
                                                    + "		  INNER JOIN ControlsToPermissions cp ON p.PermissionID = cp.PermissionID AND p.FenbeVoID = cp.FenbeVoID"
                                                    + "		  INNER JOIN Controls c ON cp.ControlID = c.ControlID AND cp.FenbeVoID = c.FenbeVoID"
                                                    + " WHERE u.Username = @Username"
                                                    + " ORDER BY c.[Application], c.IsParent DESC, p.Name, pr.[Type] DESC", conn);

                query.Parameters.AddWithValue("Username", username);

                List<UserPermissions> lstResult = new List<UserPermissions>();

                // The reader is disposed before the list is returned; a user with no matching rows
                // gets an empty list, not null.
                using (dynamic reader = query.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Convert.ToInt32 and Convert.ToChar throw on DBNull, and Convert.ToChar
                        // also throws when Type or Application holds a string whose length is not
                        // exactly one.
                        lstResult.Add(
                            new UserPermissions
                            {
                                FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                                PermissionID = Convert.ToInt32(reader["PermissionID"]),
                                UserID = Convert.ToInt32(reader["UserID"]),
                                Username = reader["Username"].ToString(),
                                PermissionName = reader["PermissionName"].ToString(),
                                ControlName = reader["ControlName"].ToString(),
                                WindowForm = reader["Form"].ToString(),
                                PermissionType = Convert.ToChar(reader["Type"]),
                                Application = Convert.ToChar(reader["Application"]),
                                ControlIsParent = (reader["IsParent"] as DBNull == null ? Convert.ToBoolean(reader["IsParent"]) : false)
                            });
                    }
                }

                return lstResult;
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
