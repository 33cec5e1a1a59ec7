/*
 * Runs the same permission query as the username-only overload, limited to one application and one
 * form, and maps each row into a UserPermissions object. When nothing matches, an empty list is
 * returned; errors are logged under "DAL" and rethrown.
 */
using MireRo.Driver.DataAccess;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MireRo.Entities.DAO;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using System.Windows.Forms;

namespace MireRo.DAL
{
    /// <summary>
    /// SQL Server DAL
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Methods

        /// <summary>
        /// Get all user permission records
        /// </summary>
        /// <param name="username">username</param>
        /// <param name="form">form</param>
        /// <param name="application">application</param>
        /// <returns>list of permission records</returns>
        public List<UserPermissions> GetUserPermissions(string username, string form, char application)
        {
            try
            {
                using (dynamic connection = CreateConnection(GetConnectionString(null)))
                {
                connection.Open();

                CloseDataReader();

                // Only c.Form is compared here, not c.Name as in HasUserAppAccess, so every
                // control on the form is returned, not just the form's own entry. Username and
                // application are compared with plain "=", so case handling follows the column
                // collation.
                dynamic cmd = CreateCommand(@"SELECT u.FenbeVoID
		 ,u.UserID
		 ,u.Username
		 ,pr.PermissionID
		 ,pr.[Type]
		 ,p.Name AS PermissionName
		 ,c.[Application]
		 ,c.IsParent
       ,c.Name AS ControlName
       ,c.Form
  FROM Users u 
		  INNER JOIN UsersToRoles ur ON u.UserID = ur.UserID AND u.FenbeVoID = ur.FenbeVoID
		  INNER JOIN Roles r ON ur.RoleID = r.RoleID AND ur.FenbeVoID = r.FenbeVoID
		  INNER JOIN PermissionsToRoles pr ON r.RoleID = pr.RoleID AND r.FenbeVoID = pr.FenbeVoID
		  INNER JOIN Permissions p ON pr.PermissionID = p.PermissionID AND pr.FenbeVoID = p.FenbeVoID
		  INNER JOIN ControlsToPermissions cp ON p.PermissionID = cp.PermissionID AND p.FenbeVoID = cp.FenbeVoID
		  INNER JOIN Controls c ON cp.ControlID = c.ControlID AND cp.FenbeVoID = c.FenbeVoID
WHERE u.Username = @Username
   AND c.[Application] = @Application
   AND c.Form = @Form
ORDER BY c.[Application], c.IsParent DESC, p.Name, pr.[Type] DESC", connection);
                cmd.Parameters.AddWithValue("Username", username);
                cmd.Parameters.AddWithValue("Form", form);
                cmd.Parameters.AddWithValue("Application", application);

                List<UserPermissions> permissions = new List<UserPermissions>();
                // dr holds the command's reader and is disposed before the list is returned, even
                // if a Convert call throws partway through.
                using (var dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        permissions.Add(new UserPermissions
                        {
                            FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]),
                            PermissionID = Convert.ToInt32(dr["PermissionID"]),
                            UserID = Convert.ToInt32(dr["UserID"]),
                            Username = dr["Username"].ToString(),
                            PermissionName = dr["PermissionName"].ToString(),
                            ControlName = dr["ControlName"].ToString(),
                            WindowForm = dr["Form"].ToString(),
                            PermissionType = Convert.ToChar(dr["Type"]),
                            Application = Convert.ToChar(dr["Application"]),
                            ControlIsParent = Convert.ToBoolean(dr["IsParent"] is DBNull ? false : dr["IsParent"])
                        });
                    }
                }
                // The order of the list matches the ORDER BY: parent controls first, then
                // permission name, then Type descending.
                return permissions;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "DAL");
                throw;
            }
        } 
        #endregion
    }
}
