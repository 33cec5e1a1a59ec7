/*
 * Runs a filtered call search over the rows that ufn_CallAccessRules returns for the user and
 * period. The results are loaded into a DataSet with one table named Calls, newest CallID first. A
 * first pass builds the SQL from the optional filters and a second pass binds the matching
 * parameters, so both passes must test the same conditions.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.Entities;
using MireRo.ServerUtil;
using System.Text;

namespace MireRo.DAL
{
    public partial class DALSqlServer : MireRo.Driver.DataAccess.IDAL, IDisposable
    {
        public DataSet GetCallsDS(int fenbeVoID, int userID, int userFenbeVoID, DateTime dateBegin,
            DateTime dateEnd, string note, int outgoing, string providerName,
            string number, string channelName, int contact, long minDuration, long maxDuration)
        {
            CloseDataReader();

            StringBuilder sb = new StringBuilder(
                "SELECT * FROM ufn_CallAccessRules(@UserFenbeVoID, @UserID, @DtBegin, @DtEnd) ");
            StringBuilder sbWhere = new StringBuilder();

            // Each filter starts with " AND" so they can be combined in any mix; zero, negative or
            // empty values mean no filter.
            if (fenbeVoID > -1) sbWhere.AppendLine(" AND FenbeVoID = @FenbeVoID");
            if (!string.IsNullOrEmpty(providerName)) sbWhere.AppendLine(" AND ProviderName LIKE '%' + @ProviderName + '%'");
            if (!string.IsNullOrEmpty(number)) sbWhere.AppendLine(
                " AND Dtmf LIKE '%' + @Number + '%'");
            if (!string.IsNullOrEmpty(channelName)) sbWhere.AppendLine(
                " AND ChannelName LIKE '%' + @ChannelName + '%'");
            if (!string.IsNullOrEmpty(note)) sbWhere.AppendLine(" AND Note LIKE '%' + @Note + '%'");
            // Outgoing is filtered only for 0, 1 or 2, and is compared against the CallType column
            // of the function's result.
            if ((outgoing > -1) && (outgoing < 3)) sbWhere.AppendLine(" AND CallType = @Outgoing");
            // A contact id matches calls whose Dtmf contains that contact's Number.
            if (contact > 0) sbWhere.AppendLine(
                " AND Dtmf LIKE '%' + (SELECT Number FROM Contacts WHERE ContactID = @ContactID) + '%'");
            // Durations are whole seconds from DATEDIFF between DtBegin and DtEnd; for example,
            // minDuration 30 keeps calls lasting 30 s or more.
            if (minDuration > 0) sbWhere.AppendLine(" AND DATEDIFF(S, DtBegin, DtEnd) >= @MinDuration");
            if (maxDuration > 0) sbWhere.AppendLine(" AND DATEDIFF(S, DtBegin, DtEnd) <= @MaxDuration");

            // Example: with only note and minDuration set, " WHERE" + " AND Note..." gives " WHERE
            // AND Note ...". The Replace turns it into " WHERE Note ... AND DATEDIFF...".
            if (sbWhere.Length > 0) sb.AppendLine(
                (" WHERE" + sbWhere).Replace("WHERE AND", "WHERE"));

            sb.AppendLine(" ORDER BY CallID DESC");

            dynamic conn = null;
            try
            {
                conn = CreateConnection(GetConnectionString(null));
                conn.Open();
                dynamic cmd = CreateCommand(sb.ToString(), conn);

                cmd.Parameters.AddWithValue("UserFenbeVoID", userFenbeVoID);
                cmd.Parameters.AddWithValue("UserID", userID);
                cmd.Parameters.AddWithValue("DtBegin", dateBegin);
                cmd.Parameters.AddWithValue("DtEnd", dateEnd);

                if (fenbeVoID > -1) cmd.Parameters.AddWithValue(
                    "FenbeVoID", fenbeVoID);
                if ((outgoing > -1) && (outgoing < 3)) cmd.Parameters.AddWithValue(
                    "Outgoing", outgoing);
                // Single quotes are stripped from the text filters, and the LIKE '%' + @x + '%'
                // form makes each one a substring match.
                if (!string.IsNullOrEmpty(providerName)) cmd.Parameters.AddWithValue(
                    "ProviderName", providerName.Replace("'", ""));
                if (!string.IsNullOrEmpty(number)) cmd.Parameters.AddWithValue(
                    "Number", number.Replace("'", ""));
                if (!string.IsNullOrEmpty(channelName)) cmd.Parameters.AddWithValue(
                    "ChannelName", channelName.Replace("'", ""));
                if (!string.IsNullOrEmpty(note)) cmd.Parameters.AddWithValue(
                    "Note", note.Replace("'", ""));
                if (contact > 0) cmd.Parameters.AddWithValue(
                    "ContactID", contact);
                if (minDuration > 0) cmd.Parameters.AddWithValue(
                    "MinDuration", minDuration);
                if (maxDuration > 0) cmd.Parameters.AddWithValue(
                    "MaxDuration", maxDuration);

                // The reader goes into the shared _dr field, after CloseDataReader has run at the
                // start, and DataSet.Load consumes it. On failure the connection is closed, and
                // the error is logged and rethrown.
                _dr = (IDataReader)cmd.ExecuteReader(CommandBehavior.CloseConnection);

                DataSet ds = new DataSet();
                ds.Load(_dr, LoadOption.PreserveChanges, new String[] { "Calls" });

                return ds;
            }
            catch (Exception ex) {
                Logger.Error(ex, "DAL");
                if (conn != null) conn.Close();
                throw;
            }
        }
    }
}
