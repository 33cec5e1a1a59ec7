/*
 * Two operations on users: a case-insensitive check for a user name and a removal that deletes the
 * user's role links, call access rules and user row in one transaction. UsernameExists logs and
 * rethrows errors. RemoveUser logs errors and returns -1, and returns 0 on success.
 */
using MireRo.Driver.DataAccess;
using System;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    /// <summary>
    /// Fornisce meccanismi per accedere ai dati archiviati in Microsoft SQL Server.
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public Boolean UsernameExists(string userName)
        {
            try
            {
                using (var conn = this.CreateConnection(GetConnectionString()))
                {
                    conn.Open();

                    var cmd = this.CreateCommand(@"SELECT 1 FROM Users WHERE LOWER(UserName) = LOWER(@UserName)", conn);
                    cmd.Parameters.AddWithValue("UserName", userName);
                    // ExecuteScalar yields 1 when a row matches and null otherwise, and
                    // Convert.ToBoolean turns null into false.
                    return Convert.ToBoolean(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        /// <summary>
        /// Rimuovi un utente.
        /// </summary>
        public int RemoveUser(int fenbeVoID, int userID)
        {
            try
            {
                // The deletes run from the linked tables to Users, so rows that point at the user
                // are removed before the user row itself.
                string[] commands = new string[]
                {
                    @"DELETE FROM UsersToRoles WHERE UserID = @UserID AND FenbeVoID = @FenbeVoID ",
                    @"DELETE FROM CallsAccessRules WHERE UserID = @UserID AND FenbeVoID = @FenbeVoID ",
                    @"DELETE FROM Users WHERE UserID = @UserID AND FenbeVoID = @FenbeVoID "
                };

                using (var conn = this.CreateConnection(GetConnectionString()))
                {
                    conn.Open();
                    // All three deletes share tx. If one throws, Commit is never reached, and
                    // disposing the uncommitted transaction rolls back the earlier deletes.
                    using (var tx = conn.BeginTransaction())
                    {
                        foreach (var commandStr in commands)
                        {
                            var cmd = this.CreateCommand(commandStr, conn);
                            // Each command has to be enlisted in tx explicitly, because SqlClient
                            // will not run a command on a connection with a pending local
                            // transaction unless the command is given that transaction.
                            cmd.Transaction = tx;
                            cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID);
                            cmd.Parameters.AddWithValue("UserID", userID);
                            cmd.ExecuteNonQuery();
                        }
                        tx.Commit();
                    }
                }

                // 0 is returned whatever the deleted row counts were, including when no such user
                // existed.
                return 0;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return -1;
            }
        }
    }
}
