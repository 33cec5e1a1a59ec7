/*
 * Inserts one row into Calls for a channel of the current FenbeVoID and returns the new row's
 * identity, with DtEnd set equal to DtBegin. For full SQL Server, a single batch looks up the
 * provider and channel names by join, inserts the row and selects SCOPE_IDENTITY. For the compact
 * database, the names are read by a separate query and passed as parameters, and the identity is
 * read with @@IDENTITY on the same connection. Failures are logged and rethrown.
 */
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using System;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL
    {
        private const string INSERT_CALL_QRY_PRG = "DECLARE @pName NVARCHAR(50), @cName NVARCHAR(35) " +
                            " SELECT @pName = p.Name, @cName = ch.Name FROM Providers p " +
                            "        INNER JOIN Channels ch ON p.ProviderID = ch.ProviderID " +
                            "                              AND p.FenbeVoID = ch.FenbeVoID  " +
                            " WHERE ch.ChannelID = @ChannelID AND ch.FenbeVoID = @FenbeVoID" +
                            " INSERT INTO Calls (" +
                            " FenbeVoID, ChannelID, DtBegin, DtEnd, ProviderName, ChannelName" +
                            " ) VALUES (" +
                            " @FenbeVoID, @ChannelID, @DtBegin, @DtBegin, @pName, @cName" +
                            " )";
        private const string INSERT_CALL_QRY_CMPT = "INSERT INTO Calls (" +
                            " FenbeVoID, ChannelID, DtBegin, DtEnd, ProviderName, ChannelName" +
                            ") VALUES (" +
                            " @FenbeVoID, @ChannelID, @DtBegin, @DtBegin, @pName, @cName" +
                            " )";

        public int InsertCall(DateTime dtBegin, int channelID)
        {
            string qry = INSERT_CALL_QRY_PRG;
            string qryNames = "SELECT p.Name AS pName, ch.Name AS cName FROM Providers p " +
                        "INNER JOIN Channels ch ON p.ProviderID = ch.ProviderID " +
                        "AND p.FenbeVoID = ch.FenbeVoID " +
                        "WHERE ch.ChannelID = @ChannelID AND ch.FenbeVoID = @FenbeVoID";
            string strPName = string.Empty;
            string strCName = string.Empty;
            if (_useDataBaseCompact) {
                qry = INSERT_CALL_QRY_CMPT;
            }
            // Appending the identity select to the same batch makes the ExecuteScalar at the end
            // return the new ID.
            if (!_useDataBaseCompact) {
                qry += " SELECT SCOPE_IDENTITY() AS ID";
            }
            try {
                using (var conn = CreateConnection(GetConnectionString(null))) {
                    conn.Open();
                    CloseDataReader();
                    using (var cmd = CreateCommand(qry, conn)) {
                        cmd.Parameters.AddWithValue("DtBegin", dtBegin);
                        cmd.Parameters.AddWithValue("ChannelID", channelID);
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        if (_useDataBaseCompact) {
                            var cmdNames = CreateCommand(qryNames, conn);
                            cmdNames.Parameters.AddWithValue("ChannelID", channelID);
                            cmdNames.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                            using (var dr = cmdNames.ExecuteReader()) {
                                // With no matching channel, the compact path inserts empty
                                // strings, not NULL as the full path does.
                                if (dr.Read()) {
                                    strCName = Convert.ToString(dr["cName"]);
                                    strPName = Convert.ToString(dr["pName"]);
                                }
                            }
                            cmd.Parameters.AddWithValue("pName", strPName);
                            cmd.Parameters.AddWithValue("cName", strCName);
                            cmd.ExecuteScalar();
                            // @@IDENTITY is scoped to the connection, so this must run on the same
                            // open connection right after the insert.
                            using (var cmdId = CreateCommand("SELECT @@IDENTITY", conn)) {
                                return Convert.ToInt32(cmdId.ExecuteScalar());
                            }
                        }
                        // SCOPE_IDENTITY returns a decimal, so it is converted to int here.
                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex) {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
    }
}
