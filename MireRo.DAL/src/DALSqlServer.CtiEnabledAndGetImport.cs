/*
 * Saves this server's CTI on/off switch through the usp_SaveConfig procedure and reads one
 * CtiImport row by ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using System.Windows.Forms;
using MireRo.RecUtils;
namespace MireRo.DAL
{
	public partial class DALSqlServer : IDAL, IDisposable
	{
    public bool SaveCtiEnabled(bool enabled)
    {
      try
      {
        using (var conn = CreateConnection(GetConnectionString(null)))
        {
          conn.Open();
          using (var cmd = CreateCommand("usp_SaveConfig", conn))
          {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
            cmd.Parameters.AddWithValue("ConfigName", "IsCtiEnabled");
            cmd.Parameters.AddWithValue("Value", enabled);
            // Any nonzero count gives true, including the -1 that ExecuteNonQuery returns when the
            // procedure reports no row count; zero gives false. Errors are logged and rethrown.
            return Convert.ToBoolean(cmd.ExecuteNonQuery());
          }
        }
      }
      catch (Exception exc)
      {
        Logger.Error(exc, "DAL");
        throw;
      }
    }

    /// <summary>
    /// Returns null when no row has the given ID; connection and query errors propagate without
    /// being logged.
    /// </summary>
    public MireRo.Entities.CtiImport GetImport(int importID)
    {
        using (var conn = CreateConnection(GetConnectionString(null)))
            {
                conn.Open();
                using (var cmd = CreateCommand("SELECT ID, Type FROM CtiImport WHERE ID = @ImportID", conn))
                {
                cmd.Parameters.AddWithValue("ImportID", importID);
                MireRo.Entities.CtiImport import = null;
                using (IDataReader reader = cmd.ExecuteReader())
                {
                if (reader.Read())
                {
                  import = new MireRo.Entities.CtiImport
                  {
                      ID = Convert.ToInt32(reader["ID"]),
                      Type = Convert.ToString(reader["Type"])
                  };
                }
                reader.Close();
                }
                return import;
                }
            }
        
    }
    
	}
}
