/*
 * Reads two Config entries of the instance's FenbeVoID, the E1 audio base path and whether
 * recording starts when the application opens, each with a TOP 1 scalar query. Errors are logged
 * and rethrown.
 */
using System;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.Resources;
using System.Data.SqlClient;
using MireRo.ServerUtil;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Linq.Expressions;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer
    {
        public string GetE1ConfigAudioBasePath()
        {
            try
            {
                using (dynamic conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();
                    using (dynamic cmd = CreateCommand("SELECT TOP 1 Value FROM Config WHERE FenbeVoID = @FenbeVoID AND Name = 'E1AudioBasePath'", conn))
                    {
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        var ret = cmd.ExecuteScalar();

                        // A missing row gives null and a NULL Value gives DBNull, which prints as
                        // "", so both cases return an empty string.
                        return ret == null ? "" : ret.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        public bool GetE1ConfigStartRecordWhenAppOpens()
        {
            try
            {
                using (dynamic conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();
                    using (dynamic cmd = CreateCommand("SELECT TOP 1 Value FROM Config WHERE FenbeVoID = @FenbeVoID AND Name = 'StartRecordWhenAppOpens'", conn))
                    {
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        var ret = cmd.ExecuteScalar();

                        // No row returns false. Because ret is dynamic, the Convert.ToBoolean
                        // overload is chosen from its run-time type. A string must read "True" or
                        // "False" in any case, and "1" throws FormatException, unlike
                        // IsCtiEnabled, which goes through Convert.ToInt32.
                        return ret != null && Convert.ToBoolean(ret);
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
