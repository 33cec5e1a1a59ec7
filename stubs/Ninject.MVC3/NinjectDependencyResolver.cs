/*
 * Stands in for NinjectDependencyResolver of the package Ninject.MVC3 (not served), which
 * App_Start/NinjectWebCommon hands to MVC: MVC asks the kernel for controllers, views and services.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Ninject.Syntax;

namespace Ninject.Web.Mvc
{
    public class NinjectDependencyResolver : IDependencyResolver
    {
        private readonly IResolutionRoot resolutionRoot;

        public NinjectDependencyResolver(IResolutionRoot resolutionRoot)
        {
            this.resolutionRoot = resolutionRoot;
        }

        public object GetService(Type serviceType)
        {
            return resolutionRoot.TryGet(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return resolutionRoot.GetAll(serviceType);
        }
    }
}
