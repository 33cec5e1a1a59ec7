/*
 * Inserts one calls access rule that ties a user and channel of one FenbeVoID to a target
 * FenbeVoID over a begin/end period, and returns the affected row count or -1. The insert text has
 * two format placeholders. When _useDataBaseCompact is set they are filled with the
 * CallsAccessRuleID column and parameter, and otherwise with nothing.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using MireRo.Resources;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region IDAL Members

        /// <summary>
        /// Adiciona regras de acesso entre servidores
        /// </summary>
        public int AddCallsAccessRule(int fenbeVoID, int userID, int channelID, int targetFenbeVoID, DateTime dtBegin, DateTime dtEnd)
        {
            // Placeholders {0} and {1} sit after the last column and the last value, so each
            // filled text must start with a comma to keep the lists valid.
            string sSQL = "INSERT INTO CallsAccessRules (FenbeVoID, UserID, ChannelID, TargetFenbeVoID, DtCallsPeriodBegin, DtCallsPeriodEnd {0})" +
                          " VALUES ( @FenbeVoID, @UserID, @ChannelID, @TargetFenbeVoID, @DtCallsPeriodBegin, @DtCallsPeriodEnd {1})";
            string sqlMaxCallsAccessRule = "SELECT MAX(CallsAccessRuleID) + 1 FROM CallsAccessRules";
            try
            {
                using (dynamic con = CreateConnection(GetConnectionString(null)))
                {

                    con.Open();

                    dynamic cmd;

                    if (_useDataBaseCompact)
                    {

                        // On the compact database the next id is computed here as MAX + 1, so a
                        // highest id of 7 gives 8. On an empty table MAX is NULL, Convert.ToInt32
                        // throws on DBNull, and the catch falls back to 1.
                        cmd = CreateCommand(sqlMaxCallsAccessRule, con);

                        dynamic callsAccessRuleID;
                        try { callsAccessRuleID = Convert.ToInt32(cmd.ExecuteScalar()); }
                        catch (Exception) { callsAccessRuleID = 1; }

                        sSQL = string.Format(sSQL, ", CallsAccessRuleID", ", @CallsAccessRuleID");

                        // The same command object is reused for the insert, so it keeps its
                        // connection and only its text changes before the id parameter is added.
                        cmd.CommandText = sSQL;
                        cmd.Parameters.AddWithValue("CallsAccessRuleID", callsAccessRuleID);
                    }
                    else
                    {
                        sSQL = string.Format(sSQL, "", "");
                        cmd = CreateCommand(sSQL, con);
                    }

                    cmd.Parameters.AddWithValue("UserID", userID);
                    cmd.Parameters.AddWithValue("ChannelID", channelID);
                    cmd.Parameters.AddWithValue("DtCallsPeriodBegin", dtBegin);
                    cmd.Parameters.AddWithValue("DtCallsPeriodEnd", dtEnd);
                    cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID);
                    cmd.Parameters.AddWithValue("TargetFenbeVoID", targetFenbeVoID);

                    // ExecuteNonQuery gives the inserted row count, normally 1, which is returned
                    // as is; any exception above is logged and turned into -1.
                    int rs = cmd.ExecuteNonQuery();

                    return rs;

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return -1;
            }
        }
        #endregion

    }
}
