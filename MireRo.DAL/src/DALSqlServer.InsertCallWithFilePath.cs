/*
 * Inserts a call row that records when a call began, the stored audio file's path and the channel,
 * and copies the provider and channel names into the row. On SQL Server one batch looks the names
 * up into variables and inserts. In compact mode a separate SELECT reads them into locals, which
 * the INSERT receives as parameters. Unlike the DTMF overload, it returns the ExecuteNonQuery
 * count rather than the new row's id. Any exception is logged and rethrown.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using MireRo.ServerUtil;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Channel Methods
        /// <summary>
        /// Insere as informações de uma chamada em uma base de dados a partir do
        /// id do canal, do timestamp do recebimento e do caminho do arquivo armazenado
        /// </summary>
        /// <param name="dtBegin">data e hora de recebimento da chamada</param>
        /// <param name="filepath">caminho onde o arquivo está armazenado</param>
        /// <param name="channelID">o id do canal na base de dados</param>
        /// <returns>Retorna o número de linhas afetadas pela inclusão</returns>
        public int InsertCall(DateTime dtBegin, string filepath, int channelID)
        {
            // When no Providers/Channels pair matches @ChannelID and @FenbeVoID, the variables
            // remain NULL and the row is inserted with NULL ProviderName and ChannelName.
            var sqlInsert = @"DECLARE @pName NVARCHAR(50), @cName NVARCHAR(35) 

                            SELECT @pName = p.Name, @cName = ch.Name FROM Providers p 
                                        INNER JOIN Channels ch ON p.ProviderID = ch.ProviderID 
                                                              AND p.FenbeVoID = ch.FenbeVoID   WHERE ch.ChannelID = @ChannelID AND ch.FenbeVoID = @FenbeVoID

                            INSERT INTO Calls ( FenbeVoID, ChannelID, DtBegin, FilePath, ProviderName, ChannelName ) 
                            VALUES ( @FenbeVoID, @ChannelID, @DtBegin, @FilePath, @pName, @cName )";

            // Used only in compact mode, where the insert statement has no lookup of its own.
            var sqlSelect = @"SELECT p.Name AS pName, ch.Name AS cName FROM Providers p 
                                        INNER JOIN Channels ch ON p.ProviderID = ch.ProviderID 
                                                              AND p.FenbeVoID = ch.FenbeVoID 
                                                              WHERE ch.ChannelID = @ChannelID AND ch.FenbeVoID = @FenbeVoID";

            // Empty defaults: a compact insert with no matching channel stores empty strings for
            // both names.
            var p = string.Empty;
            var c = string.Empty;

            // Compact mode replaces the batch with a bare INSERT, whose @pName and @cName must
            // then be supplied as parameters below.
            if (_useDataBaseCompact)
                sqlInsert = @"INSERT INTO Calls ( FenbeVoID, ChannelID, DtBegin, FilePath, ProviderName, ChannelName ) 
                            VALUES ( @FenbeVoID, @ChannelID, @DtBegin, @FilePath, @pName, @cName )";

            try
            {
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open(); CloseDataReader();

                    using (var dbCommand = CreateCommand(sqlInsert, cn))
                    {
                        dbCommand.Parameters.AddWithValue("DtBegin", dtBegin);
                        dbCommand.Parameters.AddWithValue("FilePath", filepath);
                        dbCommand.Parameters.AddWithValue("ChannelID", channelID);
                        dbCommand.Parameters.AddWithValue("FenbeVoID", FenbeVoID);


                        // The lookup runs on the same open connection, and its reader is disposed
                        // before the INSERT executes.
                        if (_useDataBaseCompact)
                        {
                            var dbCommandSelect = CreateCommand(sqlSelect, cn);

                            dbCommandSelect.Parameters.AddWithValue("ChannelID", channelID);
                            dbCommandSelect.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                            using (var dr = dbCommandSelect.ExecuteReader())
                            {
                                // Only the first returned row is read.
                                if (dr.Read())
                                {
                                    c = Convert.ToString(dr["cName"]);
                                    p = Convert.ToString(dr["pName"]);
                                }
                            }

                            dbCommand.Parameters.AddWithValue("pName", p);
                            dbCommand.Parameters.AddWithValue("cName", c);
                        }

                        // Executes whichever statement was chosen. In both modes the caller gets
                        // the count, not the new call id.
                        return dbCommand.ExecuteNonQuery();
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }
        #endregion
    }
}
