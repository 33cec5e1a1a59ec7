using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace MireRo.Web.Library
{
    /// <summary>
    /// Lets a request through only when the session holds a logged-in user; otherwise sends it to
    /// the "Login" route.
    /// </summary>
    public class MGAuthorizationAttribute : AuthorizeAttribute
    {
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            return httpContext.Session != null && httpContext.Session["#@CodigoDoUsuario"] != null;
        }

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            filterContext.Result = new RedirectToRouteResult("Login", new RouteValueDictionary());
        }
    }
}
