/*
 * Sets the record status, call status, begin date and caller identifier on the ChannelsStatus row
 * of one channel, limited to this instance's FenbeVoID. Each call opens its own connection, runs
 * one parameterised UPDATE and returns the affected row count, while any exception is logged and
 * rethrown.
 */
namespace MireRo.DAL
{
    using System;
    using System.Data.SqlServerCe;
    using MireRo.DAL;
    using MireRo.RecUtils;
    using System.Data.SqlClient;
    using MireRo;

    /// <summary>
    /// Implementa il Data Access Layer per questo MgIVR
    /// </summary>
    public partial class DALSqlServer : MireRo.Driver.DataAccess.IDAL, IDisposable
    {
        #region IDAL METHODS

        /// <summary>
        /// Aggiorna un canale
        /// </summary>
        /// <param name="channelID">id del canale da aggiornare</param>
        /// <param name="callBeginDate">Data inizio chiamata</param>
        /// <param name="callerID">ANI del chiamante</param>
        /// <param name="recordStatus">Stato chiamata</param>
        /// <param name="callStatus">Status chiamata</param>
        /// <returns>Numero di righe interessate/Errore</returns>
        public int UpdateChannelsStatus(int channelID, DateTime callBeginDate, string callerID, short recordStatus, short callStatus)
        {
            try
            {
                // The using block disposes the connection on return and on exception alike.
                using (var objCmd = this.CreateConnection(GetConnectionString(null)))
                {
                    objCmd.Open();
                    // Matching on FenbeVoID as well as ChannelID leaves rows with the same channel
                    // but another FenbeVoID untouched.
                    var cmd = CreateCommand(
                        "UPDATE ChannelsStatus SET RecordStatus = @RecordStatus, CallStatus = @CallStatus,       " +
                        "DtBegin = @CallBeginDate, Identifier = @CallerID WHERE ChannelID = @ChannelID AND FenbeVoID = @FenbeVoID", objCmd);
                    cmd.Parameters.AddWithValue("ChannelID", channelID);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    cmd.Parameters.AddWithValue("RecordStatus", recordStatus);
                    cmd.Parameters.AddWithValue("CallStatus", callStatus);
                    // Only the first 30 characters are kept, so a 35-character identifier loses
                    // its last 5.
                    cmd.Parameters.AddWithValue("CallerID", callerID.Length > 30 ? callerID.Substring(0, 30) : callerID);
                    // DateTime.MinValue stands for no begin date and is written as NULL.
                    if (callBeginDate == DateTime.MinValue)
                        cmd.Parameters.AddWithValue("CallBeginDate", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("CallBeginDate", callBeginDate);

                    // The result is 0 when no row matches both keys.
                    return Convert.ToInt32(cmd.ExecuteNonQuery());
                }
            }
            catch (Exception ex)
            {
                MireRo.RecUtils.Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
        #endregion
    }
}
