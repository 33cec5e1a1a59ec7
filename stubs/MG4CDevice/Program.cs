/*
 * Stands in for the MG4C 4-channel network recorder board that MireRo.Driver's MG4C driver
 * (Driver/MG4C.cs through DriverUpdate/MXProvider.cs) connects to over TCP.
 *   mono MG4CDevice.exe <port> [<channel> <seconds> <audiofile>]...
 * Listens on 127.0.0.1:<port> and serves one driver connection at a time (Board.cs). Each call
 * keeps channel <channel> (0-3) busy for <seconds> while the bytes of <audiofile> stream as 8 kHz
 * one-byte samples; calls on different channels play together, calls on one channel one after
 * another. Each call plays once, on the first connection whose driver polls channel status.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace MG4CDevice
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 0 || (args.Length - 1) % 3 != 0)
            {
                Console.Error.WriteLine("usage: mono MG4CDevice.exe <port> [<channel> <seconds> <audiofile>]...");
                return 2;
            }
            var calls = new Queue<Call>[4];
            for (int ch = 0; ch < 4; ch++) calls[ch] = new Queue<Call>();
            for (int i = 1; i < args.Length; i += 3)
            {
                var call = new Call { Channel = int.Parse(args[i]), Seconds = double.Parse(args[i + 1], CultureInfo.InvariantCulture), File = args[i + 2] };
                if (call.Channel < 0 || call.Channel > 3)
                {
                    Console.Error.WriteLine("channel must be 0 to 3: " + args[i]);
                    return 2;
                }
                call.Audio = File.ReadAllBytes(call.File);
                calls[call.Channel].Enqueue(call);
            }

            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Log("listening on " + listener.LocalEndpoint);
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    Log("driver connected from " + client.Client.RemoteEndPoint);
                    try
                    {
                        new Board(client.GetStream(), calls).Run();
                    }
                    catch (IOException)
                    {
                    }
                    Log("driver disconnected");
                }
            }
        }

        public static void Log(string text)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
        }
    }
}
