/*
 * Reads calls that have CTI records linked to them, and the highest call and ticket IDs already
 * stored in CtiCalls. GetCallsForCti builds its SQL text from the optional ID range, row limit and
 * ordering. It filters by the instance's FenbeVoID and maps each row to a Call.
 * GetLastCallIDAndTicketIDIntegrated returns both maxima in one CtiCall, with -1 for a maximum
 * that is NULL.
 */
using MireRo.Driver.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;


namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Allows only letters, digits, underscore, space, comma, dot and square brackets, so text
        /// appended as orderBy cannot carry quotes, semicolons or parentheses; the empty string
        /// also matches.
        /// </summary>
        private static readonly Regex SafeOrderBy = new Regex(@"^[A-Za-z0-9_ ,\.\[\]]*$");

        /// <summary>
        /// Zero means no bound for either ID and no row limit. orderBy is appended verbatim, so it
        /// must hold the whole clause, e.g. "ORDER BY C.CallID DESC". Text that fails SafeOrderBy
        /// is dropped without notice and the rows come back in no set order.
        /// </summary>
        public IList<MireRo.Entities.Call> GetCallsForCti(int initialCallID = 0, int finalCallID = 0, int qtToGet = 0, string orderBy = "")
        {
            var retValue = new List<MireRo.Entities.Call>();
            var sql = new StringBuilder();

            try
            {
                // qtToGet = 50 produces "SELECT TOP 50 C.*"; zero or a negative value leaves the
                // row count open.
                sql.AppendFormat(" SELECT {0} C.* ", (qtToGet > 0) ? string.Format("TOP {0}", qtToGet) : "");
                sql.Append(" FROM Calls C ");
                sql.Append(" WHERE ");
                // EXISTS keeps only calls with at least one CtiCalls row, and yields each such
                // call once however many CtiCalls rows point to it.
                sql.Append("     EXISTS(SELECT NULL FROM CtiCalls CC WHERE CC.CallID = C.CallID) ");
                sql.Append("     AND 1 = 1 ");
                sql.Append("     AND C.FenbeVoID = @FenbeVoID");

                // The ID values are ints, so formatting them into the text adds only digits. Both
                // bounds give an inclusive range, e.g. 100 and 200 keep CallIDs 100 through 200;
                // one bound alone gives an open-ended range.
                if (initialCallID > 0 && finalCallID > 0) { sql.AppendFormat(" AND C.CallID BETWEEN {0} AND {1} ", initialCallID, finalCallID); }
                else if (initialCallID > 0) { sql.AppendFormat(" AND C.CallID >= {0}", initialCallID); }
                else if (finalCallID > 0) { sql.AppendFormat(" AND C.CallID <= {0}", finalCallID); }
                if (!string.IsNullOrWhiteSpace(orderBy) && SafeOrderBy.IsMatch(orderBy)) sql.AppendFormat(" {0} ", orderBy);

                var conn = CreateConnection(GetConnectionString());
                using (conn)
                {
                    conn.Open();

                    var cmd = CreateCommand(sql.ToString(), conn);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    // CloseConnection ties the connection to the reader, and the using block
                    // disposes the connection once the loop ends.
                    IDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        // NULL begin, end or DTMF dates become the current local time, a NULL
                        // FilePath becomes "", a NULL FilialCallID becomes 0 and a NULL Normalized
                        // becomes false. A NULL in CallID, ChannelID, Completed or FenbeVoID makes
                        // the conversion throw.
                        retValue.Add(new MireRo.Entities.Call()
                        {
                            CallID = Convert.ToInt32(reader["CallID"]),
                            ChannelID = Convert.ToInt32(reader["ChannelID"]),
                            ChannelName = Convert.ToString(reader["ChannelName"]),
                            ProviderName = Convert.ToString(reader["ProviderName"]),
                            BeginDate = Convert.ToDateTime((reader["DtBegin"] is DBNull) ? DateTime.Now : reader["DtBegin"]),
                            EndDate = Convert.ToDateTime((reader["DtEnd"] is DBNull) ? DateTime.Now : reader["DtEnd"]),
                            DtmfDate = Convert.ToDateTime((reader["DtDtmf"] is DBNull) ? DateTime.Now : reader["DtDtmf"]),
                            CallType = Convert.ToString(reader["Outgoing"]),
                            Identifier = Convert.ToString(reader["Dtmf"]),
                            Note = Convert.ToString(reader["Note"]),
                            FilePath = Convert.ToString((reader["FilePath"] is DBNull) ? "" : reader["FilePath"]),
                            Completed = Convert.ToBoolean(reader["Completed"]),
                            FilialCallID = Convert.ToInt32((reader["FilialCallID"] is DBNull) ? 0 : reader["FilialCallID"]),
                            FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                            Normalized = Convert.ToBoolean((reader["Normalized"] is DBNull) ? false : reader["Normalized"])
                        });
                    }
                }
            }
            catch (Exception ex) { MireRo.RecUtils.Logger.Error(ex, "GetCallsForCti"); }
            // Any failure is logged and the rows read before it are still returned, so a short or
            // empty list does not by itself signal an error.
            return retValue;
        }

        /// <summary>
        /// The query has no WHERE, so it scans all of CtiCalls; an empty table gives -1 for both
        /// CallID and TicketID. Connection and query errors propagate; only conversion errors
        /// inside the loop are logged and swallowed, leaving the default CtiCall.
        /// </summary>
        public MireRo.Entities.CtiCall GetLastCallIDAndTicketIDIntegrated()
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT MAX(CallID) AS MaxCallID, MAX(TicketID) AS MaxTicketID FROM CtiCalls");

            var conn = CreateConnection(GetConnectionString());
            using (conn)
            {
                conn.Open();

                var cmd = CreateCommand(sql.ToString(), conn);
                cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                var retValue = new MireRo.Entities.CtiCall();
                IDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                // An aggregate without GROUP BY yields exactly one row, so the loop body runs
                // once.
                while (reader.Read())
                {

                    try
                    {
                        retValue = new MireRo.Entities.CtiCall()
                        {
                            CallID = Convert.ToInt32((reader["MaxCallID"] is DBNull) ? -1 : reader["MaxCallID"]),
                            TicketID = Convert.ToInt32((reader["MaxTicketID"] is DBNull) ? -1 : reader["MaxTicketID"])
                        };
                    }
                    catch (Exception ex) { MireRo.RecUtils.Logger.Error(ex, "GetLastCallIDAndTicketIDIntegrated"); }
                }
                return retValue;
            }
        }
    }
}
