/*
 * Adds one active audio provider row to the Providers table, keyed by the card number and tagged
 * with this instance's FenbeVoID, and returns how many rows were written. Each call opens and
 * disposes its own connection; any failure is logged under "DAL" and then passed on to the caller.
 */
using System;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Data.Common;
using MireRo.Resources;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region IDAL Members

        #region Providers

        public int InsertAudioProvider(short cardNumber, string name, string model)
        {
            try
            {
                using (var cnx = CreateConnection(GetConnectionString(null)))
                {
                    cnx.Open();
                    CloseDataReader();
                    var cmd = CreateCommand("INSERT INTO Providers (FenbeVoID, Provider, Name, Model, Active, Date) VALUES (@FenbeVoID, @Provider, @Name, @Model, @Active, @Date)", cnx);
                    using (cmd)
                    {
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        cmd.Parameters.AddWithValue("Provider", cardNumber);
                        cmd.Parameters.AddWithValue("Name", name);
                        cmd.Parameters.AddWithValue("Model", model);
                        // New providers always start active; this method takes no argument to
                        // change that.
                        cmd.Parameters.AddWithValue("Active", true);
                        // The timestamp is the server's local time, not UTC.
                        cmd.Parameters.AddWithValue("Date", DateTime.Now);
                        // ExecuteNonQuery returns the affected row count, so a successful
                        // single-row insert returns 1.
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
        #endregion

        #endregion
    }
}
