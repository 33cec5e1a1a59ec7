/*
 * Loads CTI import definitions and their settings from the CtiImport and CtiImportSettings tables.
 * GetLastCtiImportInserted returns the import with the highest ID. GetImportSettings returns the
 * settings row for one ImportID, and GetAllImportSettings returns every settings row. Both
 * settings methods map columns the same way, with the same defaults for NULL Periodicity,
 * PreservFor and OrderFilesBy. None of these methods catches exceptions, so database and
 * conversion errors reach the caller without being logged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using MireRo.Entities;

namespace MireRo.DAL
{
    public partial class DALSqlServer
    {
        public CtiImport GetLastCtiImportInserted()
        {
            using (var cn = CreateConnection(GetConnectionString()))
            {
                cn.Open();

                // TOP 1 with ORDER BY ID DESC picks the row with the largest ID. An empty table
                // yields no row, and the method then returns null.
                string stql = "SELECT TOP 1 ID, Type FROM CtiImport ORDER BY ID DESC";
                using (var cmd = CreateCommand(stql, cn))
                using (IDataReader r = cmd.ExecuteReader())
                {
                    CtiImport c = null;

                    if (r.Read())
                    {
                        c = new CtiImport()
                        {
                            ID = Convert.ToInt32(r["ID"]),
                            Type = Convert.ToString(r["Type"])
                        };
                    }

                    return c;
                }
            }
        }

        public CtiImportSettings GetImportSettings(int importID)
        {
            StringBuilder sql = new StringBuilder();
            // With SELECT *, the mapping below reads columns by name, so each named column must
            // exist in the table or the reader's indexer throws.
            sql.AppendLine("SELECT * FROM CtiImportSettings");
            sql.AppendLine(" WHERE ImportID = @ImportID");

            using (var cn = CreateConnection(GetConnectionString()))
            {
                cn.Open();
                var cmd = cn.CreateCommand();

                cmd.CommandText = sql.ToString();

                cmd.Parameters.AddWithValue("ImportID", importID);

                // CloseConnection closes the connection together with the reader; the using block
                // also disposes the connection on return.
                var r = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                CtiImportSettings cs = null;

                // Only the first row is mapped; further rows with the same ImportID are ignored.
                if (r.Read())
                {
                    cs = new CtiImportSettings();
                    cs.ID = Convert.ToInt32(r["ID"]);
                    cs.ImportID = Convert.ToInt32(r["ImportID"]);
                    cs.TelephoneExchangeID = Convert.ToInt32(r["TelephoneExchangeID"]);
                    // A NULL Periodicity becomes the start of the next local day:
                    // DateTime.Now.Date gives today's midnight and AddDays(1) moves it one day on.
                    cs.Periodicity = Convert.ToDateTime(r["Periodicity"] is DBNull ? DateTime.Now.Date.AddDays(1) : r["Periodicity"]);
                    // Convert.ToString turns a NULL (DBNull) column into an empty string, so the
                    // string properties are never null here. The ID, ImportID, TelephoneExchangeID
                    // and Active columns have no DBNull check, and Convert throws
                    // InvalidCastException on NULL.
                    cs.ConnectionString = Convert.ToString(r["ConnectionString"]);
                    cs.AuxiliaryPath = Convert.ToString(r["AuxiliaryPath"]);
                    cs.CommandSafeRenameFile = Convert.ToString(r["CommandSafeRenameFile"]);
                    cs.Prefix = Convert.ToString(r["Prefix"]);
                    cs.Select = Convert.ToString(r["Select"]);
                    cs.CurrentFile = Convert.ToString(r["CurrentFile"]);
                    cs.CurrentTicket = Convert.ToString(r["CurrentTicket"]);
                    // A NULL PreservFor is stored as -1.
                    cs.PreservFor = Convert.ToInt32(r["PreservFor"] is DBNull? -1 : r["PreservFor"]);
                    cs.User = Convert.ToString(r["User"]);
                    cs.Password = Convert.ToString(r["Password"]);
                    cs.Active = Convert.ToBoolean(r["Active"]);
                    // A NULL OrderFilesBy defaults to Date. Otherwise the stored text goes through
                    // Enum.Parse, which is case-sensitive and throws ArgumentException when the
                    // text is neither a member name nor a number.
                    cs.OrderFilesBy = (r["OrderFilesBy"] is DBNull ? CtiImportSettings.EnumOrderFilesBy.Date : (CtiImportSettings.EnumOrderFilesBy)Enum.Parse(typeof(CtiImportSettings.EnumOrderFilesBy), r["OrderFilesBy"].ToString()));
                }

                // Returns null when no settings row exists for importID.
                return cs;
            }
        }

        public IList<CtiImportSettings> GetAllImportSettings()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT * FROM CtiImportSettings");

            using (var cn = CreateConnection(GetConnectionString()))
            {
                cn.Open();
                var cmd = cn.CreateCommand();

                cmd.CommandText = sql.ToString();

                var r = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                List<CtiImportSettings> lst = new List<CtiImportSettings>();
                CtiImportSettings cs;

                while (r.Read())
                {
                    // The new object is added to the list before it is filled. The list holds the
                    // same reference, so the assignments below still reach the listed item.
                    lst.Add(cs = new CtiImportSettings());
                    cs.ID = Convert.ToInt32(r["ID"]);
                    cs.ImportID = Convert.ToInt32(r["ImportID"]);
                    cs.TelephoneExchangeID = Convert.ToInt32(r["TelephoneExchangeID"]);
                    cs.Periodicity = Convert.ToDateTime(r["Periodicity"] is DBNull ? DateTime.Now.Date.AddDays(1) : r["Periodicity"]);
                    cs.ConnectionString = Convert.ToString(r["ConnectionString"]);
                    cs.AuxiliaryPath = Convert.ToString(r["AuxiliaryPath"]);
                    cs.CommandSafeRenameFile = Convert.ToString(r["CommandSafeRenameFile"]);
                    cs.Prefix = Convert.ToString(r["Prefix"]);
                    cs.Select = Convert.ToString(r["Select"]);
                    cs.CurrentFile = Convert.ToString(r["CurrentFile"]);
                    cs.CurrentTicket = Convert.ToString(r["CurrentTicket"]);
                    cs.PreservFor = Convert.ToInt32(r["PreservFor"] is DBNull ? -1 : r["PreservFor"]);
                    cs.User = Convert.ToString(r["User"]);
                    cs.Password = Convert.ToString(r["Password"]);
                    cs.Active = Convert.ToBoolean(r["Active"]);
                    cs.OrderFilesBy = (r["OrderFilesBy"] is DBNull ? CtiImportSettings.EnumOrderFilesBy.Date : (CtiImportSettings.EnumOrderFilesBy)Enum.Parse(typeof(CtiImportSettings.EnumOrderFilesBy), r["OrderFilesBy"].ToString()));
                }

                // No rows give an empty list, never null.
                return lst;
            }
        }
    }
}
