/*
 * Builds the list of calls a user may see within a date range, drawn from recorded calls (Calls)
 * and CTI calls (CtiCalls) over one open connection. tipoDeCentral selects the sources: "A" runs
 * both, "R" only recorded calls, "C" only CTI calls, and any other value returns an empty list.
 * For recorded calls, the user's role is checked first and decides between an unrestricted query
 * and one filtered by CallsAccessRules; for CTI calls the same permission test sits inside the
 * SQL. Rows from both queries are mapped into CallAcessRulesVM objects, and the optional ORDER BY
 * is validated by CheckOrderByClause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using MireRo.Entities;
using MireRo.Resources;

namespace MireRo.DAL
{
    public partial class DALSqlServer : MireRo.Driver.DataAccess.IDAL, IDisposable
    {
        /// <summary>
        /// The result holds recorded-call rows first, then CTI rows. The ORDER BY is appended to
        /// each query separately, so it sorts within each group, not across the combined list.
        /// </summary>
        public List<CallAcessRulesVM> ufn_CallAccessRules(int userFenbeVoID, int userID, DateTime dtBegin, DateTime dtEnd, string tipoDeCentral = "A", string orderByClause = "")
        {
            // The clause is checked before any connection opens, so an invalid value throws
            // ArgumentException early. An empty or null value means no ORDER BY at all.
            orderByClause = !string.IsNullOrEmpty(orderByClause) ? "ORDER BY " + CheckOrderByClause(orderByClause) : "";
            List<CallAcessRulesVM> list = new List<CallAcessRulesVM>();
            string dtInicio, dtFim, hrInicio, hrFim;
            // Date and time of day become separate strings, yyyyMMdd and HH:mm:ss, and are
            // filtered independently. A range from 08:00:00 on one day to 18:00:00 three days
            // later returns only calls started between 08:00 and 18:00 on each of those days.
            dtInicio = dtBegin.ToString("yyyyMMdd"); dtFim = dtEnd.ToString("yyyyMMdd");
            hrInicio = dtBegin.ToString("HH:mm:ss"); hrFim = dtEnd.ToString("HH:mm:ss");
            using (dynamic conn = this.CreateConnection(GetConnectionString(null)))
            {
                conn.Open();
                IDataReader dataReader = null;
                if (tipoDeCentral == "A" || tipoDeCentral == "R")
                {
                    // RoleID 1 acts as the unrestricted role: a user holding it sees every call in
                    // the range, and everyone else sees only calls granted through
                    // CallsAccessRules.
                    string adp = "SELECT COUNT(1) FROM UsersToRoles WHERE UserID = @UserID AND FenbeVoID = @UserFenbeVoID AND RoleID  = 1";
                    var cmd = this.CreateCommand(adp, conn);
                    cmd.Parameters.AddWithValue("UserID", userID);
                    cmd.Parameters.AddWithValue("UserFenbeVoID", userFenbeVoID);
                    // Only a count of exactly 0 means the role is absent; one or more matching
                    // rows count as holding it.
                    int count = Convert.ToInt32(cmd.ExecuteScalar());
                    cmd.Dispose();
                    if (count == 0)
                    {
                        var stringBuilder = new StringBuilder();
                        // DISTINCT is needed because access rules are joined per channel and
                        // target FenbeVoID, and two rules covering the same call would otherwise
                        // return it twice.
                        stringBuilder.Append("SELECT DISTINCT c.CallID, c.FenbeVoID, c.FilialCallID, c.ProviderName, c.ChannelName, c.ChannelID, CONVERT(nvarchar(10), c.DtBegin, 103) AS [Date],");
                        // Duration adds the elapsed seconds to the zero date and formats with
                        // style 108, so 3725 seconds becomes 01:02:05. Calls longer than 24 hours
                        // wrap around.
                        stringBuilder.Append(" CONVERT(nvarchar(8), c.DtBegin, 108) AS [Time], CONVERT(nvarchar(8), DATEADD(SECOND, (DATEDIFF(S, c.DtBegin, c.DtEnd)),0),108) AS [Duration],");
                        stringBuilder.Append(" c.Outgoing AS [CallType], c.DtBegin, c.DtEnd, c.DtDtmf, c.Dtmf, c.Note, c.FilePath, ch.Channel, cr.UserID, 1 AS [IsCallData], 0 AS [CtiID]");
                        stringBuilder.Append(" FROM Calls c");
                        stringBuilder.Append(" INNER JOIN Channels ch ON (c.ChannelID = ch.ChannelID) AND (c.FenbeVoID = ch.FenbeVoID)");
                        stringBuilder.Append(" INNER JOIN (");
                        stringBuilder.Append(" select car.FenbeVoID, car.TargetFenbeVoID, car.ChannelID, car.UserID, car.DtCallsPeriodBegin, car.DtCallsPeriodEnd");
                        stringBuilder.Append(" from CallsAccessRules car");
                        stringBuilder.Append(" where car.UserID = @UserID");
                        stringBuilder.Append(" and car.FenbeVoID = @UserFenbeVoID");
                        // The subquery keeps only rules granted to this user under their own
                        // FenbeVoID. The join then matches each rule's ChannelID and
                        // TargetFenbeVoID against the call.
                        stringBuilder.Append(" ) AS cr ON (c.ChannelID = cr.ChannelID) AND (c.FenbeVoID = cr.TargetFenbeVoID)");
                        // Style 112 renders dates as yyyyMMdd, matching the strings built from
                        // dtBegin and dtEnd. The BETWEEN therefore compares sortable text and
                        // includes both end days.
                        stringBuilder.Append(" WHERE CONVERT(nvarchar(10), c.DtBegin, 112) BETWEEN CONVERT(nvarchar(10), @dtInicio, 112) AND CONVERT(nvarchar(10), @dtFim, 112)");
                        stringBuilder.Append(" AND CONVERT(nvarchar(8), c.DtBegin, 108) BETWEEN CONVERT(nvarchar(8), @hrInicio, 108) AND CONVERT(nvarchar(8), @hrFim, 108)");
                        // A NULL period bound compares the call's DtBegin with itself, which is
                        // always true, so a rule with no DtCallsPeriodBegin or DtCallsPeriodEnd is
                        // open on that side.
                        stringBuilder.Append(" AND c.DtBegin >= CASE WHEN cr.DtCallsPeriodBegin IS NULL THEN c.DtBegin ELSE cr.DtCallsPeriodBegin END");
                        stringBuilder.Append(" AND c.DtBegin <= CASE WHEN cr.DtCallsPeriodEnd IS NULL THEN c.DtBegin ELSE cr.DtCallsPeriodEnd END");
                        stringBuilder.Append(orderByClause);

                        cmd = this.CreateCommand(stringBuilder.ToString(), conn);
                        cmd.Parameters.AddWithValue("UserID", userID);
                        cmd.Parameters.AddWithValue("UserFenbeVoID", userFenbeVoID);

                        cmd.Parameters.AddWithValue("dtInicio", dtInicio);
                        cmd.Parameters.AddWithValue("DtFim", dtFim);
                        cmd.Parameters.AddWithValue("hrInicio", hrInicio);
                        cmd.Parameters.AddWithValue("hrFim", hrFim);

                        dataReader = cmd.ExecuteReader();

                        cmd.Dispose();
                    }
                    else
                    {
                        var stringBuilder = new StringBuilder();
                        stringBuilder.Append("SELECT c.CallID, c.FenbeVoID, c.FilialCallID, c.ProviderName, c.ChannelName, c.ChannelID, ");
                        stringBuilder.Append(" CONVERT(nvarchar(10), c.DtBegin, 103) AS [Date],");
                        stringBuilder.Append(" CONVERT(nvarchar(8), c.DtBegin, 108) AS [Time],");
                        stringBuilder.Append(" CONVERT(nvarchar(8), DATEADD(SECOND, (DATEDIFF(S, c.DtBegin, c.DtEnd)),0),108) AS [Duration],");
                        // No access-rule row is joined in this branch, so userID is written into
                        // the SELECT as a literal and every row carries the requesting user. Being
                        // an int, it formats as plain digits.
                        stringBuilder.AppendFormat(" c.Outgoing AS [CallType], c.DtBegin, c.DtEnd, c.DtDtmf, c.Dtmf, c.Note, c.FilePath, ch.Channel, {0} AS [UserID], 1 AS [IsCallData], 0 AS [CtiID]", userID);
                        stringBuilder.Append(" FROM Calls c");
                        stringBuilder.Append(" INNER JOIN Channels ch ON (c.ChannelID = ch.ChannelID) AND (c.FenbeVoID = ch.FenbeVoID)");
                        stringBuilder.Append(" WHERE CONVERT(nvarchar(10), c.DtBegin, 112) BETWEEN CONVERT(nvarchar(10), @dtInicio, 112) AND CONVERT(nvarchar(10), @dtFim, 112)");
                        stringBuilder.Append(" AND CONVERT(nvarchar(8), c.DtBegin, 108) BETWEEN CONVERT(nvarchar(8), @hrInicio, 108) AND CONVERT(nvarchar(8), @hrFim, 108)");
                        stringBuilder.Append(orderByClause);

                        cmd = this.CreateCommand(stringBuilder.ToString(), conn);

                        cmd.Parameters.AddWithValue("dtInicio", dtInicio);
                        cmd.Parameters.AddWithValue("DtFim", dtFim);
                        cmd.Parameters.AddWithValue("hrInicio", hrInicio);
                        cmd.Parameters.AddWithValue("hrFim", hrFim);

                        dataReader = cmd.ExecuteReader();
                        cmd.Dispose();
                    }

                    if (dataReader != null)
                    {
                        while (dataReader.Read())
                        {
                            // A DBNull column is mapped to a fixed value: -1 for numbers, an empty
                            // string for text, and DateTime.MinValue for dates via
                            // Convert.ToDateTime(null). Time arrives as text in hh:mi:ss form,
                            // which Convert.ToDateTime parses as that time of day on the current
                            // date.
                            list.Add(new CallAcessRulesVM()
                            {
                                CallId = Convert.ToInt32(dataReader["CallID"] is DBNull ? -1 : dataReader["CallID"]),
                                FenbeVoID = Convert.ToInt32(dataReader["FenbeVoID"] is DBNull ? -1 : dataReader["FenbeVoID"]),
                                FilialCallID = Convert.ToInt32(dataReader["FilialCallID"] is DBNull ? -1 : dataReader["FilialCallID"]),
                                ProviderName = dataReader["ProviderName"] is DBNull ? string.Empty : dataReader["ProviderName"].ToString(),
                                ChannelName = dataReader["ChannelName"] is DBNull ? string.Empty : dataReader["ChannelName"].ToString(),
                                ChannelID = Convert.ToInt32(dataReader["ChannelID"] is DBNull ? -1 : dataReader["ChannelID"]),
                                Time = Convert.ToDateTime(dataReader["Time"] is DBNull ? null : dataReader["Time"]),
                                Duration = dataReader["Duration"] is DBNull ? string.Empty : dataReader["Duration"].ToString(),
                                CallType = dataReader["CallType"] is DBNull ? string.Empty : dataReader["CallType"].ToString(),
                                DtBegin = Convert.ToDateTime(dataReader["DtBegin"] is DBNull ? null : dataReader["DtBegin"]),
                                DtEnd = Convert.ToDateTime(dataReader["DtEnd"] is DBNull ? null : dataReader["DtEnd"]),
                                DtDtmf = Convert.ToDateTime(dataReader["DtDtmf"] is DBNull ? null : dataReader["DtDtmf"]),
                                Dtmf = dataReader["Dtmf"] is DBNull ? string.Empty : dataReader["Dtmf"].ToString(),
                                Note = dataReader["Note"] is DBNull ? string.Empty : dataReader["Note"].ToString(),
                                FileName = dataReader["FilePath"] is DBNull ? string.Empty : dataReader["FilePath"].ToString(),
                                Channel = Convert.ToInt32(dataReader["Channel"] is DBNull ? -1 : dataReader["Channel"]),
                                UserID = Convert.ToInt32(dataReader["UserID"] is DBNull ? -1 : dataReader["UserID"]),
                                IsCallData = Convert.ToBoolean(dataReader["IsCallData"]),
                                CtiID = Convert.ToInt32(dataReader["CtiID"] is DBNull ? -1 : dataReader["CtiID"])
                            });
                        }
                    }
                    dataReader.Close();
                }

                if (tipoDeCentral == "A" || tipoDeCentral == "C")
                {
                    //CTI
                    var stringBuilder = new StringBuilder();
                    // Columns are aliased to the names used by the recorded-call queries so the
                    // same mapping reads both. Extension becomes ChannelName and DialledNumber
                    // becomes Dtmf, while FilialCallID and Channel are NULL and end up as -1.
                    stringBuilder.Append("SELECT cti.CallId, cti.FenbeVoID, null AS [FilialCallID], c.ProviderName, cti.Extension AS [ChannelName], c.ChannelID,");
                    stringBuilder.Append(" CONVERT(nvarchar(10), cti.CallDateTime, 103) AS [Date],");
                    stringBuilder.Append(" CONVERT(nvarchar(8), cti.CallDateTime, 108) AS [Time],");
                    // IsCallData 0 and CtiID set to cti.ID tell these rows apart from
                    // recorded-call rows, which carry IsCallData 1 and CtiID 0.
                    stringBuilder.AppendFormat(" cti.Duration, cti.CallType, cti.CallDateTime AS [DtBegin], c.DtEnd,  cti.CallDateTime AS [DtDtmf], cti.DialledNumber AS [Dtmf], cti.Note, c.FilePath, null AS [Channel], {0} AS [UserID], 0 AS [IsCallData], cti.ID AS [CtiID]", userID);
                    stringBuilder.Append(" FROM CtiCalls cti");
                    // The inner join keeps only CTI records whose FenbeVoID and CallID match a
                    // recorded call, and that call supplies ProviderName, ChannelID, DtEnd and
                    // FilePath.
                    stringBuilder.Append(" INNER JOIN Calls c ON (cti.FenbeVoID = c.FenbeVoID AND cti.CallID = c.CallID)");
                    stringBuilder.Append(" WHERE CONVERT(nvarchar(10), cti.CallDateTime, 112) BETWEEN CONVERT(nvarchar(10), @DtInicio, 112) AND CONVERT(nvarchar(10), @DtFim, 108)");
                    stringBuilder.Append(" AND CONVERT(nvarchar(8), cti.CallDateTime, 108) BETWEEN CONVERT(nvarchar(8), @hrInicio, 108) AND CONVERT(nvarchar(8), @hrFim, 108)");
                    // A row passes if the user holds RoleID 1, or if an access rule for the linked
                    // call's channel and FenbeVoID covers that call's DtBegin, with NULL bounds
                    // open as in the recorded-call query.
                    stringBuilder.Append(" AND (EXISTS (SELECT 1 FROM UsersToRoles WHERE UserID = @UserID AND FenbeVoID = @UserFenbeVoID AND RoleID = 1)");
                    stringBuilder.Append(" OR EXISTS (SELECT 1 FROM CallsAccessRules car WHERE car.UserID = @UserID AND car.FenbeVoID = @UserFenbeVoID AND car.ChannelID = c.ChannelID AND car.TargetFenbeVoID = c.FenbeVoID");
                    stringBuilder.Append(" AND c.DtBegin >= CASE WHEN car.DtCallsPeriodBegin IS NULL THEN c.DtBegin ELSE car.DtCallsPeriodBegin END");
                    stringBuilder.Append(" AND c.DtBegin <= CASE WHEN car.DtCallsPeriodEnd IS NULL THEN c.DtBegin ELSE car.DtCallsPeriodEnd END))");
                    stringBuilder.Append(orderByClause);

                    var cmd = this.CreateCommand(stringBuilder.ToString(), conn);
                    cmd.Parameters.AddWithValue("UserID", userID);
                    cmd.Parameters.AddWithValue("UserFenbeVoID", userFenbeVoID);
                    cmd.Parameters.AddWithValue("dtInicio", dtInicio);
                    cmd.Parameters.AddWithValue("DtFim", dtFim);
                    cmd.Parameters.AddWithValue("hrInicio", hrInicio);
                    cmd.Parameters.AddWithValue("hrFim", hrFim);

                    dataReader = cmd.ExecuteReader();
                    cmd.Dispose();

                    if (dataReader != null)
                    {
                        while (dataReader.Read())
                        {
                            list.Add(new CallAcessRulesVM()
                            {
                                CallId = Convert.ToInt32(dataReader["CallID"] is DBNull ? -1 : dataReader["CallID"]),
                                FenbeVoID = Convert.ToInt32(dataReader["FenbeVoID"] is DBNull ? -1 : dataReader["FenbeVoID"]),
                                FilialCallID = Convert.ToInt32(dataReader["FilialCallID"] is DBNull ? -1 : dataReader["FilialCallID"]),
                                ProviderName = dataReader["ProviderName"] is DBNull ? string.Empty : dataReader["ProviderName"].ToString(),
                                ChannelName = dataReader["ChannelName"] is DBNull ? string.Empty : dataReader["ChannelName"].ToString(),
                                ChannelID = Convert.ToInt32(dataReader["ChannelID"] is DBNull ? -1 : dataReader["ChannelID"]),
                                Time = Convert.ToDateTime(dataReader["Time"] is DBNull ? null : dataReader["Time"]),
                                Duration = dataReader["Duration"] is DBNull ? string.Empty : dataReader["Duration"].ToString(),
                                CallType = dataReader["CallType"] is DBNull ? string.Empty : dataReader["CallType"].ToString(),
                                DtBegin = Convert.ToDateTime(dataReader["DtBegin"] is DBNull ? null : dataReader["DtBegin"]),
                                DtEnd = Convert.ToDateTime(dataReader["DtEnd"] is DBNull ? null : dataReader["DtEnd"]),
                                DtDtmf = Convert.ToDateTime(dataReader["DtDtmf"] is DBNull ? null : dataReader["DtDtmf"]),
                                Dtmf = dataReader["Dtmf"] is DBNull ? string.Empty : dataReader["Dtmf"].ToString(),
                                Note = dataReader["Note"] is DBNull ? string.Empty : dataReader["Note"].ToString(),
                                FileName = dataReader["FilePath"] is DBNull ? string.Empty : dataReader["FilePath"].ToString(),
                                Channel = Convert.ToInt32(dataReader["Channel"] is DBNull ? -1 : dataReader["Channel"]),
                                UserID = Convert.ToInt32(dataReader["UserID"] is DBNull ? -1 : dataReader["UserID"]),
                                IsCallData = Convert.ToBoolean(dataReader["IsCallData"]),
                                CtiID = Convert.ToInt32(dataReader["CtiID"] is DBNull ? -1 : dataReader["CtiID"])
                            });
                        }
                    }
                    dataReader.Close();
                    //CTI
                }
                // The list is returned even when empty, for example when tipoDeCentral matches
                // neither block.
                return list;
            }
        }

        /// <summary>
        /// Accepts only a comma-separated list of column names, each optionally bracketed,
        /// table-qualified and followed by ASC or DESC. So "c.DtBegin DESC, [Duration]" passes,
        /// while "DtBegin DESC LIMIT 5" throws ArgumentException; accepted text is returned
        /// unchanged.
        /// </summary>
        private static string CheckOrderByClause(string orderByClause)
        {
            // \w+ covers letters, digits and underscore. The optional part after the dot allows
            // one qualifier level, such as c.DtBegin, but not two.
            const string item = @"(\[\w+\]|\w+)(\.(\[\w+\]|\w+))?(\s+(ASC|DESC))?";
            if (!Regex.IsMatch(orderByClause, @"^\s*" + item + @"(\s*,\s*" + item + @")*\s*$", RegexOptions.IgnoreCase))
                throw new ArgumentException("Invalid ORDER BY clause.", "orderByClause");
            return orderByClause;
        }
    }
}
