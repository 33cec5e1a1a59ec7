using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using MireRo.ContractsWCF;

namespace MireRo.Service
{
    /// <summary>
    /// Hosts MgService for IMgService on net.tcp at the address and port of its settings (app.config),
    /// with the binding UtilWCF gives the clients, until Enter or Ctrl+C.
    /// </summary>
    public static class Program
    {
        private static void Main()
        {
            var address = ConfigurationManager.AppSettings["MgServiceAddress"] ?? "127.0.0.1";
            var port = Convert.ToInt32(ConfigurationManager.AppSettings["MgServicePort"] ?? "7778");

            using (var host = Open(address, port))
            {
                Console.WriteLine("MgService: {0} (Enter para parar)", host.Description.Endpoints[0].Address);

                // without a console (stdin closed) it runs until the process is stopped
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }

        public static ServiceHost Open(string address, int port)
        {
            var endpoint = UtilWCF<IMgService>.CreateService(address, port).Endpoint;
            var host = new ServiceHost(typeof(MgService));
            host.AddServiceEndpoint(typeof(IMgService), endpoint.Binding, endpoint.Address.Uri);
            host.Open();
            return host;
        }
    }
}
