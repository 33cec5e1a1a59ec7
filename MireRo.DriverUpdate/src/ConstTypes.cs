/*
 * Groups the shared types for managing device connections. These are delegates for messages,
 * keep-alive, item removal, data exchange and status changes, plus enums for connection states and
 * control steps. Connection holds the socket and its streams, and ConnectionDevice pairs an IP and
 * port with a status and a Connection. Connection.Terminate closes the buffered stream, then the
 * network stream, then the socket.
 */
using System;
using System.Net.Sockets;
using System.IO;

namespace MireRo.DriverUpdate
{
    public class ConstTypes
    {
        public delegate void MessageDelegate(string ip, string message);
        public delegate void KeepAliveDelegate(object state);
        public delegate void RemoveItemDelegate(string ip);
        /// <summary>
        /// Returns the bytes to send for the given IP.
        /// </summary>
        public delegate byte[] SendDataDelegate(string ip);
        public delegate void ReceiveDataDelegate(string ip, byte[] arrayData);
        public delegate void OnStatusChange(string ip, ConnectionStatus st);

        public enum ConnectionStatus
        {
            Created,
            Connecting,
            Connected,
            Failure,
            Closed,
            Cancelled
        }

        public enum ConnectionControlSteps
        {
            CreateTask,
            StartConnection,
            HandleConnection,
            HandleFailure,
            CloseConnection
        }

        public class Connection
        {
            public Socket ConnSocket;
            public Stream NetStream;
            public Stream BuffStream;
            public bool Failure = false;
            public SocketError FailureReason = SocketError.Success;
            public int FailureCount = 0;

            public void Terminate()
            {
                try
                {
                    // Closing runs from the buffered stream to the socket, and null members are
                    // skipped. An exception from any close skips the remaining ones and is
                    // swallowed.
                    if (BuffStream != null)
                    {
                        BuffStream.Close();
                    }
                    if (NetStream != null)
                    {
                        NetStream.Close();
                    }
                    if (ConnSocket != null)
                    {
                        ConnSocket.Close();
                    }
                }
                catch (Exception) { }
            }
        }

        public class ConnectionDevice
        {
            public string IP;
            public int Port;
            public ConnectionStatus Status;
            public Connection DevConnection;
            public long ReconnectionTries = 0;

            public ConnectionDevice(string ip, int port)
            {
                IP = ip;
                Port = port;
            }
        }
    }
}
