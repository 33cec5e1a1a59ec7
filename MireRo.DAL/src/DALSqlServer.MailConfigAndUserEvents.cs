/*
 * Stores and reads the email settings of user events in SQL Server. SaveMailConfig switches one
 * UserEventsOptions row on or off by event ID and control name, and GetUserEvents lists events
 * whose IDs are not in _eventsIdNotToList. Each call opens its own connection, logs any exception
 * under "DAL" and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public int SaveMailConfig(bool active, int userEventID, string controlName)
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();

                    using (var cmd = CreateCommand(@"UPDATE UserEventsOptions 
                                              SET Active = @Active
                                            WHERE UserEventID = @UserEventID AND ControlName = @ControlName", conn))
                    {
                        cmd.Parameters.AddWithValue("Active", active);
                        cmd.Parameters.AddWithValue("ControlName", controlName);
                        cmd.Parameters.AddWithValue("UserEventID", userEventID);

                        // Returns the affected row count, so 0 means no row matched both keys; no
                        // row is inserted in that case.
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // Rethrowing with a bare throw keeps the original stack trace for callers.
                throw;
            }
        }
        public List<UserEvents> GetUserEvents()
        {
            // _eventsIdNotToList is inserted as raw text into the IN list, so it must already be
            // valid SQL list contents, such as comma-separated IDs.
            string sql = @"SELECT UserEventID, FenbeVoID, Name 
                            FROM UserEvents WHERE UserEventID NOT IN (" + _eventsIdNotToList + ")";
            try
            {
                using (var conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();

                    var cmd = CreateCommand(sql, conn);

                    var mails = new List<UserEvents>();
                    // CloseConnection closes the connection when the reader closes; the enclosing
                    // using still disposes conn on return.
                    IDataReader dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dataReader.Read())
                    {
                        mails.Add(new UserEvents
                        {
                            UserEventID = Convert.ToInt32(dataReader["UserEventID"]),
                            FenbeVoID = Convert.ToInt32(dataReader["FenbeVoID"]),
                            Name = Convert.ToString(dataReader["Name"])
                        });
                    }
                    return mails;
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
