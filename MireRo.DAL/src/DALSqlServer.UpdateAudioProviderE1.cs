/*
 * Updates an existing provider row's Name and Protocol and stamps Date with the current local
 * time, returning the number of rows changed. The row is matched on both the provider's ProviderID
 * and its own FenbeVoID, so a mismatch in either yields 0 rather than an error. Any failure is
 * logged under the DAL category and rethrown unchanged.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
	public partial class DALSqlServer : IDAL, IDisposable
	{
        #region Providers
            
            
        public int UpdateAudioProviderE1(Provider provider)
        {
            try
            {
                using (var cnn = CreateConnection(GetConnectionString(null)))
                {
                    cnn.Open();
        
                    // Only these three columns change; the other fields of the row keep their
                    // stored values.
                    using (var cmd = CreateCommand("UPDATE providers" +
                                   "   SET Name = @Name" +
                                   "       ,Protocol = @Protocol" +
                                   "       ,Date = @Date" +
                                   " WHERE ProviderID = @ProviderID" +
                                   "   AND FenbeVoID = @FenbeVoID", cnn))
                    {
                        cmd.Parameters.AddWithValue("FenbeVoID", provider.FenbeVoID);
                        cmd.Parameters.AddWithValue("ProviderID", provider.ProviderID);
                        cmd.Parameters.AddWithValue("Name", provider.Name);
                        cmd.Parameters.AddWithValue("Protocol", provider.Protocol);
                        cmd.Parameters.AddWithValue("Date", DateTime.Now);
        
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }
        #endregion
	}
}
