/*
 * Backs up the GravadorRamal database and reads two AppConfig settings of the instance's
 * FenbeVoID. Both readers are kept in the shared _dr field, with CloseDataReader called before the
 * query and again in finally. Because the reader is opened with CloseConnection, closing it also
 * closes its connection. Backup failures are logged and turned into -1, while read failures are
 * logged and rethrown.
 */
using System;
using System.Data;
using MireRo.RecUtils;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {

        #region Gravador Database Methods

        /// <summary>
        /// Returns 1 after the BACKUP statement completes and -1 after logging any exception.
        /// BACKUP DATABASE runs on the database server, so filePath is resolved on that server's
        /// disk.
        /// </summary>
        public int SaveDataBaseBackup(string filePath)
        {
            try
            {
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();
                    using (var cmd = CreateCommand("BACKUP DATABASE GravadorRamal TO DISK = @FilePath ", cn))
                    {
                        cmd.Parameters.AddWithValue("FilePath", filePath);

                        cmd.ExecuteNonQuery();
                    }
                }

                return 1;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return -1;
            }
        }

        public string GetAudioFilesBasePath()
        {
            try
            {
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();
                    CloseDataReader();

                    var cmd = CreateCommand("SELECT AudioFilesBasePath FROM AppConfig WHERE FenbeVoID = @FenbeVoID", cn);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    _dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                    // Only the first row is read. A NULL path yields "" and no row yields null.
                    if (_dr.Read())
                    {
                        return _dr[0].ToString();
                    }

                    return null;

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

        public short GetMinimumTimePerRecord()
        {
            try
            {
                using (var cn = CreateConnection(GetConnectionString(null)))
                {
                    cn.Open();
                    CloseDataReader();

                    var cmd = CreateCommand("SELECT MinimumTimePerRecord FROM AppConfig WHERE FenbeVoID = @FenbeVoID", cn);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    _dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                    // No row yields -1. A NULL value throws InvalidCastException, and a value
                    // outside the short range throws OverflowException.
                    if (_dr.Read())
                    {
                        return Convert.ToInt16(_dr[0]);
                    }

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


        #endregion
    }
}
