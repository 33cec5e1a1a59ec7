/*
 * Stands in for ApplicationShutdownMethodAttribute of WebActivator 1.5 (not served; the served
 * WebActivator 1.0.0 has only PreApplicationStartMethod): names a method that runs when the
 * application shuts down (NinjectWebCommon.Stop). WebActivator 1.0.0 calls Register at start, which
 * hooks each such method to the unloading of the application's domain.
 */
using System;

[assembly: WebActivator.PreApplicationStartMethod(typeof(WebActivator.ApplicationShutdownMethodAttribute), "Register")]

namespace WebActivator
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ApplicationShutdownMethodAttribute : Attribute
    {
        private readonly Type _type;
        private readonly string _methodName;

        public ApplicationShutdownMethodAttribute(Type type, string methodName)
        {
            _type = type;
            _methodName = methodName;
        }

        public static void Register()
        {
            foreach (ApplicationShutdownMethodAttribute attribute in typeof(ApplicationShutdownMethodAttribute).Assembly.GetCustomAttributes(typeof(ApplicationShutdownMethodAttribute), false))
                AppDomain.CurrentDomain.DomainUnload += (sender, e) => attribute._type.GetMethod(attribute._methodName).Invoke(null, null);
        }
    }
}
