/*
 * Hands out the one Entity Framework DbContext of a unit of work.
 */
using System.Data.Entity;

namespace MireRo.Web.Library.Data
{
    public interface IUnitOfWork
    {
        DbContext Contexto { get; }
    }
}
