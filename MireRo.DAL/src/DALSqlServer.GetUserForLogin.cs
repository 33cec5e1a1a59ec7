/*
 * Reads a single user either by the exact pair of UserID and FenbeVoID or, for login, by username
 * across all FenbeVos. Each method opens and disposes its own connection and maps the first row
 * returned. It returns null when nothing matches, and logs then rethrows any exception. The login
 * variant loads only the identity and password columns, and it prefers a user attached to a
 * FenbeVo marked as parent.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.Driver.DataAccess;
using System.Data.Common;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Usuario

        /// <summary>
        /// Both keys must match, so the same UserID under another FenbeVoID is not returned. A NULL
        /// Email becomes an empty string and a NULL ReceberEmailNotificacao becomes false.
        /// </summary>
        public User GetUser(int userID, int fenbeVoID)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    var command = CreateCommand(@"SELECT TOP 1 FenbeVoID, UserID, Name, Username, Password, Email, ReceberEmailNotificacao " +
                                                " FROM Users " +
                                                "WHERE UserID = @UserID " +
                                                "  AND FenbeVoID = @FenbeVoID", connection);

                    command.Parameters.AddWithValue("UserID", userID);
                    command.Parameters.AddWithValue("FenbeVoID", fenbeVoID);

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            var result = new User()
                            {
                                FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                                UserID = Convert.ToInt32(reader["UserID"]),
                                Name = reader["Name"].ToString(),
                                Username = reader["Username"].ToString(),
                                Password = reader["Password"].ToString(),
                                Email = reader["Email"] != DBNull.Value ? reader["Email"].ToString() : "",
                                ReceberEmailNotificacao = reader["ReceberEmailNotificacao"] != DBNull.Value ? Convert.ToBoolean(reader["ReceberEmailNotificacao"]) : false
                            };
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
            // Null means no user has this UserID within this FenbeVoID.
            return null;
        }

        public User GetUserForLogin(string username)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    // The inner join drops users whose FenbeVoID has no row in FenbeVos. Ordering
                    // by IsParent descending puts a user under a parent FenbeVo first. For
                    // example, if "ana" exists under FenbeVoID 1 with IsParent 1 and under
                    // FenbeVoID 2 with IsParent 0, TOP 1 returns the row for FenbeVoID 1. The
                    // match ignores letter case because both sides are lowered.
                    var command = CreateCommand(@"SELECT TOP 1 u.FenbeVoID, u.UserID, u.Name, u.Username, u.Password " +
                                                " FROM Users u " +
                                                "INNER JOIN FenbeVos m ON u.FenbeVoID = m.FenbeVoID " +
                                                "WHERE LOWER(u.UserName) = LOWER(@UserName) " +
                                                "ORDER BY m.IsParent DESC", connection);

                    command.Parameters.AddWithValue("UserName", username);

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // Email and ReceberEmailNotificacao are neither selected nor assigned
                            // here, so they keep whatever value a new User starts with.
                            var result = new User()
                            {
                                FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                                UserID = Convert.ToInt32(reader["UserID"]),
                                Name = reader["Name"].ToString(),
                                Username = reader["Username"].ToString(),
                                Password = reader["Password"].ToString()
                            };
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
            // Null when no user of that name is linked to an existing FenbeVo.
            return null;
        }
        #endregion
    }
}
