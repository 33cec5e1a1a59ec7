/*
 * Adds one Providers row from the given provider's number, name, model, protocol and active flag,
 * plus this instance's FenbeVoID and the current local time, on a connection opened and disposed
 * within the call, logging and rethrowing any failure.
 */
using System;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        ///     Inserta un audioprovider de la BD E1
        /// </summary>
        /// <param name="provider">Proveedor de la BD E1</param>
        /// <returns>Número de filas insertadas</returns>
        public int InsertE1AudioProvider(Provider provider)
        {
            try
            {
                // Both using blocks dispose the command and the connection even when an exception
                // escapes.
                using (dynamic connection = CreateConnection(GetConnectionString()))
                {
                    connection.Open();
                    CloseDataReader();
                    using (dynamic insertCmd =
                    CreateCommand("INSERT INTO Providers (FenbeVoID, Provider, Name, Model, Protocol, Active, Date) VALUES (@FenbeVoID, @Provider, @Name, @Model, @Protocol, @Active, @Date)", connection))
                    {
                        // FenbeVoID comes from this object rather than from the provider, so every
                        // row inserted through one instance shares it.
                        insertCmd.Parameters.AddWithValue
                            ("FenbeVoID", FenbeVoID);
                        insertCmd.Parameters.AddWithValue
                            ("Provider", provider.ProviderNumber);
                        insertCmd.Parameters.AddWithValue
                            ("Name", provider.Name);
                        insertCmd.Parameters.AddWithValue
                            ("Model", provider.Model);
                        insertCmd.Parameters.AddWithValue("Protocol", provider.Protocol);
                        insertCmd.Parameters.AddWithValue
                            ("Active", provider.Active);
                        // Machine-local time at insertion, not a value carried by the provider.
                        insertCmd.Parameters.AddWithValue("Date", DateTime.Now);
                        // Affected-row count, normally 1 for this single-row insert.
                        return insertCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
    }
}
