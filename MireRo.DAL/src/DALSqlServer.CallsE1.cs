/*
 * Queries E1 calls with optional filters and maps each row to a Call, and also reports the latest
 * ticket time in CtiTickets. GetCallsE1 builds its WHERE clause from fixed conditions plus one
 * optional condition per argument. Numeric and date values are written into the SQL text, while
 * the provider, channel and DTMF strings go through a dictionary of named parameters bound after
 * the command is created. Only calls starting at or after the earliest CtiTickets CallDateTime are
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.Resources;
using MireRo.ServerUtil.Enumeradores;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    /// <summary>
    /// Classe responsável por prover acesso a dados do SQL Server.
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Retorna as ligações E1 que atendem aos filtros informados.
        /// </summary>
        /// <param name="ticketStatus">Se a ligação tem ticket ou não.</param>
        /// <param name="callType">Saída (Ramal -> Rede) ou entrada (Rede -> Ramal)</param>
        /// <param name="dtmf">Os dígitos dtmf</param>
        /// <param name="channelId">ID do canal</param>
        /// <param name="providerName">Nome da operadora</param>
        /// <param name="channelName">Nome do canal</param>
        /// <param name="dtInicial">Data inicial</param>
        /// <param name="dtFinal">Data final</param>
        /// <param name="callStatus">Se a ligação está completa ou não</param>
        /// <returns></returns>
        public List<Call> GetCallsE1(TicketStatus ticketStatus = TicketStatus.TodosMenosEstorno, CallType callType = CallType.TODOS, 
            string dtmf = "", int channelId = -1, string providerName = "", string channelName = "", 
            DateTime? dtInicial = null, DateTime? dtFinal = null, CallStatus callStatus = CallStatus.TODOS)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(" C.* ");
            sb.Append("FROM ");
            sb.Append(" Calls C ");
            sb.Append("     INNER JOIN Channels CH ON (C.ChannelID = CH.ChannelID) ");
            sb.Append("     INNER JOIN Providers P ON (CH.ProviderID = P.ProviderID) ");
            sb.Append("WHERE ");
            // 1 = 1 lets every later condition start with AND, whichever optional ones are added.
            sb.Append("1 = 1 ");

            // Apenas E1
            sb.Append(" AND P.ProviderID IN ((SELECT  ");
            sb.Append("                         ProviderID  ");
            sb.Append("                       FROM  ");
            sb.Append("                         Providers  ");
            sb.Append("                       WHERE  ");
            sb.Append("                         LTRIM(RTRIM(Model)) = 'E1')) ");

            // Apenas ligações válidas
            sb.Append(" AND C.DtEnd > C.DtBegin ");
            sb.Append(" AND C.DtBegin >= (SELECT MIN(CallDateTime) FROM CtiTickets) ");

            switch (ticketStatus)
            {
                case TicketStatus.ComTicket:
                    sb.Append(" AND EXISTS(SELECT NULL FROM CtiCalls CC WHERE CC.CallID = C.CallID) ");
                    break;
                case TicketStatus.SemTicket:
                    sb.Append(" AND NOT EXISTS(SELECT NULL FROM CtiCalls CC WHERE CC.CallID = C.CallID) ");
                    break;
            }

            switch (callType)
            {
                case CallType.ENTRADA:
                    sb.Append(" AND Outgoing = 0 ");
                    break;
                case CallType.SAIDA:
                    sb.Append(" AND Outgoing = 1 ");
                    break;
            }

            var parametros = new Dictionary<string, object>();

            // channelId is an int written straight into the text; 0 or a negative value, such as
            // the default -1, skips the filter.
            if (channelId > 0)
                sb.AppendFormat(" AND C.ChannelID = {0} ", channelId);

            // Text filters test exact equality against trimmed column values, so partial names do
            // not match; whitespace-only arguments are ignored.
            if (!string.IsNullOrWhiteSpace(providerName))
            {
                sb.Append(" AND LTRIM(RTRIM(C.ProviderName)) = @ProviderName ");
                parametros.Add("@ProviderName", providerName);
            }

            if (!string.IsNullOrWhiteSpace(channelName))
            {
                sb.Append(" AND LTRIM(RTRIM(C.ChannelName)) = @ChannelName ");
                parametros.Add("@ChannelName", channelName);
            }

            if (!string.IsNullOrWhiteSpace(dtmf))
            {
                sb.Append(" AND LTRIM(RTRIM(Dtmf)) = @Dtmf ");
                parametros.Add("@Dtmf", dtmf);
            }

            // Dates are inlined as yyyy-MM-dd HH:mm:ss with fractions dropped, and the start bound
            // applies to DtBegin and the end bound to DtEnd. For example, an end of 14:30:15.750
            // becomes 14:30:15.
            if (dtInicial.HasValue)
            {
                sb.AppendFormat(" AND DtBegin >= '{0}' ", Convert.ToDateTime(dtInicial).ToString("yyyy-MM-dd HH:mm:ss"));
            }
            if (dtFinal.HasValue)
            {
                sb.AppendFormat(" AND DtEnd <= '{0}' ", Convert.ToDateTime(dtFinal).ToString("yyyy-MM-dd HH:mm:ss"));
            }

            switch (callStatus)
            {
                case CallStatus.Complet:
                    sb.AppendFormat(" AND Completed = {0} ", 1);
                    break;
                case CallStatus.NotComplet:
                    sb.AppendFormat(" AND Completed = {0} ", 0);
                    break;
            }

            sb.Append(" ORDER BY ");
            sb.Append("  C.DtBegin ");
            using (var con = CreateConnection(GetConnectionString()))
            {
                con.Open();
                var cmd = CreateCommand(sb.ToString(), con);
                foreach (var parametro in parametros)
                {
                    var param = cmd.CreateParameter();
                    param.ParameterName = parametro.Key;
                    param.Value = parametro.Value;
                    cmd.Parameters.Add(param);
                }
                var ligacoes = new List<Call>();
                IDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    // NULL dates become DateTime.Now, FilePath becomes an empty string,
                    // FilialCallID becomes 0 and Normalized becomes false. Outgoing is kept as
                    // text in CallType and Dtmf goes to Identifier.
                    ligacoes.Add(new Call
                    {
                        CallID = Convert.ToInt32(dr["CallID"]),
                        ChannelID = Convert.ToInt32(dr["ChannelID"]),
                        ChannelName = Convert.ToString(dr["ChannelName"]),
                        ProviderName = Convert.ToString(dr["ProviderName"]),
                        BeginDate = Convert.ToDateTime(dr["DtBegin"] is DBNull ? DateTime.Now : dr["DtBegin"]),
                        EndDate = Convert.ToDateTime(dr["DtEnd"] is DBNull ? DateTime.Now : dr["DtEnd"]),
                        DtmfDate = Convert.ToDateTime(dr["DtDtmf"] is DBNull ? DateTime.Now : dr["DtDtmf"]),
                        CallType = Convert.ToString(dr["Outgoing"]),
                        Identifier = Convert.ToString(dr["Dtmf"]),
                        Note = Convert.ToString(dr["Note"]),
                        FilePath = Convert.ToString(dr["FilePath"] is DBNull ? "" : dr["FilePath"]),
                        Completed = Convert.ToBoolean(dr["Completed"]),
                        FilialCallID = Convert.ToInt32(dr["FilialCallID"] is DBNull ? 0 : dr["FilialCallID"]),
                        FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]),
                        Normalized = Convert.ToBoolean(dr["Normalized"] is DBNull ? false : dr["Normalized"])
                    });

                }
                return ligacoes;
            }
        }

        /// <summary>
        /// Retorna a data/hora do último ticket registrado
        /// </summary>
        /// <returns></returns>
        public DateTime GetLastTicketCallDateTime()
        {
            try
            {
                // With no tickets MAX is NULL and ISNULL substitutes an empty string, which SQL
                // Server converts to its base datetime rather than NULL. DateTime.MinValue is
                // returned only when the query fails, after the message is logged.
                string sql = @"SELECT ISNULL(MAX(CallDateTime), '') AS CallDateTime FROM CtiTickets";
                using (var con = CreateConnection(GetConnectionString()))
                {
                    con.Open();
                    var cmd = CreateCommand(sql, con);
                    return Convert.ToDateTime(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.SaveLog(ex.Message, "E1");
                return DateTime.MinValue;
            }
        }
    }
}
