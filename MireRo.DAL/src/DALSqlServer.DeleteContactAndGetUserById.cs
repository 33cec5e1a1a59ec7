/*
 * Deletes a contact, lists contact IDs and names, and loads one user, each through a fresh
 * connection from CreateConnection. Errors are logged under "DAL" and rethrown. DeleteContact
 * takes its FenbeVoID as an argument, the contact list filters by the instance's FenbeVoID, and
 * the user lookup filters only by UserID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.Entities;
using MireRo.Resources;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL
    {
        /// <summary>
        /// Returns true when at least one row was removed and false when no contact matched both
        /// IDs. The FenbeVoID condition means a contact ID that belongs to another FenbeVo is not
        /// deleted.
        /// </summary>
        public bool DeleteContact(int fenbeVoID, int contactID)
        {
            try
            {
                using (var conn = CreateConnection(this.GetConnectionString()))
                {
                    conn.Open();
                    using (var cmd = CreateCommand("DELETE Contacts WHERE ContactID = @ContactID AND FenbeVoID = @FenbeVoID", conn))
                    {
                        cmd.Parameters.AddWithValue("ContactID", contactID);
                        cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID);

                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        /// <summary>
        /// Rows are read through the shared _dr field. A NULL Name becomes an empty string, and no
        /// matching contacts yield an empty list.
        /// </summary>
        public List<Contact> GetContactsNameAndID()
        {
            try
            {
                using (var conn = CreateConnection(this.GetConnectionString()))
                {
                    conn.Open();
                    var cmd = CreateCommand("SELECT ContactID, Name  FROM Contacts WHERE FenbeVoID = @FenbeVoID", conn);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    _dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    var listaContact = new List<Contact>();
                    while (_dr.Read())
                    {
                        listaContact.Add(
                                new Contact
                                {
                                    ContactID = Convert.ToInt32(_dr[0]),
                                    Name = _dr[1].ToString()
                                });
                    }
                    return listaContact;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        /// <summary>
        /// Returns null when no user has the ID, because the code then falls through to the final
        /// return.
        /// </summary>
        public User GetUser(int userID)
        {
            var sb = new StringBuilder();
            sb.AppendLine("SELECT TOP 1 FenbeVoID, UserID, Name, Username, Password, Email, ReceberEmailNotificacao");
            sb.AppendLine("  FROM Users");
            sb.AppendLine(" WHERE UserID = @UserID");

            try
            {
                using (var conn = CreateConnection(this.GetConnectionString()))
                {
                    conn.Open();
                    var cmd = CreateCommand(sb.ToString(), conn);
                    cmd.Parameters.AddWithValue("UserID", userID);
                    using (IDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            // A NULL Email becomes String.Empty and a NULL ReceberEmailNotificacao
                            // becomes false. A NULL FenbeVoID or UserID throws
                            // InvalidCastException, while a NULL Name, Username or Password
                            // becomes "" through DBNull.ToString.
                            return new User
                            {
                                FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]),
                                UserID = Convert.ToInt32(dr["UserID"]),
                                Name = dr["Name"].ToString(),
                                Username = dr["Username"].ToString(),
                                Password = dr["Password"].ToString(),
                                Email = (Convert.IsDBNull(dr["Email"])) ? String.Empty : dr["Email"].ToString(),
                                ReceberEmailNotificacao = (Convert.IsDBNull(dr["ReceberEmailNotificacao"])) ? false : Convert.ToBoolean(dr["ReceberEmailNotificacao"])
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
            return null;
        }
    }
}
