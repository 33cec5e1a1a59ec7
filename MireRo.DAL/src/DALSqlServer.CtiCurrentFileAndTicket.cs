/*
 * Stores the CTI import position, meaning the current file and current ticket, in
 * CtiImportSettings. It updates only the values passed and copies them onto the given settings
 * object.
 */
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using System;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {




        #region CtiImportSettings



        public void SaveCurrentFileAndCurrentTicket(CtiImportSettings importSettings, string currentFile = null, string currentTicket = null)
        {
            try
            {
                // Null means leave the value unchanged, while an empty string is written; if both
                // values are null, nothing runs.
                if (currentFile == null && currentTicket == null) return;
                // With both values the text becomes "UPDATE CtiImportSettings SET CurrentFile =
                // @CurrentFile , CurrentTicket = @CurrentTicket WHERE ID = @ID"; with one value,
                // only its column is set.
                StringBuilder sql = new StringBuilder();
                sql.Append("UPDATE CtiImportSettings SET ");
                if (currentFile != null)
                {
                    sql.Append(" CurrentFile = @CurrentFile ");
                    // The object is updated before the database write, so after a failed write it
                    // holds values the row does not.
                    importSettings.CurrentFile = currentFile;
                }
                if (currentTicket != null)
                {
                    if (currentFile != null) sql.Append(",");
                    sql.Append(" CurrentTicket = @CurrentTicket ");
                    importSettings.CurrentTicket = currentTicket;
                }
                sql.Append(" WHERE ID = @ID");
                using (dynamic cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();
                    dynamic cmd = CreateCommand(sql.ToString(), cn);
                    if (currentFile != null) cmd.Parameters.AddWithValue("@CurrentFile", currentFile);
                    if (currentTicket != null) cmd.Parameters.AddWithValue("@CurrentTicket", currentTicket);
                    cmd.Parameters.AddWithValue("@ID", importSettings.ID);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller gets no sign that the row was
                // not updated.
                Logger.Error(ex, "SaveCurrentFileAndCurrentTicket");
            }
        }


        #endregion

    }
}
