/*
 * Marks a provider inactive and deletes the call access rules of its channels, and reads the
 * distinct Mac values; every query is filtered by the instance's FenbeVoID. Each method opens its
 * own connection and calls CloseDataReader before running commands, since the class keeps a shared
 * reader in _dr. Failures are logged under "DAL" and rethrown.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Collections.Generic;
using System.Linq;

using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;


namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// The provider row is kept and only marked inactive; the return value is the number of
        /// Providers rows updated, zero when no row matches the id and FenbeVoID.
        /// </summary>
        public int DeleteProvider(int providerId)
        {
            int i = 0;

            try
            {
                using (dynamic con = CreateConnection(GetConnectionString(null)))
                {
                    con.Open();
                    CloseDataReader();

                    using (dynamic cmd1 = CreateCommand(" UPDATE Providers" +
                                                        "    SET Active = 0" +
                                                        "  WHERE ProviderID = @ProviderID" +
                                                        "    AND FenbeVoID = @FenbeVoID", con))
                    {
                        cmd1.Parameters.AddWithValue("ProviderID", providerId);
                        cmd1.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                        // Only this UPDATE's count is returned; the rule deletion's count is
                        // discarded.
                        i = cmd1.ExecuteNonQuery();
                    }

                    // The subquery ignores Active, so rules of all the provider's channels go,
                    // even when the UPDATE matched nothing.
                    using (dynamic cmd2 = CreateCommand("DELETE FROM CallsAccessRules" +
                                                        "  WHERE ChannelID in" +
                                                        " ( select ChannelID from Channels where ProviderID = @ProviderID and FenbeVoID = @FenbeVoID )" +
                                                        "    AND FenbeVoID = @FenbeVoID", con))
                    {
                        cmd2.Parameters.AddWithValue("ProviderID", providerId);
                        cmd2.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                        cmd2.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception x)
            {
                Logger.Error(x, "DAL");
                // A bare throw keeps the original stack trace, so return i is reached only on
                // success.
                throw;
            }

            return i;
        }

        public List<string> GetMacList()
        {
            try
            {
                dynamic con = CreateConnection(GetConnectionString(null));
                con.Open();
                CloseDataReader();

                dynamic cmd = CreateCommand("SELECT DISTINCT Mac" +
                                            "  FROM Macs" +
                                            " WHERE FenbeVoID = @FenbeVoID", con);

                cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                // CloseConnection ties the connection to the reader, because con has no using
                // block and closes only when the reader does.
                _dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                var result = new List<string>();

                while (_dr.Read())
                {
                    result.Add(_dr[0].ToString());
                }

                return result;
            }
            catch (Exception x)
            {
                Logger.Error(x, "DAL");
                throw;
            }
            finally
            {
                // This runs on both the return path and the rethrow path.
                CloseDataReader();
            }
        }

    }
}
