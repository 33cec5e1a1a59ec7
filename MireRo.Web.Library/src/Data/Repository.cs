/*
 * Exposes one entity set of a unit of work's context as queries or a loaded list, reading the
 * context through the unit of work on every call.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace MireRo.Web.Library.Data
{
    /// <summary>
    /// Reads one entity set of the unit of work's context.
    /// </summary>
    public class Repository<T> : IRepository<T> where T : class
    {
        private readonly IUnitOfWork _unitOfWork;

        public Repository(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public IQueryable<T> AsQueryable()
        {
            return _unitOfWork.Contexto.Set<T>();
        }

        public IQueryable<T> AsQueryable(Expression<Func<T, bool>> predicate)
        {
            // The filter is added to a deferred query, so nothing runs until the result is
            // enumerated.
            return AsQueryable().Where(predicate);
        }

        public IEnumerable<T> Listar()
        {
            // ToList runs the query at once and loads every row of the set.
            return AsQueryable().ToList();
        }

        public DbContext GetContext()
        {
            return _unitOfWork.Contexto;
        }
    }
}
