using System;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Internal Data

        /// <summary>
        /// ID do servidor de dados
        /// </summary>
        public int FenbeVoID { get; private set;}

        #endregion
    }

}
