/*
 * Reads one row from the Contacts table. The row is found either by name within this instance's
 * FenbeVoID, or by ContactID within a FenbeVoID that the caller passes in. Both overloads open a
 * new connection per call and run a parameterised SELECT. They map at most the first returned row
 * to a Contact and return null when nothing matches. Failures are logged under the DAL category
 * and rethrown unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MireRo;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
/// <summary>
/// Implementation of IDAL for Microsoft SQL Server
/// </summary>
   public partial class DALSqlServer : IDAL, IDisposable
   {
 #region IDAL Membres

      #region Table Contacts

      #region Read
      /// <summary>
      /// Gets contact information based on the name of the contact
      /// </summary>
      /// <param name="name">Name of the contact to query</param>
      /// <returns>Contact instance</returns>
      public Contact GetContact(string name)
      {
         // The try covers the whole body, so any failure is logged before it propagates, from
         // opening the connection to converting a column.
         try
         {
            using (dynamic conn = CreateConnection(GetConnectionString(null)))
            {
               conn.Open();

               //Declaring SQL statement
               dynamic command = CreateCommand(
                  @"SELECT FenbeVoID, ContactID, Name, Number 
 FROM Contacts
 WHERE Name = @Name 
  AND FenbeVoID = @FenbeVoID", conn);

               command.Parameters.AddWithValue("Name", name);
               // The FenbeVoID comes from this instance's property, so a contact with the same
               // name under another FenbeVoID is not found.
               command.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);
               Contact contact = null;
               // CommandBehavior.CloseConnection makes the connection close when the reader
               // closes; the enclosing using still disposes the connection when the method
               // returns.
               IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
               // Only the first row is read. If several contacts share this name and FenbeVoID,
               // which one comes back depends on the row order the server returns.
               if (reader.Read())
               {
                  contact = new Contact
                  {
                     FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                     ContactID = Convert.ToInt32(reader["ContactID"]),
                     Name = Convert.ToString(reader["Name"]),
                     Number = Convert.ToString(reader["Number"])
                  };
               }
               // null means no row matched, so callers must test for it.
               return contact;
            }
         }
         catch (Exception ex)
         {
            Logger.Error(ex, "DAL");
            throw;
         }
      }

      /// <summary>
      /// Gets contact information based on the ContactID of the contact
      /// </summary>
      /// <param name="contactID">ID of the contact to query</param>
      /// <returns>Contact instance</returns>
      public Contact GetContact(int fenbeVoID,int contactID)
      {
         try
         {
            using (dynamic conn = CreateConnection(GetConnectionString(null)))
            {
               conn.Open();

               //Declaring SQL statement
               dynamic command = CreateCommand(
                  @"SELECT FenbeVoID, ContactID, Name, Number 
 FROM Contacts
 WHERE ContactID = @ContactID 
  AND FenbeVoID = @FenbeVoID", conn);

               command.Parameters.AddWithValue("ContactID", contactID);
               // Here FenbeVoID is the caller's argument, not this instance's property, so this
               // overload can look up contacts under any FenbeVoID.
               command.Parameters.AddWithValue("FenbeVoID", fenbeVoID);
               Contact contact = null;
               IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
               if (reader.Read())
               {
                  contact = new Contact
                  {
                     FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                     ContactID = Convert.ToInt32(reader["ContactID"]),
                     Name = Convert.ToString(reader["Name"]),
                     Number = Convert.ToString(reader["Number"])
                  };
               }
               // Returns null when no contact has this ContactID under the given FenbeVoID.
               return contact;
            }
         }
         catch (Exception ex)
         {
            Logger.Error(ex, "DAL");
            throw;
         }
      }
      #endregion

      #endregion

#endregion
   }
}
