/*
 * Writes a provider's editable fields (name, model, network address settings, MAC and provider
 * number) back to its providers row and returns the affected row count. The row is matched on the
 * entity's ProviderID together with its FenbeVoID, so 0 means no row had that pair. Date is not
 * read from the entity but set to the local time of the update. Exceptions are logged under DAL
 * and rethrown with their original stack.
 */
using System;
using MireRo.Entities;
using MireRo.ServerUtil;
using System.Data.SqlServerCe;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using System.Data.SqlClient;
using MireRo.Resources;
using System.Windows.Forms;


namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
         /// <summary>
        /// Update Provider
        /// </summary>
        public int UpdateAudioProvider(Provider provider)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    using (var command = CreateCommand(
                        @"UPDATE providers
   SET Name = @Name
       ,Model = @Model
       ,IP = @IP
       ,Port = @Port
       ,Date = @Date
       ,Mask = @Mask
       ,Gateway = @Gateway
       ,Mac = @Mac
       ,Provider = @Provider
 WHERE ProviderID = @ProviderID
   AND FenbeVoID = @FenbeVoID", connection))
                    {
                        command.Parameters.AddWithValue("FenbeVoID", provider.FenbeVoID);
                        command.Parameters.AddWithValue("ProviderID", provider.ProviderID);
                        // The Provider column is filled from the entity's ProviderNumber, not from
                        // its ProviderID.
                        command.Parameters.AddWithValue("Provider", provider.ProviderNumber);
                        command.Parameters.AddWithValue("Name", provider.Name);
                        command.Parameters.AddWithValue("Model", provider.Model);
                        command.Parameters.AddWithValue("IP", provider.IP);
                        command.Parameters.AddWithValue("Port", provider.Port);
                        // Date records when the row was last written, using the local clock.
                        command.Parameters.AddWithValue("Date", DateTime.Now);
                        command.Parameters.AddWithValue("Mask", provider.Mask);
                        command.Parameters.AddWithValue("Gateway", provider.Gateway);
                        command.Parameters.AddWithValue("Mac", provider.Mac);
                        return command.ExecuteNonQuery();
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
