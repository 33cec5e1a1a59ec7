/*
 * Records sync events in the SyncLogs table. Each call first purges entries older than a
 * configured number of days, then inserts one row stamped with FenbeVoID and the current time.
 * Errors during the insert are logged and reported as false instead of being thrown.
 */
using System;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Resources;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;
using System.Data.SqlServerCe;
using System.Data.Common;
using System.Linq.Expressions;
using System.Text;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL
    {
        public bool SaveLog(string source, string action, string description, int id = -1)
        {
            // elimina los logs que tienen mas de 90 días de antiguedad, que se pueden configurar Config S015 SAVELOG_DELETE_AFTER_MANY_DAYS
            int days = (GetConfig("SAVELOG_DELETE_AFTER_MANY_DAYS").Value != null) ?
                Convert.ToInt32(GetConfig("SAVELOG_DELETE_AFTER_MANY_DAYS").Value) : 90;
            // A setting of zero or less turns off the purge; with 30, entries dated before now
            // minus 30 days are deleted.
            if (days > 0)
            {
                DeleteLog(0, 0, "", "SaveLog", null, DateTime.Now.AddDays(-days));
            }

            StringBuilder str = new StringBuilder();
            str.AppendLine("INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description, Date)");
            str.AppendLine("VALUES (@FenbeVoID, @TableSource, @ID, @Action, @ErrorMessage, @Date)");

            try
            {
                using (var conexion = CreateConnection(GetConnectionString()))
                {
                    conexion.Open();

                    var command = CreateCommand(str.ToString(), conexion);
                    command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    command.Parameters.AddWithValue("TableSource", source);
                    command.Parameters.AddWithValue("Action", action);
                    command.Parameters.AddWithValue("ErrorMessage", description);
                    command.Parameters.AddWithValue("Date", DateTime.Now);
                    // An id of zero or below, including the default -1, is stored as NULL.
                    if (id > 0)
                        command.Parameters.AddWithValue("ID", id);
                    else
                        command.Parameters.AddWithValue("ID", DBNull.Value);

                    // One inserted row gives true, zero rows gives false.
                    return Convert.ToBoolean(command.ExecuteNonQuery());
                }
            }
            catch (Exception ex)
            {
                // A failure to open the connection or to insert ends up here and returns false.
                Logger.Error(ex, "SyncDAL");
            }
            return false;
        }
    }
}
