using System;
using System.Data.Entity;

namespace MireRo.Web.Library.Data
{
    /// <summary>
    /// One EF context for one request; the request scope disposes it.
    /// </summary>
    public class UnitOfWork : IUnitOfWork, IDisposable
    {
        private readonly EFContexto _contexto;

        public UnitOfWork(EFContexto contexto)
        {
            _contexto = contexto;
        }

        public DbContext Contexto
        {
            get { return _contexto; }
        }

        public void Dispose()
        {
            _contexto.Dispose();
        }
    }
}
