/*
 * Deletes a user's role links from the UsersToRoles table, for one role or for all roles, scoped
 * by a FenbeVoID value. Sync and FenbeVo calls are handed straight to SyncDataAccess. Each delete
 * opens its own connection, logs any exception under "DAL", rethrows it, and returns whether rows
 * were removed.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace MireRo.DAL
{
    using MireRo.Driver.DataAccess;
    using MireRo.Entities;
    using MireRo.RecUtils;
    using MireRo.ServerUtil;

    public partial class DALSqlServer : MireRo.Driver.DataAccess.IDAL, IDisposable
    {
        public bool RemoveUserFromRole(int userID, int roleID)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    // This filters by the class's own FenbeVoID, not one from the caller, so a
                    // matching row under a different FenbeVoID is left in place.
                    var command = CreateCommand("DELETE FROM UsersToRoles WHERE UserID = @UserID AND RoleID = @RoleID " +
                                                "AND FenbeVoID = @FenbeVoID", connection);
                    command.Parameters.AddWithValue("UserID", userID);
                    command.Parameters.AddWithValue("RoleID", roleID);
                    command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    // ExecuteNonQuery returns the affected row count, and any nonzero count
                    // becomes true: 1 gives true, 0 gives false.
                    return Convert.ToBoolean(command.ExecuteNonQuery());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        public bool RemoveUserFromRoles(User user)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    // Unlike RemoveUserFromRole, FenbeVoID comes from the user object, and every
                    // role row for that user under it is deleted.
                    var command = CreateCommand("DELETE FROM UsersToRoles WHERE UserID = @UserID AND FenbeVoID = @FenbeVoID", connection);
                    command.Parameters.AddWithValue("UserID", user.UserID);
                    command.Parameters.AddWithValue("FenbeVoID", user.FenbeVoID);
                    return Convert.ToBoolean(command.ExecuteNonQuery());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        public void SetMgLinkedServerAddress(string linkedServerAddress)
        {
            SyncDataAccess.SetMgLinkedServerAddress(linkedServerAddress);
        }

        public void SyncServers()
        {
            SyncDataAccess.SyncServers();
        }

        public int AddFenbeVo(MireRo.Entities.FenbeVo fenbeVo)
        {
            return SyncDataAccess.AddFenbeVo(fenbeVo);
        }

        public int UpdateFenbeVo(FenbeVo fenbeVo, int newFenbeVoID = -1)
        {
            // When the caller omits newFenbeVoID, -1 is passed on unchanged.
            return SyncDataAccess.UpdateFenbeVo(fenbeVo, newFenbeVoID);            
        }

        public void UpdateFenbeVoIdDefaultValueOnAllTables(int newFenbeVoID)
        {
            SyncDataAccess.UpdateFenbeVoIdDefaultValueOnAllTables(newFenbeVoID);
        }        
    }
}
