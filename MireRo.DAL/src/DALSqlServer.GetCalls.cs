/*
 * Reads call records from the Calls table into Call entities, either a single call by ID or a list
 * narrowed by optional ID filters. Each method opens its own connection from
 * GetConnectionString(null), runs one reader with CommandBehavior.CloseConnection, and maps each
 * row column by column. Nullable columns are given fallbacks: current time for dates, zero, empty
 * string or false. The list query is assembled as text with an optional TOP, optional AND filters
 * whose operators go through SafeFilterOperator, and an ORDER BY that is added only when it
 * matches a character pattern.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MireRo.Driver.DataAccess;
using MireRo.Resources;
using MireRo.ServerUtil;
using Entities = MireRo.Entities;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region CALLS

        /// <summary>
        /// Comparison operators accepted for the ID filters in GetCalls; any other input falls back
        /// to equality.
        /// </summary>
        private static readonly string[] AllowedFilterOperators = { "=", "<>", "!=", "<", ">", "<=", ">=" };

        private static string SafeFilterOperator(string filterOperator)
        {
            // A null operator is treated as empty, so it fails the lookup and yields " = ". For
            // example, " >= " trims to ">=" and is returned as " >= ", while "LIKE" returns " = ".
            var trimmed = (filterOperator ?? string.Empty).Trim();
            return AllowedFilterOperators.Contains(trimmed) ? " " + trimmed + " " : " = ";
        }

        /// <summary>
        /// Ottenimento di una chiamata mediante il relativo ID
        /// </summary>
        public Entities.Call GetCall(Int32 callID)
        {
            using (var sqlConnection = CreateConnection(GetConnectionString(null)))
            {
                sqlConnection.Open();

                var channelIndex = string.Empty;

                var cmd = CreateCommand(string.Format("SELECT * FROM Calls WHERE CallID = @CallID ", channelIndex), sqlConnection);
                cmd.Parameters.AddWithValue("CallID", callID);

                var result = new Entities.Call();

                // CloseConnection closes the connection when the reader closes, and the using
                // block disposes it as well.
                IDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                // Every row writes into the same object, so if several rows come back the last one
                // wins; if none do, the method returns a Call with default values rather than
                // null.
                while (dr.Read())
                {
                    result.CallID = Convert.ToInt32(dr["CallID"]);
                    result.ChannelID = Convert.ToInt32(dr["ChannelID"]);
                    result.ChannelName = Convert.ToString(dr["ChannelName"]);
                    result.ProviderName = Convert.ToString(dr["ProviderName"]);
                    // A null date becomes the local time at the moment of reading, not a stored
                    // value.
                    result.BeginDate = Convert.ToDateTime(dr["DtBegin"] is DBNull ? DateTime.Now : dr["DtBegin"]);
                    result.EndDate = Convert.ToDateTime(dr["DtEnd"] is DBNull ? DateTime.Now : dr["DtEnd"]);
                    result.DtmfDate = Convert.ToDateTime(dr["DtDtmf"] is DBNull ? DateTime.Now : dr["DtDtmf"]);
                    result.CallType = Convert.ToString(dr["Outgoing"]);
                    result.Identifier = Convert.ToString(dr["Dtmf"]);
                    result.Note = Convert.ToString(dr["Note"]);
                    result.FilePath = Convert.ToString((dr["FilePath"] is DBNull ? "" : dr["FilePath"]));
                    result.Completed = Convert.ToBoolean(dr["Completed"]);
                    // FilialCallID and Normalized get defaults when null, whereas Completed and
                    // FenbeVoID are converted directly.
                    result.FilialCallID = Convert.ToInt32(dr["FilialCallID"] is DBNull ? 0 : dr["FilialCallID"]);
                    result.FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]);
                    result.Normalized = Convert.ToBoolean(dr["Normalized"] is DBNull ? false : dr["Normalized"]);
                }

                return result;
            }
        }

        /// <summary>
        /// Ottenimento di una lista di chiamate con possibilità di limitare il numero degli elementi restituiti
        /// e filtrare per identificativo della chiamata.
        /// </summary>
        public IList<Entities.Call> GetCalls(Int32 maxRows = 0, Int32 callId = 0, Int32 channelId = 0, string orderBy = " CallID ASC ", string callIdFilterOperator = " = ", string channelIdFilterOperator = " = ")
        {
            using (var sqlConnection = CreateConnection(GetConnectionString(null)))
            {
                sqlConnection.Open();

                var cmdText = new StringBuilder();

                // TOP is emitted only for a positive maxRows; for example, 50 gives "SELECT TOP 50
                // *", while zero or a negative value returns all rows.
                cmdText.AppendLine(string.Format(" SELECT {0} * ", (maxRows > 0) ? "TOP " + maxRows : ""));
                cmdText.AppendLine(" FROM Calls ");
                // The always-true condition lets each optional filter begin with AND, whichever
                // filters are present.
                cmdText.AppendLine(" WHERE 1 = 1 ");

                // A filter is applied only for a positive ID, and the number is written into the
                // text. For example, callId 10 with ">" adds "AND CallID  >  10".
                if (callId > 0)
                    cmdText.AppendLine(string.Format(" AND CallID {0} {1} ", SafeFilterOperator(callIdFilterOperator), callId));

                if (channelId > 0)
                    cmdText.AppendLine(string.Format(" AND ChannelID {0} {1} ", SafeFilterOperator(channelIdFilterOperator), channelId));

                // orderBy is used only when it is non-blank and consists solely of word
                // characters, whitespace, commas, dots and square brackets. The default " CallID
                // ASC " passes, while "CallID-1" is dropped and the rows come back in no specified
                // order.
                if (!String.IsNullOrWhiteSpace(orderBy) && Regex.IsMatch(orderBy, @"^[\w\s,\.\[\]]+$"))
                    cmdText.AppendLine(string.Format(" ORDER BY {0}", orderBy));

                // The command carries no parameters, so every value is already in the text.
                var cmd = CreateCommand(cmdText.ToString(), sqlConnection);

                var result = new List<Entities.Call>();

                IDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                // Each row becomes a new entity, using the same column mapping and null fallbacks
                // as GetCall.
                while (dr.Read())
                {
                    result.Add(new Entities.Call()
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
                        FilePath = Convert.ToString((dr["FilePath"] is DBNull ? "" : dr["FilePath"])),
                        Completed = Convert.ToBoolean(dr["Completed"]),
                        FilialCallID = Convert.ToInt32(dr["FilialCallID"] is DBNull ? 0 : dr["FilialCallID"]),
                        FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]),
                        Normalized = Convert.ToBoolean(dr["Normalized"] is DBNull ? false : dr["Normalized"])
                    });
                }

                // If no rows match, the list is empty rather than null.
                return result;
            }
        }

        #endregion
    }
}
