/*
 * Writes a contact's Name and Number to the Contacts rows whose ContactID and FenbeVoID both
 * match, returning how many rows changed; any failure is logged, then rethrown.
 */
using System;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Security;
using System.IO.Compression;

using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public int UpdateContact(Contact contact)
        {
            try
            {
                using (dynamic conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();
                    // Both keys must match, so a row with the right ContactID but another
                    // FenbeVoID stays unchanged and the call returns zero.
                    using (dynamic cmd = CreateCommand("UPDATE Contacts    SET Name = @Name      ,Number = @Number WHERE ContactID = @ContactID   AND FenbeVoID = @FenbeVoID", conn))
                    {
                        cmd.Parameters.AddWithValue("ContactID", contact.ContactID);
                        cmd.Parameters.AddWithValue("FenbeVoID", contact.FenbeVoID);
                        cmd.Parameters.AddWithValue("Name", contact.Name);
                        cmd.Parameters.AddWithValue("Number", contact.Number);
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // The bare throw keeps the original stack trace after logging.
                throw;
            }
        }

    }
}
