/*
 * Deletes call records from the calls table, always filtered by the instance's FenbeVoID. The
 * first overload finds the newest CallID for a channel and start time, deletes that call's log
 * through DeleteCallLog, and then deletes the row using the same connection and command. The
 * second overload does the same for a comma-separated list of IDs. Both log exceptions through
 * Logger and rethrow them, and both close the shared _dr reader in finally.
 */
using System;
using System.Data.SqlClient;
using MireRo.RecUtils;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    /// <summary>
    /// 	DAL, использующий SQL Server
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {

        /// <summary>
        /// Удаляет из БД информацию о вызове.
        /// </summary> 
        /// <param name="channelID">ID канала</param>
        /// <param name="dtBegin">Дата начала вызова</param>
        public int DeleteCall(int channelID, DateTime dtBegin)
        {
            try
            {
                // TOP 1 with ORDER BY CallID DESC picks the highest CallID when several calls
                // share a channel and start time, so at most one row is deleted.
                string sql = "SELECT TOP 1 CallID FROM calls WHERE ChannelID = @ChannelID" +
                             " AND DtBegin = @DtBegin AND FenbeVoID = @FenbeVoID ORDER BY CallID DESC";
                using (dynamic cn = CreateConnection(GetConnectionString()))
                {
                    cn.Open();
                    dynamic cmd = CreateCommand(sql, cn);
                    cmd.Parameters.AddWithValue("ChannelID", channelID);
                    cmd.Parameters.AddWithValue("DtBegin", dtBegin);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    _dr = cmd.ExecuteReader(); // Выполнение операции выборки
                    if (_dr.Read())
                    {
                        if (_dr["CallID"] != null)
                        {
                            int callID = Convert.ToInt32(_dr["CallID"]);
                            // The reader is closed before the command runs again on the same
                            // connection, because an open reader would block that connection.
                            CloseDataReader();
                            if (callID < 0) return -1;
                            sql = "DELETE FROM calls WHERE CallID = @CallID " +
                                  "  AND FenbeVoID = @FenbeVoID";
                            cmd.CommandText = sql;
                            // The earlier parameters stay attached to the command, and the DELETE
                            // reuses the existing @FenbeVoID.
                            cmd.Parameters.AddWithValue("CallID", callID);
                            DeleteCallLog(callID);
                            return cmd.ExecuteNonQuery();
                        }
                        else
                        {
                            Logger.Error("DbException: Couldn't take CallID in UpdateCall.", "DAL");
                            throw new Exception("DbException: Couldn't take CallID in UpdateCall.");
                        }
                    }
                } //end using
                // Reached when the SELECT returns no row.
                return -1;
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

        /// <summary>
        /// Удаляет из БД информацию о вызове.
        /// </summary> 
        /// <param name="callIds">Перечень ID вызовов</param>
        public int DeleteCall(string callIds)
        {
            // Each item is parsed to an integer before it goes into the SQL, so "5, 7" becomes "IN
            // ( 5,7 )". An empty or non-numeric item throws FormatException before anything is
            // deleted.
            string sql = "DELETE FROM Calls WHERE CallID IN ( " +
                        string.Join(",", Array.ConvertAll(callIds.Split(','), s => Convert.ToInt32(s))) + " )" +
                        " AND FenbeVoID = @FenbeVoID";
            // Удаление истории вызовов
            var ids = callIds.Split(',');
            // Logs are deleted outside the try, so a failure here bypasses Logger and leaves the
            // calls rows untouched.
            foreach (var id in ids)
            {
                DeleteCallLog(Convert.ToInt32(id));
            }
            try
            {
                using (dynamic cn = CreateConnection(GetConnectionString()))
                {
                    cn.Open();
                    dynamic cmd = CreateCommand(sql, cn);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    return cmd.ExecuteNonQuery();
                } //end using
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
