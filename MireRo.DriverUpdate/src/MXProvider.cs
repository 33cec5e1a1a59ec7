/*
 * Wraps one TCP connection to a device. Outgoing bytes wait in a high-priority queue and a normal
 * queue and are handed to the socket in chunks of up to 200 whenever the socket asks for data.
 * Received bytes go to a PackManager, whose decoded config, control, firmware and channel events
 * this class re-raises to its own subscribers. The constructor creates and wires the socket and
 * packer, Start starts the sockets and timer, and Stop halts them and empties every buffer. A
 * one-second timer logs increases in the packer's discarded-byte counters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using MireRo.RecUtils;
using MireRo.ServerUtil.Enumeradores;

namespace MireRo.DriverUpdate
{
    public class MXProvider
    {
        /// <summary>
        /// Caps each send queue; an enqueue that would push a queue past this size is dropped whole
        /// rather than truncated.
        /// </summary>
        private const int MaxBufferSize = 2048;
        private string _ip;
        private int _port;
        private CancellationToken _ctGb;
        private StructuredSocket _socket;
        private PackManager _pack;
        private StructuredSocket _socketAudio;
        private PackManager _packAudio;
        private DateTime _lastKeepAlive;
        private Timer _keepAliveTimer;

        public StructuredSocket Socket
        {
            get { return _socket; }
            set { _socket = value; }
        }

        public delegate void ChannelDataDelegate(IEnumerable<byte> list);

        public delegate void ConnectionChange(ConstTypes.ConnectionStatus st);

        public delegate void DataDelegate(MGRequestCommands req, IEnumerable<byte> list);

        public delegate bool KeepAliveConnectionDelegate();

        private Stopwatch _stopWatch = new Stopwatch();
        /// <summary>
        /// Serialises calls to _pack.Pack across both request-taking enqueue methods, so two
        /// threads never pack at once.
        /// </summary>
        private SemaphoreSlim _slim = new SemaphoreSlim(1);
        /// <summary>
        /// The two send queues also serve as their own lock objects; the high-priority queue is
        /// always drained before the normal one.
        /// </summary>
        private List<byte> _bufferSend = new List<byte>();
        private List<byte> _bufferSendHighPriority = new List<byte>();
        private List<byte> _bufferRecv = new List<byte>();
                /// <summary>
                /// Hold the last discarded-byte totals seen by the timer, so each tick logs only
                /// the increase since the previous one.
                /// </summary>
                int tmpDPADiscarded = 0;
        int tmpTCPDiscarded = 0;
        public MXProvider(string ip, int port, CancellationToken tk)
        {
            _ip = ip;
            _port = port;
            
            StartClass(tk);
           
             // Fires KeepAliveTimerCall after 1 s and every 1 s after that; the state argument is
             // the socket, which the callback does not read.
             _keepAliveTimer = new Timer(KeepAliveTimerCall, this._socket, 1000, 1000);
        }

        /// <summary>
        /// Compares the packer's current discarded TCP and DPA totals with the stored ones. E.g. a
        /// total going from 40 to 55 logs an increase of 15 and a total of 55, and 55 is then
        /// stored.
        /// </summary>
        public void KeepAliveTimerCall(Object state)
        {
            if (_pack != null)
            {
                if (_pack._DiscardedBytesTCP != tmpTCPDiscarded)
                {
                    Debug.WriteLine(string.Format("{0} -- Discarded TCP Increased : {1} - Total {2}",DateTime.Now.ToString("O"), _pack._DiscardedBytesTCP - tmpTCPDiscarded, _pack._DiscardedBytesTCP));
                    tmpTCPDiscarded = _pack._DiscardedBytesTCP;
                }
                if (_pack._DiscardedBytesDPA != tmpDPADiscarded)
                {
                    Debug.WriteLine(string.Format("{0} -- Discarded DPA Increased : {1} - Total {2}", DateTime.Now.ToString("O"), _pack._DiscardedBytesDPA - tmpDPADiscarded, _pack._DiscardedBytesDPA));
                    tmpDPADiscarded = _pack._DiscardedBytesDPA;
                }
            }
        }

        public void SocketOnKeepAlive(Object state)
        {
            _lastKeepAlive = DateTime.Now;
        }

        public bool Failure
        {
            get { return _socket.Failure; }
        }

        public SocketError FailureReason
        {
            get { return _socket.FailureReason; }
        }

        public long ConnectionTries
        {
            get { return _socket.ReconnectionTries; }
        }

        public bool Connected
        {
            get { return _socket != null && _socket.Connected; }
        }

        /// <summary>
        /// Subscribes to the socket and packer events. Socket receives feed _pack.UnpackAll, socket
        /// send requests pull from the send queues, and packer events are forwarded outward.
        /// </summary>
        private void StartClass(CancellationToken tk)
        {
            _socket = new StructuredSocket(_ip, _port, tk);
            _pack = new PackManager();

            _ctGb = tk;

            _socket.ChangeStatus += SocketOnChangeStatus;
            _socket.ReceiveData += SocketOnReceiveData;
            _socket.SendData += SocketOnConnectionAvaliableData;
            _socket.KeepAlive += SocketOnKeepAlive;
            _pack.FirmwareDataEvent += PackOnFirmwareDataEvent;
            _pack.ControlDataEvent += PackOnControlDataEvent;
            _pack.ConfigDataEvent += PackOnConfigDataEvent;
            _pack.ChannelDataEvent += PackOnChannelDataEvent;
        }

        /// <summary>
        /// Clears the packer buffers and both send queues, each under its queue's own lock so a
        /// clear cannot interleave with an enqueue or a dequeue.
        /// </summary>
        public void ClearBuffers()
        {
            _pack.ClearBuffers();
            lock (_bufferSendHighPriority)
            {
                _bufferSendHighPriority.Clear();
            }
            lock (_bufferSend)
            {
                _bufferSend.Clear();
            }
        }

        /// <summary>
        /// Stops the socket, blocks the calling thread for msTime ms (300 by default), then starts
        /// it again; queued bytes stay in the send queues.
        /// </summary>
        public void Suspend(int msTime = 300)
        {
            if (_socket != null)
            {
                _socket.Stop();
                Thread.Sleep(msTime);
                _socket.Start();
            }
        }

        /// <summary>
        /// Disposes the socket and timer and nulls them so later null checks treat them as gone;
        /// the packer is kept, with only its buffers cleared.
        /// </summary>
        private void DiscardClass()
        {
            if (_socket != null)
            {
                _socket.Dispose();
                _socket = null;
            }
            if (_pack != null)
            {
                _pack.ClearBuffers();
            }
            if (_keepAliveTimer != null)
            {
                _keepAliveTimer.Dispose();
                _keepAliveTimer = null;
            }
        }

    public event DataDelegate ControlDataEvent;

    public event DataDelegate ConfigDataEvent;

    public event DataDelegate FirmwareDataEvent;

    public event ChannelDataDelegate ChannelDataEvent;

    public event ConnectionChange ConnectionChangeEvent;

    public event KeepAliveConnectionDelegate ConnectionKeepAlive;

    /// <summary>
    /// Appends raw bytes to the normal queue, ignoring null or empty arrays. An array that would
    /// take the queue past MaxBufferSize is dropped, e.g. 2000 queued plus 100 new is refused.
    /// Exceptions are swallowed.
    /// </summary>
    public void TcpEnqueueData(byte[] array)
    {
        try
        {
            if (_bufferSend == null) _bufferSend = new List<byte>();
            lock (_bufferSend)
            {
                if (array != null && array.Length > 0)
                {
                    if (_bufferSend.Count + array.Length > MaxBufferSize)
                    {
                    }
                    else
                    {
                        _bufferSend.AddRange(array);
                    }
                }
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Applies the same rules as the normal enqueue, but to the high-priority queue.
    /// </summary>
    public void TcpEnqueueHighPriorityData(byte[] array)
    {
        try
        {
            if (_bufferSendHighPriority == null) _bufferSendHighPriority = new List<byte>();
            lock (_bufferSendHighPriority)
            {
                if (array != null && array.Length > 0)
                {
                    if (_bufferSendHighPriority.Count + array.Length > MaxBufferSize)
                    {
                    }
                    else
                    {
                        _bufferSendHighPriority.AddRange(array);
                    }
                }
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Packs the request only while the socket reports connected and otherwise does nothing. The
    /// packed bytes go through the raw overload, so MaxBufferSize still applies.
    /// </summary>
    public void TcpEnqueueData(MGRequestCommands request, List<byte> data = null)
    {
        try
        {
            if (_socket != null && _socket.Connected)
            {
                // Wait sits outside the inner try, so the Release in finally runs only once the
                // semaphore has been taken.
                _slim.Wait();
              
                    try
                    {
                        var array = _pack.Pack(request, data).Serialize();
                        TcpEnqueueData(array);
                    }
                    finally
                    {
                        _slim.Release();
                    }
                 
            }
        }
        catch (Exception e)
        {
            Logger.Error(e, "MXProvider.TcpEnqueueData");
        }
    }

    /// <summary>
    /// Works like the normal overload but targets the high-priority queue, and unlike it logs
    /// nothing when an exception occurs.
    /// </summary>
    public void TcpEnqueueHighPriorityData(MGRequestCommands request, List<byte> data = null)
    {
        try
        {
            if (_socket != null && _socket.Connected)
            {
                _slim.Wait();
                {
                    try
                    {
                        var array = _pack.Pack(request, data).Serialize();
                        TcpEnqueueHighPriorityData(array);
                    }
                    finally
                    {
                        _slim.Release();
                    }
                }
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Passes each non-empty received chunk to _pack.UnpackAll; any exception is swallowed so it
    /// does not escape into the socket's receive handler.
    /// </summary>
    private void SocketOnReceiveData(string ip, byte[] arrayData)
    {
        try
        {
            if (_pack != null && arrayData != null && arrayData.Length > 0)
            {
                _pack.UnpackAll(arrayData);
            }
        }
        catch (Exception e)
        {
        }
    }

    private void SocketOnReceiveDataAudio(string ip, byte[] arrayData)
    {
        try
        {
            if (arrayData != null && arrayData.Length > 0) _packAudio.UnpackAll(arrayData);
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Runs when the socket can send and first invokes ConnectionKeepAlive, ignoring its result. It
    /// then returns up to 200 bytes, taken from the normal queue only when the high-priority queue
    /// is empty, or null when both are empty. E.g. 450 queued bytes leave in chunks of 200, 200 and
    /// 50.
    /// </summary>
    private byte[] SocketOnConnectionAvaliableData(string ip)
    {
        try
        {
            if (ConnectionKeepAlive != null)
            {
                ConnectionKeepAlive.Invoke();
            }


            if (_bufferSend == null) _bufferSend = new List<byte>();
            if (_bufferSendHighPriority == null) _bufferSendHighPriority = new List<byte>();
            lock (_bufferSendHighPriority)
            {
                if (_bufferSendHighPriority.Any())
                {
                    int take = _bufferSendHighPriority.Count > 200 ? 200 : _bufferSendHighPriority.Count;
                    var st = _bufferSendHighPriority.Take(take).ToArray();
                    _bufferSendHighPriority.RemoveRange(0, take);
                    return st;
                }
            }
            lock (_bufferSend)
            {
                if (_bufferSend.Any())
                {
                    int take = _bufferSend.Count > 200 ? 200 : _bufferSend.Count;
                    var st = _bufferSend.Take(take).ToArray();
                    _bufferSend.RemoveRange(0, take);
                    return st;
                }
            }
            return null;
        }
        catch (Exception e)
        {
        }
        return null;
    }

    /// <summary>
    /// Forwards connection status changes; an exception thrown by a subscriber is swallowed.
    /// </summary>
    private void SocketOnChangeStatus(string ip, ConstTypes.ConnectionStatus st)
    {
        try
        {
            if (ConnectionChangeEvent != null) ConnectionChangeEvent(st);
        }
        catch (Exception e)
        {
        }
    }

    private void SocketOnChangeStatusAudio(string ip, ConstTypes.ConnectionStatus st)
    {
    }

    /// <summary>
    /// Also restarts the timer with a 1 s period, undoing the infinite period that Stop sets.
    /// </summary>
    public void Start()
    {
        if (_socket != null) _socket.Start();
        if (_socketAudio != null) _socketAudio.Start();
        if (_keepAliveTimer != null) _keepAliveTimer.Change(1000, 1000);
    }

    /// <summary>
    /// Unlike Suspend, this also empties the packer and both send queues, so data queued before
    /// Stop is not sent after the next Start.
    /// </summary>
    public void Stop()
    {
        if (_socket != null) _socket.Stop();
        if (_socketAudio != null) _socketAudio.Stop();
        if (_keepAliveTimer != null) _keepAliveTimer.Change(Timeout.Infinite, Timeout.Infinite);
        ClearBuffers();
    }

    /// <summary>
    /// Only when the stopwatch shows more than 150 ms, appends a line with time, command and
    /// elapsed ms to DRIVER_LOG_&lt;ip&gt;.txt in the application base directory; write errors are
    /// swallowed.
    /// </summary>
    private void LogMessage(Stopwatch stp, MGRequestCommands comm, IEnumerable<byte> data = null)
    {
        try
        {
            if (stp.ElapsedMilliseconds > 150)
            {
                var file = string.Format("{1}\\DRIVER_LOG_{0}.txt", _socket.IP, AppDomain.CurrentDomain.BaseDirectory);
                using (var sw = new System.IO.StreamWriter(file, true))
                {
                    sw.WriteLine(string.Format("{0} - {1} - {2}", DateTime.Now.ToString("O"), comm,
                        stp.ElapsedMilliseconds));
                    sw.Close();
                }
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Forwards packer events to this class's subscribers, doing nothing when none are attached;
    /// the three handlers below work the same way.
    /// </summary>
    private void PackOnChannelDataEvent(IEnumerable<byte> list)
    {
        if (ChannelDataEvent != null)
        {
            ChannelDataEvent(list);
        }
    }

    private void PackOnConfigDataEvent(MGRequestCommands req, IEnumerable<byte> list)
    {
        if (ConfigDataEvent != null)
        {
            ConfigDataEvent(req, list);
        }
    }

    private void PackOnControlDataEvent(MGRequestCommands req, IEnumerable<byte> list)
    {
        if (ControlDataEvent != null)
        {
            ControlDataEvent(req, list);
        }
    }

    private void PackOnFirmwareDataEvent(MGRequestCommands req, IEnumerable<byte> list)
    {
        if (FirmwareDataEvent != null)
        {
            FirmwareDataEvent(req, list);
        }
    }

}
}
