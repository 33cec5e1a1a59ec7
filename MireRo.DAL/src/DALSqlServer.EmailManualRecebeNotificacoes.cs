/*
 * Maintains the RECEBE_EMAIL_NOTIFICACAO_SISTEMA entries of Config, which hold notification email
 * addresses, and counts active rbRecOnEnabled options in UserEventsOptions. The add/update and
 * remove methods build their SQL in a StringBuilder, bind the address as @email through
 * AddNotificationEmailParameter, and write numeric IDs into the text. Both log with SaveLog and
 * Error under the method name and rethrow, while RecOnSendMail returns 0 on any error.
 */
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using System;
using System.Data;
using System.Reflection;
using System.Text;

namespace MireRo.DAL
{

    public partial class DALSqlServer : IDAL, IDisposable
    {
        public bool AddUpdateEmailManualRecebeNotificacoes(string email, int id = 0, string source = "")
        {
            try
            {
                StringBuilder query = new StringBuilder();

                // A positive id updates that ConfigID only if its trimmed, upper-cased Name is the
                // key. An id with no such row returns false.
                if (id > 0)
                {
                    query.AppendFormat("UPDATE Config SET Value = @email WHERE ConfigID = {0} AND UPPER(LTRIM(RTRIM(Name))) = 'RECEBE_EMAIL_NOTIFICACAO_SISTEMA' ", id);
                }
                else
                {
                    // The insert sits between disabling and re-enabling tr_Config_Insert. ConfigID
                    // is computed as the current maximum plus one, or 1 on an empty table; for
                    // example, with a highest ConfigID of 41 the new row gets 42.
                    query.Append(" ALTER TABLE Config DISABLE TRIGGER tr_Config_Insert ");
                    query.AppendLine("");
                    query.AppendFormat("INSERT INTO Config (FenbeVoID, Name, Value, ConfigID) VALUES ({0}, 'RECEBE_EMAIL_NOTIFICACAO_SISTEMA', @email, (SELECT COALESCE(MAX(ConfigID), 0) + 1 FROM Config))", FenbeVoID);
                    query.AppendLine("");
                    query.Append(" ALTER TABLE Config ENABLE TRIGGER tr_Config_Insert ");
                }

                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    var cmd = CreateCommand(query.ToString(), connection);
                    AddNotificationEmailParameter(cmd, email);
                    // Returns true when ExecuteNonQuery reports more than zero affected rows.
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception ex)
            {
                Logger.SaveLog(ex.Message, MethodInfo.GetCurrentMethod().Name);
                Logger.Error(ex, MethodInfo.GetCurrentMethod().Name);
                throw;
            }
        }

        public bool RemoveEmailManualRecebeNotificacoes(string email = "", int id = 0, string source = "")
        {
            try
            {
                StringBuilder query = new StringBuilder();
                // Name is trimmed but not upper-cased here, and there is no FenbeVoID filter. With
                // no email and id 0, every key row of every FenbeVo is deleted.
                query.Append(" DELETE FROM Config WHERE LTRIM(RTRIM(Name)) = 'RECEBE_EMAIL_NOTIFICACAO_SISTEMA' ");

                bool filterByEmail = !string.IsNullOrWhiteSpace(email);
                // The stored Value is trimmed and upper-cased before it is compared with @email.
                if (filterByEmail)
                    query.Append(" AND UPPER(LTRIM(RTRIM(Value))) = @email ");

                if (id > 0)
                    query.AppendFormat(" AND ConfigID = '{0}' ", id);

                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    var cmd = CreateCommand(query.ToString(), connection);
                    // The parameter is bound only when the query text contains @email.
                    if (filterByEmail)
                        AddNotificationEmailParameter(cmd, email);
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception ex)
            {
                Logger.SaveLog(ex.Message, MethodInfo.GetCurrentMethod().Name);
                Logger.Error(ex, MethodInfo.GetCurrentMethod().Name);
                throw;
            }
        }
        
        /// <summary>
        /// Returns the count of active rbRecOnEnabled rows over all FenbeVos. A result of 0 means
        /// either no such rows or a failed query, since errors are logged and mapped to 0.
        /// </summary>
        public int RecOnSendMail()
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    const string sp = "SELECT COUNT(Active) FROM UserEventsOptions WHERE Active=1 AND ControlName='rbRecOnEnabled'";
                    var cmd = CreateCommand(sp, connection);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return 0;
            }
        }

        /// <summary>
        /// Builds the parameter through the IDbCommand interface instead of AddWithValue. A null
        /// email is sent as an empty string.
        /// </summary>
        private static void AddNotificationEmailParameter(IDbCommand cmd, string email)
        {
            IDbDataParameter parameter = cmd.CreateParameter();
            parameter.ParameterName = "@email";
            parameter.Value = email ?? string.Empty;
            cmd.Parameters.Add(parameter);
        }
    }


}
