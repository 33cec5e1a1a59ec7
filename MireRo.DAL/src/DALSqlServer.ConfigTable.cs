/*
 * Reads ticket source file names and a keep-source-file setting from the database. Each method
 * opens its own connection and turns any exception into a default result: empty text, an empty
 * list or false.
 */
using System;
using System.Collections.Generic;
using Microsoft;
using System.Data.SqlClient;
using System.Windows.Forms;
using MireRo.Entities;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL
    {
        public string GetLastTicketSourceFile()
        {
            try
            {
                // ORDER BY 1 sorts on the file name text itself, so for "a.txt" and "b.txt" the
                // result is "b.txt", not the most recently added row.
                string sql = "SELECT TOP 1 ISNULL(TicketSourceFile, '') AS TicketSourceFile FROM CtiTickets ORDER BY 1 DESC";

                using (dynamic cn = CreateConnection(GetConnectionString()))
                {
                    cn.Open();
                    dynamic cmd = CreateCommand(sql.ToString(), cn);

                    return cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        public System.Collections.Generic.IList<string> GetAllTicketSourceFiles()
        {
            try
            {
                // GROUP BY removes duplicate names, and UNION ALL then appends each matching
                // Config value as one more entry.
                string sql = "SELECT TicketSourceFile FROM CtiTickets GROUP BY TicketSourceFile " +
                    " UNION ALL SELECT Value FROM Config WHERE Name = 'E1_TICKET_FILES_TO_IGNONE' ";

                dynamic cmd;

                using (dynamic cn = CreateConnection(GetConnectionString()))
                {
                    cn.Open();
                    cmd = CreateCommand(sql.ToString(), cn);

                    var ret = new List<string>();

                    dynamic dr = cmd.ExecuteReader();
                    using (dr)
                    {
                        while (dr.Read())
                        {
                            // A NULL file name comes back as DBNull, and its ToString yields an
                            // empty entry.
                            ret.Add(dr[0].ToString());
                        }
                    }

                    return ret;
                }
            }
            catch (Exception ex)
            {
                return new List<string>();
            }
        }

        public bool IsToKeepSourceFile()
        {
            try
            {
                var c = GetConfig("E1_KEEP_SOURCE_FILE").Value;

                if (string.IsNullOrEmpty(c))
                {
                    return false;
                }

                else
                {
                    // Convert.ToBoolean accepts "True" or "false" in any case; any other text
                    // throws and falls through to false.
                    return Convert.ToBoolean(c);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
