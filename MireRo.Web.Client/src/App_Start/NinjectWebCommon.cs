/*
 * Sets up Ninject dependency injection for the MVC application. WebActivator calls Start before
 * the application starts and Stop at shutdown. Start registers the per-request and Ninject HTTP
 * modules, then hands CreateKernel to the bootstrapper. CreateKernel builds the kernel and lets
 * RegisterServices add the bindings and install the kernel as MVC's dependency resolver. The unit
 * of work is built for each request by GetUnitOfWork, from a configured connection string whose
 * password is stored encrypted.
 */
using System;
using MireRo.Web.Library.Data;
using System.Web;
using System.Web.Mvc;
using Microsoft.Web.Infrastructure.DynamicModuleHelper;
using MireRo.Domain;
using Ninject;
using Ninject.Web.Common;
using Ninject.Web.Mvc;
using System.Data.Entity;
using System.Security.Principal;//Usado para recuperar o o objeto de usuario
using System.Configuration;
using CryptProviderClass;

[assembly: WebActivator.PreApplicationStartMethod(typeof(MireRo.Web.Client.App_Start.NinjectWebCommon), "Start")]
[assembly: WebActivator.ApplicationShutdownMethodAttribute(typeof(MireRo.Web.Client.App_Start.NinjectWebCommon), "Stop")]

namespace MireRo.Web.Client.App_Start
{
    public static class NinjectWebCommon 
    {
        private static readonly Bootstrapper bootstrapper = new Bootstrapper();

        /// <summary>
        /// Starts the application
        /// </summary>
        public static void Start() 
        {
            // Both modules are registered before the kernel exists, so that request-scoped objects
            // such as the unit of work are released when each request ends.
            DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
            DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));
            bootstrapper.Initialize(CreateKernel);
        }
        
        /// <summary>
        /// Stops the application.
        /// </summary>
        public static void Stop()
        {
            bootstrapper.ShutDown();
        }
        
        /// <summary>
        /// Creates the kernel that will manage your application.
        /// </summary>
        /// <returns>The created kernel.</returns>
        private static IKernel CreateKernel()
        {
            var kernel = new StandardKernel();
            kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);
            kernel.Bind<IHttpModule>().To<HttpApplicationInitializationHttpModule>();

            RegisterServices(kernel);
            return kernel;
        }

        /// <summary>
        /// Load your modules or register your services here!
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        private static void RegisterServices(IKernel kernel)
        {
            // Within one HTTP request, every resolution of IUnitOfWork returns the same instance,
            // so one EF context serves the whole request.
            kernel.Bind<IUnitOfWork>().ToMethod(x => GetUnitOfWork()).InRequestScope();
            kernel.Bind<IPrincipal>().ToMethod(ctx => HttpContext.Current.User).InRequestScope();
            kernel.Bind(typeof(IRepository<>)).To(typeof(Repository<>));
            kernel.Bind(typeof(IBaseService<>)).To(typeof(BaseService<>));
            kernel.Bind(typeof(HttpContext)).To(typeof(HttpContext));
            DependencyResolver.SetResolver(new NinjectDependencyResolver(kernel));
        }

        internal static IUnitOfWork GetUnitOfWork()
        {
            // The configured connection string is a format string whose {0} placeholder receives
            // the decrypted password: for example "...;Password={0}" becomes "...;Password="
            // followed by the plain value.
            var connstring = ConfigurationManager.ConnectionStrings["ModeloEF"].ToString();

            var crypt = new Crypt(CryptProvider.Rijndael) { Key = "<crypt-key>" };
            var password = crypt.Decrypt(ConfigurationManager.AppSettings["DBPassword"]);

            var connectionstring = string.Format(connstring, password);
            return new UnitOfWork(new EFContexto(connectionstring));
        }
    }
}
