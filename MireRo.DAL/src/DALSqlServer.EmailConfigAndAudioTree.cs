/*
 * Reads per-installation settings from the AppConfig table, filtering each query by the FenbeVoID
 * value. The SMTP columns become an EmailConfig, and two text columns are returned as plain
 * strings. Each method opens its own connection from GetConnectionString(null). GetEmailConfig
 * uses the class's shared _dr reader, so it closes any reader left open before it queries and
 * closes it again in finally. GetEmailConfig logs errors and returns an empty EmailConfig, while
 * the two string getters log and rethrow.
 */
using MireRo.Entities;
using MireRo.RecUtils;
using System;
using System.Data;

namespace MireRo.DAL
{
    public partial class DALSqlServer : MireRo.Driver.DataAccess.IDAL, IDisposable
    {
        public EmailConfig GetEmailConfig()
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();
                    // Releases any reader still held in _dr from an earlier call before this query
                    // replaces it.
                    CloseDataReader();

                    var cmd = CreateCommand($"SELECT SmtpServer, SmtpPort, Email, EmailPassword, Ssl FROM AppConfig WHERE FenbeVoID = @FenbeVoID", conn);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    // With CloseConnection, closing the reader also closes its connection, so the
                    // CloseDataReader call in finally releases both.
                    _dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    if (_dr.Read())
                    {
                        // A NULL SmtpPort becomes an empty string that Convert.ToInt32 rejects,
                        // and a NULL Ssl makes Convert.ToBoolean throw; either one lands in the
                        // catch and yields an empty config.
                        return new EmailConfig(_dr["SmtpServer"].ToString(),
                                               Convert.ToInt32(_dr["SmtpPort"].ToString()),
                                               _dr["Email"].ToString(),
                                               _dr["EmailPassword"].ToString(),
                                               Convert.ToBoolean(_dr["Ssl"]),
                                               GetEmailRecebimentoNotificacoesComSeparador());
                    }
                    else
                        return new EmailConfig();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "DAL");
                return new EmailConfig();
            }
            finally
            {
                CloseDataReader();
            }
        }

        public string GetDefaultHeaderAudios()
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();
                    var cmd = CreateCommand($"SELECT DefaultHeaderAudios FROM AppConfig WHERE FenbeVoID = @FenbeVoID", conn);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    // A missing row makes ExecuteScalar return null and a NULL column gives
                    // DBNull; Convert.ToString turns both into an empty string.
                    return Convert.ToString(cmd.ExecuteScalar());
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "DAL");
                throw;
            }
        }

        public string GetTypeAudiosDirectoryTree()
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();
                    var cmd = CreateCommand($"SELECT TypeAudiosDirectoryTree FROM AppConfig WHERE FenbeVoID = @FenbeVoID", conn);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    return Convert.ToString(cmd.ExecuteScalar());
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "DAL");
                throw;
            }
        }
    }
}
