/*
 * Stands in for the parts of the package Ninject.Web.Common (not served) that
 * App_Start/NinjectWebCommon calls: Bootstrapper, the two HTTP modules it registers, the module
 * its kernel binds, and InRequestScope.
 */
using System;
using System.Web;
using Ninject.Activation.Caching;
using Ninject.Syntax;

namespace Ninject.Web.Common
{
    /// <summary>
    /// Holds the application's one kernel.
    /// </summary>
    public class Bootstrapper
    {
        private static IKernel kernelInstance;

        public IKernel Kernel
        {
            get { return kernelInstance; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernelInstance = createKernelCallback();
        }

        public void ShutDown()
        {
            if (kernelInstance == null) return;
            kernelInstance.Dispose();
            kernelInstance = null;
        }
    }

    public static class RequestScope
    {
        /// <summary>
        /// One instance per HTTP request.
        /// </summary>
        public static IBindingNamedWithOrOnSyntax<T> InRequestScope<T>(this IBindingInSyntax<T> syntax)
        {
            return syntax.InScope(ctx => HttpContext.Current);
        }
    }

    /// <summary>
    /// At the end of each request releases (and disposes) what was made for that request.
    /// </summary>
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.EndRequest += (sender, e) =>
            {
                var kernel = new Bootstrapper().Kernel;
                if (kernel != null)
                    kernel.Components.Get<ICache>().Clear(((HttpApplication)sender).Context);
            };
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Starts, for each HttpApplication, the HTTP modules bound in the kernel.
    /// </summary>
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            foreach (var module in new Bootstrapper().Kernel.GetAll<IHttpModule>())
                module.Init(application);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Injects the kernel's bindings into each HttpApplication.
    /// </summary>
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        private readonly Func<IKernel> lazyKernel;

        public HttpApplicationInitializationHttpModule(Func<IKernel> lazyKernel)
        {
            this.lazyKernel = lazyKernel;
        }

        public void Init(HttpApplication context)
        {
            lazyKernel().Inject(context);
        }

        public void Dispose()
        {
        }
    }
}
