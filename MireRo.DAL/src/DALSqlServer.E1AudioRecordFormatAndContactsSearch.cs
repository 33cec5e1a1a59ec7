/*
 * Reads the AudioRecordFormat setting and searches contacts by partial name and number, both
 * scoped to the instance's FenbeVoID. Errors are logged and rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public string GetE1ConfigAudioRecordFormat()
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    using (var command = CreateCommand(
                        "SELECT TOP 1 Value FROM Config WHERE FenbeVoID = @FenbeVoID AND Name = 'AudioRecordFormat'", connection))
                    {
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        var result = command.ExecuteScalar();
                        // No row gives null from ExecuteScalar and a NULL Value gives DBNull,
                        // which prints as "", so both cases return an empty string.
                        return result == null ? "" : result.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        /// <summary>
        /// Each argument is wrapped in % wildcards, so "ana" matches any name containing it. Null
        /// or empty arguments become '%%', which matches every non-NULL value, and any % or _ the
        /// caller passes also acts as a wildcard. The DataSet gets a single "Contacts" table
        /// ordered by ContactID, and the finally block closes the shared reader.
        /// </summary>
        public DataSet GetContacts(string name, string number = "")
        {
            try
            {
                using (var connection = CreateConnection(GetConnectionString(null)))
                {
                    connection.Open();
                    var command = CreateCommand(
                        "SELECT FenbeVoID, ContactID, Name, Number "
                        + " FROM Contacts WHERE FenbeVoID = @FenbeVoID AND Name LIKE '%' + @Name + '%' "
                        + "  AND Number LIKE '%' + @Number + '%' ORDER BY ContactID ASC", connection);
                    command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    command.Parameters.AddWithValue("Name", name ?? "");
                    command.Parameters.AddWithValue("Number", number ?? "");
                    _dr = command.ExecuteReader();
                    var result = new DataSet();
                    result.Load(_dr, LoadOption.PreserveChanges, "Contacts");
                    return result;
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
    }
}
