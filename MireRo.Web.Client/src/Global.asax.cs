/*
 * Configures the MVC application at startup: Application_Start registers areas, the global error
 * filter, the URL routes and the custom model binders, in that order, before any request is
 * routed.
 */
using System;
using System.Web.Mvc;
using System.Web.Routing;

using MireRo.Domain.ModelBinders;
using MireRo.Domain.ViewModel;
using MireRo.Web.Library.ModelBinders;

namespace MireRo.Web.Client
{
    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers and under these folders bypass MVC and are served
            // directly.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.IgnoreRoute("Arquivos/{*pathInfo}");
            routes.IgnoreRoute("MP3/{*pathInfo}");
            routes.IgnoreRoute("PDF/{*pathInfo}");
            routes.IgnoreRoute("Scripts/{*pathInfo}");
            // Matches favicon.ico or favicon.gif in any letter case, at any folder depth.
            routes.IgnoreRoute("{*favicon}", new { favicon = @"(.*/)?favicon.([iI][cC][oO]|[gG][iI][fF])(/.*)?" }); // Ignore favicons

            // Must come before Default: routes are tried in order, and Default would otherwise
            // read "Login" as a controller name.
            routes.MapRoute(
                name: "Login",          // Route name
                url: "Login",           // URL with parameters
                defaults: new { controller = "Seguranca", action = "Autenticacao" }
                );

            // An empty path resolves to Resumo/Padrao.
            routes.MapRoute(
                name: "Default",                                            // Route name
                url: "{controller}/{action}/{id}",                          // URL with parameters
                defaults: new { controller = "Resumo", action = "Padrao", id = UrlParameter.Optional }  // Parameter defaults
            );

        }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            RegisterGlobalFilters(GlobalFilters.Filters);
            RegisterRoutes(RouteTable.Routes);

            ModelBinders.Binders.Add(typeof(RecorderFilterVM), new CallsModelBinder());

            // Binders are looked up by exact type, so the nullable form needs its own entry.
            ModelBinders.Binders.Add(typeof(DateTime), new DateTimeBinder());
            ModelBinders.Binders.Add(typeof(DateTime?), new DateTimeBinder());
        }
    }
}
