/*
 * Reads role data by RoleID alone, and the permissions a user holds through their roles. GetRole
 * returns the first matching role as a string array. GetRoles returns an open data reader over a
 * join from Users through UsersToRoles, Roles, PermissionsToRoles, Permissions and
 * ControlsToPermissions to Controls, optionally limited to one form. Both store their reader in
 * the shared _dr field, and errors are logged under the DAL category and rethrown.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;

#endregion

namespace MireRo.DAL
{
	public partial class DALSqlServer : IDAL, IDisposable
	{
		/// <summary>
		/// Returns RoleID and Name as a two-element string array, or an empty array when nothing
		/// matches. Unlike the other GetRole overloads, this one does not filter by FenbeVoID.
		/// </summary>
		public string[] GetRole(int roleID)
		{
			try
			{
				using (var c = CreateConnection(GetConnectionString(null))) 
				{
					c.Open(); 
					CloseDataReader();
					// With no FenbeVoID condition, several rows can share this RoleID, and TOP 1
					// with ORDER BY RoleID DESC returns just one of them.
					var p = CreateCommand("SELECT TOP 1 RoleID, Name " +
									" FROM Roles " +
									" WHERE RoleID = @RoleID" +
									" ORDER BY RoleID DESC", c);
                    //parameters
                    p.Parameters.AddWithValue("RoleID", roleID);

					_dr = p.ExecuteReader(CommandBehavior.CloseConnection);                    
                    var result = new List<string>();
                    if (_dr.Read())
                    {
                        result.Add(_dr[0].ToString());
                        result.Add(_dr[1].ToString());
                    }
                    return result.ToArray();

				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "DAL");
				throw;
			}
		}

        /// <summary>
        /// Returns the user permissions by UserName
        /// </summary>
        /// <param name="userName">User's user name</param>
        /// <param name="form">Form name</param>
        /// <returns>user permissions as IDataReader</returns>
        public IDataReader GetRoles(string userName, string form = null)
        {
            // Each join also matches FenbeVoID, so a user's roles, permissions and controls must
            // all belong to the same FenbeVoID. LOWER on both sides makes the user name comparison
            // ignore case.
            var sql = "SELECT r.RoleID" +
                       "\t   ,r.Name AS [RoleName]" +
                       "\t   ,p.Name AS [PermissionName]" +
                       "\t   ,pr.[Type]" +
                       "\t   ,c.[Application]" +
                       "\t   ,c.[Description]" +
                       "  FROM Users u" +
                       "\t   INNER JOIN UsersToRoles ur ON u.UserID = ur.UserID AND u.FenbeVoID = ur.FenbeVoID" +
                       "\t   INNER JOIN Roles r ON ur.RoleID = r.RoleID AND ur.FenbeVoID = r.FenbeVoID" +
                       "\t   INNER JOIN PermissionsToRoles pr ON r.RoleID = pr.RoleID AND r.FenbeVoID = pr.FenbeVoID" +
                       "\t   INNER JOIN [Permissions] p ON pr.PermissionID = p.PermissionID AND pr.FenbeVoID = p.FenbeVoID" +
                       "\t   INNER JOIN ControlsToPermissions cp ON p.PermissionID = cp.PermissionID AND p.FenbeVoID = cp.FenbeVoID" +
                       "\t   INNER JOIN Controls c ON c.ControlID = cp.ControlID AND c.FenbeVoID = cp.FenbeVoID" +
                       " WHERE LOWER(u.UserName) = LOWER(@UserName)";
            // The Form condition and its parameter are added under the same test. A null form
            // returns permissions for controls on every form.
            if (form != null)
                sql += " AND c.Form = @Form";

            try
            {
                // The connection is not disposed on success. The returned reader owns it through
                // CloseConnection, so the caller must close or dispose the reader to release it.
                var c = CreateConnection(GetConnectionString(null));
                try
                {
                    c.Open(); 
                    CloseDataReader();
                    var p = CreateCommand(sql, c);

                    //parameters
                    p.Parameters.AddWithValue("UserName", userName);
                    if (form != null)
                        p.Parameters.AddWithValue("Form", form);

                    _dr = p.ExecuteReader(CommandBehavior.CloseConnection);
                    // The same reader is also kept in _dr, the field that other methods in this
                    // class pass to CloseDataReader before reusing it.
                    return _dr;
                }
                catch
                {
                    // A failure before the reader exists leaves the connection with no owner, so
                    // it is disposed here.
                    c.Dispose();
                    throw;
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
