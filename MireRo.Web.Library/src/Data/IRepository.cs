/*
 * Query access to entities of type T through IQueryable or IEnumerable, and the Entity Framework
 * DbContext behind that access.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace MireRo.Web.Library.Data
{
    public interface IRepository<T> where T : class
    {
        IQueryable<T> AsQueryable();
        IQueryable<T> AsQueryable(Expression<Func<T, bool>> predicate);
        IEnumerable<T> Listar();
        DbContext GetContext();
    }
}
