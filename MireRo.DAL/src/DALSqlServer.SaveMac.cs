/*
 * Inserts a MAC address row into macs for the current FenbeVoID, adding ProviderID only when a
 * positive providerID is passed. When _useDataBaseCompact is set, the MacID key is computed in
 * code as MAX(MacID) + 1 and inserted explicitly; otherwise that column is left out of the INSERT.
 * The result is the affected row count, and errors are logged under "DAL" and rethrown.
 */
using System;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public int SaveMAC(string mac, int providerID = -1)
        {
            // {0} and {1} are filled below with either the MacID column and its parameter or with
            // nothing, so one template serves both database kinds.
            string query = "INSERT INTO macs ({0}FenbeVoID, Mac) VALUES({1}@FenbeVoID, @Mac)";
            string queryID = "SELECT MAX(MacID) + 1 FROM Macs";

            if (providerID > 0)
                query = "INSERT INTO macs ({0}FenbeVoID, Mac, ProviderID) VALUES({1}@FenbeVoID, @Mac, @ProviderID)";
            if (_useDataBaseCompact)
                query = string.Format(query, "MacID, ", "@MacID, ");
            else
                query = string.Format(query, "", "");

            try
            {
                var cc = CreateConnection(GetConnectionString());

                using (cc)
                {
                    cc.Open();
                    CloseDataReader();
                    var cmd = CreateCommand(query, cc);

                    using (cmd)
                    {
                        cmd.Parameters.AddWithValue("Mac", mac);
                        cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                        if (providerID > 0)
                            cmd.Parameters.AddWithValue("ProviderID", providerID);

                        if (_useDataBaseCompact)
                        {
                            object o;
                            using (var idCmd = CreateCommand(queryID, cc))
                                o = idCmd.ExecuteScalar();
                            // MAX over an empty table yields NULL, which arrives as DBNull, so the
                            // first MAC gets ID 1. With a current maximum of 7, the new row gets
                            // 8.
                            int macID = (o == null || o == DBNull.Value) ? 1 : Convert.ToInt32(o);
                            cmd.Parameters.AddWithValue("MacID", macID);
                        }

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
    }
}
