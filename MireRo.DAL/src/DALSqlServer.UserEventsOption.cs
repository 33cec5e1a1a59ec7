/*
 * Reads the UserEventsOptions row for the instance's FenbeVoID into a UserEventsOption, or returns
 * null when no row exists; errors are logged under "DAL" and rethrown.
 */
using System;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    /// <summary>
    /// Clase que contiene todos los métodos necesarios
    /// para acceder a la información en una base de datos
    /// (ej. SQL Server, MS Access, MySQL, Oracle, etc)
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public UserEventsOption GetUserEventsOption(bool returnEntity)
        {
            try
            {
                using (var cnx = CreateConnection(GetConnectionString(null)))
                {
                    cnx.Open();
                    dynamic cmd = CreateCommand("SELECT * FROM UserEventsOptions WHERE FenbeVoID = @FenbeVoID", cnx);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    var entity = new UserEventsOption();
                    // Only the first row is mapped. When the query returns no rows, entity is
                    // replaced by null, so callers can tell "nothing configured" from an empty
                    // default object.
                    using (dynamic rdr = cmd.ExecuteReader())
                        if (rdr.Read())
                        {
                            // A NULL in FenbeVoID, ID or Active makes the Convert call throw,
                            // which ends up logged and rethrown. A NULL ControlName becomes an
                            // empty string through Convert.ToString.
                            entity.FenbeVoID = Convert.ToInt32(rdr["FenbeVoID"]);
                            entity.Active = Convert.ToBoolean(rdr["Active"]);
                            entity.ControlName = Convert.ToString(rdr["ControlName"]);
                            entity.ID = Convert.ToInt32(rdr["ID"]);
                        }
                        else
                            entity = null;
                    return entity;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }
    }
}
