using System;
#if !MONO
using System.Data.SqlServerCe;
#endif
using System.Data.SqlClient;
using MireRo.RecUtils;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.Resources;

namespace MireRo.DAL
{
	/// <summary>
	/// IDAL implementation for SQL Server
	/// </summary>
	public partial class DALSqlServer : IDAL, IDisposable
	{
        public bool AddUsersToRoles(int fenbeVoID, int userID, int roleID)
        {
            try
            {
                dynamic conn = CreateConnection(GetConnectionString(null));
                using (conn)
                {
                    conn.Open();
                    var cmd = CreateCommand("INSERT INTO UsersToRoles ( FenbeVoID, UserID, RoleID ) VALUES ( @FenbeVoID, @UserID, @RoleID )", conn);
                    cmd.Parameters.AddWithValue("@UserID", userID);
                    cmd.Parameters.AddWithValue("@RoleID", roleID);
                    cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID);
                    return Convert.ToBoolean(cmd.ExecuteNonQuery());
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
