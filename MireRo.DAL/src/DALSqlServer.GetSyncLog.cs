/*
 * Reads the SyncLogs rows of this instance's FenbeVoID, each flattened into one pipe-separated
 * string. Optional filters narrow the rows by date range, table source, action, description text
 * and ID, plus an extra raw clause. The SELECT is built first, and the WHERE text is collected
 * alongside its parameters. Just before execution, the command text is replaced by the two joined
 * together. On any exception the method logs under SyncDAL and returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MireRo.Driver.DataAccess;
using System.Data.SqlServerCe;
using MireRo.Resources;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Sync properties and methods


        public IList<string> GetLog(string beginDate = null, string endDate = null, string source = null,
                                    string action = null, string description = null, string id = null, string whereClause = null)
        {
            var sbQuery = new StringBuilder();
            // Each row becomes SyncLogID|FenbeVoID|TableSource|ID|Description|date time. COALESCE
            // turns NULL fields into empty segments so every separator stays in place, as in
            // 7|2||15|done|… for a row with no TableSource.
            sbQuery.AppendFormat("SELECT CAST(SyncLogID AS NVARCHAR){0}CAST(FenbeVoID AS NVARCHAR){0}CAST(COALESCE(TableSource, '') AS NVARCHAR)", "+ '|' +");
            sbQuery.AppendFormat("{0} CAST(COALESCE(ID, '') AS NVARCHAR){0}CAST(COALESCE(Description, '') AS NVARCHAR(4000)){0} ", "+ '|' +");
            // The date segment joins CONVERT style 103 (dd/mm/yyyy) and style 114 (hh:mi:ss:mmm)
            // with a space.
            sbQuery.Append("CONVERT(NVARCHAR, Date, 103) + ' ' + CONVERT(NVARCHAR, Date, 114)");
            sbQuery.AppendLine("FROM SyncLogs");

            // 1=1 lets every optional filter below begin with AND.
            var sbWhere = new StringBuilder(" WHERE 1=1 AND FenbeVoID = @FenbeVoID ");

            try
            {
                using (var con = CreateConnection(GetConnectionString()))
                {
                    con.Open();
                    // The command starts with the bare SELECT so parameters can be added as
                    // filters are chosen; CommandText is replaced once the WHERE text is complete.
                    dynamic cmd = CreateCommand(sbQuery.ToString(), con);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    if (!String.IsNullOrWhiteSpace(beginDate))
                    {
                        sbWhere.AppendLine("AND Date >= @BeginDate");
                        // The dates are sent as strings, so the server converts them to the Date
                        // column's type under its own date settings.
                        cmd.Parameters.AddWithValue("BeginDate", beginDate);
                    }

                    if (!String.IsNullOrWhiteSpace(endDate))
                    {
                        sbWhere.AppendLine("AND Date <= @EndDate");
                        cmd.Parameters.AddWithValue("EndDate", endDate);
                    }

                    if (!String.IsNullOrWhiteSpace(source))
                    {
                        sbWhere.AppendLine("AND TableSource = @TableSource");
                        cmd.Parameters.AddWithValue("TableSource", source);
                    }

                    if (!String.IsNullOrWhiteSpace(action))
                    {
                        sbWhere.AppendLine("AND Action = @Action");
                        cmd.Parameters.AddWithValue("Action", action);
                    }

                    if (!String.IsNullOrWhiteSpace(description))
                    {
                        // The description is matched as a substring, wrapped in % on the server
                        // side.
                        sbWhere.AppendLine("AND Description LIKE '%'+@ErrorMessage+'%'");
                        cmd.Parameters.AddWithValue("ErrorMessage", description);
                    }

                    // id is only checked for null, unlike the other filters, so an empty string
                    // still adds the condition ID = ''.
                    if (id != null)
                    {
                        sbWhere.AppendLine("AND ID = @ID");
                        cmd.Parameters.AddWithValue("ID", id);
                    }

                    // whereClause is appended verbatim, so it must start with its own AND or OR to
                    // follow the earlier conditions.
                    if (!String.IsNullOrWhiteSpace(whereClause))
                    {
                        sbWhere.AppendLine(whereClause);
                    }

                    cmd.CommandText = sbQuery.ToString() + sbWhere;
                    var ret = new List<string>();
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                            ret.Add(rdr[0].ToString());
                    }
                    return ret;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SyncDAL");
                // A null result signals failure, while an empty list means the query ran and
                // matched nothing.
                return null;
            }
        }

        #endregion Sync properties and methods
    }
}
