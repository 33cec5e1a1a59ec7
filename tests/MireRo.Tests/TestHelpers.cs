using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace MireRo.Tests
{
    /// <summary>
    /// Waiting for what the server does on its own threads, and a free loopback port for a board or a service.
    /// </summary>
    public static class TestHelpers
    {
        /// <summary>
        /// Waits until the condition holds or the seconds pass, letting the windows of this thread run meanwhile.
        /// </summary>
        public static bool Until(Func<bool> condition, int seconds = 10)
        {
            var timeOut = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < timeOut)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(50);
            }
            return condition();
        }

        /// <summary>
        /// A private field of a window or control, as the window itself holds it.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
