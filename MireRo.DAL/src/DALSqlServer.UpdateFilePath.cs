/*
 * Rewrites the directory part of stored call file paths in the Calls table and returns the number
 * of affected rows, or 0 after logging a failure. The UPDATE is built as a literal string for the
 * compact database or as a parameterized statement for SQL Server.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer
    {
        #region Methode UpdateFilePath
        /// <summary>
        /// Ersetzt den Pfad der gespeicherten Gesprächsdateien.
        /// </summary>
        /// <param name="newFilePath">Neuer Pfad</param>
        /// <param name="oldFilePath">Bisheriger Pfad</param>
        /// <returns>Anzahl der geänderten Datensätze/0 bei Fehler</returns>
        public int UpdateFilePath(string newFilePath, string oldFilePath)
        {
            string strSql;
            if (_useDataBaseCompact)
            {
                // Each single quote is doubled so that a path containing one stays inside the SQL
                // string literal, and a null argument becomes an empty string.
                string oldEscaped = (oldFilePath ?? string.Empty).Replace("'", "''");
                string newEscaped = (newFilePath ?? string.Empty).Replace("'", "''");
                strSql = string.Format("UPDATE Calls SET FilePath = REPLACE(FilePath, '{0}', '{1}') " +
                                        "WHERE FilePath IS NOT NULL AND FilePath <> '' AND FilePath LIKE '{0}%' ", oldEscaped, newEscaped);
            }
            else
            {
                // For example, old C:\Rec and new D:\Rec turn C:\Rec\a.wav into D:\Rec\a.wav. This
                // branch also skips rows whose DtEnd is not after DtBegin.
                strSql = "UPDATE Calls SET FilePath = REPLACE(FilePath, @oldFilePath+'', @newFilePath) " +
                                  "FROM Calls WHERE FilePath IS NOT NULL AND FilePath <> '' AND FilePath LIKE @oldFilePath+''+'%' AND DtEnd > DtBegin";
            }
            try
            {
                using (dynamic dbConnection = CreateConnection(GetConnectionString()))
                {
                    dbConnection.Open();
                    CloseDataReader();

                    using (dynamic dbCommand = CreateCommand(strSql, dbConnection))
                    {
                        if (!_useDataBaseCompact)
                        {
                            dbCommand.Parameters.AddWithValue("@newFilePath", newFilePath);
                            dbCommand.Parameters.AddWithValue("@oldFilePath", oldFilePath);
                        }
                        // ExecuteNonQuery returns the number of rows changed, which becomes the
                        // method's result.
                        return dbCommand.ExecuteNonQuery();
                    }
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
