/*
 * Loads one provider as a Provider entity for an explicit FenbeVoID instead of the instance's. It
 * reads all Providers columns through its own connection and reader, and errors are logged and
 * rethrown.
 */
using System;
using System.Data.Common;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;
using System.Data.SqlServerCe;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public Provider GetAudioProvider(int providerID, int fenbeVoID)
        {
            try
            {
                using (var conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();
                    var cmd = CreateCommand("SELECT * FROM Providers WHERE FenbeVoID = @FenbeVoID AND ProviderID = @ProviderID", conn);
                    cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID);
                    cmd.Parameters.AddWithValue("ProviderID", providerID);

                    // The entity is filled only when a row exists. Otherwise null is returned, not
                    // this empty object.
                    var ret = new Provider();

                    using (var dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            ret.FenbeVoID = Convert.ToInt32(dr["FenbeVoID"]);
                            ret.ProviderID = Convert.ToInt32(dr["ProviderID"]);
                            // Port and Active throw InvalidCastException on NULL, while NULL text
                            // columns become "" through DBNull.ToString.
                            ret.Port = Convert.ToInt32(dr["Port"]);
                            ret.Name = dr["Name"].ToString();
                            ret.Model = dr["Model"].ToString();
                            ret.IP = dr["IP"].ToString();
                            ret.Mask = dr["Mask"].ToString();
                            ret.Gateway = dr["Gateway"].ToString();
                            ret.Mac = dr["Mac"].ToString();
                            ret.Active = Convert.ToBoolean(dr["Active"]);
                            // A NULL Date is replaced with the local current time from
                            // DateTime.Now.
                            ret.Date = (dr["Date"] is DBNull) ? DateTime.Now : Convert.ToDateTime(dr["Date"]);
                            return ret;
                        }
                        return null;
                    }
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
