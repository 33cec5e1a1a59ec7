/*
 * Holds small helpers and the disposal logic of the data access class. It also holds a routine
 * that keeps the ChannelsStatus table in step with Channels, and a reader for the most recent call
 * on a channel. The ChannelsStatus routine does its work only when the compact database flag is
 * set: it first refreshes the status row of one channel and then adds status rows for channels
 * that lack one. The shared reader field _dr is closed by CloseDataReader and released by Dispose,
 * while the query methods here open their own connections.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.Entities;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {

        /// <summary>
        /// Returns the trimmed value, or an empty string when value is null or omitted; for example
        /// "  abc " gives "abc".
        /// </summary>
        public string ufn_AdjustTextValues(string value = null)
        {

            return value != null ? value.Trim() : "";
        }


        public void tr_ChannelsStatusOnChannelsUpdate(int FenbeVoID, int ChannelID)
        {
            // When the compact database flag is false, the method returns without touching any
            // table.
            if (_useDataBaseCompact)
            {
                using (dynamic conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();

                    // ChannelID is formatted straight into the query text as a number. If the
                    // channel row is missing, the update is skipped but the insert below still
                    // runs.
                    string query = string.Format("SELECT Name, ChannelType, Channel FROM Channels WHERE ChannelID = {0}",ChannelID);
                    IDataReader dr = CreateCommand(query, conn).ExecuteReader();
                    if (dr.Read())
                    {
                        // Both values come from the channel's Name column, and a NULL name becomes
                        // an empty string in each.
                        string channelName = dr["Name"] is DBNull ? "" : dr["Name"].ToString();
                        string name = dr["Name"] is DBNull ? "" : dr["name"].ToString();
                        StringBuilder sb = new StringBuilder();
                        sb.Append("UPDATE ");
                        sb.Append("ChannelsStatus ");
                        sb.Append("SET ");
                        sb.Append("ChannelName = @channelName ");
                        sb.Append(",Name = @name ");
                        // A NULL ChannelType is written as the quoted text '-1' and a NULL Channel
                        // as 0; otherwise the channel's own values are copied into the status row.
                        sb.AppendFormat(",ChannelType = '{0}' ", dr["ChannelType"] is DBNull ? "-1" : dr["ChannelType"].ToString());
                        sb.AppendFormat(",Channel = {0} ", dr["Channel"] is DBNull ? 0 : Convert.ToInt32(dr["Channel"]));
                        sb.Append("WHERE ");
                        sb.AppendFormat("FenbeVoID = {0} ", FenbeVoID);
                        sb.AppendFormat("AND ChannelID = {0} ", ChannelID);
                        // The EXISTS check limits the update to a channel that belongs to the
                        // given FenbeVoID, so a ChannelID from another FenbeVoID updates nothing.
                        sb.Append("AND EXISTS ( ");
                        sb.Append("SELECT ");
                        sb.Append("1 ");
                        sb.Append("FROM ");
                        sb.Append("Channels c ");
                        sb.Append("WHERE ");
                        sb.AppendFormat("c.FenbeVoID = {0} ", FenbeVoID);
                        sb.AppendFormat("AND c.ChannelID = {0} ", ChannelID);
                        sb.Append(")");
                        // Every column value has already been copied out, so the reader is closed
                        // before the update runs on the same connection.
                        dr.Close();
                        dynamic updateCommand = CreateCommand(sb.ToString(), conn);
                        updateCommand.Parameters.AddWithValue("channelName", channelName);
                        updateCommand.Parameters.AddWithValue("name", name);
                        updateCommand.ExecuteNonQuery();
                    }

                    // Adds a status row for every channel of an active provider under this
                    // FenbeVoID that has none yet; such channels are the ones where the LEFT JOIN
                    // leaves cs.ChannelID NULL. New rows start with CallStatus '-1' and
                    // RecordStatus 0 and use the channel Name for both name columns. Channels that
                    // already have a status row are left alone, so running this again right away
                    // inserts nothing more.
                    StringBuilder sb2 = new StringBuilder();
                    sb2.Append("INSERT INTO ");
                    sb2.Append("ChannelsStatus (FenbeVoID, ChannelID, ChannelType, ChannelName, Name, Channel, CallStatus, RecordStatus) ");
                    sb2.Append("SELECT ");
                    sb2.Append("c.FenbeVoID, c.ChannelID, c.ChannelType, c.Name, c.Name, c.Channel, '-1' AS [CallStatus], 0 AS [RecordStatus] ");
                    sb2.Append("FROM ");
                    sb2.Append("Providers p ");
                    sb2.Append("INNER JOIN Channels c ON c.FenbeVoID = p.FenbeVoID AND c.ProviderID = p.ProviderID ");
                    sb2.Append("LEFT JOIN ChannelsStatus cs ON c.FenbeVoID = cs.FenbeVoID AND c.ChannelID = cs.ChannelID ");
                    sb2.Append("WHERE ");
                    sb2.Append("p.Active = 1 ");
                    sb2.AppendFormat("AND c.FenbeVoID = {0} ", FenbeVoID);
                    sb2.Append("AND cs.ChannelID IS NULL ");
                    CreateCommand(sb2.ToString(), conn).ExecuteNonQuery();

                }

            }

        }

        public Call GetLastCallFromChannnelId(int channelId)
        {
            // The Call is created before the query, so a channel with no calls yields a Call with
            // default values rather than null.
            Call call = new Call();
            try
            {
                // The row with the highest CallID for the channel is taken as its last call.
                string query = "SELECT TOP 1 * FROM Calls WHERE ChannelID = @channelId ORDER BY CallID DESC";

                using (dynamic conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();
                  
                    dynamic objCommand = CreateCommand(query, conn);

                    objCommand.Parameters.AddWithValue("channelId", channelId);
                    // CloseConnection ties the connection's lifetime to the reader; the
                    // surrounding using also disposes the connection when the block ends.
                    IDataReader dr = objCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    // Because of TOP 1, the loop body runs at most once.
                    while (dr.Read())
                    {
                        call.CallID = Convert.ToInt32(dr["CallID"]);
                        call.ChannelID = Convert.ToInt32(dr["ChannelID"]);
                        call.ChannelName = Convert.ToString(dr["ChannelName"]);
                        call.ProviderName = Convert.ToString(dr["ProviderName"]); 
                        // NULL begin, end and DTMF dates are replaced with the current local time.
                        // NULL text columns become empty strings, and a NULL FilialCallID becomes
                        // 0.
                        call.BeginDate = Convert.ToDateTime(dr["DtBegin"] is DBNull ? DateTime.Now : dr["DtBegin"]);
                        call.EndDate = Convert.ToDateTime(dr["DtEnd"] is DBNull ? DateTime.Now : dr["DtEnd"]);
                        call.DtmfDate = Convert.ToDateTime(dr["DtDtmf"] is DBNull ? DateTime.Now : dr["DtDtmf"]);
                        // CallType receives the Outgoing column as text, and Identifier receives
                        // the Dtmf column.
                        call.CallType = Convert.ToString(dr["Outgoing"] is DBNull ? "" : dr["Outgoing"]);
                        call.Identifier = Convert.ToString(dr["Dtmf"] is DBNull ? "" : dr["Dtmf"]);
                        call.Note = Convert.ToString(dr["Note"] is DBNull ? "" : dr["Note"]);
                        call.FilePath = Convert.ToString(dr["FilePath"] is DBNull ? "" : dr["FilePath"]);
                        call.Completed = Convert.ToBoolean(dr["Completed"]);
                        call.FilialCallID = Convert.ToInt32(dr["FilialCallID"] is DBNull ? 0 : dr["FilialCallID"]);
                        call.FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]);
                        // Bina is filled from the BinaBruto column.
                        call.Bina = Convert.ToString(dr["BinaBruto"] is DBNull ? "" : dr["BinaBruto"]);
                    }
                }
                return call;
            }
            catch (Exception) { throw; }
        }
    

     

        /// <summary>
        /// Exposes the connection and command factories typed as object, so callers must cast the
        /// result to use it.
        /// </summary>
        public object GetCreateConnection(string connectionString)
        {
            return CreateConnection(connectionString);
        }
        public object GetCreateCommand(string query, System.Data.Common.DbConnection conn)
        {
            return CreateCommand(query, conn);
        }

        /// <summary>
        /// Closes the shared reader held in _dr, if any; unlike Dispose, it keeps the field set.
        /// </summary>
        private void CloseDataReader()
        {
            if (_dr != null)
                _dr.Close();
        }

        /// <summary>
        /// Disposal only releases the shared reader. The field is then set to null, so a second
        /// call does nothing.
        /// </summary>
        public void Dispose()
        {
            if(_dr != null) { _dr.Dispose(); }
           
            _dr = null;
        }
    }
}
