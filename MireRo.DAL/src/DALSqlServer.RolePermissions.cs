/*
 * Loads the permissions granted to a role for a given FenbeVoID into a DataSet, in a table named
 * 'RolePermissions', and logs and rethrows any error.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Permissions
        /// <summary>
        /// Uses the fenbeVoID argument, not the instance FenbeVoID.
        /// </summary>
        public DataSet GetRolePermissions(int fenbeVoID, int roleID)
        {
            try
            {
                using (var sc = CreateConnection(GetConnectionString(null)))
                {
                    sc.Open();
                    // Only controls of application 'S' or 'W' are included. Because permissions
                    // join through ControlsToPermissions, a permission linked to two such controls
                    // yields two rows. Rows are sorted by application, then parent controls first,
                    // then permission name.
                    var cmd = CreateCommand("SELECT pr.FenbeVoID \r\n      ,pr.PermissionID \r\n      ,pr.RoleID \r\n      ,p.Name\t\t\r\n      ,pr.[Type]\t\t\r\n      ,c.[Application] \r\n  FROM PermissionsToRoles pr\t\t \r\n INNER JOIN Permissions p ON pr.PermissionID = p.PermissionID AND pr.FenbeVoID = p.FenbeVoID\r\n       INNER JOIN ControlsToPermissions cp ON p.PermissionID = cp.PermissionID AND p.FenbeVoID = cp.FenbeVoID\r\n       INNER JOIN Controls c ON cp.ControlID = c.ControlID AND cp.FenbeVoID = c.FenbeVoID\r\n WHERE pr.RoleID = @RoleID AND pr.FenbeVoID = @FenbeVoID AND (c.[Application] = 'S' OR c.[Application] = 'W')\r\n ORDER BY c.[Application], c.IsParent DESC, p.Name"
                        , sc);
                    cmd.Parameters.AddWithValue("RoleID", roleID);
                    cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID); 
                    var dataSet = new DataSet();
                    // CloseConnection closes the connection once Load has consumed the reader.
                    // Callers read the rows from Tables["RolePermissions"].
                    dataSet.Load(cmd.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "RolePermissions");
                    return dataSet;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }
        #endregion Permissions
    }
}
