/*
 * Reads the distinct provider names and channel names that appear in stored call records, each as
 * a list of strings. Both methods open their own connection, run a fixed query, store the reader
 * in the shared _dr field, and log then rethrow any error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer:Driver.DataAccess.IDAL, IDisposable
    {
        #region " Methods For Calls "

        public List<string> GetProviderNamesUsedInCalls()
        {
            try
            {
                using (var con = CreateConnection(GetConnectionString(null)))
                {
                    con.Open();
                    // DISTINCT returns each provider name once, and with no ORDER BY the list
                    // order is whatever the server returns.
                    var cmd = CreateCommand("SELECT DISTINCT ProviderName " + @" FROM Calls"
                        , con);
                    _dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    // A NULL column value arrives as DBNull, whose ToString gives an empty string,
                    // so NULLs become "" entries.
                    var list = new List<string>();
                    while (_dr.Read()) list.Add(_dr[0].ToString());
                    return list;
                }
            }
            catch (Exception x)
            {
                // Logs under the "DAL" category, and the bare throw keeps the original stack trace
                // for the caller.
                Logger.Error(x, "DAL");
                throw;
            }
        }

        public List<string> GetChannelNamesUsedInCalls()
        {
            try
            {
                using (var con = CreateConnection(GetConnectionString(null)))
                {
                    con.Open();
                    // UNION removes duplicates across both tables, so a value that is both a
                    // ChannelName in Calls and an Extension in CtiCalls appears only once.
                    var cmd = CreateCommand("SELECT DISTINCT ChannelName"
                        + @" FROM Calls UNION SELECT DISTINCT Extension FROM CtiCalls"
                        , con);
                    _dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    var list = new List<string>();
                    while (_dr.Read()) list.Add(_dr[0].ToString());
                    return list;
                }
            }
            catch (Exception x)
            {
                Logger.Error(x, "DAL");
                throw;
            }
        }

        #endregion
    }
}
