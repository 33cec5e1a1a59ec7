/*
 * Updates the note, the file path or both on one call, matching the row by CallID and the
 * instance's FenbeVoID. The SET list is built from whichever arguments are non-null. It returns
 * the number of rows changed; errors are logged under DAL and rethrown.
 */
using System;
using System.Windows.Forms;
using MireRo.Entities;
using MireRo.RecUtils;
using System.Data.SqlServerCe;
using MireRo.Driver.DataAccess;
using System.Data.SqlTypes;
using MireRo.Resources;
using System.Data.SqlClient;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region DET001
        public Int32 UpdateCallOnCell(Int32 callID, string note, string filepath = null)
        {
            String sql = "UPDATE calls SET ";
            
            if (note != null)
                sql = sql + " Note = @Note";
            
            // The comma is added only when a Note assignment already precedes FilePath; with both
            // given the list reads "Note = @Note ,FilePath = @FilePath".
            if (filepath != null)
                sql = sql + ((note != null) ? " ,FilePath = @FilePath" : " FilePath = @FilePath");

            sql = sql + " WHERE CallID = @CallID "
                + "  AND FenbeVoID = @FenbeVoID";

            try
            {
                using (var conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();

                    using (var cmd = CreateCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("CallID", callID);
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        // Parameters mirror the SQL: a null argument gets neither a clause nor a
                        // parameter, so its column keeps its value.
                        if (note != null)
                            cmd.Parameters.AddWithValue("Note", note);
                        if (filepath != null)
                            cmd.Parameters.AddWithValue("FilePath", filepath);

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
