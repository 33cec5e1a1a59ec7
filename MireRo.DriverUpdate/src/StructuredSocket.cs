/*
 * Keeps one TCP connection to a fixed IP and port alive on a background task, reconnecting after
 * failures until cancellation is requested. TaskControl runs a state machine that creates the
 * socket, connects, then each cycle either serves a pending ReadSync/WriteSync request or reads
 * available bytes into ReceiveData and writes whatever SendData returns. Status changes are
 * reported through ChangeStatus and MessageEvent, and a five-second check watches for a silent
 * link whose OS state is CloseWait. The loop thread and callers share the pending flags, temporary
 * buffers and the two reset events that carry the synchronous handshake.
 */
using MireRo.DriverUpdate.PackUnpack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Diagnostics;

namespace MireRo.DriverUpdate
{
    public class StructuredSocket : IDisposable
    {
        #region Members

        #region Eventos

        /// <summary>
        /// Raised by Message with the device IP and a short text, including status texts and
        /// exception messages from the loop.
        /// </summary>
        public event ConstTypes.MessageDelegate MessageEvent;
        /// <summary>
        /// Raised with the IP and the new status before Status is updated, so a handler reading
        /// Status still sees the previous value.
        /// </summary>
        public event ConstTypes.OnStatusChange ChangeStatus;
        /// <summary>
        /// Raised with the IP and an array sized exactly to the bytes read in one cycle.
        /// </summary>
        public event ConstTypes.ReceiveDataDelegate ReceiveData;
        /// <summary>
        /// Called on every connected cycle that is not serving a synchronous request; a null result
        /// means nothing to send.
        /// </summary>
        public event ConstTypes.SendDataDelegate SendData;
        /// <summary>
        /// Raised at the top of every loop cycle, including cycles that end in an exception.
        /// </summary>
        public event ConstTypes.KeepAliveDelegate KeepAlive;

        #endregion Eventos

        #region Variáveis Internas

        /// <summary>
        /// True from the start of TaskControl until its loop exits after cancellation.
        /// </summary>
        private bool _running = false;
        /// <summary>
        /// Size of each read and of each write chunk; Create also derives the socket buffer sizes
        /// from it.
        /// </summary>
        private int _bufferSize = 2048;
        /// <summary>
        /// Milliseconds; applied to the socket and stream in Create and Connect, and also the
        /// back-off sleep after a loop exception.
        /// </summary>
        private int _timeOutRead = 300;
        private int _timeOutWrite = 300;
        /// <summary>
        /// Milliseconds of idle time before the first keep-alive probe, written into the keep-alive
        /// block in Create.
        /// </summary>
        private uint _keepAliveInterval = 1000;
        private uint _keepAliveRetry = 100;
        /// <summary>
        /// Sleep per loop cycle in milliseconds; while connected TaskControl overwrites it with 0
        /// or 1.
        /// </summary>
        private int _timeBetwweenCycles = 0;
        /// <summary>
        /// Microseconds passed to Socket.Poll, so 200000 waits at most 0.2 s for readable data.
        /// </summary>
        private int _timePool = 200000;

        /// <summary>
        /// Current step of the TaskControl state machine, also read by AuxiliaryRead.
        /// </summary>
        private ConstTypes.ConnectionControlSteps _currentState;
        private DateTime _lastRead;
        private bool _reading;
        /// <summary>
        /// Collects bytes drained by AuxiliaryRead; nothing shown here consumes it.
        /// </summary>
        private List<byte> _auxiliaryReaderBuffer = new List<byte>();

        private Timer _auxiliaryTimer;

        /// <summary>
        /// Last status reported through _nextStatus; Connected and Status read it.
        /// </summary>
        private ConstTypes.ConnectionStatus _currentStatus;

        /// <summary>
        /// Unlike FailureReason, this survives a socket being recreated, because only Connect and
        /// HandleConnection write it.
        /// </summary>
        private SocketError _LastFailureReason = SocketError.NotInitialized;
        /// <summary>
        /// Signalled by ConnectCallback whether or not EndConnect succeeded.
        /// </summary>
        private ManualResetEvent _connectDone = new ManualResetEvent(false);

        /// <summary>
        /// Reset by the caller, set by the loop thread in HandleConnectionSync; the pair forms the
        /// synchronous read/write handshake.
        /// </summary>
        private ManualResetEvent _writeSync = new ManualResetEvent(false);
        private ManualResetEvent _readSync = new ManualResetEvent(false);
        /// <summary>
        /// Set by WriteSync/ReadSync and cleared by both sides; while either is true the loop
        /// serves HandleConnectionSync instead of HandleConnection.
        /// </summary>
        private bool pending_writeSync = false;
        private bool pending_readSync = false;
        /// <summary>
        /// Caller-side buffers handed to the loop thread: reads land in _tempReadBuffer, writes are
        /// taken from _tempWriteBuffer.
        /// </summary>
        private byte[] _tempReadBuffer = new byte[] { };
        private byte[] _tempWriteBuffer = new byte[] { };
        /// <summary>
        /// Byte count the loop stored for the last synchronous read; ReadSync copies exactly this
        /// many.
        /// </summary>
        private int readedBytes = 0;

        /// <summary>
        /// Internal cancellation owned by Stop; it is created once in the constructor, so after
        /// Stop any later Start sees cancellation at once and closes.
        /// </summary>
        private CancellationTokenSource cancel;
        private CancellationToken _tkCancel;
        private ConstTypes.ConnectionDevice _dev;
        private bool _cancelConnnect = false;
        private bool _handlingAuxiliary;

        /// <summary>
        /// Deadline of the current five-second liveness window; default(DateTime) means no window
        /// has started yet.
        /// </summary>
        private DateTime _lastPaketValidation = default(DateTime);
        /// <summary>
        /// Bytes received since the liveness window started; zero at the deadline triggers the
        /// CloseWait check.
        /// </summary>
        private long _receivedSumBytes = 0;

        #endregion Variáveis Internas

        #endregion Members

        #region Construtores

        /// <summary>
        /// Without an external token _tkCancel stays default and never reports cancellation,
        /// leaving Stop as the only way to end the loop.
        /// </summary>
        public StructuredSocket(string ip, int port, CancellationToken? tk = null)
        {
            _dev = new ConstTypes.ConnectionDevice(ip, port);
            cancel = new CancellationTokenSource();

            if (tk.HasValue)
                _tkCancel = tk.Value;
        }

        #endregion Construtores

        #region Propriedades

        public bool Connected
        {
            get { return Status == ConstTypes.ConnectionStatus.Connected; }
        }

        /// <summary>
        /// Reflects the last status passed through _nextStatus, not the raw socket state.
        /// </summary>
        public ConstTypes.ConnectionStatus Status
        {
            get { return _currentStatus; }
        }

        public bool IsRunning
        {
            get
            {
                return _running;
            }
        }

        public string IP
        {
            get
            {
                return _dev.IP;
            }
        }

        public int Port
        {
            get
            {
                return _dev.Port;
            }
        }

        /// <summary>
        /// Changes reach socket buffer sizes only on the next Create, but read and write chunk
        /// sizes on the next cycle.
        /// </summary>
        public int BufferSize
        {
            get
            {
                return _bufferSize;
            }
            set
            {
                _bufferSize = value;
            }
        }

        /// <summary>
        /// Keep-alive idle time in milliseconds; takes effect when the next socket is created.
        /// </summary>
        public uint KeepAliveInterval
        {
            get
            {
                return _keepAliveInterval;
            }
            set
            {
                _keepAliveInterval = value;
            }
        }

        /// <summary>
        /// Milliseconds between keep-alive probes after the first one; takes effect when the next
        /// socket is created.
        /// </summary>
        public uint KeepAliveRetry
        {
            get
            {
                return _keepAliveRetry;
            }
            set
            {
                _keepAliveRetry = value;
            }
        }

        /// <summary>
        /// Read timeout in milliseconds for the next socket and stream; also the pause after a loop
        /// exception.
        /// </summary>
        public int ReceiveTimeOut
        {
            get
            {
                return _timeOutRead;
            }
            set
            {
                _timeOutRead = value;
            }
        }

        public int SendTimeOut
        {
            get
            {
                return _timeOutWrite;
            }
            set
            {
                _timeOutWrite = value;
            }
        }

        /// <summary>
        /// While connected, TaskControl replaces any value set here every cycle.
        /// </summary>
        public int MilisecondsBetweenCycles
        {
            get
            {
                return _timeBetwweenCycles;
            }
            set
            {
                _timeBetwweenCycles = value;
            }
        }

        /// <summary>
        /// Poll wait in microseconds, not milliseconds.
        /// </summary>
        public int PoolTime
        {
            get
            {
                return _timePool;
            }
            set
            {
                _timePool = value;
            }
        }

        public bool Failure
        {
            get
            {
                return (this._dev != null && this._dev.DevConnection.Failure);
            }
        }

        /// <summary>
        /// Reports Shutdown when no connection object exists yet.
        /// </summary>
        public SocketError FailureReason
        {
            get
            {
                return (this._dev != null && this._dev.DevConnection != null) ? this._dev.DevConnection.FailureReason : SocketError.Shutdown;
            }
        }

        /// <summary>
        /// Reason from the most recent socket error, kept across reconnections.
        /// </summary>
        public SocketError LastFailureReason
        {
            get { return _LastFailureReason; }
        }

        /// <summary>
        /// Counts connect attempts; HandleConnection resets it to zero after an I/O failure on an
        /// established link.
        /// </summary>
        public long ReconnectionTries
        {
            get
            {
                return (_dev != null && _dev.DevConnection != null) ? _dev.ReconnectionTries : 0;
            }
        }

        #endregion Propriedades

        /// <summary>
        /// Leitura síncrona.
        /// </summary>
        public int ReadSync(int count, byte[] array)
        {
            // Runs on the caller's thread; the actual read happens on the loop thread in
            // HandleConnectionSync, which reads at most count bytes into _tempReadBuffer.
            this.readedBytes = 0;
            this._tempReadBuffer = new byte[count];
            // The event is reset before the pending flag is raised, so the Set that answers this
            // request cannot be cleared afterwards.
            _readSync.Reset();

            this.pending_readSync = true;
            // Waits 100 ms; if the loop is not connected, or its Poll waits longer than that, the
            // call returns 0.
            if (_readSync.WaitOne(100))
            {
                this.pending_readSync = false;
                // The caller's array must hold at least readedBytes bytes, otherwise
                // ConstrainedCopy throws.
                Array.ConstrainedCopy(_tempReadBuffer, 0, array, 0, this.readedBytes);
                return this.readedBytes;
            }
            else
            {
                this.pending_readSync = false;
                return 0;
            }
        }

        /// <summary>
        /// Escrita síncrona.
        /// </summary>
        public bool WriteSync(byte[] array, int count = -1)
        {
            // A count of -1 or larger than the array sends the whole array; for a 10-byte array,
            // count 4 sends 4 bytes and count 20 sends 10.
            int bufferSize = count == -1 || count > array.Length? array.Length:count;
            this._tempWriteBuffer = new byte[bufferSize];
            Array.ConstrainedCopy(array, 0, this._tempWriteBuffer, 0, bufferSize);
            _writeSync.Reset();
            
            this.pending_writeSync = true;
            // True only means the loop signalled within 100 ms; HandleConnectionSync also signals
            // from its exception path.
            if (_writeSync.WaitOne(100))
            {
                this.pending_writeSync = false;
                return true;
            }
            else
            {
                this.pending_writeSync = false;
                return false;
            }
        }

        #region Métodos

        /// <summary>
        /// Runs TaskControl on a pool task; it passes the internal source, while the external token
        /// is read from _tkCancel.
        /// </summary>
        public void Start()
        {
            try
            {
                Task.Factory.StartNew(() => { TaskControl(ref this._dev, this.cancel); });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only requests cancellation; the loop still runs one CloseConnection cycle and exits on
        /// the cycle after it.
        /// </summary>
        public void Stop()
        {
            if (this.cancel != null)
            {
                this.cancel.Cancel();
            }
        }

        /// <summary>
        /// Closing the socket makes the next HandleConnection return false, so the loop fails over
        /// and reconnects unless cancellation was requested.
        /// </summary>
        public void Abort()
        {
            if (_dev != null && _dev.DevConnection != null && _dev.DevConnection.ConnSocket != null)
                this._dev.DevConnection.ConnSocket.Close();
        }

        #endregion Métodos

        #region Auxiliares

        /// <summary>
        /// State machine loop: nextState is chosen during a cycle and takes effect at the top of
        /// the next one, after the cancellation rules below have had a chance to override it.
        /// </summary>
        private void TaskControl(ref ConstTypes.ConnectionDevice dev, CancellationTokenSource ct)
        {
            _currentState = ConstTypes.ConnectionControlSteps.CreateTask;
            ConstTypes.ConnectionControlSteps nextState = ConstTypes.ConnectionControlSteps.CreateTask;
            ConstTypes.ConnectionControlSteps ns = ConstTypes.ConnectionControlSteps.CreateTask;
            this._running = true;
            while (true)
            {
                try
                {
                    if (KeepAlive != null)
                        KeepAlive(this);

                    // Exit only once a cancelled loop has already run a CloseConnection cycle, so
                    // the socket is always shut down before the task ends.
                    if ((ct.IsCancellationRequested || _tkCancel.IsCancellationRequested) && _currentState == ConstTypes.ConnectionControlSteps.CloseConnection)
                    {
                        break;
                    }

                    if (ct.IsCancellationRequested || _tkCancel.IsCancellationRequested)
                    {
                        nextState = ConstTypes.ConnectionControlSteps.CloseConnection;
                    }

                    // If the loop reached CloseConnection while no cancellation is pending, it
                    // starts over by creating a new socket.
                    if (!ct.IsCancellationRequested && !_tkCancel.IsCancellationRequested && _currentState == ConstTypes.ConnectionControlSteps.CloseConnection)
                    {
                        nextState = ConstTypes.ConnectionControlSteps.CreateTask;
                    }

                    if (_currentState != nextState)
                    {
                        ns = _currentState;
                        _currentState = nextState;
                    }

                    switch (_currentState)
                    {
                        case ConstTypes.ConnectionControlSteps.CreateTask:
                            {
                                this.Create(ref dev);
                                nextState = ConstTypes.ConnectionControlSteps.StartConnection;

                                this._nextStatus = ConstTypes.ConnectionStatus.Created;
                            }
                            break;

                        // Connect blocks this thread until the TCP connect finishes or throws.
                        case ConstTypes.ConnectionControlSteps.StartConnection:
                            {
                                this._nextStatus = ConstTypes.ConnectionStatus.Connecting;

                                nextState = (this.Connect(ref dev)) ? ConstTypes.ConnectionControlSteps.HandleConnection : ConstTypes.ConnectionControlSteps.HandleFailure;
                            }
                            break;

                        // Runs every cycle while connected; the status setter suppresses the
                        // repeated Connected notification.
                        case ConstTypes.ConnectionControlSteps.HandleConnection:
                            {
                                this._nextStatus = ConstTypes.ConnectionStatus.Connected;
                                dev.Status = ConstTypes.ConnectionStatus.Connected;
                                // A pending ReadSync or WriteSync takes priority over the
                                // event-driven read/send path for that cycle.
                                if (!((this.pending_readSync || this.pending_writeSync) ? this.HandleConnectionSync(ref dev) : this.HandleConnection(ref dev)))
                                {
                                    nextState = ConstTypes.ConnectionControlSteps.HandleFailure;
                                }

                                if (_lastPaketValidation == default(DateTime))
                                    this._lastPaketValidation = DateTime.Now.AddSeconds(5);

                                // Sleeps 1 ms per cycle only while no data has arrived in the
                                // current window; after the first received byte the loop spins
                                // without sleeping.
                                this._timeBetwweenCycles = (_receivedSumBytes != 0) ? 0 : 1;

                                // Every five seconds: if nothing arrived and the OS shows a
                                // CloseWait connection to this IP, fail over; otherwise start a
                                // new window with the counter at zero.
                                if (DateTime.Now > _lastPaketValidation)
                                {
                                    if (_receivedSumBytes == 0 && !this.VerifyCloseWaitConnection(ref dev))
                                    {
                                        nextState = ConstTypes.ConnectionControlSteps.HandleFailure;
                                    }
                                    else
                                    {
                                        this._lastPaketValidation = DateTime.Now.AddSeconds(5);
                                        this._receivedSumBytes = 0;
                                    }
                                }

                            }
                            break;

                        // Tears down the socket; the next cycle creates a fresh one and connects
                        // again.
                        case ConstTypes.ConnectionControlSteps.HandleFailure:
                            {
                                this._nextStatus = ConstTypes.ConnectionStatus.Failure;
                                nextState = ConstTypes.ConnectionControlSteps.CreateTask;

                                this.CloseConnection(ref dev);
                            }
                            break;

                        // nextState is left unchanged here; the next cycle either exits
                        // (cancelled) or switches back to CreateTask.
                        case ConstTypes.ConnectionControlSteps.CloseConnection:
                            {
                                this._nextStatus = ConstTypes.ConnectionStatus.Closed;
                                this.CloseConnection(ref dev);
                            }
                            break;
                    }

                    Thread.Sleep(_timeBetwweenCycles);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(string.Format("{0} -- Exception source {1}", DateTime.Now.ToString("O"), ex.Source));
                    try
                    {
                        Message(ex.Message);
                    }
                    catch (Exception)
                    {
                    }
                    // Back off for at least 1 ms (300 ms by default) so a repeating exception does
                    // not spin the loop.
                    Thread.Sleep(Math.Max(1, this._timeOutRead));
                }
            }
            this._running = false;
        }

        /// <summary>
        /// Creates a fresh Connection and socket each time, so failure flags and streams from an
        /// earlier attempt are dropped.
        /// </summary>
        private void Create(ref ConstTypes.ConnectionDevice dev)
        {
            dev.DevConnection = new ConstTypes.Connection();
            // With the default 2048-byte buffer the socket gets a 4096-byte send buffer and an
            // 8192-byte receive buffer.
            dev.DevConnection.ConnSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
            {
                ReceiveTimeout = this._timeOutRead,
                SendTimeout = this._timeOutWrite,
                SendBufferSize = this._bufferSize * 2,
                ReceiveBufferSize = this._bufferSize * 4,
            };


            int i = 4;
            uint onOff = 1;
            uint keepAliveTime = this._keepAliveInterval;
            uint keepAliveInterval = this._keepAliveRetry;

            // Builds the Windows keep-alive block of three 32-bit values: enable flag, idle time
            // and probe interval, both in milliseconds.
            byte[] inValue = new byte[i * 3];

            System.Array.Copy(BitConverter.GetBytes(onOff), 0, inValue, 0, i);
            System.Array.Copy(BitConverter.GetBytes(keepAliveTime), 0, inValue, i, i);
            System.Array.Copy(BitConverter.GetBytes(keepAliveInterval), 0, inValue, i * 2, i);

            dev.DevConnection.ConnSocket.IOControl(IOControlCode.KeepAliveValues, inValue, null);

            // Restarts the liveness window so the first check happens five seconds after the next
            // connected cycle.
            this._lastPaketValidation = default(DateTime);
            this._receivedSumBytes = 0;
        }

        /// <summary>
        /// Returns true only when this call established the connection; an already connected socket
        /// or a null socket yields false.
        /// </summary>
        private bool Connect(ref ConstTypes.ConnectionDevice dev)
        {
            try
            {
                bool connected = false;
                if (dev.DevConnection.ConnSocket != null)
                {
                    if (!dev.DevConnection.ConnSocket.Connected)
                    {
                        // Counted before connecting, so failed attempts are included.
                        dev.ReconnectionTries++;

                        dev.DevConnection.ConnSocket.Connect(dev.IP, dev.Port);

                        if (dev.DevConnection.ConnSocket.Connected)
                        {
                            // The NetworkStream owns the socket, so closing the stream also closes
                            // the socket.
                            dev.DevConnection.NetStream = new NetworkStream(dev.DevConnection.ConnSocket, true)
                            {
                                WriteTimeout = this._timeOutWrite,
                                ReadTimeout = this._timeOutRead
                            };
                            // Reads go through the BufferedStream, while writes use the
                            // NetworkStream directly.
                            dev.DevConnection.BuffStream = new BufferedStream(dev.DevConnection.NetStream, this._bufferSize);

                            connected = true;
                        }
                    }
                }
                return connected;
            }
            catch (Exception ex)
            {
                // Only SocketException carries an error code; any other exception simply reports
                // failure.
                if (ex is SocketException)
                {
                    dev.DevConnection.FailureReason = ((SocketException)ex).SocketErrorCode;
                    this._LastFailureReason = dev.DevConnection.FailureReason;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true when the link is up and the streams are usable, even if nothing was read or
        /// sent this cycle; false sends the loop to HandleFailure.
        /// </summary>
        private bool HandleConnection(ref ConstTypes.ConnectionDevice dev)
        {
            try
            {
                bool readed = false;
                if (dev.DevConnection.BuffStream == null || dev.DevConnection.NetStream == null || dev.DevConnection.ConnSocket == null)
                    return false;

                if (dev.DevConnection.ConnSocket.Connected)
                {
                    if (dev.DevConnection.BuffStream.CanRead && dev.DevConnection.BuffStream.CanWrite)
                    {
                        byte[] readBytes = new byte[this._bufferSize];

                        int a = 0;
                        // Reads immediately if bytes are waiting, otherwise waits up to PoolTime
                        // microseconds; Poll also reports readable when the peer has closed.
                        if ((a = dev.DevConnection.ConnSocket.Available) > 0 || dev.DevConnection.ConnSocket.Poll(this._timePool, SelectMode.SelectRead))
                        {
                            try
                            {
                                byte[] readed2 = null;
                                int readedCount = dev.DevConnection.BuffStream.Read(readBytes, 0, this._bufferSize);

                                // A zero-byte read after the socket reported readable means the
                                // peer closed the connection.
                                if (readedCount == 0)
                                {
                                    dev.DevConnection.Failure = true;
                                    return false;
                                }

                                // Any received bytes mark the current liveness window as active.
                                this._receivedSumBytes += readedCount;

                                dev.DevConnection.FailureCount = 0;
                                if (readedCount != -1)
                                {
                                    readed2 = new byte[readedCount];
                                    Array.ConstrainedCopy(readBytes, 0, readed2, 0, readedCount);
                                }

                                // Handlers get a copy trimmed to the bytes read, e.g. 300 bytes
                                // from a 2048-byte buffer arrive as a 300-byte array.
                                if (ReceiveData != null && readed2 != null)
                                {
                                    ReceiveData(dev.IP, readed2);
                                }
                            }
                            catch (IOException ex)
                            {
                                // An I/O error during the read marks the connection failed and
                                // restarts the reconnect count.
                                dev.DevConnection.Failure = true; dev.ReconnectionTries = 0;
                                Debug.WriteLine(string.Format("{0} -- Exception source {1}", DateTime.Now.ToString("O"), ex.Source));

                                if (ex.InnerException is SocketException)
                                {
                                    dev.DevConnection.FailureReason = ((SocketException)ex.InnerException).SocketErrorCode;
                                    this._LastFailureReason = dev.DevConnection.FailureReason;
                                }

                                return false;
                            }
                        }

                        // Sending is attempted every connected cycle, whether or not anything was
                        // read.
                        if (SendData != null)
                        {
                            byte[] datatoSend = SendData(dev.IP);
                            if (datatoSend != null)
                            {
                                List<byte> msgId = datatoSend.ToList();
                                while (msgId.Count > 0)
                                {
                                    // Splits outgoing data into chunks of at most BufferSize
                                    // bytes; 5000 bytes with 2048 go out as 2048, 2048 and 904.
                                    int bytestoCopy = (msgId.Count > this._bufferSize) ? (this._bufferSize) : (msgId.Count);
                                    byte[] buffer = msgId.Take(bytestoCopy).ToArray();
                                    msgId.RemoveRange(0, bytestoCopy);

                                    dev.DevConnection.NetStream.Write(buffer, 0, bytestoCopy);
                                }
                            }
                        }

                        readed = true;
                    }
                }
                return readed;
            }
            catch (IOException ex)
            {
                dev.DevConnection.Failure = true; dev.ReconnectionTries = 0;

                if (ex.InnerException is SocketException)
                {
                    dev.DevConnection.FailureReason = ((SocketException)ex.InnerException).SocketErrorCode;
                    this._LastFailureReason = dev.DevConnection.FailureReason;
                }

                return false;
            }
            catch (Exception)
            {
                // Any other exception also ends the connection through HandleFailure, but leaves
                // Failure and FailureReason untouched.
                dev.ReconnectionTries = 0;
                return false;
            }
        }

        /// <summary>
        /// Serves one pending ReadSync and/or WriteSync on the loop thread, then releases the
        /// waiting caller through the events.
        /// </summary>
        private bool HandleConnectionSync(ref ConstTypes.ConnectionDevice dev)
        {
            try
            {
                bool readed = false;
                if (dev.DevConnection.BuffStream == null || dev.DevConnection.NetStream == null || dev.DevConnection.ConnSocket == null)
                    return false;

                if (dev.DevConnection.ConnSocket.Connected)
                {
                    if (dev.DevConnection.BuffStream.CanRead && dev.DevConnection.BuffStream.CanWrite)
                    {
                        int a = 0;
                        // The flag is cleared before reading, so each request gets exactly one
                        // read attempt of at most the requested count.
                        if (this.pending_readSync)
                        {
                            this.pending_readSync = false;
                            if ((a = dev.DevConnection.ConnSocket.Available) > 0 || dev.DevConnection.ConnSocket.Poll(this._timePool, SelectMode.SelectRead))
                            {
                                // A zero result here is passed to ReadSync as 0 bytes rather than
                                // treated as a closed connection.
                                this.readedBytes = dev.DevConnection.BuffStream.Read(this._tempReadBuffer, 0, this._tempReadBuffer.Length);
                            }
                        }

                        // Writes the caller's copy in BufferSize chunks, the same way as the
                        // SendData path.
                        if (this.pending_writeSync)
                        {
                            this.pending_writeSync = false;
                            List<byte> msgId = this._tempWriteBuffer.ToList();
                            while (msgId.Count > 0)
                            {
                                int bytestoCopy = (msgId.Count > this._bufferSize) ? (this._bufferSize) : (msgId.Count);
                                byte[] buffer = msgId.Take(bytestoCopy).ToArray();
                                msgId.RemoveRange(0, bytestoCopy);

                                dev.DevConnection.NetStream.Write(buffer, 0, bytestoCopy);
                            }
                        }

                        readed = true;
                    }
                }
                // Both events are set even if only one request was pending; each sync method
                // resets its own event before waiting, so a stale Set does not answer a later
                // request.
                this._readSync.Set();
                this._writeSync.Set();
                return readed;
            }
            catch (Exception)
            {
                // Callers are released on failure too, so they learn of it only through the result
                // values.
                this._readSync.Set();
                this._writeSync.Set();

                return false;
            }
        }

        /// <summary>
        /// Shuts down and closes in order: socket shutdown, buffered stream, network stream,
        /// socket; any exception is swallowed so closing never stops the loop.
        /// </summary>
        private void CloseConnection(ref ConstTypes.ConnectionDevice dev)
        {
            try
            {
                if (dev.DevConnection.ConnSocket != null && dev.DevConnection.ConnSocket.Connected)
                {
                    dev.DevConnection.ConnSocket.Shutdown(SocketShutdown.Both);
                }

                if (dev.DevConnection.BuffStream != null)
                {
                    // Flush only while the stream is still open, since a closed stream reports
                    // CanRead false.
                    if (dev.DevConnection.BuffStream.CanRead)
                        dev.DevConnection.BuffStream.Flush();
                    dev.DevConnection.BuffStream.Close();
                }

                if (dev.DevConnection.NetStream != null)
                {
                    if (dev.DevConnection.NetStream.CanRead)
                        dev.DevConnection.NetStream.Flush();
                    dev.DevConnection.NetStream.Close();
                }

                // Closing again after the owning stream has closed the socket has no further
                // effect.
                if (dev.DevConnection.ConnSocket != null)
                {
                    dev.DevConnection.ConnSocket.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void Message(String message)
        {
            if (MessageEvent != null)
            {
                MessageEvent(this._dev.IP, message);
            }
        }

        /// <summary>
        /// Completes an asynchronous connect whose state object is the socket, ignoring any error
        /// from EndConnect.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Socket handler = (Socket)ar.AsyncState;

                if (handler != null)
                {
                    handler.EndConnect(ar);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Signalled in finally so a waiter is released whether the connect succeeded or
                // failed.
                _connectDone.Set();
            }
        }

        /// <summary>
        /// Write-only: assigning the same status again is ignored, so the loop can set it every
        /// cycle and handlers still see one notification per change.
        /// </summary>
        private ConstTypes.ConnectionStatus _nextStatus
        {
            set
            {
                if (value != this._currentStatus)
                {
                    if (ChangeStatus != null)
                    {
                        ChangeStatus(this._dev.IP, value);
                    }
                    switch (value)
                    {
                        case ConstTypes.ConnectionStatus.Created: Message("Socket Created"); break;
                        case ConstTypes.ConnectionStatus.Connecting: Message("Connection Started"); break;
                        case ConstTypes.ConnectionStatus.Connected: Message("Established Connection"); break;
                        case ConstTypes.ConnectionStatus.Failure: Message("Connection Failure"); break;
                        case ConstTypes.ConnectionStatus.Closed: Message("Connection Closed"); break;
                    }
                    // Stored after the handlers run, which is why ChangeStatus handlers still see
                    // the old Status.
                    _currentStatus = value;
                }
            }
        }

        /// <summary>
        /// Timer-style callback that drains bytes the socket already holds into
        /// _auxiliaryReaderBuffer, only while connected and more than 300 ms after _lastRead.
        /// </summary>
        private void AuxiliaryRead(object state)
        {
            try
            {
                // Guard against overlapping callbacks; the finally block always clears it.
                if (this._handlingAuxiliary)
                    return;

                this._handlingAuxiliary = true;
                if (!this._reading)
                {
                    if (this._currentState == ConstTypes.ConnectionControlSteps.HandleConnection && this._dev != null && this._dev.DevConnection != null && this._dev.DevConnection.BuffStream != null)
                    {
                        if (this._lastRead != default(DateTime))
                        {
                            if (this._lastRead.AddMilliseconds(300) < DateTime.Now)
                            {
                                Debug.WriteLine(string.Format("Auxiliary Read -- {0}", this._dev.IP));
                                this._reading = true;

                                int a = 0;
                                // Reads only what Available reports, so this never waits for more
                                // data.
                                if ((a = this._dev.DevConnection.ConnSocket.Available) > 0)
                                {
                                    byte[] tempBuffer = new byte[a];
                                    int readedCount = this._dev.DevConnection.BuffStream.Read(tempBuffer, 0, a);

                                    if (readedCount != -1)
                                        this._auxiliaryReaderBuffer.AddRange(tempBuffer.Take(readedCount));

                                    this._reading = false;
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this._reading = false;
                this._handlingAuxiliary = false;
            }
        }

        #endregion Auxiliares

        /// <summary>
        /// Returns false if any OS-listed TCP connection to this IP is in CloseWait, meaning the
        /// peer sent FIN but the local side has not closed; errors also return false.
        /// </summary>
        private bool VerifyCloseWaitConnection(ref ConstTypes.ConnectionDevice dev)
        {
            try
            {
                IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                TcpConnectionInformation[] tcpConnectionInformationArray = ipGlobalProperties.GetActiveTcpConnections();

                string add = dev.IP;
                // Matches by remote address text only, so a connection to any port on the same
                // host counts, and a host name in dev.IP never matches.
                var x = (from dp in tcpConnectionInformationArray
                         where dp.RemoteEndPoint.Address.ToString() == add
                         select dp);

                foreach (TcpConnectionInformation tcpConnectionInformation in x)
                {
                    if (tcpConnectionInformation.State == (TcpState.CloseWait))
                        return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Requests cancellation and disposes the current socket right away, without waiting for
        /// the loop to exit.
        /// </summary>
        public void Dispose()
        {
            this.Stop();
            this._dev.DevConnection.ConnSocket.Dispose();
        }

        #endregion IDisposable Members
    }
}
