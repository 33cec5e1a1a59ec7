/*
 * Inserts one call record for a channel of the current FenbeVoID, storing the caller number, the
 * call type and a single date used for the begin, end and DTMF timestamps. On the full server, the
 * provider and channel names are looked up inside the same SQL batch through local variables. When
 * the compact database flag is set, a separate query fetches those names first and they are bound
 * as parameters. The method opens its own connection, returns the number of rows the insert
 * affected, and logs then rethrows any failure.
 */
using System;

using MireRo.Resources;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;
using System.Data.SqlServerCe;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    /// <summary>
    /// Implements the IDAL Interface and Disposable for SQL Server Databases
    /// </summary>
    public partial class DALSqlServer : Driver.DataAccess.IDAL, IDisposable
    {
        /// <summary>
        /// Insert a Call into the MG SQL Database
        /// </summary>
        /// <param name="bina">Bina</param>
        /// <param name="callType">Type</param>
        /// <returns>The number of affected rows</returns>
        public int InsertCall( int channelID, String bina, Int16 callType, DateTime binaDate, string binaBruto = "", string dtmfBruto="" )
        {
            // In the server batch, the declared variables start as NULL and stay NULL when the
            // SELECT finds no matching channel, so the call is still inserted with NULL
            // ProviderName and ChannelName. @DtDtmf fills DtBegin, DtEnd and DtDtmf alike.
            string s = @"DECLARE @pName NVARCHAR(50), @cName NVARCHAR(35)

                SELECT @pName = p.Name, @cName = ch.Name 
                FROM Providers p
                        INNER JOIN Channels ch ON p.ProviderID = ch.ProviderID 
                            AND p.FenbeVoID = ch.FenbeVoID
                  WHERE ch.ChannelID = @ChannelID AND ch.FenbeVoID = @FenbeVoID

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
              ) VALUES (  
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

            // sInfo repeats the batch lookup as a standalone query, and only the compact path runs
            // it.
            string sInfo = @"SELECT p.Name AS pName, ch.Name AS cName 
                FROM Providers p
                        INNER JOIN Channels ch ON p.ProviderID = ch.ProviderID 
                            AND p.FenbeVoID = ch.FenbeVoID
                  WHERE ch.ChannelID = @ChannelID AND ch.FenbeVoID = @FenbeVoID
                ";

            // The names default to empty strings, so on the compact path an unknown channel stores
            // empty names rather than NULL.
            String pName = string.Empty;
            string cName = string.Empty;

            if (_useDataBaseCompact)
            {
                // The compact SQL inserts the same columns but has no DECLARE; @pName and @cName
                // become ordinary parameters, filled further down.
                s = @"INSERT INTO Calls (  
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
              ) VALUES (  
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

            try
            {
                // add parameters
                using (dynamic cx = CreateConnection(GetConnectionString()))
                {
                    cx.Open();

                    // CALL INSERT
                    using (var cmd = CreateCommand(s, cx))
                    {
                        // FenbeVoID here is the class member rather than a parameter of this
                        // method, so the call is always stored under the instance's current
                        // FenbeVoID.
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        cmd.Parameters.AddWithValue("ChannelID", channelID);
                        cmd.Parameters.AddWithValue("Dtmf", bina);
                        cmd.Parameters.AddWithValue("CallType", callType);
                        cmd.Parameters.AddWithValue("BinaBruto", binaBruto);
                        cmd.Parameters.AddWithValue("DtmfBruto", dtmfBruto);
                        // DateTime.MinValue marks a missing date and is stored as NULL in all
                        // three date columns; any other value is stored in each of them.
                        if (binaDate == DateTime.MinValue)
                        {
                            cmd.Parameters.AddWithValue("DtDtmf", DBNull.Value);                            
                        } 
                        else
                        {
                            cmd.Parameters.AddWithValue("DtDtmf", binaDate);
                        }
                        // The name lookup runs on the same open connection, and its reader is
                        // disposed before the insert is executed.
                        if (_useDataBaseCompact)
                        {
                            using (var c = CreateCommand(sInfo, cx))
                            {
                                c.Parameters.AddWithValue("ChannelID", channelID);
                                c.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                                using (var rd = c.ExecuteReader())
                                {
                                    if (rd.Read())
                                    {
                                        cName = Convert.ToString(rd["cName"]);
                                        pName = Convert.ToString(rd["pName"]);
                                    }
                                }
                            }
                            cmd.Parameters.AddWithValue("pName", pName );
                            cmd.Parameters.AddWithValue("cName", cName );
                        }

                        // return the number of affected rows
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Log the Error
                Logger.Error(ex, "DAL");
                throw;
            }
        }

    }
}
