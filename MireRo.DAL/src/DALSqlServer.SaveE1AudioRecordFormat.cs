/*
 * Saves the given audio record format as the "AudioRecordFormat" configuration value for the
 * current FenbeVoID through the usp_SaveConfig stored procedure, and reports whether any row was
 * affected.
 */
using System;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Entities;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
     
        public bool SaveE1ConfigAudioRecordFormat(string audioRecordFormat)
        {
            try
            {
                using (dynamic cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();
                    using (dynamic cmd = CreateCommand("usp_SaveConfig", cn))
                    {
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        cmd.Parameters.AddWithValue("ConfigName", "AudioRecordFormat");
                        cmd.Parameters.AddWithValue("Value", audioRecordFormat);
                        // ExecuteNonQuery returns an affected-row count, and Convert.ToBoolean
                        // turns 0 into false and any nonzero count, such as 1, into true.
                        return Convert.ToBoolean(cmd.ExecuteNonQuery());
                    }
                }
            }
            catch (Exception ex)
            {
                MireRo.RecUtils.Logger.Error(ex, "DAL");
                // The error is logged and then rethrown with its original stack, so a caller gets
                // the exception instead of a false result.
                throw;
            }

        }

    }
}
