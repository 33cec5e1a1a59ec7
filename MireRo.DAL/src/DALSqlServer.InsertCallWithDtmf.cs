/*
 * Inserts a call row for a channel from DTMF data and returns the new row's identity. The provider
 * and channel names are copied into the call row. On SQL Server one batch looks the names up into
 * variables, inserts the row and selects SCOPE_IDENTITY(). In compact mode a separate SELECT reads
 * the names into locals, the INSERT receives them as parameters, and SELECT @@IDENTITY on the same
 * open connection yields the id. Both paths log and rethrow any exception.
 */
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.ServerUtil;
using MireRo.ServerUtil.Enumeradores;
using System;
using System.Data.SqlServerCe;
using MireRo.RecUtils;
using MireRo.Entities;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// DtBegin, DtEnd and DtDtmf all receive dtDtmf, so the row starts with zero duration.
        /// Outgoing stores the integer value of callType. binaBruto and dtmfBruto default to empty
        /// strings, not NULL.
        /// </summary>
        public int InsertCall(int channelID, string dtmf, CallType callType, DateTime dtDtmf, string binaBruto = "", string dtmfBruto = "")
        {
            // If no Providers/Channels pair matches the channel and FenbeVoID, @pName and @cName
            // stay NULL and the call row is still inserted, with NULL names.
            var query = @"
DECLARE @pName NVARCHAR(50),
        @cName NVARCHAR(35)

SELECT @pName = p.Name,
       @cName = ch.Name
FROM Providers p
        INNER JOIN Channels ch ON p.ProviderID = ch.ProviderID
                              AND p.FenbeVoID = ch.FenbeVoID
  WHERE ch.ChannelID = @ChannelID
    AND ch.FenbeVoID = @FenbeVoID
INSERT INTO Calls (
    FenbeVoID,
    ChannelID,
    Dtmf,
    Outgoing,
    DtBegin,
    DtEnd,
    DtDtmf,
    ProviderName,
    ChannelName,
    BinaBruto,
    DtmfBruto
)
VALUES (
    @FenbeVoID,
    @ChannelID,
    @Dtmf,
    @CallType,
    @DtDtmf,
    @DtDtmf,
    @DtDtmf,
    @pName,
    @cName,
    @BinaBruto,
    @DtmfBruto
)";
            // Same lookup as the batch's first SELECT, used only in compact mode. It returns the
            // names as pName and cName columns instead of assigning variables.
            const string querys = "SELECT p.Name AS pName, ch.Name AS cName FROM Providers p INNER JOIN Channels ch ON p.ProviderID = ch.ProviderID AND p.FenbeVoID = ch.FenbeVoID WHERE ch.ChannelID = @ChannelID AND ch.FenbeVoID = @FenbeVoID";
            // These stay empty when the lookup finds no row, so a compact insert stores empty
            // strings where SQL Server stores NULL.
            string pName = string.Empty, cName = string.Empty;

            if (_useDataBaseCompact)
            {
                query = @"
INSERT INTO Calls (
    FenbeVoID,
    ChannelID,
    Dtmf,
    Outgoing,
    DtBegin,
    DtEnd,
    DtDtmf,
    ProviderName,
    ChannelName,
    BinaBruto,
    DtmfBruto
)
VALUES (
    @FenbeVoID,
    @ChannelID,
    @Dtmf,
    @CallType,
    @DtDtmf,
    @DtDtmf,
    @DtDtmf,
    @pName,
    @cName,
    @BinaBruto,
    @DtmfBruto)";
            }
            else
            {
                // The appended SELECT produces the batch's only result set, so ExecuteScalar below
                // returns the identity of the row just inserted in this scope.
                query +=    " SELECT SCOPE_IDENTITY() AS ID ";
            }

            try
            {
                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    CloseDataReader();
                    using (var command = CreateCommand(query, connection))
                    {
                        command.Parameters.AddWithValue("ChannelID", channelID);
                        command.Parameters.AddWithValue("Dtmf", dtmf);
                        command.Parameters.AddWithValue("CallType", (int)callType);
                        command.Parameters.AddWithValue("DtDtmf", dtDtmf);
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        command.Parameters.AddWithValue("BinaBruto", binaBruto);
                        command.Parameters.AddWithValue("DtmfBruto", dtmfBruto);

                        // Compact path: the name lookup is read and its reader disposed before the
                        // INSERT runs on the same connection.
                        if (_useDataBaseCompact)
                        {
                            var comando = CreateCommand(querys, connection);
                            comando.Parameters.AddWithValue("ChannelID", channelID);
                            comando.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                            using (var reader = comando.ExecuteReader())
                            {
                                // Only the first matching row is read; any further matches are
                                // ignored.
                                if (reader.Read())
                                {
                                    cName = Convert.ToString(reader["cName"]);
                                    pName = Convert.ToString(reader["pName"]);
                                }
                            }
                            // Named parameters are matched by name, so adding these two after the
                            // others does not change how they bind.
                            command.Parameters.AddWithValue("pName", pName);
                            command.Parameters.AddWithValue("cName", cName);
                            command.ExecuteNonQuery();
                            // @@IDENTITY reports the last identity value generated on this
                            // connection, which here is the row from the INSERT just executed.
                            using (var identityCommand = CreateCommand("SELECT @@IDENTITY", connection))
                            {
                                return Convert.ToInt32(identityCommand.ExecuteScalar());
                            }
                        }
                        // SQL Server path: SCOPE_IDENTITY() returns a decimal, which
                        // Convert.ToInt32 narrows to the int id.
                        return Convert.ToInt32(command.ExecuteScalar());
                    }

                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "DAL");
                throw;
            }
        }
    }
}
