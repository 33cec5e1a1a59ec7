/*
 * Reports whether e-mail notification is enabled for recorder events by counting active
 * UserEventsOptions rows whose ControlName matches the event. Each method opens its own
 * connection, runs one COUNT and returns it, so callers treat a positive result as enabled. Any
 * exception is logged and turned into 0, which looks the same as disabled.
 */
using System;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {

        /// <summary>
        /// Counts active rows for 'rbRecOffEnabled'. Rows with Active=1 have a non-null Active, so
        /// COUNT(Active) equals the number of matching rows.
        /// </summary>
        public int RecOffSendMail()
        {
            try
            {
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();
                    var cmd = CreateCommand("SELECT COUNT(Active) FROM UserEventsOptions WHERE Active=1 AND ControlName='rbRecOffEnabled'", cn);
                    // COUNT over no rows is 0, never NULL, so Convert.ToInt32 always receives a
                    // number here.
                    int i = Convert.ToInt32(cmd.ExecuteScalar());
                    return i;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return 0;
            }        
        }

        /// <summary>
        /// Matches either of two names: one active row for 'rbLostConnectEnabled' and another for
        /// 'rbCantConnectEnabled' give 2. CantConnectSendMail counts only the second name.
        /// </summary>
        public int LostConnectSendMail()
        {
            try
            {
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();
                    var cmd = CreateCommand("SELECT COUNT(Active) FROM UserEventsOptions WHERE Active=1 AND (ControlName='rbLostConnectEnabled' OR ControlName='rbCantConnectEnabled')", cn);
                    int i = Convert.ToInt32(cmd.ExecuteScalar());
                    return i;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return 0;
            }
        }

        public int CantConnectSendMail()
        {            
            try
            {
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();
                    var cmd = CreateCommand("SELECT COUNT(Active) FROM UserEventsOptions WHERE Active=1 AND ControlName='rbCantConnectEnabled'", cn);
                    int i = Convert.ToInt32(cmd.ExecuteScalar());
                    return i;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return 0;
            }
        }

        /// <summary>
        /// Same pattern, counting only 'rbReconnectEnabled'.
        /// </summary>
        public int ReconnectSendMail()
        {
            try
            {
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();
                    var cmd = CreateCommand("SELECT COUNT(Active) FROM UserEventsOptions WHERE Active=1 AND ControlName='rbReconnectEnabled'", cn);
                    int i = Convert.ToInt32(cmd.ExecuteScalar());
                    return i;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return 0;
            }
        }

    }
}
