/*
 * Runs the delete and query statements behind CTI imports and activation keys, each method opening
 * its own connection from the configured connection string and closing it when done. Deleting an
 * import clears its ticket fields, trunk-to-channel links and settings before the import row, in
 * one parameterized batch.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Text;
using MireRo.Entities;
using MireRo.Resources;
using MireRo.ServerUtil;
using MireRo.Driver.DataAccess;
using System.Data;


namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public bool DeleteCtiImport(int importID)
        {
            using (var conn = CreateConnection(GetConnectionString()))
            {
                conn.Open();
                var cmdText = new StringBuilder();
                // Child rows tied to the import are removed before the CtiImport row itself, so
                // nothing still refers to the import when it is deleted.
                cmdText.AppendLine("DELETE FROM CtiTicketFields WHERE ImportID = @ImportID;");
                cmdText.AppendLine("DELETE FROM CtiImportTrunksToChannels WHERE ImportID = @ImportID;");
                cmdText.AppendLine("DELETE FROM CtiImportSettings WHERE ImportID = @ImportID;");
                cmdText.AppendLine("DELETE FROM CtiImport WHERE ID = @ImportID;");

                var cmd = CreateCommand(cmdText.ToString(), conn);
                cmd.Parameters.AddWithValue("ImportID", importID);

                // The count covers the whole batch, so the result can be true when only child rows
                // existed and no CtiImport row matched.
                int affectedRows = cmd.ExecuteNonQuery();

                return (affectedRows > 0);
            }
        }

        public int DeleteCtiCallsAfterCallID(int importID, int initialCallID)
        {
            using (var conn = CreateConnection(GetConnectionString()))
            {
                conn.Open();
                var cmdText = new StringBuilder();
                // Selects calls on channels mapped to the import through
                // CtiImportTrunksToChannels; the lower bound is inclusive, so with initialCallID
                // 100 call 100 is deleted too.
                cmdText.AppendLine("DELETE FROM CtiCalls where CallID IN (select cc.CallID FROM CtiCalls cc");
                cmdText.AppendLine("          INNER JOIN Calls c ON cc.CallID = c.CallID AND cc.FenbeVoID = c.FenbeVoID ");
                cmdText.AppendLine("          INNER JOIN CtiImportTrunksToChannels ci ON c.ChannelID = ci.ChannelID ");
                cmdText.AppendLine("       WHERE ci.ImportID = @ImportID AND cc.CallID >= @InitialCallID)");

                var cmd = CreateCommand(cmdText.ToString(), conn);
                cmd.Parameters.AddWithValue("ImportID", importID);
                cmd.Parameters.AddWithValue("InitialCallID", initialCallID);
                int affectedRows = cmd.ExecuteNonQuery();
                
                // Returns the number of CtiCalls rows removed, zero when nothing matched.
                return affectedRows;
            }
        }

        public IList<Activation> GetActivationKeys()
        {
            var cmdText = new StringBuilder();
            // The guard skips the SELECT when the Activation table does not exist, so the reader
            // yields no rows and an empty list is returned.
            cmdText.AppendLine("IF OBJECT_ID('Activation') IS NOT NULL");
            cmdText.AppendLine("   SELECT ID, [ActivationKey], [Date] FROM Activation ORDER BY ID");

            using (var conn = CreateConnection(GetConnectionString()))
            {
                conn.Open();
              
                var cmd = CreateCommand(cmdText.ToString(), conn);
                var result = new List<Activation>();
                
                IDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    result.Add(new Activation() {ID = Convert.ToInt32(reader["ID"]), ActivationKey = Convert.ToString(reader["ActivationKey"]), 
                        Date = Convert.ToDateTime(reader["Date"] is DBNull ? DateTime.MinValue : reader["Date"]) }) ;
                }

                return result;
            }
        }
    }

}
