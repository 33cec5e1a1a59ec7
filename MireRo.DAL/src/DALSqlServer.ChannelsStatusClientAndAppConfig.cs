/*
 * Reads the ChannelsStatus table as a list, and the AppConfig row of this FenbeVoID either as a
 * raw reader or as an AppConfig object. GetAppConfig(bool) builds on GetAppConfig(). It copies
 * columns onto properties of the same name and caches the result in _appConfig for later calls.
 */
using System;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using System.Data;

namespace MireRo.DAL
{
   public partial class DALSqlServer:IDAL, IDisposable
   {
       public System.Collections.Generic.List<MireRo.Entities.ChannelsStatus> GetChannelsStatusClient()
       {
           try
            {
                using (var cn = CreateConnection(GetConnectionString()))
                {
                    cn.Open();
                    // There is no FenbeVoID filter, so every row of ChannelsStatus is returned.
                    var cm = CreateCommand("SELECT CallStatus, Name, DtBegin, Identifier, ChannelID FROM ChannelsStatus", cn);

                    IDataReader ldr = cm.ExecuteReader(CommandBehavior.CloseConnection);
                    var channelsStatusList = new System.Collections.Generic.List<ChannelsStatus>();
                    while (ldr.Read())
                    {
                        // A NULL DtBegin becomes DateTime.MinValue; a NULL ChannelID or CallStatus
                        // makes the conversion throw, which is logged and rethrown.
                        channelsStatusList.Add(new ChannelsStatus
                        {
                          ChannelID = Convert.ToInt32(ldr["ChannelID"]),
                          CallStatus = Convert.ToInt32(ldr["CallStatus"]),
                          Name = Convert.ToString(ldr["Name"]),
                          DtBegin = Convert.ToDateTime(ldr["DtBegin"] is DBNull ? DateTime.MinValue : ldr["DtBegin"]),
                          Identifier = Convert.ToString(ldr["Identifier"])
                        });
                    }
                    return channelsStatusList;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Falha de criação lista ChannelsStatus");
                throw;
            }
       }
       
      
      
       /// <summary>
       /// Returns an open reader that the caller must dispose, which closes the connection through
       /// CloseConnection; on failure it logs and returns null instead of throwing.
       /// </summary>
       public IDataReader GetAppConfig()
       {
            try
            {
                var cn = CreateConnection(GetConnectionString());
                try
                {
                    cn.Open();
                    CloseDataReader();
                    var cm = CreateCommand("SELECT * FROM AppConfig WHERE FenbeVoID = @FenbeVoID", cn);
                    cm.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    return cm.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch
                {
                    // Frees the connection only on failure; on success its lifetime belongs to the
                    // returned reader.
                    cn.Dispose();
                    throw;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "DAL");
                return null;
            }
        }

       /// <summary>
       /// Holds the cache for GetAppConfig(bool), one per DALSqlServer instance.
       /// </summary>
       private AppConfig _appConfig;

       /// <summary>
       /// The AppConfig row of this server, read again when reload is true or nothing was read yet.
       /// </summary>
       public AppConfig GetAppConfig(bool reload)
       {
            if (!reload && _appConfig != null) return _appConfig;

            using (var reader = GetAppConfig())
            {
                // With no row the method returns null and leaves _appConfig as it was. A cached
                // value therefore survives a failed reload, and a failed first read is retried on
                // the next call.
                if (reader == null || !reader.Read()) return null;
                var appConfig = new AppConfig();
                for (var i = 0; i < reader.FieldCount; i++)
                {
                    // Columns match public properties by exact name; a column with no such
                    // property, or with a NULL value, leaves the property at its default.
                    var property = typeof(AppConfig).GetProperty(reader.GetName(i));
                    if (property == null || reader.IsDBNull(i)) continue;
                    var value = reader.GetValue(i);
                    // Strings take the value's text, and other types go through
                    // Convert.ChangeType. A value that cannot convert throws, and nothing here
                    // catches it.
                    property.SetValue(appConfig, property.PropertyType == typeof(string) ? value.ToString() : Convert.ChangeType(value, property.PropertyType));
                }
                return _appConfig = appConfig;
            }
       }
   }
}
