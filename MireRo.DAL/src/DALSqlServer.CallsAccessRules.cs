/*
 * Loads the data behind calls access rules into named DataSets: the channels of active providers
 * that a rule can point to, and the rules one user already holds. Both methods execute a reader
 * with CommandBehavior.CloseConnection, so the connection closes once DataSet.Load has consumed
 * it. On any error, both log it and return null instead of throwing.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Forms;
using System.Data.SqlServerCe;

using MireRo;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL
    {
        public DataSet GetChannelsForCallsAccessRules(int fenbeVoID)
        {
            try
            {

                using (var c = CreateConnection(GetConnectionString(null)))
                {
                    c.Open();
                    // Channels are joined to providers on both ProviderID and FenbeVoID, and only
                    // providers with Active = 1 count; DISTINCT drops repeated channel rows.
                    var cmd = CreateCommand(
                                @"SELECT DISTINCT c.ChannelID
		                                    ,p.FenbeVoID
                                		    ,p.ProviderID
                                		    ,c.Name AS [ChannelName]
                                		    ,c.Number AS [ChannelNumber]
                                		    ,p.Name AS [ProviderName]
                                     FROM Providers p 
		                                    INNER JOIN Channels c ON c.ProviderID = p.ProviderID 
                                                                 AND c.FenbeVoID = p.FenbeVoID
                                     WHERE p.Active = 1 
                                         AND p.FenbeVoID = @FenbeVoID", c);
                    // A negative fenbeVoID falls back to the instance's FenbeVoID, so -1 lists
                    // this server's channels, while 0 or more is used as given.
                    cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID < 0 ? FenbeVoID : fenbeVoID);

                    var ds = new DataSet("ChannelsForCallsAccessRules");
                    ds.Load(cmd.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges,
                            "ChannelsForCallsAccessRules");
                    return ds;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return null;
            }
        }

        public DataSet GetCallsAccessRules(int fenbeVoID, int userID)
        {
            try
            {
                using (var c = CreateConnection(GetConnectionString(null)))
                {
                    c.Open();
                    // The RIGHT OUTER JOIN keeps every rule of the user even when its channel or
                    // provider row is missing; in that case the channel and provider columns come
                    // back NULL.
                    var cmd = CreateCommand(
                        @" SELECT ca.FenbeVoID
                                 ,ca.CallsAccessRuleID 
		                         ,ca.UserID 
		                         ,ca.ChannelID 
		                         ,CONVERT(nvarchar(10), ca.DtCallsPeriodBegin, 103) AS [DtCallsPeriodBegin] 
		                         ,CONVERT(nvarchar(10), ca.DtCallsPeriodEnd, 103) AS [DtCallsPeriodEnd] 
		                         ,c.Name AS [ChannelName] 
		                         ,c.Number AS [ChannelNumber] 
		                         ,p.Name AS [ProviderName]  
                           FROM Providers p INNER JOIN Channels c ON p.ProviderID = c.ProviderID 
		                                                AND p.FenbeVoID = c.FenbeVoID
		                         RIGHT OUTER JOIN CallsAccessRules ca ON c.ChannelID = ca.ChannelID 
                                                                     AND c.FenbeVoID = ca.FenbeVoID
                           WHERE ca.UserID = @UserID
                               AND ca.FenbeVoID = @FenbeVoID", c);
                    cmd.Parameters.AddWithValue("UserID", userID);
                    cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID);
                    var ds = new DataSet("CallsAccessRules");
                    ds.Load(cmd.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "CallsAccessRules");
                    return ds;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return null;
            }
        
        }
    }
}
