/*
 * Saves one CtiImportSettings record to SQL Server, updating the row with the entity's ID when
 * that ID is positive and inserting a new row otherwise. The method builds the SQL text for the
 * chosen branch and opens a connection. It then binds every field as a named parameter and reports
 * success from the affected row count.
 */
namespace MireRo.DAL
{
    public partial class DALSqlServer : MireRo.Driver.DataAccess.IDAL, System.IDisposable
    {
        /// <summary>
        /// Returns true when at least one row was written. An update that matches no row, or any
        /// insert that affects nothing, returns false.
        /// </summary>
        public bool SaveCtiImportSettings(MireRo.Entities.CtiImportSettings ctiImportSettings)
        {
            // The connection comes from GetConnectionString(null) and is disposed when the using
            // block exits, including when an exception is thrown.
            using (var connection = CreateConnection(this.GetConnectionString(null)))
            {
                var sql = new System.Text.StringBuilder();
                // A positive ID selects UPDATE. An ID of 0 or any negative value selects INSERT,
                // so ID 0 creates a new row.
                if (ctiImportSettings.ID > 0)
                {
                    sql.AppendLine("UPDATE CtiImportSettings");
                    sql.AppendLine("   SET ImportID = @ImportID,");
                    sql.AppendLine("       Periodicity = @Periodicity,");
                    sql.AppendLine("       ConnectionString = @ConnString,");
                    sql.AppendLine("       [Password] = @Password,");
                    sql.AppendLine("       [User] = @User,");
                    sql.AppendLine("       AuxiliaryPath = @AuxiliaryPath,");
                    sql.AppendLine("       CommandSafeRenameFile = @CommandSafeRenameFile,");
                    sql.AppendLine("       [Prefix] = @Prefix,");
                    sql.AppendLine("       [Select] = @Select,");
                    sql.AppendLine("       CurrentFile = @CurrentFile,");
                    sql.AppendLine("       CurrentTicket = @CurrentTicket,");
                    sql.AppendLine("       PreservFor = @PreservFor,");
                    sql.AppendLine("       TelephoneExchangeID = @TelExchangeID,");
                    sql.AppendLine("       Active = @Active");
                    sql.AppendLine(" WHERE ID = @ImportSettingsID");
                }
                else
                {
                    // The insert omits the ID column, and the generated key is not read back, so
                    // the entity's ID is unchanged after an insert.
                    sql.AppendLine("INSERT INTO CtiImportSettings (ImportID, Periodicity, ConnectionString,");
                    sql.AppendLine("        [Password], [User], [Prefix], [Select], CurrentFile, CurrentTicket,");
                    sql.AppendLine("        PreservFor, TelephoneExchangeID, Active, AuxiliaryPath, CommandSafeRenameFile)");
                    sql.AppendLine("VALUES (@ImportID, @Periodicity, @ConnString, @Password, @User, @Prefix, ");
                    sql.AppendLine("        @Select, @CurrentFile, @CurrentTicket, @PreservFor, ");
                    sql.AppendLine("        @TelExchangeID, @Active, @AuxiliaryPath, @CommandSafeRenameFile)");
                }
                connection.Open();
                var comm = this.CreateCommand(sql.ToString(), connection);
                // Several parameter names differ from their column names, such as ConnString and
                // TelExchangeID, and each must match its placeholder in both SQL branches.
                comm.Parameters.AddWithValue("ImportID", ctiImportSettings.ImportID);
                comm.Parameters.AddWithValue("ConnString", ctiImportSettings.ConnectionString);
                comm.Parameters.AddWithValue("Password", ctiImportSettings.Password);
                comm.Parameters.AddWithValue("User", ctiImportSettings.User);
                comm.Parameters.AddWithValue("AuxiliaryPath", ctiImportSettings.AuxiliaryPath);
                comm.Parameters.AddWithValue("CommandSafeRenameFile", ctiImportSettings.CommandSafeRenameFile);
                comm.Parameters.AddWithValue("Prefix", ctiImportSettings.Prefix);
                comm.Parameters.AddWithValue("Select", ctiImportSettings.Select);
                comm.Parameters.AddWithValue("CurrentFile", ctiImportSettings.CurrentFile);
                comm.Parameters.AddWithValue("CurrentTicket", ctiImportSettings.CurrentTicket);
                comm.Parameters.AddWithValue("PreservFor", ctiImportSettings.PreservFor);
                comm.Parameters.AddWithValue("TelExchangeID", ctiImportSettings.TelephoneExchangeID);
                comm.Parameters.AddWithValue("Active", ctiImportSettings.Active);
                // Only the UPDATE text contains @ImportSettingsID, so this parameter is bound only
                // on that path.
                if (ctiImportSettings.ID > 0)
                    comm.Parameters.AddWithValue("ImportSettingsID", ctiImportSettings.ID);
                // DateTime.MinValue marks an unset periodicity and is stored as NULL instead of as
                // a date.
                if (ctiImportSettings.Periodicity == System.DateTime.MinValue)
                    comm.Parameters.AddWithValue("Periodicity", System.DBNull.Value);
                else
                    comm.Parameters.AddWithValue("Periodicity", ctiImportSettings.Periodicity);
                // Executa o comando.
                int retValue = comm.ExecuteNonQuery();
                // Retorna true caso e executado com sucesso.
                return (retValue > 0);
            }
        }
    }
}
