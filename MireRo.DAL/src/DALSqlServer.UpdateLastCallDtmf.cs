/*
 * Appends DTMF digits to the most recent call on a channel and sets its direction, optionally also
 * appending raw DTMF and raw caller-ID text. The latest call is the one with the highest CallID
 * for the channel and FenbeVoID, read through the shared _dr field. That reader is closed before
 * the same command is rewritten into the UPDATE on the same connection. The method returns the
 * rows changed, or -1 when the channel has no call, and closes the reader in finally on every
 * path.
 */
using System;
using MireRo.ServerUtil.Enumeradores;
using System.Data.SqlClient;
using MireRo.RecUtils;
using MireRo.Entities;

namespace MireRo.DAL
{
    /// <summary>
    /// Classe responsável pelo gerenciamento da camada de dados.
    /// </summary>
    public partial class DALSqlServer : Driver.DataAccess.IDAL, IDisposable
    {
        #region Calls

        public int UpdateCall(int channelID, CallType callType, string dtmf, string dtmfBruto = "", string binaBruto = "")
        {
            try
            {
                // Monta comando para obter o último CALLID do canal
                var cmdTxt = @"SELECT TOP 1 CallID FROM calls WHERE ChannelID = @ChannelID AND FenbeVoID = @FenbeVoID ORDER BY CallID DESC";

                using (var cn = CreateConnection(GetConnectionString(null))) {
                    cn.Open();
                    var cmd = CreateCommand(cmdTxt, cn);

                    cmd.Parameters.AddWithValue("ChannelID", channelID);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    #region Execute Command

                    _dr = cmd.ExecuteReader();
                    if (_dr.Read()) {
                        if (_dr["CallID"] != null) {
                            var CallID = Convert.ToInt32(_dr["CallID"]);
                            CloseDataReader();

                            // Atualiza os campos DTMF
                            #region Command
                            cmdTxt = "UPDATE calls   SET Dtmf = COALESCE(Dtmf, '') + @Dtmf,       Outgoing = @CallType";
                            // The raw fields are appended only when non-empty, each with a leading
                            // comma, since the Dtmf and Outgoing assignments always open the SET
                            // list.
                            if (!string.IsNullOrEmpty(dtmfBruto))
                                cmdTxt += " ,DtmfBruto = COALESCE(DtmfBruto, '') + @DtmfBruto ";
                            if (!string.IsNullOrEmpty(binaBruto))
                                cmdTxt += " ,BinaBruto = COALESCE(BinaBruto, '') + @BinaBruto ";
                            cmdTxt += " WHERE CallID = @CallID   AND FenbeVoID = @FenbeVoID";
                            #endregion
                            cmd.CommandText = cmdTxt;

                            #region Parameters
                            // The ChannelID and FenbeVoID parameters from the query stay on the
                            // command; the UPDATE reuses FenbeVoID.
                            cmd.Parameters.AddWithValue("CallID", CallID);
                            // Unlike the end-of-call update, the digits are appended as given,
                            // with no prefix check. COALESCE makes a NULL column start empty, so
                            // stored "34" plus "12" gives "3412", and a NULL column gives "12".
                            cmd.Parameters.AddWithValue("Dtmf", dtmf.Trim());
                            cmd.Parameters.AddWithValue("CallType", (int)callType);
                            if (!string.IsNullOrEmpty(dtmfBruto))
                                cmd.Parameters.AddWithValue("DtmfBruto", dtmfBruto.Trim());
                            if (!string.IsNullOrEmpty(binaBruto))
                                cmd.Parameters.AddWithValue("BinaBruto", binaBruto.Trim());
                            #endregion

                            return cmd.ExecuteNonQuery();
                        }
                        else {
                            Logger.Error("DbException: CallID is null when trying to UpdateCall.", "DAL");
                            throw new Exception("DbException: CallID is null when trying to UpdateCall.");
                        }
                    }
                }

                #endregion
                return -1;
            }
            catch (Exception ex) {
                Logger.Error(ex, "DAL");
                throw;
            }
            finally {
                CloseDataReader();
            }
        }
        #endregion Calls
    }
}
