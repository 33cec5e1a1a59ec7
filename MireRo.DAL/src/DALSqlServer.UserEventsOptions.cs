/*
 * Reads user-event options and notification email addresses from SQL Server through ADO.NET for
 * the DALSqlServer partial class. Each method builds its SQL, opens its own connection from
 * CreateConnection and GetConnectionString, and reads with CommandBehavior.CloseConnection.
 * Results come back either as mapped UserEventsOption objects or as a DataSet with a named table.
 * Any exception is logged through Logger and rethrown with `throw;`, so callers still see the
 * original error and stack trace.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.Entities;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Returns every UserEventsOptions row whose UserEventID equals the argument, or an empty
        /// list when none match. Convert.ToString turns a DBNull Name or ControlName into an empty
        /// string.
        /// </summary>
        public List<UserEventsOption> GetUserEventsOptions(int userEventsID)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();

                    var command = CreateCommand("SELECT FenbeVoID, ID, UserEventID, Name, Active, ControlName " +
                                                 " FROM UserEventsOptions" +
                                                 " WHERE UserEventID =  @UserEventID ", connection);

                    command.Parameters.AddWithValue("UserEventID", userEventsID);

                    var list = new List<UserEventsOption>();
                    // The whole list is read before the method returns. The using block then
                    // closes the connection, which does not cut off any rows.
                    IDataReader dr = command.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        list.Add(new UserEventsOption() {
                            ID = Convert.ToInt32(dr["ID"]),
                            FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]),
                            UserEventID = Convert.ToInt32(dr["UserEventID"]),
                            Name = Convert.ToString(dr["Name"]),
                            ControlName = Convert.ToString(dr["ControlName"]),
                            Active = Convert.ToBoolean(dr["Active"])
                        });
                    }

                    return list;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        /// <summary>
        /// Lists each event with every one of its active options, using the column aliases Evento
        /// and Status.
        /// </summary>
        public System.Data.DataSet GetUserEventsActive()
        {
            // The join needs both UserEventID and FenbeVoID to match, so an option only pairs with
            // an event carrying the same FenbeVoID. _eventsIdNotToList is pasted into the SQL text
            // as it stands, so it must already be a list that SQL Server accepts inside NOT IN
            // (...).
            string query =
                "SELECT ue.Name AS [Evento], uo.Name AS [Status], ue.FenbeVoID " +
                " FROM UserEvents ue " +
                "         INNER JOIN UserEventsOptions uo " +
                "             ON ue.UserEventID = uo.UserEventID " +
                "and ue.FenbeVoID = uo.FenbeVoID" +
                " WHERE uo.Active = 1" +
                " AND ue.UserEventID NOT IN (" + _eventsIdNotToList + ") " +
                " ORDER BY ue.UserEventID";

            try
            {
                var ds = new System.Data.DataSet();

                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();

                    // ReSharper disable once PossibleNullReferenceException
                    var command = CreateCommand(query, connection);

                    // Callers find the rows under the table name "UserEventsOptions", not under
                    // the name of the SQL source.
                    ds.Load(command.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "UserEventsOptions");
                }

                return ds;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Verificação de eventos ativos");
                throw;
            }
        }

        /// <summary>
        /// Busca email para envio de notificação do sistema ao email
        /// </summary>
        /// <param name="emailtToFind">Quando não informado então nenhum filtro será usado</param>
        public System.Data.DataSet GetEmailRecebimentoNotificacoes(string emailtToFind = "")
        {
            try
            {
                // The first SELECT reads users and leaves out any user whose trimmed Email is
                // empty.
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT ");
                sql.Append("     U.Email AS [Email], 'Cadastro de usuário' AS [Origem], 'Users' AS [Source], U.UserID AS [ID] ");
                sql.Append(" FROM ");
                sql.Append("     Users U ");
                sql.Append(" WHERE ");
                sql.Append("    LEN(LTRIM(RTRIM(U.Email))) > 0 ");


                // With a search value, a user matches on trimmed lowercased Email or UserName, and
                // the opt-in flag is ignored. Without one, only users with ReceberEmailNotificacao
                // = 1 are listed.
                if (!string.IsNullOrWhiteSpace(emailtToFind))
                        sql.Append(" AND (LOWER(LTRIM(RTRIM(U.Email))) = @EmailToFind OR LOWER(LTRIM(RTRIM(U.UserName))) = LOWER(LTRIM(RTRIM(@EmailToFind))))");
                else
                    sql.Append(" AND U.ReceberEmailNotificacao = 1 ");

                // UNION ALL keeps duplicates. An address found in both Users and Config comes back
                // twice, told apart by Source and ID.
                sql.Append(" UNION ALL ");
                sql.Append(" SELECT ");
                sql.Append("     Value AS [Email], 'Cadastro manual' AS [Origem], 'Config' AS [Source], C.ConfigID AS [ID] ");
                sql.Append(" FROM ");
                sql.Append("     Config C ");
                sql.Append(" WHERE ");
                // Config entries are matched by name regardless of case or surrounding spaces.
                // With no search value, every such entry is returned.
                sql.Append(" UPPER(LTRIM(RTRIM(Name))) = 'RECEBE_EMAIL_NOTIFICACAO_SISTEMA' ");
                if (!string.IsNullOrWhiteSpace(emailtToFind))
                    sql.Append(" AND LOWER(LTRIM(RTRIM(C.Value))) = @EmailToFind ");


                var ds = new System.Data.DataSet();

                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();

                    // ReSharper disable once PossibleNullReferenceException
                    var command = CreateCommand(sql.ToString(), connection);

                    // The parameter is added under the same test that appends @EmailToFind. For
                    // example, "  " counts as no filter, so neither the clause nor the parameter
                    // is added.
                    if (!string.IsNullOrWhiteSpace(emailtToFind))
                        command.Parameters.AddWithValue("EmailToFind", emailtToFind);

                    ds.Load(command.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "EmailRecebimentoNotificacoes");
                }

                return ds;
            }
            catch (Exception ex)
            {
                // The message goes to SaveLog and the full exception to Error before the exception
                // is rethrown.
                Logger.SaveLog(ex.Message, "GetEmailRecebimentoNotificacoes");
                Logger.Error(ex, "GetEmailRecebimentoNotificacoes");
                throw;
            }
        }
    }
}
