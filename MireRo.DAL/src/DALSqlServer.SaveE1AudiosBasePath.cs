/*
 * Saves an audio base path as a configuration value by calling the usp_SaveConfig stored
 * procedure, with the value stored under the fixed name "E1AudioBasePath" and the instance's
 * FenbeVoID.
 */
using System;
using System.Data;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public bool SaveE1AudiosBasePath(string audioBasePath)
        {
            try
            {
                // The connection and command are dynamic, so their members are resolved at run
                // time rather than checked at compile time.
                using (dynamic oConnection = CreateConnection(GetConnectionString(null)))
                {
                    oConnection.Open();
                    using (dynamic oCommand = CreateCommand("usp_SaveConfig", oConnection))
                    {
                        oCommand.CommandType = CommandType.StoredProcedure;
                        oCommand.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        oCommand.Parameters.AddWithValue("ConfigName", "E1AudioBasePath");
                        oCommand.Parameters.AddWithValue("Value", audioBasePath);
                        // Any nonzero affected-row count gives true, and zero gives false.
                        return Convert.ToBoolean(oCommand.ExecuteNonQuery());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // The bare throw keeps the original stack trace after logging.
                throw;
            }
        }
    }
}
