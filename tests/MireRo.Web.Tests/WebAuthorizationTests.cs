/*
 * Checks the controllers' MGAuthorizationAttribute by running its OnAuthorization against a fake
 * request. A request with no "#@CodigoDoUsuario" session value must end in a redirect to the
 * "Login" route. A request that has the value must leave the result null, so the action would run.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using MireRo.Web.Client.Controllers;
using MireRo.Web.Library;
using Xunit;

namespace MireRo.Tests.Web
{
    public class WebAuthorizationTests
    {
        private static AuthorizationContext Autorizar(Type controller, FakeHttpContext http)
        {
            // Single throws if the controller has the attribute on neither itself nor a base
            // class, or has it more than once.
            var attribute = (MGAuthorizationAttribute)controller.GetCustomAttributes(typeof(MGAuthorizationAttribute), true).Single();
            var controllerContext = new ControllerContext(http, new RouteData(), (ControllerBase)Activator.CreateInstance(controller));
            var action = new ReflectedControllerDescriptor(controller).FindAction(controllerContext, "Padrao");
            var context = new AuthorizationContext(controllerContext, action);
            // The attribute shows a refusal by setting context.Result, so the tests read only that
            // property.
            attribute.OnAuthorization(context);
            return context;
        }

        [Fact]
        public void WithoutSessionUserGoesToLogin()
        {
            var result = Assert.IsType<RedirectToRouteResult>(Autorizar(typeof(ResumoController), new FakeHttpContext("~/")).Result);
            Assert.Equal("Login", result.RouteName);
        }

        [Fact]
        public void WithSessionUserGoesOn()
        {
            var http = new FakeHttpContext("~/");
            http.Session["#@CodigoDoUsuario"] = 1;
            Assert.Null(Autorizar(typeof(StatusController), http).Result);
        }
    }
}
