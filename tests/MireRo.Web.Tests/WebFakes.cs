/*
 * Replaces HttpContextBase and its request, session, response and cache policy with classes that
 * override only the members used by routing and authorization in these tests. Any other member
 * falls back to the base class, which throws NotImplementedException. ListRepository stands in for
 * the data layer by serving IRepository<T> queries from a list in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using MireRo.Web.Library.Data;

namespace MireRo.Tests.Web
{
    /// <summary>
    /// A request for one application-relative path, with a session and a response cache policy.
    /// </summary>
    class FakeHttpContext : HttpContextBase
    {
        private readonly FakeRequest _request;
        private readonly FakeSession _session = new FakeSession();
        private readonly FakeResponse _response = new FakeResponse();

        /// <summary>
        /// The path is application-relative, such as "~/Login", which is the form routing reads.
        /// </summary>
        public FakeHttpContext(string path) { _request = new FakeRequest(path); }
        public override HttpRequestBase Request { get { return _request; } }
        public override HttpResponseBase Response { get { return _response; } }
        public override HttpSessionStateBase Session { get { return _session; } }
        /// <summary>
        /// The same Hashtable is returned on every read, so items stored during one request stay
        /// visible to later reads.
        /// </summary>
        public override System.Collections.IDictionary Items { get; } = new System.Collections.Hashtable();
    }

    class FakeRequest : HttpRequestBase
    {
        private readonly string _path;
        public FakeRequest(string path) { _path = path; }
        public override string AppRelativeCurrentExecutionFilePath { get { return _path; } }
        /// <summary>
        /// An empty PathInfo makes routing match against the whole execution path.
        /// </summary>
        public override string PathInfo { get { return ""; } }
        public override string HttpMethod { get { return "GET"; } }
    }

    class FakeSession : HttpSessionStateBase
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public override object this[string name]
        {
            // An unknown key reads as null instead of throwing, so a session without a user reads
            // as not logged in.
            get { object v; return _values.TryGetValue(name, out v) ? v : null; }
            set { _values[name] = value; }
        }
    }

    class FakeResponse : HttpResponseBase
    {
        private readonly FakeCachePolicy _cache = new FakeCachePolicy();
        public override HttpCachePolicyBase Cache { get { return _cache; } }
    }

    class FakeCachePolicy : HttpCachePolicyBase
    {
        /// <summary>
        /// Both cache calls are accepted and ignored, so code that sets a proxy age or registers a
        /// validation callback runs without failing.
        /// </summary>
        public override void SetProxyMaxAge(TimeSpan delta) { }
        public override void AddValidationCallback(HttpCacheValidateHandler handler, object data) { }
    }

    /// <summary>
    /// A repository over a list in memory.
    /// </summary>
    class ListRepository<T> : IRepository<T> where T : class
    {
        private readonly List<T> _rows;
        /// <summary>
        /// ToList copies the rows, so later changes to the caller's sequence do not reach the
        /// repository.
        /// </summary>
        public ListRepository(IEnumerable<T> rows) { _rows = rows.ToList(); }
        public IQueryable<T> AsQueryable() { return _rows.AsQueryable(); }
        /// <summary>
        /// The predicate is run by LINQ to Objects over the list, not translated to SQL.
        /// </summary>
        public IQueryable<T> AsQueryable(Expression<Func<T, bool>> predicate) { return _rows.AsQueryable().Where(predicate); }
        public IEnumerable<T> Listar() { return _rows; }
        /// <summary>
        /// No database context exists behind this repository, so this returns null.
        /// </summary>
        public System.Data.Entity.DbContext GetContext() { return null; }
    }
}
