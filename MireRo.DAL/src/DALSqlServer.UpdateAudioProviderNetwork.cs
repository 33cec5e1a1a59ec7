/*
 * Updates one audio provider's name, model and network settings with a parameterized SQL UPDATE
 * and returns the affected row count. Each call opens its own connection, closes any pending data
 * reader, binds every column from the arguments and logs then rethrows any failure.
 */
using System;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Audio Provider -------------------------------------------------------
        public int UpdateAudioProvider(int providerID, string name, string model, string ip, int port, string mask, string gateway, string mac)
        {
            try
            {
                using (dynamic c = CreateConnection(GetConnectionString(null)))
                {
                    c.Open();
                    CloseDataReader();

                    // Matching on both ProviderID and this instance's FenbeVoID means an ID that
                    // belongs to another FenbeVoID matches no row, so the call returns 0 rather
                    // than throwing.
                    var sql = @"UPDATE providers   SET Name = @Name       ,Model = @Model       ,IP = @IP       ,Port = @Port       ,Date = @Date       ,Mask = @Mask       ,Gateway = @Gateway       ,Mac = @Mac WHERE ProviderID = @ProviderID   AND FenbeVoID = @FenbeVoID";

                    using (dynamic cmd = CreateCommand(sql, c))
                    {
                        cmd.Parameters.AddWithValue("Name", name);
                        cmd.Parameters.AddWithValue("Model", model);
                        cmd.Parameters.AddWithValue("IP", ip);
                        cmd.Parameters.AddWithValue("Port", port);
                        // The Date column is stamped from the local clock at call time, not taken
                        // from the caller.
                        cmd.Parameters.AddWithValue("Date", DateTime.Now);
                        cmd.Parameters.AddWithValue("ProviderID", providerID);
                        cmd.Parameters.AddWithValue("Mask", mask);
                        cmd.Parameters.AddWithValue("Gateway", gateway);
                        cmd.Parameters.AddWithValue("Mac", mac);
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception x)
            {
                Logger.Error(x, "DAL");
                // A bare throw keeps the original stack trace after logging, so callers still
                // receive the exception.
                throw;
            }
        }
        #endregion
    }
}
