/*
 * Two read-only permission queries over the role tables. Each one opens its own connection, and
 * each logs and rethrows any error. HasUserAppAccess follows user, roles, permissions and controls
 * to return one permission type character for a form in an application. GetRolePermissions returns
 * every permission of a role as a DataSet table named "RolePermissions".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.ServerUtil;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Authorization
        public char HasUserAppAccess(string userName, string appForm, char application)
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();

                    // The user name comparison uses LOWER on both sides, so it ignores case, and
                    // the same @Form value must equal both c.Form and c.Name. No @FenbeVoID filter
                    // is applied here; the joins only keep FenbeVoID equal across the joined
                    // tables. TOP 1 has no ORDER BY, so when several rows match, the query does
                    // not decide which Type comes back.
                    var cmd = CreateCommand(@"SELECT TOP 1 pr.[Type] 
FROM Users u 
	      INNER JOIN UsersToRoles ur ON u.UserID = ur.UserID AND u.FenbeVoID = ur.FenbeVoID
	      INNER JOIN Roles r ON ur.RoleID = r.RoleID AND ur.FenbeVoID = r.FenbeVoID
	      INNER JOIN PermissionsToRoles pr ON r.RoleID = pr.RoleID AND r.FenbeVoID = pr.FenbeVoID
	      INNER JOIN [Permissions] p ON pr.PermissionID = p.PermissionID AND pr.FenbeVoID = p.FenbeVoID
	      INNER JOIN ControlsToPermissions cp ON p.PermissionID = cp.PermissionID AND p.FenbeVoID = cp.FenbeVoID
	      INNER JOIN Controls c ON c.ControlID = cp.ControlID AND c.FenbeVoID = cp.FenbeVoID
WHERE LOWER(u.UserName) = LOWER(@UserName) 
  AND c.Form = @Form 
  AND c.Name = @Form 
  AND c.[Application] = @Application", conn);
                    cmd.Parameters.AddWithValue("UserName", userName);
                    cmd.Parameters.AddWithValue("Form", appForm);
                    cmd.Parameters.AddWithValue("Application", application);

                    object permissionType = cmd.ExecuteScalar();
                    // When no row matches, the null scalar is replaced by 0, so the caller
                    // receives the '\0' character as the "no permission row" result.
                    return Convert.ToChar(permissionType ?? 0);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }
        #endregion

        #region Rol

        public DataSet GetRolePermissions(int roleID)
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();

                    var cmd = CreateCommand(@"SELECT pr.PermissionID
      ,pr.RoleID
      ,p.Name
		,pr.[Type]
      ,c.[Application]
  FROM PermissionsToRoles pr
		  INNER JOIN Permissions p ON pr.PermissionID = p.PermissionID AND pr.FenbeVoID = p.FenbeVoID
        INNER JOIN ControlsToPermissions cp ON p.PermissionID = cp.PermissionID AND p.FenbeVoID = cp.FenbeVoID
        INNER JOIN Controls c ON cp.ControlID = c.ControlID AND cp.FenbeVoID = c.FenbeVoID
WHERE pr.RoleID = @RoleID AND pr.FenbeVoID = @FenbeVoID
ORDER BY c.[Application] DESC, c.IsParent DESC, p.Name", conn);
                    cmd.Parameters.AddWithValue("RoleID", roleID);
                    // Unlike HasUserAppAccess, this query is limited to the instance's FenbeVoID.
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    DataSet permissionsDataSet = new DataSet();
                    // CommandBehavior.CloseConnection closes the connection once Load has read
                    // every row. The rows arrive ordered by application descending, parent
                    // controls first, then permission name.
                    permissionsDataSet.Load(cmd.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "RolePermissions");
                    return permissionsDataSet;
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
