/*
 * Accepts TCP clients on any local address, one at a time, and streams queued text lines to
 * whichever client is connected. StartListening creates the listener and starts a background loop
 * that checks for a pending client every 500 ms, accepting one only while Active is false, then
 * hands the socket to HandleConnection on another task. SetSend appends encoded lines to a shared
 * list only while a client is active, and HandleConnection drains that list through GetSend until
 * the client closes, an error occurs or the token is cancelled. On exit it clears Active and
 * raises OnDisconnected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Threading;
using System.IO;
using System.Linq;
using System.Collections.Concurrent;
using MireRo.RecUtils;

namespace MireRo.RecServer.Socket
{
    public class SocketAccess : IDisposable
    {
        public delegate void SingleEventHandler(Object obj);
        public event SingleEventHandler OnPendingConnection;
        public event SingleEventHandler OnConnected;
        public event SingleEventHandler OnDisconnected;

        private TcpListener _tcpListener;
        private bool _acceptConnection;
        private string _responseData;
        private CancellationTokenSource _cancellationTokenSource;

        public bool Active { get; set; }
        public int Port { get; set; }
        public StatusOptions Status { get; set; }

        private List<byte[]> toSend = new List<byte[]>();

        public SocketAccess()
        {
            _cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// The listener is bound to every local address on the given port; it is only started
        /// inside ListenForClients on the background task.
        /// </summary>
        public void StartListening(Int32 port)
        {
            Port = port;
            _tcpListener = new TcpListener(IPAddress.Any, port);
            Task.Factory.StartNew(ListenForClients);
        }
         
        public void StopListening()
        {
            _cancellationTokenSource.Cancel();
            if (_tcpListener != null)
                _tcpListener.Stop();

            // A cancelled source stays cancelled, so a fresh one is created and connection tasks
            // started afterwards get an uncancelled token.
            _cancellationTokenSource = new CancellationTokenSource();
        }

        private void ListenForClients()
        {
            var token = _cancellationTokenSource.Token;
            _tcpListener.Start();
            while (!token.IsCancellationRequested)
            {
                try
                {
                    System.Net.Sockets.Socket socket = null;

                    // Pending does not block, so the loop keeps checking the token; while Active
                    // is true, further clients are left waiting in the listener backlog.
                    if (_tcpListener.Pending()
                        && !this.Active)
                    {
                        socket = _tcpListener.AcceptSocket();
                        Logger.Info("AcceptSocket", "");
                        this.Active = true;

                        if (OnConnected != null)
                            OnConnected(null);
                    }

                    if (socket != null)
                    {
                        this.Status = StatusOptions.Connected;
                        // The lambda reads the token from the field when the task runs, so it uses
                        // whichever source is current at that moment.
                        Task.Factory.StartNew(() => HandleConnection(socket, _cancellationTokenSource.Token));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Erro de conexão socket de log.");
                }

                // This pause sets how fast a new client is accepted and how fast cancellation is
                // noticed, up to about half a second.
                Thread.Sleep(500);
            }
        }

        public void SetSend(string obj)
        {
            if (!this.Active)
                return;

            // Each entry ends with Environment.NewLine so the client can split lines; ASCII
            // encoding turns any non-ASCII character into '?'.
            obj += Environment.NewLine;
            Byte[] outStream = System.Text.Encoding.ASCII.GetBytes(obj);
            lock (toSend) toSend.Add(outStream);
        }

        /// <summary>
        /// Entries come out oldest first: index 0 is removed and returned, and null comes back when
        /// the list is empty.
        /// </summary>
        private Byte[] GetSend()
        {
            lock (toSend)
            {
                if (toSend != null
                    && toSend.Count() > 0)
                {
                    Byte[] ret = toSend[0];
                    toSend.RemoveAt(0);

                    return ret;
                }
            }

            return null;
        }

        private void HandleConnection(object skt, CancellationToken token)
        {
            try
            {
                Logger.Info("Inicializa conexão", "");
                System.Net.Sockets.Socket socket = (System.Net.Sockets.Socket)skt;
                NetworkStream nwStream = new NetworkStream(socket);
                BufferedStream buffStream = new BufferedStream(nwStream, 1024);
                // A write that blocks longer than 600 ms throws IOException, which the inner catch
                // treats as the client having gone away.
                nwStream.ReadTimeout = 600;
                nwStream.WriteTimeout = 600;

                if (socket.Connected)
                {
                    while (buffStream.CanWrite
                        && !token.IsCancellationRequested)
                    {
                        try
                        {
                            #region Escuta e Envios

                            // Poll waits up to 200 microseconds and returns true when the peer has
                            // closed or has sent data; nothing is ever read, so either case ends
                            // the session.
                            if (socket.Poll(200, SelectMode.SelectRead))
                            {
                                //Finalizado pelo cliente normalmente.
                                break;
                            }

                            // Queued bytes are written straight to the network stream, so every
                            // line waiting at this point is sent before the next 300 ms pause.
                            while (toSend.Count() > 0)
                            {
                                Byte[] outStream = GetSend();
                                nwStream.Write(outStream, 0, outStream.Length);
                            }

                            System.Threading.Thread.Sleep(300);

                            #endregion
                        }
                        catch (System.IO.IOException)
                        {
                            //Finalizado pelo cliente, não posso usar o _tcpListener
                            //Continua aguardando um novo cliente, considera inativo e aguarda pedido
                            Logger.Info("Conexão finalizada externamente, finalizado internamente e aguardando pedido", "");
                            break;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, "Ex Generic.");
                            break;
                        }
                    }

                    // Resetting Active after the socket is closed lets ListenForClients accept the
                    // next pending client on its following pass.
                    buffStream.Close();
                    nwStream.Close();
                    socket.Close();
                    this.Active = false;

                    if (OnDisconnected != null)
                        OnDisconnected(null);
                }
            }
            catch (Exception ex) 
            {
                Logger.Error(ex, "Ex Generc2.");
            }
        }

        public void Dispose()
        {
            throw new ObjectDisposedException("", "");
        }

        /// <summary>
        /// Status values are stored as short, with Disconnected as the default 0.
        /// </summary>
        public enum StatusOptions : short
        {
            Disconnected = 0,
            Connected = 1,
            Listening = 2,
        }
    }
}
