/*
 * Sets the three backup scheduling columns of the current FenbeVoID's AppConfig row in one UPDATE
 * and returns the number of rows changed. That number is 0 when no such row exists, because no row
 * is inserted. Every argument defaults to null and each null is written as NULL, so a call with no
 * arguments clears the whole schedule. Errors are logged under "DAL" and rethrown.
 */
using System;
using System.Data.SqlClient;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
		#region Code 0000 Backup Schedule


        public int SaveScheduleBackup(string scheduleDate = null, string bkpSchedOption = null, string bkpDataOptions = null)
        {
            try
            {
                using (var sqlCnn = CreateConnection(GetConnectionString()))
                {
                    sqlCnn.Open();
                    var sql = @"UPDATE AppConfig
                              SET DtBkpSchedule = @DtBkpSchedule
                                 ,BkpSchedOption = @BkpSchedOption
                                 ,BkpDataOptions = @BkpDataOptions
                            WHERE FenbeVoID = @FenbeVoID";
                    using (var sqlcmd = CreateCommand(sql, sqlCnn))
                    {
                        // Null is mapped to DBNull.Value in two equivalent forms: the ?? cast here
                        // and the if/else branches below.
                        sqlcmd.Parameters.AddWithValue("BkpDataOptions", (object)bkpDataOptions ?? DBNull.Value);
                        sqlcmd.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);
                        if (bkpSchedOption == null)
                            sqlcmd.Parameters.AddWithValue("BkpSchedOption", DBNull.Value);
                        else
                            sqlcmd.Parameters.AddWithValue("BkpSchedOption", bkpSchedOption);

                        if (scheduleDate == null)
                            sqlcmd.Parameters.AddWithValue("DtBkpSchedule", DBNull.Value);
                        else
                            sqlcmd.Parameters.AddWithValue("DtBkpSchedule", scheduleDate);
                        return sqlcmd.ExecuteNonQuery();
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
