/*
 * Reads call tickets from the CtiTickets table into Ticket objects for the DALSqlServer data
 * layer. GetTickets builds a SELECT whose WHERE clause gains one condition for each filter
 * supplied, then binds a parameter for each filter it added. GetTicketsByTrunkIdAndGreaterThanID
 * runs a fixed query for the tickets that follow a given ticket on the same trunk. Both methods
 * open a connection through CreateConnection and GetConnectionString, map each reader row to a
 * Ticket, log and skip rows that fail to convert, and return the list in query order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.ServerUtil.Enumeradores;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Retorna uma coleção de chamados de acordo com os parametros passados.
        /// </summary>
        /// <param name="ticketStatus">[Opcional] Status de tratamento do chamado. Se não informado, retorna todos.</param>
        /// <param name="callType">[Opcional] Tipo da chamada. Se não informado, retorna todos.</param>
        /// <param name="CallerId">[Opcional] Ramal de origem.</param>
        /// <param name="DtInicial">[Opcional] Data inicial da chamada.</param>
        /// <param name="DtFinal">[Opcional] Data final da chamada.</param>
        public List<Ticket> GetTickets(TicketStatus ticketStatus = TicketStatus.Todos, CallType callType = CallType.Todos, string CallerId = "",
            DateTime? DtInicial = null, DateTime? DtFinal = null, DateTime? DurationInicial = null, DateTime? DurationFinal = null, string TicketSourceFile = "")
        {
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.Append("SELECT ");
            sbSQL.Append(" CT.* ");
            sbSQL.Append("FROM ");
            sbSQL.Append(" CtiTickets CT ");
            sbSQL.Append("WHERE ");
            // The constant true condition lets every optional filter below begin with AND,
            // whichever filters come before it.
            sbSQL.Append("1 = 1 ");

            //Tratamento pelo operador
            switch (ticketStatus)
            {
                case TicketStatus.Tratado:
                    sbSQL.Append(" AND EXISTS(SELECT NULL FROM CtiCalls CC WHERE CC.TicketID = CT.ID) ");
                    break;
                case TicketStatus.NaoTratado:
                    sbSQL.Append(" AND NOT EXISTS(SELECT NULL FROM CtiCalls CC WHERE CC.TicketID = CT.ID) ");
                    break;
                case TicketStatus.Todos:
                    //Não faz nada!
                    break;
            }

            //Tipo de chamada
            switch (callType)
            {
                case CallType.Incoming:
                    // CallType is trimmed on both sides before the comparison, so stored values
                    // with padding still match. A callType other than Incoming or Outgoing adds no
                    // condition.
                    sbSQL.Append(" AND LTRIM(RTRIM(CallType)) = 'Incoming' ");
                    break;
                case CallType.Outgoing:
                    sbSQL.Append(" AND LTRIM(RTRIM(CallType)) = 'Outgoing' ");
                    break;
            }

            //Para o caso do ramal do operador
            if (!string.IsNullOrWhiteSpace(CallerId))
                sbSQL.Append(" AND LTRIM(RTRIM(CallerID)) = @CallerId ");

            //Para dar filtro de data
            if (DtInicial.HasValue && DtFinal.HasValue)
            {
                // BETWEEN includes both ends, so a call exactly at DtFinal is returned. With only
                // one bound supplied, the range stays open on the other side.
                sbSQL.Append(" AND CallDateTime BETWEEN @DtInicial AND @DtFinal ");
            }
            else if (DtInicial.HasValue)
            {
                sbSQL.Append(" AND CallDateTime >= @DtInicial ");
            }
            else if (DtFinal.HasValue)
            {
                sbSQL.Append(" AND CallDateTime <= @DtFinal ");
            }

            if (DurationInicial.HasValue && DurationFinal.HasValue)
            {
                // Duration bounds arrive as DateTime values, and only their time of day is used,
                // as bound further down.
                sbSQL.Append(" AND Duration BETWEEN @DurationInicial AND @DurationFinal ");
            }
            else if (DurationInicial.HasValue)
            {
                sbSQL.Append(" AND Duration >= @DurationInicial ");
            }
            else if (DurationFinal.HasValue)
            {
                sbSQL.Append(" AND Duration <= @DurationFinal ");
            }

            if (!string.IsNullOrWhiteSpace(TicketSourceFile))
            {
                // The value is bound as given, so it matches by pattern only if the caller puts
                // LIKE wildcards in it. Without wildcards it behaves as an exact match.
                sbSQL.Append(" AND TicketSourceFile LIKE @TicketSourceFile");
            }

            //Ordenando por data da criação do chamado
            sbSQL.Append(" ORDER BY ");
            sbSQL.Append("  CT.CallDateTime ");

            using (var connection = CreateConnection(GetConnectionString()))
            {
                connection.Open();
                var command = CreateCommand(sbSQL.ToString(), connection);

                if (!string.IsNullOrWhiteSpace(CallerId))
                    command.Parameters.AddWithValue("@CallerId", CallerId);
                if (DtInicial.HasValue)
                    command.Parameters.AddWithValue("@DtInicial", Convert.ToDateTime(DtInicial).ToString("yyyy-MM-dd HH:mm:ss"));
                if (DtFinal.HasValue)
                    command.Parameters.AddWithValue("@DtFinal", Convert.ToDateTime(DtFinal).ToString("yyyy-MM-dd HH:mm:ss"));
                if (DurationInicial.HasValue)
                    command.Parameters.AddWithValue("@DurationInicial", Convert.ToDateTime(DurationInicial).ToString("HH:mm:ss"));
                if (DurationFinal.HasValue)
                    command.Parameters.AddWithValue("@DurationFinal", Convert.ToDateTime(DurationFinal).ToString("HH:mm:ss"));
                if (!string.IsNullOrWhiteSpace(TicketSourceFile))
                    command.Parameters.AddWithValue("@TicketSourceFile", TicketSourceFile);

                var tickets = new List<Ticket>();
                // CloseConnection makes closing the reader close the connection too. The using
                // block also disposes the connection when the method returns.
                IDataReader oDataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
                while (oDataReader.Read())
                {
                    try
                    {
                        // DialledNumber is filled from the CallerID column. A null CallDateTime is
                        // replaced with the current time, while a null Duration fails the TimeSpan
                        // cast and sends the row to the catch below.
                        var ticket = new Ticket
                        {
                            ID = Convert.ToInt32(oDataReader["ID"]),
                            DialledNumber = Convert.ToString(oDataReader["CallerID"]),
                            Extension = Convert.ToString(oDataReader["Extension"]),
                            CallDateTime = Convert.ToDateTime(oDataReader["CallDateTime"] is System.DBNull ? System.DateTime.Now : oDataReader["CallDateTime"]),
                            Duration = (TimeSpan)oDataReader["Duration"],
                            CallType = Convert.ToString(oDataReader["CallType"]),
                            TrunkID = Convert.ToString(oDataReader["TrunkID"]),
                            TrunkType = Convert.ToString(oDataReader["TrunkType"]),
                            TicketSourceFile=oDataReader["TicketSourceFile"].ToString(),
                            NewNameTicketFile=oDataReader["NewNameTicketFile"].ToString(),
                            DtImported = Convert.ToDateTime(oDataReader["DtImported"])
                        };
                        tickets.Add(ticket);
                    }
                    catch (Exception ex)
                    {
                        // A row that fails any conversion is logged and left out. The list can
                        // therefore hold fewer tickets than the query returned rows, and no
                        // exception from the mapping reaches the caller.
                        Logger.Error(ex, "GetTickets");
                    }
                }
                return tickets;
            }
        }


        public IList<Ticket> GetTicketsByTrunkIdAndGreaterThanID(string trunkID)
        {
            var sbSQL = new StringBuilder();
            // The argument is used as a ticket ID. The subquery finds that ticket's TrunkID, and
            // the outer query returns the later tickets on the same trunk, those with a higher ID,
            // in ascending ID order. If no ticket has that ID, the subquery yields NULL, nothing
            // matches, and an empty list is returned.
            sbSQL.AppendLine("SELECT * FROM CtiTickets WHERE TrunkID =");
            sbSQL.AppendLine(" (select TrunkID from CtiTickets where ID = @TrunkID)");
            sbSQL.AppendLine("   AND ID > @TrunkID ORDER BY ID");

            using (var connection = CreateConnection(GetConnectionString()))
            {
                connection.Open();
                var command = CreateCommand(sbSQL.ToString(), connection);
                // The argument is trimmed before binding, so input such as " 42 " is sent as "42".
                command.Parameters.AddWithValue("TrunkID", trunkID.Trim());

                var tickets = new List<Ticket>();
                IDataReader oDataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
                while (oDataReader.Read())
                {
                    try
                    {
                        // Unlike GetTickets, this mapping leaves TicketSourceFile,
                        // NewNameTicketFile and DtImported at the values Ticket gives them by
                        // default.
                        var ticket = new Ticket
                        {
                            ID = Convert.ToInt32(oDataReader["ID"]),
                            DialledNumber = Convert.ToString(oDataReader["CallerID"]),
                            Extension = Convert.ToString(oDataReader["Extension"]),
                            CallDateTime = Convert.ToDateTime(oDataReader["CallDateTime"] is DBNull ? DateTime.Now : oDataReader["CallDateTime"]),
                            Duration = (TimeSpan)oDataReader["Duration"],
                            CallType = Convert.ToString(oDataReader["CallType"]),
                            TrunkID = Convert.ToString(oDataReader["TrunkID"]),
                            TrunkType = Convert.ToString(oDataReader["TrunkType"])
                        };
                        tickets.Add(ticket);
                    }
                    catch (Exception ex)
                    {
                        // Conversion failures here are logged under the GetTickets tag, so log
                        // entries from both methods share the same label.
                        Logger.Error(ex, "GetTickets");
                    }
                }
                return tickets;
            }
        }

    }
}
