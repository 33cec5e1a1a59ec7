/*
 * Inserts one audio provider into the Providers table and returns the affected-row count. With the
 * compact database it works out the next ProviderId and MacID itself and also writes a matching
 * row to Macs. Otherwise the ProviderId column is left out of the insert. Any exception is logged
 * and 0 is returned.
 */
using System;
using System.Data.SqlClient;


using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;

namespace MireRo.DAL{
    public partial class DALSqlServer:IDAL, IDisposable
    {

        public int InsertAudioProvider(string name, string model, string ip, int port, string mask, string gateway, string mac)
    {
        int result = -1;
        string insertSentence = "INSERT INTO Providers (FenbeVoID, ProviderId, Name, Model, IP, Port, Active, Date, Mask, Gateway, Mac ) " +
           "VALUES (@FenbeVoID, @ProviderId, @Name, @Model, @IP, @Port, @Active, @Date, @Mask, @Gateway, @Mac)";
        // The compact form keeps the ProviderId column because the compact branch below supplies
        // it. The other form omits that column and never sets @ProviderId.
        if (!_useDataBaseCompact)
        {
            insertSentence = "INSERT INTO Providers (FenbeVoID, Name, Model, IP, Port, Active, Date, Mask, Gateway, Mac) " +
                    "VALUES (@FenbeVoID, @Name, @Model, @IP, @Port, @Active, @Date, @Mask, @Gateway, @Mac)";
        }
        try
        {


            using (var cn = CreateConnection(GetConnectionString(null))) { cn.Open(); using (var cmd = CreateCommand(insertSentence, cn))
            { cmd.Parameters.AddWithValue(@"Name", name); 
            cmd.Parameters.AddWithValue(@"Model", model); 
            cmd.Parameters.AddWithValue(@"IP", ip); 
            cmd.Parameters.AddWithValue(@"Port", port); 
            cmd.Parameters.AddWithValue(@"Active", true); cmd.Parameters.AddWithValue(@"Date", DateTime.Now); 
            cmd.Parameters.AddWithValue(@"Mask", mask); 
            cmd.Parameters.AddWithValue(@"Gateway", gateway); 
            cmd.Parameters.AddWithValue(@"Mac", mac); 
            cmd.Parameters.AddWithValue(@"FenbeVoID", FenbeVoID);
            if (_useDataBaseCompact)
                { 
                    dynamic providerId;
                    try{
                        // MAX(ProviderID) + 1 is NULL on an empty table, so DBNull becomes 1. For
                        // example, a current maximum of 7 gives 8. A failing query also falls back
                        // to 1.
                        providerId= CreateCommand("SELECT MAX(ProviderID) + 1 FROM Providers", cn).ExecuteScalar();
                        providerId = Convert.ToInt32(providerId is DBNull ? 1 : providerId);
                    }
                    catch(Exception e)
                    {
                        providerId = 1;
                    }
                    cmd.Parameters.AddWithValue(@"ProviderId", providerId); 
                
                    // The provider row is written before the MacID lookup. Its count is what the
                    // method returns.
                    result = cmd.ExecuteNonQuery();
                    dynamic macId;
                    try
                    {
                        // This follows the same MAX + 1 rule as ProviderID, applied to the Macs
                        // table. An empty table or a failed query gives 1.
                        macId = CreateCommand("SELECT MAX(MacID) + 1 FROM Macs", cn).ExecuteScalar();
                        macId = Convert.ToInt32(macId is DBNull ? 1 : macId);
                    }
                    catch (Exception e)
                    {
                        macId = 1;
                    }

                    // The Macs row reuses the providerId and mac just written to Providers. Its
                    // own row count is not added to the result.
                    using (var cmd1 = 
                        CreateCommand("INSERT INTO Macs(FenbeVoID, ProviderID, MacID, Mac) VALUES(@FenbeVoID, @ProviderId, @MacID, @Mac)", cn))
                    {
                        cmd1.Parameters.AddWithValue(@"ProviderId", providerId);
                        cmd1.Parameters.AddWithValue(@"MacID", macId);
                        cmd1.Parameters.AddWithValue(@"FenbeVoID", FenbeVoID);
                        cmd1.Parameters.AddWithValue(@"Mac", mac);
                        cmd1.ExecuteNonQuery();
                    }
                }
                else
                    result = cmd.ExecuteNonQuery(); 
                return result;
            }
            }
        }
        catch (Exception exception)
        {
                // No exception reaches the caller. After logging, execution falls through to
                // return 0.
                Logger.Error(exception, "DAL");
        }

        return 0;
    }
    }
}
