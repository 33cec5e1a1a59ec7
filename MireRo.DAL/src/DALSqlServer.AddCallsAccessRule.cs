using System;
using System.Data.SqlClient;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;

namespace MireRo.DAL
{
	public partial class DALSqlServer : IDAL, IDisposable
	{
		#region Fields
        /// <summary>
		/// Represents the FenbeVoID associated to the database.
		/// </summary>
		private int _fenbeVoID;
		#endregion

		#region Properties
		/// <summary>
		/// Gets the FenbeVoID associated to the database.
		/// </summary>
		public int FenbeVoID
		{
			get
			{ 
                return _fenbeVoID;
			}
			
		}
		#endregion

		#region Calls Access Rules
        /// <summary>
        /// Add a rule of the call access.
        /// </summary>        
        /// <param name="fenbeVoID">The FenbeVoID of a media relay server (or Master Server) that a user can use to make calls.</param>
        /// <param name="userID">The user identifier on which the rule will be applied.</param>
        /// <param name="channelID">The channel identifier on which the rule will be applied.</param>
        /// <param name="targetFenbeVoID">The FenbeVoID that represent the target media relay server (or Master Server).</param>
        /// <returns>The number of rows affected.</returns>
        public int AddCallsAccessRule(int fenbeVoID, int userID, int channelID, int targetFenbeVoID)
        {
            try
            {
                using (dynamic conn = CreateConnection(GetConnectionString(null)))
                {
                    conn.Open();

                    dynamic cmd = CreateCommand("INSERT INTO CallsAccessRules (FenbeVoID, UserID, ChannelID, TargetFenbeVoID, DtCallsPeriodBegin, DtCallsPeriodEnd) VALUES ( @FenbeVoID, @UserID, @ChannelID, @TargetFenbeVoID, @DtCallsPeriodBegin, @DtCallsPeriodEnd )", conn);
                    cmd.Parameters.AddWithValue("UserID", userID);
                    cmd.Parameters.AddWithValue("ChannelID", channelID);
                    cmd.Parameters.AddWithValue("DtCallsPeriodBegin", DBNull.Value);
                    cmd.Parameters.AddWithValue("DtCallsPeriodEnd", DBNull.Value);
                    cmd.Parameters.AddWithValue("FenbeVoID", fenbeVoID);
                    cmd.Parameters.AddWithValue("TargetFenbeVoID", targetFenbeVoID);

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return -1;
            }
        }
        #endregion
    }
}
