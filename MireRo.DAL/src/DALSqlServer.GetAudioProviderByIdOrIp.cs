/*
 * Looks up one audio provider of the instance's FenbeVoID by ID or by IP and returns the open
 * reader instead of an entity. Each reader is opened with CloseConnection and also stored in the
 * shared _dr field, so the caller reads the row and closes the reader to release the connection.
 * Other methods here that reassign _dr replace this reference. On failure the connection, if it
 * was created, is closed, and the exception is logged and rethrown.
 */
using System;
using System.Data;

using MireRo.Resources;
using MireRo.Driver.DataAccess;
using MireRo.Entities;

namespace MireRo.DAL
{
    /// <summary>
    /// Camada de acesso a dados do SQL Server
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Metodos Publicos
        /// <summary>
        /// Retorna o Audio Provider
        /// </summary>
        /// <param name="providerID">ID do Provider</param>
        /// <returns></returns>
        public IDataReader GetAudioProvider(int providerID)
        {
            dynamic myConn = null;
            try
            {
                myConn = CreateConnection(GetConnectionString());
                myConn.Open();

                // CloseDataReader is called before _dr is overwritten with the new reader.
                CloseDataReader();

                dynamic myCommand = CreateCommand(
                    @"SELECT TOP 1 FenbeVoID, ProviderID, Name, Model, IP, Port, Active, Date, Mask, Gateway, Mac
                            FROM Providers
                            WHERE ProviderID = @ProviderID
                               AND FenbeVoID = @FenbeVoID", myConn);

                myCommand.Parameters.AddWithValue("ProviderID", providerID);
                myCommand.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                _dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The caller gets at most one row, and when no provider matches, Read returns
                // false.
                return _dr;
            }
            catch (Exception ex)
            {
                MireRo.RecUtils.Logger.Error(ex, "DAL");
                if (myConn != null)
                    myConn.Close();
                throw;
            }
        }


        /// <summary>
        /// Retorna o Audio provider
        /// </summary>
        /// <param name="ip">IP do Provider</param>
        /// <returns></returns>
        public IDataReader GetAudioProvider(string ip)
        {
            dynamic myConn = null;
            try
            {
                myConn = CreateConnection(GetConnectionString());
                myConn.Open();
                CloseDataReader();
                // Only active providers match, and ORDER BY ProviderID DESC makes TOP 1 pick the
                // highest ID. For example, with active providers 3 and 7 on the same IP, 7 is
                // returned.
                dynamic myCommand = CreateCommand(
                    @"SELECT TOP 1 FenbeVoID, ProviderID, Name, Model, IP, Port, Active, Date, Mask, Gateway, Mac
                            FROM Providers
                            WHERE IP = @IP
                               AND Active = 1
                               AND FenbeVoID = @FenbeVoID
                            ORDER BY ProviderID DESC ", myConn);
                               
                myCommand.Parameters.AddWithValue("IP", ip);
                myCommand.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                _dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dr;

            }
            catch (Exception ex)
            {
                MireRo.RecUtils.Logger.Error(ex, "DAL");
                // myConn is still null when CreateConnection itself failed, so the check avoids
                // calling Close on null before rethrowing.
                if (myConn != null)
                    myConn.Close();
                throw;
            }

        }

        #endregion

    }
}
