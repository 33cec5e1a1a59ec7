/*
 * Reads the CTI ticket field definitions of one import and the switch that says whether CTI is on,
 * and each call opens its own connection from CreateConnection. GetTicketFields maps every
 * CtiTicketFields row of the given import into a CtiTicketField. IsCtiEnabled reads the
 * IsCtiEnabled entry of Config for the instance's FenbeVoID.
 */
using MireRo.Driver.DataAccess;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using System.Text;
using StringBuilder = System.Text.StringBuilder;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.Entities;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Returns an empty list when the import has no fields. A NULL in ID, ImportID or
        /// FieldOrder makes Convert.ToInt32 throw InvalidCastException.
        /// </summary>
        public IList<CtiTicketField> GetTicketFields(int importID)
        {
            StringBuilder insert = new StringBuilder();
            insert.AppendLine("SELECT ID, ImportID, [Description], [Type], Name, Csv, Position,");
            insert.AppendLine("[Length], FieldOrder, XmlNode FROM CtiTicketFields WHERE ImportID = @ImportID");

            using (var conn = CreateConnection(GetConnectionString(null)))
            {
                conn.Open();
                var cmd = CreateCommand(insert.ToString(), conn);
                cmd.Parameters.AddWithValue("ImportID", importID);

                IDataReader dr;
                List<CtiTicketField> list = new List<CtiTicketField>();

                // CloseConnection ties the connection's lifetime to the reader, and the
                // surrounding using still disposes the connection when the method returns.
                dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    // A NULL Position or Length becomes -1. NULL text columns, Csv and XmlNode
                    // included, come out as empty strings, because Convert.ToString of null or
                    // DBNull yields "".
                    list.Add(new CtiTicketField()
                    {
                        ID = Convert.ToInt32(dr["ID"]),
                        ImportID = Convert.ToInt32(dr["ImportID"]),
                        Description = Convert.ToString(dr["Description"]),
                        Type = Convert.ToString(dr["Type"]),
                        Name = Convert.ToString(dr["Name"]),
                        Csv = Convert.ToString(dr["Csv"] is System.DBNull ? null : dr["Csv"]),
                        FieldOrder = Convert.ToInt32(dr["FieldOrder"]),
                        Position = Convert.ToInt32(dr["Position"] is DBNull ? -1 : dr["Position"]),
                        Length = Convert.ToInt32(dr["Length"] is DBNull ? -1 : dr["Length"]),
                        XmlNode = Convert.ToString(dr["XmlNode"] is System.DBNull ? null : dr["XmlNode"])
                    });
                }

                return list;
            }
        }
        public bool IsCtiEnabled()
        {
            using (var conn = CreateConnection(GetConnectionString(null)))
            {
                conn.Open();
                using (var cmd = CreateCommand("SELECT TOP 1 Value FROM Config WHERE FenbeVoID = @FenbeVoID AND Name = 'IsCtiEnabled'", conn))
                {
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    // The stored Value goes through Convert.ToInt32 first, so "1" gives true and
                    // "0" gives false. With no matching row ExecuteScalar returns null, which
                    // converts to 0 and so to false. A non-numeric value throws FormatException.
                    return Convert.ToBoolean(Convert.ToInt32(cmd.ExecuteScalar()));
                }
            }
        }
    }
}
