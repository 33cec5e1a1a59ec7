/*
 * Builds the application's real route table and checks which controller and action a path resolves
 * to, and that static files skip routing.
 */
using System.Web.Mvc;
using System.Web.Routing;
using MireRo.Web.Client;
using Xunit;

namespace MireRo.Tests.Web
{
    public class WebRoutesTests
    {
        private static RouteData Rota(string path)
        {
            // A new collection on each call keeps a second RegisterRoutes from clashing with route
            // names already added.
            var routes = new RouteCollection();
            MvcApplication.RegisterRoutes(routes);
            return routes.GetRouteData(new FakeHttpContext(path));
        }

        /// <summary>
        /// "~/" has no segments, so the route defaults must supply Resumo and Padrao.
        /// </summary>
        [Theory]
        [InlineData("~/", "Resumo", "Padrao")]
        [InlineData("~/Login", "Seguranca", "Autenticacao")]
        [InlineData("~/AgendaTelefonica/Editar/5", "AgendaTelefonica", "Editar")]
        public void PathGoesToItsControllerAndAction(string path, string controller, string action)
        {
            var rota = Rota(path);
            Assert.Equal(controller, rota.Values["controller"]);
            Assert.Equal(action, rota.Values["action"]);
        }

        [Theory]
        [InlineData("~/Scripts/jquery.js")]
        [InlineData("~/favicon.ico")]
        public void StaticFilesAreNotRouted(string path)
        {
            // StopRoutingHandler marks an ignored route, so MVC leaves the file to the web server.
            Assert.IsType<StopRoutingHandler>(Rota(path).RouteHandler);
        }
    }
}
