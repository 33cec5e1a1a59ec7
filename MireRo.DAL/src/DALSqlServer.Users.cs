/*
 * Reads user records from the Users table and lists users together with roles. Each method opens
 * its own connection from the default connection string and runs one fixed query. It then either
 * converts a single value or loads the reader into a DataSet under a named table. Errors are
 * logged under "DAL" and rethrown unchanged.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public int GetUserID(string username)
        {
            try
            {
                using (var connection = this.CreateConnection(this.GetConnectionString(null)))
                {
                    connection.Open();

                    var command = this.CreateCommand(@"SELECT UserID 
                                             FROM Users 
                                             WHERE UserName = @UserName",
                                             connection);

                    command.Parameters.AddWithValue("UserName", username);

                    // ExecuteScalar yields the first column of the first row, or null when no user
                    // matches; Convert.ToInt32(null) returns 0, so an unknown name gives 0 rather
                    // than an exception.
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // The bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        public DataSet GetUsers(int fenbeVoID)
        {
            try
            {
                using (var connection = this.CreateConnection(this.GetConnectionString(null)))
                {
                    connection.Open();

                    var command = this.CreateCommand(@"SELECT FenbeVoID
                                                      , UserID
                                                      , Name
                                                      , Username
                                                      , Password 
                                             FROM Users
                                             WHERE FenbeVoID = @FenbeVoID
                                               AND Username <> 'Admin'",
                                      connection);

                    // A negative argument falls back to the instance's own FenbeVoID, so -1
                    // queries this.FenbeVoID, while 0 or above is used as given.
                    command.Parameters.AddWithValue("FenbeVoID", fenbeVoID < 0 ? this.FenbeVoID : fenbeVoID);

                    var ds = new DataSet();

                    // CloseConnection ties the connection's lifetime to the reader that Load
                    // consumes; callers find the rows under the table name "Users".
                    ds.Load(command.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "Users");

                    return ds;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        public DataSet GetUsersAndRoles()
        {
            try
            {
                using (var connection = this.CreateConnection(this.GetConnectionString(null)))
                {
                    connection.Open();

                    // UNION ALL stacks users and roles into one result, and the Type column ('U'
                    // or 'R') tells which table an ID came from. The inner joins drop any user or
                    // role without a matching FenbeVos row.
                    var command = this.CreateCommand(@"SELECT u.UserID AS ID
	    ,u.Name
	    ,'U' AS [Type]
	    ,u.FenbeVoID
	    ,m.Name AS [FenbeVoName]
  FROM Users u
		JOIN FenbeVos m ON u.FenbeVoID = m.FenbeVoID
UNION ALL
SELECT r.RoleID AS ID
	    ,r.Name
	    ,'R' AS [Type]
	    ,r.FenbeVoID
	    ,m.Name AS [FenbeVoName]
  FROM Roles r
		JOIN FenbeVos m ON r.FenbeVoID = m.FenbeVoID",
                                      connection);

                    var ds = new DataSet();

                    // The combined rows land in a single table named "UsersRoles".
                    ds.Load(command.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "UsersRoles");

                    return ds;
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
