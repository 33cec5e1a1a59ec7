/*
 * Records the latest transfer state by updating TimeTransfer and DtTransfer on the current
 * FenbeVoID's AppConfig row. DtTransfer is passed through as text, with null becoming NULL.
 * TimeTransfer falls back to the current local time when the caller passes DateTime.MinValue. The
 * affected row count is discarded, so a missing row raises no error; database errors are logged
 * under "DAL" and rethrown.
 */
#region using

using System;
using System.Data.SqlServerCe;

using MireRo.Driver.DataAccess;

using System.Security.Cryptography;

using MireRo.RecUtils;
using MireRo.ServerUtil;


using MireRo.Resources;

using System.Windows.Forms;


#endregion

namespace MireRo.DAL
{
    #region class DALSqlServer
    public partial class DALSqlServer : IDAL, IDisposable
    {
        /// <summary>
        /// Save TransferFiles for SqlServer Version
        /// </summary>
        /// <param name="timeTransfer">调用转移函数后,最后接收到的文件的时间</param>
        /// <param name="dtTransfer">客户端 Get (服务器上已转移的最后接收到文件的日期)</param>
        public void SaveTransferFiles(DateTime timeTransfer, string dtTransfer)
        {
            try
            {
                using (dynamic cnn = CreateConnection(GetConnectionString(null)))
                {
                    cnn.Open();
                    using (dynamic command = CreateCommand(
                        "UPDATE AppConfig   SET TimeTransfer = @TimeTransfer      ,DtTransfer = @DtTransfer WHERE FenbeVoID = @FenbeVoID", cnn))
                    {
                        command.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                        if (dtTransfer == null)
                        {
                            command.Parameters.AddWithValue("DtTransfer", DBNull.Value);
                        }
                        else
                        {
                            command.Parameters.AddWithValue("DtTransfer", dtTransfer);
                        }
                        // DateTime.MinValue, the default of an unset DateTime, counts as no time
                        // given and is replaced by DateTime.Now before binding.
                        if (timeTransfer == DateTime.MinValue)
                        {
                            timeTransfer = DateTime.Now;
                        }
                        command.Parameters.AddWithValue("TimeTransfer", timeTransfer);
                        command.ExecuteNonQuery();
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
    #endregion
}
