/*
 * Reads channel and call data from SQL Server for the data-access class. Each method opens its own
 * connection from the default connection string, runs one query and reads all results before the
 * connection is disposed. Any failure is logged under "DAL" and rethrown. The channel query is
 * limited to this instance's FenbeVoID and to active providers whose Model is 'MGE1'. The call
 * query returns the newest or oldest N calls joined to their channels, as a DataSet table named
 * "calls".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.Entities;

namespace MireRo.DAL
{
    public partial class DALSqlServer : MireRo.Driver.DataAccess.IDAL, IDisposable
    {
        /// <summary>
        /// Retorna os canais dos provedores ativos cujo atributo "Model" seja 'MGE1'
        /// </summary>
        /// <returns>A lista de Canais</returns>
        public IList<Channel> GetE1ChannelsByProvider()
        {
            try
            {
                using(var cnn = CreateConnection(GetConnectionString(null)))
                {
                    cnn.Open();
                    // The subquery keeps only channels of providers that are active and whose
                    // Model is 'MGE1'. Ordering by channel number gives callers a stable sequence.
                    var cmd = CreateCommand("SELECT FenbeVoID, ChannelID, ProviderID, Channel, Name, Number, SecsBetweenCalls, Enabled, ShowNameOrNumber " +
                        " FROM Channels WHERE ProviderID IN (select ProviderID from Providers where Active = 1 and Model = 'MGE1') " +
                        "  AND FenbeVoID = @FenbeVoID ORDER BY Channel", cnn);
                    // Further limits the rows to this instance's FenbeVoID, so channels of other
                    // FenbeVoID values are never returned.
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    IList<Channel> channels = new List<Channel>();
                    IDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each column is read by name. A SecsBetweenCalls value outside the Int16
                        // range makes Convert.ToInt16 throw OverflowException, which the catch
                        // block logs and rethrows.
                        channels.Add(new Channel
                        {
                            FenbeVoID      = Convert.ToInt32(reader["FenbeVoID"]),
                            ChannelID       = Convert.ToInt32(reader["ChannelID"]),
                            ProviderID      = Convert.ToInt32(reader["ProviderID"]),
                            Name            = Convert.ToString(reader["Name"]),
                            ChannelNumber   = Convert.ToInt32(reader["Channel"]),
                            Number          = Convert.ToString(reader["Number"]),
                            SecsBetweenCalls = Convert.ToInt16(reader["SecsBetweenCalls"]),
                            ShowNameOrNumber = Convert.ToBoolean(reader["ShowNameOrNumber"]),
                            Enabled         = Convert.ToBoolean(reader["Enabled"])
                        });
                    }
                    // The list is fully built before the connection is disposed, so it stays
                    // usable afterward. An empty list means that no channel matched.
                    return channels;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }


        /// <summary>
        /// Obtém o dataset com os registros de chamadas, ordenados pelo identificador da chamada.
        /// </summary>
        /// <param name="qtResults">Quantidade de results</param>
        /// <param name="asc">ASC (ascendente) ou DESC (descendente)</param>
        /// <returns>Retorna o dataset com os registros de chamadas</returns>
        public DataSet GetCallsServerDS(int qtResults = 100, bool asc = false)
        {
            try
            {
                using (var cnn = CreateConnection(GetConnectionString(null)))
                {
                    cnn.Open();

                    // qtResults and the sort direction are formatted straight into the query text.
                    // Duration adds the seconds from DtBegin to DtEnd to a zero date and formats
                    // the result as a time, so 125 seconds becomes 00:02:05. Calls join Channels
                    // on both ChannelID and FenbeVoID, but the rows are not filtered by any
                    // FenbeVoID.
                    using (var cmd = CreateCommand(String.Format(
                        " SELECT TOP {0} c.CallID, c.ProviderName, c.ChannelName, c.ChannelID, " + /* 4 */
                        "	      CONVERT(nvarchar(10), c.DtBegin, 103) AS [Date], CONVERT(nvarchar(8), c.DtBegin, 108) AS [Time], " +     /* 6 */
                        "        CONVERT (nvarchar(8), DATEADD(SECOND, (DATEDIFF(S, c.DtBegin, c.DtEnd)),0),108) AS [Duration], "+          /* 7 */
                        "        c.Outgoing, c.DtEnd, c.DtDtmf, c.Dtmf, c.Note, c.FilePath, ch.Channel " +
                        " FROM Calls c INNER JOIN Channels ch ON c.ChannelID = ch.ChannelID AND c.FenbeVoID = ch.FenbeVoID " +
                        " ORDER BY c.CallID {1} ", qtResults, asc ? "ASC" : "DESC"), cnn))
                    {
                        var reader = cmd.ExecuteReader();

                        DataSet ds = new DataSet();
                        // Copies every row into a table named "calls", so the DataSet holds the
                        // data itself once the connection is gone.
                        ds.Load(reader, LoadOption.PreserveChanges, "calls");
                        return ds;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }



    }
}
