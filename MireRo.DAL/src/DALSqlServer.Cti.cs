/*
 * Writes CTI data and assembles the provider tree. SaveTicket inserts one ticket into CtiTickets,
 * optionally skipping duplicates. SaveCtiCalls links a batch of tickets to one call in CtiCalls
 * with a single statement; both save methods log failures and return false.
 * GetProvidersAndItsChannels merges audio and E1 providers and fills each one with its channels
 * through GetChannelsByProvider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Grava um bilhete em CtiTickets.
        /// </summary>
        /// <param name="checkDuplicated">Não grava se já existe bilhete com o mesmo ramal, número, data e duração.</param>
        /// <returns>true se o bilhete foi gravado</returns>
        public bool SaveTicket(Ticket ticket, string ticketSourceFile, string newNameTicketFile, bool checkDuplicated)
        {
            // Uses INSERT ... SELECT rather than VALUES so a WHERE clause can be appended for the
            // duplicate check.
            var sql = new StringBuilder();
            sql.AppendLine("INSERT INTO CtiTickets (Extension, CallerID, CallDateTime, CallType, Duration, TrunkID, TrunkType,");
            sql.AppendLine("            TicketSourceFile, NewNameTicketFile, DtImported)");
            sql.AppendLine("SELECT @Extension, @CallerID, @CallDateTime, @CallType, @Duration, @TrunkID, @TrunkType,");
            sql.AppendLine("       @TicketSourceFile, @NewNameTicketFile, @DtImported");
            if (checkDuplicated)
            {
                // The match uses only Extension, CallerID, CallDateTime and Duration. Since =
                // never matches NULL in SQL, a ticket with a null Extension or DialledNumber is
                // never treated as a duplicate.
                sql.AppendLine(" WHERE NOT EXISTS (SELECT 1 FROM CtiTickets WHERE Extension = @Extension AND CallerID = @CallerID");
                sql.AppendLine("       AND CallDateTime = @CallDateTime AND Duration = @Duration)");
            }

            try
            {
                using (dynamic conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();

                    dynamic cmd = CreateCommand(sql.ToString(), conn);
                    cmd.Parameters.AddWithValue("Extension", (object)ticket.Extension ?? DBNull.Value);
                    // The CallerID column is filled from the ticket's DialledNumber; null
                    // reference values are sent as DBNull.
                    cmd.Parameters.AddWithValue("CallerID", (object)ticket.DialledNumber ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("CallDateTime", ticket.CallDateTime);
                    cmd.Parameters.AddWithValue("CallType", (object)ticket.CallType ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("Duration", ticket.Duration);
                    cmd.Parameters.AddWithValue("TrunkID", (object)ticket.TrunkID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("TrunkType", (object)ticket.TrunkType ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("TicketSourceFile", (object)ticketSourceFile ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("NewNameTicketFile", (object)newNameTicketFile ?? DBNull.Value);
                    // DtImported is this server's local time when the insert runs.
                    cmd.Parameters.AddWithValue("DtImported", DateTime.Now);

                    // Zero affected rows, which is what happens when the duplicate check skips the
                    // row, returns false just as an error does.
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SaveTicket");
            }
            return false;
        }

        /// <summary>
        /// Grava em CtiCalls os bilhetes integrados a uma chamada, todos num só comando.
        /// </summary>
        /// <returns>true se foram gravados</returns>
        public bool SaveCtiCalls(Call call, IList<CtiCall> ctiCalls)
        {
            var sql = new StringBuilder();
            sql.AppendLine("INSERT INTO CtiCalls (FenbeVoID, CallID, TicketID, Extension, DialledNumber, CallDateTime, Duration, CallType)");

            try
            {
                using (dynamic conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();

                    // Parameters are added while the text is built, so the command starts with
                    // empty text and CommandText is set only after the loop.
                    dynamic cmd = CreateCommand("", conn);
                    cmd.Parameters.AddWithValue("FenbeVoID", call.FenbeVoID);
                    cmd.Parameters.AddWithValue("CallID", call.CallID);

                    for (int i = 0; i < ctiCalls.Count; i++)
                    {
                        // Each ticket adds one SELECT whose parameter names carry its index. With
                        // two tickets the text reads INSERT ... SELECT @FenbeVoID, @CallID,
                        // @TicketID0, ... UNION ALL SELECT @FenbeVoID, @CallID, @TicketID1, ....
                        // Every row shares FenbeVoID and CallID from the call.
                        sql.AppendFormat("{0} SELECT @FenbeVoID, @CallID, @TicketID{1}, @Extension{1}, @DialledNumber{1}, @CallDateTime{1}, @Duration{1}, @CallType{1}{2}",
                            i == 0 ? "" : " UNION ALL", i, Environment.NewLine);

                        cmd.Parameters.AddWithValue("TicketID" + i, ctiCalls[i].TicketID);
                        cmd.Parameters.AddWithValue("Extension" + i, (object)ctiCalls[i].Extension ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("DialledNumber" + i, (object)ctiCalls[i].DialledNumber ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("CallDateTime" + i, ctiCalls[i].CallDateTime);
                        cmd.Parameters.AddWithValue("Duration" + i, ctiCalls[i].Duration);
                        cmd.Parameters.AddWithValue("CallType" + i, (object)ctiCalls[i].CallType ?? DBNull.Value);
                    }

                    cmd.CommandText = sql.ToString();
                    // As one statement, the rows are inserted together or not at all. An empty
                    // ctiCalls leaves the INSERT without a SELECT, so the command fails, the error
                    // is logged and false is returned.
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SaveCtiCalls");
            }
            return false;
        }

        /// <summary>
        /// Retorna os provedores ativos (E1 ou não) com os seus canais.
        /// </summary>
        public IList<Provider> GetProvidersAndItsChannels()
        {
            try
            {
                IList<Provider> providers = new List<Provider>();
                // The reader from GetAudioProviders is disposed before the E1 providers are read.
                using (IDataReader reader = GetAudioProviders())
                {
                    while (reader.Read())
                    {
                        providers.Add(new Provider
                        {
                            FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                            ProviderID = Convert.ToInt32(reader["ProviderID"]),
                            Name = Convert.ToString(reader["Name"]),
                            Model = Convert.ToString(reader["Model"]),
                            IP = Convert.ToString(reader["IP"]),
                            Active = Convert.ToBoolean(reader["Active"])
                        });
                    }
                }

                // E1 providers are appended after the audio ones without any duplicate check.
                foreach (Provider provider in GetE1Providers())
                    providers.Add(provider);

                // Runs one query per provider; a provider whose FenbeVoID is below 1 gets the
                // channels of this instance's FenbeVoID, by the fallback in GetChannelsByProvider.
                foreach (Provider provider in providers)
                    provider.Channels = GetChannelsByProvider(provider.FenbeVoID, provider.ProviderID);

                return providers;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // Unlike the save methods above, this method passes errors on to the caller after
                // logging them.
                throw;
            }
        }
    }
}
