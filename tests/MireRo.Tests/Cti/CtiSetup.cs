/*
 * Wraps a CompactDatabase and its DAL for the CTI tests. NewImport stores an import and its
 * settings and then reads both back, so Import and Settings hold the stored rows with their
 * assigned IDs. Field and Execute write through plain SQL, and NewCall creates a provider and a
 * channel on first use and stores finished calls on that channel. NewImport must run before Field,
 * which reads Import.ID.
 */
using System;
using System.Data;
using System.Linq;
using MireRo.DAL;
using MireRo.Entities;
using MireRo.ServerUtil.Enumeradores;

namespace MireRo.Tests.Cti
{
    /// <summary>
    /// A compact database with one CTI import stored through the DAL.
    /// </summary>
    public sealed class CtiSetup : IDisposable
    {
        private readonly CompactDatabase _db = new CompactDatabase();
        public DALSqlServer Dal => (DALSqlServer)_db.Dal;
        public string Folder => _db.Folder;
        /// <summary>
        /// Stays 0 until the first NewCall creates the channel; after that, every call reuses this
        /// channel.
        /// </summary>
        private int _channelId;
        public CtiImport Import { get; private set; }
        public CtiImportSettings Settings { get; private set; }

        public void NewImport(int exchangeId, string type, string connectionString, string prefix, string auxiliaryPath = "", string user = null, string password = null)
        {
            Dal.SaveCtiImport(new CtiImport { Type = type });
            // The import is read back to obtain its database ID, which the settings row needs.
            Import = Dal.GetLastCtiImportInserted();
            Dal.SaveCtiImportSettings(new CtiImportSettings
            {
                ImportID = Import.ID, TelephoneExchangeID = exchangeId, ConnectionString = connectionString, Prefix = prefix,
                AuxiliaryPath = auxiliaryPath, CommandSafeRenameFile = "", User = user, Password = password, Active = true
            });
            Settings = Dal.GetImportSettings(Import.ID);
        }

        /// <summary>A ticket field (no DAL method writes them).</summary>
        public void Field(string name, int order, string csv = null, int position = 0, int length = 0, string xmlNode = null)
        {
            // Values bind in the order the @names appear: Import.ID to @i, name to @n, csv to @c,
            // position to @p, length to @l, order to @o, xmlNode to @x.
            Execute("INSERT INTO CtiTicketFields (ImportID, Name, Csv, Position, Length, FieldOrder, XmlNode) VALUES (@i, @n, @c, @p, @l, @o, @x)",
                Import.ID, name, csv, position, length, order, xmlNode);
        }

        /// <summary>A finished call on a new channel, as the recorder stores it.</summary>
        public int NewCall(string number, CallType type, DateTime begin, int seconds)
        {
            if (_channelId == 0)
            {
                var providerId = Dal.InsertAudioProvider("Gravador 1", "MG4C", "127.0.0.1", 5000, "255.0.0.0", "127.0.0.1", "00:00:00:00:00:01");
                Dal.InsertChannel(0, "Canal 1", "127.0.0.1", "100", 0, true, false, "DTMF", 0, 0, 0m);
                // Single expects exactly one channel under the new provider and keeps its ID.
                _channelId = Dal.GetChannelsByProvider(Dal.FenbeVoID, providerId).Single().ChannelID;
            }
            // InsertCall opens the call at begin, and UpdateCall closes it seconds later; for
            // example, a 10:14:00 begin with 95 seconds ends at 10:15:35.
            var callId = Dal.InsertCall(_channelId, number, type, begin);
            Dal.UpdateCall(_channelId, begin.AddSeconds(seconds), true, type, number);
            return callId;
        }

        public object Execute(string sql, params object[] values)
        {
            // A new connection is opened for each statement and disposed when the block ends.
            using (var connection = (IDbConnection)Dal.GetCreateConnection(Dal.GetConnectionString()))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                // Placeholders are matched in order of appearance and paired with values by index,
                // so "@i" becomes parameter "i". More values than placeholders would index past
                // the matches.
                var names = System.Text.RegularExpressions.Regex.Matches(sql, @"@\w+");
                for (var i = 0; i < values.Length; i++)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = names[i].Value.Substring(1);
                    // A null value is passed as DBNull so it is stored as SQL NULL.
                    parameter.Value = values[i] ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }
                // The case-sensitive check on a leading "SELECT" returns the first column of the
                // first row. Any other statement returns the affected row count.
                return sql.StartsWith("SELECT") ? command.ExecuteScalar() : command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            _db.Dispose();
        }
    }
}
