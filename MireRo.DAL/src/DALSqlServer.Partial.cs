/*
 * Builds and runs a paged, filtered query over the calls a user is allowed to see, and returns one
 * page as a DataSet table named "Calls". Each optional filter is appended only when its argument
 * passes a check, and the matching parameter is added under the same check, so the two sets of
 * conditions must stay in step.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
using System.Data.SqlServerCe;
using MireRo.DAL.Entities;
using MireRo.DAL.ServerUtils;
using MireRo.DAL.Util;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;

namespace MireRo.DAL {
	public partial class DALSqlServer : IDAL, IDisposable {
		public DataSet GetCallsDS(int fenbeVoID, int userID, int userFenbeVoID, DateTime dateBegin, DateTime dateEnd, string note, int outgoing, string providerName, string number, string channelName, int contact, long minDuration, long maxDuration, int pageNum, short rowsPerPage) {
			StringBuilder queryBuilder = new StringBuilder();

			queryBuilder.AppendLine("WITH SQLPaging AS (");
			// Numbers the first RowsPerPage*PageNum rows newest first, and the outer select keeps
			// only those past earlier pages. For example, PageNum 3 with RowsPerPage 20 takes the
			// top 60 rows and keeps ResultNum 41 to 60.
			queryBuilder.AppendLine("    SELECT Top(@RowsPerPage * @PageNum) ");
			queryBuilder.AppendLine("           ResultNum = ROW_NUMBER() OVER (ORDER BY CallID DESC), *");
			// "WHERE 1 = 1" lets every optional filter begin with AND.
			queryBuilder.AppendLine("      FROM ufn_CallAccessRules(@UserFenbeVoID, @UserID, @DtBegin, @DtEnd) WHERE 1 = 1");

			StringBuilder filterBuilder = new StringBuilder();

			if (fenbeVoID > -1) filterBuilder.AppendLine(" AND FenbeVoID = @FenbeVoID");
			if (!string.IsNullOrEmpty(providerName)) filterBuilder.AppendLine(" AND ProviderName LIKE '%' + @ProviderName + '%'");
			if (!string.IsNullOrEmpty(number)) filterBuilder.AppendLine(" AND Dtmf LIKE '%' + @Number + '%'");
			if (!string.IsNullOrEmpty(channelName)) filterBuilder.AppendLine(" AND ChannelName LIKE '%' + @ChannelName + '%'");
			if (!string.IsNullOrEmpty(note)) filterBuilder.AppendLine(" AND Note LIKE '%' + @Note + '%'");
			// Only the values 0, 1 and 2 filter by call type; anything else, such as -1, leaves
			// calls of every type.
			if (outgoing > -1 && outgoing < 3) filterBuilder.AppendLine(" AND CallType = @Outgoing");
			if (contact > 0) filterBuilder.AppendLine(" AND Dtmf LIKE '%' + (SELECT Number FROM Contacts WHERE ContactID = @ContactID) + '%'");
			// Duration is measured in whole seconds between DtBegin and DtEnd; a bound of zero or
			// less is not applied.
			if (minDuration > 0) filterBuilder.AppendLine(" AND DATEDIFF(S, DtBegin, DtEnd) >= @MinDuration");
			if (maxDuration > 0) filterBuilder.AppendLine(" AND DATEDIFF(S, DtBegin, DtEnd) <= @MaxDuration");

			if (filterBuilder.Length > 0) queryBuilder.AppendLine(filterBuilder.ToString());

			queryBuilder.AppendLine("     ORDER BY CallID DESC");
			queryBuilder.AppendLine(") SELECT * FROM SQLPaging WHERE ResultNum > ((@PageNum - 1) * @RowsPerPage)");

			queryBuilder.AppendLine(" ORDER BY CallID DESC");

			// The dynamic type lets the same calls work on whatever connection and command objects
			// CreateConnection and CreateCommand return.
			dynamic connection = null;
			try {
				connection = this.CreateConnection(this.GetConnectionString(null));
				connection.Open();

				dynamic cmd = this.CreateCommand(queryBuilder.ToString(), connection);

				cmd.Parameters.AddWithValue("UserFenbeVoID", userFenbeVoID);
				cmd.Parameters.AddWithValue("UserID", userID);

				cmd.Parameters.AddWithValue("DtBegin", dateBegin);
				cmd.Parameters.AddWithValue("DtEnd", dateEnd);

				cmd.Parameters.AddWithValue("PageNum", pageNum);
				cmd.Parameters.AddWithValue("RowsPerPage", rowsPerPage);

				if (fenbeVoID > -1) cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID);
				if (outgoing > -1 && outgoing < 3) cmd.Parameters.AddWithValue("Outgoing", outgoing);
				// Single quotes are removed from text filters before binding, so "O'Neil" is
				// searched as "ONeil".
				if (!string.IsNullOrEmpty(providerName)) cmd.Parameters.AddWithValue("ProviderName", providerName.Replace("'", ""));
				if (!string.IsNullOrEmpty(number)) cmd.Parameters.AddWithValue("Number", number.Replace("'", ""));
				if (!string.IsNullOrEmpty(channelName)) cmd.Parameters.AddWithValue("ChannelName", channelName.Replace("'", ""));
				if (!string.IsNullOrEmpty(note)) cmd.Parameters.AddWithValue("Note", note.Replace("'", ""));
				if (contact > 0) cmd.Parameters.AddWithValue("ContactID", contact);
				if (minDuration > 0) cmd.Parameters.AddWithValue("MinDuration", minDuration);
				if (maxDuration > 0) cmd.Parameters.AddWithValue("MaxDuration", maxDuration);

				// With CloseConnection, closing _dr also closes the connection, so a successful
				// call leaves it open until then.
				this._dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

				DataSet calls = new DataSet();
				calls.Load(this._dr, LoadOption.PreserveChanges, "Calls");

				return calls;
			} catch (Exception ex) {
				// On failure the error is logged, the connection is closed if it was created, and
				// the original exception is rethrown.
				Logger.Error(ex, "DAL");
				if (connection != null) connection.Close();
				throw;
			}
		}
	}
}
