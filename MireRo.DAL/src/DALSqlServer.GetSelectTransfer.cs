/*
 * Counts the AppConfig rows whose SelectTransfer is 1 and returns that count as an int. Any
 * exception is logged and turned into 0.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer
    {
        #region Methode GetSelectTransfer
        /// <summary>
        /// Ermitteln, ob die Gespräche aus der DataBase oder per Internet abgerufen werden
        /// </summary>
        /// <returns>Anzahl/0 = keine Übernahme oder Fehler</returns>
        public int GetSelectTransfer()
        {
            try
            {
                using (dynamic dbConnection = CreateConnection(GetConnectionString()))
                {
                    dbConnection.Open();
                    // COUNT yields 0 when no row matches, so callers cannot tell "no transfer"
                    // from a failure.
                    dynamic dbCommand = CreateCommand("SELECT COUNT(SelectTransfer) FROM AppConfig WHERE SelectTransfer=1 ", dbConnection);
                    return Convert.ToInt32(dbCommand.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return 0;
            }
        }
        #endregion
    }
}
