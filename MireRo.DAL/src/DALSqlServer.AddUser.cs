/*
 * Creates a user under the instance's FenbeVoID and links it to roleID in UsersToRoles, with both
 * inserts running on one transaction through one reused command. The link looks the new user up by
 * UserName and FenbeVoID, so it depends on the Users insert having run first in the same
 * transaction.
 */
using System;

using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;
using System.Data.SqlServerCe;
using MireRo.RecUtils;
using MireRo.DAL;
using System.Data.SqlClient;
using MireRo.Resources;

namespace MireRo.DAL
{
	public partial class DALSqlServer : IDAL, IDisposable
	{
        public bool AddUser(string name, string userName, string password, int roleID, string email = "", bool receberEmailNotificacao = false)
        {
            try
            {

                using (var conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();
                    var tx = conn.BeginTransaction();

                    // All parameters, RoleID included, are bound once up front because the same
                    // command and parameter list serve both inserts.
                    var cmm = CreateCommand("INSERT INTO Users ( FenbeVoID, Name, UserName, Password, Email, ReceberEmailNotificacao ) " +
                                            "VALUES ( @FenbeVoID, @Name, @UserName, @Password, @Email, @ReceberEmailNotificacao )", conn);
                    cmm.Parameters.AddWithValue("Name", name);
                    cmm.Parameters.AddWithValue("UserName", userName);
                    cmm.Parameters.AddWithValue("Password", password);
                    cmm.Parameters.AddWithValue("Email", email);
                    cmm.Parameters.AddWithValue("ReceberEmailNotificacao", receberEmailNotificacao);
                    cmm.Parameters.AddWithValue("RoleID", roleID);
                    cmm.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    cmm.Transaction = tx;

                    // A zero row count on the Users insert returns false without committing.
                    if (!Convert.ToBoolean(cmm.ExecuteNonQuery())) return false;//se falhar o primeiro, devolver falso

                    cmm.CommandText = "INSERT INTO UsersToRoles (FenbeVoID, UserID, RoleID) VALUES (@FenbeVoID, "
                        + "(SELECT TOP 1 UserID FROM Users WHERE UserName = @UserName AND FenbeVoID = @FenbeVoID), @RoleID )";

                    //devolver resultado do 2o comando
                    var ok = Convert.ToBoolean(cmm.ExecuteNonQuery());
                    // The commit happens only when the link insert affected a row; any error is
                    // logged and rethrown.
                    if (ok) tx.Commit();
                    return ok;
                }


            }
            catch (Exception e)
            {
                Logger.Error(e, "DAL");
                throw;
            }
        }
    }
}
