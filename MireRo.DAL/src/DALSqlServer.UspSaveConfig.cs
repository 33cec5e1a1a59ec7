/*
 * Stores a single named Config value for one FenbeVoID, either updating the existing row or
 * inserting a new one. One command object carries the whole exchange. It first runs a COUNT to see
 * whether the row exists. Its text is then replaced with the chosen UPDATE or INSERT batch, more
 * parameters are added, and it runs again on the same open connection.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Mutator Methods

        public void usp_SaveConfig(string ConfigName, string Value, bool IfExistsUpdate = true, int FenbeVoID = 0)
        {
            var sb = new StringBuilder();
            using (var cnn = CreateConnection(GetConnectionString(null)))
            {
                cnn.Open();
                var cmd = CreateCommand("SELECT COUNT(1) FROM Config WHERE FenbeVoID = @FenbeVoID AND Name = @ConfigName", cnn);
                cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                cmd.Parameters.AddWithValue("ConfigName", ConfigName);

                // When IfExistsUpdate is false the COUNT query is never run and x stays 0. An
                // insert is then attempted even if a row with that name already exists.
                int x;
                if (IfExistsUpdate)
                    x = Convert.ToInt32(cmd.ExecuteScalar());
                else
                    x = 0;

                // The UPDATE matches on SaveName rather than ConfigName. Both parameters hold the
                // same name, except that a null ConfigName becomes an empty string only in
                // SaveName.
                if (x > 0)
                {
                    sb.Append($@"UPDATE Config SET Value = @SaveValue WHERE Name = @SaveName AND FenbeVoID = @FenbeVoID");
                }
                else
                {
                    // The insert batch switches tr_Config_Insert off before the INSERT and back on
                    // after it. ConfigID is the current maximum plus one, or 1 on an empty table.
                    // Example: a table whose highest ConfigID is 17 gets 18. UPDLOCK and HOLDLOCK
                    // keep that range locked while the maximum is read.
                    sb.AppendLine($@"ALTER TABLE Config DISABLE TRIGGER tr_Config_Insert");
                    sb.AppendLine($@"INSERT INTO Config(FenbeVoID, Name, Value, ConfigID) VALUES(@FenbeVoID, @SaveName, @SaveValue, (SELECT COALESCE(MAX(ConfigID), 0) + 1 FROM Config WITH (UPDLOCK, HOLDLOCK)))");
                    sb.AppendLine($@"ALTER TABLE Config ENABLE TRIGGER tr_Config_Insert");

                }

                // The FenbeVoID and ConfigName parameters from the COUNT step stay on the command.
                // SaveName and SaveValue are added beside them, so the final batch has all four.
                // Null values are stored as empty strings.
                cmd.Parameters.AddWithValue("SaveName", ConfigName ?? string.Empty);
                cmd.Parameters.AddWithValue("SaveValue", Value ?? string.Empty);

                // The connection opened above stays open inside the using block, so this Open only
                // runs if the state has changed.
                if (cnn.State != ConnectionState.Open)
                    cnn.Open();

                cmd.CommandText = sb.ToString();
                cmd.ExecuteNonQuery();
            }

        }
        #endregion
    }
}
