/*
 * Reads CTI data: the registered telephone exchanges with their import settings, and pages of CTI
 * tickets. Both methods open a connection, read with CommandBehavior.CloseConnection and map each
 * row to an entity in a list. GetRegisteredCti lets any exception reach the caller, while
 * GetTickets logs and skips rows it cannot convert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.Entities.DAO;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Registered CTIs
        /// <summary>
        /// Get all registered CTI boxes
        /// </summary>
        /// <returns>The list of registered CTIs</returns>
        public IList<RegisteredCti> GetRegisteredCti()
        {
            // Because these are inner joins, an exchange appears only if it has import settings
            // that point at an existing CtiImport row. One RegisteredCti is produced per joined
            // row.
            var cmdText = new System.Text.StringBuilder();

            cmdText.AppendLine("SELECT s.ImportID, t.Name, i.Type, t.Manufacturer, t.Model");
            cmdText.AppendLine("  FROM CtiTelephoneExchanges t INNER JOIN CtiImportSettings s ON");
            cmdText.AppendLine("       t.ID = s.TelephoneExchangeID INNER JOIN CtiImport i ON s.ImportID = i.ID");

            // Declared dynamic, so CreateCommand and ExecuteReader are bound at run time; the
            // reader is held as IDataReader.
            using (dynamic connection = CreateConnection(GetConnectionString(null)))
            {
                connection.Open();

                dynamic cmd = CreateCommand(cmdText.ToString(), connection);
                IDataReader rd = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                var registeredCtiList = new List<RegisteredCti>();

                while (rd.Read())
                {
                    // Convert.ToString turns DBNull text columns into empty strings, but a DBNull
                    // ImportID makes Convert.ToInt32 throw.
                    registeredCtiList.Add(new RegisteredCti
                    {
                        ImportID = Convert.ToInt32(rd["ImportID"]),
                        TelExchangeManufacturer = Convert.ToString(rd["Manufacturer"]),
                        TelExchangeModel = Convert.ToString(rd["Model"]),
                        TelExchangeName = Convert.ToString(rd["Name"]),
                        AccessType = Convert.ToString(rd["Type"])
                    });
                }

                return registeredCtiList;
            }
        }
        #endregion

        /// <summary>
        /// Returns up to maxTicketsToTake tickets with ID greater than startTicketId, in ascending
        /// ID order. Passing the last returned ID therefore fetches the next page: startTicketId
        /// 100 with maxTicketsToTake 50 yields at most 50 rows, starting after ID 100.
        /// </summary>
        public IList<Ticket> GetTickets(int startTicketId, int maxTicketsToTake)
        {
            using (dynamic connection = CreateConnection(GetConnectionString(null)))
            {
                connection.Open();

                // Tickets dated before the day of the earliest call are excluded. If Calls is
                // empty, MIN returns NULL, the comparison is never true and no tickets come back.
                const string cmdText = "SELECT TOP (@TicketsToTake) * FROM CtiTickets WHERE ID > @StartID AND CONVERT(DATE, CallDateTime) >= CONVERT(DATE, (SELECT MIN(DtBegin) FROM Calls)) ORDER BY ID ASC";
                dynamic cmd = CreateCommand(cmdText, connection);

                cmd.Parameters.AddWithValue("StartID", startTicketId);
                cmd.Parameters.AddWithValue("TicketsToTake", maxTicketsToTake);
                IDataReader rd = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                var ticketList = new List<Ticket>();

                while (rd.Read())
                {
                    // A row whose conversion throws is logged and skipped, and the loop moves on,
                    // so the list can be shorter than the number of rows read.
                    try
                    {
                        // CallerID is stored as DialledNumber, and a NULL CallDateTime becomes the
                        // current time. Duration must parse as a TimeSpan: '00:03:15' gives 3
                        // minutes 15 seconds, while a NULL becomes an empty string that fails to
                        // parse and drops the row.
                        ticketList.Add(new Ticket()
                        {
                            ID = Convert.ToInt32(rd["ID"]),
                            DialledNumber = Convert.ToString(rd["CallerID"]),
                            Extension = Convert.ToString(rd["Extension"]),
                            CallDateTime = Convert.ToDateTime(rd["CallDateTime"] is DBNull ? DateTime.Now : rd["CallDateTime"]),
                            Duration = TimeSpan.Parse(Convert.ToString(rd["Duration"])),
                            CallType = Convert.ToString(rd["CallType"]),
                            TrunkID = Convert.ToString(rd["TrunkID"]),
                            TrunkType = Convert.ToString(rd["TrunkType"])
                        });
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "GetTickets");
                    }
                }

                return ticketList;
            }
        }
    }
}
