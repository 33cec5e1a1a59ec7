/*
 * Reads three settings from the AppConfig row of this instance's FenbeVoID: the reconnect retry
 * time, and the flags for starting recording and keeping it going. Each method opens a connection
 * and calls CloseDataReader. It then runs a one-column SELECT into the shared _dr field with
 * CommandBehavior.CloseConnection, reads the first row, and calls CloseDataReader again in
 * finally. A missing row yields a fixed default, and exceptions are logged under the DAL category
 * and rethrown.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;


using MireRo.DAL;
using MireRo.RecUtils;
using MireRo.Entities;
using MireRo.Driver.DataAccess;
using MireRo.ServerUtil;
using MireRo.Resources;
using System.Windows.Forms;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Not Mapped
        public short GetTimeTriesReconnect()
        {
            try
            {
                // The connection is not wrapped in using; it is closed through the reader opened
                // with CloseConnection.
                var cn = CreateConnection(GetConnectionString(null));
                cn.Open();
                CloseDataReader();

                dynamic cmd = CreateCommand("SELECT TimeTriesReconnect FROM AppConfig WHERE FenbeVoID = @FenbeVoID", cn);
                cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                _dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                if (_dr.Read())
                {
                    // Convert.ToInt16 throws OverflowException for values outside -32768 to 32767
                    // and InvalidCastException for NULL.
                    return Convert.ToInt16(_dr[0]);
                }
                else
                {
                    // -1 is returned when no AppConfig row exists for this FenbeVoID.
                    return -1;
                }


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

        public bool GetStartRecordingWhenAppOpens()
        {
            try
            {
                var cn = CreateConnection(GetConnectionString(null));
                cn.Open();
                CloseDataReader();

                dynamic cmd = CreateCommand("SELECT StartRecordingWhenAppOpens FROM AppConfig WHERE FenbeVoID = @FenbeVoID", cn);
                cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                _dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                if (_dr.Read())
                {
                    // Convert.ToBoolean accepts a bit (bool) value or a number, where any non-zero
                    // number reads as true.
                    return Convert.ToBoolean(_dr[0]);
                }
                else
                {
                    // A missing row reads the same as a stored false.
                    return false;
                }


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

        public bool GetKeepRecordingWhenAppClosed()
        {
            try
            {
                var cn = CreateConnection(GetConnectionString(null));
                cn.Open();
                CloseDataReader();

                dynamic cmd = CreateCommand("SELECT KeepRecordingWhenAppClosed FROM AppConfig WHERE FenbeVoID = @FenbeVoID", cn);
                cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                _dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                if (_dr.Read())
                {
                    // NULL in this column makes Convert.ToBoolean throw InvalidCastException,
                    // which is logged and rethrown.
                    return Convert.ToBoolean(_dr[0]);
                }
                else
                {
                    return false;
                }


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
        #endregion
    }
}
