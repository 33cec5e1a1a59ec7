/*
 * Removes a user together with its role links and access rules, and lists the channel ids a user
 * may access today. RemoveUser deletes inside one transaction. GetChannelsAllowedToday uses the
 * user's roles to choose between the user's own access rules and all active channels. Both log
 * failures and return a failure value instead of throwing.
 */
using System;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
  /// <summary>
  ///   DAL - data access layer class
  /// </summary>
  public partial class DALSqlServer : IDAL, IDisposable
  {
    #region IDAL Members

    /// <summary>
    ///   Removes user from database
    /// </summary>
    /// <param name="user"> User to remove </param>
    public bool RemoveUser(User user)
    {
      // Dependent rows in UsersToRoles and CallsAccessRules are deleted before the Users row, and
      // user.FenbeVoID scopes every delete.
      var sql = new[]
              {
                "DELETE FROM UsersToRoles WHERE UserID = @UserID AND FenbeVoID = @FenbeVoID ",
                "DELETE FROM CallsAccessRules WHERE UserID = @UserID AND FenbeVoID = @FenbeVoID ",
                "DELETE FROM Users WHERE UserID = @UserID AND FenbeVoID = @FenbeVoID "
              };

      try
      {
        using (var con = CreateConnection(GetConnectionString(null)))
        {
          con.Open();
          // If any delete throws, Commit is never reached, and disposing the uncommitted
          // transaction rolls back all three deletes; the method then returns false with nothing
          // removed.
          using (var tran = con.BeginTransaction())
          {
            foreach (var s in sql)
            {
              var cmd = CreateCommand(s, con);
              // Each command is enlisted in the open transaction explicitly before it executes.
              cmd.Transaction = tran;
              cmd.Parameters.AddWithValue("UserID", user.UserID);
              cmd.Parameters.AddWithValue("FenbeVoID", user.FenbeVoID);
              cmd.ExecuteNonQuery();
            }
            tran.Commit();
          }
          return true;
        }
      }
      catch (Exception x)
      {
        Logger.Error(x, "DAL");
        return false;
      }
    }

    public List<int> GetChannelsAllowedToday(int userID)
    {
      // Users holding any role with RoleID above 1 get the distinct channels from their own
      // CallsAccessRules whose period covers today, where a NULL begin or end counts as today. So
      // a rule that ended yesterday is dropped, while one with both ends NULL always applies.
      // Users with no roles, or only RoleID 1, get every channel whose provider is Active.
      var sql =
        "DECLARE @DayOfYear int = DATEPART(DY, GETDATE()) " +
        "IF ( (select COUNT(r.RoleID) from UsersToRoles ur inner join Roles r on ur.RoleID = r.RoleID " +
        "        where ur.UserID = @UserID and r.RoleID > 1) > 0) " +
        "BEGIN " +
        "     SELECT DISTINCT ChannelID " +
        "       FROM CallsAccessRules " +
        "      WHERE UserID = @UserID " +
        "        AND CAST(GETDATE() AS date) BETWEEN CAST(ISNULL(DtCallsPeriodBegin, GETDATE()) AS date) " +
        "     					     AND CAST(ISNULL(DtCallsPeriodEnd, GETDATE()) AS date) " +
        "END " +
        "ELSE " +
        "BEGIN " +
        "     SELECT DISTINCT c.ChannelID FROM Channels c INNER JOIN Providers p ON c.ProviderID = p.ProviderID WHERE p.Active = 1 " +
        "END";

      try
      {
        using (var con = CreateConnection(GetConnectionString(null)))
        {
          con.Open();
          CloseDataReader();
          var cmd = CreateCommand(sql, con);
          cmd.Parameters.AddWithValue("UserID", userID);
          // The reader is held in the _dr field rather than a local, and closing it also closes
          // the connection.
          _dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
          var chs = new List<int>();
          while (_dr.Read())
            chs.Add(Convert.ToInt32(_dr["ChannelID"]));
          return chs;
        }
      }
      catch (Exception x)
      {
        Logger.Error(x, "DAL");
        // A null result means failure, while an empty list means the query ran and no channel is
        // allowed.
        return null;
      }
    }

    #endregion
  }
}
