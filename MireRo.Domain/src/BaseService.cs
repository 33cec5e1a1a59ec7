/*
 * Reads and writes one table through its repository (from the MVC dependency resolver); a failed
 * save is kept as an error message instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using MireRo.Web.Library.Data;

namespace MireRo.Domain
{
    /// <summary>
    /// Contract for a per-table service: query methods read through the repository, Incluir and
    /// Excluir stage changes on its context, Salvar writes them, and IsValid with
    /// ListarMensagensDeErro report save failures.
    /// </summary>
    public interface IBaseService<T> where T : class
    {
        IEnumerable<T> Pesquisar(Expression<Func<T, bool>> predicate);
        IQueryable<T> AsQueryable(Expression<Func<T, bool>> predicate);
        T Obter(Expression<Func<T, bool>> predicate);
        IEnumerable<T> Listar();
        void Incluir(T entidade);
        void Excluir(Expression<Func<T, bool>> predicate);
        void Salvar();
        bool IsValid { get; }
        IEnumerable<string> ListarMensagensDeErro();
    }

    /// <summary>
    /// Save failures accumulate in _erros and nothing here clears them, so after one failed Salvar,
    /// IsValid stays false for the rest of this instance's life.
    /// </summary>
    public class BaseService<T> : IBaseService<T> where T : class
    {
        private readonly List<string> _erros = new List<string>();

        private IRepository<T> _repository;
        private IRepository<T> Repositorio
        {
            // Resolved from DependencyResolver.Current on first access and cached. A null result
            // is stored as null, so the next access asks the resolver again.
            get { return _repository ?? (_repository = DependencyResolver.Current.GetService<IRepository<T>>()); }
        }

        public IEnumerable<T> Pesquisar(Expression<Func<T, bool>> predicate)
        {
            // ToList runs the query at once and returns a materialised list, unlike AsQueryable
            // below, which returns the deferred query.
            return Repositorio.AsQueryable(predicate).ToList();
        }

        public IQueryable<T> AsQueryable(Expression<Func<T, bool>> predicate)
        {
            return Repositorio.AsQueryable(predicate);
        }

        public T Obter(Expression<Func<T, bool>> predicate)
        {
            // T is a class, so FirstOrDefault gives null when nothing matches.
            return Repositorio.AsQueryable(predicate).FirstOrDefault();
        }

        public IEnumerable<T> Listar()
        {
            return Repositorio.Listar();
        }

        public void Incluir(T entidade)
        {
            // Only stages the entity on the context; nothing reaches the database until Salvar.
            Repositorio.GetContext().Set<T>().Add(entidade);
        }

        public void Excluir(Expression<Func<T, bool>> predicate)
        {
            var set = Repositorio.GetContext().Set<T>();
            // ToList loads all matches first, so entities are removed after the query has been
            // read, not during it. Removal is only staged until Salvar.
            foreach (var entidade in set.Where(predicate).ToList())
                set.Remove(entidade);
        }

        public void Salvar()
        {
            try
            {
                Repositorio.GetContext().SaveChanges();
            }
            catch (Exception ex)
            {
                // The exception is swallowed and only the innermost exception's message is kept,
                // so callers must check IsValid after saving.
                _erros.Add(ex.GetBaseException().Message);
            }
        }

        public bool IsValid
        {
            get { return _erros.Count == 0; }
        }

        public IEnumerable<string> ListarMensagensDeErro()
        {
            // Returns the live list rather than a copy, so a held reference also shows later
            // failures.
            return _erros;
        }
    }
}
