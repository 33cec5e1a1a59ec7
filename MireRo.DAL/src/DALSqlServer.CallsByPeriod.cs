/*
 * Reads calls by begin date, either fully into a list of Call objects or as an open reader that
 * the caller consumes; the reader variant is also kept in the shared _dr field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    /// <summary>
    /// DAL para se comunicar com uma instancia do SQL Server
    /// </summary>
    public partial class DALSqlServer : Driver.DataAccess.IDAL, IDisposable
    {
        /// <summary>
        /// Returns calls that began on or before date, lowest CallID first. A NULL DtBegin becomes
        /// DateTime.Now and a NULL FilePath becomes an empty string. Errors are not caught here.
        /// </summary>
        public IList<Call> GetCallsOlderThan(DateTime date)
        {
            using (var cn = CreateConnection(GetConnectionString()))
            {
                cn.Open();
                var cmd = CreateCommand("SELECT CallID, DtBegin, FilePath FROM Calls WITH (NOLOCK) WHERE DtBegin <= @Date ORDER BY CallID ASC", cn);
                cmd.Parameters.AddWithValue("Date", date);

                var resultado = new List<Call>();
                using (IDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    while (dr.Read())
                    {
                        resultado.Add(new Call
                        {
                            CallID = Convert.ToInt32(dr["CallID"]),
                            BeginDate = Convert.ToDateTime(dr["DtBegin"] is DBNull ? DateTime.Now : dr["DtBegin"]),
                            FilePath = Convert.ToString(dr["FilePath"] is DBNull ? "" : dr["FilePath"])
                        });
                    }
                }
                return resultado;
            }
        }

        public IDataReader GetCallsBetween(DateTime date, DateTime dateEnd)
        {
            try
            {
                var cn = CreateConnection(GetConnectionString());
                try
                {
                    cn.Open();
                    // CloseDataReader is called before _dr is replaced by the new reader.
                    CloseDataReader();
                    // A call matches when either DtBegin or DtDtmf lies in the inclusive range,
                    // and DISTINCT keeps a call that matches both from appearing twice.
                    var cmd = CreateCommand("SELECT DISTINCT CallID, DtBegin, FilePath FROM Calls WHERE DtBegin BETWEEN @DateStart AND @DateEnd " +
                                            "   OR DtDtmf BETWEEN @DateStart AND @DateEnd", cn);
                    cmd.Parameters.AddWithValue("DateStart", date);
                    cmd.Parameters.AddWithValue("DateEnd", dateEnd);
                    // The reader is returned open, and the caller must read and close it. Closing
                    // it also closes the connection because of CommandBehavior.CloseConnection.
                    return _dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch
                {
                    // If opening or executing fails, no reader exists to close the connection, so
                    // it is disposed here; the outer catch then logs and rethrows.
                    cn.Dispose();
                    throw;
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
