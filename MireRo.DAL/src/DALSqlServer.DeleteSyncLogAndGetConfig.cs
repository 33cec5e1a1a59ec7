/*
 * Deletes sync log rows that match an optional set of filters, and reads one named configuration
 * entry. Each method opens its own connection from the configured connection string. Both catch
 * any exception and hand it to the logger, so callers get no error back: DeleteLog just returns,
 * and GetConfig returns a Config with whatever fields were filled.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Text;

namespace MireRo.DAL
{
    public partial class DALSqlServer: MireRo.Driver.DataAccess.IDAL, IDisposable
    {
        /// <summary>
        /// Any argument left at its default (zero, blank or null) adds no condition, so with every
        /// default the filter is empty and all rows in SyncLogs match.
        /// </summary>
        private void DeleteLog(int SyncLogID = 0, int FenbeVoID = 0, string TableSource = "", string Action = "", DateTime? dtInicial = null, DateTime? dtFinal = null)
        {
            try
            {
                StringBuilder SQLFilter = new StringBuilder();
                StringBuilder SQL = new StringBuilder();

                if (SyncLogID > 0) 
                    SQLFilter.AppendFormat(" AND SyncLogID = {0} ", SyncLogID);

                if (FenbeVoID > 0)
                    SQLFilter.AppendFormat(" AND FenbeVoID = {0} ", FenbeVoID);

                // Text filters compare against the column trimmed on both sides and are passed as
                // parameters; these are added later under the same blank checks, so each
                // placeholder has a matching parameter.
                if (!string.IsNullOrWhiteSpace(TableSource))
                    SQLFilter.Append(" AND LTRIM(RTRIM(TableSource)) = @TableSource ");

                if (!string.IsNullOrWhiteSpace(Action))
                    SQLFilter.Append(" AND LTRIM(RTRIM(Action)) = @Action ");
                
                // Date bounds are widened to whole days and the time part of each argument is
                // dropped, so a final date in the afternoon of 5 March still covers up to 23:59:59
                // that day.
                if (dtInicial != null)
                    SQLFilter.AppendFormat(" AND Date >= '{0}' ", Convert.ToDateTime(dtInicial).ToString("yyyy-MM-dd 00:00:00"));

                if (dtFinal != null)
                    SQLFilter.AppendFormat(" AND Date <= '{0}' ", Convert.ToDateTime(dtFinal).ToString("yyyy-MM-dd 23:59:59"));

                using (var conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();

                    // The same filter text goes into both the existence check and the delete, so
                    // both see the same conditions; "1 = 1" lets every filter start with AND.
                    SQL.AppendLine($" IF EXISTS(SELECT NULL FROM SyncLogs WITH (NOLOCK) WHERE 1 = 1 {SQLFilter} ) ");
                    SQL.AppendLine($" DELETE FROM SyncLogs WHERE 1 = 1 {SQLFilter} ");

                    var comm = CreateCommand(SQL.ToString(), conn);

                    if (!string.IsNullOrWhiteSpace(TableSource))
                        comm.Parameters.AddWithValue("@TableSource", TableSource);

                    if (!string.IsNullOrWhiteSpace(Action))
                        comm.Parameters.AddWithValue("@Action", Action);

                    comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                MireRo.RecUtils.Logger.Error(ex, "SyncDAL");
            }
        }

        public Entities.Config GetConfig(string byConfigName)
        {
            var oRet = new Entities.Config();

            try
            {
                // Only the stored name is trimmed; the argument is compared as given.
                string sql = "SELECT * FROM Config WITH (NOLOCK) WHERE LTRIM(RTRIM(Name)) = @configName";

                using (var conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();

                    var comm = CreateCommand(sql.ToString(), conn);

                    comm.Parameters.AddWithValue("configName", byConfigName);

                    IDataReader dr = comm.ExecuteReader();

                    // If several rows match, each overwrites the last and the final row read wins;
                    // if none match, the defaults of a new Config are returned.
                    while (dr.Read())
                    {
                        // The two IDs are converted with no DBNull check, so a null there throws
                        // into the catch and the fields filled so far are kept.
                        oRet.FenbeVoId = Convert.ToInt32(dr["FenbeVoID"]);
                        oRet.ConfigId = Convert.ToInt32(dr["ConfigID"]);
                        oRet.Name = dr["Name"].ToString();
                        // Nullable text columns become an empty string instead of null.
                        oRet.Value = dr["Value"] != DBNull.Value ? dr["Value"].ToString(): "";
                        oRet.ValueType = dr["ValueType"] != DBNull.Value ? dr["ValueType"].ToString() : "";
                        oRet.Description = dr["Description"] != DBNull.Value ? dr["Description"].ToString() : "";
                    }
                }
            }
            catch (Exception ex)
            {
                MireRo.RecUtils.Logger.Error(ex, $"{ nameof(GetConfig) }");
            }

            return oRet;
        }
    }
}
