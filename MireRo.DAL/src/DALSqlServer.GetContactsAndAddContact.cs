/*
 * Lists every contact of this instance's FenbeVoID and inserts new contacts under that same
 * FenbeVoID. GetContacts reads all matching rows into a list, which is empty when none exist.
 * AddContact runs a parameterised INSERT and returns the affected-row count. Both open a new
 * connection per call, and log and rethrow any exception under the DAL category.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Entities = MireRo.Entities;
using Pjis = MireRo.Driver.DataAccess;
using RecUtils = MireRo.RecUtils;
using ServerUtil = MireRo.ServerUtil;

using Resources = MireRo.Resources;

namespace MireRo.DAL
{
    /// <summary>
    /// Represents a sql server data access layer.
    /// </summary>
    public partial class DALSqlServer : Pjis.IDAL
    {
        public List<Entities.Contact> GetContacts()
        {
            StringBuilder sb = new StringBuilder();
            // Each clause is added with AppendLine, so a line break separates the keywords when
            // the text is joined.
            sb.AppendLine("SELECT FenbeVoID, ContactID, Name, Number");
            sb.AppendLine("  FROM Contacts");
            sb.AppendLine(" WHERE FenbeVoID = @FenbeVoID");
            
            try
            {
                using (var conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();
                    var cmd = CreateCommand(sb.ToString(), conn);
                    cmd.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);

                    var contacts = new List<Entities.Contact>();
                    IDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    // Every matching row is mapped. With no rows the loop never runs and an empty
                    // list is returned, never null.
                    while (rdr.Read())
                    {
                        contacts.Add(new Entities.Contact()
                            {
                                FenbeVoID = Convert.ToInt32(rdr["FenbeVoID"]),
                                ContactID = Convert.ToInt32(rdr["ContactID"]), 
                                Name = Convert.ToString(rdr["Name"]),
                                Number = Convert.ToString(rdr["Number"])
                            }
                        );
                    }
                    return contacts;
                }
            }
            catch (Exception ex)
            {
                RecUtils.Logger.Error(ex, "DAL");
                throw;
            }
        }

        public int AddContact(string name, string number)
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();
                    // ContactID is not in the column list, so the table itself must supply its
                    // value on insert.
                    var cmd = CreateCommand("INSERT INTO Contacts (FenbeVoID, Name, Number) VALUES (@FenbeVoID, @Name, @Number)", conn);
                    using (cmd)
                    {
                        // A null name or number is stored as an empty string rather than passed as
                        // null.
                        cmd.Parameters.AddWithValue("Name", name ?? "");
                        cmd.Parameters.AddWithValue("Number", number ?? "");
                        cmd.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);

                        // Returns the number of rows affected, 1 for a successful single-row
                        // insert, not the new ContactID.
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                RecUtils.Logger.Error(ex, "DAL");
                throw;
            }    
        }
    }
}
