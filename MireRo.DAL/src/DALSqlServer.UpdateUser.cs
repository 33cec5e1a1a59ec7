/*
 * Updates one user row in SQL Server, writing only the columns whose arguments were supplied.
 * UpdateUser builds the SET list and the matching parameters from the same blank checks, opens a
 * connection from GetConnectionString(null), runs the statement and reports whether any row
 * changed. Errors are logged under "DAL" and rethrown.
 */
#region Using

using System;
using System.Linq;
using System.Text;
using MireRo.Driver.DataAccess;
using System.Data.SqlClient;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;

#endregion

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Usuários

        public bool UpdateUser(int userID, bool? receberEmailNotificacao, string name = null, string userName = null, string password = null, string email = null)
        {
            StringBuilder sql = new StringBuilder();
            // campos holds only the SET assignments, and its length decides whether the next
            // assignment needs a leading comma.
            StringBuilder campos = new StringBuilder();

            try
            {

                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    sql.Append(" UPDATE Users ");
                    sql.Append(" SET ");
                    if (!String.IsNullOrWhiteSpace(name)) campos.Append(" Name = @Name");
                    // Example: with name and email given, campos becomes " Name = @Name ,Email =
                    // @Email".
                    if (!String.IsNullOrWhiteSpace(userName)) campos.AppendFormat(" {0}Username = @Username", campos.Length > 0 ? "," : "");
                    if (!String.IsNullOrWhiteSpace(password)) campos.AppendFormat(" {0}Password = @Password", campos.Length > 0 ? "," : "");
                    if (!String.IsNullOrWhiteSpace(email)) campos.AppendFormat(" {0}Email = @Email", campos.Length > 0 ? "," : "");
                    // The flag is written into the SQL text as 1 or 0 rather than as a parameter,
                    // and null leaves the column unchanged.
                    if (receberEmailNotificacao.HasValue) campos.AppendFormat(" {0}ReceberEmailNotificacao = {1}", campos.Length > 0 ? "," : "", Convert.ToBoolean(receberEmailNotificacao) ? 1 : 0);
                    sql.Append(campos);
                     
                    sql.AppendFormat(" WHERE UserID = {0}", userID);
                    sql.AppendFormat("   AND FenbeVoID = {0}", FenbeVoID);
                    var cmd = CreateCommand(sql.ToString(), connection);
                    // Each parameter is added under the same blank test as its assignment, so
                    // placeholders and parameters stay paired.
                    if (!String.IsNullOrWhiteSpace(name)) cmd.Parameters.AddWithValue("@Name", name);
                    if (!String.IsNullOrWhiteSpace(userName)) cmd.Parameters.AddWithValue("@Username", userName);
                    if (!String.IsNullOrWhiteSpace(password)) cmd.Parameters.AddWithValue("@Password", password);
                    if (!String.IsNullOrWhiteSpace(email)) cmd.Parameters.AddWithValue("@Email", email);
                    // ExecuteNonQuery returns the affected row count, so any nonzero count
                    // converts to true and zero converts to false.
                    return Convert.ToBoolean(cmd.ExecuteNonQuery());
                }
            }
            catch (Exception err)
            {
                Logger.Error(err, "DAL");
                // A bare throw rethrows the exception after logging and keeps its original stack
                // trace.
                throw;
            }
        }

        #endregion
    }
}
