/*
 * Saves the "start recording when the app opens" flag through the usp_SaveConfig stored procedure,
 * keyed by FenbeVoID. Each call opens and disposes its own connection, turns the affected-row
 * count into a success flag, and logs any failure before rethrowing it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.ServerUtil;


namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region SaveE1ConfigStartRecordWhenAppOpens
        public bool SaveE1ConfigStartRecordWhenAppOpens(bool startRecordWhenAppOpens)
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    using (var command = CreateCommand("usp_SaveConfig", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        command.Parameters.AddWithValue("ConfigName", "StartRecordWhenAppOpens");
                        // bool.ToString stores the flag as the text "True" or "False".
                        command.Parameters.AddWithValue("Value", startRecordWhenAppOpens.ToString());
                        // Any nonzero count gives true, so 1 row gives true and 0 rows gives
                        // false; -1, returned when no count is reported, also gives true.
                        return Convert.ToBoolean(command.ExecuteNonQuery());
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace, so callers still receive the
                // exception after it is logged.
                throw;
            }
        }
        #endregion
    }
}
