/*
 * Loads every active provider of model E1 that belongs to this instance's FenbeVoID from the
 * Providers table and returns them as Provider entities. Any failure in opening, querying or
 * converting is logged under "DAL" and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;
using MireRo.Entities;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public IList<Provider> GetE1Providers()
        {
            try
            {
                using (var cnn = CreateConnection(GetConnectionString(null)))
                {
                    cnn.Open();
                    var cmd = CreateCommand("SELECT FenbeVoID, ProviderID, Name, Model, Protocol, IP, Port, Active, Date, Mask, Gateway, Mac, Provider " +
                                            "  FROM Providers WHERE Active = 1 " +
                                            "  AND Model = 'E1' " +
                                            "  AND FenbeVoID = @FenbeVoID", cnn);
                    // The query is bound to this object's FenbeVoID, so rows of other FenbeVoID
                    // values are never returned.
                    cmd.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);
                    var items = new List<Provider>();
                    // With CloseConnection, closing the reader also closes the connection; the
                    // enclosing using disposes the connection on return either way.
                    IDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        // A NULL in a numeric, boolean or date column makes Convert throw, which
                        // goes to the catch below. NULL text columns become empty strings. A
                        // Provider value outside the Int16 range, such as 40000, throws
                        // OverflowException.
                        var provider = new Provider
                        {
                            ProviderID = Convert.ToInt32(reader["ProviderID"]),
                            FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                            Port = Convert.ToInt32(reader["Port"]),
                            ProviderNumber = Convert.ToInt16(reader["Provider"]),
                            Name = Convert.ToString(reader["Name"]),
                            Model = Convert.ToString(reader["Model"]),
                            Protocol = Convert.ToString(reader["Protocol"]),
                            IP = Convert.ToString(reader["IP"]),
                            Gateway = Convert.ToString(reader["Gateway"]),
                            Mask = Convert.ToString(reader["Mask"]),
                            Mac = Convert.ToString(reader["Mac"]),
                            Active = Convert.ToBoolean(reader["Active"]),
                            Date = Convert.ToDateTime(reader["Date"])
                        };
                        items.Add(provider);
                    }
                    // If no rows match, an empty list is returned rather than null.
                    return items;
                }
            }
            catch (Exception ex)
            {
                // Apilamos el error
                RecUtils.Logger.Error(ex, "DAL");
                // Relanzamos la excepcion
                throw;
            }
        }
    }
}
