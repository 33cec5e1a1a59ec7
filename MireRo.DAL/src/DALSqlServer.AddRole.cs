#region File information...
/**
* DALSqlServer.cs
* 
* PURPOSE: Data Access Layer Driver (SQL Server!)
**/
#endregion

using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data.Common;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.Entities;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region insert

        /// <summary>
        /// Creates a role named name under the instance's FenbeVoID with the next RoleID, then
        /// grants it every distinct permission of that FenbeVoID with type 'R'. It returns whether
        /// the last statement executed affected any rows, and logs then rethrows any error.
        /// </summary>
        public bool AddRole(string name)
        {
            using (dynamic cnn = CreateConnection(GetConnectionString(null)))
            {
                try
                {
                    cnn.Open();

                    dynamic command;
                    dynamic RoleId;

                    if (!_useDataBaseCompact)
                    {

                        // On SQL Server one batch does all the work. The id is MAX(RoleID) + 1
                        // over every row of Roles, not just this FenbeVoID, and it is read back by
                        // Name and FenbeVoID before the permissions are copied.
                        command = CreateCommand(@"DECLARE @RoleID int
INSERT INTO Roles ( FenbeVoID, RoleID, Name ) 
VALUES ( @FenbeVoID, (select (MAX(RoleID) + 1) from Roles), @Name )
   SET @RoleID = (SELECT RoleID FROM Roles WHERE Name = @Name AND FenbeVoID = @FenbeVoID)

INSERT INTO PermissionsToRoles (PermissionID, RoleID, [Type], FenbeVoID)
SELECT DISTINCT PermissionID, @RoleID AS [RoleID], 'R' AS [Type], FenbeVoID  
 FROM Permissions 
 WHERE FenbeVoID = @FenbeVoID 
 ORDER BY PermissionID", cnn);
                        command.Parameters.AddWithValue("Name", name);
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    }
                    else
                    { 
                        // On the compact database the id is MAX + 1 within this FenbeVoID only; it
                        // is fetched first and then bound to separate statements.
                        command = CreateCommand(@"SELECT MAX(RoleID) + 1 FROM Roles WHERE FenbeVoID = @FenbeVoID", cnn);
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                        try
                        {
                            RoleId = Convert.ToString(command.ExecuteScalar());
                        }
                        catch(Exception) //nuevo usuario
                        {
                            RoleId = 1;
                        }

                        // When Roles has no row for this FenbeVoID, MAX yields NULL and
                        // Convert.ToString turns it into an empty string, so this check, like the
                        // catch above, starts numbering at 1.
                        if (string.IsNullOrEmpty(Convert.ToString(RoleId)))
                        {
                            RoleId = 1;
                        }

                        command.CommandText = @" INSERT INTO Roles ( FenbeVoID, RoleID, Name ) 
VALUES ( @FenbeVoID, @RoleID, @Name )";
                       
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        command.Parameters.AddWithValue("RoleID", RoleId);
                        command.Parameters.AddWithValue("Name", name);
                        
                        command.ExecuteNonQuery();

                        // The role id is written into the text as a numeric literal through
                        // Convert.ToInt64, so RoleId must hold digits here; of the parameters,
                        // only FenbeVoID is read by this statement.
                        command.CommandText = @" INSERT INTO PermissionsToRoles (PermissionID, RoleID, [Type], FenbeVoID)
SELECT DISTINCT PermissionID, " + Convert.ToInt64(RoleId) + @" AS [RoleID], 'R' AS [Type], FenbeVoID" +
 "  FROM Permissions" +
 "  WHERE FenbeVoID = @FenbeVoID" +
 "  ORDER BY PermissionID";

                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        command.Parameters.AddWithValue("RoleID", RoleId);

                    }

                    // In the compact branch this runs the permissions insert, so a FenbeVoID with
                    // no permissions returns false even though the role row was inserted.
                    return Convert.ToBoolean(command.ExecuteNonQuery());
                }
                catch (Exception x)
                {
                    Logger.Error(x, "DAL");
                    throw;
                }
            }
        }
        #endregion
    }
}
