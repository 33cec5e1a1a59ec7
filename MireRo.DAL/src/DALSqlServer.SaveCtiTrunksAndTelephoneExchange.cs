/*
 * Replaces stored CTI data in SQL Server with two methods, each sending one batch.
 * SaveCtiImportTrunksToChannels wipes CtiImportTrunksToChannels and reinserts the given list
 * through one multi-row INSERT. SaveCtiTelephoneExchange upserts a single CtiTelephoneExchanges
 * row by its explicit ID. Both build the SQL with a StringBuilder, open their own connection and
 * report success as at least one affected row. Neither catches exceptions, so database errors
 * reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;
using System.Data.SqlClient;

namespace MireRo.DAL
{
    public partial class DALSqlServer
    {
        /// <summary>
        /// An empty list still clears the table. ExecuteNonQuery reports the rows affected by the
        /// whole batch, so the result also counts rows removed by the DELETE.
        /// </summary>
        public bool SaveCtiImportTrunksToChannels(List<CtiImportTrunksToChannels> trunksToChannelsList)
        {
            using (dynamic connection = CreateConnection(GetConnectionString()))
            {
                StringBuilder sql = new StringBuilder();

                sql.AppendLine("DELETE FROM CtiImportTrunksToChannels; ");
                
                // The INSERT header is added only when there are rows. An empty list therefore
                // sends the DELETE alone, never an INSERT with no SELECT after it.
                if(trunksToChannelsList.Count > 0)
                    sql.AppendLine("INSERT INTO CtiImportTrunksToChannels( ImportID, ChannelID, TrunkID, TrunkType, TrunkName)");

                connection.Open();

                dynamic command = CreateCommand("", connection);

                for(int i = 0; i < trunksToChannelsList.Count; i++)
                {
                    // Each row becomes one SELECT whose parameter names carry the row index,
                    // keeping every name unique within the single command. For two rows the text
                    // reads INSERT ... SELECT @ImportID0, ... UNION ALL SELECT @ImportID1, ....
                    sql.AppendFormat(" UNION ALL SELECT  @ImportID{0}, @ChannelID{0}, @TrunkID{0}, @TrunkType{0}, @TrunkName{0}{1}", i, Environment.NewLine);

                    command.Parameters.AddWithValue("ImportID" + i, trunksToChannelsList[i].ImportID);
                    command.Parameters.AddWithValue("ChannelID" + i, trunksToChannelsList[i].ChannelID);
                    command.Parameters.AddWithValue("TrunkID" + i, trunksToChannelsList[i].TrunkID);
                    command.Parameters.AddWithValue("TrunkType" + i, trunksToChannelsList[i].TrunkType);
                    command.Parameters.AddWithValue("TrunkName" + i, trunksToChannelsList[i].TrunkName);

                    // This runs right after the first row is appended, when the builder holds
                    // exactly one " UNION ALL". Doing the Replace later would strip the separators
                    // between all rows.
                    if (i == 0)
                        sql.Replace(" UNION ALL", "");
                }

                command.CommandText = sql.ToString();
                int count = command.ExecuteNonQuery();

                // With 3 new rows replacing 5 old ones the batch reports 8, giving true. The
                // result is false only when nothing was deleted and nothing was inserted.
                return count > 0;
            }
        }

        public bool SaveCtiTelephoneExchange(CtiTelephoneExchange telephoneExchange)
        {
            using (SqlConnection connection = CreateConnection(GetConnectionString()))
            {
                 StringBuilder sql = new StringBuilder();
                
                sql.AppendLine("IF EXISTS (select 1 from CtiTelephoneExchanges where ID = @ID)");
                sql.AppendLine("BEGIN");
                sql.AppendLine("   UPDATE CtiTelephoneExchanges");
                sql.AppendLine("      SET Name = @Name,");
                sql.AppendLine("          Manufacturer = @Manufacturer,");
                sql.AppendLine("          Model = @Model,");
                sql.AppendLine("          TicketDurationRate = @TicketDurationRate,");
                sql.AppendLine("          MaxTicketDurationMargin = @MaxTicketDurationMargin");
                sql.AppendLine("    WHERE ID = @ID");
                sql.AppendLine("END");
                sql.AppendLine("ELSE");
                sql.AppendLine("BEGIN");
                // IDENTITY_INSERT must be ON to write an explicit ID into the identity column, and
                // it is switched OFF right after. SQL Server allows it on for only one table per
                // session at a time.
                sql.AppendLine("   SET IDENTITY_INSERT dbo.CtiTelephoneExchanges ON");
                sql.AppendLine("   INSERT INTO CtiTelephoneExchanges (ID, Name, Manufacturer,");
                sql.AppendLine("           Model, TicketDurationRate, MaxTicketDurationMargin)");
                sql.AppendLine("   VALUES (@ID, @Name, @Manufacturer, @Model, @TicketDurationRate,");
                sql.AppendLine("           @MaxTicketDurationMargin)");
                sql.AppendLine("   SET IDENTITY_INSERT dbo.CtiTelephoneExchanges OFF");
                sql.AppendLine("END");

                connection.Open();

                SqlCommand command = CreateCommand(sql.ToString(), connection);
                command.Parameters.AddWithValue("ID", telephoneExchange.ID);
                command.Parameters.AddWithValue("Name", telephoneExchange.Name);
                command.Parameters.AddWithValue("Manufacturer", telephoneExchange.Manufacturer);
                command.Parameters.AddWithValue("Model", telephoneExchange.Model);
                command.Parameters.AddWithValue("TicketDurationRate", telephoneExchange.TicketDurationRate);
                command.Parameters.AddWithValue("MaxTicketDurationMargin", telephoneExchange.MaxTicketDurationMargin);

                int count = command.ExecuteNonQuery();

                // Either branch affects the one row for that ID, so a successful run returns true.
                return count > 0;
            }
        }
    }
}
