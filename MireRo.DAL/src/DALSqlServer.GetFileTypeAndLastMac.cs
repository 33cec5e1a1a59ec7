/*
 * Reads single configuration values for this instance's FenbeVoID: the StartWithWindows flag and
 * FileType from AppConfig, and the Mac of the newest row in macs. Each method opens a connection
 * without a using block and passes it to the reader through CommandBehavior.CloseConnection. The
 * reader is stored in the shared _dr field, which goes through CloseDataReader before the query
 * and again in finally. Exceptions are logged under the DAL category and rethrown.
 */
using System;

using System.Data;

using System.Data.SqlClient;


using MireRo.Entities;

using MireRo.Driver.DataAccess;

using MireRo.RecUtils;



namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public bool GetStartWithWindows()
        {
            try
            {
                dynamic sqlConnection = CreateConnection(GetConnectionString(null));

                sqlConnection.Open();

                // CloseDataReader is called before _dr is overwritten with this method's reader.
                CloseDataReader();

                dynamic dcmd = CreateCommand("SELECT StartWithWindows FROM AppConfig WHERE FenbeVoID = @FenbeVoID", sqlConnection);

                dcmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                // If ExecuteReader fails, no reader owns the connection yet, so it is disposed
                // here before the exception goes on to the outer catch.
                try
                {
                    _dr = dcmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch
                {
                    sqlConnection.Dispose();
                    throw;
                }

                if (_dr.Read())
                {
                    // Only the first column of the first row is used; a missing row returns false.
                    return Convert.ToBoolean(_dr[0]);
                }

                return false;
            }
            catch(Exception ex)
            {
                Logger.Error(ex,"DAL");
                throw;
            }
            finally
            {
                // Runs on every exit path, including after the early return inside the if.
                CloseDataReader();
            }
        }
        public string GetFileType()
        {
            try
            {
                dynamic sqlConnection = CreateConnection(GetConnectionString(null));

                sqlConnection.Open();

                CloseDataReader();

                dynamic dcmd = CreateCommand("SELECT FileType FROM AppConfig WHERE FenbeVoID = @FenbeVoID", sqlConnection);

                dcmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                _dr = dcmd.ExecuteReader(CommandBehavior.CloseConnection);

                if (_dr.Read())
                {
                    // ToString on a DBNull value gives an empty string. A NULL FileType therefore
                    // returns an empty string, while a missing row returns null.
                    return _dr[0].ToString();
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
            finally
            {
                CloseDataReader();
            }
        }
        public string GetLastMAC()
        {
            try
            {
                dynamic sqlConnection = CreateConnection(GetConnectionString(null));

                sqlConnection.Open();

                CloseDataReader();

                // TOP 1 with ORDER BY MacID DESC selects the entry with the highest MacID.
                // ProviderID is selected too, but only column 0, Mac, is returned.
                dynamic dcmd = CreateCommand("SELECT TOP 1 Mac, ProviderID  FROM macs WHERE FenbeVoID = @FenbeVoID ORDER BY MacID DESC", sqlConnection);

                dcmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                _dr = dcmd.ExecuteReader(CommandBehavior.CloseConnection);

                if (_dr.Read())
                {
                    return _dr[0].ToString();
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
            finally
            {
                CloseDataReader();
            }
        }
    }
}
