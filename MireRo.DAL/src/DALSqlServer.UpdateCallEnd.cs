/*
 * Closes the latest call on a channel: it stamps DtEnd, Completed and the call direction, and
 * appends any new DTMF digits. It reads the highest CallID and that call's stored Dtmf for the
 * channel and FenbeVoID through the shared _dr field. It then closes that reader and reuses the
 * same command for the UPDATE. It returns the rows changed, or -1 when the channel has no call,
 * and closes the reader in finally.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Windows.Forms;
using MireRo.ServerUtil.Enumeradores;
using MireRo.Entities;
using MireRo.Driver.DataAccess;
using MireRo.Resources;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable 
    {
        public int UpdateCall(int channelID, DateTime dtEnd, bool completed = true, CallType callType = CallType.Entrada, string dtmf = null, string dtmfBruto = "")
        {
            try
            {
                var sql = "SELECT TOP 1 CallID, Dtmf FROM Calls WHERE ChannelID = @ChannelID AND FenbeVoID = @FenbeVoID ORDER BY CallID DESC";

                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    var selecao = CreateCommand(sql, connection);
                    selecao.Parameters.AddWithValue("ChannelID", channelID);
                    selecao.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    this._dr = selecao.ExecuteReader();
                    if (_dr.Read())
                    {
                        if (_dr["CallID"] != null)
                        {
                            var callID = Convert.ToInt32(_dr["CallID"]);
                            var dtmf_ = _dr["Dtmf"];
                            if (!(dtmf_ is DBNull))
                            {
                                if (!string.IsNullOrEmpty(dtmf_.ToString()))
                                {
                                    // If the incoming dtmf repeats the stored digits as a prefix,
                                    // only the remainder is appended. For example, stored "123"
                                    // and incoming "12345" leave "45", so the column becomes
                                    // "12345"; an incoming "9" does not start with "123" and is
                                    // appended whole, giving "1239".
                                    if (dtmf != null && dtmf.StartsWith(dtmf_.ToString(), StringComparison.Ordinal)) dtmf = dtmf.Substring(dtmf_.ToString().Length);
                                }
                            }

                            this.CloseDataReader();
                            sql  = "UPDATE Calls ";
                            sql += "  SET ";
                            // A null dtmf leaves the Dtmf column untouched, and an empty dtmfBruto
                            // leaves DtmfBruto untouched; each optional clause ends with a comma
                            // because the Outgoing assignment always follows.
                            if (dtmf != null) sql += "       Dtmf = COALESCE(Dtmf, '') + @Dtmf,";
                            if (!string.IsNullOrEmpty(dtmfBruto)) sql += "       DtmfBruto = COALESCE(DtmfBruto, '') + @DtmfBruto,";
                            sql += "       Outgoing = @CallType, ";
                            sql += "      DtEnd = @DtEnd, ";
                            sql += "      Completed = @Completed ";
                            sql += "WHERE CallID = @CallID ";
                            sql += "  AND FenbeVoID = @FenbeVoID";
                            
                            selecao.CommandText = sql;
                            selecao.Parameters.AddWithValue("CallID", callID);
                            selecao.Parameters.AddWithValue("CallType", (int)callType);
                            selecao.Parameters.AddWithValue("DtEnd", dtEnd);
                            selecao.Parameters.AddWithValue("Completed", completed);
                            // Trimming happens after the prefix was removed, so spaces are dropped
                            // only from the part being appended.
                            if (dtmf != null) selecao.Parameters.AddWithValue("Dtmf", dtmf.Trim());
                            if (!string.IsNullOrEmpty(dtmfBruto)) selecao.Parameters.AddWithValue("DtmfBruto", dtmfBruto.Trim());
                            return selecao.ExecuteNonQuery();
                        }
                        else
                        {
                            Logger.Error("Couldn't take CallID in UpdateCall.", "DAL");
                            throw new Exception("Couldn't take CallID in UpdateCall.");
                        }
                    }
                }

                return -1;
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
    }
}
