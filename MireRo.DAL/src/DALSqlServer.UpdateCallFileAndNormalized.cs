/*
 * Two single-column updates on a call identified by CallID and the instance's FenbeVoID: one
 * replaces the stored file path, the other sets the Normalized flag. Each opens its own
 * connection, disposes the command through the using block and returns the number of rows changed
 * (0 when no call matches). Each logs and rethrows any exception.
 */
using System;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using System.Windows.Forms;

namespace MireRo.DAL
{
	public partial class DALSqlServer : IDAL, IDisposable
	{
        #region Calls

        /// <summary>
        /// Overwrites FilePath with the given value; the previous path is not kept or appended to.
        /// </summary>
        public int UpdateCall(int callID, string filePath = null)
		{
            try
            {
                using (var r = CreateConnection(GetConnectionString()))
                {
                    r.Open();
                    var q = CreateCommand(@"UPDATE Calls SET FilePath = @FilePath WHERE CallID = @CallID AND FenbeVoID = @FenbeVoID", r);
                    using (q)
                    {
                        q.Parameters.AddWithValue("CallID", callID);
                        q.Parameters.AddWithValue("FilePath", filePath);
                        q.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        return q.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        /// <summary>
        /// Called with only a callID, the flag is set to true; pass false to clear it.
        /// </summary>
        public int UpdateCallNormalized(int callID, bool normalized = true)
        {
            try
            {
                using (var r = CreateConnection(GetConnectionString()))
                {
                    r.Open();
                    var q = CreateCommand(@"UPDATE Calls SET Normalized = @Normalized WHERE CallID = @CallID AND FenbeVoID = @FenbeVoID", r);
                    using (q)
                    {
                        q.Parameters.AddWithValue("CallID", callID);
                        q.Parameters.AddWithValue("Normalized", normalized);
                        q.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        return q.ExecuteNonQuery();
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
