/*
 * Renames a contact or changes its number, updating only the fields passed as non-null, and
 * returns the rows changed for the ContactID under the instance's FenbeVoID.
 */
using System;
using System.Data.SqlClient;
using MireRo.DAL;
using MireRo.RecUtils;

namespace MireRo.DAL {
    public partial class DALSqlServer : Driver.DataAccess.IDAL, IDisposable {
         public int UpdateContact(int contactID, string name, string number) {
            // With nothing to change it returns 0 without opening a connection.
            if (name == null && number == null) return 0;
            string sql = "UPDATE Contacts SET";
            if (name!=null) sql += " Name = @Name"; 
            // Number takes a leading comma only when a Name assignment was already added to the
            // SET list.
            if (number != null) sql += (name != null ? ", Number = @Number" : " Number = @Number");
            sql += " WHERE ContactID = @ContactID   AND FenbeVoID = @FenbeVoID";
            try {
                using (var cn = CreateConnection(GetConnectionString())) {
                    cn.Open();
                    using (var cmd = CreateCommand(sql, cn)) {
                        cmd.Parameters.AddWithValue(@"ContactID", contactID);
                        cmd.Parameters.AddWithValue(@"FenbeVoID", FenbeVoID);
                        // Name and Number get parameters only when their clauses were added,
                        // keeping the parameter list in step with the SQL.
                        if (name!=null) cmd.Parameters.Add(new SqlParameter("Name", name)); 
                        if (number!=null) cmd.Parameters.Add(new SqlParameter("Number", number)); 
                        return cmd.ExecuteNonQuery();
                    }
                }
            } catch (Exception x) {
                Logger.Error(x, "DAL");
                throw;
            }
        }
    }
}
