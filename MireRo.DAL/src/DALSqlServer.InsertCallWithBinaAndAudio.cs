/*
 * Inserts one call record for a channel of the current FenbeVoID, and this record also carries an
 * audio file path and a separate begin date. Like the shorter overload, it resolves provider and
 * channel names inside the server batch. When the compact database flag is set, it uses a separate
 * query instead and binds the names as parameters. Before building the command it closes the
 * class's shared reader; it then returns the row count from the insert and logs and rethrows any
 * exception.
 */
using System;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Security.Cryptography;
using MireRo.Resources;

namespace MireRo.DAL
{
    public partial class DALSqlServer : Driver.DataAccess.IDAL, IDisposable
    {
       public int InsertCall(int channelID, string bina, short callType, DateTime binaDate, DateTime callBeginDate, string audioFilepath, string binaBruto = "", string dtmfBruto = "")
        {
            // Column mapping: DtBegin takes @BeginDate, DtEnd and DtDtmf both take @DtDtmf, and
            // Filepath takes the audio path. If the channel lookup finds no row, the batch
            // variables stay NULL and the insert still runs.
            string sql = "DECLARE @pName NVARCHAR(50), @cName NVARCHAR(35) "
                           + " SELECT @pName = p.Name, @cName = ch.Name FROM Providers p "
                           + "         INNER JOIN Channels ch ON p.ProviderID = ch.ProviderID "
                           + "                               AND p.FenbeVoID = ch.FenbeVoID  "
                           + " WHERE ch.ChannelID = @ChannelID AND ch.FenbeVoID = @FenbeVoID "

                           + "INSERT INTO Calls "
                           + "( "
                           + "  FenbeVoID, ChannelID, Dtmf, Outgoing, DtBegin, DtEnd, DtDtmf, "
                           + "  ProviderName, ChannelName, Filepath, BinaBruto, DtmfBruto "
                           + ") VALUES ("
                           + "  @FenbeVoID, @ChannelID, @Dtmf, @CallType, @BeginDate, @DtDtmf, "
                           + "  @DtDtmf, @pName, @cName, @Filepath, @BinaBruto, @DtmfBruto )";

            // This is the standalone form of the batch lookup and is used only on the compact
            // path.
            string sqlProvChann = "SELECT p.Name AS pName, ch.Name AS cName FROM Providers p "
                          + "INNER JOIN Channels ch ON p.ProviderID = ch.ProviderID "
                          + "AND p.FenbeVoID = ch.FenbeVoID "
                          + "WHERE ch.ChannelID = @ChannelID AND ch.FenbeVoID = @FenbeVoID";

            //compact
            String pName = String.Empty,
                   cName = String.Empty;            

            if (_useDataBaseCompact)
            {
                //compact: no soporta subselects ni variables locales
                sql = "INSERT INTO Calls "
                           + "("
                           + "   FenbeVoID, ChannelID, Dtmf, Outgoing, DtBegin, DtEnd, DtDtmf, "
                           + "   ProviderName, ChannelName, Filepath, BinaBruto, DtmfBruto) "
                           + "VALUES ("
                           + "   @FenbeVoID, @ChannelID, @Dtmf, @CallType, @BeginDate, @DtDtmf, "
                           + "   @DtDtmf, @pName, @cName, @Filepath, @BinaBruto, @DtmfBruto)";
            }

            try{
                using (dynamic conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();

                    // Closes any reader still held in the shared _dr field before new commands
                    // run; the connection and readers opened in this method are separate objects.
                    CloseDataReader();
                    using (dynamic cmd = CreateCommand(sql, conn))
                    {
                        // this.FenbeVoID is the instance member, so callers cannot choose another
                        // FenbeVoID for the record.
                        cmd.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);
                        cmd.Parameters.AddWithValue("ChannelID", channelID);
                        cmd.Parameters.AddWithValue("Dtmf", bina);
                        cmd.Parameters.AddWithValue("CallType", callType);
                        cmd.Parameters.AddWithValue("Filepath", audioFilepath);
                        cmd.Parameters.AddWithValue("BinaBruto", binaBruto);
                        cmd.Parameters.AddWithValue("DtmfBruto", dtmfBruto);

                        // A DateTime.MinValue begin date is stored as NULL. For example,
                        // callBeginDate MinValue with binaDate set gives a NULL DtBegin, while
                        // DtEnd and DtDtmf hold binaDate.
                        if (callBeginDate == DateTime.MinValue)
                        {
                            cmd.Parameters.AddWithValue("BeginDate", DBNull.Value);
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("BeginDate", callBeginDate);
                        }

                        // The same MinValue rule applies to binaDate, which fills both DtEnd and
                        // DtDtmf.
                        if (binaDate == DateTime.MinValue)
                        {
                            cmd.Parameters.AddWithValue("DtDtmf", DBNull.Value);
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("DtDtmf", binaDate);
                        }

                        if (_useDataBaseCompact)
                        {
                            // The lookup runs on the same connection, and its reader is disposed
                            // before the insert executes.
                            dynamic cmdProvChann = CreateCommand(sqlProvChann, conn);
                            cmdProvChann.Parameters.AddWithValue("ChannelID", channelID);
                            cmdProvChann.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);
                            
                            using (dynamic dr = cmdProvChann.ExecuteReader())
                            {
                                if (dr.Read())
                                {
                                    // With no matching channel the names stay empty strings, so
                                    // the compact path stores empty names where the server batch
                                    // stores NULL.
                                    pName = Convert.ToString(dr["pName"]);
                                    cName = Convert.ToString(dr["cName"]);
                                }
                            }

                            cmd.Parameters.AddWithValue("pName", pName);
                            cmd.Parameters.AddWithValue("cName", cName);
                        }

                        // Returns the number of rows affected by the INSERT.
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {                
                MireRo.RecUtils.Logger.Error(ex, "DAL");
                throw;
            }            
        }
    }
}
