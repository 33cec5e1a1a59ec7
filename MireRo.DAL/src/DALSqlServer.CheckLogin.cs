#region

using System;
using System.Data.Common;
using System.Security.Cryptography;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;

#endregion

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region IDAL Members

        /// <summary>
        /// checklogin method wich checks the user name and password in the Users table for a valid uer
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns>userid if checek passed</returns>
        public int CheckLogin(string userName, string password)
        {
            try
            {
                using (
                    dynamic cnn = CreateConnection(GetConnectionString(null)
                        ))
                {
                    cnn.Open();
                    dynamic cmd = CreateCommand(
                        "SELECT UserID " +
                        " FROM Users WHERE LOWER(UserName) = LOWER(@UserName) " +
                        "  AND Password = @Password", cnn);
                    cmd.Parameters.AddWithValue("UserName", userName);
                    cmd.Parameters.AddWithValue("Password", password);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }
        #endregion
    }
}
