/*
 * Reads CTI telephone-exchange data: the trunk-to-channel mappings of one import, a single
 * exchange by ID, and the list of all exchanges. Each method opens a new connection in a using
 * block, runs a query with CommandBehavior.CloseConnection and maps the rows to entity objects.
 * None of them catches exceptions, so database or conversion errors reach the caller without being
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
#pragma warning disable 1634, 1691

    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region IDAL Members

        public IList<CtiImportTrunksToChannels> GetImportTrunksToChannels(int importID)
        {
            using (dynamic connection = CreateConnection(GetConnectionString(null)))
            {
                connection.Open();
                // Returns all mappings for importID; an unknown ID gives an empty list.
                dynamic command = CreateCommand("SELECT ID, ImportID, ChannelID, TrunkID, TrunkType, TrunkName  FROM CtiImportTrunksToChannels WHERE ImportID = @ImportID", connection);

                command.Parameters.AddWithValue("ImportID", importID);

                List<CtiImportTrunksToChannels> importTrunksToChannels = new List<CtiImportTrunksToChannels>();

                IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);

                while (reader.Read())
                {
                    importTrunksToChannels.Add(new CtiImportTrunksToChannels()
                    {
                        ID = System.Convert.ToInt32(reader["ID"]),
                        ImportID = System.Convert.ToInt32(reader["ImportID"]),
                        ChannelID = System.Convert.ToInt32(reader["ChannelID"]),
                        TrunkID = System.Convert.ToString(reader["TrunkID"]).Trim(),
                        TrunkType = System.Convert.ToString(reader["TrunkType"]),
                        TrunkName = System.Convert.ToString(reader["TrunkName"])
                    });
                }

                return importTrunksToChannels;
            }
        }

        public CtiTelephoneExchange GetTelephoneExchange(int id)
        {
            using (dynamic connection = CreateConnection(GetConnectionString(null)))
            {
                connection.Open();
                // Columns are read by name, and only the six mapped below are used from SELECT *.
                dynamic command = CreateCommand("SELECT * FROM CtiTelephoneExchanges WHERE ID = @ID", connection);

                command.Parameters.AddWithValue("ID", id);

                // Because the result starts as an empty instance, a missing ID returns an object
                // with default property values instead of null. Callers cannot detect absence by
                // testing for null.
                CtiTelephoneExchange telephoneExchange = new CtiTelephoneExchange();

                IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);

                if (reader.Read())
                {
                    telephoneExchange = new CtiTelephoneExchange()
                    {
                        ID = System.Convert.ToInt32(reader["ID"]),
                        Name = System.Convert.ToString(reader["Name"]),
                        Manufacturer = System.Convert.ToString(reader["Manufacturer"]),
                        Model = System.Convert.ToString(reader["Model"]),
                        MaxTicketDurationMargin = System.Convert.ToInt16(reader["MaxTicketDurationMargin"]),
                        TicketDurationRate = System.Convert.ToInt32(reader["TicketDurationRate"])
                    };
                }

                return telephoneExchange;
            }
        }

        public IList<CtiTelephoneExchange> GetTelephoneExchanges()
        {
            using (dynamic connection = CreateConnection(GetConnectionString(null)))
            {
                connection.Open();
                // Only ID, Name, Manufacturer and Model are selected, so items in this list keep
                // MaxTicketDurationMargin and TicketDurationRate at their defaults.
                // GetTelephoneExchange reads those two columns.
                dynamic command = CreateCommand("SELECT ID, Name, Manufacturer, Model FROM CtiTelephoneExchanges", connection);

                IList<CtiTelephoneExchange> telephoneExchanges = new List<CtiTelephoneExchange>();

                IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);

                while (reader.Read())
                {
                    telephoneExchanges.Add(new CtiTelephoneExchange()
                    {
                        ID = System.Convert.ToInt32(reader["ID"]),
                        Name = System.Convert.ToString(reader["Name"]),
                        Manufacturer = System.Convert.ToString(reader["Manufacturer"]),
                        Model = System.Convert.ToString(reader["Model"])
                    });
                }

                // An empty table gives an empty list.
                return telephoneExchanges;
            }
        }

        #endregion
    }

#pragma warning restore 1634, 1691
}
