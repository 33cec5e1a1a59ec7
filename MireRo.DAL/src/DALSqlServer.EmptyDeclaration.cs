using System;

using MireRo.Driver.DataAccess;


namespace MireRo.DAL
{
    /// <summary>
    /// Implementa metodos para comunicacao Client VS Server para sql server
    /// </summary>
    public partial class DALSqlServer : IDAL, IDisposable
    {
    }
}
