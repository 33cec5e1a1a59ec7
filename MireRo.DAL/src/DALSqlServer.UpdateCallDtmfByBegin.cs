using System;
using System.Text;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using Enumeradores = MireRo.ServerUtil.Enumeradores;
using System.Data.SqlServerCe;

namespace MireRo.DAL
{
    /// <summary>
    /// Classe que abstrai o acesso ao banco de dados para Lig4 SQL Server
    /// </summary>
    public partial class DALSqlServer : MireRo.Driver.DataAccess.IDAL, IDisposable
    {
        #region Public_Methods

        /// <summary>
        /// Atualiza os dtmfs da chamada (essa soma é necessária porque o dtmf pode chegar em pedaços)
        /// </summary>
        /// <param name="channelID">ID do canal da chamada</param>
        /// <param name="dtBegin">DtBegin da chamada</param>
        /// <param name="dtmf">Dtmf novo da chamada</param>
        /// <param name="callType">Se a chamada é de saída ou de chegada</param>
        /// <param name="dtDtmf">datetime da atualização do dtmf</param>
        /// <param name="dtmfBruto">Valor bruto do dtmf (as vezes precisa ser tratado depois)</param>
        /// <returns>Quantidade de registros atualizados</returns>
        public int UpdateCall(int channelID, DateTime dtBegin, string dtmf, Enumeradores.CallType callType, DateTime dtDtmf, string dtmfBruto = "")
        {
            using (var conn = CreateConnection(GetConnectionString()))
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine("UPDATE Calls SET Dtmf = COALESCE(Dtmf, '') + @Dtmf, Outgoing = @CallType, DtDtmf = @DtDtmf");
                if (!String.IsNullOrEmpty(dtmfBruto)) query.AppendLine(" , DtmfBruto = COALESCE(DtmfBruto, '') + @DtmfBruto ");
                query.AppendLine(" WHERE ChannelID = @ChannelID AND DtBegin = @DtBegin AND FenbeVoID = @FenbeVoID");

                conn.Open();

                using (var cmd = CreateCommand(query.ToString(), conn))
                {
                    cmd.Parameters.AddWithValue("ChannelID", channelID);
                    cmd.Parameters.AddWithValue("DtBegin", dtBegin);

                    cmd.Parameters.AddWithValue("Dtmf", dtmf.Trim());
                    cmd.Parameters.AddWithValue("CallType", (int)callType);
                    cmd.Parameters.AddWithValue("DtDtmf", dtDtmf);
                    cmd.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                    if (!String.IsNullOrEmpty(dtmfBruto)) cmd.Parameters.AddWithValue("DtmfBruto", dtmfBruto.Trim());
                    
                    return (int)cmd.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
