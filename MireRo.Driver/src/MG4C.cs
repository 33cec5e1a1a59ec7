/*
 * Drives a four-channel line recorder through an MXProvider socket. The provider raises control,
 * audio, config and connection-change events, and this class turns them into call events that the
 * nested Channel class stores through IDAL. Connect builds the provider and starts the
 * long-running BeginRecord task, which once a second sends pending channel settings and polls each
 * channel's status. It also starts a 500 ms watchdog that closes calls whose audio has stopped.
 * Status packets open and close signal-intensity calls, audio packets drive the other channels,
 * and socket callbacks, timers and the loop task all share the _ctrl bytes, DTMF buffers and
 * configuration queues.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using MireRo.Driver.Extensions;
using MireRo.Driver.Interfaces;
using MireRo.Driver.Packages;
using MireRo.DriverUpdate;
using static MireRo.DriverUpdate.ConstTypes;
using MireRo.Entities;
using System.Threading.Tasks;
using System.Text;
using MireRo.ServerUtil.Enumeradores;
using MireRo.RecUtils;
using MireRo.Driver.DataAccess;
using BinaModeOptions = MireRo.Entities.Channel.BinaModeOptions;

namespace MireRo.Driver;

/// <summary>
/// Exposes its channels as an IAudioChannel collection. The indexer and enumerator cover
/// ChannelCount slots, but most handlers loop over channels 0–3 and use four-element arrays, so the
/// per-channel state here holds at most four channels.
/// </summary>
public class MG4C : IAudioProvider, IEnumerable<IAudioChannel>
{
    #region consts
    /// <summary>
    /// Single-bit masks indexed by bit number. Index 0 tests bit 0 of StatusCTR, which is logged as
    /// uninitialized when clear, and bit 0 of StatusIO, the line bit. Index 1 tests StatusIO bit 1,
    /// which gates the non-signal-intensity Recording state and the DTMF duplicate check. Index 4
    /// tests StatusCTR bit 4, the recording bit.
    /// </summary>
    private readonly byte[] _maskCtrlBit =
        {
            0x01,
            0x02,
            0x04,
            0x08,
            0x10,
            0x20,
            0x40,
            0x80
        };

    private const byte _mask_Ctrl_Channel_Status_Enabled = 0x01;
    private const byte _mask_Ctrl_Channel_Status_Recording = 0x10;

    /// <summary>
    /// Set to true in each configuration round while either queue still holds channels. In the
    /// first round after both queues have drained, the loop sends ChannelDisable for channels 0–3
    /// once and clears this flag, so that burst is not repeated until a queue fills again.
    /// </summary>
    private bool ConfigChannel = true;
    private const int streamBuffer = 1024;

    #endregion
    /// <summary>
    /// Replaced on every Connect or ConnectTest; all device traffic in this class goes through it.
    /// The event handlers are attached to each new instance.
    /// </summary>
    private MXProvider _mxProvider;
    /// <summary>
    /// Reentrancy guard for the watchdog callback, which fires every 500 ms even if the previous
    /// tick has not returned.
    /// </summary>
    private bool _handlingWatchDog = false;

    /// <summary>
    /// Created by Connect with a 5000 ms first delay and a 500 ms period; BeginRecord disposes it
    /// when the cancellation token stops the loop.
    /// </summary>
    public Timer _timerWatchDog;
    /// <summary>
    /// 500 ms period shared by the watchdog and by the per-channel DTMF poll timers.
    /// </summary>
    private const int WatchDogtime = 500;
    /// <summary>
    /// Created by Connect for the current IP, so handlers that log through it run after Connect has
    /// assigned it.
    /// </summary>
    public LoggerTracer _loggerTr;

    private byte _binaStartByte = 13;
    private byte _binaEndByte = 15;
    public bool ConnectOrReconnect { get; set; }
    /// <summary>
    /// Token that ends the BeginRecord loop and the BeginTest wait loop; it is also given to the
    /// task and to MXProvider.
    /// </summary>
    private CancellationToken _cancellationToken;
    /// <summary>
    /// Stamped at the top of every BeginRecord iteration; the watchdog treats a stamp older than 10
    /// s as a stalled loop.
    /// </summary>
    private DateTime _lastLoop;
    /// <summary>
    /// Set to now by every non-empty ChannelStatus packet, and to 30 s in the future on connect,
    /// which gives BeginRecord a grace period before it acts on missing status replies.
    /// </summary>
    private DateTime _lastStatusInfo;
    /// <summary>
    /// The BeginRecord task; the watchdog reads its Status on every tick.
    /// </summary>
    private Task _taskBeginRec;
    /// <summary>
    /// Task status seen on the previous watchdog tick, so each status change is logged once instead
    /// of on every tick.
    /// </summary>
    private TaskStatus _lastThreadState;
    private IDAL DataAccess { get; set; }
    private byte _binaInitialPosition;
    private int _binaWaitTime;
    private int _binaMin;
    private bool _ignoreBinaRules;

    /// <summary>
    /// Line debounce value from app configuration, sent to firmware that supports it as two bytes,
    /// high byte first.
    /// </summary>
    private int _lineDebounce = 100;
    /// <summary>
    /// Set when the device acknowledges SetLineDebounce; SetQueueOfChannelsMissingConfig clears it,
    /// so every reconfiguration or reconnect sends the debounce again.
    /// </summary>
    private bool _lineDebounceSeted = false;
    /// <summary>
    /// Time at which BeginRecord runs its next configuration and poll round. Each round moves it 1
    /// s ahead, and SetQueueOfChannelsMissingConfig sets it to now so the next loop iteration sends
    /// settings at once.
    /// </summary>
    private DateTime _timeToSendChannelsConfig;
    /// <summary>
    /// Per-channel audio state parsed by DpaTxBuffer: device status, call id, packet id and the
    /// accumulated audio bytes. Status 1 or 3 counts as a call in progress and 2 as idle.
    /// </summary>
    private readonly DpaTxBufferData[] _dpaTxBufferData = new DpaTxBufferData[4];

    /// <summary>
    /// Each channel's IntensitySignalRecordingEnabled value, copied in Load and ReloadChannels. It
    /// chooses how calls are detected: from the recording bit in status packets, or from status
    /// changes in audio packets. Channel.UpdateConfig does not refresh it.
    /// </summary>
    private List<bool> _isSignalIntensityEnabled;
    /// <summary>
    /// Time the recording bit dropped while the channel was Recording. Null means no silence is
    /// being timed for that channel.
    /// </summary>
    private List<DateTime?> _noiseEnd;
    /// <summary>
    /// True while the next recording bit may open a call. It is cleared once CallBegin is sent, so
    /// repeated status packets during a call do not open it again.
    /// </summary>
    private List<bool> _channelsOnConnected;
    /// <summary>
    /// True when a signal-intensity channel is not saving audio. RecordStop is not acknowledged
    /// while any signal-intensity channel has this flag false.
    /// </summary>
    private List<bool> _stopSavingAudio;

    /// <summary>
    /// Latest StatusCTR, StatusIO and StatusDTMF bytes per channel, written from ChannelStatus and
    /// DTMF packets and read by the loop and the audio path.
    /// </summary>
    private readonly Ctrl _ctrl = new(4);
    /// <summary>
    /// DTMF digits collected per channel until UpdateCallDtmf sends them to the channel.
    /// ClearDtmfBuffer replaces the lists, and Connect calls it before anything appends to them.
    /// </summary>
    private readonly List<byte>[] _dtmfBuffer = new List<byte>[4];
    private readonly DateTime[] _dtmfTimer = new DateTime[4];
    /// <summary>
    /// Per-channel timers that request ChannelDTMFData 400 ms after a new DTMF count and then every
    /// 500 ms, until a reply with no digits pauses them.
    /// </summary>
    private readonly Timer[] _timerGetDtmf = new Timer[4];
    /// <summary>
    /// Time the first DTMF count of a burst arrived. BeginRecord copies it to the channel's
    /// DtmfDate before the flush, and UpdateCallDtmf resets it.
    /// </summary>
    private readonly DateTime[] _dtmfReceivedTime = new DateTime[4];

    /// <summary>
    /// Firmware version parsed from the ConfigFileUpdate reply. Version stays null until that reply
    /// arrives, and the feature checks below read it.
    /// </summary>
    private FirmwareVersion _firmwareVersion;
    private bool _eventDisconnectCalled = false;

    /// <summary>
    /// Stamped whenever the provider's keep-alive query is answered.
    /// </summary>
    private DateTime _lastKeep;
    /// <summary>
    /// Set on a handled Failure and reset after the next Connected or Closed. A default value means
    /// there is no outage whose calls still need closing.
    /// </summary>
    private DateTime _lastDisconnectionTime = new DateTime();
    private DateTime _connectionTime = new DateTime();
    /// <summary>
    /// Time the last audio packet was processed for each channel; the watchdog measures audio
    /// silence from it.
    /// </summary>
    private DateTime[] _lastAudioInformation = new DateTime[4];
    /// <summary>
    /// Last event sent to each channel through CallEventDb; ForceFinalizeCall uses it to see
    /// whether a call is open.
    /// </summary>
    private ChannelEvents[] _lastAudioEvent = new ChannelEvents[4];
    /// <summary>
    /// Per-channel semaphores, created on first use, so the socket thread and the loop task do not
    /// flush the same DTMF buffer at the same time.
    /// </summary>
    private SemaphoreSlim[] _smDtmf = new SemaphoreSlim[4];
    /// <summary>
    /// Time of the last SaveIntensitySignal request per channel.
    /// </summary>
    private DateTime[] _requestedStopRecording = new DateTime[4];



    #region Properties
    /// <summary>
    /// Set true on Connected and false on Connecting, Failure, Closed and Disconnect.
    /// Channel.CallEvent reads it to mark channels Disconnected after a call ends.
    /// </summary>
    public bool Active { get; set; }
    /// <summary>
    /// Set from the model's numeric value in Load. It is 0 before Load, so the indexer throws and
    /// enumeration yields nothing until then.
    /// </summary>
    public int ChannelCount { get; private set; }
    public int FenbeVoID { get; private set; }
    public int ProviderID { get; private set; }
    public string IP { get; private set; }
    public int Port { get; private set; }
    public string Name { get; private set; }
    public string Mask { get; private set; }
    public string Gateway { get; private set; }
    public string Mac { get; private set; }
    /// <summary>
    /// Minimum length in seconds for a normal call. At CallFinished, shorter calls are deleted from
    /// the database.
    /// </summary>
    public short LeastTimeCall
    {
        get; private set;
    }
    /// <summary>
    /// Minimum length in seconds for a signal-intensity call; shorter calls are deleted when they
    /// finish.
    /// </summary>
    public short LeastTimeCallForSI
    {
        get; private set;
    }
    public short TimeTriesReconnect
    {
        get;
        private set;
    }
    public AudioProviderModel Model
    {
        get; private set;
    }
    /// <summary>
    /// Returns the channel at index and creates a Channel with default ids when that slot holds
    /// null. Indexes at or above ChannelCount throw IndexOutOfRangeException.
    /// </summary>
    public IAudioChannel this[int index]
    {
        get
        {
            if (index < ChannelCount)
            {
                var channelN = _channels[index];

                if (channelN == null)
                {
                    _channels[index] = new Channel(DataAccess, this, index);
                    channelN = _channels[index];
                }

                return channelN;
            }
            throw new IndexOutOfRangeException();
        }
        // Appends at most one null slot before assigning, so indexes must be filled in increasing
        // order starting at the list's current count. Skipping an index makes the assignment
        // throw.
        private set
        {
            if (index < ChannelCount)
            {
                if (!(_channels.Count > index)) _channels.Add(null);
                _channels[index] = value;
            }
            else
                throw new IndexOutOfRangeException();
        }
    }

    private IList<IAudioChannel> _channels;
    /// <summary>
    /// Lost-connection flags and time that the host reads and sets when it shows operator messages
    /// about this recorder.
    /// </summary>
    public DateTime LostConnectionDateTime { get; set; }
    public bool IsLostConnection { get; set; }
    public bool LostConnectionMessageShown { get; set; }

    /// <summary>
    /// True while the next successful connection should show a "connected" message. It is cleared
    /// once the message is shown and set again by Disconnect.
    /// </summary>
    public bool IsToShowMessageConnected { get; set; }
    public bool IsLostConnectionEmailSent { get; set; }
    /// <summary>
    /// Stamped by every control, config and audio packet, and set to MinValue by Disconnect.
    /// </summary>
    public DateTime DtLastPackgeReceived { get; set; }

    /// <summary>
    /// Channels whose channel mode still has to be sent. A ChannelSetChannelMode reply from the
    /// device removes the matching channel number.
    /// </summary>
    private List<IAudioChannel> _setIntensitySignalRecordingQueue;
    /// <summary>
    /// Channels whose mode and RX gain parameters still have to be sent; signal-intensity channels
    /// are never sent. A ChannelSetParameters reply removes the matching channel number.
    /// </summary>
    private List<IAudioChannel> _setBinaModeQueue;


    #endregion


    #region Events

    /// <summary>
    /// Events raised to the host for connection changes, device replies and operator text messages.
    /// </summary>
    public event AudioProviderEventHandler OnConnected;
    public event AudioProviderEventHandler OnDisconnected;
    public event AudioProviderEventHandler OnReconnect;
    public event AudioProviderEventHandler OnLostConnection;
    public event AudioProviderEventHandler OnCantConnect;
    public event AudioProviderConfigEventHandler OnResponseRequest;
    public event AudioProviderEventHandler OnTimeOut;
    public event MessageEventHandler OnMessage;
    public event AudioProviderEventHandler OnPacketReceived;
    #endregion

    /// <summary>
    /// Only allocates empty per-channel lists. Load must run before Connect, because Load fills the
    /// lists and builds the configuration queues that the loop reads.
    /// </summary>
    public MG4C(IDAL dataAccess)
    {
        DataAccess = dataAccess;
        ChannelCount = 0;
        _firmwareVersion = new FirmwareVersion();
        _channels = new List<IAudioChannel>();
        _binaWaitTime = 10;
        _isSignalIntensityEnabled = new List<bool>();
        _noiseEnd = new List<DateTime?>();
        _channelsOnConnected = new List<bool>();
        _stopSavingAudio = new List<bool>();

        IsToShowMessageConnected = true;
    }

    /// <summary>
    /// Rereads the channel rows and reapplies them to the existing channels. It rebuilds the
    /// parallel per-channel lists in the same order, so entry i still belongs to this[i].
    /// </summary>
    public void ReloadChannels()
    {
        _isSignalIntensityEnabled.Clear();
        _channelsOnConnected.Clear();
        _noiseEnd.Clear();
        _stopSavingAudio.Clear();
        // Database order defines channel index; more rows than ChannelCount would make the indexer
        // throw.
        var channels = DataAccess.GetChannelsByProvider(FenbeVoID, ProviderID);
        for (int i = 0; i < channels.Count; i++)
        {
            // UpdateChannel also resets Connected, Status and the call dates, so the channel's
            // next CallBegin starts a new call record.
            this[i].UpdateChannel(channels[i].Name, channels[i].Number, channels[i].ShowNameOrNumber, channels[i].SecsBetweenCalls, channels[i].Enabled, channels[i].GetBinaMode(), channels[i].SignalIntensityEnabled, channels[i].TimeSilence, channels[i].LevelIdentify, channels[i].RxGainLevel);
            _isSignalIntensityEnabled.Add(this[i].IntensitySignalRecordingEnabled);
            _channelsOnConnected.Add(true);
            _noiseEnd.Add(null);
            // Signal-intensity channels start with audio saving off, so RecordStop is acknowledged
            // until one of them starts recording.
            _stopSavingAudio.Add(true);
        }
        // Encher a fila dos canais para serem mandados para o provedor
        SetQueueOfChannelsMissingConfig();
    }

    /// <summary>
    /// Sets the recorder's identity and builds one Channel per database row, in row order. It
    /// appends one entry per channel to each parallel list, so a list position and a channel index
    /// always match.
    /// </summary>
    public void Load(int fenbeVoID, int providerID, string ip, int port, string name, AudioProviderModel model, string mask, string gateway, string mac, int binaWaitTime)
    {
        FenbeVoID = fenbeVoID;
        ProviderID = providerID;
        IP = ip;
        Port = port;
        Name = name;
        Model = model;
        Active = false;
        // The model enum's numeric value is used as the channel count.
        ChannelCount = (int)model;
        Mask = mask;
        Gateway = gateway;
        Mac = mac;
        _binaWaitTime = binaWaitTime;
        _channels = new List<IAudioChannel>();
        _stopSavingAudio = new List<bool>();

        // Rows beyond ChannelCount would make the indexer setter throw.
        var channels = DataAccess.GetChannelsByProvider(fenbeVoID, (providerID));
        for (int i = 0; i < channels.Count; i++)
        {
            this[i] = new Channel(DataAccess, this, i, channels[i].Name, channels[i].Number, channels[i].ShowNameOrNumber, channels[i].SecsBetweenCalls, channels[i].FenbeVoID, channels[i].ChannelID, channels[i].ChannelNumber, channels[i].Enabled, channels[i].GetBinaMode(), channels[i].SignalIntensityEnabled, channels[i].TimeSilence, channels[i].LevelIdentify, channels[i].RxGainLevel);
            _isSignalIntensityEnabled.Add(this[i].IntensitySignalRecordingEnabled);
            _channelsOnConnected.Add(true);
            _noiseEnd.Add(null);
            _stopSavingAudio.Add(true);
        }

        // Encher a fila dos canais para serem mandados para o provedor
        SetQueueOfChannelsMissingConfig();
        // Pulls the shared app configuration once the channels exist, so they receive the bina and
        // minimum-time settings.
        UpdateAppConfig(this, null);
    }

    /// <summary>
    /// Closes the channel's call when the last event was Data or CallBegin or the channel still
    /// counts as Connected. It then overwrites the buffered device status with
    /// ChannelEvents.CallFinished's value, so the audio path does not compare against the old
    /// active status.
    /// </summary>
    private void ForceFinalizeCall(int channelIndex)
    {
        if (_lastAudioEvent[channelIndex] == ChannelEvents.Data || _lastAudioEvent[channelIndex] == ChannelEvents.CallBegin || this[channelIndex].Connected)
        {
            CallEventDb(channelIndex, ChannelEvents.CallFinished);
            _dpaTxBufferData[channelIndex].Status = (byte)ChannelEvents.CallFinished;
        }
    }

    #region Criação e controle da Conexão do Provedor

    /// <summary>
    /// Atende a solicitação de envio de um relatório de status do provedor.
    /// </summary>
    private void TimerWatchDogCallBack(object obj)
    {
        // Runs every 500 ms. It closes calls on channels whose audio has stopped and logs when the
        // BeginRecord task stalls or has not started.
        try
        {
            if (_handlingWatchDog) return;
            _handlingWatchDog = true;

            // Only channels that have received audio at least once are checked, and only when they
            // are not using signal intensity, whose calls close through status packets.
            for (var channel = 0; channel < 4; channel++)
            {
                if (_lastAudioInformation[channel] != new DateTime())
                {
                    if (_isSignalIntensityEnabled[channel] == false)
                    {
                        // The limit is SecsBetweenCalls × 100 ms plus 5000 ms. For example,
                        // SecsBetweenCalls 30 gives 3000 + 5000 = 8000 ms without audio before the
                        // call is forced closed.
                        if ((DateTime.Now - _lastAudioInformation[channel]).TotalMilliseconds >
                            this[channel].SecsBetweenCalls * 100 + 5000)
                        {
                            ForceFinalizeCall(channel);
                        }
                    }
                }
            }


            // A running task whose loop stamp is more than 10 s old is logged as crashed, but only
            // on a tick where the task status differs from the previous one.
            if (_taskBeginRec != null)
            {
                if (_taskBeginRec.Status == TaskStatus.Running ||
                    _taskBeginRec.Status == TaskStatus.WaitingForChildrenToComplete)
                {
                    if (_lastLoop != new DateTime())
                    {
                        if (_lastLoop.AddSeconds(10) < DateTime.Now)
                        {
                            if (!(_lastThreadState == _taskBeginRec.Status))
                            {
                                if (DataAccess != null)
                                    DataAccess.SaveLog("Socket Debug", "Thread Abort",
                                        string.Format("{0} -- CTRL Thread Aborted due to a crush",
                                            IP), -1);
                            }
                        }
                    }
                }

                // A move into WaitingForActivation is logged once; the stored status stops the
                // same state from being logged again.
                if (_lastThreadState != _taskBeginRec.Status)
                {
                    if (_taskBeginRec.Status == TaskStatus.WaitingForActivation)
                    {
                        if (DataAccess != null)
                            DataAccess.SaveLog("Socket Debug", "Thread Unstarted",
                                string.Format("{0} -- CTRL Thread Unstarted",
                                    IP), -1);
                    }
                }
                _lastThreadState = _taskBeginRec.Status;
            }

            // The finally block also clears the flag, so a failed tick does not block later ticks.
            // Exceptions are discarded.
            _handlingWatchDog = false;
        }
        catch (Exception)
        {
        }
        finally
        {
            _handlingWatchDog = false;
        }
    }

    #region Dados recebidos pelo protocolo de controle do provedor
    /// <summary>
    /// Atende a solicitação de envio de arquivo de configuração do provedor.
    /// </summary>
    private void MxProviderOnConfigDataEvent(MGRequestCommands req, IEnumerable<byte> list)
    {
        // Any packet counts as proof of life for DtLastPackgeReceived.
        DtLastPackgeReceived = DateTime.Now;
        // The ConfigFileUpdate reply is ASCII text parsed into the firmware version. BeginRecord
        // keeps requesting it until Version is non-null and sends no channel settings before that.
        if (req == MGRequestCommands.ConfigFileUpdate)
        {
            if (_firmwareVersion == null) _firmwareVersion = new FirmwareVersion();
            _firmwareVersion.ExtractFirmwareVersion(Encoding.ASCII.GetString(list.ToArray()));
        }
        // Every config reply is also passed raw to OnResponseRequest subscribers.
        if (OnResponseRequest != null) OnResponseRequest(req, list.ToList());
    }

    private void MxProviderOnFirmwareDataEvent(MGRequestCommands req, IEnumerable<byte> list = null)
    {
    }

    /// <summary>
    /// Timer callback that requests the buffered DTMF digits for one channel. The state is the
    /// boxed channel number given when the timer was created.
    /// </summary>
    private void GetDtmfTimerCallBack(object chan)
    {
        if (chan != null)
        {
            int chanell = -1;
            if (chan is int) { chanell = (int)chan; }
            if (chan is byte) { chanell = (byte)chan; }
            List<byte> l = new List<byte> { (byte)chanell };
            _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelDTMFData, l);
        }
    }

    /// <summary>
    /// Atende a solicitação de envio de status dos canais.
    /// </summary>
    private void MxProviderOnControlDataEvent(MGRequestCommands req, IEnumerable<byte> list = null)
    {
        // Dispatches control replies by command. Each case checks the payload length before
        // reading channel bytes, and any exception is discarded so it does not reach the provider.
        DtLastPackgeReceived = DateTime.Now;
        var datalist = list.ToArray();
        int chan;

        try
        {
            switch (req)
            {
                // RecordStart is acknowledged at high priority, ahead of the normal send queue.
                case MGRequestCommands.RecordStart:
                    _mxProvider.TcpEnqueueHighPriorityData(MGRequestCommands.RecordStartAcknowledged, null);
                    _loggerTr.LogInfo(IP, string.Format("{0} - Record Start Request", DateTime.Now.ToString("O")));
                    break;
                case MGRequestCommands.RecordStop:
                    // RecordStop is left unacknowledged while any signal-intensity channel is
                    // saving audio. This relies on ChannelNumber matching the channel's position
                    // in _stopSavingAudio.
                    if (this.Any(c => c.IntensitySignalRecordingEnabled && !_stopSavingAudio[c.ChannelNumber])) { break; }
                    //if in some channel the signal intensity is enable dont send the request, since the provider will send the data
                    _loggerTr.LogInfo(IP, string.Format("{0} - Record Stop Request", DateTime.Now.ToString("O")));
                    _mxProvider.TcpEnqueueHighPriorityData(MGRequestCommands.RecordStopAcknowledged, null);
                    _loggerTr.LogInfo(IP, string.Format("{0} - Record Stop Permited", DateTime.Now.ToString("O")));
                    break;
                // Only logged: byte 0 is the channel and byte 1 the error code.
                case MGRequestCommands.ErrorOnChannel:
                    if (datalist.Length >= 2)
                    {
                        chan = datalist[0];
                        var cause = datalist[1];
                        _loggerTr.LogInfo(IP, string.Format("{2} Error Code {3} On IP {0} Channel {1}", IP, chan, DateTime.Now.ToString("O"), cause));
                    }
                    break;
                // Byte 1 is the device's DTMF count. A new non-zero count restarts that channel's
                // poll timer: first request after 400 ms, then every 500 ms.
                case MGRequestCommands.ChannelDTMF:
                    if (datalist.Length >= 2)
                    {
                        chan = datalist[0];
                        if (chan < 4)
                        {
                            if (datalist[1] > 0)
                            {
                                // Unchanged counts are ignored. For counts 2 then 3, the timer is
                                // rebuilt twice, but the burst time stays at the moment count 2
                                // arrived.
                                if (_ctrl.StatusDTMF[chan] != datalist[1])
                                {
                                    _ctrl.StatusDTMF[chan] = datalist[1];
                                    if (_timerGetDtmf[chan] == null)
                                    {
                                        _timerGetDtmf[chan] = new Timer(GetDtmfTimerCallBack, chan, 400, WatchDogtime);
                                    }
                                    else
                                    {
                                        _timerGetDtmf[chan].Dispose();
                                        _timerGetDtmf[chan] = new Timer(GetDtmfTimerCallBack, chan, 400, WatchDogtime);
                                    }
                                    // MinValue equals new DateTime(), so after UpdateCallDtmf
                                    // resets it the next burst is timestamped again.
                                    if (_dtmfReceivedTime[chan] == new DateTime()) _dtmfReceivedTime[chan] = DateTime.Now;
                                    _loggerTr.LogDriverMessage(IP, string.Format("DTMF Identified -- Count {0}", datalist[1]), chan);
                                }
                            }
                        }
                    }
                    break;
                // Digits after the channel byte are kept only while the channel is in a call, and
                // they are sent to the channel at once.
                case MGRequestCommands.ChannelDTMFResult:
                    if (datalist != null && datalist.Length > 0)
                    {
                        chan = datalist[0];
                        var lenght = datalist.Length - 1;
                        // The payload must hold at least one digit and a channel below 4, the size
                        // of the DTMF buffer array.
                        if (lenght > 0 && chan < _dtmfBuffer.Length)
                        {
                            if (this[chan].Connected)
                            {
                                var dtmfs = new byte[lenght];
                                Array.ConstrainedCopy(datalist, 1, dtmfs, 0, lenght);
                                lock (this) _dtmfBuffer[chan].AddRange(dtmfs.ToList());
                                UpdateCallDtmf(chan);
                            }
                        }
                    }
                    break;
                // Status payload: byte 0 channel, byte 1 StatusCTR, byte 2 StatusIO, bytes 3–4 and
                // beyond optional fields. The result is written into _ctrl and turned into a
                // ChannelStatus.
                case MGRequestCommands.ChannelStatus:
                    if (datalist.Length == 0) break;

                    // Any non-empty status packet counts as a status reply for the staleness
                    // check, even one rejected by the next guard.
                    _lastStatusInfo = DateTime.Now;

                    // Channels of 4 and above and payloads under 5 bytes are dropped before any
                    // state changes.
                    if (datalist[0] >= 4 || datalist.Length < 5) break;

                    chan = datalist[0];
                    _ctrl.StatusCTR[chan] = datalist[1];
                    _ctrl.StatusIO[chan] = datalist[2];
                    var digOut0 = GetBit(_ctrl.StatusIO[chan], 0);
                    var digOut1 = GetBit(_ctrl.StatusIO[chan], 1);

                    var volt = datalist[3];
                    var volt2 = datalist[4];
                    if (datalist.Length >= 6)
                    {
                        var volt3 = datalist[5];
                    }
                    // For firmware with the new control protocol, byte 6 carries flag bits. Bit 5
                    // clear while a non-signal-intensity channel is in a call closes the call.
                    if (IsNewControlProtocol(_firmwareVersion))
                    {
                        if (datalist.Length >= 7)
                        {
                            var highVoltage = datalist[6];
                            var tx0 = GetBit(highVoltage, 0);
                            var adoPC = GetBit(highVoltage, 4);
                            var lineDebounceActive = GetBit(highVoltage, 5);
                            var overCurrentDetected = GetBit(highVoltage, 6);
                            if (!lineDebounceActive && this[chan].Connected)
                            {
                                if (_isSignalIntensityEnabled[chan] == false)
                                    ForceFinalizeCall(chan);

                            }
                        }
                        if (datalist.Length >= 9)
                        {
                            var dtmfBuffer = datalist[7];
                            var dtmfCodeMax = datalist[8];
                        }
                    }
                    // A clear enable bit is logged as an uninitialized channel; BeginRecord sends
                    // configuration only to channels in this state.
                    if (((_ctrl.StatusCTR[chan] & _maskCtrlBit[0]) == 0))
                    {
                        _loggerTr.LogInfo(IP, string.Format("{0} -- {1} -- Unnitialized Channel -- {2}", DateTime.Now.ToString("O"), IP, chan));
                    }

                    // Status builds up bit by bit: CTR bit 0 gives Ready, IO bit 0 gives
                    // LineConnected, CTR bit 4 gives Recording. For example, CTR 0x11 with IO 0x01
                    // gives Recording.
                    var status = ChannelStatus.Disabled;
                    // Signal-intensity channels open and close calls here from the recording bit,
                    // not from audio packets.
                    if (_isSignalIntensityEnabled[chan])
                    {
                        var testEnaebled = _ctrl.StatusCTR[chan] & _maskCtrlBit[0];
                        if (testEnaebled > 0)
                        {
                            status = ChannelStatus.Ready;
                            var testlineConnected = _ctrl.StatusIO[chan] & _maskCtrlBit[0];
                            if (testlineConnected > 0)
                            {
                                status = ChannelStatus.LineConnected;
                                var testIsRecialzic = _ctrl.StatusCTR[chan] & _maskCtrlBit[4];
                                if (testIsRecialzic > 0)
                                {
                                    status = ChannelStatus.Recording;
                                    // The first Recording report opens the call; the cleared flag
                                    // stops later reports from opening it again.
                                    if (_channelsOnConnected[chan] && !this[chan].Connected)
                                    {
                                        _channelsOnConnected[chan] = false;
                                        CallEventDb(chan, ChannelEvents.CallBegin);
                                    }
                                    // While recording continues, any pending silence timer is
                                    // dropped and audio saving is marked active.
                                    _noiseEnd[chan] = null;
                                    _stopSavingAudio[chan] = false;

                                }
                                else
                                {
                                    // When the recording bit drops during a Recording call, the
                                    // silence timer starts once.
                                    if (_noiseEnd[chan] == null && this[chan].Status == ChannelStatus.Recording)
                                        _noiseEnd[chan] = DateTime.Now;
                                }
                                // Silence longer than SecsBetweenCalls × 100 ms ends the call. For
                                // example, SecsBetweenCalls 20 gives 2000 ms; a shorter gap leaves
                                // the same call open.
                                if (_noiseEnd[chan] != null && ((DateTime.Now - _noiseEnd[chan].Value).TotalMilliseconds > _channels[chan].SecsBetweenCalls * 100))
                                {
                                    CallEventDb(chan, ChannelEvents.CallFinished);
                                    _loggerTr.LogInfo(IP, string.Format("{0} -- Channel Disconnected SI", DateTime.Now.ToString("O")));
                                    status = ChannelStatus.LineConnected;
                                    _channelsOnConnected[chan] = true;
                                    _noiseEnd[chan] = null;
                                    _stopSavingAudio[chan] = true;
                                }
                            }
                            else if (this[chan].Connected)
                            {
                                // If the line drops during a call, the call closes at once without
                                // waiting for silence, and the device is asked to stop sending
                                // audio.
                                CallEventDb(chan, ChannelEvents.CallFinished);
                                _channelsOnConnected[chan] = true;
                                _noiseEnd[chan] = null;
                                _stopSavingAudio[chan] = true;
                                AskStopSendingAudioPackets(chan);
                            }
                        }
                    }
                    else
                    {


                        // For other channels this only sets the status; the audio path opens and
                        // closes their calls.
                        var testEnaebled = _ctrl.StatusCTR[chan] & _maskCtrlBit[0];
                        if (testEnaebled > 0)
                        {
                            status = ChannelStatus.Ready;
                            var testlineConnected = _ctrl.StatusIO[chan] & _maskCtrlBit[0];
                            if (testlineConnected > 0)
                            {
                                status = ChannelStatus.LineConnected;
                                // Recording also needs StatusIO bit 1 clear. For example, CTR 0x11
                                // with IO 0x01 gives Recording, while IO 0x03 stays LineConnected.
                                var testCarrier = _ctrl.StatusIO[chan] & _maskCtrlBit[1];
                                if (testCarrier == 0)
                                {
                                    status = ChannelStatus.LineConnected;
                                    var testIsRecialzic = _ctrl.StatusCTR[chan] & _maskCtrlBit[4];
                                    if (testIsRecialzic > 0)
                                    {
                                        status = ChannelStatus.Recording;
                                    }
                                }
                            }
                        }
                        // Only status changes are logged, but the status is still pushed below for
                        // every packet.
                        if (this[chan].Status != status)
                        {
                            _loggerTr.LogDriverMessage(IP, string.Format("Channel Status Altered from {0} to {1}", this[chan].Status, status), chan);
                        }

                        if (this[chan].DisconnectionDate > DateTime.Now.AddSeconds(-2)) //indicadore q foi gerado evento DiconnectionDate e saindo do estado connected, para o line debouce funcionar corretamente.
                            _loggerTr.LogDriverMessage(IP, String.Format("Channel Disconnected"), chan, this[chan].DisconnectionDate);
                        if (this[chan].ConnectionDate > DateTime.Now.AddSeconds(-2)) //indicadore q foi gerado evento ConnectionDate e saindo do estado connected, para o line debouce funcionar corretamente.
                            _loggerTr.LogDriverMessage(IP, String.Format("Channel Connected "), chan, this[chan].ConnectionDate);

                    }

                    try
                    {
                        // CallEventUpdateStatus always stores the status and raises
                        // OnStatusChanged, even when the status has not changed.
                        this[chan].CallEventUpdateStatus(status);
                    }
                    catch (Exception ex)
                    {
                        //log erro e continua processamento
                        Logger.Error(ex, $"MG4C.UpdStatus IP: {IP}; Ch: {chan}");
                        OnMessage?.Invoke(
                          string.Format("- {0} - Erro ao atualizar Status. Gravador: \"{1}\" e Canal: {2}.{3}",
                            DateTime.Now, Name, chan, Environment.NewLine));

                    }

                    //habilitar canal se necessario
                    if (_setBinaModeQueue.Any() || _setIntensitySignalRecordingQueue.Any())
                    {
                        // Each status reply sends the command again, so it repeats for as long as
                        // configuration is pending or the channel stays disabled.
                        if (_channels[chan].Enabled) _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelEnable, new List<byte> { (byte)chan });
                    }
                    else if (!_setBinaModeQueue.Any() && !_setIntensitySignalRecordingQueue.Any())
                    {
                        if (!_channels[chan].Enabled) _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelDisable, new List<byte> { (byte)chan });
                    }
                    break;
                // Payload: channel byte, then the DTMF digits. A reply with no digits pauses the
                // poll timer and resets the stored count.
                case MGRequestCommands.ChannelDTMFData:
                    if (datalist.Length == 0) break;
                    chan = datalist[0];
                    var countDtmf = datalist.Length - 1;
                    if (countDtmf < 1)
                    {
                        if (_timerGetDtmf[chan] != null)
                        {
                            _ctrl.StatusDTMF[chan] = 0;
                            // Change(-1, -1) stops the timer without disposing it; the next new
                            // count disposes it and creates a new one.
                            _timerGetDtmf[chan].Change(-1, -1);
                        }
                    }
                    else
                    {
                        // The lock keeps two digit replies on this instance from appending to the
                        // buffer at the same time.
                        lock (this)
                        {
                            var startPos = 1;
                            // Keeps the count bytes after the channel byte; for [2, 5, 7] this
                            // gives channel 2 and digits 5, 7.
                            var dtmfs = datalist.Take(startPos + countDtmf).ToList().GetRange(1, countDtmf);
                            _loggerTr.LogDriverMessage(IP, string.Format("Dtmf Data - Data {0}", dtmfs.Aggregate("",
                           (r, t) => r + " 0x" + Convert.ToString(t, 16)
                            )), chan);
                            _loggerTr.LogInfo(
                                IP,
                                string.Format(
                                        "{3} Dtmf Data IP: {0} Channel {1} - Data {2}",
                                        IP,
                                        chan,
                                        dtmfs.Aggregate("",
                                                        (r, t) => r + " 0x" + Convert.ToString(t, 16)
                                            ),
                                        DateTime.Now.ToString("O")
                                        )
                                );
                            // With StatusIO bit 1 clear, every digit reply is appended. Otherwise
                            // a reply is skipped when its digit string already appears in the
                            // buffer's string, so repeated replies do not double the number.
                            if ((_ctrl.StatusIO[chan] & _maskCtrlBit[1]) == 0)
                            {
                                _dtmfBuffer[chan].AddRange(dtmfs);
                            }
                            else
                            {
                                if (_dtmfBuffer[chan].DtmfToString().IndexOf(dtmfs.DtmfToString(), StringComparison.Ordinal) == -1)
                                {
                                    _dtmfBuffer[chan].AddRange(dtmfs);
                                }
                            }

                            if (!string.IsNullOrWhiteSpace(_dtmfBuffer[chan].DtmfToString()))
                            {
                                Logger.Verbose($"Channel:{_channels[chan].Name} Dtmf: {_dtmfBuffer[chan].DtmfToString()}", "Drive.MG4");
                            }
                        }
                    }
                    break;
                case MGRequestCommands.ChannelEnable:
                    if (datalist.Length == 0) break;
                    chan = datalist[0];
                    _ctrl.StatusCTR[chan] = (byte)(_ctrl.StatusCTR[chan] & ~_mask_Ctrl_Channel_Status_Enabled);

                    break;
                case MGRequestCommands.ChannelDisable:
                    if (datalist.Length == 0) break;
                    chan = datalist[0];
                    _ctrl.StatusCTR[chan] = (byte)(_ctrl.StatusCTR[chan] | _mask_Ctrl_Channel_Status_Enabled);
                    break;
                // The device's reply to a channel mode command removes that channel from the mode
                // queue, so the loop stops resending it.
                case MGRequestCommands.ChannelSetChannelMode:
                    if (datalist.Length == 0) break;
                    chan = datalist[0];
                    for (var i = 0; i < _setIntensitySignalRecordingQueue.Count; i++)
                    {
                        if (_setIntensitySignalRecordingQueue[i].ChannelNumber == chan)
                        {
                            _setIntensitySignalRecordingQueue.Remove(_setIntensitySignalRecordingQueue[i]);
                        }
                    }
                    break;
                // The reply to a parameters command removes every entry with that channel number
                // from the parameters queue.
                case MGRequestCommands.ChannelSetParameters:
                    if (datalist.Length == 0) break;
                    chan = datalist[0];
                    _setBinaModeQueue.RemoveAll(t => t.ChannelNumber == chan);
                    break;
                // The acknowledgement stops the loop from resending the line debounce until the
                // queues are reset.
                case MGRequestCommands.SetLineDebounce:
                    _lineDebounceSeted = true;
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Atende a solicitação de envio de dados dos canais.
    /// </summary>
    private void MxProviderOnChannelDataEvent(IEnumerable<byte> list)
    {
        // Audio packets stamp the proof-of-life time and go to ChannelOnAudioDataEvent; exceptions
        // are discarded so they do not reach the provider.
        try
        {
            DtLastPackgeReceived = DateTime.Now;
            ChannelOnAudioDataEvent(list);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Atende a solicitação de envio das informações de mudança do status da conexão.
    /// </summary>
    private void MxProviderOnConnectionChangeEvent(ConnectionStatus st)
    {
        // Handles the provider's connection states. Calls are closed or kept, configuration is
        // queued again, and operator messages are shown once per outage.
        try
        {
            _loggerTr.LogDriverMessage(IP, string.Format("{0} - {1}", DateTime.Now.ToString("O"), st.ToString()));
            // The "connecting" message is shown only while IsToShowMessageConnected is set, so it
            // appears once per outage rather than on every attempt.
            if (st == ConnectionStatus.Connecting)
            {
                Active = false;
                if (IsToShowMessageConnected)
                {

                    OnMessage?.Invoke(
                          string.Format("- {0} - Iniciando conexão com Gravador \"{1}\".{2}",
                            DateTime.Now, Name, Environment.NewLine));
                }
            }
            // A fresh connection starts with empty provider buffers and a 30 s status grace
            // period, so BeginRecord does not act on stale traffic or a missing status reply.
            if (st == ConnectionStatus.Connected)
            {
                _connectionTime = DateTime.Now;
                if (DataAccess != null)
                    DataAccess.SaveLog("Socket Debug", "Connection Established",
                        string.Format("{1} -- {0}", _mxProvider.ConnectionTries, IP), -1);
                _lastStatusInfo = DateTime.Now.AddSeconds(30);
                _mxProvider.ClearBuffers();
                // After a handled Failure, a connection reset with an outage of 300 ms or less
                // keeps the open calls and only queues configuration again. A longer outage, or
                // any other failure reason, closes every call first. For example, a 250 ms reset
                // keeps calls; a 400 ms reset closes them.
                if (_lastDisconnectionTime != new DateTime())
                {
                    if (_mxProvider.Socket.LastFailureReason == SocketError.ConnectionReset)
                    {

                        var disTimeMs = (DateTime.Now - _lastDisconnectionTime).TotalMilliseconds;
                        SetQueueOfChannelsMissingConfig();
                        if (disTimeMs > 300)
                        {
                            CloseStreams();
                        }
                    }
                    else
                    {
                        SetQueueOfChannelsMissingConfig();
                        CloseStreams();
                    }
                    // MinValue equals the default value, so the next Connected is not treated as a
                    // recovery from this outage.
                    _lastDisconnectionTime = DateTime.MinValue;
                }

                Active = true;
                if (OnConnected != null) OnConnected(this, null);
                if (OnMessage != null)
                {
                    // The "connected" message is shown once; IsToShowMessageConnected stays false
                    // until Disconnect sets it again.
                    LostConnectionMessageShown = false;
                    if (IsToShowMessageConnected)
                    {
                        IsToShowMessageConnected = false;
                        OnMessage(
                            string.Format("- {0} - Gravador \"{1}\" conectado.{2}",
                                          DateTime.Now, Name, Environment.NewLine)
                            );
                    }
                }
            }
            if (st == ConnectionStatus.Failure)
            {
                // Active is cleared below, so repeated Failure reports for one outage are handled
                // only the first time.
                if (!Active) return; //We mus call this event only one time
                // This time decides, on the next Connected, whether the outage was short enough to
                // keep the calls.
                _lastDisconnectionTime = DateTime.Now;
                if (_mxProvider.Failure && DataAccess != null)
                    DataAccess.SaveLog("Socket Debug", "Connection Failure",
                        string.Format("{1} -- {0}", _mxProvider.FailureReason, IP), -1);
                _loggerTr.LogDriverMessage(IP, string.Format("{0} - Failure Reason {1}", DateTime.Now.ToString("O"), _mxProvider.Socket.LastFailureReason));
                _loggerTr.Flush();
                // With Active false, calls that end during the outage leave their channels in the
                // Disconnected status.
                Active = false;

                // OnLostConnection is raised once for each handled failure when there is a
                // subscriber.
                if (OnLostConnection != null)
                {
                    LostConnectionMessageShown = false;
                    IsToShowMessageConnected = true;
                    if (IsToShowMessageConnected)
                    {
                        IsToShowMessageConnected = false;
                        OnLostConnection(this, null);
                    }
                }
            }
            // A clean close ends every call and marks all channels Disconnected. The reset time
            // keeps the next Connected from closing them again.
            if (st == ConnectionStatus.Closed)
            {
                CloseStreams();
                Active = false;
                if (OnDisconnected != null) OnDisconnected(this, null);
                _lastDisconnectionTime = DateTime.MinValue;
            }
        }
        catch (Exception e)
        {
            Logger.Error(e, $"StatusChange.IP {IP}");
        }
    }

    /// <summary>
    /// Registra eventos (Alteração De Status, Dados, Dtmf).
    /// </summary>
    private void CallEventDb(int chan, ChannelEvents ev, byte[] buffer = null, List<byte> tag = null, string text = "", bool estaForaDoGancho = false)
    {
        // Every call event goes through these overloads: non-Data events are logged, the last
        // event is stored for ForceFinalizeCall, and the event is passed to the channel.
        _loggerTr.LogInfo(ev != ChannelEvents.Data, IP, string.Format("{0} -- {1}", DateTime.Now.ToString("O"), ev));
        _lastAudioEvent[chan] = ev;
        this[chan].CallEvent(ev, buffer, tag, text, estaForaDoGancho);
    }

    /// <summary>
    /// Overload for callers that already hold the channel object; the index comes from chan.Index.
    /// </summary>
    private void CallEventDb(IAudioChannel chan, ChannelEvents ev, byte[] buffer = null, List<byte> tag = null, string text = "", bool estaForaDoGancho = false)
    {
        _loggerTr.LogInfo(ev != ChannelEvents.Data, IP, string.Format("{0} -- {1}", DateTime.Now.ToString("O"), ev));
        _lastAudioEvent[chan.Index] = ev;
        chan.CallEvent(ev, buffer, tag, text, estaForaDoGancho);
    }

    /// <summary>
    /// Passes forceUpdate on, which makes a non-signal-intensity CallBegin continue the existing
    /// call record instead of inserting one.
    /// </summary>
    private void CallEventDb(int chan, ChannelEvents ev, bool forceUpdate, byte[] buffer = null, List<byte> tag = null, string text = "", bool estaForaDoGancho = false)
    {
        _loggerTr.LogInfo(ev != ChannelEvents.Data, IP, string.Format("{0} -- {1}", DateTime.Now.ToString("O"), ev));
        _lastAudioEvent[chan] = ev;
        this[chan].CallEvent(ev, forceUpdate, buffer, tag, text, estaForaDoGancho);
    }

    /// <summary>
    /// Channel-object form of the forceUpdate overload.
    /// </summary>
    private void CallEventDb(IAudioChannel chan, ChannelEvents ev, bool forceUpdate, byte[] buffer = null, List<byte> tag = null, string text = "", bool estaForaDoGancho = false)
    {
        _loggerTr.LogInfo(ev != ChannelEvents.Data, IP, string.Format("{0} -- {1}", DateTime.Now.ToString("O"), ev));
        _lastAudioEvent[chan.Index] = ev;
        chan.CallEvent(ev, forceUpdate, buffer, tag, text, estaForaDoGancho);
    }
    #endregion

    /// <summary>
    /// Cria e inicia uma thread para realizar a conexão  e processar as mensagens do provedor.
    /// </summary>
    public void Connect(string ip, int port, CancellationToken token, int timeToTryReconnect = 5, uint keepAliveIntervalValue = 0, uint retryIntervalValue = 0, int pollMicroSencondsValue = 0)
    {
        // Connection order: the DTMF lists are allocated, the firmware version is reset so the
        // loop requests it again, and any old provider is stopped. A new provider is built,
        // optional socket settings are applied, then the loop task, the provider and the watchdog
        // are started.
        ClearDtmfBuffer();
        // With Version null, BeginRecord sends nothing but ConfigFileUpdate until the new
        // connection reports its firmware.
        _firmwareVersion.Version = null;
        _cancellationToken = token;
        IP = ip;
        Port = port;
        Active = false;
        if (_mxProvider != null)
        {
            if (_mxProvider.Socket != null && _mxProvider.Socket.IsRunning)
                _mxProvider.Stop();
            _mxProvider.ClearBuffers();

            Thread.Sleep(150);
        }
        StartMxProvider(IP, Port, _cancellationToken);
        // A zero argument keeps the provider's own keep-alive, retry and poll settings.
        if (keepAliveIntervalValue != 0) _mxProvider.Socket.KeepAliveInterval = keepAliveIntervalValue;
        if (retryIntervalValue != 0) _mxProvider.Socket.KeepAliveRetry = retryIntervalValue;
        if (pollMicroSencondsValue != 0) _mxProvider.Socket.PoolTime = pollMicroSencondsValue;

        _loggerTr = new LoggerTracer(IP);
        // BeginRecord runs on its own long-running task until the token is cancelled; it starts
        // before the provider and waits for Connected before sending anything.
        _taskBeginRec = new Task(BeginRecord, _cancellationToken, TaskCreationOptions.LongRunning);
        _taskBeginRec.Start();
        _mxProvider.Start();
        // The watchdog's first tick comes 5 s after connecting, then every 500 ms.
        _timerWatchDog = new Timer(TimerWatchDogCallBack, _mxProvider, 5000, WatchDogtime);
    }

    /// <summary>
    /// Lida com o retorno da requisição do estado da conexão com o provedor de audio
    /// </summary>
    private bool KeepAliveSocket()
    {
        // Answers the provider's keep-alive check with true every time and records when it was
        // asked.
        _lastKeep = DateTime.Now;
        return true;
    }

    /// <summary>
    /// Builds a provider and attaches all the normal handlers. The handlers attached to the
    /// previous provider stay attached to that object.
    /// </summary>
    private void StartMxProvider(string ip, int port, CancellationToken token)
    {
        _mxProvider = new MXProvider(ip, port, token);
        _mxProvider.ChannelDataEvent += MxProviderOnChannelDataEvent;
        _mxProvider.ControlDataEvent += MxProviderOnControlDataEvent;
        _mxProvider.ConfigDataEvent += MxProviderOnConfigDataEvent;
        _mxProvider.FirmwareDataEvent += MxProviderOnFirmwareDataEvent;
        _mxProvider.ConnectionChangeEvent += MxProviderOnConnectionChangeEvent;
        _mxProvider.ConnectionKeepAlive += KeepAliveSocket;

    }

    /// <summary>
    /// Opens a connection only to send one command. It waits up to 10 s, in 10 ms steps, for
    /// Connected, then sends the optional command and blocks the calling thread until the token is
    /// cancelled.
    /// </summary>
    public void ConnectTest(string ip, int port, CancellationToken token, object mGRequestCommands = null, List<byte> requestData = null)
    {
        _cancellationToken = token;
        IP = ip;
        Port = port;
        Active = false;
        if (_mxProvider != null)
        {
            _mxProvider.Stop();
            Thread.Sleep(150);
        }

        _mxProvider = new MXProvider(IP, Port, token);
        _mxProvider.ChannelDataEvent += MxProviderOnChannelDataEvent;
        _mxProvider.ControlDataEvent += MxProviderOnControlDataEvent;
        _mxProvider.ConfigDataEvent += MxProviderOnConfigDataEvent;
        // In test mode, firmware replies are routed to the config handler, so they also reach
        // OnResponseRequest.
        _mxProvider.FirmwareDataEvent += MxProviderOnConfigDataEvent;
        // The test handler only toggles Active; it does not close calls or show messages.
        _mxProvider.ConnectionChangeEvent += MxProviderTestOnConnectionChangeEvent;

        try
        {
            _mxProvider.Start();

            var timeOut = DateTime.Now.AddSeconds(10);
            while (!_mxProvider.Connected && DateTime.Now < timeOut)
            {
                Thread.Sleep(10);
            }
            if (_mxProvider.Connected)
            {
                BeginTest(mGRequestCommands, requestData);
            }
            else
            {
                // If no connection is made within the 10 s, the provider is stopped and no event
                // is raised.
                _mxProvider.Stop();
            }
        }
        catch (Exception e)
        {
            Active = false;
            Logger.Info($"Gravador \"{Name}\"", "ProviderConnectTest");
            Logger.Error(e, $"ProviderConnectTest.IP {IP}");
            if (OnCantConnect != null) OnCantConnect(this, e);
        }

    }

    private void MxProviderTestOnConnectionChangeEvent(ConnectionStatus st)
    {
        if (st == ConnectionStatus.Connected) Active = true;
        if (st == ConnectionStatus.Closed) Active = false;
    }

    /// <summary>
    /// Registra os eventos que iram capturar mudanças nas configurações do provedor.
    /// </summary>
    public void RegisterMGRequestListener(IProviderConfig config)
    {
        // Commands from the configuration source are forwarded to the device through MGRequest,
        // which drops them while the recorder is not connected.
        if (config != null)
        {
            config.OnConfig += providerConfig_OnSendConfig;
        }
    }
    #endregion

    #region Metodos de Atualização dos Configurações do Provedor;
    /// <summary>
    /// Recupera as configurações do provedor de audio
    /// </summary>
    public void UpdateAppConfig(object sender, EventArgs e)
    {
        // Reads the shared app configuration; a null result leaves every value unchanged. Each
        // channel then applies the configuration and reloads its own database row. If a channel's
        // reload throws, the exception reaches the caller.
        var appConfig = DataAccess.GetAppConfig(true);
        if (appConfig == null) return;
        LeastTimeCall = appConfig.MinimumTimePerRecord;/*busca as configurações do provedor de audio do:*/
        LeastTimeCallForSI = appConfig.MinimumTimePerRecordForSI;
        TimeTriesReconnect = appConfig.TimeTriesReconnect;
        _binaInitialPosition = appConfig.BinaInitialPosition;
        _binaStartByte = appConfig.BinaStartByte;
        _binaEndByte = appConfig.BinaEndByte;
        _binaMin = appConfig.BinaMin;
        _ignoreBinaRules = appConfig.IgnoreRule;
        _lineDebounce = appConfig.LineDebounce;
        foreach (var channel in this)
        {
            channel.UpdateConfig(appConfig);/*e atualiza os canais do mesmo com as configuracoes recuperadas*/
        }
    }

    /// <summary>
    /// With a null configuration, each channel only reloads its own database row and keeps its bina
    /// bytes.
    /// </summary>
    public void UpdateChannelConfig()
    {
        foreach (var channel in this)
        {
            channel.UpdateConfig(null);
        }
    }

    #endregion
    #region Interface

    /// <summary>
    /// It acts as an odject collection
    /// </summary>
    public IEnumerator<IAudioChannel> GetEnumerator()
    {
        // Goes through the indexer, so enumeration creates any channel missing from its slot.
        for (int i = 0; i < ChannelCount; i++)
        {
            yield return this[i];
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    #region Metodos e Eventos

    /// <summary>
    /// Lida com o retorno das solicitações feitas ao provedor.
    /// </summary>
    private void providerConfig_OnSendConfig(MGRequestCommands request, List<byte> data)
    {
        // Config-source requests are queued like any other command.
        MGRequest(request, data);
    }

    /// <summary>
    /// Enfileira a solicitação para envio ao provedor.
    /// </summary>
    private void MGRequest(MGRequestCommands request, List<byte> data = null)
    {
        // Commands are dropped without notice when there is no provider or it is not connected.
        if (_mxProvider != null && _mxProvider.Connected)
            _mxProvider.TcpEnqueueData(request, data);
    }


    /// <summary>
    /// Realiza a desconexão do provedor de audio.
    /// </summary>
    private void Disconnect()
    {
        // Runs when BeginRecord or BeginTest ends. It sets the flags so the next connection shows
        // its message again, stops the provider and closes all calls.
        try
        {
            Active = false;
            IsToShowMessageConnected = true;
            DtLastPackgeReceived = DateTime.MinValue;
            CloseStreamsAndDeviceListeners();
            if (OnDisconnected != null) OnDisconnected(this, null);
        }
        catch (Exception e)
        {
            Logger.Error(e, $"Disconnect.ProviderID {ProviderID}");
        }
    }

    /// <summary>
    /// Stops the provider first so no packet arrives during the cleanup. CallFinished must run
    /// before DeviceClose, because DeviceClose clears the ConnectionDate that CallFinished uses to
    /// update or delete the call record.
    /// </summary>
    private void CloseStreamsAndDeviceListeners()
    {
        //fecha todos os streemas e inclui um registro no bd de desconexão solicitada;
        if (_mxProvider != null) _mxProvider.Stop();
        foreach (var channel in this)
        {
            CallEventDb(channel, ChannelEvents.CallFinished);
        }
        foreach (var channel in this)
        {
            CallEventDb(channel, ChannelEvents.DeviceClose);
        }
        // Queues every channel again, so the next connection resends all settings.
        SetQueueOfChannelsMissingConfig();
        ClearDtmfBuffer();
    }
    /// <summary>
    /// Closes all channels, or only chan when one is given. The audio buffer state is set to idle
    /// (status 2) but keeps its CallID, so the next packet is compared against the last known call
    /// id.
    /// </summary>
    private void CloseStreams(int chan = -1)
    {
        if (chan == -1)
        {
            for (byte i = 0; i < 4; i++)
            {
                var oldId = (_dpaTxBufferData[i] != null) ? _dpaTxBufferData[i].CallID : -1;
                _dpaTxBufferData[i] = new DpaTxBufferData { Channel = i, Status = 2, CallID = (int)oldId };
            }
            // CallFinished comes before DeviceClose for the same reason as in
            // CloseStreamsAndDeviceListeners.
            foreach (var channel in this)
            {
                CallEventDb(channel, ChannelEvents.CallFinished);
            }
            foreach (var channel in this)
            {
                CallEventDb(channel, ChannelEvents.DeviceClose);
            }
            SetQueueOfChannelsMissingConfig();
            ClearDtmfBuffer();
        }
        else
        {
            for (byte i = 0; i < 4; i++)
            {
                if (i == chan)
                {
                    var oldId = (_dpaTxBufferData[i] != null) ? _dpaTxBufferData[i].CallID : -1;
                    _dpaTxBufferData[i] = new DpaTxBufferData { Channel = i, Status = 2, CallID = (int)oldId };
                }
            }
            foreach (var channel in this)
            {
                if (channel.Index == chan) CallEventDb(channel, ChannelEvents.CallFinished);
            }
            foreach (var channel in this)
            {
                if (channel.Index == chan) CallEventDb(channel, ChannelEvents.DeviceClose);
            }
            // Queues only this channel and clears only its DTMF buffer.
            SetQueueOfChannelsMissingConfig(chan);
            ClearDtmfBuffer(chan);
        }
    }
    /// <summary>
    /// Replaces the DTMF lists with new ones for the first ChannelCount channels, or only for chann
    /// when one is given. Exceptions are discarded.
    /// </summary>
    private void ClearDtmfBuffer(int chann = -1)
    {
        try
        {
            for (var i = 0; i < ChannelCount; i++)
            {
                if (chann == -1 || chann == i) _dtmfBuffer[i] = new List<byte>();
            }
        }
        catch (Exception)
        {
        }
    }


    /// <summary>
    /// With -1, every channel is queued for its mode and every non-signal-intensity channel for its
    /// parameters. With a channel number, that channel is added to the queues it is missing from.
    /// Both forms make the loop send at once and resend the line debounce.
    /// </summary>
    private void SetQueueOfChannelsMissingConfig(int chann = -1)
    {
        try
        {
            if (chann == -1)
            {
                // The mode queue is replaced, not merged, so pending acknowledgements for the old
                // list no longer matter.
                _setIntensitySignalRecordingQueue = _channels.ToList();
                _setBinaModeQueue = _channels.Where(t => !t.IntensitySignalRecordingEnabled).ToList();
                _timeToSendChannelsConfig = DateTime.Now;
            }
            else
            {
                if (_setIntensitySignalRecordingQueue == null) _setIntensitySignalRecordingQueue = new List<IAudioChannel>();
                if (_setBinaModeQueue == null) _setBinaModeQueue = new List<IAudioChannel>();

                // Matched by ChannelNumber; if no channel matches, First throws, the exception is
                // discarded, and nothing is queued.
                var ch = _channels.First(t => t.ChannelNumber == chann);
                if (!_setIntensitySignalRecordingQueue.Contains(ch)) _setIntensitySignalRecordingQueue.Add(ch);
                if (!_setBinaModeQueue.Contains(ch) && !_isSignalIntensityEnabled[ch.Index])
                    _setBinaModeQueue.Add(ch);
                _timeToSendChannelsConfig = DateTime.Now;
            }

            _lineDebounceSeted = false;
        }
        catch (Exception)
        {
        }
    }




    private void StartConnection(int timeToTryReconnect = 1)
    {
        if (_mxProvider != null) _mxProvider.Stop();
        _mxProvider = new MXProvider(IP, Port, _cancellationToken);
        _mxProvider.ChannelDataEvent += MxProviderOnChannelDataEvent;
        _mxProvider.ControlDataEvent += MxProviderOnControlDataEvent;
        _mxProvider.ConfigDataEvent += MxProviderOnConfigDataEvent;
        _mxProvider.FirmwareDataEvent += MxProviderOnConfigDataEvent;
        _mxProvider.ConnectionChangeEvent += MxProviderOnConnectionChangeEvent;

        _mxProvider.Start();
        Thread.Sleep(150);
        Active = _mxProvider.Connected;
        if (Active)
        {
            if (OnConnected != null) OnConnected(this, null);
        }
        else
        {
            if (OnCantConnect != null)
                OnCantConnect(this,
                        string.Format("- {0} - Não foi possível se conectar ao Gravador \"{1}\"{2}",
                                        DateTime.Now, Name, Environment.NewLine));
        }
    }

    private void TryReconnect(int timeTryReconnect)
    {
        ConnectOrReconnect = true;
        Active = false;
        ClearDtmfBuffer();
        while (!_mxProvider.Connected && !_cancellationToken.IsCancellationRequested)
        {
            try
            {
                StartConnection(1);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"TryReconn.IP {IP}");
                Logger.SaveLog(
                    $"{DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")} - TryReconn.IP {IP} ", "TryReconnect");
                if (OnReconnect != null && !_cancellationToken.IsCancellationRequested)
                {
                    IsLostConnection = true;
                    IsToShowMessageConnected = true;
                    if (!LostConnectionMessageShown)
                    {
                        LostConnectionMessageShown = true;
                        OnMessage?.Invoke(string.Format("- {0} - A conexão com o Gravador \"{1}\" foi perdida.{2}",
                                        DateTime.Now, Name, Environment.NewLine));
                    }
                    OnReconnect(this, string.Format("- {0} - Tentando reconectar ao Gravador \"{1}\".{2}",
                                        DateTime.Now, Name, Environment.NewLine));
                }
                var timeout = DateTime.Now.AddSeconds(timeTryReconnect);
                while (DateTime.Now < timeout && !_cancellationToken.IsCancellationRequested)
                {
                    Thread.Sleep(10);
                }
                continue;
            }
            if (Active)
            {
                if (OnMessage != null)
                {
                    LostConnectionMessageShown = false;
                    if (IsToShowMessageConnected)
                    {
                        IsToShowMessageConnected = false;
                        OnMessage(
                            string.Format("- {0} - Gravador \"{1}\" conectado.{2}",
                                            DateTime.Now, Name, Environment.NewLine)
                            );
                    }
                }
            }
        }
    }

    private void BeginRecord2()
    {
        int timerBinaMode = 0;
        int timerChannelMode = 0;
        int timerSetParam = 0;
        DateTime timeTryTxtRequest = DateTime.Now.AddSeconds(1);
        DateTime timeTryConfigRequest = DateTime.Now.AddSeconds(1);
        for (byte i = 0; i < 4; i++)
        {
            var oldId = (_dpaTxBufferData[i] != null) ? _dpaTxBufferData[i].CallID : -1;
            _dpaTxBufferData[i] = new DpaTxBufferData { Channel = i, Status = 2, CallID = (int)oldId };
        }
        bool statusRequestedForChannel = false;
        _timeToSendChannelsConfig = DateTime.Now.AddSeconds(500);
        while (!_cancellationToken.IsCancellationRequested)
        {
            _lastLoop = DateTime.Now;
            try
            {

                if (DateTime.Now > timeTryConfigRequest)
                {
                    if (_firmwareVersion.Version == null)
                    {
                        MGRequest(MGRequestCommands.ConfigFileUpdate);
                        continue;
                    }
                    if (_lastStatusInfo != new DateTime())		// tras a data do momento da conexão
                    {
                        if (!statusRequestedForChannel && _lastStatusInfo.AddSeconds(5) < DateTime.Now)
                        {
                            _lastStatusInfo = DateTime.Now.AddSeconds(5);
                            if (!statusRequestedForChannel)
                            {
                                _mxProvider.ClearBuffers();
                                statusRequestedForChannel = true;
                            }
                        }
                        else if (_lastStatusInfo.AddSeconds(10) < DateTime.Now)
                        {
                            _lastStatusInfo = DateTime.Now.AddSeconds(30);
                        }
                        if (_lastStatusInfo.AddSeconds(5) >= DateTime.Now)
                        {
                            statusRequestedForChannel = false;
                        }
                    }


                    if (DateTime.Now > timeTryTxtRequest)
                    {
                        //habilita canais se necessario
                        if (_setBinaModeQueue.Any() || _setIntensitySignalRecordingQueue.Any()) ConfigChannel = true;
                        if (ConfigChannel && !_setBinaModeQueue.Any() && !_setIntensitySignalRecordingQueue.Any())
                        {
                            ConfigChannel = false;
                            for (var i = 0; i < 4; i++)
                            {
                                _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelDisable, new List<byte> { (byte)i });
                            }
                        }

                        //set canais se necessario

                        if (_firmwareVersion.Version >= 1.02 && _firmwareVersion.Version != null)
                        {
                            if (_setIntensitySignalRecordingQueue != null &&
                                                        _setIntensitySignalRecordingQueue.Any())
                            {
                                timerChannelMode++;
                                if (timerChannelMode > 3)
                                {
                                    timerChannelMode = 0;
                                }
                                var arr = new List<IAudioChannel>(_setIntensitySignalRecordingQueue);
                                foreach (var iAudioChannel in arr)
                                {
                                    var ch = iAudioChannel;
                                    if ((_ctrl.StatusCTR[ch.ChannelNumber] & 0x01) != 0) continue;
                                    if (ch.IntensitySignalRecordingEnabled)
                                    {
                                        var l = new List<byte> { Convert.ToByte(ch.ChannelNumber), 0x02, (byte)ch.NoiseLevel, (byte)ch.TimeSilence };
                                        _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelSetChannelMode, l);
                                    }
                                    else
                                    {
                                        var l = new List<byte> { Convert.ToByte(ch.ChannelNumber), 0x01, (byte)ch.NoiseLevel, (byte)ch.TimeSilence };
                                        _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelSetChannelMode, l);

                                    }
                                    Thread.Sleep(200);
                                }
                            }
                            else
                            {
                                timerChannelMode = 0;
                            }
                        }
                        else
                        {
                            _setIntensitySignalRecordingQueue.Clear();
                        }
                        if (_firmwareVersion.Version >= 2.00 && _firmwareVersion.Version != null)
                        {
                            if (_setBinaModeQueue != null)
                            {
                                var arr = new List<IAudioChannel>(_setBinaModeQueue);
                                arr.RemoveAll(t => t.IntensitySignalRecordingEnabled);
                                if (arr.Any())
                                {
                                    foreach (var iAudioChannel in arr)
                                    {
                                        var ch = iAudioChannel;
                                        if ((_ctrl.StatusCTR[ch.ChannelNumber] & 0x01) != 0) continue;
                                        if (ch.IntensitySignalRecordingEnabled) continue;
                                        if (timerBinaMode >= 24)
                                        {
                                            _loggerTr.LogDriverMessage(IP, "Failure On Set Bina -- Sending Reset");
                                            timerBinaMode = 0;
                                            break;
                                        }
                                        var l = new List<byte> { Convert.ToByte(ch.ChannelNumber), (byte)ch.BinaMode, (byte)ch.RxGainLevel };
                                        _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelSetParameters, l);
                                        Thread.Sleep(200);
                                        timerBinaMode++;
                                    }
                                }
                                else
                                {
                                    timerBinaMode = 0;
                                }
                            }
                        }
                        else
                        {
                            _setBinaModeQueue.Clear();
                        }
                        if (HasLineDebounce(_firmwareVersion))
                        {
                            if (!_lineDebounceSeted)
                            {
                                var param = new List<byte>();
                                param.Add(BitConverter.GetBytes(_lineDebounce)[1]);
                                param.Add(BitConverter.GetBytes(_lineDebounce)[0]);
                                _mxProvider.TcpEnqueueData(MGRequestCommands.SetLineDebounce, param);
                            }
                        }

                        if (_setBinaModeQueue.Any() || _setIntensitySignalRecordingQueue.Any()) ConfigChannel = true;
                        if (ConfigChannel && !_setBinaModeQueue.Any() && !_setIntensitySignalRecordingQueue.Any())
                        {
                            ConfigChannel = false;
                            for (var i = 0; i < 4; i++)
                            {
                                _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelDisable, new List<byte> { (byte)i });
                            }
                        }


                        //enable canais se necessario
                        for (byte i = 0; i < 4; i++)
                        {
                            if ((_ctrl.StatusCTR[i] & 0x01) == 0)
                            {
                                if (_setIntensitySignalRecordingQueue.Any() || _setBinaModeQueue.Any()) continue;
                                if (timerSetParam >= 24)
                                {
                                    _loggerTr.LogDriverMessage(IP, "Failure On Enable Channel -- Sending Reset");
                                    timerSetParam = 0;
                                    break;
                                }
                                var l = new List<byte> { i };
                                _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelDisable, l);
                                Thread.Sleep(50);
                                timerSetParam++;
                            }
                            else
                            {
                                timerSetParam = 0;
                            }

                            if (_dtmfTimer[i] != new DateTime() && _dtmfTimer[i] < DateTime.Now && _ctrl.StatusDTMF[i] > 0)
                            {
                                var l = new List<byte> { i };
                                _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelDTMFData, l);
                                _ctrl.StatusDTMF[i] = 0;
                                _loggerTr.LogDriverMessage(IP, "Dtmf Requested", i);
                            }
                            if (_dtmfBuffer[i].Count > 0)
                            {
                                _channels[i].DtmfDate = _dtmfReceivedTime[i];
                                UpdateCallDtmf(i);
                            }
                        }

                        for (byte i = 0; i < 4; i++)
                        {
                            var l1 = new List<byte> { i };
                            _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelStatus, l1);
                        }
                    }
                    else
                    {

                        MGRequest(MGRequestCommands.ConfigFileUpdate);
                    }
                }
                Thread.Sleep(100);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"BeginRecord.IP {IP}");
                ClearDtmfBuffer();
                SetQueueOfChannelsMissingConfig();
            }
        }
        Disconnect();
        if (_timerWatchDog != null) _timerWatchDog.Dispose();
    }

    /// <summary>
    /// The recorder's main loop, run on _taskBeginRec. Every 100 ms it checks how fresh the status
    /// replies are. Once a second while connected it sends pending configuration, flushes DTMF
    /// digits and polls the status of channels 0–3. It ends when the token is cancelled.
    /// </summary>
    private void BeginRecord()
    {
        int timerBinaMode = 0;
        int timerChannelMode = 0;
        int timerSetParam = 0;
        // All four audio slots start idle, so the first active status in an audio packet opens a
        // call.
        for (byte i = 0; i < 4; i++)
        {
            _dpaTxBufferData[i] = new DpaTxBufferData { Channel = i, Status = 2 };
        }
        bool statusRequestedForChannel = false;
        // The first configuration round runs about 1 s after the loop starts.
        _timeToSendChannelsConfig = DateTime.Now.AddSeconds(1);
        while (!_cancellationToken.IsCancellationRequested)
        {
            // The watchdog uses this stamp to tell a live loop from a stalled one.
            _lastLoop = DateTime.Now;
            try
            {

                // When more than 5 s pass with no status reply, the provider buffers are cleared
                // and the mark moves 5 s ahead. While replies stay missing, this repeats every 10
                // s. After connect the mark starts 30 s ahead, so the first clearing can come 35 s
                // later.
                if (_lastStatusInfo != new DateTime())
                {
                    if (!statusRequestedForChannel && _lastStatusInfo.AddSeconds(5) < DateTime.Now)
                    {
                        _lastStatusInfo = DateTime.Now.AddSeconds(5);
                        if (!statusRequestedForChannel)
                        {
                            _mxProvider.ClearBuffers();
                            statusRequestedForChannel = true;
                        }
                    }
                    else if (_lastStatusInfo.AddSeconds(10) < DateTime.Now)
                    {
                        _lastStatusInfo = DateTime.Now.AddSeconds(30);
                    }
                    if (_lastStatusInfo.AddSeconds(5) >= DateTime.Now)
                    {
                        statusRequestedForChannel = false;
                    }
                }


                // The round runs at most once per second, and only while the socket is connected.
                if (DateTime.Now > _timeToSendChannelsConfig && _mxProvider.Connected)
                {
                    _timeToSendChannelsConfig = DateTime.Now.AddSeconds(1);

                    // Until the firmware version is known, each round only requests
                    // ConfigFileUpdate.
                    if (_firmwareVersion.Version != null)
                    {
                        // Channel mode is sent only to firmware 1.02 or later. On older firmware
                        // the queue is emptied, so it never holds back the enable step below.
                        if (_firmwareVersion.Version >= 1.02)
                        {
                            if (_setIntensitySignalRecordingQueue != null &&
                            _setIntensitySignalRecordingQueue.Any())
                            {
                                timerChannelMode++;
                                if (timerChannelMode > 3)
                                {
                                    timerChannelMode = 0;
                                }
                                // Iterates a copy, because the control handler removes queue
                                // entries while the device replies.
                                var arr = new List<IAudioChannel>(_setIntensitySignalRecordingQueue);
                                foreach (var iAudioChannel in arr)
                                {
                                    var ch = iAudioChannel;
                                    // Only channels whose StatusCTR bit 0 is clear, those logged
                                    // as uninitialized, get the command.
                                    if ((_ctrl.StatusCTR[ch.ChannelNumber] & 0x01) != 0) continue;
                                    // Mode 0x02 is sent for signal intensity and 0x01 otherwise,
                                    // as [channel, mode, noise level, silence time], each cast to
                                    // a byte. For example, channel 1 with signal intensity, noise
                                    // 20 and silence 5 sends [1, 2, 20, 5]; the default -1 values
                                    // become 255.
                                    if (ch.IntensitySignalRecordingEnabled)
                                    {
                                        var l = new List<byte> { Convert.ToByte(ch.ChannelNumber), 0x02, (byte)ch.NoiseLevel, (byte)ch.TimeSilence };
                                        _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelSetChannelMode, l);
                                    }
                                    else
                                    {
                                        var l = new List<byte> { Convert.ToByte(ch.ChannelNumber), 0x01, (byte)ch.NoiseLevel, (byte)ch.TimeSilence };
                                        _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelSetChannelMode, l);

                                    }
                                    // A 200 ms pause follows each channel, so a full queue holds
                                    // the loop for about 800 ms.
                                    Thread.Sleep(200);
                                }
                            }
                            else
                            {
                                timerChannelMode = 0;
                            }
                        }
                        else
                        {
                            _setIntensitySignalRecordingQueue.Clear();
                        }
                        // Mode and gain parameters need firmware 2 or later; on older firmware the
                        // queue is emptied. Signal-intensity channels are removed from the copy
                        // before sending.
                        if (_firmwareVersion.Version >= 2)
                        {
                            if (_setBinaModeQueue != null)
                            {
                                var arr = new List<IAudioChannel>(_setBinaModeQueue);
                                arr.RemoveAll(t => t.IntensitySignalRecordingEnabled);
                                if (arr.Any())
                                {
                                    foreach (var iAudioChannel in arr)
                                    {
                                        var ch = iAudioChannel;
                                        if (ch.IntensitySignalRecordingEnabled) continue;
                                        // The counter counts sends across rounds and resets when
                                        // nothing is pending. With four channels never
                                        // acknowledged, it reaches 24 after six rounds, and the
                                        // seventh round logs the failure and starts counting
                                        // again.
                                        if (timerBinaMode >= 24)
                                        {
                                            _loggerTr.LogDriverMessage(IP, "Failure On Set Bina -- Sending Reset");
                                            timerBinaMode = 0;
                                            break;
                                        }
                                        // Payload [channel, bina mode, RX gain]. The decimal gain
                                        // is truncated, so 3.7 sends 3. A gain outside 0–255
                                        // throws OverflowException, which the loop's catch handles
                                        // by queueing every channel again.
                                        var l = new List<byte> { Convert.ToByte(ch.ChannelNumber), (byte)ch.BinaMode, (byte)ch.RxGainLevel };
                                        _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelSetParameters, l);
                                        Thread.Sleep(200);
                                        timerBinaMode++;
                                    }
                                }
                                else
                                {
                                    timerBinaMode = 0;
                                }
                            }
                        }
                        else
                        {
                            _setBinaModeQueue.Clear();
                        }

                        // The debounce is resent every round until the device acknowledges it.
                        if (HasLineDebounce(_firmwareVersion))
                        {
                            if (!_lineDebounceSeted)
                            {
                                // Sends the low 16 bits high byte first on a little-endian host:
                                // 100 gives [0x00, 0x64] and 300 gives [0x01, 0x2C]. Higher bits
                                // are not sent.
                                var param = new List<byte>();
                                param.Add(BitConverter.GetBytes(_lineDebounce)[1]);
                                param.Add(BitConverter.GetBytes(_lineDebounce)[0]);
                                _mxProvider.TcpEnqueueData(MGRequestCommands.SetLineDebounce, param);
                            }
                        }

                        //habilita canais se necessario
                        if (_setBinaModeQueue.Any() || _setIntensitySignalRecordingQueue.Any()) ConfigChannel = true;
                        // After both queues have drained, ChannelDisable is sent once to channels
                        // 0–3, and the flag stops the burst from repeating.
                        if (ConfigChannel && !_setBinaModeQueue.Any() && !_setIntensitySignalRecordingQueue.Any())
                        {
                            ConfigChannel = false;
                            for (var i = 0; i < 4; i++)
                            {
                                _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelDisable, new List<byte> { (byte)i });
                            }
                        }


                        //enable canais se necessario
                        for (byte i = 0; i < 4; i++)
                        {
                            // Once no configuration is pending, each channel whose StatusCTR bit 0
                            // is clear gets a ChannelDisable, 50 ms apart. After 24 such sends
                            // across rounds, the failure is logged and the count starts over.
                            if ((_ctrl.StatusCTR[i] & 0x01) == 0)
                            {
                                if (_setIntensitySignalRecordingQueue.Any() || _setBinaModeQueue.Any()) continue;
                                if (timerSetParam >= 24)
                                {
                                    _loggerTr.LogDriverMessage(IP, "Failure On Enable Channel -- Sending Reset");
                                    timerSetParam = 0;
                                    break;
                                }
                                var l = new List<byte> { i };
                                _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelDisable, l);
                                Thread.Sleep(50);
                                timerSetParam++;
                            }
                            else
                            {
                                timerSetParam = 0;
                            }

                            if (_dtmfTimer[i] != new DateTime() && _dtmfTimer[i] < DateTime.Now && _ctrl.StatusDTMF[i] > 0)
                            {
                                var l = new List<byte> { i };
                                _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelDTMFData, l);
                                _ctrl.StatusDTMF[i] = 0;
                                _loggerTr.LogDriverMessage(IP, "Dtmf Requested", i);
                            }
                            // Digits still buffered, for example from a reply that came while the
                            // channel was idle, are sent with the burst's first-arrival time as
                            // DtmfDate.
                            if (_dtmfBuffer[i].Count > 0)
                            {
                                _channels[i].DtmfDate = _dtmfReceivedTime[i];
                                UpdateCallDtmf(i);
                            }
                        }

                        // Asks every channel for its status in each round; the replies feed the
                        // ChannelStatus case and the staleness check.
                        for (byte i = 0; i < 4; i++)
                        {
                            var l1 = new List<byte> { i };
                            _mxProvider.TcpEnqueueData(MGRequestCommands.ChannelStatus, l1);
                        }
                    }
                    else
                    {
                        MGRequest(MGRequestCommands.ConfigFileUpdate);
                    }
                }
                // The 100 ms pause limits how often the staleness check runs between configuration
                // rounds.
                Thread.Sleep(100);
            }
            catch (Exception e)
            {
                // After any error the DTMF buffers are cleared and every channel is queued again,
                // so the next round resends all settings.
                Logger.Error(e, $"BeginRecord.IP {IP}");
                ClearDtmfBuffer();
                SetQueueOfChannelsMissingConfig();
            }
        }
        // After cancellation, queued commands are dropped, all calls are closed through
        // Disconnect, and the watchdog and DTMF poll timers are stopped.
        _mxProvider.ClearBuffers();
        Disconnect();
        if (_timerWatchDog != null) _timerWatchDog.Dispose();
        for (var i = 0; i < _timerGetDtmf.Length; i++)
        {
            if (_timerGetDtmf[i] != null) _timerGetDtmf[i].Dispose();
            _timerGetDtmf[i] = null;
        }
    }

    /// <summary>
    /// Sends a channel's buffered digits to it as DeviceData, then empties the buffer and resets
    /// the burst times. The off-hook argument is true when StatusIO bit 1 is clear. A per-channel
    /// semaphore keeps the socket thread and the loop from sending the same digits twice.
    /// </summary>
    private void UpdateCallDtmf(int channel)
    {
        var acquired = false;
        try
        {
            if (channel >= 4) return;
            if (_smDtmf[channel] == null) _smDtmf[channel] = new SemaphoreSlim(1);
            acquired = _smDtmf[channel].Wait(300);
            if (!acquired) return;
            lock (this)
            {
                CallEventDb(channel, ChannelEvents.DeviceData, null, _dtmfBuffer[channel], "", ((_ctrl.StatusIO[channel] & _maskCtrlBit[1]) == 0));
                _dtmfBuffer[channel].Clear();
            }
            _dtmfTimer[channel] = DateTime.MinValue;
            _dtmfReceivedTime[channel] = DateTime.MinValue;
        }
        catch (Exception)
        {
        }
        finally
        {
            if (acquired) _smDtmf[channel].Release();
        }

    }

    private void ChannelOnAudioDataEvent(IEnumerable<byte> list)
    {
        try
        {
            // Status, call id, packet id and last-audio time are copied before parsing, because
            // DpaTxBuffer overwrites them. The changes between the copies and the new values
            // decide whether calls open or close.
            var oldStatus = new int[_dpaTxBufferData.Length];
            for (var i = 0; i < oldStatus.Length; i++)
                oldStatus[i] = _dpaTxBufferData[i].Status;

            var oldCallId = new int[_dpaTxBufferData.Length];
            for (var i = 0; i < oldCallId.Length; i++)
                oldCallId[i] = _dpaTxBufferData[i].CallID;

            // A channel that has never received audio uses now, so its measured gap is zero.
            var lastAudioInformationNotSetted = new DateTime[4];
            for (var i = 0; i < lastAudioInformationNotSetted.Length; i++)
                lastAudioInformationNotSetted[i] = _lastAudioInformation[i] != new DateTime() ? _lastAudioInformation[i] : DateTime.Now;

            var oldPackageId = new int[_dpaTxBufferData.Length];
            for (var i = 0; i < oldPackageId.Length; i++)
                oldPackageId[i] = _dpaTxBufferData[i].PacketID;
            var packet = list.ToArray();
            // Parses the packet into the four _dpaTxBufferData slots.
            DpaTxBuffer(packet);

            // Each Channel
            for (var i = 0; i < 4; i++)
            {
                var chan = _dpaTxBufferData[i];

                // A packet id other than the previous one plus one logs the difference. For
                // example, 10 followed by 13 logs 3.
                if (oldPackageId[i] + 1 != chan.PacketID)
                {
                    var countLost = chan.PacketID - oldPackageId[i];
                    _loggerTr.LogInfo(String.Format("Missing Data Packets {0}", countLost));
                }
                // Resets the watchdog's silence timer for every slot, whether or not it was in
                // this packet.
                _lastAudioInformation[i] = DateTime.Now;


                var cbfin = false;
                var secsBetweenCalls = this[i].SecsBetweenCalls > 0 ? this[i].SecsBetweenCalls * 200 : 200;
                var timeConnected = Convert.ToInt32((DateTime.Now - lastAudioInformationNotSetted[i]).TotalMilliseconds);

                // On firmware with call ids, for non-signal-intensity channels, a new call id
                // after a known one ends the old call if it was active. The slot is then marked
                // idle, so the code below opens a new call. For example, an active call with id 7
                // followed by a packet with id 8 and status 1 gives CallFinished, then CallBegin.
                if (HasCallID(_firmwareVersion) && !_isSignalIntensityEnabled[i])
                {
                    if (oldCallId[i] != _dpaTxBufferData[i].CallID)
                    {
                        if (oldCallId[i] != -1)
                        {
                            if (oldStatus[i] == 1 || oldStatus[i] == 3)
                            {
                                CallEventDb(i, ChannelEvents.CallFinished);
                                oldStatus[i] = 2;
                                this[i].DisconnectionDate = lastAudioInformationNotSetted[i];
                            }
                        }
                    }
                    else
                    {
                        // An unchanged call id sets cbfin, which makes the CallBegin below
                        // continue the channel's existing record instead of inserting a new one.
                        cbfin = true;
                    }
                }

                if (!_isSignalIntensityEnabled[i])
                {
                    if (_dpaTxBufferData[i].Status.Equals((byte)1) || _dpaTxBufferData[i].Status.Equals((byte)3))
                    {
                        if (oldStatus[i].Equals(1) || oldStatus[i].Equals(3))
                        {
                            // The device still reports a call, but the channel already closed it,
                            // for example through the watchdog. The slot is treated as idle, so
                            // the next block opens the call again.
                            if (!this[i].Connected)
                            {
                                this[i].DisconnectionDate = lastAudioInformationNotSetted[i];
                                oldStatus[i] = 2;
                            }
                        }
                    }
                }

                if (_dpaTxBufferData[i].Status.Equals((byte)1) || _dpaTxBufferData[i].Status.Equals((byte)3))
                {
                    if (oldStatus[i] != _dpaTxBufferData[i].Status)
                    {
                        // A call opens only on a change from idle (2) to active; a change between
                        // 1 and 3 does not open one. Pending digits are sent first so they reach
                        // the channel before the call starts.
                        if (oldStatus[i] == 2)
                        {
                            if (_dtmfBuffer[i].Any()) UpdateCallDtmf(i);

                            CallEventDb(i, ChannelEvents.CallBegin, cbfin);
                            _loggerTr.LogInfo(IP, string.Format("{0} -- {1} -- Record Begin Channel {2}", DateTime.Now.ToString("O"), IP, i));
                        }
                    }

                    // Audio reaches the channel in chunks of more than 4096 bytes. For example,
                    // 4000 buffered bytes plus 200 new ones forwards all 4200 bytes and empties
                    // the buffer.
                    if (_dpaTxBufferData[i].DataLength > 4096)
                    {
                        var data = _dpaTxBufferData[i].Data.Take(_dpaTxBufferData[i].DataLength).ToArray();
                        _dpaTxBufferData[i].DataLength = 0;
                        CallEventDb(i, ChannelEvents.Data, cbfin, data);
                    }
                }
                else if (_dpaTxBufferData[i].Status.Equals((byte)2))
                {
                    // A change from active to idle takes the rest of the buffered audio and ends
                    // the call. Signal-intensity channels, whose calls close through status
                    // packets, only ask the device to stop sending audio.
                    if (oldStatus[i] == 1 || oldStatus[i] == 3)
                    {
                        var data = _dpaTxBufferData[i].Data.Take(_dpaTxBufferData[i].DataLength).ToArray();
                        _dpaTxBufferData[i].DataLength = 0;

                        //enviado dpois pois o provedor pode enviar Dtmf e CallfinisheD;
                        if (_dtmfBuffer[i] != null && _dtmfBuffer[i].Any())
                        {
                            Logger.Verbose($"DTMF; IP {IP}; Ch {i}; On Disconnect. Clear Buffer: \"{_dtmfBuffer[i].DtmfToLog()}\"", "MG4C");
                            UpdateCallDtmf(i);
                        }


                        if (this[i].IntensitySignalRecordingEnabled == false)
                        {
                            CallEventDb(i, ChannelEvents.CallFinished, data);
                            _loggerTr.LogInfo(IP, string.Format("{0} -- Record Disconnect Channel {1}", DateTime.Now.ToString("O"), i));
                        }
                        else
                        {
                            // The stop request is sent once, and the flag is cleared so later idle
                            // changes do not resend it until the status path sets it again.
                            if (_stopSavingAudio[i])
                            {
                                AskStopSendingAudioPackets(i);
                                _stopSavingAudio[i] = false;
                                _loggerTr.LogInfo(IP, string.Format("{0} -- Signal Stop Reset {1}", DateTime.Now.ToString("O"), i));
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, IP);
        }
    }

    /// <summary>
    /// Sends the optional command only when it really is an MGRequestCommands value; null or any
    /// other type just waits. It then blocks in 10 ms steps until cancellation and disconnects.
    /// </summary>
    private void BeginTest(object mGRequestCommands = null, List<byte> requestData = null)
    {
        if (!_mxProvider.Connected) return;
        try
        {
            if (mGRequestCommands is MGRequestCommands)
            {
                MGRequest((MGRequestCommands)mGRequestCommands, requestData);
            }
            while (!_cancellationToken.IsCancellationRequested)
            {
                Thread.Sleep(10);
            }
            Disconnect();
        }
        catch (Exception e)
        {
            Active = false;
            Logger.Error(e, $"BeginTest.IP {IP}");
            if (OnCantConnect != null) OnCantConnect(this, null);
        }
    }

    /// <summary>
    /// Call ids are carried by firmware 1.091 to 2 inclusive, and by 2.091 or later except exactly
    /// 2.14. For example, 1.5 and 2.2 give true; 1.05, 2.05 and 2.14 give false; a null version
    /// gives false.
    /// </summary>
    private bool HasCallID(FirmwareVersion firmwareVersion)
    {
        return (firmwareVersion != null && firmwareVersion.Version >= 1.091 && firmwareVersion.Version <= 2) || (firmwareVersion?.Version >= 2.091 && firmwareVersion?.Version != 2.14);
    }

    /// <summary>
    /// Same ranges as HasCallID but starting at 1.0914 and 2.0914, so 1.091 has call ids but no
    /// line debounce.
    /// </summary>
    private bool HasLineDebounce(FirmwareVersion firmwareVersion)
    {
        return (firmwareVersion != null && firmwareVersion.Version >= 1.0914 && firmwareVersion.Version <= 2) || (firmwareVersion?.Version >= 2.0914 && firmwareVersion?.Version != 2.14);
    }
    /// <summary>
    /// Same version ranges as HasCallID; it decides whether status packets carry the flag byte at
    /// index 6.
    /// </summary>
    private bool IsNewControlProtocol(FirmwareVersion firmwareVersion)
    {
        return (firmwareVersion != null && firmwareVersion.Version >= 1.091 && firmwareVersion.Version <= 2) || (firmwareVersion?.Version >= 2.091 && firmwareVersion?.Version != 2.14);
    }

    /// <summary>
    /// Tests one bit; for example, GetBit(0x20, 5) is true and GetBit(0x20, 4) is false.
    /// </summary>
    private bool GetBit(int data, int bit)
    {
        return (data & (1 << bit)) != 0;
    }

    private void DpaTxBuffer(byte[] data)
    {
        // Each record carries one extra call-id byte when the firmware supports call ids.
        int callIdIfConfigured = HasCallID(_firmwareVersion) ? 1 : 0;
        // Packets shorter than the 5-byte header change nothing.
        if (data == null || data.Length < 5) return;
        // Bytes 1–4 are a big-endian packet id; for example, 00 00 01 02 gives 258.
        var _lastPackId = data[1] << 24 | data[2] << 16 | data[3] << 8 | data[4];
        // Byte 0 is the number of channel records and must be 4 or less. Record i fills slot i,
        // whatever its channel byte says.
        if (data[0] <= 4)
        {
            // Each record: channel at idx, status at idx+1, optional call id at idx+2, then the
            // length byte and the audio bytes. Without call ids, the first record's length is at 7
            // and its audio starts at 8.
            var idx = 5;
            for (var i = 0; i < data[0]; i++)
            {
                // Parsing stops at the first record whose header does not fit in the packet;
                // earlier records are kept.
                if (idx + 3 + callIdIfConfigured > data.Length) break;
                var datalength = data[idx + 2 + callIdIfConfigured];
                _dpaTxBufferData[i].PacketID = _lastPackId;

                if (!((data[idx + 1]) == 0))
                {
                    if (data[idx + 1] == 1 || data[idx + 1] == 3)
                    {
                        // A slot moving from idle to active restarts its buffer at zero, so the
                        // new call does not start with the previous call's audio.
                        if (_dpaTxBufferData[i].Status == 2)
                            _dpaTxBufferData[i].DataLength = 0;
                        // Audio is copied only if the buffer has room and the packet holds all the
                        // bytes its length claims; otherwise the chunk is dropped, but the status
                        // is still updated.
                        if ((_dpaTxBufferData[i].Data.Length - _dpaTxBufferData[i].DataLength) >= (datalength) &&
                            idx + 3 + callIdIfConfigured + datalength <= data.Length)

                        {
                            Array.ConstrainedCopy(data, idx + 3 + callIdIfConfigured, _dpaTxBufferData[i].Data, _dpaTxBufferData[i].DataLength, datalength);
                            _dpaTxBufferData[i].DataLength = _dpaTxBufferData[i].DataLength + datalength;
                        }
                    }
                }

                // Channel and status are stored for every record, including status 0, which adds
                // no audio.
                _dpaTxBufferData[i].Channel = data[idx];
                _dpaTxBufferData[i].Status = data[idx + 1];

                if (callIdIfConfigured != 0)
                {
                    if (data[idx + 2] != _dpaTxBufferData[i].CallID)
                    {
                        _dpaTxBufferData[i].CallID = data[idx + 2];
                    }
                }

                // Firmware built before the cutoff date uses a fixed record size: (packet length −
                // 5) / record count. For example, a 341-byte packet with 2 records gives 168 bytes
                // per record.
                if (_firmwareVersion.Date < new DateTime(2011, 3, 24))
                {
                    int addNumber = (data.Length - 5) / data[0];
                    idx = idx + addNumber;
                }
                else
                {
                    // Newer firmware moves to the next record by its own size: 3 header bytes, the
                    // call-id byte if present, and the audio length. For example, two 160-byte
                    // records without call ids start at 5 and 168.
                    idx = idx + 3 + datalength + callIdIfConfigured;
                }
            }
        }
    }
    #endregion


    /// <summary>
    /// Sends SaveIntensitySignal for the channel and records when it was requested.
    /// </summary>
    private void AskStopSendingAudioPackets(int channel)
    {
        var idList = new List<byte> { (byte)channel };
        _mxProvider.TcpEnqueueData(MGRequestCommands.SaveIntensitySignal, idList);
        _requestedStopRecording[channel] = DateTime.Now;
    }

    /// <summary>
    /// One recorder channel: its settings, its current call's database record and its caller-ID
    /// digits. MG4C changes it only through CallEvent and CallEventUpdateStatus. ConnectionDate and
    /// DisconnectionDate let a reconnection within SecsBetweenCalls × 100 ms continue the same
    /// call.
    /// </summary>
    private class Channel : IAudioChannel
    {
        private const int MaxDtmf = 50;
        private bool _ignoreBinaRule;
        private AppConfig appConfig;
        private bool _addNewCallOnDb;

        /// <summary>
        /// Markers passed to CountBina when a call starts; UpdateConfig replaces them with the app
        /// configuration's values.
        /// </summary>
        private byte _binaStartByte = 13;
        private byte _binaEndByte = 15;
        /// <summary>
        /// Id returned by the last InsertCall, or 0 after CallFinished; DeviceData uses it to read
        /// the current call's identifier.
        /// </summary>
        private int _callId = 0;
        /// <summary>
        /// This channel's own tracer, created with an empty name.
        /// </summary>
        private LoggerTracer _trcLogger = new LoggerTracer("");

        private IDAL DataAccess { get; set; }
        public IAudioProvider Provider { get; private set; }
        public int FenbeVoID { get; private set; }
        public int ChannelID { get; private set; }
        public int ChannelNumber { get; private set; }
        public int Index { get; private set; }
        public string Name { get; private set; }
        public string Number { get; private set; }
        public bool Enabled { get; private set; }
        /// <summary>
        /// True from CallBegin until CallFinished; Data events arriving while it is false start a
        /// call instead of delivering audio.
        /// </summary>
        public bool Connected { get; set; }
        public CallType CallType { get; private set; }
        /// <summary>
        /// True when the last CallBegin inserted a new record, and again after CallFinished; false
        /// when CallBegin continued an existing record.
        /// </summary>
        public bool NewCall { get; set; }
        public bool ShowNameOrNumber { get; private set; }
        /// <summary>
        /// Compared as SecsBetweenCalls × 100 milliseconds, so a value of 10 merges reconnections
        /// up to 1000 ms apart into one call.
        /// </summary>
        public short SecsBetweenCalls { get; private set; }
        public BinaModeOptions BinaMode { get; private set; }
        /// <summary>
        /// The channel's own setting, which UpdateConfig refreshes; MG4C reads it when it queues
        /// and sends configuration.
        /// </summary>
        public bool IntensitySignalRecordingEnabled { get; private set; }
        public int TimeSilence { get; private set; }
        public int NoiseLevel { get; private set; }
        public decimal RxGainLevel { get; private set; }
        public ChannelStatus Status { get; private set; }
        public DateTime DtmfDate { get; set; }
        /// <summary>
        /// Start of the current call; MinValue when there is no call. Database updates and deletes
        /// find the call record by this time.
        /// </summary>
        public DateTime ConnectionDate { get; private set; }
        /// <summary>
        /// End of the last call; CallBegin compares it with now to decide between a new call and
        /// continuing the previous one.
        /// </summary>
        public DateTime DisconnectionDate { get; set; }
        public List<byte> Dtmf { get; private set; }

        public event ChannelDataEventHandler OnData;
        public event ChannelDtmfEventHandler OnDtmf;
        public event ChannelConnectedEventHandler OnConnect;
        public event ChannelDisconnectedEventHandler OnDisconnect;
        public event ChannelStatusEventHandler OnStatusChanged;

        /// <summary>
        /// Ids default to -1 for channels the indexer creates. Name and Number stay null when the
        /// given text is empty.
        /// </summary>
        public Channel(IDAL dataAccess, IAudioProvider provider, int index, string name = null, string number = null, bool showNameOrNumber = false, short secsBetweenCalls = 0, int fenbeVoId = -1, int channelId = -1, int channel = -1, bool enabled = true, BinaModeOptions binaMode = BinaModeOptions.Auto, bool intensitySignalEnabled = false, int timeSilence = -1, int identityLevel = -1, decimal rxGainLevel = 0m)
        {
            DataAccess = dataAccess;
            // Reads the app configuration once for this channel; CallEvent reads
            // BinaShowOnlyBinaDigits again for each DeviceData event.
            appConfig = DataAccess.GetAppConfig(true);
            Provider = provider;
            Index = index;
            FenbeVoID = fenbeVoId;
            ChannelID = channelId;
            Enabled = enabled;
            Connected = false;
            IntensitySignalRecordingEnabled = intensitySignalEnabled;
            CallType = CallType.Incoming;
            Status = ChannelStatus.Ready;
            ChannelNumber = channel;
            TimeSilence = timeSilence;
            NoiseLevel = identityLevel;
            NewCall = false;
            ShowNameOrNumber = showNameOrNumber;
            SecsBetweenCalls = secsBetweenCalls;
            BinaMode = binaMode;
            RxGainLevel = rxGainLevel;
            DtmfDate = DateTime.MinValue;
            ConnectionDate = DateTime.MinValue;
            DisconnectionDate = DateTime.MinValue;
            _addNewCallOnDb = true;
            if (!string.IsNullOrEmpty(name)) Name = name;
            if (!string.IsNullOrEmpty(number)) Number = number;
            Dtmf = new List<byte>();
            _callId = 0;
        }

        private void GetIgnoreBinaRule()
        {
            _ignoreBinaRule = appConfig.IgnoreRule;
        }

        private bool isToIgnoreBinaRules()
        {
            GetIgnoreBinaRule();
            return _ignoreBinaRule;
        }

        /// <summary>
        /// Replaces the settings and also resets Connected, Status, the call dates and the digits,
        /// so the next CallBegin inserts a new record. Name and Number keep their old values when
        /// the new text is empty.
        /// </summary>
        public void UpdateChannel(string name = null, string number = null, bool showNameOrNumber = false, short secsBetweenCalls = 0, bool enabled = true, BinaModeOptions binaMode = BinaModeOptions.Auto, bool intensitySignalEnabled = false, int timeSilence = -1, int identityLevel = -1, decimal rxGainLevel = 0m)
        {
            Enabled = enabled;
            Connected = false;
            IntensitySignalRecordingEnabled = intensitySignalEnabled;
            CallType = CallType.Incoming;
            Status = ChannelStatus.Ready;
            TimeSilence = timeSilence;
            NoiseLevel = identityLevel;
            NewCall = false;
            ShowNameOrNumber = showNameOrNumber;
            SecsBetweenCalls = secsBetweenCalls;
            BinaMode = binaMode;
            RxGainLevel = rxGainLevel;
            DtmfDate = DateTime.MinValue;
            ConnectionDate = DateTime.MinValue;
            DisconnectionDate = DateTime.MinValue;
            _addNewCallOnDb = true;
            if (!string.IsNullOrEmpty(name)) Name = name;
            if (!string.IsNullOrEmpty(number)) Number = number;
            Dtmf = new List<byte>();
        }

        /// <summary>
        /// Stores the status and raises OnStatusChanged every time. A change from LineConnected or
        /// Recording to Disconnected or Ready is also written to the database log.
        /// </summary>
        public void CallEventUpdateStatus(ChannelStatus status)
        {
            if (Status == ChannelStatus.LineConnected || Status == ChannelStatus.Recording)
            {
                if (status == ChannelStatus.Disconnected || status == ChannelStatus.Ready)
                    DataAccess.SaveLog("Socket Debug", "Channel ChangedStatus",
                        string.Format("{0} -- Channel {1} Disconnected", Provider.IP, ChannelNumber), -1);
            }
            Status = status;
            if (OnStatusChanged != null) OnStatusChanged(this);
        }

        /// <summary>
        /// Same as the overload below with forceUpdate false.
        /// </summary>
        public void CallEvent(ChannelEvents providerEvent, byte[] buffer = null, List<byte> tag = null, string text = "", bool estaForaDoGancho = false)
        {
            CallEvent(providerEvent, false, buffer, tag, text, estaForaDoGancho);
        }

        /// <summary>
        /// Applies one provider event to the channel's state and database record. SQL and other
        /// exceptions are logged, so a failed database call does not reach the socket handler.
        /// </summary>
        public void CallEvent(ChannelEvents providerEvent, bool forceUpdate, byte[] buffer = null, List<byte> tag = null, string text = "", bool estaForaDoGancho = false)
        {
            try
            {
                // Data events are not traced, because they arrive with every audio chunk.
                if (providerEvent != ChannelEvents.Data) _trcLogger.LogDriverMessage(Provider.IP, providerEvent.ToString(), Index);
                switch (providerEvent)
                {
                    // Audio is delivered only when there is an OnData subscriber. While the
                    // channel is not in a call, the first chunk starts the call, with the same
                    // forceUpdate, and is not delivered.
                    case ChannelEvents.Data:
                        if (OnData != null)
                        {
                            if (Connected)
                                OnData(this, buffer);
                            else
                                CallEvent(ChannelEvents.CallBegin, forceUpdate);
                        }
                        break;
                    // Digits reported by the device. Those that pass the bina start/end check are
                    // treated as caller ID; any others are treated as dialed digits for the last
                    // call.
                    case ChannelEvents.DeviceData:
                        DtmfDate = DateTime.Now;
                        // Read again for each event, so a configuration change applies to the next
                        // digits without reloading the channel.
                        var binaShowOnlyBinaDigits = DataAccess.GetAppConfig(true).BinaShowOnlyBinaDigits;
                        var hasIdentifier = false;
                        if (RecUtils.Utils.IsBina(tag, RecUtils.Utils.BinaStartEndPosition.StartEnd) || DtmfDate < ConnectionDate)
                        {
                            DtmfDate = DtmfDate == DateTime.MinValue ? DateTime.Now : DtmfDate;
                            var dtmfText = tag.DtmfToString();
                            Dtmf = RecUtils.Utils.GetBinaNew(tag, null).ToList();
                            // Caller ID that arrives while Recording marks the call Incoming,
                            // otherwise Missed.
                            CallType = Status == ChannelStatus.Recording ? CallType.Incoming : CallType.Missed;
                            // During a call the current record is updated. Before a call, a new
                            // record is inserted with the digits and DtmfDate, and CallBegin can
                            // later take it over.
                            if (Connected)
                            {
                                if (_callId > 0)
                                {
                                    var call = DataAccess.GetCall(_callId);
                                    hasIdentifier = !string.IsNullOrWhiteSpace(call.Identifier);
                                }
                                // For an incoming call whose record already has an identifier, and
                                // with BinaShowOnlyBinaDigits set, the first text argument is
                                // empty instead of the parsed digits; the raw digit text is stored
                                // too.
                                DataAccess.UpdateCall(ChannelID, CallType,
                                    CallType == CallType.Incoming && binaShowOnlyBinaDigits && hasIdentifier ? "" : Dtmf.DtmfToString(),
                                    Dtmf.DtmfToString(), dtmfText);
                            }
                            else
                            {
                                _callId = DataAccess.InsertCall(ChannelID, Dtmf.DtmfToString(), CallType, DtmfDate, dtmfText, "");
                            }
                        }
                        else
                        {
                            // A copy of the device's buffer list becomes this channel's Dtmf.
                            Dtmf = tag.ToList();
                            var lastCall = DataAccess.GetLastCallFromChannnelId(ChannelID);
                            // The type comes from the last call: no identifier plus non-empty
                            // digits means Outgoing. Otherwise the stored type name is parsed back
                            // into CallType, and when there is none the type follows the current
                            // status.
                            if (string.IsNullOrEmpty(lastCall.Identifier) && !string.IsNullOrEmpty(tag.DtmfToString()))
                            {
                                CallType = CallType.Outgoing;
                            }
                            else if (!string.IsNullOrEmpty(lastCall.CallType))
                            {
                                CallType = (CallType)Enum.Parse(typeof(CallType), lastCall.CallType);
                            }
                            else
                            {
                                CallType = Status == ChannelStatus.Recording ? CallType.Outgoing : CallType.Missed;
                            }
                            DataAccess.UpdateCall(ChannelID, CallType,
                                CallType == CallType.Incoming && binaShowOnlyBinaDigits ? "" : tag.DtmfToString(),
                                tag.DtmfToString(), "");
                        }
                        break;
                    // Signal-intensity calls are always Radio. A new record is inserted on the
                    // first start, or when more than SecsBetweenCalls × 100 ms have passed since
                    // the last end; otherwise the previous record is continued. For example,
                    // SecsBetweenCalls 15 means gaps up to 1500 ms continue the same call.
                    case ChannelEvents.CallBegin:
                        if (IntensitySignalRecordingEnabled)
                        {
                            if (ConnectionDate == DateTime.MinValue || (DateTime.Now - DisconnectionDate).TotalMilliseconds > SecsBetweenCalls * 100)
                            {
                                // Before a new radio call is inserted, the previous call still
                                // tracked by ConnectionDate is written with an end time of now.
                                if (ConnectionDate != DateTime.MinValue)
                                {
                                    DisconnectionDate = DateTime.Now;
                                    DataAccess.UpdateCall(ChannelID, DisconnectionDate, true, CallType, string.Empty, "");
                                }
                                CallType = CallType.Radio;
                                Status = ChannelStatus.Recording;
                                ConnectionDate = DateTime.Now;
                                NewCall = true;
                                _callId = DataAccess.InsertCall(ChannelID, "", CallType.Radio, ConnectionDate, "", "");
                            }
                            else
                            {
                                CallType = CallType.Radio;
                                Status = ChannelStatus.Recording;
                                NewCall = false;
                                DataAccess.UpdateCall(ChannelID, ConnectionDate, false, CallType, string.Empty, "");
                            }
                        }
                        else
                        {
                            // A normal call starts a new record unless forceUpdate is set or the
                            // line came back within SecsBetweenCalls × 100 ms of the last end; in
                            // those cases the existing record is updated as Outgoing.
                            if (!forceUpdate && (ConnectionDate == DateTime.MinValue || (DateTime.Now - DisconnectionDate).TotalMilliseconds > SecsBetweenCalls * 100))
                            {
                                ConnectionDate = DateTime.Now;
                                NewCall = true;
                                // If CountBina returns a non-negative count and the digits arrived
                                // less than 25 s before the connection, the record DeviceData
                                // inserted is kept as Incoming. For example, digits at 10:00:00
                                // and a connection at 10:00:20 are kept; otherwise the digits are
                                // dropped and a new record is inserted.
                                if (Dtmf.CountBina(_binaStartByte, _binaEndByte) >= 0 && (ConnectionDate - DtmfDate).TotalSeconds < 25)
                                {
                                    CallType = CallType.Incoming;
                                }
                                else
                                {
                                    Dtmf = new List<byte>();
                                    CallType = CallType.Incoming;
                                    DtmfDate = DateTime.MinValue;
                                    _callId = DataAccess.InsertCall(ConnectionDate, ChannelID);
                                }
                            }
                            else
                            {
                                NewCall = false;
                                DataAccess.UpdateCall(ChannelID, DisconnectionDate, false, CallType.Outgoing, null, "");
                            }
                        }
                        // Every branch ends in Recording and Connected and raises OnConnect and
                        // then OnStatusChanged.
                        Status = ChannelStatus.Recording;
                        Connected = true;
                        if (OnConnect != null) OnConnect(this);
                        if (OnStatusChanged != null) OnStatusChanged(this);
                        break;
                    // Ends the current call. The call id and digit time are cleared every time,
                    // but the database is touched only when the channel was in a call.
                    case ChannelEvents.CallFinished:
                        if (Connected && buffer != null && buffer.Length > 0) OnData?.Invoke(this, buffer);
                        DisconnectionDate = DateTime.Now;
                        DtmfDate = DateTime.MinValue;
                        _callId = 0;
                        NewCall = true;
                        if (Connected)
                        {
                            if (IntensitySignalRecordingEnabled)
                            {
                                // Signal-intensity calls longer than LeastTimeCallForSI seconds
                                // are kept; shorter ones are deleted. OnDisconnect receives an
                                // empty array for a kept call and null for a deleted one.
                                if ((DisconnectionDate - ConnectionDate).TotalSeconds > Provider.LeastTimeCallForSI)
                                {
                                    DataAccess.UpdateCall(ChannelID, DisconnectionDate, true, CallType.Radio, null, "");
                                    if (OnDisconnect != null) OnDisconnect(this, new byte[0]);
                                }
                                else
                                {
                                    // The delete finds the record by ConnectionDate, which is
                                    // cleared just below.
                                    DataAccess.DeleteCall(ChannelID, ConnectionDate);
                                    if (OnDisconnect != null) OnDisconnect(this, null);
                                }
                                DtmfDate = DateTime.MinValue;
                                ConnectionDate = DateTime.MinValue;
                                Dtmf = new List<byte>();
                                Connected = false;
                                Status = ChannelStatus.LineConnected;
                            }
                            else
                            {
                                // Normal calls compare their length with LeastTimeCall. For
                                // example, with LeastTimeCall 3, a 3.5 s call is updated with its
                                // end time, digits and type, and a 2.5 s call is deleted.
                                if ((DisconnectionDate - ConnectionDate).TotalSeconds > Provider.LeastTimeCall || !_addNewCallOnDb)
                                {
                                    if (Dtmf != null)
                                    {
                                        var dtmfText = Dtmf.DtmfToString();
                                        DataAccess.UpdateCall(ChannelID, DisconnectionDate, true, CallType, dtmfText, "");
                                    }
                                    else
                                    {
                                        DataAccess.UpdateCall(ChannelID, DisconnectionDate, true, CallType.Outgoing, null, "");
                                    }
                                    // A call updated above is still deleted here if it is not
                                    // longer than LeastTimeCall; OnDisconnect then receives null.
                                    if ((DisconnectionDate - ConnectionDate).TotalSeconds > Provider.LeastTimeCall)
                                    {
                                        if (OnDisconnect != null) OnDisconnect(this, new byte[0]);
                                    }
                                    else
                                    {
                                        DataAccess.DeleteCall(ChannelID, ConnectionDate);
                                        if (OnDisconnect != null) OnDisconnect(this, null);
                                    }
                                }
                                else
                                {
                                    DataAccess.DeleteCall(ChannelID, ConnectionDate);
                                    if (OnDisconnect != null) OnDisconnect(this, null);
                                    ConnectionDate = DateTime.MinValue;
                                }
                                // The channel returns to LineConnected with empty digits, ready
                                // for the next call.
                                Dtmf = new List<byte>();
                                DtmfDate = DateTime.MinValue;
                                _addNewCallOnDb = true;
                                Connected = false;
                                Status = ChannelStatus.LineConnected;
                            }
                        }
                        // If the recorder has lost its connection, the channel shows Disconnected
                        // instead of LineConnected.
                        if (!Provider.Active) Status = ChannelStatus.Disconnected;
                        if (OnStatusChanged != null) OnStatusChanged(this);
                        break;
                    // Clears the call dates and digits without touching the database or Connected.
                    // Callers send CallFinished first so the open record is closed before its
                    // ConnectionDate is lost.
                    case ChannelEvents.DeviceClose:
                        Status = ChannelStatus.Disconnected;
                        DtmfDate = DateTime.MinValue;
                        ConnectionDate = DateTime.MinValue;
                        DisconnectionDate = DateTime.MinValue;
                        Dtmf = new List<byte>();
                        break;
                }
            }
            catch (SqlException ex)
            {
                Logger.Error(ex, "CallEvent");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "CallEvent");
            }
        }

        /// <summary>
        /// Inserts a record keyed by ConnectionDate with a file path, so it has to run after
        /// CallBegin has set that date.
        /// </summary>
        public void InsertCall(string filepath)
        {
            DataAccess.InsertCall(ConnectionDate, filepath, ChannelID);
        }

        public void UpdateCall(string filepath)
        {
            // A Missed call that gets an audio file is stored as Incoming.
            if (CallType == CallType.Missed) CallType = CallType.Incoming;
            DataAccess.UpdateCall(ConnectionDate, filepath, ChannelID, CallType);
        }

        /// <summary>
        /// Applies the given bina bytes when a configuration is passed, then reloads this channel's
        /// row from the database. If the row is not found, the other settings stay unchanged.
        /// Errors are logged and rethrown to the caller.
        /// </summary>
        public void UpdateConfig(AppConfig appConfig)
        {
            try
            {
                if (appConfig != null)
                {
                    _binaStartByte = appConfig.BinaStartByte;
                    _binaEndByte = appConfig.BinaEndByte;
                    _ignoreBinaRule = appConfig.IgnoreRule;
                }
                // The row is matched on ChannelID, ProviderID and FenbeVoID together.
                var channels = DataAccess.GetChannelsByProvider(FenbeVoID, Provider.ProviderID);
                var channel = channels.FirstOrDefault(x => x.ChannelID == ChannelID && x.ProviderID == Provider.ProviderID && x.FenbeVoID == FenbeVoID);
                if (channel == null) return;
                Name = channel.Name;
                Number = channel.Number;
                Enabled = channel.Enabled;
                ShowNameOrNumber = channel.ShowNameOrNumber;
                SecsBetweenCalls = channel.SecsBetweenCalls;
                BinaMode = channel.GetBinaMode();
                RxGainLevel = channel.RxGainLevel;
                IntensitySignalRecordingEnabled = channel.SignalIntensityEnabled;
                TimeSilence = channel.TimeSilence;
                NoiseLevel = channel.LevelIdentify;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "MG4C.Channel.UpdateConfig");
                throw;
            }
        }

        /// <summary>
        /// Drops all subscribers and the digit list, and marks the channel Disconnected.
        /// </summary>
        public void Close()
        {
            Dtmf = null;
            Status = ChannelStatus.Disconnected;
            OnConnect = null;
            OnData = null;
            OnDisconnect = null;
            OnDtmf = null;
            OnStatusChanged = null;
        }

        private List<byte> TakeDtmfs(List<byte> newDtmfs)
        {
            return Dtmf.Count == 0
                ? newDtmfs.Take(MaxDtmf).ToList()
                : newDtmfs.Take(MaxDtmf - Dtmf.Count).ToList();
        }
    }
}
