/*
 * Saves ticket and CTI integration data to SQL Server and reads enabled channels for selection.
 * Each method opens its own connection through CreateConnection with GetConnectionString and
 * builds commands with CreateCommand; the dynamic variables mean member calls are resolved at run
 * time. No connection or transaction is shared between calls, so each statement commits on its
 * own.
 */
using System;
using MireRo.Entities;
using MireRo.RecUtils;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace MireRo.DAL
{
    public partial class DALSqlServer
    {
        #region Api

        /// <summary>
        /// Marcar um ticket como não utilizado (CtiCallID = -1)
        /// </summary>
        /// <param name="ticket">Ticket a marcar</param>
        /// <returns>Verdadeiro se o ticket foi atualizado</returns>
        public bool SaveTicketAsUnused(Ticket ticket)
        {
            using (dynamic connection = CreateConnection(GetConnectionString()))
            {
                connection.Open();
                dynamic command = CreateCommand("UPDATE Tickets SET CtiCallID = -1 WHERE ID = @TicketID", connection);

                command.Parameters.AddWithValue("TicketID", ticket.ID);

                var rows = (int)command.ExecuteNonQuery();

                // ExecuteNonQuery returns the affected row count, so this is false when no ticket
                // has that ID; exceptions are not caught here.
                return rows > 0;
            }
        }

        /// <summary>
        /// Gravar as regras de integração para o CTI
        /// </summary>
        /// <param name="ctiTicketIntegrationRules">Regras a gravar</param>
        /// <returns>Verdadeiro se todas as regras foram gravadas</returns>
        public bool SaveCtiTicketIntegrationRules(CtiTicketIntegrationRules ctiTicketIntegrationRules)
        {
            try
            {
                using (dynamic connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();

                    var rules = ctiTicketIntegrationRules.GetRules();

                    foreach (var rule in rules)
                    {
                        var sqlBuilder = new StringBuilder();
                        // Upsert keyed by Name plus ImportID: an existing pair has its Value
                        // replaced, otherwise a row is inserted, so saving the same rules twice
                        // adds no duplicates.
                        sqlBuilder.AppendLine("IF EXISTS (select 1 from CtiTicketIntegrationRules where Name = @Name AND ImportID = @ImportID)");
                        sqlBuilder.AppendLine("\tUPDATE CtiTicketIntegrationRules SET [Value] = @Value WHERE [Name] = @Name AND ImportID = @ImportID;");
                        sqlBuilder.AppendLine("ELSE");
                        sqlBuilder.AppendLine("\tINSERT INTO CtiTicketIntegrationRules (ImportID, [Name], [Value]) VALUES (@ImportID, @Name, @Value);");

                        dynamic command = CreateCommand(sqlBuilder.ToString(), connection);

                        // Both key and value are stored as text via ToString.
                        command.Parameters.AddWithValue("Name", rule.Key.ToString());
                        command.Parameters.AddWithValue("ImportID", ctiTicketIntegrationRules.CtiImportID);
                        command.Parameters.AddWithValue("Value", rule.Value.ToString());

                        command.ExecuteNonQuery();
                    }
                }

                // True only after every rule ran; an empty rule set also yields true.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false, but rules written before the
                // failure stay saved because there is no transaction.
                Logger.Error(ex, "SaveIntegrationRules");
                return false;
            }
        }

        /// <summary>
        /// Obter a lista de canais ativos para seleção
        /// </summary>
        /// <returns>Um DataSet com colunas ID, Canal Nº, Gravador, Nome.</returns>
        public DataSet GetChannelsForSelect()
        {
            StringBuilder select = new StringBuilder();

            // The shown channel number is the stored Channel plus one, so a stored 3 appears as 4.
            select.AppendLine("SELECT c.ChannelID AS [ID], c.Channel + 1 AS [Canal Nº], p.Name AS [Gravador], c.Name AS [Nome]");
            select.AppendLine("  FROM Channels c INNER JOIN Providers p ");
            // Matching on FenbeVoID as well keeps a channel from pairing with a provider that has
            // the same ProviderID under a different FenbeVoID.
            select.AppendLine(" \t\t\t\t\tON c.ProviderID = p.ProviderID AND c.FenbeVoID = p.FenbeVoID");
            select.AppendLine(" WHERE p.Active = 1 AND c.Enabled = 1");

            using (dynamic connection = CreateConnection(GetConnectionString()))
            {
                connection.Open();

                dynamic command = CreateCommand(String.Format(select.ToString()), connection);

                using (dynamic reader = command.ExecuteReader())
                {
                    var dataSet = new DataSet();
                    // Rows are copied into an in-memory table named "Channels", so the DataSet
                    // stays usable after the reader and connection are disposed.
                    dataSet.Load(reader, LoadOption.PreserveChanges, "Channels");

                    return dataSet;
                }
            }
        }

        #endregion
    }
}
